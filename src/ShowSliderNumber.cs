/*
 * Writes a slider value into the Text between prefix and suffix, with two decimals, or rounded to
 * a whole number when showAsFloat is off.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof (Text))]
public class ShowSliderNumber : MonoBehaviour {

	public string prefix = "Value: ";
	public string suffix = string.Empty;

	public bool showAsFloat = true;

	public void UpdateLabel(float value) {
		Text t = GetComponent<Text>();
		if(t != null) {
			if(showAsFloat) {
				t.text = prefix + value.ToString("F2") + suffix;
			} else {
				t.text = prefix+value.ToString("F0") + suffix;
			}
		}
	}
}
