/// <summary>
/// 盤面の1マスの状態。座標は1始まり(1..16)。
/// </summary>
public class CellInfo {

	/// <summary>
	/// Coordinates are 1-based. The parameterless constructor leaves (0, 0), which IsOnBoard
	/// rejects.
	/// </summary>
	public int x;
	public int y;
	public Cell.State state = Cell.State.Empty;
	// フラグ(禁止フラグ)。ブロックを重ねられない。
	public bool isBan;
	// ドラッグ中のブロックやスキルをここに置けるか(BoardManager のハイライトが立てる)。
	public bool isPlacable;

	public CellInfo() {
	}

	public CellInfo(int x, int y) {
		this.x = x;
		this.y = y;
	}

	public IntVector2 ToIntVector2() {
		return new IntVector2(x, y);
	}
}
