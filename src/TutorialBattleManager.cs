using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tutorial battle of the first launch: player 1 (black, 3 blocks) against the CPU (white,
/// 4 blocks), each with a hand of one card repeated, so BlockManager's shuffle changes nothing and
/// CPULogicJob's scripted moves (Enemy1st..Enemy4th) are legal. Player 1 places on the highlighted
/// cells and once drops where the block cannot go; with no block left player 1 passes, the CPU
/// plays its last move and the battle ends. Back on the top screen the tutorial is finished.
/// The state moves on with FinishDrag / FinishCannotPut, when the CPU's turn begins, and when the
/// CPU has placed (its leftBlockNumber goes down).
/// </summary>
public class TutorialBattleManager : MonoBehaviour
{
	private static TutorialBattleManager manager;

	public static TutorialBattleManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<TutorialBattleManager>();
		}
		return manager;
	}

	public enum BattleTutorialState
	{
		None,				// チュートリアル対戦ではない
		FirstState0,		// P1: 示されたマスに置く
		FirstState1,		// CPU 1手目 (Enemy1st)
		SurroundState1,		// P1: 置いて囲む
		SurroundState2,		// P1 が置いてから CPU の番まで
		SurroundState3,		// CPU 2手目: スキルを使ってから置く (Enemy2nd)
		CannotPutState1,	// P1: 置けないマスに落としてみる
		CannotPutState2,	// P1: 示されたマスに置く
		CannotPutState3,	// P1 が置いてから CPU の番まで
		CannotPutState4,	// CPU 3手目 (Enemy3rd)
		CannotPutState5,	// P1 は置けるブロックがないので CPU 4手目 (Enemy4th)
		End,				// 対戦の終わり
	}

	// 置けないマスの練習で落とすマス（どのブロックにも接していない）
	public static IntVector2 cannotPutState1Pos = new IntVector2(8, 13);

	const BlockType.CardType Player1Card = BlockType.CardType.T;
	const BlockType.CardType CPUCard = BlockType.CardType.Straight;
	const int Player1BlockNumber = 3;
	const int CPUBlockNumber = 4;

	BattleTutorialState state = BattleTutorialState.None;
	// CPU の番に入った時の CPU の残りブロック数（減ったら置き終わり）
	int cpuLeftBlockNumber;
	bool isOnBattle;
	bool isHighlighted;

	/// <summary>
	/// Read by Player.ThinkNext when the CPU starts thinking, so a pending step is taken first.
	/// </summary>
	public BattleTutorialState tutorialState {
		get {
			Sync();
			return state;
		}
	}

	void Start()
	{
		if (!TutorialManager.Instance().IsTutorialFinish()) {
			StartCoroutine(StartBattleTutorial());
		}
	}

	IEnumerator StartBattleTutorial()
	{
		// ModeManager がトップ画面にしてから始める
		yield return null;

		GameManager game = GameManager.Instance();
		game.isFriendBattle = false;
		game.cpuLevel = CPULevel.Type.Normal;
		ItemManager.Instance().SetItemSet(new ItemSet());
		game.SetCPUEnemy();
		game.playerSetting.SetPlayerColor(true);

		SetState(BattleTutorialState.FirstState0);
		ZenneNixSoundManager.Instance().PlayBattleMusic();
		ModeManager.Instance().SetMode(ModeManager.Mode.Game);

		// 配り直し: 決まった手札とスキル（CPU だけ1回）
		Deal(game.Player1, Player1Card, Player1BlockNumber, 0);
		Deal(game.playerSetting.GetPlayer(false), CPUCard, CPUBlockNumber, 1);
		game.Player1.Ready();
	}

	void Deal(Player player, BlockType.CardType card, int blockNumber, int skillNumber)
	{
		var cards = new List<BlockCardTypeInfo>();
		for (int i = 0; i < DeckManager.DeckCardNumber; i++) {
			cards.Add(new BlockCardTypeInfo(card, 1));
		}
		BlockManager.Instance().SetDeck(cards, player.IsBlack);
		SkillManager.Instance().SetSkill(new Skill(SkillType.Type.Fire1, 1), skillNumber, player.IsBlack);

		player.leftBlockNumber = blockNumber;
		player.ShowBlock(BlockManager.Instance().HandBlockTypes(player.IsBlack));
		player.ShowSkill(SkillManager.Instance().GetSkillBattleInfo(player.IsBlack));
		// 残り数の表示を合わせる
		player.OnEnd();
	}

	void Update()
	{
		if (state == BattleTutorialState.None) {
			return;
		}
		Sync();

		GameManager game = GameManager.Instance();
		if (game.gameState == GameManager.GameState.None) {
			// 結果を見せてトップに戻った
			if (isOnBattle) {
				Finish();
			}
			return;
		}
		isOnBattle = true;

		// P1 の番が来たら置き先を示す
		if (!isHighlighted && IsDragState() && game.gameState == GameManager.GameState.OnPlayer1
			&& !game.isChangingPlayer && DragAndDropItem.draggedItem == null) {
			isHighlighted = true;
			HighlightCell();
		}
	}

	void Finish()
	{
		state = BattleTutorialState.None;
		isOnBattle = false;
		BattleInfoManager.Instance().EndBattle();
		TutorialManager.Instance().FinishTutorial();
	}

	void SetState(BattleTutorialState next)
	{
		state = next;
		isHighlighted = false;
		cpuLeftBlockNumber = GameManager.Instance().playerSetting.GetPlayer(false).leftBlockNumber;
	}

	bool IsCPUState(BattleTutorialState s)
	{
		return s == BattleTutorialState.FirstState1 || s == BattleTutorialState.SurroundState3
			|| s == BattleTutorialState.CannotPutState4 || s == BattleTutorialState.CannotPutState5;
	}

	/// <summary>
	/// Steps that wait on the battle: P1's placement shown until the CPU's turn, and each CPU step
	/// until the CPU has placed (the enum order gives the next step).
	/// </summary>
	void Sync()
	{
		if (state == BattleTutorialState.None || state == BattleTutorialState.End) {
			return;
		}
		GameManager game = GameManager.Instance();
		if ((state == BattleTutorialState.SurroundState2 || state == BattleTutorialState.CannotPutState3)
			&& game.gameState == GameManager.GameState.OnPlayer2) {
			SetState(state + 1);
		}
		if (IsCPUState(state) && game.playerSetting.GetPlayer(false).leftBlockNumber < cpuLeftBlockNumber) {
			SetState(state + 1);
		}
	}

	// P1 が置く（落とす）マス
	IntVector2 TargetCell(BattleTutorialState s)
	{
		switch (s) {
			case BattleTutorialState.FirstState0: return new IntVector2(10, 7);
			case BattleTutorialState.SurroundState1: return new IntVector2(7, 7);
			case BattleTutorialState.CannotPutState1: return cannotPutState1Pos;
			case BattleTutorialState.CannotPutState2: return new IntVector2(8, 10);
			default: return null;
		}
	}

	public bool IsBattleTutorial()
	{
		return state != BattleTutorialState.None;
	}

	// P1 がドラッグして置く手順か
	public bool IsDragState()
	{
		return TargetCell(tutorialState) != null;
	}

	public IntVector2 DragTargetCell()
	{
		return TargetCell(tutorialState);
	}

	// 置き先を P1 の手札のブロックの形で光らせる（手札は全部同じ形）
	public void HighlightCell()
	{
		IntVector2 pos = DragTargetCell();
		if (pos == null) {
			return;
		}
		GameManager.Instance().Player1.BlockBoxes()[0].TargetHighlight(pos.x, pos.y);
	}

	// 置けないマスに落とした
	public void FinishCannotPut()
	{
		if (tutorialState == BattleTutorialState.CannotPutState1) {
			SetState(BattleTutorialState.CannotPutState2);
		}
	}

	// P1 が置いた（置き場所がずれても次へ進む）
	public void FinishDrag()
	{
		BattleTutorialState s = tutorialState;
		if (s == BattleTutorialState.FirstState0) {
			SetState(BattleTutorialState.FirstState1);
		} else if (s == BattleTutorialState.SurroundState1) {
			SetState(BattleTutorialState.SurroundState2);
		} else if (s == BattleTutorialState.CannotPutState1 || s == BattleTutorialState.CannotPutState2) {
			SetState(BattleTutorialState.CannotPutState3);
		}
	}
}
