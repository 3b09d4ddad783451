// Stand-in for the i-mobile ad plugin. Shows nothing: a started spot reports ready, and a shown one
// reports shown, to the observers by name, as the plugin does.
using System.Collections.Generic;
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin
{
	public enum AdType
	{
		BANNER,
	}

	public enum AdAlignPosition
	{
		CENTER,
	}

	public enum AdValignPosition
	{
		BOTTOM,
	}

	static List<string> _observers = new List<string>();
	static Dictionary<int, bool> _visible = new Dictionary<int, bool>();

	public static void addObserver(string gameObjectName) { _observers.Add(gameObjectName); }
	public static void removeObserver(string gameObjectName) { _observers.Remove(gameObjectName); }
	public static void registerInline(string publisherId, string mediaId, string spotId) { }
	public static void registerFullScreen(string publisherId, string mediaId, string spotId) { }
	public static void start(string spotId) { notify("imobileSdkAdsSpotDidReady", spotId); }
	public static void stop(string spotId) { }
	public static void show(string spotId) { notify("imobileSdkAdsSpotDidShow", spotId); }

	public static int show(string spotId, AdType type, AdAlignPosition align, AdValignPosition valign, bool visible)
	{
		// The type, align and valign arguments are ignored here.
		int handle = _visible.Count + 1;
		_visible[handle] = visible;
		notify("imobileSdkAdsSpotDidShow", spotId);
		return handle;
	}

	public static void setVisibility(int handle, bool visible) { _visible[handle] = visible; }

	/// <summary>
	/// Observers get the message at once, inside the caller's call, while the plugin's native
	/// callbacks arrive later through UnitySendMessage.
	/// </summary>
	static void notify(string method, string spotId)
	{
		foreach(string name in _observers.ToArray()) {
			GameObject obj = GameObject.Find(name);
			if(obj != null) {
				obj.SendMessage(method, spotId);
			}
		}
	}
}
