/*
 * Maps each skill to a board shape and derives from that shape a display scale, a drag scale and
 * cell offsets. The SkillType.Type overloads here all go through GetShapeType and then branch on
 * the shape, so a new skill needs its case in GetShapeType first. Skills with no case there are
 * treated as Normal.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillShapeType
{
	/// <summary>
	/// Base factor for ScalingSize; DragDropScaleCoef declares its own local margin of 1.2 instead.
	/// </summary>
	private const float margin = 0.85f;

	public enum Type
	{
		Normal,
		Kosumi1,
		Keima1,
		Vertical,
		Horizontal,
		Diagonal1,
		Diagonal2,
		Kosumi2,
		Keima2,
		Tobi1,
		Tobi2,
		Straight1,
		Straight2,
		VerticalHorizontal,
		Diagonals,
	}

	public static bool IsExpandType(SkillType.Type skillType)
	{
		var shapeType = GetShapeType(skillType);
		return IsExpandType(shapeType);
	}

	/// <summary>
	/// Horizontal and VerticalHorizontal also return true, but GetShapeType yields neither. The
	/// expand skills are therefore those mapped to Vertical, Diagonal1, Diagonal2 and Diagonals,
	/// matching the four entries SkillIcon reads from its special list.
	/// </summary>
	public static bool IsExpandType(Type shapeType)
	{
		switch (shapeType)
		{
			case Type.Vertical:
			case Type.Horizontal:
			case Type.VerticalHorizontal:
				return true;
			case Type.Diagonal1:
			case Type.Diagonal2:
			case Type.Diagonals:
				return true;			
		}
		return false;
	}

	public static Type GetShapeType(SkillType.Type skillType)
	{
		switch (skillType)
		{
			case SkillType.Type.None: return Type.Normal;
			case SkillType.Type.Fire1: return Type.Normal;
			case SkillType.Type.Fire_Vertical: return Type.Vertical;
			case SkillType.Type.Fire_Diagonal1: return Type.Diagonal1;
			case SkillType.Type.Fire_Kosumi1: return Type.Kosumi1;
			case SkillType.Type.Fire_Keima1: return Type.Keima1;
			case SkillType.Type.Fire_Tobi1: return Type.Tobi1;
			case SkillType.Type.Fire_Straight1: return Type.Straight1;
			case SkillType.Type.Flag1: return Type.Normal;
			case SkillType.Type.Flag_Kosumi2: return Type.Kosumi2;
			case SkillType.Type.Flag_Keima2: return Type.Keima2;
			case SkillType.Type.Flag_Tobi2: return Type.Tobi2;
			case SkillType.Type.Flag_Straight2: return Type.Straight2;
			case SkillType.Type.Paint1: return Type.Normal;
			case SkillType.Type.Paint_Kosumi1: return Type.Kosumi1;
			case SkillType.Type.Paint_Keima1: return Type.Keima1;
			case SkillType.Type.Paint_Tobi1: return Type.Tobi1;
			case SkillType.Type.Paint_Straight1: return Type.Straight1;
			case SkillType.Type.Clean1: return Type.Normal;
			case SkillType.Type.Clean_Diagonal2: return Type.Diagonal2;
			case SkillType.Type.Clean_Kosumi2: return Type.Kosumi2;
			case SkillType.Type.Clean_Keima2: return Type.Keima2;
			case SkillType.Type.Clean_Tobi2: return Type.Tobi2;
			case SkillType.Type.Clean_Straight2: return Type.Straight2;
			case SkillType.Type.Clean_Diagonals: return Type.Diagonals;
		}
		// Reached only for values outside the listed cases, such as an out-of-range cast.
		return Type.Normal;
	}

	public static float DragDropScaleCoef(SkillType.Type skillType)
	{
		var shapeType = GetShapeType(skillType);
		return DragDropScaleCoef(shapeType);
	}

	public static float ScalingSize(SkillType.Type skillType)
	{
		var shapeType = GetShapeType(skillType);
		switch (shapeType)
		{
			case Type.Kosumi1:
			case Type.Kosumi2:
			case Type.Straight1:
			case Type.Straight2:
				// Kosumi and Straight shapes give 0.85 × 1.5 = 1.275; Keima and Tobi below use
				// 0.85 alone.
				return margin * 1.5f;
			case Type.Keima1:
			case Type.Keima2:
			case Type.Tobi1:
			case Type.Tobi2:
				return margin;
		}

		// Normal and the line and diagonal shapes fall here: 0.85 × 3 = 2.55.
		return margin * 3f;
	}

	public static float DragDropScaleCoef(Type shapeType)
	{
		var margin = 1.2f;
		// Each coefficient times the matching ScalingSize comes to about 2.25 (1.7647 × 1.275,
		// 2.6471 × 0.85, 0.8824 × 2.55). Each result is therefore about 2.7 divided by the shape's
		// ScalingSize.
		switch (shapeType)
		{
			case Type.Kosumi1:
			case Type.Kosumi2:
			case Type.Straight1:
			case Type.Straight2:
				return 1.7647058f*margin;
			case Type.Keima1:
			case Type.Keima2:
			case Type.Tobi1:
			case Type.Tobi2:
				return 2.6470587f*margin;
		}

		return 0.8823529f*margin;
	}

	/// <summary>
	/// Returns cell offsets per shape. Single-cell and line shapes give only (0, 0), and the other
	/// shapes give two offsets. Tobi shapes omit the origin: Tobi1 gives (-1, 0) and (1, 0). A
	/// value matching no branch yields an empty list.
	/// </summary>
	public static List<SkillElement> SkillElements(Type type)
	{
		var list = new List<SkillElement>();

		if (type == Type.Normal)
		{
			list.Add(new SkillElement(0, 0));
		}
		else if (type == Type.Kosumi1)
		{
			list.Add(new SkillElement(0, 0));
			list.Add(new SkillElement(1, -1));
		}
		else if (type == Type.Keima1)
		{
			list.Add(new SkillElement(0, 1));
			list.Add(new SkillElement(1, -1));
		}
		else if (type == Type.Vertical)
		{
			list.Add(new SkillElement(0, 0));
		}
		else if (type == Type.Horizontal)
		{
			list.Add(new SkillElement(0, 0));
		}
		else if (type == Type.VerticalHorizontal)
		{
			list.Add(new SkillElement(0, 0));
		}
		else if (type == Type.Diagonal1)
		{
			list.Add(new SkillElement(0, 0));
		}
		else if (type == Type.Diagonal2)
		{
			list.Add(new SkillElement(0, 0));
		}
		else if (type == Type.Diagonals)
		{
			list.Add(new SkillElement(0, 0));
		}
		else if (type == Type.Kosumi2)
		{
			list.Add(new SkillElement(0, 0));
			list.Add(new SkillElement(1, 1));
		}
		else if (type == Type.Keima2)
		{
			list.Add(new SkillElement(0, 1));
			list.Add(new SkillElement(-1, -1));
		}
		else if (type == Type.Tobi1)
		{
			list.Add(new SkillElement(-1, 0));
			list.Add(new SkillElement(1, 0));
		}
		else if (type == Type.Tobi2)
		{
			list.Add(new SkillElement(0, -1));
			list.Add(new SkillElement(0, 1));
		}
		else if (type == Type.Straight1)
		{
			list.Add(new SkillElement(0, 0));
			list.Add(new SkillElement(1, 0));
		}
		else if (type == Type.Straight2)
		{
			list.Add(new SkillElement(0, 0));
			list.Add(new SkillElement(0, -1));
		}

		return list;
	}

	public class SkillElement
	{
		public int x;
		public int y;

		public SkillElement(int xPos, int yPos)
		{
			x = xPos;
			y = yPos;
		}
	}


}
