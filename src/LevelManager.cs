using UnityEngine;

/// <summary>
/// Picks the next level index from difficulty bands and sets the loading message.
/// </summary>
public class LevelManager : MonoBehaviour {
	public Health m_playerHealth;
	public int levelMin 	= 5;
	public int levelMax 	= 4;			// should be set to number of levels in game from Build Settings
	/// <summary>
	/// Bands are easy from levelMin up to 12, medium from 12 to 21, and hard from 21 to levelCount,
	/// with the upper bound excluded.
	/// </summary>
	public int levelMedCutoff = 12;
	public int levelHardCutoff = 21;

	private bool playedAMediumLevel = false;

	void Awake()
	{
		levelMax = Application.levelCount;
	}

	void ChangeLevel()
	{
		int lastLvl = PlayerPrefs.GetInt("CurrentLevel");
		int won = PlayerPrefs.GetInt("DidCompleteLevel");

		// save level in case we need to make difficulty choice
		PlayerPrefs.SetInt("LastCompletedLevel", lastLvl);

		// there's only 3 sets of levels right now, couldn't figure out a way to
		// make this work better because of boundaries
		if(lastLvl >= levelMedCutoff && lastLvl < levelHardCutoff)
		{
			playedAMediumLevel = true;
		}
		// set new max and mins based on difficulty
		if(m_playerHealth)
		{
			// More than 3 deaths or a loss means an easy level. After a medium level comes a hard
			// one, and otherwise a medium one.
			if(m_playerHealth.m_dieCount > 3 || won == 0)
			{
				levelMin = 5;
				levelMax = levelMedCutoff;
			}
			else if(playedAMediumLevel)
			{
				levelMin = levelHardCutoff;
				levelMax = Application.levelCount;
			}
			else
			{
				levelMin = levelMedCutoff;
				levelMax = levelHardCutoff;
			}
		}
		string loadMsg = "In a World";
		if(won == 1)
		{
			if(lastLvl > 16)
			{
				loadMsg = "Excellent, a worthy competitor";
			}
			else if(lastLvl > 7)
			{
				loadMsg = "Not bad, considering";
			}
			else
			{
				loadMsg = "Very good, Grasshopper";
			}
		}
		else
		{
			loadMsg = "Better luck next time!";
		}

		int newLvlInt = GetNewLevelInt(levelMin, levelMax, lastLvl);

		PlayerPrefs.SetInt("CurrentLevel", newLvlInt);
		PlayerPrefs.SetString("LoadingScreenMessage", loadMsg);
		AutoFade.LoadLevel(3, 0.1f, 0.5f, Color.black);
	}

	/// <summary>
	/// Rerolls until the result differs from lastLvl. A range holding only lastLvl, or an empty
	/// range, never ends.
	/// </summary>
	int GetNewLevelInt(int lvlMin, int lvlMax, int lastLvl)
	{
		bool found = true;
		int newLvlInt = lastLvl;

		while(found)
		{
			// The int overload of Random.Range excludes lvlMax.
			int possibleNum = UnityEngine.Random.Range(lvlMin, lvlMax);

			if(possibleNum != newLvlInt)
			{
				newLvlInt = possibleNum;
				found = false;
			}	
		}
		return newLvlInt;
	}

	public void LoadAnEasyLevel()
	{
		int lastLvl = PlayerPrefs.GetInt("CurrentLevel");
		// save level in case we need to make difficulty choice
		PlayerPrefs.SetInt("LastCompletedLevel", lastLvl);

		int newLvlInt = GetNewLevelInt(levelMin, levelMedCutoff, lastLvl);

		PlayerPrefs.SetInt("CurrentLevel", newLvlInt);
		PlayerPrefs.SetString("LoadingScreenMessage", "Here you go Grasshopper");
		Application.LoadLevel(1);
	}

	public void LoadAMediumLevel()
	{
		int lastLvl = PlayerPrefs.GetInt("CurrentLevel");
		// save level in case we need to make difficulty choice
		PlayerPrefs.SetInt("LastCompletedLevel", lastLvl);

		int newLvlInt = GetNewLevelInt(levelMedCutoff, levelHardCutoff, lastLvl);

		PlayerPrefs.SetInt("CurrentLevel", newLvlInt);
		PlayerPrefs.SetString("LoadingScreenMessage", "Up for a challenge?");
		Application.LoadLevel(1);
	}

	public void LoadAHardLevel()
	{
		int lastLvl = PlayerPrefs.GetInt("CurrentLevel");
		// save level in case we need to make difficulty choice
		PlayerPrefs.SetInt("LastCompletedLevel", lastLvl);

		int newLvlInt = GetNewLevelInt(levelHardCutoff, levelMax, lastLvl);

		PlayerPrefs.SetInt("CurrentLevel", newLvlInt);
		PlayerPrefs.SetString("LoadingScreenMessage", "Whoah! You go girl!");
		Application.LoadLevel(1);
	}

	public void LoadALevelBasedOnNumberOfDeaths()
	{
		// encapsulated the script that chooses a level to load
		// this is wasy with no difficulty option
		m_playerHealth = FindObjectOfType<Health>();
		ChangeLevel();
	}
}
