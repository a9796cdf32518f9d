using UnityEngine;

public class OneWayColision : MonoBehaviour {
	public BoxCollider2D platform; //platform collider
	public bool oneWay = false; //determines whether collision effector is on or not
	// Use this for initialization
	
	void Start () {
	
	}
	
	void FixedUpdate () {
		// The collider is rewritten every physics step, so it follows the trigger state one step
		// late at most.
		platform.enabled = !oneWay;//if one way is true, sets collider bool to false meaning that it is a one way platform, if false sets collider to true
	}
	
	/// <summary>
	/// Any collider staying in the trigger turns the platform off, not only the player.
	/// </summary>
	void OnTriggerStay2D(Collider2D other) {
		oneWay = true;//sets bool that turns effectors on and off to true
	}
	
	/// <summary>
	/// The first collider to leave turns the platform back on, whatever else still overlaps.
	/// </summary>
	void OnTriggerExit2D(Collider2D other) {
		oneWay = false;//sets Bool that turns effectors on or off to false
	}
}
