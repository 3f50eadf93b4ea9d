/*
 * Popup that opens by growing its main panel from zero scale while fading every listed graphic in.
 * It closes with the reverse 0.2 second animation and then deactivates itself. Both tweens call
 * SetAlpha by name, and isOnClose blocks repeated OK presses until the next Show.
 */
using SocialLibrary;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// /////////////////////////////////////////////////////////
/// フレンド対戦不可ポップアップ
public class CannotPlayFriendBattlePanel : MonoBehaviour {

	[SerializeField]
	private Image bg;
	[SerializeField]
	private GameObject mainPanel;
	[SerializeField]
	private List<Text> allTexts;
	[SerializeField]
	private List<RawImage> allRawImages;
	[SerializeField]
	private List<Image> allImages;

	private float showTime = 0.4f;

	private bool isOnClose;

	public void Show()
	{
		isOnClose = false;

		// Alpha is zeroed before activation so the first visible frame does not flash at full
		// opacity.
		SetAlpha(0);
		gameObject.SetActive(true);

		mainPanel.transform.localScale = Vector3.zero;
		iTween.ScaleTo(mainPanel, iTween.Hash("x",1, "y",1, "time",showTime, "easeType", "easeOutExpo"));
		iTween.ValueTo(gameObject, iTween.Hash("from",0f, "to",1f, "time",showTime, "onupdate","SetAlpha"));
	}

	private void SetAlpha(float alpha)
	{
		Color tempColor = bg.color;
		// The backdrop peaks at 100/255. At alpha 0.5 it gets about 0.196 while the other graphics
		// get 0.5, replacing any alpha they had.
		tempColor.a = alpha * (100f/255f);
		bg.color = tempColor;

		foreach(Text text in allTexts)
		{
			Color c = text.color;
			c.a = alpha;
			text.color = c;
		}

		foreach(RawImage rawImage in allRawImages)
		{
			Color c = rawImage.color;
			c.a = alpha;
			rawImage.color = c;
		}

		foreach(Image image in allImages)
		{
			Color c = image.color;
			c.a = alpha;
			image.color = c;
		}
	}

	private void Hide()
	{
		float hideTime = 0.2f;
		// The completion callback is sent to this object, not to mainPanel where the scale tween
		// runs.
		iTween.ScaleTo(mainPanel, iTween.Hash("x",0f, "y",0f, "time",hideTime, "oncomplete","OnCompleteHide", "oncompletetarget",gameObject));

		iTween.ValueTo(gameObject, iTween.Hash("from",1f, "to",0f, "time",hideTime, "onupdate","SetAlpha"));
	}

	private void OnCompleteHide()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// OKボタン押下時の処理
	/// </summary>
	public void OKButtonClicked()
	{
		if(isOnClose)
		{
			return;
		}
		isOnClose = true;

		ZenneNixSoundManager.Instance().PlaySoundClick();

		Hide();
	}
}
