/*
 * Holds the choices made while creating a role: name, invite code, gender and an appearance
 * pattern taken from RoleCreateConfig. The constructor builds one PatternSlot per configured
 * pattern, then selects pattern 0 with a default name. Setters and SelectPattern raise Changed.
 * CreateRole checks the name's length, fills a create-role protocol from the current state and
 * sends it.
 */
namespace Activities
{
    using LANRAREL;
    using LANRAREL.Rpcdata;
    using System;
    using System.Text;
    using UnityEngine;
    using ListItems;
    using Gameplay;

    public class RoleCreator
    {
        private string roleName;
        private string inviteCode;
        private Metadata.Gender gender;
        /// <summary>
        /// Raised after every setter and SelectPattern. The constructor's own calls happen before
        /// anyone can subscribe, so they find it null.
        /// </summary>
        public ChangedHandler Changed;
        /// <summary>
        /// Set by SelectPattern; the constructor selects index 0, so at least one pattern must be
        /// configured.
        /// </summary>
        private PatternSlot currentPattern;
        private PatternSlot[] patterns;
        private int patternIndex;

        /// <summary>
        /// BuildPatterns must run before InitDefaults, because SelectPattern reads this.patterns.
        /// </summary>
        public RoleCreator()
        {
            this.roleName = string.Empty;
            this.gender = Metadata.Gender.Male;
            this.BuildPatterns();
            this.InitDefaults();
        }

        public string RoleName()
        {
            return this.roleName;
        }

        /// <summary>
        /// After SelectPattern this equals PatternIndex(), because each slot's Index is its array
        /// position.
        /// </summary>
        public int SelectedPatternId()
        {
            if (this.currentPattern != null)
            {
                return this.currentPattern.Index;
            }
            return -1;
        }

        public Metadata.Gender Gender()
        {
            return this.gender;
        }

        public EquipData[] Equipment()
        {
            return this.CurrentParts();
        }

        private EquipData[] CurrentParts()
        {
            return this.currentPattern.Parts;
        }

        public void SetRoleName(string n)
        {
            this.roleName = n;
            this.NotifyChanged();
        }

        public void SetInviteCode(string n)
        {
            this.inviteCode = n;
            this.NotifyChanged();
        }

        public int PatternCount()
        {
            return this.patterns.Length;
        }

        /// <summary>
        /// Reads the config on every call. It returns an empty array when the index is outside the
        /// configured patterns or the pattern has no show actions.
        /// </summary>
        public string[] GetShowActions()
        {
            if (((this.PatternIndex() >= 0) && (this.PatternIndex() < GetConfig().patterns.Length)) && (GetConfig().patterns[this.PatternIndex()].create_show_action != null))
            {
                return GetConfig().patterns[this.PatternIndex()].create_show_action;
            }
            return new string[0];
        }

        /// <summary>
        /// n must be between 0 and PatternCount() - 1. The role's gender always follows the chosen
        /// pattern.
        /// </summary>
        public void SelectPattern(int n)
        {
            this.currentPattern = this.patterns[n];
            this.gender = this.currentPattern.PatternGender;
            this.patternIndex = n;
            this.NotifyChanged();
        }

        /// <summary>
        /// Parts has five entries, so only Face through Foot (0 to 4) can index it. The data stream
        /// is left empty.
        /// </summary>
        private GEquipData CreateEquipData(EquipPart n)
        {
            EquipData equip = this.CurrentParts()[(int)n];
            GEquipData data = new GEquipData();
            data.id = equip.ItemId;
            LANRAREL.Common.OctetsStream stream = new LANRAREL.Common.OctetsStream();
            data.data = stream;
            return data;
        }

        /// <summary>
        /// The limit is 20 on the size of the Octets built from the name, not on its character
        /// count; longer names show popup 0x13a and fail.
        /// </summary>
        public static bool IsNameValid(string n)
        {
            LANRAREL.Common.Octets octets = new LANRAREL.Common.Octets(n);
            if (octets.size() > 20)
            {
                SysMessageController.PopupById(0x13a);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false only when the name is too long; otherwise it sends the protocol and
        /// returns true without waiting for a reply.
        /// </summary>
        public bool CreateRole()
        {
            Debug.Log("Create role named:" + this.roleName);
            LANRAREL.Common.Octets octets = new LANRAREL.Common.Octets(this.roleName);
            if (!IsNameValid(this.roleName))
            {
                return false;
            }
            LANRAREL.CreateRole cr = (LANRAREL.CreateRole) LANRAREL.IO.Protocol.Create(0x54);
            cr.userid = new LANRAREL.Common.Octets(Encoding.UTF8.GetBytes(NetworkSession.Instance().Channel()));
            // Female is sent as 1 and any other gender as 0.
            cr.roleinfo.gender = (this.gender == Metadata.Gender.Female) ? ((byte) 1) : ((byte) 0);
            cr.roleinfo.name = octets;
            cr.pattern = this.PatternIndex();
            // A null invite code is sent as an empty byte string.
            cr.invited_code = new LANRAREL.Common.Octets(Encoding.UTF8.GetBytes((this.inviteCode == null) ? string.Empty : this.inviteCode));
            LocalPlayer localPlayer = new LocalPlayer(this.roleName, this.gender);
            localPlayer.SetDisplayName(this.roleName);
            ProtocolSender.SendProtocol(cr);
            return true;
        }

        private void NotifyChanged()
        {
            if (this.Changed != null)
            {
                this.Changed();
            }
        }

        /// <summary>
        /// Runs once in the constructor, so a new creator already has the default name and pattern
        /// 0 selected.
        /// </summary>
        private void InitDefaults()
        {
            this.SetRoleName("SB");
            this.SelectPattern(0);
        }

        /// <summary>
        /// Each slot's Index is its array position, which ApplyConfig uses to find its row in the
        /// config.
        /// </summary>
        private void BuildPatterns()
        {
            Metadata.RoleCreateConfig config = GetConfig();
            this.patterns = new PatternSlot[config.patterns.Length];
            for (int i = 0; i < this.patterns.Length; i++)
            {
                this.patterns[i] = new PatternSlot();
                this.patterns[i].PatternGender = config.patterns[i].gender;
                this.patterns[i].Index = i;
                this.patterns[i].ApplyConfig();
            }
        }

        public int PatternIndex()
        {
            return this.patternIndex;
        }

        public static Metadata.RoleCreateConfig GetConfig()
        {
            return Metadata.Config.Item<Metadata.RoleCreateConfig>();
        }

        /// <summary>
        /// Defaults are ItemId -1, Tint with every bit set, and three textures set to the config's
        /// id_empty; SlotCount matches the texture array's size.
        /// </summary>
        public class EquipData
        {
            public const int SlotCount = 3;
            public int ItemId;
            public uint Tint;
            public TextureInfo[] Textures = new TextureInfo[3];

            public EquipData()
            {
                this.ItemId = -1;
                this.Tint = uint.MaxValue;
                for (int i = 0; i < this.Textures.Length; i++)
                {
                    this.Textures[i] = new TextureInfo();
                    this.Textures[i].TextureId = Metadata.Config.Item<Metadata.DefaultTextureConfig>().id_empty;
                }
            }

            public class TextureInfo
            {
                public int TextureId;
            }
        }

        public class PatternSlot
        {
            public Metadata.Gender PatternGender;
            public int Index;
            public RoleCreator.EquipData[] Parts = new RoleCreator.EquipData[5];

            /// <summary>
            /// Creates any missing slot, then overwrites only the ItemId from the config row.
            /// Calling it again keeps tints and textures and refreshes the ids. Slot order face,
            /// head, upper, lower, foot matches EquipPart from Face to Foot.
            /// </summary>
            public void ApplyConfig()
            {
                Metadata.RoleCreateConfig config = RoleCreator.GetConfig();
                if (this.Parts[0] == null)
                {
                    this.Parts[0] = new RoleCreator.EquipData();
                }
                this.Parts[0].ItemId = config.patterns[this.Index].face;
                if (this.Parts[1] == null)
                {
                    this.Parts[1] = new RoleCreator.EquipData();
                }
                this.Parts[1].ItemId = config.patterns[this.Index].head;
                if (this.Parts[2] == null)
                {
                    this.Parts[2] = new RoleCreator.EquipData();
                }
                this.Parts[2].ItemId = config.patterns[this.Index].upper;
                if (this.Parts[3] == null)
                {
                    this.Parts[3] = new RoleCreator.EquipData();
                }
                this.Parts[3].ItemId = config.patterns[this.Index].lower;
                if (this.Parts[4] == null)
                {
                    this.Parts[4] = new RoleCreator.EquipData();
                }
                this.Parts[4].ItemId = config.patterns[this.Index].foot;
            }
        }

        /// <summary>
        /// Has six values, while PatternSlot.Parts holds five.
        /// </summary>
        public enum EquipPart
        {
            Face,
            Head,
            Upper,
            Lower,
            Foot,
            Hand
        }

        public delegate void ChangedHandler();
    }
}
