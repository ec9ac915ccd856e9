/*
 * Abstract base that makes each subclass supply its own cloning and its own OctetsStream marshal
 * and unmarshal.
 */
using System;

namespace LANRAREL.Common
{
	public abstract class MarshalData : ICloneable, Marshal
	{
		public abstract Object Clone();
		public abstract OctetsStream marshal(OctetsStream os);
		public abstract OctetsStream unmarshal(OctetsStream os);
	}
}
