/*
 * Keeps a vertical window of eight map blocks around the player's current block, each 15 units
 * tall, built from block prefabs listed in an XML area file. initMap loads that list, seeds Random
 * and fills the eight slots from bottom to top. setBlock then shifts the window one slot up or
 * down, destroying the block that drops out and building a new one at the other end. Each new
 * block has its parts thinned at random, may get wall decorations, and gets barricades at heights
 * held in a running counter. Static members reach the instance through _body, so Start must run
 * before any static call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class map : MonoBehaviour {

    private const int MAPBLOCKNUM = 8;
    public static bool m_bReady;       //! 初期化完了したかどうか
    public static int m_currentBlock = -1;       //! 現在マップ
    public static mapblocklist m_blockdic;
    public static List<mapblockelement> m_blocklist;

    /// <summary>
    /// Slot 0 holds the lowest block and slot MAPBLOCKNUM - 1 the highest; setBlock keeps that
    /// order while shifting.
    /// </summary>
    public static mapblockcontainer[] m_blockcontainer;  //! ブロック内容書き込み用
    /// <summary>
    /// Joint code at the end of the last block built on top; candidates for the next top block are
    /// looked up by it, so consecutive blocks fit together.
    /// </summary>
    private int _nextjoint; 
    /// <summary>
    /// Index of the next block to build on top; a block built with index t sits at y = (t - 1) *
    /// 15, so t = 5 gives y = 60.
    /// </summary>
    private int _topblock;
    /// <summary>
    /// Base spacing for the first barricade height and for the gap after a belt set.
    /// </summary>
    public float barricadeputcycle = 22.5f;   //! 障害物の配置間隔

    private int _lastblock;

    // staticシングルトン変数
    private static map _body = null;
    /// <summary>
    /// The y at which the next barricade goes; each block places whatever falls inside its own
    /// 15-unit span.
    /// </summary>
    private static float _nextBarricadeHeight;
    /// <summary>
    /// Block index and in-block offset that setCloudpos derives from a distance; decorate uses them
    /// to place the last decoration entry.
    /// </summary>
    private static int _cloudblock;
    private static float _cloudposy;

    private List<System.Collections.ArrayList> _mapLevel;
    
	// Use this for initialization
	void Start () {
        // Stored before initMap so that static methods such as setBlock can reach this instance.
        _body = this;
        initMap();
	}
	
	// Update is called once per frame
	void Update () {
    }

    void OnDestroy()
    {
        // Clears the statics so they no longer refer to blocks or data of this destroyed instance.
        m_blockdic = null;
        m_blocklist = null;
        m_blockcontainer = null;
        _body = null;
    }

    void createMap()
    {
    }

    // マップ
    void initMap()
    {
        // Selects the XML file: area 1 gives the resource name map/area01.
        int map_area = 1;
        
        // マップ情報生成
        m_blockcontainer = new mapblockcontainer[MAPBLOCKNUM];
        for (int i = 0; i < m_blockcontainer.Length; i++)
        {
            m_blockcontainer[i] = new mapblockcontainer();
        }
        // Starting at -3 puts the first block at y = -60, so the eight blocks cover y = -60 up to
        // 60, with block positions -4 to 3.
        _topblock = -3;     // ブロック初期値
        _nextjoint = 0;   // ブロック配置時の前後条件
        m_currentBlock = _topblock;        
        
        _nextBarricadeHeight = 30.0f;   // 障害物配置座標
        // With the default cycle of 22.5, the first barricade height becomes 30 plus a value from
        // 27.5 to 32.5.
        setNextBarricadeHeight(barricadeputcycle+5.0f, barricadeputcycle + 10.0f);

        //! 連結ブロックデータ初期化
        string filename = string.Format("map/area{0:D2}", map_area);
        m_blockdic = utility.XmlUtil.Deserialize<mapblocklist>(filename);
        m_blockdic.init(map_area);
        // Seeds the draw of the first block below; createBlock reseeds for each block from the
        // game seed plus the block index.
        Random.seed = gamemanager.m_randomseed;
        
        // ブロック生成
        int idx = gamedemo.m_isShortdemo ? Random.Range(1, 4) : 0;
        createBlock(ref m_blockcontainer[0], idx);
        
        for (int i = 1; i < MAPBLOCKNUM; i++ )
        {
            createBlock(ref m_blockcontainer[i]);
        }
        // After eight creations _topblock is already -3 + 8 = 5, the same value this assigns.
        _topblock = m_currentBlock + MAPBLOCKNUM;

        //! 初期化完了
        scenemanager.unsetInitFlag((int)gameinit.map);
    }

    //! ブロック生成
    public void createBlock(ref mapblockcontainer container, int idx = -1)
    { 
        // Reseeding with the game seed plus the block index makes the choice for a given index
        // repeatable; the seed read on entry is written back at the end.
        int oldseed = Random.seed;
        Random.seed = gamemanager.m_randomseed + _topblock;
        int block_no;
        if (idx < 0)
        {
            // Candidates are blocks whose joint fits _nextjoint at the current difficulty; one is
            // drawn at random, or index 0 is taken when there is only one.
            ArrayList list = m_blockdic.getBlockIndexList(_nextjoint, gamemanager.m_difficulty);
            int list_count = list.Count;
            int listno = (list_count > 1 ? Random.Range(0, list_count) : 0);
            block_no = (int)list[listno];
        }
        else
        {
            block_no = idx;
        }

        // ブロック構造体
        mapblockelement newblock = m_blockdic.data[block_no];
    
        // The chosen block's end becomes the joint that the next top block must match.
        _nextjoint = newblock.end;
        m_blockdic.checkSafeBlock(newblock, 2, 3, gamemanager.checkClearBlock(m_currentBlock, 10));   //! 安置対応
 
        // ブロック複製
        GameObject newobj = Instantiate(newblock.getPrefab()) as GameObject;
        // The name joins i, the block number, the block name and the build index, e.g.
        // i03_name_05.
        newobj.name = string.Format("i{0:D2}_{1:S}_{2:D2}", block_no, newblock.name, _topblock);
        newobj.transform.position = new Vector3(0, (_topblock*15) - 15, 0);
        newobj.transform.SetParent(this.transform);
        newobj.transform.eulerAngles = new Vector3(0, 180, 0);
        // Decorating runs before _topblock is incremented, so decorate compares _cloudblock
        // against this block's own index.
        decorateBlock(newobj, newblock.route);
        newobj.SetActive(true);

        // 複製ブロック情報をコンテナに格納
        container.blockobj = newobj;
        container.blockid = block_no;
        // Stores the position in 15-unit steps, e.g. y = 60 gives 4.
        container.blockpos = (int)(newobj.transform.position.y / 15);
        _topblock++;
        Random.seed = oldseed;
    }

    public void createBlockReverse(ref mapblockcontainer container)
    {
        int oldseed = Random.seed;
        Random.seed = gamemanager.m_randomseed + _topblock;

        // The new block joins below slot 0, so its joint comes from the front field of the current
        // bottom block. The next forward block then joins the end of the new top block.
        _nextjoint = getBackJoint();
        
        // Candidates for a block joining below are looked up by joint through
        // getReverseBlockIndexList, with no difficulty filter.
        int listcnt = m_blockdic.getReverseBlockIndexList(_nextjoint).Count;
        int listno  = (listcnt > 1 ?Random.Range(0, listcnt) : 0);
        int block_no = (int)m_blockdic.getReverseBlockIndexList(_nextjoint)[listno];
        _nextjoint = m_blockdic.data[m_blockcontainer[MAPBLOCKNUM - 1].blockid].end;
        mapblockelement newblock = m_blockdic.data[block_no];
        GameObject newobj = Instantiate(newblock.getPrefab()) as GameObject;
        newobj.name = string.Format("i{0:D2}_{1:S}_i{2:D2}", block_no, newblock.name, m_currentBlock);
        // m_currentBlock still holds the old value here, because setBlock updates it afterwards;
        // with current -2 the block lands at y = -60, position -4, one below the new current of
        // -3.
        newobj.transform.position = new Vector3(0, (m_currentBlock - 2) * 15, 0);
        newobj.transform.SetParent(this.transform);
        newobj.transform.eulerAngles = new Vector3(0, 180, 0);
        decorateBlock(newobj, newblock.route);
        newobj.SetActive(true);

        // 複製ブロック情報をコンテナに格納
        container.blockobj = newobj;
        container.blockid = block_no;
        container.blockpos = (int)(newobj.transform.position.y / 15);
        // The top block was destroyed, so the index of the next top build steps back by one.
        _topblock--;
        Random.seed = oldseed;
    }
    
    private int getBackJoint()
    {
        return m_blockdic.data[m_blockcontainer[0].blockid].front;
    }

    public static void setCloudpos(float dist)
    {
        // Splits a distance into a block index and an offset: 40 gives block 2 and offset 10.
        _cloudblock = (int)(dist / 15);
        _cloudposy = dist - _cloudblock * 15;
    }
    
    // ブロック削除
    public static void deleteBlock(mapblockcontainer container)
    {
        container.destroy();
    }
    
    // 障害物配置座標設定
    private void setNextBarricadeHeight(float min, float max)
    {
        _nextBarricadeHeight += Random.Range(min, max);
    }

    // マップ切り替え
    public static int setBlock(int block)
    {
        // Each call shifts the window by a single slot, whatever the gap between block and
        // m_currentBlock; an equal block changes nothing.
        if (m_currentBlock < block)
        {
            // Moving up: the bottom block is destroyed, each slot takes the contents of the one
            // above, and a new block is built into the top slot.
            Destroy(m_blockcontainer[0].blockobj);
            for (int i = 0; i < MAPBLOCKNUM - 1; i++)
            {
                m_blockcontainer[i].copy(m_blockcontainer[i + 1]);
            }
            _body.createBlock(ref m_blockcontainer[MAPBLOCKNUM - 1]);
            m_currentBlock = block;
        }
        else if( m_currentBlock > block)
        {
            // Moving down: the top block is destroyed, slots are copied from the top downwards (j
            // runs from 6 to 0) so that none is overwritten before it is read, and a block is
            // built below into slot 0.
            Destroy(m_blockcontainer[MAPBLOCKNUM - 1].blockobj);
            for (int i = 0; i < MAPBLOCKNUM - 1; i++)
            {
                int j = MAPBLOCKNUM - 2 - i;
                m_blockcontainer[j + 1].copy(m_blockcontainer[j]);
            }
            _body.createBlockReverse(ref m_blockcontainer[0]);
            m_currentBlock = block;
        }
        
        return m_currentBlock;
    }
    
    //! ブロック飾付け
    private void decorateBlock(GameObject blockobj, int route)
    {
        stripBlock(blockobj);
        // Route 7 gets no wall decoration, and barricade also returns at once for it.
        if (route < 7)
        {
            decorate(blockobj, route);
        }
        // Barricades are skipped while gamemanager.checkClearBlock returns true for the current
        // block with argument 10.
        if(!gamemanager.checkClearBlock( m_currentBlock, 10 ))
        { 
            barricade(blockobj, route);
        }
    }

    //! 壁面装飾配置
    private void decorate(GameObject blockobj, int route)
    {
        // Positions step from a random 0 to 4 by 3 to 5 units until they reach the block height of
        // 15.
        float pos = Random.Range(0, 4.0f);
        float bpos = blockobj.transform.position.y;

        for (; pos < 15.0f; )
        {
            int loopnum = 0;
            // funcargs is a struct filled in field by field; pos and scale are set here so that it
            // is fully assigned before SendMessage.
            decoration.funcargs arg;
            arg.pos = 0;
            arg.scale = 0.0f;

            // Only the block whose index equals a positive _cloudblock gets objects, one per step,
            // taken from the last decoration entry; _cloudposy is added to pos on each of those
            // steps.
            if (_cloudblock > 0 && _cloudblock == _topblock)
            {
                loopnum = 1;
            }
            for (int i = 0; i < loopnum; i++)
            { 
                int no = (m_blockdic.decorate.Count > 1 ? Random.Range(0, m_blockdic.decorate.Count - 1) : 0);
                mapdecorate newdeco;

                if (_cloudblock > 0 && _cloudblock == _topblock)
                {
                    newdeco = m_blockdic.decorate[m_blockdic.decorate.Count - 1];
                    pos += _cloudposy;
                }
                else
                {
                    newdeco = m_blockdic.decorate[no];
                }
                GameObject decoobj = Instantiate(newdeco.getPrefab()) as GameObject;
                decoobj.transform.SetParent(blockobj.transform);
                arg.y = pos + bpos;
                // The decoration component is added before SendMessage so that it can receive the
                // message named by newdeco.type.
                decoobj.AddComponent<decoration>();
                decoobj.SendMessage(newdeco.type, arg);
            }
            pos += Random.Range(3.0f, 5.0f);
        }
    }

    //! 障害物配置
    private void barricade(GameObject blockobj, int route)
    {
        // Loops while the next barricade height lies in this block's span [y, y + 15); each branch
        // advances the height, so the loop ends once the height passes the block.
        while (blockobj.transform.position.y <= _nextBarricadeHeight
                && blockobj.transform.position.y + 15 > _nextBarricadeHeight)
        {
            if (route == 7)
            {
                // A route 7 block gets no barricade, and the height is pushed one block further.
                _nextBarricadeHeight += 15.0f;
                return;
            }

            List<mapdecorate> barricades = m_blockdic.getBarricade();
            int num = Random.Range(0, 10);
            int loopnum = 0;
            // num runs from 0 to 9, so a normal draw places one barricade 6 times in 10 and none
            // otherwise.
            if (num >= 4)
            {
                loopnum = 1;
            }
            ArrayList lstHole = new ArrayList();
            // Lane i is open when bit 1 << i of route is clear; route 5 (binary 101), for example,
            // leaves only lane 1 open.
            for (int i = 0; i < 3; i++)
            {
                int j = 1 << i;
                if ((j & route) == 0)
                {
                    lstHole.Add(i);
                }
            }
            
            // ベルトセット
            if (gamemanager.checkLevelTable(levelobject.branchbelt) && lstHole.Count == 3 && Random.Range(0, 2) == 0)
            {   
                mapdecorate deco = barricades[0];
                // One of the three racks, numbered 0 to 2, stays empty, and the other two each get
                // three tiers at y + 6, y + 9 and y + 12, six objects in all.
                int rombno = Random.Range(0, 3);    // 出現しない隊列番

                decoration.funcargs arg;
                arg.scale = -1;

                // ベルトセット
                float height = blockobj.transform.position.y + 6;
                for (int i = 0; i < 3; i++)    //  racknum
                {
                    if (rombno == i) { continue; }
                    for (int j = 0; j < 3; j++)  //  tiernum
                    {
                        GameObject decoobj = Instantiate(deco.getPrefab()) as GameObject;
                        decoobj.name = deco.name;
                        decoobj.transform.SetParent(blockobj.transform);
                        arg.pos = i;
                        arg.y = height + (3.0f * j);
                        decoobj.AddComponent<decoration>();
                        decoobj.SendMessage(deco.type, arg);
                    }
                }

                // ベルトは2段に1個にする
                setNextBarricadeHeight(barricadeputcycle+10.0f, barricadeputcycle+13.0f);
            }
            // 通常
            else if (gamemanager.checkLevelTable(levelobject.branch) )
            {
                decoration.funcargs arg;
                arg.scale = -1;
                for (int i = 0; i < loopnum; i++)
                {
                    int no0 = barricades.Count;
                    int no = (no0 > 1 ? Random.Range(0, no0) : 0);
                    mapdecorate deco = barricades[no];
                    
                    GameObject decoobj = Instantiate(deco.getPrefab()) as GameObject;
                    decoobj.name = deco.name;
                    decoobj.transform.SetParent(blockobj.transform);
                    
                    int rand2 = (lstHole.Count>1 ? Random.Range(0, lstHole.Count) : 0);
                    // The barricade goes into a random open lane at the current barricade height.
                    arg.pos = (int)lstHole[rand2];
                    arg.y = _nextBarricadeHeight;
                    decoobj.AddComponent<decoration>();
                    decoobj.SendMessage(deco.type, arg);
                    
                }
                // A draw that places nothing moves the height on as well.
                setNextBarricadeHeight(15.0f, 25.0f);
            }
            // なし
            else
            {
                // When neither level entry is active, no barricade is placed, but the height still
                // moves on.
                setNextBarricadeHeight(15.0f, 25.0f);
            }
        }
    }

    // ブロック内パーツを抜き取り
    private void stripBlock(GameObject blockobj)
    {
        Transform parttrs = blockobj.transform.FindChild("parts");
        if (parttrs != null)
        {
            // Children of parts are visited from last to first; each one is kept with a chance of
            // 1 in 5 and destroyed otherwise.
            for (int i = parttrs.childCount - 1; i >= 0; i--)
            {
                if (Random.Range(0, 5) == 0) { continue; }
                Destroy(parttrs.GetChild(i).gameObject);
            }
        }
    }
    
    // 終了ブロックセット
    public static void gameclear()
    {
        // map子供を除去
        if (_body.transform.childCount > 0)
        {
            // Destroys every child of the map object, which includes the blocks, since createBlock
            // parents them to it.
            for (int i = _body.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(_body.transform.GetChild(i).gameObject);
            }
        }
    }

}
