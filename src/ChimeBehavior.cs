/*
 * When the player enters the trigger, plays the chime animation and particle burst.
 */
using UnityEngine;

public class ChimeBehavior : MonoBehaviour {
		public ParticleSystem enPop;
		
	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "Player") {
			// Starting the sound only when it is idle keeps repeated touches from restarting it.
			if (!GetComponent<AudioSource> ().isPlaying) {
				GetComponent<AudioSource> ().Play ();
			}
			GetComponent<Animation> ().Play ();
			enPop.Play();
		}
	
	}
}
