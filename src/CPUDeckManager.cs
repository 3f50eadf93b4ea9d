using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The CPU opponent that stands in for a player when a random match finds nobody: a name, a rating
/// near player 1's, and a random deck whose card and skill level follows player 1's rating
/// (or the level set on the debug panel).
/// </summary>
public class CPUDeckManager : MonoBehaviour
{
	private static CPUDeckManager manager;

	public static CPUDeckManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<CPUDeckManager>();
		}
		return manager;
	}

	const int MaxDeckLevel = 5;
	const int RatingRange = 100;
	static readonly string[] cpuNames = { "Sora", "Haru", "Yuki", "Ren", "Mio", "Kai", "Aoi", "Riku" };

	// デバッグ対戦用のレベル（0ならデバッグモードOFF）
	int debugLevel = 0;

	public void SetCPUDeckLevelOnDebugBattle(int level)
	{
		debugLevel = level;
	}

	public void DebugModeOff()
	{
		debugLevel = 0;
	}

	/// <summary>
	/// Level 1 up to rating 1399, then one more for every 400 points, up to 5.
	/// </summary>
	int DeckLevel()
	{
		if (debugLevel > 0) {
			return debugLevel;
		}
		int level = (RatingManager.Instance().GetRating() - 1000) / 400 + 1;
		if (level < 1) {
			return 1;
		}
		return level > MaxDeckLevel ? MaxDeckLevel : level;
	}

	/// <summary>
	/// Eight different card types and one skill (never a Flag skill), drawn anew on every call.
	/// </summary>
	public Deck GetCPUDeck()
	{
		int level = DeckLevel();
		var types = new List<BlockType.CardType>();
		for (int i = 0; i < BlockType.CardTypeNumber(); i++) {
			types.Add((BlockType.CardType)i);
		}

		var deck = new Deck();
		for (int i = 0; i < DeckManager.DeckCardNumber; i++) {
			int index = Random.Range(0, types.Count);
			var type = types[index];
			types.RemoveAt(index);
			int cardLevel = level < BlockType.MaxLevel(type) ? level : BlockType.MaxLevel(type);
			deck.blocks.Add(new BlockCardTypeInfo(type, BlockCardTypeInfo.LevelExp(cardLevel)));
		}
		deck.skill = new Skill(SkillType.GetRandomCPUSkillType(), Skill.LevelExp(level));
		return deck;
	}

	public string GetCPUName()
	{
		return cpuNames[Random.Range(0, cpuNames.Length)];
	}

	// 自分のレーティング ±100
	public int GetCPURating()
	{
		int rating = RatingManager.Instance().GetRating() + Random.Range(-RatingRange, RatingRange + 1);
		return rating < 0 ? 0 : rating;
	}
}
