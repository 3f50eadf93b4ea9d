/*
 * Fixed game colors, each built anew on every call with alpha 1 by the three-argument Color
 * constructor.
 */
using UnityEngine;

/// <summary>
/// ゲームで使う色。UnityEngine.ColorUtility ではなくこちらが使われる。
/// </summary>
public class ColorUtility {

	public static Color GrayColor() {
		return new Color(0.6f, 0.6f, 0.6f);
	}

	public static Color GrayColor4() {
		return new Color(0.75f, 0.75f, 0.75f);
	}

	public static Color GrayColor5() {
		return new Color(0.85f, 0.85f, 0.85f);
	}

	public static Color GrayColor6() {
		return new Color(0.45f, 0.45f, 0.45f);
	}

	public static Color GreenColor() {
		return new Color(0.3f, 0.8f, 0.4f);
	}

	public static Color PinkColor() {
		return new Color(0.95f, 0.45f, 0.65f);
	}

	/// <summary>
	/// 黒(先手)と白(後手)のプレイヤー色。
	/// </summary>
	public static Color PlayerColor(bool isBlack) {
		// Black is a near-black 0.15 gray rather than pure black.
		return isBlack ? new Color(0.15f, 0.15f, 0.15f) : Color.white;
	}
}
