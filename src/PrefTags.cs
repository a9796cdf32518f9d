/*
 * String constants used as stored preference keys; each stored key is the quoted value, not the
 * constant's name.
 */
using UnityEngine;

public class PrefTags : MonoBehaviour 
{
	public const string Wallet = "Wallet";
	public const string LevelScore = "LevelScore";
	
	public const string Deaths = "Deaths";
	
	/// <summary>
	/// StrandsFound and StrandsAvailable differ only by the player_ prefix.
	/// </summary>
	public const string StrandsFound = "player_DNA_PickUp";

	public const string NeucleotidesFound = "player_Neucliotide";
	
	public const string StrandsAvailable = "DNA_PickUp";

	public const string NeucleotidesAvailable = "Neucliotide";
	
	
	/// <summary>
	/// ShowLevelName reads this same CurrentLevel key through a literal string.
	/// </summary>
	public const string CurrentLevel = "CurrentLevel";
	public const string DidCompleteLevel = "DidCompleteLevel";
	public const string LastCompletedLevel = "LastCompletedLevel";
	
	public const string LoadingScreenMessage = "LoadingScreenMessage";
}
