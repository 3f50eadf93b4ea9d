/*
 * Supplies skill textures from inspector-assigned lists through a lazily found shared instance.
 * Plain icons are found by casting the skill enum to a list index. Skills that
 * SkillShapeType.IsExpandType reports as line or diagonal shapes instead take a black or white
 * variant from a separate list.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillIcon : MonoBehaviour 
{
	/// <summary>
	/// Cached on the first Instance call; Unity's null check treats a destroyed component as null,
	/// so it is then looked up again.
	/// </summary>
	static SkillIcon manager;
	
	/// <summary>
	/// Ordered like SkillType.Type, so index 0 is None and index 8 is Clean_Diagonals.
	/// </summary>
	[SerializeField] private List<Texture2D> icons;

	[SerializeField] private List<SpecialIcon> specialIcons;

	public static SkillIcon Instance()
	{
		if (manager == null)
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<SkillIcon>();

		return manager;
	}

	public Texture2D GetTexture(SkillType.Type skillType, bool isBlack)
	{
		if (SkillShapeType.IsExpandType(skillType))
			return GetSpecialTexture(skillType, isBlack);
        else
			return GetTexture(skillType);
    }

	public Texture2D GetTexture(SkillType.Type skillType)
	{
		return icons[(int)skillType];
	}

	public Texture2D GetSpecialTexture(SkillType.Type skillType, bool isBlack)
	{
		var specialIcon = GetSpecialIcon(skillType);
		return isBlack ? specialIcon.blackIcon : specialIcon.whiteIcon;
	}

	private SpecialIcon GetSpecialIcon(SkillType.Type skillType)
	{
		if (skillType == SkillType.Type.Fire_Vertical) return specialIcons[0];
		if (skillType == SkillType.Type.Fire_Diagonal1) return specialIcons[1];
		if (skillType == SkillType.Type.Clean_Diagonals) return specialIcons[2];
		// Clean_Diagonal2 reaches this fallback, as does any other type passed in.
		return specialIcons[3];
	}

	public Texture2D GetAnimationTexture(SkillType.Type skillType)
	{
		switch (SkillType.SkillGroup(skillType))
		{
			case SkillType.Group.Fire: return icons[(int)SkillType.Type.Fire1];
			case SkillType.Group.Clean: return icons[(int)SkillType.Type.Clean1];
			case SkillType.Group.Flag: return icons[(int)SkillType.Type.Flag1];
			case SkillType.Group.Paint: return icons[(int)SkillType.Type.Paint1];
		}
		return icons[(int)SkillType.Type.None];
	}

	[System.Serializable]
	public class SpecialIcon
	{
		public Texture2D normalIcon;
		public Texture2D blackIcon;
		public Texture2D whiteIcon;
	}
}
