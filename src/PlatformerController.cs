/*
 * Reads the Jump button and the left control key, and drives PlatformerMoveMotor every physics
 * step at a constant forward speed that starts after m_startDelay. A jump press either queues a
 * jump for one step or, while hover is granted, hovers until the button is released. Hover grants
 * or extends timed hovering, and EndHover removes it once the time runs out.
 */
using UnityEngine;
using  UnitySampleAssets.CrossPlatformInput;

[RequireComponent(typeof(PlatformerMoveMotor))]
public class PlatformerController : MonoBehaviour 
{
	public float m_constantSpeed = 2f;
	public float m_startDelay;
	public bool m_canHover = false;
	public GameObject m_wings;
	public Workshop.PlayerEffects m_audioEffects;

	Camera m_mainCamera;
	PlatformerMoveMotor m_character;
	
	bool m_jump;
	bool m_isHovering;
	float h;

	float m_timeToEndHovering = 0;

	void Awake() 
    {
        m_character = GetComponent<PlatformerMoveMotor>(); 
        m_mainCamera = FindCamera();
		if(m_wings)
			m_wings.SetActive(m_canHover);
		if(m_audioEffects == null)
			m_audioEffects = FindObjectOfType<Workshop.PlayerEffects>();
	}

	void OnEnable() {
		// lets account for start delays - we dont need to be moving around on the startup screens
		Invoke("StartMoving", m_startDelay);
	}                                

    void Update() 
	{
        // m_jump stays set until FixedUpdate uses it, so a press between physics steps is not lost
        // and cannot be queued twice.
        if (!m_jump && CrossPlatformInputManager.GetButtonDown("Jump")) 
		{  
			if(!m_canHover) {
				m_jump = true; 
                if(m_audioEffects)
					m_audioEffects.JumpSound();
				  
			} else {
				if(m_audioEffects)
					m_audioEffects.HoverJumpSound();
				m_isHovering = true;
            }
        }                                                                                               
         
        if (CrossPlatformInputManager.GetButtonUp("Jump")) 
		{
			m_isHovering = false;
        }

		// Once m_timeToEndHovering has passed, or is still 0, this check is true at once, so hover
		// lasts only while a grant keeps the end time ahead of Time.time.
		if(m_canHover && Time.time >= m_timeToEndHovering){ 			
			EndHover();
		}
	}   

	void FixedUpdate()                       
	{     
        bool isCrouching = Input.GetKey (KeyCode.LeftControl);
        m_character.Move(h, isCrouching, m_jump, m_isHovering);
        m_jump = false;
	}


	void StartMoving() {
		h = m_constantSpeed;
	}

    Camera FindCamera() {
		if (m_mainCamera)
			return m_mainCamera;
		else 
	   		return Camera.main;
	}

	void Hover(float timeToHover) {
		m_canHover = true;
		if(m_wings)
			m_wings.SetActive(m_canHover); 

		// An expired grant starts again from now, and a running one is extended: 3 s left plus a
		// new 5 s grant gives 8 s.
		if(Time.time > m_timeToEndHovering) {
			m_timeToEndHovering = Time.time + timeToHover;
		}
		else {
			m_timeToEndHovering += timeToHover;
		}

		if(m_audioEffects)
			m_audioEffects.HoverAwardStart();
	}

	void Die()            
	{
		if(m_audioEffects)
			m_audioEffects.OuchSound();
	}    

	void EndHover() {
		Die();
		if(m_isHovering || m_canHover) {
			if(m_audioEffects)
				m_audioEffects.HoverAwardEnd();
		}

		m_canHover = false;
		m_isHovering = false;
		m_timeToEndHovering = 0;
		if(m_wings)
			m_wings.SetActive(m_canHover);
	}
}
