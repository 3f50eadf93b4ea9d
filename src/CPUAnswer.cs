/// <summary>
/// CPU の答え。BLOCK なら placeInfo(置けないときは null)、SKILL なら skillInfo。
/// </summary>
public class CPUAnswer {

	public enum AnswerType {
		BLOCK,
		SKILL,
	}

	public AnswerType answerType;
	public PlaceInfo placeInfo;
	public SkillInfo skillInfo;

	public CPUAnswer() {
	}
}
