/*
 * Popup asking the player to rate the app. ShouldShowReviewPanel decides when it appears, and Show
 * animates it in with analytics logging. The review and never-show buttons store RatedKey, so the
 * popup is not offered again. Close and never-show share the isOnClose guard and hide animation,
 * while the review button deactivates the panel at once.
 */
using SocialLibrary;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// //////////////////////////////////////////////////////
/// レビュー誘導ポップアップ
public class ReviewPanel : MonoBehaviour {

	public const string AppId = "com.zennenix.monotone";
	/// <summary>
	/// Only the presence of this key is read, through IsRated. The stored value 1 is never
	/// examined.
	/// </summary>
	const string RatedKey = "RatedKey";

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

		FirebaseAnalyticsLogger.Review("ReviewPanel.Show");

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

	/// <summary>
	/// レビューボタン押下時の処理
	/// </summary>
	public void ReviewButtonClicked()
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();

		FirebaseAnalyticsLogger.Review("ReviewPanel.Review");

		// Rate stores the key before opening the store page, so the popup stops appearing even if
		// the player leaves without rating.
		Rate();

		gameObject.SetActive(false);
	}

	/// <summary>
	/// 今後表示しないことを選択
	/// </summary>
	public void NeverShowButtonClicked()
	{
		if(isOnClose)
		{
			return;
		}
		isOnClose = true;

		ZenneNixSoundManager.Instance().PlaySoundClick();

		FirebaseAnalyticsLogger.Review("ReviewPanel.NeverShow");

		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(RatedKey, 1);

		Hide();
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
	public static bool ShouldShowReviewPanel()
	{
		// 一度レビューを完了している
		if(IsRated()) { return false; }

		// フレンド対戦中は出ない
		if(GameManager.Instance().isFriendBattle) { return false; }

		// ゲーム数で判定
		if(RecordManager.Instance().StraightVictory > 0 && (RecordManager.Instance().TotalVictoryNumber() % 15) == 0) { return true; }

		// True comes only when not yet rated, outside a friend battle, on a winning streak, with
		// total wins a multiple of 15. So 30 wins with a streak of 2 returns true, and 31 wins
		// does not.
		return false;
	}

	/// <summary>
	/// レビュー状態取得
	/// </summary>
	/// <returns><c>true</c>, if rated was ised, <c>false</c> otherwise.</returns>
	private static bool IsRated()
	{
		return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(RatedKey);
	}

	/// <summary>
	/// Public and static, so it can mark the player as rated and open the store page without this
	/// panel being shown.
	/// </summary>
	public static void Rate()
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(RatedKey, 1);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.zennenix.monotone");
	}
}
