/*
 * Keeps one shared network connection for gameplay and drives it from a per-frame Tick. Connect
 * opens the link client unless the game is offline or a session already exists. Tick sends a
 * keep-alive at most every 15 seconds, then dispatches protocols. Protocols the dispatcher marks
 * Deferred are retried on the next Tick, ahead of newly fetched ones, until they are handled.
 */
using App.Layout;
using LANRAREL;
using LANRAREL.IO;
using UnityEngine;

namespace Gameplay {
    internal class NetworkManager {
        /// <summary>
        /// Starts at 0, so the first keep-alive goes out once real time since startup passes 15
        /// seconds.
        /// </summary>
        private float lastKeepAliveTime;

        private readonly GtLinkClient linkClient = GtLinkClient.GetInstance();
        private readonly ProtocolDispatcher dispatcher = new ProtocolDispatcher(); //处理类
        private readonly System.Collections.Generic.List<Protocol> incomingProtocols = new System.Collections.Generic.List<Protocol>();
        private readonly System.Collections.Generic.List<Protocol> retryProtocols = new System.Collections.Generic.List<Protocol>();
        /// <summary>
        /// Filled during dispatch and moved into retryProtocols only after dispatch ends, so no
        /// list is changed while it is being enumerated.
        /// </summary>
        private readonly System.Collections.Generic.List<Protocol> deferredProtocols = new System.Collections.Generic.List<Protocol>();
        private KeepAlive keepAlive = new KeepAlive();

        private NetworkManager() {
        }

        private static readonly NetworkManager instance = new NetworkManager();

        public void Connect() {
            if (Game.Instance.NetworkState == NetworkState.Offline) {
                return;
            }
            try {
                // An existing session means the link is already open, so host, port and setup are
                // skipped.
                if (linkClient.GetSession() != null) {
                    DebugLog.Log("haha, not close!!!");
                    return;
                }
                linkClient.HostName = PatchConfig.ServerHost;
                linkClient.Port = PatchConfig.ServerPort;
                Protocol.Client(linkClient);
                PollIO.Init();
            } catch (System.Exception e) {
                DebugLog.Log(e.Message);
            }
        }

        public void Disconnect() {
            DebugLog.Log("GtSession:Logout");
            linkClient.Logout();
        }

        public void Tick() {
            SendKeepAlive();
            ProcessProtocols();
        }

        private void SendKeepAlive() {
            //断线不发心跳包
            if (Game.Instance.NetworkState == NetworkState.Offline) {
                return;
            }
            float realtimeSinceStartup = Time.realtimeSinceStartup;
            // For example, with the last send at 100.0, the next one goes out on the first Tick
            // after 115.0, and only if the link allows keep-alives.
            if (realtimeSinceStartup > lastKeepAliveTime + 15 && linkClient.IsKeepAliveEnabled) {
                keepAlive.max_id = SequenceTracker.CurrentSequence();
                ProtocolSender.SendProtocol(keepAlive);
                lastKeepAliveTime = realtimeSinceStartup;
            }
        }

        private void ProcessProtocols() {
            // Retries run before new input, so protocols deferred on the previous Tick are handled
            // first.
            if (retryProtocols.Count > 0) {
                DispatchAll(retryProtocols);
                retryProtocols.Clear();
            }

            linkClient.FetchNewProtocols(incomingProtocols);
            if (incomingProtocols.Count > 0) {
                DispatchAll(incomingProtocols);
                incomingProtocols.Clear();
            }

            if (deferredProtocols.Count > 0) {
                // A protocol deferred again during its retry comes back here and is tried once per
                // Tick until it stops returning Deferred.
                retryProtocols.AddRange(deferredProtocols);
                deferredProtocols.Clear();
            }
        }

        private void DispatchAll(System.Collections.Generic.List<Protocol> protocols) {
            foreach (Protocol protocol in protocols) {
                HandleResult result = dispatcher.Dispatch(protocol);
                if (result == HandleResult.Deferred) {
                    deferredProtocols.Add(protocol);
                }
            }
        }

        public static NetworkManager Instance() => instance;
    }
}
