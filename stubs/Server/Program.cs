// Stands in for the game's server (a separate program, not part of the project). Run it with the port to
// listen on (0 = any): it prints "listening 127.0.0.1:PORT", then takes console commands on standard input
// ("quit" stops it; at the end of the input it keeps running).
using System.Net;

namespace StandIn
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			GameServer server = new GameServer();
			server.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
			Console.WriteLine("listening " + IPAddress.Loopback + ":" + server.Port);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim() == "quit")
				{
					server.Stop();
					return;
				}
				if (line.Trim().Length > 0)
					Console.WriteLine(server.Command(line));
			}
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
