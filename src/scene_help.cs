using UnityEngine;

/// <summary>
/// Help scene: the tutorial pages run on their own; the volume rows show the saved volumes.
/// </summary>
public class scene_help : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		scenemanager.sceneSet(sceneid.help, true);
		scenemanager.SetFadeSpeed(0.5f);
		scenemanager.setInitFlag(1 << (int)helpinit.scene);
	}

	// Update is called once per frame
	void Update ()
	{
		if(scenemanager.checkInitFlags(1 << (int)helpinit.scene) && scenemanager.readrecord() != null) {
			GameObject.Find("bgmvolume").SendMessage("set", scenemanager.readrecord().m_gamesetting.bgmvolume);
			GameObject.Find("sevolume").SendMessage("set", scenemanager.readrecord().m_gamesetting.sevolume);
			scenemanager.unsetInitFlag((int)helpinit.scene);
		}
	}
}
