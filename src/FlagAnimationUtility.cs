/*
 * Both overloads turn a drop position into board cells and pass them to
 * BoardManager.ShowCannotPut. A block's cells are each element placed from (x, y) in the block's
 * current direction; a skill's cells come from DragDropSkillUtility, starting at the cell under
 * the position.
 */
using System.Collections.Generic;

/// <summary>
/// 置けない所に落としたときの印: ブロックなら (x, y) に置いたとき占めるマス、スキルなら当たるマスを禁止の色にする。
/// 印はアイテムが戻り終わったときの LightOff / ForbiddenHighlightOff で消える。
/// </summary>
public class FlagAnimationUtility {

	public static void FlagAnimation(IntVector2 pos, int boxIndex) {
		// Only Player1's block boxes are read, so boxIndex refers to the local player's hand.
		Block block = GameManager.Instance().Player1.BlockBoxes()[boxIndex].currentBlock;
		List<IntVector2> positions = new List<IntVector2>();
		foreach (Block.BlockElement element in block.elements) {
			positions.Add(BoardUtility.CalcPosition(pos.x, pos.y, element, block.direction));
		}
		BoardManager.Instance().ShowCannotPut(positions);
	}

	public static void FlagAnimation(IntVector2 pos, SkillType.Type skillType) {
		List<CellInfo> cellInfoes = BoardManager.Instance().GetCellInfoes();
		List<IntVector2> positions = new List<IntVector2>();
		foreach (CellInfo info in DragDropSkillUtility.GetCellInfoes(skillType, BoardManager.Instance().GetCellInfo(pos.x, pos.y), cellInfoes)) {
			positions.Add(info.ToIntVector2());
		}
		BoardManager.Instance().ShowCannotPut(positions);
	}
}
