using UnityEngine;

/// <summary>
/// Fires a random variation trigger on the Animator every variationSpeed seconds.
/// </summary>
public class Brinovia_Anim_Timer : MonoBehaviour
{
    // The time between each call of a variation, lower number = faster | Values 0-10
    public float variationSpeed = 10.0f; 
	
	// Time tick for the seconds passed
    float animTimer;
	
    // Cache for the animation pick, a random int from 0-9
    int animPick;
	
    // References the animation controller
    Animator variation_anim;	
	
	// Use this for initialization
	void Awake ()
    {
        // Refers to the animation controller on the same object.
        variation_anim = GetComponent<Animator> ();
        
        // The first pick happens after one full interval.
        animTimer = variationSpeed;
	}
	
	    // Counting system based on a timer to assign animations
    void Update()
    {
        // Subtract the delta time (time between frames) from the timer.
        animTimer -= Time.deltaTime;

        // Whenever the timer is zero, select a random number for the variation 
        if (animTimer <= 0)
        {
            // Gives 0 to 9: 0-4 fire nothing (50%), 5-7 VariationOne, 8-9 VariationTwo.
            animPick = Random.Range(0, 10); // The min (inclusive) and max (exclusive) values you want in the result
            AnimFunctions();
            // Resetting to the full interval drops any overshoot; a variationSpeed of 0 or less
            // picks every frame.
            animTimer = variationSpeed; // Resets the timer so it can count again -- If you want to create relaxed states, this is the place you would do it
        }
    }

    // Animation calls
    void AnimFunctions()
    {
        // VariationOne: 30%
        if (animPick >= 5 && animPick <= 7)
        {
            variation_anim.SetTrigger("VariationOne");
        }

        // VariationTwo: 20%
        if (animPick >= 8 && animPick <= 9)
        {
            variation_anim.SetTrigger("VariationTwo");
        }
    }
}
