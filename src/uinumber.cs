/*
 * Draws a non-negative integer with digit sprites. setImage fills one sprite table shared by every
 * instance. init clones the first child into one Image per digit and shows the starting value.
 * setVal clamps the value, splits it into digits, hides leading zeros and lays the digits out. An
 * optional sibling label, set with setlabel, is pushed aside by the drawn width whenever the digit
 * count changes.
 */
using UnityEngine;
using UnityEngine.UI;
public class uinumber : MonoBehaviour
{
    //配置ID
    public enum alignid
    {
        left,
        center,
        right,
    };
    //フラグ
    public enum flag
    {
        none = 0,
        zeropadding=1,
    }
    //パターン種
    public enum pattype
    {
        type1,
        max
    };
    pattype _type;

    Image[] _images;
    public struct setting
    {
        public int keta;
        public alignid align;
        public pattype type;
        public float space; 
        public setting(int _keta )
        {
            keta = _keta;
            align = alignid.center;
            type = pattype.max;
            space = 0;
        }
     }
    setting _setting;

    //パターンデータ
    static Sprite[][] _pattern;
    int _curketa;
    //align補正系
    float _labeldir;
    RectTransform _labeltrs;
    Vector2 _labelpos;
    float imagewidth;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public static void setImage(Sprite[] spritelist )
    {
        // Each pattern takes the first ten sprites, indexed by digit, so spritelist needs at least
        // ten entries. pattype has one entry below max, so one pattern is built.
        int patternmax = 10;
        _pattern = new Sprite[(int)pattype.max][];
        for (int j = 0; j < (int)pattype.max; j++)
        {
            _pattern[j] = new Sprite[patternmax];
            for (int i = 0; i < patternmax; i++)
            {
                _pattern[j][i] = spritelist[i];
            }
        }
        return;
    }

    public void init(setting settingdata, long initval)
    {
        _setting = settingdata;
        var keta = _setting.keta;
        _images = new Image[keta];
        var fcnt = 1;
        GameObject child;
        // _images[0] is the ones digit, and the clones are named num10, num100 and so on for the
        // higher places.
        var org = transform.GetChild(0).gameObject;
        _images[0] = org.GetComponent<Image>();
        _setting.type = pattype.type1;
        for (int i = 1; i < _setting.keta; i++)
        {
            fcnt *= 10;
            child = GameObject.Instantiate(org);
            child.name = "num" + fcnt;
            child.transform.SetParent(transform);
            child.transform.localPosition = org.transform.localPosition;
            child.transform.localRotation = org.transform.localRotation;
            child.transform.localScale = org.transform.localScale;
            _images[i] = child.GetComponent<Image>();
        }
        // -1 never matches a real digit count, so the first setVal also syncs the label.
        _curketa = -1;
        setVal(initval);
    }
    //設定
    public void setVal(long val)
    {
        long digit = 1;
        int[] number = new int[_setting.keta];
        // With keta 3, maxval is 999, so 1234 shows as 999 and negative values show as 0.
        long maxval = (long)System.Math.Pow(10, _setting.keta) - 1;
        //オーバーフローの時は最大値
        if (maxval < val)
        {
            val = maxval;
        }
        else if (0 > val)
        {
            val = 0;
        }
        for (int i = 0; i < _setting.keta; i++)
        {
            // For 42 with keta 3, this gives number = {2, 4, 0}, ones digit first.
            number[i] = (int)(val % (digit * 10) / digit);
            digit *= 10;
        }

        //パターンイメージ設定
        //空文字は回避
        bool ssw = true;
        int len = _setting.keta;
        var patterns = _pattern[(int)_setting.type];
        for (int i = _setting.keta - 1; i >= 0; i--)
        {
            // Zeros are hidden from the top down until the first non-zero digit, and the ones
            // digit always shows, so 0 draws a single "0". For 42, index 2 is hidden and len
            // becomes 2.
            if (ssw && number[i] == 0 && i > 0)
            {
                _images[i].gameObject.SetActive(false);
                _images[i].sprite = null;
                len--;
            }
            else
            {
                ssw = false;
                _images[i].gameObject.SetActive(true);
                _images[i].sprite = patterns[number[i]];
            }
        }

        //座標調整
        float width = patterns[0].rect.width + _setting.space;
        imagewidth = patterns[0].rect.width;
        float basepos = 0f;
        RectTransform plane = (RectTransform)_images[0].gameObject.transform;
        switch (_setting.align)
        {
            case alignid.left: basepos = 0; break;
            // Starts half of the extra width to the left, so the group centres on 0.
            case alignid.center: basepos = (width - width * len) / 2; break;
            // Starts len - 1 widths left of the ones digit's current x, so the ones digit stays
            // put and higher digits grow leftward.
            case alignid.right: basepos = -(width * (len - 1)) + plane.anchoredPosition.x; break;       //numにサイズを持たせる必要あり
        }

        // Visible digits are placed left to right from the highest place, one width apart. Hidden
        // digits have a null sprite and keep their old position.
        for (int i = _setting.keta - 1; i >= 0; i--)
        {
            if (_images[i].sprite != null)
            {
                var trs = (RectTransform)_images[i].gameObject.transform;
                trs.anchoredPosition = new Vector2(basepos, 0);
                trs.anchoredPosition3D = new Vector3(basepos, 0, 0);
                basepos += width;
            }
        }

        //ケタが違ってたら更新
        if (_curketa != len)
        {
            // Stores the span from the first to the last digit, which sets the label offset.
            imagewidth = ((len - 1) * width);
            //ラベル同期
            if (_labeltrs != null)
            {
                updatelabel();
            }
        }
        _curketa = len;
    }

    //色変更
    public void setColor(Color color)
    {
        foreach (Image image in _images)
        {
            image.color = color;
        }
    }
    //ラベル表示設定
    public void setlabel(string label,float dir)
    {
        _labeltrs = (RectTransform)transform.parent.FindChild(label);
        _labeldir = dir;
        _labelpos = _labeltrs.anchoredPosition;
        updatelabel();
    }

    //ラベル処理
    public void updatelabel()
    {
        // The label moves from its stored position by that span times dir. With dir 1, it shifts
        // right as digits are added.
        var adddistance = new Vector2(imagewidth * _labeldir, 0);
        _labeltrs.anchoredPosition = _labelpos + adddistance;
    }

}
