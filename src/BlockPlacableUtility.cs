/*
 * Decides whether a block can be placed with its anchor at a given cell. IsPlacable asks
 * AroundCheck to classify the block's footprint and turns each class into a yes or no. For two of
 * the classes it asks BoardUtility or SurroundLogic for more. GetCalcPosition supplies the board
 * coordinates, in the same order as the elements list, so group indexes can address them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ブロック設置可行判定クラス
/// BlockScriptを持たないロジック
/// </summary>
public class BlockPlacableUtility : MonoBehaviour {

	/// <summary>
	/// Is the placable.
	/// </summary>
	/// <returns><c>true</c>, if placable was ised, <c>false</c> otherwise.</returns>
	/// <param name="cell">Cell.</param>
	/// <param name="elements">Elements.</param>
	/// <param name="elementGroup">Element group.</param>
	public static bool IsPlacable(CellInfo cell, List<Block.BlockElement> elements, BlockElementGroup elementGroup, Block.Direction direction, bool isBlack, List<CellInfo> cellInfoes)
	{
		// 周辺判定
		AroundCheckResult result = AroundCheck(cell, elements, elementGroup, direction, isBlack, cellInfoes);

		// 無効セル
		if(result == AroundCheckResult.OutOfBoardCell) { return false; }
		// 禁止フラグが存在
		if(result == AroundCheckResult.ExistFlag) { return false; }
		// 8方向すべて空セル
		if(result == AroundCheckResult.All8AroundEmptyCell) { return false; }
		// すべての4方向が空セルだが8方向目のいずれかのセルが空セルでない(行き止まり判定)
		if(result == AroundCheckResult.All4AroundEmptyCellBut8AroundNotEmptyCell)
		{
			// Here only the diagonal ring holds something. Placement is allowed only if a board
			// built with the block in place yields at least one surrounded cell.
			BoardInfo boardInfo = BoardUtility.CreateBoardInfo(cell, elements, direction, isBlack, cellInfoes);
			int surroundedNumber = SurroundLogic.SurroundCellNumber(boardInfo, isBlack);

			// 一度でも周りを囲めている場合
			if(surroundedNumber > 0) { return true; }
			return false;
		}
		// 隣接するセルがすべて相手のセル
		if(result == AroundCheckResult.ExistAroundEnemyCell)
		{
			// Some group is walled in by enemy cells. Placement is allowed unless the returned
			// count reaches the element count: with three elements, two surrounded passes and
			// three fails.
			int surroundedNumber = BoardUtility.CalcSurroundedCellNumber(cell, elements, direction, isBlack, cellInfoes);

			// すべての石が囲まれるわけではない場合
			if(elements.Count > surroundedNumber) { return true; }
			return false;
		}
		return true;
	}


	/// <summary>
	/// Gets the pos.
	/// </summary>
	/// <returns>The pos.</returns>
	/// <param name="cell">Cell.</param>
	/// <param name="elements">Elements.</param>
	/// <param name="direction">Direction.</param>
	public static List<IntVector2> GetCalcPosition(CellInfo cell, List<Block.BlockElement> elements, Block.Direction direction)
	{
		// Positions keep the order of elements, so indexes in elementGroup.indexesList point
		// straight into this list.
		List<IntVector2> calcPos = new List<IntVector2>();
		foreach(Block.BlockElement posInBlock in elements)
		{
			IntVector2 pos = BoardUtility.CalcPosition(cell.x, cell.y, posInBlock, direction);
			calcPos.Add(new IntVector2(pos.x, pos.y));
		}
		return calcPos;
	}

	/// <summary>
	/// Arounds the check.
	/// </summary>
	/// <returns>The check result.</returns>
	private static AroundCheckResult AroundCheck(CellInfo cell, List<Block.BlockElement> elements, BlockElementGroup elementGroup, Block.Direction direction, bool isBlack, List<CellInfo> cellInfoes)
	{
		// 自分と相手の石を参照して、条件チェック
		List<IntVector2> calcPosList = GetCalcPosition(cell, elements, direction);
		// Each position is checked against the board before GetCell reads it. The first off-board
		// or banned position decides the result, so OutOfBoardCell wins only if it comes before
		// any banned cell.
		for(int i=0; i < calcPosList.Count; i++)
		{
			IntVector2 pos = calcPosList[i];
			if(!BoardUtility.IsOnBoard(pos.x, pos.y))
			{
				return AroundCheckResult.OutOfBoardCell;
			}

			CellInfo checkCell = BoardUtility.GetCell(pos.x, pos.y, cellInfoes);

			if(checkCell.isBan)
			{
				return AroundCheckResult.ExistFlag;
			}
		}

		Cell.State enemyState = isBlack ? Cell.State.White : Cell.State.Black;

		bool all8EmptyFlag = true;
		bool all4EmptyFlag = true;

		// For each group, isAllContains stays true only if every on-board orthogonal neighbour of
		// every member, outside the block, holds an enemy stone. Off-board neighbours are skipped,
		// so a group on the board edge can qualify with fewer sides.
		for(int i=0; i < elementGroup.indexesList.Count; i++)
		{
			List<int> containsList = elementGroup.indexesList[i];
			bool isAllContains = true;

			// ブロック構成メンバー分ループ
			for(int j=0; j < containsList.Count; j++)
			{
				IntVector2 pos = calcPosList[containsList[j]];

				// 周りの8方向分ループ
				for(int k=-1; k <= 1; k++)
				{
					for(int l=-1; l <= 1; l++)
					{
						IntVector2 tPos = new IntVector2((pos.x + k), (pos.y + l));
						if(!BoardUtility.IsOnBoard(tPos.x, tPos.y)) { continue; }
						// Cells found in calcPosList, including the centre of this 3x3 scan,
						// belong to the block and are not counted as neighbours.
						if(calcPosList.Contains(tPos)) { continue; }

						CellInfo checkCell = BoardUtility.GetCell(tPos.x, tPos.y, cellInfoes);
						// A banned cell counts as occupied for both emptiness flags even when its
						// state is Empty. The enemy test looks only at state.
						if(checkCell.state != Cell.State.Empty || checkCell.isBan)
						{
							all8EmptyFlag = false;
						}

						// 縦か横に隣接する場合
						if((Mathf.Abs(k) + Mathf.Abs(l)) < 2)
						{
							if(checkCell.state != Cell.State.Empty || checkCell.isBan)
							{
								all4EmptyFlag = false;
							}

							if(checkCell.state != enemyState)
							{
								isAllContains = false;
							}
						}
					}
				}
			}
			if(isAllContains)
			{
				return AroundCheckResult.ExistAroundEnemyCell;
			}
		}
		// All8 is tested first because an empty ring also leaves all4EmptyFlag true. Example: a
		// block at (3,3),(4,3) in one group {0,1}, with empty orthogonal neighbours and a stone at
		// (5,4), gives All4AroundEmptyCellBut8AroundNotEmptyCell.
		if(all8EmptyFlag) { return AroundCheckResult.All8AroundEmptyCell; }
		if(all4EmptyFlag) { return AroundCheckResult.All4AroundEmptyCellBut8AroundNotEmptyCell; }

		return AroundCheckResult.ElseCell;
	}

	/// <summary>
	/// 隣接セル周辺の状態
	/// </summary>
	public enum AroundCheckResult
	{
		// 盤外
		OutOfBoardCell,
		// フラグが存在
		ExistFlag,
		// 周囲が相手のセルで埋まっている場合
		ExistAroundEnemyCell,
		// 直前に置いた石の周りが8方向とも空セル
		All8AroundEmptyCell,
		// 直前に置いた石の周りが4方向とも空セルだが、8方向目のセルが空セルでない（行き止まり判定）
		All4AroundEmptyCellBut8AroundNotEmptyCell,
		// その他
		ElseCell
	}
}
