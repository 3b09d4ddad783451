// The start: plays the game on the engine stand-in, as Unity's player would.
//   dotnet run --project example                 boots start -> ci -> title and stops when the
//                                                title waits for a tap
//   dotnet run --project example -- <scene> ...  opens one scene directly, as the editor plays it,
//                                                with --frames N, --tap F (the screen on frame F),
//                                                --tap F:path (the button at that object path) and
//                                                --key F:Left|Right|Up|Down
// The save is kept under GAME_SAVE_DIR, or ./save when that is not set.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	static sceneid _shown = sceneid.invalid;

	public static int Main(string[] args)
	{
		string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
		host.begin(string.IsNullOrEmpty(dir) ? "save" : dir);
		if(args.Length == 0) {
			boot();
		} else {
			play(args);
		}
		EngineLoop.Quit();
		return 0;
	}

	static void report()
	{
		if(host.current != _shown && host.current != sceneid.invalid) {
			_shown = host.current;
			Console.WriteLine("scene: " + _shown);
		}
	}

	static void boot()
	{
		host.open("start");
		bool bonus = false;
		for(int frame = 0; frame < 60 * 60; frame++) {
			EngineLoop.Frame();
			report();
			if(host.current != sceneid.title) {
				continue;
			}
			GameObject dialog = GameObject.Find("bonusdialog");
			if(dialog != null && !bonus) {
				bonus = true;
				Console.WriteLine("title: " + dialog.transform.Find("contents").GetChild(0).GetComponent<UnityEngine.UI.Text>().text.Replace("\n", " "));
				Input.Tap(Vector3.zero);
			}
			if(dialog == null && GameObject.Find("tapscreen") != null) {
				if(!bonus) {
					Console.WriteLine("title: no login bonus");
				}
				Console.WriteLine("title: mana " + scenemanager.readrecord().m_stockitem.getValue(stockitemid.mana) + ", waiting for a tap");
				return;
			}
		}
		Console.WriteLine("stopped after 3600 frames");
	}

	static void play(string[] args)
	{
		int count = 600;
		Dictionary<int, List<string>> input = new Dictionary<int, List<string>>();
		for(int i = 1; i + 1 < args.Length; i += 2) {
			string[] at = args[i + 1].Split(':');
			if(args[i] == "--frames") {
				count = int.Parse(args[i + 1]);
			} else {
				int frame = int.Parse(at[0]);
				if(!input.ContainsKey(frame)) {
					input[frame] = new List<string>();
				}
				input[frame].Add(args[i] == "--tap" ? (at.Length > 1 ? "/" + at[1] : "tap") : at[1]);
			}
		}
		host.open(args[0]);
		for(int frame = 0; frame < count; frame++) {
			if(input.ContainsKey(frame)) {
				foreach(string what in input[frame]) {
					if(what == "tap") {
						Input.Tap(Vector3.zero);
					} else if(what.StartsWith("/")) {
						GameObject button = GameObject.Find(what.Substring(1));
						if(button == null) {
							Console.WriteLine("tap: no " + what.Substring(1) + " on frame " + frame);
						} else {
							button.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
						}
					} else {
						Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), what + "Arrow"));
					}
				}
			}
			EngineLoop.Frame();
			report();
		}
		savedata save = scenemanager.readrecord();
		Console.WriteLine("save: mana " + save.m_stockitem.getValue(stockitemid.mana) + ", coin " + save.m_stockitem.getValue(stockitemid.coin)
			+ ", growth " + save.m_bookkeeping.getValue((int)bookkeepingid.growth) + ", max floor " + save.m_bookkeeping.getValue((int)bookkeepingid.maxfloor)
			+ ", level " + save.m_gamesetting.level);
	}
}
