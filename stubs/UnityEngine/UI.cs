// Stand-in for UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems and
// UnityEngine.SceneManagement: plain state holders, events that call their listeners, and the
// sceneLoaded event that the host lays each scene out on.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent
	{
		List<UnityAction> _listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			_listeners.Add(call);
		}

		public void Invoke()
		{
			foreach(UnityAction call in _listeners.ToArray()) {
				call();
			}
		}

		internal UnityEvent Copy()
		{
			UnityEvent copy = (UnityEvent)MemberwiseClone();
			copy._listeners = new List<UnityAction>(_listeners);
			return copy;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1.0f;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	// onClick.Invoke() is how the host presses it.
	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		/// <summary>
		/// The copy keeps listeners added by AddListener, while in Unity those runtime listeners
		/// are not serialized, so an instantiated button starts without them.
		/// </summary>
		internal override Component Clone()
		{
			Button copy = (Button)MemberwiseClone();
			copy.onClick = (ButtonClickedEvent)onClick.Copy();
			return copy;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}

	public class BaseEventData
	{
	}

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		// Calls functor on each component of target that handles T and is active and enabled.
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			bool handled = false;
			foreach(T handler in target.GetComponents<T>()) {
				if(target.activeInHierarchy && (!(handler is Behaviour b) || b.enabled)) {
					functor(handler, eventData);
					handled = true;
				}
			}
			return handled;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public enum LoadSceneMode
	{
		Single,
		Additive,
	}

	public static class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		internal static void Loaded(string name)
		{
			if(sceneLoaded != null) {
				sceneLoaded(new Scene { name = name }, LoadSceneMode.Single);
			}
		}
	}
}
