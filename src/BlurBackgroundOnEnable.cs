/*
 * Turns on the BlurOptimized effect on the main camera while this object is enabled, and turns it
 * off again when the object is disabled.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class BlurBackgroundOnEnable : MonoBehaviour {

	BlurOptimized m_blurEffect;
	
	void OnEnable() {
		if(!m_blurEffect)
			if(Camera.main)
				m_blurEffect = Camera.main.gameObject.GetComponent<BlurOptimized>();

		if(m_blurEffect)
			m_blurEffect.enabled = true;
	}

	void OnDisable() {
		if(m_blurEffect) {
			m_blurEffect.enabled = false;
        }
	}
}
