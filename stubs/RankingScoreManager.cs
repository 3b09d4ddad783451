// Stand-in for the sign-in service RankingScoreManager. There is no account service here: Init
// answers "false" on a later frame, by OnSignInSucceeded to the object named
// "RankingScoreManagerHelper", as a failed sign-in does.
using UnityEngine;

public class RankingScoreManager : MonoBehaviour
{
	static RankingScoreManager _instance;
	int _initframe = -1;

	public static RankingScoreManager m_Instance
	{
		get {
			if(_instance == null) {
				GameObject obj = new GameObject("RankingScoreManager");
				DontDestroyOnLoad(obj);
				_instance = obj.AddComponent<RankingScoreManager>();
			}
			return _instance;
		}
	}

	public void Init()
	{
		_initframe = Time.frameCount;
	}

	void Update()
	{
		if(_initframe >= 0 && Time.frameCount > _initframe) {
			_initframe = -1;
			GameObject.Find("RankingScoreManagerHelper").SendMessage("OnSignInSucceeded", "false");
		}
	}
}
