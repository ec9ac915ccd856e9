/*
 * Singleton link manager with the same session tracking, locked state fields and received-protocol
 * buffer as GLinkClient, but it connects on demand. When the game reports the network available,
 * SendProtocol either sends at once over a Connected session or closes any stale session, asks
 * Gameplay.NetworkManager to connect, and starts the _Send coroutine. _Send waits up to 10 seconds
 * for a Connected session before sending. When the network is unavailable the protocol is not sent
 * or queued. Close callbacks route through _OnCloseSession, which records the close code and
 * queues a ClientCloseSession notice for FetchNewProtocols.
 */
using LANRAREL.IO;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Logger = App.Layout.Logger;

namespace LANRAREL
{
    public class GtLinkClient : Manager
    {
        public static readonly GtLinkClient Instance = new GtLinkClient();

        private readonly object _statusLock = new object();
        private LinkState _status;

        private readonly object _linkCloseCodeLock = new object();
        private CloseCode _linkCloseCode;

        private readonly object _receivedProtocolsLock = new object();
        private readonly List<Protocol> _receivedProtocols = new List<Protocol>();

        private readonly object _isKeepAliveEnabledLock = new object();
        private bool _isKeepAliveEnabled;

        /// <summary>
        /// Holds the current session, or null between a close and the next add; SendProtocol and
        /// _Send both test it to decide whether the link is usable.
        /// </summary>
        private Session _session = null;

        public static GtLinkClient GetInstance()
        {
            return Instance;
        }

        public Session GetSession()
        {
            return _session;
        }

        protected internal override void OnAddSession(Session session)
        {
            Logger.LogMessage("GLinkClient:OnAddSession, session={0}, Status={1}", new object[] { session, Status.ToString("d") });
            if (session == null)
            {
                Logger.LogErrorFormat("GLinkClient:OnAddSession, session should not be null", new object[0]);
                return;
            }
            // A second session is refused while one is held.
            if (_session != null)
            {
                Logger.LogErrorFormat("GLinkClient:OnAddSession, _session should be null", new object[0]);
                return;
            }

            // From None the session is adopted and the state becomes Connected. From Disconnected
            // only the session is stored and the state stays Disconnected, so _Send keeps waiting
            // until Status becomes Connected.
            if (Status == LinkState.None)
            {
                _session = session;
                Status = LinkState.Connected;
            }
            else if (Status == LinkState.Disconnected)
            {
                _session = session;
            }
        }

        protected internal override void OnDelSession(Session session)
        {
            // Closes only when a session is held; the log reads session.errcode before
            // _OnCloseSession resets it to None.
            if (_session != null)
            {
                Logger.LogErrorFormat("GLinkClient:OnDelSession: {0}, errcode={1}", new object[] { _session.getPeerAddress(), session.errcode.ToString("x") });
                _OnCloseSession(session);
                return;
            }
            else
            {
                Logger.LogErrorFormat("GLinkClient:OnDelSession, fatal error, no session exists", new object[0]);
            }
        }

        protected internal override void OnAbortSession(Session session)
        {
            if (_session != null)
            {
                Logger.LogErrorFormat("GLinkClient:OnAbortSession: {0}", new object[] { _session.getPeerAddress() });
                _OnCloseSession(session);
                return;
            }
            else
            {
                Logger.LogErrorFormat("GLinkClient:OnAbortSession, fatal error, no session exists", new object[0]);
            }
        }

        private void _OnCloseSession(Session session)
        {
            // Keep-alive is turned off and the session dropped before the close code is read and
            // reset.
            IsKeepAliveEnabled = false;
            _session = null;

            var code = CloseCode.None;
            if (session != null)
            {
                code = session.errcode;
                session.errcode = CloseCode.None;
            }

            LinkCloseCode = code;
            // CLOSE_ACTIVE leads to None, so the next OnAddSession moves straight to Connected;
            // any other code leads to Disconnected.
            Status = (code == CloseCode.CLOSE_ACTIVE) ? LinkState.None : LinkState.Disconnected;

            // Queued like a received protocol, so readers of FetchNewProtocols see the close as
            // one more message; the session argument is null by now and is not used.
            var closeProtocol = new ClientCloseSession();
            OnRecvProtocol(_session, closeProtocol);
        }

        public void SendProtocol(Protocol protocol)
        {
            // With the network unavailable nothing happens: the protocol is neither sent nor
            // postponed.
            if (Game.Instance.NetworkState == NetworkState.Available)
            {
                if (_session == null || Status != LinkState.Connected)
                {
                    // A session that exists but is not Connected is closed before a fresh connect
                    // is requested.
                    if (_session != null)
                    {
                        Close(_session);
                    }
                    Debug.Log("GtSession.Instance.Open");
                    Gameplay.NetworkManager.Instance().Connect();

                    // Each call made while not Connected calls Connect again and starts its own
                    // waiting coroutine, so several pending protocols each wait independently.
                    Game.StartCoroutine(_Send(protocol));
                }
                else
                {
                    Debug.Log("Send(_session, protocol)");
                    Send(_session, protocol);
                }
            }
        }

        private IEnumerator _Send(Protocol protocol)
        {
            float time = Time.time;
            // Time.time is in seconds and yield return null waits one frame. If the link becomes
            // Connected at 3 s the loop exits and sends; if it is still not Connected at 10 s, the
            // failure is logged and the protocol is not sent.
            while (_session == null || Status != LinkState.Connected)
            {
                if (Time.time - time < 10)
                    yield return null;
                else
                {
                    Debug.Log("Connect to GT Server Failed!");
                    yield break;
                }
            }
            Debug.Log("Connect to GT Server Success!");
            Send(_session, protocol);
        }

        public override void OnRecvProtocol(Session session, Protocol protocol)
        {
            // Null protocols are skipped, and every protocol lands in one shared list whatever the
            // session.
            if (protocol != null)
            {
                lock (_receivedProtocolsLock)
                {
                    _receivedProtocols.Add(protocol);
                }
            }
        }

        /// <summary>
        /// Appends the received protocols to the caller's list and clears the buffer under one
        /// lock, so a protocol added concurrently falls into this batch or the next.
        /// </summary>
        public void FetchNewProtocols(List<Protocol> newProtocols)
        {
            lock (_receivedProtocolsLock)
            {
                if (_receivedProtocols.Count > 0)
                {
                    newProtocols.AddRange(_receivedProtocols);
                    _receivedProtocols.Clear();
                }
            }
        }

        /// <summary>
        /// Closes any held session, then forces None and CLOSE_ACTIVE, so the next SendProtocol
        /// finds no Connected session and reconnects.
        /// </summary>
        public void Logout()
        {
            var session = GetSession();
            if (session != null)
            {
                Close(session);
            }
            Status = LinkState.None;
            LinkCloseCode = CloseCode.CLOSE_ACTIVE;
        }

        public override string Identification()
        {
            return "GtLinkClient";
        }

        public LinkState Status
        {
            get
            {
                lock (_statusLock)
                {
                    return _status;
                }
            }
            set
            {
                lock (_statusLock)
                {
                    _status = value;
                    Logger.LogMessage("GtLinkClient:Status ={0}:{1}", new object[] { value.ToString("d"), value.ToString("g") });
                }
            }
        }

        public CloseCode LinkCloseCode
        {
            get
            {
                lock (_linkCloseCodeLock)
                {
                    return _linkCloseCode;
                }
            }
            set
            {
                lock (_linkCloseCodeLock)
                {
                    _linkCloseCode = value;
                    Logger.LogMessage("GLinkClient:CloseCode={0}:{1}", new object[] { ((int)value).ToString("x"), value.ToString("g") });
                }
            }
        }

        public bool IsKeepAliveEnabled
        {
            get
            {
                lock (_isKeepAliveEnabledLock)
                {
                    return _isKeepAliveEnabled;
                }
            }
            set
            {
                lock (_isKeepAliveEnabledLock)
                {
                    _isKeepAliveEnabled = value;
                    Logger.LogMessage("GLinkClient:_isKeepAliveEnabled={0}", new object[] { value.ToString() });
                }
            }
        }

        public override string ToString()
        {
            var status = Status;
            var code = LinkCloseCode;
            // Status and LinkCloseCode are read under separate locks, so the pair can mix moments.
            return string.Format(
                "Status={0}:{1}, LinkCloseCode={2}:{3}",
                status.ToString("d"), status.ToString("g"), ((int)code).ToString("x"), code.ToString("g"));
        }

    }
}
