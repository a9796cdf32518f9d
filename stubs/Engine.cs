// Stand-in for the game engine (UnityEngine): the host side (scenes, prefabs, the frame loop) and
// the life cycle, messages, coroutines, Invoke, Destroy, Instantiate, scenes and time. A plain
// replacement so the game's scripts run here, not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's side: what the engine's editor, scene files and player loop do.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		internal static readonly string[] s_layers = new string[32];
		static readonly List<KeyValuePair<string, Action>> s_scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<Invocation> s_invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> s_destroys = new List<KeyValuePair<Object, double>>();
		static readonly List<int> s_additive = new List<int>();
		static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
		static List<GameObject> s_pending;
		static bool s_prefabMode;
		static int s_loadLevel = -1;
		static double s_fixedTime;

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double at;
			public float rate;
		}

		internal static int SceneCount { get { return s_scenes.Count; } }

		/// <summary>Adds a scene under the next build index; build makes its objects.</summary>
		public static int AddScene(string name, Action build)
		{
			s_scenes.Add(new KeyValuePair<string, Action>(name, build));
			return s_scenes.Count - 1;
		}

		/// <summary>Makes objects as a scene does: Awake and OnEnable only once all are made.</summary>
		public static void Build(Action build)
		{
			List<GameObject> outer = s_pending;
			List<GameObject> made = s_pending = new List<GameObject>();
			try { build(); }
			finally { s_pending = outer; }
			foreach (GameObject go in made)
				go.m_ready = true;
			foreach (GameObject go in made)
				if (!go.m_destroyed && go.activeInHierarchy)
					WakeComponents(go);
		}

		/// <summary>Makes a prefab: objects outside every scene, copied by Instantiate.</summary>
		public static GameObject Prefab(Func<GameObject> make)
		{
			s_prefabMode = true;
			try { return make(); }
			finally { s_prefabMode = false; }
		}

		public static void NameLayer(int layer, string name) { s_layers[layer] = name; }

		/// <summary>Runs one frame of the given unscaled length.</summary>
		public static void Step(float deltaTime)
		{
			Time.frameCount++;
			float scaled = deltaTime * Time.timeScale;
			Time.s_time += scaled;
			// Here smoothDeltaTime simply equals this frame's delta, unlike Unity, which smooths
			// it over recent frames.
			Time.deltaTime = Time.smoothDeltaTime = scaled;

			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (mb.m_live && !mb.m_started && !mb.m_destroyed)
				{
					mb.m_started = true;
					IEnumerator routine = Call(mb, "Start", new object[0]) as IEnumerator;
					if (routine != null)
						StartCoroutine(mb, routine);
				}
			}
			while (s_fixedTime + Time.fixedDeltaTime <= Time.s_time + 1e-6)
			{
				s_fixedTime += Time.fixedDeltaTime;
				// Only deltaTime switches to the fixed step here. Time.time keeps the frame's time
				// during FixedUpdate, unlike Unity, where it returns the fixed-step time.
				Time.deltaTime = Time.fixedDeltaTime;
				ForEach("FixedUpdate");
				Physics2D.Simulate(Time.fixedDeltaTime);
				Physics2D.SendTriggers();
				Time.deltaTime = scaled;
			}
			ForEach("Update");
			foreach (Invocation inv in s_invokes.ToArray())
			{
				if (inv.owner.m_destroyed)
					s_invokes.Remove(inv);
				else if (Time.s_time >= inv.at - 1e-6)
				{
					if (inv.rate < 0)
						s_invokes.Remove(inv);
					else
						inv.at += inv.rate;
					Call(inv.owner, inv.method, new object[0]);
				}
			}
			RunCoroutines(false);
			ForEach("LateUpdate");
			RunCoroutines(true);
			foreach (KeyValuePair<Object, double> d in s_destroys.ToArray())
			{
				if (d.Value <= Time.s_time + 1e-6)
				{
					s_destroys.Remove(d);
					DestroyNow(d.Key);
				}
			}
			if (s_loadLevel >= 0)
			{
				int level = s_loadLevel;
				s_loadLevel = -1;
				foreach (GameObject go in s_objects.ToArray())
					if (go.transform.m_parent == null && !go.m_keep && !go.m_prefab)
						DestroyNow(go);
				Application.loadedLevel = level;
				Application.loadedLevelName = s_scenes[level].Key;
				Build(s_scenes[level].Value);
			}
			foreach (int level in s_additive.ToArray())
			{
				s_additive.Remove(level);
				Build(s_scenes[level].Value);
			}
		}

		/// <summary>Forgets every object, scene, layer, key and saved preference, and fixes the random seed (for tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_objects)
			{
				go.m_destroyed = true;
				foreach (Component c in go.m_components)
					c.m_destroyed = true;
			}
			s_objects.Clear();
			s_behaviours.Clear();
			s_scenes.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			s_destroys.Clear();
			s_additive.Clear();
			Array.Clear(s_layers, 0, s_layers.Length);
			s_loadLevel = -1;
			s_fixedTime = Time.s_time = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
			Physics2D.Reset();
			Input.Reset();
			UnitySampleAssets.CrossPlatformInput.CrossPlatformInputManager.Reset();
			PlayerPrefs.FilePath = null;
			Random.InitState(0);
			PlayerPrefs.DeleteAll();
		}

		internal static void LoadLevel(int level) { s_loadLevel = level; }
		internal static void LoadLevelAdditive(int level) { s_additive.Add(level); }

		internal static void Register(GameObject go)
		{
			s_objects.Add(go);
			if (s_prefabMode)
				go.m_prefab = true;
			else if (s_pending != null)
				s_pending.Add(go);
			else
				go.m_ready = true;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = go;
			go.m_components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				InitFields(mb, typeof(MonoBehaviour), 0);
				s_behaviours.Add(mb);
				if (go.Live)
					Wake(mb);
			}
			return c;
		}

		/// <summary>As the engine's serializer: null strings, arrays and [Serializable] classes get a value.</summary>
		static void InitFields(object target, Type upTo, int depth)
		{
			for (Type t = target.GetType(); t != null && t != upTo; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!Serialized(f) || f.GetValue(target) != null)
						continue;
					Type ft = f.FieldType;
					if (ft == typeof(string))
						f.SetValue(target, "");
					else if (ft.IsArray)
						f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
					else if (SerializableClass(ft) && ft.GetConstructor(Type.EmptyTypes) != null && depth < 7)
					{
						object value = Activator.CreateInstance(ft);
						InitFields(value, null, depth + 1);
						f.SetValue(target, value);
					}
				}
			}
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
				return false;
			return f.DeclaringType.Assembly == typeof(Object).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static bool SerializableClass(Type t)
		{
			return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly
				&& t.IsDefined(typeof(SerializableAttribute), false);
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.m_awoken)
			{
				mb.m_awoken = true;
				Call(mb, "Awake", new object[0]);
			}
			if (mb.m_enabled && !mb.m_live && !mb.m_destroyed && mb.gameObject.Live)
			{
				mb.m_live = true;
				Call(mb, "OnEnable", new object[0]);
			}
		}

		static void WakeComponents(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
				if (c is MonoBehaviour mb && go.Live)
					Wake(mb);
		}

		static void WakeTree(GameObject go)
		{
			if (!go.Live)
				return;
			WakeComponents(go);
			foreach (Transform child in go.transform.m_children.ToArray())
				WakeTree(child.gameObject);
		}

		static void Disable(MonoBehaviour mb)
		{
			if (mb.m_live)
			{
				mb.m_live = false;
				Call(mb, "OnDisable", new object[0]);
			}
		}

		static void SleepTree(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				if (c is MonoBehaviour mb)
				{
					Disable(mb);
					StopCoroutines(mb);
				}
			}
			foreach (Transform child in go.transform.m_children.ToArray())
				if (child.gameObject.m_activeSelf)
					SleepTree(child.gameObject);
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.m_activeSelf == value)
				return;
			bool was = go.Live;
			go.m_activeSelf = value;
			if (!was && go.Live)
				WakeTree(go);
			else if (was && !go.Live)
				SleepTree(go);
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			if (b.m_enabled == value)
				return;
			b.m_enabled = value;
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.m_awoken || mb.gameObject == null || !mb.gameObject.Live)
				return;
			if (value)
				Wake(mb);
			else
				Disable(mb);
		}

		static void ForEach(string method)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (mb.m_live && mb.m_started && !mb.m_destroyed && Find(mb.GetType(), method, 0) != null)
					Call(mb, method, new object[0]);
		}

		static MethodInfo Find(Type type, string name, int argCount)
		{
			string key = type.FullName + ":" + name + ":" + argCount;
			MethodInfo found;
			if (s_methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int count = m.GetParameters().Length;
					if (m.Name == name && (count == argCount || count == 0) && (found == null || count == argCount))
						found = m;
				}
			}
			s_methods[key] = found;
			return found;
		}

		/// <summary>Calls a method by name; an exception in it is logged, as the engine does.</summary>
		internal static object Call(MonoBehaviour mb, string name, object[] args)
		{
			MethodInfo m = Find(mb.GetType(), name, args.Length);
			if (m == null)
				return null;
			try { return m.Invoke(mb, m.GetParameters().Length == 0 ? new object[0] : args); }
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		internal static void SendMessage(GameObject go, string name, object[] args)
		{
			if (!go.Live)
				return;
			bool received = Message(go, name, args);
			if (!received)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		/// <summary>Calls the method on every MonoBehaviour of the object, enabled or not.</summary>
		internal static bool Message(GameObject go, string name, object[] args)
		{
			bool received = false;
			foreach (Component c in go.m_components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.m_destroyed && Find(mb.GetType(), name, args.Length) != null)
				{
					received = true;
					Call(mb, name, args);
				}
			}
			return received;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
				return null;
			Coroutine co = new Coroutine { m_owner = owner, m_routine = routine };
			s_coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			co.m_frame = Time.frameCount;
			bool more;
			try { more = co.m_routine.MoveNext(); }
			catch (Exception e)
			{
				Debug.LogError(e);
				more = false;
			}
			if (!more)
			{
				co.m_done = true;
				s_coroutines.Remove(co);
				return;
			}
			object current = co.m_routine.Current;
			co.m_endOfFrame = current is WaitForEndOfFrame;
			WaitForSeconds wait = current as WaitForSeconds;
			// In this stub, any other yielded value, a nested coroutine included, resumes on the
			// next frame. Unity waits for a nested coroutine to finish first.
			co.m_resumeAt = wait != null ? Time.s_time + wait.m_seconds : 0;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.m_done || co.m_endOfFrame != endOfFrame)
					continue;
				if (!endOfFrame && (co.m_frame >= Time.frameCount || Time.s_time < co.m_resumeAt - 1e-6))
					continue;
				Advance(co);
			}
		}

		static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (ReferenceEquals(co.m_owner, owner))
				{
					co.m_done = true;
					s_coroutines.Remove(co);
				}
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time, float rate)
		{
			s_invokes.Add(new Invocation { owner = owner, method = method, at = Time.s_time + time, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour owner)
		{
			s_invokes.RemoveAll(inv => ReferenceEquals(inv.owner, owner));
		}

		internal static void Destroy(Object obj, float t)
		{
			if (!ReferenceEquals(obj, null))
				s_destroys.Add(new KeyValuePair<Object, double>(obj, Time.s_time + t));
		}

		static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.Live)
					SleepTree(go);
				List<GameObject> tree = new List<GameObject>();
				CollectTree(go, tree);
				foreach (GameObject g in tree)
					foreach (Component c in g.m_components.ToArray())
						if (c is MonoBehaviour mb && mb.m_awoken)
							Call(mb, "OnDestroy", new object[0]);
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_components)
						Forget(c);
					g.m_destroyed = true;
					s_objects.Remove(g);
				}
				if (go.transform.m_parent != null)
					go.transform.m_parent.m_children.RemoveAll(c => ReferenceEquals(c, go.transform));
				return;
			}
			Component comp = obj as Component;
			// Destroying a Transform does nothing in this stub, unlike Unity, which refuses it
			// with an error.
			if (comp == null || comp is Transform)
				return;
			if (comp is MonoBehaviour behaviour)
			{
				Disable(behaviour);
				if (behaviour.m_awoken)
					Call(behaviour, "OnDestroy", new object[0]);
			}
			Forget(comp);
			comp.gameObject.m_components.RemoveAll(c => ReferenceEquals(c, comp));
		}

		static void Forget(Component c)
		{
			c.m_destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
				return;
			StopCoroutines(mb);
			CancelInvoke(mb);
			s_behaviours.RemoveAll(b => ReferenceEquals(b, mb));
		}

		static void CollectTree(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform.m_children)
				CollectTree(child.gameObject, tree);
		}

		/// <summary>Copies a GameObject tree with its components; references into the tree point at the copies.</summary>
		internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject>();
			GameObject root = CloneTree(source, null, map, made);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c && !(c is Transform))
					CopyFields(c, pair.Value, map);
			root.name = source.name + "(Clone)";
			root.transform.position = position ?? source.transform.position;
			root.transform.rotation = rotation ?? source.transform.rotation;
			foreach (GameObject go in made)
				Register(go);
			if (root.m_ready)
				WakeTree(root);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			Transform st = source.transform;
			Transform tr = (Transform)Activator.CreateInstance(st.GetType(), true);
			GameObject go = new GameObject(source.name, tr) { tag = source.tag, layer = source.layer };
			go.m_activeSelf = source.m_activeSelf;
			tr.localPosition = st.localPosition;
			tr.localRotation = st.localRotation;
			tr.localScale = st.localScale;
			if (parent != null)
			{
				tr.m_parent = parent;
				parent.m_children.Add(tr);
			}
			map[source] = go;
			map[st] = tr;
			made.Add(go);
			foreach (Component c in source.m_components)
			{
				if (c is Transform)
					continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_gameObject = go;
				go.m_components.Add(copy);
				map[c] = copy;
				if (copy is MonoBehaviour mb)
					s_behaviours.Add(mb);
			}
			foreach (Transform child in st.m_children)
				CloneTree(child.gameObject, tr, map, made);
			return go;
		}

		static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f))
						f.SetValue(target, CopyValue(f.GetValue(source), map));
			if (source is Behaviour b)
				((Behaviour)target).m_enabled = b.m_enabled;
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null)
				return null;
			Object obj = value as Object;
			if (!ReferenceEquals(obj, null))
				return map.TryGetValue(obj, out Object copy) ? copy : obj;
			Array array = value as Array;
			if (array != null)
			{
				Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					result.SetValue(CopyValue(array.GetValue(i), map), i);
				return result;
			}
			if (SerializableClass(value.GetType()))
			{
				object result = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, result, map);
				return result;
			}
			return value;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		public static int levelCount { get { return Engine.SceneCount; } }

		/// <summary>At the end of the frame every object but DontDestroyOnLoad ones goes, then the scene is built.</summary>
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }

		/// <summary>At the end of the frame the scene is built beside the others.</summary>
		public static void LoadLevelAdditive(int index) { Engine.LoadLevelAdditive(index); }
	}

	public static class Time
	{
		internal static double s_time;

		public static float time { get { return (float)s_time; } }
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; internal set; }
	}
}
