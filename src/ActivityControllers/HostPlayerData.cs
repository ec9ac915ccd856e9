/*
 * Keeps offline player state in PlayerPrefs. Initialize loads the identity and a flat list of
 * equipment ids, and Shutdown writes them back. Role records and item packages are loaded per role
 * id on first GetOrCreate call, then cached in dictionaries, so later edits change the cached copy
 * until it is saved. The Build methods turn stored ids into GInventory vectors whose creation date
 * is the current time and whose expiry is derived from DateTime.MaxValue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using Metadata;
using Rpcdata = LANRAREL.Rpcdata;

namespace ActivityControllers{
	/// <summary>
	/// Local store for the offline player: current identity, equipment ids, role records (with
	/// each role's customize data) and item packages, all persisted through PlayerPrefs.
	/// </summary>
	public class HostPlayerData
	{
		/// <summary>
		/// Starts with no current role (-1) and an empty user id. Initialize fills them from
		/// preferences.
		/// </summary>
		public HostPlayerData()
		{
			this.packages = new Dictionary<long, HostPlayerData.ItemPackage>();
			this.roles = new Dictionary<long, HostPlayerData.RoleRecord>();
			this.equipmentIds = new List<int>();
			this.currentRoleId = -1L;
			this.currentUserId = string.Empty;
		}

		/// <summary>
		/// Replaces the whole list and persists it at once. Entries with id 0 are dropped, so ids
		/// 0, 7, 0, 9 store "7,9".
		/// </summary>
		public void SetEquipment(RpcDataVector<GInventory> equipment)
		{
			this.equipmentIds.Clear();
			foreach (GInventory ginventory in equipment)
			{
				if (ginventory.id != 0)
				{
					this.equipmentIds.Add(ginventory.id);
				}
			}
			this.SaveEquipmentIds();
		}

		/// <summary>
		/// Ids whose template is not an IvtrItemTemplate are skipped. Each kept id becomes one
		/// entry with count 1 and the template's equip_location.
		/// </summary>
		public RpcDataVector<GInventory> BuildEquipmentInventory()
		{
			RpcDataVector<GInventory> rpcDataVector = new RpcDataVector<GInventory>();
			for (int i = 0; i < this.equipmentIds.Count; i++)
			{
				IvtrItemTemplate ivtrItemTemplate = Template.GetValue(this.equipmentIds[i]) as IvtrItemTemplate;
				if (ivtrItemTemplate != null)
				{
					Rpcdata.GInventory ginventory = new Rpcdata.GInventory();
					ginventory.id = this.equipmentIds[i];
					ginventory.count = 1;
					// DateTime subtraction ignores Kind, so local Now is measured against the
					// epoch as plain ticks.
					ginventory.create_date = (int)(DateTime.Now - HostPlayerData.UnixEpoch).TotalSeconds;
					ginventory.expire_date = (int)(DateTime.MaxValue - HostPlayerData.UnixEpoch).TotalSeconds;
					ginventory.pos = ivtrItemTemplate.equip_location;
					rpcDataVector.Add(ginventory);
				}
			}
			return rpcDataVector;
		}

		/// <summary>
		/// Joins the ids with commas and strips the trailing one, so [5, 12] becomes "5,12". An
		/// empty list stores an empty string.
		/// </summary>
		public void SaveEquipmentIds()
		{
			string text = string.Empty;
			for (int i = 0; i < this.equipmentIds.Count; i++)
			{
				text = text + this.equipmentIds[i] + ",";
			}
			if (text.Length > 0)
			{
				text = text.Substring(0, text.Length - 1);
			}
			PlayerPrefs.SetString("HostPlayerEquip", text);
		}

		/// <summary>
		/// Appends to the current list without clearing it. Empty pieces are skipped, so a missing
		/// key adds nothing. A piece that is not an integer makes int.Parse throw.
		/// </summary>
		public void LoadEquipmentIds()
		{
			string @string = PlayerPrefs.GetString("HostPlayerEquip", string.Empty);
			string[] array = @string.Split(new char[]
			{
				','
			});
			for (int i = 0; i < array.Length; i++)
			{
				if (!ExtendedString.IsNullOrEmpty(array[i]))
				{
					this.equipmentIds.Add(int.Parse(array[i]));
				}
			}
		}

		/// <summary>
		/// Returns null when no role is selected. Otherwise returns the cached or freshly loaded
		/// record.
		/// </summary>
		private HostPlayerData.RoleRecord GetCurrentRole()
		{
			if (this.currentRoleId == -1L)
			{
				return null;
			}
			return this.GetOrCreateRole(this.currentRoleId);
		}

		public void LoadHostIdentity()
		{
			// A missing key gives -1, the same "no role" value the constructor uses.
			this.currentRoleId = PlayerPrefs.GetInt("HostPlayerRoleID", -1);
			this.currentUserId = PlayerPrefs.GetString("HostPlayerUserID", string.Empty);
		}

		public void SaveHostIdentity()
		{
			// PlayerPrefs holds ints, so the long id is narrowed to int here.
			PlayerPrefs.SetInt("HostPlayerRoleID", (int)this.currentRoleId);
			PlayerPrefs.SetString("HostPlayerUserID", this.currentUserId);
		}

		public void SetCurrentRoleId(long roleId)
		{
			// Zero is ignored and leaves the previous current role in place.
			if (roleId != 0L)
			{
				this.currentRoleId = roleId;
			}
		}

		public long GetCurrentRoleId()
		{
			return this.currentRoleId;
		}

		public void SetCurrentUserId(string userId)
		{
			this.currentUserId = userId;
		}

		public string GetCurrentUserId()
		{
			return this.currentUserId;
		}

		/// <summary>
		/// Unlike BuildEquipmentInventory, this reads the role's package and keeps each item's own
		/// count. It expects every item template to be an EquipmentTemplate for the pos lookup.
		/// </summary>
		public RpcDataVector<Rpcdata.GInventory> BuildRoleEquipment(long roleId)
		{
			HostPlayerData.ItemPackage package = this.GetOrCreatePackage(roleId);
			RpcDataVector<Rpcdata.GInventory> rpcDataVector = new RpcDataVector<Rpcdata.GInventory>();
			foreach (KeyValuePair<int, IvtrItem> keyValuePair in package.items)
			{
				int key = keyValuePair.Key;
				Rpcdata.GInventory ginventory = new Rpcdata.GInventory();
				ginventory.id = package.items[key].ID;
				ginventory.count = package.items[key].Count;
				ginventory.create_date = (int)(DateTime.Now - HostPlayerData.UnixEpoch).TotalSeconds;
				ginventory.expire_date = (int)(DateTime.MaxValue - HostPlayerData.UnixEpoch).TotalSeconds;
				ginventory.pos = (Template.GetValue(ginventory.id) as EquipmentTemplate).equip_location;
				rpcDataVector.Add(ginventory);
			}
			return rpcDataVector;
		}

		/// <summary>
		/// Loads the package from preferences only on first request. Later calls return the same
		/// cached instance.
		/// </summary>
		public HostPlayerData.ItemPackage GetOrCreatePackage(long roleId)
		{
			if (!this.packages.ContainsKey(roleId))
			{
				HostPlayerData.ItemPackage package = new HostPlayerData.ItemPackage();
				package.LoadPackage(roleId);
				this.packages.Add(roleId, package);
			}
			return this.packages[roleId];
		}

		public void SavePackages()
		{
			foreach (KeyValuePair<long, HostPlayerData.ItemPackage> keyValuePair in this.packages)
			{
				keyValuePair.Value.SavePackage();
			}
		}

		/// <summary>
		/// Overwrites the role's name, gender and level and saves them at once. The role's
		/// customizeData is left as it is.
		/// </summary>
		public void ApplyRoleInfo(Rpcdata.GRoleInfo info)
		{
			HostPlayerData.RoleRecord role = this.GetOrCreateRole(info.id);
			role.name = info.name.ToString();
			role.gender = (Metadata.Gender)info.gender;
			role.level = info.level;
			role.SaveRole();
			// The package is emptied and refilled, keyed by index in info.equipment. Items that
			// IvtrItem.Create returns as null are skipped, so keys can have gaps (for example 0,
			// 2). Each kept item is marked active.
			HostPlayerData.ItemPackage package = this.GetOrCreatePackage(info.id);
			package.items.Clear();
			for (int i = 0; i < info.equipment.Count; i++)
			{
				Rpcdata.GInventory ginventory = info.equipment[i];
				IvtrItem ivtrItem = IvtrItem.Create(Template.GetValue(ginventory.id) as IvtrItemTemplate, ginventory.create_date, ginventory.expire_date, new Octets());
				if (ivtrItem != null)
				{
					package.items.Add(i, ivtrItem);
					package.items[i].Active = true;
				}
			}
			package.SavePackage();
		}

		/// <summary>
		/// Same update as ApplyRoleInfo, taken from a PlayerBriefInfo.
		/// </summary>
		public void ApplyBriefInfo(Rpcdata.PlayerBriefInfo info)
		{
			HostPlayerData.RoleRecord role = this.GetOrCreateRole(info.id);
			role.name = info.name.ToString();
			role.gender = (Metadata.Gender)info.gender;
			role.level = info.level;
			role.SaveRole();
			HostPlayerData.ItemPackage package = this.GetOrCreatePackage(info.id);
			package.items.Clear();
			for (int i = 0; i < info.equipment.Count; i++)
			{
				Rpcdata.GInventory ginventory = info.equipment[i];
				IvtrItem ivtrItem = IvtrItem.Create(Template.GetValue(ginventory.id) as IvtrItemTemplate, ginventory.create_date, ginventory.expire_date, new Octets());
				if (ivtrItem != null)
				{
					package.items.Add(i, ivtrItem);
					package.items[i].Active = true;
				}
			}
			package.SavePackage();
		}

		/// <summary>
		/// Loads the record on first request and caches it. It never returns null, so an unknown id
		/// yields a record with the LoadRole defaults.
		/// </summary>
		public HostPlayerData.RoleRecord GetOrCreateRole(long roleId)
		{
			if (!this.roles.ContainsKey(roleId))
			{
				HostPlayerData.RoleRecord role = new HostPlayerData.RoleRecord();
				role.LoadRole(roleId);
				this.roles.Add(roleId, role);
			}
			return this.roles[roleId];
		}

		public void SaveRoles()
		{
			foreach (KeyValuePair<long, HostPlayerData.RoleRecord> keyValuePair in this.roles)
			{
				keyValuePair.Value.SaveRole();
			}
		}

		/// <summary>
		/// Must run before Current is used. It replaces any existing instance without saving it.
		/// </summary>
		public static void Initialize()
		{
			HostPlayerData.Current = new HostPlayerData();
			HostPlayerData.Current.LoadHostIdentity();
			HostPlayerData.Current.LoadEquipmentIds();
		}

		/// <summary>
		/// Does nothing if Initialize never ran. Equipment ids are not written here because
		/// SetEquipment saves them when set.
		/// </summary>
		public static void Shutdown()
		{
			if (HostPlayerData.Current != null)
			{
				HostPlayerData.Current.SaveRoles();
				HostPlayerData.Current.SaveHostIdentity();
				HostPlayerData.Current.SavePackages();
			}
		}

		public static HostPlayerData Current
		{
			get
			{
				return current;
			}
			private set
			{
				current = value;
			}
		}

		public const long DefaultRoleId = 1L;

		private List<int> equipmentIds;

		private long currentRoleId;

		private string currentUserId;

		public Dictionary<long, HostPlayerData.ItemPackage> packages;

		private Dictionary<long, HostPlayerData.RoleRecord> roles;

		private static HostPlayerData current;

		private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// Stores a comma list of slot keys under "ItemSlots@Package@" plus the role id. Each slot
		/// also gets "ID@slot@Package@role" and "Activate@slot@Package@role" ints. For role 1 with
		/// slots 0 and 2, the list is "0,2".
		/// </summary>
		public class ItemPackage
		{
			public void SavePackage()
			{
				string text = string.Empty;
				foreach (KeyValuePair<int, IvtrItem> keyValuePair in this.items)
				{
					PlayerPrefs.SetInt(string.Concat(new object[]
					{
						"ID@",
						keyValuePair.Key,
						"@Package@",
						this.roleId
					}), keyValuePair.Value.ID);
					PlayerPrefs.SetInt(string.Concat(new object[]
					{
						"Activate@",
						keyValuePair.Key,
						"@Package@",
						this.roleId
					}), keyValuePair.Value.Active ? 1 : 0);
					text = text + "," + keyValuePair.Key;
				}
				// Drops the leading comma that the loop puts before the first key.
				if (text.Length > 0)
				{
					text = text.Substring(1);
				}
				PlayerPrefs.SetString("ItemSlots@Package@" + this.roleId, text);
			}

			public void LoadPackage(long roleId)
			{
				// With no stored list the split yields one empty piece. Its ID key reads 0, so
				// nothing is added.
				string @string = PlayerPrefs.GetString("ItemSlots@Package@" + roleId, string.Empty);
				string[] array = @string.Split(new char[]
				{
					','
				});
				if (array != null && array.Length > 0)
				{
					for (int i = 0; i < array.Length; i++)
					{
						int @int = PlayerPrefs.GetInt("ID@" + array[i] + "@Package@" + roleId, 0);
						if (@int != 0)
						{
							// Creation and expiry dates are not stored, so loaded items get the
							// current time and the far expiry date.
							IvtrItem ivtrItem = IvtrItem.Create(Template.GetValue(@int) as IvtrItemTemplate, (int)(DateTime.Now - HostPlayerData.UnixEpoch).TotalSeconds, (int)(DateTime.MaxValue - HostPlayerData.UnixEpoch).TotalSeconds, new Octets());
							ivtrItem.Active = (PlayerPrefs.GetInt("Activate@" + array[i] + "@Package@" + roleId, 0) == 1);
							this.items.Add(int.Parse(array[i]), ivtrItem);
						}
					}
				}
				// Set after loading. SavePackage uses this field to build its keys.
				this.roleId = roleId;
			}

			public long roleId;

			public Dictionary<int, IvtrItem> items = new Dictionary<int, IvtrItem>();
		}

		public class RoleRecord
		{
			/// <summary>
			/// One preference key per field, each suffixed with the role id.
			/// </summary>
			public void SaveRole()
			{
				PlayerPrefs.SetString("RoleName@" + this.roleId, this.name);
				PlayerPrefs.SetInt("RoleGender@" + this.roleId, (int)this.gender);
				PlayerPrefs.SetInt("RoleLevel@" + this.roleId, this.level);
				// customizeData must be non-null here. LoadRole always sets it.
				PlayerPrefs.SetString("RoleCustomize@" + this.roleId, Convert.ToBase64String(this.customizeData.getBytes()));
			}

			public void LoadRole(long roleId)
			{
				// Missing keys give name "Anonymous", gender 0, level 1, and empty customize data.
				this.name = PlayerPrefs.GetString("RoleName@" + roleId, "Anonymous");
				this.gender = (Gender)PlayerPrefs.GetInt("RoleGender@" + roleId, 0);
				this.level = PlayerPrefs.GetInt("RoleLevel@" + roleId, 1);
				this.customizeData = new Octets(Convert.FromBase64String(PlayerPrefs.GetString("RoleCustomize@" + roleId, string.Empty)));
				this.roleId = roleId;
			}

			public long roleId;

			public string name;

			public Gender gender;

			public int level;

			/// <summary>The role's customize data, kept in preferences as base64.</summary>
			public Octets customizeData;
		}
	}
}
