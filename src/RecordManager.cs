/*
 * Counts the player's wins and defeats per colour and the current winning streak, held in memory
 * and in ObscuredPrefs under one key each. Every public read or write first calls Load, which
 * reads all five values once; later calls use the memory copy. SetResult updates the counts, saves
 * all five, then tells MissionStraightVictoryManager. Clear zeroes everything and saves.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// Player 1's battle record: wins and defeats by colour and the current winning streak, saved in
/// ObscuredPrefs. Each result is passed on to MissionStraightVictoryManager.
/// </summary>
public class RecordManager : MonoBehaviour
{
	private static RecordManager manager;

	public static RecordManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<RecordManager>();
		}
		return manager;
	}

	public enum ResultType
	{
		Win,
		Defeat,
	}

	const string blackVictoryKey = "RecordManager.BlackVictoryKey";
	const string whiteVictoryKey = "RecordManager.WhiteVictoryKey";
	const string blackDefeatKey = "RecordManager.BlackDefeatKey";
	const string whiteDefeatKey = "RecordManager.WhiteDefeatKey";
	const string straightVictoryKey = "RecordManager.StraightVictoryKey";

	int blackVictory;
	int whiteVictory;
	int blackDefeat;
	int whiteDefeat;
	int straightVictory;
	bool isLoaded = false;

	// 現在の連勝数（負けで0に戻る）
	public int StraightVictory {
		get {
			Load();
			return straightVictory;
		}
	}

	/// <summary>
	/// Only wins count here: 3 wins as black and 2 as white give 5, whatever the defeats.
	/// </summary>
	public int TotalVictoryNumber()
	{
		Load();
		return blackVictory + whiteVictory;
	}

	public void SetResult(bool isBlack, ResultType resultType)
	{
		Load();
		if (resultType == ResultType.Win) {
			if (isBlack) { blackVictory++; } else { whiteVictory++; }
			straightVictory++;
		} else {
			if (isBlack) { blackDefeat++; } else { whiteDefeat++; }
			// A defeat sets the streak back to 0, while the per-colour totals keep counting.
			straightVictory = 0;
		}
		Save();

		// This runs after Save, so the stored record already holds this result when the mission
		// manager handles it.
		MissionStraightVictoryManager.Instance().SetResult(resultType);
	}

	// 戦績をすべて消す (GameRecordManager.AllClear)
	public void Clear()
	{
		// Marking the record as loaded keeps a later Load from reading the old stored counts back
		// over the zeros.
		isLoaded = true;
		blackVictory = whiteVictory = blackDefeat = whiteDefeat = straightVictory = 0;
		Save();
	}

	void Save()
	{
		ObscuredPrefs.SetInt(blackVictoryKey, blackVictory);
		ObscuredPrefs.SetInt(whiteVictoryKey, whiteVictory);
		ObscuredPrefs.SetInt(blackDefeatKey, blackDefeat);
		ObscuredPrefs.SetInt(whiteDefeatKey, whiteDefeat);
		ObscuredPrefs.SetInt(straightVictoryKey, straightVictory);
	}

	// BattleInfoManager.Awake から呼ばれることもあるので、最初に使われた時に読む
	void Load()
	{
		if (isLoaded) {
			return;
		}
		isLoaded = true;
		blackVictory = LoadInt(blackVictoryKey);
		whiteVictory = LoadInt(whiteVictoryKey);
		blackDefeat = LoadInt(blackDefeatKey);
		whiteDefeat = LoadInt(whiteDefeatKey);
		straightVictory = LoadInt(straightVictoryKey);
	}

	static int LoadInt(string key)
	{
		// A missing key reads as 0, so a new player starts with an empty record.
		return ObscuredPrefs.HasKey(key) ? ObscuredPrefs.GetInt(key) : 0;
	}
}
