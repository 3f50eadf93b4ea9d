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
		levelText.text = "Lv." + info.Level();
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
}
