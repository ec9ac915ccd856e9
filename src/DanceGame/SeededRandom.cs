/*
 * Generates repeatable pseudo-random numbers by multiplying the state by 16807 modulo
 * Int32.MaxValue, the Park–Miller minimal standard. Integer ranges and floats are derived from
 * each new state.
 */
using System;

namespace DanceGame
{
    public class SeededRandom
    {
        public SeededRandom() {
            _seed = 1;
            _seedCnt = 0;
        }
        /// <summary>
        /// Keeps the given seed as is. SetSeed instead maps 0 to 1.
        /// </summary>
        public SeededRandom(uint seed)
        {
            _seed = seed;
        }

        const Int32 Modulus = Int32.MaxValue;
        const Int32 FloatResolution = 1000000;

        uint _seed;
        uint _seedCnt;

        public void SetSeed(uint seed)
        {
            // Since seed is unsigned, only 0 matches the test and becomes 1.
            _seed = seed <= 0 ? 1 : seed;
            _seedCnt = 0;
        }

        public uint NextValue()
        {
            // The product is computed as a 64-bit unsigned value so it cannot overflow. Seed 1
            // gives 16807, and the next call gives 282475249.
            _seed = (UInt32)((16807UL * _seed) % Modulus);

            _seedCnt++;

            return _seed;
        }

        public Int32 NextInRange(Int32 min, Int32 max)
        {
            if (min >= max)
            {
                return min;
            }
            else
            {
                // Returns a value from min up to but not including max. With min 0, max 10 and a
                // value of 16807, the result is 7. When min is not less than max, it returns min
                // and does not advance the state.
                return ((Int32)NextValue() % (max - min)) + min;
            }
        }

        public float NextFloat()
        {
            // Keeps the last six decimal digits and divides by 999999, so the result is between 0
            // and 1, both included. For example 16807 gives about 0.0168.
            float r = (NextValue() % FloatResolution) / (float)(FloatResolution - 1);

            return r;
        }
    }
}
