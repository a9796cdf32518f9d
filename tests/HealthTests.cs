/*
 * Checks the Health component through death and respawn in a real level, regeneration after quiet
 * time, and the rules for ignored damage, capped awards and the score penalty on death.
 */
using UnityEngine;
using Xunit;

/// <summary>Damage, death, respawn, regeneration, award.</summary>
public class HealthTests : EngineReset
{
	[Fact]
	public void DeadPlayerRespawnsAtTheCheckpointAliveAndTakesDamageAgain()
	{
		GameObject player = Level();
		Health health = player.GetComponent<Health>();
		Run(1.5f);
		Assert.Null(GameObject.Find("Checkpoint"));
		// After 1.5 s no object named Checkpoint exists, and the player's respawn target is
		// SpawnPoint.
		Assert.Equal("SpawnPoint", player.GetComponent<SpawnAtCheckpoint>().checkpoint.name);

		health.Die();
		Assert.False(player.activeSelf);
		Assert.True(health.dead);
		Run(3.1f);
		Assert.True(player.activeSelf);
		Assert.False(health.dead);
		Assert.Equal(100f, health.health);
		// Within about 3.1 s the player is back, alive, at 100 health and near the start (x < 3).
		Assert.True(player.transform.position.x < 3f);

		health.OnDamage(10f, Vector3.right);
		Assert.Equal(90f, health.health);
	}

	[Fact]
	public void DamagedHealthRegeneratesAfterThreeQuietSecondsAndStopsAtMax()
	{
		Health health = null;
		Engine.Build(() => {
			health = new GameObject("Golem", typeof(Health)).GetComponent<Health>();
			health.regenerateSpeed = 10f;
		});
		// Health stays disabled until damage starts regeneration.
		Assert.False(health.enabled);
		health.OnDamage(30f, Vector3.right);
		Assert.True(health.enabled);
		Run(2.9f);
		Assert.Equal(70f, health.health);
		Run(4f);
		// With 30 damage and 10 per second regeneration, health is still 70 at 2.9 s. By 6.9 s it
		// is capped at 100 and the component has switched itself off.
		Assert.Equal(100f, health.health);
		Assert.False(health.enabled);
		for (int i = 0; i < 100; i++)
		{
			Engine.Step(0.02f);
			Assert.Equal(100f, health.health);
			Assert.False(health.enabled);
		}
	}

	[Fact]
	public void InvincibleOrDeadIgnoreDamageAwardCapsAndDyingCutsTheScore()
	{
		Health health = null;
		Workshop.Score score = null;
		Engine.Build(() => {
			score = new GameObject("Score", typeof(Workshop.Score)).GetComponent<Workshop.Score>();
			health = new GameObject("Golem", typeof(Health)).GetComponent<Health>();
		});
		health.invincible = true;
		health.OnDamage(50f, Vector3.right);
		Assert.Equal(100f, health.health);
		health.invincible = false;
		// Negative damage is ignored.
		health.OnDamage(-5f, Vector3.right);
		Assert.Equal(100f, health.health);

		health.OnDamage(15f, Vector3.right);
		health.OnAward();
		// Each award heals up to 10, capped at the maximum: 85 becomes 95, then 100.
		Assert.Equal(95f, health.health);
		health.OnAward();
		Assert.Equal(100f, health.health);

		health.OnDamage(100f, Vector3.right);
		Assert.True(health.dead);
		health.OnDamage(10f, Vector3.right);
		// Damage after death leaves health at 0.
		Assert.Equal(0f, health.health);

		score.score = 250;
		health.Die();
		// Dying takes 50 off the score (250 to 200) and records one death.
		Assert.Equal(200, score.score);
		Assert.Equal(1, PlayerPrefs.GetInt("Deaths"));
	}
}
