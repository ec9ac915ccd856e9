/*
 * Holds one marker read from a binary stream: a local position, a direction code, a step and a
 * reserved integer, which Load fills in that fixed order and the getters expose.
 */
using UnityEngine;

namespace Activities
{
    public class PositionMarker
    {
        private Vector3 localPosition;
        private PositionMarker.Direction direction;
        private int step;
        private int reserved;

        public PositionMarker()
        {
        }

        /// <summary>
        /// Reads 24 bytes: three floats for x, y and z, then three Int32 values for direction, step
        /// and reserved. The direction cast is unchecked, so a value with no enum member, such as
        /// 5, is stored as it is.
        /// </summary>
        public void Load(System.IO.BinaryReader h)
        {
            float x = h.ReadSingle();
            float y = h.ReadSingle();
            float z = h.ReadSingle();
            this.SetLocalPosition(new Vector3(x, y, z));
            this.SetDirection((PositionMarker.Direction)h.ReadInt32());
            this.SetStep(h.ReadInt32());
            this.SetReserved(h.ReadInt32());
        }

        /// <summary>
        /// Shows the position and direction only; step and reserved are left out.
        /// </summary>
        public override string ToString()
        {
            Vector3 position = this.GetLocalPosition();
            return string.Format("LocalPosition=({0}, {1}, {2}), Direction={3}", new object[]
            {
                position.x.ToString(),
                position.y.ToString(),
                position.z.ToString(),
                this.GetDirection().ToString()
            });
        }

        public Vector3 GetLocalPosition() { return this.localPosition; }

        private void SetLocalPosition(Vector3 h) { this.localPosition = h; }

        public PositionMarker.Direction GetDirection() { return this.direction; }

        private void SetDirection(PositionMarker.Direction h) { this.direction = h; }

        public int GetStep() { return this.step; }

        private void SetStep(int h) { this.step = h; }

        private int GetReserved() { return this.reserved; }

        private void SetReserved(int h) { this.reserved = h; }

        /// <summary>
        /// Codes run from 0 to 11, with no member for 5.
        /// </summary>
        public enum Direction
        {
            Option0 = 0,
            Option1 = 1,
            Option2 = 2,
            Option3 = 3,
            Option4 = 4,
            Option6 = 6,
            Option7 = 7,
            Option8 = 8,
            Option9 = 9,
            Option10 = 10,
            Option11 = 11,
        }
    }
}
