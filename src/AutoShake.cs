/*
 * At Start, finds the object tagged MainCamera and calls PlayDeathShake on its PerlinShake
 * component, once.
 */
using UnityEngine;

public class AutoShake : MonoBehaviour 
{
	GameObject shakeRig;
	bool playShakeing = true;
	void Start () 
	{
       shakeRig = GameObject.FindGameObjectWithTag("MainCamera");
	
		if(playShakeing == true)
		{
			shakeRig.GetComponent<PerlinShake>().PlayDeathShake();
			playShakeing = false;
		}
	}
}
