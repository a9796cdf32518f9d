// Stand-in for the game engine (UnityEngine): objects, game objects, components, transforms and
// the MonoBehaviour base. A plain replacement so the game's scripts run here, not the engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;
		internal readonly int m_id = ++s_nextId;
		internal bool m_destroyed;
		string m_name = "";

		public virtual string name { get { return m_name; } set { m_name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

		public override int GetHashCode() { return m_id; }

		/// <summary>
		/// Only the short type name is shown, so a game object prints as "Name (GameObject)"; Unity
		/// prints the namespace-qualified name, as "Name (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.m_keep = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return Engine.Instantiate(original, null, null); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Engine.Instantiate(original, position, rotation);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			Object[] found = FindObjectsOfType(typeof(T));
			return found.Length > 0 ? (T)found[0] : null;
		}

		/// <summary>Components of the type on active objects; the array's runtime type is type[].</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			// Only components are tested, so FindObjectsOfType(typeof(GameObject)) gives an empty
			// array in this stub, while Unity returns the active game objects themselves.
			foreach (GameObject go in Engine.s_objects.ToArray())
				if (go.Live)
					foreach (Component c in go.m_components)
						if (type.IsInstanceOfType(c) && !c.m_destroyed)
							found.Add(c);
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
				result.SetValue(found[i], i);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool m_ready;		// built: may get Awake and messages
		internal bool m_prefab;		// outside every scene
		internal bool m_keep;		// DontDestroyOnLoad

		/// <summary>
		/// Any string is taken as a tag and any int as a layer; Unity throws for a tag not defined
		/// in the project and reports an error for a layer outside 0 to 31.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			Engine.Register(this);
			foreach (Type t in components)
				if (!typeof(Transform).IsAssignableFrom(t))
					AddComponent(t);
		}

		internal GameObject(string name, Transform transform)
		{
			this.name = name;
			m_transform = transform;
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
		}

		public Transform transform { get { return m_transform; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get { return m_activeSelf && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); }
		}

		internal bool Live { get { return !m_destroyed && m_ready && !m_prefab && activeInHierarchy; } }

		public void SetActive(bool value) { Engine.SetActive(this, value); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }

		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
				if (c is T found && !c.m_destroyed)
					return found;
			return default(T);
		}

		/// <summary>Components on this object and its active children.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(m_transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform node, List<T> found)
		{
			foreach (Component c in node.gameObject.m_components)
				if (c is T t && !c.m_destroyed)
					found.Add(t);
			foreach (Transform child in node.m_children.ToArray())
				if (child.gameObject.m_activeSelf)
					Collect(child, found);
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, new object[0]); }

		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, new object[] { value }); }

		public static GameObject Find(string name)
		{
			// A name is matched whole, so "Parent/Child" finds only an object literally named
			// that; Unity reads a slash as a path down the hierarchy.
			foreach (GameObject go in Engine.s_objects)
				if (go.Live && go.name == name)
					return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			foreach (GameObject go in Engine.s_objects)
				if (go.Live && go.tag == tag)
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject?.m_transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public override string name
		{
			get { return m_gameObject != null ? m_gameObject.name : base.name; }
			set { if (m_gameObject != null) m_gameObject.name = value; else base.name = value; }
		}

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled { get { return m_enabled; } set { Engine.SetEnabled(this, value); } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_live, m_started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(Engine.Call(this, methodName, new object[0]) as IEnumerator); }

		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Invoke(this, methodName, time, repeatRate); }

		public void CancelInvoke() { Engine.CancelInvoke(this); }
	}

	public class Transform : Component
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		Vector3 m_localPosition;
		Quaternion m_localRotation = Quaternion.identity;
		Vector3 m_localScale = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		public Vector3 lossyScale { get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }

		public Transform root { get { return m_parent == null ? this : m_parent.root; } }

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (m_parent != null)
				m_parent.m_children.RemoveAll(c => ReferenceEquals(c, this));
			m_parent = p;
			if (p != null)
				p.m_children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
			}
		}

		public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (point - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x != 0 ? local.x / s.x : 0, s.y != 0 ? local.y / s.y : 0, s.z != 0 ? local.z / s.z : 0);
		}

		public Transform Find(string childName)
		{
			// Only direct children are searched, by whole name; Unity's Transform.Find also
			// follows slash-separated paths to deeper descendants.
			foreach (Transform child in m_children)
				if (child.name == childName)
					return child;
			return null;
		}
	}

	public class RectTransform : Transform
	{
		public RectTransform() { }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal int m_frame;
		internal double m_resumeAt;
		internal bool m_endOfFrame, m_done;
	}
}
