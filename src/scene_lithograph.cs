using UnityEngine;

/// <summary>
/// Lithograph scene: offers the pieces that the golden eggs held can buy, 20 eggs a piece.
/// </summary>
public class scene_lithograph : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		scenemanager.sceneSet(sceneid.lithograph, true);
		scenemanager.SetFadeSpeed(0.5f);
		scenemanager.setInitFlag(1 << (int)lithographinit.scene);
	}

	// Update is called once per frame
	void Update ()
	{
		if(scenemanager.checkInitFlags(1 << (int)lithographinit.scene) && scenemanager.readrecord() != null) {
			int pieces = scenemanager.readrecord().m_stockitem.getValue(stockitemid.egg) / 20;
			if(pieces > 0) {
				exchangedialog.activate(true, pieces);
			}
			scenemanager.unsetInitFlag((int)lithographinit.scene);
		}
	}
}
