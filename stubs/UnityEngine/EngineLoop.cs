// Stand-in for the Unity player loop. Not Unity API: the host calls Frame() to run one frame, and
// Restart() to start anew as a fresh process would, with a clean scene and the scripts' statics
// reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineLoop
	{
		// Seconds of game time a frame lasts before timeScale.
		public static float step = 1.0f / 60.0f;

		internal static List<GameObject> m_roots = new List<GameObject>();
		internal static List<MonoBehaviour> m_behaviours = new List<MonoBehaviour>();
		static List<Object> _destroy = new List<Object>();
		static string _level;
		static Dictionary<string, MethodInfo> _lifecycle = new Dictionary<string, MethodInfo>();

		// Start for every script not yet started, then Update, coroutines, the deferred destroys and
		// a pending level load, in Unity's order.
		public static void Frame()
		{
			Time.Advance(step);
			bool started = true;
			while(started) {
				started = false;
				foreach(MonoBehaviour b in m_behaviours.ToArray()) {
					if(!b.m_started && IsLive(b)) {
						b.m_started = true;
						started = true;
						Message(b, "Start");
					}
				}
			}
			foreach(MonoBehaviour b in m_behaviours.ToArray()) {
				if(b.m_started && IsLive(b)) {
					Message(b, "Update");
				}
			}
			foreach(MonoBehaviour b in m_behaviours.ToArray()) {
				foreach(Coroutine co in b.m_coroutines.ToArray()) {
					if(IsLive(b) && Time.time >= co.m_resume) {
						Step(b, co);
					}
				}
			}
			Flush();
			if(_level != null) {
				string level = _level;
				_level = null;
				foreach(GameObject root in m_roots.ToArray()) {
					if(!root.m_keep) {
						Destroy(root);
					}
				}
				Flush();
				SceneManager.Loaded(level);
			}
			Input.EndFrame();
		}

		// Sends OnApplicationQuit to every script and writes PlayerPrefs, as quitting the app does.
		public static void Quit()
		{
			foreach(MonoBehaviour b in m_behaviours.ToArray()) {
				if(IsLive(b)) {
					Message(b, "OnApplicationQuit");
				}
			}
			PlayerPrefs.Save();
		}

		// Like a new process: every object is gone and all statics, the scripts' and the stand-ins',
		// are set again by their initialisers. Only persistentDataPath and step are kept.
		public static void Restart()
		{
			string path = Application.persistentDataPath;
			float keepstep = step;
			foreach(GameObject root in m_roots.ToArray()) {
				MarkDestroyed(root);
			}
			foreach(Type type in typeof(EngineLoop).Assembly.GetTypes()) {
				if(type.IsGenericTypeDefinition) {
					continue;
				}
				foreach(FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if(!f.IsLiteral && !f.IsInitOnly) {
						f.SetValue(null, null);
					}
				}
				if(type.TypeInitializer != null) {
					// Reflection will not run a type initializer twice; a call from IL does.
					DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
					ILGenerator il = rerun.GetILGenerator();
					il.Emit(OpCodes.Call, type.TypeInitializer);
					il.Emit(OpCodes.Ret);
					rerun.Invoke(null, null);
				}
			}
			Application.persistentDataPath = path;
			step = keepstep;
		}

		internal static void LoadLevel(string name)
		{
			_level = name;
		}

		static bool IsLive(MonoBehaviour b)
		{
			return !b.m_destroyed && b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.isPrefab;
		}

		internal static void Added(Component c)
		{
			if(c is MonoBehaviour b) {
				m_behaviours.Add(b);
				if(b.gameObject.activeInHierarchy && !b.gameObject.isPrefab) {
					b.m_awoken = true;
					Message(b, "Awake");
				}
			}
		}

		// Awake for scripts of an object that has just become active.
		internal static void AwakeTree(GameObject obj)
		{
			if(!obj.activeInHierarchy || obj.isPrefab) {
				return;
			}
			foreach(Component c in obj.m_components.ToArray()) {
				if(c is MonoBehaviour b && !b.m_awoken && !b.m_destroyed) {
					b.m_awoken = true;
					Message(b, "Awake");
				}
			}
			foreach(Transform child in obj.transform) {
				AwakeTree(child.gameObject);
			}
		}

		internal static GameObject Clone(GameObject original)
		{
			GameObject copy = CloneTree(original);
			copy.name = original.name + "(Clone)";
			copy.m_prefab = false;
			copy.m_keep = false;
			m_roots.Add(copy);
			foreach(MonoBehaviour b in Scripts(copy)) {
				m_behaviours.Add(b);
			}
			AwakeTree(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject src)
		{
			GameObject copy = new GameObject(src.name);
			m_roots.Remove(copy);
			copy.tag = src.tag;
			copy.m_active = src.m_active;
			copy.m_prefab = src.m_prefab;
			copy.m_components.Clear();
			foreach(Component c in src.m_components) {
				Component cc = c.Clone();
				cc.m_gameObject = copy;
				copy.m_components.Add(cc);
			}
			copy.m_transform = (Transform)copy.m_components[0];
			foreach(Transform child in src.transform) {
				Transform t = CloneTree(child.gameObject).transform;
				t.m_parent = copy.transform;
				copy.transform.m_children.Add(t);
			}
			return copy;
		}

		static IEnumerable<MonoBehaviour> Scripts(GameObject obj)
		{
			foreach(Component c in obj.m_components) {
				if(c is MonoBehaviour b) {
					yield return b;
				}
			}
			foreach(Transform child in obj.transform) {
				foreach(MonoBehaviour b in Scripts(child.gameObject)) {
					yield return b;
				}
			}
		}

		// Destroy takes effect at the end of the frame.
		internal static void Destroy(Object obj)
		{
			if(obj != null && !_destroy.Contains(obj)) {
				_destroy.Add(obj);
			}
		}

		static void Flush()
		{
			while(_destroy.Count > 0) {
				Object obj = _destroy[0];
				_destroy.RemoveAt(0);
				if(obj.m_destroyed) {
					continue;
				}
				if(obj is GameObject go) {
					Transform t = go.transform;
					if(t.m_parent != null) {
						t.m_parent.m_children.Remove(t);
					}
					m_roots.Remove(go);
					foreach(MonoBehaviour b in Scripts(go)) {
						if(b.m_awoken) {
							Message(b, "OnDestroy");
						}
					}
					MarkDestroyed(go);
				} else {
					Component c = (Component)obj;
					c.gameObject.m_components.Remove(c);
					if(c is MonoBehaviour b) {
						if(b.m_awoken) {
							Message(b, "OnDestroy");
						}
						m_behaviours.Remove(b);
					}
					c.m_destroyed = true;
				}
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			go.m_destroyed = true;
			foreach(Component c in go.m_components) {
				c.m_destroyed = true;
				if(c is MonoBehaviour b) {
					m_behaviours.Remove(b);
				}
			}
			foreach(Transform child in go.transform) {
				MarkDestroyed(child.gameObject);
			}
		}

		internal static void Step(MonoBehaviour b, Coroutine co)
		{
			if(!co.m_routine.MoveNext()) {
				b.m_coroutines.Remove(co);
			} else if(co.m_routine.Current is WaitForSeconds w) {
				co.m_resume = Time.time + w.m_seconds;
			} else {
				co.m_resume = 0;
			}
		}

		// Calls a lifecycle method by name, of any access, if the script has one.
		static void Message(MonoBehaviour b, string name)
		{
			string key = b.GetType().FullName + "." + name;
			MethodInfo found;
			if(!_lifecycle.TryGetValue(key, out found)) {
				for(Type t = b.GetType(); t != typeof(MonoBehaviour) && found == null; t = t.BaseType) {
					found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				_lifecycle[key] = found;
			}
			if(found != null) {
				Call(found, b, null);
			}
		}

		internal static void Call(MethodInfo m, object target, object[] args)
		{
			try {
				m.Invoke(target, args);
			} catch(TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
