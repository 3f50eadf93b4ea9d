/*
 * Owns one hand slot (boxIndex 0 to 2) or the next-card slot (-1) of the parent Player, creating
 * its Block child in Init and its draggable BlockGroup grandchild in Show. Rotation, drag feedback
 * and placement all work on currentBlock. Rotating cycles its direction and asks the player to
 * recompute, and dragging asks BoardManager to colour the covered cells. OnPlace writes the block
 * to the board, then refills this box and the next box from BlockManager. CPU moves go through
 * AutoPlace, which animates the BlockGroup to the cell and places it on the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 手札の箱(boxIndex 0..2)か次の箱(-1)。プレイヤーの下に置く。子に Block、その子にドラッグされる BlockGroup
/// (Image、DragAndDropItem)を作る。次の箱のブロックはドラッグできない。
/// </summary>
public class BlockBox : MonoBehaviour {

	// CPU が置く時にブロックが盤まで動く時間
	const float AutoMoveTime = 0.5f;

	public int boxIndex;
	// Init が子に作る(シーンから参照を入れないよう、フィールドにしない)
	public Block currentBlock { get; private set; }

	/// <summary>
	/// Stored by AutoPlace and read when the move animation calls OnAutoMoveEnd.
	/// </summary>
	PlaceInfo autoPlaceInfo;
	/// <summary>
	/// Last drop cell seen. OnBeginDrag resets it to 0, which is off the 1-based board, so the
	/// first drag position always redraws.
	/// </summary>
	int lastDragX;
	int lastDragY;

	public Player GetPlayer() {
		return GetComponentInParent<Player>();
	}

	public void Init(int boxIndex) {
		this.boxIndex = boxIndex;
		// ドラッグ中のアイコンはこの置き場所の親の下に出る
		if (GetComponent<DragAndDropCell>() == null) {
			gameObject.AddComponent<DragAndDropCell>();
		}
		if (currentBlock == null) {
			GameObject go = new GameObject("Block");
			go.transform.SetParent(transform, false);
			currentBlock = go.AddComponent<Block>();
		}
		currentBlock.parentBox = this;
	}

	/// <summary>
	/// カードの形(向きは Agree0)にしてプレイヤーの色で見せる。
	/// </summary>
	public void Show(BlockCardTypeInfo info) {
		BlockGroup group = currentBlock.GetComponentInChildren<BlockGroup>();
		if (group == null) {
			GameObject go = new GameObject("BlockGroup");
			go.transform.SetParent(currentBlock.transform, false);
			go.AddComponent<Image>();
			group = go.AddComponent<BlockGroup>();
			group.parentBlock = currentBlock;
			// Only hand boxes get a DragAndDropItem; the next box (-1) stays fixed.
			if (boxIndex >= 0) {
				go.AddComponent<DragAndDropItem>().dragType = DragAndDropItem.DragType.GameBlock;
			}
		}
		// Reset the picture's position and rotation, which earlier rotations and drags may have
		// changed.
		group.transform.localPosition = Vector3.zero;
		group.transform.rotation = Quaternion.identity;
		currentBlock.SetType(info, GetPlayer().IsBlack);
	}

	/// <summary>
	/// 回転ボタン: 回せる時、ブロックを絵ごと反時計回りに 90 度回し、置けるマスを計算し直す。
	/// </summary>
	public void RotateButtonClicked() {
		if (!GetPlayer().CanRotate()) {
			return;
		}
		// Steps counterclockwise by 90 degrees and wraps: Agree270 (3) plus 1 is 4, and mod 4
		// gives Agree0 with rotation 0.
		currentBlock.direction = (Block.Direction)(((int)currentBlock.direction + 1) % 4);
		currentBlock.GetComponentInChildren<BlockGroup>().transform.rotation = Quaternion.Euler(0, 0, 90 * (int)currentBlock.direction);
		GetPlayer().Ready();
	}

	/// <summary>
	/// ドラッグを受けるのは、プレイヤーがドラッグできる時だけ(EventSystem は無効なアイテムに送らない)。
	/// </summary>
	void Update() {
		// Skip while any item is being dragged, so the dragged item is not disabled mid-drag.
		if (DragAndDropItem.draggedItem != null || currentBlock == null) {
			return;
		}
		foreach (DragAndDropItem item in currentBlock.GetComponentsInChildren<DragAndDropItem>()) {
			item.enabled = GetPlayer().CanDrag();
		}
	}

	public void OnBeginDrag() {
		lastDragX = 0;
		lastDragY = 0;
	}

	/// <summary>
	/// ドラッグ中: 今の落とし先にブロックが占めるマスを、置けるかどうかの色で見せる。
	/// </summary>
	public void OnBoardDrag(int x, int y) {
		if (x == lastDragX && y == lastDragY) {
			return;
		}
		lastDragX = x;
		lastDragY = y;
		// The colour depends only on whether the origin cell was marked placable when the drag
		// began.
		BoardManager.Instance().ShowTarget(Positions(x, y), BoardManager.Instance().GetCellInfo(x, y).isPlacable);
	}

	/// <summary>
	/// チュートリアルの置き先を示す。
	/// </summary>
	public void TargetHighlight(int x, int y) {
		BoardManager.Instance().ShowTarget(Positions(x, y), true);
	}

	List<IntVector2> Positions(int x, int y) {
		List<IntVector2> positions = new List<IntVector2>();
		foreach (Block.BlockElement element in currentBlock.elements) {
			positions.Add(BoardUtility.CalcPosition(x, y, element, currentBlock.direction));
		}
		return positions;
	}

	/// <summary>
	/// CPU(と時間切れのプレイヤー1)の手: 向きを合わせ、ブロックを盤まで動かしてから置く。
	/// </summary>
	public void AutoPlace(PlaceInfo placeInfo) {
		autoPlaceInfo = placeInfo;
		currentBlock.direction = placeInfo.direction;
		Cell target = BoardManager.Instance().GetCell(placeInfo.cell.x, placeInfo.cell.y);
		// The callback is found by its method name on this gameObject, so renaming OnAutoMoveEnd
		// stops CPU placement.
		BlockAutoMoveManager.Instance().StartMove(currentBlock.GetComponentInChildren<BlockGroup>().transform, target, AutoMoveTime, "OnAutoMoveEnd", gameObject);
	}

	void OnAutoMoveEnd() {
		GameManager.Instance().OnBlockPlace(autoPlaceInfo.cell.x, autoPlaceInfo.cell.y, boxIndex);
	}

	/// <summary>
	/// 盤に置いて、この箱に次の箱のカードを、次の箱にデッキの続きを入れる。
	/// </summary>
	public void OnPlace(int x, int y, Block.Direction direction, Action onComplete, Action onCompleteSurround) {
		bool isBlack = GetPlayer().IsBlack;
		currentBlock.direction = direction;
		BoardManager.Instance().PlaceBlock(x, y, currentBlock.elements, direction, isBlack);
		// 盤に落とされたブロック(DragAndDropItem.PostProccess がマスの子にした)は盤の色になったので消す
		foreach (BlockGroup dropped in BoardManager.Instance().GetCell(x, y).GetComponentsInChildren<BlockGroup>()) {
			Destroy(dropped.gameObject);
		}
		if (onComplete != null) {
			onComplete();
		}
		if (onCompleteSurround != null) {
			onCompleteSurround();
		}

		// BlockManager must refill first; the two Show calls then read the updated hand and the
		// new next card.
		BlockManager.Instance().OnPlace(boxIndex, isBlack);
		Show(BlockManager.Instance().BoxBlockType(boxIndex, isBlack));
		GetPlayer().NextBlockBox().Show(BlockManager.Instance().BoxBlockType(-1, isBlack));
	}
}
