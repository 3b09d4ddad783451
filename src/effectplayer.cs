/*
 * Drives one effect object. Depending on effect type it may use particles, a sprite renderer whose
 * material alpha can be faded over time, an animator whose state can be restarted, and a one-shot
 * sound id. effplay shows and restarts everything at full alpha; effstop stops particles and hides
 * the object. The raycast filter always returns false, so UI raycasts ignore this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class effectplayer : MonoBehaviour, ICanvasRaycastFilter , IEffectMessage{
	private ParticleSystem _particle;
	public bool instant;
	public effecttypeid effecttype;
	/// <summary>
	/// An id of 0 means no sound is played.
	/// </summary>
	private int _seid;
	private SpriteRenderer _renderer;
	private Animator _animator;
	/// <summary>
	/// A positive _fadetime marks a running fade; _fadetimecurrent counts down from it.
	/// </summary>
	private float _fadetime;
	private float _fadetimecurrent;
	// Use this for initialization
	void Start () {
		this.init();
	}
	
	// Update is called once per frame
	void Update () {
		// For example, with a 2 s fade and 1.5 s left, alpha is 0.75. At zero, alpha is set to 0
		// and the fade ends.
		if(this._fadetime > 0.0f) {
			this._fadetimecurrent -= Time.deltaTime;
			float r = 0.0f;
			if(this._fadetimecurrent <= 0.0f) {
				this._fadetime = 0.0f;
			} else {
				r = this._fadetimecurrent / this._fadetime;
			}
			this.effalpha(r);
		}
	}

	public void init() {
		switch(this.effecttype) {
		default:
			// Non-uisprite effects start hidden unless instant is set.
			base.gameObject.SetActive(this.instant);
			this._particle = GetComponent<ParticleSystem>();
			if(base.transform.childCount > 0) {
				// For these types, the renderer comes from the first child, not this object.
				this._renderer = base.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>();
			}
			break;
		case effecttypeid.uisprite:
			this._renderer = base.gameObject.GetComponent<SpriteRenderer>();
			this._animator = base.gameObject.GetComponent<Animator>();
			break;
		}
	}

	public void effplay() {
		if(!base.gameObject.activeSelf) {
			base.gameObject.SetActive(true);
		}
		if(_particle != null) {
			_particle.Play();
		}
		if(_animator != null) {
			AnimatorStateInfo si = _animator.GetCurrentAnimatorStateInfo(0);
			// Restarts the current state of layer 0 from normalized time 0.
			_animator.Play(si.nameHash, 0, 0.0f);
		}
		this.effdisp(true);
		this.effalpha(1.0f);
		this.effse();
		// Playing cancels any fade in progress.
		_fadetime = 0.0f;
	}

	public void effstop() {
		if(base.gameObject.activeSelf) {
			if(_particle != null) {
				_particle.Stop();
			}
			base.gameObject.SetActive(false);
		}
	}

	public void effspeed(float speed) {
		this._particle.playbackSpeed = speed;
	}

	public void onAnimEnd() {
		if(this.instant) {
			// The parent is destroyed when there is one, taking this object with it.
			Destroy(this.transform.parent != null ? this.transform.parent.gameObject : this.gameObject);
		}
	}

	public void setSeid(int id) {
		this._seid = id;
	}

	public void effse() {
		if(_seid != 0) {
			soundmanager.sePlay(_seid, soundchannelid.oneshot);
		}
	}

	public void effalpha(float ratio) {
		if(_renderer != null) {
			Color col = _renderer.material.color;
			col.a = ratio;
			_renderer.material.color = col;
		}
	}

	public void efffadeout(float time) {
		if(_renderer != null) {
			// Without a renderer, no fade starts.
			_fadetimecurrent = _fadetime = time;
		}
	}

	public void efffadeoutquit() {
		if(_renderer != null) {
			this.effalpha(1.0f);
			_fadetime = 0.0f;
		}
	}

	public void effdisp(bool sw) {
		if(_renderer != null) {
			_renderer.enabled = sw;
		}
	}

	public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) {
		return false;
	}
}
