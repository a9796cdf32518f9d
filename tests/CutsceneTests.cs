/*
 * Drives the level-start and level-end cut scenes. The first test plays a real level until the end
 * trigger, then checks the camera swap, the disabled controls, the win flag and the tally scene
 * that the level manager loads. The second test builds a start trigger by hand and follows its
 * timed steps: beginning camera, grow animation, emission changes and hand-back to the main
 * camera. The third test checks that scripted and simple animation triggers play on entry and
 * later stop their emitters.
 */
using UnityEngine;
using Xunit;

/// <summary>Cut scenes at the start and end of a level.</summary>
public class CutsceneTests : EngineReset
{
	[Fact]
	public void EndCutSceneSwitchesCamerasAndLevelManagerLoadsTheTally()
	{
		// Loading scene 2 with CurrentLevel 4 plays a real level, and the player exists after two
		// steps.
		Scenes.AddAll();
		PlayerPrefs.SetInt("CurrentLevel", 4);
		Application.LoadLevel(2);
		Engine.Step(0.02f);
		Engine.Step(0.02f);
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		// Past x 45 the player has reached the ending trigger, and the extra step lets its effects
		// show.
		RunUntil(() => player.transform.position.x > 45f);
		Engine.Step(0.02f);

		GameObject ending = GameObject.Find("EndingCamera");
		Assert.True(ending.GetComponent<Camera>().enabled);
		Assert.True(ending.GetComponent<Animator>().GetBool("EndTriggered"));
		Assert.False(GameObject.Find("Main Camera").GetComponent<Camera>().enabled);
		Assert.False(player.GetComponent<PlatformerController>().enabled);
		// The level is marked as won before the tally loads.
		Assert.Equal(1, PlayerPrefs.GetInt("DidCompleteLevel"));

		Run(1.5f);
		// After 1.5 s the level manager has loaded scene 3 with the message for a won easy level,
		// the same message LevelsTests expects for level 4.
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal("Very good, Grasshopper", PlayerPrefs.GetString("LoadingScreenMessage"));
	}

	[Fact]
	public void StartCutSceneGrowsItsObjectsAndHandsBackToTheMainCamera()
	{
		Animator grower = null;
		CutsceneController cut = null;
		Engine.Build(() => {
			GameObject player = Scenes.Player(Vector3.zero);
			// Kinematic keeps the player standing inside the start trigger at the origin.
			player.GetComponent<Rigidbody2D>().isKinematic = true;
			GameObject camera = Scenes.MainCamera();
			CutSceneCameraControl cameras = new GameObject("Cameras", typeof(CutSceneCameraControl)).GetComponent<CutSceneCameraControl>();
			cameras.mainCam = camera.GetComponent<Camera>();
			cameras.beginningLvlCam = new GameObject("Beginning", typeof(Camera), typeof(Animator), typeof(PerlinShake));
			cameras.endingLvlCam = new GameObject("Ending", typeof(Camera), typeof(Animator), typeof(PerlinShake));
			grower = new GameObject("Tree", typeof(Animator)).GetComponent<Animator>();
			GameObject start = Scenes.Trigger("StartCutScene", Vector3.zero, Vector2.one, typeof(AudioSource), typeof(ParticleSystem), typeof(CutsceneController));
			cut = start.GetComponent<CutsceneController>();
			cut.mainAnimObjects = new[] { grower.gameObject };
			cut.particleEmitters = new[] { start };
			cut.mainAnimDelay = 1f;
			cut.periAnimDelay = 1f;
			// One AudioSource fills all three roles, so the sequence plays on a single source.
			cut.sourceAmbi = cut.sourceMain = cut.sourcePeri = start.GetComponent<AudioSource>();
		});
		// Emission is zero until the trigger fires.
		Assert.Equal(0f, cut.GetComponent<ParticleSystem>().emissionRate);
		Engine.Step(0.02f);
		Assert.True(GameObject.Find("Beginning").GetComponent<Camera>().enabled);
		Assert.True(GameObject.Find("Beginning").GetComponent<Animator>().GetBool("BeginningTriggered"));
		Assert.False(GameObject.Find("Player").GetComponent<PlatformerController>().enabled);
		Assert.False(cut.GetComponent<Collider2D>().enabled);
		// On the first step the trigger has fired: the beginning camera is on, player control and
		// the trigger collider are off, and emission is 20.
		Assert.Equal(20f, cut.GetComponent<ParticleSystem>().emissionRate);

		Run(0.9f);
		// With mainAnimDelay 1 s, Growing is still false at 0.92 s and true at 1.12 s, and by then
		// emission has dropped to 10.
		Assert.False(grower.GetBool("Growing"));
		Run(0.2f);
		Assert.True(grower.GetBool("Growing"));
		Assert.Equal(10f, cut.GetComponent<ParticleSystem>().emissionRate);
		Run(1.0f);
		// By about 2.1 s the peri delay has passed and emission rises to 35.
		Assert.Equal(35f, cut.GetComponent<ParticleSystem>().emissionRate);
		Run(0.6f);
		// By about 2.7 s the cut scene has finished: emission is zero and the main camera and
		// player control are back.
		Assert.Equal(0f, cut.GetComponent<ParticleSystem>().emissionRate);
		Assert.True(GameObject.Find("Main Camera").GetComponent<Camera>().enabled);
		Assert.False(GameObject.Find("Beginning").GetComponent<Camera>().enabled);
		Assert.True(GameObject.Find("Player").GetComponent<PlatformerController>().enabled);
	}

	[Fact]
	public void ScriptedAndSimpleAnimationsPlayOnEntry()
	{
		ScriptedAnimationController scripted = null;
		Animator main = null;
		ParticleSystem fx = null;
		SimpleAnimTrigger simple = null;
		Engine.Build(() => {
			Body("Player", Vector3.zero);
			main = new GameObject("Flower", typeof(Animator)).GetComponent<Animator>();
			fx = new GameObject("Pollen", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			scripted = Scenes.Trigger("Scripted", Vector3.zero, Vector2.one, typeof(ScriptedAnimationController)).GetComponent<ScriptedAnimationController>();
			scripted.mainAnimation = main.gameObject;
			scripted.particleEmitters = new[] { fx.gameObject };
			scripted.mainDelay = 0.5f;
			scripted.selfDestructDelay = 2f;
			simple = Scenes.Trigger("Simple", Vector3.zero, Vector2.one, typeof(Animator), typeof(AudioSource), typeof(SimpleAnimTrigger)).GetComponent<SimpleAnimTrigger>();
			simple.thisObjectsAnim = simple.GetComponent<Animator>();
			simple.thisObjectsAudio = simple.GetComponent<AudioSource>();
			simple.thisObjectsAudio.clip = AudioClip.Create("Chime", 44100, 1, 44100, false);
		});
		// Both triggers overlap the player at the origin, so the simple trigger fires on the first
		// step.
		Engine.Step(0.02f);
		Assert.True(simple.thisObjectsAnim.GetBool("PlayAnim"));
		Assert.True(simple.thisObjectsAudio.isPlaying);

		Run(0.6f);
		// By 0.62 s the 0.5 s mainDelay has passed, so the main animation flag is set and the
		// emitter runs at 35.
		Assert.True(main.GetBool("PlayAnim"));
		Assert.Equal(35f, fx.emissionRate);
		Run(1.6f);
		// By 2.22 s, past the 2 s selfDestructDelay, emission is back to zero.
		Assert.Equal(0f, fx.emissionRate);
	}
}
