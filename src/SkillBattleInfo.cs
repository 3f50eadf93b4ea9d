/*
 * Pairs a Skill with a count for battle use. The empty constructor leaves skill null and
 * skillCount 0.
 */
using UnityEngine;

public class SkillBattleInfo
{
	public Skill	skill;
	public int		skillCount;
	
	public SkillBattleInfo()
	{}
	
	public SkillBattleInfo(Skill _skill, int _count)
	{
		skill = _skill;
		skillCount = _count;
	}
}
