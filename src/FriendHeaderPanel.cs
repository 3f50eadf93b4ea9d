/*
 * Resizes the invitation label to its preferred text width with a background 50 units wider, then
 * colours the two tab buttons so the active tab is white with black text and the other uses the
 * gray colours.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendHeaderPanel : MonoBehaviour
{
	[SerializeField]
	private Text invitationText;
	[SerializeField]
	private Image invitationImage;

	[SerializeField]
	private Text friendText;
	[SerializeField]
	private Button friendButton;

	[SerializeField]
	private Text worldText;
	[SerializeField]
	private Button worldButton;

	public void Show(bool isFriendTabActive)
	{
		// 「誰も招待していません」のサイズを調整
		var textRectTransform = invitationText.rectTransform;
		textRectTransform.sizeDelta = new Vector2(invitationText.preferredWidth, textRectTransform.sizeDelta.y);
		
		// 「誰も招待していません」の背景のサイズを調整
		var backgroundRectTransform = invitationImage.rectTransform;
		// For example a preferred text width of 200 gives a 250-wide background.
		backgroundRectTransform.sizeDelta = new Vector2(invitationText.preferredWidth + 50, backgroundRectTransform.sizeDelta.y);

		if(isFriendTabActive)
		{
			friendButton.image.color = Color.white;
			friendText.color = Color.black;
			
			worldButton.image.color = ColorUtility.GrayColor5();
			worldText.color = ColorUtility.GrayColor6();
		}
		else
		{
			worldButton.image.color = Color.white;
			worldText.color = Color.black;

			friendButton.image.color = ColorUtility.GrayColor5();
			friendText.color = ColorUtility.GrayColor6();
		}
	}
}
