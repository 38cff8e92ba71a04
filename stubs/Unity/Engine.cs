// Stand-in for Unity (UnityEngine): the engine's inside — messages, coroutines, copies, destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static string pendingLoad;
		internal static int hold;		// while > 0 (a scene build or a copy), Awake waits
		internal static bool inFrame;
		internal static int frame;

		internal static IEnumerable<GameObject> ActiveSceneObjects() { return all.Where(g => !g.destroyed && g.activeInHierarchy).ToList(); }

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToList())
				foreach (GameObject g in Tree(child.gameObject)) yield return g;
		}

		static List<MonoBehaviour> LiveScripts()
		{
			return ActiveSceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken && !b.destroyed).ToList();
		}

		//---- messages ----
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo Find(Type type, string name, bool hasArg, object arg)
		{
			if (!methodCache.TryGetValue((type, name), out MethodInfo[] found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null; t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1));
				methodCache[(type, name)] = found = list.ToArray();
			}
			if (hasArg)
			{
				foreach (MethodInfo m in found)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg) || (ps[0].ParameterType.IsPrimitive && arg is IConvertible))) return m;
				}
			}
			return found.FirstOrDefault(m => m.GetParameters().Length == 0);
		}

		/// <summary>Calls a message on a script; an exception is logged, as Unity does.</summary>
		internal static object Call(object target, string name, bool hasArg, object arg, bool logMissing = false)
		{
			MethodInfo m = Find(target.GetType(), name, hasArg, arg);
			if (m == null && logMissing) Debug.LogError("Coroutine '" + name + "' couldn't be started on " + target);
			return m == null ? null : Invoke(target, m, arg);
		}

		static object Invoke(object target, MethodInfo m, object arg)
		{
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type p = m.GetParameters()[0].ParameterType;
				args = new[] { arg != null && !p.IsInstanceOfType(arg) ? Convert.ChangeType(arg, p) : arg };
			}
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				// An exception thrown by a message is logged here through Debug.LogError with
				// LogType.Error. Unity reports it with LogType.Exception.
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		internal static void Send(GameObject go, string name, bool hasArg, object arg)
		{
			var receivers = go.activeInHierarchy
				? go.components.Where(c => c is MonoBehaviour && !c.destroyed).Select(c => (c, m: Find(c.GetType(), name, hasArg, arg))).Where(r => r.m != null).ToList()
				: new List<(Component c, MethodInfo m)>();
			if (receivers.Count == 0) Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
			foreach (var r in receivers) Invoke(r.c, r.m, arg);
		}

		static void Broadcast(string name, bool hasArg, object arg)
		{
			foreach (MonoBehaviour b in LiveScripts()) if (!b.destroyed) Call(b, name, hasArg, arg);
		}

		//---- Awake ----
		internal static void Wake(GameObject root)
		{
			foreach (GameObject g in Tree(root).ToList())
			{
				foreach (Component c in g.components.ToList())
				{
					if (c.awoken || c.destroyed || !g.activeInHierarchy) continue;
					c.awoken = true;
					if (c is MonoBehaviour) Call(c, "Awake", false, null);
				}
			}
		}

		//---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.steppedFrame = frame;
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception e)
			{
				co.done = true;
				// A coroutine that throws is ended and logged as LogType.Error here, where Unity
				// logs it as LogType.Exception.
				Debug.LogError(e);
				return;
			}
			co.wait = co.routine.Current;
			if (co.wait is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
		}

		static bool Alive(Coroutine co)
		{
			if (!co.done && (co.owner == null || !co.owner.gameObject.activeInHierarchy)) co.done = true;
			return !co.done;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (!Alive(co)) continue;
				if (endOfFrame)
				{
					if (!(co.wait is WaitForEndOfFrame) || co.endOfFrame == frame) continue;
					co.endOfFrame = frame;
				}
				else
				{
					if (co.steppedFrame == frame || co.wait is WaitForEndOfFrame) continue;
					if (co.wait is Coroutine inner && !inner.done) continue;
					if (co.wait is WaitForSeconds && Time.time < co.resumeAt) continue;
				}
				Step(co);
			}
			coroutines.RemoveAll(co => co.done);
		}

		//---- Instantiate ----
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			hold++;
			GameObject copy;
			try
			{
				copy = CopyTree(source, map);
				foreach (KeyValuePair<Object, Object> pair in map.ToList())
					if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, c.GetType(), map);
				copy.name = source.name + "(Clone)";
			}
			finally { hold--; }
			if (hold == 0) Wake(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag };
			copy.activeSelfFlag = source.activeSelfFlag;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = copy;
				copy.components.Add(n);
				if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}

		/// <summary>Copies what Unity serializes: public fields and [SerializeField] private ones.</summary>
		static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))) continue;
					if (CopyValue(f.GetValue(source), f.FieldType, map, out object value)) f.SetValue(target, value);
				}
			}
		}

		static bool CopyValue(object value, Type type, Dictionary<Object, Object> map, out object result)
		{
			result = value;
			if (value == null) return Serializable(type);
			if (value is Object uo) { result = map.TryGetValue(uo, out Object m) ? m : uo; return true; }
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType) return true;
			if (type.IsArray && type.GetArrayRank() == 1 && !type.GetElementType().IsArray)
			{
				Array src = (Array)value, dst = Array.CreateInstance(type.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++)
					if (CopyValue(src.GetValue(i), type.GetElementType(), map, out object e)) dst.SetValue(e, i);
				result = dst;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList dst = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
					dst.Add(CopyValue(item, type.GetGenericArguments()[0], map, out object e) ? e : null);
				result = dst;
				return true;
			}
			if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type))
			{
				result = Activator.CreateInstance(type, true);
				CopyFields(value, result, type, map);
				return true;
			}
			return false;
		}

		static bool Serializable(Type type)
		{
			return typeof(Object).IsAssignableFrom(type) || type == typeof(string);
		}

		//---- Destroy and scene loads ----
		internal static void Destroy(Object obj)
		{
			if (obj == null || pendingDestroy.Contains(obj)) return;
			pendingDestroy.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToList()) if (!(c is Transform)) DestroyNow(c);
				go.transform.parent?.children.Remove(go.transform);
				go.transform.destroyed = true;
				go.destroyed = true;
				all.Remove(go);
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c.awoken && c is MonoBehaviour) Call(c, "OnDestroy", false, null);
				c.destroyed = true;
				c.go.components.Remove(c);
			}
		}

		internal static void RequestLoad(string name)
		{
			pendingLoad = name;
			if (!inFrame && hold == 0 && !flushing) Flush();
		}

		static bool flushing;
		/// <summary>The end of a frame: destroys, then a requested scene load.</summary>
		internal static void Flush()
		{
			flushing = true;
			try
			{
				while (pendingDestroy.Count > 0 || pendingLoad != null)
				{
					while (pendingDestroy.Count > 0)
					{
						Object o = pendingDestroy[0];
						pendingDestroy.RemoveAt(0);
						DestroyNow(o);
					}
					if (pendingLoad != null) Load();
				}
			}
			finally { flushing = false; }
		}

		static void Load()
		{
			string name = pendingLoad;
			pendingLoad = null;
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered.");
				return;
			}
			foreach (GameObject g in all.Where(g => g.transform.parent == null && !g.asset && !g.keep).ToList()) DestroyNow(g);
			Application.loadedLevelName = name;
			hold++;
			try { build(); }
			finally { hold--; }
			foreach (GameObject g in all.Where(g => g.transform.parent == null && !g.asset).ToList()) Wake(g);
			Broadcast("OnLevelWasLoaded", true, scenes.Keys.ToList().IndexOf(name));
		}

		//---- the frame ----
		internal static void Frame(float deltaTime)
		{
			inFrame = true;
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.BeginFrame();
			try
			{
				foreach (MonoBehaviour b in LiveScripts())
				{
					if (b.started || !b.enabled || b.destroyed) continue;
					b.started = true;
					Call(b, "Start", false, null);
				}
				// A frame here runs only Start, Update, coroutines and OnGUI. Unity also calls
				// FixedUpdate and LateUpdate, which this stub never sends.
				foreach (MonoBehaviour b in LiveScripts()) if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update", false, null);
				RunCoroutines(false);
				// OnGUI is called once per frame here. Unity calls it once for each GUI event,
				// such as layout and repaint, so several times a frame.
				foreach (MonoBehaviour b in LiveScripts()) if (b.enabled) Call(b, "OnGUI", false, null);
				RunCoroutines(true);
			}
			finally
			{
				inFrame = false;
				Input.EndFrame();
			}
			Flush();
		}

		internal static void SendToAll(string name, bool hasArg, object arg)
		{
			Broadcast(name, hasArg, arg);
			Flush();
		}

		internal static void Reset()
		{
			foreach (GameObject g in all.Where(g => g.transform.parent == null && !g.asset).ToList()) DestroyNow(g);
			pendingDestroy.Clear();
			pendingLoad = null;
			coroutines.Clear();
			frame = 0;
			Time.time = 0;
			Time.deltaTime = 0;
			Application.loadedLevelName = string.Empty;
			Social.Reset();
		}
	}
}
