using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The host's part: hands the scenes to the engine stand-in, loads scene 0, steps frames and clicks
/// where a player would: play, then a splice, then a next level. Everything else is the game's own.
/// </summary>
public static class Program
{
	const float Frame = 0.02f;
	const float MaxSeconds = 300f;

	public static int Main()
	{
		// Kept per user outside the project, as the engine keeps them, so a next run sees this one's.
		string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "splice-runner", "prefs.txt");
		Directory.CreateDirectory(Path.GetDirectoryName(prefs));
		PlayerPrefs.FilePath = prefs;

		int levelsLoaded = 0;
		Scenes.AddAll(name => {
			Console.WriteLine("== scene loaded: " + name);
			if (name.StartsWith("Level"))
				levelsLoaded++;
		});
		Application.LoadLevel(0);
		Engine.Step(Frame);

		Console.WriteLine("> click: play");
		UnityEngine.Object.FindObjectOfType<StartupScreen>().LoadTheLevelWithFade(1);

		float spliceScreenSince = -1;
		bool clicked = false;
		while (Time.time < MaxSeconds)
		{
			Engine.Step(Frame);
			if (levelsLoaded >= 2)
				return 0;
			if (clicked || Application.loadedLevel != 3)
				continue;
			if (spliceScreenSince < 0)
				spliceScreenSince = Time.time;
			if (Time.time - spliceScreenSince < 1.5f)
				continue;

			ScoreTally tally = UnityEngine.Object.FindObjectOfType<ScoreTally>();
			ItemDatabase database = UnityEngine.Object.FindObjectOfType<ItemDatabase>();
			Show(tally, database);
			if (tally.m_spliceAvailable.interactable)
			{
				Console.WriteLine("> click: splice");
				database.GetARandomSplice();
				Show(tally, database);
				Console.WriteLine("drawn card: " + database.m_spliceTitle.text);
			}
			Console.WriteLine("> click: next level (medium)");
			UnityEngine.Object.FindObjectOfType<LevelManager>().LoadAMediumLevel();
			clicked = true;
		}
		Console.WriteLine("the next level was not reached in " + MaxSeconds + " s");
		return 1;
	}

	static void Show(ScoreTally tally, ItemDatabase database)
	{
		Console.WriteLine("level score: " + tally.m_levelScore.text + ", wallet: " + tally.m_wallet.text
			+ ", collection: " + database.m_percentageFound.text);
		Console.WriteLine("skills: " + tally.m_skillsList.text.Replace("\n", " ").Trim() + " (" + tally.m_skillTitle.text + ")");
	}
}
