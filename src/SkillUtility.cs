/*
 * Previews what a skill would change. For each candidate drop cell in cellInfoes, it gets the hit
 * cells from DragDropSkillUtility, searching that same list. It counts the changes the skill's
 * group makes and keeps only the drop cells that change something. A skill whose group is None
 * gives an empty list.
 */
using System.Collections.Generic;

/// <summary>
/// スキルの効き目。当たったマス(DragDropSkillUtility)のうち、
/// Fire: フラグのない相手のマスを空きに、Flag: フラグのない自分のマスにフラグを、
/// Paint: フラグのない空きマスと相手のマスを自分の色に、Clean: 相手のフラグを取る。
/// </summary>
public class SkillUtility {

	public class TargetInfo {
		public CellInfo target;
		public int selfCellIncreaseNum;
		public int selfFlagIncreaseNum;
		public int enemyCellDecreaseNum;
		public int enemyFlagDecreaseNum;
	}

	/// <summary>
	/// 何かが変わる落とし先と、その増減(減る数も正の数)。
	/// </summary>
	public static List<TargetInfo> TargetCells(bool isBlack, SkillType.Type skillType, List<CellInfo> cellInfoes) {
		List<TargetInfo> result = new List<TargetInfo>();
		SkillType.Group group = SkillType.SkillGroup(skillType);
		if (group == SkillType.Group.None) {
			return result;
		}
		Cell.State myState = isBlack ? Cell.State.Black : Cell.State.White;
		Cell.State enemyState = isBlack ? Cell.State.White : Cell.State.Black;

		foreach (CellInfo target in cellInfoes) {
			TargetInfo info = new TargetInfo();
			info.target = target;
			foreach (CellInfo cell in DragDropSkillUtility.GetCellInfoes(skillType, target, cellInfoes)) {
				// Each hit cell is counted by at most one rule, the one for the skill's group.
				if (group == SkillType.Group.Fire && cell.state == enemyState && !cell.isBan) {
					info.enemyCellDecreaseNum++;
				} else if (group == SkillType.Group.Flag && cell.state == myState && !cell.isBan) {
					info.selfFlagIncreaseNum++;
				} else if (group == SkillType.Group.Paint && cell.state != myState && !cell.isBan) {
					info.selfCellIncreaseNum++;
					if (cell.state == enemyState) {
						info.enemyCellDecreaseNum++;
					}
				} else if (group == SkillType.Group.Clean && cell.state == enemyState && cell.isBan) {
					info.enemyFlagDecreaseNum++;
				}
			}
			// Drop cells where nothing would change are left out.
			if (info.selfCellIncreaseNum + info.selfFlagIncreaseNum + info.enemyCellDecreaseNum + info.enemyFlagDecreaseNum > 0) {
				result.Add(info);
			}
		}
		return result;
	}
}
