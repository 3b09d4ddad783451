// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. A plain scene graph with Unity's lifecycle rules; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver,
	}

	public class Object
	{
		string _name = "";
		internal bool m_destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool anull = a is null || a.m_destroyed;
			bool bnull = b is null || b.m_destroyed;
			return (anull || bnull) ? (anull && bnull) : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return o is Object u ? this == u : (o == null && m_destroyed);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Gives the bare name, while Unity appends the type in parentheses, as in "Cube
		/// (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString()
		{
			return name;
		}

		/// <summary>
		/// Unity clones components and any other Object, but this stub casts to GameObject, so
		/// passing a component throws InvalidCastException.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			return EngineLoop.Clone((GameObject)original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject obj = EngineLoop.Clone((GameObject)original);
			obj.transform.position = position;
			obj.transform.rotation = rotation;
			return obj;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static void Destroy(Object obj)
		{
			EngineLoop.Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.m_keep = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal bool m_active = true;
		internal bool m_prefab;
		internal bool m_keep;
		internal Transform m_transform;

		/// <summary>
		/// Any string is taken as a tag here, while Unity throws when a tag that is not defined is
		/// set.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			m_transform = new RectTransform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			EngineLoop.m_roots.Add(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_active; } }

		public bool activeInHierarchy
		{
			get { return m_active && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool isPrefab
		{
			get { return m_transform.parent == null ? m_prefab : m_transform.parent.gameObject.isPrefab; }
		}

		public void SetActive(bool value)
		{
			m_active = value;
			if(value) {
				EngineLoop.AwakeTree(this);
			}
		}

		public bool CompareTag(string t)
		{
			return tag == t;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.m_gameObject = this;
			m_components.Add(c);
			EngineLoop.Added(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			return m_components.Find(c => type.IsInstanceOfType(c) && !c.m_destroyed);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach(Component c in m_components) {
				if(c is T t && !c.m_destroyed) {
					list.Add(t);
				}
			}
			return list.ToArray();
		}

		// Like Unity, only active objects are searched, this one first.
		public T GetComponentInChildren<T>()
		{
			if(!activeInHierarchy) {
				return default(T);
			}
			T found = GetComponent<T>();
			if(found != null) {
				return found;
			}
			foreach(Transform child in m_transform) {
				found = child.gameObject.GetComponentInChildren<T>();
				if(found != null) {
					return found;
				}
			}
			return default(T);
		}

		public void SendMessage(string methodName)
		{
			Send(methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Send(methodName, null, false, options);
		}

		public void SendMessage(string methodName, object value)
		{
			Send(methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Send(methodName, value, true, options);
		}

		// Calls the named method, of any access, on every script of this object; messages are not
		// sent to inactive objects.
		void Send(string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			if(!activeInHierarchy) {
				return;
			}
			bool received = false;
			foreach(Component c in m_components.ToArray()) {
				if(!(c is MonoBehaviour) || c.m_destroyed) {
					continue;
				}
				MethodInfo wrong = null;
				MethodInfo method = null;
				for(Type t = c.GetType(); t != null && method == null; t = t.BaseType) {
					foreach(MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if(m.Name != methodName) {
							continue;
						}
						ParameterInfo[] p = m.GetParameters();
						if(p.Length == 0 || (p.Length == 1 && hasValue && (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value)))) {
							if(method == null || p.Length > 0) {
								method = m;
							}
						} else {
							wrong = m;
						}
					}
				}
				if(method == null && wrong != null) {
					received = true;
					Debug.LogError("Failed to call function " + methodName + " of class " + c.GetType().Name + ": wrong parameters");
				}
				if(method != null) {
					received = true;
					EngineLoop.Call(method, c, method.GetParameters().Length == 0 ? null : new object[] { value });
				}
			}
			if(!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		// Active objects by name, or by a "parent/child" path.
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach(GameObject root in EngineLoop.m_roots.ToArray()) {
				GameObject found = FindActive(root, path[0]);
				if(found != null && path.Length > 1) {
					Transform t = found.transform.Find(name.Substring(path[0].Length + 1));
					found = (t != null && t.gameObject.activeInHierarchy) ? t.gameObject : null;
				}
				if(found != null) {
					return found;
				}
			}
			return null;
		}

		static GameObject FindActive(GameObject obj, string name)
		{
			if(!obj.m_active || obj.m_destroyed) {
				return null;
			}
			if(obj.name == name) {
				return obj;
			}
			foreach(Transform child in obj.transform) {
				GameObject found = FindActive(child.gameObject, name);
				if(found != null) {
					return found;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

		public bool CompareTag(string t)
		{
			return m_gameObject.CompareTag(t);
		}

		public T GetComponent<T>()
		{
			return m_gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return m_gameObject.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return m_gameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return m_gameObject.GetComponentInChildren<T>();
		}

		public void SendMessage(string methodName)
		{
			m_gameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			m_gameObject.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			m_gameObject.SendMessage(methodName, value, options);
		}

		// Instantiate copies a component field by field.
		internal virtual Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so changing it runs no OnEnable or OnDisable, as Unity's enabled
		/// property does.
		/// </summary>
		public bool enabled = true;
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;

		public WaitForSeconds(float seconds)
		{
			m_seconds = seconds;
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal IEnumerator m_routine;
		internal float m_resume;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_started;
		internal List<Coroutine> m_coroutines = new List<Coroutine>();

		public static void print(object message)
		{
			Debug.Log(message);
		}

		// Runs at once up to the first yield, then one step a frame.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine { m_routine = routine };
			m_coroutines.Add(co);
			EngineLoop.Step(this, co);
			return co;
		}

		// A script copy keeps only what Unity serializes: public and [SerializeField] fields.
		internal override Component Clone()
		{
			MonoBehaviour copy = (MonoBehaviour)Activator.CreateInstance(GetType(), true);
			for(Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Unity makes new copies of serialized arrays and lists and skips
					// [NonSerialized] public fields, but here every matching field,
					// [NonSerialized] ones included, is copied as a shared reference.
					if((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType)) {
						f.SetValue(copy, f.GetValue(this));
					}
				}
			}
			copy.enabled = enabled;
			return copy;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 eulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent { get { return m_parent; } set { SetParent(value); } }
		public int childCount { get { return m_children.Count; } }

		// World position is the parent's position plus the local one; no rotation or scale.
		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
			set { localPosition = m_parent == null ? value : value - m_parent.position; }
		}

		public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }
		/// <summary>
		/// Always the world rotation in this stub, while in Unity a child's local rotation is
		/// relative to its parent.
		/// </summary>
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }

		// Keeps the world position, as Unity does.
		public void SetParent(Transform p)
		{
			Vector3 world = position;
			if(m_parent == null) {
				EngineLoop.m_roots.Remove(gameObject);
			} else {
				m_parent.m_children.Remove(this);
			}
			m_parent = p;
			if(p == null) {
				EngineLoop.m_roots.Add(gameObject);
			} else {
				p.m_children.Add(this);
			}
			position = world;
			EngineLoop.AwakeTree(gameObject);
		}

		public Transform GetChild(int index)
		{
			return m_children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return m_children.ToArray().GetEnumerator();
		}

		// A child by name, or a "child/grandchild" path; inactive children count.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach(string part in n.Split('/')) {
				t = t.m_children.Find(c => c.name == part && !c.m_destroyed);
				if(t == null) {
					return null;
				}
			}
			return t;
		}

		public Transform FindChild(string n)
		{
			return Find(n);
		}

		public void SetAsLastSibling()
		{
			if(m_parent != null) {
				m_parent.m_children.Remove(this);
				m_parent.m_children.Add(this);
			}
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position, Vector3.up);
		}

		/// <summary>
		/// worldUp is ignored and roll is set to zero, while Unity uses worldUp to orient the up
		/// axis.
		/// </summary>
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			eulerAngles = new Vector3(-Mathf.Atan2(d.y, Mathf.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}

		/// <summary>
		/// Adds to the Euler angles, while Unity multiplies the rotation by the new one in local
		/// space, so results differ once more than one axis is turned.
		/// </summary>
		public void Rotate(Vector3 euler)
		{
			eulerAngles += euler;
		}

		internal override Component Clone()
		{
			Transform copy = (Transform)MemberwiseClone();
			copy.m_parent = null;
			copy.m_children = new List<Transform>();
			return copy;
		}
	}

	// Every object's transform is a RectTransform here, so UI casts always hold. The anchored
	// position is the local one.
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
		/// <summary>
		/// Unity puts rect's x and y at minus pivot times size, (-50, -50) for a 100 by 100 rect
		/// with the default pivot, but here they are always zero.
		/// </summary>
		public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
	}
}
