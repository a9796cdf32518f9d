using UnityEngine;
using System.Collections;

/// <summary>
/// Runs one of three noise-driven camera shakes on camObject. Each profile has its own duration,
/// speed and magnitude.
/// </summary>
public class PerlinShake : MonoBehaviour
{
	public bool test = false;
	private bool isShaking = false;
	public GameObject camObject;
	public float duration = 0.5f;
	public float speed = 1.0f;
	public float magnitude = 0.1f;
	public float DeathDuration = 0.5f;
	public float DeathSpeed = 3.0f;
	public float DeathMagnitude = 3.0f;
	public float PickDuration = 0.25f;
	public float PickSpeed = 0.5f;
	public float PickMagnitude = 0.1f;
	private float x;
	private float y;
	private float z;

	void Start()
	{
		if (camObject == null) 
		{
			camObject = GameObject.FindGameObjectWithTag ("MainCamera");
		}
	}

	void Update()
	{
		// Inspector toggle for testing. It plays the death shake once, then clears itself.
		if (test)
		{
			PlayDeathShake();
			test = false;
			Debug.Log("Shaking");
		
		}

		// The camera position is only sampled into x, y and z while a shake is running.
		if (!isShaking) return;

		x = camObject.transform.localPosition.x;
		y = camObject.transform.localPosition.y;
		z = camObject.transform.localPosition.z;
	
	
	}

	/// <summary>
	/// Each call starts a new coroutine and does not stop one that is already running.
	/// </summary>
	public void PlayShake()
	{
		isShaking = true;
		StartCoroutine("Shake");
	}

	public void PlayDeathShake()
	{
		isShaking = true;
		StartCoroutine("DeathShake");
	}

	public void PlayPickShake()
	{
		isShaking = true;
		StartCoroutine("PickShake");
	}


	IEnumerator Shake() 
	{
		float elapsed = 0.0f;
		
		Vector3 originalCamPos = camObject.transform.localPosition;
		z = originalCamPos.z;
		
		float randomStart = Random.Range(-1000.0f, 1000.0f);
		
		while (elapsed < duration) {
			
			elapsed += Time.deltaTime;
			
			// Example: at elapsed 0.375 of 0.5, percentComplete is 0.75 and the damper is 0.5. The
			// last frame can overshoot past 1, but the clamp keeps the damper at 0.
			float percentComplete = elapsed / duration;
			
			// We want to reduce the shake from full power to 0 starting half way through
			float damper = 1.0f - Mathf.Clamp (2.0f * percentComplete - 1.0f, 0.0f, 1.0f);
			
			// Calculate the noise parameter starting randomly and going as fast as speed allows
			float alpha = randomStart + speed * percentComplete;
			
			// map noise to [-1, 1]
			x = Util.Noise.GetNoise(alpha, 0.0, 0.0) * 2.0f - 1.0f;
			y = Util.Noise.GetNoise(0.0, alpha, 0.0) * 2.0f - 1.0f;
			
			x *= magnitude * damper;
			y *= magnitude * damper;
			
			// Only x and y are offset, so depth stays fixed during the shake.
			camObject.transform.localPosition = new Vector3 (x, y, z);
			
			yield return null;
		}
		
		// The loop only ends after elapsed reaches duration, so this always runs and the shake
		// never leaves the camera offset.
		camObject.transform.localPosition = originalCamPos;
		
		isShaking = false;
		
		
	}

	IEnumerator DeathShake()
	{
		float elapsed = 0.0f;
		
		Vector3 originalCamPos = camObject.transform.localPosition;
		z = originalCamPos.z;
		
		float randomStart = Random.Range(-1000.0f, 1000.0f);
		
		while (elapsed < DeathDuration) {
			
			elapsed += Time.deltaTime;
			
			float percentComplete = elapsed / DeathDuration;
			
			// We want to reduce the shake from full power to 0 starting half way through
			float damper = 1.0f - Mathf.Clamp (2.0f * percentComplete - 1.0f, 0.0f, 1.0f);
			
			// Calculate the noise parameter starting randomly and going as fast as speed allows
			float alpha = randomStart + DeathSpeed * percentComplete;
			
			// map noise to [-1, 1]
			x = Util.Noise.GetNoise(alpha, 0.0, 0.0) * 2.0f - 1.0f;
			y = Util.Noise.GetNoise(0.0, alpha, 0.0) * 2.0f - 1.0f;
			
			x *= DeathMagnitude * damper;
			y *= DeathMagnitude * damper;
			
			camObject.transform.localPosition = new Vector3 (x, y, z);
			
			yield return null;
		}
		
		camObject.transform.localPosition = originalCamPos;
		
		isShaking = false;
	}

	IEnumerator PickShake()
	{
		float elapsed = 0.0f;
		
		Vector3 originalCamPos = camObject.transform.localPosition;
		z = originalCamPos.z;
		
		float randomStart = Random.Range(-1000.0f, 1000.0f);
		
		while (elapsed < PickDuration) {
			
			elapsed += Time.deltaTime;
			
			float percentComplete = elapsed / PickDuration;
			
			// We want to reduce the shake from full power to 0 starting half way through
			float damper = 1.0f - Mathf.Clamp (2.0f * percentComplete - 1.0f, 0.0f, 1.0f);
			
			// Calculate the noise parameter starting randomly and going as fast as speed allows
			float alpha = randomStart + PickSpeed * percentComplete;
			
			// map noise to [-1, 1]
			x = Util.Noise.GetNoise(alpha, 0.0, 0.0) * 2.0f - 1.0f;
			y = Util.Noise.GetNoise(0.0, alpha, 0.0) * 2.0f - 1.0f;
			
			x *= PickMagnitude * damper;
			y *= PickMagnitude * damper;
			
			camObject.transform.localPosition = new Vector3 (x, y, z);
			
			yield return null;
		}
		
		camObject.transform.localPosition = originalCamPos;
		
		isShaking = false;
	}
}
