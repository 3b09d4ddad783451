/*
 * Keeps this object across scene loads, initializes the ranking manager on start, and turns a
 * sign-in callback string into a login-wait signal.
 */
using UnityEngine;

public class RankingScoreManagerHelper : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        RankingScoreManager.m_Instance.Init();
    }

    //ログイン結果を知らせるCallback
    void OnSignInSucceeded(string msg)
    {
        // Both results set the same wait flag; any other string is ignored.
        if(msg == "true")
        {
            Debug.Log("*** Unity OnSignInSucceeded ***");
           scene_start.setLoginWait(true);
        }
        else if (msg == "false")
        {
            Debug.Log("*** Unity onSignInFailed ***");
           scene_start.setLoginWait(true);
        }
    }
}
