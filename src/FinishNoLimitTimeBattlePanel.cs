/*
 * Shows the popup for the end of the no-time-limit battle by growing mainPanel from zero. OK
 * shrinks it again and then deactivates the whole object.
 */
using UnityEngine;

/// /////////////////////////////////////////////////////////
/// 制限時間なし対戦終了のお知らせポップアップ
public class FinishNoLimitTimeBattlePanel : MonoBehaviour {

	[SerializeField]
	private GameObject mainPanel;

	private float showTime = 0.4f;

	/// <summary>
	/// The first OK press sets this, so further presses during the closing animation do nothing;
	/// Show clears it.
	/// </summary>
	private bool isOnClose;

	public void Show()
	{
		isOnClose = false;
		gameObject.SetActive(true);

		mainPanel.transform.localScale = Vector3.zero;
		iTween.ScaleTo(mainPanel, iTween.Hash("x",1, "y",1, "time",showTime, "easeType", "easeOutExpo"));
	}

	private void OnCompleteHide()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// OKボタン押下時の処理
	/// </summary>
	public void OKButtonClicked()
	{
		if(isOnClose)
		{
			return;
		}
		isOnClose = true;

		ZenneNixSoundManager.Instance().PlaySoundClick();

		iTween.ScaleTo(mainPanel, iTween.Hash("x",0f, "y",0f, "time",0.2f, "oncomplete","OnCompleteHide", "oncompletetarget",gameObject));
	}
}
