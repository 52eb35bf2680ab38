/// <summary>
/// Holds compile-time integer codes and limits shared by the protocol: role property codes (RP_),
/// other per-role variable codes (RV_), capacity and buffer sizes, paging sizes, and enumerations
/// for chat, notification, platform, guild and activity kinds. The class has no state or methods.
/// Every member is a const int, so the compiler copies each value into the code that reads it, and
/// assemblies that reference it must be rebuilt after any value changes. Values are unique only
/// within a prefix group: 1 appears as RP_HP, CHAT_TYPE_PRIVATE, NTF_SYSTEM_NOTICE and others.
/// Declaration order does not follow numeric order, so position says nothing about sequence.
/// </summary>
public class HeadProtoConst
{
	/// <summary>
	/// Every RP_ code here lies between 1 and 234, so all stay at or below this bound of 255, which
	/// also fits in one unsigned byte.
	/// </summary>
	public const int RP_MAX = 255;

	public const int RP_Level = 100;

	public const int RP_Gender = 11;

	public const int RP_Gold = 101;

	public const int RP_Money = 102;

	public const int RP_Force = 103;

	public const int RP_Exp = 104;

	public const int RP_Wins = 106;

	public const int RP_Lose = 107;

	public const int RP_Race = 10;

	/// <summary>
	/// Pools use grouped codes for current value, maximum and timestamp: HP takes 1, 2, 3 and SP
	/// takes 4, 5, 6. EP takes 7 and 8, but its timestamp is 9 and is declared further down.
	/// </summary>
	public const int RP_HP = 1;

	public const int RP_HP_MAX = 2;

	public const int RP_HP_TIMESTAMP = 3;

	public const int RP_SP = 4;

	public const int RP_SP_MAX = 5;

	public const int RP_SP_TIMESTAMP = 6;

	public const int RP_EP = 7;

	public const int RP_EP_MAX = 8;

	/// <summary>
	/// Recovery data uses consecutive pairs of rate then end timestamp: SP 70/71, EP 72/73, HP
	/// 74/75. The declarations interleave them, so check the number, not the position, when adding
	/// a code.
	/// </summary>
	public const int RP_SP_EndTimeStamp = 71;

	public const int RP_EP_EndTimeStamp = 73;

	public const int RP_HP_EndTimeStamp = 75;

	public const int RP_SP_RecoverRate = 70;

	public const int RP_EP_RecoverRate = 72;

	public const int RP_HP_RecoverRate = 74;

	public const int RP_EP_TIMESTAMP = 9;

	public const int RP_DEPOSIT = 52;

	public const int RP_MAX_DEPOSIT = 51;

	public const int RP_LeftPoints = 50;

	public const int RP_GuildId = 220;

	public const int RP_MasterId = 113;

	public const int RP_PROPAP = 200;

	public const int RP_PROPDP = 201;

	public const int RP_MercenaryAP = 202;

	public const int RP_MercenaryDP = 203;

	/// <summary>
	/// EQUIPDP (205) is declared before EQUIPAP (204). The AP/DP pairs run 200/201, 202/203 and
	/// 204/205, with AP always on the even code.
	/// </summary>
	public const int RP_EQUIPDP = 205;

	public const int RP_EQUIPAP = 204;

	public const int RP_SkillContinue = 218;

	public const int RP_SkillFeedback = 217;

	public const int RP_SkillEnthusiasm = 216;

	public const int RP_SkillAbsorb = 215;

	public const int RP_SkillHemophagia = 214;

	/// <summary>
	/// Skill codes fill 210 to 219 and guild codes take 206 to 209. Every value from 200 through
	/// 234 is already taken by some RP_ constant.
	/// </summary>
	public const int RP_SkillAntiAP = 210;

	public const int RP_SkillAntiDP = 211;

	public const int RP_SkillAPRate = 212;

	public const int RP_SkillDPRate = 213;

	public const int RP_SkillDamageAvoid = 219;

	public const int RP_GuildMiss = 209;

	public const int RP_GuildDPRate = 207;

	public const int RP_GuildAPRate = 206;

	public const int RP_GuildCritical = 208;

	public const int RP_Quest_TaskId = 60;

	public const int RP_Quest_TaskParm = 61;

	public const int RP_Daily_TaskCount = 62;

	public const int RP_Daily_MaxTaskCount = 63;

	public const int RP_WantedCount = 115;

	public const int RP_DailyIssueWantedCount = 116;

	public const int RP_DailyBeWantedCount = 117;

	public const int RP_MaxHireCnt = 110;

	public const int RP_LastHireTime = 111;

	public const int RP_HirePrice = 112;

	public const int RP_NextDailyResetTime = 114;

	public const int RP_ContinueLoginCount = 118;

	public const int RP_NextDailyTargetResetTime = 226;

	public const int RP_EPRefillCount = 227;

	public const int RP_Glory = 224;

	public const int RP_DailyGlory = 225;

	public const int RP_ExpRate = 221;

	public const int RP_ExpEndTimeStamp = 222;

	public const int RP_AdditionalPoints = 223;

	public const int RP_DailyExpStage = 228;

	public const int RP_DailyExpTimeStamp = 229;

	public const int RP_RecommanderId = 230;

	public const int RP_RecommandCount = 231;

	public const int RP_BuyGoldCount = 232;

	public const int RP_BuyPointsTimes = 234;

	public const int RP_Flag = 233;

	public const int MAX_USER_COUNT = 30000;

	/// <summary>
	/// Equals RV_END (10000), the upper bound of the RV_ range.
	/// </summary>
	public const int MAX_OTHER_VARIBLES_COUNT = 10000;

	/// <summary>
	/// Blob sizes grow 256, 1024, 4096, 8192 and then 81920, which is 80 × 1024, ten times the big
	/// size.
	/// </summary>
	public const int DB_BLOB_TINY_SIZE = 256;

	public const int DB_BLOB_SMALL_SIZE = 1024;

	public const int DB_BLOB_MIDDLE_SIZE = 4096;

	public const int DB_BLOB_BIG_SIZE = 8192;

	public const int DB_BLOB_HUGE_SIZE = 81920;

	public const int MAX_GUILD_COUNT = 10000;

	public const int MAX_GUILD_MEM_COUNT = 1024;

	public const int MAX_GUILD_TASK_COUNT = 10;

	public const int MAX_GUILD_TASK_CD_COUNT = 32;

	public const int MAX_OFFLINE_NTF_SIZE = 2048;

	/// <summary>
	/// 2097152 equals 2 × 1024 × 1024.
	/// </summary>
	public const int MAX_SVRPACKET_SIZE = 2097152;

	public const int MAX_CHATPACKET_SIZE = 1024;

	public const int MAX_FOLLOWS_COUNT = 2000;

	public const int MAX_FOLLOWERS_COUNT = 10000;

	public const int MAX_INFO_LEN = 1024;

	public const int MAX_POST_LEN = 1024;

	public const int MAX_CHAT_MSG_SIZE = 1024;

	public const int WORLD_CHAT_MSG_RESERVE_COUNT = 99;

	public const int ROLE_NAME_LEN = 32;

	public const int GUILD_NAME_LEN = 32;

	public const int IMAGE_URL_LEN = 256;

	public const int LOGIN_ROLE_LIST_SIZE = 256;

	public const int MAX_SEARCH_COUNT = 50;

	public const int MAX_BADGE_COUNT = 20;

	public const int BADGE_PART_COUNT = 4;

	/// <summary>
	/// Codes 1, 2 and 3 mean add, delete and set. These are the same numbers as the PROP_SETTYPE
	/// add, decrease and set codes below.
	/// </summary>
	public const int DATA_CHANGETYPE_ADD = 1;

	public const int DATA_CHANGETYPE_DEL = 2;

	public const int DATA_CHANGETYPE_SET = 3;

	public const int MAX_EQUIP_COUNT = 1024;

	public const int MAX_ITEM_COUNT = 1024;

	public const int MAX_TASK_COUNT = 1024;

	public const int MAX_DAILY_TARGET_COUNT = 32;

	public const int MAX_SNATCH_PLACE_COUNT = 100;

	public const int MAX_ARENA_COUNT = 20;

	public const int MAX_GUILD_JION_APPLY_COUNT = 200;

	public const int MAX_GUILD_LOG_COUNT = 1024;

	public const int MAX_SKILL_COUNT = 255;

	public const int MAX_GUILD_BULLETIN_COUNT = 500;

	public const int MAX_SKILL_SEQUENCE_COUNT = 16;

	public const int SKILL_SEQUENCE_LEN = 256;

	public const int MAX_SINGLE_IDENTITY_LIST_SIZE = 100;

	/// <summary>
	/// Chat types run 1 through 7 with no gaps.
	/// </summary>
	public const int CHAT_TYPE_PRIVATE = 1;

	public const int CHAT_TYPE_WORLD = 2;

	public const int CHAT_TYPE_GUILD = 3;

	public const int CHAT_TYPE_SYSTEM = 4;

	public const int CHAT_TYPE_GM = 5;

	public const int CHAT_TYPE_ARENAMSG = 6;

	public const int CHAT_TYPE_GUILD_NOTIFY = 7;

	public const int PK_PLAYER_LEVEL_LIMIT = 5;

	public const int PLAYER_CRITICAL_HP = 20;

	public const int RANK_PAGE_SIZE = 10;

	public const int PLAYERS_PER_PAGE = 8;

	/// <summary>
	/// -1 is the only negative constant in the class.
	/// </summary>
	public const int INVALID_PLAYER_LIST_CURSOR = -1;

	/// <summary>
	/// MAX_MERCENARYS_COUNT and MAX_MERCENARY_COUNT are separate constants that both hold 100. With
	/// MERCENARYS_PER_REQ at 8, covering 100 entries takes 13 requests, and the last one carries 4.
	/// </summary>
	public const int MAX_MERCENARYS_COUNT = 100;

	public const int MERCENARYS_PER_REQ = 8;

	public const int MAX_MERCENARY_COUNT = 100;

	public const int MAX_WANTED_COUNT = 500;

	public const int WORLD_BOSS_RANK_PAGE_SIZE = 5;

	public const int GUILD_TITLE_COMMON = 0;

	public const int GUILD_TITLE_VP = 1;

	public const int GUILD_TITLE_PRESENT = 2;

	public const int ACTION_TYPE_NONE = 0;

	public const int ACTION_TYPE_ATTACK = 1;

	public const int ACTION_TYPE_BLESSING = 2;

	/// <summary>
	/// Notification codes run 1 through 26 with no gaps, so the next free value is 27.
	/// </summary>
	public const int NTF_SYSTEM_NOTICE = 1;

	public const int NTF_FIGHT_ATTACK = 2;

	public const int NTF_FRIEND_APPLY = 3;

	public const int NTF_FRIEND_REMOVE = 4;

	public const int NTF_MERCENARY_BEFIRED = 5;

	public const int NTF_MERCENARY_BEHIRED = 6;

	public const int NTF_MERCENARY_BEBOUGHT = 7;

	public const int NTF_GIFT_RECV = 8;

	public const int NTF_ARENA_BEWINNER = 9;

	public const int NTF_ARENA_LOSE = 10;

	public const int NTF_ARENA_KEEP_SUCC = 11;

	public const int NTF_ARENA_FIGHT_SUCC = 12;

	public const int NTF_WANTED_BEKILLED = 13;

	public const int NTF_WANTED_BEISSUED = 14;

	public const int NTF_GUILD_APPLY = 15;

	public const int NTF_GUILD_APPROVE = 16;

	public const int NTF_GUILD_DENY = 17;

	public const int NTF_GUILD_PROMOTE = 18;

	public const int NTF_GUILD_DEMOTE = 19;

	public const int NTF_GUILD_KICK = 20;

	public const int NTF_GUILD_TASK = 21;

	public const int NTF_GUILD_LEAVE = 22;

	public const int NTF_GUILD_BOSSBOOST = 23;

	public const int NTF_EXP_SNATCHPLACE_FIGHT = 24;

	public const int NTF_EXP_SNATCHPLACE_HP_LOW = 25;

	public const int NTF_EXP_SNATCHPLACE_LEAVE = 26;

	/// <summary>
	/// RV_ codes lie strictly between RV_BEGIN (0) and RV_END (10000). Values 1 to 10 are all used,
	/// though ClearCDCount and RemainCount are declared out of numeric order.
	/// </summary>
	public const int RV_BEGIN = 0;

	public const int RV_GumblingRemainCount = 1;

	public const int RV_GumblingTimestamp = 2;

	public const int RV_GumblingStatus = 3;

	public const int RV_GumblingDailyResetTime = 5;

	public const int RV_GumblingClearCDCount = 4;

	public const int RV_AdvancedGumblingTimestamp = 7;

	public const int RV_AdvancedGumblingRemainCount = 6;

	public const int RV_AdvancedGumblingStatus = 8;

	public const int RV_AdvancedGumblingDailyResetTime = 10;

	public const int RV_AdvancedGumblingClearCDCount = 9;

	public const int RV_END = 10000;

	public const int REQUEST_OTHERDATA_TYPE_MERCENARY_QUERY = 2;

	public const int REQUEST_OTHERDATA_TYPE_FIGHT_NORMAL = 3;

	public const int REQUEST_OTHERDATA_TYPE_FIGHT_WANTED = 4;

	public const int REQUEST_OTHERDATA_TYPE_FIGHT_ARENA = 5;

	public const int PROP_SETTYPE_ADD = 1;

	public const int PROP_SETTYPE_DEC = 2;

	public const int PROP_SETTYPE_SET = 3;

	public const int EQUIP_BUILD_SLOT_STATE_FREE = 1;

	public const int EQUIP_BUILD_SLOT_STATE_BUILDING = 2;

	public const int ACTIVITY_RANK_TYPE_GUILD = 1;

	public const int ACTIVITY_RANK_TYPE_PERSONAL = 2;

	public const int AWARD_TYPE_WORLD_BOSS_RANK = 1;

	public const int AWARD_TYPE_SECOND_GUILD_WAR = 2;

	/// <summary>
	/// Activity types mix ranges: the two boss activities use 90000 and 90001, while the second
	/// guild war uses 1.
	/// </summary>
	public const int ACTIVITY_TYPE_GUILD_BOSS = 90000;

	public const int ACTIVITY_TYPE_WORLD_BOSS = 90001;

	public const int ACTIVITY_TYPE_SECOND_GUILD_WAR = 1;

	public const int ACTIVITY_LOG_MAX_COUNT = 100;

	/// <summary>
	/// Platform types run 0 through 11, with 0 as the test platform.
	/// </summary>
	public const int PLATFORM_TYPE_TEST = 0;

	public const int PLATFORM_TYPE_APPSTORE = 1;

	public const int PLATFORM_TYPE_91 = 2;

	public const int PLATFORM_TYPE_FAST = 3;

	public const int PLATFORM_TYPE_FACEBOOK = 4;

	public const int PLATFORM_TYPE_TWITTER = 5;

	public const int PLATFORM_TYPE_QQ = 6;

	public const int PLATFORM_TYPE_DJ = 7;

	public const int PLATFORM_TYPE_GF = 8;

	public const int PLATFORM_TYPE_UC = 9;

	public const int PLATFORM_TYPE_PP = 10;

	public const int PLATFORM_TYPE_QQHALL = 11;

	/// <summary>
	/// Bind flags are distinct powers of two, each on its own bit, so several fit in one integer.
	/// For example, 1 | 8 gives 9, and value &amp; 8 isolates the flag worth 8.
	/// </summary>
	public const int BIND_FLAG_FAST = 1;

	public const int BIND_FLAG_FACEBOOK = 2;

	public const int BIND_FLAG_TWITTER = 4;

	public const int BIND_FLAG_QQ = 8;

	public const int RANK_PAGE_MAX_COUNT = 20;

	public const int GUILD_COUNT_PER_PAGE = 32;

	/// <summary>
	/// At 10 entries per request, a full guild log of 50 entries takes 5 requests.
	/// </summary>
	public const int GUILD_LOG_SIZE = 50;

	public const int GUILD_LOG_COUNT_PERREQ = 10;

	public const int ARENA_LOG_SIZE = 50;

	public const int MAX_PLAYER_LEVEL = 500;

	/// <summary>
	/// This limit (1000) and MAX_GUILD_MEM_COUNT (1024) above are two separate constants, so
	/// changing one leaves the other as it is.
	/// </summary>
	public const int MAX_GUILD_MEMBERS_COUNT = 1000;

	public const int ARENA_LOG_DEFEAT = 1;

	public const int ARENA_LOG_DEFEND = 2;

	public const int ARENA_LOG_KEEPSUCCESS = 3;

	public const int BILLBOARD_SIZE = 500;

	public const int GUILD_LOG_DO_COUNT = 1;

	public const int GUILD_LOG_BUY_TASK = 2;

	public const int GUILD_LOG_BOSS_REFRESH = 3;

	public const int GUILD_LOG_DO_BOSS = 4;

	public const int GUILD_LOG_BOSS_KILLED = 5;

	public const int GUILD_LOG_COMPLETE_TASK = 6;

	public const int GUILD_TASK_TYPE_NORMAL = 0;

	public const int GUILD_TASK_TYPE_BOSS = 1;

	public const int GUILD_TASK_TYPE_BUY = 2;

	public const int GUILD_FIGHT_BATTLE_LOG_SIZE = 20;

	public const int GUILD_FIGHT_BATTLE_PLAYER_RANK_PAGE_SIZE = 20;

	/// <summary>
	/// Battle log kinds run 1 through 4: register, revive, kill and wins.
	/// </summary>
	public const int GUILD_FIGHT_BATTLE_LOG_REGISTER = 1;

	public const int GUILD_FIGHT_BATTLE_LOG_REVIVE = 2;

	public const int GUILD_FIGHT_BATTLE_LOG_KILL = 3;

	public const int GUILD_FIGHT_BATTLE_LOG_WINS = 4;

	public const int GUILD_RES_SNATCH_PLACE_TYPE = 100016;
}
