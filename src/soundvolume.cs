using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lights a row of ten dots to show a volume level.
/// </summary>
public class soundvolume : MonoBehaviour
{
	public Sprite pat_on;	// 画像:ON
	public Sprite pat_off;	// 画像:OFF

	Image[] volumeimage;//ボリュームのDOT

	// Use this for initialization
	void Start ()
	{
		// 位置発見
		Transform obj = transform.FindChild ("base").FindChild ("value");
		volumeimage = new Image[10];
		// Needs exactly ten children under base/value, each holding an Image, in dot order.
		for (int i = 0; i < 10; i++) {
			volumeimage [i] = obj.GetChild (i).gameObject.GetComponent<Image> ();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnDestroy ()
	{
		volumeimage = null;
	}

	void set (float volume)
	{
		//説明：ドットのON/OFFを設定
		int cnt = Mathf.RoundToInt (volume * 10);
		for (int i = 0; i < 10; i++) {
			volumeimage [i].sprite = (cnt > i) ? pat_on : pat_off;
		}
	}
}
