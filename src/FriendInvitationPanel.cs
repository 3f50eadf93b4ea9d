/*
 * Animates a popup of invite and share buttons: Show fades and grows the main panel from a small
 * scale while sliding it from origin to target, and Hide reverses the scale and fade, then
 * deactivates the object when done. Each social button plays a click sound, logs an analytics
 * event and calls the matching social helper. isOnClose blocks repeated closes during the hide
 * animation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FriendInvitationPanel : MonoBehaviour
{
	[SerializeField]
	private Button facebookButton;
	[SerializeField]
	private Button lineButton;
	[SerializeField]
	private Button facebookShareButton;
	[SerializeField]
	private Button twitterShareButton;

	[SerializeField]
	private Text invitationText;
	
	[SerializeField]
	private Text shareText;

	[SerializeField]
	private GameObject mainPanel;
	[SerializeField]
	private GameObject origin;
	[SerializeField]
	private GameObject target;

	[SerializeField]
	private Image bg;

	[SerializeField]
	private List<Text> allTexts;
	[SerializeField]
	private List<Image> allImages;

	private bool isOnClose;

	private float showTime = 0.4f;
	private Vector3 initialScale = new Vector3(0.1f,0.05f);
	private float finalScale = 1.0f;

	public void Show()
	{
		isOnClose = false;

		var text = I2.Loc.ScriptLocalization.SHARE;
		var convertText = text;
		// Turns the localized word into sentence case, for example "SHARE" into "Share"; strings
		// shorter than two characters are left as they are.
		if (convertText.Length >= 2)
			convertText = text[0].ToString().ToUpper() + text.Substring(1).ToLower();

		shareText.text = convertText;


		FirebaseAnalyticsLogger.FacebookInvite("FriendInvitationPanel.Show");

		SetAlpha(0);
		mainPanel.transform.position = origin.transform.position;
		mainPanel.transform.localScale = initialScale;
		iTween.ScaleTo(mainPanel, iTween.Hash("x",finalScale,"y",finalScale,"time",showTime, "easeType","easeOutExpo"));
		// iTween calls SetAlpha with the tweened value each frame, and SetAlpha also moves the
		// panel, so the slide follows the scale tween.
		iTween.ValueTo(this.gameObject, iTween.Hash("from",0f,"to",1f,"time",showTime, "onupdate",nameof(this.SetAlpha)));
	}


	public void Hide()
	{
		if(isOnClose) return;

		isOnClose = true;
		var hideTime = 0.2f;

		iTween.ScaleTo(mainPanel, iTween.Hash("x",initialScale.x,"y",initialScale.y,"time",hideTime));
		iTween.ValueTo(this.gameObject, iTween.Hash("from",1f,"to",0f,"time",hideTime, "onupdate",nameof(this.SetAlpha),"oncomplete",nameof(OnCompleteHide),"oncompletetarget",this.gameObject));
	}

	private void SetAlpha(float alpha)
	{
		float scale = mainPanel.transform.localScale.x;
		// Progress is read from the current x scale: with a start of 0.1 and an end of 1, a scale
		// of 0.55 gives 0.5, halfway from origin to target.
		float ratio = (scale - initialScale.x) / (finalScale - initialScale.x);
		mainPanel.transform.position = Vector3.Lerp(origin.transform.position, target.transform.position, ratio);
		
		var c = bg.color;
		// The dimmed background tops out at 100/255 of full opacity, about 0.39, while texts and
		// images reach full alpha.
		c.a = alpha * 100 / 255;
		bg.color = c;

		foreach(var text in allTexts)
		{
			var tempColor = text.color;
			tempColor.a = alpha;
			text.color = tempColor;
		}

		foreach(var image in allImages)
		{
			var tempColor = image.color;
			tempColor.a = alpha;
			image.color = tempColor;
		}
	}

	private void OnCompleteHide()
	{
		this.gameObject.SetActive(false);
	}

	public void LineButtonClicked()
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();

		FirebaseAnalyticsLogger.LineShare("FriendPanel");

		SocialUtility.LineInvite();
	}

	public void FacebookButtonClicked()
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();

		FirebaseAnalyticsLogger.FacebookInvite("FriendPanel");

		SocialUtility.FacebookInvite();
	}

	public void FacebookShareButtonClicked()
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();

		FirebaseAnalyticsLogger.FacebookShare("FriendPanel");

		SocialUtility.FacebookShare();
	}

	public void TwitterShareButtonClicked()
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();

		FirebaseAnalyticsLogger.TwitterShare("FriendPanel");

		SocialUtility.TwitterShare();
	}

	public void CancelButtonClicked()
	{
		// Checked before the sound so a second tap during the hide animation stays silent.
		if(isOnClose) return;

		ZenneNixSoundManager.Instance().PlaySoundClick();

		this.Hide();
	}
}
