/*
 * Runs a timed sequence after the Player enters the trigger: a timer advances, the main Animator
 * trigger and particle emission start once the timer passes mainDelay, and emission stops and the
 * sequence resets once it passes selfDestructDelay. With mainDelay 1 and selfDestructDelay 10, the
 * animation starts about 1 second after entry and the emitters go quiet about 9 seconds later.
 */
using UnityEngine;

public class ScriptedAnimationController : MonoBehaviour 
{
	bool animPlay;
	
	public GameObject mainAnimation;
	private Animator mainState;
	
	public GameObject[] particleEmitters;
	private ParticleSystem emitterObject;
	private float FXEmissionRate;
	
	
	private float time;

	public float mainDelay;
	public float periDelay;
	public float selfDestructDelay = 10.0f;
	
	public AudioSource ambiSource;
	public AudioClip ambientSoundClip;
	
	private bool hasFiredMainAnimations = false;
	private bool hasFiredPeripheralAnimatons = false;
	
	void Awake()
	{
		FXEmissionRate = 0.0f;
	}
	
	void Update()
	{
		
		if(animPlay)
		{
			time += Time.deltaTime;
		}
		
		if(!hasFiredMainAnimations && time > mainDelay)
		{
			hasFiredMainAnimations = true;
			MainAnimation();
		}
			
		if(!hasFiredPeripheralAnimatons && time > mainDelay + periDelay)
		{
			// Only this flag is set here, and the reset below does not clear it.
			hasFiredPeripheralAnimatons = true;
		}
		
		if(time > selfDestructDelay)
		{	
			StopParticleFX();
			animPlay = false;
			// Resetting time and the main flag lets a later Player entry replay the sequence.
			time = 0;
			hasFiredMainAnimations = false;
		}
		
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player")
		{
			animPlay = true;
			if(ambiSource)
			{
				ambiSource.PlayOneShot(ambientSoundClip);
			}
		}	
	}
	
	void MainAnimation()
	{
		
		mainState = mainAnimation.GetComponent<Animator>();
		mainState.SetTrigger("PlayAnim");
		
		PlayParticleFX();
	}
	
	void PlayParticleFX()
	{
		// All listed emitters get 35 per second; StopParticleFX sets them back to 0.
		FXEmissionRate = 35; 
		
		for(int i=0; i<particleEmitters.Length; i++)
		{
			emitterObject = particleEmitters[i].GetComponent<ParticleSystem>();		
			emitterObject.emissionRate = FXEmissionRate;
		}
	}
	
	void StopParticleFX()
	{
		FXEmissionRate = 0.0f; 
		
		for(int i=0; i<particleEmitters.Length; i++)
		{
			emitterObject = particleEmitters[i].GetComponent<ParticleSystem>();		
			emitterObject.emissionRate = FXEmissionRate;
		}
	}
	
}
