/*
 * Holds one profile texture for the black side and one for the white side of a battle. For a side
 * whose texture was never set, or was set to null, it returns the serialized dummyTexture instead.
 */
using UnityEngine;

public class BattleProfileManager : MonoBehaviour {

	private static BattleProfileManager manager;

	public static BattleProfileManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag ("Manager").GetComponentInChildren<BattleProfileManager> ();
		}
		return manager;
	}

	Texture2D blackTexture;
	Texture2D whiteTexture;

	[SerializeField] Texture2D dummyTexture;

	public void SetProfileImage(bool isBlack, Texture2D texture) {
		if (isBlack) {
			blackTexture = texture;
		}else {
			whiteTexture = texture;
		}
	}

	public Texture2D GetProfileImage(bool isBlack) {
		if (isBlack) {
			if (blackTexture == null) {
				return dummyTexture;
			}
			return blackTexture;
		}else {
			if (whiteTexture == null) {
				return dummyTexture;
			}
			return whiteTexture;
		}
	}

}
