// The host's scene builder: the deck and collection, and the "DragUnits" tool scene.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	/// <summary>
	/// Canvas/DeckPanel (hidden until DeckPanel.Show): the battle deck (8 cards and the skill card)
	/// first, then the block collection (8 cards a page) with its footer.
	/// </summary>
	static void BuildDeck(GameObject canvas)
	{
		var deck = Make("DeckPanel", canvas, typeof(DeckPanel));
		var battle = Make("BattleDeckPanel", deck, typeof(BattleDeckPanel), typeof(CardExchange));
		Set(battle.GetComponent<BattleDeckPanel>(), "cardList", Cards(battle));
		var skillCard = Make("SkillCard", battle, typeof(SkillCard));
		var shape = Make("SkillShape", skillCard, typeof(SkillShape));
		Set(skillCard.GetComponent<SkillCard>(), "skillShape", shape.GetComponent<SkillShape>());
		var groups = new List<SkillGroup>();
		foreach (SkillShapeType.Type type in Enum.GetValues(typeof(SkillShapeType.Type)))
		{
			var group = Make(type.ToString(), shape, typeof(Image), typeof(SkillGroup));
			Set(group.GetComponent<SkillGroup>(), "images", new List<Image> { group.GetComponent<Image>() });
			group.SetActive(false);
			groups.Add(group.GetComponent<SkillGroup>());
		}
		Set(shape.GetComponent<SkillShape>(), "groups", groups);

		var collection = Make("BlockCollectionPanel", deck, typeof(BlockCollectionPanel));
		Set(collection.GetComponent<BlockCollectionPanel>(), "cards", Cards(collection));
		var footer = Make("FooterPanel", collection, typeof(BlockCollectionFooterPanel));
		Set(footer.GetComponent<BlockCollectionFooterPanel>(), "buttons",
			Enumerable.Range(0, 3).Select(i => Make("PageButton" + i, footer, typeof(DeckFotterButton)).GetComponent<DeckFotterButton>()).ToList());
		deck.SetActive(false);
	}

	static List<Card> Cards(GameObject parent)
	{
		return Enumerable.Range(0, DeckManager.DeckCardNumber).Select(i => Make("Card" + i, parent, typeof(Card)).GetComponent<Card>()).ToList();
	}

	static void LinkDeck()
	{
		// Skill icons, unless the coins part has set them: one per SkillType.Type, and four special ones.
		var icon = Path("Manager/SkillIcon").GetComponent<SkillIcon>();
		if (FieldOf(typeof(SkillIcon), "icons").GetValue(icon) == null)
		{
			Set(icon, "icons", Enumerable.Range(0, SkillType.SkillTypeNumber()).Select(i => new Texture2D(64, 64)).ToList());
			Set(icon, "specialIcons", Enumerable.Range(0, 4).Select(i => new SkillIcon.SpecialIcon
			{ normalIcon = new Texture2D(64, 64), blackIcon = new Texture2D(64, 64), whiteIcon = new Texture2D(64, 64) }).ToList());
		}
	}

	/// <summary>
	/// Tool scene "DragUnits": two DummyControlUnits of two cells each; an item in the first cell of
	/// each unit. DragUnits.Drop(item path, cell path) drags an item onto a cell as the event system does.
	/// </summary>
	static void RegisterDeckTools()
	{
		Engine.RegisterScene("DragUnits", () =>
		{
			var canvas = Make("Canvas", null, typeof(Canvas), typeof(DragUnits));
			for (int u = 1; u <= 2; u++)
			{
				var unit = Make("Unit" + u, canvas, typeof(DummyControlUnit));
				for (int c = 0; c < 2; c++)
				{
					var cell = Make("Cell" + c, unit, typeof(Image), typeof(DragAndDropCell));
					if (c == 0) Make("Item" + u, cell, typeof(Image), typeof(AdjustBlock), typeof(DragAndDropItem));
				}
			}
		});
	}
}

/// <summary>The DragUnits scene's pointer: drags an item onto a cell through the EventSystems calls.</summary>
public class DragUnits : MonoBehaviour
{
	public void Drop(string item, string cell)
	{
		var drag = Scene.Path(item).GetComponent<DragAndDropItem>();
		var target = Scene.Path(cell);
		var data = new UnityEngine.EventSystems.PointerEventData();
		drag.OnBeginDrag(data);
		Input.mousePosition = target.transform.position;
		drag.OnDrag(data);
		target.GetComponent<DragAndDropCell>().OnDrop(data);
		drag.OnEndDrag(data);
	}
}
