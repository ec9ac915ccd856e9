/*
 * Holds two byte fields and an int value, with no behavior.
 */
using UnityEngine;

namespace Gameplay
{
    public class PackedValue
    {
        public byte MajorByte;
        public byte MinorByte;
        public int Value;
    }
}
