/*
 * On player contact, activates every golem in the array, then schedules golemParent for
 * destruction.
 */
using UnityEngine;

public class GolemTrigger : MonoBehaviour {
	public GameObject[] golems;
	public GameObject golemParent;
	public float delay = 10.0f;
	private GolemBehavior golemBehavior;

	void OnTriggerEnter2D(Collider2D other)
	{

		if (other.gameObject.tag == "Player")
		{
		for (int i = 0; i < golems.Length; i++)
			{
			golemBehavior = golems[i].GetComponent<GolemBehavior>();
			golemBehavior.ActivateGolem();
			}
		// With a delay of 10, the parent and its children are removed ten seconds after the touch.
		Destroy(golemParent, delay);
		}
	}
}
