/// <summary>
/// Plain data holder for a server ID and four integer CCU counts; DummyServerDisplay reads userCCU
/// to pick a status icon.
/// </summary>
public class DummyServer
{

	public int serverID
	{
		get;
		set;
	}
	
	public int userCCU
	{
		get;
		set;
	}
	
	public int webCCU
	{
		get;
		set;
	}
	
	public int iosCCU
	{
		get;
		set;
	}
	
	public int androidCCU
	{
		get;
		set;
	}
}
