using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one skill (skillType, then Refresh) through SkillShape, with its title and level. Its
/// three buttons pass the skill type as an int to their callbacks.
/// </summary>
public class SkillCard : MonoBehaviour
{
	[SerializeField] private SkillShape skillShape = null;
	[SerializeField] private Text titleText = null;
	[SerializeField] private Text levelText = null;

	public SkillType.Type skillType;
	public Action<int> cardClickedCallback;
	public Action<int> infoButtonClickedCallBack;
	public Action<int> useButtonClickedCallBack;

	public void Refresh()
	{
		skillShape.SetSkillType(skillType);
		skillShape.NoDragType();
		titleText.text = SkillType.SkillTitle(skillType);
		levelText.text = "Lv." + SkillCollectionManager.Instance().GetSkill(skillType).Level();
	}

	public void CardClicked()
	{
		Call(cardClickedCallback);
	}

	public void InfoButtonClicked()
	{
		Call(infoButtonClickedCallBack);
	}

	public void UseButtonClicked()
	{
		Call(useButtonClickedCallBack);
	}

	private void Call(Action<int> callback)
	{
		if (callback != null)
		{
			callback((int)skillType);
		}
	}
}
