/*
 * Exercises the watching list, the no-time-limit battle period, the Photon demo scene and the web
 * RPC reply against the host's service data. Rooms come from the "photon" section and the period
 * from the "firebase" database tree. Both are editable JSON that tests change before a tap or a
 * launch reads them. Cells and Line read the list back as one text line per active cell. Period
 * returns an action for Launcher's before hook, so the period is set before the game scene is
 * built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.LoadBalancing;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs: watching games, the no-time-limit battle, the Photon demo scene, the web RPC reply.</summary>
public class WatchingTests
{
	/// <summary>The listed cells (the template and a cell that failed stay inactive).</summary>
	static List<WatchingCell> Cells()
	{
		// activeSelf leaves out the inactive template and any cell that failed.
		return Scene.AllComponents().OfType<WatchingCell>().Where(c => c.gameObject.activeSelf).ToList();
	}

	static string Line(WatchingCell cell)
	{
		// Joins every child Text, inactive ones included, in hierarchy order: the names, then the
		// ratings, as in "Taro Hanako R1520 R1480".
		return string.Join(" ", cell.GetComponentsInChildren<Text>(true).Select(t => t.text));
	}

	static JsonArray Rooms()
	{
		return (JsonArray)ServiceData.Section("photon")["rooms"];
	}

	/// <summary>The period in the database tree, set before the game scene reads it.</summary>
	static Action Period(DateTime start, DateTime end)
	{
		// Times are written in the round-trip "o" format, and the node replaces any period already
		// there.
		return () => ServiceData.Section("firebase")["database"]["noLimitTimeBattle"] = new JsonObject { ["start"] = start.ToString("o"), ["end"] = end.ToString("o") };
	}

	[Fact]
	public void WatchingListsRoomsRefreshesAndViewJoinsTheRoom()
	{
		Launcher.Launch();
		Scene.Path("Canvas/WatchingPanel").SetActive(true);
		Commands.Run("wait 0.1");
		// The two seeded rooms, in their stored order.
		Assert.Equal(new[] { "Taro Hanako R1520 R1480", "Ken Mio R1710 R1650" }, Cells().Select(Line));

		Rooms().Add(new JsonObject { ["name"] = "room-new", ["playerCount"] = 2, ["customProperties"] = new JsonObject {
			["player1Name"] = "Aki", ["player1Rating"] = 1400, ["player2Name"] = "Yu", ["player2Rating"] = 1390 } });
		Commands.Run("tap WatchingPanel.Refresh");
		Assert.Equal("Aki Yu R1400 R1390", Line(Cells()[2]));
		// Four WatchingCell components in all, one of them the inactive template, so three rooms
		// are listed.
		Assert.Equal(3, Scene.AllComponents().OfType<WatchingCell>().Count() - 1);

		// Viewing the first room enters Watching mode, joins the room, and leaves this client as a
		// non-master.
		Commands.Run("tap WatchingCell.ViewButtonClicked");
		Commands.Run("wait 0.1");
		Assert.Equal(ModeManager.Mode.Watching, ModeManager.Instance().GetMode());
		Assert.Equal("Taro", Scene.Path("Canvas/GamePanel/Player1/NameText").GetComponent<Text>().text);
		Assert.Equal("Hanako", Scene.Path("Canvas/GamePanel/Player2/NameText").GetComponent<Text>().text);
		Assert.True(PhotonNetwork.inRoom);
		Assert.False(PhotonNetwork.isMasterClient);
	}

	[Theory]
	[InlineData(null, typeof(NullReferenceException))]
	[InlineData("1600", typeof(InvalidCastException))]
	[InlineData(1600.5, typeof(InvalidCastException))]
	public void ARoomWithoutAnIntRatingStopsTheList(object rating, Type error)
	{
		Launcher.Launch();
		var props = new JsonObject { ["player1Name"] = "Sho", ["player2Name"] = "Emi", ["player2Rating"] = 1590 };
		if (rating != null) props["player1Rating"] = JsonValue.Create(rating);
		Rooms().Insert(1, new JsonObject { ["name"] = "room-bad", ["playerCount"] = 2, ["customProperties"] = props });
		// The tapped method's exception is logged, as the engine does for a button.
		var log = new StringWriter();
		// The tapped method's exception is caught in the captured log; the finally restores
		// Console.Error.
		var stderr = Console.Error;
		Console.SetError(log);
		try
		{
			Commands.Run("tap WatchingPanel.Refresh");
		}
		finally
		{
			Console.SetError(stderr);
		}
		Assert.Contains(error.FullName, log.ToString());
		Assert.Equal(new[] { "Taro Hanako R1520 R1480" }, Cells().Select(Line));
	}

	[Fact]
	public void NoLimitBattleKeepsTheClockThenTheEndNoticeShowsOnce()
	{
		var prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
		var start = DateTime.Now.AddDays(-1);
		// The period ends six seconds from now, which leaves time to get into a battle within it
		// and is short enough to wait out.
		var end = DateTime.Now.AddSeconds(6);
		Launcher.Launch(prefs: prefs, before: Period(start, end));
		Commands.Run("tap ItemPanel.Show Random");
		Commands.Run("tap ItemPanel.BattleButtonClicked");
		// Waits out the matching time and the enemy display, plus half a second.
		Engine.Run(PhotonMatchingManager.WaitTime + PhotonMatchingManager.ShowEnemyTime + 0.5f);
		// The CPU may move first: its thinking takes real time.
		for (int i = 0; i < 100 && GameManager.Instance().gameState != GameManager.GameState.OnPlayer1; i++) Commands.Wait(0.1f);
		Commands.Run("wait 1.5");
		Assert.Equal(GameManager.GameState.OnPlayer1, GameManager.Instance().gameState);
		// After 1.5 s of player 1's turn the time left is still InitialTime.
		Assert.Equal(BattleTimeManager.InitialTime, BattleTimeManager.Instance().GetLeftTime(true));

		// Relaunched after the period: the battle button shows the notice once, then starts.
		while (DateTime.Now < end) Thread.Sleep(100);
		// The period is compared with DateTime.Now, so the loop above waits in real time until it
		// has ended.
		Launcher.Launch(prefs: prefs, before: Period(start, end));
		var notice = Scene.Path("Canvas/FinishNoLimitTimeBattlePanel");
		Commands.Run("tap ItemPanel.Show Random");
		Commands.Run("tap ItemPanel.BattleButtonClicked");
		// The first press shows the notice and stays in TopBattle; after OK, the second press goes
		// on to Connect.
		Assert.True(notice.activeSelf);
		Assert.Equal(ModeManager.Mode.TopBattle, ModeManager.Instance().GetMode());
		Commands.Run("tap FinishNoLimitTimeBattlePanel.OKButtonClicked");
		Commands.Run("wait 0.5");
		Assert.False(notice.activeSelf);
		Commands.Run("tap ItemPanel.BattleButtonClicked");
		Assert.Equal(ModeManager.Mode.Connect, ModeManager.Instance().GetMode());
		File.Delete(prefs);
	}

	/// <summary>Before, during and after the period: the time limit, the video offer, friend battles.</summary>
	[Theory]
	[InlineData(1, 2, false)]
	[InlineData(-1, 1, true)]
	[InlineData(-2, -1, false)]
	public void NoLimitRulesHoldOnlyDuringThePeriod(int startDays, int endDays, bool running)
	{
		// The three rows put the period in the future, around now, and in the past; only the
		// middle one is running.
		Launcher.Launch(before: Period(DateTime.Now.AddDays(startDays), DateTime.Now.AddDays(endDays)));
		Assert.Equal(running, NoLimitTimeBattleManager.Instance().IsNoLimitTimeBattle());
		// IsNoLimitTimeBattle(true) is false in every row, even while the period runs.
		Assert.False(NoLimitTimeBattleManager.Instance().IsNoLimitTimeBattle(true));
		Assert.True(AppLovinManager.Instance().IsReady());
		// Sampled 50 times: outside the period at least one call must return true, and during it
		// none may.
		Assert.Equal(!running, Enumerable.Range(0, 50).Any(i => MovieAdPanel.ShouldShowPanel()));

		Commands.Run("tap ModeManager.SetMode Friend");
		Commands.Run("tap FriendPanel.FriendTabButtonClicked");
		Commands.Run("wait 1");
		Commands.Run("tap FriendCell.FriendButtonClicked");
		Commands.Run("tap ItemPanel.BattleButtonClicked");
		// During the period a friend battle is refused with the panel and the mode stays Friend;
		// otherwise it goes to Connect.
		Assert.Equal(running, Scene.Path("Canvas/CannotPlayFriendBattlePanel").activeSelf);
		Assert.Equal(running ? ModeManager.Mode.Friend : ModeManager.Mode.Connect, ModeManager.Instance().GetMode());
		Assert.False(NoLimitTimeBattleManager.Instance().ShouldNotifyToUserAboutEndNoLimitTimeBattle());
	}

	[Theory]
	[InlineData(true, 6)]
	[InlineData(false, 0)]
	public void DemoSceneMasterSpawnsTheBoxes(bool master, int boxes)
	{
		Scene.Start(scene: "PhotonDemo");
		Commands.Run("wait 0.1");
		// The master creates a room; the other case joins the seeded room-taro-hanako.
		Commands.Run(master ? "tap PhotonDemoConnect.CreateRoom" : "tap PhotonDemoConnect.JoinRoom room-taro-hanako");
		Commands.Run("wait 0.1");
		Assert.True(PhotonNetwork.inRoom);
		Assert.Equal(master, PhotonNetwork.isMasterClient);
		var spawned = Engine.Roots().Where(r => r.name == "Physics Box").Select(r => r.transform.position.ToString()).ToList();
		Assert.Equal(boxes, spawned.Count);
		if (master)
		{
			// Two columns at x = ±4.5, each with boxes at y = 5.5, 4.5 and 3.5, as
			// Vector3.ToString prints them to one decimal.
			Assert.Equal(new[] { "(-4.5, 5.5, 0.0)", "(-4.5, 4.5, 0.0)", "(-4.5, 3.5, 0.0)", "(4.5, 5.5, 0.0)", "(4.5, 4.5, 0.0)", "(4.5, 3.5, 0.0)" }, spawned);
		}
	}

	[Fact]
	public void WebRpcResponseReadsTheReplyAndPrintsIt()
	{
		// Builds a response by hand with the path, return code, parameters and message that
		// WebRpcResponse reads.
		var response = new OperationResponse();
		response.Parameters[ParameterCode.UriPath] = "Save";
		response.Parameters[ParameterCode.WebRpcReturnCode] = (byte)0;
		response.Parameters[ParameterCode.WebRpcParameters] = new Dictionary<string, object> { ["score"] = 10 };
		response.Parameters[ParameterCode.WebRpcReturnMessage] = "ok";
		var reply = new WebRpcResponse(response);
		Assert.Equal(0, reply.ReturnCode);
		Assert.Equal(10, reply.Parameters["score"]);
		// ToStringFull prints the path, the return code, the parameters in braces and the message
		// in quotes.
		Assert.Equal("Save=0: {score=10} \"ok\"", reply.ToStringFull());

		response.Parameters.Remove(ParameterCode.WebRpcReturnCode);
		response.Parameters.Remove(ParameterCode.WebRpcReturnMessage);
		reply = new WebRpcResponse(response);
		// Without a return code it reads -1. Without a message DebugMessage is null, and the full
		// string shows it as "".
		Assert.Equal(-1, reply.ReturnCode);
		Assert.Null(reply.DebugMessage);
		Assert.Equal("Save=-1: {score=10} \"\"", reply.ToStringFull());
	}
}
