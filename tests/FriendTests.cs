/*
 * Exercises login, friend lists and rankings, friend battles, invitations and shares, review
 * prompts, links, version checks and the guide, all through the game's UI and service data the
 * tests can edit. Launch clears the social and reservation statics, starts the scene and sets the
 * incoming link. It then applies the caller's service and prefs edits, marks the tutorial
 * finished, and waits half a second for startup to run. Tests tap through Commands and read
 * results from scene objects, from Db and from the recorded native share calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using CodeStage.AntiCheat.ObscuredTypes;
using SocialLibrary;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs: accounts, friends, invitations and shares.</summary>
public class FriendTests
{
	/// <summary>
	/// Returns the live database node, so reads after a tap see what the game wrote and writes
	/// change what it reads next.
	/// </summary>
	static JsonObject Db { get { return (JsonObject)ServiceData.Section("firebase")["database"]; } }

	/// <summary>Starts as Launcher does, with the stand-ins' data and the prefs changed before the game scene is built.</summary>
	static void Launch(Action<JsonObject> services = null, Action prefs = null, string link = "")
	{
		// Clears the static answer, the sent list and the reservation id so one test's social
		// state cannot carry into the next.
		NativeSocial.Answer = null;
		NativeSocial.Sent.Clear();
		FirebaseFriendReservation.reservationId = "";
		// Fixes the language so localized checks such as the guide title start from English.
		I2.Loc.LocalizationManager.CurrentLanguage = "English";
		Scene.Start();
		// Sets the link the game reads at startup; the default is an empty link.
		new AndroidJavaClass("com.zennenix.urlscheme.URLScheme").CallStatic("setURLScheme", link);
		services?.Invoke(ServiceData.Root);
		ObscuredPrefs.SetInt("TutorialManager.TutorialFinishKey", 1);
		prefs?.Invoke();
		// The half-second wait lets startup run on the edited data before the test taps anything.
		Commands.Run("wait 0.5");
	}

	static void Run(params string[] lines)
	{
		foreach (var line in lines) Commands.Run(line);
	}

	static string Result() { return Scene.Path("Canvas/HostControls/Result").GetComponent<Text>().text; }

	static bool Active(string path) { return Scene.Path("Canvas/" + path).activeSelf; }

	/// <summary>
	/// Finds a descendant Text by object name; First throws if none matches.
	/// </summary>
	static string Child(Component c, string name) { return c.GetComponentsInChildren<Text>().First(t => t.name == name).text; }

	static FriendCell[] Cells(string list) { return Scene.Path("Canvas/FriendPanel/" + list + "/Content").GetComponentsInChildren<FriendCell>(); }

	static string[] Rows(string list)
	{
		// Each row is name, rating and the shown rank, so a record with no name or rating reads "
		// 0 #n".
		return Cells(list).Select(c => c.friendInfo.name + " " + c.friendInfo.rating + " #" + Child(c, "rankingNumber")).ToArray();
	}

	static void OpenFriends() { Run("tap ModeManager.SetMode Friend", "tap FriendPanel.Show", "wait 0.3"); }

	/// <summary>Plays a CPU battle the way the matching's fallback starts one, and wins it as the CPU gives up.</summary>
	static void WinBattle(float wait = 3.2f)
	{
		// SetCPUEnemy reports the player's colour, and GiveUp gets the other side's flag so the
		// CPU resigns.
		bool player1IsBlack = GameManager.Instance().SetCPUEnemy();
		ModeManager.Instance().SetMode(ModeManager.Mode.Game);
		Commands.Run("wait 0.2");
		GameManager.Instance().GiveUp(!player1IsBlack);
		// The default 3.2 s gives the settle and its panels time to run; a short wait lets a
		// second battle follow straight on.
		Commands.Wait(wait);
	}

	[Fact]
	public void FacebookLoginSignsInAndStoresNamePictureAndFriends()
	{
		Launch();
		var picture = UserInfoManager.Instance().profileBigImageTexture;
		Run("tap HostControls.Login", "wait 0.3");
		Assert.Equal("login: ok", Result());
		Assert.Equal("player", (string)Db["facebook"]["100001"]);
		Assert.Equal("Taro Yamada", (string)Db["users"]["player"]["name"]);
		Assert.Equal("100002", (string)Db["users"]["player"]["friends"]["hanako"]);
		// NotSame shows the big texture was replaced by a new object, not edited in place.
		Assert.NotSame(picture, UserInfoManager.Instance().profileBigImageTexture);
		Assert.Equal(64, UserInfoManager.Instance().profileSmallImageTexture.width);
		Assert.Contains("gs://monotone.appspot.com/profile/player.png", ServiceData.Section("firebase")["storage"].AsArray().Select(f => (string)f));
		// A second login reports IsAlreadyLogined and does not sign in again.
		Run("tap HostControls.Login");
		Assert.Equal("login: IsAlreadyLogined", Result());
	}

	[Theory]
	[InlineData("cancel", "CannotGetAccessToken")]
	[InlineData("firebase", "FailedFirebaseLogin")]
	[InlineData("me", "FailedGetUserName")]
	[InlineData("me/picture", "FailedGetUserImage")]
	[InlineData("picture", "FailedGetUserImage")]
	[InlineData("me/friends", "FailedGetFriend")]
	public void EachLoginStepReportsItsOwnFailure(string failing, string expected)
	{
		// Each case breaks one step: the Facebook login is cancelled, Firebase allows only
		// anonymous auth, one Graph call fails, or the picture has a bad address. The result names
		// that step.
		Launch(s =>
		{
			if (failing == "cancel") s["facebook"]["login"] = "cancel";
			else if (failing == "firebase") s["firebase"]["auth"]["providers"] = new JsonArray("anonymous");
			else if (failing == "picture") s["facebook"]["account"]["picture"] = "no address";
			else s["facebook"]["failingCalls"] = new JsonArray(failing);
		});
		Run("tap HostControls.Login", "wait 0.3");
		Assert.Equal("login: " + expected, Result());
		// The name is stored only when the failure comes after the name call, that is at the
		// picture or friends step.
		Assert.Equal(failing.StartsWith("me/") || failing == "picture", (string)Db["users"]["player"]["name"] == "Taro Yamada");
		// No failing case stores the friend, since the friends step is the last one.
		Assert.False(Db["users"]["player"]["friends"].AsObject().ContainsKey("hanako"));
	}

	[Theory]
	[InlineData("Kenji", "Yamaguchi", null, "Kenji Yamaguchi")]
	[InlineData("Hanako", "Takahashi", null, "Hanako")]
	[InlineData("Maximilianuslong", "Li", null, "Maximilianuslon")]
	[InlineData("Taro", "Yamada", "Kai", "Kai")]
	public void LoginNameIsTheFullOrFirstNameUpToFifteenCharacters(string first, string last, string existing, string expected)
	{
		// A 15-character full name is kept; a 16-character one falls back to the first name; a
		// 16-letter first name is cut to 15. A name already in prefs stays, and the database then
		// keeps "Player".
		Launch(s =>
		{
			s["facebook"]["account"]["first_name"] = first;
			s["facebook"]["account"]["last_name"] = last;
		}, () => { if (existing != null) PlayerPrefs.SetString("UserInfoManager.UserNameKey", existing); });
		Run("tap HostControls.Login", "wait 0.3");
		Assert.Equal(expected, PlayerPrefs.GetString("UserInfoManager.UserNameKey"));
		Assert.Equal(existing == null ? expected : "Player", (string)Db["users"]["player"]["name"]);
	}

	[Fact]
	public void FriendAndWorldTabsListNamesRatingsPicturesAndRanks()
	{
		// The Friend tab ranks only friends by rating, while World ranks everyone, the player
		// included.
		Launch();
		OpenFriends();
		Assert.Equal(new[] { "Mei 1550 #1", "Ken 1480 #2" }, Rows("FriendListScrollView"));
		Assert.NotNull(Cells("FriendListScrollView")[1].friendInfo.profile);
		Run("tap FriendPanel.WorldTabButtonClicked", "wait 0.3");
		Assert.False(Active("FriendPanel/FriendListScrollView"));
		Assert.Equal(new[] { "Shiro 1700 #1", "Hanako 1620 #2", "Mei 1550 #3", "Player 1500 #4", "Ken 1480 #5", "Kuro 1450 #6" },
			Rows("WorldListScrollView"));
		Run("tap FriendPanel.FriendTabButtonClicked", "wait 0.3");
		// A friend written straight into the database appears after Refresh, and the ranks are
		// renumbered.
		Db["users"]["player"]["friends"]["hanako"] = "100002";
		Run("tap FriendPanel.RefreshButtonClicked", "wait 0.3");
		Assert.Equal(new[] { "Hanako 1620 #1", "Mei 1550 #2", "Ken 1480 #3" }, Rows("FriendListScrollView"));

		// A friend whose record is gone does not hold up the list.
		Db["users"]["player"]["friends"]["gone"] = "100009";
		// The missing record becomes an empty row with rating 0, ranked last, and the spinner
		// still stops.
		Run("tap FriendPanel.RefreshButtonClicked", "wait 0.3");
		Assert.False(Active("FriendPanel/ActivityIndicator"));
		Assert.Equal(new[] { "Hanako 1620 #1", "Mei 1550 #2", "Ken 1480 #3", " 0 #4" }, Rows("FriendListScrollView"));
	}

	/// <summary>AsyncTimeout's race: an answered read wins over its timer; an unanswered one fails once after 5 s.</summary>
	[Fact]
	public void UnreadFriendsFailAfterTheTimeoutWithoutHangingTheList()
	{
		Launch();
		// Success and failure counters for a read made while online and for one made after the
		// network is cut.
		int answered = 0, answeredFailed = 0, lost = 0, lostAnswered = 0;
		FirebaseFriend.GetFriendInfo("ken", (name, facebookId, rate) => answered++, () => answeredFailed++);
		// The network is cut after the first read is issued, so only the second goes unanswered.
		Run("tap ModeManager.SetMode Friend", "net none");
		FirebaseFriend.GetFriendInfo("mei", (name, facebookId, rate) => lostAnswered++, () => lost++);
		Run("tap FriendPanel.Show", "wait 1");
		// The list stays loading while its reads are outstanding.
		Assert.True(Active("FriendPanel/ActivityIndicator"));
		// 4.5 s plus up to 3 s of polling covers the 5 s timeout counted from the reads.
		Commands.Run("wait 4.5");
		// The timer runs on the thread pool, which other tests' CPU threads may hold up a little.
		for (int i = 0; i < 30 && lost == 0; i++) Commands.Wait(0.1f);
		// Each read reports exactly once: the answered one does not fail later and the lost one
		// does not succeed.
		Assert.Equal((1, 0, 1, 0), (answered, answeredFailed, lost, lostAnswered));
		Assert.False(Active("FriendPanel/ActivityIndicator"));
		// Back online, a refresh lists both friends again.
		Run("net wifi", "tap FriendPanel.RefreshButtonClicked", "wait 0.3");
		Assert.Equal(2, Rows("FriendListScrollView").Length);
	}

	[Theory]
	[InlineData(1550, 1480, 1620, "Hanako #1,Mei #2,Ken #3")]
	[InlineData(1400, 1600, 1500, "Ken #1,Hanako #2,Mei #3")]
	[InlineData(-20, 0, 3000, "Hanako #1,Ken #2,Mei #3")]
	public void FriendsAreRankedHighestRatingFirst(int mei, int ken, int hanako, string expected)
	{
		// The lambda edits Db, the same node passed in as s. Ranking is plain numeric order, so
		// -20 ranks below 0 and 0 below 3000.
		Launch(s =>
		{
			Db["users"]["player"]["friends"]["hanako"] = "100002";
			Db["users"]["mei"]["rate"] = mei;
			Db["users"]["ken"]["rate"] = ken;
			Db["users"]["hanako"]["rate"] = hanako;
		});
		OpenFriends();
		Assert.Equal(expected, string.Join(",", Cells("FriendListScrollView").Select(c => c.friendInfo.name + " #" + Child(c, "rankingNumber"))));
	}

	[Theory]
	[InlineData("ID7", "monotone-cpu.appspot.com/cpu/7.png", true)]
	[InlineData("ID7", "monotone.appspot.com/profile/ID7.png", false)]
	[InlineData("IDx", "monotone.appspot.com/profile/IDx.png", true)]
	[InlineData("xID3", "monotone-cpu.appspot.com/cpu/3.png", false)]
	public void IdsOfIDAndANumberTakeTheCpuPicture(string id, string file, bool pictured)
	{
		// Only an id of "ID" followed by digits gets the CPU picture for that number, and only
		// when that file exists. "IDx" falls back to its profile file, and "xID3" gets no CPU
		// picture.
		Launch(s =>
		{
			Db["ranking"] = new JsonArray(id);
			Db["users"][id] = new JsonObject { ["name"] = "Someone", ["rate"] = 1 };
			s["firebase"]["storage"] = new JsonArray("gs://" + file);
		});
		Run("tap ModeManager.SetMode Friend", "tap FriendPanel.WorldTabButtonClicked", "wait 0.3");
		Assert.Equal(pictured, Cells("WorldListScrollView").Single().friendInfo.profile != null);
	}

	[Fact]
	public void FriendBattleWaitsForTheFriendAndBackGivesTheCoinsBack()
	{
		// Starts with 30 coins: the visibility item costs 10, paid when the battle is chosen, and
		// backing out refunds it.
		Launch(prefs: () => ObscuredPrefs.SetInt("CurrentCoinNumberKey", 30));
		OpenFriends();
		Run("tap FriendCell.FriendButtonClicked", "wait 0.5");
		Assert.True(Active("FriendPanel/ItemPanel"));
		Assert.Equal("Mei", Child(Scene.Path("Canvas/FriendPanel/ItemPanel/FriendProfilePanel").transform, "name"));
		Run("tap ItemPanel.VisibilityEnemyBlockButtonClicked", "tap ItemPanel.BattleButtonClicked", "wait 0.5");
		Assert.Equal(20, CoinManager.Instance().GetCoin());
		var ids = GameManager.Instance().friendBattleIds;
		Assert.Equal(("player", "mei"), (ids.selfFirebaseId, ids.friendFirebaseId));
		// The game waits in Connect mode inside a Photon room; Back leaves the room and returns to
		// Friend mode.
		Assert.Equal(ModeManager.Mode.Connect, ModeManager.Instance().GetMode());
		Assert.True(Active("ConnectPanel/onFriendConnectingPanel"));
		Assert.True(PhotonNetwork.inRoom);
		Run("tap ConnectPanel.OnBackButtonClicked", "wait 0.5");
		Assert.Equal(ModeManager.Mode.Friend, ModeManager.Instance().GetMode());
		Assert.Equal(30, CoinManager.Instance().GetCoin());
		Assert.False(PhotonNetwork.inRoom);
	}

	[Fact]
	public void InvitationsAndSharesReachTheShareSheetAndPayFiveCoinsOnSuccess()
	{
		Launch();
		// Invitation buttons only reach the native share sheet; the prefixes of the sent entries
		// show their order, and none of them pays.
		Run("tap ModeManager.SetMode Friend", "tap FriendPanel.InvitationButtonClicked", "tap FriendInvitationPanel.Show",
			"tap FriendInvitationPanel.LineButtonClicked", "tap FriendInvitationPanel.FacebookButtonClicked",
			"tap FriendInvitationPanel.FacebookShareButtonClicked", "tap FriendInvitationPanel.TwitterShareButtonClicked");
		Assert.Equal(new[] { "share", "line", "facebook invite", "facebook", "twitter" }, NativeSocial.Sent.Select(s => s.Split(':')[0]));
		// The first share carries the player's id and an image.
		Assert.EndsWith("id=player [invitation.png]", NativeSocial.Sent[0]);
		Assert.Equal(0, CoinManager.Instance().GetRealCoin());

		// The invite panel pays 5 coins per success: Facebook pays at once, LINE on return after
		// pause and resume. A pause and resume with no button pressed pays nothing.
		Run("tap SocialInvitePanel.Show", "tap SocialInvitePanel.FacebookButtonClicked");
		Assert.Equal(5, CoinManager.Instance().GetRealCoin());
		Run("tap SocialInvitePanel.Show", "tap SocialInvitePanel.LineButtonClicked", "pause", "resume");
		Assert.Equal(10, CoinManager.Instance().GetRealCoin());
		Run("tap SocialInvitePanel.Show", "pause", "resume");
		Assert.Equal(10, CoinManager.Instance().GetRealCoin());
		// A share also pays 5 and closes its panel.
		Run("tap SocialSharePanel.Show", "tap SocialSharePanel.TwitterButtonClicked", "wait 0.3");
		Assert.Equal(15, CoinManager.Instance().GetRealCoin());
		Assert.False(Active("SocialSharePanel"));

		// A cancelled answer pays for neither the share nor the invite; Answer is reset so later
		// sends succeed again.
		NativeSocial.Answer = "Result: Cancelled";
		Run("tap SocialSharePanel.Show", "tap SocialSharePanel.FacebookButtonClicked", "tap SocialInvitePanel.FacebookButtonClicked");
		NativeSocial.Answer = null;
		Assert.Equal(15, CoinManager.Instance().GetRealCoin());
	}

	[Fact]
	public void ReviewIsOfferedOnEveryFifteenthWinUntilReviewedOrDeclined()
	{
		// 14 stored wins plus this one make 15, which offers the review.
		Launch(prefs: () => ObscuredPrefs.SetInt("RecordManager.BlackVictoryKey", 14));
		WinBattle();
		Assert.True(Active("ReviewPanel"));
		// Never-show sets RatedKey, and deleting that key brings the offer back.
		Run("tap ReviewPanel.NeverShowButtonClicked", "wait 0.3");
		Assert.False(Active("ReviewPanel"));
		Assert.False(ReviewPanel.ShouldShowReviewPanel());

		PlayerPrefs.DeleteKey("RatedKey");
		Assert.True(ReviewPanel.ShouldShowReviewPanel());
		// Opening the store page is only visible as an OpenURL line on stderr, so the stream is
		// captured here.
		var error = Console.Error;
		var log = new StringWriter();
		Console.SetError(log);
		Run("tap ReviewPanel.Show", "tap ReviewPanel.ReviewButtonClicked");
		Console.SetError(error);
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.zennenix.monotone", log.ToString());
		// Reviewing also stops further offers.
		Assert.False(ReviewPanel.ShouldShowReviewPanel());
	}

	[Fact]
	public void LinksWithAFriendIdReserveIt()
	{
		// The id query value of a link is reserved, even when it is not the first parameter. A
		// link opened across pause and resume replaces it, and a link without an id keeps the last
		// one.
		Launch(link: "https://monotone.page.link/friend?id=hanako");
		Assert.Equal("hanako", FirebaseFriendReservation.reservationId);
		Run("pause", "tap HostControls.OpenLink https://monotone.page.link/friend?x=1&id=ken", "resume");
		Assert.Equal("ken", FirebaseFriendReservation.reservationId);
		Run("pause", "tap HostControls.OpenLink https://monotone.page.link/top", "resume");
		Assert.Equal("ken", FirebaseFriendReservation.reservationId);
	}

	/// <summary>Nobody joins a friend's room here, so the battle set up as a friend battle is started as the matching's
	/// CPU fallback starts one; its settle records the friend.</summary>
	[Fact]
	public void BeatingAFriendRecordsThatFriendOnceForTheMission()
	{
		Launch();
		OpenFriends();
		Run("tap FriendCell.FriendButtonClicked", "wait 0.5", "tap ItemPanel.BattleButtonClicked");
		// A short wait, so the second, plain CPU battle follows straight on; after both, the
		// friend is still recorded once.
		WinBattle(0.1f);
		WinBattle();
		Assert.Equal(new[] { "mei" }, FriendRecordManager.Instance().GetFriends());
		Assert.Equal(ModeManager.Mode.Friend, ModeManager.Instance().GetMode());
		Run("tap MissionPanel.Show", "wait 0.3");
		// "show" dumps the scene as "path: text" lines; the mission cell is found by its target
		// text, then its progress is checked under the same path prefix.
		var lines = Commands.Run("show").Split('\n');
		var cell = lines.First(l => l.EndsWith("targetText: Beat 1 different friends")).Split("/targetText")[0];
		Assert.Contains(cell + "/MissionProgressPanel/progressText: 1/1", lines);
	}

	[Theory]
	[InlineData("1.3.0", null, true, false)]
	[InlineData("2.0.0", null, true, false)]
	[InlineData("1.2.5", "1.1.0", false, true)]
	[InlineData("1.2.0", "1.2.0", false, false)]
	public void NewerMajorOrMinorForcesTheUpdateElseAnOlderStoredVersionClearsRecords(string latest, string stored, bool panel, bool cleared)
	{
		// Against the running 1.2.0, a newer minor or major version forces the update. A newer
		// patch does not, but an older stored version clears the victory records. Either way the
		// running version is stored.
		Launch(s => Db["version"] = latest, () =>
		{
			ObscuredPrefs.SetInt("RecordManager.WhiteVictoryKey", 5);
			if (stored != null) ObscuredPrefs.SetString("PreviousVersionKey", stored);
		});
		Assert.Equal(panel, Active("ForceUpdatePanel"));
		Assert.Equal(cleared ? 0 : 5, RecordManager.Instance().TotalVictoryNumber());
		Assert.Equal("1.2.0", ObscuredPrefs.GetString("PreviousVersionKey"));
	}

	[Fact]
	public void FirebaseErrorPanelLogsInOnceTheDependenciesAreAvailable()
	{
		// The first OK leaves the panel up; the second gets past the dependency check and login
		// follows.
		Launch(s => s["firebase"]["dependencyStatus"] = "UnavailableOther");
		Assert.True(Active("FirebaseErrorPanel"));
		Assert.False(FirebaseLogin.IsLogined());
		Run("tap FirebaseErrorPanel.OKButtonClicked");
		Assert.True(Active("FirebaseErrorPanel"));
		Run("tap FirebaseErrorPanel.OKButtonClicked");
		Assert.False(Active("FirebaseErrorPanel"));
		Assert.Equal("player", FirebaseLogin.CurrentUserId());
	}

	[Fact]
	public void GuideOpensFromItsOriginInTheCurrentLanguage()
	{
		Launch();
		var guide = Scene.Path("Canvas/GuidePanel");
		// Read through a lambda so each call sees the guide's current contents.
		Func<string> title = () => Child(guide.GetComponentInChildren<GuideScrollViewPanel>(), "Title");
		Run("tap ItemPanel.GuideButtonClicked", "wait 0.5");
		Assert.Equal(GuidePanel.GuideType.Item, guide.GetComponent<GuidePanel>().guideType);
		Assert.Equal("Guide (English)", title());
		Run("tap GuidePanel.CloseButtonClicked", "wait 0.5");
		Assert.False(guide.activeSelf);

		OpenFriends();
		// The language changes before the guide opens from the friend's item panel, so the title
		// comes in Japanese.
		Run("tap FriendCell.FriendButtonClicked", "wait 0.5", "tap HostControls.Language Japanese", "tap ItemPanel.GuideButtonClicked", "wait 0.5");
		Assert.Equal(GuidePanel.GuideType.Friend, guide.GetComponent<GuidePanel>().guideType);
		Assert.Equal("Guide (Japanese)", title());
		// Puts the language back for later code in this test run.
		I2.Loc.LocalizationManager.CurrentLanguage = "English";
	}

	[Fact]
	public void FriendPictureComesOnlyWhenLoggedIn()
	{
		Launch();
		// Before login, a friend picture request yields none; after login the same id gives a
		// 200x200 picture.
		Run("tap HostControls.FriendPicture 100002", "wait 0.2");
		Assert.Equal("picture: none", Result());
		Run("tap HostControls.Login", "wait 0.3", "tap HostControls.FriendPicture 100002", "wait 0.2");
		Assert.Equal("picture: 200x200", Result());
		// A picture at a bad address fails.
		ServiceData.Section("facebook")["friends"][0]["picture"] = "no address";
		Run("tap HostControls.FriendPicture 100002", "wait 0.2");
		Assert.Equal("picture: failed", Result());
	}
}
