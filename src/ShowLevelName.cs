/*
 * After one frame, shows the loaded scene name, then five seconds later replaces it with the
 * CurrentLevel preference, which reads 0 if it was never saved.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShowLevelName : MonoBehaviour 
{
	public Text m_text;
	
	IEnumerator Start ()
	{
		
		// Wait for end of frame
		yield return new WaitForEndOfFrame();
		
		if (m_text)
		{
			m_text.text = "Level is "+Application.loadedLevelName;
		}
		
		Invoke("CheckLevel", 5.0f);
	}
	
	void CheckLevel()
	{
		int d = PlayerPrefs.GetInt("CurrentLevel");
		if (m_text)
		{
			m_text.text = "Level #"+d.ToString();
		}
	}
}
