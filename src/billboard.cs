/*
 * Each frame, orients the object to match the scene camera and sets its local position to
 * m_offset, pushed m_distance units toward the camera when m_distance is positive.
 */
using UnityEngine;

public class billboard : MonoBehaviour {
	public float m_distance;
	public Vector3 m_offset = new Vector3(0.0f, 0.0f, 0.0f);
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		Transform t = scenemanager.getCameraTrans();
		// Looking at position plus the camera's back vector makes the object face the camera.
		transform.LookAt(
			transform.position + t.rotation * Vector3.back,
			t.rotation * Vector3.up * 270);

		Vector3 ofs = m_offset;
		if(m_distance > 0.0f) {
			Vector3 p = t.position - transform.position;
			ofs += p.normalized * m_distance;
		}
		this.transform.localPosition = ofs;
	}
}
