/*
 * One row of the spectating list. It shows a room's two players and their ratings and lets the
 * player join that room in watching mode.
 */
using SocialLibrary;
using UnityEngine;
using UnityEngine.UI;

public class WatchingCell : MonoBehaviour {

	[SerializeField]
	private Text blackName;
	[SerializeField]
	private Text whiteName;
	[SerializeField]
	private Text blackRate;
	[SerializeField]
	private Text whiteRate;
	[SerializeField]
	private Image background;

	public int index;
	public string roomName;

	private RoomInfo roomInfo;

	/// <summary>
	/// Views the button clicked.
	/// </summary>
	public void ViewButtonClicked()
	{
		// Watching mode and the stored room info are set before the join request is made.
		ModeManager.Instance().SetMode(ModeManager.Mode.Watching);
		WatchingManager.Instance().Initialize(roomInfo);
		PhotonMatchingManager.Instance().JoinRoom(roomName);
	}

	public void SetRoomInfo(RoomInfo _roomInfo, string _roomName)
	{
		roomInfo = _roomInfo;
		roomName = _roomName;
		blackName.text = (string)roomInfo.customProperties[PhotonTagList.Player1Name];
		whiteName.text = (string)roomInfo.customProperties[PhotonTagList.Player2Name];
		// The rating properties are unboxed to int, which fails unless each stored value is a
		// boxed int. A rating of 1500 shows as R1500.
		blackRate.text = "R" + (int)roomInfo.customProperties[PhotonTagList.Player1Rating];
		whiteRate.text = "R" + (int)roomInfo.customProperties[PhotonTagList.Player2Rating];
	}
}
