/*
 * Starts every receiver's SendWithDelay coroutine on the sender; when onlyOnce is set, calls after
 * the first do nothing.
 */
using UnityEngine;

[System.Serializable]
public class SignalSender
{
	public bool onlyOnce;
	public ReceiverItem[] receivers;
	
	private bool hasFired = false;
	
	public void SendSignals(MonoBehaviour sender)
	{
		if( hasFired == false || onlyOnce == false)
		{
			// The coroutines run on the sender, so their lifetime follows that MonoBehaviour.
			for(int i=0; i<receivers.Length; i++){
				sender.StartCoroutine(receivers[i].SendWithDelay(sender));
			}
			hasFired = true;
		}
	}
}
