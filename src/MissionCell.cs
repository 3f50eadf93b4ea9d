/*
 * Fills one mission row. SetMission writes the reward, then hands off to daily or normal handling.
 * Each sets the target icon, a localized target label, the progress bar, and whether the claim
 * button or its disabled image shows. Normal missions read progress from a different source for
 * each type, while daily missions share one value from DailyMissionManager. Claiming passes the
 * stored mission and this cell to MissionPanel.Complete, which drives the slide-out and slide-in
 * through MissionCellAnimation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using I2.Loc;

public class MissionCell : MonoBehaviour {

    [SerializeField]
    private Text targetText;
    [SerializeField]
    private Button getButton;
    [SerializeField]
    private Image disableButton;

    [SerializeField]
    private MissionPanel missionPanel;
    [SerializeField]
    private Text coinText;
    [SerializeField]
    private Text disableCoinText;
    [SerializeField]
    private MissionProgressPanel missionProgressPanel;
    [SerializeField]
    private MissionTargetPanel missionTargetPanel;
    [SerializeField]
    private MissionCellAnimation missionCellAnimation;
    [SerializeField]
    private DailyMissionPanel dailyMissionPanel;

    /// <summary>
    /// Kept from SetMission so the claim handler can pass the same mission to analytics and to
    /// MissionPanel.
    /// </summary>
    private Mission currentMission;
    /// <summary>
    /// Slot position set by MissionPanel, and -1 until then. MissionPanel.Complete uses it to pick
    /// the template and the normal mission slot.
    /// </summary>
    public int index = -1;

    public void RefreshMissionPanel() {
        missionPanel.Refresh();
    }

    /// <summary>
    /// Exactly one of the two is visible: the live button when the mission can be claimed, the
    /// disabled image otherwise.
    /// </summary>
    private void SetButton(bool isClickable) {
        getButton.gameObject.SetActive(isClickable);
        disableButton.gameObject.SetActive(!isClickable);
    }

    public void SetMission(Mission mission) {
        SetMissionImpl(mission);
    }

    private void SetNormalMissionImpl(Mission mission) {

        // Each branch allows claiming once current reaches the target, so 30 of 30 enables the
        // button. A type not listed here leaves the label, bar and button as the template had
        // them.
        missionTargetPanel.SetMissionType(mission.missionType);
        // Rate compares the live rating with the target and uses SetRateProgress, which fills only
        // over the last 100 points.
        if(mission.missionType == MissionType.Type.Rate) {

            targetText.text = mission.missionTarget.ToString("N0");
            var current = RatingManager.Instance().GetRating();
            missionProgressPanel.SetRateProgress(current, mission.missionTarget);
            SetButton(current >= mission.missionTarget); 
        }else if(mission.missionType == MissionType.Type.StraightVictory) {
            targetText.text = I2.Loc.ScriptLocalization.STRAIGHT_VICTORY_PRE + mission.missionTarget + I2.Loc.ScriptLocalization.STRAIGHT_VICTORY;
            // Streak missions use the best streak from MissionStraightVictoryManager, not a
            // counter on the mission.
            var current = MissionStraightVictoryManager.Instance().MaxStraightVictory; 
            missionProgressPanel.SetProgress(current, mission.missionTarget);
            SetButton(current >= mission.missionTarget);       
        }else if(mission.missionType == MissionType.Type.TotalVictory) {
            targetText.text = mission.missionTarget.ToString("N0") + ScriptLocalization.WIN.ToLower();
            // The total-count types use the missionCurrent value stored on the mission itself.
            var current = mission.missionCurrent; 
            missionProgressPanel.SetProgress(current, mission.missionTarget);
            SetButton(current >= mission.missionTarget);       
        } else if(mission.missionType == MissionType.Type.TotalFlag) {
            targetText.text = mission.missionTarget.ToString("N0") + " " + ScriptLocalization.FLAG.ToLower();
            var current = mission.missionCurrent; 
            missionProgressPanel.SetProgress(current, mission.missionTarget);
            SetButton(current >= mission.missionTarget);       
        }else if(mission.missionType == MissionType.Type.TotalCell) {
            targetText.text = mission.missionTarget.ToString("N0") + " " + ScriptLocalization.CELL.ToLower();
            var current = mission.missionCurrent; 
            missionProgressPanel.SetProgress(current, mission.missionTarget);
            SetButton(current >= mission.missionTarget);
        }else if(mission.missionType == MissionType.Type.FriendNumber) {
            targetText.text = I2.Loc.ScriptLocalization.TRANS2_MISSION_WIN_FRIEND_PRE + mission.missionTarget + I2.Loc.ScriptLocalization.TRANS2_MISSION_WIN_FRIEND;
            // Friend missions count victories from FriendRecordManager.
            var current = FriendRecordManager.Instance().GetFriendVictoryNumber();
            missionProgressPanel.SetProgress(current, mission.missionTarget);
            SetButton(current >= mission.missionTarget);
        }


    }


    private void SetDailyMissionImpl(Mission mission) {
        // Only cells that have a daily panel assigned show the daily info.
        if(dailyMissionPanel != null) {
            dailyMissionPanel.SetDailyMission(mission.dailyMisionInfo);
        }
        missionTargetPanel.SetMissionType(mission.missionType);
        // One value serves every daily type. Even Rate uses the plain SetProgress here, not the
        // last-100-points fill.
        var current = DailyMissionManager.Instance().GetCurrentValue();
        if(mission.missionType == MissionType.Type.Rate){
            targetText.text = mission.missionTarget.ToString("N0");
            missionProgressPanel.SetProgress(current, mission.missionTarget);
            SetButton(current >= mission.missionTarget);

        }else if(mission.missionType == MissionType.Type.StraightVictory){
            targetText.text = I2.Loc.ScriptLocalization.STRAIGHT_VICTORY_PRE + mission.missionTarget + I2.Loc.ScriptLocalization.STRAIGHT_VICTORY;

            missionProgressPanel.SetProgress(current, mission.missionTarget);
            SetButton(current >= mission.missionTarget);

        }else if(mission.missionType == MissionType.Type.TotalVictory){
            targetText.text = ScriptLocalization.TOTAL + " " + mission.missionTarget + ScriptLocalization.WIN.ToLower();

            missionProgressPanel.SetProgress(current, mission.missionTarget);
            SetButton(current >= mission.missionTarget);

        } else if(mission.missionType == MissionType.Type.TotalFlag){
            targetText.text = ScriptLocalization.TOTAL + " " + mission.missionTarget + " " + ScriptLocalization.FLAG.ToLower();

            missionProgressPanel.SetProgress(current, mission.missionTarget);
            SetButton(current >= mission.missionTarget);
        }else if(mission.missionType == MissionType.Type.TotalCell){
            targetText.text = ScriptLocalization.TOTAL + " " + mission.missionTarget + " " + ScriptLocalization.CELL.ToLower();

            missionProgressPanel.SetProgress(current, mission.missionTarget);
            SetButton(current >= mission.missionTarget);
        }else if(mission.missionType == MissionType.Type.DailyComplete){
            // The all-done row shows a full bar, blanks both coin labels set earlier by
            // SetMissionImpl, and never allows claiming.
            targetText.text = I2.Loc.ScriptLocalization.COMPLETE_DAILY_MISSION;

            missionProgressPanel.SetProgress(1, 1);

            coinText.text = "---";
            disableCoinText.text = "---";


            SetButton(false);
        }
    }

    private void SetMissionImpl(Mission mission) {

        currentMission = mission;
        // Both labels get the reward, so the amount shows on whichever button is visible. The
        // daily all-done case overwrites them afterward.
        coinText.text = mission.missionReward.rewardGold.ToString("N0");
        disableCoinText.text = mission.missionReward.rewardGold.ToString("N0");

        if(mission.isDailyMission){
            SetDailyMissionImpl(mission);
        }else{
            SetNormalMissionImpl(mission);
        }
    }

    public void GetButtonClicked() {
        ZenneNixSoundManager.Instance().PlayID9MissionRewardGet();
        FirebaseAnalyticsLogger.GetMission (currentMission); 
        Debug.Log ("GetButtonClicked");
        // Hiding the button before Complete keeps a second tap from claiming the same mission
        // during the slide-out.
        SetButton(false);  
        missionPanel.Complete(currentMission, this);
    }


    //Cellの去っていく側のアニメーション。
    public void GoodByeAnimation(System.Action complete){
        missionCellAnimation.GoodByeAnimation(complete);
    }

    //次のCellの入ってくる演出を行う。
    public void GoodMorningAnimation(System.Action complete){
        missionCellAnimation.GoodMorningAnimation(complete);
    }

}
