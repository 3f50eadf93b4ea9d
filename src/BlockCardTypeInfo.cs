/*
 * Maps an owned card and its experience to a level, and then to that level's shape and banType.
 * Level scans the cumulative thresholds from LevelExp up to BlockType.MaxLevel. ShapeType uses the
 * level as an index into the per-card table built by Shapes, clamping to the table's last entry.
 * Nothing in this class changes cardExp after construction.
 */
using System.Collections.Generic;
using Shape = BlockType.ShapeType;

/// <summary>
/// 持っているカード(種類と経験値)。経験値でレベルが上がり、レベルごとに形とフラグが変わる。
/// </summary>
public class BlockCardTypeInfo {

	public BlockType.CardType cardType;
	public int cardExp;

	public BlockCardTypeInfo(BlockType.CardType cardType, int cardExp) {
		this.cardType = cardType;
		this.cardExp = cardExp;
	}

	/// <summary>
	/// そのレベルになる経験値の合計。カードは1枚で経験値1(レベル1)、同じカードを引くたびに1増える。
	/// </summary>
	public static int LevelExp(int level) {
		// Totals are triangular numbers, so level n needs n(n+1)/2; level 4 needs 10. Levels 8 and
		// above need the same 28 as level 7, and levels below 1 need 0.
		switch (level) {
			case 1: return 1;
			case 2: return 3;
			case 3: return 6;
			case 4: return 10;
			case 5: return 15;
			case 6: return 21;
			case 7: return 28;
			default: {
				if (level >= 8) {
					return 28;
				}
				return 0;
			}
		}
	}

	/// <summary>
	/// 1 から BlockType.MaxLevel まで。経験値0(持っていない)はレベル1。
	/// </summary>
	public int Level() {
		// Keeps the highest level whose total is reached. With cardExp 7, level 2 (3) and level 3
		// (6) pass and level 4 (10) fails, so the result is 3. cardExp 0 passes nothing and stays
		// at 1.
		int level = 1;
		int maxLevel = BlockType.MaxLevel(cardType);
		for (int i = 2; i <= maxLevel; i++) {
			if (cardExp >= LevelExp(i)) {
				level = i;
			}
		}
		return level;
	}

	/// <summary>
	/// 今のレベルの形。
	/// </summary>
	public BlockShapeInfo ShapeType() {
		List<BlockShapeInfo> levels = Shapes(cardType);
		// Clamps so that a level beyond the table's length uses its last shape: Straight has six
		// entries, so a level 7 would read index 5.
		return levels[System.Math.Min(Level(), levels.Count) - 1];
	}

	/// <summary>
	/// Short helpers that keep the table below to one line per card.
	/// </summary>
	static BlockShapeInfo S(Shape shape, int banType) {
		return new BlockShapeInfo(shape, banType);
	}

	static List<BlockShapeInfo> L(params BlockShapeInfo[] shapes) {
		return new List<BlockShapeInfo>(shapes);
	}

	// カードごとのレベル1からの形(形の数は MaxLevel と同じ)。
	static List<BlockShapeInfo> Shapes(BlockType.CardType type) {
		// Builds a new list on every call. Entry i is the shape for level i+1, and its banType
		// goes with the shape into BlockType.BlockElements.
		switch (type) {
			case BlockType.CardType.Straight:
				// Example: a Straight card at level 2 yields Straight3 with banType 0, and at
				// level 3 it yields Straight3 with banType 3.
				return L(S(Shape.Straight2, 0), S(Shape.Straight3, 0), S(Shape.Straight3, 3), S(Shape.Straight4, 5), S(Shape.Straight4, 4), S(Shape.Straight5, 1));
			case BlockType.CardType.Kosumi:
				return L(S(Shape.Kosumi2, 0), S(Shape.Kosumi2, 1), S(Shape.Kosumi3, 0), S(Shape.Kosumi3, 3), S(Shape.Kosumi3, 4), S(Shape.Kosumi4, 0), S(Shape.Kosumi5, 1));
			case BlockType.CardType.Keima:
				return L(S(Shape.Keima2, 0), S(Shape.Keima2, 1), S(Shape.Keima4, 0), S(Shape.Keima5, 0), S(Shape.Keima6, 0), S(Shape.Keima7, 0), S(Shape.Keima7, 0));
			case BlockType.CardType.Tobi:
				return L(S(Shape.Tobi2, 1), S(Shape.Tobi2, 0), S(Shape.Tobix3, 0), S(Shape.Tobix3, 1), S(Shape.Tobix4, 1), S(Shape.Tobix5, 0), S(Shape.Tobix6, 0));
			case BlockType.CardType.Akisankaku:
				return L(S(Shape.Deko3, 0), S(Shape.Deko3, 2), S(Shape.Ku3, 3), S(Shape.Ku3, 5), S(Shape.Triangle3, 3), S(Shape.Triangle3, 6), S(Shape.O4, 1));
			case BlockType.CardType.Takefu:
				return L(S(Shape.Takefu3, 0), S(Shape.Takefu3, 1), S(Shape.Takefu4, 0), S(Shape.Takefu4, 1), S(Shape.Takefu6, 1), S(Shape.Takefux6, 0), S(Shape.Takefux6, 1));
			case BlockType.CardType.Mountain:
				return L(S(Shape.Mountain4, 0), S(Shape.Mountain5, 0), S(Shape.Mountain5, 1), S(Shape.Mountain5, 2), S(Shape.Mountain5, 3), S(Shape.Mountain5, 4));
			case BlockType.CardType.ReverseZ:
				return L(S(Shape.RZ4, 0), S(Shape.RZ4, 2), S(Shape.RZ5, 0), S(Shape.RZ6, 1), S(Shape.RZ7, 0), S(Shape.RZ8, 0), S(Shape.RZ9, 0));
			case BlockType.CardType.Z:
				return L(S(Shape.Z4, 0), S(Shape.Z4, 2), S(Shape.Z5, 0), S(Shape.Z6, 1), S(Shape.Z7, 0), S(Shape.Z8, 0), S(Shape.Z9, 0));
			case BlockType.CardType.L:
				return L(S(Shape.L4, 0), S(Shape.L4, 4), S(Shape.L5, 0), S(Shape.L6, 1), S(Shape.L7, 0), S(Shape.L8, 2), S(Shape.L9, 0));
			case BlockType.CardType.ReverseL:
				return L(S(Shape.RL4, 0), S(Shape.RL4, 4), S(Shape.RL5, 0), S(Shape.RL6, 0), S(Shape.RL7, 0), S(Shape.RL8, 2), S(Shape.RL9, 0));
			case BlockType.CardType.Rect:
				return L(S(Shape.O4, 0), S(Shape.O4, 1), S(Shape.Rect6, 1), S(Shape.Rect8, 0), S(Shape.Rect10, 0), S(Shape.Rect12, 0), S(Shape.Rect14, 0));
			case BlockType.CardType.T:
				return L(S(Shape.T5, 0), S(Shape.T6, 0), S(Shape.T7, 0), S(Shape.T8, 0), S(Shape.T8, 1), S(Shape.T9, 0));
			case BlockType.CardType.W:
				return L(S(Shape.W5, 0), S(Shape.W5, 5), S(Shape.W6, 0), S(Shape.W7, 1), S(Shape.W7, 2), S(Shape.W7, 3));
			case BlockType.CardType.Hole:
				return L(S(Shape.U6, 0), S(Shape.Hole7, 0), S(Shape.Hole8, 1), S(Shape.Hole9, 0), S(Shape.Hole10, 0), S(Shape.Hole11, 0));
			case BlockType.CardType.Snake:
				return L(S(Shape.Snake6, 0), S(Shape.Snake7, 0), S(Shape.Snake8, 0), S(Shape.Snake9, 0), S(Shape.Snake10, 0), S(Shape.Snake10, 1));
			case BlockType.CardType.ReverseSnake:
				return L(S(Shape.ReverseSnake6, 0), S(Shape.ReverseSnake7, 0), S(Shape.ReverseSnake8, 0), S(Shape.ReverseSnake9, 0), S(Shape.ReverseSnake10, 0), S(Shape.ReverseSnake10, 1));
			case BlockType.CardType.J:
				return L(S(Shape.J7, 1), S(Shape.J8, 0), S(Shape.J9, 0), S(Shape.J10, 0), S(Shape.J11, 0));
			case BlockType.CardType.ReverseJ:
				return L(S(Shape.ReverseJ7, 1), S(Shape.ReverseJ8, 0), S(Shape.ReverseJ9, 0), S(Shape.ReverseJ10, 0), S(Shape.ReverseJ11, 0));
			case BlockType.CardType.H:
				return L(S(Shape.H7, 0), S(Shape.H8, 0), S(Shape.H9, 0), S(Shape.H10, 0), S(Shape.H11, 0), S(Shape.H12, 0));
			case BlockType.CardType.Plus:
				return L(S(Shape.Deko5, 0), S(Shape.Plus7, 0), S(Shape.Plus8, 0), S(Shape.Plus9, 0), S(Shape.Plus10, 0), S(Shape.Plus11, 0));
			case BlockType.CardType.LargeL:
				return L(S(Shape.LargeL6, 0), S(Shape.LargeL7, 0), S(Shape.LargeL9, 0), S(Shape.L10, 0), S(Shape.L11, 0));
			case BlockType.CardType.ReverseLargeL:
				return L(S(Shape.LargeRL6, 0), S(Shape.LargeRL7, 0), S(Shape.LargeRL9, 0), S(Shape.RL10, 0), S(Shape.RL11, 0));
		}
		// 表にないカードは Deko4
		return L(S(Shape.Deko4, 0));
	}
}
