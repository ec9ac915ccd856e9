using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace LANRAREL.IO
{
	/// <summary>
	/// A socket watched by the poll thread. Each pass asks every IO which events it wants
	/// (UpdateEvent), waits up to 10 ms on the sockets, then calls PollIn/PollOut on the ready ones;
	/// an IO that reports POLLCLOSE leaves the loop.
	/// </summary>
	public abstract class PollIO
	{
		public class EventType
		{
			public bool POLLIN;
			public bool POLLOUT;
			public bool POLLCLOSE;
		}

		private static readonly List<PollIO> ios = new List<PollIO>();
		private static Thread thread;

		protected readonly Socket channel;

		protected PollIO(Socket channel)
		{
			this.channel = channel;
		}

		protected void Register()
		{
			lock (ios)
			{
				ios.Add(this);
			}
		}

		internal abstract void PollIn();

		internal abstract void PollOut();

		protected abstract EventType UpdateEvent();

		protected virtual void OnClose()
		{
		}

		/// <summary>
		/// Starts the poll thread unless it runs already.
		/// </summary>
		public static void Init()
		{
			lock (ios)
			{
				if (thread == null)
				{
					thread = new Thread(Run) { IsBackground = true, Name = "LANRAREL.PollIO" };
					thread.Start();
				}
			}
		}

		private static void Run()
		{
			Dictionary<Socket, PollIO> owner = new Dictionary<Socket, PollIO>();
			List<Socket> rd = new List<Socket>();
			List<Socket> wr = new List<Socket>();
			while (true)
			{
				PollIO[] all;
				lock (ios)
				{
					all = ios.ToArray();
				}
				owner.Clear();
				rd.Clear();
				wr.Clear();
				foreach (PollIO io in all)
				{
					EventType evts = io.UpdateEvent();
					if (evts.POLLCLOSE)
					{
						lock (ios)
						{
							ios.Remove(io);
						}
						io.OnClose();
						continue;
					}
					owner[io.channel] = io;
					if (evts.POLLIN)
						rd.Add(io.channel);
					if (evts.POLLOUT)
						wr.Add(io.channel);
				}
				if (rd.Count + wr.Count == 0)
				{
					Thread.Sleep(10);
					continue;
				}
				Socket.Select(rd.Count > 0 ? rd : null, wr.Count > 0 ? wr : null, null, 10000);
				foreach (Socket s in rd)
					owner[s].PollIn();
				foreach (Socket s in wr)
					owner[s].PollOut();
			}
		}
	}
}
