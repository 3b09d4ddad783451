/*
 * Runs a character's speech bubble. Start caches the sibling "message" object, its text and the
 * character's animator, starts a looping pulse on "fukidashi", then hides the bubble. message,
 * which is called by name through SendMessage, fills the bubble and shows it.
 */
using UnityEngine;
using UnityEngine.UI;

public class bigkawazu : MonoBehaviour
{
	GameObject _messageobj;
	Text _text;
	Animator _anim;
	// Use this for initialization
	void Start ()
	{
		_messageobj = transform.parent.FindChild("message").gameObject;
		_text = _messageobj.transform.FindChild("talktext").GetComponent<Text>();
		iTween.ScaleTo( transform.parent.FindChild("message").FindChild("fukidashi").gameObject,iTween.Hash(
			"x",1.05f,
			"y",1.05f,
			"time",1.0f,
			"looptype",iTween.LoopType.pingPong,
			"easetype",iTween.EaseType.linear
			));
		_anim = transform.GetChild(0).GetComponent<Animator>();

		_messageobj.SetActive(false);

	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void onClick(){
	}

	/// <summary>
	/// An empty string hides the bubble. Any other text restarts the talk animation from time 0 and
	/// shows that text.
	/// </summary>
	void message( string text ){
		if (_messageobj != null)
		{
			if (text != string.Empty)
			{
				_anim.Play("bigkawazu_talk", 0, 0.0f);
				if (!_messageobj.activeSelf)
				{
					_messageobj.SetActive(true);
				}
				_text.text = text;
			}
			else
			{
				_messageobj.SetActive(false);
			}
		}
	}
}
