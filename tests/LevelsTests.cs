/*
 * Checks that LevelGenerate spawns one chunk after a delay, and that LevelManager picks the next
 * level from the last level, the win flag and the death count. The Manager helper resets the
 * engine and seeds PlayerPrefs before each choice. The random picks are repeated so their ranges
 * are really exercised.
 */
using UnityEngine;
using Xunit;

/// <summary>Random level chunks; the next level choice.</summary>
public class LevelsTests : EngineReset
{
	[Fact]
	public void LevelGenerateSpawnsOneChunkFromABand()
	{
		Engine.Build(() => {
			LevelGenerate generator = new GameObject("Generator", typeof(LevelGenerate)).GetComponent<LevelGenerate>();
			generator.transform.position = new Vector3(5, 2);
			generator.EasyLevels = new[] { Engine.Prefab(() => new GameObject("Easy", typeof(SpriteRenderer))) };
			generator.MediumLevels = new[] { Engine.Prefab(() => new GameObject("Medium", typeof(SpriteRenderer))) };
			generator.HardLevels = new[] { Engine.Prefab(() => new GameObject("Hard", typeof(SpriteRenderer))) };
		});
		Run(1.1f);
		// Nothing spawns in the first 1.1 s, and by 1.3 s exactly one clone sits at the
		// generator's position.
		Assert.Empty(Object.FindObjectsOfType(typeof(SpriteRenderer)));
		Run(0.2f);
		Object[] chunks = Object.FindObjectsOfType(typeof(SpriteRenderer));
		Assert.Single(chunks);
		Assert.EndsWith("(Clone)", chunks[0].name);
		Assert.Equal(new Vector3(5, 2), ((SpriteRenderer)chunks[0]).transform.position);
	}

	/// <summary>
	/// Resets the engine, stores the last level and win flag, builds a player with the given death
	/// count plus a LevelManager, and by default asks it to choose the next level.
	/// </summary>
	static LevelManager Manager(int lastLevel, int won, int deaths, bool change = true)
	{
		Engine.Reset();
		Scenes.AddAll();
		PlayerPrefs.SetInt("CurrentLevel", lastLevel);
		PlayerPrefs.SetInt("DidCompleteLevel", won);
		LevelManager manager = null;
		Engine.Build(() => {
			new GameObject("Player", typeof(Health)).GetComponent<Health>().m_dieCount = deaths;
			manager = new GameObject("GameController", typeof(LevelManager)).GetComponent<LevelManager>();
		});
		if (change)
			manager.LoadALevelBasedOnNumberOfDeaths();
		return manager;
	}

	[Fact]
	public void ACompletedEasyLevelLeadsToAMediumOneThroughTheTally()
	{
		Manager(4, 1, 0);
		Assert.InRange(PlayerPrefs.GetInt("CurrentLevel"), 12, 20);
		Assert.Equal(4, PlayerPrefs.GetInt("LastCompletedLevel"));
		Assert.Equal("Very good, Grasshopper", PlayerPrefs.GetString("LoadingScreenMessage"));
		Run(0.2f);
		// The choice also loads the tally scene 3 within 0.2 s.
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void DifficultyBandsAndMessagesFollowTheLastLevel()
	{
		// Picks are random, so each band is sampled 20 times.
		for (int i = 0; i < 20; i++)
		{
			// Won level 8 with 4 deaths and lost level 13 both go to 5–11, and won level 18 goes
			// to 21–23, each with its own message.
			Manager(8, 1, 4);
			Assert.InRange(PlayerPrefs.GetInt("CurrentLevel"), 5, 11);
			Assert.Equal("Not bad, considering", PlayerPrefs.GetString("LoadingScreenMessage"));
			Manager(13, 0, 0);
			Assert.InRange(PlayerPrefs.GetInt("CurrentLevel"), 5, 11);
			Assert.Equal("Better luck next time!", PlayerPrefs.GetString("LoadingScreenMessage"));
			Manager(18, 1, 0);
			Assert.InRange(PlayerPrefs.GetInt("CurrentLevel"), 21, 23);
			Assert.Equal("Excellent, a worthy competitor", PlayerPrefs.GetString("LoadingScreenMessage"));

			LevelManager manager = Manager(5, 1, 0, false);
			PlayerPrefs.SetInt("CurrentLevel", 5);
			manager.LoadAnEasyLevel();
			// An easy pick from level 5 lands in 6–11, and a hard pick from 22 is always 21 or 23,
			// never the current level.
			Assert.InRange(PlayerPrefs.GetInt("CurrentLevel"), 6, 11);
			PlayerPrefs.SetInt("CurrentLevel", 22);
			manager.LoadAHardLevel();
			Assert.Contains(PlayerPrefs.GetInt("CurrentLevel"), new[] { 21, 23 });
			Assert.Equal("Whoah! You go girl!", PlayerPrefs.GetString("LoadingScreenMessage"));
		}
	}
}
