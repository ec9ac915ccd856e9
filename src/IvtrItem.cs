/*
 * Models one inventory item on the client. The static Create factory picks the subclass from the
 * template's element type and sets the icon. The constructor copies display and trade fields from
 * the template, and dates and State decide expiry, activation and trial status. Use sends an
 * activate command for the player or the linked baby. After the server answers, Activate or
 * ActivateBabyEquip swap item displays on the avatar, dispose the displaced ones and start a
 * coroutine that repositions the model or refreshes the bag preview. Subclasses replace Use,
 * CheckAutoUse, Activate or Expire where their kind of item behaves differently.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Metadata;
using LANRAREL;
using Debug = UnityEngine.Debug;
using UnityEngine;
using System.Collections;
using ActivityControllers;
using Gameplay;
using ListItems;
using App.Layout;

public class IvtrItem
{
    /// <summary>
    /// Written only through the Data setter, which stores a clone of the given value.
    /// </summary>
    protected LANRAREL.Common.Octets _data;
    public enum ItemPageType
    {
        Primary,
        Secondary,
    }

    public delegate void ItemAction();

    /// <summary>
    /// Assigned from outside through the Inventory property. Nothing in this class reads it apart
    /// from that property.
    /// </summary>
    protected ItemInventory _inventory;

    public ItemPageType pageType;

    /// <summary>
    /// ExpireDate and Data are assigned through their property setters, so the expiry is adjusted
    /// and the data cloned at construction. Count starts at 1, and State starts as the template's
    /// proc_type, so activation and trial flags come from the template until changed.
    /// </summary>
    public IvtrItem(Metadata.IvtrItemTemplate tmp, int createDate, int expireDate, LANRAREL.Common.Octets data)
    {
        ID = tmp.id;
        isBabyItem = tmp.is_baby_item;
        CreateDate = createDate;
        ExpireDate = expireDate;
        Count = 1;
        Capacity = tmp.pilelimit;
        State = tmp.proc_type;
        OutOfDate = false;
        BackupTemplate = tmp;
        Data = data;

        // UI
        SubCategory0 = tmp.sub_category;
        CanSell = tmp.can_sell > 0;
        NameColor = ColorHelper.GetColor(tmp.name_color);
        Name = tmp.name;
        Pos = tmp.equip_location;
        Gender = tmp.gender;
        SellPrice = tmp.price;
        // Only a sell_coin_type of 0 maps to game coin. Any other value maps to RBinding.
        SellMoneyType = tmp.sell_coin_type == 0 ? MoneyType.GameCoin : MoneyType.RBinding;

        // The watched body location is derived from the equip location, and _MoveCamera uses it to
        // aim the camera.
        WatchLocation = WearLocationLookup.GetWatchPosition(Pos);

        AttachFile = tmp.attach_file;
        Luxury = tmp.luxury;

        Description = tmp.description;

        Type = tmp.element_type;

        // Description is never null after construction, so callers can concatenate or measure it
        // without a check.
        if (Description == null)
        {
            Description = string.Empty;
        }
    }

    /// <summary>
    /// Returns null for a null template and for any element type not listed. In both cases no icon
    /// is set. IconName is assigned only here, so an item built directly through a constructor has
    /// no icon.
    /// </summary>
    public static IvtrItem Create(Metadata.IvtrItemTemplate template, int createDate, int expireDate, LANRAREL.Common.Octets data)
    {
        if (template == null) return null;

        IvtrItem ivtr = null;
        bool useBoyIcon = true;
        // The as-casts leave the subclass constructor a null template if the template object does
        // not match its declared element type. Some types, such as horn, action and love token,
        // share the base template type or share a subclass.
        switch (template.element_type)
        {
            case ItemType.IT_EQUIP:
                ivtr = new EquipIvtrItem(template as EquipmentTemplate, createDate, expireDate, data);
                // Only equipment switches icons by gender: non-male equipment uses the girl icon,
                // and every other type keeps the boy icon.
                useBoyIcon = template.gender == Gender.Male;
                break;
            case ItemType.IT_GIFT_BAG_ORDINARY:
            case ItemType.IT_GIFT_BAG_RANDOM:
            case ItemType.IT_GIFT_BAG_SELECT:
                ivtr = new GiftBagIvtrItem(template as GiftBagTemplate, createDate, expireDate, data);
                break;
            case ItemType.IT_ADORMENT:
                ivtr = new AdormentIvtrItem(template as AdormentTemplate, createDate, expireDate, data);
                break;
            case ItemType.IT_LOTTERY_FREE:
            case ItemType.IT_LOTTERY_CHARGE:
                ivtr = new LotteryIvtrItem(template as LotteryTemplate, createDate, expireDate, data);
                break;
            case ItemType.IT_TRIALCARD:
                ivtr = new TrialCardIvtrItem(template as TrialCardTemplate, createDate, expireDate, data);
                break;
            case ItemType.IT_EXPANDCARD:
                ivtr = new ExpandCardIvtrItem(template, createDate, expireDate, data);
                break;
            case ItemType.IT_MoneyExp:
                ivtr = new MoneyExpIvtrItem(template as MoneyExpTemplate, createDate, expireDate, data);
                break;
            case ItemType.IT_BUFF:
                ivtr = new BuffIvtrItem(template as BuffTemplate, createDate, expireDate, data);
                break;
            case ItemType.IT_HORN:
                ivtr = new HornIvtrItem(template, createDate, expireDate, data);
                break;
            case ItemType.IT_ACTION:
                ivtr = new ActionIvtrItem(template, createDate, expireDate, data);
                break;
            case ItemType.IT_LOVETOKEN:
                ivtr = new ActionIvtrItem(template, createDate, expireDate, data);
                break;
            case ItemType.IT_CAREER_ENERGY_CARD:
                ivtr = new CareerEnergyCardItem(template as CareerEnergyCardTemplate, createDate, expireDate, data);
                break;
            case ItemType.IT_ARENA_BUFF_CARD:
                ivtr = new CareerEnergyCardItem(template as CareerEnergyCardTemplate, createDate, expireDate, data);
                break;
            case ItemType.IT_ITEM:
                ivtr = new SimpleUsableItem(template, createDate, expireDate, data);
                break;
            case ItemType.IT_MODIFYNAMECARD:
                ivtr = new ModifyNameCardIvtrItem(template, createDate, expireDate, data);
                break;
            case ItemType.IT_FLY_ADORNMENT:
                ivtr = new FlyAdornmentIvtrItem(template as FlyAdornmentTemplate, createDate, expireDate, data);
                break;
            default:
                break;
        }

        if (ivtr != null)
        {
            if (useBoyIcon)
            {
                ivtr.IconName = template.boy_icon_name;
            }
            else
            {
                ivtr.IconName = template.girl_icon_name;
            }
        }
        
        return ivtr;
    }

    /// <summary>
    /// Rules not listed here match every item. With ExpireDate 0 (no expiry), expire is false,
    /// nonexpire is true and isoutofdate is false.
    /// </summary>
    public bool IsValidForSortRule(ItemSortRule rule)
    {
        if (ItemSortRule.all == rule)
        {
            return true;
        }
       
        if (ItemSortRule.expire == rule)
        {
            return 0 != ExpireDate && !OutOfDate;
        }

        if (ItemSortRule.isoutofdate == rule)
        {
            return OutOfDate;
        }

        if (ItemSortRule.nonexpire == rule)
        {
            return 0 == ExpireDate;
        }

        if (ItemSortRule.canSell == rule)
        {
            // CanGive requires State to be exactly 0, so an item with any flag set, including
            // active (16) or trial (2), never counts as sellable.
            return CanGive && !Active && !OutOfDate;
        }
        return true;
    }

    /// <summary>
    /// The copy is rebuilt through Create from the template, the stored dates and the data. State,
    /// Count, inventory position and other fields set after creation take their constructor values,
    /// not this item's.
    /// </summary>
    public virtual IvtrItem Clone()
    {
        IvtrItem item = Create(BackupTemplate, CreateDate, ExpireDate, Data);
        return item;
    }

    // 使用指令　（发送服务器）
    public virtual void Use()
    {
        // isBabyItem 0 means the item is checked against the local player's gender. With 1, a
        // linked baby must exist and its gender is used. Gender.Both passes either check.
        if (isBabyItem == 0)
        {
            if (Gender != Gender.Both && Gender != LocalPlayer.GetInstance().CurrentGender())
            {
                SysMessageController.Popup(Config.Item<ItemBagConfig>().wrong_gender, PopupMessage.MessageBoxStyle.Default, true);
                return;
            }
        }
        else if (isBabyItem == 1)
        {
            
            if (LocalPlayer.GetInstance().RigLink() == null)
            {
                SysMessageController.Popup(Config.Item<BabyConfig>().cannot_open_babyShop_hint, PopupMessage.MessageBoxStyle.Default, true);
                return;
            }
            if (Gender != Gender.Both && Gender != LocalPlayer.GetInstance().RigLink().Gender())
            {
                SysMessageController.Popup(Config.Item<ItemBagConfig>().wrong_gender, PopupMessage.MessageBoxStyle.Default, true);
                return;
            }    
            

        }
        Command cmd = null;
        // An isBabyItem value other than 0 or 1 builds no command and reaches the error log below.
        if (isBabyItem == 0)
        {
             // The request flips the current state: oper 0 for an item that is active now and 1
             // for one that is not.
             cmd = new LANRAREL.ItemActivate();
            (cmd as ItemActivate).pos = PosInInventory;
            (cmd as ItemActivate).oper = (byte)(Active ? 0 : 1);
        }
        else if (isBabyItem ==1)
        {
            cmd = new LANRAREL.BabyItemActivate();
            (cmd as BabyItemActivate).pos = PosInInventory;
            // For baby items an active item normally sends 0. An active item whose ExtraData is 99
            // sends 1, the same as an inactive one.
            if (Active)
            {
                if (ExtraData == 99)
                {
                    (cmd as BabyItemActivate).oper = 1;
                }
                else
                {
                    (cmd as BabyItemActivate).oper = 0;
                }
            }
            else
            {
                (cmd as BabyItemActivate).oper = 1;
            }
            
        }

        if (cmd != null)
        {
            UnityEngine.Debug.Log((isBabyItem == 0) ? "ItemActivate" : "BabyItemActivate");
            // Only the request goes out here. The avatar and State change later, when Activate or
            // ActivateBabyEquip run.
            ProtocolSender.SendCommand(cmd);
        }
        else
        {
            UnityEngine.Debug.LogError("Item use error!!");
        }
    }

    public virtual bool CheckAutoUse()
    {
        return false;
    }

    protected void _MoveCamera()
    {
        // Returns early when the bag's preview role or its model is missing, so the camera is not
        // touched.
        var controller = UIControllerManager.GetUIController<ItemBagController>("UIItemBagController");
        if (controller.CurrentRole() == null || null == controller.CurrentRole().ModelObject())
        {
            return;
        }

        if (WorldBase.Current().WorldType() == WorldType.WaitRoom &&
            controller.IsBagDialogShown())
        {
            // The look-at component is destroyed at once and a new one added, so exactly one
            // tracker aims at the current role's model and this item's WatchLocation.
            GameObject gameObject = GameObject.Find("FixedCamera");
            MBCameraLookAtPlayerPart attachment = gameObject.GetComponent<MBCameraLookAtPlayerPart>();
            if (null != attachment)
            {
                UnityEngine.Object.DestroyImmediate(attachment);
            }

            attachment = gameObject.AddComponent<MBCameraLookAtPlayerPart>();
            attachment.Target = controller.CurrentRole().ModelObject().transform;
            attachment.WatchLocation = WatchLocation;
        }
        
        AvatarBuilder character = null;
        if (!controller.IsBagDialogShown())
        {
            character = LocalPlayer.GetInstance().ActiveController();
        }
        else
        {
            character = controller.CurrentRole().Character();
        }
    }

    /// <summary>
    /// Waits frame by frame while an animation is playing, then loops either "stand" or the stand
    /// animation named by the current fly actions' standId. It stops early if the character or its
    /// animation goes away.
    /// </summary>
    private System.Collections.IEnumerator _ReturnToWalkAnimation(AvatarBuilder character)
    {
        while (character != null && null != character.AnimationComponent() && character.AnimationComponent().isPlaying)
        {
            yield return null;
        }
        if (null == character || null == character.AnimationComponent())
        {
            yield break;
        }
        character.AnimationComponent().wrapMode = WrapMode.Loop;
        FlyAdornmentTemplate.FlyActions act = character.GetCurrentActions();
        if (null == act || act.standId <= 0)
        {
            character.AnimationComponent().Play("stand");
            Debug.Log("Stand");
        }
        else
        {
            AnimationTemplate temp = Template.GetValue(act.standId) as AnimationTemplate;
            character.AnimationComponent().Play(temp.name);
            Debug.Log("Fly!");
        }
    }

    // 显示装备提示框
    private System.Collections.IEnumerator _CoShowItemDisplay<WinT>(WindowBase<WinT> win, ItemDisplay itemDisplay) where WinT : MBWindow<WinT>
    {
        // Only the display that was stored on the window may close it. If a different display was
        // stored, this attempt quits so a newer tip is not hidden.
        ItemDisplay currentItemDisplay = win.GetObjectValues()["ItemDisplay"] as ItemDisplay;
        if (currentItemDisplay != null && currentItemDisplay != itemDisplay)
        {
            // 已经打开了另外一个tip，此次打开取消
            yield break;
        }

        // Once the display finishes loading, the window is hidden and released. Cancellation while
        // loading leaves the window as it is.
        while (!itemDisplay.IsDone)
        {
            if (itemDisplay.IsCancel)
            {
                // 有更新的操作产生，本操作取消，不做任何事
                yield break;
            }
            yield return null;
        }

        win.SetVisible(false);
        win.Raise(WindowEvent.Release);
    }

    public virtual void Expire()
    {
        
    }

    public virtual int ComputeMoney(int timeslot)
    {
        return 0;
    }

    /// <summary>
    /// The price currency is looked up in the shop by item ID. Items the shop does not list give
    /// MoneyType.Invalid.
    /// </summary>
    public virtual Metadata.MoneyType GetMoneyType()
    {
        ShopItem shopItem = Shop.FindItemInShop(ID);
        if (shopItem != null)
        {
            return shopItem.MoneyType;
        }
        return MoneyType.Invalid;
    }

    /// <summary>
    /// Mirrors Activate on the linked baby's model instead of the player's controller, and starts
    /// no follow-up coroutine. Without a linked baby it only logs an error.
    /// </summary>
    public virtual void ActivateBabyEquip()
    {
        BabyController baby = LocalPlayer.GetInstance().RigLink();

        if (baby == null)
        {
            Debug.LogError("no baby Active" );
            return;
        }

        AvatarBuilder bbplayer = baby.BabyModel();
        var itemDisLst = new List<ItemDisplay>();
        // When the item is inactive, whatever occupies its slot on the model is taken off, so the
        // removed display can be destroyed below.
        if (!Active )
        {
            ItemDisplay id = bbplayer.FindItemById(ID);

           ItemDisplay normal = bbplayer.TakeItemAt(id.Pos);
           Debug.Log("Removed from avtivate baby");
           if (normal != null) { itemDisLst.Add(normal); }
        }
        // Every linked item in OtherUsedItems is applied to the model. Each display it replaces is
        // added to the list for disposal.
        foreach (var other in OtherUsedItems)
        {
            var disList = _SetItemDisplay(bbplayer, other);
            if (disList != null) 
            { 
                itemDisLst.AddRange(disList);
            }
        }
        if (Active)
        {
            var disList = _SetItemDisplay(bbplayer, this);
            if (disList != null)
            {
                itemDisLst.AddRange(disList);
            }
        }
        // Displays pushed off the model by the swaps are destroyed and disposed here, after all
        // the changes have been made.
        if (itemDisLst != null) {
            foreach (var ido in itemDisLst)
            {
                ido.DestroyObject();
                ido.Dispose();
            }
        }
       
    }
    /// <summary>
    /// Brings the local player's active avatar in line with Active. An inactive item's slot is
    /// cleared, linked items and then this item (if active) replace what is worn, and the displaced
    /// displays are disposed. The presentation coroutine then runs with _MoveCamera as its
    /// callback.
    /// </summary>
    public virtual void Activate()
    {
        AvatarBuilder t = LocalPlayer.GetInstance().ActiveController();

        var itemDisLst = new List<ItemDisplay>();
        if (!Active)
        {
             ItemDisplay id = t.FindItemById(ID);

             ItemDisplay normal = t.TakeItemAt(id.Pos);
             Debug.Log("Removed from hostplayer");
             if (normal != null) { itemDisLst.Add(normal); }
        }
        foreach (var other in OtherUsedItems)
		{
		   var disList = _SetItemDisplay(t, other);
		   if (disList != null) 
		   { 
			   itemDisLst.AddRange(disList);
		   }
		} 
        if (Active)
        {
            var disList = _SetItemDisplay(t, this);
            if (disList != null)
            {
                itemDisLst.AddRange(disList);
            }
        }
       
        if (itemDisLst != null)
        {
            foreach (var ido in itemDisLst)
            {
                ido.DestroyObject();
                ido.Dispose();
            }
        }
       
        // 执行动作/大小/坐标
        var controller = UIControllerManager.GetUIController<ItemBagController>("UIItemBagController");
        ItemQuickUseController quickUserController = UIControllerManager.GetUIController<ItemQuickUseController>(
                "UIItemQuickUseController");

        ItemAction _OnMoveCamera = _MoveCamera;
        // An open bag dialog or a ready quick-use panel sends the change to the bag's preview
        // role. Otherwise the static two-argument CoShow places the demo player.
        if (controller.IsBagDialogShown() || quickUserController.IsReady())
        {
            Game.StartCoroutine(CoShowItemBag(_OnMoveCamera,itemDisLst));
        }
        else
        {
            Game.StartCoroutine(CoShow(_OnMoveCamera,itemDisLst));
        }
    }

    private List<ItemDisplay> _SetItemDisplay(AvatarBuilder character, IvtrItem item )
    {
       return  character.AddItemByIdReplacing(item.ID);
    }

    /// <summary>
    /// Returns false with identity rotation and zero position outside the role-creation and waiting
    /// rooms. In the waiting room the rotation faces from the player toward the world origin on the
    /// flat plane: a player at (5,0,0) gets direction (-1,0,0) and yaw 270.
    /// </summary>
    public static bool _GetPos_Rot(out Vector3 position, out Quaternion rotation)
    {
        if (WorldBase.Current().WorldType() == WorldType.RoleCreateRoom)
        {
            position = Vector3.zero;
            rotation = Quaternion.Euler(0, 20.21656f, 0);
            return true;
        }

        if (WorldBase.Current().WorldType() == WorldType.WaitRoom
            && null != LocalPlayer.GetInstance().GetGameObject())
        {

            // Zeroing y before normalizing keeps the turn about the vertical axis only, whatever
            // the player's height.
            Vector3 openDoor1 = new Vector3(0, 0, 0) -  LocalPlayer.GetInstance().GetPosition();
            openDoor1.y = 0;
            openDoor1 = openDoor1.normalized;
            float angle1 = Quaternion.FromToRotation(new Vector3(0, 0, 1), openDoor1).eulerAngles.y;
            rotation = Quaternion.Euler(0, angle1, 0);

            position = LocalPlayer.GetInstance().GetPosition();
            return true;
        }

        rotation = Quaternion.identity;
        position = Vector3.zero;
        return false;
    }

    //展现物品到主角(无传入参数)
    public static IEnumerator CoShow(CharacterPresenter player)
    {
        // The overloads chain down with nulls until they reach the three-argument version, which
        // does the work.
        yield return Game.StartCoroutine(CoShow(player, null));
    }

    //展示物品到主角（有传入参数）
    public static IEnumerator CoShow(CharacterPresenter player, ItemAction action)
    {
        yield return Game.StartCoroutine(CoShow(player, action, null));
    }

    // 使用物品（展现物品到当前显示的player）
    public static IEnumerator CoShow(CharacterPresenter player, ItemAction action, ItemAction allDoneAction)
    {
        AvatarBuilder character = player.Character();

        if (null == character)
        {
            yield break;
        }
        
        // Positions are applied only after every item display on the character has loaded, waiting
        // one frame at a time.
        while (!character.AreItemsReady())
        {
            yield return null;
        }
        
        Vector3 scale = Vector3.zero;
        Quaternion rotation = Quaternion.identity;
        Vector3 position = Vector3.zero;

        // The defaults from _GetPos_Rot are overwritten in order: first by the local player's
        // transform and scale in the waiting room, then by the presenter's own model if one
        // exists, so the model's transform wins.
        _GetPos_Rot(out position, out rotation);

        if (WorldBase.Current().WorldType() == WorldType.WaitRoom)
        {
            position = LocalPlayer.GetInstance().GetPosition();
            rotation = ((SceneNode)LocalPlayer.GetInstance()).GetRotation();
            scale = LocalPlayer.GetInstance().ActiveController().ModelRoot().transform.localScale;
        }

        if (null != player.ModelObject())
        {
            position = player.ModelObject().transform.position;
            rotation = player.ModelObject().transform.rotation;
            scale = player.ModelObject().transform.localScale;
        }

        if (WorldBase.Current().WorldType() == WorldType.RoleCreateRoom)
        {
            player.Enter(WorldBase.Current().WorldType());
        }
        else
        {
            LocalPlayer.GetInstance().EnterWorld(position, rotation, WorldBase.Current().WorldType());
            
        }

        if(action != null) 
        { 
            action(); 
        }

        // A zero scale means no source supplied one, and the model's current scale is kept.
        if (Vector3.zero != scale)
        {
            character.ModelRoot().transform.localScale = scale;
        }

        // The final rotation and position are applied after the world entry and the callback, so
        // they override anything those calls set.
        player.Rotation(rotation);
        player.Position(position);

        if (allDoneAction != null) 
        { 
            allDoneAction(); 
        }
    }

    // 使用物品（展现物品到当前主角）
    public static IEnumerator CoShow()
    {
        // The cast selects the static CoShow(ItemAction, List) overload, so this path places the
        // demo player rather than a given presenter.
        yield return Game.StartCoroutine(CoShow((ItemAction)null, null));
    }

    //主角与换装的Demo角色播形象转换
    public IEnumerator CoShowItemBag( ItemAction action, List<ItemDisplay> elements)
    {
        ItemBagController controller
               = UIControllerManager.GetUIController<ItemBagController>("UIItemBagController");

        // Fly actions and mount state are captured before the bag check. When no preview role
        // exists, the mount state stays Fly and the link id passed on below is -1.
        FlyAdornmentTemplate.FlyActions actions = null;
        AvatarBuilder.MountType curState = AvatarBuilder.MountType.Fly;
        if (controller.CurrentRole() != null && controller.CurrentRole().Character() != null)
        {
            
            actions = controller.CurrentRole().Character().GetCurrentActions();
            curState = controller.CurrentRole().Character().CurrentMountType();
        }

        if (!controller.IsBagDialogShown())
        {
            yield break;
        }
        
           
        controller.OnItemListChanged();
        CharacterPresenter demoPlayer = controller.CurrentRole();

        if (LocalPlayer.GetInstance().ActiveController() != null && controller.CurrentRole() != null && controller.CurrentRole().Character() != null)
        {
            int flyToNormalLinkId = -1;
            if (actions != null)
            {
                flyToNormalLinkId = actions.flyToNormalLinkId;
            }
            demoPlayer.ChangeEquipState(this,curState,flyToNormalLinkId);
        }
        // Waits until both the preview role and the player's active controller (if any) have
        // loaded their items, plus one more frame, before running the callback.
        while (!controller.CurrentRole().Character().AreItemsReady() || LocalPlayer.GetInstance().ActiveController() != null && !LocalPlayer.GetInstance().ActiveController().AreItemsReady())
        {
             yield return null;
        }
        yield return null;

        if (action != null)
        {
            action();
        }
        yield break;
    }
   //主角与换装的Player角色播形象转换
    public static IEnumerator CoShow( ItemAction action,List<ItemDisplay> elements)
    {
        ShopController shop = UIControllerManager.GetUIController<ShopController>("UIShopController");
        ItemBagController itembag = UIControllerManager.GetUIController<ItemBagController>(
                    "UIItemBagController");
        PersonalInfoController info = UIControllerManager.GetUIController<PersonalInfoController>("UIPersonalInfoController");
        RankController rank = UIControllerManager.GetUIController<RankController>("UIRankController");
        // The demo player is placed only when no shop, bag, info or rank view is open. In the
        // role-creation room it goes one unit forward with no rotation, and elsewhere it takes the
        // local player's position and rotation.
        if (!shop.IsReady() && !itembag.IsBagDialogShown() && !info.IsOtherInfoVisible() && !info.IsSelfInfoVisible() && !rank.Name())
        {
            if (WorldBase.Current().WorldType() == WorldType.RoleCreateRoom)
            {
                DemoBabyManager.EnterDemoPlayer(Vector3.forward, Quaternion.identity);
            }
            else if (LocalPlayer.GetInstance().GetGameObject() != null)
            {
                DemoBabyManager.EnterDemoPlayer(LocalPlayer.GetInstance().GetPosition(), ((SceneNode)LocalPlayer.GetInstance()).GetRotation());
            }
        }

        yield return null;

        // The given displays are destroyed and disposed one frame after the placement.
        if ( elements != null)
        {
            foreach (ItemDisplay id in elements)
            {
                id.DestroyObject();
                id.Dispose();
            }
         }
    }

    /// <summary>
    /// 基础物品属性
    /// </summary>
    public int ID { get; private set; }
    public int isBabyItem { get; private set; }
    public int CreateDate { get; private set; }

    /// <summary>
    /// Backing field for ExpireDate, holding the value after the setter's adjustment.
    /// </summary>
    private int _expire;

    //过期时间
    public int ExpireDate
    {
        get { return _expire; }
        // Positive values are raised to at least 6 and then reduced by 5, so 3 becomes 1 and 100
        // becomes 95. Zero stays 0, meaning no expiry, and negative values are stored unchanged.
        set
        {
            _expire = value;
            if (_expire > 0)
            {
                _expire = (_expire < 6 ? 6 : _expire);
                _expire -= 5;
            }
        }
    }
    public int Count { get; set; }
    public int Capacity { get; protected set; }
    public ItemType Type { get; protected set; }
    public int State { get; set; }		
    /// <summary>
    /// Bit 16 of State marks the item as active. Setting it also sets Used, and clearing it leaves
    /// Used as it was.
    /// </summary>
    public bool Active
    {
        get
        {
            return 0 < (State & 16);
        }

        set
        {
            if (value)
            {
                State |= 16;
                Used = true;
            }
            else
            {
                State &= ~16;
            }
        }
    }
    public bool Used { get; set; }
    /// <summary>
    /// Bit 2 of State marks a trial item. The other bits are left untouched.
    /// </summary>
    public bool IsTrial
    {
        get { return 0 < (State & 2); }
        set
        {
            if (value)
            {
                State |= 2;
            }
            else
            {
                State &= ~2;
            }
        }
    }
    public bool OutOfDate
    {
        // Only a nonzero expiry can lapse. The check runs against server time on each read, and
        // the private setter ignores the value assigned in the constructor.
        get { return 0 != ExpireDate && Game.Instance.CurrentTimeServer > ExpireDate; }
        private set { }
    }
    public ItemInventory Inventory
    {
        get { return _inventory; }
        set
        {
            _inventory = value;
        }
    }

    /// <summary>
    /// UI属性
    /// </summary>
    public string IconName { get; private set; }
    public string Name { get; protected set; }
    public Gender Gender { get; private set; }
    public UnityEngine.Color NameColor { get; private set; }
    public int SellPrice { get; private set; }
    public MoneyType SellMoneyType { get; private set; }
    public string AttachFile { get; private set; }
    public bool Luxury { get; private set; }
    public int Pos { get; set; }
    public int SubCategory0 { get; set; }	// 只对Equip使用
    public int SubCagegory1 { get; set; }	// 只对Equip使用
    public bool CanGive 
    {
        // True only when no State bit at all is set.
        get
        {
            return State == 0;
        }
    }

    public bool AllowBatchUse
    {
        get
        {
            // Only expand cards, ordinary gift bags, plain items and money-exp items allow batch
            // use, judged by the backup template's type rather than by Type.
            return BackupTemplate.element_type == ItemType.IT_EXPANDCARD ||
                BackupTemplate.element_type == ItemType.IT_GIFT_BAG_ORDINARY ||
                BackupTemplate.element_type == ItemType.IT_ITEM ||
                BackupTemplate.element_type == ItemType.IT_MoneyExp;
        }
    }
    public bool CanSell { get; set; }
    public int WatchLocation { get; private set; }
    public LANRAREL.Common.Octets Data
    {
        get
        {
            return _data;
        }
        set
        {
            // A clone is stored so that later changes to the caller's Octets do not reach this
            // item.
            _data = value.Clone() as LANRAREL.Common.Octets ;
        }
    }
    public int PosInInventory { get; set; }
    public string Description { get; private set; }

    /// <summary>
    /// Kept so Clone and AllowBatchUse can work from the original template.
    /// </summary>
    public Metadata.IvtrItemTemplate BackupTemplate { get; private set; }

    /// <summary>
    /// 复合装备配置需要该属性。在装备解除“合并”列表里保存除主装备（1.膨胀2.合并）外的合并物品。
    /// </summary>
    public IvtrItem[] OtherUsedItems { get; set; }

    // 由系统设置的额外属性数值
    public int ExtraData { get; set; }
}
