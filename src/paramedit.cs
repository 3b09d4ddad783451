/*
 * Lets the player view and edit ten values in the saved record through an on-screen panel. onClick
 * shows the panel and clears bInit. The next Update copies the record into val, binds each
 * button's Text and the cursor, and resets the step to 1. setindex picks a row, setaddval picks
 * the step, and setval adds or subtracts that step, clamped to the row's min and max. closewindow
 * writes all ten values back to the record, while savereset wipes PlayerPrefs and loads and saves
 * a record again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class paramedit : MonoBehaviour
{
	long[] val;
	/// <summary>
	/// Per-row upper bounds, in the same order as readsave: row 1 is the 1-based level, row 2 is
	/// the 1-based max floor, and rows 3 to 9 are stock items.
	/// </summary>
	long[] max = {9874403810, 150, 840, 990, 990, 990, 990, 99999999, 99999999, 999};
	long[] min = { (long)gamemanager.cleardistance_initialize, 1, 1, 0, 0, 0, 0, 0, 0, 0};

	int _idx;
	int _keta;
	
	/// <summary>
	/// True means there is nothing to load. onClick sets it false so that Update reloads the values
	/// once, and it is then set true again.
	/// </summary>
	bool bInit = true;

	Transform _cursor;
	Transform _buttonroot;
	Text[] _text;
	GameObject _editscreen;

	long addval = 1;
	Text _addvaltext;

	// Use this for initialization
	void Start ()
	{
		val = new long[max.Length];
		_text = new Text[max.Length];
		// The edit screen is the second child of this object's parent.
		_editscreen = transform.parent.GetChild(1).gameObject;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
		if(scenemanager.readrecord() != null && !bInit) {
			readsave();
			_cursor = GameObject.Find("paramcursor").transform;
			_buttonroot = GameObject.Find("valuebutton").transform;
			for(int i = 0;i < _buttonroot.childCount;i++) {
				_text[i] = _buttonroot.GetChild(i).GetChild(0).gameObject.GetComponent<Text>();
				updatetext(i);
			}
			setindex(0);
			_addvaltext = GameObject.Find("addvaltext").GetComponent<Text>();
			_keta = 0;
			// With _keta just reset to 0, a change of 0 gives a step of 10^0 = 1.
			setaddval(0);
			bInit = true;
		}
	}

	void updatetext(int idx)
	{
		_text[idx].text = val[idx].ToString();
	}

	/// <summary>
	/// keta is a change to the exponent, not a new exponent. The exponent is kept between 0 and 11
	/// and the step is 10 to that power; for example, exponent 2 plus 1 gives 3 and a step of 1000.
	/// </summary>
	public void setaddval(int keta)
	{
		_keta += keta;
		
		if(_keta > 11) 
			_keta = 11;
		
		if(_keta < 0) 
			_keta = 0;
		
		addval = (long)Math.Pow(10,_keta);
		_addvaltext.text = addval.ToString();
	}

	public void setindex(int idx)
	{
		_idx = idx;

		var _cursorbutton = _buttonroot.GetChild(idx);
		_cursor.SetParent(_cursorbutton);
		_cursor.position = _cursorbutton.position;
		// The cursor is parented to the chosen row's button, then placed 120 units to its left in
		// local space.
		_cursor.localPosition = new Vector3(-120,0,0);
	}

	public void setval(int _val)
	{
		// _val gives the sign and number of steps. For example, row 1 at 148 with a step of 10 and
		// _val 1 gives 158, which is clamped to 150.
		val[_idx] += addval * _val;
		
		if(val[_idx] > max[_idx])
			val[_idx] = max[_idx];
		
		if(val[_idx] < min[_idx])
			val[_idx] = min[_idx];

		updatetext(_idx);
	}

	public void readsave()
	{
		val[0] = scenemanager.readrecord().m_bookkeeping.getValue((int)bookkeepingid.growth);
		// Level and max floor are stored 0-based and shown 1-based; applysave subtracts the 1
		// again.
		val[1] = scenemanager.readrecord().m_gamesetting.level + 1;
		val[2] = scenemanager.readrecord().m_bookkeeping.getValue((int)bookkeepingid.maxfloor) + 1;
		val[3] = scenemanager.readrecord().m_stockitem.getValue(stockitemid.nbarrier);
		val[4] = scenemanager.readrecord().m_stockitem.getValue(stockitemid.hbarrier);
		val[5] = scenemanager.readrecord().m_stockitem.getValue(stockitemid.wing);
		val[6] = scenemanager.readrecord().m_stockitem.getValue(stockitemid.maseki);
		val[7] = scenemanager.readrecord().m_stockitem.getValue(stockitemid.coin);
		val[8] = scenemanager.readrecord().m_stockitem.getValue(stockitemid.mana);
		val[9] = scenemanager.readrecord().m_stockitem.getValue(stockitemid.egg);
	}

	public void applysave()
	{
		scenemanager.writerecord().m_bookkeeping.setValue((int)bookkeepingid.growth, val[0]);
		scenemanager.writerecord().m_gamesetting.level = (int)val[1] -1;
		// Experience is taken from the level table entry for the chosen level; the row-1 minimum
		// of 1 keeps that index at 0 or above.
		scenemanager.writerecord().m_gamesetting.exp = scenemanager.m_gametable.m_level.data[(int)val[1] -1].exp;
		scenemanager.writerecord().m_bookkeeping.setValue((int)bookkeepingid.maxfloor, val[2] -1);
		scenemanager.writerecord().m_stockitem.setValue(stockitemid.nbarrier, (int)val[3]);
		scenemanager.writerecord().m_stockitem.setValue(stockitemid.hbarrier, (int)val[4]);
		scenemanager.writerecord().m_stockitem.setValue(stockitemid.wing, (int)val[5]);
		scenemanager.writerecord().m_stockitem.setValue(stockitemid.maseki, (int)val[6]);
		scenemanager.writerecord().m_stockitem.setValue(stockitemid.coin, (int)val[7]);
		scenemanager.writerecord().m_stockitem.setValue(stockitemid.mana, (int)val[8]);
		scenemanager.writerecord().m_stockitem.setValue(stockitemid.egg, (int)val[9]);
	}

	public void closewindow()
	{
		applysave();
		_editscreen.SetActive(false);
	}

	public void savereset()
	{
		if(scenemanager.readrecord() != null) {
			// The reset runs only when a record is loaded, but the panel is hidden either way.
			PlayerPrefs.DeleteAll();
			scenemanager.m_savedata = record.load();
			record.save(scenemanager.m_savedata);
		}

		_editscreen.SetActive(false);
	}

	public void onClick()
	{
		_editscreen.SetActive(true);
		bInit = false;
	}
}
