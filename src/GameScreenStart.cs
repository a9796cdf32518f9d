using UnityEngine;
using System.Collections;

/// <summary>
/// Bootstrap scene. It resets the per-run counters and additively loads the chosen level.
/// </summary>
public class GameScreenStart : MonoBehaviour 
{
	public string m_loadingScreenMessage = "In a World";

	int m_levelToLoad = 3;

	void Awake()
	{
		// this is usually just for debug when sometimes it doesn't load scene 3;
		int curLevel = PlayerPrefs.GetInt("CurrentLevel");
		// Levels 3 and below fall back to scene 3, and the wallet is only created when it is
		// missing.
		if(curLevel >= 4)
		{
			m_levelToLoad = curLevel;
		}
		else
		{
			m_levelToLoad = 3;
			if(!PlayerPrefs.HasKey("Wallet"))
			{
				PlayerPrefs.SetInt("Wallet", 0);
			}
		}
		
		// zero this so I can count up how many are picked up each time played
		PlayerPrefs.SetInt("DNA_PickUp", 0);
		PlayerPrefs.SetInt("player_DNA_PickUp", 0);
		PlayerPrefs.SetInt("player_Neucliotide", 0);
		PlayerPrefs.SetInt("Neucliotide", 0);
		PlayerPrefs.SetInt("Deaths", 0);
		PlayerPrefs.SetString("LoadingScreenMessage", m_loadingScreenMessage);
		PlayerPrefs.SetInt("CurrentLevel", m_levelToLoad);
		PlayerPrefs.SetInt("DidCompleteLevel", 0);

	}

	// This will move to the next screen
	IEnumerator Start()
	{
		//waits for one frame
		yield return new WaitForEndOfFrame ();

		//load the new Level
		Application.LoadLevelAdditive (m_levelToLoad);

		//waits for one frame after new level has been loaded
		yield return new WaitForEndOfFrame ();

		//delete the loading level when the new level has loaded
		Destroy(this.gameObject);
	}
}
