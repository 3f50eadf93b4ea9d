/*
 * Holds a skill's type and total experience. The level and the progress within it are derived by
 * subtracting the per-level requirements from LevelUpExp.
 */
using UnityEngine;

public class Skill
{
	public class LevelUpInfo
	{
		public int 	currentExp;
		public int	levelupExp;
		public bool isMax;
	}
	
	public SkillType.Type type;
	public int 	exp;
	const int MaxLevel = 4;
	
	public Skill()
	{
		type = SkillType.Type.None;
		exp = 0;
	}
	
	public Skill(SkillType.Type _type, int _exp)
	{
		type = _type;
		exp = _exp;
	}
	
	public Skill Clone()
	{
		return new Skill(type, exp);
	}
	
	// level取得(0～)
	public int Level()
	{
		// With exp 0 the level is 0, and any positive exp is at least level 1.
		if(exp == 0)
		{
			return 0;
		}
		int currentExp = exp;
		// Subtracts 10, then 25, then 50, and the first step that goes negative gives the level.
		// For exp 30: 30-10=20, 20-25=-5, so the level is 2. Exp 85 or more never goes negative
		// and reaches MaxLevel 4.
		for(int i = 1; i < MaxLevel; ++i)
		{
			// レベルに必要な経験値取得
			int levelUpExp = LevelUpExp(i);
			currentExp -= levelUpExp;
			// レベル内
			if(currentExp < 0)
			{
				return i;
			}
		}
		return MaxLevel;
	}

	public int CurrentLevelUpExp()
	{
		if(exp == 0)
		{
			return 0;
		}
		
		int currentExp = exp;
		int level = Level();
		// Subtracts the requirements of the levels already completed. Exp 30 at level 2 leaves
		// 30-10 = 20 into level 2.
		for(int i = 1; i < level; ++i)
		{
			int levelUpExp = LevelUpExp(i);
			currentExp -= levelUpExp;
		}
		return currentExp;
	}
	
	public LevelUpInfo GetLevelUpInfo()
	{
		int level = Level();
		LevelUpInfo info = new LevelUpInfo();
		info.currentExp = CurrentLevelUpExp();
		// At level 4, LevelUpExp falls to its default of 0 and isMax is true.
		info.levelupExp = LevelUpExp(level);
		info.isMax	= (level >=MaxLevel) ? true : false;
		return info;
	}
	
	public static int LevelUpExp(int level)
	{
		switch(level)
		{
			case 0:	return 1;
			case 1: return 10;
			case 2:	return 25;
			case 3:	return 50;
			default: return 0;
		}
	}
	
	public static int LevelExp(int level)
	{
		switch(level)
		{
			case 1:	return 9;
			case 2: return 34;
			case 3:	return 84;
			case 4:	return 100;
			default:
			{
				if(level >= 5)
				{
					return 100;
				}
				return 0;
			}
		}
	}
}
