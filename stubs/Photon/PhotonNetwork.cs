// Stands in for PUN classic's PhotonNetwork: a server with rooms fed from the "photon" section of the services file.
// Nobody else ever joins a room. Each answer comes on a later frame as PUN's callback message, sent by name
// to every active object (OnConnectedToMaster, OnJoinedLobby, OnCreatedRoom, OnJoinedRoom, OnLeftRoom,
// OnPhotonRandomJoinFailed, OnPhotonJoinRoomFailed, OnPhotonCreateRoomFailed, OnFailedToConnectToPhoton,
// OnDisconnectedFromPhoton).
using System;
using System.Collections;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public static class PhotonNetwork
{
	static PhotonHandler handler;
	static bool isConnected, isInLobby, isMaster;
	static int pending;
	static string roomName;

	static bool Alive { get { return handler != null; } }

	public static bool connected { get { return Alive && isConnected; } }
	/// <summary>A request (connect, join, create) is waiting for its answer.</summary>
	public static bool connecting { get { return Alive && pending > 0; } }
	public static bool insideLobby { get { return connected && isInLobby; } }
	public static bool inRoom { get { return connected && roomName != null; } }
	public static bool isMasterClient { get { return inRoom && isMaster; } }

	static JsonArray Rooms()
	{
		JsonObject photon = Stubs.ServiceData.Section("photon");
		if (!(photon["rooms"] is JsonArray))
		{
			photon["rooms"] = new JsonArray();
		}
		return (JsonArray)photon["rooms"];
	}

	static JsonObject FindRoom(string name)
	{
		return Rooms().OfType<JsonObject>().FirstOrDefault(r => (string)r["name"] == name);
	}

	static int Int(JsonObject room, string key)
	{
		return room[key] == null ? 0 : (int)room[key];
	}

	static bool HasPlace(JsonObject room)
	{
		int max = Int(room, "maxPlayers");
		return (room["open"] == null || (bool)room["open"]) && (max == 0 || Int(room, "playerCount") < max);
	}

	/// <summary>Runs the answer on a later frame, then sends the callback messages.</summary>
	static void Answer(Action answer, params string[] messages)
	{
		if (!Alive)
		{
			GameObject go = new GameObject("PhotonMono");
			GameObject.DontDestroyOnLoad(go);
			handler = go.AddComponent<PhotonHandler>();
			isConnected = isInLobby = isMaster = false;
			pending = 0;
			roomName = null;
		}
		pending++;
		handler.Later(() => {
			pending--;
			answer();
			foreach (string message in messages)
			{
				Engine.SendToAll(message, null);
			}
		});
	}

	public static bool ConnectUsingSettings(string gameVersion)
	{
		if (connected)
		{
			return false;
		}
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Answer(() => { }, "OnFailedToConnectToPhoton");
			return false;
		}
		Answer(() => { isConnected = true; }, "OnConnectedToMaster");
		return true;
	}

	/// <summary>Called by the handler when the network goes away.</summary>
	internal static void Drop()
	{
		isConnected = isInLobby = false;
		LeaveServerRoom();
		Engine.SendToAll("OnDisconnectedFromPhoton", null);
	}

	public static bool JoinLobby()
	{
		if (!connected || inRoom)
		{
			return false;
		}
		Answer(() => { isInLobby = true; }, "OnJoinedLobby");
		return true;
	}

	/// <summary>The rooms the lobby lists; empty outside the lobby.</summary>
	public static RoomInfo[] GetRoomList()
	{
		if (!insideLobby)
		{
			return new RoomInfo[0];
		}
		return Rooms().OfType<JsonObject>().Select(r => new RoomInfo(r)).ToArray();
	}

	/// <summary>Joins an open room with a free place whose player limit (when not 0) and properties match.</summary>
	public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
	{
		if (!connected || inRoom)
		{
			return false;
		}
		JsonObject found = Rooms().OfType<JsonObject>().FirstOrDefault(r => HasPlace(r)
			&& (expectedMaxPlayers == 0 || Int(r, "maxPlayers") == expectedMaxPlayers)
			&& (expectedCustomRoomProperties == null || expectedCustomRoomProperties.All(p => Equals(new RoomInfo(r).customProperties[p.Key], p.Value))));
		if (found == null)
		{
			Answer(() => { }, "OnPhotonRandomJoinFailed");
			return true;
		}
		return JoinRoom((string)found["name"]);
	}

	/// <summary>A null name gets a made-up one. The creator is the room's master client.</summary>
	public static bool CreateRoom(string roomName, RoomOptions roomOptions)
	{
		if (!connected || inRoom)
		{
			return false;
		}
		string name = roomName ?? Guid.NewGuid().ToString();
		if (FindRoom(name) != null)
		{
			Answer(() => { }, "OnPhotonCreateRoomFailed");
			return true;
		}
		Rooms().Add(new JsonObject {
			["name"] = name,
			["playerCount"] = 1,
			["maxPlayers"] = roomOptions == null ? 0 : roomOptions.MaxPlayers,
			["customProperties"] = new JsonObject()
		});
		Answer(() => { EnterRoom(name, true); }, "OnCreatedRoom", "OnJoinedRoom");
		return true;
	}

	/// <summary>Joins a listed room; whoever joins an empty room becomes its master client.</summary>
	public static bool JoinRoom(string roomName)
	{
		if (!connected || inRoom)
		{
			return false;
		}
		JsonObject room = FindRoom(roomName);
		if (room == null || !HasPlace(room))
		{
			Answer(() => { }, "OnPhotonJoinRoomFailed");
			return true;
		}
		bool master = Int(room, "playerCount") == 0;
		room["playerCount"] = Int(room, "playerCount") + 1;
		Answer(() => { EnterRoom(roomName, master); }, "OnJoinedRoom");
		return true;
	}

	static void EnterRoom(string name, bool master)
	{
		roomName = name;
		isMaster = master;
		isInLobby = false;
	}

	internal static void LeaveServerRoom()
	{
		JsonObject room = roomName == null ? null : FindRoom(roomName);
		if (room != null)
		{
			room["playerCount"] = Int(room, "playerCount") - 1;
			if (Int(room, "playerCount") <= 0)
			{
				Rooms().Remove(room);
			}
		}
		roomName = null;
		isMaster = false;
	}

	/// <summary>Leaves at once (an emptied room is removed); OnLeftRoom and OnConnectedToMaster follow.
	/// No player is ever kept inactive, so the flag changes nothing.</summary>
	public static bool LeaveRoom(bool becomeInactive = true)
	{
		if (!inRoom)
		{
			return false;
		}
		LeaveServerRoom();
		Answer(() => { }, "OnLeftRoom", "OnConnectedToMaster");
		return true;
	}

	/// <summary>Only the master client may create a room's objects: an empty object named as the prefab.</summary>
	public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
	{
		if (!isMasterClient)
		{
			Debug.LogError("Failed to InstantiateSceneObject prefab: " + prefabName + ". Client should be MasterClient.");
			return null;
		}
		Debug.Log("PhotonNetwork: " + prefabName + " at " + position);
		GameObject go = new GameObject(prefabName);
		go.transform.position = position;
		go.transform.rotation = rotation;
		return go;
	}
}

/// <summary>The object that gives the server its frames (PUN's PhotonMono): each answer runs on the next frame;
/// when the network goes away, the connection drops.</summary>
class PhotonHandler : MonoBehaviour
{
	public void Later(Action answer)
	{
		StartCoroutine(NextFrame(answer));
	}

	IEnumerator NextFrame(Action answer)
	{
		yield return null;
		answer();
	}

	// Engine.Reset: the client goes away, and so does its place in the room.
	void OnDestroy()
	{
		PhotonNetwork.LeaveServerRoom();
	}

	void Update()
	{
		if (PhotonNetwork.connected && Application.internetReachability == NetworkReachability.NotReachable)
		{
			PhotonNetwork.Drop();
		}
	}
}
