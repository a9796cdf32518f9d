/*
 * Moves this camera after each frame's updates to trail a target, leading it sideways in the
 * direction the target last moved fast enough and easing back to centre otherwise. An optional
 * parallax background is scrolled from the camera's local x. Start must run first, since it caches
 * the transform, the target's starting point and the depth offset that LateUpdate relies on.
 */
using UnityEngine;

public class Camera2DFollow : MonoBehaviour {

	public Transform target;
	public GameObject m_parallaxBackground;
	private Material m_parralaxMaterial;

	public float damping = 1;
	public float lookAheadFactor = 3;
	public float lookAheadReturnSpeed = 0.5f;
	public float lookAheadMoveThreshold = 0.1f;
	public float m_middleScrollSpeed = 0.002f;
	public float m_topScrollSpeed = 0.004f;
	public float m_bottomYOffset = -0.02f;
	private float offsetZ;

	private Vector3 lastTargetPosition;
	private Vector3 currentVelocity;
	private Vector3 lookAheadPos;
	private Vector4 parallaxSpeed = Vector4.zero;

	private Transform m_transform;

	// Use this for initialization
	private void Start() {
		m_transform = transform;
		lastTargetPosition = target.position;
		// Keeps the camera's starting z distance from the target, so the follow point stays at
		// that depth.
		offsetZ = (transform.position - target.position).z;
		if(m_parallaxBackground){
			m_parralaxMaterial = m_parallaxBackground.transform.GetComponent<Renderer>().material;
		}
	}
	
	// Update is called once per frame
	private void LateUpdate () {

		//only update lookahead pos if accelerating or changed direction
		float xMoveDelta = (target.position - lastTargetPosition).x;

		bool updateLookAheadTarget = Mathf.Abs(xMoveDelta) > lookAheadMoveThreshold;

		if (updateLookAheadTarget)
		{
			// This is a jump, not a blend: with threshold 0.1, a target move of +0.2 in one frame
			// sets lookahead straight to 3 units right.
			lookAheadPos = lookAheadFactor * Vector3.right * Mathf.Sign(xMoveDelta);
		}
		else
		{
			lookAheadPos = Vector3.MoveTowards(lookAheadPos, Vector3.zero, Time.deltaTime * lookAheadReturnSpeed);
		}

		Vector3 aheadTargetPos = target.position + lookAheadPos + Vector3.forward * offsetZ;
		// damping is the SmoothDamp smooth time, and currentVelocity must persist between frames
		// for the easing to stay continuous.
		Vector3 newPos = Vector3.SmoothDamp(m_transform.position, aheadTargetPos, ref currentVelocity, damping);

		m_transform.position = newPos;

		lastTargetPosition = target.position;

		if(m_parralaxMaterial){
			Move(xMoveDelta);
		}
	}

	private void Move(float delta){
		
		Vector4 localPosition = m_transform.localPosition;

		// The layer offsets scale with the camera's local x: at x 100 the middle layer gets 0.2
		// and the top gets 0.4, while the bottom stays at m_bottomYOffset.
		parallaxSpeed = new Vector4(localPosition.x * m_middleScrollSpeed, m_bottomYOffset, localPosition.x * m_topScrollSpeed, 0);

		m_parralaxMaterial.SetVector("_echoUV", parallaxSpeed);

		
	}
}
