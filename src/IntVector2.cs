/// <summary>
/// 盤面の整数座標。x, y が等しければ等しい(List.Contains が座標で比べられるように)。
/// </summary>
public class IntVector2 {

	public int x;
	public int y;

	public IntVector2(int x, int y) {
		this.x = x;
		this.y = y;
	}

	/// <summary>
	/// Compares by coordinates, so separate instances at the same cell are equal. Null or any other
	/// type is unequal.
	/// </summary>
	public override bool Equals(object obj) {
		IntVector2 other = obj as IntVector2;
		if (other == null) {
			return false;
		}
		return x == other.x && y == other.y;
	}

	/// <summary>
	/// Matches Equals: equal coordinates give equal hashes, e.g. (2,3) gives 65.
	/// </summary>
	public override int GetHashCode() {
		return x * 31 + y;
	}

	public override string ToString() {
		return "(" + x + "," + y + ")";
	}
}
