/// <summary>
/// Kinds of mission. The int value is saved (DailyMissionManager), so new kinds go at the end.
/// </summary>
public class MissionType {
	public enum Type {
		TotalVictory,
		TotalFlag,
		TotalCell,
		DailyComplete,
		Rate,
		StraightVictory,
		FriendNumber,
	}
}
