using UnityEngine;
using System.Collections.Generic;

public class TriggerOnPresence2D : MonoBehaviour 
{

	// Categories of signals to send.
	public SignalSender m_enterSignals;
	public SignalSender m_enterOnceSignals;
	public SignalSender m_exitSignals;

	// tag by which this triggers objects. The object that this script is attached
	// doesn't have to have this tag.
	public string m_triggerTag = Tags.player;
	
	// List of objects that are in trigger.
	private List<GameObject> m_objects;

	//==================================================================================
	void Awake()
	{
		// Trigger messages still reach a disabled script, so enabled only shows whether something
		// is inside.
		m_objects = new List<GameObject>();
		// Disable ourselves until something enters the trigger
		enabled = false;
	}
	//==================================================================================
	void OnTriggerEnter2D(Collider2D other)
	{
		// We only care about trigger colliders
		if( other.isTrigger == false ){ return; }

		// Check the tag
		if( other.tag == m_triggerTag )
		{
			// If no object was in the trigger before we need to send enter signal
			bool sendSignal = m_objects.Count == 0;

			// An object with several trigger colliders is added once per collider. Each exit
			// removes one entry, so the count stays balanced.
			m_objects.Add(other.gameObject);
			
			// Only the first arrival into an empty trigger sends enter signals.
			if( sendSignal ){
				m_enterSignals.SendSignals(this);
				// Enter-once signals are sent on the first arrival only, once in the trigger's life.
				m_enterOnceSignals.onlyOnce = true;
				m_enterOnceSignals.SendSignals(this);
				// Enable ourselves
				enabled = true;
			}
		}
	}
	//==================================================================================
	void OnTriggerExit2D(Collider2D other)
	{
		// We only care about trigger colliders
		if( other.isTrigger == false ){ return; }
		// Only an object that entered can empty the trigger.
		if( m_objects.Contains(other.gameObject) == false ){ return; }

		// Force remove game object even if it's not the tagged one. There shouldn't
		// be an unbalance.
		if( m_objects.Contains(other.gameObject) ){
			// Remove drops only one matching entry.
			m_objects.Remove(other.gameObject);
		}
		
		// There are no objects in the trigger so we send exit signal and disable ourselves.
		if( m_objects.Count == 0 )
		{
			// Exit signals are sent only once the last tracked entry has left.
			m_exitSignals.SendSignals(this);
			// Disable ourselves.
			enabled = false;
		}
	}
}
