/*
 * Builds and replaces the mission list. Show destroys every cell it made earlier and clones up to
 * five per-slot templates, one for each current mission. Complete pays a gold reward and asks the
 * daily or normal mission manager for the next mission. It then plays the old cell's slide-out,
 * slides in a replacement from the same slot's template if there is a next mission, and finally
 * calls Show, which rebuilds the whole list and destroys the animated cells too.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using I2.Loc;

public class MissionPanel : MonoBehaviour {

    [SerializeField]
    private List<MissionCell> cellTemplates;
    [SerializeField]
    private FooterPanel fotterPanel;

    /// <summary>
    /// Clones made here, including replacement cells. Show destroys all of them, while the
    /// templates are left in place.
    /// </summary>
    List<MissionCell> missionCellList = new List<MissionCell>();

    public void Refresh() {
        Show();
    }

    public void Complete(Mission mission, MissionCell missionCell) {
        //ミッション報酬gold
        if(mission.missionReward.rewardType == MissionReward.Type.Gold){
            ZenneNixSoundManager.Instance().PlayID4Gold();
            CoinManager.Instance().AddCoin(mission.missionReward.rewardGold);
        }

        Mission nextMission = null;
        // Daily missions are chained through DailyMissionManager, and the next one is passed back
        // to MissionManager. Normal missions are completed by slot index.
        if(mission.isDailyMission){
            nextMission = DailyMissionManager.Instance().Complete(mission);
            MissionManager.Instance().SetDailyMission(nextMission);
        }else{
            nextMission = MissionManager.Instance().Complete(mission, missionCell.index);
        }

        if(mission.missionType == MissionType.Type.StraightVictory){
            MissionStraightVictoryManager.Instance().CashClear();
        }

        missionCell.GoodByeAnimation(()=>{
            Debug.Log("EndMissionCellAnimation");
            // A null next mission skips the slide-in and goes straight to the rebuild.
            if(nextMission != null){
                var c = Instantiate(cellTemplates [missionCell.index], cellTemplates [missionCell.index].transform.parent);
                missionCellList.Add(c);
                c.index = missionCell.index;
                c.SetMission(nextMission);
                c.gameObject.SetActive(true);
                c.GoodMorningAnimation(()=>{
                    Show();
                });

            }else{
                Show();
            }
        });
    }

    //最初はこれが呼ばれる。
    public void Show() {
        fotterPanel.ShowMissionNewIcon();

        foreach (var cell in missionCellList) {
            // DestroyImmediate removes the old clones before new ones are added under the same
            // parent.
            DestroyImmediate (cell.gameObject);
        }
        missionCellList.Clear();

        {
            List<Mission> missionList = MissionManager.Instance().GetCurrentMission ();
            for (var i = 0; i < missionList.Count; ++i) {

                // Only the first five missions get cells, in slots 0 to 4, so cellTemplates needs
                // an entry for each slot shown.
                if (i >= 5) {
                    break;
                }
                var mission = missionList [i];
                Debug.Log ("mission[" + i + "] : " + mission.missionType + "," + mission.isDailyMission); 

                var cell = Instantiate (cellTemplates [i], cellTemplates [i].transform.parent);
                cell.index = i;
                cell.SetMission (mission);
                cell.gameObject.SetActive (true);
                missionCellList.Add (cell);

            }
        }
    }



}
