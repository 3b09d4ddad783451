/*
 * Holds persisted player settings: volumes, character, level, experience, a settingflag bit mask,
 * and a start position packed into one int.
 */
using UnityEngine;


[System.Serializable]
public class settingflag
{
    /// <summary>
    /// Each value is a distinct bit, so several flags can be held in m_flag at once.
    /// </summary>
    public enum flagval
    {
        releasekanikama = 0x1,  //蟹釜開放
        enablekanikama = 0x2,  //蟹釜移動中
        stageclear = 0x4,  //ステージクリア
        allclear = 0x8,  //全クリア
        firstplay = 0x10,  //初回プレイ
        mailmark = 0x20,
        firsttaro = 0x40,
    }
    /// <summary>
    /// Replaces the whole mask, while set and unset change one bit each.
    /// </summary>
    public void let(int val)
    {
        m_flag = val;
    }
    public void set(flagval flag)
    {
        m_flag |= (int)flag;
    }
    public void unset(flagval flag)
    {
        m_flag &= ~(int)flag;
    }
    public bool check(flagval flag)
    {
        return ((m_flag & (int)flag) != 0);
    }
    public int m_flag;
}
[System.Serializable]
public class gamesetting
{
    public float bgmvolume = 0.7f;      //bgm音量
    public float sevolume = 0.7f;       //se音量
    public int characterid;             //使用キャラ
    public long nextlogintime;          //次回ガチャログイン
    public int level;                   //レベル
    public settingflag flag;            //フラグ
    public int startinfo;               //開始情報
    public int gameovercount;           //ゲームオーバーした回数

    public long exp;//次レベルまで経験値


    public gamesetting(){
        flag = new settingflag();
    }

    //開始情報返却
    public void getstartinfo( ref int lastblock , ref int lastenv)
    {
        lastblock = startinfo & 0xffff;
        lastenv = (startinfo >> 0x10)&0xffff;
    }
    //開始情報設定
    public void setstartinfo(int lastblock , int lastenv)
    {
        // Block goes in the low 16 bits and environment in the high 16 bits. Block 5 and env 2
        // give 5 | 131072 = 131077, which getstartinfo splits back into 5 and 2. The pair
        // round-trips only while lastblock fits in 16 bits.
        startinfo = lastblock | (lastenv<<0x10);
    }
}
