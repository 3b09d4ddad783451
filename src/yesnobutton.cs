/*
 * Button for the yes/no dialog: appear sets its label and scales it up from zero over 0.5 seconds.
 * Clicks and tween completions are forwarded to the parent by SendMessage as onClick and
 * buttonEndAnimEnd.
 */
using UnityEngine;

public class yesnobutton : commonbutton {

	// Use this for initialization
	void Start () {
		commoninit();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void appear(string text) {
		setText(text);
		// Starts collapsed in x and y, keeping z at 1, so the tween grows it into view.
		transform.localScale = new Vector3(0.0f,0.0f,1.0f);
		iTween.ScaleTo(
			gameObject, iTween.Hash(
				"x",1.0f,
				"y",1.0f,
				"time", 0.5f,
				"oncomplete","onEndAppear"
			)
		);
	}
	void setinteractive(bool sw) {
		getButton().interactable = sw;
	}
	void onEndAppear() {

	}
	public void onClick(bool sw) {
		transform.parent.gameObject.SendMessage("onClick",sw);
	}
	public void onEndAnimEnd() {
		transform.parent.gameObject.SendMessage("buttonEndAnimEnd");
	}
}
