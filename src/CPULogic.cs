/*
 * Runs the CPU move search on thread-pool tasks and waits for it frame by frame inside a
 * coroutine, then hands the answer to the callback. ThinkNextPlace2 first resolves Random and the
 * tutorial state. It then starts the chosen search, plus a one-ply backup for the two-ply levels.
 * If the search runs past the limit plus the grace time, it takes the backup or a fresh
 * Player1Delegate search instead. Think wraps each search so that an exception falls through to
 * weaker levels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// CPU の次の手。CPULogicJob を別スレッドで走らせ、終わったらメインスレッドで答えを返す。
/// </summary>
public class CPULogic : MonoBehaviour {

	public enum TutorialState {
		NoTutorial,
		Enemy1st,
		Enemy2nd,
		Enemy3rd,
		Enemy4th,
		EnemyEnd,
	}

	// 考える時間の上限(秒)。過ぎたら CPULogicJob はそこまでの一番良い手を返す。
	public const float CPULimitThinkingTime = 2.0f;
	// 上限を過ぎてもまだ読んでいたら、この秒数で見切る
	const float GraceTime = 1.0f;

	public IEnumerator ThinkNextPlace2(bool isBlack, List<BlockSet> sets, List<BlockSet> enemySets, SkillBattleInfo skill, SkillBattleInfo enemySkill, List<CellInfo> infoes, CPULevel.Type levelType, int leftBlockNumber, TutorialState tutorialState, Action<CPUAnswer> callback) {
		// チュートリアルでなければ普通に考える(CPULogicJob は EnemyEnd 以外を台本の手にする)
		if (tutorialState == TutorialState.NoTutorial) {
			tutorialState = TutorialState.EnemyEnd;
		}
		if (levelType == CPULevel.Type.Random) {
			// Range's int upper bound is exclusive, hence the + 1, so ThinkSecondWithFlag can be
			// drawn. Random and Player1Delegate never are.
			levelType = (CPULevel.Type)UnityEngine.Random.Range((int)CPULevel.Type.Normal, (int)CPULevel.Type.ThinkSecondWithFlag + 1);
		}
		// 読みの間に盤が動いても困らないようにコピーを渡す
		List<CellInfo> cells = new BoardInfo(infoes).cells;
		DateTime startTime = DateTime.Now;
		Task<CPUAnswer> task = Think(isBlack, sets, enemySets, skill, enemySkill, cells, levelType, leftBlockNumber, tutorialState, startTime);
		// 二手読みは上限を見ない所があるので、一手読みを並べて走らせておき、間に合わなければそれを使う
		Task<CPUAnswer> backup = null;
		if (levelType == CPULevel.Type.ThinkSecond || levelType == CPULevel.Type.ThinkSecondWithFlag) {
			backup = Think(isBlack, sets, enemySets, skill, enemySkill, cells, CPULevel.Type.ThinkFirst, leftBlockNumber, tutorialState, startTime);
		}
		// Waits at most 3 seconds in total (2.0 + 1.0), checking once per frame.
		while (!task.IsCompleted && (DateTime.Now - startTime).TotalSeconds < CPULimitThinkingTime + GraceTime) {
			yield return null;
		}
		if (!task.IsCompleted) {
			Debug.Log("CPULogic: " + levelType + " is over the time limit");
			// The late task is no longer waited on, and the wait below has no time limit.
			task = backup != null ? backup : Think(isBlack, sets, enemySets, skill, enemySkill, cells, CPULevel.Type.Player1Delegate, leftBlockNumber, tutorialState, startTime);
			while (!task.IsCompleted) {
				yield return null;
			}
		}
		callback(task.Result);
	}

	Task<CPUAnswer> Think(bool isBlack, List<BlockSet> sets, List<BlockSet> enemySets, SkillBattleInfo skill, SkillBattleInfo enemySkill, List<CellInfo> cells, CPULevel.Type levelType, int leftBlockNumber, TutorialState tutorialState, DateTime startTime) {
		return Task.Run(() => {
			// 読みの途中で落ちたら(相手が置けない二手読みなど)、一手読み、ランダムの順で考え直す
			CPULevel.Type[] levels = { levelType, CPULevel.Type.ThinkFirst, CPULevel.Type.Player1Delegate };
			foreach (CPULevel.Type level in levels) {
				try {
					CPULogicJob job = new CPULogicJob(isBlack, sets, enemySets, skill, enemySkill, cells, level, leftBlockNumber, tutorialState, startTime);
					job.LoopCount();
					job.IsEnd = true;
					return job.Result;
				} catch (Exception e) {
					Debug.Log("CPULogicJob " + level + " : " + e.Message);
				}
			}
			// Reached only if all three levels throw. The default answer has type BLOCK with a
			// null placeInfo.
			return new CPUAnswer();
		});
	}
}
