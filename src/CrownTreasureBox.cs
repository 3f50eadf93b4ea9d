using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 王冠BOX（旗の箱かマスの箱）。予約された数と目標を表示し、目標に届いたら開けてコインをもらう。
/// </summary>
public class CrownTreasureBox : MonoBehaviour {

	[SerializeField]
	bool isFlagTreasure;
	[SerializeField]
	Text progressText;
	[SerializeField]
	CoinTreasurePanel coinTreasurePanel;

	int ReservationNumber() {
		var manager = CrownTreasureManager.Instance();
		return isFlagTreasure ? manager.FlagReservationNumber : manager.MassReservationNumber;
	}

	void Update() {
		progressText.text = ReservationNumber() + "/" + CrownTreasureManager.Instance().GetTargetNumber(isFlagTreasure);
	}

	/// <summary>
	/// Opens only once the target is reached; the reservation is cleared and the coin panel grows
	/// out of this box and grants the coins when it has opened.
	/// </summary>
	public void OpenButtonClicked() {
		if (ReservationNumber() < CrownTreasureManager.Instance().GetTargetNumber(isFlagTreasure)) {
			return;
		}
		CrownTreasureManager.Instance().CleanReservation(isFlagTreasure);
		if (isFlagTreasure) {
			FirebaseAnalyticsLogger.GetFlagTreasure();
		} else {
			FirebaseAnalyticsLogger.GetScoreTreasure();
		}
		coinTreasurePanel.gameObject.SetActive(true);
		coinTreasurePanel.Show(gameObject);
	}
}
