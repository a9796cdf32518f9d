/*
 * Checks that the main camera follows the player and drives the background's UV offsets from its
 * x, and that every shake source moves only the x and y of a child rig before returning it to
 * rest. The first test runs a full level. The second builds a small scene with a camera, a shake
 * rig at local z -2, a player body and an ending ramp trigger. It then fires shakes three ways:
 * directly, through an AutoShake object, and by moving the player onto the ramp.
 */
using UnityEngine;
using Xunit;

/// <summary>Camera follow with parallax, shakes, the ending ramp.</summary>
public class CameraTests : EngineReset
{
	[Fact]
	public void CameraFollowsThePlayerAndScrollsTheParallaxByItsX()
	{
		GameObject player = Level();
		Run(3f);
		Transform camera = Camera.main.transform;
		// The camera may trail the player by up to 6 units or lead it by up to 4 units.
		Assert.InRange(camera.position.x, player.transform.position.x - 6f, player.transform.position.x + 4f);
		Assert.Equal(-10f, camera.position.z, 3);
		Vector4 uv = GameObject.Find("Background").GetComponent<Renderer>().material.GetVector("_echoUV");
		// Each UV channel scales the camera x by its own factor, so a camera x of 100 gives 0.2
		// for x and 0.4 for z, while y stays fixed at -0.02.
		Assert.Equal(camera.position.x * 0.002f, uv.x, 4);
		Assert.Equal(-0.02f, uv.y, 4);
		Assert.Equal(camera.position.x * 0.004f, uv.z, 4);
	}

	[Fact]
	public void ShakesMoveTheRigAndReturnItWhereItWas()
	{
		ParticleSystem pop = null;
		Engine.Build(() => {
			GameObject camera = Scenes.MainCamera(typeof(PerlinShake));
			camera.GetComponent<PerlinShake>().camObject = Scenes.Child("ShakeRig", camera.transform);
			// Local z -2 is the rest position that the shake has to preserve.
			camera.GetComponent<PerlinShake>().camObject.transform.localPosition = new Vector3(0, 0, -2);
			Body("Player", Vector3.zero);
			GameObject ramp = Scenes.Trigger("Ramp", new Vector3(5, 0), Vector2.one, typeof(AudioSource), typeof(ParticleSystem), typeof(Ending_Ramp_));
			ramp.GetComponent<AudioSource>().clip = AudioClip.Create("Ramp", 44100, 1, 44100, false);
			pop = ramp.GetComponent<ParticleSystem>();
			ramp.GetComponent<Ending_Ramp_>().endPop = pop;
		});
		Transform rig = GameObject.Find("ShakeRig").transform;
		PerlinShake shake = Camera.main.GetComponent<PerlinShake>();
		float moved = 0;
		shake.PlayShake();
		for (int i = 0; i < 30; i++)
		{
			Engine.Step(0.02f);
			// Only the x/y offset counts as movement, and z is asserted to stay at -2 on every
			// step.
			moved = System.Math.Max(moved, ((Vector2)rig.localPosition).magnitude);
			Assert.Equal(-2f, rig.localPosition.z);
		}
		Assert.True(moved > 0.01f);
		// After 30 steps of 0.02 s (0.6 s) the shake is over and the rig is exactly back at rest.
		Assert.Equal(new Vector3(0, 0, -2), rig.localPosition);

		// Creating an object that carries AutoShake is enough to start a shake within two steps.
		new GameObject("Quake", typeof(AutoShake));
		Engine.Step(0.02f);
		Engine.Step(0.02f);
		Assert.True(((Vector2)rig.localPosition).magnitude > 0.01f);
		Run(1f);
		Assert.Equal(new Vector3(0, 0, -2), rig.localPosition);

		// Putting the player on the ramp trigger at x 5 starts its sound and its endPop particles
		// on the next step, and the shake one step later.
		GameObject.Find("Player").transform.position = new Vector3(5, 0);
		Engine.Step(0.02f);
		Assert.True(GameObject.Find("Ramp").GetComponent<AudioSource>().isPlaying);
		Assert.True(pop.isPlaying);
		Engine.Step(0.02f);
		Assert.True(((Vector2)rig.localPosition).magnitude > 0.01f);
	}
}
