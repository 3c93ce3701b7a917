/*
 * Signs up a guest through the full client and server, checks the starting lobby and the server's
 * record, then restarts the client to confirm the saved guest logs straight in.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void GuestSignsUpAndReachesTheLobbyThenLogsStraightInNextRun()
	{
		using (JobSession session = new JobSession()) {
			Assert.Contains("scene: FacebookLoginScene", session.Run("screen"));
			// The name keeps letters, digits and spaces and is cut to twelve characters, giving
			// "Som Chai1234".
			string lobby = session.SignUpGuest("Som Chai!!_1234567890");
			Assert.Contains("scene: LobbyScene", lobby);
			Assert.Contains("text m_chipText: 50,000", lobby);
			Assert.Contains("text m_levelText: 1", lobby);
			Assert.Contains("Som Chai1234 chip=50000 gold=30 level=1 online", session.Server.Command("players"));

			// quit (the connection closes) and start again: the saved guest logs straight in
			GameState.GetInstance().Disconnect();
			session.Run("wait 0.5");
			Player.Start();
			session.Run("wait 2");
			Assert.Contains("scene: LobbyScene", session.Run("screen"));
		}
	}
}
