/*
 * Popup inviting friends through Facebook or LINE, each paying 5 coins. The Facebook path pays and
 * hides in the invite callback. The LINE path only sets lineShared, and OnApplicationPause pays
 * when the app resumes. ShouldShowPanel offers the popup rarely. This panel has no close guard, so
 * each close press calls Hide.
 */
using System.Collections.Generic;
using SocialLibrary;
using UnityEngine;
using UnityEngine.UI;

public class SocialInvitePanel : MonoBehaviour {
	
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
	/// <summary>
	/// Set by LineButtonClicked and cleared by the first resume that pays the reward.
	/// </summary>
	private bool lineShared;

	void OnApplicationPause(bool isPause)
	{
		if(isPause)
		{
			
		}
		else
		{
			// The first resume after the LINE button pays once, then turns the panel off without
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
		// 分析
		FirebaseAnalyticsLogger.FacebookInvite("ResultInvitePopup.Show");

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

	public void FacebookButtonClicked()
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();

		// 分析
		FirebaseAnalyticsLogger.FacebookInvite("ResultInvitePopup.Click");

		// The reward and hide happen only when SocialUtility calls this callback.
		SocialUtility.FacebookInvite(()=>{
			// 成功
			CoinManager.Instance().AddCoin(5);
			ZenneNixSoundManager.Instance().PlayID4Gold();

			Hide();
		});
	}

	public void LineButtonClicked()
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();

		// 分析
		FirebaseAnalyticsLogger.LineShare("ResultInvitePopup.Click");

		SocialUtility.LineInvite();
		lineShared = true;
	}

	public void CloseButtonClicked()
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();
		Hide();
	}

	public static bool ShouldShowPanel()
	{
		// フレンド対戦中は出ない
		if(GameManager.Instance().isFriendBattle) { return false; }

		// チュートリアルクリア後でなければならない
		if(!TutorialManager.Instance().IsTutorialFinish()) { return false; }

		// Facebookに接続しているか
		if(!SocialUtility.IsPossibleFacebookInvite()) { return false; }

		float random = UnityEngine.Random.value;

		// Reached only after the friend-battle, tutorial and Facebook gates pass.
		if(random < 0.03f)	// 3%
		{
			return true;
		}
		return false;
	}
}
