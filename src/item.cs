/*
 * Controls one pickup in the game world. A collision with the player's item collider awards it,
 * and Update shrinks and destroys it once it is marked dead. Marking dead puts the rigidbody to
 * sleep and starts a 0.2-second shrink of the first child.
 */
using UnityEngine;

public class item : MonoBehaviour {
	const float DEADTIME = 0.2f;
	private float deadscale;
	private float starty = -1;
	private Material mat;

	public itemtype itemtype;
	private float _life;

	private float[] _helpertimer;

	private bool effectPlaying;

	// Use this for initialization
	void Start () {
		deadscale = 0;
	}
	
	// Update is called once per frame
	void Update () {

		// Nothing runs while time is paused.
		if (Time.timeScale > 0) {
			bool bDest = false;

			// -1 marks that the spawn height is not yet recorded.
			if (starty < 0) {
				starty = transform.position.y;
			}

			// Items more than 5 units below the player are destroyed this frame, without the
			// shrink.
			bool bPlayerat = this.transform.position.y < playerroot.getPosY () - 5;

			// An item also dies once it falls 20 units below its first recorded height.
			if (deadscale == 0 && starty - 20 > transform.position.y || bPlayerat) {
				dead ();
			}

			if (bPlayerat) {
				bDest = true;
			} else if (deadscale > 0.0f) {
				deadscale -= Time.deltaTime;
				if (deadscale <= 0 || bPlayerat) {	//スケールアニメ終了か、消える条件発生
					transform.GetChild(0).localScale = new Vector3 (0, 0, 0);
					if(!effectPlaying) {
						bDest = true;
					}
				} else {
					// Scale follows the remaining time; e.g. 0.1 s left of 0.2 gives 0.5.
					float f = deadscale / DEADTIME;
					transform.GetChild (0).localScale = new Vector3 (f, f, f);
				}
			} 

			if (bDest) {
				Destroy (gameObject);
			}
		}



	}

	void OnTriggerEnter(Collider other){

		if (other.gameObject.CompareTag ("itemcollision")) {		//プレイヤーとあたった
			// Collisions are ignored while disableitemhit is set; otherwise the item dies even for
			// types with no case below.
			if (!gamemanager.checkConditionFlag (conditionflag.disableitemhit)) {		//取得条件成立のとき

				switch (itemtype) {
				case itemtype.p_00:
					gamemanager.addItemCount (uiparameterid.coin, 1);
					itemeffect.create (itemeffetid.eff_p00);
					break;
				case itemtype.p_01:
					gamemanager.addItemCount (uiparameterid.mana, 1);
					itemeffect.create (itemeffetid.eff_p01);
					break;
				case itemtype.p_02:
					ui.getParameter (uiparameterid.egg).add (1);
					itemeffect.create (itemeffetid.eff_p02);
					break;
				case itemtype.h_00:
				case itemtype.h_04:
					itemmanager.setHelper (itemtype);
					break;
				}
				dead ();
			}
		} else if (other.gameObject.CompareTag ("map")) {
			dead ();
		}

	}

	void dead(){
		gameObject.GetComponent<Rigidbody> ().Sleep ();
		deadscale = DEADTIME;
	}

}
