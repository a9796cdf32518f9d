using UnityEngine;

/// <summary>
/// Any collider entering the trigger, whatever its tag, fires the PlayAnim Animator trigger and
/// plays the sound.
/// </summary>
public class SimpleAnimTrigger : MonoBehaviour 
{
	public Animator thisObjectsAnim;
	public AudioSource thisObjectsAudio;

	public GameObject DestroyAnimObject;

	void OnTriggerEnter2D(Collider2D other)
	{
		PlaySimpleAnim();
	
	}
	
	
	public void PlaySimpleAnim()
	{
		//Plays visual anim.
		thisObjectsAnim.SetTrigger("PlayAnim");

		// Plays sound Anim
		if(thisObjectsAudio != null && !thisObjectsAudio.isPlaying)
		{
			// Skipped while the sound is already playing, so repeated entries don't restart it.
			thisObjectsAudio.Play();
		}
	}	
}
