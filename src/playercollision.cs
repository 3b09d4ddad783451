/*
 * Offsets this collider to follow the character's jump and turns trigger contacts into game
 * events. Touching a map object costs a barrier or kills the player, and standing on a slip
 * surface sets the slip hit flag until the player leaves it.
 */
using UnityEngine;
using XInputDotNetPure;

public class playercollision : MonoBehaviour
{
    Transform _animationtrs;
    bool bSetupcomplete;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // セットアップが終わってない場合処理
        if (!bSetupcomplete)
        {
            // The character may not exist yet, so setup retries each frame until playerroot
            // returns its transform; the animated node is the first child of its first child.
            if (_animationtrs == null)
            {
                Transform characterTrs = playerroot.getCharacterTransform();
                if (characterTrs != null)
                {
                    _animationtrs = characterTrs.GetChild(0).GetChild(0);
                }
            }
            if (_animationtrs != null)
            {
                bSetupcomplete = true;
            }
        }
        else if (gamemanager.m_playerroot.getState() == playerstate.jump)
        {
            // During a jump, the node's local height is applied as a negative local z, so a height
            // of 1.2 gives z = -1.2; otherwise the collider stays at the origin.
            transform.localPosition = new Vector3(0.0f, 0.0f, -_animationtrs.localPosition.y);
        }
        else
        {
            transform.localPosition = Vector3.zero;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // 障害物
        if (col.CompareTag("map") && !gamemanager.checkConditionFlag(conditionflag.disablemaphit))
        {
            // An active barrier absorbs the hit first, then autoBarrier is tried, and the player
            // dies only when both fail.
            if (gamemanager.checkConditionFlag(conditionflag.barrier))
            {
                itemmanager.barrierDamage();
                soundmanager.sePlay((int)gameseid.barrierdamage, soundchannelid.oneshot);
            }
            else if (itemmanager.autoBarrier())
            {
                itemmanager.barrierDamage();
                soundmanager.sePlay((int)gameseid.barrierdamage, soundchannelid.oneshot);
            }
            else
            {
                gamemanager.m_playerroot.setDead();
            }
        }
    }

    void OnTriggerStay(Collider col)
    {
        // 坂道床にいるか
        if (col.CompareTag("slip") && !gamemanager.checkConditionFlag(conditionflag.disableslip))
        {
            // No slip flag is set while jumping.
            if (gamemanager.m_playerroot.getState() != playerstate.jump)
            {
                playerroot.operateHitFlag(playerhit.slip, hitoperation.set);
            }
        }
    }

    // 出たり入ったりの判定
    void OnTriggerExit(Collider col)
    {
        // 障害物
        if (col.CompareTag("map"))
        {
        }
        else   // 以外の場合は、滑り床とみなす
        if (col.CompareTag("slip"))
        {
            // Leaving a slip surface also clears the slipcancel condition.
            playerroot.operateHitFlag(playerhit.slip, hitoperation.clear);
            gamemanager.unsetConditionFlag(conditionflag.slipcancel);
        }
    }
}
