/*
 * Turns trigger contact with objects tagged map into hit flags on playerroot, one direction per
 * collider, set while touching and cleared on exit.
 */
using UnityEngine;

public class maphit : MonoBehaviour
{

    playerhit m_hitno;

	// Use this for initialization
	void Start ()
    {
        // 該当方向のあたり判定
        switch (name)
        {
            case "lefthit":
                m_hitno = playerhit.left;
                break;
            case "righthit":
                m_hitno = playerhit.right;
                break;
            case "backhit":
                m_hitno = playerhit.down;
                break;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
	}

    // キャラクター衝突でフラグを立てる
    // GC.Alloc etc 0B
    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("map"))
        {
            playerroot.operateHitFlag(m_hitno, hitoperation.set);   //! あたり判定
        }
    }
    
    // キャラクターから離れるとフラグを元に戻す
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("map"))
        {
            playerroot.operateHitFlag(m_hitno, hitoperation.clear);       //! あたり判定
        }
    }
}
