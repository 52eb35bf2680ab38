// Message classes of the protocol that the codecs in CliProto*.cs / HeadProto.cs encode and decode.
// Fields in wire order with the widths the codecs use; arrays have the sizes the codecs loop to.

public class CG_ACTIVITY_PLAYER_ENTER_REQ
{
    /// <summary>
    /// dwActivityType is the first field of every CG_ACTIVITY_ request and every GC_ACTIVITY_ reply
    /// in this file.
    /// </summary>
    public uint dwActivityType;
}

public class CG_ACTIVITY_PLAYER_UNREGISTER_REQ
{
    public uint dwActivityType;
}

public class CG_ACTIVITY_RANK_REQ
{
    public uint dwActivityType;
    public uint dwRankType;
    public uint dwPageIndex;
}

public class CG_ACTIVITY_STATE_REQ
{
    public uint dwActivityType;
}

/// <summary>
/// This class has no fields, so its body is empty. In ISocket's framing such a message is the
/// 4-byte header alone, with 4 in its length field.
/// </summary>
public class CG_ADD_MAX_MERCENARY_REQ
{
}

/// <summary>
/// wCursor is a ushort, so it ranges over 0–65535. The same field leads CG_CRIMINAL_RANK_REQ,
/// CG_FIGHT_PLAYER_LIST_REQ, CG_GOLD_RANK_REQ, GC_APDP_RANK_ACK and GC_TOUGH_RANK_ACK.
/// </summary>
public class CG_APDP_RANK_REQ
{
    public ushort wCursor;
}

/// <summary>
/// Taking the field widths, the body is 4 + 4 + 8 = 16 bytes, which gives a 20-byte frame under
/// ISocket's 4-byte header.
/// </summary>
public class CG_ARENA_CHALLENGE_REQ
{
    public uint dwArenaId;
    public uint dwWinnerId;
    public ulong qwEntryFee;
}

public class CG_BADGE_REQ
{
    public uint dwBadgePart;
}

public class CG_BIND_ACCOUNT_REQ
{
    public byte byPlatform;
    /// <summary>
    /// The array is created zero-filled at 100 bytes, the same width as szPlatformId in
    /// GC_UNBIND_ACCOUNT_ACK. Any bytes not written stay zero.
    /// </summary>
    public byte[] szPlatformId = new byte[100];
}

public class CG_BUY_ITEM_REQ
{
    public uint dwTemplateId;
    public uint dwCount;
}

public class CG_CHECK_PURCHASE_ORDER_REQ
{
    public byte[] szOrderSeq = new byte[32];
}

public class CG_CREATE_GUILD_REQ
{
    /// <summary>
    /// It is 32 bytes, the same width as the role name in CG_CREATE_REQ and the guild name in
    /// CG_GUILD_RENAME_REQ and GC_GUILD_RENAME_ACK.
    /// </summary>
    public byte[] szName = new byte[32];
}

/// <summary>
/// The body is 1 + 1 + 32 + 256 = 290 bytes, and the framed message is 294.
/// </summary>
public class CG_CREATE_REQ
{
    public byte byGender;
    public byte byRace;
    public byte[] szName = new byte[32];
    public byte[] szImage = new byte[256];
}

public class CG_CRIMINAL_RANK_REQ
{
    public ushort wCursor;
}

public class CG_EQUIP_SLOT_BUILD_EQUIP_REQ
{
    public byte byPosition;
    public uint dwEquipId;
    public ushort wNum;
}

public class CG_FIGHT_PLAYER_LIST_REQ
{
    public ushort wCursor;
}

public class CG_FIGHT_REQ
{
    public uint dwTargetId;
    public byte byType;
}

public class CG_GLORY_BUY_REQ
{
    public uint dwItemId;
}

public class CG_GOLD_RANK_REQ
{
    public ushort wCursor;
}

public class CG_GUILD_BOSS_BOOST_REQ
{
    public uint dwGuildId;
}

public class CG_GUILD_BUY_TASK_REQ
{
    public uint dwGuildId;
    public byte byPosition;
}

public class CG_GUILD_DESPOSE_REQ
{
    public uint dwGuildId;
}

public class CG_GUILD_DISPLAYINFO_REQ
{
    public uint dwTargetId;
    public uint dwGuildId;
}

public class CG_GUILD_FIGHT_BATTLE_LOG_REQ
{
    public uint dwTimeStamp;
    public uint dwSeq;
}

public class CG_GUILD_FIGHT_BATTLE_STATE_REQ
{
}

public class CG_GUILD_GET_BOSS_BOOST_RATE_REQ
{
    public uint dwGuildId;
}

public class CG_GUILD_JOIN_DENY
{
    public uint dwGuildId;
    public uint dwRoleId;
}

public class CG_GUILD_KICK_MEM
{
    public uint dwGuildId;
    public uint dwRoleId;
}

/// <summary>
/// The body is 4 + 1024 = 1028 bytes and the frame 1032, well within the 65535 total that
/// ISocket.Send accepts.
/// </summary>
public class CG_GUILD_MANAGER_NTF_REQ
{
    public uint dwGuildId;
    public byte[] szMsg = new byte[1024];
}

public class CG_GUILD_MEMBER_REQ
{
    public uint dwGuildId;
}

public class CG_GUILD_MOD_BULLETIN_REQ
{
    public uint dwGuildId;
    public SGuildBulletin stBulletin;
}

public class CG_GUILD_MOD_ICON_REQ
{
    public uint dwGuildId;
    public byte[] szIcon = new byte[256];
}

public class CG_GUILD_RENAME_REQ
{
    public uint dwGuildId;
    public byte[] szName = new byte[32];
}

public class CG_GUILD_TASK_LIST_REQ
{
    public uint dwGuildId;
}

public class CG_GUILD_TRANSFER_REQ
{
    public uint dwTargetId;
}

public class CG_GUMBLING_ADVANCED_ROLL_REQ
{
    public ulong qwBetAmount;
    /// <summary>
    /// nMultiples is a signed int, unlike the unsigned bet amount beside it.
    /// </summary>
    public int nMultiples;
}

public class CG_GUMBLING_GET_ITEM_REQ
{
}

/// <summary>
/// The body is one 4-byte field, so the frame is 8 bytes.
/// </summary>
public class CG_HEARTBEAT
{
    public uint dwIndex;
}

public class CG_INC_MAX_DEPOSIT_REQ
{
}

public class CG_ITEM_USE_REQ
{
    public uint dwTemplateId;
}

public class CG_LOGIN_CHOOSE_ROLE_REQ
{
    public uint dwRoleId;
}

/// <summary>
/// It has the same two fields, in the same order, as GC_LOGOUT_ACK.
/// </summary>
public class CG_LOGOUT_REQ
{
    public uint dwErrCode;
    public byte byType;
}

public class CG_MERCENARYS_MY_LIST_REQ
{
}

public class CG_MERCENARY_FIRE_REQ
{
    public uint dwRoleId;
}

public class CG_MERCENARY_LIST_REQ
{
    public ulong qwLowPrice;
    public ulong qwHighPrice;
}

public class CG_PLAYER_AWARD_REQ
{
    public uint dwAwardType;
}

public class CG_QUERY_PLAYER_INFO_REQ
{
    public byte byType;
    public uint dwTargetId;
}

public class CG_QUICK_REFILL_REQ
{
    public byte byType;
}

public class CG_REG_DEVICE_TOKEN
{
    public byte[] szDeviceToken = new byte[128];
}

public class CG_SELF_GUILDID_REQ
{
}

public class CG_SELL_ITEM_REQ
{
    /// <summary>
    /// The body is three 4-byte fields, 12 bytes in all.
    /// </summary>
    public uint dwErrCode;
    public uint dwTemplateId;
    public uint dwCount;
}

public class CG_SEND_GIFT_REQ
{
    public uint dwTargetId;
    public uint dwItemId;
    public uint dwCount;
}

public class CG_SNATCH_PLACE_LEAVE_REQ
{
    public uint dwRoleId;
    public uint dwBuffType;
    public uint dwPlaceId;
}

public class CG_WORLD_BOSS_FIGHT_REQ
{
    public uint dwUseMoney;
}

public class CG_WORLD_BOSS_RANK_REQ
{
    public uint dwPage;
}

public class GC_ACTIVITY_PLAYER_ATTACK_ACK
{
    public uint dwActivityType;
    public uint dwErrorCode;
    public uint dwTargetType;
    public uint dwTargetID;
    public uint dwTargetMaxHP;
    /// <summary>
    /// nTargetHurt is signed among unsigned fields, so it can carry a negative value.
    /// </summary>
    public int nTargetHurt;
    public uint dwTargetHP;
    public uint dwSelfSP;
    public uint dwUseMoney;
    /// <summary>
    /// SFightProcedure is also the last field of GC_ARENA_CHALLENGE_ACK, GC_KILL_WANTED_ACK and
    /// GC_SNATCH_PLACE_PK_ACK. None of these fields is given an initializer here.
    /// </summary>
    public SFightProcedure stFightProcedure;
    public uint dwCooldown;
    public uint dwDropItemID;
    public uint dwDropItemNum;
}

public class GC_ACTIVITY_PLAYER_ENTER_ACK
{
    public uint dwActivityType;
    public uint dwErrorCode;
    public uint dwLeftTime;
}

public class GC_ACTIVITY_PLAYER_RANK_ACK
{
    public uint dwActivityType;
    public uint dwTotalPlayersNum;
    public uint dwPagePlayersNum;
    public uint dwRank;
    public uint dwPageIndex;
    public uint dwMyPageIndex;
    /// <summary>
    /// One page has room for 20 rows.
    /// </summary>
    public GUILD_WAR_PLAYER_RANK_INFO[] stPagePlayersInfo = new GUILD_WAR_PLAYER_RANK_INFO[20];
}

public class GC_ACTIVITY_PLAYER_REGISTER_ACK
{
    public uint dwActivityType;
    public uint dwErrCode;
}

public class GC_ACTIVITY_PLAYER_UNREGISTER_ACK
{
    public uint dwActivityType;
    public uint dwErrCode;
}

public class GC_ADD_DAILY_MAX_TASK_COUNT_ACK
{
    public uint dwErrCode;
    public ushort wDailyMaxTaskCount;
}

/// <summary>
/// It has the same field layout as GC_TOUGH_RANK_ACK and differs only in the element type of
/// stpage. Both pages hold 10 slots, and both counts are bytes.
/// </summary>
public class GC_APDP_RANK_ACK
{
    public ushort wCursor;
    public ushort wTotal;
    public byte byCount;
    public byte byPageSize;
    public ushort wMyRank;
    public SAPDPBoardItem[] stpage = new SAPDPBoardItem[10];
}

public class GC_ARENA_CHALLENGE_ACK
{
    public uint dwErrCode;
    public byte byWin;
    public uint dwOldWinnerId;
    public ulong qwAward;
    public SFightProcedure stFightProcedure;
}

public class GC_ARENA_IDENTITY_PLAYER_LIST_ACK
{
    /// <summary>
    /// byCount is a single byte beside a 100-slot list.
    /// </summary>
    public byte byCount;
    public SArenaIdentityListItem[] stList = new SArenaIdentityListItem[100];
}

public class GC_ARENA_LOG_ACK
{
    public uint dwErrCode;
    public byte byCount;
    public SArenaLogItem[] stLogs = new SArenaLogItem[50];
}

public class GC_ARENA_NTF
{
    public uint dwErrCode;
    public byte byWin;
}

public class GC_BUY_ITEM_ACK
{
    public uint dwErrCode;
    public uint dwTemplateId;
    public uint dwUnbindedCount;
    public uint dwBindedCount;
    public uint dwGold;
}

public class GC_BUY_POINTS_ACK
{
    public uint dwErrCode;
}

public class GC_CMDNTF_PACKET
{
    public NTF_PACKET stntf;
}

public class GC_COMPOSE_EQUIP_ACK
{
    public uint dwErrCode;
    public uint dwOrgEquipId;
    public uint dwOrgEquipUnbindedCount;
    public uint dwOrgEquipBindedCount;
    public uint dwEquipId;
    public uint dwEquipUnbindedCount;
    public uint dwEquipBindedCount;
}

public class GC_CREATE_GUILD_ACK
{
    public uint dwErrCode;
}

public class GC_DAILY_TASK_BUY_ACK
{
    public uint dwErrCode;
    public uint dwTaskId;
}

public class GC_DO_FB_ACK
{
    public uint dwErrCode;
    public uint dwType;
    public uint dwMonsterId;
    /// <summary>
    /// SFBRefreshBossAckParam and SFBMonsterDieAckParam are classes declared at the end of this
    /// file. These fields have no initializer, so they stay null until they are set.
    /// </summary>
    public SFBRefreshBossAckParam stNewBossParam;
    public SFBAttackBossAckParam stAttackBossParam;
    public SFBMonsterDieAckParam stBossDieParam;
}

public class GC_EQUIP_SLOT_BUILD_ACCELERATE_ACK
{
    public uint dwErrCode;
    public byte byPosition;
}

public class GC_EQUIP_SLOT_UNLOCK
{
    public uint dwErrCode;
    public byte byPosition;
}

public class GC_FREE_EP_REFILL_ACK
{
    public uint dwErrCode;
}

public class GC_GET_DAILY_TARGET_AWARD_ACK
{
    public uint dwErrCode;
    public uint dwTargetId;
    public uint dwItemId;
    public uint dwCount;
}

public class GC_GET_DAILY_TARGET_LIST_ACK
{
    /// <summary>
    /// This count is a uint, and the list beside it has 32 slots.
    /// </summary>
    public uint dwCount;
    public DailyTargetInfo[] stList = new DailyTargetInfo[32];
}

public class GC_GIFT_CODE_AWARD_ACK
{
    public uint dwErrCode;
    public uint dwCount;
    public GIFT_CODE_AWARD[] stAwards = new GIFT_CODE_AWARD[10];
}

public class GC_GLORY_BUY_ACK
{
    public uint dwErrCode;
    public uint dwItemId;
    public uint dwUnbindedCount;
    public uint dwBindedCount;
}

public class GC_GM_ROLE_PROP_ACK
{
    public uint dwRoleId;
    /// <summary>
    /// RoleProp is also carried, after RoleInfo, by GC_ROLEDATA_ACK.
    /// </summary>
    public RoleProp stRrop;
}

public class GC_GUILD_BOSS_BOOST_ACK
{
    public uint dwErrCode;
    public uint dwGuildId;
    public uint dwBossBoostRate;
    public uint dwRate;
    public uint dwMoney;
}

public class GC_GUILD_DESPOSE_ACK
{
    public uint dwErrCode;
    public uint dwGuildId;
}

public class GC_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_ACK
{
    public uint dwGuildId;
    public uint dwBeginTimeStamp;
    public uint dwNowTimeStamp;
}

public class GC_GUILD_FIGHT_BATTLE_LOG_ACK
{
    public uint dwCount;
    public SGuildFightBattleLog[] stLogs = new SGuildFightBattleLog[20];
}

public class GC_GUILD_FIGHT_BATTLE_STATE_ACK
{
    public byte byIsOpen;
    public uint dwLeftTime;
    public byte byIsWarrior;
    public uint dwHP;
    public uint dwHPMax;
    public uint dwGuildId;
    public uint dwGuildCredit;
    public uint dwReviveLeftTime;
    public uint dwRate;
}

public class GC_GUILD_JOIN_APPROVE_ACK
{
    public uint dwErrCode;
    public uint dwGuildId;
    public uint dwRoleId;
    public uint dwTime;
}

public class GC_GUILD_KICK_NTF
{
    public uint dwGuildId;
}

public class GC_GUILD_LEAVE_ACK
{
    public uint dwErrCode;
    public uint dwGuildId;
}

public class GC_GUILD_MEMBER_ACK
{
    public uint dwErrCode;
    public uint dwGuildId;
    public SDBGuildMemberInfo stMembers;
}

public class GC_GUILD_MOD_BULLETIN_ACK
{
    public uint dwErrCode;
    public uint dwGuildId;
    public SGuildBulletin stBulletin;
}

public class GC_GUILD_MOD_MEM_TITLE_ACK
{
    public uint dwErrCode;
    public uint dwGuildId;
    public uint dwRoleId;
    public byte byTitle;
}

public class GC_GUILD_QUEST_TASK_DO_ACK
{
    public uint dwErrCode;
    public uint dwGuildId;
    public uint dwTaskId;
    public uint dwTaskParm;
    public ushort wItemCount;
    public byte byWin;
    /// <summary>
    /// nMonsterHPLose and nSelfHPLose are signed, unlike the other counters in this reply, so they
    /// can hold negative values.
    /// </summary>
    public int nMonsterHPLose;
    public int nSelfHPLose;
    public uint dwExpGot;
    public uint dwGoldGot;
    public uint dwItemGot;
    public byte bySelfCritical;
    public byte byMonsterCritical;
    public byte bySelfMiss;
    public byte byMonsterMiss;
    public byte byMonsterCounter;
}

public class GC_GUILD_RENAME_ACK
{
    public uint dwErrCode;
    public uint dwGuildId;
    /// <summary>
    /// The width matches szName in CG_GUILD_RENAME_REQ: 32 bytes.
    /// </summary>
    public byte[] szName = new byte[32];
}

public class GC_GUILD_WAR_LOG_ACK
{
    /// <summary>
    /// It is declared before dwLogCount, so in wire order the 100-slot log array comes ahead of its
    /// count and of dwActionType.
    /// </summary>
    public GUILD_WAR_LOG_INFO[] stGuildWarLogs = new GUILD_WAR_LOG_INFO[100];
    public uint dwLogCount;
    public uint dwActionType;
}

public class GC_GUMBLING_ADVANCED_CLEAR_CD_ACK
{
    public uint dwErrCode;
}

public class GC_GUMBLING_GET_ITEM_ACK
{
    public uint dwErrCode;
    public uint dwItemId;
    public uint dwCount;
    public uint dwBindedCount;
    public uint dwUnbindedCount;
}

public class GC_GUMBLING_ROLL_ACK
{
    public uint dwErrCode;
    public uint dwResult;
}

public class GC_GUMBLING_STATE_ACK
{
    public uint dwLeftCDTime;
    public uint dwLeftCount;
    public uint dwStatus;
    public uint dwClearCDTimes;
    public uint dwCanClearCD;
    public uint dwClearCDPrice;
}

public class GC_INC_MAX_DEPOSIT_ACK
{
    /// <summary>
    /// This reply names its error field dwError, where most replies here use dwErrCode.
    /// </summary>
    public uint dwError;
    public ulong qwMaxDeposit;
}

public class GC_ISSUE_WANTED_ACK
{
    public uint dwErrCode;
    public uint dwWantedRoleId;
}

public class GC_ITEM_USE_ACK
{
    public uint dwErrCode;
    public uint dwTemplateId;
    public uint dwUnbindedCount;
    public uint dwBindedCount;
}

public class GC_KILL_WANTED_ACK
{
    public uint dwErrCode;
    public byte byKilled;
    public uint dwWantedRoleId;
    public ulong qwReward;
    public SFightProcedure stFightProcedure;
}

public class GC_LOGIN_CHOOSE_ROLE_ACK
{
    public uint dwErrCode;
}

public class GC_LOGOUT_ACK
{
    public uint dwErrCode;
    public byte byType;
}

public class GC_MERCENARY_HIRE_ACK
{
    public uint dwErrCode;
    public PlayerDisBaseInfo stBaseInfo;
    public uint dwHireTime;
}

/// <summary>
/// This class has no fields, so the notice's frame is the 4-byte header alone.
/// </summary>
public class GC_NEED_CREATE_NTF
{
}

public class GC_OPEN_TREASURE_CHEST_ACK
{
    public uint dwErrCode;
    public uint dwChestId;
    public uint dwBindedCount;
    public uint dwUnbindedCount;
    public uint dwGold;
    public uint dwAwardItemId;
    public uint dwBindedItemCount;
    public uint dwUnbindedItemCount;
}

public class GC_PLAYER_ARENA_IDENTITY_NOTIFY
{
    public uint dwRoleId;
    public byte byIsArenaHost;
    public byte byArenaId;
}

public class GC_PLAYER_AWARD_ACK
{
    public uint dwAwardType;
    public uint dwErrorCode;
    public uint dwItemId1;
    public uint dwItemId1Num;
    public uint dwItemId2;
    public uint dwItemId2Num;
}

public class GC_PLAYER_WANTED_IDENTITY_NOTIFY
{
    public uint dwRoleId;
    public byte byIsWanted;
}

public class GC_QUERY_FB_STATE_ACK
{
    public uint dwDailyDoneCount;
    public uint dwDailyMaxDoCount;
    public uint dwPersonBestKillCount;
    public uint dwMonsterId;
    public uint dwMonsterHP;
    public uint dwRound;
    public uint dwCurKillCount;
    public uint dwLeftTime;
}

public class GC_QUERY_PLAYER_INFO_ACK
{
    public uint dwTargetId;
    public byte byType;
    public QUERY_PLAYER_INFO stInfo;
}

public class GC_RELOGIN_ACK
{
    public uint dwErrCode;
    public uint dwRoleId;
    /// <summary>
    /// The body is 4 + 4 + 1024 = 1032 bytes, and the frame is 1036.
    /// </summary>
    public byte[] szReLoginSession = new byte[1024];
}

public class GC_ROLEDATA_ACK
{
    public RoleInfo stRoleInfo;
    public RoleProp stRoleProp;
}

/// <summary>
/// Only two ulong fields: a 16-byte body and a 20-byte frame.
/// </summary>
public class GC_ROLEQWDATA_SYNC
{
    public ulong qwGold;
    public ulong qwPrice;
}

public class GC_SELF_GUILDID_ACK
{
    public uint dwGuildId;
}

public class GC_SEND_GIFT_ACK
{
    public uint dwErrCode;
    public uint dwTargetId;
    public uint dwItemId;
    public uint dwCount;
}

public class GC_SKILLS_ACK
{
    /// <summary>
    /// byCount is a byte, so it can name at most 255, which is exactly the number of slots in
    /// stSkills.
    /// </summary>
    public byte byCount;
    public SkillInfo[] stSkills = new SkillInfo[255];
}

public class GC_SKILL_STUDY_ACK
{
    public uint dwErrCode;
    public uint dwSkillId;
    public ushort wCurLayer;
    public uint dwCount;
    public uint dwGold;
}

public class GC_SNATCH_PLACE_LIST_ACK
{
    public uint dwErrCode;
    public uint dwBuffType;
    public byte byOpen;
    public uint dwLeftSeconds;
    public uint dwCurAward;
    public uint dwAwardPerSec;
    /// <summary>
    /// wCount is a ushort, and the place list beside it has 100 slots.
    /// </summary>
    public ushort wCount;
    public SNATCH_PLACE_INFO[] stPlaces = new SNATCH_PLACE_INFO[100];
}

public class GC_SNATCH_PLACE_PK_ACK
{
    public uint dwErrCode;
    public SNATCH_PLACE_INFO stPlaceInfo;
    public int nAttackerHP;
    public int nAttackeeHP;
    public byte byWin;
    public SFightProcedure stFightProcedure;
}

public class GC_TOUGH_RANK_ACK
{
    public ushort wCursor;
    public ushort wTotal;
    public byte byCount;
    public byte byPageSize;
    public ushort wMyRank;
    public SToughBoardItem[] stpage = new SToughBoardItem[10];
}

public class GC_UNBIND_ACCOUNT_ACK
{
    public uint dwErrCode;
    public byte byPlatform;
    /// <summary>
    /// It is 100 bytes, the same width as in CG_BIND_ACCOUNT_REQ.
    /// </summary>
    public byte[] szPlatformId = new byte[100];
}

public class GC_WANTED_IDENTITY_PLAYER_LIST_ACK
{
    public byte byCount;
    /// <summary>
    /// The ids are plain uints: 100 slots, or 400 bytes of array.
    /// </summary>
    public uint[] dwList = new uint[100];
}

public class GC_WORLD_BOSS_LOG_ACK
{
    public uint dwCount;
    /// <summary>
    /// There are 50 slots, the same number as stLogs in GC_ARENA_LOG_ACK.
    /// </summary>
    public SWorldBossLog[] stLogs = new SWorldBossLog[50];
}

public class GC_WORLD_BOSS_RANK_ACK
{
    public uint dwPage;
    public SWorldBossBoard stBoard;
}

public class GC_WORLD_BOSS_STATE_ACK
{
    public byte byValid;
    public uint dwStage;
    public uint dwLeftHP;
    public uint dwLeftTime;
    public uint dwCD;
    public uint dwRecoverBuff;
}

/// <summary>
/// This is the type of GC_DO_FB_ACK.stBossDieParam. Its six uint fields make a 24-byte block.
/// </summary>
public class SFBMonsterDieAckParam
{
    public uint dwGold;
    public uint dwGem;
    public uint dwItemId;
    public uint dwItemCount;
    public uint dwItemBindedCount;
    public uint dwItemUnbindedCount;
}

/// <summary>
/// This is the type of GC_DO_FB_ACK.stNewBossParam. Its two uint fields make an 8-byte block.
/// </summary>
public class SFBRefreshBossAckParam
{
    public uint dwCurMonsterCount;
    public uint dwCurKillCount;
}
