using UnityEngine;

/// <summary>
/// デッキ画面のブロック。isCloneBlock はドラッグ中の複製(DragAndDropItem が立てる)で、元の枠に合わせない。
/// </summary>
public class AdjustBlock : MonoBehaviour {

	public bool isCloneBlock;
}
