using UnityEngine;

// We need a collider on the pickup to detect collisions. I've added this RequireComponent() here to remember that if this script is on a gameobject, it needs a collider.
[RequireComponent(typeof(Collider2D))]
public class JumpReward : MonoBehaviour {
	/// <summary>
	/// Passed as the RewardJump argument. With SendMessage's default options, Unity logs an error
	/// if nothing on the player's object receives RewardJump.
	/// </summary>
	public Vector2 m_awardForce = Vector2.right; 
	public bool m_awardDuringJump = true;
	// Use this for initialization
	void Start () {
		// set trigger collider to true, which allows us to detect but not physically collide with it
		GetComponent<Collider2D> ().isTrigger = true;
	}
	
	
	
	// Get into the trigger
	void OnTriggerEnter2D (Collider2D other)
	{
		// if the other is the player.
		if (other.tag == "Player")
		{
			// SendMessage will call any function named RewardJump on the game object with the collider. 
			other.SendMessage("RewardJump", m_awardForce);
			
			// if theres an effect to play, play it!
			if (gameObject.GetComponent<AudioSource> () != null)
			{
				GetComponent<AudioSource> ().Play ();
			}
		}
	}
}
