// Stand-in for the engine's player loop: the scene's objects, the frame step, Instantiate and
// Destroy, Invoke, coroutines and SendMessage. EngineHost is what the host program (the example
// or a test) calls to load, feed and run a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>
		/// Every frame in this stub lasts exactly this long and runs exactly one FixedUpdate. In
		/// Unity the frame time varies and FixedUpdate can run zero or several times in a frame.
		/// </summary>
		public const float FrameStep = 0.02f;

		/// <summary>Script exceptions logged since the last Reset.</summary>
		public static int ExceptionCount { get; internal set; }

		/// <summary>Empties the scene and clears time, input, platform, prefabs and resources; PlayerPrefs are
		/// read again from their file, as at a new start of the game.</summary>
		public static void Reset()
		{
			Scene.objects.Clear();
			Scene.invokes.Clear();
			Scene.coroutines.Clear();
			Scene.destroys.Clear();
			Scene.overlaps.Clear();
			Resources.prefabs.Clear();
			Time.frame = 0;
			Time.now = 0;
			Input.Clear();
			Application.platform = Application.hostPlatform;
			PlayerPrefs.Reload();
			ExceptionCount = 0;
		}

		/// <summary>Makes a GameObject that stays outside the scene: not found, not updated, no Awake.
		/// Its children are made the same way and parented to it.</summary>
		public static GameObject Prefab(string name)
		{
			Scene.makingPrefab = true;
			try { return new GameObject(name); }
			finally { Scene.makingPrefab = false; }
		}

		public static void AddResource(string name, Object prefab) { Resources.prefabs[name] = prefab; }

		public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }
		public static void PressKey(string keyName) { Input.keysDown.Add(keyName); }
		public static void Tap() { Input.mouseDown = true; }
		public static void SetAcceleration(Vector3 acceleration) { Input.acceleration = acceleration; }
		public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }
		public static void SetDataFolder(string folder) { Application.SetFolder(folder); }

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameStep);
			for (int i = 0; i < frames; i++) Step();
		}

		/// <summary>One frame: Start, FixedUpdate, the physics step, Update, Invokes and coroutines,
		/// LateUpdate, end-of-frame coroutines, then the due Destroys.</summary>
		public static void Step()
		{
			Time.frame++;
			Time.now = Time.frame * (double)FrameStep;
			Time.deltaTime = FrameStep;
			Scene.StartPending();
			Scene.Broadcast("FixedUpdate");
			Physics.Step(FrameStep);
			Scene.StartPending();
			Scene.Broadcast("Update");
			Scene.RunInvokes();
			Scene.RunCoroutines(false);
			Scene.Broadcast("LateUpdate");
			Scene.RunCoroutines(true);
			Scene.RunDestroys();
			Input.EndFrame();
		}
	}

	internal static class Scene
	{
		internal class PendingInvoke
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
			public float repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static readonly HashSet<long> overlaps = new HashSet<long>();
		internal static bool makingPrefab;
		const double Epsilon = 1e-4;

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// Finds a script method by name at any visibility, on the class or its bases.
		internal static MethodInfo Method(Type type, string name, int parameters)
		{
			string key = type.FullName + ":" + name + ":" + parameters;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
			methods[key] = found;
			return found;
		}

		// A script exception is logged and the frame goes on, as in Unity.
		internal static object Call(MonoBehaviour target, MethodInfo method, params object[] args)
		{
			try { return method.Invoke(target, args); }
			catch (TargetInvocationException e)
			{
				EngineHost.ExceptionCount++;
				Exception inner = e.InnerException ?? e;
				Debug.LogError(inner.GetType().Name + ": " + inner.Message + " in " + target.GetType().Name + "." + method.Name
					+ Environment.NewLine + inner.StackTrace);
				return null;
			}
		}

		static List<MonoBehaviour> Live(bool requireStarted)
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
					{
						MonoBehaviour b = c as MonoBehaviour;
						if (b != null && b.enabled && b.awoken && (!requireStarted || b.started)) live.Add(b);
					}
			return live;
		}

		internal static void StartPending()
		{
			foreach (MonoBehaviour b in Live(false))
				if (!b.started && b == (Object)b && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					MethodInfo start = Method(b.GetType(), "Start", 0);
					if (start != null) Call(b, start);
				}
		}

		internal static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Live(true))
			{
				if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
				MethodInfo m = Method(b.GetType(), message, 0);
				if (m != null) Call(b, m);
			}
		}

		internal static void Awake(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			MethodInfo awake = Method(b.GetType(), "Awake", 0);
			if (awake != null) Call(b, awake);
		}

		internal static void AwakeHierarchy(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour) Awake((MonoBehaviour)c);
			foreach (Transform child in go.transform.children.ToArray()) AwakeHierarchy(child.gameObject);
		}

		// Physics messages and SendMessage reach every script on the object, enabled or not.
		internal static bool Deliver(GameObject go, string message, object arg, bool withArg)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) continue;
				MethodInfo m = Method(b.GetType(), message, withArg ? 1 : 0);
				if (m == null && withArg) m = Method(b.GetType(), message, 0);
				if (m == null) continue;
				received = true;
				Call(b, m, m.GetParameters().Length == 1 ? new object[] { arg } : new object[0]);
			}
			return received;
		}

		internal static void SendMessage(GameObject go, string message)
		{
			if (!Deliver(go, message, null, false)) Debug.LogError("SendMessage " + message + " has no receiver!");
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invokes.Add(new PendingInvoke { owner = owner, method = method, due = Time.now + delay, repeat = repeat });
		}

		internal static void RunInvokes()
		{
			while (true)
			{
				PendingInvoke next = null;
				foreach (PendingInvoke i in invokes)
					if (i.due <= Time.now + Epsilon && (next == null || i.due < next.due)) next = i;
				if (next == null) return;
				if (next.repeat > 0) next.due += next.repeat;
				else invokes.Remove(next);
				MethodInfo m = Method(next.owner.GetType(), next.method, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + next.owner.GetType().Name + "." + next.method + " couldn't be called.");
				else Call(next.owner, m);
			}
		}

		// Runs a routine to its next yield and decides when it goes on.
		internal static void Advance(Coroutine c)
		{
			coroutines.Remove(c);
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e)
			{
				EngineHost.ExceptionCount++;
				Debug.LogError(e.GetType().Name + ": " + e.Message + " in coroutine of " + c.owner.GetType().Name + Environment.NewLine + e.StackTrace);
				return;
			}
			if (!more) return;
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = wait != null ? Time.now + wait.seconds : 0;
			c.endOfFrame = c.routine.Current is WaitForEndOfFrame;
			// Any other yielded value, a nested coroutine included, resumes the routine on the
			// next frame in this stub. Unity waits for a yielded coroutine to finish.
			c.resumeFrame = Time.frame + (wait != null || c.endOfFrame ? 0 : 1);
			coroutines.Add(c);
		}

		internal static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
				if (c.endOfFrame != endOfFrame || Time.frame < c.resumeFrame || c.resumeAt > Time.now + Epsilon) continue;
				Advance(c);
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroys.Add(new KeyValuePair<Object, double>(obj, Time.now + delay));
		}

		internal static void RunDestroys()
		{
			foreach (KeyValuePair<Object, double> d in destroys.ToArray())
				if (d.Value <= Time.now + Epsilon)
				{
					destroys.Remove(d);
					DestroyNow(d.Key);
				}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				DestroyHierarchy(go);
			}
			else if (component != null)
			{
				component.gameObject.components.Remove(component);
				Forget(component);
			}
			obj.destroyed = true;
		}

		static void DestroyHierarchy(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) DestroyHierarchy(child.gameObject);
			objects.Remove(go);
			foreach (Component c in go.components) Forget(c);
			go.destroyed = true;
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			invokes.RemoveAll(i => i.owner == c);
			coroutines.RemoveAll(r => r.owner == c);
		}

		/// <summary>Instantiate: a copy of the object and its children in the scene, named
		/// "NAME(Clone)", with new script instances whose public fields are copied; references to
		/// the original's own objects point at their copies. Awake runs before it returns.</summary>
		internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CopyHierarchy(original, null, map);
			clone.name = original.name + "(Clone)";
			if (position.HasValue) clone.transform.position = position.Value;
			if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is MonoBehaviour) CopyFields((MonoBehaviour)pair.Key, (MonoBehaviour)pair.Value, map);
			AwakeHierarchy(clone);
			return clone;
		}

		static GameObject CopyHierarchy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.SetActiveQuietly(original.activeSelf);
			map[original] = copy;
			map[original.transform] = copy.transform;
			if (parent != null) copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (Component c in original.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component made = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType(), true) : c.CloneFor(copy);
				made.gameObject = copy;
				made.destroyed = false;
				if (made is MonoBehaviour) { ((MonoBehaviour)made).awoken = false; ((MonoBehaviour)made).started = false; }
				copy.components.Add(made);
				map[c] = made;
			}
			foreach (Transform child in original.transform.children) CopyHierarchy(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(MonoBehaviour from, MonoBehaviour to, Dictionary<Object, Object> map)
		{
			to.enabled = from.enabled;
			// This stub copies only public instance fields, and non-array reference values stay
			// shared between original and clone. Unity also copies private fields marked
			// SerializeField and gives serializable class fields their own copies.
			foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.DeclaringType == typeof(Behaviour)) continue;
				object value = f.GetValue(from);
				Object unityObject = value as Object;
				Array array = value as Array;
				if (unityObject != null && map.ContainsKey(unityObject)) value = map[unityObject];
				else if (array != null)
				{
					Array copy = (Array)array.Clone();
					for (int i = 0; i < copy.Length; i++)
					{
						Object item = copy.GetValue(i) as Object;
						if (item != null && map.ContainsKey(item)) copy.SetValue(map[item], i);
					}
					value = copy;
				}
				f.SetValue(to, value);
			}
		}
	}
}
