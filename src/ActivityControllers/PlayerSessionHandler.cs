/*
 * Answers login, role and game-data protocols locally and never sends them anywhere. Dispatch
 * looks up the protocol type in a table filled by the constructor. Most handlers build a reply and
 * pass it to GLinkClient.OnRecvProtocol as if it had been received. Game-data packets are decoded
 * into Commands and routed through LocalCommandRouter. Role replies read HostPlayerData.Current,
 * so HostPlayerData.Initialize must run first.
 */
using System;
using System.Collections.Generic;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.IO;
using Metadata;
using UnityEngine;
using Activities;
using Gameplay;
using Rpcdata = LANRAREL.Rpcdata;

namespace ActivityControllers{
	public class PlayerSessionHandler
	{
		/// <summary>
		/// The instance is built by InstanceHolder's static constructor on first access.
		/// </summary>
		public static PlayerSessionHandler Instance
		{
			get
			{
				return PlayerSessionHandler.InstanceHolder.Instance;
			}
		}

		private PlayerSessionHandler()
		{
			// Keys are the values returned by getProtocolType. A protocol is handled only if it
			// has an entry here.
			this.handlers.Add(34, new PlayerSessionHandler.ProtocolHandler(this.HandleGameDataSend));
			this.handlers.Add(84, new PlayerSessionHandler.ProtocolHandler(this.HandleCreateRole));
			this.handlers.Add(82, new PlayerSessionHandler.ProtocolHandler(this.HandleRoleList));
			this.handlers.Add(70, new PlayerSessionHandler.ProtocolHandler(this.HandleSelectRole));
			this.handlers.Add(72, new PlayerSessionHandler.ProtocolHandler(this.HandleEnterWorld));
			this.handlers.Add(181, new PlayerSessionHandler.ProtocolHandler(this.HandleGetPlayerInfo));
		}

		/// <summary>
		/// A null protocol returns Error. An unregistered type returns Success and is otherwise
		/// ignored. A handler's Error is logged for every type except 34, the game-data type.
		/// </summary>
		public HandleResult Dispatch(Protocol protocol)
		{
			if (protocol == null)
			{
				return HandleResult.Error;
			}
			int num = protocol.getProtocolType();
			PlayerSessionHandler.ProtocolHandler handler;
			if (!this.handlers.TryGetValue(num, out handler))
			{
				return HandleResult.Success;
			}
			HandleResult result = handler(protocol);
			if (result == HandleResult.Error && num != 34)
			{
				global::App.Layout.DebugLog.LogError("Local Server An Error occured: Protocol type = {0}", new object[]
				{
					num.ToString()
				});
			}
			return result;
		}

		private HandleResult HandleGameDataSend(Protocol protocol)
		{
			// Returns Error if the protocol is not a GameDataSend or its data does not decode.
			// Dispatch does not log these errors.
			GameDataSend gameDataSend = protocol as GameDataSend;
			if (gameDataSend == null)
			{
				return HandleResult.Error;
			}
			Command command = Command.Decode(gameDataSend.data);
			if (command == null)
			{
				return HandleResult.Error;
			}
			return commandRouter.Dispatch(command);
		}

		/// <summary>
		/// Name, gender, level and id come from the requested role's record, which is created with
		/// defaults if unknown. The other reply fields are fixed values.
		/// </summary>
		private HandleResult HandleGetPlayerInfo(Protocol protocol)
		{
			GetPlayerInfo getPlayerInfo = protocol as GetPlayerInfo;
			HostPlayerData.RoleRecord role = HostPlayerData.Current.GetOrCreateRole(getPlayerInfo.roleid);
			GetPlayerInfo_Re getPlayerInfo_Re = new GetPlayerInfo_Re();
			getPlayerInfo_Re.client_data = 1;
			getPlayerInfo_Re.localsid = 1;
			getPlayerInfo_Re.playerinfo = new Rpcdata.PlayerBriefInfo();
			getPlayerInfo_Re.playerinfo.active_portrait_actionid = 1;
			getPlayerInfo_Re.playerinfo.gender = (byte)role.gender;
			getPlayerInfo_Re.playerinfo.id = role.roleId;
			getPlayerInfo_Re.playerinfo.name = new Octets(role.name);
			getPlayerInfo_Re.playerinfo.level = role.level;
			getPlayerInfo_Re.roleid = 1L;
			this.linkClient.OnRecvProtocol(null, getPlayerInfo_Re);
			return HandleResult.Success;
		}

		/// <summary>
		/// Every created role gets id 1. Gender and starting equipment come from the
		/// RoleCreateConfig pattern indexed by createRole.pattern, and the name comes from the
		/// request.
		/// </summary>
		private HandleResult HandleCreateRole(Protocol protocol)
		{
			Debug.Log("**************************CreateRole");
			CreateRole createRole = protocol as CreateRole;
			CreateRole_Re createRole_Re = new CreateRole_Re();
			createRole_Re.retcode = 0;
			createRole_Re.roleid = 1L;
			createRole_Re.roleinfo = new Rpcdata.GRoleInfo();
			createRole_Re.roleinfo.id = 1L;
			createRole_Re.roleinfo.age = 10;
			createRole_Re.roleinfo.constellation = 1;
			Metadata.RoleCreateConfig.RoleCreatePattern roleCreatePattern = Config.Item<Metadata.RoleCreateConfig>().patterns[createRole.pattern];
			createRole_Re.roleinfo.name = createRole.roleinfo.name;
			createRole_Re.roleinfo.gender = (byte)roleCreatePattern.gender;
			createRole_Re.roleinfo.equipment = new RpcDataVector<Rpcdata.GInventory>();
			// Role 1's package is emptied and refilled but not saved here. It is written by
			// SavePackages at Shutdown.
			HostPlayerData.ItemPackage package = HostPlayerData.Current.GetOrCreatePackage(createRole_Re.roleid);
			package.items.Clear();
			// Each part with an id above 0 goes to a fixed package slot: face 0, head 1, upper 2,
			// lower 3, foot 4. A pattern with only face and upper fills slots 0 and 2 and sends
			// two inventory entries.
			if (roleCreatePattern.face > 0)
			{
				Metadata.EquipmentTemplate equipmentTemplate = Template.GetValue(roleCreatePattern.face) as Metadata.EquipmentTemplate;
				Rpcdata.GInventory ginventory = new Rpcdata.GInventory
				{
					count = 1,
					create_date = (int)(DateTime.Now - UnixEpoch).TotalSeconds,
					expire_date = (int)(DateTime.MaxValue - UnixEpoch).TotalSeconds,
					id = equipmentTemplate.id,
					pos = equipmentTemplate.equip_location
				};
				package.items.Add(0, IvtrItem.Create(equipmentTemplate, ginventory.create_date, ginventory.expire_date, new Octets()));
				createRole_Re.roleinfo.equipment.Add(ginventory);
			}
			if (roleCreatePattern.head > 0)
			{
				Metadata.EquipmentTemplate equipmentTemplate2 = Template.GetValue(roleCreatePattern.head) as Metadata.EquipmentTemplate;
				Rpcdata.GInventory ginventory2 = new Rpcdata.GInventory
				{
					count = 1,
					create_date = (int)(DateTime.Now - UnixEpoch).TotalSeconds,
					expire_date = (int)(DateTime.MaxValue - UnixEpoch).TotalSeconds,
					id = equipmentTemplate2.id,
					pos = equipmentTemplate2.equip_location
				};
				package.items.Add(1, IvtrItem.Create(equipmentTemplate2, ginventory2.create_date, ginventory2.expire_date, new Octets()));
				createRole_Re.roleinfo.equipment.Add(ginventory2);
			}
			if (roleCreatePattern.upper > 0)
			{
				Metadata.EquipmentTemplate equipmentTemplate3 = Template.GetValue(roleCreatePattern.upper) as Metadata.EquipmentTemplate;
				Rpcdata.GInventory ginventory3 = new Rpcdata.GInventory
				{
					count = 1,
					create_date = (int)(DateTime.Now - UnixEpoch).TotalSeconds,
					expire_date = (int)(DateTime.MaxValue - UnixEpoch).TotalSeconds,
					id = equipmentTemplate3.id,
					pos = equipmentTemplate3.equip_location
				};
				package.items.Add(2, IvtrItem.Create(equipmentTemplate3, ginventory3.create_date, ginventory3.expire_date, new Octets()));
				createRole_Re.roleinfo.equipment.Add(ginventory3);
			}
			if (roleCreatePattern.lower > 0)
			{
				Metadata.EquipmentTemplate equipmentTemplate4 = Template.GetValue(roleCreatePattern.lower) as Metadata.EquipmentTemplate;
				Rpcdata.GInventory ginventory4 = new Rpcdata.GInventory
				{
					count = 1,
					create_date = (int)(DateTime.Now - UnixEpoch).TotalSeconds,
					expire_date = (int)(DateTime.MaxValue - UnixEpoch).TotalSeconds,
					id = equipmentTemplate4.id,
					pos = equipmentTemplate4.equip_location
				};
				package.items.Add(3, IvtrItem.Create(equipmentTemplate4, ginventory4.create_date, ginventory4.expire_date, new Octets()));
				createRole_Re.roleinfo.equipment.Add(ginventory4);
			}
			if (roleCreatePattern.foot > 0)
			{
				Metadata.EquipmentTemplate equipmentTemplate5 = Template.GetValue(roleCreatePattern.foot) as Metadata.EquipmentTemplate;
				Rpcdata.GInventory ginventory5 = new Rpcdata.GInventory
				{
					count = 1,
					create_date = (int)(DateTime.Now - UnixEpoch).TotalSeconds,
					expire_date = (int)(DateTime.MaxValue - UnixEpoch).TotalSeconds,
					id = equipmentTemplate5.id,
					pos = equipmentTemplate5.equip_location
				};
				package.items.Add(4, IvtrItem.Create(equipmentTemplate5, ginventory5.create_date, ginventory5.expire_date, new Octets()));
				createRole_Re.roleinfo.equipment.Add(ginventory5);
			}
			Debug.Log("**************************CreateRole Over");
			this.linkClient.OnRecvProtocol(null, createRole_Re);
			return HandleResult.Success;
		}

		private HandleResult HandleRoleList(Protocol protocol)
		{
			global::LANRAREL.RoleList_Re roleList_Re = new global::LANRAREL.RoleList_Re();
			roleList_Re.handle = -1;
			roleList_Re.userid = new Octets(HostPlayerData.Current.GetCurrentUserId());
			// Uses the current role id. With no role selected this is -1, and the record for -1 is
			// loaded with defaults.
			HostPlayerData.RoleRecord role = HostPlayerData.Current.GetOrCreateRole(HostPlayerData.Current.GetCurrentRoleId());
			if (role == null)
			{
				roleList_Re.roleinfo.id = -1L;
				roleList_Re.roleinfo.name = new Octets();
			}
			else
			{
				Debug.Log("We go a offline role");
				roleList_Re.roleinfo.id = role.roleId;
				roleList_Re.roleinfo.name = new Octets(role.name);
				roleList_Re.roleinfo.gender = (byte)role.gender;
				roleList_Re.roleinfo.level = role.level;
				// Equipment comes from the flat equipment id list, not from the role's item
				// package.
				roleList_Re.roleinfo.equipment = HostPlayerData.Current.BuildEquipmentInventory();
			}
			this.linkClient.OnRecvProtocol(null, roleList_Re);
			return HandleResult.Success;
		}

		private HandleResult HandleSelectRole(Protocol protocol)
		{
			// Selection needs no data, so an empty reply is returned.
			SelectRole_Re selectRole_Re = new SelectRole_Re();
			this.linkClient.OnRecvProtocol(null, selectRole_Re);
			return HandleResult.Success;
		}

		private HandleResult HandleEnterWorld(Protocol protocol)
		{
			EnterWorld_Re enterWorld_Re = new EnterWorld_Re();
			this.linkClient.OnRecvProtocol(null, enterWorld_Re);
			// In replay mode the bag gets 10 slots, after the enter-world reply has been delivered.
			if (Game.Instance.ClientMode == ClientMode2.Replay)
			{
				GameSingleton.GetZeroTypeBagItems().ResetSlots(10);
			}
			return HandleResult.Success;
		}

		/// <summary>
		/// Both the router and the link client are fetched once, when the singleton is built.
		/// </summary>
		private readonly LocalCommandRouter commandRouter = LocalCommandRouter.GetInstance();

		private readonly Dictionary<int, PlayerSessionHandler.ProtocolHandler> handlers = new Dictionary<int, PlayerSessionHandler.ProtocolHandler>();

		private readonly GLinkClient linkClient = GLinkClient.GetInstance();

		private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		private class InstanceHolder
		{
			static InstanceHolder()
			{
				Instance = new PlayerSessionHandler();
			}

			internal static readonly PlayerSessionHandler Instance;
		}

		private delegate HandleResult ProtocolHandler(Protocol protocol);
	}
}
