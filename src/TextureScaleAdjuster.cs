/*
 * Scales a profile texture's size so that its longer side is 64 and gives the new texture to
 * UserInfoManager as the small profile image.
 */
using System;
using UnityEngine;

/// <summary>
/// プロフィール画像からアップロード用の小さい画像を作る。
/// </summary>
public static class TextureScaleAdjuster {

	const int SmallSize = 64;

	/// <summary>
	/// 長い辺が SmallSize になる大きさで作り、UserInfoManager に小さい画像として持たせる
	/// (この版のテクスチャは大きさだけの空の画像なので、画素は写さない)。
	/// </summary>
	public static void CreateAndSaveSmallProfileImage(Texture2D texture) {
		// Example: 640x480 gives a scale of 0.1 and a 64x48 image. For 6400x50 the short side
		// becomes 0, and Math.Max raises it to 1.
		float scale = (float)SmallSize / Math.Max(texture.width, texture.height);
		var small = new Texture2D(Math.Max(1, (int)(texture.width * scale)), Math.Max(1, (int)(texture.height * scale)));
		UserInfoManager.Instance().SetProfileImage(small, false);
	}
}
