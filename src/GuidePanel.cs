/*
 * Pops up a guide whose content is a per-language copy of one scroll view template. It grows,
 * fades in and slides from a start point chosen by guideType toward mainTarget. Show picks the
 * template by the current language's position in the localization list. SetAlpha drives the fade,
 * the slide and the copy's own fade each frame. Hide reverses the animation and deactivates the
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuidePanel : MonoBehaviour
{
	public enum GuideType
	{
		Friend,
		Item,
		Top
	}

	[SerializeField]
	private Image bg;
	[SerializeField]
	private List<GuideScrollViewPanel> guideScrollViewPanels;
	[SerializeField]
	private GameObject mainPanel;
	[SerializeField]
	private GameObject mainOrigin;
	[SerializeField]
	private GameObject topOrigin;
	[SerializeField]
	private GameObject friendOrigin;
	[SerializeField]
	private GameObject mainTarget;
	[SerializeField]
	private List<Text> allTexts;
	[SerializeField]
	private List<RawImage> allRawImages;
	[SerializeField]
	private List<Image> allImages;

	/// <summary>
	/// Top and Friend have their own start points; Item falls back to mainOrigin. Read on every
	/// animation frame, so changing guideType mid-animation changes the path.
	/// </summary>
	private GameObject Origin()
	{
		if(guideType == GuideType.Top)
		{
			return topOrigin;
		}
		else if(guideType == GuideType.Friend)
		{
			return friendOrigin;
		}
		return mainOrigin;
	}

	private GuideScrollViewPanel targetScrollViewPanel;

	private bool isOnClosed;

	private float showTime = 0.4f;
	private float initialScale = 0.05f;
	private float finalScale = 1.0f;
	/// <summary>
	/// Index of the template last copied; -1 makes the first Show always create a copy.
	/// </summary>
	private int targetIndex = - 1;
	public GuideType guideType = GuideType.Top;

	public void SetGuideType(GuideType _guideType)
	{
		guideType = _guideType;
	}

	public void Show()
	{
		isOnClosed = false;

		foreach(var guideScrollView in guideScrollViewPanels)
		{
			guideScrollView.gameObject.SetActive(false);
		}
        
        var languages = I2.Loc.LocalizationManager.GetAllLanguages();
		for(int i = 0; i < languages.Count; i++)
		{
			// The template list must follow the same order as the localization languages. A copy
			// is rebuilt only when the language has changed since the last Show; if the current
			// language is absent, the previous copy stays.
			if(languages[i] == I2.Loc.LocalizationManager.CurrentLanguage && targetIndex != i)
			{
				if(this.targetScrollViewPanel != null)
					Destroy(this.targetScrollViewPanel.gameObject);

				this.targetScrollViewPanel = Instantiate(guideScrollViewPanels[i],mainPanel.transform);

				this.targetScrollViewPanel.gameObject.SetActive(true);

				targetIndex = i;
			}
		}


		SetAlpha(0);
		mainPanel.transform.position = Origin().transform.position;
		mainPanel.transform.localScale = initialScale * Vector3.one;
		iTween.ScaleTo(mainPanel, iTween.Hash("x",finalScale,"y",finalScale,"time",showTime, "easeType","easeOutExpo"));
		iTween.ValueTo(this.gameObject, iTween.Hash("from",0f,"to",1f,"time",showTime, "onupdate",nameof(this.SetAlpha)));
	}

	private void SetAlpha(float alpha)
	{
		float scale = mainPanel.transform.localScale.x;
		// With a start of 0.05 and an end of 1, a scale of 0.525 gives 0.5, halfway along the
		// path.
		float ratio = (scale - initialScale) / (finalScale - initialScale);
		mainPanel.transform.position = Vector3.Lerp(Origin().transform.position, mainTarget.transform.position, ratio);
		
		var c = bg.color;
		c.a = alpha * 100 / 255;
		bg.color = c;

		foreach(var text in allTexts)
		{
			var tempColor = text.color;
			tempColor.a = alpha;
			text.color = tempColor;
		}

		foreach(var image in allRawImages)
		{
			var tempColor = image.color;
			tempColor.a = alpha;
			image.color = tempColor;
		}

		foreach(var image in allImages)
		{
			var tempColor = image.color;
			tempColor.a = alpha;
			image.color = tempColor;
		}

		if(this.targetScrollViewPanel != null)
		{
			targetScrollViewPanel.SetAlpha(alpha);
		}
	}

	public void Hide()
	{
		var hideTime = 0.2f;
		iTween.ScaleTo(mainPanel, iTween.Hash("x",initialScale,"y",initialScale,"time",hideTime, "oncomplete",nameof(OnCompleteHide), "oncompletetarget",this.gameObject));
		iTween.ValueTo(this.gameObject, iTween.Hash("from",1f,"to",0f,"time",hideTime,"onupdate",nameof(this.SetAlpha)));
	}

	private void OnCompleteHide()
	{
		this.gameObject.SetActive(false);
	}

	public void CloseButtonClicked()
	{
		// Hide has no guard of its own; this flag keeps repeated taps from restarting the hide
		// animation.
		if(isOnClosed) return;

		isOnClosed = true;

		ZenneNixSoundManager.Instance().PlaySoundClick();
		Hide();
	}

}
