/*
 * Runs whole battles through the game's launch path and its tap, drag and wait commands, checking
 * screens, board, rating and saved records; the rule tests instead set the board or counts
 * directly and call the game's methods. Every test but the Elo check starts with Launcher.Launch,
 * directly or through QuickBattle. There are two kinds of wait. Engine.Run advances game time
 * without pacing. Until and WaitMyTurn poll through Commands.Wait, so the CPU, which thinks in
 * real time, can finish its move. Prefs lets a test launch a returning player with a chosen coin
 * count, or relaunch the same save.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs: a battle against the CPU, giving up, items, a battle cut short; and the battle's rules.</summary>
public class BattleTests
{
	/// <summary>
	/// Expression-bodied, so each use calls Instance() again rather than keeping a reference across
	/// a relaunch, as in the quit test.
	/// </summary>
	static GameManager Game => GameManager.Instance();
	static Player Cpu => Game.playerSetting.GetPlayer(false);
	static int Rating => RatingManager.Instance().GetRating();
	static ModeManager.Mode Mode => ModeManager.Instance().GetMode();

	/// <summary>
	/// Example: Prefs(35) writes
	/// {"int":{"TutorialManager.TutorialFinishKey":1,"CurrentCoinNumberKey":35},"float":{},"string":{}};
	/// the GUID gives each call its own file.
	/// </summary>
	static string Prefs(int coins)
	{
		var file = Path.Combine(Path.GetTempPath(), "battle-" + Guid.NewGuid() + ".json");
		File.WriteAllText(file, "{\"int\":{\"TutorialManager.TutorialFinishKey\":1,\"CurrentCoinNumberKey\":" + coins + "},\"float\":{},\"string\":{}}");
		return file;
	}

	static string Text(string path) => Scene.Path(path).GetComponent<Text>().text;

	// From the item panel into the battle: the matching waits are game time, so they run unpaced.
	static void StartBattle(params string[] items)
	{
		Commands.Run("tap ItemPanel.Show Normal");
		// Each name is turned into an ItemPanel method, e.g. "IncreaseSkillNumber" taps
		// ItemPanel.IncreaseSkillNumberButtonClicked.
		foreach (var item in items) Commands.Run("tap ItemPanel." + item + "ButtonClicked");
		Commands.Run("tap ItemPanel.BattleButtonClicked");
		// 8.1 s is the first test's two waits added: 5.1 until the connect panel names the enemy,
		// then 3 until the mode is Game.
		Engine.Run(8.1f);
		Assert.Equal(ModeManager.Mode.Game, Mode);
	}

	// Straight into a battle with player 1's colour fixed (rule tests).
	static void QuickBattle(bool player1IsBlack)
	{
		Launcher.Launch();
		Game.SetCPUEnemy();
		Game.playerSetting.SetPlayerColor(player1IsBlack);
		// Sets the mode directly, skipping the item and connect panels that StartBattle goes
		// through, so no coins or items are involved.
		ModeManager.Instance().SetMode(ModeManager.Mode.Game);
	}

	// Frames paced to real time (the CPU thinks in real time) until done.
	static void Until(Func<bool> done, float seconds = 20)
	{
		var clock = Stopwatch.StartNew();
		while (!done() && clock.Elapsed.TotalSeconds < seconds) Commands.Wait(0.1f);
		Assert.True(done());
	}

	// Player 1's turn, the hand enabled (BlockBox.Update enables it a frame later).
	static void WaitMyTurn()
	{
		// All three must hold before a drag or rotate is sent.
		Until(() => Game.gameState == GameManager.GameState.OnPlayer1 && !Game.isChangingPlayer && !SkillManager.Instance().IsUsingSkill());
		Commands.Wait(0.1f);
	}

	/// <summary>
	/// Reads the board again on each call, so counts taken before and after a drop can be compared.
	/// </summary>
	static int Count(Cell.State state) => BoardManager.Instance().GetCellInfoes().Count(c => c.state == state);

	/// <summary>
	/// Builds e.g. "drag box 1 3 7" (box index, cell x, y) and returns the reply, which the tests
	/// expect to be empty on success and a message such as "cannot drag now" otherwise.
	/// </summary>
	static string Drag(int box, CellInfo cell) => Commands.Run("drag box " + box + " " + cell.x + " " + cell.y);

	[Fact]
	public void BattleTheCpuFromTheItemPanelBackToTheTopScreen()
	{
		Launcher.Launch();
		// Kept so the final check can add the expected Elo change to the rating from before the
		// battle.
		int rating = Rating;
		Commands.Run("tap ItemPanel.Show Normal");
		Commands.Run("tap ItemPanel.BattleButtonClicked");
		Engine.Run(5.1f);
		var shown = Commands.Run("show");
		Assert.Contains("ConnectPanel/enemyText: " + Cpu.PlayerName, shown);
		Assert.Contains("ConnectPanel/messageText: You play " + (Game.Player1.IsBlack ? "Black" : "White"), shown);
		Engine.Run(3f);
		Assert.Equal(ModeManager.Mode.Game, Mode);
		// Each hand box and the next-block box already hold a block group when the mode switches.
		Assert.All(Game.Player1.BlockBoxes().Append(Game.Player1.NextBlockBox()), b => Assert.NotNull(b.currentBlock.GetComponentInChildren<BlockGroup>()));
		// Player 1 starts with one skill use; IncreaseSkillNumber in the item test makes it two.
		Assert.Equal("1", Text("Canvas/GamePanel/Player1/SkillBox/CountText"));
		// A shorter battle: two blocks each.
		Game.Player1.leftBlockNumber = 2;
		Cpu.leftBlockNumber = 2;
		var mine = Game.Player1.IsBlack ? Cell.State.Black : Cell.State.White;
		// Fetched once and reused for the legality checks below.
		var cells = BoardManager.Instance().GetCellInfoes();

		WaitMyTurn();
		var board = Commands.Run("board");
		// The test takes (1, 16) as a cell where box 0's block cannot go: the mark shows, and
		// after the 0.6 s bounce the board is as before and the block is back in box 0.
		Drag(0, BoardManager.Instance().GetCellInfo(1, 16));
		Assert.True(Scene.Path("Canvas/GamePanel/CannotPutMark").activeSelf);
		Engine.Run(0.6f);
		Assert.Equal(board, Commands.Run("board"));
		Assert.NotNull(Game.Player1.BlockBoxes()[0].currentBlock.GetComponentInChildren<BlockGroup>());

		var block = Game.Player1.BlockBoxes()[1].currentBlock;
		// The first cell where box 1's block fits in its current direction for player 1's colour.
		var legal = cells.First(c => BlockPlacableUtility.IsPlacable(c, block.elements, block.blockElementGroup, block.direction, Game.Player1.IsBlack, cells));
		int count = Count(mine);
		// Box 1 is dragged while box 0, dropped where it cannot go, still bounces back.
		Drag(0, BoardManager.Instance().GetCellInfo(1, 16));
		// An empty reply means the drop was taken.
		Assert.Equal("", Drag(1, legal));
		Assert.True(Count(mine) > count);
		// One of the two blocks is used.
		Assert.Equal(1, Game.Player1.leftBlockNumber);
		Commands.Wait(0.1f);
		// Once the drop is taken, even a legal drag of box 0 is refused.
		Assert.Equal("cannot drag now", Drag(0, legal));
		Engine.Run(0.6f);
		Assert.DoesNotContain(Scene.AllComponents(), c => c.gameObject.name == "Icon");

		// The CPU answers; then player 1's skill acts on its cells.
		WaitMyTurn();
		// The CPU has placed at least one of its two blocks.
		Assert.True(Cpu.leftBlockNumber < 2);
		var skill = SkillManager.Instance().GetSkill(Game.Player1.IsBlack).type;
		// The first cell in SkillUtility's target list for player 1's skill.
		var target = SkillUtility.TargetCells(Game.Player1.IsBlack, skill, cells).First().target;
		board = Commands.Run("board");
		// The skill starts at once and changes the board; the use count drops to 0, so a second
		// skill drag has nothing to drag.
		Commands.Run("drag skill " + target.x + " " + target.y);
		Assert.True(SkillManager.Instance().IsUsingSkill());
		Assert.NotEqual(board, Commands.Run("board"));
		Assert.Equal("0", Text("Canvas/GamePanel/Player1/SkillBox/CountText"));
		Assert.Equal("nothing to drag", Commands.Run("drag skill 1 1"));

		// The clock runs out: the CPU plays player 1's last block; then the CPU's, and the end.
		WaitMyTurn();
		BattleTimeManager.Instance().SetLeftTime(true, 0.2f);
		// Two waits with their own 20 s limits: first player 1's last block, played by the CPU,
		// then the end after the CPU's own last block.
		Until(() => Game.Player1.leftBlockNumber == 0);
		Until(() => Game.gameState == GameManager.GameState.End);
		// Black gets half a cell extra, so cell counts cannot tie: 10 black and 10 white give 10.5
		// - 10, a black win.
		float black = Count(Cell.State.Black) + 0.5f, white = Count(Cell.State.White);
		bool win = Game.Player1.IsBlack ? black > white : white > black;
		// Black's score comes first whatever player 1's colour, after two spaces, e.g. "WIN  10.5
		// - 10".
		Assert.Equal((win ? "WIN" : "LOSE") + "  " + black + " - " + white, Text("Canvas/GamePanel/ResultText"));
		// CalcDefeatRating gives the loser's (negative) change; on a win the CPU is the loser and
		// player 1 gains its negation, e.g. ±16 when both are at 1000.
		int change = win ? -RatingCalculator.CalcDefeatRating(Cpu.Rating, rating) : RatingCalculator.CalcDefeatRating(rating, Cpu.Rating);
		Assert.Equal(rating + change, Rating);
		// E.g. RecordManager.BlackVictoryKey after a win as black.
		string key = "RecordManager." + (Game.Player1.IsBlack ? "Black" : "White") + (win ? "Victory" : "Defeat") + "Key";
		Assert.Equal(1, ObscuredPrefs.GetInt(key));
		// 3.1 s after the end the game is back on the top screen's battle panel.
		Engine.Run(3.1f);
		Assert.Equal(ModeManager.Mode.TopBattle, Mode);
		Assert.True(Scene.Path("Canvas/TopBattlePanel").activeSelf);
	}

	/// <summary>
	/// Degrees between the hand block's rotation and none: 90 after one quarter turn, 0 after four.
	/// </summary>
	static float Turned(BlockBox box) => Quaternion.Angle(box.currentBlock.GetComponentInChildren<BlockGroup>().transform.rotation, Quaternion.identity);

	[Fact]
	public void Player1TurnsAHandBlockAQuarterTurnOnlyWhenCanRotateAllows()
	{
		Launcher.Launch();
		// Before any battle, turning is not allowed.
		Assert.False(Game.Player1.CanRotate());
		StartBattle();
		WaitMyTurn();
		var boxes = Game.Player1.BlockBoxes();
		var cells = BoardManager.Instance().GetCellInfoes();
		bool black = Game.Player1.IsBlack;
		Func<Block, CellInfo, Block.Direction, bool> fits = (b, c, d) => BlockPlacableUtility.IsPlacable(c, b.elements, b.blockElementGroup, d, black, cells);
		// The first box whose block fits somewhere only when turned 90 degrees, so the drop below
		// can succeed only if the turn took effect; First throws if none of the three qualifies.
		int n = Enumerable.Range(0, 3).First(i => cells.Any(c => fits(boxes[i].currentBlock, c, Block.Direction.Agree90) && !fits(boxes[i].currentBlock, c, Block.Direction.Agree0)));
		var block = boxes[n].currentBlock;
		var only = cells.First(c => fits(block, c, Block.Direction.Agree90) && !fits(block, c, Block.Direction.Agree0));

		// Four turns bring a block back as it was.
		var other = boxes[(n + 1) % 3];
		for (int i = 0; i < 4; i++) Commands.Run("tap BlockBox[" + (n + 1) % 3 + "].RotateButtonClicked");
		Assert.Equal((Block.Direction.Agree0, 0f), (other.currentBlock.direction, Turned(other)));

		Commands.Run("tap BlockBox[" + n + "].RotateButtonClicked");
		// Rounded because the angle from a float rotation is not exact.
		Assert.Equal((Block.Direction.Agree90, 90f), (block.direction, MathF.Round(Turned(boxes[n]))));
		// The board cells the turned block will cover at that cell, worked out before the drop.
		var shape = block.elements.Select(e => BoardUtility.CalcPosition(only.x, only.y, e, Block.Direction.Agree90)).ToList();
		Assert.Equal("", Drag(n, only));
		// The dump lists row 16 first and each row starts at x = 1, so cell (3, 16) is rows[0][2];
		// upper-casing lets flag cells, shown in lower case, match too.
		var rows = Commands.Run("board").Split('\n');
		Assert.All(shape, p => Assert.Equal(black ? 'B' : 'W', char.ToUpper(rows[16 - p.y][p.x - 1])));

		// While the CPU plays for player 1 the hand does not turn.
		WaitMyTurn();
		// Player 1's clock is nearly out; wait for the CPU to play on player 1's behalf.
		BattleTimeManager.Instance().SetLeftTime(true, 0.2f);
		Until(() => BattleTimeManager.Instance().IsOnCPUDelegate());
		Commands.Run("tap BlockBox[" + n + "].RotateButtonClicked");
		Assert.Equal(0f, Turned(boxes[n]));
		// Lets the CPU's turn for player 1 end before the test does.
		Until(() => !BattleTimeManager.Instance().IsOnCPUDelegate());
	}

	[Fact]
	public void GivingUpIsPlayer1sDefeat()
	{
		Launcher.Launch();
		StartBattle();
		WaitMyTurn();
		Commands.Run("tap GamePanel.GiveUpButtonClicked");
		// Giving up ends the game at once, with no wait.
		Assert.Equal(GameManager.GameState.End, Game.gameState);
		Assert.StartsWith("LOSE", Text("Canvas/GamePanel/ResultText"));
		// A plain launch starts at 1000, which falls by the defeat change against the CPU.
		Assert.Equal(1000 + RatingCalculator.CalcDefeatRating(1000, Cpu.Rating), Rating);
		Engine.Run(3.1f);
		Assert.Equal(ModeManager.Mode.TopBattle, Mode);
	}

	[Fact]
	public void ItemsNeedTheCoinsWhichAreHeldSpentOrGivenBack()
	{
		Launcher.Launch(prefs: Prefs(35));
		var coins = CoinManager.Instance();
		var panel = Scene.Path("Canvas/TopBattlePanel/ItemPanel").GetComponent<ItemPanel>();
		Commands.Run("tap ItemPanel.Show Normal");
		Commands.Run("tap ItemPanel.IncreaseSkillNumberButtonClicked");
		Commands.Run("tap ItemPanel.VisibilityEnemyBlockButtonClicked");
		Commands.Run("tap ItemPanel.VisibilityNextBlockButtonClicked");
		Assert.False(panel.itemSet.IsItemEnable(ItemType.Type.VisibilityNextBlock));
		// IncreaseSkillNumber reserved 20 and VisibilityEnemyBlock 10, leaving 5 of 35;
		// VisibilityNextBlock, which the battle below shows costs 10, stays off.
		Assert.Equal(5, coins.GetCoin());
		Commands.Run("tap ItemPanel.CancelButtonClicked");
		// Cancelling gives back every reservation.
		Assert.Equal(35, coins.GetCoin());

		StartBattle("IncreaseSkillNumber", "VisibilityNextBlock");
		// The saved balance: 35 less 20 and 10 really spent once the battle started.
		Assert.Equal(5, coins.GetRealCoin());
		Assert.Equal("2", Text("Canvas/GamePanel/Player1/SkillBox/CountText"));
		// The enemy's blocks stay covered since that item was not bought; player 1's next block is
		// uncovered.
		Assert.True(Scene.Path("Canvas/GamePanel/enemyBlockCoverPanel").activeSelf);
		Assert.False(Scene.Path("Canvas/GamePanel/selfNextBlockCoverPanel").activeSelf);
	}

	[Fact]
	public void QuittingMidBattleIsADefeatAtTheNextLaunch()
	{
		var prefs = Prefs(0);
		Launcher.Launch(prefs: prefs);
		StartBattle();
		// Read while this battle exists; the checks after the relaunch need them.
		int cpuRating = Cpu.Rating;
		bool black = Game.Player1.IsBlack;
		// The battle is left unfinished, and the same prefs file is launched again.
		Commands.Run("quit");

		Launcher.Launch(prefs: prefs);
		// The unfinished battle counts as a defeat against that CPU: 1000 plus its change.
		Assert.Equal(1000 + RatingCalculator.CalcDefeatRating(1000, cpuRating), Rating);
		Assert.Equal(1, ObscuredPrefs.GetInt(black ? "RecordManager.BlackDefeatKey" : "RecordManager.WhiteDefeatKey"));
		Assert.False(BattleInfoManager.Instance().IsOnBattle());
		File.Delete(prefs);
	}

	[Theory]
	[InlineData(2, false)]
	[InlineData(6, true)]
	public void APauseOfMoreThanFiveSecondsIsADefeatAndAReload(int secondsAway, bool defeat)
	{
		Launcher.Launch();
		StartBattle();
		int cpuRating = Cpu.Rating;
		Commands.Run("pause");
		// The time away: the pause saved the wall clock, moved back here instead of sleeping.
		ObscuredPrefs.SetString("BattleInfoManager.OnBattleTimeKey", DateTime.Now.AddSeconds(-secondsAway).ToBinary().ToString());
		// E.g. 6 puts the saved time 6 s back, over five seconds; 2 stays under it.
		Commands.Run("resume");
		Engine.Run(0.2f);
		Assert.Equal(defeat ? 1000 + RatingCalculator.CalcDefeatRating(1000, cpuRating) : 1000, Rating);
		Assert.Equal(!defeat, BattleInfoManager.Instance().IsOnBattle());
		// Reloaded: the new scene is on the top screen.
		Assert.Equal(!defeat, Scene.Path("Canvas/GamePanel").activeSelf);
		Assert.Equal(defeat ? ModeManager.Mode.TopBattle : ModeManager.Mode.Game, Mode);
		// Whether or not the scene reloaded, exactly one root object is named Manager.
		Assert.Single(Engine.Roots(), r => r.name == "Manager");
	}

	[Theory]
	[InlineData(3, GameManager.GameState.OnPlayer1)]
	[InlineData(0, GameManager.GameState.OnPlayer2)]
	public void AfterASkillTheTurnPassesOnlyIfTheSideCannotPlace(int player1Left, GameManager.GameState expected)
	{
		QuickBattle(true);
		// With 3 blocks left player 1 keeps the turn after the skill; with 0 it passes to player
		// 2.
		Game.Player1.leftBlockNumber = player1Left;
		Game.OnSkillEnd();
		Engine.Run(0.6f);
		Assert.Equal(expected, Game.gameState);
	}

	[Theory]
	[InlineData(true, 10, 10, true)]
	[InlineData(false, 10, 10, false)]
	[InlineData(true, 9, 10, false)]
	[InlineData(false, 9, 10, true)]
	public void WhenNobodyCanPlaceMoreCellsWinWithBlacksHalfCell(bool player1IsBlack, int blackCells, int whiteCells, bool win)
	{
		QuickBattle(player1IsBlack);
		var cells = BoardManager.Instance().GetCellInfoes();
		// Fills in cell-list order: e.g. 9 and 10 make cells 0-8 black, 9-18 white, the rest
		// empty.
		for (int i = 0; i < cells.Count; i++)
		{
			cells[i].state = i < blackCells ? Cell.State.Black : i < blackCells + whiteCells ? Cell.State.White : Cell.State.Empty;
		}
		// Neither side has blocks left, so ending the skill step ends the game.
		Game.Player1.leftBlockNumber = 0;
		Cpu.leftBlockNumber = 0;
		Game.OnSkillEnd();
		Engine.Run(0.6f);
		Assert.Equal(GameManager.GameState.End, Game.gameState);
		// E.g. 9 black against 10 white reads "9.5 - 10": black loses, so player 1 wins only as
		// white.
		Assert.Equal((win ? "WIN" : "LOSE") + "  " + (blackCells + 0.5f) + " - " + whiteCells, Text("Canvas/GamePanel/ResultText"));
		// The rating rises above 1000 only on a win.
		Assert.Equal(win, Rating > 1000);
	}

	// Cells (1..5, 1): black, white, empty, black flag, white flag; black's skill hits all five.
	[Theory]
	[InlineData(SkillType.Group.Fire, "B..bw")]
	[InlineData(SkillType.Group.Flag, "bW.bw")]
	[InlineData(SkillType.Group.Paint, "BBBbw")]
	[InlineData(SkillType.Group.Clean, "BW.bW")]
	public void SkillGroupsChangeTheCellsTheyHit(SkillType.Group group, string row)
	{
		Launcher.Launch();
		var board = BoardManager.Instance();
		var hit = Enumerable.Range(1, 5).Select(x => board.GetCellInfo(x, 1)).ToList();
		var states = new[] { Cell.State.Black, Cell.State.White, Cell.State.Empty, Cell.State.Black, Cell.State.White };
		for (int i = 0; i < 5; i++)
		{
			hit[i].state = states[i];
			// The last two cells (i = 3, 4) are flags.
			hit[i].isBan = i >= 3;
		}
		board.ApplySkill(group, hit, true);
		// The last dump line is row 1. Against the starting "BW.bw": Fire empties the white cell,
		// Flag flags the black one, Paint blackens the white and empty ones, Clean unflags the
		// white flag.
		Assert.StartsWith(row, Commands.Run("board").Split('\n').Last());
	}

	[Theory]
	[InlineData(1000, 1000, -16)]
	[InlineData(1000, 1400, -3)]
	[InlineData(1400, 1000, -29)]
	[InlineData(1000, 3000, -1)]
	public void ADefeatCostsTheEloChangeAndAtLeastOne(int loser, int winner, int change)
	{
		// Elo with K = 32: at 1000 against 1000 the loser expected 0.5, so 32 × 0.5 = 16; against
		// 1400 it expected 1/11, and 32/11 ≈ 2.9 rounds to 3; against 3000 the change rounds to 0
		// and is held at 1.
		Assert.Equal(change, RatingCalculator.CalcDefeatRating(loser, winner));
	}
}
