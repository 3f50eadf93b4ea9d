/*
 * Applies one alpha to every listed text, raw image and image while keeping their colours;
 * GuidePanel calls it each frame of its fade so the language-specific content fades with the
 * popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuideScrollViewPanel : MonoBehaviour 
{
	[SerializeField]
	private List<Text> allTexts;
	[SerializeField]
	private List<RawImage> allRawImages;
	[SerializeField]
	private List<Image> allImages;

	public void SetAlpha(float alpha)
	{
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
	}
}
