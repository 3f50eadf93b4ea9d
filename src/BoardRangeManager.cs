/*
 * Tells whether a world position lies on the board, taking the board's extent from the world
 * positions of cells (1, 1) and (16, 16), which it asks BoardManager for on every call.
 */
using UnityEngine;

/// <summary>
/// ドラッグしたアイコンが盤の上にあるか。盤は (1, 1) と (16, 16) のマスの外側半マスまで。
/// </summary>
public class BoardRangeManager : MonoBehaviour {

	private static BoardRangeManager manager;
	public static BoardRangeManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardRangeManager>();
		}
		return manager;
	}

	public bool IsInRange(Vector3 position) {
		Vector3 bottomLeft = BoardManager.Instance().GetCell(1, 1).transform.position;
		Vector3 upRight = BoardManager.Instance().GetCell(BoardUtility.BoardSize, BoardUtility.BoardSize).transform.position;
		// Cell centers 1 and 16 are 15 cells apart, so this is half a cell. For example, centers
		// 750 apart give 750 / 15 / 2 = 25. The same margin is used for y.
		float half = (upRight.x - bottomLeft.x) / 15f / 2f;
		return position.x >= bottomLeft.x - half && position.x <= upRight.x + half
			&& position.y >= bottomLeft.y - half && position.y <= upRight.y + half;
	}
}
