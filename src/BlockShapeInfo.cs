/// <summary>
/// カードのあるレベルでの形とフラグの種類(BlockType.BanIndexes の banType)。
/// </summary>
public class BlockShapeInfo {

	/// <summary>
	/// blockType is a ShapeType, and banType goes with it into BlockType.BlockElements.
	/// </summary>
	public BlockType.ShapeType blockType;
	public int banType;

	public BlockShapeInfo(BlockType.ShapeType blockType, int banType) {
		this.blockType = blockType;
		this.banType = banType;
	}
}
