/*
 * Flashes a player's type and remaining block count, then hides itself after ShowTime seconds;
 * Invoke finds Hide by its name string.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 手番の始めに、そのプレイヤーの残りブロック数を少しの間だけ大きく出す。
/// </summary>
public class BigLeftNumberPanel : MonoBehaviour {

	const float ShowTime = 1f;

	[SerializeField] Text numberText;

	public void Show(int leftBlockNumber, PlayerType.Type playerType) {
		numberText.text = playerType + " " + leftBlockNumber;
		gameObject.SetActive(true);
		Invoke("Hide", ShowTime);
	}

	void Hide() {
		gameObject.SetActive(false);
	}
}
