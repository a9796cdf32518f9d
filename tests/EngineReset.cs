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

	protected static void Run(float seconds, float frame = 0.02f)
	{
		for (float t = 0; t < seconds - 1e-4f; t += frame)
			Engine.Step(frame);
	}
}
