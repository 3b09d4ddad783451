using UnityEngine;

public class tapscreen : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// On later visits the start animation plays at once.
		if(!scenemanager.m_firstTitle) {
			setStart();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	void setStart()
	{
		this.gameObject.GetComponent<Animator>().SetTrigger("start");
	}

	/// <summary>
	/// This is reached through SendMessage, which also calls private methods.
	/// </summary>
	void setOut()
	{
		this.gameObject.GetComponent<Animator>().SetTrigger("out");
	}

	public void onOut()
	{
		// Only scene_title reactivates this object.
		this.gameObject.SetActive(false);
	}
}
