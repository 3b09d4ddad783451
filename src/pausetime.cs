/*
 * Measures frame time from real time, which Time.timeScale does not slow, so it keeps running
 * while the game is paused; UpdateDeltaTime ignores repeat calls within the same frame.
 */
using UnityEngine;

public class pausetime {
	private static float fLastTime;
	private static int iLastFrame = 0;
	private static float fDeltaTime;

	public static void StartDeltaTime()
	{
		fLastTime = Time.realtimeSinceStartup;
		iLastFrame = Time.frameCount;
	}

	public static void UpdateDeltaTime()
	{
		int fr = Time.frameCount;
		if (fr != iLastFrame) {
			float now = Time.realtimeSinceStartup;
			fDeltaTime = now - fLastTime;
			fLastTime = now;
			iLastFrame = fr;
		}
	}

	static public float deltaTime {
		get { return fDeltaTime; }
	}
}
