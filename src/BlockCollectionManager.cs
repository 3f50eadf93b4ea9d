/*
 * Keeps the player's owned block card types as an ordered list, each entry with an experience
 * count. After each change the list is saved as two parallel int arrays, one of card types and one
 * of exps. Load rebuilds the list from those arrays or, with no saved data, uses a default set of
 * eight types at exp 1. Callers can read the whole list, one rarity, or the part not in the
 * current deck. AddCollection and SetCollection raise IsChanged and save, while ChangeType only
 * saves.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class BlockCollectionManager : MonoBehaviour {

	private static BlockCollectionManager manager;

	public static BlockCollectionManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag ("Manager").GetComponentInChildren<BlockCollectionManager> ();
		}
		return manager;
	}

    /// <summary>
    /// Set true by Load, AddCollection and SetCollection; nothing in this class sets it back to
    /// false.
    /// </summary>
    public bool IsChanged { get; set; }

    private const string blockKey = "CurrentBlockCollectionBlockKey";
    private const string expKey = "CurrentBlockCollectionExpKey";

    List<BlockCardTypeInfo> currentCollectionBlockTypes = new List<BlockCardTypeInfo>();

    private List<BlockCardTypeInfo> InitCollectionBlockTypes = new List<BlockCardTypeInfo> ()
    {
        new BlockCardTypeInfo(BlockType.CardType.Z, 1),
        new BlockCardTypeInfo(BlockType.CardType.Akisankaku, 1),
        new BlockCardTypeInfo(BlockType.CardType.ReverseL, 1),
        new BlockCardTypeInfo(BlockType.CardType.ReverseZ, 1),
        new BlockCardTypeInfo(BlockType.CardType.L, 1),
        new BlockCardTypeInfo(BlockType.CardType.Rect, 1),
        new BlockCardTypeInfo(BlockType.CardType.T, 1),
        new BlockCardTypeInfo(BlockType.CardType.W, 1),
	};

    public List<BlockCardTypeInfo> GetCollectionWithoutDeck () {

        var deckBlocks = DeckManager.Instance ().GetCurrentDeck ().blocks;

        var result = new List<BlockCardTypeInfo>();

        foreach (var block in currentCollectionBlockTypes) {
            // Entries are matched by cardType only, so a deck entry hides the collection entry of
            // the same type whatever its exp.
            if (!deckBlocks.Exists (b => b.cardType == block.cardType)) {
                result.Add (block);
            }
        }

        return result;
    }

	public List<BlockCardTypeInfo> GetCollection () {
		return currentCollectionBlockTypes;
	}

    public List<BlockCardTypeInfo> GetCollection (BlockType.RarityType rarity) {
        List<BlockCardTypeInfo> blocks = new List<BlockCardTypeInfo> ();
        foreach (var block in currentCollectionBlockTypes) {
            var r = BlockType.BlockRarity (block.cardType);
            if (r == rarity) {
                blocks.Add (block);
            }
        }
        return blocks;
    }

    public void ChangeType(BlockCardTypeInfo firstType, BlockCardTypeInfo secondType) {

        // Both types must already be in the list; a missing one gives index -1, and the assignment
        // then throws. The swap exchanges list positions and stores the passed objects themselves.
        int firstIndex = currentCollectionBlockTypes.FindIndex (t => t.cardType == firstType.cardType);
        int secondIndex = currentCollectionBlockTypes.FindIndex (t => t.cardType == secondType.cardType);

        Debug.Log ("firstIndex : " +firstIndex+ ", secondIndex : " +secondIndex);

        currentCollectionBlockTypes[firstIndex] = secondType;
        currentCollectionBlockTypes[secondIndex] = firstType;

        Save ();
    }

    public BlockCardTypeInfo GetBlock (BlockType.CardType type) {
        if (!currentCollectionBlockTypes.Exists (w => w.cardType == type)) {
            // A missing type yields a fresh exp-0 entry that is not added to the list.
            return new BlockCardTypeInfo (type, 0);
        }

        return currentCollectionBlockTypes.Find (w => w.cardType == type);
    }

    public void AddCollection(BlockCardTypeInfo blockType) {
        if (!currentCollectionBlockTypes.Exists (w => w.cardType == blockType.cardType)) {
            // A newly added type starts at exp 1, whatever cardExp the argument carries. For a
            // type already present, the found entry's cardExp is incremented by one.
            BlockCardTypeInfo info = new BlockCardTypeInfo (blockType.cardType, 1);
            currentCollectionBlockTypes.Add (info);
            Debug.Log("AddCollection Exist : " + info.cardType + ", exp : " + info.cardExp);
        }else {
            var info = currentCollectionBlockTypes.Find (w => w.cardType == blockType.cardType);
            info.cardExp++;
            Debug.Log("AddCollection New : " + info.cardType + ", exp : " + info.cardExp);
        }

        IsChanged = true;
        Save ();
    }


    public void SetCollection(BlockCardTypeInfo blockType) {
        if (!currentCollectionBlockTypes.Exists (w => w.cardType == blockType.cardType)) {
            // Unlike AddCollection, the argument's cardExp is copied as is, for both new and
            // existing entries.
            BlockCardTypeInfo info = new BlockCardTypeInfo (blockType.cardType, blockType.cardExp);
            currentCollectionBlockTypes.Add (info);
            Debug.Log("SetCollection Exist : " + info.cardType + ", exp : " + info.cardExp);
        }
        else {
            var info = currentCollectionBlockTypes.Find (w => w.cardType == blockType.cardType);
            info.cardExp = blockType.cardExp;
            Debug.Log("SetCollection New : " + info.cardType + ", exp : " + info.cardExp);
        }

        IsChanged = true;
        Save ();
    }

    void Save () {

        List <int> blocks = new List<int> ();
        List <int> exps = new List<int> ();

        foreach (var block in currentCollectionBlockTypes) {
            // Index i of both arrays describes the same entry, which Load relies on.
            blocks.Add ((int)block.cardType);
            exps.Add (block.cardExp);
        }

        PlayerPrefsX.SetIntArray (blockKey, blocks.ToArray ());
        PlayerPrefsX.SetIntArray (expKey, exps.ToArray ());
    }

    public void Load () {

        if (ObscuredPrefs.HasKey (blockKey) && ObscuredPrefs.HasKey (expKey)) {
            var blocks = PlayerPrefsX.GetIntArray (blockKey);
            var exps = PlayerPrefsX.GetIntArray (expKey);

            currentCollectionBlockTypes.Clear ();
            // The loop runs to blocks.Length and reads exps[i] at the same index, so the two
            // arrays must be the same length, as Save writes them.
            for (int i = 0; i < blocks.Length; i++) {
                currentCollectionBlockTypes.Add (new BlockCardTypeInfo ((BlockType.CardType)blocks [i], exps [i]));
            }
        } else {
            // The default list object itself becomes the current collection, so later additions
            // and swaps change InitCollectionBlockTypes as well.
            currentCollectionBlockTypes = InitCollectionBlockTypes;
        }

        IsChanged = true;
    }
}
