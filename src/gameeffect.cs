using UnityEngine;

/// <summary>
/// Effect player whose sound id comes from the inspector field.
/// </summary>
public class gameeffect : effectplayer {

public gameseid effse;

	// Use this for initialization
	void Start () {
		init();
		setse();
	}

	void setse() {
	   	setSeid((int)effse);
	}
}
