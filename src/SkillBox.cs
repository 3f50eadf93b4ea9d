/*
 * Holds one player's skill and shows its remaining count. Show and OnUseSkill both call Refresh,
 * which keeps one draggable item under the box while uses remain and removes it when none do.
 * While the item is dragged over the board, OnBoardDrag asks DragDropSkillUtility for the cells it
 * would hit and has BoardManager highlight them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// プレイヤーのスキルの箱。プレイヤーの下に置く。残り回数があればドラッグできるスキル(子 "Skill": Image、
/// DragAndDropItem)を持つ。盤に落として使われたアイテムは消えるので、回数が残っていれば作り直す。
/// </summary>
public class SkillBox : MonoBehaviour {

	[SerializeField] Text countText;

	SkillBattleInfo skillBattleInfo;
	GameObject skillItem;
	int lastDragX;
	int lastDragY;

	public Player GetPlayer() {
		return GetComponentInParent<Player>();
	}

	/// <summary>
	/// Repeated calls add no second DragAndDropCell.
	/// </summary>
	public void Init() {
		// ドラッグ中のアイコンはこの置き場所の親の下に出る
		if (GetComponent<DragAndDropCell>() == null) {
			gameObject.AddComponent<DragAndDropCell>();
		}
	}

	public void Show(SkillBattleInfo skillBattleInfo) {
		this.skillBattleInfo = skillBattleInfo;
		Refresh();
	}

	public void OnUseSkill() {
		Refresh();
	}

	void Refresh() {
		countText.text = skillBattleInfo.skillCount.ToString();
		// 盤に落とされた(子でなくなった)アイテムは使われて消える
		bool hasItem = skillItem != null && skillItem.transform.parent == transform;
		// A new item is made only when uses remain and none sits here. Example: with count 2 after
		// an item was dropped on the board, a fresh one is built.
		if (skillBattleInfo.skillCount > 0 && !hasItem) {
			skillItem = new GameObject("Skill");
			skillItem.transform.SetParent(transform, false);
			skillItem.AddComponent<Image>().color = ColorUtility.PlayerColor(GetPlayer().IsBlack);
			skillItem.AddComponent<DragAndDropItem>().dragType = DragAndDropItem.DragType.GameSkill;
		} else if (skillBattleInfo.skillCount <= 0 && hasItem) {
			Destroy(skillItem);
			skillItem = null;
		}
	}

	public void OnBeginDrag() {
		// Resetting to (0,0) makes the first OnBoardDrag redraw, unless the first cell is (0,0)
		// itself.
		lastDragX = 0;
		lastDragY = 0;
	}

	/// <summary>
	/// ドラッグ中: 今の落とし先で当たるマスを、使えるかどうかの色で見せる。
	/// </summary>
	public void OnBoardDrag(int x, int y) {
		// The board work is skipped while the pointer stays on the same cell.
		if (x == lastDragX && y == lastDragY) {
			return;
		}
		lastDragX = x;
		lastDragY = y;
		CellInfo target = BoardManager.Instance().GetCellInfo(x, y);
		List<IntVector2> positions = new List<IntVector2>();
		foreach (CellInfo info in DragDropSkillUtility.GetCellInfoes(skillBattleInfo.skill.type, target, BoardManager.Instance().GetCellInfoes())) {
			positions.Add(info.ToIntVector2());
		}
		// All target cells get one colour, chosen by whether the drop cell itself is placeable.
		BoardManager.Instance().ShowTarget(positions, target.isPlacable);
	}
}
