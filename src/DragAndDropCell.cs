/*
 * A drop target that reparents a dropped item into itself and then notifies itself and each of its
 * ancestors through OnItemPlace.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// ドラッグアンドドロップの置き場所。盤のマスでは cell を持つ。手札の箱(BlockBox、SkillBox)では
/// ドラッグ中のアイコンの親を決める元の置き場所になる。
/// </summary>
public class DragAndDropCell : MonoBehaviour {

	/// <summary>
	/// 置かれたときの知らせ(OnItemPlace の引数)。
	/// </summary>
	public class DropDescriptor {
		public DragAndDropItem item;
		public DragAndDropCell sourceCell;
		public DragAndDropCell destinationCell;
	}

	public Cell cell;

	/// <summary>
	/// ドラッグ中のアイテムがこのマスに落とされたとき。空いていればアイテムをこのマスへ移し、
	/// OnItemPlace を親へ順に送る。盤へのゲームのドラッグは DragAndDropItem.OnEndDrag が置くので扱わない。
	/// </summary>
	public void OnDrop(PointerEventData data) {
		var item = DragAndDropItem.draggedItem;
		// Drops are ignored when there is no dragged item or icon, or when this cell already holds
		// an item.
		if (item == null || DragAndDropItem.icon == null || GetComponentInChildren<DragAndDropItem>() != null) {
			return;
		}
		if (item.dragType == DragAndDropItem.DragType.GameBlock || item.dragType == DragAndDropItem.DragType.GameSkill) {
			return;
		}
		var desc = new DropDescriptor { item = item, sourceCell = DragAndDropItem.sourceCell, destinationCell = this };
		// Parenting without keeping the world position and then zeroing the local position centers
		// the item in this cell.
		item.transform.SetParent(transform, false);
		item.transform.localPosition = Vector3.zero;
		// The loop starts at this object, so its own OnItemPlace handlers are called before those
		// of its parents.
		for (var t = transform; t != null; t = t.parent) {
			t.gameObject.SendMessage("OnItemPlace", desc);
		}
	}
}
