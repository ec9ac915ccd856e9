 
/*
 * Represents a request for goods: an id, the requester's id, name and gender, a list of
 * ShoppingDetail entries, and a content text. marshal writes them in that order and unmarshal
 * reads them back the same way. Clone clones both Octets fields and the goods vector.
 */
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class RequireGoods : MarshalData 
	{
	    public int                      id;
	    public long                     require_id;
	    public Octets                   require_name;
	    /// <summary>
	    /// A signed byte here, while the other types in this namespace keep gender as an unsigned
	    /// byte; it is read with unmarshal_sbyte.
	    /// </summary>
	    public sbyte                    require_gender;
	    public RpcDataVector<ShoppingDetail> goods;
	    public Octets                   content;

		public RequireGoods() 
		{
		    id = 0;
		    require_id = 0;
		    require_name = new Octets();
		    require_gender = 0;
		    goods = new RpcDataVector<ShoppingDetail>();
		    content = new Octets();
		}

        public override object Clone()
        {
            return new RequireGoods() 
            {
                id = id,
                require_id = require_id,
                require_name = (Octets)require_name.Clone(),
                require_gender = require_gender,
                goods = (RpcDataVector<ShoppingDetail>)goods.Clone(),
                content = (Octets)content.Clone()
            };
		}

		public override OctetsStream marshal(OctetsStream os)
		{
		    os.marshal(id);
		    os.marshal(require_id);
		    os.marshal(require_name);
		    os.marshal(require_gender);
		    os.marshal(goods);
		    os.marshal(content);
		    return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
		    id = os.unmarshal_int();
		    require_id = os.unmarshal_long();
		    require_name = os.unmarshal_Octets();
		    require_gender = os.unmarshal_sbyte();
		    // goods is filled in place by os.unmarshal, whereas require_name and content are
		    // replaced with the Octets values the stream returns.
		    os.unmarshal(goods);
		    content = os.unmarshal_Octets();
		    return os;
		}
	}
}
