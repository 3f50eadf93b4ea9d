using UnityEngine;

/// <summary>
/// Handles scene setup of the 2D Jump And Run Demo, e.g. Instantiation of the Player prefab.
/// </summary>
public class Demo2DJumpAndRun : MonoBehaviour {

	/// <summary>
	/// Called when this Photon game are created on the server. Goes along with PhotonNetwork.CreateRoom/JoinRoom.
	/// </summary>
	void OnJoinedRoom () {
		Debug.Log ("Demo2DJumpAndRun OnJoinedRoom");

		// Only the master client spawns the boxes, so each room gets one set. Scene objects belong
		// to the room, not to a player, so they remain when a player leaves.
		if (!PhotonNetwork.isMasterClient) {
			return;
		}

		//instantiate some networked boxes for people to play with
		PhotonNetwork.InstantiateSceneObject (@"Physics Box", new Vector3 (-4.50f, 5.50f, 0f), Quaternion.identity, 0, null);
		PhotonNetwork.InstantiateSceneObject (@"Physics Box", new Vector3 (-4.50f, 4.50f, 0f), Quaternion.identity, 0, null);
		PhotonNetwork.InstantiateSceneObject (@"Physics Box", new Vector3 (-4.50f, 3.50f, 0f), Quaternion.identity, 0, null);
		PhotonNetwork.InstantiateSceneObject (@"Physics Box", new Vector3 (4.50f, 5.50f, 0f), Quaternion.identity, 0, null);
		PhotonNetwork.InstantiateSceneObject (@"Physics Box", new Vector3 (4.50f, 4.50f, 0f), Quaternion.identity, 0, null);
		PhotonNetwork.InstantiateSceneObject (@"Physics Box", new Vector3 (4.50f, 3.50f, 0f), Quaternion.identity, 0, null);
	}
}
