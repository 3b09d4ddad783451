/*
 * Shows queued text messages in a speech bubble that slides in and out along an arc. message
 * pushes text onto the front of textlist; the oldest entry, at the end, is shown for disptime
 * seconds, and the bubble slides out once the list is empty. state is 0 when hidden, 1 while
 * entering or shown, and -1 when forced out. If the time scale drops to zero while the bubble is
 * active, forceout clears the queue and slides the panel back from wherever it is.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class gamekawazu : MonoBehaviour {

const float disptime = 3.0f;
Text _text;
Vector2 startpos;
float _wait;
ArrayList textlist;
bool _forceout;

// Use this for initialization
void Start () {
		_text = transform.GetChild(0).GetChild(0).gameObject.GetComponent<Text>();
		startpos = new Vector2(624.0f,416.0f);
		_wait = 0;
		textlist = new ArrayList();
		state = 0;
		gameObject.SetActive(false);
		_forceout = false;
}

// Update is called once per frame
void Update () {
		if (_wait > 0) {
				_wait -= Time.deltaTime;
				if (_wait <= 0) {
						// Newest entries sit at index 0, so removing the last entry drops the
						// message just shown.
						textlist.RemoveAt(textlist.Count-1);

						if (textlist.Count > 0) {
								_wait = disptime;
								_text.text = (string)textlist[textlist.Count-1];
						}
						else if (!_forceout) {
								iTween.ValueTo (gameObject, iTween.Hash ("from", 1.0f,"to", 0.0f, "time", 0.5f, "onupdate", "move","oncomplete","onOutEnd"));
								_text.transform.parent.gameObject.SetActive(false);
								_wait = 0;
						}
				}
		}
		if (gameObject.activeSelf && Time.timeScale == 0 && !_forceout) {
				forceout();
		}
}

void message(string text) {
		textlist.Insert(0,text);
		// Only starts a slide in when hidden; otherwise the text waits in the queue.
		if (state == 0) {
				_text.transform.parent.gameObject.SetActive(false);
				iTween.ValueTo (gameObject, iTween.Hash ("from", 0.0f,"to", 1.0f, "time", 0.5f, "onupdate", "move","oncomplete","onInEnd"));
				state = 1;
		}
}

void move(float val) {
		RectTransform rtf = (RectTransform)transform;
		// val runs from 0 to 1: x moves 374 left, and y is lowered by up to 50 at val 0.5 (sin of
		// pi/2), giving an arc.
		float rad = 3.14159f*val;
		float y = -Mathf.Sin(rad)*50;
		rtf.anchoredPosition = new Vector2(startpos.x - val*374,startpos.y+y);
}

void onInEnd() {
		if (!_forceout) {
				_text.text = (string)textlist[textlist.Count-1];
				_text.transform.parent.gameObject.SetActive(true);
				_wait = disptime;
		}
}

void onOutEnd() {
		// Messages queued during the slide out bring the bubble straight back in, out of a forced
		// slide out too.
		if (textlist.Count == 0) {
				state = 0;
				iTween.Stop(gameObject);
				gameObject.SetActive(false);
				_forceout = false;
		}
		else {
				state = 1;
				_forceout = false;
				iTween.ValueTo (gameObject, iTween.Hash ("from", 0.0f,"to", 1.0f, "time", 0.5f, "onupdate", "move","oncomplete","onInEnd"));
		}
}
public enum actionid
{
		mail,
		goal,
		floorup,
}

void action(actionid id) {
		string text = null;
		switch (id) {
		case actionid.mail:
				text = "手紙を見つけたぞい！";
				break;
		case actionid.goal:
				text = "もうすぐ頂上じゃぞい";
				break;
		case actionid.floorup:
				text = "アイテム確定じゃ！";
				break;
		}
		if (text != null) {
				message(text);
		}
}

void forceout() {
		_wait = 0;
		textlist.Clear();
		iTween.Stop(gameObject);
		_text.transform.parent.gameObject.SetActive(false);
		RectTransform rtf = (RectTransform)transform;
		// Stores the offset from startpos so forceoutmove can slide back from the current
		// position, even mid-tween.
		_returnvec = rtf.anchoredPosition - startpos;
		iTween.ValueTo (gameObject, iTween.Hash ("from", 1,"to", 0.0f, "time", 0.5f, "onupdate", "forceoutmove","oncomplete","onOutEnd"));
		state = -1;
		_forceout = true;
}

Vector2 _returnvec;
int state;

/// <summary>
/// v runs from 1 to 0, so the panel ends exactly at startpos.
/// </summary>
void forceoutmove(float v) {
		RectTransform rtf = (RectTransform)transform;
		rtf.anchoredPosition = startpos + _returnvec*v;
}
}
