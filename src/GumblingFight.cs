/*
 * Declares the payload classes of a game client protocol: requests whose names end in _REQ or
 * _APPLY/_APPROVE, reply, notification and sync messages, and small element types such as
 * RoleData_Dword and SGuildListInfo that fill those messages' arrays. Each class is only public
 * fields of fixed-width types (byte, ushort, uint, Int32, ulong). A variable-length list is sent
 * as a count field followed by an array that its initializer allocates at the same length as its
 * MarshalAs ByValArray SizeConst, so every instance carries all slots. Text and opaque data travel
 * as fixed-size byte arrays. Several replies embed shared structures such as SFightProcedure and
 * RoleInfo.
 */
using System;

using UnityEngine;

using System.Runtime.InteropServices;


/// <summary>
/// Reports one fight's outcome: byWin as a byte flag, both sides' HP as signed Int32, and the fight
/// record in stFightProcedure.
/// </summary>
public class GC_GUMBLING_FIGHT_ACK
{
	public uint	dwErrCode;
	public uint dwStatus;
	public byte	byWin;
	public Int32 nHP;
	public Int32 nMonsterHP;
	public SFightProcedure stFightProcedure;
	public uint dwExpGot;
}

public class GC_GUMBLING_CLEAR_CD_ACK
{
	public uint	dwErrCode;
}

public class CG_GUILD_LEVEL_UP_REQ
{
	public uint	dwGuildId;
}

/// <summary>
/// Has no fields, like the other empty request classes here, so only the type itself identifies the
/// message.
/// </summary>
public class CG_GET_DAILY_TARGET_LIST_REQ
{
	
}

public class CG_ACTIVITY_PLAYER_LEAVE_REQ
{
	public uint dwActivityType;
}

public class CG_BUY_GOLD_REQ
{
	
}

public class GC_ITEMS_ACK
{
	public ushort	wCount;
	/// <summary>
	/// The allocation matches SizeConst. Keep the two equal, because marshalling an embedded
	/// ByValArray whose length differs from SizeConst fails. wCount is a ushort, so its range goes
	/// past these 1024 slots.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
	public ItemInfo[] stItems = new ItemInfo[1024];
}

public class CG_WORLD_BOSS_RANK2_REQ
{
	public uint dwIndex;
}

public class GC_WANTED_LIST_ACK
{
	public uint	dwErrCode;
	public ushort	wCount;
	/// <summary>
	/// Up to 500 wanted entries, with wCount in front of them. This array is sized like the others:
	/// the initializer length matches SizeConst.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 500)]
	public WANTED_PLAYER_INFO[]	stWanted = new WANTED_PLAYER_INFO[500];
}

public class GC_DAILY_TASK_DO_ACK
{
	public uint	dwErrCode;
	public uint	dwTaskId;
	public ushort	wDailyFinishCount;
	public ushort	wThisTaskFinishCount;
	public uint	dwTaskParm;
	public ushort	wItemCount;
	public Int32	nMonsterHPLose;
	public Int32	nSelfHPLose;
	public uint dwExpGot;
	public uint dwGoldGot;
	/// <summary>
	/// These outcome markers, through byIsFinish, are single bytes rather than bool. The HP losses
	/// above are signed Int32, and the experience and gold gains are unsigned.
	/// </summary>
	public byte	byWin;
	public byte	bySelfCritical;
	public byte	byMonsterCritical;
	public byte	bySelfMiss;
	public byte	byMonsterMiss;
	public byte	byMonsterCounter;
	public byte	byIsFinish;
	public uint	dwInterval;
	public uint	dwDailyCount;
}

public class GC_WORLD_BOSS_FIGHT_ACK
{
	public uint	dwErrCode;

	public uint	dwBossHurt;
	public uint	dwBossHP;

	public uint	dwSelfHurt;
	public uint	dwSPCost;
	
	public uint dwItemId;
	public uint dwItemCount;

	public uint	dwItemUnbindedCount;
	public uint	dwItemBindedCount;
	
	public uint	dwExp;
	public uint	dwUseMoney;
	/// <summary>
	/// Last-hit rewards are flattened into three groups (id, count, unbinded count, binded count)
	/// instead of an array, so a fourth reward slot would need four new fields.
	/// </summary>
	public uint dwLastHit;
	public uint	dwLastHitItem1;
	public uint	dwLastHitItem1Count;
	public uint	dwLastHitItem1UnbindedCount;
	public uint	dwLastHitItem1BindedCount;
	public uint	dwLastHitItem2;
	public uint	dwLastHitItem2Count;
	public uint	dwLastHitItem2UnbindedCount;
	public uint	dwLastHitItem2BindedCount;
	public uint	dwLastHitItem3;
	public uint	dwLastHitItem3Count;
	public uint	dwLastHitItem3UnbindedCount;
	public uint	dwLastHitItem3BindedCount;

	public SFightProcedure stFightProcedure;
}

public class CG_CHANGE_NAME_IMAGE_REQ
{
   /// <summary>
   /// The nick and image go in fixed 32-byte and 256-byte buffers. New byte arrays start
   /// zero-filled, so any bytes past the written content stay zero.
   /// </summary>
   [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
	public byte[] szNick = new byte[32];
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
	public byte[] szImage = new byte[256];	
}

public class GC_CHECK_PURCHASE_ORDER_ACK
{
	public byte	byResult;

	/// <summary>
	/// The order sequence is a fixed 32-byte buffer, and byResult is the single byte in front of
	/// it.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
	public byte[]	szOrderSeq = new byte[32];
}

public class CG_SNATCH_PLACE_CLICK_REQ
{
	public uint dwRoleId;
	public uint	dwBuffType;
	public uint	dwPlaceId;
	public uint	dwPlaceRoleId;
}

public class CG_GUILD_FIGHT_BATTLE_REGISTER_REQ
{
	
}

public class GC_MERCENARYS_MY_LIST_ACK
{
	public byte	byCount;
	/// <summary>
	/// byCount is a byte and can hold up to 255, but only 100 mercenary slots are allocated.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
	public MercenaryInfoDB[] stMercenaries = new MercenaryInfoDB[100];
}

/// <summary>
/// One id/value pair. GC_ROLEDATA_SYNC sends these in its stRoleDatas array.
/// </summary>
public class RoleData_Dword
{
	public	byte	byDataId;
	public	uint	dwValue;
}

public class GC_WORLD_BOSS_RANK2_ACK
{
	public GUILD_FIGHT_PLAYER_RANK_PAGE stBoard;
}

public class GC_ACTIVITY_ERROR_ACK
{
	public uint dwErrorCode;
}

/// <summary>
/// Each field is an unsigned amount that names one stat to add to, so the request cannot carry a
/// negative value.
/// </summary>
public class CG_SETPOINT_REQ
{
	public	uint	dwAddHPMax;
	public	uint	dwAddSPMax;
	public	uint	dwAddEPMax;
	public	uint	dwAddForce;
}

public class GC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK
{
	public	uint	dwErrCode;
	public	uint 	dwItemId1;
	public	uint	dwItemId1Num;
	public	uint	dwItemId2;
	public	uint	dwItemId2Num;
}

public class GC_GUILD_JOIN_LIST_ACK
{
	public	uint	dwErrCode;
	public	uint	dwGuildId;
	public	ushort	wCount;
	/// <summary>
	/// Holds up to 200 join applications for dwGuildId, with wCount giving the number of entries.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
	public SGuildJoinApply[]	stApplies = new SGuildJoinApply[200];
}

public class CG_SNATCH_PLACE_LIST_REQ
{
	public uint dwRoleId;
	public uint	dwBuffType;
}

public class CG_GUILD_LIST_REQ
{
	
}

public class CG_GUILD_FIGHT_BATTLE_ADD_BUFF_REQ
{
	
}

public class GC_GUILD_BOSS_BOOST_RATE_SYN
{
	public uint	dwGuildId;
	public uint	dwRate;
}

public class GC_PLAYER_SEARCH_ACK
{
	public byte	byCount;
	/// <summary>
	/// Holds up to 50 player ids as plain uints, with byCount in front of them.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
	public uint[]	dwPlayerList = new uint[50];
}

public class GC_GUILD_TRANSFER_ACK
{
	public uint	dwErrCode;
}

public class GC_SELL_ITEM_ACK
{
	public uint	dwErrCode;
	public uint	dwTemplateId;
	public uint	dwUnbindedCount;
	public uint	dwBindedCount;
	public uint	dwGold;
}

public class GC_ACTIVITY_PLAYER_LEAVE_ACK
{
	public uint dwActivityType;
	public uint dwErrorCode;
}

public class CG_ARENA_INFO_REQ
{
	
}

/// <summary>
/// The attacker and attackee fields mirror each other (id, guild id and credit, HP, HP max, damage,
/// hemophegia, revive time), and dwWinnerId names one of the two.
/// </summary>
public class GC_GUILD_FIGHT_BATTLE_ACTION
{
	public uint dwWinnerId;
	public uint	dwAttackerId;
	public uint	dwAttackeeId;
	
	public uint dwAttackerGuildId;
	public uint dwAttackerGuildCredit;
	public uint dwAttackeeGuildId;
	public uint dwAttackeeGuildCredit;

	public uint	dwAttackerHP;
	public uint	dwAttackerHPMax;
	public uint	dwAttackerDamage;
	public uint	dwAttackerHemophegia;
	public uint	dwAttackerReviveTime;
	public uint	dwAttackeeHP;
	public uint	dwAttackeeHPMax;
	public uint	dwAttackeeDamage;
	public uint	dwAttackeeHemophegia;
	public uint	dwAttackeeReviveTime;
	public uint dwRate;
	public SFightProcedure stFightProcedure;
}

public class GC_GM_ROLE_INFO_ACK
{
	public uint dwRoleId;
	public RoleInfo stInfo;
}

public class GC_MERCENARY_FIRE_ACK
{
	public uint dwErrCode;
	public uint	dwRoleId;
}

public class CG_MERCENARY_HIRE_REQ
{
	public uint	dwRoleId;
}

public class CG_DAILY_TASK_LIST_REQ
{
	
}

public class GC_GUILD_LIST_ACK
{
	public ushort wCount;
	/// <summary>
	/// Every construction allocates 10000 SGuildListInfo slots, however small wCount is.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10000)]
	public SGuildListInfo[]	stGuildList =	new SGuildListInfo[10000];
}

public class CG_ACTIVITY_PLAYER_ACTION_REQ
{
	public uint dwActivityType;
	public uint dwTarget;
	public uint dwTargetType;
	public uint dwActionType;
}

public class GC_BUFF_SYNC
{
	public byte	byBuffType;
	public byte	byValue;
}

public class CG_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_REQ
{
	public uint	dwOffset;
}

public class GC_GUMBLING_ADVANCED_GET_ITEM_ACK
{
	public uint	dwErrCode;
	public byte	byItemType;
	public uint	dwItemId;
	public uint	dwCount;
	public uint	dwBindedCount;
	public uint	dwUnbindedCount;
}

public class CG_DO_FB_REQ
{
	
}

public class CG_GUILD_CHAT_HISTORY_REQ
{
	public uint	dwGuildId;
	public uint	dwTime;
	public uint	dwLastSeq;
}

public class CG_GUILD_JOIN_APPROVE
{
	public	uint	dwGuildId;
	public	uint	dwRoleId;
}

public class GC_LEVELUP_NTF
{
	public	ushort	wLevel;
	public	uint	dwItemId;
	public	ushort	wItemCount;
	public	uint	dwEquipId;
	public	ushort	wEquipCount;
	public	ushort	wGem;
}

public class GC_FIGHT_PLAYER_LIST_ACK
{
	public	uint	dwErrCode;
	public	ushort	wCursor;
	public	byte	byCount;
	/// <summary>
	/// Eight player slots per reply. wCursor is a ushort position and byCount gives the entries in
	/// this reply.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
	public PKLIST_PLAYER_INFO[] stFightInfo = new PKLIST_PLAYER_INFO[8];
}

public class GC_GUILD_GET_BOSS_BOOST_RATE_ACK
{
	public	uint	dwGuildId;
	public	uint	dwRate;
}

public class GC_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_ACK
{
	public SGuildFightBattleCreditList stList;
}

public class CG_QUERY_PLAYER_BASE_INFO_REQ
{
	public uint	dwTargetId;
}

public class CG_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_REQ
{
	
}

public class GC_GUILD_FIGHT_BATTLE_ADD_BUFF_ACK
{
	public uint dwErrCode;
	public uint	dwRate;
}

public class CG_GUILD_JOIN_APPLY
{
	public	uint	dwGuildId;
}

public class GC_GOLD_RANK_ACK
{
	public	ushort	wCursor;
	public	ushort	wTotal;
	public	byte		byCount;
	public	byte		byPageSize;
	public	ushort 	wMyRank;
	/// <summary>
	/// One page of up to 10 gold board entries. byPageSize and byCount are bytes, and wMyRank and
	/// wTotal are ushorts.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
	public	SGoldBoardItem[] stpage = new SGoldBoardItem[10];
}

public class GC_DAILY_TASK_LIST_ACK
{
	public	ushort	wDailyFinishCount;
	public	ushort	wCount;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
	public DailyTaskInfo[] stTasks =	new DailyTaskInfo[1024];
}

public class CG_UNBIND_ACCOUNT_REQ
{
	public	byte	byPlatform;
	/// <summary>
	/// The 100-byte length equals PLATFORM_ID_LEN in CliProtoConst, but it is written here as a
	/// literal, so changing the constant does not resize this buffer.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
	public	byte[]	szPlatformId = new byte[100];
}

public class GC_FOLLOW_OP_ACK
{
	public	byte	byOp;
	public	uint	dwErrCode;
	public	uint	dwRoleId;
}

public class SFBAttackBossAckParam
{
	public	uint	dwHP;
	public	uint	dwDamage;
	public	uint	dwRound;
}

public class CG_DAILY_TASK_DO_REQ
{
	public	uint	dwTaskId;
	public	byte	byIsUseMoney;
}

public class GC_GET_ROLE_LIST_ACK
{
	public	uint	dwErrCode;
	public	uint	dwCount;
	/// <summary>
	/// dwCount is a uint, while the role list has 256 slots.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
	public	LOGIN_ROLE_INFO[]	stRoleList =	new LOGIN_ROLE_INFO[256];
}

public class CG_GUMBLING_STATE_REQ
{
	
}

public class CG_FREE_EP_REFILL_REQ
{
	
}

public class GC_DAILY_TARGET_ACHIEVED_NTF
{
	public	uint	dwTargetId;
}

public class CG_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_REQ
{
	
}

public class GC_EQUIP_SLOT_GATHER_ACK
{
	public uint dwErrCode;
	public	byte	byPosition;
}

public class CG_GUMBLING_CLEAR_CD_REQ
{
	
}

public class CG_ACTIVITY_LOG_REQ
{
	public	uint	dwActivityType;
	public	uint	dwActionType;
	public	uint	dwDeadline;
}

public class GC_ADD_MAX_MERCENARY_ACK
{
	public uint	dwErrCode;
}

public class CG_ACTIVITY_PLAYER_REGISTER_REQ
{
	public	uint	dwActivityType;
}

public class GC_GUILD_KICK_MEM_ACK
{
	public	uint	dwErrCode;
	public	uint	dwGuildId;
	public	uint	dwRoleId;
}

public class GC_GUILD_MANAGER_NTF_ACK
{
	public uint dwErrCode;
}

public class CG_OPEN_TREASURE_CHEST_REQ
{
	public uint dwChestId;
}

public class GC_ARENA_INFO_ACK
{
	public uint dwErrCode;
	public uint dwMaxArenaCount;
	public uint dwCount;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
	public ArenaInfo[] stArenaInfo = new ArenaInfo[20];
}

public class CG_HERO_RANK_REQ
{
	public	ushort	wCursor;
}

public class CG_BUY_POINTS_REQ
{
	
}

public class CG_LEVEL_RANK_REQ
{
	public	ushort	wCursor;
}

public class GC_SET_RECOMMANDER_ACK
{
	public	uint	dwErrCode;
}

public class GC_GUILD_LEVEL_UP_ACK
{
	public	uint	dwErrCode;
	public	uint	dwGuildId;
	public	byte	byLevel;
}

public class CG_GUMBLING_ROLL_REQ
{
	
}

public class GC_FOLLOWERS_INIT
{
	public	ushort	wCount;
	/// <summary>
	/// 10000 uint slots means 40000 zero-filled bytes are allocated with each instance.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10000)]
	public uint[]	dwFollowers = new uint[10000];
}

public class CG_DAILY_TASK_BUY_REQ
{
	public	uint	dwTaskId;
}

public class GC_EQUIPS_ACK
{
	public	ushort	wCount;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
	public	EquipInfo[]	stEquips = new EquipInfo[1024];
}

public class GC_GUMBLING_ADVANCED_ROLL_ACK
{
	public	uint	dwErrCode;
	public	uint	dwResult;
}

public class CG_WORLD_CHAT_HISTORY_REQ
{
	public	uint	dwTime;
	public	uint	dwLastSeq;
}

/// <summary>
/// The element type of GC_GUILD_LIST_ACK's stGuildList. It holds the guild's id, level as a byte,
/// activity and member total as a ushort.
/// </summary>
public class SGuildListInfo
{
	public	uint	dwGuildId;
	public	byte	byLevel;
	public	uint	dwActivity;
	public	ushort	wMemberSum;
}

public class CG_GUILD_LOG_REQ
{
	public	uint	dwGuildId;
	public	uint	dwTimeOffset;
}

public class GC_GUMBLING_ADVANCED_STATE_ACK
{
	public	uint	dwLeftCDTime;
	public	uint	dwLeftCount;
	public	uint	dwStatus;
	public	uint	dwClearCDTimes;
	public	uint	dwCanClearCD;
	public	uint	dwClearCDPrice;
}

public class GC_ACTIVITY_TARGET_ATTACK_NTF
{
	public	uint	dwActivityType;
	public	Int32	nSelfHurt;
	public	uint	dwSelfHP;
	public	SFightProcedure	stFightProcedure;
}

public class GC_FOLLOWS_INIT
{
	public	ushort	wCount;
	/// <summary>
	/// 2000 uint slots, which is 8000 bytes, are allocated with each instance. wCount precedes
	/// them.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2000)]
	public	uint[]	dwFollows = new uint[2000];
}

public class GC_GET_ONLINE_EXP_ACK
{
	public	uint	dwErrCode;
	public	uint	dwStage;
	public	uint	dwLeftTime;
	public	uint	dwExp;
}

public class GC_ERROR
{
	public	uint	dwErrCode;
}

public class GC_ROLEDATA_SYNC
{
	public byte	byDwordCount;
	/// <summary>
	/// byDwordCount is a byte, so its largest value (255) equals the slot count, and the count can
	/// never name more entries than the array holds.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
	public RoleData_Dword[]	stRoleDatas = new RoleData_Dword[255];
}

public class CG_SET_RECOMMANDER_REQ
{
	public	uint	dwRoleId;
}

/// <summary>
/// The HP fields are signed Int32 while dwSP and dwExp are unsigned, and qwGold is a 64-bit ulong.
/// </summary>
public class GC_FIGHT_ACK
{
	public	uint	dwErrCode;
	public	byte	byType;
	public	byte	byWin;
	public	uint	dwTargetId;
	public	Int32	nAttackerHP;
	public	Int32	nAttackeeHP;
	public	uint	dwSP;
	public	uint	dwExp;
	public	ulong	qwGold;
	public	SFightProcedure	stFightProcedure;
}

public class GC_QUERY_PLAYER_BASE_INFO_ACK
{
	public	uint	dwTargetId;
	public	SPlayerBaseInfo	stInfo;
}

/// <summary>
/// Bundles the role's info, properties and each of its packages (mercenaries, follows, followers,
/// skills, equips, items, daily tasks, badges) into one reply for dwRoleId.
/// </summary>
public class GC_GM_QUERY_ROLEINFO_ACK
{
	public uint dwRoleId;
	public RoleInfo	stRoleInfo;
	public RoleProp	stRoleProp;
	public MercenarysPkg stMercenarys;
	public FollowsPkg stFollows;
	public FollowersPkg	stFollowers;
	public SkillsPkg stSkills;
	public EquipsPkg	stEquips;
	public ItemsPkg	stItems;
	public DailyTasksPkg stDailyTasks;
	public BadgesPkg stBadge;		
}

public class CG_EQUIP_SLOT_BUILD_ACCELERATE_REQ
{
	public	byte	byPosition;
}

/// <summary>
/// qwQuantity is a 64-bit ulong, the same width as the gold in GC_FIGHT_ACK, and byOpMod selects
/// the operation.
/// </summary>
public class CG_BANK_OP_REQ
{
	public	byte	byOpMod;
	public	ulong	qwQuantity;
}

public class GC_CREATE_ACK
{
	public uint dwErrCode;
}

public class CG_GIFT_CODE_AWARD_REQ
{
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
	public byte[]	szCode= new byte[128];
}

public class CG_GET_PLAYER_IDENTITY_LIST_REQ
{
	
}

public class CG_RELOGIN_REQ
{
	public	ushort	wInfoLen;
	/// <summary>
	/// wInfoLen gives the length of the data in byInfo, and the buffer is always allocated at 1024
	/// bytes.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
	public	byte[]	byInfo = new byte[1024];
}

public class CG_ADD_DAILY_MAX_TASK_COUNT_REQ
{
	
}

public class GC_ACTIVITY_START_NTF
{
	public	uint dwActivityType;
}

public class CG_GUMBLING_ADVANCED_CLEAR_CD_REQ
{
	
}

public class GC_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_ACK
{
	public GUILD_FIGHT_PLAYER_RANK_PAGE	stPage;
}

public class GC_ACTIVITY_STREAM_NTF
{
	public	uint	dwActivityType;
	/// <summary>
	/// This message has no length field, so every instance carries the full 1024-byte buffer.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
	public	byte[]	szData = new byte[1024];
}

public class CG_GUMBLING_ADVANCED_STATE_REQ
{
	
}

public class CG_WORLD_BOSS_STATE_REQ
{
	
}

public class CG_QUEST_TASK_DO_REQ
{
	public	uint	dwTaskId;
	public	byte	byIsUseMoney;
}

public class CG_GUILD_QUEST_TASK_DO_REQ
{
	public	uint	dwGuildId;
	public	uint	dwTaskId;
}

public class CG_SNATCH_PLACE_PK_REQ
{
	public	uint	dwRoleId;
	public	uint	dwBuffType;
	public	uint	dwPlaceId;
	public	uint	dwPlaceRoleId;
}

public class GC_NTF_PACKET
{
	public NTF_PACKET stntf;
}

public class CG_COMPOSE_EQUIP_REQ
{
	public uint dwEquipId;
	public uint dwAuxItemId;
}

public class CG_GET_DAILY_TARGET_AWARD_REQ
{
	public	uint	dwTargetId;
}

public class GC_ACTIVITY_GUILD_RANK_ACK
{
	public	uint	dwActivityType;
	public	uint	dwTotalGuildsNum;
	public	uint	dwPageGuildsNum;
	public	uint	dwPageIndex;
	/// <summary>
	/// One page of up to 20 guild rank entries. dwPageGuildsNum, dwPageIndex and dwTotalGuildsNum
	/// describe the page within the whole ranking.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
	public	GUILD_RANK_INFO[]	stPageGuildsData = new GUILD_RANK_INFO[20];
}

public class CG_GET_ROLE_LIST_REQ
{
	
}

public class GC_CHANGE_NAME_IMAGE_ACK
{
	public	uint	dwErrCode;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
	public	byte[]	szNick = new byte[32];
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
	public	byte[]	szImage = new byte[256];
}

public class CG_GUILD_MOD_MEM_TITLE_REQ
{
	public	uint	dwGuildId;
	public	uint	dwRoleId;
	public	byte	byTitle;
}

public class GC_BIND_ACCOUNT_ACK
{
	public	uint	dwErrCode;
	public	byte	byPlatform;
	/// <summary>
	/// The same 100-byte literal length as CG_UNBIND_ACCOUNT_REQ's szPlatformId, with byPlatform as
	/// a single byte.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
	public	byte[]	szPlatformId= new byte[100];
}

/// <summary>
/// dwIsStart is a uint rather than a byte flag, and this message also carries the boss HP and
/// attack cooldown fields.
/// </summary>
public class GC_ACTIVITY_STATE_ACK
{
	public uint dwActivityType;
	public	uint	dwIsStart;
	public	uint	dwLeftTime;
	public	uint	dwBossMaxHP;
	public	uint	dwBossHP;
	public	uint	dwAttackCooldown;
}
