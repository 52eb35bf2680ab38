/*
 * Converts game network messages to and from a NetData buffer, and defines the plain data classes
 * those messages carry. Each Encode method casts pHost to its message type and appends the fields
 * in a fixed order. It returns -1 on the first failed write, otherwise the length NetData reports.
 * Each Decode method creates a new message, hands it back through pHost at once, then reads the
 * fields in the same order as the matching Encode, returning 1 or -1. Nested structures go through
 * HeadProto, which decodes into a shared object slot that the caller then casts to the field type.
 */
using System;
using System.Runtime.InteropServices;

public partial class CliProto
{
    /// <summary>
    /// Writes the dword error code, then the display info through HeadProto; Decode below reads
    /// them back in this order.
    /// </summary>
    public static int EncodeGC_GUILD_DISPLAYINFO_ACK(object pHost, NetData poNetData)
    {
        GC_GUILD_DISPLAYINFO_ACK lpNetInfo = (GC_GUILD_DISPLAYINFO_ACK)pHost;

        if (poNetData.AddDword(lpNetInfo.dwErrCode) == -1)
            return -1;
        if (HeadProto.EncodeSGuildDisplayInfo(lpNetInfo.stInfo, poNetData) == -1)
            return -1;

        return poNetData.GetDataLen();
    }

    public static int DecodeGC_GUILD_DISPLAYINFO_ACK(ref object pHost, NetData poNetData)
    {
        GC_GUILD_DISPLAYINFO_ACK lpNetInfo = new GC_GUILD_DISPLAYINFO_ACK();
        // pHost is set before any read, so when a later read returns -1 the caller still holds a
        // partly filled message.
        pHost = lpNetInfo;

        // This placeholder is replaced by HeadProto's decode, and the cast below throws
        // InvalidCastException if the result is not an SGuildDisplayInfo.
        object lpHost = new object();
        if (poNetData.DelDword(ref lpNetInfo.dwErrCode) == -1)
            return -1;
        if (HeadProto.DecodeSGuildDisplayInfo(ref lpHost, poNetData) == -1)
            return -1;
        lpNetInfo.stInfo = (SGuildDisplayInfo)lpHost;

        return 1;
    }

    /// <summary>
    /// These two delegates have the same signatures as every Decode and Encode method here, so any
    /// of those methods can be held and called through them.
    /// </summary>
    public delegate int DecodeDelegate(ref object pHost, NetData poNetData);
    public delegate int EncodeDelegate(object pHost, NetData poNetData);

	/// <summary>
	/// The request has no fields, so nothing is written and only the current length is returned;
	/// the cast still throws if pHost is another type.
	/// </summary>
	public static int EncodeCG_QUERY_FB_STATE_REQ(object pHost, NetData poNetData)
    {
        CG_QUERY_FB_STATE_REQ lpNetInfo = (CG_QUERY_FB_STATE_REQ)pHost;

        return poNetData.GetDataLen();;
    }
    
    /// <summary>
    /// Consumes no bytes from poNetData; it only supplies an empty request object.
    /// </summary>
    public static int DecodeCG_QUERY_FB_STATE_REQ(ref object pHost, NetData poNetData)
    {
        CG_QUERY_FB_STATE_REQ lpNetInfo = new CG_QUERY_FB_STATE_REQ();
        pHost = lpNetInfo;

        return 1;
    }
	/// <summary>
	/// The whole variable package is written by HeadProto, so its layout is defined there, not
	/// here.
	/// </summary>
	public static int EncodeGC_OTHER_VARIBLE_ACK(object pHost, NetData poNetData)
    {
        GC_OTHER_VARIBLE_ACK lpNetInfo = (GC_OTHER_VARIBLE_ACK)pHost;

        if (HeadProto.EncodeOtherVariblesPkg(lpNetInfo.stVaribles, poNetData) == -1)
            return -1;

        return poNetData.GetDataLen();;
    }
    
    public static int DecodeGC_OTHER_VARIBLE_ACK(ref object pHost, NetData poNetData)
    {
        GC_OTHER_VARIBLE_ACK lpNetInfo = new GC_OTHER_VARIBLE_ACK();
        pHost = lpNetInfo;

        object lpHost = new object();
        if (HeadProto.DecodeOtherVariblesPkg(ref lpHost, poNetData) == -1)
            return -1;
        lpNetInfo.stVaribles = (OtherVariblesPkg)lpHost;

        return 1;
    }
	/// <summary>
	/// The notification is a single dword naming the activity type.
	/// </summary>
	public static int EncodeGC_ACTIVITY_END_NTF(object pHost, NetData poNetData)
    {
        GC_ACTIVITY_END_NTF lpNetInfo = (GC_ACTIVITY_END_NTF)pHost;

        if (poNetData.AddDword(lpNetInfo.dwActivityType) == -1)
            return -1;

        return poNetData.GetDataLen();;
    }
    
    public static int DecodeGC_ACTIVITY_END_NTF(ref object pHost, NetData poNetData)
    {
        GC_ACTIVITY_END_NTF lpNetInfo = new GC_ACTIVITY_END_NTF();
        pHost = lpNetInfo;

        if (poNetData.DelDword(ref lpNetInfo.dwActivityType) == -1)
            return -1;

        return 1;
    }
	/// <summary>
	/// Writes the error code, a one-byte count, then the mercenary entries.
	/// </summary>
	public static int EncodeGC_MERCENARY_LIST_ACK(object pHost, NetData poNetData)
    {
        GC_MERCENARY_LIST_ACK lpNetInfo = (GC_MERCENARY_LIST_ACK)pHost;

        if (poNetData.AddDword(lpNetInfo.dwErrCode) == -1)
            return -1;
        if (poNetData.AddByte(lpNetInfo.byCount) == -1)
            return -1;

        Int32 idx=0;
        // Two limits stop the loop: the fixed bound of 8 and byCount. With byCount 3, entries 0 to
        // 2 are written. With byCount 12, only 8 are written, though the count byte still says 12.
        for(idx=0; idx<8; ++idx)
        {
            if (idx >= lpNetInfo.byCount)
                break;
            if (HeadProto.EncodeMercenaryInfo(lpNetInfo.stMercenaryInfo[idx], poNetData) == -1)
                return -1;
        }

        return poNetData.GetDataLen();;
    }
    
    public static int DecodeGC_MERCENARY_LIST_ACK(ref object pHost, NetData poNetData)
    {
        GC_MERCENARY_LIST_ACK lpNetInfo = new GC_MERCENARY_LIST_ACK();
        pHost = lpNetInfo;

        object lpHost = new object();
        if (poNetData.DelDword(ref lpNetInfo.dwErrCode) == -1)
            return -1;
        // The count is read before the loop because it decides how many entries follow in the
        // stream.
        if (poNetData.DelByte(ref lpNetInfo.byCount) == -1)
            return -1;
        
        Int32 idx=0;
        // Uses the same bound of 8 as the encoder, so both sides stop after the same number of
        // entries for any count byte.
        for(idx=0; idx<8; ++idx)
        {
            if (idx >= lpNetInfo.byCount)
                break;
            if (HeadProto.DecodeMercenaryInfo(ref lpHost, poNetData) == -1)
                return -1;
            // lpHost is reused for every entry; each HeadProto decode replaces it before the cast
            // stores the entry at idx.
            lpNetInfo.stMercenaryInfo[idx] = (MercenaryInfo)lpHost;
        }
        return 1;
    }
	/// <summary>
	/// The request carries one dword time offset and nothing else.
	/// </summary>
	public static int EncodeCG_ARENA_LOG_REQ(object pHost, NetData poNetData)
    {
        CG_ARENA_LOG_REQ lpNetInfo = (CG_ARENA_LOG_REQ)pHost;

        if (poNetData.AddDword(lpNetInfo.dwTimeOffset) == -1)
            return -1;

        return poNetData.GetDataLen();;
    }
    
    public static int DecodeCG_ARENA_LOG_REQ(ref object pHost, NetData poNetData)
    {
        CG_ARENA_LOG_REQ lpNetInfo = new CG_ARENA_LOG_REQ();
        pHost = lpNetInfo;

        if (poNetData.DelDword(ref lpNetInfo.dwTimeOffset) == -1)
            return -1;

        return 1;
    }
	/// <summary>
	/// The request carries one dword, the guild id.
	/// </summary>
	public static int EncodeCG_GUILD_JOIN_LIST_REQ(object pHost, NetData poNetData)
    {
        CG_GUILD_JOIN_LIST_REQ lpNetInfo = (CG_GUILD_JOIN_LIST_REQ)pHost;

        if (poNetData.AddDword(lpNetInfo.dwGuildId) == -1)
            return -1;

        return poNetData.GetDataLen();;
    }
    
    public static int DecodeCG_GUILD_JOIN_LIST_REQ(ref object pHost, NetData poNetData)
    {
        CG_GUILD_JOIN_LIST_REQ lpNetInfo = new CG_GUILD_JOIN_LIST_REQ();
        pHost = lpNetInfo;

        if (poNetData.DelDword(ref lpNetInfo.dwGuildId) == -1)
            return -1;

        return 1;
    }
	/// <summary>
	/// Writes the error code, then the place info through HeadProto; Decode reads them in the same
	/// order.
	/// </summary>
	public static int EncodeGC_SNATCH_PLACE_CLICK_ACK(object pHost, NetData poNetData)
    {
        GC_SNATCH_PLACE_CLICK_ACK lpNetInfo = (GC_SNATCH_PLACE_CLICK_ACK)pHost;

        if (poNetData.AddDword(lpNetInfo.dwErrCode) == -1)
            return -1;
        if (HeadProto.EncodeSNATCH_PLACE_INFO(lpNetInfo.stPlaceInfo, poNetData) == -1)
            return -1;

        return poNetData.GetDataLen();;
    }
    
    public static int DecodeGC_SNATCH_PLACE_CLICK_ACK(ref object pHost, NetData poNetData)
    {
        GC_SNATCH_PLACE_CLICK_ACK lpNetInfo = new GC_SNATCH_PLACE_CLICK_ACK();
        pHost = lpNetInfo;

        object lpHost = new object();
        if (poNetData.DelDword(ref lpNetInfo.dwErrCode) == -1)
            return -1;
        if (HeadProto.DecodeSNATCH_PLACE_INFO(ref lpHost, poNetData) == -1)
            return -1;
        lpNetInfo.stPlaceInfo = (SNATCH_PLACE_INFO)lpHost;

        return 1;
    }
	/// <summary>
	/// The op byte goes before the role id dword, and Decode reads the byte first to match.
	/// </summary>
	public static int EncodeGC_FOLLOWER_OP_NTF(object pHost, NetData poNetData)
    {
        GC_FOLLOWER_OP_NTF lpNetInfo = (GC_FOLLOWER_OP_NTF)pHost;

        if (poNetData.AddByte(lpNetInfo.byOp) == -1)
            return -1;
        if (poNetData.AddDword(lpNetInfo.dwRoleId) == -1)
            return -1;

        return poNetData.GetDataLen();;
    }
    
    public static int DecodeGC_FOLLOWER_OP_NTF(ref object pHost, NetData poNetData)
    {
        GC_FOLLOWER_OP_NTF lpNetInfo = new GC_FOLLOWER_OP_NTF();
        pHost = lpNetInfo;

        if (poNetData.DelByte(ref lpNetInfo.byOp) == -1)
            return -1;
        if (poNetData.DelDword(ref lpNetInfo.dwRoleId) == -1)
            return -1;

        return 1;
    }
}


//------------------------------------------------


public class PkgGuildProp
{
    //SGuildProp
    public SGuildProp stGuildProp;
}

public class SGuildJoinApply
{
    public UInt32 dwRoleId;
	public UInt32 dwApplyTime;
}

public class SGuildTaskInfo
{
    //任务需要达成的任务目标id
    public UInt32 dwTaskId;
    //任务参数数值, 对于杀死怪  表示怪ID， 对于PVP胡只是玩家ID
	public UInt32 dwTaskParam;
	public UInt32 dwBeginTime;
	public UInt32 dwEndTime;
}

/// <summary>
/// The target array always holds 32 slots, matching SizeConst, whatever value wCount has.
/// </summary>
public class DailyTargetPkg
{
    public UInt16 wCount;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
    public DailyTargetInfo[] stTargets = new DailyTargetInfo[32];
}

/// <summary>
/// Every instance allocates a 10000-element array up front, so each new package costs that
/// allocation before any data is read.
/// </summary>
public class OtherVariblesPkg
{
    public UInt32 dwCount;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10000)]
    public OtherVariblesInfo[] stVaribles = new OtherVariblesInfo[10000];
}

/// <summary>
/// Raw bytes go in a fixed 8192-byte buffer allocated with each instance, with wLen stored beside
/// it.
/// </summary>
public class SBigBlob
{
    public UInt16 wLen;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8192)]
    public byte[] byBlob = new byte[8192];
}

public class SPlayerBaseInfo
{
    public PlayerDisBaseInfo stInfo;
    public UInt64 qwGold;
    public UInt64 qwPrice;
    public UInt32 dwAP;
    public UInt32 dwDP;
    public UInt32 dwMasterId;
}

public class SGuildFightBattleCredit
{
	public UInt32 dwGuildId;
	public UInt32 dwCredit;
	public UInt32 dwStonesGot;
}

/// <summary>
/// Holds a fixed array of 2000 dword ids, with wCount stored beside it.
/// </summary>
public class FollowsPkg
{
    public UInt16 wCount;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2000)]
    public UInt32[] dwFollows = new UInt32[2000];
}

/// <summary>
/// byCount is a byte, so it can never exceed 255, the length of byData.
/// </summary>
public class QUERY_PLAYER_INFO_ACK
{
    //查询的原因
    public byte byReqReason;
    //请求者
    public UInt32 dwRequesterId;
    //被请求者
    public UInt32 dwRequesteeId;
    //数据
    public byte byCount;
    public QUERY_PLAYER_INFO stInfo;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
    public byte[] byData = new byte[255];
}

/// <summary>
/// byCount is a byte, so its highest value, 255, equals the number of slots in stSkills.
/// </summary>
public class SkillsPkg
{
    public byte byCount;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
    public SkillInfo[] stSkills = new SkillInfo[255];
}

public class SGuildInfo
{
    public UInt32 dwGuildId;
	public UInt32 dwCreatorId;
	//创建成会长时间
	public UInt32 dwCreateTime;
	public byte byLevel;
	public UInt32 dwActivity;
	public UInt32 dwIntegral;
}

/// <summary>
/// Name and bulletin text are stored as fixed byte buffers of 32 and 1024 bytes, not as strings, so
/// any text must be turned into bytes to fill them.
/// </summary>
public class SGuildBulletin
{
    //公告发布者
    public UInt32 dwPosterId;
    //公告发布时间
	public UInt32 dwPosterTime;
    //名称
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] szName = new byte[32];
    //内容
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
    public byte[] szBulletin = new byte[1024];
}

public class SWorldBossBoardItem
{
    //玩家ID
	public UInt32 dwRoleId;
	//造成的伤害
	public UInt32 dwBossHP;
}

public class NTF_Wanted
{
	//类型
	public byte byType;
	//发布者
	public UInt32 dwIssuerId;
	//被通缉者
	public UInt32 dwWantedId;
	//击杀者
	public UInt32 dwKillerId;
	//悬赏金额
	public UInt64 qwAward;
}

public class PkgGuildTaskInfo
{
    public SDBGuildTaskInfo stTaskInfo;
}

public class DailyTaskInfo
{
    public UInt32 dwTaskId;
    public UInt32 dwTaskCount;
    public UInt32 dwLeftTime;
    public UInt32 dwDailyCount;
}

public class PropChangeCmd
{
    public byte byType;
    public byte byPropId;
    public UInt64 qwValue;
}

public class PKLIST_PLAYER_INFO
{
    public PlayerDisBaseInfo stBaseInfo;
    public UInt64 qwGold;
    public UInt32 dwAP;
    public UInt32 dwDP;
}

/// <summary>
/// Holds a fixed array of 1024 equipment records, with wCount stored beside it.
/// </summary>
public class EquipsPkg
{
    public UInt16 wCount;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
    public EquipInfoDB[] stEquips = new EquipInfoDB[1024];
}

/// <summary>
/// Same shape as SBigBlob but with a 1024-byte buffer.
/// </summary>
public class SSmallBlob
{
    public UInt16 wLen;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
    public byte[] byBlob = new byte[1024];
}

/// <summary>
/// The one-byte count can reach 255, while the array holds 100 entries.
/// </summary>
public class MercenarysPkg
{
    public byte byCount;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
    public MercenaryInfoDB[] stMercenarys = new MercenaryInfoDB[100];
}

public class GUILD_FIGHT_PLAYER_RANK_INFO
{
    //RoleID
	public UInt32 dwRoleId;
	//积分
	public UInt32 dwCredits;
    //战功排名
	public UInt32 dwRank;
}

public class OtherVariblesInfo
{
    public UInt32 dwEnumeration;
    //data
    public UInt32 dwValue;
}

/// <summary>
/// Has the same header fields and 255-byte data buffer as QUERY_PLAYER_INFO_ACK, but no stInfo
/// field.
/// </summary>
public class QUERY_PLAYER_INFO_REQ
{
    //查询的原因
	public byte byReqReason;
	//请求者
	public UInt32 dwRequesterId;
	//被请求者
	public UInt32 dwRequesteeId;
	//数据
	public byte byCount;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
    public byte[] byData = new byte[255];
}

public class EquipInfoDB
{
    public UInt32 dwTemplateId;
    public UInt32 dwUnbindedAmount;
    public UInt32 dwBindedAmount;
}

/// <summary>
/// A flat record of role properties whose last member is a fixed array of 4 equipment build slots,
/// allocated with each instance.
/// </summary>
public class RoleProp
{
    public UInt32 dwPoints;
	public UInt32 dwHP;
	public UInt32 dwHPMax;
	public UInt32 dwHPStamp;
	public UInt32 dwSP;
	public UInt32 dwSPMax;
	public UInt32 dwSPStamp;
	public UInt32 dwEP;
	public UInt32 dwEPMax;
	public UInt32 dwEPStamp;
	public UInt16 wCritical;
	public UInt16 wMiss;
	public UInt16 wAntiAP;
	public UInt16 wAntiDP;
	public UInt32 dwNextDailyResetTime;
	public byte byDailyIssueWantedCount;
	public byte byDailyBeWantedCount;
	public UInt16 wSkillAPRate;
	public UInt16 wSkillDPRate;
	public UInt16 wSkillAntiAP;
	public UInt16 wSkillAntiDP;
	public UInt16 wSkillHemophagia;
	public UInt16 wSkillAbsorb;
	public UInt16 wSkillEnthusiasm;
	public UInt16 wSkillFeedback;
	public UInt16 wSkillContinue;
	public UInt16 wSkillDamageAvoid;
	public UInt32 dwMercenaryAP;
	public UInt32 dwMercenaryDP;
	public UInt32 dwLastHireTime;
	public UInt16 wMaxHireCnt;
	public UInt32 dwMasterId;
	public UInt16 wGuildAPRate;
	public UInt16 wGuildDPRate;
	public UInt16 wGuildCritical;
	public UInt16 wGuildMiss;
	public UInt16 wBadgeAP;
	public UInt16 wBadgeDP;
    public UInt32 dwForce;
	public byte byQuestTaskId;
	public UInt32 dwQuestTaskParm;
	public UInt16 wDailyTaskCount;
	public UInt16 wDailyMaxTaskCount;
	public UInt64 qwDeposit;
    public UInt64 qwMaxDeposit;
	public UInt16 wSPRecoverRate;
	public UInt32 dwSPEndTimeStamp;
	public UInt16 wHPRecoverRate;
	public UInt32 dwHPEndTimeStamp;
	public UInt16 wEPRecoverRate;
	public UInt32 dwEPEndTimeStamp;
	public byte byContinueLoginCount;
	public UInt16 wExpRate;
	public UInt32 dwExpEndTimeStamp;
    public UInt32 dwAdditionalPoints;
    public UInt32 dwFBDailyDoneCount;
	public UInt32 dwFBEndTimeStamp;
	public UInt32 dwFBRound;
	public UInt32 dwFBMonsterId;
	public UInt32 dwFBMonsterCurHP;
	public UInt32 dwFBKillCount;
	public UInt32 dwFBBestKillCount;
	public UInt32 dwFBMonsterCount;
	public UInt32 dwFBDailyMaxDoCount;
	public UInt32 dwGlory;
	public UInt32 dwDailyGlory;
	public UInt32 dwNextDailyTargetResetTimeStamp;
    public UInt32 dwLeftEPRefillCount;
    public UInt32 dwDailyExpStage;
    public UInt32 dwDailyExpTimeStamp;
    public UInt32 dwRecommanderId;
    public UInt32 dwRecommandCount;
    public UInt32 dwBindedAccounts;
    public UInt32 dwLastDoFBTime;
    public byte byBuyGoldTimes;
    public byte byFlags;
    public byte byBuyPointTimes;
    public byte byReserved;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public EquipBuildState[] stEquipBuildSlots = new EquipBuildState[4];
}

public class SAPDPBoardItem
{
    public UInt32 dwRoleId;
    public UInt32 dwAP;
    public UInt32 dwDP;
}

/// <summary>
/// Pairs a role id with a one-byte arena id.
/// </summary>
public class SArenaIdentityListItem
{
    public UInt32 dwRoleId;
    public byte byArenaId;
}

/// <summary>
/// Each log entry stores a one-byte type and arena id along with dword role id, award, defend count
/// and time fields.
/// </summary>
public class SArenaLogItem
{
    public byte byType;
    public UInt32 dwRoleId;
    public byte byArenaId;
    public UInt32 dwAward;
    public UInt32 dwDefendCount;
    public UInt32 dwTime;
}
