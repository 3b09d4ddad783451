/*
 * Yes/no dialog. init positions it, stores the config, and sends setinteractive and appear to its
 * first two children, the yes and no buttons. A button click reaches onClick, which runs the
 * config's yes or no callback once, shrinks the other button away and grows the chosen one. Each
 * button's tween completion bumps _finish through buttonEndAnimEnd. At 2, Update runs onCloseFunc
 * and sends closeYesNo to the great-grandparent.
 */
using UnityEngine;

public class yesno : MonoBehaviour {
	yesnoconfig _config;
	int _finish;
	GameObject _yesbuttonObj;
	GameObject _nobuttonObj;
	bool _clicked;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Waits for both button tweens to finish, and resetting _finish to 0 makes the close run
		// only once.
		if(_finish == 2) {
			if(_config.onCloseFunc != null) {
				_config.onCloseFunc();
			}
			transform.parent.parent.parent.gameObject.SendMessage("closeYesNo");
			_finish = 0;
		}
	}

	void init(yesnoconfig config) {
		RectTransform r = GetComponent<RectTransform>();
		r.anchoredPosition = config.pos;
		_config = config;
		_yesbuttonObj = transform.GetChild(0).gameObject;
		_nobuttonObj = transform.GetChild(1).gameObject;
		_yesbuttonObj.SendMessage("setinteractive",config.interactive_yes);
		_nobuttonObj.SendMessage("setinteractive",config.interactive_no);
		_yesbuttonObj.SendMessage("appear", _config.yestext);
		_nobuttonObj.SendMessage("appear", _config.notext);
		_finish = 0;
		_clicked = false;
	}
	void onClick(bool sw) {
		// _clicked blocks every click after the first, and only init clears it.
		if(_clicked == false) {
			GameObject selobj , revobj;
			systemseid se_id;
			if(sw) {
				// The yes callback's return value picks the decide or cancel sound, while no
				// always plays cancel.
				if(_config.yesfunc()) {
					se_id = systemseid.decide;
				} else {
					se_id = systemseid.cancel;
				}
				selobj = _yesbuttonObj;
				revobj = _nobuttonObj;	
			} else {
				selobj = _nobuttonObj;
				revobj = _yesbuttonObj;	
				_config.nofunc();
				se_id = systemseid.cancel;
			}
			_clicked = true;
			iTween.ScaleTo(revobj,iTween.Hash(
				"x",0.0f,
				"y",0.0f,
				"time",0.5f,
				"oncomplete","onEndAnimEnd"
				));
			iTween.ScaleTo(selobj,iTween.Hash(
				"x",1.2f,
				"y",1.2f,
				"time",0.5f,
				"easetype",iTween.EaseType.linear,
				"oncomplete","onEndAnimEnd"
				));
			soundmanager.systemsePlay(se_id,soundchannelid.oneshot);
		}
	}
	void buttonEndAnimEnd() {
		_finish ++;
	}
}
