/*
 * Relays each button click by name through SendMessage to the object named "parameditbutton",
 * passing the int argument along. That object is found once and shared by every instance through
 * the static field.
 */
using UnityEngine;
using UnityEngine.UI;

public class parameditbutton : MonoBehaviour
{
	static GameObject root = null;
	// Use this for initialization
	void Start ()
	{
		if(root == null) {
			root = GameObject.Find( "parameditbutton" );
		}
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void onClickVal(int val)
	{
		root.SendMessage("setval",val);
	}

	public void onClickIndex(int val)
	{
		root.SendMessage("setindex",val);
	}

	public void onClickKeta(int val)
	{
		root.SendMessage("setaddval",val);
	}

	public void onClickClose()
	{
		root.SendMessage("closewindow");
	}

	public void onClickSaveReset()
	{
		root.SendMessage("savereset");
	}
}
