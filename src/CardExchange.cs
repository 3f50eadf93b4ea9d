using UnityEngine;

/// <summary>
/// Marks a deck screen where cards can be exchanged: BattleDeckPanel hands the cards' buttons to
/// DeckPanel only when it has one.
/// </summary>
public class CardExchange : MonoBehaviour
{
}
