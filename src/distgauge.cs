/*
 * Vertical distance gauge built from a base bar, a fill bar and a marker, taken from the first
 * three children. A static _body reference lets other code drive the latest instance through
 * static helpers. setRatio sizes the fill within the offset window and keeps the marker 16 units
 * above its top. When _seq leaves working, three chained iTween stages animate the base bar. Each
 * stage's oncomplete advances _seq to the next stage, ending at animend, which isAnimEnd reports.
 */
using UnityEngine;

public class distgauge : MonoBehaviour {

	private float _gaugelength;
	private float _baselength;
	private RectTransform _basert;
	private RectTransform _gaugert;
	private RectTransform _markerrt;

	public enum seq {
		working = 0,
		anim0 = 1,
		anim0wait,
		anim1,
		anim1wait,
		anim2,
		anim2wait,
		animend,
	}
	seq _seq;
	private float _animratio;
	private GameObject _effect;
	private float _offset;
	private float _value;
	UnityEngine.UI.Image _gaugeimage;

	// Use this for initialization
	private static distgauge _body = null;
	void Start () {
		_basert = transform.GetChild(0).GetComponent<RectTransform>();
		_gaugert = transform.GetChild(1).GetComponent<RectTransform>();
		GameObject imgobj = _gaugert.gameObject;
		_gaugeimage = imgobj.GetComponent<UnityEngine.UI.Image>();
		_markerrt = transform.GetChild(2).GetComponent<RectTransform>();
		_gaugelength = _gaugert.rect.height;
		_baselength = _basert.rect.height;
		_body = this;
		_effect = GameObject.Find("Kaw_ef_Gau");
		if(_effect != null) {
			_effect.SetActive(false);
		}
		setRatio(0.0f);
		_seq = seq.working;
		_offset = 0.0f;
		_value = 1.0f;
	}
	
	// Update is called once per frame
	void Update () {
		switch(_seq) {
			case seq.working:
				break;
			case seq.anim0:
				iTween.Stop(gameObject);
				string funcname;
				// When m_pastDist is 0, only the base bar shrinks from 1 to the target. Otherwise
				// anim1 also drives the fill ratio on each tween step.
				if(gamemanager.m_pastDist == 0) {
					funcname = "setbase";
				} else {
					funcname = "anim1";
				}
				iTween.ValueTo(
					gameObject, iTween.Hash(
						"from", 1.0f,
						"to" , _animratio,
						"time", 0.4f,
						"onupdate",funcname,
						"oncomplete","onGaugeAnimationEnd",
						"easetype",iTween.EaseType.easeInQuad
					)
				);
				// Moves on to the matching wait state, and onGaugeAnimationEnd advances past it
				// when the tween completes.
				_seq++;
				break;
			case seq.anim0wait:
				break;
			case seq.anim1:
				// _effect is null when the effect object was not found in Start.
				if(_effect != null) {
					_effect.SetActive(true);
				}
				iTween.Stop(gameObject);
				iTween.ValueTo(
					gameObject, iTween.Hash(
						"from", 0.5f,
						"to" , 1.3f,
						"time", 0.2f,
						"onupdate","setbase",
						"oncomplete","onGaugeAnimationEnd",
						"easetype",iTween.EaseType.easeOutSine
					)
				);
				_seq++;
				break;
			case seq.anim1wait:
				break;
			case seq.anim2:
				iTween.Stop(gameObject);
				iTween.ValueTo(
					gameObject, iTween.Hash(
						"from", 1.3f,
						"to" , 1.0f,
						"time", 1.0f,
						"onupdate","setbase",
						"oncomplete","onGaugeAnimationEnd",
						"easetype",iTween.EaseType.easeOutElastic
					)
				);
				_seq++;
				break;
			case seq.anim2wait:
				break;
			case seq.animend:
				break;
			default: 
				break;
		}		;
	}
	/// <summary>
	/// Maps setRatio input into the range from ratio to 1; for example, offset 0.25 makes
	/// setRatio(0.5) fill 0.25 + 0.75 × 0.5 = 0.625.
	/// </summary>
	public void offset(float ratio) {
		_offset = ratio;
		_value = 1.0f- ratio;
	}
	private void onGaugeAnimationEnd() {
		_seq ++;
	}
	/// <summary>
	/// Stores the tween target and bumps _seq, which from working starts anim0 on the next Update.
	/// </summary>
	private void execAnimation(float dstratio) {
		_animratio = dstratio;
		_seq ++;
	}

	public void setRatio(float ratio) {
		// Clamps the input to the range 0 to 1 before the offset window is applied.
		if(ratio > 1.0f) {
			ratio = 1.0f;
		} else if(ratio < 0.0f) {
			ratio = 0.0f;
		}
		float newratio = _offset + _value * ratio;
		Vector2 gsd = _gaugert.sizeDelta;
		gsd.y = _gaugelength * newratio;
		_gaugert.sizeDelta = gsd;
		Vector2 msd = _markerrt.anchoredPosition;
		msd.y = gsd.y + 16;
		_markerrt.anchoredPosition = msd;	
	}
	private void setbase(float ratio) {
		Vector2 bsd = _basert.sizeDelta;
		bsd.y = _baselength * ratio;
		_basert.sizeDelta = bsd;
	}
	private void anim1(float ratio) {
		setbase(ratio);
		setRatio(ratio);
	}
	/// <summary>
	/// Sets the offset to min over max; for example, 20 and 80 give 0.25.
	/// </summary>
	public static void setOffset(float _minval , float _maxval) {
		_body.offset( _minval/_maxval );
	}
	public static bool isAnimEnd() {
		return ( _body._seq == seq.animend );
	}
	public static void setGauge(float ratio) {
		_body.setRatio(ratio);
	}

}
