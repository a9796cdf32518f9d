/*
 * Collects Unity tag names as string constants, so other scripts share one spelling of each tag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameTags : MonoBehaviour {

	// Tags
	public const string Player = "Player";
	public const string GameController = "GameController";
	public const string Coin = "Coin";
	public const string Key = "Key";
	public const string Lock = "Lock";
	public const string Enemy = "Enemy";
	/// <summary>
	/// Here the constant names differ from their values: scene objects must carry the string value,
	/// such as GroundPlatform, not the name Ground.
	/// </summary>
	public const string Ground = "GroundPlatform";
	public const string Platform = "OneWayPlatform";
	public const string MainCamera = "MainCamera";
}
