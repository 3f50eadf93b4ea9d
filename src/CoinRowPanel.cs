/*
 * One row of the coin shop. Row 0 is the ad row: every frame it shows either the movie label on
 * green or, on gray, a countdown to the next allowed ad. Other rows show their coin amount and the
 * store price of the product at index minus one. Their buy button stays hidden until the purchase
 * manager is initialized.
 */
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class CoinRowPanel : MonoBehaviour
{
	[SerializeField] private Text coinNumberText = null;
	[SerializeField] private Text priceText = null;
	[SerializeField] private Button purchaseButton = null;
	[SerializeField] private Image purchaseColorImage = null;

	public int index = 0;

	void Update()
	{
		////////////////////
		// Ad
		////////////////////
		if (index == 0)
		{
			ShowMoviePanel();
		}
	}

	private void ShowMoviePanel()
	{
		if (index != 0)
		{
			return;
		}

		bool available = AdsTimeManager.Instance().IsAdsShownable() && AppLovinManager.Instance().IsReady();
		if (available)
		{
			purchaseColorImage.color = ColorUtility.GreenColor();
			priceText.text = ScriptLocalization.MOVIE;
		}
		else
		{
			purchaseColorImage.color = ColorUtility.GrayColor4();

			if (!AdsTimeManager.Instance().IsAdsShownable())
			{
				TimeSpan span = AdsTimeManager.Instance().NextShownableTime();
				// Formats the wait as mm:ss; for example, 4 minutes 7 seconds becomes 04:07.
				priceText.text = span.Minutes.ToString("00") + ":" + span.Seconds.ToString("00");
			}
			else
			{
				priceText.text = ScriptLocalization.MOVIE;
			}
		}
	}

	public void UpdatePanel()
	{
		coinNumberText.text = PurchaseMeta.CoinNumber(index).ToString("N0");

		if (index == 0)
		{
			ShowMoviePanel();
		}
		else
		{
			if (PurchaseManager.Instance() && PurchaseManager.Instance().IsInitialized())
			{
				// Row 1 maps to coin product 0, because row 0 is the ad row.
				PurchaseMeta meta = PurchaseManager.Instance().metaDic[PurchaseID.CoinId(index - 1)];

				purchaseButton.gameObject.SetActive(true);
				priceText.text = meta.localizePrice;
			}
			else
			{
				purchaseButton.gameObject.SetActive(false);
			}
		}
	}
}
