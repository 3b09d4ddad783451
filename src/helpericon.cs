/*
 * Runs one helper item button that slides in from the right, shows up to five stock pips and
 * spends one stock per click. Start maps stockid to a condition flag, an item type and a pip
 * count, then parks the icon off screen. ui calls move and sends wakeup and onIconClick by name.
 * move(true) reads the saved stock, and each use writes one less back to the record before handing
 * the item to itemmanager.
 */
using UnityEngine;
using UnityEngine.UI;

public class helpericon : MonoBehaviour {

    Text _text;
    float _orgx;
    const float _hidex = 320;
    public stockitemid stockid;

    conditionflag _flag;
    itemtype _itemtype;

    Transform _counttrs;    //カウント表示
    int _countnum;          //最大数
    public int m_lastnum;   //残数
    Image[] _countimage;    //イメージ格納

	// Use this for initialization
	void Start ()
    {
        _text = transform.GetChild(0).GetComponent<Text>();
        _orgx = transform.localPosition.x;

        // Only these three ids are mapped. Any other id leaves the count at 0, so every pip is
        // hidden.
        switch(stockid){
            case stockitemid.nbarrier:
                _flag = conditionflag.usehelper0;
                _itemtype = itemtype.h_00;
                _countnum = 5;
                break;
            case stockitemid.hbarrier:
                _itemtype = itemtype.h_01;
                _flag = conditionflag.usehelper1;
                _countnum = 5;
                break;
            case stockitemid.wing:
                _itemtype = itemtype.h_03;
                _flag = conditionflag.usehelper3;
                _countnum = 1;
                break;
        }
        _countimage = new Image[_countnum];
        _counttrs = transform.FindChild("count");
        //必要な数だけ表示する
        for (int i = 0; i < 5; i++)
        {
            if (_countnum <= i)
            {
                _counttrs.GetChild(i).gameObject.SetActive(false);
            }
            else {
                _countimage[i] = _counttrs.GetChild(i).gameObject.GetComponent<Image>();
            }
        }
        // Starts hidden at local x = 320.
        var pos = transform.localPosition;
        pos.x = _hidex;
        transform.localPosition = pos;
	}
	
	// Update is called once per frame
	void Update () {
	}

    //座標系は相対
    public void move(bool sw)
    {
        // The shown target is the original x and the hidden target is 320 to its right. The
        // running tween is stopped first so that two moves never run at once.
        float posx = _orgx + (sw ? 0 : _hidex );
        iTween.Stop(this.gameObject);
        iTween.MoveTo(this.gameObject, iTween.Hash(
            "x", posx,
            "islocal", true,
            "speed", 200.0f
        ));
        
        //show
        if (sw)
        {
            setCount(scenemanager.readrecord().m_stockitem.getValue(stockid));
        }
    }
    //カウントを設定する
    void setCount(int val )
    {
        // The shown count is capped at the pip count: with 7 in stock and 5 pips, m_lastnum is 5.
        m_lastnum = val > _countnum ? _countnum : val;  //周知上限はstockitemidの上限でよい
        for (int i = 0; i < _countnum; i++)
        {
            // Pips below the count are drawn full white, and the rest at half brightness and half
            // alpha.
            float col = i < val ? 1 : 0.5f;
            _countimage[i].color = new Color(col, col, col, col);
        }
    }

    bool decCount()
    {
        bool ans = false;
        if (m_lastnum > 0)
        {
            m_lastnum--;
            //スタックも削除
            scenemanager.writerecord().m_stockitem.addValue(stockid, -1);
            ans = true;
            for (int i = 0; i < _countnum; i++)
            {
                float col = i < m_lastnum ? 1 : 0.5f;
                _countimage[i].color = new Color(col, col, col, col);
            }
        }
        return ans;
    }

    //クリック
    public void onIconClick()
    {
        //通常プレイ＋停止中ではないこと
        if (!gamemanager.checkConditionFlag(_flag | conditionflag.clear | conditionflag.dead) && m_lastnum>0)
        {
            decCount();
            itemmanager.setHelper(_itemtype, -1f);
        }
        // Once the last use is spent, the icon slides back out.
        if (m_lastnum == 0)
        {
            move(false);
        }
    }

    void wakeup()
    {
        if (scenemanager.readrecord().m_stockitem.getValue(stockid) > 0)
        {
            ui.helperIcon(_itemtype, true);
        }
    }
}
