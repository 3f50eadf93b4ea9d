/*
 * Holds static lookup tables for block cards. Each CardType has a rarity, which sets the number
 * MaxLevel returns and lets GetBlocks group cards, and a localized title. Each ShapeType maps to a
 * list of Block.BlockElement built from integer pairs, and BanIndexes names positions in that list
 * to flag as banned for a given banType. BlockElements(ShapeType, int) builds the list first and
 * then applies BanIndexes by position, so the two tables must agree on the order of the Add calls.
 * The CardType overload turns a card and its cardExp into a shape and banType through
 * BlockCardTypeInfo, then takes the same path.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;

/// <summary>
/// Carries no instance state: every member is static or a nested enum, so callers reach it as
/// BlockType.Member and never need an instance.
/// </summary>
public class BlockType
{
	/// <summary>
	/// Members take implicit ordinals 0 to 22 in declaration order. GetBlocks depends on that,
	/// because it casts each int below CardTypeNumber() back to a CardType. An explicit value or a
	/// gap in the numbering would make it skip a card or produce an unnamed value.
	/// </summary>
	public enum CardType
	{
		Straight,    //直線
		Kosumi,    //小角
    	Keima,    //ケイマ
		Tobi,    //跳び
		Akisankaku,    //空き三角
		Takefu,    //竹符
		Mountain,    //山 
    	ReverseZ,    //Z
        Z,    //S
		L,    //L
		ReverseL,    //J
		Rect,    //矩形
		T,    //T
		W,    //W
		Hole,    //穴
		Snake,    //蛇
        ReverseSnake,    //逆蛇
        J,    //Rの字
        ReverseJ,    //ナの字
		H,    //H
		Plus,    //時プラス
		LargeL,    //大型L
		/// <summary>
		/// Last member, ordinal 22, so CardTypeNumber() returns 23 and the GetBlocks loop ends
		/// after this value.
		/// </summary>
		ReverseLargeL,    //大型ナ
	};

	/// <summary>
	/// BlockRarity gives each CardType exactly one of these three: 10 cards are Normal, 9 Rare and
	/// 4 SuperRare. GetBlocks groups cards by them and MaxLevel turns them into a number.
	/// </summary>
	public enum RarityType
	{
		Normal,
		Rare,
		SuperRare
	};
    /// <summary>
    /// Derives the result from rarity alone through BlockRarity. Kosumi (Normal) gives 7, Straight
    /// (Rare) gives 6 and J (SuperRare) gives 5. The final else also catches a RarityType cast from
    /// an int outside the three members, which likewise gives 5.
    /// </summary>
    public static int MaxLevel(CardType type)
    {
        RarityType rarity = BlockRarity(type);
        if (rarity == RarityType.Normal) {
            return 7;
        }
        else if(rarity == RarityType.Rare)
        {
            return 6;
        }
        else {
            return 5;
        }
    }

    /// <summary>
    /// A plain switch from card to rarity. The trailing return runs only for an int cast to
    /// CardType with no named member, and such a value is treated as Normal. It therefore gets 7
    /// from MaxLevel, while GetBlocks never produces it, since its loop covers only the named
    /// ordinals.
    /// </summary>
    public static RarityType BlockRarity(CardType type)
    {
        switch (type) {
            // A CardType member added without a case here falls through to the Normal return
            // below, so every new card needs an explicit entry to get any other rarity.
            case CardType.Straight:
                return RarityType.Rare;
            case CardType.Kosumi:
                return RarityType.Normal;
            case CardType.Keima:
                return RarityType.Normal;
            case CardType.Tobi:
                return RarityType.Normal;
            case CardType.Akisankaku:
                return RarityType.Normal;
            case CardType.Takefu:
                return RarityType.Normal;
            case CardType.Mountain:
                return RarityType.Rare;
            case CardType.ReverseZ:
                return RarityType.Normal;
            case CardType.Z:
                return RarityType.Normal;
            case CardType.L:
                return RarityType.Normal;
            case CardType.ReverseL:
                return RarityType.Normal;
            case CardType.Rect:
                return RarityType.Normal;
            case CardType.T:
                return RarityType.Rare;
            case CardType.W:
                return RarityType.Rare;
            case CardType.Hole:
                return RarityType.Rare;
            case CardType.Snake:
                return RarityType.Rare;
            case CardType.ReverseSnake:
                return RarityType.Rare;
            case CardType.J:
                return RarityType.SuperRare;
            case CardType.ReverseJ:
                return RarityType.SuperRare;
            case CardType.H:
                return RarityType.Rare;
            case CardType.Plus:
                return RarityType.Rare;
            case CardType.LargeL:
                return RarityType.SuperRare;
            case CardType.ReverseLargeL:
                return RarityType.SuperRare;
        }
        // Fallback for unnamed values only; each of the 23 named members returns from a case
        // above.
        return RarityType.Normal;
    }

    /// <summary>
    /// Scans ordinals 0 up to CardTypeNumber() - 1 and keeps the cards whose BlockRarity equals the
    /// argument, so the result follows declaration order and is a new list on each call. For
    /// example, Rare yields Straight, Mountain, T, W, Hole, Snake, ReverseSnake, H, Plus (9 items),
    /// and SuperRare yields J, ReverseJ, LargeL, ReverseLargeL. A RarityType value that no card
    /// has, such as an int cast outside the enum, gives an empty list.
    /// </summary>
    public static List<CardType> GetBlocks(RarityType rarityType)
    {
        var result = new List<CardType>();
        // Read once into a local before the loop, because CardTypeNumber rebuilds the name array
        // through reflection on every call.
        int number = CardTypeNumber();
        for (int i = 0; i < number; i += 1) {
            // Valid only because CardType has no explicit values: ordinal i is the i-th declared
            // member, so i = 0 is Straight and i = 22 is ReverseLargeL.
            CardType cardType = (CardType)i;
            RarityType rarity = BlockRarity(cardType);
            // Compares members, not numbers, so each card ends up in exactly one of the three
            // rarity lists.
            if(rarity == rarityType)
            {
                result.Add(cardType);
            }
        }
        return result;
    }

	/// <summary>
	/// Returns each card's display name from the I2.Loc ScriptLocalization properties, one per
	/// member. A value outside the enum gets string.Empty, and a new CardType member without a case
	/// here also gets an empty title rather than an error.
	/// </summary>
	public static string BlockTitle(CardType type)
    {
        switch (type){
            case CardType.Straight:
                return ScriptLocalization.BLOCK_TYPE_STRAIGHT;
            case CardType.Kosumi:
                return ScriptLocalization.BLOCK_TYPE_KOSUMI;
            case CardType.Keima:
                return ScriptLocalization.BLOCK_TYPE_KEIMA;
            case CardType.Tobi:
                return ScriptLocalization.BLOCK_TYPE_TOBI;
            case CardType.Akisankaku:
                return ScriptLocalization.BLOCK_TYPE_AKISANKAKU;
            case CardType.Takefu:
                return ScriptLocalization.BLOCK_TYPE_TAKEFU;
            case CardType.Mountain:
                return ScriptLocalization.BLOCK_TYPE_MOUNTAIN;
            case CardType.ReverseZ:
                return ScriptLocalization.BLOCK_TYPE_REVERSEZ;
            case CardType.Z:
                return ScriptLocalization.BLOCK_TYPE_Z;
            case CardType.L:
                return ScriptLocalization.BLOCK_TYPE_L;
            case CardType.ReverseL:
                return ScriptLocalization.BLOCK_TYPE_REVERSE_L;
            case CardType.Rect:
                return ScriptLocalization.BLOCK_TYPE_RECT;
            case CardType.T:
                return ScriptLocalization.BLOCK_TYPE_T;
            case CardType.W:
                return ScriptLocalization.BLOCK_TYPE_W;
            case CardType.Hole:
                return ScriptLocalization.BLOCK_TYPE_HOLE;
            case CardType.Snake:
                return ScriptLocalization.BLOCK_TYPE_SNAKE;
            case CardType.ReverseSnake:
                return ScriptLocalization.BLOCK_TYPE_REVERSE_SNAKE;
            case CardType.J:
                return ScriptLocalization.BLOCK_TYPE_J;
            case CardType.ReverseJ:
                return ScriptLocalization.BLOCK_TYPE_REVERSE_J;
            case CardType.H:
                return ScriptLocalization.BLOCK_TYPE_H;
            case CardType.Plus:
                return ScriptLocalization.BLOCK_TYPE_PLUS;
            case CardType.LargeL:
                return ScriptLocalization.BLOCK_TYPE_LARGE_L;
            case CardType.ReverseLargeL:
                return ScriptLocalization.BLOCK_TYPE_REVERSE_LARGE_L;

        }
        // Reached only for a CardType with no case above; callers receive an empty string, never
        // null.
        return string.Empty;
    }

    /// <summary>
    /// Counts the named CardType members through Enum.GetNames, which gives 23 for the current
    /// list. Duplicate numeric values would still count as separate names, which GetBlocks'
    /// cast-by-ordinal loop assumes never happens.
    /// </summary>
    public static int CardTypeNumber()
    {
        return System.Enum.GetNames(typeof(CardType)).Length;
    }

    /// <summary>
    /// Shape identifiers with implicit ordinals in declaration order: Deko4 is 0, Straight4 is 1,
    /// Z4 is 2, and Hole11, the last of 129 members, is 128. The Convert pair stores shapes as
    /// these ordinals, so inserting or reordering a member changes which shape any earlier int list
    /// decodes to. Each member needs a branch in BlockElements to produce elements, and a
    /// BanIndexes branch for any bans.
    /// </summary>
    public enum ShapeType
    {
        Deko4,    //デコピン
        Straight4, //直線四
        Z4,    //Z四
        RZ4,    //逆Z四
        L4,    //L四
        RL4, //逆L四
        O4,    //O四
        Straight3,  //直線三
        Deko3,    //デコピン三
        W5,    //W五
        OldL5,    //L五
        T5,    //T五
        Straight2,    //直線二
        Boko5,    //ボコ五
        Takefu3,    //竹符
        Tobi2,    //跳び
        Tobi4,    //跳び
        J6,    //J六
        H7,    //H七
        U6,    //U六
        U7,    //U七
        OldT6,    //T六
        Keima2,    //ケイマ
        Kosumi2,    //小角
        Triangle3,    //三角
        Ku3,    //矩
        Kosumi3,    //小角三
        Hasami4,    //狭み
        OldT7,    //T七
        OldL7,   //L七
        Plus7,    //プラス七
        N6,  //ナ六
        Snake6,   //蛇六
        Straight5,    //直線五
        Kosumi4,   //小角四
        Kosumi5,    //小角五
        Keima4,    //ケイマ四
        Keima5,    //ケイマ五
        Tobix3,    //跳三
        Tobix4,    //跳四
        Deko5,    //デコピン五
        Takefu4,    //竹四
        Takefu5,   //竹五
        Takefu6,   //竹六
        Mountain4,   //山四
        Mountain5,    //山五
        Z5,   //Z五
        Z6,  //Z六
        Z7,  //Z七
        RZ5,   //逆Z五
        RZ6,   //逆Z六
        RZ7, //逆Z七
        L5, //L五
        L6, //L六
        L7, //L七
        RL5,  //逆L五
        RL6, //逆L六
        RL7, //逆L七
        Rect6, //矩六
        Rect8, //矩八
        Rect10, //矩十
        T6,   //T六
        T7,  //T七
        T8, //T八
        W6, //W六
        W7, //W七
        Hole7, //穴七
        Hole8, //穴八
        Snake7, //蛇七
        Snake8, //蛇八
        Snake9, //蛇九
        Snake10,    //蛇十
        ReverseSnake6,  //逆蛇六
        ReverseSnake7,  //逆蛇七
        ReverseSnake8,  //逆蛇八
        ReverseSnake9,  //逆蛇九
        ReverseSnake10, //逆蛇十
        J7, //J七
        J8, //J八
        J9, //J九
        ReverseJ6,  //逆J六
        ReverseJ7,  //逆J七
        ReverseJ8,  //逆J八
        ReverseJ9,  //逆J九
        H8, //H八
        H9, //H九
        H10,    //H十
        H11,    //H十一
        Plus8,  //プラス八
        Plus9,  //プラス九
        Plus10, //プラス十
        Plus11, //プラス十一
        L8, //L八
        L9, //L九
        L10,    //L十
        L11,    //L十一
        RL8,    //逆L八
        RL9,    //逆L九
        RL10,   //逆L十
        RL11,   //逆L十一
        LargeL6,    //大L六
        LargeRL6,   //逆大L六
        LargeL7,    //大L七
        LargeRL7,   //逆大L七
        LargeL9,    //大L九
        LargeRL9,   //逆大L九
        Keima6, //ケイマ六
        Keima7, //ケイマ七
        Tobix5, //跳五
        Tobix6, //跳六
        Takefux6,   //竹符六
        Z8, //Z八
        Z9, //Z九
        RZ8,    //逆Z八
        RZ9,    //逆Z九
        Rect12, //矩十二
        Rect14, //矩十四
        Hole9,  //穴九
        Hole10, //穴十
        J10,    //J十
        J11,    //J十一
        ReverseJ10, //逆J十
        ReverseJ11, //逆J十一
        L12,    //L十二
        RL12,   //逆L十二
        H12,    //H十二
        Plus12,     //プラス十二
        T9,     //T九
        /// <summary>
        /// Highest ordinal, 128; Convert(List&lt;int&gt;) turns 129 or more into an unnamed
        /// ShapeType.
        /// </summary>
        Hole11, //穴十一
    };

    /// <summary>
    /// Maps each shape to its ordinal, keeping order and duplicates: Deko4 becomes 0 and Z4 becomes
    /// 2. An empty input gives an empty list, and a null input throws when foreach starts.
    /// </summary>
    public static List<int> Convert(List<ShapeType> blockTypeList)
    {
        var intList = new List<int>();
        foreach(ShapeType elem in blockTypeList)
        {
            // The cast yields the implicit ordinal, which is why the member order of ShapeType is
            // part of the stored format.
            intList.Add((int)elem);
        }
        return intList;
    }

    /// <summary>
    /// Inverse of the other overload: each int is cast back without a range check, so 2 gives Z4,
    /// while 200 gives an unnamed ShapeType. For such a value BlockElements finds no branch and
    /// BanIndexes falls through, so the shape ends up with no elements and no bans.
    /// </summary>
    public static List<ShapeType> Convert(List<int> list)
    {
        var blockTypeList = new List<ShapeType>();
        foreach(int elem in list)
        {
            // No validation here; an out-of-range or negative int passes through as is.
            blockTypeList.Add((ShapeType)elem);
        }
        return blockTypeList;
    }

    /// <summary>
    /// Returns positions, within the list that BlockElements builds for the same shape, of elements
    /// to flag as banned under a banType. Positions follow the Add order in BlockElements, so
    /// reordering either table changes which cell is banned. A shape with no branch, a banType with
    /// no case, and the empty-bodied branches for LargeL9, LargeRL9, Snake8, ReverseSnake8, H9,
    /// H10, Plus9, Plus10, L10 and RL10 all reach the empty list at the end, meaning no bans. Each
    /// call allocates a new list.
    /// </summary>
    public static List<int> BanIndexes(ShapeType blockType, int banType)
    {
        List<int> list;
        // Deko4 elements by position: 0 (-1,1), 1 (0,1), 2 (1,1), 3 (0,0). Worked example: banType
        // 4 gives [1,3], banning (0,1) and (0,0), and banType 5 bans the three cells with second
        // value 1, leaving only (0,0). banTypes 0 to 3 each ban the single cell at that position.
        if(blockType == ShapeType.Deko4) {
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(1);
                    return list;
                case 2:
                    list = new List<int>();
                    list.Add(2);
                    return list;
                case 3:
                    list = new List<int>();
                    list.Add(3);
                    return list;
                case 4:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(3);
                    return list;
                case 5:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    return list;
            }
        }
        else if(blockType == ShapeType.Straight4) {
            // Straight4 positions 0 to 3 are (-1,0), (0,0), (1,0), (2,0). banType 2 bans both
            // ends, (-1,0) and (2,0). banType 3 bans (-1,0) and (1,0). banType 4 bans the first
            // three, leaving (2,0), and banType 5 bans the first two.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(1);
                    return list;
                case 2:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(3);
                    return list;
                case 3:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(2);
                    return list;
                case 4:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    return list;
                case 5:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    return list;
            }
        }
        else if(blockType == ShapeType.Z4 || blockType == ShapeType.RZ4) {
            // Shared by Z4 and RZ4 because both have (0,0) at position 3 and (0,1) at position 1.
            // banType 4 bans (0,0) in either shape. banType 2 bans the two outer cells, (-1,1) and
            // (1,0) for Z4 and (1,1) and (-1,0) for RZ4. banType 3 bans the outer cell at position
            // 0 together with (0,0). banType 5 and above fall through to no bans.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(1);
                    return list;
                case 2:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(2);
                    return list;
                case 3:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(3);
                    return list;
                case 4:
                    list = new List<int>();
                    list.Add(3);
                    return list;
            }
        }
        else if(blockType == ShapeType.L4 || blockType == ShapeType.RL4) {
            // Shared by L4 and RL4, whose lists differ only at position 0, (1,1) against (-1,1).
            // So banType 3 bans mirrored cells and the rest ban identical ones: banType 0 bans
            // (0,-1), 1 bans (0,0), 2 bans (0,1), 4 bans (0,1) and (0,-1), 5 bans position 0 and
            // (0,-1), and 6 bans position 0 and (0,0).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(2);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(3);
                    return list;
                case 2:
                    list = new List<int>();
                    list.Add(1);
                    return list;
                case 3:
                    list = new List<int>();
                    list.Add(0);
                    return list;
                case 4:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(2);
                    return list;
                case 5:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(2);
                    return list;
                case 6:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(3);
                    return list;
            }
        }
        else if(blockType == ShapeType.O4) {
            // O4 positions: 0 (0,0), 1 (0,1), 2 (1,1), 3 (1,0). banType 0 bans (0,1), banType 1
            // bans the diagonal pair (0,1) and (1,0), and banType 2 bans (0,0). banType 3 and
            // above give no bans.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(1);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(3);
                    return list;
                case 2:
                    list = new List<int>();
                    list.Add(0);
                    return list;
            }
        }
        else if(blockType == ShapeType.Straight3) {
            // Straight3 positions: 0 (-1,0), 1 (0,0), 2 (1,0). banType 1 bans only the middle,
            // banType 2 both ends, banType 3 the first two, and banType 4 all three.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(1);
                    return list;
                case 2:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(2);
                    return list;
                case 3:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    return list;
                case 4:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    return list;
            }
        }
        else if(blockType == ShapeType.Deko3) {
            // Deko3 positions: 0 (0,0), 1 (0,1), 2 (1,1). banType 2 bans (0,0) and (1,1), leaving
            // the corner (0,1), and banType 3 leaves only (1,1). No case bans all three.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(1);
                    return list;
                case 2:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(2);
                    return list;
                case 3:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    return list;
            }
        }
        else if(blockType == ShapeType.Straight2) {
            // Straight2 lists (1,0) before (0,0), so banType 0 bans position 1, which is (0,0);
            // banType 1 bans both cells.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(1);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    return list;
            }
        }
        else if(blockType == ShapeType.W5) {
            // W5 positions: 0 (-1,1), 1 (0,0), 2 (1,0), 3 (1,-1), 4 (0,1). banType 1 bans (0,1),
            // and banTypes 2 to 4 ban (0,0), (1,0) and (1,-1) in turn. banTypes 5 to 7 pair (-1,1)
            // with (1,-1), (0,0) and (1,0). This case table is identical to OldL5's, though the
            // cells differ.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(4);
                    return list;
                case 2:
                    list = new List<int>();
                    list.Add(1);
                    return list;
                case 3:
                    list = new List<int>();
                    list.Add(2);
                    return list;
                case 4:
                    list = new List<int>();
                    list.Add(3);
                    return list;
                case 5:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(3);
                    return list;
                case 6:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    return list;
                case 7:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(2);
                    return list;
            }
        }
        else if(blockType == ShapeType.OldL5) {
            // OldL5 positions: 0 (-2,0), 1 (0,0), 2 (0,-1), 3 (0,-2), 4 (-1,0). With the same
            // eight cases as W5, banType 5 bans the two ends, (-2,0) and (0,-2), and banType 1
            // bans (-1,0).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(4);
                    return list;
                case 2:
                    list = new List<int>();
                    list.Add(1);
                    return list;
                case 3:
                    list = new List<int>();
                    list.Add(2);
                    return list;
                case 4:
                    list = new List<int>();
                    list.Add(3);
                    return list;
                case 5:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(3);
                    return list;
                case 6:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    return list;
                case 7:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(2);
                    return list;
            }
        }
        else if(blockType == ShapeType.T5) {
            // T5 has a single case: banType 0 bans position 4, (0,-1), and every other banType
            // gives no bans.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(4);
                    return list;
            }
        }
        else if(blockType == ShapeType.Boko5) {
            // Boko5 positions run (-1,-1), (-1,0), (0,0), (1,0), (1,-1). Each banType n bans the
            // single position (n+1) mod 5, so banType 1 bans (0,0) and banType 4 wraps round to
            // (-1,-1).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(1);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(2);
                    return list;
                case 2:
                    list = new List<int>();
                    list.Add(3);
                    return list;
                case 3:
                    list = new List<int>();
                    list.Add(4);
                    return list;
                case 4:
                    list = new List<int>();
                    list.Add(0);
                    return list;
            }
        }
        else if(blockType == ShapeType.Takefu3) {
            // Takefu3 positions: 0 (-1,0), 1 (1,0), 2 (1,-1). banType 0 bans (-1,0), and banType 1
            // also bans (1,0), leaving (1,-1).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    return list;
            }
        }
        else if(blockType == ShapeType.Tobi2) {
            // Unlike Keima2 and Kosumi2, banType 0 here bans both cells, (0,0) and (2,0), while
            // banType 1 bans only (0,0).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(0);
                    return list;
            }
        }
        else if(blockType == ShapeType.Keima2) {
            // Keima2 positions: 0 (0,0), 1 (1,-2). banType 0 bans (0,0) and banType 1 bans both.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    return list;
            }
        }
        else if(blockType == ShapeType.Kosumi2) {
            // Same pattern as Keima2 over (0,0) and (1,-1).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    return list;
            }
        }
        else if(blockType == ShapeType.Triangle3) {
            // Triangle3 positions: 0 (0,0), 1 (2,-1), 2 (2,1). banTypes 0 to 6 cover all seven
            // non-empty subsets: single cells at positions 1, 2, 0, then pairs leaving 0, 1 and 2
            // unbanned in turn, then all three.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(1);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(2);
                    return list;
                case 2:
                    list = new List<int>();
                    list.Add(0);
                    return list;
                case 3:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(2);
                    return list;
                case 4:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(2);
                    return list;
                case 5:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    return list;
                case 6:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    return list;
            }
        }
        else if(blockType == ShapeType.Ku3) {
            // Ku3 positions: 0 (0,0), 1 (1,1), 2 (-1,1). Cases 0 to 5 match Triangle3's, but there
            // is no case that bans all three, so banType 6 gives no bans here.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(1);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(2);
                    return list;
                case 2:
                    list = new List<int>();
                    list.Add(0);
                    return list;
                case 3:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(2);
                    return list;
                case 4:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(2);
                    return list;
                case 5:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    return list;
            }
        }
        else if(blockType == ShapeType.Kosumi3) {
            // Kosumi3 positions: 0 (0,0), 1 (1,-1), 2 (-1,1). banType 0 bans (1,-1), banType 1
            // bans (0,0), banType 2 bans (0,0) and (-1,1), banType 3 bans both ends of the
            // diagonal, and banType 4 bans all three.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(1);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(0);
                    return list;
                case 2:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(2);
                    return list;
                case 3:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(2);
                    return list;
                case 4:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    return list;
            }
        }
        else if(blockType == ShapeType.Hasami4) {
            // Hasami4 has one case: banType 0 bans position 2, which is (2,0).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(2);
                    return list;
            }
        }
        else if(blockType == ShapeType.Straight5) {
            // Straight5 runs -2 to 2 along the first value, so these cases ban from the negative
            // end: banType 0 bans (-2,0) to (0,0), banType 1 adds (1,0), and banType 2 bans all
            // five.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    list.Add(3);
                    return list;
                case 2:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    list.Add(3);
                    list.Add(4);
                    return list;
            }
        }
        else if(blockType == ShapeType.Kosumi4) {
            // Kosumi4 bans positions 0 to 2, (-1,1), (0,0) and (1,-1), leaving (2,-2).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    return list;
            }
        }
        else if(blockType == ShapeType.Kosumi5) {
            // Same growing prefixes as Straight5, over the diagonal from (-2,2) to (2,-2).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    list.Add(3);
                    return list;
                case 2:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    list.Add(3);
                    list.Add(4);
                    return list;
            }
        }
        else if(blockType == ShapeType.Keima4) {
            // Bans all four Keima4 cells; no other banType has a case.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    list.Add(3);
                    return list;
            }
        }
        else if(blockType == ShapeType.Keima5) {
            // Bans all five Keima5 cells for banType 0.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    list.Add(3);
                    list.Add(4);
                    return list;
            }
        }
        else if(blockType == ShapeType.Tobix3) {
            // Tobix3 positions: 0 (-1,-1), 1 (-1,1), 2 (1,-1). banType 0 leaves (1,-1), and
            // banType 1 bans all three.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    return list;
            }
        }
        else if(blockType == ShapeType.Tobix4) {
            // banType 0 bans three corners, leaving (1,1) at position 3, and banType 1 bans all
            // four.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    list.Add(3);
                    return list;
            }
        }
        else if(blockType == ShapeType.Deko5) {
            // Deko5 positions: 0 (-1,0), 1 (0,0), 2 (1,0), 3 (0,-1), 4 (0,1). banType 0 bans (0,0)
            // and (0,-1), and banType 1 bans the whole column of three. banType 2 bans the row of
            // three, banType 3 leaves only (0,1), and banType 4 bans everything.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(3);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(3);
                    list.Add(4);
                    return list;
                case 2:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    return list;
                case 3:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    list.Add(3);
                    return list;
                case 4:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    list.Add(3);
                    list.Add(4);
                    return list;
            }
        }
        else if(blockType == ShapeType.Takefu4) {
            // Takefu4 positions: 0 (-1,0), 1 (-1,1), 2 (1,0), 3 (1,1). banType 0 bans both cells
            // with second value 1, banType 1 leaves only (-1,0), and banType 2 bans all four.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(3);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(2);
                    list.Add(3);
                    return list;
                case 2:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    list.Add(3);
                    return list;
            }
        }
        else if(blockType == ShapeType.Takefu5) {
            // One case: (-1,1) and (1,0) at positions 1 and 2.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(2);
                    return list;
            }
        }
        else if(blockType == ShapeType.Takefu6) {
            // Takefu6 positions 0 to 5 are (-1,-1), (-1,0), (-1,1), (1,-1), (1,0), (1,1). banType
            // 0 bans (-1,1) and (1,0), and banType 1 also bans (-1,-1).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(2);
                    list.Add(4);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(2);
                    list.Add(4);
                    return list;
            }
        }
        else if(blockType == ShapeType.Mountain4) {
            // One case: position 0, (0,-1).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    return list;
            }
        }
        else if(blockType == ShapeType.Mountain5) {
            // banType n bans the first n+1 positions, so banType 0 bans (0,-1) and banType 4 bans
            // all five.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    return list;
                case 2:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    return list;
                case 3:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    list.Add(3);
                    return list;
                case 4:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    list.Add(3);
                    list.Add(4);
                    return list;
            }
        }
        else if(blockType == ShapeType.Z5) {
            // Position 3 is (0,0) because Z5 keeps Z4's first four pairs.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(3);
                    return list;
            }
        }
        else if(blockType == ShapeType.Z6) {
            // banType 0 bans (0,0). banType 1 adds position 1, (0,1).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(3);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(3);
                    return list;
            }
        }
        else if(blockType == ShapeType.Z7) {
            // Same two cells as Z6's banType 1, (0,1) and (0,0).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(3);
                    return list;
            }
        }
        else if(blockType == ShapeType.RZ5) {
            // RZ5 also has (0,0) at position 3, so this bans it.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(3);
                    return list;
            }
        }
        else if(blockType == ShapeType.RZ6) {
            // In RZ shapes from RZ5 on, (0,1) sits at position 0 rather than 1, so banType 1 uses
            // [0,3] to ban the same two cells that Z6 bans with [1,3].
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(3);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(3);
                    return list;
            }
        }
        else if(blockType == ShapeType.RZ7) {
            // (0,1) and (0,0), as RZ6's banType 1.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(3);
                    return list;
            }
        }
        else if(blockType == ShapeType.L5) {
            // Position 1 of L5 is (0,1).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(1);
                    return list;
            }
        }
        else if(blockType == ShapeType.L6) {
            // banType 1 adds position 5, the appended (2,1).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(1);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(5);
                    return list;
            }
        }
        else if(blockType == ShapeType.L7) {
            // Positions 1 and 5 of L7 are (0,2) and (2,2), not L6's (0,1) and (2,1), because L7 is
            // not an extension of L6.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(5);
                    return list;
                case 1:
                    // An explicit empty list, so banType 1 gives no bans; this matches what the
                    // fallthrough would return.
                    return new List<int>();
            }
        }
        else if(blockType == ShapeType.L8) {
            // L8 keeps L7's order, so [1,5] again means (0,2) and (2,2), and banType 2 adds
            // position 2, (0,0). Its banType 0 has no bans, so its cases are shifted by one
            // against L7's.
            switch (banType) {
                case 0:
                    return new List<int>();
                case 1:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(5);
                    return list;
                case 2:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(5);
                    list.Add(2);
                    return list;
            }
        }
        else if(blockType == ShapeType.LargeL9) {}
        else if(blockType == ShapeType.RL5) {
            // Position 1 of RL5 is (0,1), as in L5.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(1);
                    return list;
            }
        }
        else if(blockType == ShapeType.RL6) {
            // banType 1 adds position 5, which for RL6 is (-2,1).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(1);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(5);
                    return list;
            }
        }
        else if(blockType == ShapeType.RL7) {
            // Mirrors L7: [1,5] bans (0,2) and (-2,2), and banType 1 has no bans.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(5);
                    return list;
                case 1:
                    return new List<int>();
            }
        }
        else if(blockType == ShapeType.RL8) {
            // Mirrors L8: no bans, then (0,2) and (-2,2), then those two plus (0,0).
            switch (banType) {
                case 0:
                    return new List<int>();
                case 1:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(5);
                    return list;
                case 2:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(5);
                    list.Add(2);
                    return list;
            }
        }
        else if(blockType == ShapeType.LargeRL9) {}
        else if(blockType == ShapeType.Rect6) {
            // Rect6 positions: 0 (0,0), 1 (0,1), 2 (1,1), 3 (1,0). banType 0 bans (0,0), and
            // banType 1 adds (1,0).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(3);
                    return list;
            }
        }
        else if(blockType == ShapeType.Rect8) {
            // Rect8 keeps Rect6's first six pairs, so [0,3] is again (0,0) and (1,0).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(3);
                    return list;
            }
        }
        else if(blockType == ShapeType.Rect10) {
            // Same cells as Rect8, (0,0) and (1,0).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(3);
                    return list;
            }
        }
        else if(blockType == ShapeType.T6) {
            // Position 4 is (0,-1) in T5 to T8.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(4);
                    return list;
            }
        }
        else if(blockType == ShapeType.T7) {
            // (0,-1), as in T6.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(4);
                    return list;
            }
        }
        else if(blockType == ShapeType.T8) {
            // banType 1 adds position 5, the (0,2) that T6 appended.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(4);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(4);
                    list.Add(5);
                    return list;
            }
        }
        else if(blockType == ShapeType.W6) {
            // Position 1 is (0,0) in W5 to W7.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(1);
                    return list;
            }
        }
        else if(blockType == ShapeType.W7) {
            // banTypes 0 to 2 build up (0,0), (-2,1) and (1,-2). banType 3 instead bans (1,0),
            // (0,1), (-2,1) and (1,-2), leaving (-1,1), (0,0) and (1,-1).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(1);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(5);
                    return list;
                case 2:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(5);
                    list.Add(6);
                    return list;
                case 3:
                    list = new List<int>();
                    list.Add(2);
                    list.Add(4);
                    list.Add(5);
                    list.Add(6);
                    return list;
            }
        }
        else if(blockType == ShapeType.U6) {
            // U6 position 2 is (0,0).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(2);
                    return list;
            }
        }
        else if(blockType == ShapeType.Hole7) {
            // Hole7 position 2 is (0,0).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(2);
                    return list;
            }
        }
        else if(blockType == ShapeType.Hole8) {
            // banType 1 adds position 7, which is (2,0) in Hole8.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(2);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(2);
                    list.Add(7);
                    return list;
            }
        }
        else if(blockType == ShapeType.Snake8) {}
        else if(blockType == ShapeType.Snake9) {
            // Snake9 position 7 is (3,-1), the pair Snake8 appended.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(7);
                    return list;
            }
        }
        else if(blockType == ShapeType.Snake10) {
            // Snake10 position 7 is (3,-2). banType 1 adds position 1, (1,-2).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(7);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(7);
                    return list;
            }
        }
        else if(blockType == ShapeType.ReverseSnake8) {}
        else if(blockType == ShapeType.ReverseSnake9) {
            // ReverseSnake9 position 7 is (-3,-1), the mirror of Snake9's.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(7);
                    return list;
            }
        }
        else if(blockType == ShapeType.ReverseSnake10) {
            // Mirrors Snake10: (-3,-2), then also (-1,-2).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(7);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(7);
                    return list;
            }
        }
        else if(blockType == ShapeType.J7) {
            // banType 0 gives no bans, and banType 1 bans position 0, (-2,0).
            switch (banType) {
                case 0:
                    return new List<int>();
                case 1:
                    list = new List<int>();
                    list.Add(0);
                    return list;
            }
        }
        else if(blockType == ShapeType.J8) {
            // Position 0, (-2,0).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    return list;
            }
        }
        else if(blockType == ShapeType.J9) {
            // Position 0 of J9 is (-2,1).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    return list;
            }
        }
        else if(blockType == ShapeType.ReverseJ7) {
            // Mirrors J7: no bans, then (2,0).
            switch (banType) {
                case 0:
                    return new List<int>();
                case 1:
                    list = new List<int>();
                    list.Add(0);
                    return list;
            }
        }
        else if(blockType == ShapeType.ReverseJ8) {
            // Position 0, (2,0).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    return list;
            }
        }
        else if(blockType == ShapeType.ReverseJ9) {
            // Position 0, (2,1).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    return list;
            }
        }
        else if(blockType == ShapeType.H9) {}
        else if(blockType == ShapeType.H10) {}
        else if(blockType == ShapeType.H11) {
            // banType 0 returns an empty list explicitly, and other banTypes reach the same result
            // through the fallthrough, so H11 never has bans.
            switch (banType) {
                case 0:
                    return new List<int>();
            }
        }
        else if(blockType == ShapeType.Plus9) {}
        else if(blockType == ShapeType.Plus10) {}
        else if(blockType == ShapeType.Plus11) {
            // Same as H11: no bans for any banType.
            switch (banType) {
                case 0:
                    return new List<int>();
            }
        }
        else if(blockType == ShapeType.L9) {
            // L9 position 1 is (-1,2).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(1);
                    return list;
            }
        }
        else if(blockType == ShapeType.L10) {}
        else if(blockType == ShapeType.L11) {
            // No bans for any banType.
            switch (banType) {
                case 0:
                    return new List<int>();
            }
        }
        else if(blockType == ShapeType.RL9) {
            // RL9 position 1 is (1,2).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(1);
                    return list;
            }
        }
        else if(blockType == ShapeType.RL10) {}
        else if(blockType == ShapeType.RL11) {
            // No bans for any banType.
            switch (banType) {
                case 0:
                    return new List<int>();
            }
        }
        else if(blockType == ShapeType.Keima6) {
            // Bans all six Keima6 cells.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    list.Add(3);
                    list.Add(4);
                    list.Add(5);
                    return list;
            }
        }
        else if(blockType == ShapeType.Keima7) {
            // Bans all seven Keima7 cells.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    list.Add(3);
                    list.Add(4);
                    list.Add(5);
                    list.Add(6);
                    return list;
            }
        }
        else if(blockType == ShapeType.Tobix5) {
            // Bans all five Tobix5 cells.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    list.Add(3);
                    list.Add(4);
                    return list;
            }
        }
        else if(blockType == ShapeType.Tobix6) {
            // Bans all six Tobix6 cells.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    list.Add(3);
                    list.Add(4);
                    list.Add(5);
                    return list;
            }
        }
        else if(blockType == ShapeType.Takefux6) {
            // Takefux6 position 4 is (2,0), the only cell banType 0 leaves; banType 1 bans all
            // six.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    list.Add(3);
                    list.Add(5);
                    return list;
                case 1:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(1);
                    list.Add(2);
                    list.Add(3);
                    list.Add(4);
                    list.Add(5);
                    return list;
            }
        }
        else if(blockType == ShapeType.Z8) {
            // (0,1) and (0,0), positions kept from Z4.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(3);
                    return list;
            }
        }
        else if(blockType == ShapeType.Z9) {
            // Same two cells as Z8.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(1);
                    list.Add(3);
                    return list;
            }
        }
        else if(blockType == ShapeType.RZ8) {
            // (0,1) and (0,0) in RZ order.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(3);
                    return list;
            }
        }
        else if(blockType == ShapeType.RZ9) {
            // Same two cells as RZ8.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(3);
                    return list;
            }
        }
        else if(blockType == ShapeType.Rect12) {
            // (0,0) and (1,0), positions kept from O4 and Rect6.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(3);
                    return list;
            }
        }
        else if(blockType == ShapeType.Rect14) {
            // (0,0) and (1,0) again.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    list.Add(3);
                    return list;
            }
        }
        else if(blockType == ShapeType.Hole9) {
            // Hole9 position 2 is (0,0).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(2);
                    return list;
            }
        }
        else if(blockType == ShapeType.Hole10) {
            // Hole10 position 2 is (0,0).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(2);
                    return list;
            }
        }
        else if(blockType == ShapeType.J10) {
            // J10 position 0 is (-2,1).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    return list;
            }
        }
        else if(blockType == ShapeType.J11) {
            // J11 position 0 is (-2,2).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    return list;
            }
        }
        else if(blockType == ShapeType.ReverseJ10) {
            // ReverseJ10 position 0 is (2,1).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    return list;
            }
        }
        else if(blockType == ShapeType.ReverseJ11) {
            // ReverseJ11 position 0 is (2,2).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(0);
                    return list;
            }
        }
        else if(blockType == ShapeType.L12) {
            // No bans for any banType.
            switch (banType) {
                case 0:
                    return new List<int>();
            }
        }
        else if(blockType == ShapeType.RL12) {
            // No bans for any banType.
            switch (banType) {
                case 0:
                    return new List<int>();
            }
        }
        else if(blockType == ShapeType.H12) {
            // No bans for any banType.
            switch (banType) {
                case 0:
                    return new List<int>();
            }
        }
        else if(blockType == ShapeType.Plus12) {
            // No bans for any banType.
            switch (banType) {
                case 0:
                    return new List<int>();
            }
        }
        else if(blockType == ShapeType.T9) {
            // In T9, positions 4 and 5 are (0,-2) and (0,2), not T8's (0,-1) and (0,2), because T9
            // lists its pairs in a different order.
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(4);
                    list.Add(5);
                    return list;
            }
        }
        else if(blockType == ShapeType.Hole11) {
            // Hole11 position 2 is (0,0).
            switch (banType) {
                case 0:
                    list = new List<int>();
                    list.Add(2);
                    return list;
            }
        }

        // Reached when no branch returned. That covers shapes without a branch (for example Tobi4
        // or H8), the empty-bodied branches, and any banType with no case, such as banType 3 for
        // O4. Callers get an empty list, never null.
        return new List<int>();
    }
    
    //ブロックの要素を取得する
    public static List<Block.BlockElement> BlockElements(CardType type, int cardExp)
    {
        // Resolves the card and its cardExp to a shape and banType through
        // BlockCardTypeInfo.ShapeType(). This method only forwards that result's blockType and
        // banType.
        var blockCardTypeInfo = new BlockCardTypeInfo(type, cardExp);
        var blockShapeInfo = blockCardTypeInfo.ShapeType();
        // Same result as calling the ShapeType overload with the resolved pair directly.
        return BlockElements(blockShapeInfo.blockType, blockShapeInfo.banType);
    }

    /// <summary>
    /// Builds one Block.BlockElement per integer pair, in Add order, then sets isBan at the
    /// positions BanIndexes returns. Setting isBan through the list indexer compiles only because
    /// BlockElement is a reference type, so the flag changes the element held in the list. An
    /// unknown shape returns an empty list. A ban index at or beyond the element count throws, so a
    /// new shape's BanIndexes entries must stay below its element count.
    /// </summary>
    public static List<Block.BlockElement> BlockElements(ShapeType type, int banType)
    {
        // A new list and new element objects on every call, so setting isBan below cannot affect
        // lists returned earlier.
        var elements = new List<Block.BlockElement>();

        // Four elements, positions 0 to 3. The three pairs with second value 1 come first and
        // (0,0) last, which is what Deko4's BanIndexes cases count on.
        if(type == ShapeType.Deko4)
        {
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(0, 0));
        }else if(type == ShapeType.Straight4)
        {
            // Ascending first values -1 to 2 with second value 0; the first three pairs repeat
            // Straight3's in the same order.
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(2, 0));
        }else if(type == ShapeType.Z4)
        {
            // Z4 and RZ4 share one BanIndexes table, so (0,1) must stay at position 1 and (0,0) at
            // position 3 in both. Z5 to Z9 begin with these same four pairs.
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(0, 0));
        }else if(type == ShapeType.RZ4)
        {
            // Z4 with the first value negated, pair for pair. RZ5 and later instead start with
            // (0,1), (1,1).
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(0, 0));
        }else if(type == ShapeType.L4)
        {
            // Differs from RL4 only at position 0, so their shared BanIndexes cases ban mirrored
            // cells. L5 and L6 extend this list.
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, 0));
        }else if(type == ShapeType.RL4)
        {
            // L4 with position 0 mirrored to (-1,1). RL5 and RL6 extend this list.
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, 0));
        }else if(type == ShapeType.O4)
        {
            // The square of first and second values 0 and 1. Rect6 to Rect14 begin with these four
            // pairs in this order.
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(1, 0));
        }else if(type == ShapeType.Straight3)
        {
            // Three in a row, with (0,0) at position 1.
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, 0));
        }else if(type == ShapeType.Deko3)
        {
            // (0,0), (0,1), (1,1): an L of three around (0,1).
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, 1));
        }else if(type == ShapeType.Straight2)
        {            
            // (1,0) comes before (0,0), so position 1 is (0,0).
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(0, 0));
        }else if(type == ShapeType.W5)
        {
            // W6 appends (-2,1) and W7 then (1,-2), so positions 0 to 4 mean the same cells in all
            // three W shapes.
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(0, 1));
        }else if(type == ShapeType.OldL5)
        {
            // (-2,0) and (0,0) first, then (0,-1), (0,-2), and finally (-1,0) at position 4.
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, -2));
            elements.Add(new Block.BlockElement(-1, 0));
        }else if(type == ShapeType.T5)
        {
            // (0,-1) at position 4. T6, T7 and T8 keep these five pairs in front, so position 4
            // stays (0,-1) in them.
            elements.Add(new Block.BlockElement(-1, -1));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(0, -1));
        }else if(type == ShapeType.Boko5)
        {
            // Pairs listed in connected order from (-1,-1) to (1,-1), so Boko5's rotating single
            // ban steps along this sequence.
            elements.Add(new Block.BlockElement(-1, -1));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(1, -1));
        }else if(type == ShapeType.Takefu3)
        {
            // Three pairs without (0,0): (-1,0), (1,0) and (1,-1).
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(1, -1));
        }else if(type == ShapeType.Tobi2)
        {
            // Two pairs with a gap at first value 1.
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(2, 0));
        }else if(type == ShapeType.Tobi4)
        {
            // (0,0) plus a column of three at first value 2. BanIndexes has no branch for Tobi4,
            // so none of these is banned.
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(2, -1));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(2, 1));
        } else if(type == ShapeType.J6)
        {
            // Four pairs, none of them (0,0). BanIndexes has no J6 branch, so none is banned.
            elements.Add(new Block.BlockElement(-2, -1));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, -2));
        }else if(type == ShapeType.H7)
        {
            // (0,0) between two columns of three at first values 1 and -1. No BanIndexes branch.
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(-1, -1));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(-1, 1));
        }else if(type == ShapeType.U6)
        {
            // Six pairs with (0,0) at position 2, the cell U6's BanIndexes case bans.
            elements.Add(new Block.BlockElement(-1, -1));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(2, -1));
        }else if(type == ShapeType.U7)
        {
            // (0,0) plus columns of three at first values 1 and -1, second values -2 to 0. No
            // BanIndexes branch.
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, -2));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(-1, -2));
            elements.Add(new Block.BlockElement(-1, -1));
            elements.Add(new Block.BlockElement(-1, 0));
        }else if(type == ShapeType.OldT6)
        {
            // A column from (0,-1) to (0,2), with (-1,2) and (1,2) beside (0,2). No BanIndexes
            // branch.
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(-1, 2));
            elements.Add(new Block.BlockElement(1, 2));
        }else if(type == ShapeType.Keima2)
        {
            // Two pairs, (0,0) and (1,-2).
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, -2));
        }else if(type == ShapeType.Kosumi2)
        {
            // Two pairs one step apart in each value.
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, -1));
        }else if(type == ShapeType.Triangle3)
        {
            // (0,0) and two pairs at first value 2, second values -1 and 1.
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(2, -1));
            elements.Add(new Block.BlockElement(2, 1));
        }else if(type == ShapeType.Ku3)
        {
            // (0,0) with (1,1) and (-1,1).
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(-1, 1));
        }else if(type == ShapeType.Kosumi3)
        {
            // The diagonal (-1,1) to (1,-1), listed with (0,0) first, then (1,-1), then (-1,1).
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(-1, 1));
        }else if(type == ShapeType.Hasami4)
        {
            // Columns of two at first values 0 and 2; position 2 is (2,0).
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(2, -1));
        }else if(type == ShapeType.OldT7)
        {
            // (0,0), (0,-1), (0,-2), then (-1,0), (-2,0), (1,0), (2,0). No BanIndexes branch.
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, -2));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(2, 0));
        }else if(type == ShapeType.OldL7)
        {
            
            // (0,0) to (0,-2), then first values -1 to -4 with second value 0: seven elements,
            // none banned.
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, -2));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(-3, 0));
            elements.Add(new Block.BlockElement(-4, 0));
        }else if(type == ShapeType.Plus7)
        {
            // A row from -2 to 2 plus (0,-1) and (0,1). Plus8 to Plus12 keep these seven in front
            // and append one pair each.
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, 1));
        }else if(type == ShapeType.N6)
        {
            // Row (-1,0) to (2,0) with (2,-1) and (-1,1) attached. No BanIndexes branch.
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(2, -1));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(-1, 1));
        }else if(type == ShapeType.Snake6)
        {
            // Six pairs. ReverseSnake6 is this list with the first value negated.
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(-2, 1));
        }else if(type == ShapeType.Straight5)
        {
            // Ascending from -2 to 2, so Straight5's BanIndexes prefixes ban from the negative
            // end.
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(2, 0));
        }else if(type == ShapeType.Kosumi4)
        {
            // The diagonal from (-1,1) to (2,-2) in order, so banning positions 0 to 2 leaves
            // (2,-2).
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(2, -2));
        }else if(type == ShapeType.Kosumi5)
        {
            // The diagonal from (-2,2) to (2,-2) in order.
            elements.Add(new Block.BlockElement(-2, 2));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(2, -2));
        }else if(type == ShapeType.Keima4)
        {
            // Keima5 adds (2,0), Keima6 then (-2,-2), and Keima7 (2,-2), each keeping the earlier
            // pairs in front.
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(-2, 0));
        }else if(type == ShapeType.Keima5)
        {
            // Keima4 plus (2,0), symmetric in the first value.
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(2, 0));
        }else if(type == ShapeType.Tobix3)
        {
            // Three of the four corners (±1,±1); (1,1) is absent here and is appended by Tobix4 as
            // position 3.
            elements.Add(new Block.BlockElement(-1, -1));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(1, -1));
        }else if(type == ShapeType.Tobix4)
        {
            // All four corners, Tobix3's three first.
            elements.Add(new Block.BlockElement(-1, -1));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(1, 1));
        }else if(type == ShapeType.Deko5)
        {
            // A cross of five: the row (-1,0), (0,0), (1,0) first, then (0,-1) and (0,1). So
            // [0,1,2] bans the row and [1,3,4] the column.
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, 1));
        }else if(type == ShapeType.Takefu4)
        {
            // Columns of two at first values -1 and 1, second values 0 and 1. Takefu5 appends
            // (1,-1).
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(1, 1));
        }else if(type == ShapeType.Takefu5)
        {
            // Takefu4 plus (1,-1) at position 4.
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(1, -1));
        }else if(type == ShapeType.Takefu6)
        {
            // Columns of three at first values -1 and 1, each listed with second values -1, 0, 1.
            elements.Add(new Block.BlockElement(-1, -1));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(1, 1));
        }else if(type == ShapeType.Mountain4)
        {
            // Mountain5 appends (2,1), making the shape symmetric in the first value.
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(-2, 1));
        }else if(type == ShapeType.Mountain5)
        {
            // Mountain4 plus (2,1).
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(-2, 1));
            elements.Add(new Block.BlockElement(2, 1));
        }else if(type == ShapeType.Z5)
        {
            // Z4's four pairs, then (-2,1). Z6 to Z9 extend in turn with (2,0), (-3,1), (3,0),
            // (-4,1).
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(-2, 1));
        }else if(type == ShapeType.Z6)
        {
            // Z5 plus (2,0) at position 5.
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(-2, 1));
            elements.Add(new Block.BlockElement(2, 0));
        }else if(type == ShapeType.Z7)
        {
            // Z6 plus (-3,1).
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(-2, 1));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(-3, 1));
        }else if(type == ShapeType.RZ5)
        {
            // Starts (0,1), (1,1), the reverse of RZ4, so (0,1) is position 0 from here through
            // RZ9. Later RZ shapes append (-2,0), (3,1), (-3,0), (4,1) in turn.
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(2, 1));
        }else if(type == ShapeType.RZ6)
        {
            // RZ5 plus (-2,0).
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(2, 1));
            elements.Add(new Block.BlockElement(-2, 0));
        }else if(type == ShapeType.RZ7)
        {
            // RZ6 plus (3,1).
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(2, 1));
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(3, 1));
        }else if(type == ShapeType.L5)
        {
            // L4's pairs then (0,-2). L6 appends (2,1) as position 5.
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, -2));
        }else if(type == ShapeType.L6)
        {
            // L5 plus (2,1).
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, -2));
            elements.Add(new Block.BlockElement(2, 1));
        }else if(type == ShapeType.L7)
        {
            // Not an extension of L6: positions 1 and 5 here are (0,2) and (2,2). L8 is this list
            // plus (0,-3).
            elements.Add(new Block.BlockElement(1, 2));
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(2, 2));
            elements.Add(new Block.BlockElement(0, -2));
        }else if(type == ShapeType.RL5)
        {
            // RL4 plus (0,-2). RL6 appends (-2,1).
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, -2));
        }else if(type == ShapeType.RL6)
        {
            // RL5 plus (-2,1).
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, -2));
            elements.Add(new Block.BlockElement(-2, 1));
        }else if(type == ShapeType.RL7)
        {
            // L7 with the first value negated, pair for pair. RL8 adds (0,-3).
            elements.Add(new Block.BlockElement(-1, 2));
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(-2, 2));
            elements.Add(new Block.BlockElement(0, -2));
        }else if(type == ShapeType.Rect6)
        {
            // O4's four pairs followed by (0,-1) and (1,-1): two columns over second values -1 to
            // 1. Each larger Rect appends one more row pair, alternating positive and negative
            // second values: 2, -2, 3, -3.
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(1, -1));
        }else if(type == ShapeType.Rect8)
        {
            
            // Rect6 plus (0,2) and (1,2).
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(1, 2));
        }else if(type == ShapeType.Rect10)
        {
            // Rect8 plus (0,-2) and (1,-2).
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(1, 2));
            elements.Add(new Block.BlockElement(0, -2));
            elements.Add(new Block.BlockElement(1, -2));
        }else if(type == ShapeType.T6)
        {
            // T5 plus (0,2). T7 adds (-2,-1) and T8 (2,-1).
            elements.Add(new Block.BlockElement(-1, -1));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, 2));
        }else if(type == ShapeType.T7)
        {
            // T6 plus (-2,-1).
            elements.Add(new Block.BlockElement(-1, -1));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(-2, -1));
        }else if(type == ShapeType.T8)
        {
            // T7 plus (2,-1).
            elements.Add(new Block.BlockElement(-1, -1));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(-2, -1));
            elements.Add(new Block.BlockElement(2, -1));
        }else if(type == ShapeType.W6)
        {
            // W5 plus (-2,1) at position 5.
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(-2, 1));
        }else if(type == ShapeType.W7)
        {
            // W6 plus (1,-2) at position 6.
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(-2, 1));
            elements.Add(new Block.BlockElement(1, -2));
        }else if(type == ShapeType.Hole7)
        {
            // (0,0) sits at position 2 here and in Hole8 to Hole11. Every Hole ban list in
            // BanIndexes includes index 2.
            elements.Add(new Block.BlockElement(-2, -1));
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(2, -1));
            elements.Add(new Block.BlockElement(-1, 0));
        }else if(type == ShapeType.Hole8)
        {
            // Not Hole7 plus one pair: position 4 moves from (2,0) to (3,0), and (2,0) becomes
            // position 7, the second cell Hole8's banType 1 bans.
            elements.Add(new Block.BlockElement(-2, -1));
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(3, 0));
            elements.Add(new Block.BlockElement(3, -1));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(2, 0));
        }else if(type == ShapeType.Snake7)
        {
            // Seven pairs. Snake8 appends (3,-1) and Snake9 then (-3,1), so position 7 is (3,-1)
            // in both.
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(2, -1));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(-2, 1));
        }else if(type == ShapeType.Snake8)
        {
            // Snake7 plus (3,-1).
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(2, -1));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(-2, 1));
            elements.Add(new Block.BlockElement(3, -1));
        }else if(type == ShapeType.Snake9)
        {
            // Snake8 plus (-3,1).
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(2, -1));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(-2, 1));
            elements.Add(new Block.BlockElement(3, -1));
            elements.Add(new Block.BlockElement(-3, 1));
        }else if(type == ShapeType.Snake10)
        {
            // Differs from Snake9 at positions 1, 2 and 7, whose second value becomes -2, and adds
            // (1,-1) as position 9.
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(1, -2));
            elements.Add(new Block.BlockElement(2, -2));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(-2, 1));
            elements.Add(new Block.BlockElement(3, -2));
            elements.Add(new Block.BlockElement(-3, 1));
            elements.Add(new Block.BlockElement(1, -1));
        }else if(type == ShapeType.ReverseSnake6)
        {
            // Snake6 with the first value negated, pair for pair.
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(-1, -1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(2, 1));
        }else if(type == ShapeType.ReverseSnake7)
        {
            // Snake7 mirrored in the first value. ReverseSnake8 to ReverseSnake10 mirror Snake8 to
            // Snake10 the same way.
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(-1, -1));
            elements.Add(new Block.BlockElement(-2, -1));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(2, 1));
        }else if(type == ShapeType.ReverseSnake8)
        {
            // ReverseSnake7 plus (-3,-1).
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(-1, -1));
            elements.Add(new Block.BlockElement(-2, -1));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(2, 1));
            elements.Add(new Block.BlockElement(-3, -1));
        }else if(type == ShapeType.ReverseSnake9)
        {
            // ReverseSnake8 plus (3,1).
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(-1, -1));
            elements.Add(new Block.BlockElement(-2, -1));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(2, 1));
            elements.Add(new Block.BlockElement(-3, -1));
            elements.Add(new Block.BlockElement(3, 1));
        }else if(type == ShapeType.ReverseSnake10)
        {
            // Snake10 mirrored: positions 1 and 7 are (-1,-2) and (-3,-2).
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(-1, -2));
            elements.Add(new Block.BlockElement(-2, -2));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(2, 1));
            elements.Add(new Block.BlockElement(-3, -2));
            elements.Add(new Block.BlockElement(3, 1));
            elements.Add(new Block.BlockElement(-1, -1));
        }else if(type == ShapeType.J7)
        {
            // Five pairs without (0,0); position 0 is (-2,0). J8 appends (1,-2).
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(0, 1));
        }else if(type == ShapeType.J8)
        {
            // J7 plus (1,-2).
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, -2));
        }else if(type == ShapeType.J9)
        {
            // J8 shifted by +1 in the second value, with (1,-2) appended, so position 0 becomes
            // (-2,1). J10 appends (1,-3).
            elements.Add(new Block.BlockElement(-2, 1));
            elements.Add(new Block.BlockElement(-1, 2));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(1, -2));
        }else if(type == ShapeType.ReverseJ6)
        {
            // Four pairs without (0,0). No BanIndexes branch.
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(-1, -1));
        }else if(type == ShapeType.ReverseJ7)
        {
            // J7 with the first value negated, pair for pair. ReverseJ8 to ReverseJ11 mirror J8 to
            // J11 the same way.
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(-1, -1));
            elements.Add(new Block.BlockElement(0, 1));
        }else if(type == ShapeType.ReverseJ8)
        {
            // ReverseJ7 plus (-1,-2).
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(-1, -1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(-1, -2));
        }else if(type == ShapeType.ReverseJ9)
        {
            // J9 mirrored; position 0 is (2,1).
            elements.Add(new Block.BlockElement(2, 1));
            elements.Add(new Block.BlockElement(1, 2));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(-1, -1));
            elements.Add(new Block.BlockElement(-1, -2));
        }else if(type == ShapeType.H8)
        {
            // Two columns of three joined by a row at second value 0. Here the columns sit at
            // first values 2 and -1. In H9 to H12 they sit at 2/-2, 3/-2, 3/-3 and 3/-4, with the
            // row filled between.
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(2, -1));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(2, 1));
            elements.Add(new Block.BlockElement(-1, -1));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(1, 0));
        }else if(type == ShapeType.H9)
        {
            // Columns at first values 2 and -2.
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(2, -1));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(2, 1));
            elements.Add(new Block.BlockElement(-2, -1));
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(-2, 1));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(-1, 0));
        }else if(type == ShapeType.H10)
        {
            // Columns at first values 3 and -2.
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(3, -1));
            elements.Add(new Block.BlockElement(3, 0));
            elements.Add(new Block.BlockElement(3, 1));
            elements.Add(new Block.BlockElement(-2, -1));
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(-2, 1));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(2, 0));
        }else if(type == ShapeType.H11)
        {
            // Columns at first values 3 and -3.
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(3, -1));
            elements.Add(new Block.BlockElement(3, 0));
            elements.Add(new Block.BlockElement(3, 1));
            elements.Add(new Block.BlockElement(-3, -1));
            elements.Add(new Block.BlockElement(-3, 0));
            elements.Add(new Block.BlockElement(-3, 1));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(-2, 0));
        }else if(type == ShapeType.Plus8)
        {
            // Plus7 plus (0,-2).
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(0, -2));
        }else if(type == ShapeType.Plus9)
        {
            // Plus8 plus (0,2).
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(0, -2));
            elements.Add(new Block.BlockElement(0, 2));
        }else if(type == ShapeType.Plus10)
        {
            // Plus9 plus (-3,0).
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(0, -2));
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(-3, 0));
        }else if(type == ShapeType.Plus11)
        {
            // Plus10 plus (3,0).
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(0, -2));
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(-3, 0));
            elements.Add(new Block.BlockElement(3, 0));
        }else if(type == ShapeType.L8)
        {
            // L7 plus (0,-3). Positions 1, 5 and 2, that is (0,2), (2,2) and (0,0), are what L8's
            // banTypes 1 and 2 ban.
            elements.Add(new Block.BlockElement(1, 2));
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(2, 2));
            elements.Add(new Block.BlockElement(0, -2));
            elements.Add(new Block.BlockElement(0, -3));
        }else if(type == ShapeType.L9)
        {
            // L8 moved by -1 in the first value, then (2,2) appended, so position 1 is (-1,2).
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(-1, 2));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(-1, -1));
            elements.Add(new Block.BlockElement(1, 2));
            elements.Add(new Block.BlockElement(-1, -2));
            elements.Add(new Block.BlockElement(-1, -3));
            elements.Add(new Block.BlockElement(2, 2));
        }else if(type == ShapeType.L10)
        {
            // Ten pairs; L10 has an empty BanIndexes branch, so none is banned.
            elements.Add(new Block.BlockElement(0, 3));
            elements.Add(new Block.BlockElement(-1, 3));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(-1, 2));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(1, 3));
            elements.Add(new Block.BlockElement(-1, -1));
            elements.Add(new Block.BlockElement(-1, -2));
            elements.Add(new Block.BlockElement(2, 3));
            elements.Add(new Block.BlockElement(-1, -3));
        }else if(type == ShapeType.L11)
        {
            // Eleven pairs; BanIndexes gives L11 no bans for any banType.
            elements.Add(new Block.BlockElement(-1, 3));
            elements.Add(new Block.BlockElement(-2, 3));
            elements.Add(new Block.BlockElement(-2, 1));
            elements.Add(new Block.BlockElement(-2, 2));
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(0, 3));
            elements.Add(new Block.BlockElement(-2, -1));
            elements.Add(new Block.BlockElement(-2, -2));
            elements.Add(new Block.BlockElement(1, 3));
            elements.Add(new Block.BlockElement(-2, -3));
            elements.Add(new Block.BlockElement(-2, -4));
        }else if(type == ShapeType.RL8)
        {
            // RL7 plus (0,-3).
            elements.Add(new Block.BlockElement(-1, 2));
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(-2, 2));
            elements.Add(new Block.BlockElement(0, -2));
            elements.Add(new Block.BlockElement(0, -3));
        }else if(type == ShapeType.RL9)
        {
            // L9 mirrored pair for pair, equivalently RL8 moved by +1 in the first value with
            // (-2,2) appended.
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(1, 2));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(-1, 2));
            elements.Add(new Block.BlockElement(1, -2));
            elements.Add(new Block.BlockElement(1, -3));
            elements.Add(new Block.BlockElement(-2, 2));
        }else if(type == ShapeType.RL10)
        {
            // L10 mirrored in the first value.
            elements.Add(new Block.BlockElement(0, 3));
            elements.Add(new Block.BlockElement(1, 3));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(1, 2));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(-1, 3));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(1, -2));
            elements.Add(new Block.BlockElement(-2, 3));
            elements.Add(new Block.BlockElement(1, -3));
        }else if(type == ShapeType.RL11)
        {
            // L11 mirrored in the first value.
            elements.Add(new Block.BlockElement(1, 3));
            elements.Add(new Block.BlockElement(2, 3));
            elements.Add(new Block.BlockElement(2, 1));
            elements.Add(new Block.BlockElement(2, 2));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(0, 3));
            elements.Add(new Block.BlockElement(2, -1));
            elements.Add(new Block.BlockElement(2, -2));
            elements.Add(new Block.BlockElement(-1, 3));
            elements.Add(new Block.BlockElement(2, -3));
            elements.Add(new Block.BlockElement(2, -4));
        }else if(type == ShapeType.LargeL6)
        {
            // Six pairs. LargeL7 appends (0,-3), and LargeRL6 is this list mirrored.
            elements.Add(new Block.BlockElement(1, 2));
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, -2));
        }else if(type == ShapeType.LargeRL6)
        {
            // LargeL6 with the first value negated.
            elements.Add(new Block.BlockElement(-1, 2));
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, -2));
        }else if(type == ShapeType.LargeL7)
        {
            // LargeL6 plus (0,-3).
            elements.Add(new Block.BlockElement(1, 2));
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, -2));
            elements.Add(new Block.BlockElement(0, -3));
        }else if(type == ShapeType.LargeRL7)
        {
            // LargeRL6 plus (0,-3).
            elements.Add(new Block.BlockElement(-1, 2));
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, -2));
            elements.Add(new Block.BlockElement(0, -3));
        }else if(type == ShapeType.LargeL9)
        {
            // Positions 0 to 7 match L10's, then (-1,-3). LargeL9's BanIndexes branch is empty, so
            // none is banned.
            elements.Add(new Block.BlockElement(0, 3));
            elements.Add(new Block.BlockElement(-1, 3));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(-1, 2));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(1, 3));
            elements.Add(new Block.BlockElement(-1, -1));
            elements.Add(new Block.BlockElement(-1, -2));
            elements.Add(new Block.BlockElement(-1, -3));
        }else if(type == ShapeType.LargeRL9)
        {

            // LargeL9 mirrored in the first value.
            elements.Add(new Block.BlockElement(0, 3));
            elements.Add(new Block.BlockElement(1, 3));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(1, 2));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(-1, 3));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(1, -2));
            elements.Add(new Block.BlockElement(1, -3));
        }else if(type == ShapeType.Keima6)
        {
            // Keima5 plus (-2,-2).
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(-2, -2));
        }else if(type == ShapeType.Keima7)
        {
            // Keima6 plus (2,-2).
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(-2, -2));
            elements.Add(new Block.BlockElement(2, -2));
        }else if(type == ShapeType.Tobix5)
        {
            // (-2,±1), (0,±1) and (2,-1). Tobix6 adds (2,1).
            elements.Add(new Block.BlockElement(-2, -1));
            elements.Add(new Block.BlockElement(-2, 1));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(2, -1));
        }else if(type == ShapeType.Tobix6)
        {
            // Tobix5 plus (2,1).
            elements.Add(new Block.BlockElement(-2, -1));
            elements.Add(new Block.BlockElement(-2, 1));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(2, -1));
            elements.Add(new Block.BlockElement(2, 1));
        }else if(type == ShapeType.Takefux6)
        {
            // Columns of two at first values -2, 0 and 2, second values 0 and 1. Position 4 is
            // (2,0).
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(-2, 1));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(2, 1));
        }else if(type == ShapeType.Z8)
        {
            // Z7 plus (3,0).
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(-2, 1));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(-3, 1));
            elements.Add(new Block.BlockElement(3, 0));
        }else if(type == ShapeType.Z9)
        {
            // Z8 plus (-4,1).
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(-2, 1));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(-3, 1));
            elements.Add(new Block.BlockElement(3, 0));
            elements.Add(new Block.BlockElement(-4, 1));
        }else if(type == ShapeType.RZ8)
        {
            // RZ7 plus (-3,0).
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(2, 1));
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(3, 1));
            elements.Add(new Block.BlockElement(-3, 0));
        }else if(type == ShapeType.RZ9)
        {
            // RZ8 plus (4,1).
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(2, 1));
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(3, 1));
            elements.Add(new Block.BlockElement(-3, 0));
            elements.Add(new Block.BlockElement(4, 1));
        }else if(type == ShapeType.Rect12)
        {
            // Rect10 plus (0,3) and (1,3).
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(1, 2));
            elements.Add(new Block.BlockElement(0, -2));
            elements.Add(new Block.BlockElement(1, -2));
            elements.Add(new Block.BlockElement(0, 3));
            elements.Add(new Block.BlockElement(1, 3));
        }else if(type == ShapeType.Rect14)
        {
            // Rect12 plus (0,-3) and (1,-3).
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(1, 2));
            elements.Add(new Block.BlockElement(0, -2));
            elements.Add(new Block.BlockElement(1, -2));
            elements.Add(new Block.BlockElement(0, 3));
            elements.Add(new Block.BlockElement(1, 3));
            elements.Add(new Block.BlockElement(0, -3));
            elements.Add(new Block.BlockElement(1, -3));
        }else if(type == ShapeType.Hole9)
        {
            // Like Hole8 but the left end pair moves from -2 to -3 and (-2,0) is appended.
            elements.Add(new Block.BlockElement(-3, -1));
            elements.Add(new Block.BlockElement(-3, 0));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(3, 0));
            elements.Add(new Block.BlockElement(3, -1));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(-2, 0));
        }else if(type == ShapeType.Hole10)
        {
            // The right end pair moves to first value 4, with the row filled in between.
            elements.Add(new Block.BlockElement(-3, -1));
            elements.Add(new Block.BlockElement(-3, 0));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(4, 0));
            elements.Add(new Block.BlockElement(4, -1));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(3, 0));
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(2, 0));
        }else if(type == ShapeType.J10)
        {
            // J9 plus (1,-3).
            elements.Add(new Block.BlockElement(-2, 1));
            elements.Add(new Block.BlockElement(-1, 2));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(1, -2));
            elements.Add(new Block.BlockElement(1, -3));
        }else if(type == ShapeType.J11)
        {
            // J10 shifted by +1 in the second value, then (1,-3) appended; position 0 is (-2,2).
            elements.Add(new Block.BlockElement(-2, 2));
            elements.Add(new Block.BlockElement(-1, 3));
            elements.Add(new Block.BlockElement(1, 2));
            elements.Add(new Block.BlockElement(1, 1));
            elements.Add(new Block.BlockElement(0, 3));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(1, -1));
            elements.Add(new Block.BlockElement(1, -2));
            elements.Add(new Block.BlockElement(1, -3));
        }else if(type == ShapeType.ReverseJ10)
        {
            // J10 mirrored in the first value.
            elements.Add(new Block.BlockElement(2, 1));
            elements.Add(new Block.BlockElement(1, 2));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(-1, -1));
            elements.Add(new Block.BlockElement(-1, -2));
            elements.Add(new Block.BlockElement(-1, -3));
        }else if(type == ShapeType.ReverseJ11)
        {
            // J11 mirrored in the first value.
            elements.Add(new Block.BlockElement(2, 2));
            elements.Add(new Block.BlockElement(1, 3));
            elements.Add(new Block.BlockElement(-1, 2));
            elements.Add(new Block.BlockElement(-1, 1));
            elements.Add(new Block.BlockElement(0, 3));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(-1, -1));
            elements.Add(new Block.BlockElement(-1, -2));
            elements.Add(new Block.BlockElement(-1, -3));
        }else if(type == ShapeType.L12)
        {
            // Twelve pairs; BanIndexes gives L12 no bans.
            elements.Add(new Block.BlockElement(-1, 4));
            elements.Add(new Block.BlockElement(-2, 4));
            elements.Add(new Block.BlockElement(-2, 2));
            elements.Add(new Block.BlockElement(-2, 3));
            elements.Add(new Block.BlockElement(-2, 1));
            elements.Add(new Block.BlockElement(0, 4));
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(-2, -1));
            elements.Add(new Block.BlockElement(1, 4));
            elements.Add(new Block.BlockElement(-2, -2));
            elements.Add(new Block.BlockElement(-2, -3));
            elements.Add(new Block.BlockElement(-2, -4));
        }else if(type == ShapeType.RL12)
        {
            // L12 mirrored in the first value.
            elements.Add(new Block.BlockElement(1, 4));
            elements.Add(new Block.BlockElement(2, 4));
            elements.Add(new Block.BlockElement(2, 2));
            elements.Add(new Block.BlockElement(2, 3));
            elements.Add(new Block.BlockElement(2, 1));
            elements.Add(new Block.BlockElement(0, 4));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(2, -1));
            elements.Add(new Block.BlockElement(-1, 4));
            elements.Add(new Block.BlockElement(2, -2));
            elements.Add(new Block.BlockElement(2, -3));
            elements.Add(new Block.BlockElement(2, -4));
        }else if(type == ShapeType.H12)
        {
            // Columns at first values 3 and -4, joined by a row from -3 to 2.
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(3, -1));
            elements.Add(new Block.BlockElement(3, 0));
            elements.Add(new Block.BlockElement(3, 1));
            elements.Add(new Block.BlockElement(-4, -1));
            elements.Add(new Block.BlockElement(-4, 0));
            elements.Add(new Block.BlockElement(-4, 1));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(-3, 0));
        }else if(type == ShapeType.Plus12)
        {
            // Plus11 plus (0,-3).
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(0, 1));
            elements.Add(new Block.BlockElement(0, -2));
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(-3, 0));
            elements.Add(new Block.BlockElement(3, 0));
            elements.Add(new Block.BlockElement(0, -3));
        }else if(type == ShapeType.T9)
        {
            // Mostly T8 shifted by -1 in the second value, but position 5 is (0,2) and (0,1) is
            // appended last. So positions 4 and 5 are (0,-2) and (0,2).
            elements.Add(new Block.BlockElement(-1, -2));
            elements.Add(new Block.BlockElement(0, -1));
            elements.Add(new Block.BlockElement(1, -2));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(0, -2));
            elements.Add(new Block.BlockElement(0, 2));
            elements.Add(new Block.BlockElement(-2, -2));
            elements.Add(new Block.BlockElement(2, -2));
            elements.Add(new Block.BlockElement(0, 1));
        }else if(type == ShapeType.Hole11)
        {
            // Left end pair at first value -4, with (-3,0) appended.
            elements.Add(new Block.BlockElement(-4, -1));
            elements.Add(new Block.BlockElement(-4, 0));
            elements.Add(new Block.BlockElement(0, 0));
            elements.Add(new Block.BlockElement(1, 0));
            elements.Add(new Block.BlockElement(4, 0));
            elements.Add(new Block.BlockElement(4, -1));
            elements.Add(new Block.BlockElement(-1, 0));
            elements.Add(new Block.BlockElement(3, 0));
            elements.Add(new Block.BlockElement(-2, 0));
            elements.Add(new Block.BlockElement(2, 0));
            elements.Add(new Block.BlockElement(-3, 0));
        }

        
        // Applied only once the shape list is complete, so ban positions always refer to the
        // finished list. An unknown shape leaves both lists empty, and the loop does nothing.
        var banIndexes = BanIndexes(type, banType);
        foreach(var index in banIndexes)
        {            
            // Sets the flag in place on the element held in the list. An index at or beyond
            // elements.Count throws ArgumentOutOfRangeException, and a repeated index just sets
            // the flag again.
            elements[index].isBan = true;
        }
        

        // Elements whose positions BanIndexes did not return keep the isBan value they were
        // constructed with.
        return elements;
    }


}
