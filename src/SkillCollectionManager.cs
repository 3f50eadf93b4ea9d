using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// The skills the player owns with their exp, saved as two parallel int arrays (types and exp)
/// like BlockCollectionManager. A new player owns Fire1 at exp 1, the default deck's skill.
/// </summary>
public class SkillCollectionManager : MonoBehaviour
{
	private static SkillCollectionManager manager;

	public static SkillCollectionManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<SkillCollectionManager>();
		}
		return manager;
	}

	private const string skillKey = "CurrentSkillCollectionSkillKey";
	private const string expKey = "CurrentSkillCollectionExpKey";

	List<Skill> currentCollectionSkills = new List<Skill>();

	List<Skill> InitCollectionSkills()
	{
		return new List<Skill>() { new Skill(SkillType.Type.Fire1, 1) };
	}

	/// <summary>
	/// A skill not owned comes back as a new entry with exp 0 and is not added to the collection.
	/// </summary>
	public Skill GetSkill(SkillType.Type type)
	{
		var skill = currentCollectionSkills.Find(s => s.type == type);
		if (skill == null) {
			return new Skill(type, 0);
		}
		return skill;
	}

	public void SetCollection(Skill skill)
	{
		var info = currentCollectionSkills.Find(s => s.type == skill.type);
		if (info == null) {
			currentCollectionSkills.Add(new Skill(skill.type, skill.exp));
		} else {
			info.exp = skill.exp;
		}
		Save();
	}

	void Save()
	{
		List<int> skills = new List<int>();
		List<int> exps = new List<int>();
		foreach (var skill in currentCollectionSkills) {
			skills.Add((int)skill.type);
			exps.Add(skill.exp);
		}
		PlayerPrefsX.SetIntArray(skillKey, skills.ToArray());
		PlayerPrefsX.SetIntArray(expKey, exps.ToArray());
	}

	public void Load()
	{
		currentCollectionSkills.Clear();
		if (ObscuredPrefs.HasKey(skillKey) && ObscuredPrefs.HasKey(expKey)) {
			var skills = PlayerPrefsX.GetIntArray(skillKey);
			var exps = PlayerPrefsX.GetIntArray(expKey);
			for (int i = 0; i < skills.Length && i < exps.Length; i++) {
				currentCollectionSkills.Add(new Skill((SkillType.Type)skills[i], exps[i]));
			}
		} else {
			currentCollectionSkills = InitCollectionSkills();
		}
	}
}
