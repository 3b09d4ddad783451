/*
 * Lets the player nudge the camera with the input axes and shows its current height, depth and
 * pitch in a UI text found by name in Start. Vertical input moves the camera along z, or along y
 * while Fire2 is held, and horizontal input rotates it around x.
 */
using UnityEngine;
using UnityEngine.UI;

public class cameratest : MonoBehaviour {
	Text infotext;
	// Use this for initialization
	void Start () {
		infotext = GameObject.Find("camerainfo").GetComponent<Text>();
		updateInfo();
    }
	
	// Update is called once per frame
	void Update () {
		float inpx = Input.GetAxis("Horizontal");
		float inpy = Input.GetAxis("Vertical");
		bool change = false;
        // Only axis values past a 0.5 dead zone count, and the move is 0.1 units per full axis
        // value each frame, not scaled by deltaTime; for example, inpy 1 adds 0.1.
        if(inpy >= 0.5f || inpy < -0.5f) {
            Vector3 pos = transform.localPosition;
			if(Input.GetButton("Fire2")) {
				pos.y += inpy * 0.1f;
			} else {
				pos.z += inpy * 0.1f;
			}
            
            transform.localPosition = pos;
            change = true;
		}
        
		if(inpx >= 0.5f || inpx < -0.5f) {
            transform.Rotate(new Vector3(inpx,0.0f,0.0f));
            change = true;
		}
		
		
		// The label is rebuilt only on frames where the camera actually moved or rotated.
		if(change) {
            updateInfo();
        } 
	}
	void updateInfo() {
		Vector3 pos = transform.position;
		Vector3 ang = transform.eulerAngles;
		infotext.text = 
            "カメラy　" + pos.y.ToString() +
            "\nカメラZ　" + pos.z.ToString() +
            "\nカメラアングル　" + ang.x.ToString();

    }
}
