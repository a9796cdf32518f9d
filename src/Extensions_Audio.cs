/*
 * Extension helpers for AudioSource: play a clip, run it to completion and then a callback, pick a
 * random clip, and fade the volume out or in over a duration; there is also a float Remap. The
 * IEnumerator methods are coroutines, so they only advance when passed to StartCoroutine, and they
 * check their condition once per frame.
 */
using UnityEngine;
using System.Collections;

public static class Extensions_Audio
{
	public static void playClip(this AudioSource audioSource,AudioClip audioClip)
	{
		audioSource.clip = audioClip;
		audioSource.Play();
	}
	
	public static IEnumerator playClipAndOnComplete(this AudioSource audioSource,AudioClip audioClip,System.Action onComplete)
	{
		audioSource.playClip(audioClip);
		while(audioSource.isPlaying)
		{
			yield return null;
		}
		onComplete();
	}
	
	public static IEnumerator playRandomClip(this AudioSource audioSource,AudioClip[] clips,System.Action onComplete)
	{
		// Random.Range with ints excludes the upper bound, so the index runs from 0 to Length-1.
		int clipIndex = Random.Range(0,clips.Length);
		audioSource.playClip(clips[clipIndex]);
		while(audioSource.isPlaying)
		{
			yield return null;
		}
		if(onComplete != null)
			onComplete();
	}
	
	public static IEnumerator fadeOut(this AudioSource _audioSource,float duration,System.Action onComplete)
	{
		float startingVolume = _audioSource.volume;
		
		
		bool isFading = true;
		while(isFading == true)
		{
			
			// The volume drops by startingVolume/duration per second; from 1.0 over 2 seconds that
			// is 0.5 per second, reaching the 0.01 cutoff just under 2 seconds in.
			_audioSource.volume -=(Time.deltaTime*(startingVolume/duration));
			
			if(_audioSource.volume <= 0.01f)
				isFading = false;
			yield return null;
		}
		_audioSource.Stop();
		if(onComplete != null)
			onComplete();
	}
	
	public static IEnumerator fadeIn(this AudioSource _audioSource,AudioClip audioClip,float duration,float endingVolume,System.Action onComplete)
	{
		//Starts the audio player, plays the song.
		_audioSource.playClip(audioClip);
		
		//Keeps raising the volume of the music on the given clip until it reaches a certain volume.
		bool isFading = true;
		while(isFading == true)
		{
			
			// The volume is not reset first, so it rises from its current level by
			// endingVolume/duration per second until it reaches at least endingVolume.
			_audioSource.volume +=(Time.deltaTime*(endingVolume/duration));
			
			
			if(_audioSource.volume >= endingVolume)
				isFading = false;
			
			yield return null;
			
		}
		
		//Complete this message which will tell what song has now been faded in.
		if(onComplete != null)
			onComplete();
	}
	
	
	public static float Remap(this float value, float from1, float to1, float from2, float to2)
	{
		// Linear mapping: 5 mapped from 0..10 onto 0..100 gives (5-0)/10*100+0 = 50; equal from1
		// and to1 divides by zero.
		return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
	}
	
	
}
