/*
 * Pages through a block collection. The prev and next buttons move a clamped page index and pass
 * it to the collection panel, and a label shows the index plus one. Show must run first, because
 * it sets the page count the clamps use. UpdatePanel then syncs the index back and shows or hides
 * the arrows so that the first page has no prev and the last page has no next.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BlockCollectionFooterPanel : MonoBehaviour
{
	[SerializeField] private List<DeckFotterButton> buttons = null;
	[SerializeField] private BlockCollectionPanel blockCollectionPanel = null;

	[SerializeField] private Button nextButton = null;
	[SerializeField] private Button prevButton = null;
	[SerializeField] private Text currentText = null;

	private int currentIndex = 0;
	private int pageCount = 0;

	public void NextButtonClicked()
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();

		currentIndex++;
		// Clamps at the last page: with pageCount 3, pressing next on index 2 leaves it at 2.
		if (currentIndex >= pageCount)
		{
			currentIndex = pageCount - 1;
		}

		blockCollectionPanel.SetIndex(currentIndex);
	}

	public void PrevButtonClicked()
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();

		currentIndex--;
		if (currentIndex < 0)
		{
			currentIndex = 0;
		}

		blockCollectionPanel.SetIndex(currentIndex);
	}

	public void UpdatePanel(int index)
	{
		// With fewer than two pages, Show has already hidden the arrows and the label, so nothing
		// here needs updating.
		if (pageCount < 2)
		{
			return;
		}

		currentText.text = (index + 1).ToString();
		currentIndex = index;

		// For pageCount 3: index 0 shows only next, index 1 shows both, and index 2 shows only
		// prev.
		if (currentIndex >= pageCount - 1)
		{
			prevButton.gameObject.SetActive(true);
			nextButton.gameObject.SetActive(false);
		}
		else if (currentIndex <= 0)
		{
			prevButton.gameObject.SetActive(false);
			nextButton.gameObject.SetActive(true);
		}
		else
		{
			prevButton.gameObject.SetActive(true);
			nextButton.gameObject.SetActive(true);
		}
	}

	public void ButtonClicked(int index)
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();
		blockCollectionPanel.SetIndex(index);
	}

	public void Show(int count)
	{
		pageCount = count;

		if (count >= 2)
		{
			nextButton.gameObject.SetActive(true);
			prevButton.gameObject.SetActive(true);
			currentText.gameObject.SetActive(true);
		}
		else
		{
			nextButton.gameObject.SetActive(false);
			prevButton.gameObject.SetActive(false);
			currentText.gameObject.SetActive(false);
		}
	}

	public void SetEnable(int index)
	{
		currentText.text = (index + 1).ToString();
		currentIndex = index;
	}
}
