/*
 * Serializable records pair an index with a label, a unit and a runtime-only value.
 * bookkeepingplate.init writes one record into its direct children named "label" and "valuetext",
 * matched by name. Records whose index is bookkeepingid.maxfloor get special display rules that
 * depend on the all-clear flag in the saved game settings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class bookkeepingformat {
	public int index;
	public string label;
	public string unit;
	/// <summary>
	/// A private field without SerializeField is skipped by Unity's serializer, so the value is set
	/// only through setValue at runtime.
	/// </summary>
	private long value;
	public void setValue(long val) {
		this.value = val;
	}
	public long getValue() {
		return this.value;
	}
}

[Serializable]
public class bookkeepingdictionary {
	public List<bookkeepingformat> data;
}

public class bookkeepingplate : MonoBehaviour {
	private static Dictionary<string, int> ei;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Children with any other name are left untouched, and the same record can be applied again to
	/// refresh the texts.
	/// </summary>
	void init(bookkeepingformat bf) {
		string text;
		foreach(Transform t in this.transform) {
			switch(t.name) {
			case "label":
				switch((bookkeepingid)bf.index) {
				default:
					text = bf.label;
					break;
				// The max floor label gets a star once the all-clear flag is set.
				case bookkeepingid.maxfloor:
					text = bf.label;
					if(scenemanager.readrecord().m_gamesetting.flag.check(settingflag.flagval.allclear)) {
						text += "★";
					}
					break;
				}
				t.gameObject.GetComponent<Text>().text = text;
				break;
			case "valuetext":
				long val = bf.getValue();
				switch((bookkeepingid)bf.index) {
				default:
					break;
				case bookkeepingid.maxfloor:
					if(scenemanager.readrecord().m_gamesetting.flag.check(settingflag.flagval.allclear)) {
						// After an all-clear, the stored value is replaced by the full floor
						// count. For example, a stage max of 2 gives 3 × FLOORNUM. Otherwise the
						// stored value is shown plus one.
						val = (scenemanager.m_gametable.m_stagedist.getStageMax() + 1) * stagedistance.FLOORNUM;
					} else {
						val++;
					}
					break;
				}
				t.gameObject.GetComponent<Text>().text = val.ToString() + bf.unit;
				break;
			}
		}
	}
}
