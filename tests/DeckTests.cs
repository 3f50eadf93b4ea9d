/*
 * Drives the launched game through scene paths and Commands taps to check the deck panel, the
 * paged block collection, saved decks and item dragging between units. Tests that need a saved
 * game call SavedPrefs for a fresh temp prefs file and pass it to Launcher.Launch. They launch
 * again on the same file to act as a restart, then delete the file in a finally block. Text and At
 * both resolve paths under the DeckPanel prefix, so every path given to them is relative to that
 * panel.
 */
using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs: the battle deck, the collection pages, moving items between units.</summary>
public class DeckTests
{
	/// <summary>
	/// Ends in a slash so relative paths such as "infoText" can be appended directly.
	/// </summary>
	const string Deck = "Canvas/DeckPanel/";

	static string Text(string path)
	{
		// Reads the string shown by the UI Text component on the object at the prefixed path.
		return Scene.Path(Deck + path).GetComponent<Text>().text;
	}

	static GameObject At(string path)
	{
		return Scene.Path(Deck + path);
	}

	/// <summary>A prefs file holding what write saves (a saved game to relaunch on).</summary>
	static string SavedPrefs(Action write)
	{
		// A GUID in the file name keeps repeated or parallel runs from sharing one prefs file; the
		// caller deletes it.
		var file = Path.Combine(Path.GetTempPath(), "deck-" + Guid.NewGuid() + ".json");
		// The reset comes before FilePath is pointed at the new file, so write() stores into that
		// file from a reset state.
		Engine.Reset();
		PlayerPrefs.FilePath = file;
		write();
		return file;
	}

	[Fact]
	public void BattleDeckShowsTheDeckAtCollectionLevelsAndReachesDeckPanel()
	{
		// Z is already in the default collection, so each of the two adds below raises its exp
		// instead of adding a copy, and the deck then shows Lv.2.
		Launcher.Launch();
		BlockCollectionManager.Instance().AddCollection(new BlockCardTypeInfo(BlockType.CardType.Z, 1));
		BlockCollectionManager.Instance().AddCollection(new BlockCardTypeInfo(BlockType.CardType.Z, 1));
		Commands.Run("tap DeckPanel.Show");
		Assert.Equal(BlockType.BlockTitle(BlockType.CardType.Z), Text("BattleDeckPanel/Card0/titleText"));
		Assert.Equal("Lv.2", Text("BattleDeckPanel/Card0/levelText"));
		// Card7 is the last of the eight deck slots.
		Assert.Equal(BlockType.BlockTitle(BlockType.CardType.W), Text("BattleDeckPanel/Card7/titleText"));
		Assert.Equal(SkillType.SkillTitle(SkillType.Type.Fire1), Text("BattleDeckPanel/SkillCard/titleText"));
		Assert.Equal("Lv.1", Text("BattleDeckPanel/SkillCard/levelText"));

		// With no target named, the tap lands on deck slot 0, selecting it and filling infoText.
		Commands.Run("tap Card.InfoButtonClicked");
		Assert.True(At("BattleDeckPanel/Card0/selectMark").activeSelf);
		Assert.Equal(BlockType.BlockTitle(BlockType.CardType.Z), Text("infoText"));
		// Selecting the skill card clears the block selection, and its info text is the title
		// followed by further lines.
		Commands.Run("tap SkillCard.CardClicked");
		Assert.False(At("BattleDeckPanel/Card0/selectMark").activeSelf);
		Assert.StartsWith(SkillType.SkillTitle(SkillType.Type.Fire1) + "\n", Text("infoText"));
		// Using the skill writes its type under the deck-0 skill key, the same key
		// DeckLoadsOnlyWhenBlocksAndSkillAreBothSaved saves.
		Commands.Run("tap SkillCard.UseButtonClicked");
		Assert.Equal((int)SkillType.Type.Fire1, ObscuredPrefs.GetInt("CurrentSkillTypeKey0"));
	}

	[Fact]
	public void CollectionPagesAndDeckChangesSurviveARestart()
	{
		var prefs = SavedPrefs(() => { });
		try
		{
			Launcher.Launch(prefs: prefs);
			for (int i = 0; i < BlockType.CardTypeNumber(); i++)
			{
				// Every type is set to the exp of level 3, so all are owned and fill the pages; at
				// eight slots a page, page 3 is only partly filled.
				BlockCollectionManager.Instance().SetCollection(new BlockCardTypeInfo((BlockType.CardType)i, BlockCardTypeInfo.LevelExp(3)));
			}
			Commands.Run("tap DeckPanel.Show");
			var next = At("BlockCollectionPanel/FooterPanel/nextButton");
			var prev = At("BlockCollectionPanel/FooterPanel/prevButton");
			// The tuple checks the page label and both arrows at once: page 1 has no previous
			// arrow.
			Assert.Equal(("1", false, true), (Text("BlockCollectionPanel/FooterPanel/currentText"), prev.activeSelf, next.activeSelf));
			Commands.Run("tap BlockCollectionFooterPanel.NextButtonClicked");
			Assert.Equal(("2", true, true), (Text("BlockCollectionPanel/FooterPanel/currentText"), prev.activeSelf, next.activeSelf));
			Assert.Equal(BlockType.BlockTitle(BlockType.CardType.Straight), Text("BlockCollectionPanel/Card0/titleText"));
			Commands.Run("tap BlockCollectionFooterPanel.NextButtonClicked");
			// From page 2 the first tap reaches 3 and the second leaves it there, so next cannot
			// pass the last page.
			Commands.Run("tap BlockCollectionFooterPanel.NextButtonClicked");
			Assert.Equal(("3", true, false), (Text("BlockCollectionPanel/FooterPanel/currentText"), prev.activeSelf, next.activeSelf));
			Assert.False(At("BlockCollectionPanel/Card7").activeSelf);
			Commands.Run("tap BlockCollectionFooterPanel.PrevButtonClicked");
			Assert.Equal("2", Text("BlockCollectionPanel/FooterPanel/currentText"));
			// The argument is a zero-based page index, so 0 jumps back to page 1.
			Commands.Run("tap BlockCollectionFooterPanel.ButtonClicked 0");
			Assert.Equal(("1", false, true), (Text("BlockCollectionPanel/FooterPanel/currentText"), prev.activeSelf, next.activeSelf));

			// Deck slot 2, then the collection's Tobi (page 2, slot 3) takes its place.
			At("BattleDeckPanel/Card2").GetComponent<Card>().InfoButtonClicked();
			// The deck selection survives the page turn, so the next tap on a collection card
			// swaps it into deck slot 2.
			Commands.Run("tap BlockCollectionFooterPanel.NextButtonClicked");
			At("BlockCollectionPanel/Card3").GetComponent<Card>().InfoButtonClicked();
			Assert.Equal(BlockType.BlockTitle(BlockType.CardType.Tobi), Text("BattleDeckPanel/Card2/titleText"));

			// Relaunching on the same file: the swap and the level-3 exp persist, while the
			// collection goes back to page 1.
			Launcher.Launch(prefs: prefs);
			Commands.Run("tap DeckPanel.Show");
			Assert.Equal(BlockType.BlockTitle(BlockType.CardType.Tobi), Text("BattleDeckPanel/Card2/titleText"));
			Assert.Equal("Lv.3", Text("BattleDeckPanel/Card0/levelText"));
			Assert.Equal("1", Text("BlockCollectionPanel/FooterPanel/currentText"));
		}
		finally
		{
			File.Delete(prefs);
		}
	}

	[Fact]
	public void ItemsMovedToTheOtherUnitAreLogged()
	{
		// Console.Error is swapped for a StringWriter to capture drop logs and is restored in
		// finally so later tests write to the real stream.
		Scene.Start(scene: "DragUnits");
		var log = new StringWriter();
		var stderr = Console.Error;
		Console.SetError(log);
		try
		{
			// A move within Unit1 is not logged; only the cross-unit drop on the next line is.
			Commands.Run("tap DragUnits.Drop Canvas/Unit1/Cell0/Item1 Canvas/Unit1/Cell1");
			Commands.Run("tap DragUnits.Drop Canvas/Unit1/Cell1/Item1 Canvas/Unit2/Cell1");
			// A board drag (a game block) is placed by the item itself, never by the cell.
			var block = Scene.Path("Canvas/Unit2/Cell0/Item2").GetComponent<DragAndDropItem>();
			// Drag type, the static dragged item and an icon are set by hand because OnDrop reads
			// the drag in progress from DragAndDropItem's statics.
			block.dragType = DragAndDropItem.DragType.GameBlock;
			DragAndDropItem.draggedItem = block;
			DragAndDropItem.icon = new GameObject("Icon");
			// Null event data is passed straight in; the block stays in Unit2/Cell0 and nothing is
			// logged.
			Scene.Path("Canvas/Unit1/Cell0").GetComponent<DragAndDropCell>().OnDrop(null);
			DragAndDropItem.DestroyIcon();
		}
		finally
		{
			Console.SetError(stderr);
		}
		// Only lines containing "dropped" count, so the single entry shows the in-unit move and
		// the block drop logged nothing.
		Assert.Equal(new[] { "Item1 is dropped from Unit1 to Unit2" }, log.ToString().Split('\n').Where(l => l.Contains("dropped")).Select(l => l.Trim()));
		Assert.True(Scene.Path("Canvas/Unit2/Cell1/Item1") != null);
		Assert.True(Scene.Path("Canvas/Unit2/Cell0/Item2") != null);
	}

	[Theory]
	[InlineData(true, true, true)]
	[InlineData(true, false, false)]
	[InlineData(false, true, false)]
	public void DeckLoadsOnlyWhenBlocksAndSkillAreBothSaved(bool blocks, bool skill, bool loaded)
	{
		// One code per deck slot; the loaded case expects code 0 as Straight in slot 0.
		var codes = new[] { 0, 1, 2, 3, 14, 15, 16, 17 };
		var prefs = SavedPrefs(() =>
		{
			PlayerPrefsX.SetIntArray("CurrentBlockCollectionBlockKey", codes);
			// Every collected card gets exp 6, so a loaded deck shows 6 where the default deck
			// shows 1.
			PlayerPrefsX.SetIntArray("CurrentBlockCollectionExpKey", codes.Select(c => 6).ToArray());
			// The theory cases save only one of the two keys to check that a half-saved deck falls
			// back to the whole default deck.
			if (blocks) PlayerPrefsX.SetIntArray("CurrentDeckBlockKey0", codes);
			if (skill) ObscuredPrefs.SetInt("CurrentSkillTypeKey0", (int)SkillType.Type.Paint1);
		});
		try
		{
			Launcher.Launch(prefs: prefs);
			var deck = DeckManager.Instance().GetCurrentDeck();
			Assert.Equal(loaded ? BlockType.CardType.Straight : BlockType.CardType.Z, deck.blocks[0].cardType);
			Assert.Equal(loaded ? 6 : 1, deck.blocks[0].cardExp);
			Assert.Equal(loaded ? SkillType.Type.Paint1 : SkillType.Type.Fire1, deck.skill.type);
			Assert.Equal(8, deck.blocks.Count);

			// No save call is made here; the relaunch reads the changes back from the prefs file.
			DeckManager.Instance().ChangeBlock(new BlockCardTypeInfo(BlockType.CardType.H, 1), 7);
			DeckManager.Instance().ChangeSkill(new Skill(SkillType.Type.Clean1, 1));
			Launcher.Launch(prefs: prefs);
			deck = DeckManager.Instance().GetCurrentDeck();
			Assert.Equal(BlockType.CardType.H, deck.blocks[7].cardType);
			Assert.Equal(SkillType.Type.Clean1, deck.skill.type);
		}
		finally
		{
			File.Delete(prefs);
		}
	}

	[Theory]
	[InlineData(BlockType.CardType.Z, 1, 2)]
	[InlineData(BlockType.CardType.Straight, 1, 1)]
	[InlineData(BlockType.CardType.Straight, 2, 2)]
	public void AddingACardOwnsItOrRaisesItsExp(BlockType.CardType type, int times, int exp)
	{
		// Z is owned at exp 1, so one add raises it to 2 and the count stays 8; Straight is not,
		// so its first add owns it at exp 1 and the count becomes 9, and a second add gives 2. The
		// 5 passed never becomes the exp.
		Launcher.Launch();
		var collection = BlockCollectionManager.Instance();
		for (int i = 0; i < times; i++)
		{
			collection.AddCollection(new BlockCardTypeInfo(type, 5));
		}
		Assert.Equal(exp, collection.GetBlock(type).cardExp);
		Assert.Equal(type == BlockType.CardType.Z ? 8 : 9, collection.GetCollection().Count);
	}

	[Fact]
	public void CollectionAnswersWithoutDeckSwapsAndReloads()
	{
		var prefs = SavedPrefs(() => { });
		try
		{
			Launcher.Launch(prefs: prefs);
			var collection = BlockCollectionManager.Instance();
			// An unowned type answers with exp 0 instead of failing.
			Assert.Equal(0, collection.GetBlock(BlockType.CardType.Hole).cardExp);
			Assert.Equal(8, collection.GetCollection().Count);
			collection.AddCollection(new BlockCardTypeInfo(BlockType.CardType.Hole, 1));
			// The default collection is exactly the deck, so only the newly added Hole is outside
			// it.
			Assert.Equal(new[] { BlockType.CardType.Hole }, collection.GetCollectionWithoutDeck().Select(b => b.cardType));
			// ChangeType swaps the two entries' places: after the reload Hole sits at index 0
			// where Z was, and Z at index 8 where Hole had been appended.
			collection.ChangeType(collection.GetBlock(BlockType.CardType.Z), collection.GetBlock(BlockType.CardType.Hole));
			// SetCollection overwrites the exp outright, unlike AddCollection's increment.
			collection.SetCollection(new BlockCardTypeInfo(BlockType.CardType.W, 10));

			Launcher.Launch(prefs: prefs);
			var types = BlockCollectionManager.Instance().GetCollection();
			Assert.Equal(BlockType.CardType.Hole, types[0].cardType);
			Assert.Equal(BlockType.CardType.Z, types[8].cardType);
			Assert.Equal(10, BlockCollectionManager.Instance().GetBlock(BlockType.CardType.W).cardExp);
		}
		finally
		{
			File.Delete(prefs);
		}
	}
}
