/*
 * Kills the player on trigger contact and plays the camera's death shake; the player, its Health
 * and the camera are found by tag once in Start.
 */
using UnityEngine;

public class DieTrigger : MonoBehaviour {
	public GameObject shakeRig;
	private GameObject m_player;
	private Health m_playerHealth = null; // script that attaches to the player

	// Use this for initialization
	void Start () {
		// This replaces any shakeRig value set in the inspector.
		shakeRig = GameObject.FindGameObjectWithTag ("MainCamera");

		m_player = GameObject.FindGameObjectWithTag ("Player");
		if ( m_player) m_playerHealth = m_player.GetComponent<Health>();
		
	}
	void OnTriggerEnter2D( Collider2D other)
	{
		if ( other.gameObject.tag =="Player"){
			
			// If no Health was found, Die is skipped but the shake still plays.
			if ( m_playerHealth) m_playerHealth.Die();
			shakeRig.GetComponent<PerlinShake>().PlayDeathShake();
		}
		
		
	}
}
