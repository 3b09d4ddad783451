/*
 * Enemy cloud that pulses its x and z scale between its size and 1.2 with a looping ping-pong
 * iTween, and drifts sideways, reversing direction past x of plus or minus 4.
 */
using UnityEngine;

public class cloud : enemybase {
	Vector3 movevec = new Vector3( 0.02f , 0.0f , 0.0f );
	float speed = 0.02f;

	// Use this for initialization
	void Start () {
		iTween.ScaleTo(
			gameObject, iTween.Hash(
				"z",1.2,
				"x",1.2,
				"time", 0.5f,
                "easetype",iTween.EaseType.linear,
				"looptype", iTween.LoopType.pingPong
			)
		);
		// Random.Range(0,2) returns 0 or 1, so the starting direction is a coin flip between plus
		// and minus speed.
		int dir = ( Random.Range(0,2) > 0) ? -1 : 1;
		movevec.x = speed * dir;
	}
	
	// Update is called once per frame
	void Update () {
		if(!runcheck()) {
			return;
		}
		
		if(!BaseUpdate()) {
			return;
		}

		// Movement stops while paused, because each step is a fixed per-frame offset that does not
		// scale with deltaTime.
		if(Time.timeScale <= 0.0f) {
			return;
		}
		
		Vector3 pos = transform.position;
		

		//左右往復移動
		if(transform.position.x < -4.0f || transform.position.x > 4.0f) {
			// The bound is checked before stepping, so the cloud can end one step past plus or
			// minus 4 and is pulled back on the next frame.
			movevec.x *= -1.0f;
		}
		pos += movevec;
		transform.position = pos;	
	}

	private void term() {
		baseterm();
	}

	private void OnTriggerEnter(Collider other) {
	}
}
