/*
 * Spectating list that rebuilds its rows from the current room list on Start and on each Refresh.
 * It clones the template cell once per room under the template's parent.
 */
using SocialLibrary;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WatchingPanel : MonoBehaviour {

	[SerializeField]
	private WatchingCell watchingCellTemplate;

	private List<WatchingCell> watchingCellList = new List<WatchingCell>();

	/// <summary>
	/// Returns the button clicked.
	/// </summary>
	public void ReturnButtonClicked()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		Refresh();
	}

	/// <summary>
	/// Refresh this instance.
	/// </summary>
	public void Refresh()
	{
		// リストの作成
		foreach(WatchingCell cell in watchingCellList)
		{
			// DestroyImmediate removes the old rows at once, so the parent never holds old and new
			// rows together during a rebuild.
			DestroyImmediate(cell.gameObject);
		}
		watchingCellList.Clear();

		List<RoomInfo> roomList = PhotonMatchingManager.Instance().RoomList();

		// 個々のCellの作成
		for(int i=0; i < roomList.Count; i++)
		{
			RoomInfo roomInfo = roomList[i];

			WatchingCell clone = GameObject.Instantiate<WatchingCell>(watchingCellTemplate, watchingCellTemplate.transform.parent);
			clone.index = i;
			clone.SetRoomInfo(roomInfo, roomInfo.name);

			// Each clone is activated explicitly. The template itself is never added to
			// watchingCellList, so it survives every refresh.
			clone.gameObject.SetActive(true);

			watchingCellList.Add(clone);
		}
	}
}
