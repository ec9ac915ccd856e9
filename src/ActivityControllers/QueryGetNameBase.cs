/*
 * Sends server queries tagged with a ticket, matches the replies back to waiting callbacks, caches
 * results for a time and cancels requests that get no reply. A caller goes through GetData, which
 * either answers from the cache or sends the request through the subclass and records a pending
 * task. A reply enters through _HandleReceiveProtocol: the subclass turns it into a result and a
 * ticket, the result is cached, the callback fires and the task is removed. While tasks are
 * pending, a hidden QueryUpdater object calls _CheckTaskTimeOut every half second.
 */
using System.Collections.Generic;

using UnityEngine;

using LANRAREL;
using ActivityControllers;

namespace ActivityControllers
{
    public class QueryResult
    {
        // query success時間
        public float timestamp;
    }
}

abstract class QueryBaseT
{
    public abstract void _CheckTaskTimeOut();
}

abstract class QueryBase : QueryBaseT
{
    private static readonly float _WaitProtocolOutOfTime = 3.0f;
    private static readonly float _CheckRepeatingRate = 0.5f;

    /// <summary>
    /// Cache lifetime in seconds. It stays 0 unless a subclass sets it, and then an entry is stale
    /// as soon as Time.time has moved past its timestamp.
    /// </summary>
    public float OutOfDataTime
    {
        get;
        set;
    }

    public float WaitProtocolOutOfTime
    {
        get;
        set;
    }
    /// <summary>
    /// taskid和ticket同一个数值對待
    /// 設計初衷是一個task發送協議可能會有多次返回，即返回一個id后，服务器會回調N次
    /// 所以設的一個ticket(沒有ticket的話可以設關聯這個數字的key)
    /// ticket=-1表示不需要，回調只需要一次
    /// </summary>
    class QueryTask {
        public object Key;
        public int Ticket;
        public App.Layout.QueryDataCallback Callback;
        public App.Layout.QueryCancelCallback CancelCallback;
        public float StartTime;
    }

    private Dictionary<int, QueryTask> _taskList = new Dictionary<int, QueryTask>();
    private Dictionary<object, QueryResult> _caches = new Dictionary<object, QueryResult>();
    private static int _queryTicket = 0;

    /// <summary>
    /// The updater object gives InvokeRepeating a MonoBehaviour to run on. DontDestroyOnLoad keeps
    /// the timeout check alive across scene loads.
    /// </summary>
    protected QueryBase()
    {
        WaitProtocolOutOfTime = _WaitProtocolOutOfTime;

        updater = new GameObject();
        GameObject.DontDestroyOnLoad(updater);
        updater.AddComponent<QueryUpdater>().query = this;
    }

    private GameObject updater;
    bool _Checking = false;

    /// <summary>
    /// Cache lookups use the id passed to GetData, while saves use this key. The two must therefore
    /// be equal by Equals and GetHashCode; boxed numbers of the same type qualify.
    /// </summary>
    protected abstract object GetKey(QueryResult rd);

    protected abstract void _SendQueryProtocol(object id, int ticket);

    /// <summary>
    /// Returns -1 when the cache answered, in which case onGetData has already run synchronously.
    /// Otherwise it returns the ticket that the reply will carry, which can be passed to
    /// CancelTask.
    /// </summary>
    protected int GetData(object id, App.Layout.QueryDataCallback onGetData, App.Layout.QueryCancelCallback onCancelQuery = null, bool needCache = true)
    {
        if (needCache)
        {
            var data = _GetCache(id);
            if (data != null)
            {
                if (onGetData != null) onGetData(data);
                // 某人名称 缓存没有超时则已经拿到 则不会再去取，返回-1
                return -1;
            }

            // 生成ticket
            var ticket = _GetTicket();
            // 發送請求
            _SendQueryProtocol(id, ticket);

            // 創建request queue
            _taskList.Add(ticket, new QueryTask()
            {
                Key = id,
                Ticket = ticket,
                StartTime = Time.time,
                Callback = onGetData,
                CancelCallback = onCancelQuery
            });

            _StartCheckTaskTimeOut();

            // 某人名稱緩存沒有拿到 則已經向服務器去取，返回tickets值
            return ticket;
        }
        else
        {
            // Without the cache, a fixed ticket of -1 is used, so at most one such request per
            // query object is in flight. A second call while that request is pending returns -1
            // without sending, and its callbacks are not kept. The same -1 also tells
            // _HandleReceiveProtocol not to cache the reply.
            int useTicket = -1;
            // 一次后则清除，哪怕还在等，也返回
            if (_taskList.ContainsKey(useTicket)) return useTicket;

            // 發送請求
            _SendQueryProtocol(id, useTicket);

            // 創建request queue
            _taskList.Add(useTicket, new QueryTask()
            {
                Key = id,
                Ticket = useTicket,
                StartTime = Time.time,
                Callback = onGetData,
                CancelCallback = onCancelQuery
            });

            _StartCheckTaskTimeOut();

            // 某人名稱緩存沒有拿到 則已經向服務器去取，返回 -1 为了兼容，应该statetooltip兼容-1
            return useTicket;
        }
    }


    /// <summary>
    /// Called with fireCancelEvent true for timeouts and failed replies, and false after a
    /// successful reply. Tickets with no pending task are skipped, and the timer stops once the
    /// list is empty.
    /// </summary>
    public void CancelTask(bool fireCancelEvent, params int[] tickets)
    {
        tickets.ForEach(ticket =>
            {
                QueryTask t;
                if (_taskList.TryGetValue(ticket, out t))
                {
                    if (t.CancelCallback != null && fireCancelEvent)
                    {
                        t.CancelCallback(ticket);
                    }

                    _taskList.Remove(ticket);
                }
            });

        if (_taskList.Count == 0)
        {
            _StopCheckTaskTimeOut();
        }
    }

    /// <summary>
    /// Pre-increments, so issued tickets run from 1 to int.MaxValue and then start again at 1. None
    /// is ever -1, which keeps them apart from the no-cache ticket.
    /// </summary>
    private int _GetTicket()
    {
        _queryTicket++;
        var ret = _queryTicket;
        // 存在同时已经存在10个以上id查询名字的情况 现在虽然没去检测已经发的 但是跑了这么久的服务器 应该不会... 以后有改善再说吧
        if (_queryTicket == int.MaxValue) _queryTicket = 0;
        return ret;
    }

    protected abstract Gameplay.HandleResult _HandleProtocol(LANRAREL.IO.Protocol protocol, out QueryResult rd, out int ticket);

    public Gameplay.HandleResult _HandleReceiveProtocol(LANRAREL.IO.Protocol protocol)
    {
        Debug.Log(protocol);

        QueryResult rd;
        int ticket;
        // 用分发出来的ticket 决定用上面的返回值
        Gameplay.HandleResult protocolState = _HandleProtocol(protocol, out rd, out ticket);

        if (rd == null)
        {
            CancelTask(true, ticket);
            return protocolState;
        }

        // 记录缓存时间
        rd.timestamp = Time.time;
        // ticket为-1时不需要缓存
        if (ticket != -1) _SaveCache(rd);

        // The callback must run before CancelTask, because _FireCallBack finds the task in
        // _taskList; in the other order the reply would be dropped.
        _FireCallBack(ticket, rd);
        CancelTask(false, ticket);

        return protocolState;
    }

    private void _FireCallBack(int ticket, QueryResult rd)
    {
        QueryTask t;
        if (!_taskList.TryGetValue(ticket, out t))
            return;

        t.Callback(rd);
    }

    #region 缓存相关
    /// <summary>
    /// Example with OutOfDataTime 60: an entry stamped at 100 is returned up to 160 and is null
    /// just after that, which makes GetData send a new request. The stale entry stays in the
    /// dictionary until a new reply replaces it.
    /// </summary>
    protected QueryResult _GetCache(object id)
    {
        var v = _GetCacheImpl(id);
        if (v != null && Time.time - v.timestamp > OutOfDataTime) return null;
        return v;
    }

    protected void _SaveCache(QueryResult rd)
    {
        object id = GetKey(rd);
        var tmp = _GetCacheImpl(id);
        if (tmp != null)
        {
            _UpdateCacheImpl(rd);
        }
        else
        {
            _SaveCacheImpl(rd);
        }
    }

    protected virtual QueryResult _GetCacheImpl(object key)
    {
        QueryResult v;
        _caches.TryGetValue(key, out v);
        return v;
    }

    protected virtual void _SaveCacheImpl(QueryResult rd)
    {
        _caches.Add(GetKey(rd), rd);
    }

    protected virtual void _UpdateCacheImpl(QueryResult rd)
    {
        _caches.Remove(GetKey(rd));
        _SaveCacheImpl(rd);
    }
    #endregion

    /// <summary>
    /// Collects the expired tickets first and cancels them afterwards, since removing from
    /// _taskList while enumerating it would throw. With the 3 s default, a task started at 10.0 is
    /// cancelled by the first check at 13.0 or later. An empty array still stops the timer when no
    /// tasks remain.
    /// </summary>
    public override void _CheckTaskTimeOut()
    {
        var nowTime = Time.time;
        List<int> discardTickets = new List<int>();
        _taskList.ForEach(obj =>
            {
                var request = obj.Value;
                if (nowTime - request.StartTime >= WaitProtocolOutOfTime) discardTickets.Add(request.Ticket);
            });

        CancelTask(true, discardTickets.ToArray());
    }

    protected void _StartCheckTaskTimeOut()
    {
        if (_Checking) return;

        _Checking = true;
        updater.GetComponent<QueryUpdater>().InvokeRepeating("_CheckTaskTimeOut", 0.0f, _CheckRepeatingRate);
    }

    protected void _StopCheckTaskTimeOut()
    {
        updater.GetComponent<QueryUpdater>().CancelInvoke("_CheckTaskTimeOut");
        _Checking = false;
    }
}

class QueryUpdater : MonoBehaviour
{
    public QueryBaseT query = null;

    void _CheckTaskTimeOut()
    {
        query._CheckTaskTimeOut();
    }
}

namespace ActivityControllers
{
    class PlayerInfoEntry : QueryResult
    {
        public GetPlayerInfo_Re Info;
    }
}

class QueryGetPlayerInfo_Re : QueryBase
{
    public static QueryGetPlayerInfo_Re Instance = new QueryGetPlayerInfo_Re();

    /// <summary>
    /// Maps the sbyte sent as client_data back to the full ticket. For example, ticket 300 is sent
    /// as 44 (300 − 256), and the reply's 44 is looked up to give 300 again.
    /// </summary>
    private Dictionary<sbyte, int> _sentTickets = new Dictionary<sbyte, int>();

    protected QueryGetPlayerInfo_Re()
    {
        OutOfDataTime = 60.0f; // 同一个data缓存一分钟就好.
    }

    protected override object GetKey(QueryResult rd)
    {
        return ((PlayerInfoEntry)rd).Info.target_roleid;
    }

    protected override void _SendQueryProtocol(object roleid, int ticket)
    {
        Debug.Log(string.Format("Send GetPlayerInfo:{0}", roleid));
        _sentTickets[(sbyte)ticket] = ticket;
        Gameplay.ProtocolSender.SendProtocol(new LANRAREL.GetPlayerInfo()
            {
                target_roleid = (long)roleid,
                roleid = Gameplay.LocalPlayer.GetInstance().GetId(),
                client_data = (sbyte)ticket
            });
    }

    /// <summary>
    /// A non-zero retcode yields a null result, so the base cancels the reported ticket. The error
    /// popup is shown for every such code except 60.
    /// </summary>
    protected override Gameplay.HandleResult _HandleProtocol(LANRAREL.IO.Protocol protocol, out QueryResult rd, out int ticket)
    {
        var pro = protocol as GetPlayerInfo_Re;

        if (pro.retcode != 0)
        {
            rd = null;
            ticket = 0;
            if (pro.retcode != 60) // 这个异常 需要屏蔽 策划要求的. 哎.  
            {
                ListItems.SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(pro.retcode), ListItems.PopupMessage.MessageBoxStyle.Default, true);
            }
            return Gameplay.HandleResult.Handled;
        }

        var v = new PlayerInfoEntry();
        v.Info = pro.Clone() as GetPlayerInfo_Re;

        int sentTicket;
        ticket = _sentTickets.TryGetValue(pro.client_data, out sentTicket) ? sentTicket : pro.client_data;
        rd = v;
        return Gameplay.HandleResult.Handled;
    }

    public int GetData(long id, 
        System.Action<PlayerInfoEntry> onGetData)
    {
        return GetData((object)id, rd => { onGetData((PlayerInfoEntry)rd); });
    }

    public int GetData(long id, 
        System.Action<PlayerInfoEntry> onGetData, 
        bool needCache)
    {
        return GetData(id, rd => { onGetData((PlayerInfoEntry)rd); }, null, needCache);
    }
}
