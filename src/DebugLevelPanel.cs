/*
 * Debug buttons that pass their values straight to managers: CPU deck level, coins, rating, and
 * the player's card and skill levels.
 */
using UnityEngine;

public class DebugLevelPanel : MonoBehaviour {

	// CPU難易度変更ボタン
	public void EnemyLevelButtonClicked(int level)
	{
		CPUDeckManager.Instance().SetCPUDeckLevelOnDebugBattle(level);
	}

	// CPU難易度デバッグモードOFFボタン
	public void EnemyLevelOffButtonClicked()
	{
		CPUDeckManager.Instance().DebugModeOff();
	}

	// 自身のレベル変更ボタン
	public void SelfLevelButtonClicked(int level)
	{
		// The level is turned into experience once, then written into the collection entry for
		// every card type.
		int cardExp = BlockCardTypeInfo.LevelExp(level);

		for(int i=0; i < BlockType.CardTypeNumber(); i++)
		{
			BlockType.CardType cardType = (BlockType.CardType)i;
			BlockCardTypeInfo blockCardTypeInfo = BlockCollectionManager.Instance().GetBlock(cardType);
			blockCardTypeInfo.cardExp = cardExp;
			BlockCollectionManager.Instance().SetCollection(blockCardTypeInfo);
		}

		int skillExp = Skill.LevelExp(level);
		// Starts at 1, so the skill type with value 0 is left unchanged.
		for(int i=1; i < SkillType.SkillTypeNumber(); i++)
		{
			SkillType.Type skillType = (SkillType.Type)i;
			Skill skill = SkillCollectionManager.Instance().GetSkill(skillType);
			skill.exp = skillExp;
			SkillCollectionManager.Instance().SetCollection(skill);
		}
	}

	// コイン追加ボタン
	public void AddCoinButtonClicked()
	{
		CoinManager.Instance().AddCoin(1000);
	}

	// レーティング変更ボタン
	// index : 0-9
	public void RatingButtonClicked(int index)
	{
		// Rating is index times 1000, so index 3 sets 3000.
		RatingManager.Instance().SetRating(index * 1000);
	}
}
