/*
 * Shows frames per second over the target rate, refreshed each time at least half a second has
 * passed. If the target rate is unset (negative), it is set to 60.
 */
using UnityEngine;
using UnityEngine.UI;

public class fps : MonoBehaviour {
	private int frameCount;
	private float prevTime;
	private Text text;

	// Use this for initialization
	void Start () {
		this.frameCount = 0;
		this.prevTime = 0.0f;
		this.text = this.gameObject.GetComponent<Text>();
		if(Application.targetFrameRate < 0) {
			Application.targetFrameRate = 60;
		}
	}
	
	// Update is called once per frame
	void Update () {
		++frameCount;
		float time = Time.realtimeSinceStartup - this.prevTime;
		int fps = 0;

		if(time >= 0.5f) {
			// For example, 31 frames in 0.52 s shows 59, truncated.
			fps = (int)(this.frameCount / time);
			this.frameCount = 0;
			this.prevTime = Time.realtimeSinceStartup;
			this.text.text = fps.ToString() + "/" + Application.targetFrameRate.ToString() + "fps";
		}
	}
}
