/*
 * Bundles one hand block's elements, their connected groups, direction and box index;
 * BoardManager.IsPlacable passes these on to BoardUtility.PlacableCells.
 */
using System.Collections.Generic;

/// <summary>
/// CPU の読みに渡す手札の1ブロック。
/// </summary>
public class BlockSet {

	public List<Block.BlockElement> element;
	public BlockElementGroup elementGroup;
	public Block.Direction direction;
	public int blockBoxIndex;

	public BlockSet(List<Block.BlockElement> element, BlockElementGroup elementGroup, Block.Direction direction, int blockBoxIndex) {
		this.element = element;
		this.elementGroup = elementGroup;
		this.direction = direction;
		this.blockBoxIndex = blockBoxIndex;
	}
}
