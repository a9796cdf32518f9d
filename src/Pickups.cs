using UnityEngine;
using Workshop;
public class Pickups : MonoBehaviour {

	public GameObject m_popEffect; // An effect that plays when the pickup is touched. 
	public GameObject m_flashEffect; // An effect that plays when the pickup is touched. 
	public string m_sendMessageToPlayer = string.Empty; // send a message to the Player. This could be anything you want.
	public float m_floatToSendWithMessage = 1.0f; // send a float. Think of this as a parameter value for the message you want to send to the player
	private Score m_score ; // the scoring component found in the scene
	public int m_awardAmount = 10; // if there is a score component connected to the game, award it however many. 
	public GameObject shakeRig;
	public bool destroyOnPickup = true;	// Remove the pickup from the game
	public bool isShakey  = false;
	/// <summary>
	/// This runs in Awake, so m_score is found before Start registers this pickup.
	/// </summary>
	void Awake()
	{
		
		GameObject m_scoreObject = GameObject.Find("Score");
		if (m_scoreObject)
		{
			m_score =m_scoreObject.GetComponent< Score >();
		}
	}
	// Use this for initialization
	void Start () {
		// This replaces any inspector value.
		shakeRig = GameObject.FindGameObjectWithTag("MainCamera");
		if (m_score ) // if we have a scoring mechanism in the scene.
		{
			// Every pickup counts itself at Start, keyed by its name.
			m_score.AddPickupTotal(gameObject.name);	// add one to the pickup total.
		}
	}
	
	// When you touch it...
	void OnTriggerEnter2D( Collider2D other)
	{
		// Only trigger on the Player.
		if ( other.gameObject.tag =="Player"){
			// Shaky pickups reuse the death shake profile.
			if( isShakey && shakeRig!= null){
				PerlinShake camShake = shakeRig.GetComponent<PerlinShake>();
				if ( camShake){											
				camShake.PlayDeathShake();										
				}	
			}
			if ( m_popEffect){
				// Spawn a little pop!
				Spawner.Spawn(m_popEffect, transform.position, transform.rotation);
			}
			
			// Spawn a little flash!
			if ( m_flashEffect){
				Spawner.Spawn(m_flashEffect, transform.position, transform.rotation);
			}
			
			// Empty or single-character names are never sent.
			if ( m_sendMessageToPlayer.Length> 1){
				// send a message to the Player. This could be anything you want.
				other.SendMessage(m_sendMessageToPlayer, m_floatToSendWithMessage);
			}
			if ( m_score){
				// Names are the keys, so "Coin" and "Coin (1)" count as separate events.
				m_score.UpdateScore(gameObject.name,m_awardAmount); // the name of the game object will be the score event name. that way we we can see how many pickups of each type we get!
  			}
			
			// With this off, each new entry awards the score and effects again.
			if (destroyOnPickup){
				// And destroy the pickup
				Destroy(gameObject);
			}
		}
	}
}
