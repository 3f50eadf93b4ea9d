/*
 * A board square whose state lives in cellInfo. A flag can be reserved now and made real later.
 */
using UnityEngine;

/// <summary>
/// 盤面のマス。状態は cellInfo が持つ。
/// </summary>
public class Cell : MonoBehaviour {

	public enum State {
		Empty,
		Black,
		White,
	}

	public CellInfo cellInfo;

	// 置いた直後のフラグは予約され、置き終わりで本物になる。
	bool isReserveBan;

	public void ReserveBan() {
		isReserveBan = true;
	}

	public void FinishReserveBan() {
		if (!isReserveBan) {
			return;
		}
		isReserveBan = false;
		// A reservation on a cell emptied in the meantime is dropped without a flag.
		if (cellInfo != null && cellInfo.state != State.Empty) {
			cellInfo.isBan = true;
		}
	}
}
