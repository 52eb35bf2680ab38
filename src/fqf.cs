/// <summary>
/// Declares message payload classes that hold public fields and no behaviour, so other code must
/// fill and read each one. Classes with no fields carry nothing beyond their type. Array fields are
/// allocated at the length named in their MarshalAs SizeConst, which tells interop marshalling to
/// lay each one out inline at that fixed length. Most of these arrays sit beside a count or length
/// field. Three rank acknowledgements share one layout, and so do the two login requests.
/// </summary>
public class CG_LOGIN_REQ {
    public uint dwProtoVersion;

	/// <summary>
	/// A ushort ranges from 0 to 65535 while byInfo holds 1024 bytes, so any bound tying the two
	/// together has to come from the code that fills them.
	/// </summary>
	public ushort wInfoLen;

	/// <summary>
	/// As initialised, byInfo.Length is always 1024 whatever the payload size, so the used length
	/// cannot be read from the array itself.
	/// </summary>
	[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 1024)] 
	public byte[] byInfo = new byte[1024];
}

    /// <summary>
    /// Has no fields, so an instance carries only its type; CG_ROLEDATA_REQ and the other empty
    /// classes below work the same way.
    /// </summary>
    public class CG_GUMBLING_FIGHT_REQ {
    }

    public class GC_WANTED_NTF {
    public byte byType;

	public PlayerDisBaseInfo stBaseInfo;
}

public class CG_ROLEDATA_REQ {
    }
    public class CG_WORLD_BOSS_LOG_REQ {
    public uint dwTime;
    }

    /// <summary>
    /// Carries byId and byType where CG_ISSUE_WANTED_REQ carries byUseMoney; both hold the wanted
    /// role id as a uint and the reward as an unsigned 64-bit value.
    /// </summary>
    public class CG_ISSUE_WANTED_REQ_EXT
    {
        public uint dwWantedRoleId;

        public ulong qwReward;

        public byte byId;

        public byte byType;
    }

    public class GC_GUILD_FIGHT_BATTLE_REGISTER_ACK {
        public uint dwErrCode;
        public uint dwHP;
        public uint dwGuildCredit;
    }

    public class CG_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_REQ {
    }

    public class GC_HERO_RANK_ACK
    {
        public ushort wCursor;

        public ushort wTotal;

        public byte byCount;

        public byte byPageSize;

        public ushort wMyRank;

        /// <summary>
        /// The array starts with ten slots at their element type's default value, independent of
        /// byCount and byPageSize, which as bytes can each range from 0 to 255.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 10)]
        public SHeroBoardItem[] stpage = new SHeroBoardItem[10];
    }

    public class GC_DAILY_AWARD
    {
        public byte byDays;

        public uint dwItemId;

        public uint dwCount;
    }

    public class CG_REFRESH_DAILY_COUNT_REQ
    {
    }

    public class GC_INCOMING_GIFT
    {
        public uint dwGiverId;

        public uint dwItemId;

        public uint dwCount;
    }

    public class CG_SKILL_STUDY_REQ
    {

        public uint dwSkillId;

        public uint dwCount;
    }

    public class CG_GUMBLING_ADVANCED_GET_ITEM_REQ
    {


    }

    public class GC_GUILD_BUY_TASK_ACK
    {
        public uint dwErrCode;

        public uint dwGuildId;

        public byte byPosition;
    }

    /// <summary>
    /// Field names, types and order match GC_HERO_RANK_ACK and GC_CRIMINAL_RANK_ACK except for the
    /// element type; they share no base class, so keeping them aligned means editing each one.
    /// </summary>
    public class GC_LEVEL_RANK_ACK
    {
        public ushort wCursor;

        public ushort wTotal;

        public byte byCount;

        public byte byPageSize;

        public ushort wMyRank;

        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 10)]
        public SLevelBoardItem[] stpage = new SLevelBoardItem[10];
    }

    public class GC_VIPCMDNTF_PACKET
    {
        public NTF_PACKET stntf;
    }

    public class CG_WANTED_LIST_REQ
    {
        public byte byId;
    }

    public class GC_LOGIN_ACK {
        public uint dwErrCode;

        public uint dwRoleId;
        /// <summary>
        /// A fixed 1024-byte buffer with no length field beside it in this class.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] szReLoginSession = new byte[1024];
    }

    

    public class GC_GUILD_LOG_ACK {
        public uint dwErrCode;

        public uint dwGuildId;

        public byte byCount;
        /// <summary>
        /// Fifty log slots are allocated up front, while byCount, being a byte, can express values
        /// up to 255.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 50)]
        public SGuildLogItem[] stLogs = new SGuildLogItem[50];
    }

    public class CG_EQUIP_SLOT_GATHER_REQ {
        public byte byPosition;
    }

    public class GC_BUY_GOLD_ACK {
        public uint dwErrCode;
    }

    public class GC_SETPOINT_ACK
    {
        public uint dwHPMax;

        public uint dwSPMax;

        public uint dwEPMax;

        public uint dwForce;

        public uint dwLeftPoints;
    }

    public class GC_GUILD_MOD_ICON_ACK {
        public uint dwErrCode;

        public uint dwGuildId;
        /// <summary>
        /// A 256-byte buffer which, like the other sz fields here, has no separate length field.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szIcon = new byte[256];
    }

    public class GC_GUILD_TASK_LIST_ACK
    {
        public uint dwGuildId;

        public SDBGuildTaskInfo stTasks;

        public SGuildTaskInfo stBossTask;

        public STaskCDInfoList stCDList;
    }

    public class CG_FOLLOW_OP_REQ {
        public byte byOp;

        public uint dwRoleId;
    }

    public class GC_EQUIP_SLOT_BUILD_EQUIP_ACK {
        public uint dwErrCode;

        public byte byPosition;

        public uint dwEquipId;

        public uint dwNum;

        public uint dwNeedTime;
    }

    public class GC_CRIMINAL_RANK_ACK
    {
        public ushort wCursor;

        public ushort wTotal;

        public byte byCount;

        public byte byPageSize;

        public ushort wMyRank;

        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 10)]
        public SCriminalBoardItem[] stpage = new SCriminalBoardItem[10];
    }

    public class CG_TOUGH_RANK_REQ
    {

        public ushort wCursor;
    }

    public class GC_ACTIVITY_PLAYER_BLESSING_ACK
    {
        public uint dwActivityType;

        public uint dwErrorCode;

        public uint dwBlessingLevel;

        public uint dwUseMoney;
    }

    public class GC_CHAT_NTF {

        public byte byType;

        public byte byCount;

        /// <summary>
        /// 99 message slots are allocated for every notification, and each starts at ChatMsg's
        /// default value regardless of byCount.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 99)]
        public ChatMsg[] stMsg = new ChatMsg[99];
    }

    /// <summary>
    /// Cash and deposit are unsigned 64-bit values, so neither can be negative.
    /// </summary>
    public class GC_BANK_OP_ACK
    {
        public byte byOpMod;

        public uint dwErrCode;

        public ulong qwCash;

        public ulong qwDeposit;
    }

    public class CG_ISSUE_WANTED_REQ
    {
        
        public uint dwWantedRoleId;

        public ulong qwReward;

        public byte byUseMoney;
    }

    /// <summary>
    /// Same field types and order as CG_LOGIN_REQ, but the two are distinct classes, so neither can
    /// be passed where the other is expected.
    /// </summary>
    public class CG_NEW_LOGIN_REQ {
        public uint dwProtoVersion; //协议版本

	    public ushort wInfoLen; //登录相关信息的长度

	    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 1024)] 
	    public byte[] byInfo = new byte[1024];
    }

    public class CG_CHAT_SEND {

        public byte byType;

        public uint dwTarget;

        /// <summary>
        /// Up to 1024 bytes of message text with no length field next to it, unlike byInfo in the
        /// login requests.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] szMsg = new byte[1024];
    }

    public class CG_GUILD_LEAVE_REQ {

        public uint dwGuildId;

    }

    public class GC_SNATCH_PLACE_LEAVE_ACK {
        public uint dwErrCode;

        public SNATCH_PLACE_INFO stPlaceInfo;
    }

    public class CG_PLAYER_SEARCH_REQ {
        /// <summary>
        /// At 32 bytes this is the smallest byte buffer declared in the file.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szCondition = new byte[32];
    }

    public class CG_EQUIP_SLOT_QUICK_UNLOCK {
        public byte byPosition;
    }

    public class GC_QUEST_TASK_DO_ACK {
	    public uint dwErrCode;

	    public uint dwTaskId;

	    public uint dwTaskParm;

	    public ushort wItemCount;

	    /// <summary>
	    /// These two HP-loss fields are signed int while every other numeric field in this class is
	    /// unsigned, so only they can carry negative values.
	    /// </summary>
	    public int nMonsterHPLose;

	    public int nSelfHPLose;

	    public uint dwExpGot;

	    public uint dwGoldGot;

	    public byte byWin;

	    public byte bySelfCritical;

	    public byte byMonsterCritical;

	    public byte bySelfMiss;

	    public byte byMonsterMiss;

	    public byte byMonsterCounter;
    }

    public class CG_GET_ONLINE_EXP_REQ {

    }

    public class GC_GUILD_DISPLAYINFO_ACK
    {
        public uint dwErrCode;

        public SGuildDisplayInfo stInfo;
    }

    public class CG_QUERY_FB_STATE_REQ {

    }

    public class GC_OTHER_VARIBLE_ACK
    {
        public OtherVariblesPkg stVaribles;
    }

    public class GC_ACTIVITY_END_NTF
    {
        public uint dwActivityType;
    }

    public class GC_MERCENARY_LIST_ACK {
        public uint dwErrCode;

        public byte byCount;
        /// <summary>
        /// Eight slots, the smallest array capacity declared here, while byCount as a byte accepts
        /// any value from 0 to 255.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public MercenaryInfo[] stMercenaryInfo = new MercenaryInfo[8];
    }

    public class CG_ARENA_LOG_REQ
    {
        public uint dwTimeOffset;

    }

    public class CG_GUILD_JOIN_LIST_REQ {
        //客户端向服务器请求某帮会的加入申请列表时发出

	    public uint dwGuildId;
    }

    public class GC_SNATCH_PLACE_CLICK_ACK
    {
        public uint dwErrCode;

        public SNATCH_PLACE_INFO stPlaceInfo;
    }

    /// <summary>
    /// Holds the same two fields as CG_FOLLOW_OP_REQ, an operation byte followed by a role id.
    /// </summary>
    public class GC_FOLLOWER_OP_NTF {
        public byte byOp;

        public uint dwRoleId;
    }
