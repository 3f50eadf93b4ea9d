using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The deck screen: the battle deck (BattleDeckPanel) and the block collection. A deck card's
/// button selects it and a collection card then takes its place; the skill card's buttons show
/// the skill or put it in the deck. infoText names what was picked.
/// </summary>
public class DeckPanel : MonoBehaviour
{
	[SerializeField] private BattleDeckPanel battleDeckPanel = null;
	[SerializeField] private BlockCollectionPanel blockCollectionPanel = null;
	[SerializeField] private Text infoText = null;

	// 選んでいるデッキのカード。-1 は選んでいない。
	private int selectedIndex = -1;

	public Action<int> blockInfoButtonClickedCallback { get { return BlockInfoButtonClicked; } }
	public Action<int> skillInfoButtonClickedCallback { get { return SkillInfoButtonClicked; } }
	public Action<int> skillUseButtonClickedCallback { get { return SkillUseButtonClicked; } }

	public void Show()
	{
		gameObject.SetActive(true);
		selectedIndex = -1;
		infoText.text = string.Empty;
		battleDeckPanel.Refresh();
		blockCollectionPanel.Show();
	}

	public void BattleDeckSkillSelected()
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();
		SelectCard(-1);
		infoText.text = SkillText(DeckManager.Instance().GetCurrentDeck().skill.type);
	}

	/// <summary>
	/// The card replaces the selected deck card; a card type already in the deck is not added twice.
	/// </summary>
	public void CollectionCardSelected(BlockCardTypeInfo info)
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();
		infoText.text = BlockType.BlockTitle(info.cardType);

		var deck = DeckManager.Instance().GetCurrentDeck();
		if (selectedIndex < 0 || deck.blocks.Exists(b => b.cardType == info.cardType))
		{
			return;
		}
		DeckManager.Instance().ChangeBlock(info, selectedIndex);
		battleDeckPanel.RefreshBlockCard();
		battleDeckPanel.SelectCard(selectedIndex);
	}

	private void BlockInfoButtonClicked(int index)
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();
		SelectCard(index);
		infoText.text = BlockType.BlockTitle(DeckManager.Instance().GetCurrentDeck().blocks[index].cardType);
	}

	private void SkillInfoButtonClicked(int type)
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();
		infoText.text = SkillText((SkillType.Type)type);
	}

	// デッキのスキルをこのスキルにする。
	private void SkillUseButtonClicked(int type)
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();
		DeckManager.Instance().ChangeSkill(SkillCollectionManager.Instance().GetSkill((SkillType.Type)type));
		battleDeckPanel.RefreshSkillCard();
	}

	private void SelectCard(int index)
	{
		selectedIndex = index;
		for (int i = 0; i < DeckManager.DeckCardNumber; i++)
		{
			battleDeckPanel.GetCard(i).NoSelect();
		}
		if (index >= 0)
		{
			battleDeckPanel.SelectCard(index);
		}
	}

	private static string SkillText(SkillType.Type type)
	{
		return SkillType.SkillTitle(type) + "\n" + SkillType.SkillDescription(type);
	}
}
