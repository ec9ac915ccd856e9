/*
 * Keeps one shared instance that creates and removes the two dance partners and stores whether
 * partners are turned on. SpawnPartners loads the partner config the first time it runs and picks
 * a gender: the tutorial NPC gender during a tutorial, otherwise the gender opposite to g. It then
 * builds each partner from that gender's equipment list. DespawnPartners tears the partners down
 * and clears the array, so the next spawn allocates a new one. The enabled flag goes through
 * MarshalData and UnmarshalData, and changing it through PartnersEnabled triggers a save.
 */
using System.Collections.Generic;
using Activities;
using ActivityControllers;
using Gameplay;

namespace DanceGame {
    //舞伴
    class DancePartnerManager : ICustomizeSection {
        //是否开启舞伴功能
        private bool enabled = true;

        public readonly int PartnerCount = 2;

        private Metadata.DancePartnerConfig config;

        private Player[] partners;

        //构造函数
        private DancePartnerManager() {}

        //唯一实例
        private static DancePartnerManager instance = new DancePartnerManager();
        
        public void SpawnPartners(Metadata.Gender g) {
            if (partners == null) partners = new Player[PartnerCount];

            if (config == null) config = Metadata.Config.Item<Metadata.DancePartnerConfig>();

            Metadata.EquipInfo[] eis;
            Metadata.Gender xgender;
            //新手模式取教程配置
            if (TutorialManager.Instance().HasTutorial()) {
                Metadata.TutorialConfig tutorialconfig = Metadata.Config.Item<Metadata.TutorialConfig>();
                xgender = tutorialconfig.npcGender;
                eis = config.tutorial_partner_equips;
            } else {
                // Opposite gender: a Male player gets Female partners and the equips_girl list.
                xgender = (g == Metadata.Gender.Male ? Metadata.Gender.Female : Metadata.Gender.Male);
                eis = (xgender == Metadata.Gender.Male ? config.equips_boy : config.equips_girl); //取异性装备
            }

            // Collects the displays returned by every AddItemByIdReplacing call for all partners.
            // They are destroyed and disposed only after every partner has activated its
            // controller.
            var ids = new List<ItemDisplay>();
            for (int i = 0; i != PartnerCount; ++i) {
                partners[i] = new Player(config.parterner_Name, xgender, PlayerRole.partner);
                var eq = new AvatarBuilder(xgender);
                foreach (Metadata.EquipInfo j in eis) {
                    ids.AddRange(eq.AddItemByIdReplacing(j.id));
                }
                partners[i].ActiveController(eq);
                partners[i].DisplayLevel(0);
            }

            foreach (var i in ids) {
                i.DestroyObject();
                i.Dispose();
            }
        }

        public void DespawnPartners() {
            if (partners == null) return;
            foreach (Player i in partners) i.Teardown();

            // A null array is what makes SpawnPartners allocate again and DespawnPartners return
            // early.
            partners = null;
        }
        public void Reset() {}
        public void UnmarshalData(LANRAREL.Common.OctetsStream os, uint ver) {
            try {
                // A failed read turns partners off instead of keeping the previous value.
                enabled = os.unmarshal_boolean();
            } catch {
                enabled = false;
            }
        }
        public LANRAREL.Common.OctetsStream MarshalData(LANRAREL.Common.OctetsStream os) {
            return os.marshal(enabled);
        }

        //get
        public static DancePartnerManager Instance() {
            return instance;
        }

        public bool PartnersEnabled {
            get { return enabled; }
            set {
                // Saving happens only on a real change, so assigning the current value again
                // writes nothing.
                if (enabled == value) return;

                enabled = value;
                CustomizeData.Instance.Save();
            }
        }

        //get
        public Player[] Partners() {
            return partners;
        }
    }
}
