// Stand-in for Unity's runtime services: Time, Input, Screen, Application, Debug, PlayerPrefs,
// Resources and the assets it hands back, RenderSettings and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1.0f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float step)
		{
			deltaTime = step * timeScale;
			time += deltaTime;
			realtimeSinceStartup += step;
			frameCount++;
		}
	}

	public enum KeyCode
	{
		None,
		UpArrow,
		DownArrow,
		RightArrow,
		LeftArrow,
	}

	// Answers what the host set for the coming frame; Press, Tap and SetAxis are the host's.
	public static class Input
	{
		static HashSet<KeyCode> _keys = new HashSet<KeyCode>();
		static bool _tap;
		static Dictionary<string, float> _axes = new Dictionary<string, float>();

		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key) { return _keys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && _tap; }
		public static bool GetButton(string name) { return GetAxis(name) != 0; }

		public static float GetAxis(string name)
		{
			float v;
			return _axes.TryGetValue(name, out v) ? v : 0;
		}

		public static void Press(KeyCode key) { _keys.Add(key); }

		public static void Tap(Vector3 position)
		{
			mousePosition = position;
			_tap = true;
		}

		public static void SetAxis(string name, float value) { _axes[name] = value; }

		internal static void EndFrame()
		{
			_keys.Clear();
			_tap = false;
			_axes.Clear();
		}
	}

	public struct Resolution
	{
		public int width;
		public int height;
	}

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;
		public static float dpi = 320;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
	}

	public enum RuntimePlatform
	{
		OSXEditor,
		WindowsEditor,
		LinuxPlayer,
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

		// Where PlayerPrefs keeps its file; the host may point it elsewhere.
		public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "persistent");

		// The scene changes at the end of the frame.
		public static void LoadLevel(string name)
		{
			EngineLoop.LoadLevel(name);
		}
	}

	// The player log goes to standard error.
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("error: " + message);
		}
	}

	public class PlayerPrefsException : Exception
	{
		public PlayerPrefsException(string message) : base(message)
		{
		}
	}

	// Kept in one file under persistentDataPath, one "key<TAB>value" line each; Save writes it.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> _prefs;

		static string file { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, string> prefs
		{
			get {
				if(_prefs == null) {
					_prefs = new Dictionary<string, string>();
					if(File.Exists(file)) {
						foreach(string line in File.ReadAllLines(file, Encoding.UTF8)) {
							int tab = line.IndexOf('\t');
							_prefs[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
				}
				return _prefs;
			}
		}

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }

		public static string GetString(string key)
		{
			string v;
			return prefs.TryGetValue(key, out v) ? v : "";
		}

		public static void SetString(string key, string value)
		{
			prefs[key] = value;
		}

		public static void DeleteAll() { prefs.Clear(); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach(KeyValuePair<string, string> p in prefs) {
				lines.Add(p.Key + "\t" + p.Value);
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(file, lines, Encoding.UTF8);
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Sprite : Object
	{
		public Rect rect;
	}

	public class AudioClip : Object
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	// Text from Resources/<path>.xml or .txt beside the assembly, prefabs the host registered, and
	// blank placeholders for art and sound, which are not shipped.
	public static class Resources
	{
		static Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();

		// The host's: the object becomes a prefab at once, before its scripts are added, so none
		// of them wakes up until a copy is made.
		public static GameObject Register(string path, GameObject prefab)
		{
			prefab.m_prefab = true;
			EngineLoop.m_roots.Remove(prefab);
			_prefabs[path] = prefab;
			return prefab;
		}

		public static Object Load(string path)
		{
			return Load(path, null);
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path, Type type)
		{
			GameObject prefab;
			if(_prefabs.TryGetValue(path, out prefab) && (type == null || type == typeof(GameObject))) {
				return prefab;
			}
			foreach(string ext in new[] { ".xml", ".txt" }) {
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if((type == null || type == typeof(TextAsset)) && File.Exists(file)) {
					return new TextAsset { name = path, text = File.ReadAllText(file, Encoding.UTF8) };
				}
			}
			if(type == typeof(Sprite) || (type == null && path.StartsWith("Sprites/"))) {
				return new Sprite { name = path };
			}
			if(type == typeof(AudioClip) || (type == null && path.StartsWith("sound/"))) {
				return new AudioClip { name = path };
			}
			if(type == typeof(Material)) {
				return new Material { name = path };
			}
			return null;
		}
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
		public static float fogDensity;
		public static Material skybox;
	}

	public class PropertyAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}
}
