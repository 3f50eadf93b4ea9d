using UnityEngine;

/// <summary>
/// A page button of the collection footer; its Button calls BlockCollectionFooterPanel.ButtonClicked
/// with the page.
/// </summary>
public class DeckFotterButton : MonoBehaviour
{
}
