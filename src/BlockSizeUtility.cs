/*
 * Turns a shape's bounding box into a display scale of 4.8 divided by its longest side, with sides
 * under 3 counted as 3.
 */
using System.Collections.Generic;

/// <summary>
/// 手札の枠に収めるブロックの表示倍率。縦横の長い方が3マス以下なら 1.6、大きいほど小さくなる。
/// </summary>
public class BlockSizeUtility {

	public static float ScalingSize(BlockCardTypeInfo info) {
		BlockShapeInfo shape = info.ShapeType();
		return ScalingSize(shape.blockType, shape.banType);
	}

	public static float ScalingSize(BlockType.ShapeType shapeType, int banType) {
		List<Block.BlockElement> elements = BlockType.BlockElements(shapeType, banType);
		if (elements.Count == 0) {
			return 1.6f;
		}
		int minX = int.MaxValue, maxX = int.MinValue, minY = int.MaxValue, maxY = int.MinValue;
		foreach (Block.BlockElement e in elements) {
			minX = System.Math.Min(minX, e.x);
			maxX = System.Math.Max(maxX, e.x);
			minY = System.Math.Min(minY, e.y);
			maxY = System.Math.Max(maxY, e.y);
		}
		// Example: a shape 5 cells wide gives 4.8/5 = 0.96, and a 2 by 1 shape is counted as 3 and
		// gives 1.6.
		int size = System.Math.Max(3, System.Math.Max(maxX - minX + 1, maxY - minY + 1));
		return 4.8f / size;
	}
}
