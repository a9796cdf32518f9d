/*
 * On Player entry, plays the attached sound unless it is already playing, spawns particleObject at
 * this position only the first time, then destroys this object after 10 seconds.
 */
using UnityEngine;

public class OneShotParticleTrigger : MonoBehaviour 
{
	public GameObject particleObject;
	
	bool _oneShot = true;
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player")
		{	
			if(!GetComponent<AudioSource>().isPlaying)
			{
				GetComponent<AudioSource>().Play();
			}
			
			//Activate Particle System
			if(_oneShot == true)
			{
				Instantiate(particleObject, transform.position, transform.rotation);
				_oneShot = false;
			}
			
			Destroy(gameObject,10);
			
			
		}
	}

}
