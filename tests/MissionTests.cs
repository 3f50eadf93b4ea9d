/*
 * Drives the mission panel through the test host. Each test launches the game, feeds ratings or
 * results into the mission managers, opens the panel with a tap command and reads back the shown
 * cells' child Text, Image and Button objects. Cells and TextOf do most of the lookups: a cell is
 * found by its index among active cells, and a text by its child object's name. The daily-chain
 * test passes its own prefs file to Launcher, so stored progress can be read back after a
 * relaunch; it deletes that file at the end.
 */
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs: the mission panel and its claims, the daily mission chain.</summary>
public class MissionTests
{
	/// <summary>
	/// Returns every active cell with that index. Two can come back while a claimed cell slides out
	/// and its replacement slides in, so callers either take [0] or assert a single one.
	/// </summary>
	static MissionCell[] Cells(int index)
	{
		return Scene.AllComponents().OfType<MissionCell>().Where(c => c.gameObject.activeInHierarchy && c.index == index).ToArray();
	}

	/// <summary>
	/// The true argument includes inactive children. First throws if no Text of that name exists,
	/// so a renamed child fails here rather than showing as a wrong value.
	/// </summary>
	static string TextOf(MissionCell cell, string name)
	{
		return cell.GetComponentsInChildren<Text>(true).First(t => t.name == name).text;
	}

	[Fact]
	public void PanelListsMissionsAndAClaimSlidesTheNextMissionIn()
	{
		Launcher.Launch();
		// A rating of 1150 against the first rating target of 1,100 makes the index 1 mission
		// claimable; it shows as "1,150/1,100", with thousands separators.
		RatingManager.Instance().SetRating(1150);
		// Three wins fill the index 2 mission, which reads back as 3/3.
		for (int i = 0; i < 3; i++)
		{
			MissionManager.Instance().SetResult(true, RecordManager.ResultType.Win, 2, 10f);
		}
		Commands.Run("tap MissionPanel.Show");
		Assert.Equal(5, Scene.AllComponents().OfType<MissionCell>().Count(c => c.gameObject.activeInHierarchy));
		Assert.Equal("1,150/1,100", TextOf(Cells(1)[0], "progressText"));
		Assert.Equal("3/3", TextOf(Cells(2)[0], "progressText"));
		// The footer's new icon is up while a mission can be claimed.
		Assert.True(Scene.Path("Canvas/FooterPanel/missionNewIcon").activeSelf);

		// The claim pays its 10 coins at once, before any animation has run.
		int coins = CoinManager.Instance().GetRealCoin();
		Cells(1)[0].GetButtonClicked();
		Assert.Equal(coins + 10, CoinManager.Instance().GetRealCoin());
		// At 0.7 s the outgoing and incoming cells are both active at index 1. After 0.6 s more
		// only the next one is left, with its target raised from 1,100 to 1,200.
		Commands.Run("wait 0.7");
		Assert.Equal(2, Cells(1).Length); // the old cell has slid out, the next one slides in
		Commands.Run("wait 0.6");
		var next = Assert.Single(Cells(1));
		Assert.Equal("1,200", TextOf(next, "targetText"));
		Assert.Equal("1,150/1,200", TextOf(next, "progressText"));

		// A cell that slid in slides out again, from where it stands.
		float x = next.transform.position.x;
		// Runs the slide-in and then the slide-out on the same cell. The cell's own transform
		// stays put, while its mainPanel child ends 1.2 screen widths to the left, compared to
		// within 1 unit.
		next.GoodMorningAnimation(() => { });
		Commands.Run("wait 0.6");
		next.GoodByeAnimation(() => { });
		Commands.Run("wait 0.6");
		Assert.Equal(x, next.transform.position.x);
		Assert.Equal(x - Screen.width * 1.2f, next.GetComponentsInChildren<Transform>().First(t => t.name == "mainPanel").position.x, 1);
	}

	[Fact]
	public void DailyChainCountsOnlyTheActiveMissionAndCountsDownToMidnight()
	{
		// A new temp file for each run keeps this test's stored daily progress apart, so the
		// relaunch below reads only what this test wrote.
		var prefs = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".json");
		Launcher.Launch(prefs: prefs);
		var daily = DailyMissionManager.Instance();
		// The first step counts wins, so this single win completes it. The 5 passed here is not
		// carried into the flag step that comes next.
		daily.SetResult(true, RecordManager.ResultType.Win, 5, 20f);
		Commands.Run("tap MissionPanel.Show");
		var cell = Cells(0)[0];
		Assert.Equal("Total 1 wins", TextOf(cell, "targetText"));
		Assert.Equal("1/1", TextOf(cell, "progressText"));
		// leftTime must parse as a TimeSpan within two seconds of the time left until the next
		// local midnight.
		var left = TimeSpan.Parse(TextOf(cell, "leftTime"));
		Assert.InRange((DateTime.Today.AddDays(1) - DateTime.Now - left).TotalSeconds, -2, 2);

		Commands.Run("tap MissionCell.GetButtonClicked");
		Commands.Run("wait 1.2");
		// The third argument is what the flag step counts: 12 here shows as 12/30 against the
		// target of 30.
		daily.SetResult(true, RecordManager.ResultType.Win, 12, 50f);
		Commands.Run("tap MissionPanel.Show");
		cell = Assert.Single(Cells(0));
		Assert.Equal("Daily Mission2", TextOf(cell, "title"));
		Assert.Equal("Total 30 flags", TextOf(cell, "targetText"));
		Assert.Equal("12/30", TextOf(cell, "progressText"));

		// The progress is kept on the device.
		Launcher.Launch(prefs: prefs);
		Commands.Run("tap MissionPanel.Show");
		Assert.Equal("12/30", TextOf(Assert.Single(Cells(0)), "progressText"));
		// Clears the file path held by PlayerPrefs before the file itself is removed.
		PlayerPrefs.FilePath = null;
		System.IO.File.Delete(prefs);
	}

	/// <summary>
	/// Each row gives a rating, then the flag target and reward, then the cell target and reward.
	/// The pairs 1999/2000 and 2999/3000 sit on either side of the band edges at 2000 and 3000.
	/// </summary>
	[Theory]
	[InlineData(1999, 30, 10, 200, 10)]
	[InlineData(2000, 45, 15, 300, 15)]
	[InlineData(2999, 45, 15, 300, 15)]
	[InlineData(3000, 60, 20, 400, 20)]
	public void DailyTargetsAndRewardsFollowTheRatingBand(int rating, int flags, int flagCoins, int cells, int cellCoins)
	{
		Launcher.Launch();
		RatingManager.Instance().SetRating(rating);
		var daily = DailyMissionManager.Instance();
		// GetCurrentMission gives the first step, and each Complete(null) returns the next one.
		// The four entries are therefore the whole chain: wins, flags, cells, then a DailyComplete
		// step with target and reward 0.
		var steps = new[] { daily.GetCurrentMission(), daily.Complete(null), daily.Complete(null), daily.Complete(null) };
		Assert.Equal(new[] { MissionType.Type.TotalVictory, MissionType.Type.TotalFlag, MissionType.Type.TotalCell, MissionType.Type.DailyComplete },
			steps.Select(m => m.missionType));
		Assert.Equal(new[] { 1, flags, cells, 0 }, steps.Select(m => m.missionTarget));
		Assert.Equal(new[] { 10, flagCoins, cellCoins, 0 }, steps.Select(m => m.missionReward.rewardGold));
	}

	/// <summary>
	/// The stored chain is seeded at index 2: a cell mission with 150 progress. A deadline of today
	/// counts as passed, so the chain restarts at 0 with no progress; tomorrow's deadline keeps the
	/// stored state. In both cases the new limit is the next midnight.
	/// </summary>
	[Theory]
	[InlineData(0, 0, MissionType.Type.TotalVictory, 0)]
	[InlineData(1, 2, MissionType.Type.TotalCell, 150)]
	public void AfterTheDeadlineTheChainRestarts(int limitDays, int index, MissionType.Type type, int current)
	{
		Launcher.Launch();
		ObscuredPrefs.SetInt("DailyMissionIndexKey", 2);
		ObscuredPrefs.SetInt("DailyMissionTypeKey", (int)MissionType.Type.TotalCell);
		ObscuredPrefs.SetInt("DailyMissionCurrentKey", 150);
		// The deadline is stored as the text of DateTime.ToBinary.
		ObscuredPrefs.SetString("DailyMissionLimitKey", DateTime.Today.AddDays(limitDays).ToBinary().ToString());
		var daily = DailyMissionManager.Instance();
		// Load is called so the manager picks up the values just written.
		daily.Load();
		var mission = daily.GetCurrentMission();
		Assert.Equal(index, mission.dailyMisionInfo.dailyMissionIndex);
		Assert.Equal(type, mission.missionType);
		Assert.Equal(current, daily.GetCurrentValue());
		Assert.Equal(DateTime.Today.AddDays(1), mission.dailyMisionInfo.timeLimit);
	}

	/// <summary>
	/// For Rate the fill is not have/target: 1450 of 1500 fills half, and 1400 fills nothing.
	/// FriendNumber shows 5 friends against a target of 3 as 3/3, so the shown progress stops at
	/// the target.
	/// </summary>
	[Theory]
	[InlineData(MissionType.Type.Rate, 1500, 1450, "1,450/1,500", 0.5f, false)]
	[InlineData(MissionType.Type.Rate, 1500, 1400, "1,400/1,500", 0f, false)]
	[InlineData(MissionType.Type.Rate, 1500, 1600, "1,600/1,500", 1f, true)]
	[InlineData(MissionType.Type.StraightVictory, 3, 3, "3/3", 1f, true)]
	[InlineData(MissionType.Type.TotalVictory, 10, 4, "4/10", 0.4f, false)]
	[InlineData(MissionType.Type.FriendNumber, 3, 5, "3/3", 1f, true)]
	public void CellShowsEachKindsProgress(MissionType.Type type, int target, int have, string text, float fill, bool claimable)
	{
		Launcher.Launch();
		var mission = new Mission(type, target, 10);
		// Each kind takes its progress from a different place: the rating, the mission's own
		// missionCurrent, the streak manager or the friend records.
		if (type == MissionType.Type.Rate) RatingManager.Instance().SetRating(have);
		if (type == MissionType.Type.TotalVictory) mission.missionCurrent = have;
		for (int i = 0; i < have; i++)
		{
			if (type == MissionType.Type.StraightVictory) MissionStraightVictoryManager.Instance().SetResult(RecordManager.ResultType.Win);
			if (type == MissionType.Type.FriendNumber) FriendRecordManager.Instance().Victory("friend" + i);
		}
		// The best streak counts, even once it has ended.
		MissionStraightVictoryManager.Instance().SetResult(RecordManager.ResultType.Defeat);
		Commands.Run("tap MissionPanel.Show");
		var cell = Cells(1)[0];
		// SetMission replaces what the cell showed, so the panel's own index 1 mission plays no
		// part.
		cell.SetMission(mission);
		Assert.Equal(text, TextOf(cell, "progressText"));
		Assert.Equal(fill, cell.GetComponentsInChildren<Image>(true).First(i => i.name == "progressImage").fillAmount, 3);
		// The first Button under the cell is the claim button, and it is active only when the
		// mission can be claimed.
		Assert.Equal(claimable, cell.GetComponentsInChildren<Button>(true).First().gameObject.activeSelf);
	}
}
