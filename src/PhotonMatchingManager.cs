using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 対戦相手探し。ランダム対戦は空いている部屋に入るか部屋を作って待ち、WaitTime 秒たっても誰も来なければ
/// CPU と対戦する。フレンド対戦は二人の ID の部屋を作り、フレンドが来るまで待つ。観戦する部屋の一覧と入退室も。
/// </summary>
public class PhotonMatchingManager : MonoBehaviour {

	private static PhotonMatchingManager manager;

	public static PhotonMatchingManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<PhotonMatchingManager>();
		}
		return manager;
	}

	// 相手を待つ秒数。過ぎたら CPU
	public const float WaitTime = 5f;
	// 対戦相手の表示から対戦開始までの秒数
	public const float ShowEnemyTime = 3f;

	[SerializeField]
	private ConnectPanel connectPanel;

	private bool isMatching = false;

	/// <summary>
	/// Called when the mode becomes Connect.
	/// </summary>
	public void StartMatching(bool isFriendBattle) {
		isMatching = true;
		if (isFriendBattle) {
			PhotonNetwork.CreateRoom(FriendRoomName(), new RoomOptions { MaxPlayers = 2 });
		} else {
			PhotonNetwork.JoinRandomRoom(null, 2);
			Invoke("OnNobodyCame", WaitTime);
		}
	}

	// Both friends make the same name from the two ids.
	private string FriendRoomName() {
		GameManager.FriendBattleIDs ids = GameManager.Instance().friendBattleIds;
		if (string.CompareOrdinal(ids.selfFirebaseId, ids.friendFirebaseId) < 0) {
			return ids.selfFirebaseId + "_" + ids.friendFirebaseId;
		}
		return ids.friendFirebaseId + "_" + ids.selfFirebaseId;
	}

	// 待っている部屋がないので、自分で作って待つ
	void OnPhotonRandomJoinFailed() {
		if (isMatching) {
			PhotonNetwork.CreateRoom(null, new RoomOptions { MaxPlayers = 2 });
		}
	}

	private void OnNobodyCame() {
		isMatching = false;
		LeaveRoom(false);

		bool isBlack = GameManager.Instance().SetCPUEnemy();
		connectPanel.OnConnectedMaster(isBlack, true);
		Invoke("StartGame", ShowEnemyTime);
	}

	private void StartGame() {
		ModeManager.Instance().SetMode(ModeManager.Mode.Game);
	}

	/// <summary>
	/// Stops waiting and leaves the room; a game about to start does not start.
	/// </summary>
	public void CancelMatching() {
		isMatching = false;
		CancelInvoke();
		LeaveRoom(false);
	}

	public List<RoomInfo> RoomList() {
		return new List<RoomInfo>(PhotonNetwork.GetRoomList());
	}

	public void JoinRoom(string roomName) {
		PhotonNetwork.JoinRoom(roomName);
	}

	/// <summary>
	/// becomeInactive: stay in the room as an inactive player who may come back.
	/// </summary>
	public void LeaveRoom(bool becomeInactive) {
		if (PhotonNetwork.inRoom) {
			PhotonNetwork.LeaveRoom(becomeInactive);
		}
	}
}
