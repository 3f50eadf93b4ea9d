using UnityEngine;

/// <summary>
/// Facebook ログイン画面を開く直前の準備。この版ではログイン開始を記録するだけ。
/// </summary>
public static class FBCFlatLogin {

	public static void ReadyLogin() {
		Debug.Log("FBCFlatLogin.ReadyLogin");
	}
}
