/*
 * Carries a stage result: a role id, a stage id and a signed grade byte, followed by three vectors
 * of ints, doubles and bytes. marshal writes the scalars before the vectors. unmarshal reads them
 * back in the same order, filling the vector instances made in the constructor.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class StageResultNotify : Command
{
	public const int COMMAND_TYPE = 3512;
	
	public long roleid;
	public int stageid;
	public sbyte grade;
	public IntVector conditions;
	public DoubleVector scores;
	public ByteVector results;

	public StageResultNotify() : base(3512)
	{
		roleid = 0;
		stageid = 0;
		grade = 0;
		conditions = new IntVector();
		scores = new DoubleVector();
		results = new ByteVector();
	}

	/// <summary>
	/// Each vector is copied through its own Clone; the scalar fields are copied by value.
	/// </summary>
	public override object Clone()
	{
		StageResultNotify g = new StageResultNotify();
		g.roleid = roleid;
		g.stageid = stageid;
		g.grade = grade;
		g.conditions = (IntVector)conditions.Clone();
		g.scores = (DoubleVector)scores.Clone();
		g.results = (ByteVector)results.Clone();
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(roleid);
		os.marshal(stageid);
		os.marshal(grade);
		os.marshal(conditions);
		os.marshal(scores);
		os.marshal(results);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		roleid = os.unmarshal_long();
		stageid = os.unmarshal_int();
		grade = os.unmarshal_sbyte();
		os.unmarshal(conditions);
		os.unmarshal(scores);
		os.unmarshal(results);
		return os;
	}
}

}
