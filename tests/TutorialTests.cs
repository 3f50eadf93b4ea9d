using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = TutorialBattleManager.BattleTutorialState;

/// <summary>Job: the tutorial battle on first launch.</summary>
public class TutorialTests
{
	static readonly Color TargetLight = new Color(0.3f, 0.9f, 1f, 0.6f);
	readonly List<State> seen = new List<State>();

	static TutorialBattleManager Tutorial => TutorialBattleManager.Instance();

	// Runs frames until the condition holds, noting each tutorial state met on the way.
	void Run(Func<bool> until, float limit = 12)
	{
		for (float t = 0; t < limit; t += 0.05f)
		{
			var state = Tutorial.tutorialState;
			if (seen.Count == 0 || seen[^1] != state) seen.Add(state);
			if (until()) return;
			Commands.Run("wait 0.05");
		}
		Assert.Fail("stuck in " + Tutorial.tutorialState);
	}

	// On player 1's next turn, drops hand box 0 on the cell "X Y".
	void Drop(string cell)
	{
		var game = GameManager.Instance();
		Run(() => game.gameState == GameManager.GameState.OnPlayer1 && !game.isChangingPlayer);
		Commands.Run("wait 0.05");
		Assert.Equal("", Commands.Run("drag box 0 " + cell));
	}

	// The cells lit as player 1's drop target.
	static string Lit()
	{
		var cells = DDCellManager.Instance().cells.Where(c =>
		{
			var light = c.transform.GetChild(0).GetComponent<Image>();
			return light.enabled && light.color.Equals(TargetLight);
		});
		return string.Join(" ", cells.Select(c => c.cellInfo.x + "," + c.cellInfo.y).OrderBy(s => s));
	}

	// The cells player 1's block covers at "X Y" ("" for none).
	static string Shape(string cell)
	{
		if (cell == null) return "";
		var xy = cell.Split(' ').Select(int.Parse).ToArray();
		var block = GameManager.Instance().Player1.BlockBoxes()[0].currentBlock;
		var cells = block.elements.Select(e => BoardUtility.CalcPosition(xy[0], xy[1], e, block.direction));
		return string.Join(" ", cells.Select(p => p.x + "," + p.y).OrderBy(s => s));
	}

	[Fact]
	public void FreshStartPlaysTheTutorialOnceToTheEnd()
	{
		string prefs = Path.Combine(Path.GetTempPath(), "tutorial-" + Guid.NewGuid() + ".json");
		try
		{
			Launcher.Launch(tutorialFinished: false, prefs: prefs);
			Assert.Equal(ModeManager.Mode.Game, ModeManager.Instance().GetMode());
			Assert.True(GameManager.Instance().Player1.IsBlack);
			Assert.False(Scene.Path("Canvas/GamePanel/giveupButton").activeSelf);
			Assert.Equal(Shape("10 7"), Lit());

			Drop("10 7");
			Drop("7 7");
			Drop("3 14");
			Commands.Run("wait 0.6");
			Assert.Equal(State.CannotPutState1, Tutorial.tutorialState);
			Assert.Equal(Shape("8 13"), Lit());
			Drop("8 13");
			Commands.Run("wait 0.6");
			Assert.Equal(Shape("8 10"), Lit());
			Drop("8 10");
			Run(() => !Tutorial.IsBattleTutorial());

			// Every step in order, the CPU's four scripted moves on the board, the top screen.
			Assert.Equal(Enum.GetValues<State>().Skip(1).Append(State.None), seen);
			Assert.Contains(".......B........\n......WB........\n......wbwW......\n......BbBBw.....\n......BBBBW.....\n.....BbBBbB.....",
				Commands.Run("board").Replace("\r", ""));
			Assert.True(TutorialManager.Instance().IsTutorialFinish());
			Assert.Equal(ModeManager.Mode.TopBattle, ModeManager.Instance().GetMode());
			Assert.False(BattleInfoManager.Instance().IsOnBattle());

			Launcher.Launch(tutorialFinished: false, prefs: prefs);
			Assert.False(Tutorial.IsBattleTutorial());
			Assert.Equal(ModeManager.Mode.TopBattle, ModeManager.Instance().GetMode());
			Assert.Equal(GameManager.GameState.None, GameManager.Instance().gameState);
		}
		finally
		{
			File.Delete(prefs);
		}
	}

	// A drop in a step where player 1 drags: a placement moves on (in the cannot-put step it skips
	// the lesson) and clears the highlight; a cell the block cannot take keeps the step and its highlight.
	[Theory]
	[InlineData("", "3 14", State.FirstState0, "10 7")]
	[InlineData("", "10 7", State.FirstState1, null)]
	[InlineData("10 7,7 7", "8 10", State.CannotPutState3, null)]
	public void DropInADragStep(string before, string cell, State next, string lit)
	{
		Launcher.Launch(tutorialFinished: false);
		foreach (var c in before.Split(',', StringSplitOptions.RemoveEmptyEntries))
		{
			Drop(c);
		}
		Drop(cell);
		Assert.Equal(next, Tutorial.tutorialState);
		Commands.Run("wait 0.6");
		Assert.Equal(Shape(lit), Lit());
	}
}
