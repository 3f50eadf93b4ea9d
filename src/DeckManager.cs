/*
 * Holds the player's decks, of which only index 0 is ever loaded, since MaxDeckIndex is 0. Awake
 * loads the skill and block collections first, then rebuilds each deck from the saved card types
 * and skill type, or from a default deck when either key is missing. Every setter saves straight
 * away. Refresh copies current experience values from the collections into the current deck.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;

public class DeckManager : MonoBehaviour {

    //シングルトン。
	private static DeckManager manager;
	public static DeckManager Instance() {

		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<DeckManager>();
		}

		return manager;
	}

    #region 定数のフィールド。

    public const int DeckCardNumber = 8;
    public const int DefaultDeckIndex = 0;
    public const int MaxDeckIndex = 0;
    
    #endregion

    //デッキデータ。
    List<Deck> decks = new List<Deck>();
    

    #region 初期化。

    /// <summary>
    /// The default deck has eight cards, matching DeckCardNumber, each created with 1, plus a Fire1
    /// skill created with 1.
    /// </summary>
    Deck InitDeckBlocks() {
        //初期化。
        var initDeck = new Deck();
            initDeck.blocks = new List<BlockCardTypeInfo>() {
                new BlockCardTypeInfo(BlockType.CardType.Z,1),
                new BlockCardTypeInfo(BlockType.CardType.Akisankaku,1),
                new BlockCardTypeInfo(BlockType.CardType.ReverseL,1),
                new BlockCardTypeInfo(BlockType.CardType.T,1),
                new BlockCardTypeInfo(BlockType.CardType.ReverseZ,1),
                new BlockCardTypeInfo(BlockType.CardType.L,1),
                new BlockCardTypeInfo(BlockType.CardType.Rect,1),
                new BlockCardTypeInfo(BlockType.CardType.W,1),
            };
            initDeck.skill = new Skill(SkillType.Type.Fire1, 1);

        return initDeck;
    }

    /// <summary>
    /// Keys carry the deck number, so deck 0 uses "CurrentDeckBlockKey0" and
    /// "CurrentSkillTypeKey0".
    /// </summary>
    string BlockKey(int deckNumber) {
        string blockKey = "CurrentDeckBlockKey";
        return blockKey + deckNumber;
    }
    string SkillTypeKey(int deckNumber) {
        string skillKey = "CurrentSkillTypeKey";
        return skillKey + deckNumber;
    }

    #endregion

    void Awake() {
        Load();
    }

    public void Refresh() {

        var deck = GetCurrentDeck();
        foreach(var block in deck.blocks) {
            // Only experience is copied; the deck's card and skill types stay as they are.
            var newBlock = BlockCollectionManager.Instance().GetBlock(block.cardType);
            block.cardExp = newBlock.cardExp;
        }
        var skill = deck.skill;
        var newSkill = SkillCollectionManager.Instance().GetSkill(skill.type);
        skill.exp = newSkill.exp;
        
    }

    #region 要素の取得。

    public Deck GetCurrentDeck() {

        //0番目以外のデッキは存在できない。
        return decks[DefaultDeckIndex];
    }

    public Deck GetDeck(int deckNumber) {
        // Only index 0 is loaded, so any other number makes the list indexer throw
        // ArgumentOutOfRangeException.
        return decks[deckNumber];
    }
    
    #endregion

    #region 設定。

    /// <summary>
    /// index must lie within the current deck's block list or the indexer throws; the new entry
    /// replaces the old one and the deck is saved.
    /// </summary>
    public void ChangeBlock(BlockCardTypeInfo blockType, int index) {

        //0番目以外のデッキは存在できない。
        this.decks[DefaultDeckIndex].blocks[index] = blockType;
        
        Save();
        
    }

    public void ChangeSkill(Skill skill) {
        //0番目以外のデッキは存在できない。
        this.decks[DefaultDeckIndex].skill = skill;
        Save();
    }

    public void SetDeck(int deckNumber, List<BlockCardTypeInfo> deck) {
        // The given list itself becomes the deck's block list, and Save then writes every deck up
        // to MaxDeckIndex.
        this.decks[deckNumber].blocks = deck;
        Save();
    }
    

    #endregion

    #region 保存＋ロード。

    void Save() {

        //0番目以外のデッキは存在できない。
        for (int deckNumber = 0; deckNumber <= MaxDeckIndex; deckNumber++) {
            //特定のデッキ判定。
            var deck = decks[deckNumber];

            // Only card type codes are stored, not experience; Load takes that from
            // BlockCollectionManager.
            List<int> codes = new List<int>();
            foreach (var block in deck.blocks) {
                codes.Add((int)block.cardType);
            }
            PlayerPrefsX.SetIntArray(BlockKey(deckNumber), codes.ToArray());

            //スキルの保存。
            ObscuredPrefs.SetInt(SkillTypeKey(deckNumber), (int)deck.skill.type);
        }
        
    }

    void Load() {

        //コレクションのロード。
        SkillCollectionManager.Instance().Load();
        // The collections are loaded first because the decks are rebuilt through their GetBlock
        // and GetSkill.
        BlockCollectionManager.Instance().Load();

        //デッキデータ。
        this.decks.Clear();
        // The Clear just before this loop keeps a repeated Load from appending after old decks, so
        // index 0 is always the freshly loaded deck.
        for (int deckNumber = 0; deckNumber <= MaxDeckIndex; deckNumber++) {
            
            var deck = new Deck();

            // Both keys must exist; if either is missing, a default deck replaces whatever was
            // saved.
            if (ObscuredPrefs.HasKey(BlockKey(deckNumber)) &&
                    ObscuredPrefs.HasKey(SkillTypeKey(deckNumber))) {

                //ブロックのロード。
                var codes = PlayerPrefsX.GetIntArray(BlockKey(deckNumber));
                for(int i = 0; i < codes.Length; i++) {
                    var blockType = BlockCollectionManager.Instance().GetBlock((BlockType.CardType)codes[i]);
                    deck.blocks.Add(blockType);
                }

                //スキルのロード。
                deck.skill = SkillCollectionManager.Instance().GetSkill((SkillType.Type)ObscuredPrefs.GetInt(SkillTypeKey(deckNumber)));
            } else {
                //新しいデッキを作ります。
                deck = InitDeckBlocks();
            }

            this.decks.Add(deck);
        }

    }

    #endregion

}
