// The host's scene builder: watching, the no-time-limit battle and Photon.
using ExitGames.Client.Photon.LoadBalancing;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	static void BuildWatching(GameObject canvas)
	{
		// The watching list, hidden until opened: the inactive cell template under a content object
		// (its name, rating and background fields are left to FillAll); Return and Refresh buttons.
		var panel = Make("WatchingPanel", canvas, typeof(WatchingPanel));
		var cell = Make("WatchingCell", Make("Content", panel), typeof(WatchingCell));
		cell.SetActive(false);
		Set(panel.GetComponent<WatchingPanel>(), "watchingCellTemplate", cell.GetComponent<WatchingCell>());
		panel.SetActive(false);

		// The notice that the no-time-limit battle has ended; OK closes it.
		var finish = Make("FinishNoLimitTimeBattlePanel", canvas, typeof(FinishNoLimitTimeBattlePanel));
		var main = Make("MainPanel", finish, typeof(Text));
		main.GetComponent<Text>().text = "The no time limit battle has ended.";
		Set(finish.GetComponent<FinishNoLimitTimeBattlePanel>(), "mainPanel", main);
		finish.SetActive(false);
	}

	static void LinkWatching()
	{
		Link("ItemPanel.finishNoLimitTimeBattlePanel", "Canvas/FinishNoLimitTimeBattlePanel");
	}

	/// <summary>PUN's 2D jump-and-run demo scene (--scene PhotonDemo): the demo's object and its connect script.</summary>
	static void RegisterWatchingTools()
	{
		Engine.RegisterScene("PhotonDemo", () => Make("Demo2DJumpAndRun", null, typeof(Demo2DJumpAndRun), typeof(PhotonDemoConnect)));
	}
}

/// <summary>
/// Stands in for the connect script the demo scene holds (PUN's, not in the game's folder): connects on
/// start; CreateRoom makes a room (so this client is its master), JoinRoom enters a listed one.
/// </summary>
public class PhotonDemoConnect : MonoBehaviour
{
	void Start()
	{
		PhotonNetwork.ConnectUsingSettings("1.0");
	}

	public void CreateRoom()
	{
		PhotonNetwork.CreateRoom(null, new RoomOptions());
	}

	public void JoinRoom(string roomName)
	{
		PhotonNetwork.JoinRoom(roomName);
	}

	/// <summary>
	/// The host plays the server: a web RPC reply with that name, return code (negative: none) and
	/// message, read by WebRpcResponse; returns its full text.
	/// </summary>
	public string WebRpcReply(string name, int code, string message)
	{
		var response = new ExitGames.Client.Photon.OperationResponse();
		response.Parameters[ParameterCode.UriPath] = name;
		if (code >= 0) response.Parameters[ParameterCode.WebRpcReturnCode] = (byte)code;
		response.Parameters[ParameterCode.WebRpcParameters] = new System.Collections.Generic.Dictionary<string, object> { ["players"] = 2 };
		response.Parameters[ParameterCode.WebRpcReturnMessage] = message;
		return new WebRpcResponse(response).ToStringFull();
	}
}
