/*
 * Writes the bonus as "+0.5" from GameManager.FirstPlayerBonusScore, shows itself, and hides again
 * 1.5 seconds later through Invoke.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 先手のボーナス(GameManager.FirstPlayerBonusScore)を少しの間だけ知らせる。
/// </summary>
public class FirstPlayerBonus : MonoBehaviour {

	const float ShowTime = 1.5f;

	[SerializeField] Text bonusText;

	public void ShowAnimation() {
		bonusText.text = "+" + GameManager.FirstPlayerBonusScore;
		gameObject.SetActive(true);
		Invoke("Hide", ShowTime);
	}

	void Hide() {
		gameObject.SetActive(false);
	}
}
