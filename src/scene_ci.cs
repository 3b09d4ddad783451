/*
 * Runs a startup scene as a sequence. It waits for initialization to complete, then for the fade
 * to end, then for 3 seconds or a mouse click, and then changes to the title scene.
 */
using UnityEngine;

public class scene_ci : MonoBehaviour {
	enum seq {
		init,
		fadewait,
		distwait,
		fowait,
		loginwait,
		end,
	};
	seq _seq;

	float tmptimer;
	float _time;

	void Start () {
		// Registers this scene, sets the fade speed and raises one init flag, bit 0, before Update
		// polls the init state.
		scenemanager.sceneSet(sceneid.ci, true);
		scenemanager.SetFadeSpeed(1.0f);
		scenemanager.setInitFlag((int)ciinit.max);
		_seq = seq.init;
	}

	void Update () {
		switch(_seq) {
		case seq.init:
			// The scene init flag is cleared only once a saved record can be read.
			if(scenemanager.readrecord() != null && scenemanager.checkInitFlags(1 << (int)ciinit.scene)) {
				scenemanager.unsetInitFlag((int)ciinit.scene);
			}
			if(scenemanager.isInitComplete()) {
				// Advancing with ++ relies on the enum order, moving init to fadewait and fadewait
				// to distwait.
				_seq++;
			}
			break;
		case seq.fadewait:
			if(!scenemanager.isFading()) {
				tmptimer = 3.0f;
				_seq++;
			}
			break;
		case seq.distwait:
			tmptimer -= Time.deltaTime;
			if(Input.GetMouseButtonDown(0) || tmptimer <= 0.0f) {
				scenemanager.changeScene(sceneid.title, 1.0f);
				_seq = seq.end;
			}
			break;
		case seq.end:
			break;
		}
	}
}
