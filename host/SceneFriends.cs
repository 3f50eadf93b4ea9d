// The host's scene builder: accounts, friends, invitations and shares.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	/// <summary>
	/// Each hidden panel gets a Title Text with its type name. The GuidePanel lookup just below
	/// depends on GuidePanel being in this list.
	/// </summary>
	static void BuildFriends(GameObject canvas)
	{
		// 起動時に隠れているパネル
		foreach (var type in new[] { typeof(FirebaseErrorPanel), typeof(ForceUpdatePanel), typeof(ReviewPanel), typeof(SocialInvitePanel),
			typeof(SocialSharePanel), typeof(CannotPlayFriendBattlePanel), typeof(GuidePanel) })
		{
			var panel = Make(type.Name, canvas, type);
			Make("Title", panel, typeof(Text)).GetComponent<Text>().text = type.Name;
			panel.SetActive(false);
		}

		// 言語ごとのガイド (GetAllLanguages の順)。見分けられるように言語名の Text を持つ
		var guide = Path("Canvas/GuidePanel").GetComponent<GuidePanel>();
		var guideMain = Make("MainPanel", guide.gameObject);
		var guides = new System.Collections.Generic.List<GuideScrollViewPanel>();
		foreach (var language in I2.Loc.LocalizationManager.GetAllLanguages())
		{
			var view = Make("GuideScrollViewPanel" + language, guideMain, typeof(GuideScrollViewPanel));
			Make("Title", view, typeof(Text)).GetComponent<Text>().text = "Guide (" + language + ")";
			// Every language view starts hidden, including the current one.
			view.SetActive(false);
			guides.Add(view.GetComponent<GuideScrollViewPanel>());
		}
		Set(guide, "mainPanel", guideMain);
		Set(guide, "guideScrollViewPanels", guides);

		// フレンド画面: ヘッダー、友達とワールドの一覧 (テンプレートのセルは非表示)、フレンド対戦のアイテムパネル
		var friend = Make("FriendPanel", canvas, typeof(FriendPanel));
		friend.SetActive(false);
		var header = Make("FriendHeaderPanel", friend, typeof(FriendHeaderPanel));
		Make("FriendButton", header, typeof(Image), typeof(Button));
		Make("WorldButton", header, typeof(Image), typeof(Button));
		// The buttons are taken by child index, so FriendButton must be made before WorldButton.
		Set(header.GetComponent<FriendHeaderPanel>(), "friendButton", header.transform.GetChild(0).GetComponent<Button>());
		Set(header.GetComponent<FriendHeaderPanel>(), "worldButton", header.transform.GetChild(1).GetComponent<Button>());
		foreach (var list in new[] { "FriendListScrollView", "WorldListScrollView" })
		{
			// Each list is ScrollView > Content > CellTemplate. LinkFriends reads the templates by
			// exactly these paths.
			var content = Make("Content", Make(list, friend, typeof(ScrollRect)));
			Make("CellTemplate", content, typeof(FriendCell)).SetActive(false);
		}
		// The world list starts hidden, so the friend list is the one shown first.
		Path("Canvas/FriendPanel/WorldListScrollView").SetActive(false);
		var spinner = Make("ActivityIndicator", friend, typeof(Text));
		spinner.GetComponent<Text>().text = "Loading";
		spinner.SetActive(false);
		Set(friend.GetComponent<FriendPanel>(), "activityIndicator", spinner);
		Make("FriendInvitationPanel", friend, typeof(FriendInvitationPanel)).SetActive(false);

		// This item panel is the only one flagged isFriendBattle and the only one holding a
		// FriendProfilePanel. LinkFriends gives that profile panel to both item panels.
		var item = Make("ItemPanel", friend, typeof(ItemPanel));
		item.SetActive(false);
		var itemPanel = item.GetComponent<ItemPanel>();
		itemPanel.isFriendBattle = true;
		Make("FriendProfilePanel", item, typeof(FriendProfilePanel));
		foreach (var type in new[] { ItemType.Type.VisibilityEnemyBlock, ItemType.Type.IncreaseSkillNumber, ItemType.Type.VisibilityNextBlock })
		{
			var button = Make(type + "Button", item, typeof(ItemButton)).GetComponent<ItemButton>();
			button.skillType = type;
			// The field names are built the same way as in BuildBattle, e.g.
			// "increaseSkillNumberButton".
			Set(itemPanel, char.ToLower(type.ToString()[0]) + type.ToString().Substring(1) + "Button", button);
		}

		// The Result Text is the child that LinkFriends hands to HostControls.result.
		Make("Result", Make("HostControls", canvas, typeof(HostControls)), typeof(Text));
	}

	static void LinkFriends()
	{
		var friend = Path("Canvas/FriendPanel").GetComponent<FriendPanel>();
		Set(friend, "cellTemplate", Path("Canvas/FriendPanel/FriendListScrollView/Content/CellTemplate").GetComponent<FriendCell>());
		Set(friend, "worldCellTemplate", Path("Canvas/FriendPanel/WorldListScrollView/Content/CellTemplate").GetComponent<FriendCell>());
		Set(friend, "friendListScrollView", Path("Canvas/FriendPanel/FriendListScrollView").GetComponent<ScrollRect>());
		Set(friend, "worldListScrollView", Path("Canvas/FriendPanel/WorldListScrollView").GetComponent<ScrollRect>());
		Set(friend, "itemPanel", Path("Canvas/FriendPanel/ItemPanel").GetComponent<ItemPanel>());
		Link("LoginManager.firebaseErrorPanel", "Canvas/FirebaseErrorPanel");
		Link("BattleInfoManager.forceUpdatePanel", "Canvas/ForceUpdatePanel");
		Link("HostControls.result", "Canvas/HostControls/Result");
		// Either item panel may be missing, depending on which builders ran. A null entry is
		// skipped.
		foreach (var item in new[] { Path("Canvas/TopBattlePanel/ItemPanel"), Path("Canvas/FriendPanel/ItemPanel") })
		{
			if (item == null) continue;
			Set(item.GetComponent<ItemPanel>(), "friendProfilePanel", Path("Canvas/FriendPanel/ItemPanel/FriendProfilePanel").GetComponent<FriendProfilePanel>());
			Set(item.GetComponent<ItemPanel>(), "cannotPlayFriendBattlePanel", Path("Canvas/CannotPlayFriendBattlePanel").GetComponent<CannotPlayFriendBattlePanel>());
			Set(item.GetComponent<ItemPanel>(), "guidePanel", Path("Canvas/GuidePanel").GetComponent<GuidePanel>());
		}
	}
}

/// <summary>
/// What the game has no screen for, as host controls: the account buttons that call FBSDKLogin.Login and
/// FacebookFriend.GetUserProfileImage (the outcome goes to the result Text), and the device opening the app
/// through a link, switching its language or using its clipboard.
/// </summary>
public class HostControls : MonoBehaviour
{
	public Text result;

	public void Login()
	{
		// The text says "waiting" until one of the two callbacks replaces it.
		result.text = "login: waiting";
		FBSDKLogin.Instance().Login(() => result.text = "login: ok", failed => result.text = "login: " + failed);
	}

	public void FriendPicture(string facebookId)
	{
		// If neither callback runs, the text stays "picture: none".
		result.text = "picture: none";
		FacebookFriend.Instance().GetUserProfileImage(facebookId,
			texture => result.text = "picture: " + texture.width + "x" + texture.height, () => result.text = "picture: failed");
	}

	/// <summary>The link the device hands over (the URL scheme plug-in's Intent); then `resume`.</summary>
	public void OpenLink(string url)
	{
		// AndroidJavaClass reaches Java only in the Android player.
		new AndroidJavaClass("com.zennenix.urlscheme.URLScheme").CallStatic("setURLScheme", url);
	}

	public void Language(string language)
	{
		I2.Loc.LocalizationManager.CurrentLanguage = language;
	}

	/// <summary>The clipboard (UniClipboard; off Android the system copy buffer): copies the text, then shows what it reads back.</summary>
	public void Copy(string text)
	{
		UniClipboard.SetText(text);
		// Reading the clipboard back shows what it really holds, which can differ from the text
		// that was set.
		result.text = "clipboard: " + UniClipboard.GetText();
	}
}
