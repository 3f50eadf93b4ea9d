/// <summary>
/// CPU の強さ。Random は対戦の前に他のどれかに決まる(CPULogic も Random を受けたらそうする)。
/// </summary>
public class CPULevel {

	public enum Type {
		Random,
		Normal,
		ThinkFirstLevel1,
		ThinkFirstLevel2,
		ThinkFirst,
		ThinkSecond,
		ThinkSecondWithFlag,
		// 時間切れのプレイヤー1の代わりに打つ
		Player1Delegate,
	}
}
