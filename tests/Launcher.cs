using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>Starts the program as the host does, for the tests.</summary>
public static class Launcher
{
	/// <summary>Starts on the loading scene and runs until the game scene is up. A returning
	/// player (tutorial finished) unless told otherwise; prefs and services files are optional, and before
	/// changes the stand-ins' data before the game scene is built.</summary>
	public static void Launch(bool tutorialFinished = true, string prefs = null, string services = null, System.Action before = null)
	{
		Scene.Start(prefs, services);
		before?.Invoke();
		if (tutorialFinished)
		{
			ObscuredPrefs.SetInt("TutorialManager.TutorialFinishKey", 1);
		}
		Commands.Run("wait 0.5");
	}
}
