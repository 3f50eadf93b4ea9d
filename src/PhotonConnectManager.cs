using UnityEngine;

/// <summary>
/// Photonへの接続。起動時に接続してロビーに入り、切れたら接続し直す。
/// </summary>
public class PhotonConnectManager : MonoBehaviour {

	private static PhotonConnectManager manager;

	public static PhotonConnectManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<PhotonConnectManager>();
		}
		return manager;
	}

	// Players of other versions never meet.
	const string GameVersion = "1.0";
	// 接続できなかった時、切れた時はこの秒数後に接続し直す
	const float RetryTime = 5f;

	void Start() {
		Connect();
	}

	void Connect() {
		PhotonNetwork.ConnectUsingSettings(GameVersion);
	}

	// マスターサーバーに入ったらロビーへ（ルームを出た後も）
	void OnConnectedToMaster() {
		PhotonNetwork.JoinLobby();
	}

	void OnFailedToConnectToPhoton() {
		Invoke("Connect", RetryTime);
	}

	void OnDisconnectedFromPhoton() {
		Invoke("Connect", RetryTime);
	}

	/// <summary>
	/// A match can start only from the lobby: connected and in no room.
	/// </summary>
	public bool CanBattle() {
		return PhotonNetwork.insideLobby;
	}

	/// <summary>
	/// A connection, a room's creation or a join is waiting for the server's answer.
	/// </summary>
	public bool IsConnecting() {
		return PhotonNetwork.connecting;
	}

	public bool IsInRoom() {
		return PhotonNetwork.inRoom;
	}
}
