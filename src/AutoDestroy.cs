/*
 * Each time the object is enabled, it waits m_delay seconds, unparents the object and passes it to
 * Spawner.DestroyMe.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroy : MonoBehaviour {
	
	public float m_delay = 2;
	
	private void OnEnable()
	{
		StartCoroutine( DestroyAfterDelay() );
	}
	
	IEnumerator DestroyAfterDelay()
	{
		yield return new WaitForSeconds(m_delay);
		transform.parent = null;
		Spawner.DestroyMe(gameObject);
	}
}
