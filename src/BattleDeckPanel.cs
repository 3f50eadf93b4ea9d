/*
 * Shows the current deck during battle: block cards fill a fixed list of Card slots, and a single
 * skill card shows the deck's skill, both read from the deck manager after it refreshes. When a
 * deck panel is assigned, each refresh wires the cards' info, use and click callbacks to it;
 * without one, the cards are only drawn.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleDeckPanel : MonoBehaviour
{
	[SerializeField] private List<Card> cardList;

	[SerializeField] private CardExchange cardExchange = null;
	[SerializeField] private SkillCard skillCard = null;

	[SerializeField] private DeckPanel deckPanel;

	/// ////////////////////////////////////////
	//
	//  Refresh
	//

	public void RefreshBlockCard()
	{
		DeckManager.Instance().Refresh();

		Deck deck = DeckManager.Instance().GetCurrentDeck();

		// The loop runs up to the deck's block count, not cardList's, so cardList needs at least
		// as many slots as the deck has blocks.
		for (int i = 0; i < deck.blocks.Count; i++)
		{
			Card card = cardList[i];

			if (deckPanel != null)
			{
				card.infoButtonClickedCallBack = deckPanel.blockInfoButtonClickedCallback;
			}

			card.index = i;
			card.SetType(deck.blocks[i]);
			card.NoSelect();
		}
	}

	public void RefreshSkillCard()
	{
		DeckManager.Instance().Refresh();

		if (deckPanel != null)
		{
			skillCard.cardClickedCallback = (int index) =>
			{
				deckPanel.BattleDeckSkillSelected();
			};
			skillCard.useButtonClickedCallBack = deckPanel.skillUseButtonClickedCallback;
			skillCard.infoButtonClickedCallBack = deckPanel.skillInfoButtonClickedCallback;
		}

		skillCard.skillType = DeckManager.Instance().GetCurrentDeck().skill.type;
		skillCard.Refresh();
	}

	public void Refresh()
	{
		RefreshBlockCard();
		RefreshSkillCard();
	}

	/// /////////////////////////////////////////
	//
	//  index
	//

	public void SelectCard(int index)
	{
		cardList[index].Select();
	}

	public Card GetCard(int index)
	{
		return cardList[index];
	}

}
