using UnityEngine;
using UnityEngine.UI;

public class webclosebutton : MonoBehaviour {

	// Use this for initialization
	void Start () {

        Button _button = GetComponent<Button>();

        // The listener is registered here, but onClick has an empty body.
        _button.onClick.AddListener(new UnityEngine.Events.UnityAction(onClick));
            
	}
	
	// Update is called once per frame
	void Update () {


	}

    void onClick()
    {
    }
}
