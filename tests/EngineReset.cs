using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Every test starts on an empty engine: the stand-in is one static world.</summary>
public abstract class EngineReset
{
	protected EngineReset()
	{
		Engine.Reset();
	}

	protected static void Run(float seconds)
	{
		for (float t = 0; t < seconds - 1e-4f; t += 0.02f)
			Engine.Step(0.02f);
	}

	/// <summary>The example's level, built as a scene; returns its player.</summary>
	protected static GameObject Level(bool withScore = false)
	{
		Scenes.AddAll();
		Engine.Build(() => {
			if (withScore)
				new GameObject("Score", typeof(Workshop.Score));
			Scenes.Level();
		});
		return GameObject.FindGameObjectWithTag("Player");
	}

	/// <summary>A kinematic body tagged Player: it moves only where a test puts it.</summary>
	protected static GameObject Body(string name, Vector3 position, bool trigger = false)
	{
		GameObject body = new GameObject(name, typeof(Rigidbody2D), typeof(BoxCollider2D));
		body.tag = "Player";
		body.transform.position = position;
		body.GetComponent<Rigidbody2D>().isKinematic = true;
		body.GetComponent<BoxCollider2D>().isTrigger = trigger;
		return body;
	}

	protected static void RunUntil(System.Func<bool> done, float maxSeconds = 30f)
	{
		for (float t = 0; t < maxSeconds && !done(); t += 0.02f)
			Engine.Step(0.02f);
	}
}
