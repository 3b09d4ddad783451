/*
 * On start, resets scale to 1, moves the local position into the anchored position, and sizes
 * itself to its child "Image" rect minus 32 in width and 52 in height.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class commondialog : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Vector3 p = this.transform.localPosition;
		this.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		RectTransform r = this.GetComponent<RectTransform>();
		// Assigning a Vector3 to the Vector2 anchoredPosition drops z.
		r.anchoredPosition = p;

		baseinit();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void baseinit() {
		RectTransform ri = this.transform.FindChild("Image").gameObject.GetComponent<RectTransform>();
		base.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(ri.rect.width - 32, ri.rect.height - 52);
	}
}
