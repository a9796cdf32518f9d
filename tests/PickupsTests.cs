/*
 * Covers pickup counting and scoring in a full level, the jump pad that carries the player over a
 * pit, and a minimal scene with a SceneJump and a non-destroying Pickups trigger that messages the
 * player.
 */
using UnityEngine;
using Xunit;

/// <summary>Pickups, score, the jump pad and the scene jump.</summary>
public class PickupsTests : EngineReset
{
	[Fact]
	public void PickupsCountThemselvesAndScoreWhenTouched()
	{
		GameObject player = Level(withScore: true);
		Engine.Step(0.02f);
		Assert.Equal(2, PlayerPrefs.GetInt("DNA_PickUp"));
		Assert.Equal(2, PlayerPrefs.GetInt("Neucliotide"));
		// After one step each pickup kind has stored its count of 2, while the collected counts
		// are still 0.
		Assert.Equal(0, PlayerPrefs.GetInt("player_DNA_PickUp"));

		Run(3.5f);
		// By 3.5 s all four pickups are collected and destroyed, and the score of 320 is mirrored
		// to LevelScore.
		Assert.Equal(320, GameObject.Find("Score").GetComponent<Workshop.Score>().score);
		Assert.Equal(320, PlayerPrefs.GetInt("LevelScore"));
		Assert.Equal(2, PlayerPrefs.GetInt("player_DNA_PickUp"));
		Assert.Equal(2, PlayerPrefs.GetInt("player_Neucliotide"));
		Assert.Null(GameObject.Find("DNA_PickUp"));
		Assert.Null(GameObject.Find("Neucliotide"));

		GameObject.Find("Score").GetComponent<Workshop.Score>().score = 256;
		GameObject.Find("Score").SetActive(false);
		// Deactivating the Score object writes its current value to LevelScore.
		Assert.Equal(256, PlayerPrefs.GetInt("LevelScore"));
	}

	[Fact]
	public void JumpPadLiftsThePlayerOverThePit()
	{
		GameObject player = Level();
		RunUntil(() => player.transform.position.x > 28f);
		float top = 0;
		// Tracks the highest y from x 28 to x 36 to prove the pad launched the player.
		RunUntil(() => {
			top = System.Math.Max(top, player.transform.position.y);
			return player.transform.position.x > 36f;
		});
		Assert.True(top > 3f);
		Assert.True(player.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Deaths"));
		Assert.True(player.GetComponent<PlatformerMoveMotor>().m_grounded);
	}

	[Fact]
	public void SceneJumpPushesTheBodyOnceAndPickupsMessageThePlayer()
	{
		Rigidbody2D body = null;
		Engine.Build(() => {
			GameObject player = new GameObject("Player", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(PlatformerMoveMotor), typeof(PlatformerController), typeof(Animator));
			player.tag = "Player";
			body = player.GetComponent<Rigidbody2D>();
			// Kinematic, so gravity does not alter the velocity the jump gives.
			body.isKinematic = true;
			Scenes.Trigger("Jump", Vector3.zero, Vector2.one, typeof(SceneJump)).GetComponent<SceneJump>().upForce = new Vector2(0, 500);
			Pickups wings = Scenes.Trigger("Wings", Vector3.zero, Vector2.one, typeof(Pickups)).GetComponent<Pickups>();
			wings.m_sendMessageToPlayer = "Hover";
			wings.m_floatToSendWithMessage = 3f;
			wings.destroyOnPickup = false;
		});
		Run(0.1f);
		// An upForce of 500 results in an upward velocity of exactly 10.
		Assert.Equal(10f, body.velocity.y, 3);
		Assert.NotNull(GameObject.Find("Wings"));
		// The non-destroying Wings pickup survives and its Hover message enabled m_canHover.
		Assert.True(GameObject.Find("Player").GetComponent<PlatformerController>().m_canHover);
	}
}
