/*
 * Runs a one-time cutscene when the Player enters this trigger. It switches cameras, then drives
 * timed stages from a clock that only advances while the cutscene plays; these stages change the
 * particle emission rate and fire Growing triggers, with sounds, on two groups of animators. A
 * start trigger hands back to the gameplay camera once the particles stop. An end trigger instead
 * schedules a level load through the LevelManager found on the GameController. The current
 * emission rate is pushed to every listed particle system each frame.
 */
using UnityEngine;

public class CutsceneController : MonoBehaviour
{

    bool animPlay;

    public GameObject[] mainAnimObjects;
    private Animator mainState;


    public GameObject[] peripheralAnimObjets;
    private Animator peripheralState;


    public GameObject[] particleEmitters;
    private ParticleSystem emitterObject;
    private float rockEmissionRate;


    private float time;

    public float mainAnimDelay;
    public float periAnimDelay;

    public float levelLoadDelayTime;

    public bool cameraToggle = false;

    private CutSceneCameraControl camClass;
    public GameObject mainCameraControl;

    private bool handsBackToMainCamera;

    public GameObject m_gameManager;

    public int nextLevelLoaded;


     public AudioSource sourceAmbi;
    public AudioSource sourceMain;
    public AudioSource sourcePeri;

    public AudioClip ambientSound;
    public AudioClip mainSound;
    public AudioClip periSound;

    private bool hasFiredMainAnimations = false;
    private bool hasFiredPeripheralAnimatons = false;
    private bool hasTurnedOffParticles = false;
    private bool isLoadingNextScene = false;


    public bool isStartTrigger = true;

    private LevelManager m_levelManager;


    //temp bool to check only activated once
    private bool hasBeenTriggeredByPlayer = false;


    void Awake()
    {
        // Only a start trigger returns to the main camera, and the flag is cleared after the
        // switch so the return happens once.
        handsBackToMainCamera = isStartTrigger;
        rockEmissionRate = 0.0f;
        // This can be null in test scenes; CameraAnim and the hand-back check both guard against
        // that.
        camClass = FindObjectOfType<CutSceneCameraControl>();
        // Applies the zero rate at once, so the emitters stay idle until the player arrives.
        PlayAnimEffects();
    }

    private void Start()
    {
        m_gameManager = GameObject.FindGameObjectWithTag("GameController");

        if (m_gameManager == null)
        {
            Debug.LogWarning("No Game manager found by the " + transform.name + ", maybe we are testing?");
            return;
        }
        
        m_levelManager = m_gameManager.GetComponent<LevelManager>();
    }

    // Update is called once per frame
    void Update()
    {
        //trigger and set scaled time at a similar rock emission rate
        if (animPlay)
        {
            // time stays at zero until the player triggers the cutscene, so no stage below can
            // fire before then.
            time += Time.deltaTime;
            // Until the main animation fires; the later stages then set their own rates.
            if (!hasFiredMainAnimations) rockEmissionRate = 20.0f;
        }

        // Each stage has its own flag, so it fires once. With mainAnimDelay 2 and periAnimDelay 3,
        // the main stage fires after 2s, the peripheral stage after 5s, and the particles stop
        // after 6.5s.
        if (!hasFiredMainAnimations && time > mainAnimDelay)
        {
            hasFiredMainAnimations = true;
            MainAnimation();
            rockEmissionRate = 10.0f;
        }

        if (!hasFiredPeripheralAnimatons && time > (mainAnimDelay + periAnimDelay))
        {
            hasFiredPeripheralAnimatons = true;
            PeripheralAnimation();
            rockEmissionRate = 35.0f;
        }

        if (!hasTurnedOffParticles && time > (mainAnimDelay + periAnimDelay) * 1.3)
        {
            hasTurnedOffParticles = true;
            rockEmissionRate = 0.0f;

            // The camera returns to gameplay only when the particles stop, not when the clock
            // starts.
            if (handsBackToMainCamera && camClass != null)
            {
                camClass.SwitchToMainGameCamera();
                handsBackToMainCamera = false;
            }
        }


        if (!isLoadingNextScene && time > levelLoadDelayTime && !isStartTrigger)
        {
            isLoadingNextScene = true;
        }

        //triggers turning it off to save effieciency at the cost of ending abruptly
        if (time > mainAnimDelay + periAnimDelay * 10)
        {
            // Playback stops after mainAnimDelay plus ten times periAnimDelay; with the delays
            // above that is 2 + 30 = 32s, and time then freezes.
            animPlay = false;
        }

        PlayAnimEffects();



    }

    //Collision stuff
    private void OnTriggerEnter2D(Collider2D other)
    {
        //triggers the animation once
        if (other.tag == "Player" && !hasBeenTriggeredByPlayer)
        {
            hasBeenTriggeredByPlayer = true;

            // Disabling the collider stops further trigger events, and the flag also guards
            // against another entry in the same frame.
            GetComponent<Collider2D>().enabled = false;
            animPlay = true;
            CameraAnim();
            sourceAmbi.PlayOneShot(ambientSound);

            if (!isStartTrigger)
            {
                if (m_levelManager)
                {
                    // Invoke finds PlayEndingStuff by name, so renaming that method stops the
                    // delayed load. Without a LevelManager, no load is scheduled.
                    Invoke("PlayEndingStuff", levelLoadDelayTime);
                    PlayerPrefs.SetInt("DidCompleteLevel", 1);
                }

            }
        }
    }

    //Calls the specific method for the camera animation
    void CameraAnim()
    {
        if (camClass == null)
        {
            Debug.LogWarning("Cut scene camera not found, not going to run the Camera Animation");
            return;
        }

        if (isStartTrigger)
        {
            camClass.SwitchToBeginningCamera();
        }
        else
        {
            camClass.SwitchToEndingCamera();
        }


    }

    //After a certain time triggers growing animation and plays the audio
    void MainAnimation()
    {
        sourceMain.PlayOneShot(mainSound);

        for (int i = 0; i < mainAnimObjects.Length; i++)
        {
            mainState = mainAnimObjects[i].GetComponent<Animator>();
            mainState.SetTrigger("Growing");

        }
    }

    //External root animations
    void PeripheralAnimation()
    {
        sourcePeri.PlayOneShot(periSound);

        for (int i = 0; i < peripheralAnimObjets.Length; i++)
        {
            peripheralState = peripheralAnimObjets[i].GetComponent<Animator>();
            peripheralState.SetTrigger("Growing");
        }
    }

    //Gets the particle system for the effects
    void PlayAnimEffects()
    {
        for (int i = 0; i < particleEmitters.Length; i++)
        {
            emitterObject = particleEmitters[i].GetComponent<ParticleSystem>();
            // This runs every frame from Update, so the latest stage rate reaches each emitter;
            // every listed object needs a ParticleSystem.
            emitterObject.emissionRate = rockEmissionRate;
        }
    }

    //Triggers the next scene load
    void PlayEndingStuff()
    {
        m_levelManager.LoadALevelBasedOnNumberOfDeaths();
    }

}
