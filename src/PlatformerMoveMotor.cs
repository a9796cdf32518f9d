using UnityEngine;


/// <summary>
/// Applies run, jump, hover and crouch to the Rigidbody2D and keeps the tuning values in
/// PlayerPrefs.
/// </summary>
public class PlatformerMoveMotor : MonoBehaviour 
{

	private string m_playerLayer = "Player"; 
	private string m_oneWayPlatforms = "OneWayPlatform";

	public bool m_facingRight = true;
	public float m_maxSpeed = 13.0f;							// The fastest the player can travel in the x axis.
	public float m_jumpForce = 33f;	
    public bool m_useInAirControl = false;

	[Range(0, 1)]
	[SerializeField]
	private float m_crouchSpeed= .36f;							// Amount of maxSpeed applied to crouching movement. 1 = 100%

	public LayerMask m_whatIsGround;							// A mask determining what is ground to the character
	public Transform m_groundCheck;	
	public float m_groundedRadius = 1f;

	public bool m_grounded;

	public Transform m_ceilingCheck;							
	public float m_ceilingRadius = .01f;

    public Transform m_cameraTarget;
    public Vector3 m_targetOffset = Vector3.up;
    public float m_forwardPushDelay = 0.2f;	

    /// <summary>
    /// These defaults are replaced in Awake by the indices of the named layers.
    /// </summary>
    private int m_playerLayerInt = 9;
    private int m_oneWayLayerInt = 10;

	public Animator m_anim;   
    public ParticleSystem m_jumpAwardEffect;	
						                                                

	public bool m_drawGizmos = false;

	private Rigidbody2D m_rigidbody2D;
	private Transform m_transform;      
    private float m_lastVelocity;	
    private bool m_isCheckingForStuck;  
    private float m_isCheckingEndTime = 0f;
    public ParticleSystem growth;

    void Awake()                            
	{        
		// Setting up references
        m_playerLayerInt = LayerMask.NameToLayer(m_playerLayer);
        m_oneWayLayerInt = LayerMask.NameToLayer(m_oneWayPlatforms);

		m_transform = transform;
		
        if (!m_groundCheck) m_groundCheck = transform.Find("GroundCheck");
        if (!m_ceilingCheck) m_ceilingCheck = transform.Find("CeilingCheck");
        if (!m_cameraTarget) m_cameraTarget = transform.Find("CameraTarget");

        // Any Animator assigned in the inspector is replaced by the one on this object.
        m_anim = GetComponent<Animator>();
		m_rigidbody2D = GetComponent<Rigidbody2D>();	
    }

	void OnEnable() {
	
		// A missing key reads as 0, so in-air control loads as off; values other than 0 or 1 are
		// ignored.
		int loadedValue = PlayerPrefs.GetInt("UseInAirControl");
		if( loadedValue == 0 || loadedValue == 1) {
			m_useInAirControl = System.Convert.ToBoolean(loadedValue);
		}
		
		if(m_rigidbody2D) {
			// Missing or non-positive saved values fall back: gravity to 6, jump force and speed
			// to their current values.
			float loadedFloat = PlayerPrefs.GetFloat("GravityScale");
			if(loadedFloat > 0) {
				m_rigidbody2D.gravityScale = loadedFloat;
			} else {
				m_rigidbody2D.gravityScale = 6.0f;
			}
		}

		float loadedJumpForce = PlayerPrefs.GetFloat("JumpForce");
		if(loadedJumpForce > 0) {
            m_jumpForce = loadedJumpForce;
        }

		float loadedMaxSpeed = PlayerPrefs.GetFloat("MaxSpeed");
        if(loadedMaxSpeed > 0) {
            m_maxSpeed = loadedMaxSpeed;
        }
	}

	void OnDisable() {
		SetPlayersPreferenceValues();
	}

    void SetPlayersPreferenceValues() {
        PlayerPrefs.SetInt("UseInAirControl", System.Convert.ToInt32(m_useInAirControl));
		PlayerPrefs.SetFloat("GravityScale",m_rigidbody2D.gravityScale);
		PlayerPrefs.SetFloat("JumpForce", m_jumpForce);
		PlayerPrefs.SetFloat("MaxSpeed", m_maxSpeed);
    }

    void OnDrawGizmos() 
    {
		if(!m_drawGizmos)
			return;

		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere( m_groundCheck.position, m_groundedRadius);
		Gizmos.color = Color.red;
	}

	void Update() 
    {
		if(m_isCheckingForStuck) {
			// After a slow jump, reaching x speed above 10 within 2 s ends the watch; otherwise a
			// forward push is applied. m_lastVelocity is frozen while watching.
			if(m_rigidbody2D.velocity.x > 10) {	
				m_isCheckingForStuck = false;
			} else if(Time.time >=m_isCheckingEndTime) {
				m_isCheckingForStuck = false;
				ForwardPush();
			}
		} else {
			m_lastVelocity = GetComponent<Rigidbody2D>().velocity.x;
		}
	}

    //character platformer fixed update.
	void FixedUpdate() 
    {
        // Collisions with one-way platforms are ignored while airborne or rising faster than 0.01,
        // so the player passes up through them and lands on them when falling.
        m_grounded = Physics2D.OverlapCircle(m_groundCheck.position, m_groundedRadius, m_whatIsGround);
		m_anim.SetBool("Ground", m_grounded);      
		m_anim.SetFloat("vSpeed", GetComponent<Rigidbody2D>().velocity.y); 

        //useful for fall through platforms
        Physics2D.IgnoreLayerCollision(m_playerLayerInt, m_oneWayLayerInt, (!m_grounded || m_rigidbody2D.velocity.y > 0.01f));

        // Used to handle the smoothin of the camera to get ahead of the player
        m_cameraTarget.localPosition = m_grounded ? (m_targetOffset) : Vector3.Lerp(m_cameraTarget.localPosition, Vector3.up * 2.0f, 0.1f);
   
	}
                         
	void LateUpdate()
	{
        //Particles will only be emitted when the player is on the ground
		if(growth)
			growth.enableEmission = m_grounded;                                                                      
	}

	/// <summary>
	/// move is scaled by m_maxSpeed: move 2 with speed 13 gives x velocity 26. On the step that
	/// leaves a crouch, move is replaced by m_crouchSpeed, giving 0.36 * 13 = 4.68.
	/// </summary>
	public void Move(float move, bool crouch, bool jump, bool hover) 
    {
		float localMove = move;
		//if we aren't telling the player to crouch & the crouch variable is false
		if (!crouch && m_anim.GetBool("Crouch")) {
			//check around to make sure we have enough space to stand back up
			if (Physics2D.OverlapCircle(m_ceilingCheck.position, m_ceilingRadius, m_whatIsGround)) {
				//if there isn't anough room, then make m_crouch true
				crouch = true;
			}
			//set the speed to the crouch speed
			localMove = m_crouchSpeed;
		}
		
		//set the crouch animation
		m_anim.SetBool("Crouch", crouch);

		// character is on the ground, or we have air cotnrol configured, then allow move
		if (m_grounded || m_useInAirControl) {
			//display the speed
			m_anim.SetFloat("Speed", Mathf.Abs(localMove));
			//set the rigidbody movement
			m_rigidbody2D.velocity = new Vector2(localMove * m_maxSpeed, GetComponent<Rigidbody2D>().velocity.y);
			// if moving right and not facing right, flip
			if (move > 0 && !m_facingRight)
				Flip ();
			// if moving left and facing right, flip
			else if (move < 0 && m_facingRight)
				Flip ();
		}

		// Jumping needs ground; the Ground flag is cleared at once so the jump animation starts
		// this step.
		if (m_grounded && jump) 
        {      
            //trigger jump animation
            m_anim.SetBool("Ground", false);
			
			//do we need to check for stuck?
			if(!m_isCheckingForStuck && m_lastVelocity < 16)
			{
				// Only jumps taken below x speed 16 start the 2 s stuck watch.
				m_isCheckingForStuck = true;
				m_isCheckingEndTime = Time.time + 2f; 
			} 

            // set new force on jump
            m_rigidbody2D.AddForce(new Vector2(0f, m_jumpForce), ForceMode2D.Impulse);              
		}
			
		if(hover && !jump) {
			// Applied every physics step while hover is held, on the ground or in the air.
			m_rigidbody2D.AddForce(new Vector2(0f, 2.5f), ForceMode2D.Impulse);  
		}
	}

    // Sent by JumpReward when the player touches a jump pad.
    void RewardJump(Vector2 force) {
        m_rigidbody2D.AddForce(force, ForceMode2D.Impulse);
        if(m_jumpAwardEffect)
            m_jumpAwardEffect.Play();
    }

    void ForwardPush() {
        m_rigidbody2D.AddForce(new Vector2(5f, 2f), ForceMode2D.Impulse);
    }

	/// <summary>
	/// Negating the x scale mirrors the character together with its children.
	/// </summary>
	void Flip ()
	{
        //flip the character    
		m_facingRight = !m_facingRight;
        Vector3 theScale = m_transform.localScale;                  
		theScale.x *= -1;                                          
		m_transform.localScale = theScale;                              
	}

	// Functions that are used from GUI Toggles and sliders
	public void UseInAirControl(bool b) {
		m_useInAirControl = b;
	}

	public void UpdateGravityScale(float f) {
		if(m_rigidbody2D) {
			m_rigidbody2D.gravityScale = f;	
		} 
	}

	public void UpdateJumpForce(float f) {
		m_jumpForce = f;
	}

	public void UpdateMaxMoveSpeed(float f) {
		m_maxSpeed = f;
	}

	/// <summary>
	/// These must match the field defaults and the gravity fallback of 6 in OnEnable.
	/// </summary>
	public void ResetToPlayerDefaults() {
		m_useInAirControl = false;
		m_jumpForce = 33f;
		m_maxSpeed = 13f;
		m_rigidbody2D.gravityScale = 6.0f;
		SetPlayersPreferenceValues();
	}
}
