using UnityEngine;

// A list of tags used by the game.
public class Tags : MonoBehaviour 
{
	/// <summary>
	/// Values must match tag names defined in the project.
	/// </summary>
	public const string player = "Player";
	public const string gameController = "GameController";

}
