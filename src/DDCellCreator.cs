/*
 * Builds the 256 board cells under this object, row by row. Each cell gets its CellInfo, a drop
 * target and a hidden Light image.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 16×16 のマスを子に作る。左下が (1, 1)、右上が (16, 16)、盤の中心がこのオブジェクトの位置。
/// 各マスは Image、Cell、DragAndDropCell と、光らせる子 "Light"(Image)を持つ。
/// </summary>
public class DDCellCreator : MonoBehaviour {

	const int BoardSize = 16;

	// 盤の一辺の長さ
	[SerializeField] float boardWidth = 800f;

	/// <summary>
	/// Create uses this value, so CalcCellSize must run first for any boardWidth other than 800.
	/// </summary>
	float cellSize = 50f;

	public float CalcCellSize() {
		cellSize = boardWidth / BoardSize;
		return cellSize;
	}

	/// <summary>
	/// 行ごと(y が外側)に並べて返す。BoardManager.GetCell はこの順を使う。
	/// </summary>
	public List<Cell> Create() {
		List<Cell> cells = new List<Cell>();
		for (int y = 1; y <= BoardSize; y++) {
			for (int x = 1; x <= BoardSize; x++) {
				GameObject go = new GameObject("Cell" + x + "_" + y);
				go.transform.SetParent(transform, false);
				// Subtracting 8.5 centers the grid. At 50 per cell, cell 1 sits at -375 and cell
				// 16 at 375, so the edges fall at ±400.
				go.transform.localPosition = new Vector3((x - 8.5f) * cellSize, (y - 8.5f) * cellSize, 0f);
				go.AddComponent<Image>();
				Cell cell = go.AddComponent<Cell>();
				cell.cellInfo = new CellInfo(x, y);
				go.AddComponent<DragAndDropCell>().cell = cell;

				GameObject light = new GameObject("Light");
				light.transform.SetParent(go.transform, false);
				light.AddComponent<Image>().enabled = false;
				cells.Add(cell);
			}
		}
		return cells;
	}
}
