/*
 * Passes button and axis changes for a virtual input name to CrossPlatformInputManager, so these
 * public callbacks set the same input that scripts poll, such as the "Jump" button
 * PlatformerController reads.
 */
using UnityEngine;
using  UnitySampleAssets.CrossPlatformInput;


[RequireComponent(typeof(BoxCollider2D))]
public class JumpController : MonoBehaviour
{
    

    public void SetDownState(string name)
    {
        CrossPlatformInputManager.SetButtonDown(name);
    }


    public void SetUpState(string name)
    {
        CrossPlatformInputManager.SetButtonUp(name);
    }

    public void SetAxisPositiveState(string name)
    {
        CrossPlatformInputManager.SetAxisPositive(name);
    }


    public void SetAxisNeutralState(string name)
    {
        CrossPlatformInputManager.SetAxisZero(name);
    }


    public void SetAxisNegativeState(string name)
    {
        CrossPlatformInputManager.SetAxisNegative(name);
    }



}
