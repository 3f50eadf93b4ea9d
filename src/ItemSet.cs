using System.Collections.Generic;

/// <summary>
/// The items switched on for one battle. A new set has every item off.
/// </summary>
public class ItemSet
{
	List<ItemType.Type> enableItems = new List<ItemType.Type>();

	public bool IsItemEnable(ItemType.Type type)
	{
		return enableItems.Contains(type);
	}

	public void ItemEnable(ItemType.Type type, bool enable)
	{
		enableItems.Remove(type);
		if (enable)
		{
			enableItems.Add(type);
		}
	}

	// 有効なアイテムの合計金額
	public int TotalCoin()
	{
		int total = 0;
		foreach (var type in enableItems)
		{
			total += ItemType.Coin(type);
		}
		return total;
	}
}
