using UnityEngine;

public class EarthQuakeBehavior : MonoBehaviour{
	public GameObject shakeRig;
	public Animation Anim;
	public ParticleSystem em_;
	public Transform rockslidePosition;
	public GameObject m_Rock;
	public float RockFallingRange  = 100;
	private float x;
	private float y;
	private Vector3 pos ;
	private float lastRockDropped = 0;
	public float earthQuakeDuration = 15;
	public bool falling;
	private int breaker = 0;
	// Use this for initialization
	void Start () {
		
		// y is read once from the world position. Later moves write it back as a local position.
		y = rockslidePosition.position.y;
		em_.emissionRate = 0;
		shakeRig = GameObject.FindGameObjectWithTag ("MainCamera");
		falling = false;
	}
	
	void Update () {
		if( falling) RockSlides ();
	 	
	}
	
	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "Player") {
			shakeRig.GetComponent<PerlinShake>().PlayShake();
			if(GetComponent<AudioSource> ()!= null &&!GetComponent<AudioSource> ().isPlaying) {
				GetComponent<AudioSource> ().Play ();
			}
			if (!Anim.isPlaying){
				Anim.Play();

			}
			// Re-entering during a quake keeps the current rock count.
			falling = true;
		}
	
	}

	void RockSlides()
	{		
		// At most one rock per second while falling.
		if (Time.time > lastRockDropped + 1f)	//if a second has passed since i dropped the last rock....
		{
			if ( m_Rock){ // if have a rock to spawn, make one
				// Each rock spawns at the previous position before the marker moves.
				Spawner.Spawn(m_Rock, rockslidePosition.position, rockslidePosition.rotation);
				
			}
			x = Random.Range(-RockFallingRange,RockFallingRange);
			pos = new Vector3(x,y,0);
			rockslidePosition.localPosition = pos;
			
			em_.emissionRate = 10;
			lastRockDropped = Time.time; // set last rock dropped to the time in real seconds
			breaker++;
			// breaker counts rocks, so 15 means about 15 rocks over roughly 15 seconds.
			if (breaker >= earthQuakeDuration &&falling)
			{
				falling = false;
				em_.emissionRate = 0;
				// Resetting this lets the next trigger drop a rock at once.
				lastRockDropped = 0;
				breaker = 0;
			}
		}
		
	}

}
