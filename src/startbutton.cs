using UnityEngine;
using UnityEngine.UI;

public class startbutton : MonoBehaviour
{
	const float OUT_POS = 800.0F;
	
	Button _button;

	float _endpos;
	
	// Use this for initialization
	void Start ()
	{
		// The button starts 800 units right of its placed x. It stays disabled until move or
		// homepos finishes.
		_endpos = this.transform.localPosition.x;
		
		Vector3 v = this.transform.localPosition;
		v.x += OUT_POS;
		this.transform.position = Vector3.zero;
		this.transform.localPosition = v;

		_button = this.gameObject.GetComponent<Button>();
		_button.interactable = false;
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	private void onMoveEnd()
	{
		_button.interactable = true;
	}
	public void onClick()
	{
		soundmanager.systemsePlay(systemseid.decide, soundchannelid.oneshot);
		scenemanager.changeScene(sceneid.game, 0.5F);
	}

	public void homepos()
	{
		// Jumps to the placed x with no tween and enables the button at once.
		Vector3 v = this.transform.localPosition;
		v.x = _endpos;
		this.transform.localPosition = v;
		onMoveEnd();
	}

	public void move()
	{
		// The button becomes usable only when the tween's oncomplete calls onMoveEnd.
		iTween.MoveTo(this.gameObject,iTween.Hash("x",_endpos, "islocal",true, "time", 0.5F,"oncomplete","onMoveEnd", "easetype",iTween.EaseType.spring));
	}
}
