using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ActivityControllers;
using Gameplay;
using ListItems;

/// <summary>
/// 商城物品的抽象基类
/// </summary>
public class ShopItem
{
	/// <summary>
	/// A null template or item leaves every property at its default, so the item has no IDs, prices
	/// or description, and ShoppingCount stays 0.
	/// </summary>
	protected ShopItem(Metadata.ShopItemTemplate item, Metadata.Template tmp)
	{
		if (item == null || tmp == null)
			return;
		
		GShopID			= item.id;
		ItemID			= item.item_id;
		Name			= item.name;
		NameColor		= ExtendedUInt.ToColor3(item.name_color);
		Level1			= item.level1;
		Level2			= item.level2;
		Level3			= item.level3;
		Price1			= item.price1;
		Price2			= item.price2;
		Price3			= item.price3;
		Time1			= item.time1;
		Time2			= item.time2;
		Time3			= item.time3;
		Discount1		= item.discount1;
		Discount2		= item.discount2;
		Discount3		= item.discount3;
		MoneyType		= item.money_type;
		IsHide			= item.is_hide;
		IsDiscount		= item.is_discount;
		IsDiscountLock	= item.is_discount_lock;
		IsBinding		= item.is_binding;
		IsNew			= item.is_new;
		IsHot			= item.is_hot;
		IsLover			= item.is_lover;
		IsLuxury		= item.is_luxury;
		// Baby items are recognised only by a first-level category of 3; this flag later tells the
		// camera helper to frame a smaller model.
		IsBaby			= item.level1 == 3;
		TrialLevel		= item.trial_level;
		// Each item starts as a single unit; _PackPlayerGoodRequire adds one goods entry per unit,
		// so 0 would send an empty request.
		ShoppingCount	= 1;
        
		// Only inventory templates carry an equip slot, icons, gender and description; for any
		// other template these stay null or 0 and Description stays null.
		if (tmp is Metadata.IvtrItemTemplate)
		{
			var ivtrTemplate = tmp as Metadata.IvtrItemTemplate;
			Pos				= ivtrTemplate.equip_location;
			BoySpriteName	= ivtrTemplate.boy_icon_name;
			GirlSpriteName	= ivtrTemplate.girl_icon_name;
			Gender			= ivtrTemplate.gender;
			// The camera watch position is derived from the equip slot, so Pos must be assigned
			// before this line.
			WatchLocation	=  WearLocationLookup.GetWatchPosition(Pos);
			Description	= ivtrTemplate.description;
			if (Description == null)
			{
				Description = string.Empty;
			}
		}
	}

	static ShopItem()
	{
		// -1 marks the default face shop IDs as not yet set.
		GShopIDFaceBoy = -1;
		GShopIDFaceGirl = -1;
	}

	/// <summary>
	/// 克隆物品
	/// </summary>
	public virtual ShopItem Clone()
	{
		// Cloning rebuilds from game data by GShopID, so runtime changes such as ShoppingCount or
		// a chosen TimeSlot are not carried into the copy.
		var shopItemTemplate = Metadata.Template.GetValue(GShopID) as Metadata.ShopItemTemplate;
		return CreateShopItem(shopItemTemplate);
	}
    
	/// <summary>
	/// 根据样板数据创建一个商城物品
	/// </summary>
	/// <returns>The shop item.</returns>
	public static ShopItem CreateShopItem(Metadata.ShopItemTemplate item)
	{
		// The shop entry refers to an inventory template through item_id; if that lookup fails,
		// the error is logged and null is returned, so callers must handle a null item.
		var itemTemplate = (Metadata.Template.GetValue(item.item_id) as Metadata.IvtrItemTemplate);
		if (itemTemplate == null)
		{
			Debug.LogError("item id: " + item.item_id);
			return null;
		}
        
		switch (itemTemplate.element_type)
		{
			// These types need no preview-specific behaviour and share CommonShopItem, the same
			// class the default branch uses.
			case Metadata.ItemType.IT_TEX:
			case Metadata.ItemType.IT_GIFT_BAG_ORDINARY:
			case Metadata.ItemType.IT_GIFT_BAG_RANDOM:
			case Metadata.ItemType.IT_GIFT_BAG_SELECT:
			case Metadata.ItemType.IT_LOTTERY_CHARGE:
			case Metadata.ItemType.IT_EXPANDCARD:
			case Metadata.ItemType.IT_HORN:
			case Metadata.ItemType.IT_ACTION:
			case Metadata.ItemType.IT_LOVETOKEN:return new CommonShopItem(item, itemTemplate);
			case Metadata.ItemType.IT_EQUIP: return new EquipShopItem(item, itemTemplate as Metadata.EquipmentTemplate);
			case Metadata.ItemType.IT_ADORMENT: return new AdormentShopItem(item, itemTemplate as Metadata.AdormentTemplate);
			case Metadata.ItemType.IT_BUFF: return new BuffShopItem(item, itemTemplate as Metadata.BuffTemplate);
			default: return new CommonShopItem(item, itemTemplate);
		}
	}
	/// <summary>
	/// 将物品直接装备给演示角色
	/// </summary>
	public virtual void Use(CharacterPresenter demoPlayer)
	{
	}
	/// <summary>
	/// 设置物品是否被选中
	/// </summary>
	/// <param name="selected">If set to <c>true</c> selected.</param>
	public virtual void OnSelected(CharacterPresenter demoPlayer, bool selected)
	{
	}
	#region 最后制作的改变，需要慢慢扩展的内容
    
    
	/// <summary>
	/// 物品感兴趣的部位
	/// </summary>
	protected void _MoveCamera()
	{
		_MoveCamera(WatchLocation);
	}
 
	protected void _MoveCamera(int watchlocation)
	{
		// With no active shop session or model, no camera move or pose plays.
		if (ShopController.GetActiveSession() == null || null == ShopController.GetActiveSession().ModelObject())
			return;
        
		var uiController = UIControllerManager.GetUIController<ShopController>("UIShopController");
		if (!uiController.IsReady())
			return;
        
        // Only the wait room swaps in a new look-at component on the fixed camera; other worlds
        // keep their camera and just play the pose.
        if (WorldBase.Current().WorldType() == Metadata.WorldType.WaitRoom)
        {
            GameObject cameraObj = GameObject.Find("FixedCamera");
            MBCameraLookAtPlayerPart old = cameraObj.GetComponent<MBCameraLookAtPlayerPart>();
            if (null != old)
            {
                // The old component is removed at once so that only one look-at component drives
                // the camera.
                GameObject.DestroyImmediate(old);
            }
            MBCameraLookAtPlayerPart part = cameraObj.AddComponent<MBCameraLookAtPlayerPart>();
            part.Target = ShopController.GetActiveSession().ModelObject().transform;
            part.WatchLocation = watchlocation;
            part.IsBaby = IsBaby;
        }
        
		var character = ShopController.GetActiveSession().Character();
		var animationId = WearLocationLookup.GetAnimation(Pos, (int)character.CharacterGender());
        
		var animation = Metadata.Template.GetValue(animationId) as Metadata.AnimationTemplate;
		if (animation != null)
		{
			// The pose is requested through a callback that plays it once the clip is available,
			// and it is also played directly below when the clip is already loaded.
			character.PlayAnimationWithCallback(animation.name, () => 
			{
				character.AnimationComponent().wrapMode = WrapMode.Once;
				character.AnimationComponent().CrossFade(animation.name);
				
				Game.StartCoroutine(_ReturnToWalkAnimation(character, animation.name));
			});
		}
        
		if (null != animation && null != character.GetAnimationClip(animation.name))
		{
			character.AnimationComponent().wrapMode = WrapMode.Once;
			character.AnimationComponent().CrossFade(animation.name);
			
			Game.StartCoroutine(_ReturnToWalkAnimation(character, animation.name));
		}
	}
	
	/// <summary>
	/// 一个动作播放完之后，返回站立动作
	/// </summary>
	/// <returns>The to stand animation.</returns>
	/// <param name="character">Character.</param>
	/// <param name="animationToWait">Animation to wait.</param>
	private System.Collections.IEnumerator _ReturnToWalkAnimation(AvatarBuilder character,
		string animationToWait)
	{
		if (character == null || null == character.AnimationComponent())
			yield break;
		
		// Wait until the pose stops playing or the character or its animation component goes away.
		while (character != null && null != character.AnimationComponent() && character.AnimationComponent().IsPlaying(animationToWait))
			yield return null;
        
		// If some other animation has taken over, leave it alone rather than forcing a stand pose.
		if (character.AnimationComponent().isPlaying)
			yield break;
		
		character.PlayAnimation("stand");
		// The stand clip may load asynchronously, so wait until it exists before looping it.
		while (null == character.GetAnimationClip("stand"))
			yield return null;
		
		character.AnimationComponent().wrapMode = WrapMode.Loop;
		character.AnimationComponent().Play("stand");
	}
	/// <summary>
	/// 计算该Item总的花销
	/// </summary>
	/// <returns>The money.</returns>
	public virtual MoneyCost ComputeMoney(int index)
	{
		MoneyCost userMoney = new MoneyCost();
        
		var discount = 1.0f;
        
		// The index runs in reverse of the numbering: 0 selects Price3 and 2 selects Price1. Any
		// value outside 0 to 2 throws.
		int[] costs = { Price3, Price2, Price1 };
		userMoney.Price = (int)(costs[index]*discount);
		userMoney.GiftAmount = 0;
		userMoney.BindMoneyType = Metadata.MoneyType.R;
		userMoney.GiftMoneyType = Metadata.MoneyType.R;
        
		// RBinding and RAll both pay in RBinding, and any type other than R, RBinding or RAll pays
		// in GameCoin.
		if (MoneyType == Metadata.MoneyType.R)
			userMoney.PayMoneyType = Metadata.MoneyType.R;	
		else if (MoneyType == Metadata.MoneyType.RBinding || MoneyType == Metadata.MoneyType.RAll)
			userMoney.PayMoneyType = Metadata.MoneyType.RBinding;
		else
			userMoney.PayMoneyType = Metadata.MoneyType.GameCoin;
        
		return userMoney;
	}
    
	public static IEnumerator CoShow(CharacterPresenter demoPlayer)
	{
		return CoShow(demoPlayer, null, null);
	}
	public static IEnumerator CoShow(CharacterPresenter demoPlayer, ShopItem item, List<ItemDisplay> elements)
	{
		// Display elements are destroyed and disposed on every exit path, so the caller hands over
		// ownership of them.
		if (demoPlayer.Character() == null) 
		{
			if (elements != null) 
			{
				foreach (var i in elements) 
				{
					i.DestroyObject(); i.Dispose();
				}
			}
			yield break;
		}
		
		while(!demoPlayer.Character().AreItemsReady())
			yield return null;
		
		var controller = UIControllerManager.GetUIController<ShopController>("UIShopController");
		if (!controller.IsReady())
		{
			if (elements != null) 
			{
				foreach (var i in elements) 
				{
					i.DestroyObject(); i.Dispose();
				}
			}
			yield break;
		}
		
		var position = Vector3.zero;
		var rotation = Quaternion.identity;
		
		if (WorldBase.Current().WorldType() == Metadata.WorldType.RoleCreateRoom)
		{
            // Fixed yaw for the role-creation room.
            rotation = Quaternion.Euler(0f, 20.21656f, 0f);
		}
		else if (WorldBase.Current().WorldType() == Metadata.WorldType.WaitRoom && null != LocalPlayer.GetInstance().GetGameObject())
		{
			// In the wait room the model stands where the local player stands, turned toward the
			// world origin with the height difference ignored. For example, a player at (0,0,-5)
			// gets a direction of (0,0,1) and a yaw of 0.
			var direction = Vector3.zero - LocalPlayer.GetInstance().GetPosition();
			direction.y = 0f;
			direction = direction.normalized;
			float eulerY = Quaternion.FromToRotation(Vector3.forward, direction).eulerAngles.y;
	
			rotation = Quaternion.Euler(0f, eulerY, 0f);
			position = LocalPlayer.GetInstance().GetPosition();
		}
		
		// An existing model keeps its current placement, which overrides both world-specific
		// defaults above.
		if (demoPlayer.ModelObject() != null)
		{
			rotation = demoPlayer.ModelObject().transform.rotation;
			position = demoPlayer.ModelObject().transform.position;
		}
		
		// Without a pending setup the presenter enters the world and resets to stand; otherwise it
		// only re-enters.
		if (demoPlayer.pendingSetup == null)
		{
			demoPlayer.EnterWorld(WorldBase.Current().WorldType(), null, demoPlayer.ResetToStand);
		}
		else
		 	demoPlayer.Enter(WorldBase.Current().WorldType());
		demoPlayer.Position(position);
		demoPlayer.Rotation(rotation);
		
		// Sets the shared static flag for every shop item, not just this one.
		RemoveWhenUse = true;
		
		if (item != null)
			item._MoveCamera();
		
		if (elements != null) 
		{
			foreach (var i in elements) 
			{
				i.DestroyObject(); i.Dispose();
			}
		}
	}
    
	/// <summary>
	/// 将当前商城物品打包成一个网络协议可以接受的格式
	/// </summary>
	/// <returns>The shopping detail.</returns>
	public virtual LANRAREL.Rpcdata.ShoppingDetail PackShoppingDetail(int timeslot)
	{
		return new LANRAREL.Rpcdata.ShoppingDetail()
		{
			id = ItemID,
			index = GShopID,
			count = ShoppingCount,
			slot = (sbyte)timeslot
		};
	}
    
	/// <summary>
	/// 比较是否是同一个物品
	/// </summary>
	/// <param name="item">Item.</param>
	public virtual bool Compare(ShopItem item)
	{
		if (item == null)
			return false;
		
		// Items count as equal by inventory item ID alone, so two shop entries for the same item
		// compare equal.
		return ItemID == item.ItemID;
	}
    
	#endregion
    
	#region 购买和标记物品
	/// <summary>
	/// 购买当前物品
	/// </summary>
	public void Buy(int timeslot)
	{
		_SendBuyProtocol(timeslot);
	}
	#region 直接购买
	/// <summary>
	/// 发送购买协议
	/// </summary>
	private void _SendBuyProtocol(int timeslot)
	{
		var sdcmd			= PackShoppingDetail(timeslot);
		var itemShopping	= _PackItemShopping(sdcmd);
		ProtocolSender.SendCommand(itemShopping);
	}
    
	/// <summary>
	/// 将商品包装为一个协议包
	/// </summary>
	/// <returns>The shopping.</returns>
	/// <param name="sdcmd">Sdcmd.</param>
	private LANRAREL.ItemShopping _PackItemShopping(LANRAREL.Rpcdata.ShoppingDetail sdcmd)
	{
		var itemShopping = new LANRAREL.ItemShopping();
		// Wire currency codes are 0 for R, 1 for RBinding and RAll, 2 for GameCoin and 3 for
		// anything else. The codes used in MoneyCost.GetTotals follow a different mapping.
		if (MoneyType == Metadata.MoneyType.R)
			itemShopping.currency_type = 0;
		else if (MoneyType == Metadata.MoneyType.RBinding)
			itemShopping.currency_type = 1;
		else if (MoneyType == Metadata.MoneyType.RAll)
			itemShopping.currency_type = 1;
		else if (MoneyType == Metadata.MoneyType.GameCoin)
			itemShopping.currency_type = 2;
		else 
			itemShopping.currency_type = 3;
		itemShopping.detail = sdcmd;
		return itemShopping;
	}
	#endregion
	/// <summary>
	/// 请求代买当前物品
	/// </summary>
	public void Require(int timeslot, string targetName, string content)
	{
		_SendRequireProtocol(timeslot, targetName, content);
	}
    
	/// <summary>
	/// 发送请求代买协议
	/// </summary>
	private void _SendRequireProtocol(int timeslot, string targetName, string content)
	{
		var sdcmd			= PackShoppingDetail(timeslot);
		var playerGoodRequire = _PackPlayerGoodRequire(sdcmd, targetName);
		
		playerGoodRequire.content = new LANRAREL.Common.Octets(content);
        
		ProtocolSender.SendProtocol(playerGoodRequire);
	}
    
	protected LANRAREL.PlayerGoodRequire _PackPlayerGoodRequire(LANRAREL.Rpcdata.ShoppingDetail sdcmd, 
		string targetName)
	{
		var playerGoodRequire = new LANRAREL.PlayerGoodRequire();
		playerGoodRequire.roleid		= LocalPlayer.GetInstance().GetId();
		playerGoodRequire.target_rolename = new LANRAREL.Common.Octets(targetName);
		// Each unit becomes its own cloned detail, and every clone carries a count of one.
		sdcmd.count = 1;
		for (var i = 0; i < ShoppingCount; i++)
			playerGoodRequire.goods.Add(sdcmd.Clone());
        
		return playerGoodRequire;
	}
	#endregion
	#region 属性定义
	/// <summary>
	/// 唯一的商城物品ID
	/// </summary>
	/// <value>The identifier.</value>
	public int GShopID { get; set; }
	/// <summary>
	/// 唯一的物品ID
	/// </summary>
	/// <value>The identifier.</value>
	public int ItemID { get; set; }
	/// <summary>
	/// The name of the item.
	/// </summary>
	/// <value>物品名称</value>
	public string Name { get; set; }
	/// <summary>
	/// 物品名称颜色
	/// </summary>
	/// <value>物品名称颜色</value>
	public Color NameColor { get; set; }
	/// <summary>
	/// The name of the boy sprite.
	/// </summary>
	/// <value>The name of the boy sprite.</value>
	public string BoySpriteName { get; set; }
	/// <summary>
	/// The name of the girl sprite.
	/// </summary>
	/// <value>The name of the girl sprite.</value>
	public string GirlSpriteName { get; set; }
	/// <summary>
	/// The level1.
	/// </summary>
	/// <value>The level1.</value>
	public ushort Level1 { get; set; }
	/// <summary>
	/// The level2.
	/// </summary>
	/// <value>The level2.</value>
	public ushort Level2 { get; set; }
	/// <summary>
	/// The level3.
	/// </summary>
	/// <value>The level3.</value>
	public ushort Level3 { get; set; }
	/// <summary>
	/// The price1.
	/// </summary>
	/// <value>The price1.</value>
	public int Price1 { get; set; }
	/// <summary>
	/// The price2.
	/// </summary>
	/// <value>The price2.</value>
	public int Price2 { get; set; }
	/// <summary>
	/// The price3.
	/// </summary>
	/// <value>The price3.</value>
	public int Price3 { get; set; }
	/// <summary>
	/// The time1.
	/// </summary>
	/// <value>The time1.</value>
	public int Time1 { get; set; }
	/// <summary>
	/// The time2.
	/// </summary>
	/// <value>The time2.</value>
	public int Time2 { get; set; }
	/// <summary>
	/// The time3.
	/// </summary>
	/// <value>The time3.</value>
	public int Time3 { get; set; }
	/// <summary>
	/// The discount1.
	/// </summary>
	/// <value>The discount1.</value>
	public int Discount1 { get; set; }
	/// <summary>
	/// The discount2.
	/// </summary>
	/// <value>The discount2.</value>
	public int Discount2 { get; set; }
	/// <summary>
	/// The discount3.
	/// </summary>
	/// <value>The discount3.</value>
	public int Discount3 { get; set; }
    
	/// <summary>
	/// The type of the money.
	/// </summary>
	/// <value>The type of the money.</value>
	public Metadata.MoneyType MoneyType { get; set; }
    
	/// <summary>
	/// The is hide.
	/// </summary>
	/// <value><c>true</c> if is hide; otherwise, <c>false</c>.</value>
	public bool IsHide { get; set; }
	/// <summary>
	/// The is discount.
	/// </summary>
	/// <value><c>true</c> if is discount; otherwise, <c>false</c>.</value>
	public bool IsDiscount { get; set; }
	/// <summary>
	/// The is discount lock.
	/// </summary>
	/// <value><c>true</c> if is discount lock; otherwise, <c>false</c>.</value>
	public bool IsDiscountLock { get; set; }
	/// <summary>
	/// The is binding.
	/// </summary>
	/// <value><c>true</c> if is binding; otherwise, <c>false</c>.</value>
	public bool IsBinding { get; set; }
	/// <summary>
	/// The is new.
	/// </summary>
	/// <value><c>true</c> if is new; otherwise, <c>false</c>.</value>
	public bool IsNew { get; set; }
	/// <summary>
	/// The is hot.
	/// </summary>
	/// <value><c>true</c> if is hot; otherwise, <c>false</c>.</value>
	public bool IsHot { get; set; }
	/// <summary>
	/// The is lover.
	/// </summary>
	/// <value><c>true</c> if is lover; otherwise, <c>false</c>.</value>
	public bool IsLover { get; set; }
	/// <summary>
	/// The is luxury.
	/// </summary>
	/// <value><c>true</c> if is luxury; otherwise, <c>false</c>.</value>
	public bool IsLuxury { get; set; }
	/// <summary>
	/// The is baby.
	/// </summary>
	/// <value><c>true</c> if is baby; otherwise, <c>false</c>.</value>
	public bool IsBaby { get; set; }
	/// <summary>
	/// The gender.
	/// </summary>
	/// <value>The gender.</value>
	public Metadata.Gender Gender { get; set; }
	/// <summary>
	/// The type of the item.
	/// </summary>
	/// <value>The type of the item.</value>
	public Metadata.ItemType ItemType { get; set; }
	/// <summary>
	/// The trial level.
	/// </summary>
	/// <value>The trial level.</value>
	public int TrialLevel { get; private set; }
	/// <summary>
	/// The watch location.
	/// </summary>
	/// <value>The watch location.</value>
	public int WatchLocation { get; private set; }
    
	/// <summary>
	/// The shopping count.
	/// </summary>
	/// <value>The shopping count.</value>
	public int ShoppingCount { get; set; }
	/// <summary>
	/// The position.
	/// </summary>
	/// <value>The position.</value>
	public int Pos { get; set; }
    
	/// <summary>
	/// 物品描述
	/// </summary>
	/// <value>The description.</value>
	public string Description { get; private set; }
    
	/// <summary>
	/// 是否拥有时间选择
	/// </summary>
	public bool HasNoTimeSelection { get; protected set; }

	/// <summary>
	/// 在试衣前，是否切换模型
	/// </summary>
	public static bool UseFreeze { get; set; }
	
	/// <summary>
	/// 男性道具默认的GShopId
	/// </summary>
	public static int GShopIDFaceBoy { get; set; }

	/// <summary>
	/// 女性道具默认的GShopId
	/// </summary>
	public static int GShopIDFaceGirl { get; set; } 
    
	/// <summary>
	/// 购买的时长
	/// </summary>
	public int TimeSlot { get; protected set; }


	/// <summary>
	/// 是否需要在购买后取消选中状态
	/// </summary>
	/// <value><c>true</c> if unchoose after buy; otherwise, <c>false</c>.</value>
	public static bool RemoveWhenUse { get; set; }
	#endregion
}
