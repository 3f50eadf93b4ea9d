/*
 * Animates blocks by tweening hidden dummy objects with iTween, then copying each dummy's world
 * position onto the real object every Update while isMoving is set. A separate 0-to-1 ValueTo on
 * this manager, lasting the same time, serves only to call EndMove on completion. The
 * single-object StartMove overloads drive the serialized dummyObject. For several objects,
 * StartMoveMulti clears the previous clones and starts the timing tween, then each AddMoveMulti
 * clones the dummy under the same parent and tweens the clone.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlockAutoMoveManager : MonoBehaviour {

	[SerializeField] GameObject dummyObject;

	private static BlockAutoMoveManager manager;

	public static BlockAutoMoveManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag ("Manager").GetComponentInChildren<BlockAutoMoveManager> ();
		}
		return manager;
	}

	private bool isMoving;

	private List<GameObject> dummyObjects = new List<GameObject>(); 
	private List<GameObject> itemObjects = new List<GameObject>(); 
	private GameObject itemObject;

	void Update() {
		if (isMoving) {
			if (itemObject != null) {
				itemObject.transform.position = dummyObject.transform.position;
			}
			// Items are paired with dummies by index, so copying waits until both lists have the
			// same count.
			if (itemObjects.Count > 0 && itemObjects.Count == dummyObjects.Count) {
				for (int i = 0; i < itemObjects.Count; i++) {
					itemObjects [i].transform.position = dummyObjects [i].transform.position;
				}
			}
		}
	}

	public void StartMove(GameObject start, Cell target, float time) {
		itemObject = start;
		isMoving = true;
		dummyObject.transform.position = start.transform.position;
		// The cell's local x and y become the dummy's local position, with easeInOutExpo easing.
		iTween.MoveTo(dummyObject.gameObject, 
			iTween.Hash(
				"x", target.transform.localPosition.x, 
				"y", target.transform.localPosition.y,
				"easeType", "easeInOutExpo", 
				"time", time,
				"isLocal", true));

		iTween.ValueTo (gameObject, 
			iTween.Hash(
				"from", 0f, 
				"to", 1f, 
				"time", time,
				"oncomplete", "EndMove",
				"onupdate", "OnValueUpdate"));

	}

	public void StartMove(Transform start, Cell target, float time, string functionName, GameObject functionGameObject) {
		itemObject = start.gameObject;
		isMoving = true;
		dummyObject.transform.position = start.transform.position;
		// The caller's completion callback is attached to the dummy's move, not to the timing
		// tween that ends isMoving.
		iTween.MoveTo(dummyObject, 
			iTween.Hash(
				"x", target.transform.localPosition.x, 
				"y", target.transform.localPosition.y,
				"easeType", "easeInOutExpo", 
				"time", time,
				"isLocal", true,
				"oncomplete", functionName, 
				"oncompletetarget", functionGameObject));

		iTween.ValueTo (gameObject, 
			iTween.Hash(
				"from", 0f, 
				"to", 1f, 
				"time", time,
				"oncomplete", "EndMove",
				"onupdate", "OnValueUpdate"));
	}

	//	カスタマイズ用の移動
	public void StartMoveMulti(float time) {
		isMoving = true;

		// Clones from the previous multi move are destroyed here, because EndMove clears only
		// itemObjects. They stay in the scene until the next StartMoveMulti.
		foreach(var s in dummyObjects) {
			Destroy (s);
		}
		itemObjects.Clear ();
		dummyObjects.Clear ();

		iTween.ValueTo (gameObject, 
			iTween.Hash(
				"from", 0f, 
				"to", 1f, 
				"time", time,
				"oncomplete", "EndMove",
				"onupdate", "OnValueUpdate"));
	}

	public void AddMoveMulti(Transform start, Cell target, float time, string functionName, GameObject functionGameObject) {
		itemObjects.Add (start.gameObject);

		GameObject dummyObj = Instantiate (dummyObject, dummyObject.transform.parent);
		dummyObj.transform.position = start.transform.position;
		dummyObjects.Add (dummyObj);

		iTween.MoveTo(dummyObj.gameObject, 
			iTween.Hash(
				"x", target.transform.localPosition.x, 
				"y", target.transform.localPosition.y,
				"easeType", "easeInOutExpo", 
				"time", time,
				"isLocal", true,
				"oncomplete", functionName, 
				"oncompletetarget", functionGameObject));
	}

	//	ダミー親を取得する
	public Transform DummyParent() {
		return dummyObject.transform.parent;
	}

	/// <summary>
	/// Named as onupdate in the ValueTo calls; it does nothing.
	/// </summary>
	private void OnValueUpdate(float value) {
	}

	private void EndMove() {
		isMoving = false;
		itemObject = null;
		itemObjects.Clear ();
	}

	public bool IsMoving() {
		return isMoving;
	}

	public Vector3 CurrentPosition() {
		return dummyObject.transform.position;
	}
}
