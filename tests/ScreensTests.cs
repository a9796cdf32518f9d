/*
 * Walks between scenes: from the startup screen through the loading screen into a level, the game
 * screen that resets counters and additively loads the saved level, AutoFade level changes, and
 * the helpers that record and show the current level or reload it on L. Scenes are registered with
 * Engine.AddScene, and steps are counted so that each load is seen at its frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Start and move between screens.</summary>
public class ScreensTests : EngineReset
{
	[Fact]
	public void PlayFadesThroughTheLoadingScreenIntoTheFirstLevel()
	{
		Scenes.AddAll();
		PlayerPrefs.SetString("LoadingScreenMessage", "Hello");
		Application.LoadLevel(0);
		Engine.Step(0.02f);
		Object.FindObjectOfType<StartupScreen>().LoadTheLevelWithFade(1);
		// Starting play sets CurrentLevel to 4 at once.
		Assert.Equal(4, PlayerPrefs.GetInt("CurrentLevel"));

		Run(2.9f);
		Assert.Equal(0, Application.loadedLevel);
		Run(1.7f);
		// Scene 0 is still loaded at 2.92 s, and the loading screen (scene 1) has loaded by 4.62
		// s.
		Assert.Equal(1, Application.loadedLevel);
		// The loading text starts with the stored message followed by dots.
		Assert.StartsWith("Hello . .", GameObject.Find("Message").GetComponent<Text>().text);

		RunUntil(() => GameObject.FindGameObjectWithTag("Player") != null, 10f);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(4, PlayerPrefs.GetInt("CurrentLevel"));
		// Within 10 s the level scene 2 is running and the message has changed.
		Assert.Equal("In a World", PlayerPrefs.GetString("LoadingScreenMessage"));
	}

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
		string[] counters = { "DNA_PickUp", "player_DNA_PickUp", "Neucliotide", "player_Neucliotide", "Deaths", "DidCompleteLevel" };
		foreach (string key in counters)
			PlayerPrefs.SetInt(key, 7);

		Application.LoadLevel(2);
		Engine.Step(0.02f);
		foreach (string key in counters)
			Assert.Equal(0, PlayerPrefs.GetInt(key));

		Engine.Step(0.02f);
		Assert.NotNull(GameObject.Find("Level5"));
		Assert.NotNull(GameObject.Find("GameScreen"));
		// The next step adds the saved level 5 while scene 2 stays loaded.
		Assert.Equal(2, Application.loadedLevel);

		Engine.Step(0.02f);
		// One step later the GameScreen object has removed itself, while the rest of scene 2
		// remains.
		Assert.Null(GameObject.Find("GameScreen"));
		Assert.NotNull(GameObject.Find("Level2"));
	}

	[Fact]
	public void AutoFadeIgnoresASecondCallAndRemovesItselfAfterFadingIn()
	{
		Engine.AddScene("Zero", () => new GameObject("Button", typeof(LoadLevelButton)));
		Engine.AddScene("One", () => new GameObject("InOne"));
		Engine.AddScene("Two", () => new GameObject("InTwo"));
		Application.LoadLevel(0);
		Engine.Step(0.02f);
		LoadLevelButton button = Object.FindObjectOfType<LoadLevelButton>();
		button.LoadThisLevel(1);
		// The second load request is ignored because a fade is already running.
		button.LoadThisLevel(2);
		GUITexture overlay = Object.FindObjectOfType<AutoFade>().GetComponent<GUITexture>();

		Run(0.2f);
		Assert.InRange(overlay.color.a, 0.3f, 0.7f);
		Run(0.3f);
		// The overlay is mid-fade at 0.22 s, and level 1 has loaded by 0.52 s.
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Object.FindObjectOfType<AutoFade>());
		Run(1.1f);
		// After fading in, AutoFade removes itself and leaves alpha 0, so a new fade can start.
		Assert.Null(Object.FindObjectOfType<AutoFade>());
		Assert.Equal(0f, overlay.color.a);

		button = new GameObject("Again", typeof(LoadLevelButton)).GetComponent<LoadLevelButton>();
		button.LoadThisLevel(2);
		Run(0.5f);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void LevelHelpersRecordTheLevelShowItsNameAndReloadOnL()
	{
		for (int i = 0; i < 6; i++)
		{
			int index = i;
			Engine.AddScene("Scene" + i, () => {
				if (index != 5)
					return;
				// The helper clears the root's children, leaving no Tile, while
				// m_delayBeforeDestroy keeps the root for 10 s.
				GameObject root = new GameObject("LevelRoot", typeof(LevelLoaderHelper));
				root.GetComponent<LevelLoaderHelper>().m_delayBeforeDestroy = 10f;
				new GameObject("Tile").transform.SetParent(root.transform);
				GameObject levelName = new GameObject("LevelName", typeof(Text), typeof(ShowLevelName));
				levelName.GetComponent<ShowLevelName>().m_text = levelName.GetComponent<Text>();
			});
		}
		Application.LoadLevel(5);
		Engine.Step(0.02f);
		Engine.Step(0.02f);
		Assert.Equal(5, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Null(GameObject.Find("Tile"));
		Text name = Object.FindObjectOfType<ShowLevelName>().m_text;
		Assert.Equal("Level is Scene5", name.text);
		Run(5f);
		// The name first reads "Level is Scene5" and changes to "Level #5" by 5 s.
		Assert.Equal("Level #5", name.text);

		Input.Hold(KeyCode.L);
		Engine.Step(0.02f);
		// Holding L reloads through the loading scene 1 with a message naming scene and number.
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("Loading Scene5, Level No. 5", PlayerPrefs.GetString("LoadingScreenMessage"));
	}
}
