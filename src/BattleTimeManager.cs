/*
 * Runs the per-turn countdown for both players during a game, subtracting wall-clock deltas
 * between Update calls. Each turn starts from InitialTime seconds, and when Player1 runs out,
 * Player1's AI takes the move via OnCPUDelegation. OnGameStart arms the timer unless the battle is
 * a tutorial or has no time limit. OnPlayerChange, the skill hooks and TimerStop/TimerStart reset
 * or pause it.
 */
using System;
using UnityEngine;

public class BattleTimeManager : MonoBehaviour {

	public const float TimeOutTime = 5f;
	public const float HeaderTime = 2f;
	public const float InitialTime = 17f;

	private static BattleTimeManager manager;

	public static BattleTimeManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag ("Manager").GetComponentInChildren<BattleTimeManager> ();
		}
		return manager;
	}

	private float player1LeftTime = InitialTime;
	private float player2LeftTime = InitialTime;

	DateTime preTime;

	private bool isDoTimer = true;

	bool isOnGame;

	bool isOnCPUDelegate;

	void Update() {

		//	ゲーム中か？
		if(!isOnGame) {
			return;
		}

		//　タイマーを動作させるか？
		if (!isDoTimer) {
			return;
		}

		//	ゲーム中か
		if (ModeManager.Instance ().GetMode () != ModeManager.Mode.Game) {
			return;
		}
		
		var current = DateTime.Now;
		// Wall-clock seconds since preTime. Only the player whose turn it is loses that time.
		var diff = (float)(current - preTime).TotalSeconds;
		if (GameManager.Instance().gameState == GameManager.GameState.OnPlayer1) {

			player1LeftTime -= diff;

			//	タイムアウトしていたら強制自動選択で次へ
			if (player1LeftTime < 0 && !DragAndDropItem.isOnPlacing) {
				OnCPUDelegation();
			}

			//	カウントダウン音
			if (player1LeftTime < 5 && player1LeftTime > 4 && !playedCowntDown) {
				ZenneNixSoundManager.Instance().PlayID11_CountDown ();
				playedCowntDown = true;
			}

			preTime = current;
		} else if (GameManager.Instance().gameState == GameManager.GameState.OnPlayer2) {
			// Player2's time only counts down here; this class takes no timeout action for
			// Player2.
			player2LeftTime -= diff;

			preTime = current;
		}
		
	}

	public void ComeBackFromBackground() {
		// On Player1's turn preTime is left unchanged, so the seconds spent in the background are
		// subtracted from Player1 on the next Update.
		if (GameManager.Instance().gameState == GameManager.GameState.OnPlayer2) {
			preTime = DateTime.Now;
		}
	}

	//　タイマー関連---------------------------------

	bool playedCowntDown;

	//	止めます
	public void TimerStop() {
		isDoTimer = false;

		playedCowntDown = false;

		ZenneNixSoundManager.Instance().StopID11_CountDown ();
	}

	//	再開します
	public void TimerStart() {
		isDoTimer = true;
	}

	//　スキル使用関連-------------------------------

	//	スキル使用を始めた場合
	public void OnUseSkillStart() {
		// Both clocks are reset and paused while a skill is in use. OnUseSkillEnd resets them
		// again before restarting the timer.
		isDoTimer = false;
		player1LeftTime = InitialTime;
		player2LeftTime = InitialTime;
		preTime = DateTime.Now;

		playedCowntDown = false;

		ZenneNixSoundManager.Instance().StopID11_CountDown ();
	}

	//	スキル使用が終わった場合
	public void OnUseSkillEnd() {
		player1LeftTime = InitialTime;
		player2LeftTime = InitialTime;
		preTime = DateTime.Now;
		isDoTimer = true;
	}


	//	手番が変更した場合
	public void OnPlayerChange() {
		preTime = DateTime.Now;
		player1LeftTime = InitialTime;
		player2LeftTime = InitialTime;

		//	強制委任モードは解除
		isOnCPUDelegate = false;

		playedCowntDown = false;

		//	タイマー動作を再開
		TimerStart();
	}

	//	委任モードの取得
	public bool IsOnCPUDelegate() {
		return isOnCPUDelegate;
	}

	public void OnCPUDelegation() {

		// IsOnCPUDelegate reports true while the AI thinks; OnPlayerChange and OnGameStart clear
		// it.
		isOnCPUDelegate = true;

		TimerStop ();

		//　ブロックを移動中の場合
		if (DragAndDropItem.draggedItem != null) {
			DragAndDropItem.draggedItem.ForceEnd();
		}

		//	AI呼び出し
		StartCoroutine(GameManager.Instance().Player1.ThinkNext());
	}

	public void OnGameStart() {
		Debug.Log ("BattleTimeManager : OnGameStart");

		isOnGame = true;
		isDoTimer = true;

		isOnCPUDelegate = false;
		playedCowntDown = false;
		preTime = DateTime.Now;

		//	タイマーを使用しないゲーム
		if (TutorialBattleManager.Instance().IsBattleTutorial()) {
			// With isOnGame false, Update returns at once, so these battles never count down.
			isOnGame = false;
		} else if (NoLimitTimeBattleManager.Instance().IsNoLimitTimeBattle(isOnlineBattle:false)) {
			//	時間無制限バトル
			isOnGame = false;
		}
	}

	public void Initialize() {
		player1LeftTime = InitialTime;
		player2LeftTime = InitialTime;
	}

	public float GetLeftTime(bool isPlayer1) {
		if (isPlayer1) {
			return player1LeftTime;
		}
		return player2LeftTime;
	}

	public float GetLeftTimeByColor(bool isBlack) {
		//	色が違ったら
		if (GameManager.Instance().Player1.IsBlack ^ isBlack) {
			return player2LeftTime;
		}
		return player1LeftTime;
	}

	public void SetLeftTime(bool isPlayer1, float time) {
		if (isPlayer1) {
			player1LeftTime = time;
		}else {
			player2LeftTime = time;
		}
	}

	public void SetLeftTimeByColor(bool isBlack, float time) {
		//	色が違ったら
		if (GameManager.Instance().Player1.IsBlack ^ isBlack) {
			player2LeftTime = time;
		}else {
			player1LeftTime = time;
		}
	}

}
