/// <summary>
/// The platform the client runs on; it crosses the wire as an int.
/// </summary>
public enum OSType
{
	IOS,
	ANDROID,
	FACEBOOK
}
