/*
 * Switches between the gameplay camera and two cutscene cameras, turning player control off while
 * either cutscene camera is active. Awake must find the Player-tagged object before any switch is
 * called, because every switch method uses it.
 */
using UnityEngine;

public class CutSceneCameraControl : MonoBehaviour
{

    public Camera mainCam;
    public GameObject endingLvlCam;
    public GameObject beginningLvlCam;

    private GameObject playerControls;

    void Awake()
    {
        playerControls = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SwitchToEndingCamera()
    {
        // The PlatformerController stays disabled for the whole cutscene, until
        // SwitchToMainGameCamera enables it again.
        playerControls.GetComponent<PlatformerController>().enabled = false;
        beginningLvlCam.GetComponent<Camera>().enabled = false;
        mainCam.enabled = false;
        endingLvlCam.GetComponent<Camera>().enabled = true;
        // This camera needs an Animator and a PerlinShake component as well as its Camera, and the
        // trigger name must match its animator controller.
        endingLvlCam.GetComponent<Animator>().SetTrigger("EndTriggered");
        endingLvlCam.GetComponent<PerlinShake>().PlayShake();

      
    }

    public void SwitchToMainGameCamera()
    {
        playerControls.GetComponent<PlatformerController>().enabled = true;
        beginningLvlCam.GetComponent<Camera>().enabled = false;
        mainCam.enabled = true;
        endingLvlCam.GetComponent<Camera>().enabled = false;

    }

    public void SwitchToBeginningCamera()
    {
        playerControls.GetComponent<PlatformerController>().enabled = false;
        mainCam.enabled = false;
        endingLvlCam.GetComponent<Camera>().enabled = false;

        beginningLvlCam.GetComponent<Camera>().enabled = true;
        beginningLvlCam.GetComponent<Animator>().SetTrigger("BeginningTriggered");
        beginningLvlCam.GetComponent<PerlinShake>().PlayShake();



    }
}
