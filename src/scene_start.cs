using UnityEngine;

public class scene_start : MonoBehaviour
{
	/// <summary>
	/// Only ever set to true here or by setLoginWait, so the scene waits until a successful login
	/// is reported.
	/// </summary>
	private static bool _serverresult;

	private void Start ()
	{
		//
		// シーンの生成
		//
		scenemanager.sceneSet (sceneid.start, true);

		scenemanager.SetFadeSpeed (0.5f);

		// The flag is static and outlives the scene, so it is cleared on every entry.
		_serverresult = false;

		//
		// フラグの設定
		//
		scenemanager.setInitFlag ((int)startinit.max);
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	private void Update ()
	{
		//
		// フェードが終了して、ロード終わってたら
		//
		if (!scenemanager.isFading () && _serverresult && scenemanager.checkInitFlags (1 << (int)startinit.scene) && scenemanager.readrecord () != null) {
			//
			// サーバーログインOK
			//
			scenemanager.unsetInitFlag ((int)startinit.scene);

			scenemanager.changeScene (sceneid.ci, 0.5f);
		}
	}

	/// <summary>
	/// サーバログイン完了の成否
	/// </summary>
	/// <param name="result">If set to <c>true</c> result.</param>
	public static void setLoginWait (bool result)
	{
		// A failed login is ignored and the scene keeps waiting for a later successful call.
		if (result) {
			_serverresult = true;
		}
	}
}
