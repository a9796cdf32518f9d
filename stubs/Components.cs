// Stand-in for the game engine's plain-state components (UnityEngine): camera, renderers,
// material, light, GUI texture, gizmos, sprite, text asset, animator, animation, particles, audio
// and the 3D collider Health reads. They keep what the code sets; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.s_objects)
					if (go.Live && go.tag == "MainCamera")
						foreach (Component c in go.m_components)
							if (c is Camera cam && cam.enabled && !cam.m_destroyed)
								return cam;
				return null;
			}
		}
	}

	public class Material : Object
	{
		[NonSerialized] readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
		[NonSerialized] readonly Dictionary<string, Vector4> m_vectors = new Dictionary<string, Vector4>();

		public Material() { }

		public Material(Material source)
		{
			if (source == null)
				return;
			name = source.name;
			m_colors = new Dictionary<string, Color>(source.m_colors);
			m_vectors = new Dictionary<string, Vector4>(source.m_vectors);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color value) { m_colors[propertyName] = value; }
		public Color GetColor(string propertyName) { return m_colors.TryGetValue(propertyName, out Color c) ? c : Color.white; }
		public void SetVector(string propertyName, Vector4 value) { m_vectors[propertyName] = value; }
		public Vector4 GetVector(string propertyName) { return m_vectors.TryGetValue(propertyName, out Vector4 v) ? v : Vector4.zero; }
	}

	public class Renderer : Component
	{
		[NonSerialized] Material m_material;

		/// <summary>This renderer's own copy.</summary>
		public Material material { get { return m_material ?? (m_material = new Material()); } set { m_material = value; } }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class GUITexture : Behaviour
	{
		public Color color { get; set; } = Color.grey;
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		/// <summary>
		/// Draws nothing in this stub, unlike Unity, which draws a wire sphere in the Scene view.
		/// </summary>
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public class Sprite : Object { }

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public class Collider : Component
	{
		/// <summary>A unit box at the object, scaled by it.</summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		/// <summary>
		/// Unity takes a collider's bounds from the collider's own shape and size. Here the closest
		/// point always lies on the scaled unit box.
		/// </summary>
		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
	}

	public class Animator : Behaviour
	{
		[NonSerialized] readonly Dictionary<string, object> m_parameters = new Dictionary<string, object>();

		/// <summary>A trigger reads as a set bool; nothing consumes it here.</summary>
		public void SetTrigger(string name) { m_parameters[name] = true; }
		public void SetBool(string name, bool value) { m_parameters[name] = value; }
		public bool GetBool(string name) { return m_parameters.TryGetValue(name, out object v) && v is bool b && b; }
		public void SetFloat(string name, float value) { m_parameters[name] = value; }
		public float GetFloat(string name) { return m_parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// In this stub, Play always returns true and isPlaying never turns false. In Unity, Play
		/// returns false when there is no default clip, and playback ends with the clip.
		/// </summary>
		public bool Play() { isPlaying = true; return true; }
	}

	public class ParticleSystem : Component
	{
		public float emissionRate { get; set; } = 10f;
		public bool enableEmission { get; set; } = true;
		public Color startColor { get; set; } = Color.white;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		double m_playingUntil = -1;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;

		/// <summary>From Play until the clip's length has passed, or Stop.</summary>
		public bool isPlaying { get { return m_playingUntil >= 0 && Time.s_time < m_playingUntil; } }

		public void Play() { m_playingUntil = clip != null ? Time.s_time + clip.length : -1; }
		public void Stop() { m_playingUntil = -1; }

		public void PlayOneShot(AudioClip oneShot)
		{
			if (oneShot != null)
				m_playingUntil = Math.Max(m_playingUntil, Time.s_time + oneShot.length);
		}
	}

	public class CanvasGroup : Component
	{
		public float alpha { get; set; } = 1f;
		public bool blocksRaycasts { get; set; } = true;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.black;
	}

	public class Image : Behaviour
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public float fillAmount { get; set; } = 1f;
	}

	public class Button : Behaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Toggle : Behaviour
	{
		public bool isOn { get; set; }
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Only so the namespace exists: GameTags.cs names it and uses nothing in it.</summary>
	public static class SceneManager { }
}
