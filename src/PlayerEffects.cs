/*
 * Plays one of five assigned clips on request, each through the AudioSource that Awake fetches
 * once; every public method hands a single clip to playClip on that source.
 */
using UnityEngine;

namespace Workshop
{
	/// <summary>
	/// The player's sounds, each played on this object's AudioSource.
	/// </summary>
	[RequireComponent(typeof(AudioSource))]
	public class PlayerEffects : MonoBehaviour
	{
		public AudioClip m_jumpSound;
		public AudioClip m_hoverJumpSound;
		public AudioClip m_hoverAwardStartSound;
		public AudioClip m_hoverAwardEndSound;
		public AudioClip m_ouchSound;

		/// <summary>
		/// Cached in Awake, so a play method called before Awake meets a null source.
		/// </summary>
		AudioSource m_audioSource;

		void Awake()
		{
			m_audioSource = GetComponent<AudioSource>();
		}

		public void JumpSound()			{ m_audioSource.playClip(m_jumpSound); }
		public void HoverJumpSound()	{ m_audioSource.playClip(m_hoverJumpSound); }
		public void HoverAwardStart()	{ m_audioSource.playClip(m_hoverAwardStartSound); }
		public void HoverAwardEnd()		{ m_audioSource.playClip(m_hoverAwardEndSound); }
		public void OuchSound()			{ m_audioSource.playClip(m_ouchSound); }
	}
}
