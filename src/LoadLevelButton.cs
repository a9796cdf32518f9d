/*
 * Loads a scene by build index through AutoFade, using the configured fade times and color.
 */
using UnityEngine;

public class LoadLevelButton : MonoBehaviour {

	public float m_fadeOutTime 	= 0.4f;
	public float m_fadeInTime 	= 1.0f;
	public Color m_fadeToColor 	= Color.black;

	public void LoadThisLevel(int lvl)
	{
		AutoFade.LoadLevel (lvl, m_fadeOutTime, m_fadeInTime, m_fadeToColor);
	}
}
