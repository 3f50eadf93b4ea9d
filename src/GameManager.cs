/*
 * Runs one battle as a loop of turns. GameStart deals decks and skills to both sides and starts
 * black's turn. BeginTurn picks who moves and skips a side that cannot place. OnBlockPlace applies
 * a move, and ChangePlayer starts the other side's turn after a short wait. When neither side can
 * place, or one gives up, EndGame scores the board, Settle records the result outside the
 * tutorial, and BackToTop returns to the menu. gameState and isChangingPlayer together gate input,
 * so only one move is taken per turn.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 対戦の進行。手札を配り、手番を回し(CPUは Player.ThinkNext で考える)、置かれたブロックを盤に反映し、
/// どちらも置けなくなったら精算してトップ画面に戻る。黒が先手。
/// </summary>
public class GameManager : MonoBehaviour {

	private static GameManager manager;
	public static GameManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<GameManager>();
		}
		return manager;
	}

	public enum GameState {
		None,
		OnPlayer1,
		OnPlayer2,
		End,
	}

	public class FriendBattleIDs {
		public string selfFirebaseId;
		public string friendFirebaseId;

		public FriendBattleIDs(string selfFirebaseId, string friendFirebaseId) {
			this.selfFirebaseId = selfFirebaseId;
			this.friendFirebaseId = friendFirebaseId;
		}
	}

	// 先手(黒)のボーナス。引き分けはない
	public const float FirstPlayerBonusScore = 0.5f;
	// 1対戦のスキル使用回数(アイテムで+1)
	public const int SkillNumber = 1;
	/// <summary>
	/// Wait in seconds between a placed block and the start of the next turn (ChangePlayer).
	/// </summary>
	const float ChangePlayerTime = 0.5f;
	const float ResultTime = 3f;

	public PlayerSetting playerSetting;
	[SerializeField] Text resultText;
	[SerializeField] ReviewPanel reviewPanel;
	[SerializeField] MovieAdPanel movieAdPanel;
	[SerializeField] SocialInvitePanel socialInvitePanel;

	public CPULevel.Type cpuLevel;
	public FriendBattleIDs friendBattleIds;
	public GameState gameState = GameState.None;
	/// <summary>
	/// True from a move until the next turn begins. IsOnTurn rejects input while it is set, which
	/// stops a second placement during the ChangePlayer wait.
	/// </summary>
	public bool isChangingPlayer;
	public bool isFriendBattle;

	/// <summary>
	/// Whose turn it is. Black moves first, and BeginTurn may flip it when a side has to pass.
	/// </summary>
	bool isBlackTurn = true;

	public Player Player1 {
		get { return playerSetting.GetPlayer(true); }
	}

	/// <summary>
	/// Compares Player1's color with the asked color. For example, with Player1 white, isBlack
	/// false gives GetPlayer(true), which is Player1, and isBlack true gives the other side.
	/// </summary>
	public Player PlayerOf(bool isBlack) {
		return playerSetting.GetPlayer(playerSetting.Player1IsBlack() == isBlack);
	}

	public bool IsBlackTurn() {
		return isBlackTurn;
	}

	/// <summary>
	/// 相手が見つからなかった対戦: CPU を相手に決める(色はランダム)。ConnectPanel に表示する前に呼ぶ。
	/// </summary>
	public bool SetCPUEnemy() {
		bool player1IsBlack = Random.Range(0, 2) == 0;
		playerSetting.SetPlayerColor(player1IsBlack);
		playerSetting.SetPlayerInfo(UserInfoManager.Instance().GetUserName(), FirebaseLogin.CurrentUserId(), RatingManager.Instance().GetRating(), true);
		playerSetting.SetPlayerInfo(CPUDeckManager.Instance().GetCPUName(), "CPU", CPUDeckManager.Instance().GetCPURating(), false);
		// Marks side two as CPU, so BeginTurn starts ThinkNext on its turns.
		playerSetting.GetPlayer(false).thinkType = PlayerType.ThinkType.CPU;
		return player1IsBlack;
	}

	/// <summary>
	/// ModeManager が Game になったときに呼ぶ。盤と手札を用意して先手の手番を始める。
	/// </summary>
	public void GameStart() {
		Player player1 = Player1;
		Player player2 = playerSetting.GetPlayer(false);
		bool player1IsBlack = player1.IsBlack;

		DeckManager.Instance().Refresh();
		Deck deck1 = DeckManager.Instance().GetCurrentDeck();
		Deck deck2 = CPUDeckManager.Instance().GetCPUDeck();
		// The skill-count item adds one use for the local side only: with SkillNumber 1 and the
		// item, the local side gets 2 and the opponent keeps 1.
		int itemBonus = ItemManager.Instance().GetItemSet().IsItemEnable(ItemType.Type.IncreaseSkillNumber) ? 1 : 0;

		BoardManager.Instance().ResetBoard();
		BlockManager.Instance().SetDeck(deck1.blocks, player1IsBlack);
		BlockManager.Instance().SetDeck(deck2.blocks, !player1IsBlack);
		SkillManager.Instance().SetSkill(deck1.skill, SkillNumber + itemBonus, player1IsBlack);
		SkillManager.Instance().SetSkill(deck2.skill, SkillNumber, !player1IsBlack);
		// Random は対戦の前に他のどれかに決める
		player2.levelType = cpuLevel == CPULevel.Type.Random ? (CPULevel.Type)Random.Range((int)CPULevel.Type.Normal, (int)CPULevel.Type.ThinkSecondWithFlag + 1) : cpuLevel;

		foreach (Player player in new Player[] { player1, player2 }) {
			player.Init();
			player.ShowBlock(BlockManager.Instance().HandBlockTypes(player.IsBlack));
			player.ShowSkill(SkillManager.Instance().GetSkillBattleInfo(player.IsBlack));
		}

		resultText.gameObject.SetActive(false);
		BattleInfoManager.Instance().StartBattle(false, player1.Rating, player2.Rating, player1IsBlack, isFriendBattle);
		BattleTimeManager.Instance().Initialize();
		BattleTimeManager.Instance().OnGameStart();

		PlayerOf(true).ShowFirstPlayerBonus();
		BeginTurn(true, true);
	}

	bool CanPlace(Player player) {
		return player.leftBlockNumber > 0 && player.Next();
	}

	/// <summary>
	/// 置けない側は飛ばし、どちらも置けなければ終わり。
	/// </summary>
	void BeginTurn(bool isBlack, bool isFirst) {
		// For example, if black cannot place but white can, isBlack flips and white moves. If
		// neither can, the game ends without a give-up.
		if (!CanPlace(PlayerOf(isBlack))) {
			if (!CanPlace(PlayerOf(!isBlack))) {
				EndGame(false, false);
				return;
			}
			isBlack = !isBlack;
		}
		Player current = PlayerOf(isBlack);
		// Next() は盤に手札を教えるので、打つ側をもう一度
		current.Ready();

		isBlackTurn = isBlack;
		isChangingPlayer = false;
		gameState = (current == Player1) ? GameState.OnPlayer1 : GameState.OnPlayer2;
		current.OnPlayerChange(true);
		PlayerOf(!isBlack).OnPlayerChange(false);
		BattleTimeManager.Instance().OnPlayerChange();
		// The opening turn skips OnPlayerChangeComplete; every later turn calls it for the moving
		// side.
		if (!isFirst) {
			current.OnPlayerChangeComplete(true);
		}

		if (current.thinkType == PlayerType.ThinkType.CPU) {
			current.StartCoroutine(current.ThinkNext());
		}
	}

	bool IsOnTurn() {
		return (gameState == GameState.OnPlayer1 || gameState == GameState.OnPlayer2) && !isChangingPlayer;
	}

	/// <summary>
	/// 手番のプレイヤーの boxIndex のブロックを、今の向きで (x, y) に置く。
	/// </summary>
	public void OnBlockPlace(int x, int y, int boxIndex) {
		if (!IsOnTurn()) {
			return;
		}
		isChangingPlayer = true;
		// 落としたブロックの設置はここで終わり(時間切れの判定を止めていた)
		DragAndDropItem.isOnPlacing = false;
		BattleTimeManager.Instance().TimerStop();

		Player current = PlayerOf(isBlackTurn);
		current.OnPlace(x, y, current.BlockBoxes()[boxIndex].currentBlock.direction, boxIndex);
		StartCoroutine(ChangePlayer());
	}

	IEnumerator ChangePlayer() {
		yield return new WaitForSeconds(ChangePlayerTime);
		// EndGame may run during the wait, for example after a give-up; in that case no new turn
		// begins.
		if (gameState != GameState.End) {
			BeginTurn(!isBlackTurn, false);
		}
	}

	/// <summary>
	/// スキルの演出が終わったとき。スキルで置けなくなったら手番を渡す。
	/// </summary>
	public void OnSkillEnd() {
		// Only when the mover can no longer place; otherwise the same side keeps its turn after
		// using a skill.
		if (IsOnTurn() && !CanPlace(PlayerOf(isBlackTurn))) {
			isChangingPlayer = true;
			StartCoroutine(ChangePlayer());
		}
	}

	public void GiveUp(bool isBlack) {
		if (gameState != GameState.OnPlayer1 && gameState != GameState.OnPlayer2) {
			return;
		}
		EndGame(true, isBlack);
	}

	void EndGame(bool isGiveUp, bool giveUpIsBlack) {
		// Set first, so a pending ChangePlayer and any later GiveUp do nothing.
		gameState = GameState.End;
		isChangingPlayer = false;
		BattleTimeManager.Instance().TimerStop();
		if (DragAndDropItem.draggedItem != null) {
			DragAndDropItem.draggedItem.ForceEnd();
		}
		foreach (Player player in new Player[] { Player1, playerSetting.GetPlayer(false) }) {
			player.OnEnd();
			player.ResetColor(player.IsBlack);
		}

		BoardUtility.BoardNumberInfo number = BoardUtility.GetBoardInfo(BoardManager.Instance().GetCellInfoes());
		// Black's 0.5 bonus means whole cell counts never tie. At 31 cells each, black wins 31.5
		// to 31; at 30 black to 31 white, white wins 30.5 to 31.
		float black = number.blackCell + FirstPlayerBonusScore;
		float white = number.whiteCell;
		bool player1IsBlack = Player1.IsBlack;
		bool isWin;
		if (isGiveUp) {
			// The side that did not give up wins. If the local side is white and black gives up,
			// true differs from false and isWin is true.
			isWin = giveUpIsBlack != player1IsBlack;
		} else {
			isWin = player1IsBlack ? black > white : white > black;
		}
		// チュートリアルの対戦は記録しない
		if (!TutorialBattleManager.Instance().IsBattleTutorial()) {
			Settle(isWin, isGiveUp, number, black, white);
		}

		resultText.text = (isWin ? "WIN" : "LOSE") + "  " + black + " - " + white;
		resultText.gameObject.SetActive(true);
		StartCoroutine(BackToTop());
	}

	/// <summary>
	/// レーティング、戦績、ミッション、王冠BOXの予約、フレンド戦の勝利を記録する。
	/// </summary>
	void Settle(bool isWin, bool isGiveUp, BoardUtility.BoardNumberInfo number, float black, float white) {
		Player player2 = playerSetting.GetPlayer(false);
		bool player1IsBlack = Player1.IsBlack;

		// 勝った側の上昇は、負けた側の下降と同じ
		int upRating = isWin
			? -RatingCalculator.CalcDefeatRating(player2.Rating, Player1.Rating)
			: RatingCalculator.CalcDefeatRating(Player1.Rating, player2.Rating);
		// Both branches call CalcDefeatRating with the loser's rating first. The win branch
		// negates it, so a win and a loss move the rating in opposite directions by the loser's
		// change.
		RatingManager.Instance().UpRating(upRating);

		RecordManager.ResultType resultType = isWin ? RecordManager.ResultType.Win : RecordManager.ResultType.Defeat;
		RecordManager.Instance().SetResult(player1IsBlack, resultType);
		// Cells and flags are taken for the local side's color. The score passed on includes the
		// bonus when that side is black.
		int cellNumber = player1IsBlack ? number.blackCell : number.whiteCell;
		int flagNumber = player1IsBlack ? number.blackFlag : number.whiteFlag;
		DailyMissionManager.Instance().SetResult(player1IsBlack, resultType, flagNumber, player1IsBlack ? black : white);
		MissionManager.Instance().SetResult(player1IsBlack, resultType, flagNumber, player1IsBlack ? black : white);
		CrownTreasureManager crown = CrownTreasureManager.Instance();
		crown.Reserve(crown.MassReservationNumber + cellNumber, crown.FlagReservationNumber + flagNumber);
		// In a friend battle with no friendBattleIds set, no friend win is recorded.
		if (isFriendBattle && isWin && friendBattleIds != null) {
			FriendRecordManager.Instance().Victory(friendBattleIds.friendFirebaseId);
		}

		FirebaseAnalyticsLogger.ResultType logType = isGiveUp ? FirebaseAnalyticsLogger.ResultType.GiveUp : FirebaseAnalyticsLogger.ResultType.Finish;
		FirebaseAnalyticsLogger.Result(isWin, logType, black, white, player2.thinkType == PlayerType.ThinkType.CPU, isFriendBattle);
		BattleInfoManager.Instance().EndBattle();
	}

	/// <summary>
	/// 結果を見せてからトップへ。レビュー、動画広告、招待のどれか一つを条件が合えば出す。
	/// </summary>
	IEnumerator BackToTop() {
		yield return new WaitForSeconds(ResultTime);
		resultText.gameObject.SetActive(false);
		gameState = GameState.None;
		ZenneNixSoundManager.Instance().PlayNormalMusic();
		ModeManager.Instance().SetMode(isFriendBattle ? ModeManager.Mode.Friend : ModeManager.Mode.TopBattle);

		// At most one panel shows, checked in this order: review, movie ad, invite.
		if (ReviewPanel.ShouldShowReviewPanel()) {
			reviewPanel.Show();
		} else if (MovieAdPanel.ShouldShowPanel()) {
			movieAdPanel.Show();
		} else if (SocialInvitePanel.ShouldShowPanel()) {
			socialInvitePanel.Show();
		}
	}
}
