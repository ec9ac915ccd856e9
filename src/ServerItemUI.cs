/*
 * Draws one sub-server row with a checkbox, a name label and a status description. The checkbox
 * follows the proxy's highlight state. The description's text, colour and scale come from the
 * sub-server config looked up by server id, and the label is hidden when that text is empty. A
 * click on the row or on the checkbox goes to the owning MBDialogServerSelList through
 * OnSelectedSubserver. Controls are looked up lazily on the first update.
 */
using UnityEngine;
using App.Layout;
using DanceGame;
using ListItems;

public class ServerItemUI : UIListItemBase
{
    UICheckbox _checkMark;
    UILabel _name;
    UILabel _desc;

    UIEventListener _listener;

    /// <summary>
    /// Each lookup is guarded by a null check, so later calls from OnUpdateItem resolve nothing
    /// again and don't reassign listeners.
    /// </summary>
    private void FindObjects()
    {
        if (_checkMark == null)
        {
            _checkMark = transform.Find("Checkbox").GetComponent<UICheckbox>();
        }
        if (_name == null)
        {
            // _desc is resolved in the same branch as _name, and both depend on _checkMark having
            // been found first.
            _name = _checkMark.transform.Find("Label_severInfo").GetComponent<UILabel>();
            _desc = _checkMark.transform.Find("Label_serverStatus").GetComponent<UILabel>();
        }
        if (_listener == null)
        {
            _listener = UIEventListener.Get(gameObject);
            _listener.onClick = OnSelectServer;
            // The checkbox gets its own listener, so a click that lands on it still selects the
            // server.
            UIEventListener.Get(_checkMark.gameObject).onClick = OnSelectServer;
        }
    }

    private void OnSelectServer(GameObject go)
    {
        MBDialogServerSelList controller = Parent.Controller as MBDialogServerSelList;
        if (controller != null)
        {
            controller.OnSelectedSubserver(Proxy);
        }
    }

    protected override void OnUpdateItem(ListItemData d)
    {
        FindObjects();

        SubServerData data = d as SubServerData;
        if (_checkMark != null)
        {
            // Only a non-null proxy that isn't highlighted clears the box. A null proxy falls
            // through to checked.
            if (Proxy != null && Proxy.IsHighlighted() == false)
            {
                _checkMark.isChecked = false;
            }
            else
            {
                _checkMark.isChecked = true;
            }
        }
        if (data != null)
        {
            if (_name != null)
            {
                _name.text = data.Info.name;
            }
            Metadata.ServerListConfig.SubServerConfig config = ServerList2.GetSubServerConfig(data.Info.serverid);
            // The description label is shown only when the config has description text.
            NGUITools.SetActive(_desc.gameObject, !string.IsNullOrEmpty(config.desc));
            if (!string.IsNullOrEmpty(config.desc))
            {
                _desc.color = ColorHelper.ToColor(config.color_desc);
                _desc.text = config.desc;
                _desc.transform.localScale = new Vector3(config.scale, config.scale, 1);
            }
        }
    }
}
