/// <summary>
/// Battle items chosen in ItemPanel and their prices in coins.
/// </summary>
public class ItemType
{
	public enum Type
	{
		VisibilityEnemyBlock,	// 相手のブロックを見る (GamePanel の覆いを外す)
		IncreaseSkillNumber,	// スキルの使用回数 +1
		VisibilityNextBlock,	// 自分の次のブロックを見る
	}

	public static int Coin(Type type)
	{
		switch (type)
		{
			case Type.VisibilityEnemyBlock: return 10;
			case Type.IncreaseSkillNumber: return 20;
			case Type.VisibilityNextBlock: return 10;
			default: return 0;
		}
	}
}
