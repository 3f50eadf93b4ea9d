/*
 * Each frame in Game mode, it counts the board's cells for its side and shows the score, adding
 * GameManager.FirstPlayerBonusScore only for black. It also shows that side's remaining time.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// プレイヤーの色の得点(マスの数、先手はボーナス込み)と、手番の残り秒数。
/// </summary>
public class ScoreTimePanel : MonoBehaviour {

	[SerializeField] Text scoreText;
	[SerializeField] Text timeText;

	bool isBlack;

	public void SetColor(bool isBlack) {
		this.isBlack = isBlack;
	}

	void Update() {
		if (ModeManager.Instance().GetMode() != ModeManager.Mode.Game) {
			return;
		}
		BoardUtility.BoardNumberInfo number = BoardUtility.GetBoardInfo(BoardManager.Instance().GetCellInfoes());
		scoreText.text = (isBlack ? number.blackCell + GameManager.FirstPlayerBonusScore : number.whiteCell).ToString();
		float time = BattleTimeManager.Instance().GetLeftTimeByColor(isBlack);
		// The time is rounded up and never shown below 0: 2.1 seconds shows 3, and -0.5 shows 0.
		timeText.text = System.Math.Ceiling(System.Math.Max(time, 0f)).ToString();
	}
}
