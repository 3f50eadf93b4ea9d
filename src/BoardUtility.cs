/*
 * Board arithmetic on lists of CellInfo, with no state of its own. It finds a cell, maps block
 * elements through a rotation, builds a hypothetical board with a block placed, counts stones and
 * flags, and lists legal placements. CreateBoardInfo and CalcSurroundedCellNumber place elements
 * with CalcPosition or BlockPlacableUtility, and both lean on SurroundLogic for enclosures.
 */
using System.Collections.Generic;

/// <summary>
/// 盤面の計算。座標は1始まりの 16×16 (DragAndDropItem.CalcPosition と同じ)、x は右、y は上。
/// </summary>
public class BoardUtility {

	internal const int BoardSize = 16;

	public class BoardNumberInfo {
		public int blackCell;
		public int whiteCell;
		public int blackFlag;
		public int whiteFlag;
	}

	public static bool IsOnBoard(int x, int y) {
		return x >= 1 && x <= BoardSize && y >= 1 && y <= BoardSize;
	}

	/// <summary>
	/// 盤上の (x, y) のマス。盤外なら null。
	/// </summary>
	public static CellInfo GetCell(int x, int y, List<CellInfo> cellInfoes) {
		if (!IsOnBoard(x, y)) {
			return null;
		}
		// 行ごと・列ごとどちらの並びでもすぐ見つかるように
		if (cellInfoes.Count == BoardSize * BoardSize) {
			// Row-major guess, for example (3, 2) gives index (2 - 1) * 16 + (3 - 1) = 18.
			CellInfo info = cellInfoes[(y - 1) * BoardSize + (x - 1)];
			if (info.x == x && info.y == y) {
				return info;
			}
			// Column-major guess for the same cell: (3 - 1) * 16 + (2 - 1) = 33.
			info = cellInfoes[(x - 1) * BoardSize + (y - 1)];
			if (info.x == x && info.y == y) {
				return info;
			}
		}
		// This path covers lists of any other size or order. It returns the first match, or null
		// when there is none.
		foreach (CellInfo info in cellInfoes) {
			if (info.x == x && info.y == y) {
				return info;
			}
		}
		return null;
	}

	/// <summary>
	/// ブロックの原点を (x, y) に置いたときの要素の位置。向きは反時計回りの回転
	/// (Agree90 で (ex, ey) が (-ey, ex) になる)。
	/// </summary>
	public static IntVector2 CalcPosition(int x, int y, Block.BlockElement element, Block.Direction direction) {
		int ex = element.x;
		int ey = element.y;
		switch (direction) {
			case Block.Direction.Agree90:
				// Example: element (1, 0) with origin (5, 5) lands on (5, 6). Agree180 gives (4,
				// 5) and Agree270 gives (5, 4).
				return new IntVector2(x - ey, y + ex);
			case Block.Direction.Agree180:
				return new IntVector2(x - ex, y - ey);
			case Block.Direction.Agree270:
				return new IntVector2(x + ey, y - ex);
		}
		// Agree0, and any direction not listed above, adds the offset unrotated, which is (6, 5)
		// in the same example.
		return new IntVector2(x + ex, y + ey);
	}

	/// <summary>
	/// 置いたとしたときの盤面(フラグ付き、囲みはまだ反映しない)。
	/// </summary>
	public static BoardInfo CreateBoardInfo(CellInfo cell, List<Block.BlockElement> elements, Block.Direction direction, bool isBlack, List<CellInfo> cellInfoes) {
		return CreateBoardInfo(cell, elements, direction, isBlack, cellInfoes, false, true);
	}

	/// <summary>
	/// 置いたとしたときの盤面。isSurround: 囲んだマスを自分の色に変える。
	/// isBan: ブロックのフラグ要素をフラグとして置く。
	/// </summary>
	public static BoardInfo CreateBoardInfo(CellInfo cell, List<Block.BlockElement> elements, Block.Direction direction, bool isBlack, List<CellInfo> cellInfoes, bool isSurround, bool isBan) {
		BoardInfo boardInfo = new BoardInfo(cellInfoes);
		Cell.State myState = isBlack ? Cell.State.Black : Cell.State.White;
		foreach (Block.BlockElement element in elements) {
			IntVector2 pos = CalcPosition(cell.x, cell.y, element, direction);
			// An element becomes a flag only when both isBan and the element's own isBan are true.
			boardInfo.SetCell(pos.x, pos.y, myState, isBan && element.isBan);
		}
		// Only cells that SurroundLogic reports as enclosed for this color are recolored, and
		// their flags are left as they are.
		if (isSurround) {
			foreach (CellInfo surrounded in SurroundLogic.SurroundCells(boardInfo, isBlack)) {
				surrounded.state = myState;
			}
		}
		return boardInfo;
	}

	/// <summary>
	/// 置いたあと(自分の囲みを反映したあと)、相手に囲まれてしまうブロックの要素の数。
	/// </summary>
	public static int CalcSurroundedCellNumber(CellInfo cell, List<Block.BlockElement> elements, Block.Direction direction, bool isBlack, List<CellInfo> cellInfoes) {
		Cell.State myState = isBlack ? Cell.State.Black : Cell.State.White;
		Cell.State enemyState = isBlack ? Cell.State.White : Cell.State.Black;
		Cell.State[,] grid = SurroundLogic.Grid(cellInfoes);
		List<IntVector2> positions = BlockPlacableUtility.GetCalcPosition(cell, elements, direction);
		// Off-board element positions are skipped here and again when counting.
		foreach (IntVector2 pos in positions) {
			if (IsOnBoard(pos.x, pos.y)) {
				grid[pos.x, pos.y] = myState;
			}
		}
		// Filling my enclosed cells first means the enemy check below sees the board after my own
		// capture.
		bool[,] mine = SurroundLogic.Enclosed(grid, myState);
		for (int x = 1; x <= BoardSize; x++) {
			for (int y = 1; y <= BoardSize; y++) {
				if (mine[x, y]) {
					grid[x, y] = myState;
				}
			}
		}
		bool[,] enemy = SurroundLogic.Enclosed(grid, enemyState);
		int count = 0;
		foreach (IntVector2 pos in positions) {
			// Only the block's own elements are counted, not other cells of mine that the enemy
			// encloses.
			if (IsOnBoard(pos.x, pos.y) && enemy[pos.x, pos.y]) {
				count++;
			}
		}
		return count;
	}

	public static BoardNumberInfo GetBoardInfo(List<CellInfo> cellInfoes) {
		BoardNumberInfo info = new BoardNumberInfo();
		foreach (CellInfo cell in cellInfoes) {
			// Empty cells are not counted, and flags are counted only on black or white cells.
			if (cell.state == Cell.State.Black) {
				info.blackCell++;
				if (cell.isBan) {
					info.blackFlag++;
				}
			} else if (cell.state == Cell.State.White) {
				info.whiteCell++;
				if (cell.isBan) {
					info.whiteFlag++;
				}
			}
		}
		return info;
	}

	/// <summary>
	/// ブロックを置ける全ての位置と向き。
	/// </summary>
	public static List<PlaceInfo> PlacableCells(bool isBlack, List<Block.BlockElement> elements, BlockElementGroup elementGroup, List<CellInfo> cellInfoes, int blockBoxIndex) {
		List<PlaceInfo> result = new List<PlaceInfo>();
		Block.Direction[] directions = { Block.Direction.Agree0, Block.Direction.Agree90, Block.Direction.Agree180, Block.Direction.Agree270 };
		// Every listed cell is tried in all four directions, so a 256-cell list means 1024 checks.
		// Results come out in list order, then from Agree0 to Agree270.
		foreach (CellInfo cell in cellInfoes) {
			foreach (Block.Direction direction in directions) {
				if (BlockPlacableUtility.IsPlacable(cell, elements, elementGroup, direction, isBlack, cellInfoes)) {
					result.Add(new PlaceInfo(cell, direction, blockBoxIndex));
				}
			}
		}
		return result;
	}
}
