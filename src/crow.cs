/*
 * Enemy crow placed on lane 0 or 2 that sinks slowly until it is within waitpos above the player,
 * then cries and rises fast for one second before flying off diagonally. The _seq states run in
 * order from init through slowmove and wait to forward, and movement applies movevec times
 * deltaTime every frame after init.
 */
using UnityEngine;

public class crow : enemybase {
	enum seq {
		init =0,
		slowmove,
		wait,
		forward,
	}

	const float MOVEDIST = 10.0f;
	Vector3 movevec;
	int linepos;
	
	bool waken;
	bool sleep;
	Vector3 startpos;
	seq _seq;
	float speed = 0.02f;
	bool bMove;
	float _wait;
	float waitpos;
	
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
		switch(_seq) {
		  case seq.init:
			// Coin flip between lanes 0 and 2, and the x scale is mirrored on lane 2 so the sprite
			// faces the other way.
			linepos = ((Random.Range(0,1000) < 500 ) ? 0 : 2);
			transform.position = gamemanager.getLinePos(linepos, transform.position.y,1.5f,0.0f);
			transform.localScale = new Vector3( (linepos==0) ? 1 : -1 , 1 ,1) ;
			movevec = new Vector3(0f,-0.5f,0f);
			// waitpos is either 10 or 13.8, and only the 13.8 case cries a second time when
			// leaving wait.
			waitpos = ((Random.Range(0,1000) < 500 ) ? MOVEDIST : 13.8f);
			_seq = seq.slowmove;
			bMove = true;
			break;
		  case seq.slowmove:
			// Height above the player; for example, a crow at y 50 with the player at 38 gives 12,
			// which triggers only when waitpos is 13.8.
			float newpos = transform.position.y - playerroot.getPosY();
			if(newpos < waitpos) {
				soundmanager.sePlay( (int)gameseid.crow , soundchannelid.oneshot );
				_wait = 1.0f;
			    movevec = new Vector3( 0f, 20.0f , 0f );
				_seq = seq.wait;
			}
			break;
		  case seq.wait:
			_wait-= Time.deltaTime;
			if(_wait <= 0.0f) {
				if(waitpos > MOVEDIST) {
					soundmanager.sePlay( (int)gameseid.crow , soundchannelid.oneshot );
				}
			    // The x speed sign depends on the lane, so the two lanes fly off in opposite
			    // directions at 4 sideways and 18 up per second.
			    movevec = new Vector3((linepos == 0 ? 4.0f : -4.0f),18.0f,0f);
				_seq = seq.forward;
			}
			break;
		  case seq.forward:
			break;
		  default:
			break;
		  }
		  
		if(bMove) {
			
			
			Vector3 pos = transform.position;
			pos += movevec *dt;
			transform.position = pos;
		}	
	}

	private void term() {
		baseterm();
	}
}
