/*
 * Shows one skill as an instantiated shape prefab chosen by the skill's shape type. SetSkillType
 * creates currentGroup, and the other setters here do nothing while it is still null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillShape : MonoBehaviour 
{
	/// <summary>
	/// Prefabs indexed by SkillShapeType.Type, so the list needs one entry per shape, in enum
	/// order.
	/// </summary>
	[SerializeField] List<SkillGroup> groups;
	SkillGroup currentGroup;
	public SkillType.Type skillType;


	public void NoDragType()
	{
		if (currentGroup == null) return;

		var dragitem = currentGroup.GetComponent<DragAndDropItem>();
		if (dragitem != null)
			Destroy(dragitem);
	}

	public void SetAlpha(float alpha)
	{
		if (currentGroup != null)
		{
			var images = currentGroup.GetImages();
			foreach (var image in images)
			{
				var color = image.color;
				// Only alpha changes; each image keeps its RGB.
				color.a = alpha;
				image.color = color;
			}
		}
	}

	public SkillGroup GetSkillGroup(SkillType.Type type)
	{
		var shapeType = SkillShapeType.GetShapeType(type);
		return groups[(int)shapeType];
	}

	public void SetNoColor(SkillType.Type type)
	{
		if (currentGroup != null)
		{
			// Passes the stored skillType field on to the group.
			currentGroup.SetNoColor(skillType);
		}
	}

	public void SetDeckSkill()
	{
		if (currentGroup != null)
		{
			currentGroup.SetDragType(DragAndDropItem.DragType.DeckSkill);
		}
	}

	public void SetSkillType(SkillType.Type type)
	{
		if (currentGroup != null)
			Destroy(currentGroup.gameObject);

		skillType = type;
		var shapeType = SkillShapeType.GetShapeType(type);
		var icon = SkillIcon.Instance().GetTexture(type);

		var prefab = groups[(int) shapeType];
		// Replaces any previous group. For example, Fire_Kosumi1 maps to Kosumi1 and is scaled by
		// 0.85 × 1.5 = 1.275.
		currentGroup = Instantiate(prefab, transform);
		currentGroup.gameObject.SetActive(true);
		currentGroup.SetImage(icon);
		currentGroup.transform.localScale = SkillShapeType.ScalingSize(type) * Vector3.one;
		Debug.Log("skilltype : " + type + ", " + currentGroup.transform.localScale);
		currentGroup.parentShape = this;
	}

	public void DragEasier()
	{
	}
}
