/*
 * Keeps one shuffled deck per colour and the four cards currently dealt: hand[0..2] for the hand
 * boxes and hand[3] for the next box. SetDeck must run before any other call for that colour,
 * since the hand starts empty. BlockBox reads cards through BoxBlockType and refills after each
 * placement with OnPlace.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 両者のデッキの順番。対戦の始めにデッキを混ぜ、手札の3箱と次の箱に前から配る。
/// 置いた箱には次の箱のカードが入り、次の箱にはデッキの続きが入る(最後まで行けば頭に戻る。
/// 置ける数は Player.leftBlockNumber が数える)。
/// </summary>
public class BlockManager : MonoBehaviour {

	private static BlockManager manager;
	public static BlockManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BlockManager>();
		}
		return manager;
	}

	const int HandNumber = 3;

	class DeckOrder {
		public List<BlockCardTypeInfo> cards = new List<BlockCardTypeInfo>();
		// 手札の3箱と次の箱(最後)のカード
		public List<BlockCardTypeInfo> hand = new List<BlockCardTypeInfo>();
		public int drawIndex;

		public BlockCardTypeInfo Draw() {
			// Wraps with modulo once the deck runs out; an empty deck throws on the modulo by
			// zero.
			BlockCardTypeInfo card = cards[drawIndex % cards.Count];
			drawIndex++;
			return card;
		}
	}

	DeckOrder black = new DeckOrder();
	DeckOrder white = new DeckOrder();

	DeckOrder Order(bool isBlack) {
		return isBlack ? black : white;
	}

	public void SetDeck(List<BlockCardTypeInfo> deck, bool isBlack) {
		DeckOrder order = new DeckOrder();
		order.cards.AddRange(deck);
		// Fisher-Yates shuffle; Random.Range with ints excludes the upper bound, so j runs from 0
		// to i.
		for (int i = order.cards.Count - 1; i > 0; i--) {
			int j = Random.Range(0, i + 1);
			BlockCardTypeInfo card = order.cards[i];
			order.cards[i] = order.cards[j];
			order.cards[j] = card;
		}
		for (int i = 0; i <= HandNumber; i++) {
			order.hand.Add(order.Draw());
		}
		if (isBlack) {
			black = order;
		} else {
			white = order;
		}
	}

	/// <summary>
	/// 箱のカード。boxIndex が -1 なら次の箱。
	/// </summary>
	public BlockCardTypeInfo BoxBlockType(int boxIndex, bool isBlack) {
		List<BlockCardTypeInfo> hand = Order(isBlack).hand;
		return boxIndex < 0 ? hand[HandNumber] : hand[boxIndex];
	}

	/// <summary>
	/// Player.ShowBlock に渡す: 手札の3枚と次の1枚。
	/// </summary>
	public List<BlockCardTypeInfo> HandBlockTypes(bool isBlack) {
		return new List<BlockCardTypeInfo>(Order(isBlack).hand);
	}

	/// <summary>
	/// boxIndex の箱を置いたあとの補充。
	/// </summary>
	public void OnPlace(int boxIndex, bool isBlack) {
		DeckOrder order = Order(isBlack);
		// Example: with hand [A,B,C,N], placing box 1 gives [A,N,C,next drawn].
		order.hand[boxIndex] = order.hand[HandNumber];
		order.hand[HandNumber] = order.Draw();
	}
}
