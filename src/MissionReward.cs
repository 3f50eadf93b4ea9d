/// <summary>
/// ミッションの報酬。今はコイン（Gold）だけ。
/// </summary>
public class MissionReward {
	public enum Type {
		Gold,
	}

	public Type rewardType = Type.Gold;
	/// <summary>
	/// Coins given when the mission is claimed, set from Mission's rewardCoin.
	/// </summary>
	public int rewardGold;
}
