 
/*
 * Describes a reward: item id, count, expire value, a bind flag and a list of GTextureData,
 * serialized in that order. Clone copies the values and clones the texture vector, so the copy has
 * its own list object.
 */
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class RewardItem : MarshalData 
	{
	    public int                      id;
	    public int                      number;
	    public int                      expire;
	    public sbyte                    bind;
	    public RpcDataVector<GTextureData> textures;

		public RewardItem() 
		{
		    id = 0;
		    number = 0;
		    // The cast has no effect, since expire is already an int.
		    expire = (int)0;
		    bind = 0;
		    textures = new RpcDataVector<GTextureData>();
		}

        public override object Clone()
        {
            return new RewardItem() 
            {
                id = id,
                number = number,
                expire = expire,
                bind = bind,
                textures = (RpcDataVector<GTextureData>)textures.Clone()
            };
		}

		public override OctetsStream marshal(OctetsStream os)
		{
		    os.marshal(id);
		    os.marshal(number);
		    os.marshal(expire);
		    os.marshal(bind);
		    os.marshal(textures);
		    return os;
		}

		/// <summary>
		/// textures is last on the stream and is read into the existing vector the constructor
		/// created.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
		    id = os.unmarshal_int();
		    number = os.unmarshal_int();
		    expire = os.unmarshal_int();
		    bind = os.unmarshal_sbyte();
		    os.unmarshal(textures);
		    return os;
		}
	}
}
