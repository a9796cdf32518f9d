using UnityEngine;

public class SetCheckpoint2D : MonoBehaviour {
	// When the player bumps into me, set him to respawn here
	// Note that i deactivate the checkpoint upon use. 
	public Transform spawnTransform; // this next checkpoint designated by the level designeer
	
	/// <summary>
	/// Only names longer than one character are sent.
	/// </summary>
	public string m_pickupSendMessage = string.Empty; // send a message to the Player when you pick this up. You can use this while still maintaing the checkpoint.
	public float m_messageAmount = 1.0f; // send a float. Think of this as a parameter value for the message you want to send to the player
	public GameObject shakeRig;

	public GameObject m_pickupEffect; // Create an effect at me that plays when the player picks me up. 
	// Use this for initialization
	void Start () {
	// This replaces any inspector value. The camera must carry PerlinShake, and the player must
	// carry SpawnAtCheckpoint.
	shakeRig = GameObject.FindGameObjectWithTag ("MainCamera");
	}
	

	void OnTriggerEnter2D (Collider2D other)
	{
		// check to see if the player touched me
		if (other.gameObject.tag =="Player") {
			// set the players checkpoint to here
			SpawnAtCheckpoint tempCheckpoint = other.GetComponent<SpawnAtCheckpoint>();
	
			// if theres no spawn transform on the checkpoint.
			if ( !spawnTransform){
				// in that case, set the spawn transform to this checkpoint marker.
				Debug.LogWarning ("No spawntransform set on " + gameObject.name + ", setting spawnTransform to this gameObject");
				spawnTransform = transform;
			}
			tempCheckpoint.checkpoint = spawnTransform;
			shakeRig.GetComponent<PerlinShake>().PlayDeathShake();
			// Spawn an effect over me.
			if ( m_pickupEffect){
				Spawner.Spawn(m_pickupEffect, transform.position, transform.rotation);
			}



			// send a message to the Player.

			if ( m_pickupSendMessage.Length> 1){
				// send a message to the Player. This could be anything you want.
				other.SendMessage(m_pickupSendMessage, m_messageAmount);
			}
			
			// The checkpoint is removed after its first use, so it fires only once.
			Destroy (gameObject);
		}
	}
}
