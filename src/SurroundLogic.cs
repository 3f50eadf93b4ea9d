/*
 * Finds the cells a colour encloses. Grid turns the cell list into a table indexed [x, y].
 * Enclosed flood-fills every region of cells that are not the given colour and marks those that
 * never touch an edge row or column. SurroundCells returns the CellInfo objects at the marked
 * places. SurroundCellNumber counts them, and SurroundCellInfo counts them as empty cells, other
 * cells and flags.
 */
using System.Collections.Generic;

/// <summary>
/// 囲みの判定。ある色の石だけに縦横を囲まれた領域(空きマスと相手のマス)は、その色に変わる。
/// 盤の端に届く領域は囲まれていない。
/// </summary>
public class SurroundLogic {

	public class SurroundInfo {
		public int emptyNumber;
		public int enemyNumber;
		// 囲まれた中のフラグ(相手のフラグ)
		public int flagNumber;
	}

	public static int SurroundCellNumber(BoardInfo boardInfo, bool isBlack) {
		return SurroundCells(boardInfo, isBlack).Count;
	}

	public static SurroundInfo SurroundCellInfo(BoardInfo boardInfo, bool isBlack) {
		SurroundInfo info = new SurroundInfo();
		foreach (CellInfo cell in SurroundCells(boardInfo, isBlack)) {
			if (cell.state == Cell.State.Empty) {
				info.emptyNumber++;
			} else {
				info.enemyNumber++;
			}
			if (cell.isBan) {
				info.flagNumber++;
			}
		}
		return info;
	}

	/// <summary>
	/// isBlack の色が囲んでいるマス。自分の色でないマスを縦横につないだ領域のうち、
	/// 盤の端のマスを含まないもの。
	/// </summary>
	public static List<CellInfo> SurroundCells(BoardInfo boardInfo, bool isBlack) {
		// Cells whose coordinates fall outside the board are skipped by the IsOnBoard check below,
		// so they never index the table.
		bool[,] enclosed = Enclosed(Grid(boardInfo.cells), isBlack ? Cell.State.Black : Cell.State.White);
		List<CellInfo> result = new List<CellInfo>();
		foreach (CellInfo cell in boardInfo.cells) {
			if (BoardUtility.IsOnBoard(cell.x, cell.y) && enclosed[cell.x, cell.y]) {
				result.Add(cell);
			}
		}
		return result;
	}

	// 盤の状態を [x, y] (1..16) の表にする
	internal static Cell.State[,] Grid(List<CellInfo> cells) {
		int size = BoardUtility.BoardSize;
		// The table has size+2 per side so that indexes 1..size fit. The extra rows and columns
		// keep the enum default, and Enclosed never reads them.
		Cell.State[,] grid = new Cell.State[size + 2, size + 2];
		foreach (CellInfo cell in cells) {
			if (BoardUtility.IsOnBoard(cell.x, cell.y)) {
				grid[cell.x, cell.y] = cell.state;
			}
		}
		return grid;
	}

	// myState に囲まれたマスの印
	internal static bool[,] Enclosed(Cell.State[,] grid, Cell.State myState) {
		int size = BoardUtility.BoardSize;
		int w = size + 2;
		bool[,] enclosed = new bool[w, w];
		bool[,] visited = new bool[w, w];
		// Each cell is pushed at most once, because visited is set before each push, so size*size
		// entries are enough.
		int[] stack = new int[size * size];
		int[] region = new int[size * size];
		for (int x = 1; x <= size; x++) {
			for (int y = 1; y <= size; y++) {
				// Cells of the enclosing colour act as walls. Every other cell, empty or enemy, is
				// the start of a new region the first time it is reached.
				if (visited[x, y] || grid[x, y] == myState) {
					continue;
				}
				int top = 0;
				int count = 0;
				bool isOpen = false;
				visited[x, y] = true;
				// Positions are packed as x*w+y. With w = 18, (3,5) becomes 59 and unpacks as
				// 59/18 = 3 and 59%18 = 5.
				stack[top++] = x * w + y;
				while (top > 0) {
					int p = stack[--top];
					region[count++] = p;
					int px = p / w;
					int py = p % w;
					// If any cell of the region lies on an edge row or column, the whole region is
					// open, not just that cell.
					if (px == 1 || px == size || py == 1 || py == size) {
						isOpen = true;
					}
					for (int i = 0; i < 4; i++) {
						int nx = px + (i == 0 ? 1 : i == 1 ? -1 : 0);
						int ny = py + (i == 2 ? 1 : i == 3 ? -1 : 0);
						if (nx < 1 || nx > size || ny < 1 || ny > size || visited[nx, ny] || grid[nx, ny] == myState) {
							continue;
						}
						visited[nx, ny] = true;
						stack[top++] = nx * w + ny;
					}
				}
				// Only closed regions are marked. A single empty cell at (5,5) with black on all
				// four sides is marked for black.
				if (!isOpen) {
					for (int i = 0; i < count; i++) {
						enclosed[region[i] / w, region[i] % w] = true;
					}
				}
			}
		}
		return enclosed;
	}
}
