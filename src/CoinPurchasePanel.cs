using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The coin rows of the shop: row 0 is the video row, rows 1 to 5 the store's products. Each row's
/// button calls RowButtonClicked with the row's index.
/// </summary>
public class CoinPurchasePanel : MonoBehaviour
{
	[SerializeField] private List<CoinRowPanel> coinRowPanels = null;
	[SerializeField] private PurhcaseAlertPanel purhcaseAlertPanel = null;

	public void UpdatePanel()
	{
		for (int i = 0; i < coinRowPanels.Count; i++)
		{
			coinRowPanels[i].index = i;
			coinRowPanels[i].UpdatePanel();
		}
	}

	public void RowButtonClicked(int index)
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();

		if (index == 0)
		{
			ShowMovie();
			return;
		}

		// 商品の行は index 1 から。購入の結果はアラートに出す。
		if (!PurchaseManager.Instance())
		{
			return;
		}
		int coin = PurchaseMeta.CoinNumber(index);
		purhcaseAlertPanel.Show();
		PurchaseManager.Instance().PurchaseCoin(index - 1,
			() => {
				CoinManager.Instance().AddChargeCoin(coin);
				ZenneNixSoundManager.Instance().PlayID4Gold();
				purhcaseAlertPanel.CompletePurchase();
			},
			() => purhcaseAlertPanel.FailedPurchase(),
			() => purhcaseAlertPanel.CanceledPurchase());
	}

	/// <summary>
	/// 動画の行。見終わったらコインを足し、次に見られるまでの待ち時間を始める。
	/// </summary>
	private void ShowMovie()
	{
		if (!AdsTimeManager.Instance().IsAdsShownable() || !AppLovinManager.Instance().IsReady())
		{
			return;
		}

		FirebaseAnalyticsLogger.Movie("CoinPurchasePanel.Click");
		AppLovinManager.Instance().Show((bool success) => {
			if (success)
			{
				AdsTimeManager.Instance().Show();
				CoinManager.Instance().AddCoin(PurchaseMeta.CoinNumber(0));
				ZenneNixSoundManager.Instance().PlayID4Gold();
			}
		});
	}
}
