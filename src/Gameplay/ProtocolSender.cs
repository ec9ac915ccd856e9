/*
 * Static wrapper over the shared GLinkClient. SendProtocol forwards any protocol as it is.
 * SendCommand encodes a command into a GameDataSend packet and sends it, and when the network
 * state is Available records an entry under the next sequence id.
 */
using UnityEngine;

namespace Gameplay
{
    internal static class ProtocolSender
    {
        private static readonly LANRAREL.GLinkClient client = LANRAREL.GLinkClient.GetInstance();

        public static void SendProtocol(LANRAREL.IO.Protocol protocol)
        {
            client.SendProtocol(protocol);
        }

        public static void SendCommand(LANRAREL.Command command)
        {
            LANRAREL.GameDataSend packet = new LANRAREL.GameDataSend();
            packet.data = command.Encode();
            client.SendProtocol(packet);
            if (Game.Instance.NetworkState == LANRAREL.NetworkState.Available)
            {
                uint sequence = SequenceTracker.NextId;
                // Listed command types are tracked with the packet that was sent; any other type
                // still gets an entry, holding an empty placeholder packet instead.
                if (IsTrackedCommand(command.type))
                {
                    SequenceTracker.Track(sequence, packet);
                }
                else
                {
                    LANRAREL.GameDataSend placeholder = new LANRAREL.GameDataSend();
                    SequenceTracker.Track(sequence, placeholder);
                }
            }
        }

        private static bool IsTrackedCommand(int commandType)
        {
            return commandType == 1051 || commandType == 1053 || commandType == 1063 || commandType == 1067 || commandType == 1069 || commandType == 1074 || commandType == 1085 || commandType == 1093 || commandType == 1099 || commandType == 1100;
        }
    }
}
