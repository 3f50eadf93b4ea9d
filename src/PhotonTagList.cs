/// <summary>
/// Keys of a Photon room's custom properties. Player 1 is black and Player 2 white.
/// </summary>
public static class PhotonTagList
{
	public const string Player1Name = "player1Name";
	public const string Player2Name = "player2Name";
	public const string Player1Rating = "player1Rating";
	public const string Player2Rating = "player2Rating";
}
