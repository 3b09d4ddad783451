/*
 * Shows an integer as digit sprites. init must run first: it clones this object's Image into keta
 * images parented under it and stores the sprite table. setValue clamps the value, splits it into
 * digits, hides leading zeros and lays the visible digits out by the chosen alignment. The sprite
 * table is static, so every instance uses the table from the most recent init.
 */
using UnityEngine;
using UnityEngine.UI;

public class commonnumber : MonoBehaviour {
	static private Sprite[] _pattern = null;
	/// <summary>
	/// Number of digit slots; it sets the image count and the clamp ceiling.
	/// </summary>
	public int keta = 3;
	public alignid align;
	public float space;
	public int initval;
	private Vector2 rootpos;
	private Image[] _images;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy() {
		this._images = null;
	}
	
	public void init(Sprite[] pattern) {
		_images = new Image[keta];
		// v names the clones after their place value: num10, num100, and so on.
		int v = 1;
		commonnumber._pattern = pattern;
		rootpos = base.transform.localPosition;
		// Slot 0, the units digit, is this object's own Image; higher slots are the clones.
		_images[0] = base.gameObject.GetComponent<Image>();

		for(int i = 1;i < keta;i++) {
			v *= 10;
			GameObject o = Instantiate(base.gameObject);
			o.name = "num" + v.ToString();
			_images[i] = o.GetComponent<Image>();
		}
		for(int i = 1;i < keta;i++) {
			Transform t = _images[i].transform;
			t.SetParent(base.transform);
			// Clones copy this object's local transform values into their own local space under
			// it.
			t.localPosition = base.gameObject.transform.localPosition;
			t.localRotation = base.gameObject.transform.localRotation;
			t.localScale = base.gameObject.transform.localScale;
		}
		this.setValue(this.initval);
	}

	public enum alignid {
		left,
		center,
		right,
	};
	public void setValue(int val) {
		int mul = 1;
		int[] arr = new int[this.keta];
		// The value is clamped into range, e.g. keta 3 caps at 999, and negatives become 0.
		int maxval = (int)Mathf.Pow(10, this.keta) - 1;
		if(maxval < val) {
			val = maxval;
		} else
		if(0 > val) {
			val = 0;
		}
		for(int i = 0;i < this.keta;i++) {
				// For example, 407 gives arr[0]=7, arr[1]=0, arr[2]=4, units first.
				arr[i] = (val % (mul * 10)) / mul ;
			mul *= 10;
		}
		bool flag = true;
		int len = this.keta;
		RectTransform rp;
		for(int i = this.keta - 1;i >= 0;i--) {
			// Leading zeros are hidden but the units digit always shows; len ends as the visible
			// digit count.
			if(flag && arr[i] == 0 && i > 0) {
				this._images[i].gameObject.SetActive(false);
				this._images[i].sprite = null;
				len--;
			} else {
				flag = false;
				this._images[i].gameObject.SetActive(true);
				this._images[i].sprite = commonnumber._pattern[arr[i]];
			}
		}
		// The digit pitch is the width of the zero sprite plus space, so all digit sprites are
		// assumed to share that width.
		float ssy = commonnumber._pattern[0].rect.width + this.space;
		float px = 0.0f, py = 0.0f;
		switch(this.align) {
		case commonnumber.alignid.left:
			px = 0;
			break;
		case commonnumber.alignid.center:
			// E.g. len 3 and pitch 20 start at -20, placing digits at -20, 0 and 20.
			px = -ssy * (((float)len / 2) - 0.5f);
			break;
		case commonnumber.alignid.right:
			// Right alignment puts the last visible digit at x 0.
			px = -ssy * (len - 1);
			break;
		}
		// Walking from the most significant slot places visible digits left to right; hidden slots
		// have null sprites and are skipped.
		for(int i = this.keta - 1;i >= 0 ;i--) {
			if(this._images[i].sprite != null) {
				rp = (RectTransform)this._images[i].gameObject.transform;
				rp.anchoredPosition = new Vector2(px, py);
				rp.anchoredPosition3D = new Vector3(px, py, 0.0f);
				px += ssy;
			}
		}
		rp = (RectTransform)base.transform;
		rp.anchoredPosition += this.rootpos;
	}
};
