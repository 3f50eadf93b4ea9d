using System;

/// <summary>
/// One mission: its kind, target and reward. missionCurrent is the progress of the total-win,
/// total-flag and total-cell missions; the other kinds read their progress where it is kept.
/// </summary>
public class Mission {

	/// <summary>
	/// 日替わりミッションの期限と、その日の何番目か。
	/// </summary>
	public class DailyMissionInfo {
		public DateTime timeLimit;
		public int dailyMissionIndex;
	}

	public MissionType.Type missionType;
	public int missionTarget;
	public int missionCurrent;
	public MissionReward missionReward = new MissionReward();
	public bool isDailyMission;
	public DailyMissionInfo dailyMisionInfo;

	public Mission(MissionType.Type missionType, int missionTarget, int rewardCoin) {
		this.missionType = missionType;
		this.missionTarget = missionTarget;
		this.missionReward.rewardGold = rewardCoin;
	}
}
