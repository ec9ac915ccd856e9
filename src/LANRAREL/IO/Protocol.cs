using System.Collections.Generic;
using LANRAREL.Common;

namespace LANRAREL.IO
{
	/// <summary>
	/// A message between client and server. On the wire: type (compact_uint32), then the
	/// marshalled fields as one Octets (size as compact_uint32, then the bytes). A received
	/// protocol is made from the stub registered for its type and may be no larger than the
	/// stub's size limit.
	/// </summary>
	public abstract class Protocol : MarshalData
	{
		private static readonly Dictionary<int, Protocol> map = new Dictionary<int, Protocol>();

		public readonly int type;
		protected readonly int size_policy;
		protected readonly int prior;
		public long time_wait;

		protected Protocol(int type, int size_policy, int prior)
		{
			this.type = type;
			this.size_policy = size_policy;
			this.prior = prior;
		}

		public int getProtocolType()
		{
			return type;
		}

		/// <summary>
		/// Runs on the thread pool for each protocol received; hands it to its manager.
		/// </summary>
		public virtual void Process(Manager manager, Session session)
		{
			manager.OnRecvProtocol(session, this);
		}

		public OctetsStream Encode(OctetsStream os)
		{
			os.compact_uint32((uint)type);
			return os.marshal(marshal(new OctetsStream()));
		}

		/// <summary>
		/// Takes the first whole protocol off the front of os; null while it has not all arrived.
		/// An unknown type, a size over the limit or fields that do not read throw.
		/// </summary>
		public static Protocol Decode(OctetsStream os)
		{
			os.position(0);
			int type, size;
			try
			{
				type = (int)os.uncompact_uint32();
				size = (int)os.uncompact_uint32();
			}
			catch (MarshalException)
			{
				return null;
			}
			Protocol p = Create(type);
			if (p == null)
				throw new ProtocolException("unknown protocol type " + type);
			if (size < 0 || size > p.size_policy)
				throw new ProtocolException("protocol " + type + " too large: " + size);
			int begin = os.position();
			if (os.size() - begin < size)
				return null;
			try
			{
				p.unmarshal(new OctetsStream(new Octets(os.array(), begin, size)));
			}
			catch (MarshalException)
			{
				throw new ProtocolException("protocol " + type + " does not unmarshal");
			}
			os.erase(0, begin + size);
			return p;
		}

		public static void Register(int type, Protocol stub)
		{
			lock (map)
			{
				map[type] = stub;
			}
		}

		/// <summary>
		/// A fresh protocol of the registered type, or null.
		/// </summary>
		public static Protocol Create(int type)
		{
			Protocol stub;
			lock (map)
			{
				if (!map.TryGetValue(type, out stub))
					return null;
			}
			return (Protocol)stub.Clone();
		}

		/// <summary>
		/// Starts connecting a new session of the manager; PollIO.Init() runs the connection.
		/// </summary>
		public static void Client(Manager manager)
		{
			new ActiveIO(manager);
		}
	}
}
