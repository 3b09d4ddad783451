// Does Unity's part for the scripts on the engine stand-in: registers as prefabs the objects that
// the scripts load, lays out on each sceneLoaded the objects that the scene's script looks up, and
// runs frames. Only objects that a script finds, loads or sends to; no art. The tests build their
// scenes with these same builders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// begin must run before open, frames, until or settled, since it registers the prefabs and hooks
/// sceneLoaded to the builders below.
/// </summary>
public static class host
{
	/// <summary>
	/// Keyed by scene name; the sceneLoaded handler indexes it with scene.name, so loading a scene
	/// missing here throws KeyNotFoundException.
	/// </summary>
	static Dictionary<string, Action> _layouts = new Dictionary<string, Action> {
		{ "start", start },
		{ "ci", ci },
		{ "title", title },
		{ "firstplay", firstplay },
		{ "taro", taro },
		{ "bookkeeping", bookkeeping },
		{ "shop", shop },
		{ "lithograph", lithograph },
		{ "help", help },
		{ "letter", letter },
		{ "game", game },
		{ "goal", goal },
	};

	/// <summary>
	/// A fresh process with its save under savedir.
	/// </summary>
	public static void begin(string savedir)
	{
		EngineLoop.Restart();
		// Set before any scene loads, so every script that reads or writes the save sees savedir.
		Application.persistentDataPath = savedir;
		prefabs();
		// Every loaded scene, whether opened here or changed to by a script, gets its objects from
		// the builder of the same name.
		SceneManager.sceneLoaded += (scene, mode) => _layouts[scene.name]();
	}

	/// <summary>
	/// Opens a scene directly, as the editor plays one scene.
	/// </summary>
	public static void open(string scene)
	{
		Application.LoadLevel(scene);
		// A frame runs straight after the load request, so the caller continues with the engine
		// having had a frame to act on it.
		EngineLoop.Frame();
	}

	public static void frames(int n)
	{
		// n of zero or less runs no frame.
		for(int i = 0; i < n; i++) {
			EngineLoop.Frame();
		}
	}

	/// <summary>
	/// Runs frames until done holds, at most max of them; false if it never held.
	/// </summary>
	public static bool until(Func<bool> done, int max = 3600)
	{
		// done is tested before each frame, so it runs no frame when it already holds; with max 3,
		// at most 3 frames run and done is tested up to 4 times.
		for(int i = 0; i < max; i++) {
			if(done()) {
				return true;
			}
			EngineLoop.Frame();
		}
		// One last test after the final frame, so a condition reached on frame max still returns
		// true.
		return done();
	}

	public static sceneid current
	{
		// Gives sceneid.invalid while scenemanager is not active, which Program.report skips.
		get { return scenemanager.isActive() ? scenemanager.getSceneId(scenetype.current) : sceneid.invalid; }
	}

	/// <summary>
	/// True once a scene change has ended and the scene is current.
	/// </summary>
	public static bool settled(sceneid id)
	{
		// All three must hold: the right scene, its change finished, and no fade still running.
		return current == id && scenemanager.isChangeSceneComplete() && !scenemanager.isFading();
	}

	//
	// builders
	//

	public static GameObject make(string name, GameObject parent = null)
	{
		GameObject obj = new GameObject(name);
		if(parent != null) {
			// Without a parent, the object stays at the root.
			obj.transform.SetParent(parent.transform);
		}
		return obj;
	}

	public static GameObject prefab(string path)
	{
		// The object takes the last path segment as its name, so "Prefabs/game/enemy/ufo" gives
		// "ufo"; with no slash, LastIndexOf gives -1, plus 1 is 0, and the whole path is the name.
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
		// Button goes on before persistentcall, whose Awake fetches it to add the listener.
		obj.AddComponent<Button>();
		persistentcall call = obj.AddComponent<persistentcall>();
		// Setting the fields after AddComponent is enough, because persistentcall reads them only
		// inside the click listener.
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
		// The click sends "onClick" to the object itself, where the commonbutton component added
		// below handles it.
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
			// Names run name0 to name(n-1); sprites("digit", 10) gives digit0 to digit9.
			list[i] = new Sprite { name = name + i };
		}
		return list;
	}

	static void camera()
	{
		make("Main Camera").AddComponent<Camera>();
	}

	static ParticleSystem particle(string name, GameObject parent = null)
	{
		return make(name, parent).AddComponent<ParticleSystem>();
	}

	/// <summary>
	/// Sets a private [SerializeField] field, as the editor does.
	/// </summary>
	static void serialized(object script, string field, object value)
	{
		// GetField needs the exact private instance field name; a wrong name returns null and
		// SetValue then throws NullReferenceException.
		script.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(script, value);
	}

	/// <summary>
	/// The tutorial pages with their mascot and the two page buttons.
	/// </summary>
	static GameObject tutorial(string name)
	{
		GameObject obj = make(name);
		image("Help_img", obj);
		// The mascot's children are built before welreno is added, and the page buttons before
		// tutorial, so each script finds its objects in place.
		GameObject mascot = make("welreno", obj);
		GameObject message = make("message", mascot);
		make("fukidashi", message);
		text("kawazutext", message);
		make("face", make("clowd", mascot)).AddComponent<Animator>();
		mascot.AddComponent<welreno>();
		make("Seki_tap_L", obj).AddComponent<Button>();
		make("Seki_tap_R", obj).AddComponent<Button>();
		obj.AddComponent<tutorial>();
		return obj;
	}

	/// <summary>
	/// Makes obj a talk window: face, text window and name plate, as messagewindow lays them out.
	/// </summary>
	public static GameObject talkwindow(GameObject obj, characterid who)
	{
		image("face", obj);
		text("text", make("window", obj)).gameObject.AddComponent<messagewindowtext>();
		text("name", make("nameplate", obj));
		// m_charid is set right after AddComponent, on the returned component.
		obj.AddComponent<messagewindow>().m_charid = who;
		return obj;
	}

	/// <summary>
	/// A character as playercharacter expects one: the effect hook at child 0/0/2 and the cloth at
	/// child 1/2.
	/// </summary>
	static void character(string path)
	{
		GameObject obj = prefab(path);
		// root is child 0 of obj, bones child 0 of root, and bone2 child 2 of bones, giving the
		// path 0/0/2.
		GameObject bones = make("bones", make("root", obj));
		for(int i = 0; i < 3; i++) {
			make("bone" + i, bones);
		}
		GameObject body = make("body", obj);
		// head and skirt come first so that cloth lands at index 2 under body, which is child 1:
		// the path 1/2.
		make("head", body);
		make("skirt", body);
		make("cloth", body).AddComponent<Cloth>();
		obj.AddComponent<Animator>();
		obj.AddComponent<playercharacter>();
		obj.AddComponent<clips>();
	}

	/// <summary>
	/// Objects with an effect player each, as the effect roots hold them.
	/// </summary>
	static void effects(GameObject parent, params string[] names)
	{
		foreach(string name in names) {
			GameObject obj = make(name, parent);
			// Each named object gets a ParticleSystem and then an effectplayer.
			obj.AddComponent<ParticleSystem>();
			obj.AddComponent<effectplayer>();
		}
	}

	/// <summary>
	/// A sprite-digit number: the template digit is child 0.
	/// </summary>
	static GameObject number(string name, GameObject parent)
	{
		GameObject obj = make(name, parent);
		// Made first, so it is child 0, the template digit.
		image("num", obj);
		obj.AddComponent<uinumber>();
		return obj;
	}

	/// <summary>
	/// An enemy: its script, and the icon that it turns to the camera as child 0.
	/// </summary>
	static void enemy<T>(string name) where T : Component, new()
	{
		// The path matches the one enemydata.load builds from an enemy name.
		GameObject obj = prefab("Prefabs/game/enemy/" + name);
		// Made before the script, so it is child 0, the one enemybase.BaseUpdate turns to the
		// camera.
		make("icon", obj);
		obj.AddComponent<T>();
	}

	static void gameprefabs()
	{
		foreach(string name in Enum.GetNames(typeof(itemtype))) {
			GameObject obj = prefab("Prefabs/game/item/" + name);
			make("model", obj);
			obj.AddComponent<Rigidbody>();
			// The type is parsed back from the same name that forms the prefab path.
			obj.AddComponent<item>().itemtype = (itemtype)Enum.Parse(typeof(itemtype), name);
		}
		// Covers values 0 to max-1; each path uses the enum name of the value, and max itself gets
		// no prefab.
		for(int i = 0; i < (int)itemeffetid.max; i++) {
			GameObject obj = prefab("Prefabs/game/itemeffect/" + (itemeffetid)i);
			make("effect", obj).AddComponent<gameeffect>().effse = gameseid.itemget;
		}
		prefab("Prefabs/game/map/block");
		foreach(string name in new[] { "branch", "tree", "moya" }) {
			prefab("Prefabs/game/decoration/" + name);
		}
		enemy<ufo>("ufo");
		enemy<thundercloud>("thundercloud");
		enemy<crow>("crow");
		enemy<meteo>("meteo");
		enemy<cloud>("cloud");

		GameObject clear = prefab("Prefabs/game/result/stageclear");
		image("bg", clear);
		clear.AddComponent<stageclear>();

		GameObject result = prefab("Prefabs/game/result/gameresult");
		make("bg", result);
		GameObject panel = make("result", result);
		GameObject texts = make("text", panel);
		foreach(string name in new[] { "score", "hiscore", "coin", "mana", "egg", "owncoin", "ownmana", "ownegg" }) {
			text(name, texts);
		}
		GameObject buttons = make("button", panel);
		commonbutton("top", buttons);
		commonbutton("retry", buttons);
		panel.AddComponent<gameresult>();
		make("frame", result);
		// Built inactive, unlike the rest of the result.
		make("levelup", result).SetActive(false);

		GameObject cont = prefab("Prefabs/game/ui/continuewindow");
		make("bg", cont);
		GameObject window = make("window", cont);
		text("num", make("text", window));
		GameObject choices = make("button", window);
		// Each choice gets a Button and a "label" text child.
		foreach(string name in new[] { "consume", "exit", "ad" }) {
			GameObject b = make(name, choices);
			b.AddComponent<Button>();
			text("label", b);
		}
		window.AddComponent<continuewindow>();
		make("error", cont);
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
			// The answer goes as a boxed bool, so even false is a non-null arg and arrives through
			// SendMessage with an argument.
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
			// Index i follows the order of names, so title sends 0 and help sends 5; up 1 sends it
			// from the button to menu, which holds scenebutton.
			button(names[i], menu, "onSceneButton", i, 1);
		}
		make("blocker", menu);
		// Two sprites, record0 and record1.
		menu.AddComponent<scenebutton>()._recordicon = sprites("record", 2);

		// The remaining prefab groups: game, goal, the two characters, then the bookkeeping plate,
		// shop item and letter prefabs.
		gameprefabs();
		goalprefabs();
		character("Prefabs/character/sailor");
		character("Prefabs/character/kanikama");

		GameObject plate = prefab("Prefabs/bookkeeping/plate");
		text("label", plate);
		text("valuetext", plate);
		plate.AddComponent<bookkeepingplate>();

		GameObject item = prefab("Prefabs/shop/itemplate");
		item.AddComponent<Button>();
		image("icon", item);
		text("itemname", item);
		// The mark image hangs under the price text.
		image("mark", text("price", item).gameObject);
		text("info", item);
		text("itemnum", item);
		serialized(item.AddComponent<itemplate>(), "priceicon", sprites("priceicon", 2));

		GameObject letter = prefab("Prefabs/letter/letter");
		letter.AddComponent<Button>();
		image("img", letter);
		// The number object gets an Image, then commonnumber on the same object.
		make("num", letter).AddComponent<Image>().gameObject.AddComponent<commonnumber>();
		letterobj script = letter.AddComponent<letterobj>();
		script.open_pat = new Sprite { name = "open" };
		script.close_pat = new Sprite { name = "close" };
	}

	//
	// scenes
	//

	static void start()
	{
		camera();
		make("Canvas");
		GameObject obj = make("RankingScoreManagerHelper");
		// Both scripts sit on the object named RankingScoreManagerHelper.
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
		foreach(string name in new[] { "sailor", "kanikama" }) {
			GameObject model = make(name, models);
			model.AddComponent<Animator>();
			model.AddComponent<playercharacter>();
		}
		// Program.boot reads the text at contents child 0 and treats this dialog's presence as the
		// login bonus being shown.
		GameObject dialog = make("bonusdialog");
		text("text", make("contents", dialog));
		GameObject tap = make("tapscreen");
		tap.AddComponent<Animator>();
		tap.AddComponent<tapscreen>();
		// No parent, so the start button sits at the root and sends "onClick" to its own
		// startbutton component.
		GameObject startbutton = button("startbutton", null, "onClick");
		startbutton.AddComponent<startbutton>();
		// Two background sprites, titlebg0 and titlebg1.
		make("game").AddComponent<scene_title>().bgimage = sprites("titlebg", 2);
		paramedit();
	}

	/// <summary>
	/// The debug editor: its button, then the screen with a row per value, the cursor, the step
	/// and the edit buttons.
	/// </summary>
	static void paramedit()
	{
		GameObject debug = make("debug");
		button("parameditbutton", debug, "onClick").AddComponent<paramedit>();
		GameObject screen = make("editscreen", debug);
		make("paramcursor", screen);
		GameObject rows = make("valuebutton", screen);
		// Ten rows send onClickIndex with their index 0 to 9; each row gets a "value" text child.
		for(int i = 0; i < 10; i++) {
			text("value", editbutton("row" + i, rows, "onClickIndex", i));
		}
		text("addvaltext", screen);
		// plus and minus send 1 and -1 to onClickVal; up and down send 1 and -1 to onClickKeta.
		editbutton("plus", screen, "onClickVal", 1);
		editbutton("minus", screen, "onClickVal", -1);
		editbutton("up", screen, "onClickKeta", 1);
		editbutton("down", screen, "onClickKeta", -1);
		// A null arg means these two call their methods through SendMessage with no argument.
		editbutton("close", screen, "onClickClose", null);
		editbutton("reset", screen, "onClickSaveReset", null);
		// Built active with all its children, then switched off last.
		screen.SetActive(false);
	}

	static GameObject editbutton(string name, GameObject parent, string method, object arg)
	{
		GameObject obj = button(name, parent, method, arg);
		// parameditbutton goes on after button has wired the click.
		obj.AddComponent<parameditbutton>();
		return obj;
	}

	static void firstplay()
	{
		camera();
		tutorial("tutorialobj");
		commonbutton("startbutton", null);
		make("game").AddComponent<scene_firstplay>();
	}

	static void taro()
	{
		camera();
		make("treetop");
		GameObject grow = make("growbutton");
		// Three commonbuttons under growbutton: 100mana, all and cancel.
		foreach(string name in new[] { "100mana", "all", "cancel" }) {
			commonbutton(name, grow);
		}
		GameObject cont = make("continuebutton");
		commonbutton("yes", cont);
		commonbutton("no", cont);
		text("tarodialogtext", make("tarodialog"));
		GameObject guide = make("taro");
		make("body", guide);
		GameObject face = make("face", guide);
		make("mouth", face).AddComponent<Animator>();
		make("eye", face).AddComponent<Animator>();
		// The message object becomes a talk window that speaks as characterid.taro.
		talkwindow(make("message", guide), characterid.taro);
		// up 1 sends the click from prompt to its parent, the object that carries the taro script.
		button("prompt", guide, "onClick", null, 1);
		guide.AddComponent<taro>();
		text("manatext");
		particle("01_Main");
		particle("04_Kir");
		particle("Kaw_ef_Moya");
		GameObject gauge = make("distgauge");
		foreach(string name in new[] { "base", "gauge", "marker" }) {
			image(name, gauge);
		}
		// base, gauge and marker are made before the distgauge script is added.
		gauge.AddComponent<distgauge>();
		make("Kaw_ef_Gau");
		GameObject game = make("game");
		make("3d", game);
		game.AddComponent<scene_taro>();
	}

	/// <summary>
	/// The mail mark: child 1 shows the mail state, and a click opens the letters.
	/// </summary>
	static void tombo()
	{
		// wing is made first, which leaves body as child 1.
		GameObject obj = button("tombo", null, "onClick");
		make("wing", obj);
		image("body", obj);
		tombo script = obj.AddComponent<tombo>();
		script.pat_nomail = new Sprite { name = "nomail" };
		script.pat_getmail = new Sprite { name = "getmail" };
		script.pat_readall = new Sprite { name = "readall" };
	}

	static void bookkeeping()
	{
		camera();
		make("platelist");
		tombo();
		make("game").AddComponent<scene_bookkeeping>();
	}

	static void shop()
	{
		camera();
		make("itemlist");
		GameObject window = make("confirmwindow");
		GameObject contents = make("contents", window);
		image("confirmicon", contents);
		GameObject texts = make("confirmtext", contents);
		text("confirmname", texts);
		image("mark", text("confirmprice", texts).gameObject);
		text("confirminfo", texts);
		text("confirmstock", texts);
		make("Image", window);
		// Same sprites as the shop item plate: priceicon0 and priceicon1.
		serialized(window.AddComponent<confirmwindow>(), "priceicon", sprites("priceicon", 2));
		make("game").AddComponent<scene_shop>();
	}

	static void lithograph()
	{
		camera();
		GameObject dialog = make("dialog", make("exchange"));
		text("Text", dialog);
		dialog.AddComponent<exchangedialog>();
		make("game").AddComponent<scene_lithograph>();
	}

	/// <summary>
	/// A volume row: ten dots under base/value.
	/// </summary>
	static void volume(string name)
	{
		GameObject obj = make(name);
		GameObject value = make("value", make("base", obj));
		// Ten dots, dot0 to dot9, under base/value.
		for(int i = 0; i < 10; i++) {
			image("dot" + i, value);
		}
		soundvolume script = obj.AddComponent<soundvolume>();
		script.pat_on = new Sprite { name = "on" };
		script.pat_off = new Sprite { name = "off" };
	}

	static void help()
	{
		camera();
		tutorial("tutorialobj");
		volume("bgmvolume");
		volume("sevolume");
		GameObject close = make("webclosebutton");
		close.AddComponent<Button>();
		// The close button gets a Button, then webclosebutton.
		close.AddComponent<webclosebutton>();
		make("game").AddComponent<scene_help>();
	}

	static void game()
	{
		GameObject game = make("game");
		// Two pause icons, pauseicon0 and pauseicon1.
		game.AddComponent<gamemanager>().pauseicon = sprites("pauseicon", 2);
		GameObject cam = make("Main Camera");
		// The view child is made before the Camera and playercamera components are added.
		make("view", cam);
		cam.AddComponent<Camera>();
		cam.AddComponent<playercamera>();
		GameObject canvas = make("Canvas");
		GameObject ui = make("ui", make("hud", canvas));
		foreach(string name in new[] { "count1num", "count2num", "count3num", "crimbdistnum", "distcountdown", "levelnum" }) {
			number(name, ui);
		}
		GameObject area = make("area", ui);
		number("areanum", area);
		make("sou", area);
		GameObject icons = make("helpericon", ui);
		// Each helper icon is named after its stockitemid, with a text and five count images,
		// count0 to count4.
		foreach(stockitemid id in new[] { stockitemid.nbarrier, stockitemid.hbarrier, stockitemid.wing }) {
			GameObject icon = make(id.ToString(), icons);
			text("text", icon);
			GameObject count = make("count", icon);
			for(int i = 0; i < 5; i++) {
				image("count" + i, count);
			}
			icon.AddComponent<helpericon>().stockid = id;
		}
		GameObject gauges = make("helpergauge", ui);
		// Five gauges, gauge0 to gauge4, each with a fill image and a helpergauge.
		for(int i = 0; i < 5; i++) {
			GameObject gauge = make("gauge" + i, gauges);
			image("fill", gauge);
			gauge.AddComponent<helpergauge>();
		}
		// Ten digit sprites, digit0 to digit9, for the HUD numbers.
		ui.AddComponent<ui>().sprites = sprites("digit", 10);
		GameObject gaugeobj = make("distgauge", canvas);
		foreach(string name in new[] { "base", "gauge", "marker" }) {
			image(name, gaugeobj);
		}
		gaugeobj.AddComponent<distgauge>();
		GameObject pause = button("pausebutton", canvas, "onTogglePause");
		// target replaces the button itself as the start, so onTogglePause goes to the game object
		// that holds gamemanager.
		pause.GetComponent<persistentcall>().target = game;
		make("pausescreen", pause);
		image("icon", pause);
		GameObject kawazu = make("welreno", canvas);
		text("text", make("bubble", kawazu));
		kawazu.AddComponent<gamekawazu>();
		GameObject debug = make("gamedebug", canvas);
		text("debugtext", debug);
		make("collision", debug).AddComponent<Button>();
		make("skip", debug).AddComponent<Button>();
		debug.AddComponent<gamedebug>();
		text("collisiontext", canvas);

		GameObject root = make("playerroot");
		GameObject chara = make("character", root);
		// Placed PLAYERDIST behind the root on z.
		chara.transform.localPosition = new Vector3(0, 0, -gamemanager.PLAYERDIST);
		effects(make("mapeffect", chara), "leaf1", "leaf2", "leaf3");
		effects(make("enveffect", chara), "lea_rep", "inf");
		effects(make("enemyeffect", chara), "shk_ins", "shk_ufo");
		GameObject hit = make("playercollision", chara);
		// enemybase.OnTriggerEnter reacts only to colliders with this tag.
		hit.tag = "itemcollision";
		hit.AddComponent<CapsuleCollider>();
		hit.AddComponent<playercollision>();
		root.AddComponent<playerroot>();
		// The player and helper effect roots sit at the root, outside playerroot.
		effects(make("playereffect"), "accel", "foot");
		effects(make("helpereffect"), "h_00", "h_01", "h_02", "h_03", "h_04");
		make("demoanchor").AddComponent<gamedemo>();
		make("map").AddComponent<map>();
		make("item").AddComponent<itemmanager>();
		make("itemeffect").AddComponent<itemeffect>();
		make("enemyroot").AddComponent<enemy>();
	}

	static void goal()
	{
		camera();
		particle("01_Top_Main");
		particle("04_Top_Kir");
		particle("Kaw_ef_Moya");
		make("contents");
		GameObject game = make("game");
		make("3d", game);
		game.AddComponent<scene_goal>();
	}

	static void goalprefabs()
	{
		// pat_0 to pat_3 each hold a bigkawazu with a body, an animated face and a message with
		// speech text.
		for(int i = 0; i < 4; i++) {
			GameObject kawazu = make("bigkawazu", prefab("Prefabs/top/pat_" + i));
			GameObject body = make("body", kawazu);
			make("face", body).AddComponent<Animator>();
			body.AddComponent<bigkawazu>();
			GameObject message = make("message", kawazu);
			make("fukidashi", message);
			text("talktext", message);
		}
		// pat_4 is the only pattern with the taro guide and the two effect objects.
		GameObject top = prefab("Prefabs/top/pat_4");
		GameObject guide = make("taro", top);
		make("taro_cloud", guide);
		GameObject face = make("face", guide);
		make("mouth", face).AddComponent<Animator>();
		make("eye", face).AddComponent<Animator>();
		GameObject message4 = make("message", guide);
		make("fukidashi", message4);
		text("talktext", message4);
		guide.AddComponent<goal_taro>();
		GameObject eff = make("eff", top);
		make("eff0", eff);
		make("eff1", eff);
	}

	static void letter()
	{
		camera();
		make("letterlist");
		GameObject window = make("window", make("letterwindow"));
		text("lettertext", window);
		commonbutton("closebutton", window);
		window.AddComponent<letterwindow>();
		// Ten number sprites, num0 to num9, which createLetters hands to each letter.
		make("game").AddComponent<scene_letter>().numbersprites = sprites("num", 10);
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
	public GameObject target;

	void Awake()
	{
		GetComponent<Button>().onClick.AddListener(() => {
			// A set target replaces the button itself as the place the climb starts.
			Transform to = target != null ? target.transform : transform;
			for(int i = 0; i < up; i++) {
				// Each step moves one parent up: up 1 from a scene button reaches the menu object.
				to = to.parent;
			}
			if(arg == null) {
				// With a null arg the message goes without an argument, which is how close and
				// reset in the debug editor call their methods.
				to.SendMessage(method);
			} else {
				to.SendMessage(method, arg);
			}
		});
	}
}

/// <summary>
/// The clips of a character's Animator: the start, jump and slide clips last half a second and
/// raise their animation events at the end, as Unity's Animator would.
/// </summary>
public class clips : MonoBehaviour
{
	/// <summary>
	/// Starts at -1, so the first state read from the Animator counts as a change unless it is -1
	/// as well.
	/// </summary>
	int _state = -1;
	float _time;

	void Update()
	{
		int state = GetComponent<Animator>().GetInteger("state");
		if(state != _state) {
			_state = state;
			// Every state change restarts the half-second clip.
			_time = 0.5f;
		}
		if(_time > 0) {
			// The event fires once, on the frame the timer crosses zero; at 60 frames a second
			// that is about 30 frames after the change, and it fires again only after another
			// change.
			_time -= Time.deltaTime;
			if(_time <= 0) {
				// States other than start, jump and sliding send nothing when their time runs out.
				switch((playerstate)state) {
				case playerstate.start:
					SendMessage("onStartDemoAnimEnd");
					break;
				case playerstate.jump:
					SendMessage("onJumpAnimEnd");
					break;
				case playerstate.sliding:
					SendMessage("onSlidingAnimEnd");
					break;
				}
			}
		}
	}
}
