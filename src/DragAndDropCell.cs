using UnityEngine;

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
}
