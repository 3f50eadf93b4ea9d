using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// Whether the first-launch tutorial (the tutorial battle, TutorialBattleManager) is finished,
/// saved in ObscuredPrefs. Until then the give-up button, the after-battle offers and the
/// cut-short-battle defeat stay off.
/// </summary>
public class TutorialManager : MonoBehaviour
{
	private static TutorialManager manager;

	public static TutorialManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<TutorialManager>();
		}
		return manager;
	}

	const string tutorialFinishKey = "TutorialManager.TutorialFinishKey";

	public bool IsTutorialFinish()
	{
		return ObscuredPrefs.HasKey(tutorialFinishKey) && ObscuredPrefs.GetInt(tutorialFinishKey) == 1;
	}

	// チュートリアル対戦が終わってトップに戻った時
	public void FinishTutorial()
	{
		ObscuredPrefs.SetInt(tutorialFinishKey, 1);
		FirebaseAnalyticsLogger.TutorialEnd();
	}
}
