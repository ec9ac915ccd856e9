using System.Collections.Generic;
using LANRAREL.Common;

namespace LANRAREL
{
	/// <summary>
	/// A game command; it travels inside GameDataSend.data as its type (compact_uint32) followed by
	/// its fields.
	/// </summary>
	public abstract class Command : MarshalData
	{
		private static readonly Dictionary<int, Command> map = new Dictionary<int, Command>();

		public readonly int type;

		protected Command(int type)
		{
			this.type = type;
		}

		public int getCommandType()
		{
			return type;
		}

		public static void Register(int type, Command stub)
		{
			lock (map)
			{
				map[type] = stub;
			}
		}

		public Octets Encode()
		{
			OctetsStream os = new OctetsStream();
			os.compact_uint32((uint)type);
			return marshal(os);
		}

		/// <summary>
		/// A fresh command of the registered type read from data, or null when the type is unknown
		/// or the data does not hold it.
		/// </summary>
		public static Command Decode(Octets data)
		{
			try
			{
				OctetsStream os = new OctetsStream(data);
				Command stub;
				lock (map)
				{
					if (!map.TryGetValue((int)os.uncompact_uint32(), out stub))
						return null;
				}
				Command command = (Command)stub.Clone();
				command.unmarshal(os);
				return command;
			}
			catch (MarshalException)
			{
				return null;
			}
		}
	}
}
