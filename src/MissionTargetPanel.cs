/*
 * Hides all four icons, then shows the trophy for Rate missions and the space object for every
 * other type, so flag and friend always stay hidden here.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionTargetPanel : MonoBehaviour {

    [SerializeField]
    GameObject torophy;
    [SerializeField]
    GameObject flag;
    [SerializeField]
    GameObject friend;
    [SerializeField]
    GameObject space;

    public void SetMissionType (MissionType.Type missionType) {
        torophy.SetActive (false);
        flag.SetActive (false);
        friend.SetActive (false);
        space.SetActive (false);

        if (missionType == MissionType.Type.Rate) {
            torophy.SetActive (true);
        } else {
            space.SetActive (true);
        }

    }
}
