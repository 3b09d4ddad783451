using UnityEngine;

/// <summary>
/// Enemy cloud placed on one of lanes 0 to 2 that allows its thunder sound only within a band
/// around the player. enableSe turns on once the cloud is less than 40 units above the player and
/// turns off once it is more than 3 units below.
/// </summary>
public class thundercloud : enemybase {
	Vector3 movevec = new Vector3( 0.02f , 0.0f , 0.0f );
	float speed = 0.02f;

	// Use this for initialization
	void Start () {
		transform.position = gamemanager.getLinePos(Random.Range(0,3),transform.position.y,1.0f,2.0f);
	}

	bool enableSe = false;
	// Update is called once per frame
	void Update () {
		if(!runcheck()) {
			return;
		}
		
		if(!BaseUpdate()) {
			return;
		}

		if(!enableSe) {
			if(transform.position.y-playerroot.getTransform().position.y < 40.0f) {
				enableSe = true;
			}
		} else {
			//画面上方にいってしまった
			if(transform.position.y-playerroot.getTransform().position.y < -3.0f) {
				enableSe = false;
			}
		}

	}

	private void term() {
		baseterm();
	}

	public void playSe() {
		// The sound also stays off while checkConditionFlag reports the combined akeruyukumo and
		// akeruki flags.
		if(enableSe && gamemanager.checkConditionFlag(conditionflag.akeruyukumo|conditionflag.akeruki)==false ) {
			soundmanager.sePlay( (int)gameseid.thunder , soundchannelid.oneshot );
		}
	}
}
