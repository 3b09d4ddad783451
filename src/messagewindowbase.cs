/*
 * Scales the balloon in or out over 0.25 seconds and, when done, calls onMoveinEnd or onMoveoutEnd
 * on the parent so messagewindow can advance its sequence.
 */
using UnityEngine;

public class messagewindowbase : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void fukidashiMove(bool sw)
	{
		if(sw == false){
			iTween.ScaleTo(gameObject,iTween.Hash(
				"x",0.0f,"y",0.0f,"islocal",false,
				"time",0.25f,
				"oncomplete","fukidashiMoveoutEnd"));
		}else{
			// Reset to zero first so a scale-in always grows from nothing.
			transform.localScale = new Vector3(0.0f,0.0f,1.0f);
			iTween.ScaleTo(gameObject,iTween.Hash(
				"x",1.0f,"y",1.0f,"islocal",false,
				"time",0.25f,
				"oncomplete","fukidashiMoveinEnd"));
		}		
	}

	void fukidashiMoveinEnd()
	{
		transform.parent.gameObject.SendMessage("onMoveinEnd");
	}

	void fukidashiMoveoutEnd()
	{
		transform.parent.gameObject.SendMessage("onMoveoutEnd");
	}
}
