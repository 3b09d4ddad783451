/*
 * Binds the in-game HUD. uiparameter pairs a long value with a uinumber display so that set and
 * add update both. ui.Start builds one uiparameter per uiparameterid, binds seven of them to named
 * objects, caches the helper icon and gauge roots, then clears the gameinit.ui flag. Static
 * methods let other code reach the parameters and show, hide, fill or fire helper icons and gauges
 * by itemtype.
 */
using UnityEngine;

public class uiparameter
{
    long value;
    uinumber numobj;

    /// <summary>
    /// keta is the display's digit count. objname must name an existing object that carries a
    /// uinumber.
    /// </summary>
    public void init(string objname, long initval, int keta, uinumber.alignid align, float space = 0)
    {
        var setting = new uinumber.setting(keta);
        setting.align = align;
        setting.space = space;
        value = initval;
        numobj = GameObject.Find(objname).GetComponent<uinumber>();
        numobj.init(setting, value);
    }
    public long set(long val)
    {
        value = val;
        numobj.setVal(val);
        return value;
    }
    public long get()
    {
        return value;
    }
    /// <summary>
    /// The running total is kept here, while the display clamps what it shows.
    /// </summary>
    public long add(long addval)
    {
        value += addval;
        numobj.setVal(value);
        return value;
    }
    public void color(Color color)
    {
        numobj.setColor(color);
    }
    public void label(string labelname, float dir)
    {
        numobj.setlabel(labelname, dir);
    }
}
public class ui : MonoBehaviour
{
    public Sprite[] sprites;
    static Transform _helpericon;
    static Transform _helpergauge;
    static uiparameter[] _parameter;
    static helpericon[] _barriericonscript;

    void Start()
    {
        uinumber.setImage(sprites);
        // Every id gets an object, but only the ids initialised below have a display. Any other id
        // needs init before set or add.
        _parameter = new uiparameter[(int)uiparameterid.max];
        for (int i = 0; i < (int)uiparameterid.max; i++)
        {
            _parameter[i] = new uiparameter();
        }
        _parameter[(int)uiparameterid.coin].init("count1num", 0, 3, uinumber.alignid.left, -8);
        _parameter[(int)uiparameterid.mana].init("count2num", 0, 3, uinumber.alignid.left, -8);
        _parameter[(int)uiparameterid.egg].init("count3num", 0, 3, uinumber.alignid.left, -8);
        _parameter[(int)uiparameterid.floor].init("areanum", 0, 4, uinumber.alignid.left, -8);
        _parameter[(int)uiparameterid.crimbdist].init("crimbdistnum", 0, 10, uinumber.alignid.right, 0);
        _parameter[(int)uiparameterid.distcountdown].init("distcountdown", 0, 13, uinumber.alignid.right, -8);
        _parameter[(int)uiparameterid.level].init("levelnum", 0, 3, uinumber.alignid.left, -8);
        // The floor display carries the sibling label "sou", which shifts right as the number
        // gains digits.
        _parameter[(int)uiparameterid.floor].label("sou",1);                                     //Layを拡張したので親ごと動かす

        _helpericon = GameObject.Find("helpericon").transform;
        _helpergauge = GameObject.Find("helpergauge").transform;
        // Only the first two icons get scripts; AutobarrierExec indexes them by helperno - h_00.
        _barriericonscript = new helpericon[2];
        for( int i=0;i<2;i++ ){
            _barriericonscript[i] = _helpericon.GetChild(i).GetComponent<helpericon>();
        }

        scenemanager.unsetInitFlag((int)gameinit.ui);
    }

    // Update is called once per frame
    void Update()
    {
    }

    static public uiparameter getParameter(uiparameterid id )
    {
        return _parameter[(int)id];
    }

    //ヘルパーアイコンのインデックス
    static public int getHelperIconIndex(itemtype helperno)
    {
        // Maps helper types to icon children: h_00 to 0, h_01 to 1 and h_03 to 2. Any other type
        // gives -1, so callers must pass one of these three.
        int index = -1;
        switch (helperno)
        {
            case itemtype.h_00: index = 0; break;
            case itemtype.h_01: index = 1; break;
            case itemtype.h_03: index = 2; break;
        }
        return index;
    }
    /*
     * アイコン切り替え
     */
    static public void helperIcon(itemtype helperno, bool sw )
    {
        // move(true) slides the icon in and reloads its count; move(false) slides it out.
        _helpericon.GetChild(getHelperIconIndex(helperno)).SendMessage("move", sw);
    }

    /*
     * ゲージ切り替え
     */
    static public void helperGauge(itemtype helperno, bool sw )
    {
        // Gauge children follow itemtype offset by h_00: h_00 maps to child 0.
        var index = helperno - itemtype.h_00;
        _helpergauge.GetChild(index).gameObject.SetActive(sw);
    }

    //表示中なら比率を設定する
    static public void helperGaugeRatio(itemtype helperno, float val)
    {
        var index = helperno - itemtype.h_00;
        var gauge = _helpergauge.GetChild(index).gameObject;
        if (gauge.activeSelf)
        {
            gauge.SendMessage("setRatio", val);
        }
    }
    /*
     * ヘルパー起動
     */
    static public bool AutobarrierExec(itemtype helperno)
    {
        bool sw = false;
        // Only two scripts are stored, so helperno - h_00 must be 0 or 1.
        if (_barriericonscript[helperno - itemtype.h_00].m_lastnum > 0)
        {
            _helpericon.GetChild(getHelperIconIndex(helperno)).SendMessage("onIconClick");
            // Returns true whenever a use was left, even if onIconClick's condition check then
            // declines it.
            sw = true;
        }
        return sw;
    }

    //ヘルパーアイコン初期化
    static public void helpericonstart()
    {
        foreach (Transform icon in _helpericon)
        {
            // Each icon shows itself only if its stock in the save record is above zero.
            icon.SendMessage("wakeup");
        }
    }
}
