/*
 * Holds a name, four nested feature records, a color, a vector of texture records and two reserved
 * ints, all serialized through an OctetsStream. The nested records and the texture vector are
 * written by os.marshal and read back in place by os.unmarshal. name and the scalars are assigned
 * from typed reads. Field order in marshal and unmarshal must match exactly.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata {
public class GCustomizedContent : MarshalData 
{
	public Octets name;
	public GCustomizedEye eye;
	public GCustomizedNose nose;
	public GCustomizedMouse mouse;
	public GCustomizedJaw jaw;
	public uint color;
	public RpcDataVector<GTextureData> textures;
	public int reserved1;
	public int reserved2;

	public GCustomizedContent()
	{
		name = new Octets();
		eye = new GCustomizedEye();
		nose = new GCustomizedNose();
		mouse = new GCustomizedMouse();
		jaw = new GCustomizedJaw();
		color = 0u;
		textures = new RpcDataVector<GTextureData>();
		reserved1 = 0;
		reserved2 = 0;
	}

	/// <summary>
	/// Each nested record and the texture vector are cloned and cast back to their concrete types.
	/// The copy therefore holds separate objects, while color and the reserved ints are assigned.
	/// </summary>
	public override Object Clone()
	{
		GCustomizedContent o = new GCustomizedContent();
		o.name = (Octets)name.Clone();
		o.eye = (GCustomizedEye)eye.Clone();
		o.nose = (GCustomizedNose)nose.Clone();
		o.mouse = (GCustomizedMouse)mouse.Clone();
		o.jaw = (GCustomizedJaw)jaw.Clone();
		o.color = color;
		o.textures = (RpcDataVector<GTextureData>)textures.Clone();
		o.reserved1 = reserved1;
		o.reserved2 = reserved2;
		return o;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(name);
		os.marshal(eye);
		os.marshal(nose);
		os.marshal(mouse);
		os.marshal(jaw);
		os.marshal(color);
		os.marshal(textures);
		os.marshal(reserved1);
		os.marshal(reserved2);
		return os;
	}

	/// <summary>
	/// name is reassigned from the stream. The eye, nose, mouse, jaw and textures objects built in
	/// the constructor are passed to os.unmarshal and filled rather than replaced.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		name = os.unmarshal_Octets();
		os.unmarshal(eye);
		os.unmarshal(nose);
		os.unmarshal(mouse);
		os.unmarshal(jaw);
		color = os.unmarshal_uint();
		os.unmarshal(textures);
		reserved1 = os.unmarshal_int();
		reserved2 = os.unmarshal_int();
		return os;
	}
	
}
}
