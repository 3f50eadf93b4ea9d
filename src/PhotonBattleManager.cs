/*
 * Gives the battle side one way to back out before a match starts: CancelGame only passes the call
 * on to PhotonMatchingManager.CancelMatching.
 */
using UnityEngine;

/// <summary>
/// Photon の対戦。始まる前のキャンセル。
/// </summary>
public class PhotonBattleManager : MonoBehaviour {

	private static PhotonBattleManager manager;

	public static PhotonBattleManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<PhotonBattleManager>();
		}
		return manager;
	}

	/// <summary>
	/// 相手探しをやめて部屋を出る
	/// </summary>
	public void CancelGame() {
		PhotonMatchingManager.Instance().CancelMatching();
	}
}
