/*
 * Holds the game's shared settings in one static class. Compile-time constants cover bank
 * operations, layer heights and scroll limits. Static fields hold item and role sentinel ids, key
 * strings, asset folders and prefab names, colours and format strings. A static constructor fills
 * lookup Hashtables for item types, button unlock levels, level-up messages, forge unlock levels,
 * prices and times, and the scene-to-type mapping, and records the highest hot-key unlock level
 * and quest task id for later checks. Small helpers sort item ids by numeric range, turn gender
 * and race into an avatar index, and map a quality number to a colour.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// const members are copied into each caller when it is compiled, so changing one needs those
/// callers rebuilt. The static fields are read at run time, and since few are readonly, any code
/// can reassign them while the game runs and later readers see the new value.
/// </summary>
public class Consts{
    // 银行操作
	public const byte BANK_OP_DEPOSIT = 0;
	/// <summary>
	/// DEPOSIT is 0 and WITHDRAW is 1; a byte holding any other value matches neither constant.
	/// </summary>
	public const byte BANK_OP_WITHDRAW = 1;
	//先这么定义吧 这样整个版本都能查到
	//必须是不可能达到的Rank!!!
    //with netrank && worldrank
	public const ushort INVALID_RANK = (ushort)65535;
	//佣兵经验加成
	public const float MERC_BONUS = 0.5f;
	
	//各个层高度
	public const float MOVE_MANAGER_LAYER               = 200f;
	/// <summary>
	/// Values run from 200 down to -1550. Several layers share a value: FORGING and TASK_ANIM at
	/// -150, GUILD_WAR and FB at 50, SECOND_MODULE_MANAGER and OTHER_ANIM at -850, HELP_MANAGER and
	/// FB_OTHER_ANIM at -900. These numbers alone give no order within such a pair, so give a layer
	/// its own value if it must sit above or below its partner.
	/// </summary>
	public const float MOVE_MANAGER_WORLD_MAP_LAYER     = -350f;
	public const float MOVE_MANAGER_SYSTEM_LAYER        = -400f;
	public const float MOVE_MANAGER_ROLESTATUS_LAYER    = 20f;
	public const float MOVE_MANAGER_GUILD_WAR_LAYER     = 50f;
	public const float MOVE_MANAGER_FB_LAYER            = 50f;   // 副本界面
	public const float FORGING_LAYER                    = -150f;
	public const float TASK_ANIM_LAYER                  = -150f;
	public const float FB_OTHER_ANIM_LAYER              = -900f; //副本动画
	public const float OTHER_ANIM_LAYER                 = -850f;
	public const float CREATE_ROLE_LAYER                = -200f;
	public const float MODULE_MANAGER_LAYER             = -800f;
	public const float SECOND_MODULE_MANAGER_LAYER      = -850f; //和模态窗口
	public const float HELP_MANAGER_LAYER               = -900f;
	public const float HELP_TIP_LAYER                   = -920f;
	public const float CG_LAYER                         = -950f;
	public const float BATTLE_LAYER                     = -1000f;
	public const float MISSION_COMPLETE_TIP_LAYER       = -1100f;
	public const float LEVEL_UP_TIP_LAYER               = -1200f;
	public const float ERROR_MANAGER_LAYER              = -1400f;
	public const float BLOCK_MANAGER_LAYER              = -1500f;
	/// <summary>
	/// -1550 is the lowest value in this list, 50 below BLOCK_MANAGER_LAYER.
	/// </summary>
	public const float ANDROID_BACK_LAYER               = -1550f;
	
	
	// scrollView 每次出现8项
	public const int SCROLL_ITEM_PER_PAGE  = 8;
	// 上方三角图标位置
	public const float SCROLL_PREV_ICON_POSITION = -0.075f;
	// scrollView 有限滚动高度，最低
	public const float SCROLL_MIN_POSITION = -0.15f;
	// scrollView 有限滚动高度，最高
	public const float SCROLL_MAX_POSITION = 1.0f;
	// scrollView 列表超过最底部时自动添加项目
	public const int SCROLL_ADD_ITEM_EVERY_TIME = 1;
	
	// 帮会页面专用
	// scrollView 有限滚动高度，最低
	public const float GUILD_SCROLL_MIN_POSITION = -0.1f;
	// scrollView 有限滚动高度，最高
	public const float GUILD_SCROLL_MAX_POSITION = 1.0f;
	
	//消息每页8条
	public const int MSG_SCROLL_ITEM_PER_PAGE = 8;
	// 上方三角图标位置
	public const float MSG_SCROLL_PREV_ICON_POSITION = -0.075f;
	// scrollView 有限滚动高度，最低
	public const float MSG_SCROLL_MIN_POSITION = -0.15f;
	// scrollView 有限滚动高度，最高
	public const float MSG_SCROLL_MAX_POSITION = 1.0f;
	// scrollView 列表超过最底部时自动添加项目
	public const int MSG_SCROLL_ADD_ITEM_EVERY_TIME = 1;
	//上传自定义头像
	public const string UPLOAD_IMAGE_PAGE = "upload.php?id={0}";
	
	// open Industrialized management. 打开开发模式的功能
	public const bool OPEN_GM = false;
	
	//是否关闭UI动画管理器
	public const bool CLOSE_ANIM_CONTROL = true;
	//是否开启
	public const bool PAGE_RANK = true;
	//多语言资源输入
	public const bool MULTI_LANGUAGE_RESOURCE = true;
	
	
	//--------------------
	public static string[] GenderStr = {"name.female","name.male"};
	/// <summary>
	/// CityStr has 11 entries (indices 0 to 10), while CityArr and CityColor have 10 (indices 0 to
	/// 9). An index that is valid for CityStr can run past the end of the other two.
	/// </summary>
	public static string[] CityStr = {"name.city01","name.city02","name.city03","name.city04","name.city05","name.city06","name.city07","name.city08","name.city09","name.city10","name.city11"};
	public static string[] CityArr = {"name.city101","name.city102","name.city103","name.city104","name.city105","name.city106","name.city107","name.city108","name.city109","name.city110"};
	/// <summary>
	/// Each entry is a bracketed hex colour tag kept as text. Entries 4 and 6 hold the same tag.
	/// </summary>
	public static string[] CityColor = {"[#92D46C]","[#02CDA9]","[#6CA7D4]","[#D4846C]","[#ABD66C]","[#F94400]","[#ABD66C]","[#D66C6C]","[#AA6CD6]","[#D6C56C]"};
	
	/// <summary>
	/// Entry i covers the ten ids from 10*i+1 to 10*i+10, e.g. index 3 is "31-40" and index 9 is
	/// "91-100".
	/// </summary>
	public static string[] arenaIdStr = { "1-10", "11-20", "21-30", "31-40", "41-50", "51-60", "61-70", "71-80", "81-90", "91-100"};
	
	/// <summary>
	/// Three entries, indices 0 to 2; the strings are keys as they stand, not display text.
	/// </summary>
	public static string[] ProfessionStr = { "static.spartan", "static.athenian", "static.persian" };
	//--------------DataManager.ElvevexClient---------------
	
	
	public static uint INVALID_ITEMID = uint.MaxValue;
	/// <summary>
	/// Two item sentinels sit at opposite ends of the uint range: uint.MaxValue above and 0 here.
	/// IsEquip and IsItem both return false for each of them.
	/// </summary>
	public static uint INVALID_ITEMID2 = 0;
	/// <summary>
	/// Role and guild ids use uint.MaxValue as their empty value, whereas guild task, skill and
	/// monster ids below use 0.
	/// </summary>
	public static uint INVALID_ROLEID = uint.MaxValue;
	public static uint INVALID_GUILDID = uint.MaxValue;
	public static uint INVALID_GUILD_TASKID = 0;
	public static uint PHYSICAL_SKILLID = 0;
	public static uint INVALID_MONSTERID = 0;
	/// <summary>
	/// 14501 lies inside the 10001 to 20000 item range, so IsItem accepts it, but IsOrdinaryItem
	/// rejects it by comparing against this field. The field is not readonly, so reassigning it
	/// changes that result at once.
	/// </summary>
	public static uint HORN_ITEMID = 14501;  //牧羊人口哨
	/// <summary>
	/// Both ids lie below MAX_FAKE_ROLEID (1000).
	/// </summary>
	public static uint HELP_CHALLENGE_FAKE_ROLEID = 104;
	public static uint HELP_MERC_FAKE_ROLEID = 121;
	public static uint MAX_FAKE_ROLEID = 1000;
	public static uint CHECK_FORGEID_LEVEL = 101;
	
	public static uint INVALID_DAILY_EXP_STAGE = 0;
	/// <summary>
	/// HPRECOVER_ITEMID (10503) and SPRECOVER_ITEMID (13503) are the same numbers as the last
	/// entries of HP_RECOVER_ITEMID and SP_RECOVER_ITEMID below, but they are separate fields:
	/// changing one leaves the other as it was.
	/// </summary>
	public static uint HPRECOVER_ITEMID = 10503;
	public static uint EPRECOVER_ITEMID = 12003;
	public static uint SPRECOVER_ITEMID = 13503;
	
	
	/// <summary>
	/// Like HORN_ITEMID, 16001 passes IsItem but IsOrdinaryItem excludes it by comparing against
	/// this field.
	/// </summary>
	public static uint WANTED_ITEMID = 16001;
	
	
	public static int LOGIN_SCENE_ID = 0;
	/// <summary>
	/// The inclusive range from LOGIN_SCENE_ID (0) to MAX_SCENE_ID (10) holds 11 values, the same
	/// count as the SceneAudio array below.
	/// </summary>
	public static int MAX_SCENE_ID = 10;
	public static int MAX_EQUIP_ICON_IN_FORGE = 12;
	/// <summary>
	/// Four slots match the four keys, 0 to 3, that the static constructor puts into
	/// ForgeUnlockLevel and ForgeUnlockPrice.
	/// </summary>
	public static int MAX_EQUIP_FORGE_SLOT = 4;
	
	public static int ACCELERATE_GEM_PER_MIN = 1;
	
	public static int ADD_MERCS_NUM = 1;
	
	public static int MIN_HIRE_LEVEL = 9;
	
	public static int MIN_WANTED_LEVEL = 20;
	public static int NEWBIE_LEVEL = 10;

	// push 相关
	public static int PUSH_TAG_PROP = 1;
	public static int PUSH_SUBTAG_HP = 1;
	public static int PUSH_SUBTAG_EP = 2;
	public static int PUSH_SUBTAG_SP = 3;

	public static int PUSH_TAG_DAILY_REWARD = 2;

	public static int PUSH_TAG_FORGE = 3;
	
	public static int PUSH_TAG_OFFLINE = 4;
	/// <summary>
	/// The gaps between entries grow by one each step: 1, 2, 3, 4, 5 days, giving 1, 2, 4, 7, 11,
	/// 16.
	/// </summary>
	public static int[] PUSH_SUBTAG_OFFLINE_DAYS = {1, 2, 4, 7, 11, 16};

	/// <summary>
	/// Each array holds three consecutive ids. All nine lie in 10001 to 20000 and none equals
	/// HORN_ITEMID or WANTED_ITEMID, so IsItem and IsOrdinaryItem both return true for each.
	/// </summary>
	public static uint[] EP_RECOVER_ITEMID = { 11501, 11502, 11503 };
	public static uint[] SP_RECOVER_ITEMID = { 13501, 13502, 13503 };
	public static uint[] HP_RECOVER_ITEMID = { 10501, 10502, 10503 };
	
	
	public static int QUEST_TASK_FORBOSS_HP = 20;	
	
	public static int MAX_WANTED_NUM = 3;
	
	public static int MIN_ACTIVITY = 60;
	

	
	/// <summary>
	/// The static constructor fills this table with boxed int keys. A boxed int equals only another
	/// boxed int, so a lookup with a byte or uint key of the same number finds nothing and returns
	/// null.
	/// </summary>
	public static Hashtable ItemTypeInfo = new Hashtable();
	
	//解锁需要判断的最高
	public static byte NEED_NEWBIE_GUIDE_TASKID = 12;
	/// <summary>
	/// Values are boxed ushorts. The static constructor's foreach unboxes them as ushort, and
	/// unboxing must use the exact boxed type, so any new value must also be cast to ushort or that
	/// loop throws InvalidCastException.
	/// </summary>
	public static Hashtable LevelShowHotKey = new Hashtable();
	/// <summary>
	/// Starts at 0 and is raised by the static constructor to the largest value in LevelShowHotKey,
	/// 17 with the current entries.
	/// </summary>
	public static ushort NeedCheckHotKeyLevel = 0;
	public static Hashtable LevelShowBuilding = new Hashtable();
	public static ushort NeedCheckBuildingLevel = 0;
	/// <summary>
	/// Values are boxed bytes, unboxed as byte by the static constructor loop, so new entries need
	/// a (byte) cast.
	/// </summary>
	public static Hashtable QuestTaskShowBuilding = new Hashtable();
	/// <summary>
	/// Raised by the static constructor to the largest task id in QuestTaskShowBuilding, 18 with
	/// the current entries; it stays 0 if the table is empty.
	/// </summary>
	public static byte NeedCheckQuestTaskId = 0;
	//锻造系统
	public static Hashtable ForgeUnlockLevel = new Hashtable();
	/// <summary>
	/// Keys are slot numbers 0 to 3, boxed ints like the values.
	/// </summary>
	public static Hashtable ForgeUnlockPrice = new Hashtable();
	/// <summary>
	/// Maps a count (1, 5, 10, 20) to an index 0 to 3. Any other count is not a key, so the indexer
	/// returns null, and unboxing that null to int throws.
	/// </summary>
	public static Hashtable ForgeNum2TimeIndex = new Hashtable();
	/// <summary>
	/// Only scene ids 2 and 3 have entries; every other scene id returns null.
	/// </summary>
	public static Hashtable SceneIdToRobType = new Hashtable();
	/// <summary>
	/// Keys are strings, so a lookup must pass "3" and not the int 3, which is a different key and
	/// returns null.
	/// </summary>
	public static Hashtable LevelUpSysInfo = new Hashtable();
	
	//帮会地位名
	public static string[] GuildPositionStringId = {"static.mem","static.vicePresident","static.president"};
	//新手头像
	public static int INVALID_ROLE_AVATAR = 6;
	//----------------
	public static string Store_ClientConfigUrl = "clientConfigUrl";

	/// <summary>
	/// Each value is the key string itself. Renaming a value means anything stored under the old
	/// string is no longer found under the new one, even though the field name stays the same.
	/// </summary>
	public static string Store_WebAuthenUrl = "webAuthenUrl";
	public static string Store_UploadImageUrl = "uploadImageUrl";
	public static string Store_CreateOrderUrl = "createOrderUrl";
	public static string Store_PayOrderUrl = "payOrderUrl";
	public static string Store_FeedbackUrl = "feedbackUrl";
	public static string Store_LoginType = "loginType";
	public static string Store_91_Uin = "91_uin";
	public static string Store_91_CheckSum = "91_checkSum";
	public static string Store_Quick_DeviceUDID = "quick_deviceUDID";
	public static string Store_FB_ID = "fb_Id";
	public static string Store_QQ_OPEN_ID = "qq_open_Id";
	public static string Store_GFan_Uid = "gfan_uid";
	public static string Store_DJ_Uin = "dj_uin";
	public static string Store_PP_Uid = "pp_uid";
	public static string Store_UC_Uin = "uc_uin";
	public static string Store_NickName = "nickName";
	public static string Store_CanPush = "canPush";
	public static string Store_DeviceToken = "deviceToken";
	public static string Store_WorldChat = "worldChat";
	public static string Store_PrivateChat = "privateChat";
	public static string Store_GuildChat = "guildChat";
	public static string Store_GotProductInfo = "gotProductInfo";
	
	public static string DefaultIcon = "default.png";
	//--------AssetManager----------
	
	public static string ConfigPath = "Config/";
	/// <summary>
	/// Each asset name in these groups is bare, with no folder part. The folder is held in the path
	/// field at the head of its group, and that path ends in a slash so the two can be joined by
	/// plain concatenation.
	/// </summary>
	public static string LoginPrefabPath = "Prefab/06Login/";
	public static string LG_01Login = "01Login";
	public static string LG_02Login_Simple = "02Login_Simple";
	public static string LG_03Update = "03Update";
	public static string LG_04yongbinglogo = "04yongbinglogo";
	
	
	//动画预制
	public static string AnimPrefabPath = "Prefab/05Animation/";
	/// <summary>
	/// The numeric prefix in each string is part of the asset name and does not follow the field
	/// name; for example Quest03 holds "14Quest03".
	/// </summary>
	public static string Quest01 = "11Quest01";
	public static string Quest02 = "12Quest02";
	public static string Anim_13Loading = "13Loading";
	public static string Quest03 = "14Quest03";
	public static string GuildQuest01 = "20GuildQuest01";
	public static string GuildQuest02 = "20GuildQuest02";
	public static string GuildQuest03 = "20GuildQuest03";
	public static string Anim_23DailyQuest = "23DailyQuest";
	public static string Anim_24Lose = "24Lose";
	public static string Anim_25Win = "25Win";
	
	/// <summary>
	/// These two strings are the same as BattlePrefabNames[2] and [3] below; they are separate
	/// fields, so editing one does not change the other.
	/// </summary>
	public static string Battle_Win = "03Battle_win";
	public static string Battle_Lose = "04Battle_Lose";
	public static string Anim_09LevelUp = "09LevelUp";
	public static string SkillAnim = "10LearnSkill";
	public static string Wanted_Win = "16Wanted_Win";
	public static string Wanted_Lose = "17Wanted_Lose";
	public static string Arena_Win = "18Arena_Win";
	public static string Arena_Lose = "19Arena_Lose";
	public static string Level_UP = "21LevelUp";
	public static string Mission_Complete = "22MC";
	
	public static string[] BattlePrefabNames = new string[] { "01BattleVSMonster", "02BattleVSBoss", "03Battle_win", "04Battle_Lose" };
	/// <summary>
	/// "21LevelUP" here differs in case from Level_UP's "21LevelUp", and an ordinal string
	/// comparison treats them as different names.
	/// </summary>
	public static string[] UISpriteTexts = new string[] { "05WinorLose","06MissionComplete","07EXP","08Gold","21LevelUP" };
	
	public static string Anim_15OpeningCG = "15OpeningCG";
	public static string Anim_31FBMonster = "31FBMonster";
	public static string Anim_32FBStart = "32FBStart";
	public static string Anim_33FBNumAni = "33FBNumAni";
	public static string Anim_34TimeUp = "34TimeUp";
	public static string Anim_43Quest_MAni = "43Quest_MAni";
	public static string Anim_44Quest_BAni = "44Quest_BAni";
	public static string Anim_45Quest_PAni = "45Quest_PAni";
	public static string Anim_46PT_Myself = "46PT_Myself";
	public static string Anim_47PT_Others = "47PT_Others";
	public static string Anim_48BJ_Others = "48BJ_Others";
	public static string Anim_49BJ_Myself = "49BJ_Myself";
	public static string Anim_54Battle_Miss = "54Battle_Miss";
	/// <summary>
	/// Prefixes are not unique: this and the next field both begin with "55" but name different
	/// assets.
	/// </summary>
	public static string Anim_55Opening = "55Opening";
	public static string Anim_55SlotMachines_Battle_win = "55SlotMachines_Battle_win";
	public static string Anim_56SlotMachines_Battle_Lose = "56SlotMachines_Battle_Lose";
	public static string Anim_57SlotMachines_Ani = "57SlotMachines_Ani";
    public static string Anim_58Boss_Battle_win = "58Boss_Battle_win";
	public static string Anim_59Boss_Battle_Lose = "59Boss_Battle_Lose";
	
	//特效预制
	public static string EffectPrefabPath = "Prefab/98Effect/";
	public static string Effect_01AddPoint = "01AddPoint";
	public static string Effect_02RoleFlash = "02RoleFlash";
	public static string Effect_03Wanted = "03Wanted";
	public static string Effect_04Arrow = "04Arrow";
	public static string Effect_05BtnFlash = "05BtnFlash";
	public static string Effect_06ShowNewBtn = "06ShowNewBtn";
	public static string Effect_07QuestChoose = "07QuestChoose";
	public static string Effect_08BuyAni = "08BuyAni";
	public static string Effect_09HelpArrow = "09HelpArrow";
	public static string Effect_10Forge = "10Forge";
	public static string Effect_11Wanted = "11Wanted";
	public static string Effect_12AddFriend = "12AddFriend";
	public static string Effect_13DelFriend = "13DelFriend";
	public static string Effect_14Hire = "14Hire";
	public static string Effect_15Fire = "15Fire";
	public static string Effect_16AddPoint = "16AddPoint";
	public static string Effect_20CG01 = "20CG01";
	public static string Effect_21Box = "21Box";
	public static string Effect_22CG02 = "22CG02";
	public static string Effect_23CG03 = "23CG03";
	public static string Effect_24CG04 = "24CG04";
	public static string Effect_25CG05 = "25CG05";
	public static string Effect_26CG06 = "26CG06";
	public static string Effect_27CG07 = "27CG07";
	public static string Effect_28CG08 = "28CG08";
    public static string Effect_29CG09 = "29CG09";
	public static string Effect_30Buy = "30Buy";
    public static string Effect_31SynthesisAni01 = "31SynthesisAni01";
    public static string Effect_32SynthesisAni02 = "32SynthesisAni02";
    public static string Effect_33SynthesisSuccess = "33SynthesisSuccess";
    public static string Effect_34SynthesisFail = "34SynthesisFail";
	public static string Effect_35ApplySucceed = "35ApplySucceed";
	public static string Effect_36Create = "36Create";
	public static string Effect_37RobSucceed = "37RobSucceed";
	public static string Effect_38SwordAni = "38SwordAni";
	public static string Effect_39Blessing = "39Blessing";
	public static string Effect_40Online = "40Online";
	public static string Effect_41Box = "41Box";
	public static string Effect_42ExpBox = "42ExpBox";
	public static string Effect_43Use = "43Use";
	public static string Effect_44ActionSucEffect = "44ActionSucEffect";
	public static string Effect_45BossHP = "45BossHP";
	//UI预制
	public static string UIPrefabPath = "Prefab/01UI/";
	public static string UI_0MainMenu_91 = "0MainMenu_91";
	public static string UI_0MainMenu = "0MainMenu";
	public static string UI_0MainMenu_UC = "0MaimMenu_UC";
	/// <summary>
	/// The stored value is "00ModalDialog", not the field name; the string is what has to match the
	/// asset.
	/// </summary>
	public static string UI_00ModuleDialog = "00ModalDialog";
	public static string UI_01CreateCharactor = "01CreaterCharacter";
	public static string UI_03BagItemBuy = "03BagItemBuy";
	public static string UI_04BagEquipBuy = "04BagEquipBuy";
	public static string UI_05LearnSkill = "05LearnSkill";
	public static string UI_06RoleCompare = "06RoleCompare";
	public static string UI_07Challenges = "07Challenges";
	public static string UI_08Wanted = "08Wanted";
	public static string UI_09WantedList = "09WantedList";
	public static string UI_10ArenaList = "10ArenaList";
	public static string UI_11DailyQuest = "11DailyQuest";
	public static string UI_12Calculator = "12Calculator";
	public static string UI_13Bank = "13Bank";
	public static string UI_14RoleStatus = "14RoleStatus";
	public static string UI_15Skill = "15Skill";
	public static string UI_16Equip = "16Equip";
	public static string UI_17Inventory = "17Inventory";
	public static string UI_18Hire = "18Hire";
	public static string UI_19Friend = "19Friend";
	public static string UI_20Guild = "20Guild";
	public static string UI_21BattleStatistics = "21BattleStatistics";
	public static string UI_22ChatUI = "22ChatUI";
	public static string UI_23Shop = "23Shop";
	public static string UI_24Sys = "24Sys";
	public static string UI_25GuildRankList = "25GuildRankList";
	public static string UI_26GuildRank_NoGuild = "26GuildRank_NoGuild";
	public static string UI_27CreateGuild = "27CreateGuild";
	public static string UI_28ViewGuild = "28ViewGuild";
	public static string UI_29GuildNote = "29GuildNote";
	public static string UI_30GuildWar = "30GuildWar";
	public static string UI_31UpgradeGuild = "31UpgradeGuild";
	public static string UI_32GuildMembers = "32GuildMembers";
	public static string UI_33CreteIsland = "33CreteIsland";
	public static string UI_34GuildQuest = "34GuildQuest";
	public static string UI_35GuildWar = "35GuildWar";
	public static string UI_36SetPoint = "36SetPoint";
	public static string UI_37ChatPanel = "37ChatPanel";
	public static string UI_38Get_Equip = "38Get_Equip";
	public static string UI_39OtherMercs = "39OtherMercs";
	public static string UI_40ErrorDialog = "40ErrorDialog";
	public static string UI_41ReconnectDialog = "41ReconnectDialog";
	public static string UI_42SearchFriend = "42SearchFriend";
	public static string UI_43AddDailyTask = "43AddDailyTask";
	public static string UI_44AddMercenary = "44AddMercenary";
	public static string UI_45DailyBouns = "45DailyBouns";
	public static string UI_46Give = "46Give";
	public static string UI_47AcceptGive = "47AcceptGive";
	public static string UI_48Store = "48Store";
	public static string UI_48Store_DL = "48Store_DL";
	public static string UI_49RankList = "49RankList";
	public static string UI_50AddDesposit = "50AddDesposit";
	public static string UI_51Recovery = "51Recovery";
	public static string UI_53Production = "53Production";
	public static string UI_54Production2 = "54Production2";
	public static string UI_55Production_Buy = "55Production_Buy";
	public static string UI_57Sys = "57Sys";
	public static string UI_58GuildQuestBuy = "58GuildQuestBuy";
	public static string UI_59Box = "59Box";
	public static string UI_60Production_2nd = "60Production_2nd";
	public static string UI_61DailyQuestAcc = "61DailyQuestAcc";
	public static string UI_62HelpMainMenu = "62HelpMainMenu";
	public static string UI_63Synthesis = "63Synthesis";
	public static string UI_64ChooseEquipment = "64ChooseEquipment";
	public static string UI_65Rob = "65Rob";
	public static string UI_66FB = "66FB";
	public static string UI_67FBBuons = "67FBBuons";
	public static string UI_68Wanted = "68Wanted";
	public static string UI_69Head = "69Head";
	public static string UI_70GuildBlessing = "70GuildBlessing";
	public static string UI_72Recommend_02 = "72Recommend_02";
	public static string UI_73Recommend_Share = "73Recommend_Share";
	public static string UI_74Renamed = "74Renamed";
	public static string UI_75Renamed_02 = "75Renamed_02";
	public static string UI_76Welcome = "76Welcome";
	public static string UI_78War_BattleReport = "78War_BattleReport";
	public static string UI_83BagItemBuy = "83BagItemBuy";
	public static string UI_84BagEquipBuy = "84BagEquipBuy";
	public static string UI_85Box = "85Box";
	public static string UI_86RecoveryEP = "86RecoveryEP";
	public static string UI_87Binding = "87Binding";
	public static string UI_89Feedback = "89Feedback";
	public static string UI_90Feedback02 = "90Feedback02";
	public static string UI_91Messages = "91Messages";
	/// <summary>
	/// The value is "92LandingChoice" and the next field holds "93LandingPlayer", so the field
	/// names do not describe the asset names.
	/// </summary>
	public static string UI_92RoleList = "92LandingChoice";
	public static string UI_93RoleListRes = "93LandingPlayer";
	public static string UI_94BuyGold = "94BuyGold";
	public static string UI_96WarPrize = "96WarPrize";
	public static string UI_97LiBao = "97LiBao";
	public static string UI_98BuyProperty = "98_BuyProperty";
	public static string UI_99Boss = "99Boss";
	public static string UI_99Boss_Res = "99Boss_Res";
	/// <summary>
	/// Three UI fields carry the "100" prefix (this one and the two Faq ones), and the next three
	/// store "_02" to "_04" suffixes instead of their field names.
	/// </summary>
	public static string UI_100SlotMachines = "100SlotMachines";
	public static string UI_101SlotMachinesGotItem = "101SlotMachines_02";
	public static string UI_102SlotMachinesGotMonster = "102SlotMachines_03";
	public static string UI_103SlotMachinesCleanCD = "103SlotMachines_04";
	public static string UI_104GuildWar = "104GuildWar";
	public static string UI_100Faq = "100Faq";
	public static string UI_100Faq_Res = "100Faq_Res";
	
	public static string ResPrefabPath = "Prefab/02Res/";
	public static string Res_01Item = "01Item";
	public static string Res_02Skill = "02Skill";
	public static string Res_03Equip = "03Equip";
	public static string Res_04PlayerList = "04PlayerList";
	public static string Res_05WantedPlayer = "05WantedPlayer";
	public static string Res_06ArenaWinner = "06ArenaWinner";
	public static string Res_07DailyQuestList_Button = "07DailyQuestList_Button";
	public static string Res_08MyMercenary = "08MyMercenary";
	public static string Res_09MoreMercenary = "09MoreMercenary";
	public static string Res_10InfoList_Attack = "10InfoList_Attack";
	public static string Res_11InfoList_Friend = "11InfoList_Friend";
	public static string Res_12InfoList_Gift = "12InfoList_Gift";
	public static string Res_13InfoList_Hire = "13InfoList_Hire";
	public static string Res_14InfoList_Wanted = "14InfoList_Wanted";
	public static string Res_15ChatList_World = "15ChatList_World";
	public static string Res_16ChatList_Guild = "16ChatList_Guild";
	public static string Res_17ChatList_Whisper_Other = "17ChatList_Whisper_Other";
	public static string Res_18ChatList_Whisper_Me = "18ChatList_Whisper_Me";
	public static string Res_19Friend = "19Friend";
	public static string Res_20Fans = "20Fans";

	public static string Res_21GuildRankList = "21GuildRankList";
	public static string Res_22GuildList_join = "22GuildList_join";

    public static string Res_23GuildNote_JoinInfo = "23GuildNote_JoinInfo";
	public static string Res_24GuildNote_BattleInfo = "24GuildNote_BattleInfo";

	public static string Res_25GuildWarItem = "25GuildWarItem";
	public static string Res_26GuildMembers = "26GuildMembers";
	public static string Res_27GuildNormalQuest = "27GuildNormalQuest";
	public static string Res_28GuildUnlockQuest = "28GuildUnlockQuest";
	public static string Res_29GuildLockQuest = "29GuildLockQuest";
	public static string Res_30ServerBtn = "30ServerBtn";
	public static string Res_31HelpIntro = "31HelpIntro";
	public static string Res_32ItemGift = "32ItemGift";
	public static string Res_33EquipGift = "33EquipGift";
	public static string Res_34TopLevel = "34TopLevel";
	public static string Res_35RichList = "35RichList";
	public static string Res_36TopFighter = "36TopFighter";
	/// <summary>
	/// The value contains an '&amp;', so any code that builds a path or query from it must allow
	/// that character.
	/// </summary>
	public static string Res_37TopAttEdf = "37TopAtt&Edf";
	public static string Res_38TopWanted = "38TopWanted";
	public static string Res_39PageButton = "39PageButton";
	public static string Res_40Gem = "40Gem";
	public static string Res_41GuildApplyList = "41GuildApplyList";
	public static string Res_42Production03 = "42Production03";
	public static string Res_43Production04 = "43Production04";
	public static string Res_44GuildNews = "44GuildNews";
	public static string Res_45SystemNews = "45SystemNews";
	/// <summary>
	/// This field stores "46HeadIcon", while Res_47FullScreenBtn stores "47FullScreenBtn"; the two
	/// are different assets.
	/// </summary>
	public static string Res_46FullScreenBtn = "46HeadIcon";
	public static string Res_47FullScreenBtn = "47FullScreenBtn";
	public static string Res_48InfoList_Arena = "48InfoList_Arena";
	public static string Res_50ChatList_Whisper_Other = "50ChatList_Whisper_Other";
	public static string Res_52APDPHelp = "52APDPHelp";
	public static string Res_53TextHelp = "53TextHelp";
	public static string Res_56GuildNews = "56GuildNews";
	/// <summary>
	/// The stored name is just "58FB".
	/// </summary>
	public static string Res_58FBFlee = "58FB";
	public static string Res_59Rob = "59Rob";
	public static string Res_62GuildNews = "62GuildNews";
	public static string Res_64Welcome_Res = "64Welcome_Res";
	public static string Res_65WarBattleReport = "65WarBattleReport";
	public static string Res_66ExpRob = "66ExpRob";
	public static string Res_67Honor_Equip = "67Honor_Equip";
	public static string Res_68Honor_Item = "68Honor_Item";
	public static string Res_69Activities = "69Activities";
	public static string Res_70Target = "70Target";
	public static string Res_72Wood_BattleReport = "72Wood_BattleReport";
	public static string Res_73SystemResponse = "73SystemResponse";
	public static string Res_74WarRank = "74WarRank";
	public static string Res_75SlotMachines_Res = "75SlotMachines_Res";
	public static string Res_76GuildWar = "76GuildWar";
	
	public static string AudioPath = "Audio/";
	/// <summary>
	/// SceneAudio has 11 entries and uses "City03" at both index 5 and index 10. QuestAudio has 10
	/// entries cycling Field01 to Field04, so index 10 is out of range there.
	/// </summary>
	public static string[] SceneAudio = new string[]{"MainMenu","MainMusic01","City02","Olympia","Miletus","City03","DESERT","City04","Tartarus","Olympus","City03"};
	public static string[] QuestAudio = new string[]{"Field01","Field02","Field03","Field04","Field01","Field02","Field03","Field04","Field01","Field02"};
	//--------AssetManager----------
	public static string MapPrefabPath = "Prefab/03Map/";
	/// <summary>
	/// questMap lists QuestMap01 to QuestMap10 in order. zones does not: index 1 is "Zone07" and
	/// index 6 is "Zone02", so a zone's suffix is not always its index plus one.
	/// </summary>
	public static string[] questMap = new string[]{"QuestMap01","QuestMap02","QuestMap03","QuestMap04","QuestMap05","QuestMap06","QuestMap07","QuestMap08","QuestMap09","QuestMap10"};
	public static string[] zones = new string[]{"Zone01","Zone07","Zone03","Zone04","Zone05","Zone06","Zone02","Zone08","Zone09","Zone10"};
	/// <summary>
	/// Plain file names with no folder part.
	/// </summary>
	public static string FixingFile = "fixing.txt";
	public static string UpdateFile = "update.xml";
	public static string WelcomeFile = "welcome.xml";
	public static string FaqFile = "faq.xml";
	public static string VersionFile = "version.txt";
	public static string ServerFile = "server.xml";
	public static string WorldMapPrefabPath = "Prefab/04WorldMap/";
	public static string WorldMap = "WorldMap";
	
	//TimeTool.cs
	public static string DATE_DAY = "yyyy-MM-dd";
	/// <summary>
	/// These are .NET custom date formats: MM is month and mm is minute, and HH is the 24-hour
	/// clock, so 2 PM prints as 14.
	/// </summary>
	public static string DATE_MINUTE = "yyyy-MM-dd HH:mm";
	public static string DATE_SECOND = "yyyy-MM-dd HH:mm:ss";
	public static string DATE_MON_MIN = "MM-dd HH:mm";
	//----CommonTools-----
	public static Color SELF_RANK_BG = new Color(1f,1f,1f,0.7f);
	/// <summary>
	/// Both rank backgrounds are white and differ only in alpha, 0.7 for your own row against 0.2
	/// for others.
	/// </summary>
	public static Color OTHER_RANK_BG = new Color(1f,1f,1f,0.2f);
	public static Color ORIGINAL_COLOR = new Color(1f,1f,1f,1f);
	public static Color REDIFY_COLOR = new Color(1f,0.5f,0.5f,1f);
	/// <summary>
	/// The three-argument Color constructor sets alpha to 1. 0.99609375 is exactly 255/256.
	/// </summary>
	public static Color WHITE_COLOR = new Color(0.99609375f,244f/255,226f/255);
	/// <summary>
	/// 0.390625 is exactly 100/256. CHAT_BY_OTHER reuses it for green, next to a blue of about
	/// 100/255.
	/// </summary>
	public static Color CHAT_BY_ME = new Color(0.390625f,0f,0f);
	public static Color CHAT_BY_OTHER = new Color(0f,0.390625f,0.39215687f);
	/// <summary>
	/// These quality colours are private, so outside code reaches them only through
	/// GetColorByQuality, which maps qualities 1 to 5 onto brown through golden.
	/// </summary>
	private static Color EQ_BROWN = new Color(0.24705882f, 0.105882354f, 0.078431375f);
	private static Color EQ_GREEN = new Color(0.15686275f, 0.627451f, 0.11764706f);
	private static Color EQ_BLUE = new Color(0.1764706f, 0.23921569f, 0.8235294f);
	private static Color EQ_PURPLE = new Color(0.8784314f, 0.09411765f, 0.74509805f);
	private static Color EQ_GOLDEN = new Color(1f, 0.78431374f, 0.19607843f);
	private static Color EQ_WHITE = new Color(1f, 0.95686275f, 0.8862745f);
	//这里是名城锻造中的色彩
	//empty
	public static Color FORGE_FREE_COLOR               = new Color(0f, 255f / 255, 78f / 255);
	//had one
	public static Color FORGE_PRODUCING_COLOR          = new Color(1f, 247f / 255, 153f / 255);
	//has one product over
	public static Color FORGE_PRODUCE_COMPLETE_COLOR   = new Color(1f, 244f / 255, 226f / 255);
	//lock
	public static Color FORGE_LOCKED_COLOR             = new Color(1f, 42f / 255, 42f / 255);
	//Condition Shortage
	public static Color CONDITION_RED                  = new Color(1f, 42f / 255, 42f / 255);
	//World Chat ban Red color
	public static Color WORLD_CHAT_ORIGINAL_WHITE      = new Color(1f, 1f, 1f);
	//Snatch Place Color
	public static Color SELF_SNATCH_PLACE = new Color(1f, 167f / 255, 2f / 255);
	/// <summary>
	/// Same value as WORLD_CHAT_ORIGINAL_WHITE, but a separate field, so changing one leaves the
	/// other white.
	/// </summary>
	public static Color OTHER_SNATCH_PLACE = new Color(1f, 1f, 1f);
	//Name Color
	public static Color SELF_NAME_SNATCH_PLACE = new Color(39f / 255, 249f / 255, 18f / 255);
	public static Color OTHER_NAME_SNATCH_PLACE = new Color(1f, 192f / 255, 0f);
	
	/// <summary>
	/// Dividing each byte value by 255 keeps every channel in the 0 to 1 range that Color uses.
	/// </summary>
	public static Color HP_COLOR = new Color(244f/255,79f/255,4f/255);
	public static Color EP_COLOR = new Color(234f/255,251f/255,5f/255);
	public static Color SP_COLOR = new Color(4f/255,163f/255,244f/255);
	
	public static Color ONE_ALLIANCE = new Color(15f/255, 220f/255, 25f/255);
	/// <summary>
	/// 255f/255 is exactly 1, so this red and blue match the plain 1f used elsewhere.
	/// </summary>
	public static Color MY_GUILD = new Color(255f/255, 135f/255, 255f/255);
	public static Color OTHER_GUILD = new Color(255f/255, 255f/255, 0f/255);
	
	//--密匙--
	public static string ElvevexKey = "YOUR_SIGN_KEY";

	public static string ID91App = "YOUR_91_APP_ID";
	public static string Key91App = "YOUR_91_APP_KEY";
	
	public static string APPSTORE_PAY_KEY =	"YOUR_APPSTORE_PAY_KEY";
	
	public static string ElvatoKey = "YOUR_SIGN_KEY";
	/**手机版当前版本*/
	public static string nowVersion = "1.4.31";
	
	/* FOR SERVER */
	public static string webAuthorize = "login.php?id={0}&password={1}";
	
	//测试url
	public static string SeverUrl = "http://game-server.example/91/";
	
	/// <summary>
	/// Static field initialisers run in textual order, so nowVersion is already set when this line
	/// copies it. If this line were moved above nowVersion it would copy null. Strings are
	/// immutable, so later assigning nowVersion does not change CURRENT_VERSION.
	/// </summary>
	public static string CURRENT_VERSION = nowVersion;
	
	/// <summary>
	/// A plain static field, not const, so code can switch the platform at run time and later
	/// readers see the new value.
	/// </summary>
	public static EN_PLATFORM PLATFORM = EN_PLATFORM.Platform_91Android;
	
	// 登录渠道 (Store_LoginType, 登录JSON的Platform): HeadProtoConst.PLATFORM_TYPE_*
	public const int GAMECHANNEL_GUEST    = HeadProtoConst.PLATFORM_TYPE_TEST;
	/// <summary>
	/// A const can only take a constant expression, so each HeadProtoConst member used here must
	/// itself be a const.
	/// </summary>
	public const int GAMCHANNEL_91        = HeadProtoConst.PLATFORM_TYPE_91;
	public const int GAMECHANNEL_DEVICEID = HeadProtoConst.PLATFORM_TYPE_FAST;
	public const int GAMECHANNEL_FB       = HeadProtoConst.PLATFORM_TYPE_FACEBOOK;
	public const int GAMCHANNEL_TENCENT   = HeadProtoConst.PLATFORM_TYPE_QQ;
	public const int GAMECHANNEL_DJ       = HeadProtoConst.PLATFORM_TYPE_DJ;
	public const int GAMECHANNEL_GFAN     = HeadProtoConst.PLATFORM_TYPE_GF;
	public const int GAMECHANNEL_UC       = HeadProtoConst.PLATFORM_TYPE_UC;
	public const int GAMECHANNEL_PP       = HeadProtoConst.PLATFORM_TYPE_PP;
	
	// 头像JSON的type (ImageManager读作EN_ImagePlatform)
	public enum ImageType
	{
		RemoteImage = 0,	// url
		OnlineImage = 1,	// uin + checkSum (91)
	}
	
	// 道具小类: 合成材料
	public enum EN_ITEM_SUBTYPE
	{
		/// <summary>
		/// Values start at 1, so 0 is not a named member; casting 0 to this enum gives a value that
		/// matches none of them.
		/// </summary>
		ITEM_SUBTYPE_COMBIN_WHITE = 1,
		ITEM_SUBTYPE_COMBIN_GREEN = 2,
		ITEM_SUBTYPE_COMBIN_BLUE = 3,
		ITEM_SUBTYPE_COMBIN_PURPLE = 4,
	}
	
	// 性别: GetRoleAvatar gives gender 1 the first (even) frame of each race
	public enum PLAYER_GENDER
	{
		GENDER_FEMALE = 0,
		GENDER_MALE = 1,
	}
	
	// 种族 (= EN_Job)
	public enum PLAYER_RACE
	{
		/// <summary>
		/// The only named race is 1. With it, GetRoleAvatar returns 0 for gender 1 and 1 for gender
		/// 0.
		/// </summary>
		RACE_WARRIOR = 1,
	}
	
	public static string FeedbackGameName = string.Empty; //字符串标示用户玩得哪个游戏反馈出来的问题
	public static string FeedbackGameId = string.Empty; //字符串标示用户玩得哪个游戏反馈出来的问题
	
	/// <summary>
	/// A plain static string, so the language can be changed at run time.
	/// </summary>
	public static string Language = "ch";
	
	//是否是91模式
	public static bool OPEN_91 = true;
	
	//-----------------------------
	// connect with facebook
	//-----------------------------
	//正式的平台
	public static string FACEBOOK_APPID = "YOUR_FACEBOOK_APP_ID";
	
	public static string TWITTER_CONSUMER_KEY = string.Empty;
	public static string TWITTER_CONSUMER_SECRET = string.Empty;
	
	//appstore地址
	public static string APPSTORE_UPDATE_URL = "itunes.apple.com/app/id{0}?l=zh&mt=8";
	/// <summary>
	/// Holds a single {0} placeholder, filled by string.Format with one argument.
	/// </summary>
	public static string PP_UPDATE_URL = "itms-services://?action=download-manifest&url={0}";
	
	//快速登录密钥追加
	public static string FAST_LOGIN_MAGIC_APPEND = "YOUR_FAST_LOGIN_SALT";
	
	//上报手机系统信息
	public static string REPORT_PHONESYSTEMINFO = "http://game-server.example/devicereport/report.php?";
	//同步登录验证通过
	public static string LOGIN_SID_CHECK = "http://game-server.example/uclogin/login_formal.php?";
	
	/// <summary>
	/// Runs once, after every static field initialiser and before the first use of any static
	/// member. Hashtable.Add throws on a duplicate key, and an exception here surfaces as
	/// TypeInitializationException, leaving Consts unusable from then on.
	/// </summary>
	static Consts()
	{
		// Keys 0 to 27 except 23 are registered, with 4 to 6 added after 7 to 9. The order of Add
		// calls does not affect lookups.
		ItemTypeInfo.Add(0, string.Empty);
		ItemTypeInfo.Add(1, string.Empty);
		ItemTypeInfo.Add(2, string.Empty);
		ItemTypeInfo.Add(3, string.Empty);
		ItemTypeInfo.Add(7, string.Empty);
		ItemTypeInfo.Add(8, string.Empty);
		ItemTypeInfo.Add(9, string.Empty);
		ItemTypeInfo.Add(4, string.Empty);
		ItemTypeInfo.Add(5, string.Empty);
		ItemTypeInfo.Add(6, string.Empty);
		ItemTypeInfo.Add(10, string.Empty);
		ItemTypeInfo.Add(11, string.Empty);
		ItemTypeInfo.Add(12, string.Empty);
		ItemTypeInfo.Add(13, string.Empty);
		ItemTypeInfo.Add(14, string.Empty);
		ItemTypeInfo.Add(15, string.Empty);
		ItemTypeInfo.Add(16, string.Empty);
		ItemTypeInfo.Add(17, string.Empty);
		ItemTypeInfo.Add(18, string.Empty);
		ItemTypeInfo.Add(19, string.Empty);
		ItemTypeInfo.Add(20, string.Empty);
		ItemTypeInfo.Add(21, string.Empty);
		ItemTypeInfo.Add(22, string.Empty);
		ItemTypeInfo.Add(24, string.Empty);
		ItemTypeInfo.Add(25, string.Empty);
		ItemTypeInfo.Add(26, string.Empty);
		ItemTypeInfo.Add(27, string.Empty);
		
		// The (ushort) casts are required because the loop below unboxes these values as ushort;
		// an uncast literal would box an int and make that unboxing throw.
		LevelShowHotKey.Add("equipBtn", (ushort)1);
		LevelShowHotKey.Add("skillBtn", (ushort)12);
		LevelShowHotKey.Add("hireBtn", (ushort)9);
		LevelShowHotKey.Add("friendBtn", (ushort)5);
		LevelShowHotKey.Add("guildBtn", (ushort)17);
		LevelShowHotKey.Add("activityBtn", (ushort)7);
		LevelShowHotKey.Add("giftBtn", (ushort)15);
		
		// Only these seven levels have a message; a level with no entry gives null.
		LevelUpSysInfo.Add("3", "static.levelUp.info2");
		LevelUpSysInfo.Add("6", "static.levelUp.info3");
		LevelUpSysInfo.Add("11", "static.levelUp.info4");
		LevelUpSysInfo.Add("13", "static.levelUp.info5");
		LevelUpSysInfo.Add("15", "static.levelUp.info6");
		LevelUpSysInfo.Add("18", "static.levelUp.info7");
		LevelUpSysInfo.Add("21", "static.levelUp.info8");
		
		// Takes the maximum unlock level. With 1, 12, 9, 5, 17, 7 and 15 the result is 17, from
		// guildBtn.
		foreach (ushort level in LevelShowHotKey.Values)
		{
			// The strict < leaves the value as it is when it meets an equal level, and the start
			// value of 0 is kept if the table is empty.
			if (NeedCheckHotKeyLevel < level)
			{
				NeedCheckHotKeyLevel = level;
			}
		}
		
		// questBtn, rankBtn and bankBtn unlock at level 1, wantedBtn at 10 and shopBtn at 13.
		LevelShowBuilding.Add("questBtn", (ushort)1);
		LevelShowBuilding.Add("shopBtn", (ushort)13);
		LevelShowBuilding.Add("rankBtn", (ushort)1);
		LevelShowBuilding.Add("bankBtn", (ushort)1);
		LevelShowBuilding.Add("wantedBtn", (ushort)10);
		
		foreach (ushort level in LevelShowHotKey.Values)
		{
			if (NeedCheckBuildingLevel < level)
			{
				NeedCheckBuildingLevel = level;
			}
		}
		
		// Entries are keyed by quest task id, not level; the (byte) cast matches the byte unboxing
		// in the loop further down.
		QuestTaskShowBuilding.Add("dailyQuestBtn", (byte)14);
		QuestTaskShowBuilding.Add("arenaBtn", (byte)18);
		LevelShowBuilding.Add("challengeBtn", (ushort)2);
		LevelShowBuilding.Add("faneBtn", (ushort)13);
		
		// With task ids 14 and 18 the loop leaves NeedCheckQuestTaskId at 18.
		foreach (byte taskId in QuestTaskShowBuilding.Values)
		{
			if (NeedCheckQuestTaskId < taskId)
			{
				NeedCheckQuestTaskId = taskId;
			}
		}
		
		// Slots 0 and 1 open at 5, slot 2 at 10 and slot 3 at 20.
		ForgeUnlockLevel.Add(0, 5);
		ForgeUnlockLevel.Add(1, 5);
		ForgeUnlockLevel.Add(2, 10);
		ForgeUnlockLevel.Add(3, 20);
		
		// Slot 0 costs 0; the rest double from 10 to 20 to 40.
		ForgeUnlockPrice.Add(0, 0);
		ForgeUnlockPrice.Add(1, 10);
		ForgeUnlockPrice.Add(2, 20);
		ForgeUnlockPrice.Add(3, 40);
		
		// Example: a count of 10 maps to index 2; a count of 3 has no entry.
		ForgeNum2TimeIndex.Add(1, 0);
		ForgeNum2TimeIndex.Add(5, 1);
		ForgeNum2TimeIndex.Add(10, 2);
		ForgeNum2TimeIndex.Add(20, 3);
		
		// Only scenes 2 and 3 map to an item type here.
		SceneIdToRobType.Add(2, EN_ItemType.ItemKind_EP_Recovery_Rate);
		SceneIdToRobType.Add(3, EN_ItemType.ItemKind_HP_Recovery_Rate);
	}
	
	/// <summary>
	/// Builds an avatar index from gender and race: gender 1 gets even numbers and gender 0 gets
	/// odd numbers, so the two genders of one race sit next to each other.
	/// </summary>
	public static int GetRoleAvatar(byte gender, byte race)
	{
		int avatar = 0;
		// Any gender other than 0 or 1 skips both branches and returns 0 with no log.
		if (gender == 1)
		{
			// race is promoted to int before subtracting, so race 0 gives 2*(-1) = -2 rather than
			// wrapping; race 1 gives 0 and race 2 gives 2.
			avatar = 2 * (race - 1);
		}
		else if (gender == 0)
		{
			// race 1 gives 1, race 2 gives 3, and race 0 gives -1.
			avatar = 2 * race - 1;
		}
		// Only race 0 can make the value negative here, since larger races give results of 0 or
		// more.
		if (avatar < 0)
		{
			Debug.LogError("Gender and Race error: " + gender + ", " + race);
			// 0 is also the real index for gender 1 with race 1, so callers cannot tell this error
			// result apart from that avatar.
			return 0;
		}
		return avatar;
	}
	
	/// <summary>
	/// Equipment ids are 1 to 10000 inclusive, so both sentinels, 0 and uint.MaxValue, return
	/// false.
	/// </summary>
	public static bool IsEquip(uint itemId)
	{
		return itemId >= 1 && itemId <= 10000;
	}
	
	/// <summary>
	/// Accepts item ids: together the ranges cover 10001 to 21000 without a gap, plus the two
	/// single ids 50000 and 50001. Example: 20500 and 16001 return true, while 21001 and 10000
	/// return false.
	/// </summary>
	public static bool IsItem(uint itemId)
	{
		return (itemId >= 10001 && itemId <= 20000)
			|| (itemId >= 17501 && itemId <= 18000)
			|| (itemId >= 20001 && itemId <= 20500)
			|| (itemId >= 20501 && itemId <= 21000)
			|| itemId == 50000
			|| itemId == 50001;
	}
	
	/// <summary>
	/// Accepts only ids in 10001 to 20000, minus the two special items. 17501 to 18000 already
	/// falls inside that span, so the second test never widens it.
	/// </summary>
	public static bool IsOrdinaryItem(uint itemId)
	{
		if ((itemId >= 10001 && itemId <= 20000) || (itemId >= 17501 && itemId <= 18000))
		{
			// Reads the static HORN_ITEMID and WANTED_ITEMID at call time, so reassigning either
			// field changes which ids count as ordinary.
			if (itemId == HORN_ITEMID)
			{
				return false;
			}
			if (itemId == WANTED_ITEMID)
			{
				return false;
			}
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Quality 1 to 5 maps to brown, green, blue, purple and golden.
	/// </summary>
	public static Color GetColorByQuality(int quality)
	{
		switch (quality)
		{
		case 1:
			return EQ_BROWN;
		case 2:
			return EQ_GREEN;
		case 3:
			return EQ_BLUE;
		case 4:
			return EQ_PURPLE;
		case 5:
			return EQ_GOLDEN;
		// Any other quality, including 0, negative numbers and 6 or more, gets the same brown as
		// quality 1, so the colour alone cannot show that a quality was out of range.
		default:
			return EQ_BROWN;
		}
	}
}
