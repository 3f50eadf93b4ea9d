/*
 * Checks coin balances, reservations and spending, the coin shop, rewarded ads, the crown treasure
 * and the debug panel. Each test launches the game with a prepared saved-prefs or services file,
 * drives it with tap and wait commands, then reads values back through ObscuredPrefs or the
 * managers. Both files have one name per process, so every Prefs call overwrites the same file,
 * and xUnit's Dispose after each test resets PlayerPrefs.FilePath and deletes them. GetCoin
 * follows the shown total, which counts up and leaves out reservations; GetRealCoin is the stored
 * balance.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs: coins, the coin shop, rewarded videos, the crown treasure, the debug panel.</summary>
public class CoinTests : IDisposable
{
	static readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "coin-tests-prefs-" + Environment.ProcessId + ".json");
	static readonly string ServicesFile = Path.Combine(Path.GetTempPath(), "coin-tests-services-" + Environment.ProcessId + ".json");

	const string Row = "Canvas/CoinPurchasePopup/MainPanel/CoinPurchasePanel/CoinRowPanel";
	/// <summary>
	/// Free and purchased coins are saved apart; the shown total is their sum, e.g. 100 + 15 = 115
	/// in the first test.
	/// </summary>
	const string Free = "CurrentCoinNumberKey", Charge = "CurrentChargeCoinNumberKey";
	const string FlagKey = "CrownTreasureManager.reservationFlagNumberKey", MassKey = "CrownTreasureManager.reservationMassNumberKey";

	public void Dispose()
	{
		// Runs after every test, also ones that wrote no file; File.Delete does not throw for a
		// missing file.
		PlayerPrefs.FilePath = null;
		File.Delete(PrefsFile);
		File.Delete(ServicesFile);
	}

	/// <summary>The saved-prefs file (rewritten per call) of a returning player with these keys (ints, or strings).</summary>
	static string Prefs(params (string key, object value)[] values)
	{
		// E.g. Prefs((Free, 100), (Charge, 15)) writes
		// {"int":{"TutorialManager.TutorialFinishKey":1,"CurrentCoinNumberKey":100,"CurrentChargeCoinNumberKey":15},"float":{},"string":{}}.
		var ints = new JsonObject { ["TutorialManager.TutorialFinishKey"] = 1 };
		var strings = new JsonObject();
		foreach (var (key, value) in values)
		{
			// Any value that is not an int is cast to string, so another type throws
			// InvalidCastException.
			if (value is int i) ints[key] = i; else strings[key] = (string)value;
		}
		File.WriteAllText(PrefsFile, new JsonObject { ["int"] = ints, ["float"] = new JsonObject(), ["string"] = strings }.ToJsonString());
		return PrefsFile;
	}

	static string TextAt(string path)
	{
		return Scene.Path(path).GetComponent<Text>().text;
	}

	static bool Active(string path)
	{
		return Scene.Path(path).activeInHierarchy;
	}

	[Fact]
	public void CoinsCountUpWithAPulseReservationsAndSpendingSurviveARestart()
	{
		var prefs = Prefs((Free, 100), (Charge, 15));
		Launcher.Launch(prefs: prefs);
		// The rating shows 1,000, with a thousands separator.
		Assert.Equal("115", TextAt("Canvas/HeaderPanel/CoinAndText/CoinText"));
		Assert.Equal("1,000", TextAt("Canvas/HeaderPanel/ratingText"));

		// The debug button adds 1000; 0.1 s in, the header text is scaled above 1.05 and the count
		// is strictly between 115 and 1115.
		Commands.Run("tap DebugLevelPanel.AddCoinButtonClicked");
		Commands.Run("wait 0.1");
		Assert.True(Scene.Path("Canvas/HeaderPanel/CoinAndText/CoinText").transform.localScale.x > 1.05f);
		int shown = CoinManager.Instance().GetCoin();
		Assert.InRange(shown, 116, 1114);
		// After another second the count-up has ended on 1,115 and the scale is back to 1.
		Commands.Run("wait 1");
		Assert.Equal("1,115", TextAt("Canvas/HeaderPanel/CoinAndText/CoinText"));
		Assert.Equal(1f, Scene.Path("Canvas/HeaderPanel/CoinAndText/CoinText").transform.localScale.x);

		// An item reserves 20 coins: only the shown total drops; cancelling gives them back.
		Commands.Run("tap ItemPanel.Show Random");
		Commands.Run("tap ItemPanel.IncreaseSkillNumberButtonClicked");
		Assert.Equal("1,095", TextAt("Canvas/HeaderPanel/CoinAndText/CoinText"));
		Assert.Equal(1115, CoinManager.Instance().GetRealCoin());
		Commands.Run("tap ItemPanel.CancelButtonClicked");
		Assert.Equal("1,115", TextAt("Canvas/HeaderPanel/CoinAndText/CoinText"));

		// Reserved again and spent as the battle starts (ConnectPanel): purchased coins go first.
		Commands.Run("tap ItemPanel.Show Random");
		Commands.Run("tap ItemPanel.IncreaseSkillNumberButtonClicked");
		// Called directly, as at battle start. The 20 come from the 15 purchased coins first, then
		// 5 of the 1100 free ones, leaving 0 and 1095.
		CoinManager.Instance().ConsumeUseCoinTemplate();
		Assert.Equal(0, ObscuredPrefs.GetInt(Charge));
		Assert.Equal(1095, ObscuredPrefs.GetInt(Free));

		// Relaunching the same file shows the saved balance.
		Launcher.Launch(prefs: prefs);
		Assert.Equal("1,095", TextAt("Canvas/HeaderPanel/CoinAndText/CoinText"));

		// A second gain and a reservation while the count-up runs: it ends on the balance less the reservation.
		Commands.Run("tap DebugLevelPanel.AddCoinButtonClicked");
		Commands.Run("wait 0.1");
		Commands.Run("tap DebugLevelPanel.AddCoinButtonClicked");
		Commands.Run("tap ItemPanel.Show Random");
		Commands.Run("tap ItemPanel.IncreaseSkillNumberButtonClicked");
		Commands.Run("wait 1.1");
		// Two gains of 1000 make 3095, and the count ends 20 below that at 3,075.
		Assert.Equal("3,075", TextAt("Canvas/HeaderPanel/CoinAndText/CoinText"));
	}

	[Fact]
	public void PlusButtonOpensTheShopAndTheUnpaidStoreAddsNoCoins()
	{
		Launcher.Launch();
		Commands.Run("tap HeaderPanel.CoinPlusButtonClicked");
		Commands.Run("wait 0.5");
		Assert.True(Active("Canvas/CoinPurchasePopup"));
		// Row 1 is the smallest pack and row 5 the largest, both priced in yen.
		Assert.Equal("250", TextAt(Row + "1/coinNumberText"));
		Assert.Equal("¥120", TextAt(Row + "1/priceText"));
		Assert.Equal("17,500", TextAt(Row + "5/coinNumberText"));
		Assert.Equal("¥6,000", TextAt(Row + "5/priceText"));

		// Row 2 fails: the alert shows the failure text, not the in-progress one, and OK closes
		// it.
		Commands.Run("tap CoinPurchasePanel.RowButtonClicked 2");
		Assert.True(Active("Canvas/CoinPurchasePopup/PurhcaseAlertPanel/failedText"));
		Assert.False(Active("Canvas/CoinPurchasePopup/PurhcaseAlertPanel/onPurchaseText"));
		Commands.Run("tap PurhcaseAlertPanel.OKButtonClicked");
		Assert.False(Active("Canvas/CoinPurchasePopup/PurhcaseAlertPanel"));

		// Even a paid answer is refused: the receipt validator holds no keys.
		StoreStandIn.PayNextPurchase = true;
		Commands.Run("tap CoinPurchasePanel.RowButtonClicked 1");
		Assert.True(Active("Canvas/CoinPurchasePopup/PurhcaseAlertPanel/failedText"));
		Assert.Equal(0, CoinManager.Instance().GetRealCoin());
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void VideoRowAndMovieAdPanelPlayAnAdAndAddCoins(bool appLovinHasAds)
	{
		// Copies the build's services.json and replaces only its ads section; the second ad entry
		// is always on, the first one per case.
		var services = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "services.json")));
		services["ads"] = new JsonObject { ["appLovin"] = appLovinHasAds, ["unityAds"] = true };
		File.WriteAllText(ServicesFile, services.ToJsonString());
		Launcher.Launch(services: ServicesFile);
		Assert.Equal(appLovinHasAds, AppLovin.IsIncentInterstitialReady());

		Commands.Run("tap HeaderPanel.CoinPlusButtonClicked");
		// Row 0 is the rewarded video; with either setting it adds 3 coins.
		Assert.Equal("Watch Video", TextAt(Row + "0/priceText"));
		Commands.Run("tap CoinPurchasePanel.RowButtonClicked 0");
		Assert.Equal(3, CoinManager.Instance().GetRealCoin());
		// The row then counts down from about 20 minutes, and a second tap adds nothing.
		Assert.Matches("^19:5[0-9]$", TextAt(Row + "0/priceText"));
		Commands.Run("tap CoinPurchasePanel.RowButtonClicked 0");
		Assert.Equal(3, CoinManager.Instance().GetRealCoin());

		// The movie-ad panel adds 5 more (3 + 5 = 8) and closes.
		Commands.Run("tap MovieAdPanel.Show");
		Commands.Run("tap MovieAdPanel.MovieButtonClicked");
		Assert.Equal(8, CoinManager.Instance().GetRealCoin());
		Assert.False(Active("Canvas/MovieAdPanel"));
	}

	[Fact]
	public void CrownTreasureGrantsCoinsWhenOpenedAndKeepsReservationsAcrossARestart()
	{
		// Rating 1500, with 80 flags and 90 cells already reserved.
		var prefs = Prefs(("RatingManager.RatingKey", 1500), (FlagKey, 80), (MassKey, 90));
		Launcher.Launch(prefs: prefs);
		// A battle of 10 cells, one a flag, adds to what the earlier battles reserved.
		var game = GameManager.Instance();
		game.SetCPUEnemy();
		game.playerSetting.SetPlayerColor(true);
		ModeManager.Instance().SetMode(ModeManager.Mode.Game);
		var cells = BoardManager.Instance().GetCellInfoes();
		// The count covers the whole board, so any black cells already there are added too.
		for (int i = 0; i < 10; i++) cells[i].state = Cell.State.Black;
		cells[0].isBan = true;
		int mass = 90 + System.Linq.Enumerable.Count(cells, c => c.state == Cell.State.Black);
		game.Player1.leftBlockNumber = 0;
		game.playerSetting.GetPlayer(false).leftBlockNumber = 0;
		game.OnSkillEnd();
		// Covers the end of the battle and the return to the top battle panel, whose boxes are
		// then read.
		Engine.Run(3.7f);
		// 80 + 1 flag = 81, the flag target at rating 1500; the mass target there is 270.
		Assert.Equal("81/81", TextAt("Canvas/TopBattlePanel/FlagTreasureBox/progressText"));
		Assert.Equal(mass + "/270", TextAt("Canvas/TopBattlePanel/MassTreasureBox/progressText"));

		// At 1500 the box holds 7 coins (7.5 rounded down); the text shows them at once, the
		// balance only after 0.5 s.
		Commands.Run("tap CrownTreasureBox.OpenButtonClicked");
		Assert.True(Active("Canvas/CoinTreasurePanel"));
		Assert.Equal("7", TextAt("Canvas/CoinTreasurePanel/coinText"));
		Assert.Equal(0, CoinManager.Instance().GetRealCoin());
		Commands.Run("wait 0.5");
		Assert.Equal(7, CoinManager.Instance().GetRealCoin());

		// After a restart the flag count, used up by opening, is 0 while the mass reservation
		// stays.
		Launcher.Launch(prefs: prefs);
		Assert.Equal("0/81", TextAt("Canvas/TopBattlePanel/FlagTreasureBox/progressText"));
		// Button 9 sets the rating to 9000, as button 3 gives 3000, which lifts the mass target to
		// its top, 600.
		Commands.Run("tap DebugLevelPanel.RatingButtonClicked 9");
		Assert.Equal(mass + "/600", TextAt("Canvas/TopBattlePanel/MassTreasureBox/progressText"));
	}

	[Fact]
	public void DebugPanelButtonsSetLevelsCoinsAndRating()
	{
		Launcher.Launch();
		// Level 4 gives the CPU deck's skill level 4's exp; the off button puts it back to level
		// 1's.
		Commands.Run("tap DebugLevelPanel.EnemyLevelButtonClicked 4");
		Assert.Equal(Skill.LevelExp(4), CPUDeckManager.Instance().GetCPUDeck().skill.exp);
		Commands.Run("tap DebugLevelPanel.EnemyLevelOffButtonClicked");
		Assert.Equal(Skill.LevelExp(1), CPUDeckManager.Instance().GetCPUDeck().skill.exp);

		// Level 3 is set on every block card type and on every skill type from 1 up; the skill
		// loop starts at 1.
		Commands.Run("tap DebugLevelPanel.SelfLevelButtonClicked 3");
		for (int i = 0; i < BlockType.CardTypeNumber(); i++)
		{
			Assert.Equal(BlockCardTypeInfo.LevelExp(3), BlockCollectionManager.Instance().GetBlock((BlockType.CardType)i).cardExp);
		}
		for (int i = 1; i < SkillType.SkillTypeNumber(); i++)
		{
			Assert.Equal(3, SkillCollectionManager.Instance().GetSkill((SkillType.Type)i).Level());
		}

		Commands.Run("tap DebugLevelPanel.AddCoinButtonClicked");
		// One tap adds 1000 to an empty balance.
		Assert.Equal(1000, CoinManager.Instance().GetRealCoin());
		Commands.Run("tap DebugLevelPanel.RatingButtonClicked 3");
		Assert.Equal(3000, RatingManager.Instance().GetRating());
	}

	/// <summary>Purchased coins go first; a shortfall changes nothing.</summary>
	[Theory]
	[InlineData(10, 3, 5, 8, 0)]
	[InlineData(10, 10, 5, 10, 5)]
	[InlineData(10, 0, 5, 5, 0)]
	[InlineData(3, 1, 5, 3, 1)]
	public void SpendingTakesPurchasedCoinsFirst(int free, int charge, int use, int freeLeft, int chargeLeft)
	{
		// E.g. 10 free, 3 purchased, use 5: the 3 purchased go, then 2 free, leaving 8 and 0; with
		// 3 + 1 = 4, a use of 5 changes nothing.
		Launcher.Launch(prefs: Prefs((Free, free), (Charge, charge)));
		CoinManager.Instance().UseCoin(use);
		Assert.Equal(freeLeft, ObscuredPrefs.GetInt(Free));
		Assert.Equal(chargeLeft, ObscuredPrefs.GetInt(Charge));
		Assert.Equal(freeLeft + chargeLeft, CoinManager.Instance().GetCoin());
	}

	/// <summary>20 minutes after the last ad, and never while the device clock is behind the latest time seen.</summary>
	[Theory]
	[InlineData(-1, 0, true)]
	[InlineData(19, 0, false)]
	[InlineData(21, 0, true)]
	[InlineData(21, 30, false)]
	public void AnAdNeedsTwentyMinutesAndAnHonestClock(int minutesAgo, int clockBehindMinutes, bool shownable)
	{
		// minutesAgo -1 saves no last-ad time; the latest time seen is set clockBehindMinutes
		// ahead of now, so the device clock looks behind.
		var shown = ("AdsTimeManager.OnPreShownTimeKey", (object)DateTime.Now.AddMinutes(-minutesAgo).ToBinary().ToString());
		var latest = ("CheatingManager.LatestTimeKey", (object)DateTime.Now.AddMinutes(clockBehindMinutes).ToBinary().ToString());
		Launcher.Launch(prefs: minutesAgo < 0 ? Prefs(latest) : Prefs(shown, latest));
		Assert.Equal(shownable, AdsTimeManager.Instance().IsAdsShownable());
		Commands.Run("tap HeaderPanel.CoinPlusButtonClicked");
		Commands.Run("tap CoinPurchasePanel.RowButtonClicked 0");
		// Only a showable ad pays row 0's 3 coins.
		Assert.Equal(shownable ? 3 : 0, CoinManager.Instance().GetRealCoin());
	}

	/// <summary>Rating / 200 coins, 5 to 25; the boxes' targets rise with the rating and stop at rank 35.</summary>
	[Theory]
	[InlineData(0, 5, 75, 250)]
	[InlineData(1500, 7, 81, 270)]
	[InlineData(3000, 15, 105, 350)]
	[InlineData(9000, 25, 180, 600)]
	public void TreasureCoinsAndTargetsFollowTheRating(int rating, int coins, int flagTarget, int massTarget)
	{
		// 999 flags is above every target, so the box is full at each rating.
		Launcher.Launch(prefs: Prefs(("RatingManager.RatingKey", rating), (FlagKey, 999)));
		// E.g. 1500 gives 1500 / 200 = 7 coins rounded down, while 0 and 9000 are held to 5 and
		// 25.
		Assert.Equal(flagTarget, CrownTreasureManager.Instance().GetTargetNumber(true));
		Assert.Equal(massTarget, CrownTreasureManager.Instance().GetTargetNumber(false));
		Commands.Run("tap CrownTreasureBox.OpenButtonClicked");
		Commands.Run("wait 0.5");
		Assert.Equal(coins, CoinManager.Instance().GetRealCoin());
	}
}
