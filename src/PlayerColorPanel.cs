/*
 * Paints one player's colour into an image. OnPlayerChange picks between that colour and gray
 * using the side stored by SetColor, so SetColor or ResetColor must run first.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// プレイヤーの色。自分の手番でない間は灰色。
/// </summary>
public class PlayerColorPanel : MonoBehaviour {

	[SerializeField] Image colorImage;

	bool isBlack;

	public void SetColor(bool isBlack) {
		this.isBlack = isBlack;
		colorImage.color = ColorUtility.PlayerColor(isBlack);
	}

	public void ResetColor(bool isBlack) {
		SetColor(isBlack);
	}

	public void OnPlayerChange(bool active) {
		colorImage.color = active ? ColorUtility.PlayerColor(isBlack) : ColorUtility.GrayColor();
	}
}
