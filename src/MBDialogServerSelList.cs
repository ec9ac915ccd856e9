/*
 * Runs a two-list server picker. Zones come from ServerList2, and the second list shows the
 * sub-servers of the highlighted zone. Selecting a zone rebuilds the sub-server list, then selects
 * the sub-server id stored in PlayerPrefs for that zone's host name, or the zone's first
 * sub-server when none is stored. The LoginController gets the chosen sub-server id and zone index
 * on confirm, and also from SelectServerByHostName. RefreshUI goes the other way and reads the
 * controller's current selection back into the lists. The zone list is filled once at init, with
 * each entry holding its position in ServerList2.
 */
using Metadata;
using DanceGame;
using ActivityControllers;
using ListItems;
public class MBDialogServerSelList : MBDlgBase
{
    LoginController _controller = null;
    UIListView _subServerList = null;
    UIListView _serverList = null;
    /// <summary>
    /// At most one sub-server and one zone proxy are highlighted at a time; these fields track
    /// them.
    /// </summary>
    ListItemProxy _curSel = null;
    ListItemProxy _curSelZone = null;

    //The serverid saved into PlayerPrefs
    public static string PrefPrefix="serveridof";//tail with ServerAddress.hostname
    /// <summary>
    /// Selecting the proxy that is already current unhighlights it and then highlights it again, so
    /// it ends up highlighted.
    /// </summary>
    public void OnSelectedSubserver(ListItemProxy proxy)
    {
        //Cancel previous selected mark
        if (_curSel != null)
        {
            _curSel.SetHighlighted(false);
            _curSel.RefreshItemUI();
        }
        
        _curSel = proxy;
        
        //Selected new
        proxy.SetHighlighted(true);
        proxy.RefreshItemUI();
       
    }//OnSelectedSubserver

    public void OnSelectedZone(ListItemProxy proxy)
    {
        // Re-selecting the current zone returns early, which keeps the sub-server the user already
        // picked.
        if(proxy == _curSelZone)//No need to renew
            return;
        RefreshSubserverList(proxy.GetItemData() as ServerData);

        // The fallback needs the zone to have at least one sub-server.
        int subserverid=UnityEngine.PlayerPrefs.GetInt(PrefPrefix + (proxy.GetItemData() as ServerData).Address.hostName,(proxy.GetItemData() as ServerData).Address.subServers[0].serverid);
        UnityEngine.Debug.Log("OnselectedZone called where subserverid:"+subserverid);
        // The sub-server list is rebuilt above before this call, so the id is searched among the
        // new zone's entries.
        SelectServerByServerID(subserverid);

        if (_curSelZone != null)
        {
            _curSelZone.SetHighlighted(false);
            _curSelZone.RefreshItemUI();
        }
       
        _curSelZone = proxy;
        proxy.SetHighlighted(true);
        proxy.RefreshItemUI();

        _serverList.SpringTo(proxy, 0.5f, -1f, 10f, false, true);
       
    }//OnSelectedZone

    /// <summary>
    /// Picks the first zone whose host and port both match, and sends its index and the selected
    /// sub-server to the controller. If nothing matches, it falls back to the first zone and sends
    /// only the sub-server id, not a zone index.
    /// </summary>
    public void SelectServerByHostName(string hostName,int port)
    {
        //Selected Zone
        UnityEngine.Debug.Log("hostName:"+hostName+"port:"+port);
        for(int i=0;i<_serverList.Length;++i)
        {
            ServerData item=_serverList[i].GetItemData() as ServerData;
            if(item!=null&&item.Address.hostName==hostName&&item.Address.port==port)
            {
                UnityEngine.Debug.Log("found hostName:"+hostName+"port:"+port);
                OnSelectedZone(_serverList[i]);
                _controller.OnServerChanged((_curSelZone.GetItemData() as ServerData).ServerIndex);
                if(_curSel!=null)
                {
                    UnityEngine.Debug.Log("_curSel not null, callOnSubserverSelect where id:"+(_curSel.GetItemData() as SubServerData).Info.serverid);
                    _controller.SetSelectedSubServer((_curSel.GetItemData() as SubServerData).Info.serverid);
                    return;
                }
            }
        }

        // The fallback needs at least one zone in the list.
        OnSelectedZone(_serverList[0]);
        if(_curSel!=null)
        {
            _controller.SetSelectedSubServer((_curSel.GetItemData() as SubServerData).Info.serverid);
        }	
    }//SelectServerByHostName
	
    protected override void OnPreInit()
    {
    }
    
    protected override void OnPostInit()
    {
        _subServerList = GetDlgItem<UIListView>("list_server");		//子服务器列表
        _subServerList.Controller = this;
        _subServerList.DefaultItemType = "item_server";
        _subServerList.SetPrefabType<ServerItemUI>("item_server");				//默认创建的图片列表Icon类型
		
		
        _serverList = GetDlgItem<UIListView>("list_zone");			//父服务器列表（已按区域分类）
        _serverList.Controller = this;
        _serverList.DefaultItemType = "item_zone";
        _serverList.SetPrefabType<ZoneItemUI>("item_zone");				//默认创建的图片列表Icon类型
		
		
		
	
        for (int i = 0; i < ServerList2.GetServerAddresses().Count; i++)
        {
			
            // ServerIndex is this zone's position in ServerList2's list, the same index the
            // controller's selected server uses.
            _serverList.AddItem(new ServerData { Address = ServerList2.GetServerAddresses()[i], ServerIndex = i });		//城市列表在这里添加
        }
        GetEventHandler("Button_confirm").onClick =
            delegate(UnityEngine.GameObject go)
            {
                // Without a selected sub-server, confirm only hides the dialog.
                if (_controller != null&&_curSel!=null)
                {
                    _controller.SetSelectedSubServer((_curSel.GetItemData() as SubServerData).Info.serverid);
                    _controller.OnServerChanged((_curSelZone.GetItemData() as ServerData).ServerIndex);
                    
                }
                Show(false);
			
                //这里确认选择的服务器
            };           //点击获取该按钮的事件		

        _controller = UIControllerManager.GetUIController<LoginController>("UILoginController");	
        _controller.SetServerSelectDialog(this);

    }//OnPostInit
	
    /// <summary>
    /// Selects each zone whose host and port equal those of the controller's selected server, so
    /// the last match wins. It then selects the controller's sub-server within that zone, falling
    /// back to the first entry.
    /// </summary>
    public void RefreshUI()
    {
        for(int i=0;i<_serverList.Length;++i)
        {
            ServerData item=_serverList[i].GetItemData() as ServerData;
            if(item!=null)
            {
                if(item.Address.hostName==ServerList2.GetServerAddresses()[_controller.GetSelectedServer()].hostName)
                {
                    if(item.Address.port==ServerList2.GetServerAddresses()[_controller.GetSelectedServer()].port)
                    {
                        OnSelectedZone(_serverList[i]);
                    }
                }
            }
        }	

        SelectServerByServerID(_controller.GetSelectedSubServer());
    }


    public void RefreshSubserverList(ServerData item)
    {
        _subServerList.RemoveAll();
        // A null zone leaves the sub-server list empty.
        if(item!=null)
        {
            for (int i = 0; i < item.Address.subServers.Length; i++)
            {
                _subServerList.AddItem(new SubServerData { ChosenIndex = i, Info = item.Address.subServers[i] });
            }
        }
    }//RefreshSubserverList

    //Updates the subserver list of one zone.
    public void RefreshSubserverList(int ind)
    {
        _subServerList.RemoveAll();
        // Here ind is a position in ServerList2's list.
        for (int i = 0; i < ServerList2.GetServerAddresses()[ind].subServers.Length; i++)
        {
             _subServerList.AddItem(new SubServerData { ChosenIndex = i, Info = ServerList2.GetServerAddresses()[ind].subServers[i] });
        }
    }//RefreshSubserverList

    public void SelectServerByServerID(int id)
    {

        UnityEngine.Debug.Log("SelectServerByServerID called where subserverid:"+id);
        for(int i=0;i<_subServerList.Length;++i)
        {
            if((_subServerList[i].GetItemData() as SubServerData).Info.serverid==id)
            {
                UnityEngine.Debug.Log("SelectServerByServerID called where subserverid:"+id+"founded!");
                OnSelectedSubserver(_subServerList[i]);
                return;
            }
        }
        // An id from another zone, or an unknown id, selects the first entry. This needs a
        // non-empty list.
        OnSelectedSubserver(_subServerList[0]);
    }
}//MBDialogServerSelList
