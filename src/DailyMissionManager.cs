/*
 * Runs a chain of daily missions. Index 0 asks for one win, 1 for flags, 2 for cells, and any
 * later index is DailyComplete with no target or reward. Each mission expires at the next local
 * midnight, and GetCurrentMission restarts the chain at index 0 once that time has passed.
 * SetResult adds match results to the progress, Complete advances to the next mission, and every
 * change is written to ObscuredPrefs. No method here calls Load, so the fields keep their initial
 * values until a caller does.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;

public class DailyMissionManager : MonoBehaviour {

    //シングルトン。
    private static DailyMissionManager manager;
    public static DailyMissionManager Instance() {

        if (manager == null) {
            manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<DailyMissionManager>();
        }

        return manager;
    }

    int dailyMissionIndex = -1;
    MissionType.Type dailyMissionType = MissionType.Type.TotalVictory;
    const string dailyMissionIndexKey = "DailyMissionIndexKey";
    const string dailyMissionTypeKey = "DailyMissionTypeKey";

    int dailyMissionCurrent;
    const string dailyMissionCurrentKey = "DailyMissionCurrentKey";

    int dailyMissionTarget = 100;
    const string dailyMissionTargetKey = "DailyMissionTargetKey";

    DateTime dailyMissionLimit;
    const string dailyMissionLimitKey = "DailyMissionLimitKey";

    int dailyMissionCoin = 100;
    const string dailyMissionCoinKey = "DailyMissionCoinKey";

    const int RatingThreshold2 = 3000;
    const int RatingThreshold1 = 2000;

    void UpdateMission() {

        // Once the limit has passed, the chain restarts at index 0 with fresh progress, whatever
        // step had been reached.
        if ((dailyMissionLimit - DateTime.Now).TotalSeconds < 0) {
            dailyMissionIndex = 0;
            SetMissionImpl();
        }
    }

    public int GetCurrentValue() {
        return this.dailyMissionCurrent;
    }

    public Mission Complete(Mission mission) {

        // Advances one step; after index 2, every further call yields DailyComplete.
        dailyMissionIndex++;
        SetMissionImpl();

        return GetCurrentMission();
    }

    /// <summary>
    /// Resets progress to 0 and sets the limit to the next local midnight, so a mission set at
    /// 15:00 runs out at 00:00 the next day. Picks the type, target and coin reward from the index,
    /// and for flags and cells also from the rating, then saves.
    /// </summary>
    void SetMissionImpl() {

        //タイムリミットの設定。
        dailyMissionLimit = DateTime.Today.AddDays(1);

        //目標値の設定。
        if (dailyMissionIndex == 0) {
            dailyMissionType = MissionType.Type.TotalVictory;
            dailyMissionTarget = 1;
            dailyMissionCoin = 10;
        } else if (dailyMissionIndex == 1) {
            dailyMissionType = MissionType.Type.TotalFlag;
            // Ratings of 3000 or more get 60 flags for 20 coins, ratings of 2000 to 2999 get 45
            // for 15, and lower ratings get 30 for 10.
            if (RatingManager.Instance().GetRating() >= RatingThreshold2) {
                //ダイヤの内容。
                dailyMissionTarget = 60;
                dailyMissionCoin = 20;
            } else if (RatingManager.Instance().GetRating() >= RatingThreshold1) {
                //金の内容。
                dailyMissionTarget = 45;
                dailyMissionCoin = 15;
            } else {
                //十字帯。
                dailyMissionTarget = 30;
                dailyMissionCoin = 10;
            }
        } else if (dailyMissionIndex == 2) {
            dailyMissionType = MissionType.Type.TotalCell;
            // Same rating tiers for cells: 400, 300 or 200 cells for 20, 15 or 10 coins.
            if (RatingManager.Instance().GetRating() >= RatingThreshold2) {
                //ダイヤの内容。
                dailyMissionTarget = 400;
                dailyMissionCoin = 20;
            } else if (RatingManager.Instance().GetRating() >= RatingThreshold1) {
                //金の内容。
                dailyMissionTarget = 300;
                dailyMissionCoin = 15;
            } else {
                //十字帯。
                dailyMissionTarget = 200;
                dailyMissionCoin = 10;
            }
        } else {
            // Index 3 and any higher index land here.
            dailyMissionType = MissionType.Type.DailyComplete;
            dailyMissionTarget = 0;
            dailyMissionCoin = 0;
        }

        //進捗は0にセット。
        dailyMissionCurrent = 0;


        Save();
    }

    public void SetResult(bool isBlack, RecordManager.ResultType resultType, int flagNum, float cellNum) {

        // Only a win counts toward the victory mission. Flags add flagNum, cells add cellNum
        // truncated toward zero, and DailyComplete takes no progress. Save runs in every case.
        if (dailyMissionType == MissionType.Type.TotalVictory) {

            if (resultType == RecordManager.ResultType.Win) {
                dailyMissionCurrent++;
            }

        } else if (dailyMissionType == MissionType.Type.TotalFlag) {

            dailyMissionCurrent += flagNum;

        } else if (dailyMissionType == MissionType.Type.TotalCell) {

            dailyMissionCurrent += (int)cellNum;
        }
        Save();
    }

    public Mission GetCurrentMission() {

        // Checks expiry first, so a stale mission is replaced before it is returned.
        UpdateMission();

        // Progress is not part of the Mission; callers read it through GetCurrentValue.
        var mission = new Mission(dailyMissionType, dailyMissionTarget, dailyMissionCoin);
        mission.isDailyMission = true;
        var info = new Mission.DailyMissionInfo();
            info.timeLimit = dailyMissionLimit;
            info.dailyMissionIndex = dailyMissionIndex;
        mission.dailyMisionInfo = info;
        return mission;
    }

    

    #region Save と Load

    /// <summary>
    /// セーブします。
    /// </summary>
    void Save() {

        ObscuredPrefs.SetInt(dailyMissionIndexKey, dailyMissionIndex);
        ObscuredPrefs.SetInt(dailyMissionTypeKey, (int)dailyMissionType);
        ObscuredPrefs.SetInt(dailyMissionCurrentKey, dailyMissionCurrent);
        ObscuredPrefs.SetInt(dailyMissionTargetKey, dailyMissionTarget);
        ObscuredPrefs.SetInt(dailyMissionCoinKey, dailyMissionCoin);
        // The DateTime is stored as the string form of ToBinary, a 64-bit value that keeps its
        // local kind. Load parses it back with Convert.ToInt64 and FromBinary.
        ObscuredPrefs.SetString(dailyMissionLimitKey, dailyMissionLimit.ToBinary().ToString());
    }

    /// <summary>
    /// 同セーブデータをロードしてStoreに反映させます。
    /// </summary>
    public void Load() {

        if (ObscuredPrefs.HasKey(dailyMissionIndexKey)) {
            dailyMissionIndex = ObscuredPrefs.GetInt(dailyMissionIndexKey);
        } else {
            dailyMissionIndex = 0;
        }

        if (ObscuredPrefs.HasKey(dailyMissionTypeKey)) {
            dailyMissionType = (MissionType.Type)ObscuredPrefs.GetInt(dailyMissionTypeKey);
        } else {
            dailyMissionType = MissionType.Type.TotalVictory;
        }

        if (ObscuredPrefs.HasKey(dailyMissionCurrentKey)) {
            dailyMissionCurrent = ObscuredPrefs.GetInt(dailyMissionCurrentKey);
        } else {
            dailyMissionCurrent = 0;
        }

        if (ObscuredPrefs.HasKey(dailyMissionTargetKey)) {
            dailyMissionTarget = ObscuredPrefs.GetInt(dailyMissionTargetKey);
        } else {
            dailyMissionTarget = 100;
        }

        if (ObscuredPrefs.HasKey(dailyMissionCoinKey)) {
            dailyMissionCoin = ObscuredPrefs.GetInt(dailyMissionCoinKey);
        } else {
            dailyMissionCoin = 100;
        }

        if (ObscuredPrefs.HasKey(dailyMissionLimitKey)) {
            dailyMissionLimit = DateTime.FromBinary(Convert.ToInt64(ObscuredPrefs.GetString(dailyMissionLimitKey)));
        } else {
            // With no saved limit, today's midnight is already past unless it is exactly midnight,
            // so the next GetCurrentMission resets to index 0.
            dailyMissionLimit = DateTime.Today;
        }


    }

    #endregion
}
