using UnityEngine;

public class SceneJump : MonoBehaviour {

	public Vector2 upForce = Vector2.up;

	void Start () {
		// set trigger collider to true
		GetComponent<Collider2D> ().isTrigger = true;
	}
	
	
	
	
	/// <summary>
	/// The force is applied once per entry with AddForce's default Force mode, not as an impulse.
	/// </summary>
	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "Player")
		{
			// add a force to the player
			other.GetComponent<Rigidbody2D> ().AddForce (upForce);
			
			// if theres an effect to play, play it!
			if (gameObject.GetComponent<AudioSource> () != null)
			{
				GetComponent<AudioSource> ().Play ();
			}
		}
	}	
}
