using UnityEngine;
using Xunit;

/// <summary>Job 1: start and move between screens.</summary>
public class ScreensTests : EngineReset
{
	[Fact]
	public void GameScreenResetsTheRunAndLoadsTheSavedLevelAdditively()
	{
		for (int i = 0; i < 6; i++)
		{
			int index = i;
			Engine.AddScene("Scene" + i, () => {
				new GameObject("Level" + index);
				if (index == 2)
					new GameObject("GameScreen", typeof(GameScreenStart));
			});
		}
		PlayerPrefs.SetInt("CurrentLevel", 5);
		foreach (string key in new[] { "DNA_PickUp", "player_DNA_PickUp", "Neucliotide", "player_Neucliotide", "Deaths", "DidCompleteLevel" })
			PlayerPrefs.SetInt(key, 7);

		Application.LoadLevel(2);
		Engine.Step(0.02f);
		foreach (string key in new[] { "DNA_PickUp", "player_DNA_PickUp", "Neucliotide", "player_Neucliotide", "Deaths", "DidCompleteLevel" })
			Assert.Equal(0, PlayerPrefs.GetInt(key));
		Assert.Equal(5, PlayerPrefs.GetInt("CurrentLevel"));

		Engine.Step(0.02f);
		Assert.NotNull(GameObject.Find("Level5"));
		Assert.NotNull(GameObject.Find("GameScreen"));
		Assert.Equal(2, Application.loadedLevel);

		Engine.Step(0.02f);
		Assert.Null(GameObject.Find("GameScreen"));
		Assert.NotNull(GameObject.Find("Level2"));
	}
}
