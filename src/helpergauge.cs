using UnityEngine;
using UnityEngine.UI;

public class helpergauge : MonoBehaviour {

    Image _image;

	// Use this for initialization
	void Start ()
    {
        _image = transform.GetChild(0).gameObject.GetComponent<Image>();
        _image.fillAmount = 1;
        // Starts hidden; ui.helperGauge shows it, and ratios are only forwarded while it is
        // active.
        this.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void setRatio(float val )
    {
        _image.fillAmount = val;
    }

}
