/// <summary>
/// Kinds of treasure, named after the rarity steps of the cards (only used in analytics names).
/// </summary>
public class TreasureType
{
	public enum Type
	{
		Normal,
		Rare,
		SuperRare,
	}
}
