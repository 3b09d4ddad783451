using UnityEngine;

/// <summary>
/// Letter scene: a plate for each letter held, the unread ones swinging, and a letter's text shown
/// when it is clicked.
/// </summary>
public class scene_letter : MonoBehaviour
{
	/// <summary>
	/// Received letters copy this rotation every frame.
	/// </summary>
	public static Vector3 m_rotate;

	public Sprite[] numbersprites;

	static letterdictionary _dict;

	// Use this for initialization
	void Start ()
	{
		scenemanager.sceneSet(sceneid.letter, true);
		scenemanager.SetFadeSpeed(0.5f);
		scenemanager.setInitFlag(1);
		m_rotate = Vector3.zero;
		_dict = utility.XmlUtil.Deserialize<letterdictionary>("letter");
	}

	// Update is called once per frame
	void Update ()
	{
		if(scenemanager.checkInitFlags(1) && scenemanager.readrecord() != null) {
			createLetters();
			scenemanager.unsetInitFlag(0);
		}
		m_rotate.z = Mathf.Sin(Time.time * 4.0f) * 10.0f;
	}

	void createLetters()
	{
		letterstatus letters = scenemanager.readrecord().m_letter;
		Transform root = GameObject.Find("letterlist").transform;
		Object prefab = Resources.Load("Prefabs/letter/letter");
		for(int i = 0; i < letterstatus.lettermax; i++) {
			if(letters.get(i) != letterstatusid.notown) {
				letterobj.setupparam param;
				param.numbersprites = numbersprites;
				param.idx = i;
				param.letterno = i + 1;
				param.status = letters.get(i);
				GameObject obj = Instantiate(prefab) as GameObject;
				obj.transform.SetParent(root);
				obj.SendMessage("init", param);
			}
		}
	}

	/// <summary>
	/// Shows the text of letter no; once no new letter is left, the record button's mail mark goes.
	/// </summary>
	public static void onLetterClick(int no)
	{
		letterwindow.disp(_dict.data.Find(d => d.index == no).text);
		if(!scenemanager.readrecord().m_letter.checkNewLetter()) {
			scenemanager.setRecordButtonMark(false);
		}
	}
}
