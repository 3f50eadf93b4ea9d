/// <summary>
/// Holds the iOS and Android app identifiers as constants.
/// </summary>
public class AppSettings
{
	public const string iosId = "YOUR_IOS_APP_ID";
	public const string androidId = "com.zennenix.monotone";
}
