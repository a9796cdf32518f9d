/*
 * Sets the Toggle from a PlayerPrefs integer each time the object is enabled; any non-zero value
 * turns it on.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof (Toggle))]
public class SetToggleOnAwake : MonoBehaviour {

	public string playerPrefString = "UseInAirControl";

	void OnEnable() {
		SetGUIValues();
	}

	public void SetGUIValues() {
		Toggle t = GetComponent<Toggle>();
		bool b = System.Convert.ToBoolean(PlayerPrefs.GetInt(playerPrefString));
		t.isOn = b;
	}
}
