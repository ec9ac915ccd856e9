// Stand-in for the game's server (not rebuilt): listens on 127.0.0.1 only, on the port given first on
// the command line (the client's 20022 by default, 0 for any free one), with the one account given
// next (player / secret by default), and the game's template records (shipped with the Host, copied
// beside the server at its build). Each client gets a ClientLink on its own thread.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
	internal static class Program
	{
		private static int Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 20022;
			Realm realm = new Realm(args.Length > 1 ? args[1] : "player", args.Length > 2 ? args[2] : "secret");
			LANRAREL.ProtocolList.RegisterProtocols();
			LANRAREL.CommandList.RegisterCommands();
			// The game's records the server reads (a song's duration), in the form the client has them.
			using (FileStream templates = File.OpenRead(Path.Combine(AppContext.BaseDirectory, "template.data")))
			{
				Metadata.Template.Load(templates);
			}
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Log("listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + ", account " + realm.Account);
			for (int sid = 1; ; sid++)
			{
				ClientLink link = new ClientLink(listener.AcceptSocket(), realm, sid);
				new Thread(link.Run) { IsBackground = true }.Start();
			}
		}

		public static void Log(string line)
		{
			Console.Out.WriteLine("[GameServer] " + line);
			Console.Out.Flush();
		}
	}
}
