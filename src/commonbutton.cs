/*
 * Wraps a UI Button. On start it sizes its own RectTransform to the child "Image" rect minus 30 in
 * each dimension. Clicks go through onClick, which plays the selected system sound and then calls
 * the onClickButton delegate. The Button's click event reaches onClick only after setOnClick is
 * called.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class commonbutton : MonoBehaviour {
	private Button _button;

	public systemseid seid = systemseid.ok;
	public delegate void onClickFunc() ;
	public onClickFunc onClickButton;

	void Start () {
		commoninit();
	}

	void Update () {
	}

	public void commoninit() {
		this.getButton();
		GameObject oimg = base.transform.FindChild("Image").gameObject;
		Rect rect = oimg.GetComponent<RectTransform>().rect;
		// For example, a 200×80 image gives a 170×50 button rect.
		base.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(rect.width - 30, rect.height - 30);
	}

	public void setText(string str) {
		base.transform.FindChild("Text").gameObject.GetComponent<Text>().text = str;
	}

	public Button getButton() {
		if(this._button == null) {
			this._button = base.gameObject.GetComponent<Button>();
		}
		return this._button;
	}

	public void setButtonActive(bool sw) {
		this.getButton().interactable = sw;
	}

	public void onClick() {
		// With no delegate assigned, a click does nothing, not even the sound.
		if (this.onClickButton != null) {
			sePlay();
			this.onClickButton();
		}
	}

	public void action(bool sw) {
		if (sw) {
		} else {
		}
	}

	public void sePlay() {
		// The enter id is never played here.
		if(this.seid != systemseid.enter) {
			soundmanager.systemsePlay(this.seid, soundchannelid.oneshot);
		}
	}

	public void setOnClick() {
		// Each call adds another listener, so calling this twice runs onClick twice per click.
		this.gameObject.GetComponent<Button>().onClick.AddListener(() =>
		{
			onClick();
		});
	}
}
