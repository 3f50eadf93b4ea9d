/*
 * Sets up and ends spectating. Initialize copies both players' names and ratings from the room's
 * custom properties into the player setting and marks the watch as active. Update leaves the
 * Photon room once the mode is no longer Watching. A failed join sends the screen back to
 * TopBattle instead. The isWatching flag makes each exit run once and keeps the Photon callbacks
 * quiet when not spectating.
 */
using UnityEngine;

/// <summary>
/// 観戦。観戦する部屋の対局者（Player1が黒、Player2が白）の名前とレートを設定し、観戦モードを抜けたら部屋を出る。
/// </summary>
public class WatchingManager : MonoBehaviour {

	private static WatchingManager manager;

	public static WatchingManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<WatchingManager>();
		}
		return manager;
	}

	private RoomInfo roomInfo;
	private bool isWatching = false;

	public void Initialize(RoomInfo _roomInfo) {
		roomInfo = _roomInfo;
		isWatching = true;

		PlayerSetting setting = GameManager.Instance().playerSetting;
		// The casts need the room to hold a string name and an int rating. A value of any other
		// type, such as a long, throws InvalidCastException.
		setting.SetPlayerInfo((string)roomInfo.customProperties[PhotonTagList.Player1Name], "", (int)roomInfo.customProperties[PhotonTagList.Player1Rating], true);
		setting.SetPlayerInfo((string)roomInfo.customProperties[PhotonTagList.Player2Name], "", (int)roomInfo.customProperties[PhotonTagList.Player2Rating], false);
		setting.SetPlayerColor(true);
	}

	void Update() {
		// 観戦モードを抜けたら部屋を出る
		if (isWatching && PhotonNetwork.inRoom && ModeManager.Instance().GetMode() != ModeManager.Mode.Watching) {
			// Cleared before LeaveRoom, so later frames do not ask to leave again while
			// PhotonNetwork.inRoom is still true.
			isWatching = false;
			PhotonMatchingManager.Instance().LeaveRoom(false);
		}
	}

	void OnJoinedRoom() {
		if (isWatching) {
			Debug.Log("Watching room : " + roomInfo.name);
		}
	}

	// 部屋がもうない時は対戦画面に戻る
	void OnPhotonJoinRoomFailed() {
		if (isWatching) {
			isWatching = false;
			Debug.Log("Watching room not found : " + roomInfo.name);
			ModeManager.Instance().SetMode(ModeManager.Mode.TopBattle);
		}
	}
}
