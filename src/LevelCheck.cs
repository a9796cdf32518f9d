/*
 * In Awake, compares the loaded level index to a range before logging and activating its object.
 */
using UnityEngine;

public class LevelCheck : MonoBehaviour {
	
	void Awake()
	{
		if(Application.loadedLevel < 3 && Application.loadedLevel > 12)
		{
			Debug.Log("HI!!!!!!");
			gameObject.SetActive(true);
		}
	}
}
