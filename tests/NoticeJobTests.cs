using System;
using System.IO;
using System.Net.Sockets;
using Xunit;

public class NoticeJobTests
{
	static void Log(string s) { File.AppendAllText("/tmp/notices/explore.txt", s + "\n-----\n"); }

	[Fact]
	public void MaintenanceSceneGoesBackToLoginWhenItEnds()
	{
		using (JobSession session = new JobSession()) {
			session.Server.Command("maintenance on");
			Log(session.SignUpGuest());
			session.Server.Command("maintenance off");
			Log(session.Run("wait 25", "screen"));
			Log(session.Run("wait 6", "screen"));
		}
	}

	[Fact]
	public void BusyAndLoggedInElsewhereScenesGoBackToLoginOnOk()
	{
		using (JobSession session = new JobSession()) {
			session.Server.Command("busy on");
			Log(session.SignUpGuest());
			session.Server.Command("busy off");
			// the same player logs in on another device
			using (TcpClient other = new TcpClient("127.0.0.1", session.Server.Port)) {
				StreamWriter writer = new StreamWriter(other.GetStream()) { AutoFlush = true };
				writer.WriteLine("{\"cmd\":\"SendLogin\",\"args\":[\"" + GameState.GetInstance().uid + "\",3,\"\",\"Other\",\"1\",\"1\"]}");
				session.Run("wait 0.5");
				Log(session.Server.Command("players"));
				Log(session.Run("click buttonOk", "wait 2", "screen"));
			}
			Log(session.Run("wait 0.5"));
			Log(session.Run("click buttonOk", "wait 2", "screen"));
		}
	}

	[Fact]
	public void ForcedGuestUpgradeLogsInWithTheNewAccount()
	{
		using (JobSession session = new JobSession()) {
			session.Server.Command("upgrade on");
			Log(session.SignUpGuest());
			Environment.SetEnvironmentVariable("DUMMY_FACEBOOK_USER", "fb1001");
			try {
				Log(session.Run("click facebookButton", "wait 2", "screen"));
			} finally {
				Environment.SetEnvironmentVariable("DUMMY_FACEBOOK_USER", null);
			}
			Log(session.Server.Command("players"));
		}
	}

	[Fact]
	public void Explore()
	{
		using (JobSession session = new JobSession()) {
			session.SignUpGuest();
			session.Run("click m_cardList_0", "wait 2", "click closeButton", "wait 2", "click m_buttonClose", "wait 2");
			string uid = GameState.GetInstance().uid;
			Log(session.Server.Command("gm " + uid + " on"));
			GameState.GetInstance().Disconnect();
			Log(session.Run("wait 0.5", "click m_buttonOK", "wait 2", "screen"));
			Log(session.Run("click m_buttonQuickJoin", "wait 2", "screen"));
			Log(session.Run("wait 1", "click buttonOpenDialogChat"));
			Log(session.Run("wait 0.5", "screen"));
			Log(session.Run("click chatField"));
			Log(session.Run("type /announce hi all"));
			Log(session.Run("wait 0.5", "screen"));
			Log(session.Server.Command("players"));
		}
	}

	[Fact]
	public void LostConnectionShowsTheDialogAndItsOkLogsInAgain()
	{
		using (JobSession session = new JobSession()) {
			session.SignUpGuest();
			int port = session.Server.Port;
			session.Server.Stop();
			Log(session.Run("wait 0.5", "screen"));
			session.Server.Start(port);
			Log(session.Run("click m_buttonOK", "wait 2", "screen"));
		}
	}
}
