using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep their state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine and a save folder of its own.
/// </summary>
public abstract class gametest : IDisposable
{
	protected readonly string m_dir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

	protected gametest()
	{
		host.begin(m_dir);
	}

	public void Dispose()
	{
		if(Directory.Exists(m_dir)) {
			Directory.Delete(m_dir, true);
		}
	}

	/// <summary>
	/// Changes the save before the game loads it.
	/// </summary>
	protected static void presave(Action<savedata> change)
	{
		savedata data = record.load();
		change(data);
		record.save(data);
	}

	/// <summary>
	/// Opens a scene directly and runs it until its fade-in has ended.
	/// </summary>
	protected static void play(string scene, sceneid id)
	{
		host.open(scene);
		Assert.True(host.until(() => host.settled(id)));
	}

	/// <summary>
	/// Opens the game on a grown tree and runs it until the climb has begun.
	/// </summary>
	protected static void run(long growth, Action<savedata> change = null)
	{
		presave(d => {
			d.m_bookkeeping.setValue((int)bookkeepingid.growth, growth);
			d.m_gamesetting.flag.set(settingflag.flagval.firstplay);
			if(change != null) {
				change(d);
			}
		});
		host.open("game");
		Assert.True(host.until(() => gamemanager.m_gameseq == gameseq.play, 1200));
	}

	protected static void tap()
	{
		Input.Tap(Vector3.zero);
		EngineLoop.Frame();
	}

	/// <summary>
	/// Quits and starts anew on the same save, as a second run of the app.
	/// </summary>
	protected void restart()
	{
		EngineLoop.Quit();
		host.begin(m_dir);
	}
}
