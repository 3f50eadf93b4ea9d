using UnityEngine;

/// <summary>
/// Clears the saved battle records when the app moves to a newer major or minor version
/// (BattleInfoManager.VersionCheck): the win/defeat record and the straight-victory mission count.
/// Rating, coins and collections are kept.
/// </summary>
public class GameRecordManager : MonoBehaviour
{
	private static GameRecordManager manager;

	public static GameRecordManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<GameRecordManager>();
		}
		return manager;
	}

	public void AllClear()
	{
		RecordManager.Instance().Clear();
		MissionStraightVictoryManager.Instance().CashClear();
	}
}
