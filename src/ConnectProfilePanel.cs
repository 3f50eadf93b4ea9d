/*
 * One player's card on the connect screen. Ready stops any running tween and sets the starting
 * look: the player 1 card is visible on gray, while the other card is hidden on white.
 * ShowFadeInAnimation then tweens a value from 0 to 1 over one second. At each step, SetValue
 * fades in the other card's contents and blends both backgrounds toward green or pink.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConnectProfilePanel : MonoBehaviour
{
	[SerializeField] private Image backgroundImage = null;
	[SerializeField] private Image profileOutline = null;
	[SerializeField] private Image profileImage = null;
	[SerializeField] private Image torophyImage = null;
	[SerializeField] private Text ratingText = null;
	[SerializeField] private Text nameText = null;

	public bool isPlayer1 = false;
	public bool isGreen = false;

	public void Ready()
	{
		// Stopping first keeps an earlier fade from overwriting the reset colors.
		iTween.Stop(gameObject);
		if (isPlayer1)
		{
			SetAlpha(1.0f);
			backgroundImage.color = ColorUtility.GrayColor();
		}
		else
		{
			SetAlpha(0.0f);
			backgroundImage.color = Color.white;
		}
	}

	public void ShowFadeInAnimation(bool _isGreen)
	{
		isGreen = _isGreen;

		if (!isPlayer1)
		{
			SetAlpha(0.0f);
		}

		float time = 1.0f;
		iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", time, "onupdate", "SetValue"));
	}

	private void SetValue(float alpha)
	{
		if (!isPlayer1)
		{
			SetAlpha(alpha);
		}

		Color start = isPlayer1 ? ColorUtility.GrayColor() : Color.white;
		Color end = isGreen ? ColorUtility.GreenColor() : ColorUtility.PinkColor();
		// At value 0.5, a player 1 card sits halfway between gray and its side's color.
		backgroundImage.color = Color.Lerp(start, end, alpha);
	}

	private void SetBgAlpha(float alpha)
	{
		SetAlpha(backgroundImage, alpha);
	}

	private void SetAlpha(float alpha)
	{
		SetAlpha(torophyImage, alpha);
		SetAlpha(profileOutline, alpha);
		SetAlpha(profileImage, alpha);
		SetAlpha(ratingText, alpha);
		SetAlpha(nameText, alpha);
	}

	private void SetAlpha(Text text, float alpha)
	{
		Color color = text.color;
		color.a = alpha;
		text.color = color;
	}

	private void SetAlpha(Image image, float alpha)
	{
		Color color = image.color;
		color.a = alpha;
		image.color = color;
	}
}
