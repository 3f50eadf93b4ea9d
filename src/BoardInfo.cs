/*
 * Builds a new CellInfo for each given cell, copying position, state, flag and placable mark, so
 * callers can change the copy without touching the board.
 */
using System.Collections.Generic;

/// <summary>
/// 書き換えてよい盤面のコピー(CPU の読みや設置判定で使う)。元の CellInfo は変わらない。
/// </summary>
public class BoardInfo {

	public List<CellInfo> cells;

	public BoardInfo(List<CellInfo> cellInfoes) {
		cells = new List<CellInfo>(cellInfoes.Count);
		foreach (CellInfo info in cellInfoes) {
			CellInfo copy = new CellInfo(info.x, info.y);
			copy.state = info.state;
			copy.isBan = info.isBan;
			copy.isPlacable = info.isPlacable;
			cells.Add(copy);
		}
	}

	/// <summary>
	/// Positions not found by BoardUtility.GetCell are ignored.
	/// </summary>
	public void SetCell(int x, int y, Cell.State state, bool isBan) {
		CellInfo info = BoardUtility.GetCell(x, y, cells);
		if (info == null) {
			return;
		}
		info.state = state;
		info.isBan = isBan;
	}

	public int BlackCellCount() {
		return CellCount(Cell.State.Black);
	}

	public int WhiteCellCount() {
		return CellCount(Cell.State.White);
	}

	/// <summary>
	/// Counts by scanning every cell; flags do not affect the count.
	/// </summary>
	int CellCount(Cell.State state) {
		int count = 0;
		foreach (CellInfo info in cells) {
			if (info.state == state) {
				count++;
			}
		}
		return count;
	}
}
