/*
 * Coin treasure reward popup. Show computes the payout as the player's rating divided by the
 * treasure divisor, kept within 5 to 25 coins, fills the texts, and tweens the panel in from the
 * given origin object. When the grow tween completes, OnCompleteScale computes the amount again,
 * plays the gold sound, adds the coins and only then re-enables touch. Until that point, Cancel
 * and Hide do nothing, and Hide turns touch off again while it shrinks and fades the panel out.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class CoinTreasurePanel : MonoBehaviour
{
	// Alpha変更
	[SerializeField] private Image bg = null;
	[SerializeField] private GameObject mainPanel = null;
	[SerializeField] private GameObject mainOrigin = null;
	[SerializeField] private GameObject mainTarget = null;
	[SerializeField] private Text coinText = null;
	[SerializeField] private Text devideText = null;
	[SerializeField] private Text minMaxText = null;

	[SerializeField] private System.Collections.Generic.List<Text> allTexts = null;
	[SerializeField] private System.Collections.Generic.List<RawImage> allRawImages = null;
	[SerializeField] private System.Collections.Generic.List<Image> allImages = null;

	private float showTime = 0.4f;
	private float initialScale = 0.05f;
	private float finalScale = 1.0f;

	private bool touchable = true;

	public void Show(GameObject _origin)
	{
		touchable = false;

		// The origin is replaced on each call, so the panel grows out of whichever object opened
		// it.
		mainOrigin = _origin;

		ObscuredInt num = GetCoin();
		devideText.text = "/ " + CrownTreasureManager.DevideNum;
		coinText.text = num.ToString();

		// The displayed bounds mirror the 5 and 25 that GetCoin uses.
		int max = 25;
		int min = 5;
		minMaxText.text = "(" + ScriptLocalization.TRANS4_MIN + " " + min + ScriptLocalization.COIN.ToLower() + ", " + ScriptLocalization.TRANS4_MAX + " " + max + ScriptLocalization.COIN.ToLower() + ")";

		SetAlpha(0.0f);

		mainPanel.transform.position = mainOrigin.transform.position;
		mainPanel.transform.localScale = initialScale * Vector3.one;
		iTween.ScaleTo(mainPanel, iTween.Hash("x", finalScale, "y", finalScale, "time", showTime, "easeType", "easeOutExpo", "oncomplete", "OnCompleteScale", "oncompletetarget", gameObject));
		iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", showTime,"onupdate", "SetAlpha"));
	}

	private int GetCoin()
	{
		// Integer division truncates. With a divisor of 100, a rating of 1234 gives 12 coins, 80
		// gives 0 and is raised to 5, and 4000 gives 40 and is capped at 25.
		ObscuredInt num = RatingManager.Instance().GetRating() / (int)CrownTreasureManager.DevideNum;
		if (num > 25)
		{
			num = 25;
		}
		else if (num < 5)
		{
			num = 5;
		}

		return num;
	}

	private void OnCompleteScale()
	{
		touchable = true;

		// The amount is computed again here instead of being carried over from Show, so it
		// reflects the rating when the animation completes.
		ObscuredInt num = GetCoin();

		ZenneNixSoundManager.Instance().PlayID4Gold();

		CoinManager.Instance().AddCoin(num);
	}
	
	private void SetAlpha(float alpha)
	{
		float scale = mainPanel.transform.localScale.x;
		float progress = (scale - initialScale) / (finalScale - initialScale);
		mainPanel.transform.position = Vector3.Lerp(mainOrigin.transform.position, mainTarget.transform.position, progress);

		Color color = bg.color;
		color.a = alpha * 100f / 255f;
		bg.color = color;

		foreach (Text text in allTexts)
		{
			Color c = text.color;
			c.a = alpha;
			text.color = c;
		}

		foreach (RawImage image in allRawImages)
		{
			Color c = image.color;
			c.a = alpha;
			image.color = c;
		}

		foreach (Image image in allImages)
		{
			Color c = image.color;
			c.a = alpha;
			image.color = c;
		}
	}

	public void CancelButtonClicked()
	{
		if (!touchable)
		{
			return;
		}
		ZenneNixSoundManager.Instance().PlaySoundClick();

		Hide();
	}

	public void Hide()
	{
		if (!touchable)
		{
			return;
		}

		touchable = false;
		float time = 0.2f;
		iTween.ScaleTo(mainPanel, iTween.Hash("x", initialScale, "y", initialScale, "time", time, "oncomplete", "OnCompleteHide", "oncompletetarget", gameObject));
		iTween.ValueTo(gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", time, "onupdate", "SetAlpha"));
	}

	private void OnCompleteHide()
	{
		gameObject.SetActive(false);
	}
}
