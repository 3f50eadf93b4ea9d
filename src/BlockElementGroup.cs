/*
 * Splits a shape's elements into orthogonally connected groups by flood fill, storing element
 * indexes rather than positions.
 */
using System.Collections.Generic;

/// <summary>
/// ブロックの要素を、縦横につながったまとまりに分けたもの。
/// indexesList の数は BlockType.BlockElements が返すリストでの位置。
/// </summary>
public class BlockElementGroup {

	public List<List<int>> indexesList = new List<List<int>>();

	public static BlockElementGroup GetBlockElementGroup(BlockType.ShapeType shapeType, int banType) {
		List<Block.BlockElement> elements = BlockType.BlockElements(shapeType, banType);
		BlockElementGroup group = new BlockElementGroup();
		bool[] used = new bool[elements.Count];
		for (int i = 0; i < elements.Count; i++) {
			if (used[i]) {
				continue;
			}
			List<int> indexes = new List<int>();
			used[i] = true;
			indexes.Add(i);
			// indexes grows inside this loop, so each added element is searched in turn. Distance
			// 1 joins side neighbours while diagonals (distance 2) stay apart, so
			// (0,0),(1,0),(2,1) give the groups [0,1] and [2].
			for (int n = 0; n < indexes.Count; n++) {
				Block.BlockElement e = elements[indexes[n]];
				for (int j = 0; j < elements.Count; j++) {
					if (used[j]) {
						continue;
					}
					int d = System.Math.Abs(elements[j].x - e.x) + System.Math.Abs(elements[j].y - e.y);
					// 同じ位置の重複要素も同じまとまり
					if (d <= 1) {
						used[j] = true;
						indexes.Add(j);
					}
				}
			}
			group.indexesList.Add(indexes);
		}
		return group;
	}
}
