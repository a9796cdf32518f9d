/*
 * Loads levels with a fade or at once, and toggles pause by setting the time scale to 0 while the
 * camera blur is on.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class StartupScreen : MonoBehaviour {

	bool isPaused = false;
    BlurOptimized m_blurEffect;

	public void LoadTheLevelWithFade(int level) {
		int currentlyPlayedLevel = PlayerPrefs.GetInt("CurrentLevel");

		// Stores CurrentLevel before loading: a random index if the stored value is above 1,
		// otherwise 4. The scene that is loaded is still the level argument.
		if(currentlyPlayedLevel > 1)
			PlayerPrefs.SetInt("CurrentLevel", PickARandomLevel());
		else
			PlayerPrefs.SetInt("CurrentLevel", 4);

		AutoFade.LoadLevel(level, 3, 1, Color.black);
	}

	public void LoadTheLevelImmediate(int level) {
		Application.LoadLevel(level);
	}

	public void TogglePause() {

		if (!m_blurEffect)
			if (Camera.main)
				m_blurEffect = Camera.main.gameObject.GetComponent<BlurOptimized>();
				
		isPaused = !isPaused;
		if(isPaused) {
			Time.timeScale = 0;
			if(m_blurEffect)
				m_blurEffect.enabled = true;
		}
		else {
			Time.timeScale = 1;
			if(m_blurEffect)
				m_blurEffect.enabled = false;
		}
	}

	int PickARandomLevel(){
        // Picks an index from 5 up to levelCount minus 1.
        int level = Random.Range(5, Application.levelCount); // The min (inclusive) and max (exclusive) values you want in the result

        return level;
	}
}
