/*
 * Shows the parent Player's leftBlockNumber, refreshed by each Animation or FlashEnd call. While
 * flashing, Update toggles the text every FlashTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// プレイヤー(親)の残りブロック数。Animation(true) で点滅させ、FlashEnd で止める。
/// </summary>
public class LeftNumberPanel : MonoBehaviour {

	const float FlashTime = 0.25f;

	[SerializeField] Text numberText;

	bool isFlashing;
	float flashTime;

	public void Init() {
		FlashEnd();
	}

	public void Animation(bool isFlash) {
		numberText.text = GetComponentInParent<Player>().leftBlockNumber.ToString();
		isFlashing = isFlash;
		flashTime = 0f;
	}

	public void FlashEnd() {
		isFlashing = false;
		numberText.text = GetComponentInParent<Player>().leftBlockNumber.ToString();
		numberText.enabled = true;
	}

	void Update() {
		if (!isFlashing) {
			return;
		}
		flashTime += Time.deltaTime;
		// At 0.6 s, 0.6 / 0.25 gives 2, which is even, so the text shows. Between 0.25 and 0.5 s
		// it is hidden.
		numberText.enabled = ((int)(flashTime / FlashTime)) % 2 == 0;
	}
}
