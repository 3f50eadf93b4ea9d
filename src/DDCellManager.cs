/*
 * Builds the board's cells through DDCellCreator on wake and turns drops onto those cells into
 * game actions. A dropped block is reported to GameManager with the target cell's coordinates and
 * the index of the box it came from. A dropped skill works out the affected cells for the current
 * player's skill, uses it and destroys the dragged item.
 */
using System.Collections.Generic;
using UnityEngine;

public class DDCellManager : MonoBehaviour {

    //シングルトン。
	private static DDCellManager manager;
	public static DDCellManager Instance() {

		if (manager == null) {
			// Found under the object tagged "Board", not "Manager".
			manager = GameObject.FindGameObjectWithTag("Board").GetComponentInChildren<DDCellManager>();
		}

		return manager;
	}

    [SerializeField]
    DDCellCreator creator;
    public List<Cell> cells;

    //セルの大きさ。
    public float cellSize = 50f;

    void Awake() {
        // The default cellSize of 50 is replaced with the creator's computed size before the cells
        // are made.
        cellSize = creator.CalcCellSize();
        this.cells = creator.Create();
    }

    /// <summary>
    /// ドラッグドロップで置かれた時。
    /// </summary>
    /// <param name="desc"></param>
    public void OnItemPlace(DragAndDropCell.DropDescriptor desc) {

        if (desc.item.dragType == DragAndDropItem.DragType.GameBlock) {
            int blockIndex = desc.item.GetComponent<BlockGroup>()
                .parentBlock.parentBox.boxIndex;
            DragAndDropCell cell = desc.destinationCell;

            GameManager.Instance().OnBlockPlace(
                cell.cell.cellInfo.x,
                cell.cell.cellInfo.y,
                blockIndex
            );

        } else if (desc.item.dragType == DragAndDropItem.DragType.GameSkill) {

            DragAndDropCell cell = desc.destinationCell;

            bool isBlackTurn = GameManager.Instance().IsBlackTurn();
            Skill skill = SkillManager.Instance().GetSkill(isBlackTurn);
            var cellInfos = DragDropSkillUtility.GetCellInfoes(
                    skill.type,
                    cell.cell.cellInfo,
                    BoardManager.Instance().GetCellInfoes()
            );

            SkillManager.Instance().UseSkill(
                cell.cell.cellInfo,
                cellInfos
            );

            // Only the skill item is destroyed here, and immediately; a dropped block item is left
            // in place, and drags of any other type are ignored.
            GameObject.DestroyImmediate(desc.item.gameObject);
        }

    }


}
