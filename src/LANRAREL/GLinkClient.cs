/*
 * Singleton link manager that tracks one session at a time, a link state, the last close code and
 * a keep-alive flag, each behind its own lock. OnAddSession adopts a new session, and OnDelSession
 * and OnAbortSession both hand off to _OnCloseSession, which records the close code and queues a
 * ClientCloseSession notice. Incoming protocols are appended to a locked list and drained in
 * batches by FetchNewProtocols. SendProtocol sends directly only when the link is usable and
 * otherwise hands the protocol to ProtocolQueue to be postponed.
 */
using LANRAREL.IO;
using App.Layout;
using ActivityControllers;
using System.Collections.Generic;

namespace LANRAREL
{
    public class GLinkClient : Manager
    {
        public static readonly GLinkClient Instance = new GLinkClient();

        /// <summary>
        /// Each state value and the received list has its own lock, so reading one never waits on
        /// another.
        /// </summary>
        private readonly object _statusLock = new object();
        private LinkState _status;

        private readonly object _linkCloseCodeLock = new object();
        private CloseCode _linkCloseCode;

        private readonly object _receivedProtocolsLock = new object();
        private readonly List<Protocol> _receivedProtocols = new List<Protocol>();

        private readonly object _isKeepAliveEnabledLock = new object();
        private bool _isKeepAliveEnabled;

        /// <summary>
        /// Holds the current session, or null between a close and the next add.
        /// </summary>
        private Session _session = null;

        public static GLinkClient GetInstance()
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
            // A second session is refused while one is held, which keeps the one-session rule.
            if (_session != null)
            {
                Logger.LogErrorFormat("GLinkClient:OnAddSession, _session should be null", new object[0]);
                return;
            }

            // From None the session is adopted and the state moves to Connected. From Disconnected
            // the session is adopted but the state stays Disconnected, so SendProtocol keeps
            // postponing until Status becomes Connected. In any other state the session is
            // ignored.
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
            // _OnCloseSession resets it.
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
            // Same close path as OnDelSession, but without logging the error code.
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
            // Keep-alive is turned off and the session dropped first; the session's errcode is
            // then read and reset to None.
            IsKeepAliveEnabled = false;
            _session = null;

            var code = CloseCode.None;
            if (session != null)
            {
                code = session.errcode;
                session.errcode = CloseCode.None;
            }

            LinkCloseCode = code;
            // CLOSE_ACTIVE leads to None, so a later OnAddSession goes straight to Connected; any
            // other code, for example CLOSE_ONRESET, leads to Disconnected.
            Status = (code == CloseCode.CLOSE_ACTIVE) ? LinkState.None : LinkState.Disconnected;

            // The notice reaches consumers through FetchNewProtocols alongside server messages;
            // OnRecvProtocol ignores its session argument, which is already null here.
            var closeProtocol = new ClientCloseSession();
            OnRecvProtocol(_session, closeProtocol);
        }

        public void SendProtocol(Protocol protocol)
        {
            // A missing session, a non-Connected state or an unavailable network each send the
            // protocol to the postpone queue instead.
            if (_session != null && Status == LinkState.Connected && Game.Instance.NetworkState == NetworkState.Available)
            {
                Send(_session, protocol);
            }
            else
            {
                ProtocolQueue.Instance().PostponeProtocol(protocol);
            }
        }

        public override void OnRecvProtocol(Session session, Protocol protocol)
        {
            if (protocol != null)
            {
                lock (_receivedProtocolsLock)
                {
                    _receivedProtocols.Add(protocol);
                }
            }
        }

        /// <summary>
        /// Appends everything received so far to the caller's list and empties the buffer under one
        /// lock, so a protocol added concurrently lands in this batch or the next.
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
        /// Closes any held session, then forces None and CLOSE_ACTIVE so that a later OnAddSession
        /// goes straight to Connected.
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
            return "GLinkClient";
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
                    Logger.LogMessage("GLinkClient:Status ={0}:{1}", new object[] { value.ToString("d"), value.ToString("g") });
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

        /// <summary>
        /// The two locked reads are separate, so the values can come from different moments.
        /// </summary>
        public override string ToString()
        {
            var status = Status;
            var code = LinkCloseCode;
            return string.Format(
                "Status={0}:{1}, LinkCloseCode={2}:{3}",
                status.ToString("d"), status.ToString("g"), ((int)code).ToString("x"), code.ToString("g"));
        }

    }
}
