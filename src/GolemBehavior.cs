/*
 * Holds the body kinematic until ActivateGolem is called, then adds a torque impulse of speed on
 * every physics step.
 */
using UnityEngine;

public class GolemBehavior : MonoBehaviour {
	private bool rolling = false;
	
	public bool changeTorque = false;
	public float speed = 1.0f;
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
		if(changeTorque)
		{
			// For example, a speed of 1 becomes -1, so the golem rolls the other way.
			speed = speed * -1;
		}

	}

	public void ActivateGolem()
	{
		// The rolling flag makes repeat activations do nothing.
		if(rolling == false)
		{
		gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
		rolling = true;
		}
	}
	
	void FixedUpdate () {
		if(rolling)
		{
			GetComponent<Rigidbody2D>().AddTorque(speed, ForceMode2D.Impulse);
		}
	}
}
