/// <summary>
/// ブロックを置く位置(原点のマス)と向きと手札の番号。
/// </summary>
public class PlaceInfo {

	public CellInfo cell;
	public Block.Direction direction;
	/// <summary>
	/// Stays 0 when the two-argument constructor is used; only the three-argument one sets it.
	/// </summary>
	public int boxIndex;

	public PlaceInfo(CellInfo cell, Block.Direction direction) {
		this.cell = cell;
		this.direction = direction;
	}

	public PlaceInfo(CellInfo cell, Block.Direction direction, int boxIndex) {
		this.cell = cell;
		this.direction = direction;
		this.boxIndex = boxIndex;
	}
}
