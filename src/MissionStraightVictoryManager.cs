/*
 * Counts wins in a row for the straight-victory mission. SetResult adds one per win, resets the
 * run to zero on any other result, and raises the best run when the current run passes it. Values
 * load lazily from ObscuredPrefs on first use and are saved after every change. CashClear zeroes
 * both counts.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// The winning streak counted for the straight-victory mission: the current run and the best run
/// since the last claim (CashClear), saved in ObscuredPrefs. RecordManager passes each result in.
/// </summary>
public class MissionStraightVictoryManager : MonoBehaviour
{
	private static MissionStraightVictoryManager manager;

	public static MissionStraightVictoryManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<MissionStraightVictoryManager>();
		}
		return manager;
	}

	const string straightVictoryKey = "MissionStraightVictoryManager.StraightVictoryKey";
	const string maxStraightVictoryKey = "MissionStraightVictoryManager.MaxStraightVictoryKey";

	int straightVictory;
	int maxStraightVictory;
	/// <summary>
	/// Guards Load so storage is read only once. CashClear sets it, so a later Load does not
	/// re-read storage over the cleared values.
	/// </summary>
	bool isLoaded = false;

	// 最高連勝数（途切れた連勝も数える）
	public int MaxStraightVictory {
		get {
			Load();
			return maxStraightVictory;
		}
	}

	public void SetResult(RecordManager.ResultType resultType)
	{
		Load();
		if (resultType == RecordManager.ResultType.Win) {
			straightVictory++;
			// For example, with a best of 3, four wins in a row take the run to 4 and the best
			// becomes 4. A later loss resets only the run.
			if (straightVictory > maxStraightVictory) {
				maxStraightVictory = straightVictory;
			}
		} else {
			straightVictory = 0;
		}
		Save();
	}

	// 報酬受け取り後、次の連勝ミッションは0から数える
	public void CashClear()
	{
		isLoaded = true;
		straightVictory = 0;
		maxStraightVictory = 0;
		Save();
	}

	void Save()
	{
		ObscuredPrefs.SetInt(straightVictoryKey, straightVictory);
		ObscuredPrefs.SetInt(maxStraightVictoryKey, maxStraightVictory);
	}

	void Load()
	{
		if (isLoaded) {
			return;
		}
		isLoaded = true;
		straightVictory = ObscuredPrefs.HasKey(straightVictoryKey) ? ObscuredPrefs.GetInt(straightVictoryKey) : 0;
		maxStraightVictory = ObscuredPrefs.HasKey(maxStraightVictoryKey) ? ObscuredPrefs.GetInt(maxStraightVictoryKey) : 0;
	}
}
