/*
 * Holds each side's battle skill and its remaining uses, set by SetSkill. UseSkill acts for the
 * side whose turn it is. It runs only while a player's turn is live and no skill is running. It
 * takes one use, pauses the turn timer, applies the skill group's effect to the given cells and
 * tells the player. After SkillTime, FinishSkill releases the lock, resumes the timer and tells
 * GameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 両者のスキルと対戦で使える残り回数。スキルを使うと当たったマスにグループの効き目を出し、
/// 演出の間(SkillTime 秒)は IsUsingSkill。手番は変わらない。
/// </summary>
public class SkillManager : MonoBehaviour {

	private static SkillManager manager;
	public static SkillManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<SkillManager>();
		}
		return manager;
	}

	// CPU は使ってから 2.5 秒後に次を考えるので、それより短く
	const float SkillTime = 2f;

	/// <summary>
	/// These are placeholders with 0 uses until SetSkill runs, so UseSkill returns early for a side
	/// that was never set.
	/// </summary>
	SkillBattleInfo black = new SkillBattleInfo(new Skill(), 0);
	SkillBattleInfo white = new SkillBattleInfo(new Skill(), 0);
	bool isUsingSkill;

	public void SetSkill(Skill skill, int count, bool isBlack) {
		SkillBattleInfo info = new SkillBattleInfo(skill.Clone(), count);
		if (isBlack) {
			black = info;
		} else {
			white = info;
		}
		// Setting a skill clears isUsingSkill, so a new battle does not start locked.
		isUsingSkill = false;
	}

	public SkillBattleInfo GetSkillBattleInfo(bool isBlack) {
		return isBlack ? black : white;
	}

	public Skill GetSkill(bool isBlack) {
		return GetSkillBattleInfo(isBlack).skill;
	}

	public bool IsUsingSkill() {
		return isUsingSkill;
	}

	/// <summary>
	/// 手番の側のスキルを target に使う。cellInfoes は当たるマス(DragDropSkillUtility)。
	/// </summary>
	public void UseSkill(CellInfo target, List<CellInfo> cellInfoes) {
		// 落としたスキルの設置はここで終わり(時間切れの判定を止めていた)
		DragAndDropItem.isOnPlacing = false;
		// isOnPlacing has already been cleared above, even when the checks below reject the use.
		GameManager game = GameManager.Instance();
		bool isBlack = game.IsBlackTurn();
		SkillBattleInfo info = GetSkillBattleInfo(isBlack);
		bool isOnTurn = game.gameState == GameManager.GameState.OnPlayer1 || game.gameState == GameManager.GameState.OnPlayer2;
		if (isUsingSkill || !isOnTurn || game.isChangingPlayer || info.skillCount <= 0) {
			return;
		}
		Debug.Log("UseSkill : " + info.skill.type + " (" + target.x + "," + target.y + ") " + cellInfoes.Count + " cells");
		// The count drops before the board and the player are told of the use.
		info.skillCount--;
		isUsingSkill = true;
		BattleTimeManager.Instance().OnUseSkillStart();
		BoardManager.Instance().ApplySkill(SkillType.SkillGroup(info.skill.type), cellInfoes, isBlack);
		game.PlayerOf(isBlack).OnUseSkill();
		StartCoroutine(FinishSkill());
	}

	IEnumerator FinishSkill() {
		// Order: release the lock, restart the timer, then let GameManager go on. The turn stays
		// with the same side.
		yield return new WaitForSeconds(SkillTime);
		isUsingSkill = false;
		BattleTimeManager.Instance().OnUseSkillEnd();
		GameManager.Instance().OnSkillEnd();
	}
}
