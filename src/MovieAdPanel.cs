/*
 * Popup offering a rewarded video. ShouldShowPanel decides whether to offer it, and Show animates
 * it in and logs the view. The movie button plays the ad and grants coins on success. Closing uses
 * the same scale-and-fade and isOnClose guard as the other popups, but the movie path turns the
 * panel off directly.
 */
using System.Collections.Generic;
using SocialLibrary;
using UnityEngine;
using UnityEngine.UI;

/// //////////////////////////////////////////////////////
/// ムービー広告を促すポップアップ
public class MovieAdPanel : MonoBehaviour {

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

		FirebaseAnalyticsLogger.Movie("MovieAdPanel.Show");

		SetAlpha(0);
		gameObject.SetActive(true);

		mainPanel.transform.localScale = Vector3.zero;
		iTween.ScaleTo(mainPanel, iTween.Hash("x",1, "y",1, "time",showTime, "easeType", "easeOutExpo"));
		iTween.ValueTo(gameObject, iTween.Hash("from",0f, "to",1f, "time",showTime, "onupdate","SetAlpha"));
	}

	/// <summary>
	/// The backdrop peaks at 100/255 while the listed graphics reach full alpha.
	/// </summary>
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

	/// <summary>
	/// ムービー広告ボタン押下時の処理
	/// </summary>
	public void MovieButtonClicked()
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();

		FirebaseAnalyticsLogger.Movie("MovieAdPanel.Click");

		// This callback runs once the ad finishes. A successful view adds 5 coins and plays the
		// gold sound.
		AppLovinManager.Instance().Show((bool success) => {
			if(success)
			{
				// 報酬
				CoinManager.Instance().AddCoin(5);
				ZenneNixSoundManager.Instance().PlayID4Gold();
			}
			// The panel is turned off on success and failure alike, without the hide animation and
			// without setting isOnClose.
			gameObject.SetActive(false);
		});
	}

	/// <summary>
	/// クローズボタン押下時の処理
	/// </summary>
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

	/// <summary>
	/// ポップアップ表示条件成立処理
	/// </summary>
	/// <returns>The show panel.</returns>
	public static bool ShouldShowPanel()
	{
		// 動画が見れなければならない
		if(!AppLovinManager.Instance().IsReady()) { return false; }

		// フレンド対戦中は出ない
		if(GameManager.Instance().isFriendBattle) { return false; }

		// チュートリアルクリア後でなければならない
		if(!TutorialManager.Instance().IsTutorialFinish()) { return false; }

		// 制限時間なし対戦時は出ない
		if(NoLimitTimeBattleManager.Instance().IsNoLimitTimeBattle()) { return false; }

		// ランダムで判定
		float random = UnityEngine.Random.value;
		// The gates above run in order, so an unready ad skips the rest. Random.value lies between
		// 0 and 1, so a popup that passes them all is offered about 30% of the time.
		if(random < 0.30f) { return true; }

		return false;
	}
}
