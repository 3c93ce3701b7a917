using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using fenrarix.dummy.card;
using UnityEngine;
using Xunit;

// GameState's connection through Packet, against a server played by the test on a loopback port.
public class PacketTests
{
	// Runs frames (DummyNetworkProcessing pumps the connection in each) until done, for at most 5 seconds.
	static void PumpUntil(Func<bool> done)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!done())
		{
			Assert.True(watch.ElapsedMilliseconds < 5000, "timed out");
			PlayerLoop.RunFrame();
			Thread.Sleep(10);
		}
	}

	// Connects GameState to a fresh listener; returns the server's end of the connection.
	static TcpClient ConnectGameState(GameState gs, TcpListener listener)
	{
		gs.Connect("127.0.0.1", ((IPEndPoint) listener.LocalEndpoint).Port);
		Task<TcpClient> accept = listener.AcceptTcpClientAsync();
		Assert.True(accept.Wait(5000), "no connection");
		TcpClient server = accept.Result;
		server.ReceiveTimeout = 5000;
		PumpUntil(() => gs.Connected());
		return server;
	}

	[Fact]
	public void RequestsGoOutAndRepliesReachRecvInOrder()
	{
		PlayerLoop.Reset();
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		GameState gs = GameState.GetInstance();
		TcpClient server = ConnectGameState(gs, listener);
		StreamReader reader = new StreamReader(server.GetStream(), Encoding.UTF8);
		StreamWriter writer = new StreamWriter(server.GetStream(), new UTF8Encoding(false)) { AutoFlush = true };

		gs.dummyAcceptInbox(5);
		gs.dummyTing(DummyCard.createCardByValue(47));
		Assert.Equal("{\"cmd\":\"SendDummyAcceptInbox\",\"args\":[5]}", reader.ReadLine());
		Assert.Equal("{\"cmd\":\"SendDummyTing\",\"args\":[47]}", reader.ReadLine());

		writer.Write("{\"cmd\":\"recvDummyNewInbox\",\"args\":[2]}\n{\"cmd\":\"recvDummyNewInbox\",\"args\":[3]}\n");
		writer.Write("{\"cmd\":\"recvDummyInbox\",\"args\":[[{\"id\":9,\"uid\":\"u1\",\"profile_pic_uid\":\"p1\"," +
			"\"title\":\"ของขวัญ\",\"description\":\"d\",\"bg_type\":1,\"chip\":500,\"created_datetime\":\"2026-01-01\"," +
			"\"is_see\":true,\"see_datetime\":null,\"is_ok\":false,\"ok_datetime\":null}]]}\n");
		PumpUntil(() => DummyInboxController.GetInstance().dummyInboxs.Exists(i => i.id == 9));

		Assert.Equal(3, DummyInboxController.GetInstance().numNewInboxs);
		DummyInbox inbox = DummyInboxController.GetInstance().dummyInboxs[0];
		Assert.Equal(9, inbox.id);
		Assert.Equal("ของขวัญ", inbox.title);
		Assert.Equal(500, inbox.chip);
		Assert.True(inbox.is_see);
		Assert.Null(inbox.see_datetime);

		// Disconnect ends in OnDisconnected, which consumes the one-shot silent flag.
		gs.m_notShowDisconnectedPopup = true;
		gs.Disconnect();
		PumpUntil(() => !gs.m_notShowDisconnectedPopup);
		Assert.Null(reader.ReadLine());
		server.Close();
		listener.Stop();
	}

	[Fact]
	public void ServerClosingReachesOnDisconnected()
	{
		PlayerLoop.Reset();
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		GameState gs = GameState.GetInstance();
		TcpClient server = ConnectGameState(gs, listener);

		// Silent, so OnDisconnected shows no reconnect dialog; it clears the flag when it runs.
		gs.m_notShowDisconnectedPopup = true;
		server.Close();
		PumpUntil(() => !gs.m_notShowDisconnectedPopup);
		Assert.False(gs.Connected());

		// GameState is DISCONNECTED again, so a new Connect goes out.
		TcpClient again = ConnectGameState(gs, listener);
		gs.m_notShowDisconnectedPopup = true;
		again.Close();
		PumpUntil(() => !gs.m_notShowDisconnectedPopup);
		listener.Stop();
	}
}
