using UnityEngine;

/// <summary>
/// アプリを開いたリンク (招待の Dynamic Link など) と、そこに含まれる友達の ID。
/// </summary>
public static class URLSchemeUtility {

	const string IdKey = "id";
	const string PluginClass = "com.zennenix.urlscheme.URLScheme";

	/// <summary>
	/// 起動・復帰に使われたリンク (Android のプラグインが Intent から取る)。リンクで開かれていなければ空文字。
	/// </summary>
	public static string getURLScheme() {
		return new AndroidJavaClass(PluginClass).CallStatic<string>("getURLScheme") ?? string.Empty;
	}

	/// <summary>
	/// "...?id=XXXX&..." の XXXX。なければ空文字。
	/// </summary>
	public static string GetID(string url) {
		if (string.IsNullOrEmpty(url) || url.IndexOf('?') < 0) {
			return string.Empty;
		}
		foreach (var pair in url.Substring(url.IndexOf('?') + 1).Split('&')) {
			var keyValue = pair.Split('=');
			if (keyValue.Length == 2 && keyValue[0] == IdKey) {
				return System.Uri.UnescapeDataString(keyValue[1]);
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// 自分の ID を載せた招待リンク。
	/// </summary>
	public static string InvitationURL() {
		return "https://monotone.page.link/friend?" + IdKey + "=" + System.Uri.EscapeDataString(FirebaseLogin.CurrentUserId());
	}
}
