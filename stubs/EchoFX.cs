// Stand-in for the Echo FX package (EchoGameObject, EchoFXEvent): an event records the object,
// the UV scroll speed, the delay and the switch to _MainTex_ST; nothing is rendered.
using System.Collections.Generic;
using UnityEngine;

public class EchoGameObject : MonoBehaviour
{
	/// <summary>The events started on this object.</summary>
	[System.NonSerialized] public readonly List<EchoFXEvent> m_events = new List<EchoFXEvent>();
}

public class EchoFXEvent
{
	public EchoGameObject echoObject { get; private set; }
	public Vector4 speed { get; private set; }
	public float delay { get; private set; }
	public bool usesMainTexST { get; private set; }

	public static EchoFXEvent Scroll_echoUV(EchoGameObject obj, Vector4 speed, float delay)
	{
		EchoFXEvent fx = new EchoFXEvent { echoObject = obj, speed = speed, delay = delay };
		obj.m_events.Add(fx);
		return fx;
	}

	public void Use_MainTex_ST() { usesMainTexST = true; }
}
