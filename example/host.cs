// Does Unity's part for the scripts on the engine stand-in: registers as prefabs the objects that
// the scripts load, lays out on each sceneLoaded the objects that the scene's script looks up, and
// runs frames. Only objects that a script finds, loads or sends to; no art. The tests build their
// scenes with these same builders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class host
{
	static Dictionary<string, Action> _layouts = new Dictionary<string, Action> {
		{ "start", start },
		{ "ci", ci },
		{ "title", title },
	};

	/// <summary>
	/// A fresh process with its save under savedir.
	/// </summary>
	public static void begin(string savedir)
	{
		EngineLoop.Restart();
		Application.persistentDataPath = savedir;
		prefabs();
		SceneManager.sceneLoaded += (scene, mode) => _layouts[scene.name]();
	}

	/// <summary>
	/// Opens a scene directly, as the editor plays one scene.
	/// </summary>
	public static void open(string scene)
	{
		Application.LoadLevel(scene);
		EngineLoop.Frame();
	}

	public static void frames(int n)
	{
		for(int i = 0; i < n; i++) {
			EngineLoop.Frame();
		}
	}

	/// <summary>
	/// Runs frames until done holds, at most max of them; false if it never held.
	/// </summary>
	public static bool until(Func<bool> done, int max = 3600)
	{
		for(int i = 0; i < max; i++) {
			if(done()) {
				return true;
			}
			EngineLoop.Frame();
		}
		return done();
	}

	public static sceneid current
	{
		get { return scenemanager.isActive() ? scenemanager.getSceneId(scenetype.current) : sceneid.invalid; }
	}

	/// <summary>
	/// True once a scene change has ended and the scene is current.
	/// </summary>
	public static bool settled(sceneid id)
	{
		return current == id && scenemanager.isChangeSceneComplete() && !scenemanager.isFading();
	}

	//
	// builders
	//

	public static GameObject make(string name, GameObject parent = null)
	{
		GameObject obj = new GameObject(name);
		if(parent != null) {
			obj.transform.SetParent(parent.transform);
		}
		return obj;
	}

	static GameObject prefab(string path)
	{
		return Resources.Register(path, new GameObject(path.Substring(path.LastIndexOf('/') + 1)));
	}

	static Text text(string name, GameObject parent = null)
	{
		return make(name, parent).AddComponent<Text>();
	}

	static Image image(string name, GameObject parent = null)
	{
		return make(name, parent).AddComponent<Image>();
	}

	/// <summary>
	/// A button wired as the editor wires one: a click calls method, with arg if one is given, on
	/// the object up levels above it.
	/// </summary>
	static GameObject button(string name, GameObject parent, string method, object arg = null, int up = 0)
	{
		GameObject obj = make(name, parent);
		obj.AddComponent<Image>();
		obj.AddComponent<Button>();
		persistentcall call = obj.AddComponent<persistentcall>();
		call.method = method;
		call.arg = arg;
		call.up = up;
		return obj;
	}

	/// <summary>
	/// A commonbutton with the "Image" and "Text" children that it sizes and writes.
	/// </summary>
	static GameObject commonbutton(string name, GameObject parent)
	{
		GameObject obj = button(name, parent, "onClick");
		make("Image", obj);
		text("Text", obj);
		obj.AddComponent<commonbutton>();
		return obj;
	}

	static Sprite[] sprites(string name, int n)
	{
		Sprite[] list = new Sprite[n];
		for(int i = 0; i < n; i++) {
			list[i] = new Sprite { name = name + i };
		}
		return list;
	}

	static void camera()
	{
		make("Main Camera").AddComponent<Camera>();
	}

	//
	// prefabs
	//

	static void prefabs()
	{
		GameObject manager = prefab("Prefabs/common/scenemanager");
		manager.AddComponent<scenemanager>();
		make("soundmanager", manager).AddComponent<soundmanager>();
		GameObject system = make("systemcanvas", manager);
		GameObject canvas = make("canvasobject", system);
		image("fadescreen", canvas);
		GameObject yesno = make("yesno", canvas);
		yesno.AddComponent<yesno>();
		foreach(bool answer in new[] { true, false }) {
			GameObject b = button(answer ? "yes" : "no", yesno, "onClick", answer);
			make("Image", b);
			text("Text", b);
			b.AddComponent<yesnobutton>();
		}
		make("pausebutton", canvas);
		make("loading", canvas);
		make("Kaw_Tex_Tap_S", system).AddComponent<effectplayer>();
		make("frontblocker", system);

		GameObject ads = prefab("Ads/ads");
		ads.AddComponent<AdsControll>();
		make("video", ads).AddComponent<UnityAdsVideoManager>();
		make("inter", ads).AddComponent<AdMobInterManager>();
		prefab("Analytics/analytics");
		prefab("Ads/AdMobBanner").AddComponent<AdMobBannerManager>();

		GameObject menu = prefab("Prefabs/common/scenebutton");
		string[] names = { "title", "taro", "bookkeeping", "shop", "lithograph", "help" };
		for(int i = 0; i < names.Length; i++) {
			button(names[i], menu, "onSceneButton", i, 1);
		}
		make("blocker", menu);
		menu.AddComponent<scenebutton>()._recordicon = sprites("record", 2);
	}

	//
	// scenes
	//

	static void start()
	{
		camera();
		make("Canvas");
		GameObject obj = make("RankingScoreManagerHelper");
		obj.AddComponent<scene_start>();
		obj.AddComponent<RankingScoreManagerHelper>();
	}

	static void ci()
	{
		camera();
		make("game").AddComponent<scene_ci>();
	}

	static void title()
	{
		camera();
		make("charselect");
		image("titlebg");
		GameObject models = make("3d");
		foreach(string name in new[] { "kawazusan", "taro" }) {
			GameObject model = make(name, models);
			model.AddComponent<Animator>();
			model.AddComponent<playercharacter>();
		}
		GameObject dialog = make("bonusdialog");
		text("text", make("contents", dialog));
		GameObject tap = make("tapscreen");
		tap.AddComponent<Animator>();
		tap.AddComponent<tapscreen>();
		GameObject startbutton = button("startbutton", null, "onClick");
		startbutton.AddComponent<startbutton>();
		make("game").AddComponent<scene_title>().bgimage = sprites("titlebg", 2);
	}
}

/// <summary>
/// What the Unity editor wires on a button: a click calls method on the object up levels above.
/// </summary>
public class persistentcall : MonoBehaviour
{
	public string method;
	public object arg;
	public int up;

	void Awake()
	{
		GetComponent<Button>().onClick.AddListener(() => {
			Transform target = transform;
			for(int i = 0; i < up; i++) {
				target = target.parent;
			}
			if(arg == null) {
				target.SendMessage(method);
			} else {
				target.SendMessage(method, arg);
			}
		});
	}
}
