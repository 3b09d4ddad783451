/*
 * At start, randomly thins out the children of a "parts" child. Each frame it then drifts the
 * object downward, wrapping it from y -30 back up to 15.
 */
using System;
using UnityEngine;

public class backtree : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Transform t = this.transform.FindChild("parts");
		if(t != null) {
			for(int i = t.childCount - 1;i >= 0;i--) {
				// Range with int bounds returns 0 to 4, so each part survives with a one-in-five
				// chance.
				if(UnityEngine.Random.Range(0, 5) == 0) {
					continue;
				}
				UnityEngine.GameObject.Destroy(t.GetChild(i).gameObject);
			}
		}
	}

	// Update is called once per frame
	void Update () {
		Vector3 p = this.transform.position;
		p.y += -0.3f * Time.deltaTime;
		if(p.y <= -30.0f) {
			p.y = 15.0f;
		}
		this.transform.position = p;
	}
}
