/*
 * Enemy meteor parked 50 units off to one side until its start height is less than 24 units above
 * the player. It then flies diagonally across from a point 2.5 or 5 units off centre. Once it is 8
 * units below the player it goes back to sleep at its start point. seplay is never cleared, so its
 * sound plays only the first time it comes within 30 units.
 */
using UnityEngine;


public class meteo : enemybase {
	const float MOVEDIST = 10.0f;
	Vector3 movevec;
	int linepos;
	
	Vector3 startpos;
	float speed = 0.02f;
	bool seplay;

	bool sleep = true;

	// Use this for initialization
	void Start () {
		startpos = transform.position;
		startpos.z -= 1;
		int dir = ( Random.Range(0,2) > 0) ? -1 : 1;
		startpos.x =  dir * 50.0f;
		transform.position = startpos;
		// The 2.5 start falls steeply at 6 per second, and the 5 start falls gently at 2 per
		// second.
		if(Random.Range(0,2) == 0) {
			startpos.x = dir * 2.5f;
			movevec = new Vector3( 7.0f , -6.0f , 0.0f );
		} else {
			startpos.x = dir * 5.0f;
			movevec = new Vector3( 7.0f , -2.0f , 0.0f );
		}
		// Negating dir sends it toward the other side; for example, dir -1 starts at x -2.5 and
		// moves at +7 per second.
		movevec.x = movevec.x * -dir;
		Vector3 scale = transform.localScale;
		// The sprite is mirrored when it starts on the positive side.
		if(dir > 0) {
			scale.x = -scale.x;
			transform.localScale = scale;
		}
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

		if(!sleep) {
			float dist =  transform.position.y - playerroot.getPosY();
			Vector3 pos = transform.position;
			pos += movevec * dt;
			transform.position = pos;
			if(dist < -8) {
				sleep= true;
				transform.position = startpos;
			}
			if(!seplay && dist < 30.0f) {
				seplay = true;
				soundmanager.sePlay((int)gameseid.meteor ,soundchannelid.oneshot);
			}
			
		} else {
			float sdist = startpos.y - playerroot.getPosY();
			// Wakes only while the start point is between 0 and 24 units above the player.
			if( sdist > 0.0f && sdist < 24) {
				sleep = false;
				transform.position = startpos;
			}
		}

		
	}

	private void term() {
		baseterm();
	}
}
