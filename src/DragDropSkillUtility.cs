/*
 * Fixed shapes add their offsets around the target. Expanding shapes add the target and then walk
 * outward along the chosen lines. Add drops off-board cells and cells already taken, so each cell
 * appears once. For example, Diagonals from (1, 1) yields 16 cells: the target plus 15 up the
 * diagonal, since the down-right line leaves the board at once.
 */
using System.Collections.Generic;

/// <summary>
/// スキルを target に落としたときに当たるマス(盤上のもの)。形は SkillShapeType。
/// 伸びる形は盤の端まで: Vertical は縦の列、Horizontal は横の行、Diagonal1 は右下がり、
/// Diagonal2 は右上がりの斜め、VerticalHorizontal と Diagonals はその両方。
/// 当たったマスにどう効くかはグループ次第(SkillUtility)。
/// </summary>
public class DragDropSkillUtility {

	public static List<CellInfo> GetCellInfoes(SkillType.Type skillType, CellInfo target, List<CellInfo> cellInfoes) {
		SkillShapeType.Type shapeType = SkillShapeType.GetShapeType(skillType);
		List<CellInfo> result = new List<CellInfo>();
		if (!SkillShapeType.IsExpandType(shapeType)) {
			foreach (SkillShapeType.SkillElement e in SkillShapeType.SkillElements(shapeType)) {
				Add(result, target.x + e.x, target.y + e.y, cellInfoes);
			}
			return result;
		}

		bool vertical = shapeType == SkillShapeType.Type.Vertical || shapeType == SkillShapeType.Type.VerticalHorizontal;
		bool horizontal = shapeType == SkillShapeType.Type.Horizontal || shapeType == SkillShapeType.Type.VerticalHorizontal;
		bool down = shapeType == SkillShapeType.Type.Diagonal1 || shapeType == SkillShapeType.Type.Diagonals;
		bool up = shapeType == SkillShapeType.Type.Diagonal2 || shapeType == SkillShapeType.Type.Diagonals;
		// The target goes first, and k == 0 is skipped below.
		Add(result, target.x, target.y, cellInfoes);
		// k from -16 to 16 reaches both board edges from any target, and Add discards steps that
		// land off the board.
		for (int k = -BoardUtility.BoardSize; k <= BoardUtility.BoardSize; k++) {
			if (k == 0) {
				continue;
			}
			if (vertical) { Add(result, target.x, target.y + k, cellInfoes); }
			if (horizontal) { Add(result, target.x + k, target.y, cellInfoes); }
			// y grows upward, so x + k, y - k runs down to the right.
			if (down) { Add(result, target.x + k, target.y - k, cellInfoes); }
			if (up) { Add(result, target.x + k, target.y + k, cellInfoes); }
		}
		return result;
	}

	static void Add(List<CellInfo> result, int x, int y, List<CellInfo> cellInfoes) {
		CellInfo cell = BoardUtility.GetCell(x, y, cellInfoes);
		// Contains compares references, and GetCell returns entries of the list, so a cell reached
		// by two lines is kept once.
		if (cell != null && !result.Contains(cell)) {
			result.Add(cell);
		}
	}
}
