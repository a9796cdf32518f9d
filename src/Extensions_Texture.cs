/*
 * Coroutine helpers that wait a delay and then fade a GUITexture's alpha, a Material's alpha, or a
 * named Material color property over a duration, invoking a callback at the end. Each loop
 * advances t by deltaTime/duration, so a 0.5 second duration gives speed 2 and finishes after
 * about half a second of frames.
 */
using UnityEngine;
using System.Collections;

public static class Extensions_Texture
{
	public static IEnumerator FadeGUITexture(this GUITexture myGUItexture,float startLevel,float endLevel,float delay,float duration,System.Action onComplete)
	{
		yield return new WaitForSeconds(delay);
		
		float speed = 1f/duration;
		float t = 0f;
		while(t<1f)
		{
			float f = Mathf.Lerp(startLevel,endLevel,t);
			myGUItexture.color = new Color(myGUItexture.color.r,myGUItexture.color.g,myGUItexture.color.b,f);
			yield return null;
			// t grows after the yield, so the last value set inside the loop is below the end
			// value, and the line after the loop snaps to the exact endLevel.
			t+=Time.deltaTime*speed;
		}
		myGUItexture.color = new Color(myGUItexture.color.r,myGUItexture.color.g,myGUItexture.color.b,endLevel);
		
		onComplete();
	}
	
	
	public static IEnumerator FadeMaterialAlpha(this Material materialToFade,float startLevel,float endLevel,float delay,float duration,System.Action onComplete)
	{
		yield return new WaitForSeconds(delay);
		
		float speed = 1f/duration;
		float t = 0f;
		while(t<1f)
		{
			float f = Mathf.Lerp(startLevel,endLevel,t);
			
			materialToFade.color=new Color(materialToFade.color.r,materialToFade.color.g,materialToFade.color.b,f);
			yield return null;
			t+=Time.deltaTime*speed;
		}
		materialToFade.color=new Color(materialToFade.color.r,materialToFade.color.g,materialToFade.color.b,endLevel);
		
		onComplete();
		
		
	}
	
	public static IEnumerator FadeMaterialColor(this Material materialToFade,string colorPropertyName,Color startColor,Color endColor,float delay,float duration,System.Action onComplete)
	{
		yield return new WaitForSeconds(delay);
		float speed = 1f/duration;
		Color c = startColor;
		float t = 0f;
		while(t<1f)
		{
			// Lerps all four channels together, unlike the alpha-only fades, which keep the
			// current RGB.
			c = Color.Lerp(startColor,endColor,t);
			materialToFade.SetColor(colorPropertyName, c);
			yield return null;
			t+=Time.deltaTime*speed;
		}
		materialToFade.SetColor(colorPropertyName, endColor);
		
		onComplete();
		
		
	}
}
