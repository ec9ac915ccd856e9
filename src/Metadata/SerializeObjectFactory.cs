/*
 * Turns a type-name string into a fresh, empty instance of the matching metadata type and returns
 * it through the ISerializableMetadataLoadable interface. The one static Create method holds an
 * explicit table of string keys. Keys use the CLR full-name style, where '+' separates an outer
 * type from a type nested inside it, and each key builds exactly one concrete type. Lookup is a
 * plain string switch with no reflection, caching or shared state, so calls are independent and
 * may come in any order. Any name not in the table, including null or empty, yields null, so
 * callers must check the result before using it.
 */
namespace Metadata
{
    /// <summary>
    /// The class has no fields and only a static method, so it needs no instance and keeps no state
    /// between calls. Nothing discovers types automatically. A metadata type without a case below
    /// cannot be produced through this factory, and asking for it returns null.
    /// </summary>
    public class SerializeObjectFactory
    {
        /// <summary>
        /// Returns a new object for typestr, or null when typestr matches no case. For example,
        /// "Metadata.BabyConfig+BabyParty" reaches the case that constructs BabyConfig.BabyParty.
        /// "BabyConfig+BabyParty" without the namespace prefix, or "metadata.BabyConfig+BabyParty"
        /// with a lowercase first letter, falls to default and returns null, because string cases
        /// compare the whole value ordinally and case-sensitively. Every object comes back typed as
        /// the interface, so callers that need other members must cast to the concrete type.
        /// </summary>
        public static ISerializableMetadataLoadable Create(string typestr)
        {
            // Every branch assigns this before the single return below. If a new case left it
            // unset and still reached the return, the definite-assignment check would reject the
            // code at compile time.
            ISerializableMetadataLoadable result;
            // A switch over string constants is an exact-match lookup, so the order of the cases
            // has no effect on which one runs. C# rejects two case labels with the same text,
            // which guarantees that each key maps to only one type. A null typestr matches no
            // constant label and goes to default instead of throwing.
            switch (typestr)
            {
                // Written first, but reached only when no other label matches, because a switch
                // checks every case label before falling back to default wherever default sits.
                default:
                    // Null signals an unsupported name. Nothing is thrown or logged here, so a
                    // caller that uses the result without a null check gets a
                    // NullReferenceException at that later point, not at the bad name.
                    result = null;
                    // Each case ends with break so control goes straight to the single return. In
                    // C# a non-empty case section that ends without break, return or goto does not
                    // compile, so one case can never run into the next.
                    break;
                // Keys follow the layout of Type.FullName: namespace, a dot, then the type name,
                // with '+' between an outer type and each type nested in it. A caller that passes
                // a name in that form reaches the matching case only if the text is identical,
                // letter case included.
                case "Metadata.AccumulateValueActivityStage":
                    // new runs the parameterless constructor, so the object holds whatever its
                    // field initializers and constructor set. No data is read here, and each call
                    // builds a separate instance, so two calls never share an object.
                    result = new AccumulateValueActivityStage();
                    break;
                case "Metadata.AccumulateValueActivityTemplate":
                    result = new AccumulateValueActivityTemplate();
                    break;
                case "Metadata.ActionConfig":
                    result = new ActionConfig();
                    break;
                case "Metadata.ActionGender":
                    // default(...) runs no constructor. If ActionGender is a value type, the
                    // interface variable receives a boxed copy with every field zero, false or
                    // null. If it were a reference type, default would be null, and the caller
                    // could not tell this hit from an unknown name.
                    result = default(ActionGender);
                    break;
                case "Metadata.ActionPair":
                    result = new ActionPair();
                    break;
                case "Metadata.ActionPos2":
                    // Same default(...) form as above. When ActionPos2 is a value type, the object
                    // handed out through the interface is a boxed copy, so changes made through
                    // the returned reference stay in that box and reach no other ActionPos2 value.
                    result = default(ActionPos2);
                    break;
                case "Metadata.ActionPos3":
                    // Converting a default value to the interface boxes a new copy on every call.
                    // Repeated requests for this key therefore return distinct objects, just as
                    // new does for the class cases.
                    result = default(ActionPos3);
                    break;
                case "Metadata.ActivityAds":
                    result = new ActivityAds();
                    break;
                case "Metadata.ActivityAwardConfig":
                    result = new ActivityAwardConfig();
                    break;
                case "Metadata.ActivityAwardExp":
                    result = new ActivityAwardExp();
                    break;
                case "Metadata.ActivityAwardItem":
                    result = new ActivityAwardItem();
                    break;
                case "Metadata.ActivityAwardMoney":
                    result = new ActivityAwardMoney();
                    break;
                case "Metadata.ActivityAwardPackage":
                    result = new ActivityAwardPackage();
                    break;
                case "Metadata.ActivityString":
                    result = new ActivityString();
                    break;
                case "Metadata.ActivityTemplate":
                    result = new ActivityTemplate();
                    break;
                // A '+' marks nesting: this key builds Ad, declared inside ActivityAds, and the
                // caller must pass the outer name too. The bare text Metadata.Ad, or the
                // dot-separated Metadata.ActivityAds.Ad, matches nothing and returns null.
                case "Metadata.ActivityAds+Ad":
                    result = new ActivityAds.Ad();
                    break;
                case "Metadata.AddictionConfig":
                    result = new AddictionConfig();
                    break;
                case "Metadata.AdormentTemplate":
                    result = new AdormentTemplate();
                    break;
                // Nested types sit among top-level ones, ordered roughly by the last segment of
                // the key. So GameStatusBase's nested types, such as AndStatus, CareerStatus,
                // ItemInBag, OrStatus, TaskStatus and WorldType, are spread across the list
                // instead of grouped under Metadata.GameStatusBase. Search by key text when
                // changing one.
                case "Metadata.GameStatusBase+AndStatus":
                    result = new GameStatusBase.AndStatus();
                    break;
                case "Metadata.AnimationGFXMappingTemplate":
                    result = new AnimationGFXMappingTemplate();
                    break;
                case "Metadata.AnimationTemplate":
                    result = new AnimationTemplate();
                    break;
                case "Metadata.CommonString+Announcement":
                    result = new CommonString.Announcement();
                    break;
                case "Metadata.ArenaGradeCondition":
                    result = new ArenaGradeCondition();
                    break;
                // Two '+' signs mean two levels of nesting: AstrolabeConfig inside HoroscopeItem
                // inside HoroscopeConfig. The key follows the new expression below it segment for
                // segment.
                case "Metadata.HoroscopeConfig+HoroscopeItem+AstrolabeConfig":
                    result = new HoroscopeConfig.HoroscopeItem.AstrolabeConfig();
                    break;
                // The ordering by last segment is why this nested AuthorizeItem sits under A while
                // its outer CacheAuthorizeConfig appears later under C. The order only helps
                // reading and has no effect on matching.
                case "Metadata.CacheAuthorizeConfig+AuthorizeItem":
                    result = new CacheAuthorizeConfig.AuthorizeItem();
                    break;
                case "Metadata.AutoPasswordRoomCondition":
                    result = new AutoPasswordRoomCondition();
                    break;
                // Several nested types share a short name, here Award under LotteryTemplate and
                // under OnlineActivityAwardConfig. Only the outer-type prefix in the key tells
                // them apart, and each key builds a different class.
                case "Metadata.LotteryTemplate+Award":
                    result = new LotteryTemplate.Award();
                    break;
                case "Metadata.OnlineActivityAwardConfig+Award":
                    result = new OnlineActivityAwardConfig.Award();
                    break;
                // The top-level AwardItem is a different type from
                // HoroscopeConfig.HoroscopeItem.AstrolabeConfig.AwardItem two cases below. A key
                // that gives only Metadata.AwardItem always builds this one, never the nested one.
                case "Metadata.AwardItem":
                    result = new AwardItem();
                    break;
                // Three levels deep: AwardItem in AstrolabeConfig, in HoroscopeItem, in
                // HoroscopeConfig. Every intermediate segment must be present and in this order.
                // Dropping HoroscopeItem, for example, gives a string with no case and a null
                // result.
                case "Metadata.HoroscopeConfig+HoroscopeItem+AstrolabeConfig+AwardItem":
                    result = new HoroscopeConfig.HoroscopeItem.AstrolabeConfig.AwardItem();
                    break;
                case "Metadata.BabyConfig+BabyBreedItem":
                    result = new BabyConfig.BabyBreedItem();
                    break;
                case "Metadata.BabyConfig+BabyBreedString":
                    result = new BabyConfig.BabyBreedString();
                    break;
                case "Metadata.BabyChildActionConfig":
                    result = new BabyChildActionConfig();
                    break;
                case "Metadata.BabyChildDefaultEquipConfig":
                    result = new BabyChildDefaultEquipConfig();
                    break;
                case "Metadata.BabyChildExpressionConfig":
                    result = new BabyChildExpressionConfig();
                    break;
                case "Metadata.BabyChildExpressionTemplate":
                    result = new BabyChildExpressionTemplate();
                    break;
                case "Metadata.BabyChildIdleActionTemplate":
                    result = new BabyChildIdleActionTemplate();
                    break;
                case "Metadata.BabyChildLanguageConfig":
                    result = new BabyChildLanguageConfig();
                    break;
                case "Metadata.BabyChildLanguageTemplate":
                    result = new BabyChildLanguageTemplate();
                    break;
                case "Metadata.BabyChildPortraitActionTemplate":
                    result = new BabyChildPortraitActionTemplate();
                    break;
                case "Metadata.BabyChildString":
                    result = new BabyChildString();
                    break;
                case "Metadata.BabyChildWorkActionConfig":
                    result = new BabyChildWorkActionConfig();
                    break;
                case "Metadata.BabyChildWorkEffectConfig":
                    result = new BabyChildWorkEffectConfig();
                    break;
                case "Metadata.BabyChildWorkSceneConfig":
                    result = new BabyChildWorkSceneConfig();
                    break;
                // The outer BabyConfig has its own key, separate from its many nested types such
                // as BabyBreedItem, BabyParty and BabyTalent. Creating the outer type does not
                // pass through those cases, and each nested type is reached only by its own
                // +-qualified key.
                case "Metadata.BabyConfig":
                    result = new BabyConfig();
                    break;
                case "Metadata.BabyConfig+BabyConvertItem":
                    result = new BabyConfig.BabyConvertItem();
                    break;
                case "Metadata.BabyCradleDefaultEquipConfig":
                    result = new BabyCradleDefaultEquipConfig();
                    break;
                case "Metadata.BabyCradlePortraitActionTemplate":
                    result = new BabyCradlePortraitActionTemplate();
                    break;
                case "Metadata.BabyInfantActionConfig":
                    result = new BabyInfantActionConfig();
                    break;
                case "Metadata.BabyInfantDefaultEquipConfig":
                    result = new BabyInfantDefaultEquipConfig();
                    break;
                case "Metadata.BabyInfantExpressionConfig":
                    result = new BabyInfantExpressionConfig();
                    break;
                case "Metadata.BabyInfantExpressionTemplate":
                    result = new BabyInfantExpressionTemplate();
                    break;
                case "Metadata.BabyInfantIdleActionTemplate":
                    result = new BabyInfantIdleActionTemplate();
                    break;
                case "Metadata.BabyInfantMoodConfig":
                    result = new BabyInfantMoodConfig();
                    break;
                case "Metadata.BabyInfantPortraitActionTemplate":
                    result = new BabyInfantPortraitActionTemplate();
                    break;
                case "Metadata.BabyNonDanceActionTemplate":
                    result = new BabyNonDanceActionTemplate();
                    break;
                case "Metadata.BabyConfig+BabyParty":
                    result = new BabyConfig.BabyParty();
                    break;
                case "Metadata.BabyPortraitActionTemplate":
                    result = new BabyPortraitActionTemplate();
                    break;
                case "Metadata.BabyPoseTemplate":
                    result = new BabyPoseTemplate();
                    break;
                case "Metadata.BabyConfig+BabyTalent":
                    result = new BabyConfig.BabyTalent();
                    break;
                case "Metadata.BabyConfig+BabyTalentWingItem":
                    result = new BabyConfig.BabyTalentWingItem();
                    break;
                case "Metadata.BabyConfig+BabyUseItem":
                    result = new BabyConfig.BabyUseItem();
                    break;
                case "Metadata.BabyConfig+BabyWorkMaxExp":
                    result = new BabyConfig.BabyWorkMaxExp();
                    break;
                case "Metadata.BackgroundMusicConfig":
                    result = new BackgroundMusicConfig();
                    break;
                case "Metadata.ChapterBadgeAwardConfig+BadgeAward":
                    result = new ChapterBadgeAwardConfig.BadgeAward();
                    break;
                case "Metadata.BagSlotConfig":
                    result = new BagSlotConfig();
                    break;
                case "Metadata.BaseNonDanceActionTemplate":
                    result = new BaseNonDanceActionTemplate();
                    break;
                case "Metadata.BlackMarketeerActivityTemplate":
                    result = new BlackMarketeerActivityTemplate();
                    break;
                case "Metadata.BubbleTutorialConfig":
                    result = new BubbleTutorialConfig();
                    break;
                case "Metadata.BuffCardTemplate":
                    result = new BuffCardTemplate();
                    break;
                case "Metadata.BuffSetTemplate":
                    result = new BuffSetTemplate();
                    break;
                case "Metadata.BuffTemplate":
                    result = new BuffTemplate();
                    break;
                case "Metadata.StarBuyConfig+ButItem":
                    result = new StarBuyConfig.ButItem();
                    break;
                case "Metadata.ButtonUI":
                    // The choice between new and default(...) matters when editing entries. For a
                    // value type, changing this case to new ButtonUI() would run a declared
                    // parameterless constructor if there is one, which could leave fields at
                    // values other than their defaults.
                    result = default(ButtonUI);
                    break;
                case "Metadata.CacheAuthorizeConfig":
                    result = new CacheAuthorizeConfig();
                    break;
                case "Metadata.CacheWhiteListConfig":
                    result = new CacheWhiteListConfig();
                    break;
                case "Metadata.CameraAnimationForSceneTemplate":
                    result = new CameraAnimationForSceneTemplate();
                    break;
                case "Metadata.CameraAnimationForShowTimeTemplate":
                    result = new CameraAnimationForShowTimeTemplate();
                    break;
                case "Metadata.CareerEnergyCardTemplate":
                    result = new CareerEnergyCardTemplate();
                    break;
                case "Metadata.GameStatusBase+CareerStatus":
                    result = new GameStatusBase.CareerStatus();
                    break;
                case "Metadata.ChapterBadgeAwardConfig":
                    result = new ChapterBadgeAwardConfig();
                    break;
                case "Metadata.ChapterConfig":
                    result = new ChapterConfig();
                    break;
                case "Metadata.ChapterGradeCondition":
                    result = new ChapterGradeCondition();
                    break;
                case "Metadata.ChapterTemplate":
                    result = new ChapterTemplate();
                    break;
                case "Metadata.CharacterBonePathConfig":
                    result = new CharacterBonePathConfig();
                    break;
                case "Metadata.ChatEmotionConig":
                    result = new ChatEmotionConig();
                    break;
                case "Metadata.ChatPrefixConfig":
                    result = new ChatPrefixConfig();
                    break;
                case "Metadata.ChatQuickInputConig":
                    result = new ChatQuickInputConig();
                    break;
                case "Metadata.ChatSendChannelConfig":
                    result = new ChatSendChannelConfig();
                    break;
                case "Metadata.ChatString":
                    result = new ChatString();
                    break;
                case "Metadata.CityConfig":
                    result = new CityConfig();
                    break;
                // When a nested name sorts right after its outer type it lands beside it, as
                // CityData does here. In other cases, such as BabyConfig, the nested keys are
                // scattered by their own last segment.
                case "Metadata.CityConfig+CityData":
                    result = new CityConfig.CityData();
                    break;
                case "Metadata.ClubConfig":
                    result = new ClubConfig();
                    break;
                case "Metadata.ClubLevelInfo":
                    result = default(ClubLevelInfo);
                    break;
                case "Metadata.ClubString":
                    result = new ClubString();
                    break;
                case "Metadata.HoroscopeConfig+HoroscopeItem+CollectionConfig":
                    result = new HoroscopeConfig.HoroscopeItem.CollectionConfig();
                    break;
                case "Metadata.CommonActionConfig":
                    result = new CommonActionConfig();
                    break;
                case "Metadata.CommonString":
                    result = new CommonString();
                    break;
                case "Metadata.CompensateActivityTemplate":
                    result = new CompensateActivityTemplate();
                    break;
                case "Metadata.ConditionItemInfo":
                    result = new ConditionItemInfo();
                    break;
                // Even a short, generic name like Config needs the full Metadata. prefix. The
                // whole string is compared, never a suffix, so Config alone, or a longer name
                // ending in Config, does not reach this case.
                case "Metadata.Config":
                    result = new Config();
                    break;
                case "Metadata.ContinuousLoginAwards":
                    result = new ContinuousLoginAwards();
                    break;
                case "Metadata.CoverSelectConfig":
                    result = new CoverSelectConfig();
                    break;
                case "Metadata.CreateWords":
                    result = new CreateWords();
                    break;
                case "Metadata.DailyParamConfig":
                    result = new DailyParamConfig();
                    break;
                case "Metadata.DailySignAccumulateAward":
                    result = new DailySignAccumulateAward();
                    break;
                case "Metadata.DailySignActivityTemplate":
                    result = new DailySignActivityTemplate();
                    break;
                case "Metadata.DancePartnerConfig":
                    result = new DancePartnerConfig();
                    break;
                case "Metadata.DefaultEquipConfig":
                    result = new DefaultEquipConfig();
                    break;
                case "Metadata.DefaultFaceConfig":
                    result = new DefaultFaceConfig();
                    break;
                case "Metadata.DefaultFaceParams":
                    result = new DefaultFaceParams();
                    break;
                case "Metadata.DefaultTextureConfig":
                    result = new DefaultTextureConfig();
                    break;
                case "Metadata.DialogWaitConfig":
                    result = new DialogWaitConfig();
                    break;
                case "Metadata.DivineTuneActivityTemplate":
                    result = new DivineTuneActivityTemplate();
                    break;
                // DiyMaterial and DiyMaterials are separate keys that build separate types,
                // because the trailing s is part of the exact match. The same holds for EquipScale
                // and EquipScales, MaterialScale and MaterialScales, RGBName and RGBNames, and
                // SkinMaterial and SkinMaterials.
                case "Metadata.DiyMaterial":
                    result = new DiyMaterial();
                    break;
                case "Metadata.DiyMaterials":
                    result = new DiyMaterials();
                    break;
                // Matching is case-sensitive, so this DIYWords key and the Diy-prefixed keys above
                // differ by letter case. A caller must reproduce the capitals exactly or get null.
                case "Metadata.DIYWords":
                    result = new DIYWords();
                    break;
                case "Metadata.DownloadListConfig":
                    result = new DownloadListConfig();
                    break;
                case "Metadata.DynamicNoteLookupConfig":
                    result = new DynamicNoteLookupConfig();
                    break;
                case "Metadata.DynamicNoteTemplate":
                    result = new DynamicNoteTemplate();
                    break;
                case "Metadata.EffectTemplate":
                    result = new EffectTemplate();
                    break;
                case "Metadata.Emoticon":
                    result = new Emoticon();
                    break;
                case "Metadata.EmoticonConfig":
                    result = new EmoticonConfig();
                    break;
                case "Metadata.EquipInfo":
                    // Whether a case uses new or default(...), the value must convert to
                    // ISerializableMetadataLoadable. So every type named in the table implements
                    // that interface, or the switch does not compile.
                    result = default(EquipInfo);
                    break;
                case "Metadata.EquipmentCameraParam":
                    result = new EquipmentCameraParam();
                    break;
                case "Metadata.EquipmentCameraSetting":
                    result = new EquipmentCameraSetting();
                    break;
                case "Metadata.EquipmentTemplate":
                    result = new EquipmentTemplate();
                    break;
                case "Metadata.EquipScale":
                    result = new EquipScale();
                    break;
                case "Metadata.EquipScales":
                    result = new EquipScales();
                    break;
                case "Metadata.ErrorMsg":
                    result = default(ErrorMsg);
                    break;
                case "Metadata.ErrorMsgConfig":
                    result = new ErrorMsgConfig();
                    break;
                // Two different ExchangeItem types exist: this one, nested three deep under
                // HoroscopeConfig, and the one under StarExchangeConfig in the next case. A key
                // with only the last segment matches neither.
                case "Metadata.HoroscopeConfig+HoroscopeItem+CollectionConfig+ExchangeItem":
                    result = new HoroscopeConfig.HoroscopeItem.CollectionConfig.ExchangeItem();
                    break;
                case "Metadata.StarExchangeConfig+ExchangeItem":
                    result = new StarExchangeConfig.ExchangeItem();
                    break;
                case "Metadata.FaceAnimationTemplate":
                    result = new FaceAnimationTemplate();
                    break;
                case "Metadata.FaceMakeUpConfig":
                    result = new FaceMakeUpConfig();
                    break;
                case "Metadata.FaceParamConfig":
                    result = new FaceParamConfig();
                    break;
                case "Metadata.FaceParamNames":
                    result = new FaceParamNames();
                    break;
                case "Metadata.FakeActivityConfig":
                    result = new FakeActivityConfig();
                    break;
                case "Metadata.FeedbackString":
                    result = new FeedbackString();
                    break;
                case "Metadata.RechargeActivityConfig+FirstRechargeItem":
                    result = new RechargeActivityConfig.FirstRechargeItem();
                    break;
                case "Metadata.FlyAdornmentTemplate+FlyActions":
                    result = new FlyAdornmentTemplate.FlyActions();
                    break;
                case "Metadata.FlyAdornmentTemplate":
                    result = new FlyAdornmentTemplate();
                    break;
                case "Metadata.FriendCenterConfig":
                    result = new FriendCenterConfig();
                    break;
                case "Metadata.GameHelperCategory":
                    result = new GameHelperCategory();
                    break;
                case "Metadata.GameHelperConfig":
                    result = new GameHelperConfig();
                    break;
                case "Metadata.GameHelperElement":
                    result = new GameHelperElement();
                    break;
                case "Metadata.GameModeListConfig":
                    result = new GameModeListConfig();
                    break;
                // Creating the outer GameStatusBase here does not create any of its nested status
                // types. Each of those is built only from its own key, and this method makes no
                // link between an outer object and a nested one.
                case "Metadata.GameStatusBase":
                    result = new GameStatusBase();
                    break;
                case "Metadata.GeneralFaceAnimation":
                    result = new GeneralFaceAnimation();
                    break;
                case "Metadata.GfxLevelSetting":
                    result = new GfxLevelSetting();
                    break;
                case "Metadata.GiftBagTemplate+Gift":
                    result = new GiftBagTemplate.Gift();
                    break;
                case "Metadata.GiftBagString":
                    result = new GiftBagString();
                    break;
                case "Metadata.GiftBagTemplate":
                    result = new GiftBagTemplate();
                    break;
                case "Metadata.GiftCardActivityTemplate":
                    result = new GiftCardActivityTemplate();
                    break;
                case "Metadata.GiftCardString":
                    result = new GiftCardString();
                    break;
                case "Metadata.PlayerGuideStep+Glitter":
                    result = new PlayerGuideStep.Glitter();
                    break;
                case "Metadata.SubChapterTemplate+Grade":
                    result = new SubChapterTemplate.Grade();
                    break;
                case "Metadata.StarTemplate+Grade":
                    result = new StarTemplate.Grade();
                    break;
                case "Metadata.HallMusicConfig":
                    result = new HallMusicConfig();
                    break;
                case "Metadata.HappPartyActivityTemplate":
                    result = new HappPartyActivityTemplate();
                    break;
                case "Metadata.HeartInfo":
                    result = default(HeartInfo);
                    break;
                case "Metadata.HiddenShopBuyConfig":
                    result = new HiddenShopBuyConfig();
                    break;
                case "Metadata.HiddenShopBuyConfig+HiddenShopWord":
                    result = new HiddenShopBuyConfig.HiddenShopWord();
                    break;
                case "Metadata.HornItemConfig":
                    result = new HornItemConfig();
                    break;
                case "Metadata.HoroscopeConfig":
                    result = new HoroscopeConfig();
                    break;
                case "Metadata.HoroscopeConfig+HoroscopeItem":
                    result = new HoroscopeConfig.HoroscopeItem();
                    break;
                case "Metadata.HoroscopeString":
                    result = new HoroscopeString();
                    break;
                case "Metadata.BabyConfig+HoroscopeTimeString":
                    result = new BabyConfig.HoroscopeTimeString();
                    break;
                case "Metadata.PersonalValueIconConfig+IconConfig":
                    result = new PersonalValueIconConfig.IconConfig();
                    break;
                case "Metadata.IdleActionGroupList+IdleActionGroup":
                    result = new IdleActionGroupList.IdleActionGroup();
                    break;
                case "Metadata.IdleActionGroupList":
                    result = new IdleActionGroupList();
                    break;
                case "Metadata.FakeActivityConfig+Infomation":
                    result = new FakeActivityConfig.Infomation();
                    break;
                case "Metadata.GameStatusBase+InterfaceActiveState":
                    result = new GameStatusBase.InterfaceActiveState();
                    break;
                case "Metadata.CoverSelectConfig+InterfaceString":
                    result = new CoverSelectConfig.InterfaceString();
                    break;
                case "Metadata.InvitationActivityTemplate":
                    result = new InvitationActivityTemplate();
                    break;
                case "Metadata.InviteConfig":
                    result = new InviteConfig();
                    break;
                case "Metadata.InviteString":
                    result = new InviteString();
                    break;
                case "Metadata.InviteTitleConfig":
                    result = new InviteTitleConfig();
                    break;
                // Here the last segment of the key, Item, is not the name of the type built,
                // DownloadItem. The switch goes only by key text, so
                // Metadata.DownloadListConfig+Item yields a DownloadListConfig.DownloadItem, while
                // Metadata.DownloadListConfig+DownloadItem has no case and returns null.
                case "Metadata.DownloadListConfig+Item":
                    result = new DownloadListConfig.DownloadItem();
                    break;
                // Same split as the case above: the key ends in Item, but the object is
                // DynamicNoteLookupConfig.NoteTemplateEntry. Both keys end in +Item, so only the
                // outer type name keeps them apart. Renaming either nested class leaves its key
                // unchanged unless the string is edited too.
                case "Metadata.DynamicNoteLookupConfig+Item":
                    result = new DynamicNoteLookupConfig.NoteTemplateEntry();
                    break;
                case "Metadata.ItemBagConfig":
                    result = new ItemBagConfig();
                    break;
                case "Metadata.ItemBagMenuItemName":
                    result = new ItemBagMenuItemName();
                    break;
                case "Metadata.ItemBagNavigation1":
                    result = new ItemBagNavigation1();
                    break;
                case "Metadata.ItemBagNavigation2":
                    result = new ItemBagNavigation2();
                    break;
                case "Metadata.MainMenu+ItemDesc":
                    result = new MainMenu.ItemDesc();
                    break;
                case "Metadata.GameStatusBase+ItemInBag":
                    result = new GameStatusBase.ItemInBag();
                    break;
                case "Metadata.GameStatusBase+ItemInShoppingCart":
                    result = new GameStatusBase.ItemInShoppingCart();
                    break;
                case "Metadata.ItemMakeFormulaTemplate":
                    result = new ItemMakeFormulaTemplate();
                    break;
                case "Metadata.ItemSyntheticCate":
                    result = new ItemSyntheticCate();
                    break;
                case "Metadata.ItemSyntheticCateLevel1":
                    result = new ItemSyntheticCateLevel1();
                    break;
                case "Metadata.ItemSyntheticCateLevel2":
                    result = new ItemSyntheticCateLevel2();
                    break;
                case "Metadata.ItemSyntheticConditionTemplate":
                    result = new ItemSyntheticConditionTemplate();
                    break;
                case "Metadata.ItemSyntheticFormulaTemplate":
                    result = new ItemSyntheticFormulaTemplate();
                    break;
                case "Metadata.ItemSyntheticParamConfig":
                    result = new ItemSyntheticParamConfig();
                    break;
                case "Metadata.IvtrItemTemplate":
                    result = new IvtrItemTemplate();
                    break;
                case "Metadata.JudgeSection":
                    result = default(JudgeSection);
                    break;
                case "Metadata.LanguageSetConfig":
                    result = new LanguageSetConfig();
                    break;
                case "Metadata.LeftMessageButtonUIConfig":
                    result = new LeftMessageButtonUIConfig();
                    break;
                case "Metadata.LeftMessageUI":
                    result = default(LeftMessageUI);
                    break;
                case "Metadata.LeisureAction":
                    result = new LeisureAction();
                    break;
                case "Metadata.LevelHintConfig+LevelHint":
                    result = new LevelHintConfig.LevelHint();
                    break;
                case "Metadata.LevelHintConfig":
                    result = new LevelHintConfig();
                    break;
                case "Metadata.LightInfo":
                    result = new LightInfo();
                    break;
                case "Metadata.LightInfoInScenes":
                    result = new LightInfoInScenes();
                    break;
                case "Metadata.StarGameCourse+LinkActions":
                    result = new StarGameCourse.LinkActions();
                    break;
                case "Metadata.PlayerGuideStep+ListItemGlitter":
                    result = new PlayerGuideStep.ListItemGlitter();
                    break;
                case "Metadata.LoadingTips":
                    result = new LoadingTips();
                    break;
                case "Metadata.LoginString":
                    result = new LoginString();
                    break;
                case "Metadata.LogIssueConfig":
                    result = new LogIssueConfig();
                    break;
                case "Metadata.LogoTemplate":
                    result = new LogoTemplate();
                    break;
                case "Metadata.LotteryString":
                    result = new LotteryString();
                    break;
                case "Metadata.LotteryTemplate":
                    result = new LotteryTemplate();
                    break;
                case "Metadata.LoveEventConfig+LoveEvent":
                    result = new LoveEventConfig.LoveEvent();
                    break;
                case "Metadata.LoveEventConfig":
                    result = new LoveEventConfig();
                    break;
                case "Metadata.LoversModeAnimationConfig":
                    result = new LoversModeAnimationConfig();
                    break;
                case "Metadata.MarryLoversNearGfxConfig+LoversNearGfxItem":
                    result = new MarryLoversNearGfxConfig.LoversNearGfxItem();
                    break;
                case "Metadata.LoveTokenTemplate":
                    result = new LoveTokenTemplate();
                    break;
                case "Metadata.MailString":
                    result = new MailString();
                    break;
                case "Metadata.MainMenu":
                    result = new MainMenu();
                    break;
                case "Metadata.MakeItemInfo":
                    result = new MakeItemInfo();
                    break;
                case "Metadata.MakeStuffItemInfo":
                    result = new MakeStuffItemInfo();
                    break;
                case "Metadata.MarryConfig":
                    result = new MarryConfig();
                    break;
                case "Metadata.MarryLoversNearGfxConfig":
                    result = new MarryLoversNearGfxConfig();
                    break;
                case "Metadata.MarryRoomTemplate":
                    result = new MarryRoomTemplate();
                    break;
                case "Metadata.MaterialScale":
                    result = new MaterialScale();
                    break;
                case "Metadata.MaterialScales":
                    result = new MaterialScales();
                    break;
                case "Metadata.FriendCenterConfig+MeetTimeStage":
                    result = new FriendCenterConfig.MeetTimeStage();
                    break;
                case "Metadata.MessageButtonUIConfig":
                    result = new MessageButtonUIConfig();
                    break;
                case "Metadata.MiddleScreenMessageConfig":
                    result = new MiddleScreenMessageConfig();
                    break;
                case "Metadata.ModeVisualConfig":
                    result = new ModeVisualConfig();
                    break;
                case "Metadata.ModeVisualInfo":
                    result = new ModeVisualInfo();
                    break;
                case "Metadata.MoneyExpTemplate":
                    result = new MoneyExpTemplate();
                    break;
                case "Metadata.MorpherData":
                    result = default(MorpherData);
                    break;
                case "Metadata.MusicLatencyConfig":
                    result = new MusicLatencyConfig();
                    break;
                case "Metadata.MusicListConfig":
                    result = new MusicListConfig();
                    break;
                case "Metadata.MusicString":
                    result = new MusicString();
                    break;
                case "Metadata.MusicTemplate":
                    result = new MusicTemplate();
                    break;
                case "Metadata.NavigationPageConfig":
                    result = new NavigationPageConfig();
                    break;
                case "Metadata.NonDanceActionInteractiveTemplate":
                    result = new NonDanceActionInteractiveTemplate();
                    break;
                case "Metadata.NonDanceActionMsgConfig":
                    result = new NonDanceActionMsgConfig();
                    break;
                case "Metadata.NonDanceActionRestrictTemplate":
                    result = new NonDanceActionRestrictTemplate();
                    break;
                case "Metadata.NonDanceActionSingleTemplate":
                    result = new NonDanceActionSingleTemplate();
                    break;
                case "Metadata.NormalDanceActLoopNumConfig":
                    result = new NormalDanceActLoopNumConfig();
                    break;
                case "Metadata.DynamicNoteTemplate+NoteGroupInfo":
                    result = new DynamicNoteTemplate.NoteGroupInfo();
                    break;
                case "Metadata.Notification":
                    result = new Notification();
                    break;
                case "Metadata.SubChapterTemplate+NPCTalkConfig":
                    result = new SubChapterTemplate.NPCTalkConfig();
                    break;
                case "Metadata.OnlineActivityAwardConfig":
                    result = new OnlineActivityAwardConfig();
                    break;
                case "Metadata.OpenDate":
                    result = new OpenDate();
                    break;
                case "Metadata.GameStatusBase+OrStatus":
                    result = new GameStatusBase.OrStatus();
                    break;
                case "Metadata.OthersVoteYouConfig":
                    result = new OthersVoteYouConfig();
                    break;
                case "Metadata.TopicLotteryStringConfig+PeepCost":
                    result = new TopicLotteryStringConfig.PeepCost();
                    break;
                case "Metadata.PersonalInfoString":
                    result = new PersonalInfoString();
                    break;
                case "Metadata.PersonalValueIconConfig":
                    result = new PersonalValueIconConfig();
                    break;
                case "Metadata.PlayerConfig":
                    result = new PlayerConfig();
                    break;
                case "Metadata.PlayerGuideConditionedStep":
                    result = new PlayerGuideConditionedStep();
                    break;
                case "Metadata.PlayerGuideConfig":
                    result = new PlayerGuideConfig();
                    break;
                case "Metadata.PlayerGuideStep":
                    result = new PlayerGuideStep();
                    break;
                case "Metadata.PlayerGuideTemplate":
                    result = new PlayerGuideTemplate();
                    break;
                case "Metadata.PlayerMenu":
                    result = new PlayerMenu();
                    break;
                case "Metadata.PlayRoomSceneConfig":
                    result = new PlayRoomSceneConfig();
                    break;
                case "Metadata.PlayRoomString":
                    result = new PlayRoomString();
                    break;
                case "Metadata.PopList":
                    result = new PopList();
                    break;
                case "Metadata.PopupListTemplate":
                    result = new PopupListTemplate();
                    break;
                case "Metadata.PushNotifitionConfig":
                    result = new PushNotifitionConfig();
                    break;
                case "Metadata.PVPBattleReport":
                    result = new PVPBattleReport();
                    break;
                case "Metadata.PVPConfig":
                    result = new PVPConfig();
                    break;
                case "Metadata.PVPConfigs":
                    result = new PVPConfigs();
                    break;
                case "Metadata.PVPLevelUp":
                    result = new PVPLevelUp();
                    break;
                case "Metadata.StarDateQuestionBankConfig+Question":
                    result = new StarDateQuestionBankConfig.Question();
                    break;
                case "Metadata.RandMusicLabelConfig":
                    result = new RandMusicLabelConfig();
                    break;
                case "Metadata.RankingListActivityTemplate":
                    result = new RankingListActivityTemplate();
                    break;
                case "Metadata.RankString":
                    result = new RankString();
                    break;
                case "Metadata.RateInfo":
                    result = default(RateInfo);
                    break;
                case "Metadata.RechargeActivityConfig":
                    result = new RechargeActivityConfig();
                    break;
                case "Metadata.RechargeActivityConfig+RechargeAward":
                    result = new RechargeActivityConfig.RechargeAward();
                    break;
                case "Metadata.RechargeHintConfig":
                    result = new RechargeHintConfig();
                    break;
                case "Metadata.RGBName":
                    result = new RGBName();
                    break;
                case "Metadata.RGBNames":
                    result = new RGBNames();
                    break;
                case "Metadata.RideAdornmentTemplate":
                    result = new RideAdornmentTemplate();
                    break;
                case "Metadata.RoleCreateConfig":
                    result = new RoleCreateConfig();
                    break;
                case "Metadata.RoleCreateConfig+RoleCreatePattern":
                    result = new RoleCreateConfig.RoleCreatePattern();
                    break;
                case "Metadata.RoomString":
                    result = new RoomString();
                    break;
                case "Metadata.Scene":
                    // The value returned for this default(...) case holds only default field
                    // values. This method puts nothing else into it, so any other content must be
                    // set after Create returns.
                    result = default(Scene);
                    break;
                case "Metadata.SceneAwardActivityTemplate":
                    result = new SceneAwardActivityTemplate();
                    break;
                case "Metadata.SceneID_VipLvLimit":
                    result = new SceneID_VipLvLimit();
                    break;
                case "Metadata.ServerAddress":
                    // Neighbouring keys with a common prefix do not share a construction form.
                    // ServerAddress uses default(...), while ServerAddressConfig in the next case
                    // uses new, so each case's form has to be chosen for its own type.
                    result = default(ServerAddress);
                    break;
                case "Metadata.ServerAddressConfig":
                    result = new ServerAddressConfig();
                    break;
                case "Metadata.ServerListConfig+ServerList":
                    result = new ServerListConfig.ServerList();
                    break;
                case "Metadata.ServerListConfig":
                    result = new ServerListConfig();
                    break;
                case "Metadata.ServerNameConfig":
                    result = new ServerNameConfig();
                    break;
                case "Metadata.ServerNameInfo":
                    result = default(ServerNameInfo);
                    break;
                case "Metadata.ShareSDKtips":
                    result = new ShareSDKtips();
                    break;
                case "Metadata.ShieldItemConfig":
                    result = new ShieldItemConfig();
                    break;
                case "Metadata.ShopAnimation":
                    result = new ShopAnimation();
                    break;
                case "Metadata.ShopItemTemplate":
                    result = new ShopItemTemplate();
                    break;
                // Keys that differ only by a trailing digit are unrelated cases. Examples are
                // ShopMenuLevel1 to ShopMenuLevel3, ItemBagNavigation1 and 2,
                // ItemSyntheticCateLevel1 and 2, and StarModeJudgeConfig and StarModeJudgeConfig2.
                // No numeric pattern or fallback applies, so a number with no case, such as
                // ShopMenuLevel4, returns null.
                case "Metadata.ShopMenuLevel1":
                    result = new ShopMenuLevel1();
                    break;
                case "Metadata.ShopMenuLevel2":
                    result = new ShopMenuLevel2();
                    break;
                case "Metadata.ShopMenuLevel3":
                    result = new ShopMenuLevel3();
                    break;
                case "Metadata.ShopWords":
                    result = new ShopWords();
                    break;
                case "Metadata.SkinMaterial":
                    result = new SkinMaterial();
                    break;
                case "Metadata.SkinMaterials":
                    result = new SkinMaterials();
                    break;
                case "Metadata.SocialString":
                    result = new SocialString();
                    break;
                case "Metadata.OnlineActivityAwardConfig+Stage":
                    result = new OnlineActivityAwardConfig.Stage();
                    break;
                case "Metadata.StageTemplate":
                    result = new StageTemplate();
                    break;
                case "Metadata.StarArenaTemplate":
                    result = new StarArenaTemplate();
                    break;
                case "Metadata.StarBuyConfig":
                    result = new StarBuyConfig();
                    break;
                case "Metadata.StarCraftConfig":
                    result = new StarCraftConfig();
                    break;
                case "Metadata.StarDanceProcessorConfig":
                    result = new StarDanceProcessorConfig();
                    break;
                case "Metadata.StarDateQuestionBankConfig":
                    result = new StarDateQuestionBankConfig();
                    break;
                case "Metadata.StarExchangeConfig":
                    result = new StarExchangeConfig();
                    break;
                case "Metadata.StarGameCourse":
                    result = new StarGameCourse();
                    break;
                case "Metadata.StarLoversConfig":
                    result = new StarLoversConfig();
                    break;
                case "Metadata.StarModeJudgeConfig":
                    result = new StarModeJudgeConfig();
                    break;
                case "Metadata.StarModeJudgeConfig2":
                    result = new StarModeJudgeConfig2();
                    break;
                case "Metadata.StarNumericalValueConfig":
                    result = new StarNumericalValueConfig();
                    break;
                case "Metadata.StarSetTemplate":
                    result = new StarSetTemplate();
                    break;
                case "Metadata.StarTemplate":
                    result = new StarTemplate();
                    break;
                case "Metadata.StartServerActivityStage":
                    result = new StartServerActivityStage();
                    break;
                case "Metadata.StartServerActivityTemplate":
                    result = new StartServerActivityTemplate();
                    break;
                case "Metadata.StarTutorialSection":
                    result = new StarTutorialSection();
                    break;
                case "Metadata.StuffItemInfo":
                    result = new StuffItemInfo();
                    break;
                case "Metadata.SubChapterTemplate":
                    result = new SubChapterTemplate();
                    break;
                case "Metadata.ServerAddress+SubServer":
                    // This is the one nested type in the table built with default(...) instead of
                    // new. Its key still uses the same outer+inner form as the nested class keys.
                    result = default(ServerAddress.SubServer);
                    break;
                case "Metadata.ServerListConfig+SubServerConfig":
                    result = new ServerListConfig.SubServerConfig();
                    break;
                case "Metadata.SyntheticItemInfo":
                    result = new SyntheticItemInfo();
                    break;
                case "Metadata.SyntheticString":
                    result = new SyntheticString();
                    break;
                case "Metadata.SysNotifitionConfig":
                    result = new SysNotifitionConfig();
                    break;
                case "Metadata.SystemConfig":
                    result = new SystemConfig();
                    break;
                case "Metadata.SystemMailConfig":
                    result = new SystemMailConfig();
                    break;
                case "Metadata.SystemMsgConfig":
                    result = new SystemMsgConfig();
                    break;
                case "Metadata.SystemMsgConfig+SystemMsgItem":
                    result = new SystemMsgConfig.SystemMsgItem();
                    break;
                case "Metadata.SystemPlayerGuideTemplate":
                    result = new SystemPlayerGuideTemplate();
                    break;
                case "Metadata.SystemStatusString":
                    result = new SystemStatusString();
                    break;
                case "Metadata.TaskAcceptCond":
                    result = new TaskAcceptCond();
                    break;
                case "Metadata.TaskAwardInfo":
                    result = new TaskAwardInfo();
                    break;
                case "Metadata.PlayerGuideConfig+TaskFinishedGuide":
                    result = new PlayerGuideConfig.TaskFinishedGuide();
                    break;
                case "Metadata.TaskLevelRatioConfig":
                    result = new TaskLevelRatioConfig();
                    break;
                case "Metadata.TaskShowCond":
                    result = new TaskShowCond();
                    break;
                case "Metadata.GameStatusBase+TaskStatus":
                    result = new GameStatusBase.TaskStatus();
                    break;
                case "Metadata.TaskStringConfig":
                    result = new TaskStringConfig();
                    break;
                case "Metadata.TaskTemplate":
                    result = new TaskTemplate();
                    break;
                case "Metadata.TeamFormConfig":
                    result = new TeamFormConfig();
                    break;
                case "Metadata.TeamName":
                    result = new TeamName();
                    break;
                // Like Config, this key has a single short segment after the prefix and builds
                // Template. Types whose names merely end in Template, such as TaskTemplate, each
                // have their own case.
                case "Metadata.Template":
                    result = new Template();
                    break;
                case "Metadata.TitleEssence":
                    result = new TitleEssence();
                    break;
                case "Metadata.TopicLotteryConfig":
                    result = new TopicLotteryConfig();
                    break;
                case "Metadata.TopicLotteryPrice":
                    result = new TopicLotteryPrice();
                    break;
                case "Metadata.TopicLotterySerials":
                    result = new TopicLotterySerials();
                    break;
                case "Metadata.TopicLotteryStringConfig":
                    result = new TopicLotteryStringConfig();
                    break;
                case "Metadata.TrialCardTemplate":
                    result = new TrialCardTemplate();
                    break;
                // PlayerGuideStep+Trigger and DynamicNoteTemplate+TriggerInfo are neighbours only
                // because their last segments sort together. They belong to unrelated outer types
                // and build unrelated objects.
                case "Metadata.PlayerGuideStep+Trigger":
                    result = new PlayerGuideStep.Trigger();
                    break;
                case "Metadata.DynamicNoteTemplate+TriggerInfo":
                    result = new DynamicNoteTemplate.TriggerInfo();
                    break;
                case "Metadata.TutorialConditionConfig":
                    result = new TutorialConditionConfig();
                    break;
                case "Metadata.TutorialConfig":
                    result = new TutorialConfig();
                    break;
                case "Metadata.TutorialSection":
                    result = new TutorialSection();
                    break;
                case "Metadata.TutorialTemplate":
                    result = new TutorialTemplate();
                    break;
                case "Metadata.UpdateTips":
                    result = new UpdateTips();
                    break;
                case "Metadata.UpgradeAwardActivityTemplate":
                    result = new UpgradeAwardActivityTemplate();
                    break;
                case "Metadata.ValidGameMode":
                    result = new ValidGameMode();
                    break;
                case "Metadata.ValueAwardCumulativeActivityTemplate":
                    result = new ValueAwardCumulativeActivityTemplate();
                    break;
                case "Metadata.VIP_GQ_Config":
                    result = new VIP_GQ_Config();
                    break;
                case "Metadata.VIPConfig":
                    result = new VIPConfig();
                    break;
                case "Metadata.VIPPrivilege":
                    result = new VIPPrivilege();
                    break;
                case "Metadata.VIPProp":
                    result = new VIPProp();
                    break;
                case "Metadata.VIPScenes":
                    result = new VIPScenes();
                    break;
                case "Metadata.GameStatusBase+VIPStatus":
                    result = new GameStatusBase.VIPStatus();
                    break;
                case "Metadata.VIPString":
                    result = new VIPString();
                    break;
                case "Metadata.VisitorCameraAniamtionConfig":
                    result = new VisitorCameraAniamtionConfig();
                    break;
                case "Metadata.VoiceLink":
                    result = new VoiceLink();
                    break;
                case "Metadata.WaitHallConfig":
                    result = new WaitHallConfig();
                    break;
                case "Metadata.WaitHallString":
                    result = new WaitHallString();
                    break;
                case "Metadata.WaitRoomConfig":
                    result = new WaitRoomConfig();
                    break;
                case "Metadata.WaitRoomSceneConfig":
                    result = new WaitRoomSceneConfig();
                    break;
                case "Metadata.WaitRoomSpawnPoints":
                    result = new WaitRoomSpawnPoints();
                    break;
                case "Metadata.WaitRoomString":
                    result = new WaitRoomString();
                    break;
                case "Metadata.WearLocationAnimationConfig":
                    result = new WearLocationAnimationConfig();
                    break;
                case "Metadata.WebTouchTrialActivityTemplate":
                    result = new WebTouchTrialActivityTemplate();
                    break;
                case "Metadata.GameStatusBase+WorldType":
                    result = new GameStatusBase.WorldType();
                    break;
                // This is the last case, but position does not affect matching. Adding a type
                // means one more unique label plus an expression that both builds the type and
                // converts to the interface. Until then, that type's name falls to default and
                // returns null.
                case "Metadata.ServerListConfig+ZoneConfig":
                    result = new ServerListConfig.ZoneConfig();
                    break;
            }
            // The single exit returns either a newly created object or null from the default
            // branch. For default(...) cases whose type is a value type, the result is a boxed
            // value and never null.
            return result;
        }
    }
}
