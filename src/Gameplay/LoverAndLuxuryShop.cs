/*
 * Defines two shop filters over the shared catalogue: the lover shop keeps items with Level1 1 and
 * the luxury shop keeps items with Level1 2, on top of the base gender and hidden checks.
 */
using Metadata;

namespace Gameplay
{
	class LoverShop : Shop
	{
		LoverShop(Gender gender) : base(gender) { }
	
		static LoverShop _Instance;
		static LoverShop LoverShopM = null;
		
		protected override bool _IsValid(ShopItem item)
		{
			if (base._IsValid(item) && item.Level1 == 1)
			{
				return true;
			}
			return false;
		}
	
		/// <summary>
		/// Female gets one lazily created instance and every other gender gets a second. The
		/// constructor is private, so this accessor is the only way to obtain one.
		/// </summary>
		public static LoverShop GetInstance(Gender gender)
		{
			if (gender == Gender.Female)
			{
				if (LoverShopM == null)
				{
					LoverShopM = new LoverShop(gender);
				}
				return LoverShopM;
			}
			else
			{
				if (_Instance == null)
				{
					_Instance = new LoverShop(gender);
				}
				return _Instance;
			}
		}
	}
	
	class LuxuryShop : Shop
	{
		LuxuryShop(Gender gender) : base(gender) { }
	
		static LuxuryShop _Instance;
		static LuxuryShop LuxuryShopM = null;
		
		protected override bool _IsValid(ShopItem item)
		{
			if (base._IsValid(item) && item.Level1 == 2)
			{
				return true;
			}
			return false;
		}
	
		/// <summary>
		/// Same per-gender scheme as the lover shop: one instance for Female and one shared by
		/// every other gender.
		/// </summary>
		public static LuxuryShop GetInstance(Gender gender)
		{
			if (gender == Gender.Female)
			{
				if (LuxuryShopM == null)
				{
					LuxuryShopM = new LuxuryShop(gender);
				}
				return LuxuryShopM;
			}
			else
			{
				if (_Instance == null)
				{
					_Instance = new LuxuryShop(gender);
				}
				return _Instance;
			}
		}
	}
}
