/*
 * Covers triggered hazards and one-off set pieces. Each test builds a minimal scene with
 * Engine.Build and moves the player or other bodies into trigger areas at the origin. It then runs
 * the clock and checks the timed results: golems rolling and being removed, presence signals sent
 * to the Door counter, quake rocks and emission, and pieces that disable platforms, play effects,
 * reparent or destroy themselves.
 */
using UnityEngine;
using Xunit;

/// <summary>Hazards and set pieces.</summary>
public class HazardsTests : EngineReset
{
	/// <summary>Counts the signals a receiver gets.</summary>
	class Door : MonoBehaviour
	{
		/// <summary>
		/// Each counter is raised by the method of the same name, which the presence trigger
		/// reaches through the action string in a ReceiverItem.
		/// </summary>
		public int opened, closed, openedOnce;
		void Open() { opened++; }
		void OpenOnce() { openedOnce++; }
		void Close() { closed++; }
	}

	[Fact]
	public void GolemTriggerSetsTheGolemsRollingAndRemovesThemLater()
	{
		GolemBehavior golem = null;
		Engine.Build(() => {
			// The player starts 10 units above the trigger, so nothing fires until it is moved in.
			Body("Player", new Vector3(0, 10));
			GameObject parent = new GameObject("Golems");
			golem = Scenes.Child("Golem", parent.transform, typeof(Rigidbody2D), typeof(GolemBehavior)).GetComponent<GolemBehavior>();
			golem.changeTorque = true;
			GolemTrigger trigger = Scenes.Trigger("GolemTrigger", Vector3.zero, Vector2.one, typeof(GolemTrigger)).GetComponent<GolemTrigger>();
			trigger.golems = new[] { golem.gameObject };
			trigger.golemParent = parent;
			trigger.delay = 2f;
		});
		Rigidbody2D body = golem.GetComponent<Rigidbody2D>();
		Run(0.5f);
		// Golems stay kinematic until the trigger fires.
		Assert.True(body.isKinematic);
		GameObject.Find("Player").transform.position = Vector3.zero;
		Run(0.5f);
		Assert.False(body.isKinematic);
		// With changeTorque set, the freed golem spins clockwise at more than 10 degrees per
		// second and has fallen below y -0.5.
		Assert.True(body.angularVelocity < -10f);
		Assert.True(golem.transform.position.y < -0.5f);
		// About 2.1 s after the trigger fired, which is past its 2 s delay, the whole Golems
		// parent is gone.
		Run(1.6f);
		Assert.Null(GameObject.Find("Golems"));
	}

	[Fact]
	public void PresenceTriggerSignalsFirstInLastOutAndOnlyOnce()
	{
		Door door = null;
		Engine.Build(() => {
			door = new GameObject("Door", typeof(Door)).GetComponent<Door>();
			Body("A", new Vector3(0, 10), true);
			Body("B", new Vector3(0, 20), true);
			// C is retagged Untagged so it should not count as present.
			Body("C", new Vector3(0, 30), true).tag = "Untagged";
			TriggerOnPresence2D presence = Scenes.Trigger("Plate", Vector3.zero, Vector2.one, typeof(TriggerOnPresence2D)).GetComponent<TriggerOnPresence2D>();
			presence.m_enterSignals.onlyOnce = true;
			presence.m_enterSignals.receivers = new[] { new ReceiverItem { receiver = door.gameObject, action = "Open" } };
			presence.m_exitSignals.receivers = new[] { new ReceiverItem { receiver = door.gameObject, action = "Close", delay = 0.5f } };
			presence.m_enterOnceSignals.receivers = new[] { new ReceiverItem { receiver = door.gameObject, action = "OpenOnce" } };
		});
		Transform a = GameObject.Find("A").transform, b = GameObject.Find("B").transform, c = GameObject.Find("C").transform;
		c.position = Vector3.zero;
		Run(0.1f);
		c.position = new Vector3(0, 30);
		Run(0.6f);
		// An untagged body entering and leaving sends no Close, even after the 0.5 s exit delay
		// has passed.
		Assert.Equal(0, door.closed);
		a.position = Vector3.zero;
		Run(0.1f);
		Assert.Equal(1, door.opened);
		// A sent Open once, and the onlyOnce enter signals leave the component enabled.
		Assert.True(Object.FindObjectOfType<TriggerOnPresence2D>().enabled);
		b.position = Vector3.zero;
		Run(0.1f);
		a.position = new Vector3(0, 10);
		Run(0.1f);
		// B arriving and A leaving send neither Open nor Close, because a body is still on the
		// plate.
		Assert.Equal(1, door.opened);
		b.position = new Vector3(0, 20);
		Run(0.1f);
		Assert.Equal(0, door.closed);
		Run(0.5f);
		// When the last body leaves, Close arrives only after its 0.5 s delay.
		Assert.Equal(1, door.closed);
		a.position = Vector3.zero;
		Run(0.1f);
		// A re-entering sends no second Open because the enter signals are onlyOnce, and OpenOnce
		// also fired exactly once.
		Assert.Equal(1, door.opened);
		Assert.Equal(1, door.openedOnce);
	}

	[Fact]
	public void EarthQuakeDropsARockASecondAndStopsAfterItsDuration()
	{
		EarthQuakeBehavior quake = null;
		Engine.Build(() => {
			Scenes.MainCamera(typeof(PerlinShake));
			Body("Player", Vector3.zero);
			quake = Scenes.Trigger("Quake", Vector3.zero, Vector2.one, typeof(Animation), typeof(ParticleSystem), typeof(EarthQuakeBehavior)).GetComponent<EarthQuakeBehavior>();
			quake.Anim = quake.GetComponent<Animation>();
			quake.em_ = quake.GetComponent<ParticleSystem>();
			quake.rockslidePosition = new GameObject("RockSlide").transform;
			quake.rockslidePosition.position = new Vector3(0, 30);
			// The rock prefab carries a SpriteRenderer so dropped rocks can be counted.
			quake.m_Rock = Engine.Prefab(() => new GameObject("Rock", typeof(SpriteRenderer)));
			quake.earthQuakeDuration = 3;
		});
		Run(0.1f);
		// The quake overlaps the player, so it starts falling and animating at once.
		Assert.True(quake.falling);
		Assert.True(quake.Anim.isPlaying);
		Run(1.5f);
		// At 1.6 s there is one rock, and emission is 10.
		Assert.Single(Object.FindObjectsOfType(typeof(SpriteRenderer)));
		Assert.Equal(10f, quake.em_.emissionRate);
		Run(3f);
		Assert.Equal(3, Object.FindObjectsOfType(typeof(SpriteRenderer)).Length);
		Assert.False(quake.falling);
		Assert.Equal(0f, quake.em_.emissionRate);
		// By 4.6 s three rocks have fallen and the 3 s quake has stopped, emission is zero and the
		// rockslide point has not moved.
		Assert.Equal(30f, quake.rockslidePosition.position.y);
	}

	[Fact]
	public void SetPiecesReactAndRemoveThemselves()
	{
		BoxCollider2D platform = null;
		GameObject child = null, kept = null;
		Engine.Build(() => {
			GameObject player = Body("Player", new Vector3(0, 10));
			platform = new GameObject("Platform", typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
			platform.transform.position = new Vector3(50, 0);
			Scenes.Trigger("OneWay", Vector3.zero, Vector2.one, typeof(OneWayColision)).GetComponent<OneWayColision>().platform = platform;
			GameObject chime = Scenes.Trigger("Chime", Vector3.zero, Vector2.one, typeof(AudioSource), typeof(Animation), typeof(ParticleSystem), typeof(ChimeBehavior));
			chime.GetComponent<ChimeBehavior>().enPop = chime.GetComponent<ParticleSystem>();
			chime.GetComponent<AudioSource>().clip = AudioClip.Create("Chime", 44100, 1, 44100, false);
			Scenes.Trigger("Sparkle", Vector3.zero, Vector2.one, typeof(AudioSource), typeof(OneShotParticleTrigger)).GetComponent<OneShotParticleTrigger>().particleObject =
				Engine.Prefab(() => new GameObject("Sparks", typeof(ParticleSystem)));
			GameObject parent = new GameObject("Parent", typeof(NewParent));
			parent.tag = "FinishTileParent";
			parent.transform.position = new Vector3(7, 7);
			child = new GameObject("Child");
			child.tag = "FinishTileChild";
			new GameObject("Smoke", typeof(AutoDestroy));
			new GameObject("Debris", typeof(DestroyThisObject));
			kept = new GameObject("Kept", typeof(DestroyThisObject));
		});
		// Kept is deactivated before any step so its DestroyThisObject never runs.
		kept.SetActive(false);
		GameObject.Find("Player").transform.position = Vector3.zero;
		Run(0.1f);
		// The player inside OneWay disables the distant platform, and leaving turns it back on.
		Assert.False(platform.enabled);
		Assert.True(GameObject.Find("Chime").GetComponent<AudioSource>().isPlaying);
		Assert.True(GameObject.Find("Chime").GetComponent<Animation>().isPlaying);
		Assert.True(GameObject.Find("Chime").GetComponent<ParticleSystem>().isPlaying);
		// The sparkle trigger spawned exactly one clone of the Sparks prefab.
		Assert.Single(Object.FindObjectsOfType(typeof(ParticleSystem)), p => p.name == "Sparks(Clone)");

		GameObject.Find("Player").transform.position = new Vector3(0, 10);
		Run(0.1f);
		Assert.True(platform.enabled);
		Run(2.1f);
		Assert.Null(GameObject.Find("Smoke"));
		Assert.Equal(new Vector3(7, 7), child.transform.position);
		// By about 2.3 s Smoke is destroyed, and the child is reparented under Parent and moved to
		// its position (7, 7).
		Assert.Equal("Parent", child.transform.parent.name);
		Run(3f);
		Assert.Null(GameObject.Find("Debris"));
		// Debris is gone by about 5.3 s, while the inactive Kept survives.
		Assert.True(kept != null);
		Run(5f);
		// By about 10.3 s the Sparkle trigger has removed itself.
		Assert.Null(GameObject.Find("Sparkle"));
	}
}
