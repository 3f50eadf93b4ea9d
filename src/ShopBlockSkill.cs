/*
 * Holds one shop entry, a block card or a skill. Its coin price grows linearly with how many times
 * it has been bought.
 */
using UnityEngine;

public class ShopBlockSkill
{
	public int index;
	public bool isBlock;
	public BlockType.CardType 	blockType;
	public SkillType.Type		skillType;
	public int purchasedNumber;
	public const int MaxPurchasedNumber = 1000;
	
	/// <summary>
	/// Index 0 costs 10 per step, index 1 costs 100, and every other index costs 1000. For example,
	/// index 1 with purchasedNumber 2 costs (2+1)*100 = 300.
	/// </summary>
	public int Coin()
	{
		if(index == 0)
		{
			return (purchasedNumber+1 )*10;
		}
		else if(index == 1)
		{
			return (purchasedNumber+1 )*100;
		}
		else
		{
			return (purchasedNumber+1 )*MaxPurchasedNumber;
		}
	}
	

}
