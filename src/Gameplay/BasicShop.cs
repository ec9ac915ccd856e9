/*
 * Keeps one lazily created basic shop per gender, admitting only base-valid items whose Level1 is
 * 0.
 */
namespace Gameplay
{
    using Metadata;
    using System.Runtime.CompilerServices;

    internal class BasicShop : Shop
    {
        private static BasicShop maleShop;
        private BasicShop(Gender gender)
            : base(gender)
        {
        }

        private static BasicShop femaleShop = null;

        /// <summary>
        /// The base check runs first, so an item failing it is rejected before Level1 is read.
        /// </summary>
        protected override bool _IsValid(ShopItem item)
        {
            if (base._IsValid(item) && item.Level1 == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Female gets its own instance, and every other gender value shares the male one.
        /// </summary>
        public static BasicShop ForGender(Gender gender)
        {
            if (gender == Gender.Female)
            {
                if (femaleShop == null)
                {
                    femaleShop = new BasicShop(gender);
                }
                return femaleShop;
            }
            if (BasicShop.maleShop == null)
            {
                BasicShop.maleShop = new BasicShop(gender);
            }
            return BasicShop.maleShop;
        }
    }
}
