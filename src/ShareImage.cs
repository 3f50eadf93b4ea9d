/*
 * Posts the invitation text, the invitation link and the invitation image through NativeSocial's
 * "share" channel, with no result callback.
 */
using SocialLibrary;

/// <summary>
/// 招待の画像を端末の共有シートで送る (フレンド画面の招待ボタン)。
/// </summary>
public static class ShareImage {

	const string ImageName = "invitation.png";
	const string Message = "Let's play MONOTONE together!";

	public static void Share() {
		NativeSocial.Post("share", Message + " " + URLSchemeUtility.InvitationURL(), ImageName, null, null);
	}
}
