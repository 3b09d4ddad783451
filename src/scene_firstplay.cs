/*
 * First-play scene: registers the scene, slows the fade, plays bgm02 and hooks the start button.
 * Clicking the button sets the firstplay setting flag in the record and fades to the title scene
 * over 1 second.
 */
using UnityEngine;

public class scene_firstplay : MonoBehaviour {
	tutorial _tutorialscript;
	GameObject _startbutton;
	// Use this for initialization
	void Start() {
		scenemanager.sceneSet(sceneid.firstplay,true);
		scenemanager.SetFadeSpeed(0.5f);
		_tutorialscript = GameObject.Find("tutorialobj").GetComponent<tutorial>();
		_startbutton = GameObject.Find("startbutton");
		_startbutton.GetComponent<commonbutton>().onClickButton = onClickStart;
		soundmanager.bgmPlay(bgmid.bgm02,true);
	}

	// Update is called once per frame
	void Update() {

	}
	public void onClickStart() {
		scenemanager.writerecord().m_gamesetting.flag.set(settingflag.flagval.firstplay);
		scenemanager.changeScene(sceneid.title,1.0f);
	}
}
