using UnityEngine;

/// <summary>
/// Fades an overlay to a colour, loads the level, then fades back and removes itself. The overlay
/// survives the load; a call while a fade runs is ignored.
/// </summary>
public class AutoFade : MonoBehaviour
{
	static AutoFade m_instance;

	GUITexture m_overlay;

	public static void LoadLevel(int level, float fadeOutTime, float fadeInTime, Color color)
	{
		if (m_instance)
			return;
		GameObject go = new GameObject("AutoFade");
		DontDestroyOnLoad(go);
		m_instance = go.AddComponent<AutoFade>();
		m_instance.m_overlay = go.AddComponent<GUITexture>();
		m_instance.m_overlay.color = new Color(color.r, color.g, color.b, 0);
		m_instance.StartCoroutine(m_instance.m_overlay.FadeGUITexture(0, 1, 0, fadeOutTime, () => m_instance.FadeIn(level, fadeInTime)));
	}

	void FadeIn(int level, float fadeInTime)
	{
		SetAlpha(1);
		Application.LoadLevel(level);
		StartCoroutine(m_overlay.FadeGUITexture(1, 0, 0, fadeInTime, () => {
			SetAlpha(0);
			Destroy(gameObject);
		}));
	}

	void SetAlpha(float alpha)
	{
		m_overlay.color = new Color(m_overlay.color.r, m_overlay.color.g, m_overlay.color.b, alpha);
	}
}
