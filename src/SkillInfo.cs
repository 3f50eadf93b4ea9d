/*
 * Plain data holder pairing a skill type with a list of IntVector2 points.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public class SkillInfo
{
	public SkillType.Type type;
	public List<IntVector2> points;
}
