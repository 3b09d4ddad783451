/*
 * Runs a scripted intro move of this object and its first child as a static step machine. play()
 * sets the start step, and Update acts on the current step once before moving it to the matching
 * wait step. An iTween oncomplete callback (_nextstep) or the static nextstep then advances past
 * that wait. While the sequence is not at end, Update also keeps the map's current block in step
 * with the object's height.
 */
using UnityEngine;

public class gamedemo : MonoBehaviour
{
	/// <summary>
	/// Declaration order is the step order: both step methods just increment, and the block update
	/// relies on every step before end comparing lower.
	/// </summary>
	enum seqid
	{
		idle = 0,
		start,
		startwait,
		run,
		runwait,
		jump,
		jumpwait,
		start2,
		start2wait,
		finish,
		nextstagestartwait,
		finish2,
		end,
	};
	/// <summary>
	/// Static, so every instance and the static methods share one sequence.
	/// </summary>
	static seqid _seq = 0;
	public static bool m_isShortdemo = false;

	private Animator _anim;

	// Use this for initialization
	void Start ()
	{
		_seq = seqid.idle;
		transform.position = new Vector3(0,-60.0f+0.05f,-17.3f);
	}

	// Update is called once per frame
	void Update ()
	{
		switch (_seq) {
		case seqid.idle:
			break;
		case seqid.start:
			{
				Transform tf = transform.GetChild(0);
				if (tf == null) {
					break;
				}
				GameObject obj = tf.gameObject;
				obj.SetActive(true);
				// The first play takes the long path and then sets m_isShortdemo, so later plays
				// take this short one; its tween completion steps nextstagestartwait to finish2.
				if (m_isShortdemo) {
					_anim = obj.GetComponent<Animator>();

					obj.transform.eulerAngles = new Vector3(-90,0,0);
					transform.position = new Vector3(0,-45.0f+0.05f,-1.9f);
					iTween.MoveTo (gameObject, iTween.Hash ("y", 0.0f, "speed", 25.0f, "oncomplete", "_nextstep", "easetype", iTween.EaseType.linear));
					obj.SendMessage("playAnim2",playerstate.moveup);

					playercamera.attach(transform);
					playercamera.setCameraAction(cameraaction.accel,0.0f);
					_seq = seqid.nextstagestartwait;
				}
				else {
					_anim = obj.GetComponent<Animator>();
					_anim.SetInteger("state",11);
					playercharacter.eventJump(true);
					// startwait starts no tween, so it only advances when nextstep is called.
					_seq = seqid.startwait;
					m_isShortdemo = true;
				}
			}
			break;
		case seqid.run:
			playercamera.setCameraAction(cameraaction.startdemo2,-1);
			iTween.MoveTo (gameObject, iTween.Hash ("z", -9.0f, "time", 2.0f, "oncomplete", "_nextstep", "easetype", iTween.EaseType.linear));
			_seq = seqid.runwait;
			break;
		case seqid.jump:
			playercamera.setCameraAction(cameraaction.startdemo3,-1);
			_anim.SetTrigger("startdemojump");
			iTween.Stop(gameObject);
			iTween.MoveTo (gameObject, iTween.Hash ("y", -50.7f, "z", -1.9f, "time", 1.5f, "oncomplete", "_nextstep", "easetype", iTween.EaseType.linear));
			iTween.RotateTo (gameObject, iTween.Hash ("x", -90.0f, "time", 1.0f, "easetype", iTween.EaseType.linear));
			_seq = seqid.jumpwait;
			break;
		case seqid.start2:
			playercamera.setCameraAction(cameraaction.accel,2.0f);
			_anim.SetTrigger("startdemo2");
			iTween.Stop(gameObject);
			iTween.MoveTo (gameObject, iTween.Hash ("y", 0.0f, "z", -1.9f, "time", 2.0f, "oncomplete", "_nextstep", "easetype", iTween.EaseType.linear));
			_seq = seqid.start2wait;
			break;

		case seqid.finish:
			_anim.SetInteger("state",0);
			playercamera.setCameraAction(cameraaction.accel,0.5f);
			iTween.Stop(gameObject);
			playercharacter.eventJump(false);
			Time.timeScale = 1.0f;
			_seq = seqid.end;
			break;
		case seqid.finish2:
			_anim.SetInteger("state",0);
			iTween.Stop(gameObject);
			playercharacter.eventJump(false);
			Time.timeScale = 1.0f;
			playercamera.attach(playerroot.getCharacterTransform());
			_seq = seqid.end;
			break;
		case seqid.end:
			break;
		}

		if (_seq < seqid.end) {
			// The cast truncates toward zero. For example, the start height -59.95 gives -67.45/15
			// = -4.497, which becomes -4, so no block is set there.
			int b = (int)((transform.position.y-7.5f)/15);

			if (b > -4) {
				map.m_currentBlock = map.setBlock (b);
			}
		}
	}

	/// <summary>
	/// Named as the iTween oncomplete target, so each finished tween advances one step, e.g.
	/// runwait to jump.
	/// </summary>
	public void _nextstep() {
		_seq++;
	}

	public static void play() {
		_seq = seqid.start;
	}
	public static bool IsDemoEnd() {
		return _seq == seqid.end;
	}
	public static void nextstep() {
		_seq++;
	}
}
