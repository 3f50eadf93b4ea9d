/*
 * Checks start-up and shared UI through the host: the loading scene leading to the game scene, the
 * load panel shared through NetworkConnectingPanel's statics, the Wi-Fi panel driven by
 * reachability, and the clipboard. The assembly attribute turns off parallel runs for every test
 * class in the assembly, because tests share static managers reached through Instance().
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Jobs: start and loading, the network check, the clipboard.</summary>
public class StartTests
{
	[Fact]
	public void StartLoadsTheGameSceneOnceAndKeepsTheLoadPanel()
	{
		Scene.Start();
		// The host starts on the loading scene, and the game scene is active after 0.5 s.
		Assert.Equal(Scene.Loading, Engine.ActiveScene);
		Commands.Run("wait 0.5");
		Assert.Equal("Monotone", Engine.ActiveScene);
		var manager = GameObject.FindGameObjectWithTag("Manager");
		var load = NetworkConnectingPanel.loadTestStatic;
		Assert.True(load != null);
		Commands.Run("wait 2");
		// The same Manager object after two more seconds and a single LoadTest show that the game
		// scene was not loaded a second time.
		Assert.Same(manager, GameObject.FindGameObjectWithTag("Manager"));
		Assert.Single(Scene.AllComponents().OfType<LoadTest>());
	}

	[Fact]
	public void ShowAndHideUseTheSharedLoadPanelThenTheirOwn()
	{
		Launcher.Launch();
		var own = Scene.Path("Canvas/NetworkConnectingPanel");
		var load = NetworkConnectingPanel.loadTestStatic.gameObject;
		// The panel is hidden first, so its activeSelf after Show proves that Show turned it on.
		load.SetActive(false);
		Commands.Run("tap NetworkConnectingPanel.Show");
		Assert.True(load.activeSelf);
		Assert.False(NetworkConnectingPanel.bgStatic.activeSelf);
		Assert.False(own.activeSelf);

		Commands.Run("tap NetworkConnectingPanel.Hide");
		// Hide destroys the shared panel: Unity's null check on the object and the static field
		// both read as null.
		Assert.True(load == null);
		Assert.True(NetworkConnectingPanel.loadTestStatic == null);

		Commands.Run("tap NetworkConnectingPanel.ShowFbLogin");
		Assert.True(own.activeSelf);
		Commands.Run("tap NetworkConnectingPanel.Hide");
		// Hide leaves the login panel up; only HideFbLogin closes it. Once the shared panel is
		// gone, Show and Hide do not bring up this panel.
		Assert.True(own.activeSelf);
		Commands.Run("tap NetworkConnectingPanel.HideFbLogin");
		Assert.False(own.activeSelf);
		Commands.Run("tap NetworkConnectingPanel.Show");
		Commands.Run("tap NetworkConnectingPanel.Hide");
		Assert.False(own.activeSelf);
	}

	[Fact]
	public void NetworkPanelFollowsReachability()
	{
		Launcher.Launch();
		var panel = Scene.Path("Canvas/WifiConnectionPanel");
		Commands.Run("net none");
		// Each change in reachability is given 3.1 s before the panel and IsUsableInternet are
		// checked.
		Commands.Run("wait 3.1");
		Assert.True(panel.activeSelf);
		Assert.False(ConnectManager.Instance().IsUsableInternet());
		Commands.Run("net carrier");
		Commands.Run("wait 3.1");
		Assert.False(panel.activeSelf);
		Assert.True(ConnectManager.Instance().IsUsableInternet());
		Commands.Run("net none");
		Commands.Run("wait 3.1");
		Commands.Run("net wifi");
		Commands.Run("wait 3.1");
		Assert.False(panel.activeSelf);
		Assert.True(ConnectManager.Instance().IsUsableInternet());
	}

	[Fact]
	public void ClipboardReturnsWhatWasSet()
	{
		Launcher.Launch();
		UniClipboard.SetText("invite code 42");
		Assert.Equal("invite code 42", UniClipboard.GetText());
		// Off Android it is the system copy buffer.
		Assert.Equal("invite code 42", GUIUtility.systemCopyBuffer);
	}
}
