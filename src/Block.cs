/*
 * Holds a displayed block's shape as offsets from its origin plus a direction. SetType rebuilds
 * the offsets, their connected groups and the colour from a card, and BlockBox and the board read
 * these fields to place and rotate the block.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 手札などに表示されるブロック。形は elements(原点からのずれ)と向きで決まる。
/// </summary>
public class Block : MonoBehaviour {

	/// <summary>
	/// 反時計回りの角度(BoardUtility.CalcPosition)。
	/// </summary>
	public enum Direction {
		Agree0,
		Agree90,
		Agree180,
		Agree270,
	}

	public class BlockElement {
		public int x;
		public int y;
		// フラグになる要素
		public bool isBan;

		public BlockElement(int x, int y) {
			this.x = x;
			this.y = y;
		}
	}

	public List<BlockElement> elements = new List<BlockElement>();
	public Direction direction = Direction.Agree0;
	public BlockType.ShapeType shapeType;
	public int banType;
	public BlockElementGroup blockElementGroup;
	public BlockBox parentBox;

	/// <summary>
	/// カードの今のレベルの形にする。向きは Agree0 に戻る。
	/// </summary>
	public void SetType(BlockCardTypeInfo info, bool isBlack) {
		BlockShapeInfo shape = info.ShapeType();
		shapeType = shape.blockType;
		banType = shape.banType;
		// Elements and group come from the same shape and banType, so the group's indexes point
		// into this list.
		elements = BlockType.BlockElements(shapeType, banType);
		blockElementGroup = BlockElementGroup.GetBlockElementGroup(shapeType, banType);
		direction = Direction.Agree0;

		// The BlockGroup child may not exist yet, so the colour is set only if one is found.
		BlockGroup group = GetComponentInChildren<BlockGroup>();
		if (group != null) {
			group.SetColor(isBlack);
		}
	}

	/// <summary>
	/// ドラッグできない見本にする。
	/// </summary>
	public void NoDragType() {
		foreach (DragAndDropItem item in GetComponentsInChildren<DragAndDropItem>()) {
			Destroy(item);
		}
	}
}
