/*
 * Enemy UFO that, on its first update, picks its lane and falling speed from its object name.
 * "ufo" takes a random lane and falls at 1.8 units per second, "ufo_red" takes the player's
 * current lane at 2.4, and any other name keeps lane 0 at 1.5. It plays a sound once when within
 * 30 units and deactivates itself once 8 units below the player.
 */
using UnityEngine;

public class ufo : enemybase {
	const float MOVEDIST = 10.0f;
	Vector3 movevec;
	int linepos;
	bool waken;
	bool sleep;
	Vector3 startpos;
	float speed = 0.02f;
	bool seplay;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if(!runcheck()) {
			return;
		}
		
		if(!BaseUpdate()) {
			return;
		}
		
		float dt = Time.deltaTime;
		if(!waken) {
			movevec = new Vector3(0f,-1.5f ,0f);
			int line = 0;
			switch(name) {
			  case "ufo":
				movevec *= 1.2f;
				line = Random.Range(0,3);
				break;
			  case "ufo_red":
				movevec *= 1.6f;
				line = playerroot.getLine();
				break;
			}
			transform.position = gamemanager.getLinePos(line, transform.position.y,1.5f,0.0f);
			waken = true;
		}
		if(!sleep) {
			Vector3 pos = transform.position;
			pos += movevec *dt;
			// dist is measured from the position before this frame's move.
			float dist =  transform.position.y - playerroot.getPosY();
			transform.position = pos;
			
			if(!seplay && dist < 30.0f) {
				seplay = true;
				soundmanager.sePlay( (int)gameseid.ufo ,soundchannelid.oneshot );
			}
			if(dist < -8) {
				gameObject.SetActive(false);
			}
		} else {
			float sdist = startpos.y - playerroot.getPosY();
			if( sdist > 0.0f && sdist < 15.0f) {
				sleep = false;
			}
		}
		
	}

	private void term() {
		baseterm();
	}
}
