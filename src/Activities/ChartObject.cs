/*
 * Base for timed chart elements that sit on a parent group with a start position and a length.
 * Instances sort by start position. Read and Write serialize the position, then the length, then
 * whatever subclass data ReadData and WriteData handle, so both sides must keep that order.
 */
using System;
using System.IO;

namespace Activities
{
    /// <summary>
    /// 段落
    /// </summary>
    public abstract class ChartObject : IDisposable, IComparable<ChartObject>
    {
        /// <summary>
        /// Floor for the length; SetLength never stores anything smaller.
        /// </summary>
        const int KC_MINIMUM_LENGTH = 1;

        private ElementGroup _Parent;
        private int _Beginning;
        private int _Length = KC_MINIMUM_LENGTH;

        protected ChartObject() { }

        protected virtual void ReadData(BinaryReader br, int version) { }
        protected virtual void WriteData(BinaryWriter bw) { }

        public virtual void Update() { }

        public virtual void Dispose() { }

        public int CompareTo(ChartObject another)
        {
            // A null other object sorts before this one.
            if (another == null)
            {
                return 1;
            }

            // Only the start position is compared, so two objects at the same position compare
            // equal whatever their lengths.
            return this.GetPosition().CompareTo(another.GetPosition());
        }

        /// <summary>
        /// Position and length go through the setters, so a stored length below one is raised to
        /// one on load.
        /// </summary>
        public void Read(BinaryReader b, int version)
        {
            this.SetPosition(b.ReadInt32());
            this.SetLength(b.ReadInt32());
            this.ReadData(b,version);
        }
        public void Write(BinaryWriter br)
        {
            br.Write(this.GetPosition());
            br.Write(this.GetLength());
            this.WriteData(br);
        }

        public override string ToString()
        {
            // Integer division truncates the beat figure: a length of 200 shows beatLength=2.
            return string.Format("(MarkPos({0}) + Length({1}) = {2}, beatLength={3})",
                this.GetPosition().ToString(), this.GetLength().ToString(), (this.GetPosition() + this.GetLength()).ToString(), (this.GetLength() / 96).ToString());
        }

        /// <summary>
        /// 段落长度
        /// </summary>
        public int GetLength() { return _Length; }
        /// <summary>
        /// Zero or negative input is stored as 1, so a length of 0 or -5 becomes 1.
        /// </summary>
        public void SetLength(int value) { _Length = Math.Max(KC_MINIMUM_LENGTH, value); }

        /// <summary>
        /// 父容器
        /// </summary>
        public ElementGroup GetTrack() { return _Parent; }
        public void SetTrack(ElementGroup value) { _Parent = value; }

        /// <summary>
        /// 当前位置
        /// </summary>
        public int GetPosition() { return _Beginning; }
        public void SetPosition(int value)
        {
            _Beginning = value;
        }

        public int GetEnd() { return (GetPosition() + GetLength()); }

        public bool IsLong()
        {
            // Lengths of 4 or more count as long; the minimum length of 1 never does.
            return GetLength() > 3;
        }
    }
}
