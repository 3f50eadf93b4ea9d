using UnityEngine;

/// <summary>
/// Holds the ItemSet chosen in ItemPanel for the next battle; until one is chosen no item is on.
/// </summary>
public class ItemManager : MonoBehaviour
{
	private static ItemManager manager;

	public static ItemManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<ItemManager>();
		}
		return manager;
	}

	ItemSet itemSet = new ItemSet();

	public ItemSet GetItemSet()
	{
		return itemSet;
	}

	public void SetItemSet(ItemSet _itemSet)
	{
		itemSet = _itemSet;
	}
}
