using UnityEngine;

public class sceneframe : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Vector2 pos;

		// Children 1 and 2 go 50 pixels past the screen width to the left and right.
		RectTransform rect = transform.GetChild(1).GetComponent<RectTransform>();
		pos = rect.anchoredPosition;
		pos.x = -Screen.width - 50;
		rect.anchoredPosition = pos;

		rect = transform.GetChild(2).GetComponent<RectTransform>();
		pos = rect.anchoredPosition;
		pos.x = +Screen.width + 50;
		rect.anchoredPosition = pos;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
