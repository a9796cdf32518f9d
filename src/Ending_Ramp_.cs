/*
 * When the Player-tagged collider enters, plays this object's sound unless it is already playing,
 * fires the endPop particles and shakes the main camera.
 */
using UnityEngine;

public class Ending_Ramp_ : MonoBehaviour 
{
	
	public ParticleSystem endPop;
	
	void OnTriggerEnter2D(Collider2D other)
	{

		if (other.tag == "Player")
		{	
			if(!GetComponent<AudioSource>().isPlaying)
			{
				GetComponent<AudioSource>().Play();
			}
			//Activate Particle System
			//Call Screen Shake
			endPop.Play();

			PerlinShake camComponent = Camera.main.GetComponent<PerlinShake>();
			// A main camera without a PerlinShake component skips the shake.
			if(camComponent)
			{
				camComponent.PlayDeathShake();
			}		
		}
	}
}
