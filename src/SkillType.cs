/*
 * Defines the skill catalog and the lookups keyed by it: group, rarity, and localized title and
 * description. It also enumerates skills for random CPU picks and for rarity pools. Both
 * enumerating methods walk integer values from 1 to SkillTypeNumber() - 1 and cast them back. That
 * relies on Type keeping default contiguous values from 0, with None at 0. Other code also uses
 * the integer value as a list index, so reordering or inserting members shifts every such index.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public class SkillType 
{
	/// <summary>
	/// Not grouped by family: Clean_Diagonals sits at value 8, between Fire_Straight1 and Flag1.
	/// There are 25 members, including None.
	/// </summary>
	public enum Type
	{
		None,
		Fire1, Fire_Vertical, Fire_Diagonal1, Fire_Kosumi1, Fire_Keima1, Fire_Tobi1, Fire_Straight1,
		Clean_Diagonals,
		Flag1, Flag_Kosumi2, Flag_Keima2, Flag_Tobi2, Flag_Straight2,
		Paint1, Paint_Kosumi1, Paint_Keima1, Paint_Tobi1, Paint_Straight1,
		Clean1, Clean_Diagonal2, Clean_Kosumi2, Clean_Keima2, Clean_Tobi2, Clean_Straight2,
	}

	public enum Group
	{
		None,
		Fire,
		Flag,
		Paint,
		Clean,
	}

	/// <summary>
	/// Tiers used by SkillRarity and GetSkills to build pools.
	/// </summary>
	public enum RarityType
	{
		Normal,
		Rare,
		SuperRare,
	}

	/// <summary>
	/// Counts names, 25 here; this equals the value range only because no member has an explicit
	/// value.
	/// </summary>
	public static int SkillTypeNumber()
	{
		return System.Enum.GetNames(typeof(Type)).Length;
	}

	/// <summary>
	/// Skips None by starting at 1 and drops the five Flag skills, leaving 19 candidates.
	/// Random.Range with int arguments excludes the upper bound, so each candidate has a 1/19
	/// chance.
	/// </summary>
	public static SkillType.Type GetRandomCPUSkillType()
	{
		var skillRange = SkillTypeNumber();
		var skillTypes = new List<SkillType.Type>();
		// Rebuilds the candidate list on every call; nothing is cached between calls.
		for (int i = 1; i < skillRange; i++)
		{
			var skillType = (SkillType.Type)i;
			var skillGroup = SkillType.SkillGroup(skillType);
			// Group is read through SkillGroup, so a new skill missing from that switch lands in
			// Group.None and stays eligible.
			if (skillGroup != Group.Flag)
				skillTypes.Add(skillType);
		}

		return skillTypes[UnityEngine.Random.Range(0, skillTypes.Count)];
	}

	public static RarityType SkillRarity(Type type)
	{
		switch (type)
		{
			case Type.Fire1: return RarityType.Normal;
			case Type.Fire_Vertical: return RarityType.SuperRare;
			case Type.Fire_Diagonal1: return RarityType.Rare;
			case Type.Fire_Kosumi1: return RarityType.Rare;
			case Type.Fire_Keima1: return RarityType.Normal;
			case Type.Fire_Tobi1: return RarityType.Normal;
			case Type.Fire_Straight1: return RarityType.Rare;
			case Type.Flag1: return RarityType.Normal;
			case Type.Flag_Kosumi2: return RarityType.Rare;
			case Type.Flag_Keima2: return RarityType.Normal;
			case Type.Flag_Tobi2: return RarityType.Normal;
			case Type.Flag_Straight2: return RarityType.Rare;
			case Type.Paint1: return RarityType.Normal;
			case Type.Paint_Kosumi1: return RarityType.Rare;
			case Type.Paint_Keima1: return RarityType.Normal;
			case Type.Paint_Tobi1: return RarityType.Normal;
			case Type.Paint_Straight1: return RarityType.Rare;
			case Type.Clean1: return RarityType.Normal;
			case Type.Clean_Diagonal2: return RarityType.Rare;
			case Type.Clean_Kosumi2: return RarityType.Normal;
			case Type.Clean_Keima2: return RarityType.Normal;
			case Type.Clean_Tobi2: return RarityType.Normal;
			case Type.Clean_Straight2: return RarityType.Rare;
			case Type.Clean_Diagonals: return RarityType.SuperRare;
			// Covers None, which therefore counts as Normal; GetSkills starts at 1, so None never
			// enters a pool.
			default: return RarityType.Normal;
		}
	}

	/// <summary>
	/// The result is in ascending enum order. With the table above, Normal yields 13 skills, Rare 9
	/// and SuperRare 2 (Fire_Vertical and Clean_Diagonals).
	/// </summary>
	public static List<SkillType.Type> GetSkills(RarityType rarityType)
	{
		var skillTypes = new List<Type>();
		var skillRange = SkillTypeNumber();
		for (int i = 1; i < skillRange; i++)
		{
			// Every value from 1 up is checked, so a new member joins the Normal pool until
			// SkillRarity lists it.
			var skillType = (Type)i;
			var skillRarity = SkillRarity(skillType);
			if (skillRarity == rarityType)
				skillTypes.Add(skillType);
		}
		return skillTypes;
	}

	/// <summary>
	/// Only None and unlisted values map to Group.None; SkillIcon.GetAnimationTexture then falls
	/// back to the None icon.
	/// </summary>
	public static Group SkillGroup(Type type)
	{
		switch (type)
		{
			case Type.Fire1: return Group.Fire;
			case Type.Fire_Vertical: return Group.Fire;
			case Type.Fire_Diagonal1: return Group.Fire;
			case Type.Fire_Kosumi1: return Group.Fire;
			case Type.Fire_Keima1: return Group.Fire;
			case Type.Fire_Tobi1: return Group.Fire;
			case Type.Fire_Straight1: return Group.Fire;
			case Type.Flag1: return Group.Flag;
			case Type.Flag_Kosumi2: return Group.Flag;
			case Type.Flag_Keima2: return Group.Flag;
			case Type.Flag_Tobi2: return Group.Flag;
			case Type.Flag_Straight2: return Group.Flag;
			case Type.Paint1: return Group.Paint;
			case Type.Paint_Kosumi1: return Group.Paint;
			case Type.Paint_Keima1: return Group.Paint;
			case Type.Paint_Tobi1: return Group.Paint;
			case Type.Paint_Straight1: return Group.Paint;
			case Type.Clean1: return Group.Clean;
			case Type.Clean_Diagonal2: return Group.Clean;
			case Type.Clean_Kosumi2: return Group.Clean;
			case Type.Clean_Keima2: return Group.Clean;
			case Type.Clean_Tobi2: return Group.Clean;
			case Type.Clean_Straight2: return Group.Clean;
			case Type.Clean_Diagonals: return Group.Clean;
			default: return Group.None;
		}
	}

	/// <summary>
	/// Reads I2 Localization's ScriptLocalization properties, so the text follows the current
	/// language; None returns an empty string.
	/// </summary>
	public static string SkillTitle(Type type)
	{
		switch (type)
		{
			case Type.Fire1: return ScriptLocalization.SKILL_FIREBALL;
			case Type.Fire_Vertical: return ScriptLocalization.SKILL_FIREBALL_VERTICAL;
			case Type.Fire_Diagonal1: return ScriptLocalization.SKILL_FIREBALL_DIAGONAL1;
			case Type.Fire_Kosumi1: return ScriptLocalization.SKILL_FIREBALL_KOSUMI1;
			case Type.Fire_Keima1: return ScriptLocalization.SKILL_FIREBALL_KEIMA1;
			case Type.Fire_Tobi1: return ScriptLocalization.SKILL_FIREBALL_TOBI1;
			case Type.Fire_Straight1: return ScriptLocalization.SKILL_FIREBALL_STRAIGHT1;
			case Type.Flag1: return ScriptLocalization.SKILL_FLAG;
			case Type.Flag_Kosumi2: return ScriptLocalization.SKILL_FLAG_KOSUMI2;
			case Type.Flag_Keima2: return ScriptLocalization.SKILL_FLAG_KEIMA2;
			case Type.Flag_Tobi2: return ScriptLocalization.SKILL_FLAG_TOBI2;
			case Type.Flag_Straight2: return ScriptLocalization.SKILL_FLAG_STRAIGHT2;
			case Type.Paint1: return ScriptLocalization.SKILL_PAINT;
			case Type.Paint_Kosumi1: return ScriptLocalization.SKILL_PAINT_KOSUMI1;
			case Type.Paint_Keima1: return ScriptLocalization.SKILL_PAINT_KEIMA1;
			case Type.Paint_Tobi1: return ScriptLocalization.SKILL_PAINT_TOBI1;
			case Type.Paint_Straight1: return ScriptLocalization.SKILL_PAINT_STRAIGHT1;
			case Type.Clean1: return ScriptLocalization.SKILL_CLEAN;
			case Type.Clean_Diagonal2: return ScriptLocalization.SKILL_CLEAN_DIAGONAL2;
			case Type.Clean_Kosumi2: return ScriptLocalization.SKILL_CLEAN_KOSUMI2;
			case Type.Clean_Keima2: return ScriptLocalization.SKILL_CLEAN_KEIMA2;
			case Type.Clean_Tobi2: return ScriptLocalization.SKILL_CLEAN_TOBI2;
			case Type.Clean_Straight2: return ScriptLocalization.SKILL_CLEAN_STRAIGHT2;
			case Type.Clean_Diagonals: return ScriptLocalization.SKILL_CLEAN_DIAGONALS;
			default: return string.Empty;
		}
	}

	/// <summary>
	/// Uses the same key pattern as SkillTitle with a _DESCRIPTION suffix; None returns an empty
	/// string.
	/// </summary>
	public static string SkillDescription(Type type)
	{
		switch (type)
		{
			case Type.Fire1: return ScriptLocalization.SKILL_FIREBALL_DESCRIPTION;
			case Type.Fire_Vertical: return ScriptLocalization.SKILL_FIREBALL_VERTICAL_DESCRIPTION;
			case Type.Fire_Diagonal1: return ScriptLocalization.SKILL_FIREBALL_DIAGONAL1_DESCRIPTION;
			case Type.Fire_Kosumi1: return ScriptLocalization.SKILL_FIREBALL_KOSUMI1_DESCRIPTION;
			case Type.Fire_Keima1: return ScriptLocalization.SKILL_FIREBALL_KEIMA1_DESCRIPTION;
			case Type.Fire_Tobi1: return ScriptLocalization.SKILL_FIREBALL_TOBI1_DESCRIPTION;
			case Type.Fire_Straight1: return ScriptLocalization.SKILL_FIREBALL_STRAIGHT1_DESCRIPTION;
			case Type.Flag1: return ScriptLocalization.SKILL_FLAG_DESCRIPTION;
			case Type.Flag_Kosumi2: return ScriptLocalization.SKILL_FLAG_KOSUMI2_DESCRIPTION;
			case Type.Flag_Keima2: return ScriptLocalization.SKILL_FLAG_KEIMA2_DESCRIPTION;
			case Type.Flag_Tobi2: return ScriptLocalization.SKILL_FLAG_TOBI2_DESCRIPTION;
			case Type.Flag_Straight2: return ScriptLocalization.SKILL_FLAG_STRAIGHT2_DESCRIPTION;
			case Type.Paint1: return ScriptLocalization.SKILL_PAINT_DESCRIPTION;
			case Type.Paint_Kosumi1: return ScriptLocalization.SKILL_PAINT_KOSUMI1_DESCRIPTION;
			case Type.Paint_Keima1: return ScriptLocalization.SKILL_PAINT_KEIMA1_DESCRIPTION;
			case Type.Paint_Tobi1: return ScriptLocalization.SKILL_PAINT_TOBI1_DESCRIPTION;
			case Type.Paint_Straight1: return ScriptLocalization.SKILL_PAINT_STRAIGHT1_DESCRIPTION;
			case Type.Clean1: return ScriptLocalization.SKILL_CLEAN_DESCRIPTION;
			case Type.Clean_Diagonal2: return ScriptLocalization.SKILL_CLEAN_DIAGONAL2_DESCRIPTION;
			case Type.Clean_Kosumi2: return ScriptLocalization.SKILL_CLEAN_KOSUMI2_DESCRIPTION;
			case Type.Clean_Keima2: return ScriptLocalization.SKILL_CLEAN_KEIMA2_DESCRIPTION;
			case Type.Clean_Tobi2: return ScriptLocalization.SKILL_CLEAN_TOBI2_DESCRIPTION;
			case Type.Clean_Straight2: return ScriptLocalization.SKILL_CLEAN_STRAIGHT2_DESCRIPTION;
			case Type.Clean_Diagonals: return ScriptLocalization.SKILL_CLEAN_DIAGONALS_DESCRIPTION;
			default: return string.Empty;
		}
	}
}
