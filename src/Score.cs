using UnityEngine;

namespace Workshop
{
	/// <summary>
	/// The level's score, on the object named "Score". Pickups count themselves and their finds in
	/// PlayerPrefs, keyed by the pickup's name, for the tally screen.
	/// </summary>
	public class Score : MonoBehaviour
	{
		public int score = 0;

		/// <summary>
		/// One more pickup of this name in the level.
		/// </summary>
		public void AddPickupTotal(string pickupName)
		{
			PlayerPrefs.SetInt(pickupName, PlayerPrefs.GetInt(pickupName) + 1);
		}

		public void UpdateScore(string pickupName, int amount)
		{
			score += amount;
			PlayerPrefs.SetInt("player_" + pickupName, PlayerPrefs.GetInt("player_" + pickupName) + 1);
			PlayerPrefs.SetInt(PrefTags.LevelScore, score);
		}

		/// <summary>
		/// Saves again, since Health.Die cuts the score directly.
		/// </summary>
		void OnDisable()
		{
			PlayerPrefs.SetInt(PrefTags.LevelScore, score);
		}
	}
}
