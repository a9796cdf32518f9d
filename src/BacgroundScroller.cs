/*
 * At start, sets up two UV scroll effects on this object, one for each layer speed, and switches
 * only the bottom one to Use_MainTex_ST.
 */
using UnityEngine;

public class BacgroundScroller : EchoGameObject {

	public Vector4 m_topLayerScrollSpeed;
	public Vector4 m_bottomLayerScrollSpeed;

	// Use this for initialization
	void Start () {
	
		EchoFXEvent.Scroll_echoUV (this, m_topLayerScrollSpeed, 0f);
		EchoFXEvent bottomLayer = EchoFXEvent.Scroll_echoUV (this, m_bottomLayerScrollSpeed, 0f);
		bottomLayer.Use_MainTex_ST ();
	}
}
