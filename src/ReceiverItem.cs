using UnityEngine;
using System.Collections;

/// <summary>
/// One receiver of a SignalSender: the message is sent to the receiver after the delay.
/// </summary>
[System.Serializable]
public class ReceiverItem
{
	public GameObject receiver;
	public string action = "OnSignal";
	public float delay;

	public IEnumerator SendWithDelay(MonoBehaviour sender)
	{
		yield return new WaitForSeconds(delay);
		if (receiver)
			receiver.SendMessage(action);
	}
}
