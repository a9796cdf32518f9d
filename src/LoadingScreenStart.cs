/*
 * Shows the saved loading message and appends " ." every half second. After m_delayBeforeLoading
 * seconds it fades into scene m_gameScene through AutoFade.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingScreenStart : MonoBehaviour {

	public float m_delayBeforeLoading;
	public Text m_loadMessage;
	public int m_gameScene = 2;

	IEnumerator Start()
	{
		// With no Text assigned or a zero delay, the message and blinking are skipped.
		if(m_loadMessage && m_delayBeforeLoading > 0)
		{
			m_loadMessage.text = PlayerPrefs.GetString("LoadingScreenMessage");
			InvokeRepeating("Blink", 0.5f, 0.5f);
		}		

		yield return new WaitForSeconds(m_delayBeforeLoading);
		AutoFade.LoadLevel (m_gameScene, 2.0f, 1.0f, Color.black);
	}

	void Blink()
	{
		m_loadMessage.text += " .";
	}
}
