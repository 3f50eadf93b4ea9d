/*
 * Keeps a list of GameObjects to be destroyed later in one batch. Objects register through
 * AddDestroyObject, and AlreadyDestroyed drops any that were removed elsewhere. DestroyAndClear
 * then destroys every object still listed and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleDestroyObjectManager : MonoBehaviour {

	//	----------------------	《 Singleton Pattern 》 ----------------------

	private static BattleDestroyObjectManager manager;

	public static BattleDestroyObjectManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag ("Manager").GetComponentInChildren<BattleDestroyObjectManager> ();
		}
		return manager;
	}

	//	----------------------	《 Add Object 》 ----------------------

	List<GameObject> destroyObjects = new List<GameObject>();

	/// <summary>
	/// Duplicates are ignored, so an object appears once in the list and is handed to Destroy once
	/// per batch.
	/// </summary>
	public void AddDestroyObject(GameObject go) {
		if (destroyObjects.Contains (go)) {
			return;
		}
		destroyObjects.Add (go);
	}

	public void AlreadyDestroyed(GameObject go) {
		destroyObjects.Remove (go);
	}

	//	----------------------	《 Destroy Call 》 ----------------------

	public void DestroyAndClear() {
		foreach (GameObject go in destroyObjects) {
			Destroy (go);
		}
		destroyObjects.Clear ();
	}
}
