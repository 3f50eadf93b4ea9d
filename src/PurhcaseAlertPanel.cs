/*
 * Status panel for a store purchase. Show opens it in the in-progress state with both OK buttons
 * hidden. CompletePurchase, FailedPurchase or CanceledPurchase then swaps in the matching message
 * and reveals the OK buttons. Pressing OK runs the action stored by CompletePurchase, if one was
 * given, and closes the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PurhcaseAlertPanel : MonoBehaviour
{
	[SerializeField] private Text onPurchaseText = null;
	[SerializeField] private Text completeText = null;
	[SerializeField] private Text failedText = null;
	[SerializeField] private Text canceledText = null;
	[SerializeField] private Button okButton = null;
	[SerializeField] private Button okButton2 = null;

	private Action okButtonClicked = null;

	public void Show()
	{
		// Clearing the action here means a failed or canceled result, which sets none, does not
		// run an earlier purchase's callback.
		okButtonClicked = null;
		gameObject.SetActive(true);
		onPurchaseText.gameObject.SetActive(true);
		completeText.gameObject.SetActive(false);
		failedText.gameObject.SetActive(false);
		canceledText.gameObject.SetActive(false);
		okButton.gameObject.SetActive(false);
		okButton2.gameObject.SetActive(false);
	}

	public bool IsPossibleOK()
	{
		// OK becomes possible once any result is shown, since each result method activates
		// okButton.
		return okButton.gameObject.activeSelf;
	}

	public void OKButtonClicked()
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();

		// Action
		if (okButtonClicked != null)
		{
			okButtonClicked.Invoke();
		}

		gameObject.SetActive(false);
	}

	public void CompletePurchase(Action okButtonClickedAction = null)
	{
		okButtonClicked = okButtonClickedAction;
		onPurchaseText.gameObject.SetActive(false);
		completeText.gameObject.SetActive(true);
		okButton.gameObject.SetActive(true);
		okButton2.gameObject.SetActive(true);
	}

	public void FailedPurchase()
	{
		onPurchaseText.gameObject.SetActive(false);
		failedText.gameObject.SetActive(true);
		okButton.gameObject.SetActive(true);
		okButton2.gameObject.SetActive(true);
	}

	public void CanceledPurchase()
	{
		onPurchaseText.gameObject.SetActive(false);
		canceledText.gameObject.SetActive(true);
		okButton.gameObject.SetActive(true);
		okButton2.gameObject.SetActive(true);
	}
}
