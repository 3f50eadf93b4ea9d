using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The block collection, one page at a time (as many cards as there are card slots). SetIndex
/// shows a page and calls the footer back to redraw its label and arrows. A card's button sends
/// the card to DeckPanel.
/// </summary>
public class BlockCollectionPanel : MonoBehaviour
{
	[SerializeField] private List<Card> cards = null;
	[SerializeField] private BlockCollectionFooterPanel footerPanel = null;
	[SerializeField] private DeckPanel deckPanel = null;

	public void Show()
	{
		footerPanel.Show(PageCount());
		SetIndex(0);
	}

	public void SetIndex(int index)
	{
		var collection = BlockCollectionManager.Instance().GetCollection();
		index = Math.Max(0, Math.Min(index, PageCount() - 1));

		for (int i = 0; i < cards.Count; i++)
		{
			int n = index * cards.Count + i;
			Card card = cards[i];
			card.gameObject.SetActive(n < collection.Count);
			if (n < collection.Count)
			{
				card.index = n;
				card.infoButtonClickedCallBack = CardClicked;
				card.SetType(collection[n]);
				card.NoSelect();
			}
		}

		footerPanel.UpdatePanel(index);
	}

	private void CardClicked(int index)
	{
		deckPanel.CollectionCardSelected(BlockCollectionManager.Instance().GetCollection()[index]);
	}

	private int PageCount()
	{
		int count = BlockCollectionManager.Instance().GetCollection().Count;
		return Math.Max(1, (count + cards.Count - 1) / cards.Count);
	}
}
