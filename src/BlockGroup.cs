/*
 * The draggable picture of a Block. SetColor paints this object's Image and every child Image in
 * the player's colour, and SetAlphaColor uses DragAlpha opacity.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ドラッグされるブロックの見た目(Block の子)。
/// </summary>
public class BlockGroup : MonoBehaviour {

	// ドラッグ中の透明度
	const float DragAlpha = 0.5f;

	public Block parentBlock;

	public void SetColor(bool isBlack) {
		SetColor(ColorUtility.PlayerColor(isBlack));
	}

	public void SetAlphaColor(bool isBlack) {
		Color color = ColorUtility.PlayerColor(isBlack);
		color.a = DragAlpha;
		SetColor(color);
	}

	void SetColor(Color color) {
		foreach (Image image in GetComponentsInChildren<Image>()) {
			image.color = color;
		}
	}
}
