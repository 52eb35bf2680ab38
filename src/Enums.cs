// Enums named by the game code. Numbers that reach the wire or the data follow the code's own
// constants (HeadProtoConst, HeadProto's notice ids 20-32, BaseDefine comments) where it gives them.

// 通知号 (HeadProto 20-32): NtfContent.ntfType
public enum NtfTypeDefine
{
    NTFTYPE_ARENA = 20,
    NTFTYPE_MILITARYGROUP = 21,         // NTF_Mercenary
    NTFTYPE_MONSTER_CTRL = 22,          // NTF_Fight
    NTFTYPE_FRIEND = 23,
    NTFTYPE_GIFT = 24,
    NTFTYPE_WANTED = 25,
    NTFTYPE_CHAT = 26,
    NTFTYPE_GUILD = 27,
    NTFTYPE_EXP_SNATCHPLACE = 28,
    NTFTYPE_ADDFRIEND = 29,             // NTF_RecommandAward (gift tab)
    NTFTYPE_GUILD_ENEMY_APPEAR = 30,    // NTF_SetAsRecommander (friend tab)
    NTFTYPE_CODE = 31,                  // gift code award, kept as NTF_System
    NTFTYPE_SYSTEM_MSG = 32,
}

// 通知号 (HeadProto 20-32): message save file types
public enum PacketDefine
{
    Msg_NTF_Arena = 20,
    Msg_NTF_Merc = 21,
    Msg_NTF_Fight = 22,
    Msg_NTF_Friend = 23,
    Msg_NTF_Gift = 24,
    Msg_NTF_Wanted = 25,
    Msg_NTF_Guild = 27,
    Msg_NTF_ExpSnatchPlace = 28,
    Msg_NTF_RecommandAward = 29,
    Msg_NTF_SetAsRecommander = 30,
    Msg_NTF_SysChatDelay = 31,          // gift code award rewritten as system text
    Msg_NTF_SysChatRT = 32,
}

// 通知号 (HeadProto 20-32): message list rows
public enum ENTF
{
    NTF_ARENA_FIGHT = 20,
    NTF_MERCENARY_FIGHT = 21,
    NTF_FIGHT = 22,
    NTF_BOSS_ROB_SUCCESS = 23,          // friend notice
    NTF_GIFT_INFO = 24,
    NTF_WANTED_FIGHT = 25,
    NTF_GUILD_INFO = 27,
    NTF_EXP_SNATCH_PLACE = 28,
    NTF_RECOMMENDER_AWARD = 29,
    NTF_SEAL_AS_RECOMMEND = 30,
    NTF_ARENA_AGAINST_SUCC = 31,        // system tab
    NTF_ARENA_AGAINST_FAIL = 32,        // system tab
}

// 通知号 (HeadProto 20-32): GC_NTF_PACKET ids handled apart
public enum EIDNTF
{
    EIDNTF_CHAT_MSG = 26,
    EIDNTF_GIFTCODE_AWARD = 31,
}

// 通知子类型 (NTF_*.byType): HeadProtoConst.NTF_*
public enum ENFriendNtfType
{
    ENFriendNtf_RequestAdd = HeadProtoConst.NTF_FRIEND_APPLY,
    ENFriendNtf_Remove = HeadProtoConst.NTF_FRIEND_REMOVE,
}

public enum ENMercenaryNtfType
{
    ENMercenaryNtf_RequestAdd = HeadProtoConst.NTF_MERCENARY_BEFIRED,
    ENMercenaryNtf_AddingSucceeded = HeadProtoConst.NTF_MERCENARY_BEHIRED,
    ENMercenaryNtf_LeaderChangeAdd = HeadProtoConst.NTF_MERCENARY_BEBOUGHT,
}

public enum ENGiftNtfType
{
    ENGiftNtf_GetGift = HeadProtoConst.NTF_GIFT_RECV,
}

public enum ENArenaNtfType
{
    ENArenaNtf_ReplaceFailedDefender = HeadProtoConst.NTF_ARENA_BEWINNER,
    ENArenaNtf_ReplaceFailedAttacker = HeadProtoConst.NTF_ARENA_LOSE,
    ENArenaNtf_ReplaceSucceedDefender = HeadProtoConst.NTF_ARENA_KEEP_SUCC,
    ENArenaNtf_ReplaceSucceedAttacker = HeadProtoConst.NTF_ARENA_FIGHT_SUCC,
}

public enum ENWantedNtfType
{
    ENWantedNtf_Killed = HeadProtoConst.NTF_WANTED_BEKILLED,
    ENWantedNtf_RequestAdd = HeadProtoConst.NTF_WANTED_BEISSUED,
}

// MessageGuild shows 15-23
public enum ENGuildNtfType
{
    ENGuildNtf_Add = HeadProtoConst.NTF_GUILD_APPLY,
    ENGuildNtf_AddSucceeded = HeadProtoConst.NTF_GUILD_APPROVE,
    ENGuildNtf_AddFailed = HeadProtoConst.NTF_GUILD_DENY,
    ENGuildNtf_LeaderChange = HeadProtoConst.NTF_GUILD_PROMOTE,
    ENGuildNtf_LeaderDisable = HeadProtoConst.NTF_GUILD_DEMOTE,
    ENGuildNtf_MemberFired = HeadProtoConst.NTF_GUILD_KICK,
    ENGuildNtf_Establish = HeadProtoConst.NTF_GUILD_TASK,
    ENGuildNtf_LeaderApply = HeadProtoConst.NTF_GUILD_LEAVE,
    ENGuildNtf_LeaderFired = HeadProtoConst.NTF_GUILD_BOSSBOOST,
}

// MessageExpSnatchPlace shows 24 and 25
public enum ENExpSnatchPlaceType
{
    ENExpSnatchPlace_Jewel = HeadProtoConst.NTF_EXP_SNATCHPLACE_FIGHT,
    ENExpSnatchPlace_Shrine = HeadProtoConst.NTF_EXP_SNATCHPLACE_HP_LOW,
}

// 聊天类型 (GC_CHAT_NTF.byType, CGChatSend): HeadProtoConst.CHAT_TYPE_*
public enum EN_ChatType
{
    Chat_World = HeadProtoConst.CHAT_TYPE_WORLD,
    Chat_Guild = HeadProtoConst.CHAT_TYPE_GUILD,
    Chat_System = HeadProtoConst.CHAT_TYPE_SYSTEM,
}

// Used as a notice type with an NTF_System body, so it is the system notice id
public enum EN_Chat_Type
{
    EN_Chat_Type_SYS = (int)NtfTypeDefine.NTFTYPE_SYSTEM_MSG,
}

// 公会头衔 (SGuildMemberInfo.byTitle): the index into Consts.GuildPositionStringId (member,
// vice president, president), as the title texts are looked up. The president's own row is the
// one MemberContainer labels disband, so VicePresident is the president's value.
public enum EGuildPosition
{
    GuildPosition_Member = 0,
    GuildPosition_Vice = 1,
    GuildPosition_VicePresident = 2,
    GuildPosition_President = 2,
}

public enum GUILD_TITLE
{
    GUILD_TITLE_MEMEBER = (int)EGuildPosition.GuildPosition_Member,
    GUILD_TITLE_ADMIN = (int)EGuildPosition.GuildPosition_Vice,
}

// 职业/种族 (byRace)
public enum EN_Job
{
    Job_Spartian = 1,
    Job_Athenian = 2,
    Job_Persian = 3,
}

public enum EN_Gender
{
    GENDER_FEMALE = (int)Consts.PLAYER_GENDER.GENDER_FEMALE,
    GENDER_MALE = (int)Consts.PLAYER_GENDER.GENDER_MALE,
}

// byCreated of a role slot
public enum EN_Created
{
    NotCreated = 0,
}

// GC_QUERY_PLAYER_INFO_ACK.byType: every panel that asks for a player sends 1
public enum EN_QueryType
{
    Query_Media = 0,
    Query_OtherPlayerInfoMercenary = 1,
}

public enum getType
{
    ePeek = (int)EN_QueryType.Query_OtherPlayerInfoMercenary,
}

public enum EN_RoleMessageType
{
    Type_Compare = (int)EN_QueryType.Query_OtherPlayerInfoMercenary,
}

// 据点类型 (CGSnatchPlaceListReq buffType, GC list dwBuffType); ExpPanel asks for 16
public enum EN_ItemType
{
    ItemKind_HP_Recovery_Rate = 13,
    ItemKind_EP_Recovery_Rate = 15,
}

public enum PlayerSnatchType
{
    ENPST_ETERNAL_PLACE = (int)EN_ItemType.ItemKind_EP_Recovery_Rate,
    ENPST_HONOUR_PLACE = (int)EN_ItemType.ItemKind_HP_Recovery_Rate,
}

public enum ECDataType
{
    CDT_SNATCH_PLACE = HeadProtoConst.GUILD_RES_SNATCH_PLACE_TYPE,
}

public enum EN_SE_Buff
{
    PlaceNoticeBuff1 = (int)PlayerSnatchType.ENPST_ETERNAL_PLACE,
    PlaceNoticeBuff2 = (int)PlayerSnatchType.ENPST_HONOUR_PLACE,
    PlaceNoticeBuff3 = 16,
    GuildMineral = (int)ECDataType.CDT_SNATCH_PLACE,
}

// 据点加成属性 (stPlaces[i].dwBuffType): role property ids
public enum RoleAttributeType
{
    RA_HP_DWORD = HeadProtoConst.RP_HP,
    RA_SP_DWORD = HeadProtoConst.RP_SP,
    RA_EP_DWORD = HeadProtoConst.RP_EP,
}

// CGQuickRefillReq
public enum SE_RecoveryProp
{
    RecoveryProp_HP = 1,
    RecoveryProp_SP = 2,
    RecoveryProp_EP = 3,
}

public enum EErrorCode
{
    ERR_SUCCESS = 0,
    ERR_EP_NOT_ENOUGH = 1,
    ERR_SP_NOT_ENOUGH = 2,
    ERR_HP_NOT_ENOUGH = 3,
    ERR_FRIEND_NOT_ENOUGH = 4,
    ERR_ITEM_NOT_ENOUGH = 5,
    ERR_GUILD_EP_NOT_ENOUGH = 6,
    ERR_GUILD_HP_NOT_ENOUGH = 7,
    ERR_GUILD_MEMBER_ENOUGH = 8,
    ERR_SNATCH_PLACE_OCCUPIED = 9,
}

public enum EE_OrderResult
{
    EE_OrderResult_Succ = 0,
    EE_OrderResult_Fail = 1,
    EE_OrderResult_AlreadyCheck = 2,
}

// 装备小类 (= SItemBaseTemplate.SMALLITEMTYPE)
public enum EquipType
{
    EquipType_Weapon = (int)QuadeNo.SItemBaseTemplate.SMALLITEMTYPE.VALUE_ARMSID,
    EquipType_Clothes = (int)QuadeNo.SItemBaseTemplate.SMALLITEMTYPE.VALUE_ARMORID,
}

public enum EEquipBuildState
{
    EEBSTATE_BUIDING = HeadProtoConst.EQUIP_BUILD_SLOT_STATE_BUILDING,
}

// warLog.dwActionType
public enum NEWGUILDWAR_TIMER_TYPE
{
    GUILD_WAR_ATTACK_TIMER = HeadProtoConst.ACTION_TYPE_ATTACK,
    GUILD_WAR_BLESS_TIMER = HeadProtoConst.ACTION_TYPE_BLESSING,
}

// 任务目标类型
public enum QuestTaskDestType
{
    Kill = 1,
    Submit = 2,
}

// server.xml serverType
public enum ServerType
{
    ServerType_Normal = 0,
    ServerType_New = 1,
    ServerType_Combine = 2,
}

// Platform in the login JSON: HeadProtoConst.PLATFORM_TYPE_* (same numbers as Consts.GAMECHANNEL_*)
public enum LoginType
{
    EN_WEB = HeadProtoConst.PLATFORM_TYPE_TEST,
    EN_91_WAP = HeadProtoConst.PLATFORM_TYPE_91,
    EN_FAST = HeadProtoConst.PLATFORM_TYPE_FAST,
    EN_DJ_WAP = HeadProtoConst.PLATFORM_TYPE_DJ,
    EN_GFAN_WAP = HeadProtoConst.PLATFORM_TYPE_GF,
    EN_UC_WAP = HeadProtoConst.PLATFORM_TYPE_UC,
}

// Head image JSON type
public enum EN_ImagePlatform
{
    ImgPlatform_TQ = (int)Consts.ImageType.RemoteImage,
    ImgPlatform_91 = (int)Consts.ImageType.OnlineImage,
}

// Scene index for Application.LoadLevel (0 = login)
public enum ELevel
{
    Main = 1,
}

// Build channel (ClientType in the login JSON)
public enum EN_PLATFORM
{
    Platform_Test,
    Platform_91,
    Platform_91_Test,
    Platform_91Android,
    Platform_25PP,
    Platform_25PP_GM,
    Platform_25PP_New,
    Platform_360_Android,
    Platform_37,
    Platform_Android,
    Platform_AppStore_CH,
    Platform_AppStore_EN,
    Platform_AppStore_GJ,
    Platform_AppStore_GJ_GM,
    Platform_AppStore_TW,
    Platform_AppStore_TW_GM,
    Platform_DJ_Android,
    Platform_Elvato_Android,
    Platform_GFan,
    Platform_GFan_GM,
    Platform_Joytouch_Android,
    Platform_Mobage,
    Platform_ND_Android,
    Platform_UC_Android,
}

public enum ELoginPanelState
{
    LoginPanel_Start,
    LoginPanel_Login,
}

public enum HeroState
{
    HeroState_GotRoleData = 1,
    HeroState_GotEquips,
    HeroState_GotItems,
    HeroState_GotSkills,
}

public enum ENMessageType
{
    Message_None,
    Message_All,
    Message_Battle,
    Message_Friend,
    Message_Gift,
    Message_Guild,
    Message_System,
}

public enum ENModuleDialogType
{
    ModuleDlg_OK,
    ModuleDlg_Cancel,
    ModuleDlg_Both,
}

public enum ENMoveControlButtonType
{
    MoveBtn_Open,
    MoveBtn_Switch,
}

public enum EN_FightType
{
    Fight_Normal,
    Fight_Arena,
    Fight_Wanted,
    Fight_ExpSnatch,
    Fight_WorldBoss,
    Fight_Gambling_Monster,
}

public enum EAnimState
{
    AnimState_Start,
    AnimState_Fighting,
    AnimState_FightEnd,
    AnimState_Won,
}

// A task the server does not list is NotActive, shown as its Init look (a day-building task to buy).
public enum EN_GuildTask_State
{
    GuildTaskState_Init,
    GuildTaskState_NotActive = GuildTaskState_Init,
    GuildTaskState_Active,
    GuildTaskState_CD,
}

public enum EN_WorldBoss_State
{
    WorldBossState_NotActive,
    WorldBossState_Active,
    WorldBossState_CD,
}

public enum EN_NewGuildWar_State
{
    NewGuildWarState_Active = 1,
    NewGuildWarState_CD = 2,
}

public enum HelpModuleTriggerConditionType
{
    Cond_Level,
    Cond_Task,
}

public enum HelpStepTriggerConditionType
{
    Cond_TouchScreen,
    Cond_ButtonClick,
    Cond_PanelSwitchOn,
    Cond_PanelSwitchOff,
    Cond_AnimationEnd,
    Cond_ShowNewBtnEnd,
    Cond_ModuleDialogOpen,
    Cond_ModuleDialogClosed,
    Cond_ProtoRecv,
}

public enum HelpContentType
{
    Content_IntroduceOnly,
    Content_Button,
    Content_RadioButton,
    Content_CG,
    Content_ShowNewBuilding,
    Content_ShowNewHotKey,
}

public enum ButtonFrom
{
    ButtonFrom_MainUI,
    ButtonFrom_MovePanel,
    ButtonFrom_MovePanelSubTransform,
    ButtonFrom_City,
    ButtonFrom_ScrollList,
    ButtonFrom_ModuleDialog,
    ButtonFrom_ForgingSelect,
    ButtonFrom_QuestAnim,
}
