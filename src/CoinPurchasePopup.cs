/*
 * Animated coin purchase popup. Show clears the close guard, picks which title to show, refreshes
 * the purchase panel, then uses iTween to grow the main panel from a small scale while fading
 * everything in. SetAlpha is the fade tween's per-frame callback and also sets the panel's
 * position from its current scale, so movement, growth and fade stay in step. Hide runs the
 * reverse tweens and deactivates the object when the shrink completes.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class CoinPurchasePopup : MonoBehaviour
{
	[SerializeField] private CoinPurchasePanel coinPurchasePanel = null;

	// Alpha変更
	[SerializeField] private Image bg = null;
	[SerializeField] private Text titleText = null;
	[SerializeField] private Text coinPleaseText = null;

	[SerializeField] private GameObject mainPanel = null;
	[SerializeField] private GameObject mainOrigin = null;
	[SerializeField] private GameObject mainTarget = null;

	[SerializeField] private System.Collections.Generic.List<Text> allTexts = null;
	[SerializeField] private System.Collections.Generic.List<RawImage> allRawImages = null;
	[SerializeField] private System.Collections.Generic.List<Image> allImages = null;

	private bool isOnClose = false;

	private float showTime = 0.4f;
	private float initialScale = 0.05f;
	private float finalScale = 1.0f;

	public void CancelButtonClicked()
	{
		// Ignores repeated cancel taps while the popup is closing; Show clears the flag again.
		if (isOnClose)
		{
			return;
		}
		isOnClose = true;

		ZenneNixSoundManager.Instance().PlaySoundClick();

		Hide();
	}

	public void Show(bool isCoinPlease = false)
	{
		isOnClose = false;

		SetAlpha(0.0f);

		titleText.gameObject.SetActive(!isCoinPlease);
		coinPleaseText.gameObject.SetActive(isCoinPlease);

		coinPurchasePanel.UpdatePanel();
		gameObject.SetActive(true);

		// Position and scale are reset before the tweens start, so each opening begins at the
		// origin object at 5% size.
		mainPanel.transform.position = mainOrigin.transform.position;
		mainPanel.transform.localScale = initialScale * Vector3.one;
		iTween.ScaleTo(mainPanel, iTween.Hash("x", finalScale, "y", finalScale, "time", showTime, "easeType", "easeOutExpo", "oncomplete", "OnCompleteScale", "oncompletetarget", gameObject));
		iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", showTime, "onupdate", "SetAlpha"));
	}

	private void SetAlpha(float alpha)
	{
		float scale = mainPanel.transform.localScale.x;
		// Progress comes from the scale, not from alpha: scale 0.05 gives 0 (origin), 1.0 gives 1
		// (target), and 0.525 gives 0.5, halfway between them.
		float progress = (scale - initialScale) / (finalScale - initialScale);
		mainPanel.transform.position = Vector3.Lerp(mainOrigin.transform.position, mainTarget.transform.position, progress);

		Color color = bg.color;
		// The background only reaches 100/255, about 0.39 opacity, so it dims what lies behind the
		// popup without hiding it.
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

	public void Hide()
	{
		float time = 0.2f;

		iTween.ScaleTo(mainPanel, iTween.Hash("x", initialScale, "y", initialScale, "time", time, "oncomplete", "OnCompleteHide", "oncompletetarget", gameObject));
		iTween.ValueTo(gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", time, "onupdate", "SetAlpha"));
	}

	private void OnCompleteHide()
	{
		gameObject.SetActive(false);
	}
}
