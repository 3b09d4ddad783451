/*
 * Map decoration placed by one of several routines that share funcargs. Each routine puts the
 * object at a lane or arc position at height y, with random rotation and, for some, random scale.
 * When an item collision enters its trigger, it fires its touch animation if it has one and plays
 * either its hit effect or its pass effect on the player root.
 */
using UnityEngine;

public class decoration : MonoBehaviour {
	/// <summary>
	/// pos is the lane index passed to getLinePos, and a negative scale asks branch and tree for a
	/// random scale from 0.8 to 1.2.
	/// </summary>
	public struct funcargs {
		public int pos;
		public float y;
		public float scale;
	}

	public bool dead;
	public mapeffectid hitEffect;
	public mapeffectid passEffect;

	Animator m_anim;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}

	void branch(funcargs args) {
		const float XRange = 30.0f; 
		const float YRange = 30.0f; 
		const float ZRange = 30.0f; 
		if(args.scale < 0) {
			args.scale = Random.Range(0.8f , 1.2f);
		}
		transform.position = gamemanager.getLinePos(args.pos,args.y ,0.0f,2.0f);
		// The x tilt is centred on -90 within plus or minus 30 degrees, and y and z are each
		// within plus or minus 30 degrees.
		transform.eulerAngles = new Vector3(
			Random.Range(-XRange - 90.0f,XRange - 90.0f),
			Random.Range(-YRange, YRange) ,
            Random.Range(-ZRange ,ZRange) 
		);
		transform.localScale = new Vector3(args.scale , args.scale,args.scale);
    }

	void tree(funcargs args) {
		const float XRange = 10.0f; 
		const float YRange = 30.0f;
		float ZMin = -2.0f;
		float ZMax = 2.0f;
		// Lanes 0 and 2 lean the tree 40 to 45 degrees in opposite directions around z, and any
		// other lane gets plus or minus 2.
		switch(args.pos) {
		  case 0:
			ZMin = -45.0f;
			ZMax = -40.0f;
			break;
		  case 2:
			ZMin = 40.0f;
			ZMax = 45.0f;
			break;
		  }
		if(args.scale < 0) {
			args.scale = Random.Range(0.8f , 1.2f);
		}
		transform.position = gamemanager.getLinePos(args.pos,args.y,0.1f,2.0f);
		transform.eulerAngles = new Vector3(
			Random.Range(-XRange + 60.0f, XRange + 60.0f) ,
			180.0f ,
            Random.Range(ZMin ,ZMax) 
		);
		transform.localScale = new Vector3(args.scale , args.scale,args.scale);

	}

	void floor(funcargs args) {
		float Ave = 0.0f;
		float Range = 2.0f;
		// A random angle within plus or minus 2 degrees picks a point on a circle of radius 7.5
		// centred at z 5.6; at 0 degrees the point is (0, y, -1.9).
		float targetAngle =
			(Random.Range(Ave-Range,Ave+Range))*Mathf.Deg2Rad;
		transform.position = new Vector3(
			Mathf.Sin(targetAngle)*7.5f,
			args.y,
			-Mathf.Cos(targetAngle)*7.5f+5.6f
		);
		transform.eulerAngles = new Vector3(0.0f,180.0f,0.0f);
	}

	void bush(funcargs args) {
		float Ave = 0.0f;
		float Range = 15.0f;
		// The same circle as floor, but spread within plus or minus 15 degrees and laid flat with
		// x at 90.
		float targetAngle = (Random.Range(Ave-Range,Ave+Range))*Mathf.Deg2Rad;
		transform.position = new Vector3(
			Mathf.Sin(targetAngle)*7.5f,
			args.y,
			-Mathf.Cos(targetAngle)*7.5f+5.6f
		); 
		transform.eulerAngles = new Vector3(90.0f,180.0f,0.0f);

		// Only bush fetches the Animator, so only objects placed by bush fire the touch trigger on
		// contact.
		m_anim = GetComponent<Animator>();

	}

	void hole(funcargs args) {
		float Ave = 0.0f;
		float Range = 15.0f;


		transform.position = gamemanager.getLinePos(
			args.pos,
			args.y,
			0.0f,
			2.0f
		); 
		float targetAngle = (Random.Range(Ave-Range,Ave+Range))*Mathf.Deg2Rad;
	}

	void moya(funcargs args) {
		// Always placed on lane 1, whatever args.pos holds.
		transform.position = gamemanager.getLinePos(
			1,
			args.y,
			0.0f,
			0.0f
		); 
	}

	private void OnTriggerEnter(Collider other) {
		if(other.CompareTag("itemcollision")) {
			if(m_anim != null) {
				m_anim.SetTrigger("touch");
			}

			// The hit effect plays unless none is set or the disablemaphit condition is on; in
			// that case the pass effect plays, if one is set.
			if(hitEffect != mapeffectid.none && !gamemanager.checkConditionFlag(conditionflag.disablemaphit)) {
				gamemanager.m_playerroot.mapEffectPlay(hitEffect);
			} else if(passEffect != mapeffectid.none){
				gamemanager.m_playerroot.mapEffectPlay(passEffect);
			}
		}
	}



}
