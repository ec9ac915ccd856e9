using System;
using System.Collections.Generic;
using LANRAREL;
using LANRAREL.IO;

namespace DanceGame
{
	/// <summary>
	/// Hands each received protocol, command and platform message to the handlers registered for
	/// its type, in registration order, until one reports it handled. One handler per owner and
	/// type; registering again replaces it.
	/// </summary>
	public static class MessageBus
	{
		public delegate bool ProtocolHandler(Protocol protocol);

		public delegate bool CommandHandler(Command command);

		public delegate bool MessageHandler(string[] args);

		/// <summary>
		/// A platform message is its id followed by its arguments, all separated by this.
		/// </summary>
		public const char MessageSeparator = '|';

		private class Entry
		{
			public string Owner;
			public int Type;
			public Delegate Handler;
		}

		private static readonly List<Entry> entries = new List<Entry>();

		public static void Register(string owner, int type, int timeout, ProtocolHandler handler)
		{
			Add(owner, type, handler);
		}

		public static void Register(string owner, int type, int timeout, CommandHandler handler)
		{
			Add(owner, type, handler);
		}

		public static void Register(string owner, int type, int timeout, MessageHandler handler)
		{
			Add(owner, type, handler);
		}

		public static void Unregister(string owner, int type)
		{
			entries.RemoveAll(e => e.Owner == owner && e.Type == type);
		}

		/// <summary>
		/// Drops every registration.
		/// </summary>
		public static void Clear()
		{
			entries.Clear();
		}

		public static void Publish(Protocol protocol)
		{
			foreach (Entry entry in Find(protocol.getProtocolType()))
			{
				ProtocolHandler handler = entry.Handler as ProtocolHandler;
				if (handler != null && handler(protocol))
				{
					return;
				}
			}
		}

		public static void Publish(Command command)
		{
			foreach (Entry entry in Find(command.getCommandType()))
			{
				CommandHandler handler = entry.Handler as CommandHandler;
				if (handler != null && handler(command))
				{
					return;
				}
			}
		}

		/// <summary>
		/// Text from the platform: "id|arg|arg...". Text whose id is not a number is dropped.
		/// </summary>
		public static void OnRecvSysMsg(string text)
		{
			string[] fields = (text ?? string.Empty).Split(MessageSeparator);
			int type;
			if (!int.TryParse(fields[0], out type))
			{
				return;
			}
			string[] args = new string[fields.Length - 1];
			Array.Copy(fields, 1, args, 0, args.Length);
			foreach (Entry entry in Find(type))
			{
				MessageHandler handler = entry.Handler as MessageHandler;
				if (handler != null && handler(args))
				{
					return;
				}
			}
		}

		private static void Add(string owner, int type, Delegate handler)
		{
			Unregister(owner, type);
			entries.Add(new Entry { Owner = owner, Type = type, Handler = handler });
		}

		/// <summary>
		/// A copy, so a handler may register or unregister while the message is handed round.
		/// </summary>
		private static List<Entry> Find(int type)
		{
			return entries.FindAll(e => e.Type == type);
		}
	}
}
