/*
 * Its only action plays the click sound and opens the store page for AppSettings.androidId.
 */
using UnityEngine;

/// <summary>
/// 最新版へのアップデートを求めるパネル。閉じられず、ストアを開くボタンだけがある。
/// </summary>
public class ForceUpdatePanel : MonoBehaviour {

	public void UpdateButtonClicked() {
		ZenneNixSoundManager.Instance().PlaySoundClick();
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + AppSettings.androidId);
	}
}
