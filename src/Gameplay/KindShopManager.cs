/*
 * Defines two lazily created per-gender shops that split the items the base shop accepts by
 * Level1. The special shop takes items with Level1 equal to 3 and the normal shop takes everything
 * else, so no base-valid item is in both.
 */
namespace Gameplay
{
    using Metadata;
    using System.Runtime.CompilerServices;

    internal class NormalShop : Shop
    {
        private static NormalShop maleShop;
        private NormalShop(Gender gender)
            : base(gender)
        {
        }

        private static NormalShop femaleShop = null;

        /// <summary>
        /// Level1 0 passes here like any value but 3, so items the basic shop accepts also appear
        /// in the normal shop.
        /// </summary>
        protected override bool _IsValid(ShopItem item)
        {
            if (base._IsValid(item) && item.Level1 != 3)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Female gets its own instance, and every other gender value shares the male one, created
        /// on first request.
        /// </summary>
        public static NormalShop ForGender(Gender gender)
        {
            if (gender == Gender.Female)
            {
                if (femaleShop == null)
                {
                    femaleShop = new NormalShop(gender);
                }
                return femaleShop;
            }
            if (NormalShop.maleShop == null)
            {
                NormalShop.maleShop = new NormalShop(gender);
            }
            return NormalShop.maleShop;
        }
    }
    internal class SpecialShop : Shop
    {
        private static SpecialShop maleShop;
        private SpecialShop(Gender gender)
            : base(gender)
        {
        }

        private static SpecialShop femaleShop = null;

        protected override bool _IsValid(ShopItem item)
        {
            if (base._IsValid(item) && item.Level1 == 3)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same lazy per-gender pattern as the normal shop but with separate static fields, so the
        /// two shop kinds never share an instance.
        /// </summary>
        public static SpecialShop ForGender(Gender gender)
        {
            if (gender == Gender.Female)
            {
                if (femaleShop == null)
                {
                    femaleShop = new SpecialShop(gender);
                }
                return femaleShop;
            }
            if (SpecialShop.maleShop == null)
            {
                SpecialShop.maleShop = new SpecialShop(gender);
            }
            return SpecialShop.maleShop;
        }
    }
}
