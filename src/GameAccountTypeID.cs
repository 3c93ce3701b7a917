/// <summary>
/// The account a player logs in with; it crosses the wire as an int, so the order is the server's.
/// </summary>
public enum GameAccountTypeID
{
	None,
	Facebook,
	GuestIOS,
	GuestAndroid,
	GameCenter,
	GooglePlay
}
