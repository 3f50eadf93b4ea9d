/*
 * Tests the game rules on boards built in memory. Board lays out a 16×16 list of CellInfo and
 * marks black, white and flagged white cells from "x,y" lists parsed by Points. Placable, Hand and
 * Fire wrap the placement check, block-set creation and skill creation with rotation 0 and default
 * levels. Think starts the CPU coroutine on a new GameObject and steps the engine until the
 * callback gives an answer or ten seconds pass; it also returns the elapsed time for the
 * time-limit check. The last two tests instead start the BlockCheck, BlockImage and EffectTest
 * scenes and inspect screenshots, the captured error log and the spawned effects.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs: placement, surrounding, the CPU's move, skills, card levels, capture tools, effect test.</summary>
public class RulesTests
{
	/// <summary>
	/// Empty entries are dropped, so "" yields nothing. Every item must be "x,y", or int.Parse
	/// throws.
	/// </summary>
	static IEnumerable<(int x, int y)> Points(string text)
	{
		foreach (var p in text.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			var xy = p.Split(',');
			yield return (int.Parse(xy[0]), int.Parse(xy[1]));
		}
	}

	/// <summary>The 16×16 board with black cells, white cells and white flags ("x,y x,y").</summary>
	static List<CellInfo> Board(string black = "", string white = "", string whiteFlags = "")
	{
		// Cells are added row by row: y from 1 to 16, then x within each row. Coordinates are
		// 1-based.
		var cells = new List<CellInfo>();
		for (int y = 1; y <= 16; y++)
			for (int x = 1; x <= 16; x++)
				cells.Add(new CellInfo(x, y));
		foreach (var (x, y) in Points(black)) BoardUtility.GetCell(x, y, cells).state = Cell.State.Black;
		foreach (var (x, y) in Points(white)) BoardUtility.GetCell(x, y, cells).state = Cell.State.White;
		foreach (var (x, y) in Points(whiteFlags))
		{
			var cell = BoardUtility.GetCell(x, y, cells);
			cell.state = Cell.State.White;
			// A flag is a white cell with isBan set. Board makes only white flags; a test that
			// needs a black flag sets isBan itself.
			cell.isBan = true;
		}
		return cells;
	}

	static bool Placable(BlockType.ShapeType shape, int x, int y, Block.Direction dir, bool isBlack, List<CellInfo> cells)
	{
		// Uses the shape's rotation-0 elements and element group; only the direction argument
		// turns it.
		return BlockPlacableUtility.IsPlacable(BoardUtility.GetCell(x, y, cells), BlockType.BlockElements(shape, 0),
			BlockElementGroup.GetBlockElementGroup(shape, 0), dir, isBlack, cells);
	}

	/// <summary>
	/// Six white cells around 10,10 and 11,10, leaving that two-cell pocket empty.
	/// </summary>
	const string WhiteRing = "9,10 12,10 10,9 11,9 10,11 11,11";

	[Theory]
	// OutOfBoardCell, in each direction (the same spot turned inwards is allowed)
	[InlineData(16, 5, Block.Direction.Agree0, "16,4", "", "", false)]
	[InlineData(5, 16, Block.Direction.Agree90, "4,16", "", "", false)]
	[InlineData(1, 5, Block.Direction.Agree180, "1,4", "", "", false)]
	[InlineData(5, 1, Block.Direction.Agree270, "4,1", "", "", false)]
	// ElseCell: touching own cells orthogonally
	[InlineData(16, 5, Block.Direction.Agree180, "16,4", "", "", true)]
	// ExistFlag refuses; an enemy cell without a flag may be covered
	[InlineData(5, 5, Block.Direction.Agree0, "5,4", "", "6,5", false)]
	[InlineData(5, 5, Block.Direction.Agree0, "5,4", "6,5", "", true)]
	// All8AroundEmptyCell
	[InlineData(5, 5, Block.Direction.Agree0, "", "", "", false)]
	// All4AroundEmptyCellBut8AroundNotEmptyCell: allowed only if it encloses something
	[InlineData(10, 11, Block.Direction.Agree90, "9,10 11,10 10,9", "", "", true)]
	[InlineData(10, 11, Block.Direction.Agree90, "9,10 11,10", "", "", false)]
	// ExistAroundEnemyCell: into a white pocket; allowed when Black encloses the ring, or at the edge
	[InlineData(10, 10, Block.Direction.Agree0, "", WhiteRing, "", false)]
	[InlineData(10, 10, Block.Direction.Agree0, "8,10 13,10 9,9 12,9 9,11 12,11 10,8 11,8 10,12 11,12", WhiteRing, "", true)]
	[InlineData(1, 1, Block.Direction.Agree0, "", "3,1 1,2 2,2", "", true)]
	// ... or when only one part of a Tobi2 (0,0 2,0) is in the pocket
	[InlineData(10, 10, Block.Direction.Agree0, "", "9,10 11,10 10,9 10,11", "", true, BlockType.ShapeType.Tobi2)]
	public void PlacingFollowsEachAroundCheckResult(int x, int y, Block.Direction dir, string black, string white, string flags, bool expected,
		BlockType.ShapeType shape = BlockType.ShapeType.Straight2)
	{
		// Every row places as Black, with Straight2 when no shape is given.
		Assert.Equal(expected, Placable(shape, x, y, dir, true, Board(black, white, flags)));
	}

	[Fact]
	public void ClosingARegionTurnsItsEmptyAndEnemyCellsBlack()
	{
		// Black walls in a 2×2 interior (x 5–6, y 5–6) with row 4 and columns 4 and 7, and leaves
		// the bottom open. 5,5 is white and 6,5 is a white flag. The Straight2 at 5,7 closes the
		// opening.
		var cells = Board("4,4 5,4 6,4 7,4 4,5 7,5 4,6 7,6", "5,5", "6,5");
		var shape = BlockType.BlockElements(BlockType.ShapeType.Straight2, 0);
		var origin = BoardUtility.GetCell(5, 7, cells);

		var info = SurroundLogic.SurroundCellInfo(BoardUtility.CreateBoardInfo(origin, shape, Block.Direction.Agree0, true, cells), true);
		// Inside are two empty cells (5,6 and 6,6), two enemy cells (5,5 and the flag at 6,5) and
		// one flag.
		Assert.Equal((2, 2, 1), (info.emptyNumber, info.enemyNumber, info.flagNumber));

		// The two trailing true arguments give the board after placing and surrounding: 8 wall
		// cells + 2 placed + 4 enclosed = 14 black, and no white left.
		var after = BoardUtility.CreateBoardInfo(origin, shape, Block.Direction.Agree0, true, cells, true, true);
		Assert.Equal((14, 0), (after.BlackCellCount(), after.WhiteCellCount()));
		var flag = BoardUtility.GetCell(6, 5, after.cells);
		// The captured flag turns black and keeps isBan.
		Assert.Equal((Cell.State.Black, true), (flag.state, flag.isBan));
		// The source list is unchanged, so the result must be read from after.cells.
		Assert.Equal(Cell.State.Empty, BoardUtility.GetCell(5, 6, cells).state);
		Assert.Equal(Cell.State.White, BoardUtility.GetCell(6, 5, cells).state);
	}

	// ---- the CPU ----

	static List<BlockSet> Hand(params BlockType.ShapeType[] shapes)
	{
		// Each set starts at rotation 0 and Agree0. Its box index is its position in the hand, and
		// the answer's placeInfo.boxIndex points back to it.
		return shapes.Select((s, i) => new BlockSet(BlockType.BlockElements(s, 0), BlockElementGroup.GetBlockElementGroup(s, 0), Block.Direction.Agree0, i)).ToList();
	}

	static SkillBattleInfo Fire(int count) => new SkillBattleInfo(new Skill(SkillType.Type.Fire1, 1), count);

	static CPUAnswer Think(List<CellInfo> cells, List<BlockSet> hand, CPULevel.Type level, CPULogic.TutorialState state, SkillBattleInfo skill, out double seconds)
	{
		// Resets the engine first, so each think starts from a fresh engine.
		Engine.Reset();
		var logic = new GameObject("CPU").AddComponent<CPULogic>();
		CPUAnswer answer = null;
		var clock = Stopwatch.StartNew();
		// Both sides get the same hand, and the opponent gets one Fire charge. The callback stores
		// the answer that the loop below polls for.
		logic.StartCoroutine(logic.ThinkNextPlace2(false, hand, hand, skill, Fire(1), cells, level, 5, state, r => answer = r));
		// Steps frames and sleeps a millisecond each time, so real time passes between them, for
		// at most ten seconds.
		while (answer == null && clock.Elapsed.TotalSeconds < 10)
		{
			Engine.Step();
			System.Threading.Thread.Sleep(1);
		}
		seconds = clock.Elapsed.TotalSeconds;
		return answer;
	}

	[Theory]
	[InlineData(CPULevel.Type.Random, 0)]
	[InlineData(CPULevel.Type.Normal, 0)]
	[InlineData(CPULevel.Type.ThinkFirstLevel1, 0)]
	[InlineData(CPULevel.Type.ThinkFirstLevel2, 0)]
	[InlineData(CPULevel.Type.ThinkFirst, 0)]
	[InlineData(CPULevel.Type.ThinkSecond, 0)]
	[InlineData(CPULevel.Type.ThinkSecondWithFlag, 0)]
	[InlineData(CPULevel.Type.Player1Delegate, 5)]
	// as many charges as blocks left: the skill is used (a random target or the best one)
	[InlineData(CPULevel.Type.Normal, 5)]
	[InlineData(CPULevel.Type.ThinkFirst, 5)]
	public void EachCPULevelAnswersALegalMoveInTime(CPULevel.Type level, int charges)
	{
		var cells = Board("7,9 8,9 9,9 9,10", "7,8 8,8 9,8 10,8");
		var hand = Hand(BlockType.ShapeType.Straight2, BlockType.ShapeType.L4, BlockType.ShapeType.Deko4);
		var answer = Think(cells, hand, level, CPULogic.TutorialState.NoTutorial, Fire(charges), out double seconds);
		// Allows two seconds beyond CPULimitThinkingTime for the stepping around the search.
		Assert.InRange(seconds, 0, CPULogic.CPULimitThinkingTime + 2);
		// A skill is expected exactly when there are charges and the level is not Player1Delegate.
		// That level places a block even with five charges.
		Assert.Equal(charges > 0 && level != CPULevel.Type.Player1Delegate, answer.answerType == CPUAnswer.AnswerType.SKILL);
		if (answer.answerType == CPUAnswer.AnswerType.SKILL)
		{
			var target = answer.skillInfo.points[0];
			// The target must be one of the cells SkillUtility lists for White (false) on the same
			// board.
			Assert.Contains(SkillUtility.TargetCells(false, SkillType.Type.Fire1, cells), t => t.target.x == target.x && t.target.y == target.y);
			return;
		}
		var place = answer.placeInfo;
		var set = hand[place.boxIndex];
		// Checked as White, matching the false passed to the CPU.
		Assert.True(BlockPlacableUtility.IsPlacable(BoardUtility.GetCell(place.cell.x, place.cell.y, cells), set.element, set.elementGroup, place.direction, false, cells));
	}

	// The searches themselves (CPULogic's fallback would hide a throw): with no legal placement the greedy one
	// has no move; when the opponent has nothing to place in reply, the two-ply one still answers.
	[Fact]
	public void SearchesAnswerWhenNoBlockOrNoReplyCanBePlaced()
	{
		var hand = Hand(BlockType.ShapeType.Straight2);
		// An empty board has no legal placement: Result is still returned, but its placeInfo is
		// null.
		var first = new CPULogicJob(false, hand, hand, Fire(0), Fire(0), Board(), CPULevel.Type.ThinkFirst, 5, CPULogic.TutorialState.EnemyEnd, DateTime.Now);
		// LoopCount is called directly, so the search runs here and Result is read right after.
		first.LoopCount();
		Assert.Null(first.Result.placeInfo);

		var cells = Board("", WhiteRing);
		// The opponent's hand is empty, so there is no reply to weigh.
		var second = new CPULogicJob(false, hand, new List<BlockSet>(), Fire(0), Fire(0), cells, CPULevel.Type.ThinkSecond, 5, CPULogic.TutorialState.EnemyEnd, DateTime.Now);
		second.LoopCount();
		var place = second.Result.placeInfo;
		Assert.True(BlockPlacableUtility.IsPlacable(BoardUtility.GetCell(place.cell.x, place.cell.y, cells), hand[0].element, hand[0].elementGroup, place.direction, false, cells));
	}

	/// <summary>
	/// Each tutorial state gives a scripted answer even on an empty board. Enemy2nd uses the skill
	/// on 9,8 when it has a charge and places a block when it has none. NoTutorial has no legal
	/// spot on an empty board, so it prints "none".
	/// </summary>
	[Theory]
	[InlineData(CPULogic.TutorialState.Enemy1st, 0, "BLOCK 11,8 Agree270 0")]
	[InlineData(CPULogic.TutorialState.Enemy2nd, 1, "SKILL 9,8")]
	[InlineData(CPULogic.TutorialState.Enemy2nd, 0, "BLOCK 8,8 Agree90 2")]
	[InlineData(CPULogic.TutorialState.Enemy3rd, 0, "BLOCK 9,9 Agree0 1")]
	[InlineData(CPULogic.TutorialState.Enemy4th, 0, "BLOCK 7,9 Agree90 0")]
	[InlineData(CPULogic.TutorialState.NoTutorial, 0, "BLOCK none")]
	public void TutorialStatesGiveTheScriptedMoveAndAnEmptyBoardNone(CPULogic.TutorialState state, int charges, string expected)
	{
		var answer = Think(Board(), Hand(BlockType.ShapeType.Straight2), CPULevel.Type.ThinkFirst, state, Fire(charges), out _);
		var p = answer.placeInfo;
		string text = answer.answerType == CPUAnswer.AnswerType.SKILL
			? "SKILL " + answer.skillInfo.points[0].x + "," + answer.skillInfo.points[0].y
			: "BLOCK " + (p == null ? "none" : p.cell.x + "," + p.cell.y + " " + p.direction + " " + p.boxIndex);
		Assert.Equal(expected, text);
	}

	// ---- skills and cards ----

	[Theory]
	[InlineData(SkillType.Type.Fire1, 1, "5,5")]
	[InlineData(SkillType.Type.Fire_Kosumi1, 2, "5,5 6,4")]
	[InlineData(SkillType.Type.Fire_Keima1, 2, "5,6 6,4")]
	[InlineData(SkillType.Type.Fire_Tobi1, 2, "4,5 6,5")]
	[InlineData(SkillType.Type.Fire_Straight1, 2, "5,5 6,5")]
	[InlineData(SkillType.Type.Flag_Kosumi2, 2, "5,5 6,6")]
	[InlineData(SkillType.Type.Flag_Keima2, 2, "5,6 4,4")]
	[InlineData(SkillType.Type.Flag_Tobi2, 2, "5,4 5,6")]
	[InlineData(SkillType.Type.Flag_Straight2, 2, "5,5 5,4")]
	[InlineData(SkillType.Type.Fire_Vertical, 16, "5,1 5,8 5,16")]
	[InlineData(SkillType.Type.Fire_Diagonal1, 9, "1,9 6,4 9,1")]
	[InlineData(SkillType.Type.Clean_Diagonal2, 16, "1,1 6,6 16,16")]
	[InlineData(SkillType.Type.Clean_Diagonals, 24, "1,9 9,1 1,1 16,16")]
	public void EachSkillShapeHitsItsCells(SkillType.Type skill, int count, string some)
	{
		// Each skill is dropped on 5,5. Line skills reach the edges: Fire_Vertical covers column 5
		// (16 cells), and Fire_Diagonal1 covers the 9 cells from 1,9 to 9,1. Clean_Diagonal2
		// covers the 16 cells of the main diagonal. Clean_Diagonals covers both diagonals, 9 + 16
		// minus the shared 5,5 = 24.
		var cells = Board();
		// The hit list may hold a cell more than once, so the count uses Distinct.
		var hit = DragDropSkillUtility.GetCellInfoes(skill, BoardUtility.GetCell(5, 5, cells), cells);
		Assert.Equal(count, hit.Distinct().Count());
		foreach (var (x, y) in Points(some)) Assert.Contains(BoardUtility.GetCell(x, y, cells), hit);
	}

	/// <summary>
	/// Each row gives the skill, its number of targets, one target, and that target's gains in
	/// order: own cells, own flags, enemy cells lost, enemy flags lost. Paint1 lists 253 of the 256
	/// cells.
	/// </summary>
	[Theory]
	[InlineData(SkillType.Type.Fire1, 1, 4, 4, "0 0 1 0")]
	[InlineData(SkillType.Type.Flag1, 1, 2, 2, "0 1 0 0")]
	[InlineData(SkillType.Type.Paint1, 253, 4, 4, "1 0 1 0")]
	[InlineData(SkillType.Type.Clean1, 1, 5, 5, "0 0 0 1")]
	[InlineData(SkillType.Type.Fire_Vertical, 16, 4, 1, "0 0 1 0")]
	public void EachSkillGroupCountsItsTargetsGains(SkillType.Type skill, int targets, int x, int y, string gains)
	{
		// Black (us) at 2,2 and a black flag at 3,3; white at 4,4 and a white flag at 5,5.
		var cells = Board("2,2 3,3", "4,4", "5,5");
		// Board only makes white flags, so the black flag is set here by hand.
		BoardUtility.GetCell(3, 3, cells).isBan = true;
		// The true argument lists targets for Black.
		var list = SkillUtility.TargetCells(true, skill, cells);
		Assert.Equal(targets, list.Count);
		// Single throws if the target is missing or listed twice.
		var t = list.Single(i => i.target.x == x && i.target.y == y);
		Assert.Equal(gains, t.selfCellIncreaseNum + " " + t.selfFlagIncreaseNum + " " + t.enemyCellDecreaseNum + " " + t.enemyFlagDecreaseNum);
	}

	/// <summary>
	/// The rows mark where the card changes with exp. Kosumi stays Kosumi2 with ban 0 up to exp 2,
	/// gets ban 1 at 3, is Kosumi4 at 27 and Kosumi5 at 28. The Straight and J rows check higher
	/// exp in the same way.
	/// </summary>
	[Theory]
	[InlineData(BlockType.CardType.Kosumi, 0, BlockType.ShapeType.Kosumi2, 0)]
	[InlineData(BlockType.CardType.Kosumi, 2, BlockType.ShapeType.Kosumi2, 0)]
	[InlineData(BlockType.CardType.Kosumi, 3, BlockType.ShapeType.Kosumi2, 1)]
	[InlineData(BlockType.CardType.Kosumi, 27, BlockType.ShapeType.Kosumi4, 0)]
	[InlineData(BlockType.CardType.Kosumi, 28, BlockType.ShapeType.Kosumi5, 1)]
	[InlineData(BlockType.CardType.Straight, 20, BlockType.ShapeType.Straight4, 4)]
	[InlineData(BlockType.CardType.Straight, 100, BlockType.ShapeType.Straight5, 1)]
	[InlineData(BlockType.CardType.J, 14, BlockType.ShapeType.J10, 0)]
	[InlineData(BlockType.CardType.J, 28, BlockType.ShapeType.J11, 0)]
	public void CardLevelsFollowExpUpToTheRarityCap(BlockType.CardType card, int exp, BlockType.ShapeType shape, int ban)
	{
		// ShapeType() yields the shape and ban type that these exp values map to.
		var info = new BlockCardTypeInfo(card, exp).ShapeType();
		Assert.Equal((shape, ban), (info.blockType, info.banType));
	}

	// ---- tools ----

	static string Shot(string name) => System.IO.Path.Combine(System.IO.Path.GetTempPath(), "UnityScreenshots", "Assets", "Develops", name + ".png");

	[Fact]
	public void CaptureToolsShootEachLevelAndLogTheCounts()
	{
		// 7 picture5 names plus 6 each of picture14 and picture15: 19 screenshots in all.
		var names = Enumerable.Range(1, 7).Select(j => "picture5-" + j)
			.Concat(Enumerable.Range(1, 6).SelectMany(j => new[] { "picture14-" + j, "picture15-" + j })).ToList();
		// Old screenshots are removed first, so finding them afterwards shows this run wrote them.
		names.Where(n => File.Exists(Shot(n))).ToList().ForEach(n => File.Delete(Shot(n)));

		Scene.Start(scene: "BlockCheck");
		Engine.Run(0.05f);
		var panel = Scene.Path("Canvas/BlockCheckPanel").transform;
		// The last child of the panel is the shape drawn most recently, built from three Images.
		var shape = panel.GetChild(panel.childCount - 1);
		Assert.Equal(3, shape.GetComponentsInChildren<UnityEngine.UI.Image>().Length);
		Engine.Run(3.6f);

		// Console.Error is swapped out while BlockImage runs so its logged counts can be searched.
		// The finally restores it even if the run throws.
		var log = new StringWriter();
		var error = Console.Error;
		Console.SetError(log);
		try
		{
			Scene.Start(scene: "BlockImage");
			Engine.Run(6.2f);
		}
		finally
		{
			Console.SetError(error);
		}
		Assert.All(names, n => Assert.True(File.Exists(Shot(n)), n));
		// The counts are logged as comma-separated lines, starting with the shape's name.
		Assert.Contains("Hole,6,1,2,7,1,3,", log.ToString());
		Assert.Contains("Snake,6,0,6,", log.ToString());
	}

	[Fact]
	public void TestEffectPutsAColouredEffectUnderPanelForAWhile()
	{
		Scene.Start(scene: "EffectTest");
		// One tap puts a single BlockEffect child with an Image under Panel. After 1.4 s it has
		// been removed.
		Commands.Run("tap TestEffect.onTestBroken");
		var panel = Scene.Path("Canvas/Panel").transform;
		Assert.Equal(1, panel.childCount);
		var effect = panel.GetChild(0);
		Assert.StartsWith("BlockEffect", effect.name);
		Assert.True(effect.GetComponent<UnityEngine.UI.Image>() != null);
		Engine.Run(1.4f);
		Assert.Equal(0, panel.childCount);
	}
}
