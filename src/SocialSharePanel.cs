/*
 * Popup for sharing to Twitter, Facebook or LINE, paying 5 coins. Twitter and Facebook shares get
 * this object's name and the method name OnFinishedPost, which then receives an outcome message.
 * LINE pays on resume through lineShared and OnApplicationPause, as the invite popup does. Only
 * the close button is guarded by isOnClose.
 */
using System.Collections.Generic;
using SocialLibrary;
using UnityEngine;
using UnityEngine.UI;

public class SocialSharePanel : MonoBehaviour {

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
	private bool lineShared;

	private bool isOnClose;

	void OnApplicationPause(bool isPause)
	{
		if(isPause)
		{
			
		}
		else
		{
			// The first resume after the LINE button pays once and turns the panel off without
			// animation.
			if(lineShared)
			{
				lineShared = false;

				// 成功
				CoinManager.Instance().AddCoin(5);
				ZenneNixSoundManager.Instance().PlayID4Gold();

				gameObject.SetActive(false);
			}
		}
	}

	public void Show()
	{
		isOnClose = false;

		// 分析
		FirebaseAnalyticsLogger.LineShare("ResultSharePopup.Show");

		SetAlpha(0);
		gameObject.SetActive(true);

		mainPanel.transform.localScale = Vector3.zero;
		iTween.ScaleTo(mainPanel, iTween.Hash("x",1, "y",1, "time",showTime, "easeType", "easeOutExpo"));
		iTween.ValueTo(gameObject, iTween.Hash("from",0f, "to",1f, "time",showTime, "onupdate","SetAlpha"));
	}

	private void SetAlpha(float alpha)
	{
		Color tempColor = bg.color;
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

	public void Hide()
	{
		float hideTime = 0.2f;
		iTween.ScaleTo(mainPanel, iTween.Hash("x",0f, "y",0f, "time",hideTime, "oncomplete","OnCompleteHide", "oncompletetarget",gameObject));

		iTween.ValueTo(gameObject, iTween.Hash("from",1f, "to",0f, "time",hideTime, "onupdate","SetAlpha"));
	}

	private void OnCompleteHide()
	{
		gameObject.SetActive(false);
	}
		
	public void TwitterButtonClicked()
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();

		// 分析
		FirebaseAnalyticsLogger.TwitterShare("ResultSharePopup.Click");

		// OnFinishedPost is named here as a string, so renaming the method means changing this
		// call too.
		SocialUtility.TwitterShare(gameObject.name, "OnFinishedPost");
	}

	public void OnFinishedPost(string message)
	{
		Debug.Log("OnFinishedPost : " + message);

		// Only the exact message "Result: Succeed" pays 5 coins. Any other message still hides the
		// popup.
		if(message == "Result: Succeed")
		{
			// 成功
			CoinManager.Instance().AddCoin(5);
			ZenneNixSoundManager.Instance().PlayID4Gold();
		}

		Hide();
	}

	public void FacebookButtonClicked()
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();

		// 分析
		FirebaseAnalyticsLogger.FacebookShare("ResultSharePopup.Click");

		SocialUtility.FacebookShare(gameObject.name, "OnFinishedPost");
	}

	public void LineButtonClicked()
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();

		// 分析
		FirebaseAnalyticsLogger.LineShare("ResultSharePopup.Click");

		SocialUtility.LineInvite();
		// No reward is paid here. OnApplicationPause pays it once the app resumes.
		lineShared = true;
	}

	public void CloseButtonClicked()
	{
		if(isOnClose)
		{
			return;
		}

		isOnClose = true;

		ZenneNixSoundManager.Instance().PlaySoundClick();
		Hide();
	}

	public static bool ShouldShowPanel()
	{
		return false;
	}
}
