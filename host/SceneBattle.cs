// The host's scene builder: the battle.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	/// <summary>
	/// Builds the board and the top, matching and battle panels under the canvas. Set names each
	/// target field as a string, so renaming a serialized field also needs the string here changed.
	/// </summary>
	static void BuildBattle(GameObject canvas)
	{
		// The board: 16×16 cells made by DDCellCreator in Awake; the dummy that auto-moved blocks follow.
		var board = Make("Board", null, typeof(DDCellManager), typeof(DDCellCreator));
		board.tag = "Board";
		Set(board.GetComponent<DDCellManager>(), "creator", board.GetComponent<DDCellCreator>());
		Make("Dummy", board);

		// The top screen and its item panel (hidden until a battle button opens it).
		var top = Make("TopBattlePanel", canvas);
		var items = Make("ItemPanel", top, typeof(ItemPanel));
		items.SetActive(false);
		foreach (var type in new[] { ItemType.Type.VisibilityEnemyBlock, ItemType.Type.IncreaseSkillNumber, ItemType.Type.VisibilityNextBlock })
		{
			var button = Make(type + "Button", items, typeof(ItemButton)).GetComponent<ItemButton>();
			button.skillType = type;
			// The field name is the enum name with its first letter lowered, e.g.
			// VisibilityEnemyBlock gives "visibilityEnemyBlockButton".
			Set(items.GetComponent<ItemPanel>(), char.ToLower(type.ToString()[0]) + type.ToString().Substring(1) + "Button", button);
		}

		// The matching screen.
		var connect = Make("ConnectPanel", canvas, typeof(ConnectPanel));
		connect.SetActive(false);
		// Panel 1 gets isPlayer1 true and fills "player1Panel"; panel 2 fills "player2Panel".
		foreach (int i in new[] { 1, 2 })
		{
			var profile = Make("Player" + i + "Panel", connect, typeof(ConnectProfilePanel)).GetComponent<ConnectProfilePanel>();
			profile.isPlayer1 = i == 1;
			Set(connect.GetComponent<ConnectPanel>(), "player" + i + "Panel", profile);
		}

		// The battle screen: both players' hands, panels and the result.
		var game = Make("GamePanel", canvas, typeof(GamePanel));
		game.SetActive(false);
		// Both marks start hidden. LinkBattle finds them by these names, so the names must stay as
		// written.
		Make("ResultText", game, typeof(Text)).SetActive(false);
		Make("CannotPutMark", game, typeof(Text)).SetActive(false);
		// Both players exist before either enemyPlayer is set, because each one points at the
		// other.
		var players = new[] { MakePlayer(game, 1), MakePlayer(game, 2) };
		Set(players[0], "enemyPlayer", players[1]);
		Set(players[1], "enemyPlayer", players[0]);
	}

	/// <summary>
	/// Number 1 becomes Player1 and any other number becomes Player2. The player gets three hand
	/// boxes BlockBox0..2 in list order, then a separate next box.
	/// </summary>
	static Player MakePlayer(GameObject game, int number)
	{
		var go = Make("Player" + number, game, typeof(Player));
		var player = go.GetComponent<Player>();
		player.playerType = number == 1 ? PlayerType.Type.Player1 : PlayerType.Type.Player2;
		var boxes = new List<BlockBox>();
		for (int i = 0; i < 3; i++)
		{
			boxes.Add(Make("BlockBox" + i, go, typeof(BlockBox)).GetComponent<BlockBox>());
		}
		Set(player, "blockBoxes", boxes);
		Set(player, "nextBlockBox", Make("NextBlockBox", go, typeof(BlockBox)).GetComponent<BlockBox>());
		var skill = Make("SkillBox", go, typeof(SkillBox));
		Set(skill.GetComponent<SkillBox>(), "countText", Make("CountText", skill, typeof(Text)).GetComponent<Text>());
		Set(player, "skillBox", skill.GetComponent<SkillBox>());
		Set(player, "cpuLogic", Make("CPULogic", go, typeof(CPULogic)).GetComponent<CPULogic>());
		Set(player, "nameText", Make("NameText", go, typeof(Text)).GetComponent<Text>());

		var score = Make("ScoreTimePanel", go, typeof(ScoreTimePanel));
		// One TimeText is shared by the score panel and the player, and it is made before
		// ScoreText.
		var time = Make("TimeText", score, typeof(Text)).GetComponent<Text>();
		Set(score.GetComponent<ScoreTimePanel>(), "scoreText", Make("ScoreText", score, typeof(Text)).GetComponent<Text>());
		Set(score.GetComponent<ScoreTimePanel>(), "timeText", time);
		Set(player, "timeText", time);
		Set(player, "scoreTimePanel", score.GetComponent<ScoreTimePanel>());
		var color = Make("PlayerColorPanel", go, typeof(PlayerColorPanel));
		Set(color.GetComponent<PlayerColorPanel>(), "colorImage", color.AddComponent<Image>());
		Set(player, "playerColorPanel", color.GetComponent<PlayerColorPanel>());
		// The cover starts hidden. LinkBattle also hands each player's cover to GamePanel by this
		// path.
		var cover = Make("Left0CoverPanel", go);
		cover.SetActive(false);
		Set(player, "left0CoverPanel", cover);
		// Only the left number panel starts shown. The bonus panel and the big number panel start
		// hidden.
		Set(player, "firstPlayerBonus", Panel<FirstPlayerBonus>(go, "FirstPlayerBonus", "bonusText", false));
		Set(player, "leftNumberPanel", Panel<LeftNumberPanel>(go, "LeftNumberPanel", "numberText", true));
		Set(player, "bigLeftNumberPanel", Panel<BigLeftNumberPanel>(go, "BigLeftNumberPanel", "numberText", false));
		return player;
	}

	// A small panel with its one Text child.
	static T Panel<T>(GameObject parent, string name, string textField, bool active) where T : Component
	{
		var go = Make(name, parent, typeof(T));
		Set(go.GetComponent<T>(), textField, Make("Text", go, typeof(Text)).GetComponent<Text>());
		go.SetActive(active);
		return go.GetComponent<T>();
	}

	/// <summary>
	/// Every path here is a name given by BuildBattle, so a rename there needs the same rename
	/// here.
	/// </summary>
	static void LinkBattle()
	{
		Link("PlayerSetting.player1", "Canvas/GamePanel/Player1");
		Link("PlayerSetting.player2", "Canvas/GamePanel/Player2");
		Link("BlockAutoMoveManager.dummyObject", "Board/Dummy");
		Link("GameManager.resultText", "Canvas/GamePanel/ResultText");
		Link("BoardManager.cannotPutMark", "Canvas/GamePanel/CannotPutMark");
		Link("ModeManager.topBattlePanel", "Canvas/TopBattlePanel");
		Link("ModeManager.connectPanel", "Canvas/ConnectPanel");
		Link("ModeManager.gamePanel", "Canvas/GamePanel");
		// FriendPanel comes from BuildFriends. The check lets this run whether or not that panel
		// was made.
		if (Path("Canvas/FriendPanel") != null)
		{
			Link("ModeManager.friendPanel", "Canvas/FriendPanel");
		}
		Link("PhotonMatchingManager.connectPanel", "Canvas/ConnectPanel");
		// Player1's cover is the self cover and Player2's is the enemy cover.
		Link("GamePanel.selfLeft0Cover", "Canvas/GamePanel/Player1/Left0CoverPanel");
		Link("GamePanel.enemyLeft0Cover", "Canvas/GamePanel/Player2/Left0CoverPanel");
		Link("GamePanel.player1ScorePanel", "Canvas/GamePanel/Player1/ScoreTimePanel");
		Link("GamePanel.player2ScorePanel", "Canvas/GamePanel/Player2/ScoreTimePanel");
	}
}
