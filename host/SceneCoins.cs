// The host's scene builder: coins, shop, videos, treasure and the debug panel.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	static void BuildCoins(GameObject canvas)
	{
		// The header: coin total with its plus button, and the rating.
		var header = Make("HeaderPanel", canvas, typeof(HeaderPanel)).GetComponent<HeaderPanel>();
		var coinAndText = Make("CoinAndText", header.gameObject);
		var coinText = Make("CoinText", coinAndText, typeof(Text));
		Set(header, "coinAndText", coinAndText.transform);
		Set(header, "coinText", coinText.GetComponent<Text>());
		Set(header, "coinTextRectTransform", coinText.transform);
		Set(header, "coinImage", Make("CoinImage", coinAndText, typeof(RawImage)).GetComponent<RawImage>());
		Set(header, "plusButton", Make("PlusButton", header.gameObject, typeof(Button)).transform);

		// The coin shop: row 0 the video, rows 1-5 the products; the purchase dialog over them.
		var popup = Make("CoinPurchasePopup", canvas, typeof(CoinPurchasePopup)).GetComponent<CoinPurchasePopup>();
		var main = Make("MainPanel", popup.gameObject);
		Set(popup, "mainPanel", main);
		var shop = Make("CoinPurchasePanel", main, typeof(CoinPurchasePanel)).GetComponent<CoinPurchasePanel>();
		var rows = new System.Collections.Generic.List<CoinRowPanel>();
		for (int i = 0; i < 6; i++)
		{
			var row = Make("CoinRowPanel" + i, shop.gameObject, typeof(CoinRowPanel)).GetComponent<CoinRowPanel>();
			row.index = i;
			rows.Add(row);
		}
		Set(shop, "coinRowPanels", rows);
		var alert = Make("PurhcaseAlertPanel", popup.gameObject, typeof(PurhcaseAlertPanel)).GetComponent<PurhcaseAlertPanel>();
		foreach (var (field, text) in new[] { ("onPurchaseText", "Purchasing..."), ("completeText", "Purchase complete"),
			("failedText", "Purchase failed"), ("canceledText", "Purchase cancelled") })
		{
			Set(alert, field, Label(alert.gameObject, field, text));
		}
		Set(shop, "purhcaseAlertPanel", alert);
		alert.gameObject.SetActive(false);
		popup.gameObject.SetActive(false);

		// The video prompt after a battle.
		Make("MovieAdPanel", canvas, typeof(MovieAdPanel)).SetActive(false);

		// The crown boxes on the top screen and the coin panel they open.
		var top = Path("Canvas/TopBattlePanel") ?? canvas;
		foreach (var flag in new[] { true, false })
		{
			var box = Make(flag ? "FlagTreasureBox" : "MassTreasureBox", top, typeof(CrownTreasureBox)).GetComponent<CrownTreasureBox>();
			Set(box, "isFlagTreasure", flag);
			Link("CrownTreasureManager." + (flag ? "flagTreasureBox" : "massTreasureBox"), box);
		}
		Make("CoinTreasurePanel", canvas, typeof(CoinTreasurePanel)).SetActive(false);

		Make("DebugLevelPanel", canvas, typeof(DebugLevelPanel));
	}

	static Text Label(GameObject parent, string name, string text)
	{
		var label = Make(name, parent, typeof(Text)).GetComponent<Text>();
		label.text = text;
		return label;
	}

	static void LinkCoins()
	{
		Link("CoinManager.headerPanel", "Canvas/HeaderPanel");
	}
}
