/*
 * Supplies the two crown treasure boxes, derives each box's target from the player's rating, and
 * keeps a saved reservation count for the flag box and for the mass box. The counts are loaded in
 * Awake and written back after every change made through Reserve or CleanReservation.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// 王冠BOXについての情報を保持。
/// </summary>
public class CrownTreasureManager : MonoBehaviour {

    //シングルトン。
	private static CrownTreasureManager manager = null;
	public static CrownTreasureManager Instance() {

		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<CrownTreasureManager>();
		}

		return manager;
	}

    [SerializeField]
    CrownTreasureBox flagTreasureBox;
    [SerializeField]
    CrownTreasureBox massTreasureBox;

    /// <summary>
    /// 基準となる王冠変化量の値。ユーザーのレーティングが上がるとRewardも上がるなので。
    /// </summary>
    public static ObscuredInt DevideNum = 200;

    /// <summary>
    /// Setting these properties directly does not save; only Reserve and the CleanReservation
    /// overloads call Save.
    /// </summary>
    public ObscuredInt FlagReservationNumber { get; set; }
    string reservationFlagNumberKey = "CrownTreasureManager.reservationFlagNumberKey";
    public ObscuredInt MassReservationNumber { get; set; }
    string reservationMassNumberKey = "CrownTreasureManager.reservationMassNumberKey";

    void Awake() {
        Load();
    }

    public int GetTargetNumber(bool isFlagTreasure) {
        if (isFlagTreasure) {
            return GetFlagTargetNumber();
        }
        return GetScoreTargetNumber();
    }

    int GetScoreTargetNumber() {
        ObscuredInt rating = RatingManager.Instance().GetRating();
        // The rank is (rating - 1000) / DevideNum, clamped to 0..35, and the target is 250 + 10 ×
        // rank. For example, rating 1850 gives 850 / 200 = 4, so the target is 290. Ratings under
        // 1000 give 250, and ratings of 8000 or more give 600.
        int subRating = rating - 1000;
        int rewardRank = subRating / (int)DevideNum;
        if (rewardRank < 0) {
            rewardRank = 0;
        }
        if (rewardRank > 35) {
            rewardRank = 35;
        }
        return 250 + 10 * rewardRank;
    }

    int GetFlagTargetNumber() {
        ObscuredInt rating = RatingManager.Instance().GetRating();
        // Uses the same rank as the score target, but the target is 75 + 3 × rank, so 75 to 180;
        // rating 1850 gives 87.
        int subRating = rating - 1000;
        int rewardRank = subRating / (int)DevideNum;
        if (rewardRank < 0) {
            rewardRank = 0;
        }
        if (rewardRank > 35) {
            rewardRank = 35;
        }
        return 75 + 3 * rewardRank;
    }

    public CrownTreasureBox GetTreasureBox(bool isFlagTreasure) {
        if (isFlagTreasure) {
            return flagTreasureBox;
        } else {
            return massTreasureBox;
        }
    }

    /// <summary>
    /// The parameter order is mass first, flag second, unlike the property order.
    /// </summary>
    public void Reserve(int massNum, int flagNum) {
        FlagReservationNumber = flagNum;
        MassReservationNumber = massNum;
        Save();
    }

    public void CleanReservation() {
        FlagReservationNumber = 0;
        MassReservationNumber = 0;
        Save();
    }

    public void CleanReservation(bool isFlag) {
        if (isFlag) {
            FlagReservationNumber = 0;
        } else {
            MassReservationNumber = 0;
        }
        Save();
    }

    void Load() {
        // A missing key means no reservation, read as 0.
        if (ObscuredPrefs.HasKey(reservationFlagNumberKey)) {
            FlagReservationNumber = ObscuredPrefs.GetInt(reservationFlagNumberKey);
        } else {
            FlagReservationNumber = 0;
        }

        if (ObscuredPrefs.HasKey(reservationMassNumberKey)) {
            MassReservationNumber = ObscuredPrefs.GetInt(reservationMassNumberKey);
        } else {
            MassReservationNumber = 0;
        }
    }

    void Save() {
        ObscuredPrefs.SetInt(reservationFlagNumberKey, FlagReservationNumber);
        ObscuredPrefs.SetInt(reservationMassNumberKey, MassReservationNumber);
    }

}
