/*
 * Plays the server's part on the client for a fixed set of command types. Each command gets a
 * reply built locally, and the reply reaches the game as if the server had sent it. A dictionary
 * filled once in the private constructor maps each command type to a handler, and Dispatch picks
 * the handler by the command's type. Most handlers encode a reply protocol into a GameDataSend and
 * push it into GLinkClient's receive path. The room-action handler and the forwarding handler go
 * through CommandDispatcher instead. One instance is shared through GetInstance, so the remembered
 * scene index carries over from one command to the next.
 */
namespace ActivityControllers
{
    using LANRAREL;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Gameplay;
    using App.Layout;

    /// <summary>
    /// Answers room and dance commands, the login info and the customize data on the client by
    /// building the reply and passing it back as if the server had sent it.
    /// </summary>
    public class LocalCommandRouter
    {
        /// <summary>
        /// Holds the value from the last room operation 10. It later becomes DanceStart.scene when
        /// operation 4 starts a dance, and it stays 0 if operation 10 never arrived.
        /// </summary>
        private int sceneIndex;
        private readonly GLinkClient client = GLinkClient.GetInstance();
        /// <summary>
        /// Keyed by the value of Command.getCommandType(). It is filled only by the constructor, so
        /// the set of commands answered locally is fixed for the life of the instance.
        /// </summary>
        private readonly Dictionary<int, CommandHandler> handlers = new Dictionary<int, CommandHandler>();

        private LocalCommandRouter()
        {
            // Each type is registered once. Dictionary.Add throws on a repeated key, so adding a
            // type twice would make creating the singleton fail.
            this.handlers.Add(0x3e9, new CommandHandler(this.HandleRoomCreate));
            this.handlers.Add(0x3ed, new CommandHandler(this.HandleRoomLeave));
            this.handlers.Add(0x3ef, new CommandHandler(this.HandleRoomOperate));
            this.handlers.Add(0x41c, new CommandHandler(this.HandleDanceSync));
            this.handlers.Add(0x4b0, new CommandHandler(this.HandleRandomEnter));
            this.handlers.Add(0x4b2, new CommandHandler(this.HandleRoomAction));
            this.handlers.Add(0x42a, new CommandHandler(this.ForwardCommand));
            this.handlers.Add(0x7d1, new CommandHandler(this.HandleAcquireLoginInfo));
            this.handlers.Add(0x806, new CommandHandler(this.HandleCustomizeDataSet));
        }

        /// <summary>
        /// The login info is the current role's base info from the local store: its level and the
        /// customize data kept for it.
        /// </summary>
        private HandleResult HandleAcquireLoginInfo(Command command)
        {
            // The base info is read from whatever role HostPlayerData reports as current, so this
            // reply depends on a role id having been set before the command arrives.
            HostPlayerData.RoleRecord role = HostPlayerData.Current.GetOrCreateRole(HostPlayerData.Current.GetCurrentRoleId());
            GameDataSend send = new GameDataSend();
            BaseInfoNotify notify = new BaseInfoNotify
            {
                level = (short) role.level,
                customize_data = role.customizeData
            };
            send.data = notify.Encode();
            // Passing a null sender and the encoded reply to OnRecvProtocol runs the client's
            // normal receive handling, so the rest of the game cannot tell the reply from one sent
            // by the server. The other handlers finish the same way.
            this.client.OnRecvProtocol(null, send);
            return HandleResult.Processed;
        }

        /// <summary>
        /// No reply is sent here. The customize data is only written to the current role and saved,
        /// and HandleAcquireLoginInfo reads it back later.
        /// </summary>
        private HandleResult HandleCustomizeDataSet(Command command)
        {
            HostPlayerData.RoleRecord role = HostPlayerData.Current.GetOrCreateRole(HostPlayerData.Current.GetCurrentRoleId());
            role.customizeData = (command as PlayerCustomizeDataSet).customize_data;
            role.SaveRole();
            return HandleResult.Processed;
        }

        private HandleResult HandleRoomAction(Command command)
        {
            RoomAction command2 = command as RoomAction;
            // The answer is built with fixed values: one action, type 0, success code 0, no
            // target, and the local player as actor. It then goes through CommandDispatcher as a
            // command object rather than being encoded, so the result of handling it becomes this
            // handler's result.
            RoomAction_Re _re = new RoomAction_Re
            {
                actionid = command2.actionid,
                actionnum = 1,
                actiontype = 0,
                retcode = 0,
                roleid = LocalPlayer.GetInstance().GetId(),
                targetroleid = 0L
            };
            return CommandDispatcher.Instance.DispatchCommand(_re);
        }

        private HandleResult HandleRoomCreate(Command command)
        {
            RoomCreate create = command as RoomCreate;
            GameDataSend send = new GameDataSend();
            // The reply echoes the request's hall, scene, type and mode unchanged, so any room the
            // client asks for is accepted.
            RoomCreate_Re _re = new RoomCreate_Re
            {
                hallid = create.hallid,
                roomscene = create.roomscene,
                roomtype = create.roomtype,
                roommode = create.roommode
            };
            send.data = _re.Encode();
            this.client.OnRecvProtocol(null, send);
            return HandleResult.Processed;
        }

        private HandleResult HandleRoomLeave(Command command)
        {
            GameDataSend send = new GameDataSend();
            // The leave reply names the current stored role id, not the LocalPlayer id that the
            // other replies use.
            RoomLeave_Re _re = new RoomLeave_Re
            {
                roleid = HostPlayerData.Current.GetCurrentRoleId()
            };
            send.data = _re.Encode();
            this.client.OnRecvProtocol(null, send);
            return HandleResult.Processed;
        }

        /// <summary>
        /// Hands the same command object to CommandDispatcher, so this type is handled by the
        /// client's own command handlers and gets no encoded reply.
        /// </summary>
        private HandleResult ForwardCommand(Command command)
        {
            return CommandDispatcher.Instance.DispatchCommand(command);
        }

        private HandleResult HandleRoomOperate(Command command)
        {
            GameDataSend send = new GameDataSend();
            RoomNotify notify = new RoomNotify();
            RoomOperate operate = command as RoomOperate;
            RoomState manager = RoomState.GetInstance();
            // Operation values other than 5, 4 and 10 fall through with no fields set on the
            // notify, but the notify is still stamped with the role id and sent.
            switch (operate.oper)
            {
                case 5:
                    // For operation 5 the notify carries argument1 as para1 and argument3 wrapped
                    // in Octets as para2. argument1 is also stored in RoomState as its scene
                    // index.
                    notify.para1 = operate.argument1;
                    notify.oper = 5;
                    notify.para2 = new LANRAREL.Common.Octets(operate.argument3);
                    manager.SetSceneIndex((int) operate.argument1);
                    break;

                case 4:
                    notify.oper = 4;
                    break;

                // Operation 10 records the scene index used later as DanceStart.scene.
                case 10:
                    notify.oper = 10;
                    notify.para1 = operate.argument1;
                    this.sceneIndex = (int) notify.para1;
                    break;
            }
            // The notify is sent before any dance start, so listeners see the room change first.
            notify.roleid = HostPlayerData.Current.GetCurrentRoleId();
            send.data = notify.Encode();
            this.client.OnRecvProtocol(null, send);
            // Operation 4 starts a solo dance right away. The local player is entered into
            // NoteRegistry with status 3 and score 0, the room kind is set to solo, and a
            // DanceStart with this player as the only entry is then fed back in.
            if (operate.oper == 4)
            {
                LocalPlayer player = LocalPlayer.GetInstance();
                RankPlayer rankPlayer = new RankPlayer
                {
                    roleId = player.GetId(),
                    roleName = player.DisplayName(),
                    gender = (sbyte) player.CurrentGender(),
                    level = player.DisplayLevel(),
                    status = 3,
                    score = 0
                };
                manager.SetRoomKind(PlayerRole.Solo);
                NoteRegistry.GetInstance().Add(rankPlayer);
                GameDataSend send2 = new GameDataSend();
                DanceStart start = new DanceStart
                {
                    dancetype = 1
                };
                // A selected index of 0 is replaced by the fixed value in RoomState before it is
                // read back, so musicid is never 0 here.
                if (manager.GetSelectedSceneIndex() == 0)
                {
                    manager.SetSceneIndex(0xf4241);
                }
                start.musicid = manager.GetSelectedSceneIndex();
                start.mode = (int) manager.GetGameMode();
                // This uses the field from operation 10, not RoomState's index. A dance started
                // without a prior operation 10 gets scene 0.
                start.scene = this.sceneIndex;
                // The random float is truncated to int, so the seed falls between 318 and just
                // under 19,840,126.
                start.seed = (int) UnityEngine.Random.Range(318f, 1.9840126E+07f);
                start.players.Add(new LANRAREL.Rpcdata.DanceRoleInfo
                {
                    roleid = player.GetId(),
                    gender = (byte) player.CurrentGender()
                });
                send2.data = start.Encode();
                this.client.OnRecvProtocol(null, send2);
            }
            return HandleResult.Processed;
        }

        private HandleResult HandleDanceSync(Command command)
        {
            GameDataSend send = new GameDataSend();
            // Every sync request gets the same reply with sec fixed at 1. Nothing from the request
            // is read.
            DanceSync sync = new DanceSync
            {
                sec = 1
            };
            send.data = sync.Encode();
            this.client.OnRecvProtocol(null, send);
            return HandleResult.Processed;
        }

        private HandleResult HandleRandomEnter(Command command)
        {
            GameDataSend send = new GameDataSend();
            // Random entry always answers with retcode 920, whatever the request holds.
            RoomRandomEnter_Re _re = new RoomRandomEnter_Re
            {
                retcode = 920
            };
            send.data = _re.Encode();
            this.client.OnRecvProtocol(null, send);
            return HandleResult.Processed;
        }

        public HandleResult Dispatch(Command command)
        {
            // The command type is read once. It selects the handler and also appears in the
            // warning text.
            int commandType = command.getCommandType();
            CommandHandler handler;
            if (!this.handlers.TryGetValue(commandType, out handler))
            {
                // Types with no handler count as processed and nothing is done, so callers cannot
                // tell an ignored command from a handled one.
                return HandleResult.Processed;
            }
            HandleResult result = handler(command);
            // Only Error results are logged. Every result, including Error, goes back to the
            // caller unchanged.
            if (HandleResult.Error == result)
            {
                DebugLog.Warning("Local Server An error occured: command type = {0}", new object[] { commandType.ToString() });
            }
            return result;
        }

        /// <summary>
        /// The instance is created the first time InstanceHolder is touched. The CLR runs that
        /// static initializer once, so every call gets the same router.
        /// </summary>
        public static LocalCommandRouter GetInstance()
        {
            return InstanceHolder.Instance;
        }

        private class InstanceHolder
        {
            internal static readonly LocalCommandRouter Instance = new LocalCommandRouter();
        }

        /// <summary>
        /// The shared signature of every handler: it takes the incoming command and returns how it
        /// was handled.
        /// </summary>
        private delegate HandleResult CommandHandler(Command p0);
    }
}
