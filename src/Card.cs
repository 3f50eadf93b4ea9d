using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One block card at its level, with a mark while selected. Its button reports the card's index
/// through infoButtonClickedCallBack.
/// </summary>
public class Card : MonoBehaviour
{
	[SerializeField] private Text titleText = null;
	[SerializeField] private Text levelText = null;
	[SerializeField] private GameObject selectMark = null;

	public int index;
	public Action<int> infoButtonClickedCallBack;

	public void SetType(BlockCardTypeInfo info)
	{
		titleText.text = BlockType.BlockTitle(info.cardType);
		levelText.text = "Lv." + Level(info);
	}

	public void Select()
	{
		selectMark.SetActive(true);
	}

	public void NoSelect()
	{
		selectMark.SetActive(false);
	}

	public void InfoButtonClicked()
	{
		if (infoButtonClickedCallBack != null)
		{
			infoButtonClickedCallBack(index);
		}
	}

	/// <summary>
	/// The highest level whose LevelExp the card's exp has reached (LevelExp is the exp a level
	/// starts at), from 1 up to the card's highest level.
	/// </summary>
	private static int Level(BlockCardTypeInfo info)
	{
		int level = 1;
		int maxLevel = BlockType.MaxLevel(info.cardType);
		for (int i = 2; i <= maxLevel; i++)
		{
			if (info.cardExp >= BlockCardTypeInfo.LevelExp(i))
			{
				level = i;
			}
		}
		return level;
	}
}
