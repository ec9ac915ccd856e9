/*
 * Deserializes marriage-feature settings: message strings, three int arrays, one string array and
 * the loveCream integer. The read order is the field names sorted without regard to case, so
 * loveCream, lovernotinRoom and loveTokens follow one another, and likewise ringKeepSuc,
 * ringpics_level and ringUpdateSuc. A case-sensitive sort would order these differently, so new
 * fields must follow the same case-insensitive rule.
 */
using System;

namespace Metadata {
    [Serializable]
    public class MarryConfig : Config {
        public int[] loveTokens;

        public int[] marryRooms;

        public int[] ringpics_level;

        public string[] moneyType;

        public string findCoupleFirst;

        public string buyRingsFirst;

        public string succeseBeCouple;

        public string ringUpdateSuc;

        public string marryRequest;

        public string marryReject;

        public string lovernotinRoom;

        public string ringKeepSuc;

        public string wedBlessNotify;

        public int loveCream;

        public string countDownOver;

        public MarryConfig() {
        }

        /// <summary>
        /// Optional strings and arrays carry a presence flag; a false flag leaves the field at its
        /// previous value, which is null on a new instance.
        /// </summary>
        protected override void _Load(System.IO.BinaryReader reader) {
            if (reader.ReadBoolean()) {
                this.buyRingsFirst = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.countDownOver = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.findCoupleFirst = reader.ReadString();
            }
            // loveCream is a bare Int32 with no flag, so every stream must contain it at this
            // position.
            this.loveCream = reader.ReadInt32();
            if (reader.ReadBoolean()) {
                this.lovernotinRoom = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                // Int arrays are a flag, a count, then count Int32 values; e.g. true, 2, 10, 20
                // gives a two-element array holding 10 and 20.
                this.loveTokens = new int[reader.ReadInt32()];
                for (int g = 0; g < this.loveTokens.Length; g++) {
                    this.loveTokens[g] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean()) {
                this.marryReject = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.marryRequest = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.marryRooms = new int[reader.ReadInt32()];
                for (int h = 0; h < this.marryRooms.Length; h++) {
                    this.marryRooms[h] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean()) {
                // Unlike the int arrays, each moneyType element has its own flag, so individual
                // entries may be null.
                this.moneyType = new string[reader.ReadInt32()];
                for (int i = 0; i < this.moneyType.Length; i++) {
                    if (reader.ReadBoolean()) {
                        this.moneyType[i] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean()) {
                // name, inherited from Config, is read in its alphabetical place between moneyType
                // and ringKeepSuc.
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.ringKeepSuc = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.ringpics_level = new int[reader.ReadInt32()];
                for (int j = 0; j < this.ringpics_level.Length; j++) {
                    this.ringpics_level[j] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean()) {
                this.ringUpdateSuc = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.succeseBeCouple = reader.ReadString();
            }
            if (reader.ReadBoolean()) {
                this.wedBlessNotify = reader.ReadString();
            }
        }
    }
}
