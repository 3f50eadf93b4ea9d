using UnityEngine;

/// <summary>
/// The menu footer. Its mission mark shows while a mission can be claimed.
/// </summary>
public class FooterPanel : MonoBehaviour {

	[SerializeField]
	private GameObject missionNewIcon;

	void Start() {
		ShowMissionNewIcon();
	}

	public void ShowMissionNewIcon() {
		missionNewIcon.SetActive(MissionManager.Instance().HasClearableMission());
	}
}
