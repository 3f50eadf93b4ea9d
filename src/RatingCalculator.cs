using System;

/// <summary>
/// Elo rating change (K = 32). A win is the other side's defeat turned round:
/// CalcDefeatRating(loser, winner) is the loser's change and its negation the winner's.
/// </summary>
public class RatingCalculator
{
	const float K = 32f;

	// 敗北時のレーティング変化量 (0以下、最低でも1下がる)
	public static int CalcDefeatRating(int loserRating, int winnerRating)
	{
		// 勝つ見込み
		double expected = 1.0 / (1.0 + Math.Pow(10.0, (winnerRating - loserRating) / 400.0));
		int down = (int)Math.Round(K * expected);
		return -Math.Max(1, down);
	}
}
