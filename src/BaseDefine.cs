/*
 * Plain data classes that mirror fixed binary layouts of game records and notifications: roles,
 * guilds, leaderboards, items, skills, fights, chat and data blobs. Each variable-length list is a
 * fixed-capacity array declared with MarshalAs ByValArray and SizeConst, paired with a count or
 * length field giving how many leading entries or bytes are meaningful. Types nest one another:
 * boards hold item records, ChatMsg, MercenaryInfo and ArenaInfo hold PlayerDisBaseInfo, and
 * SFightProcedure holds SSkillSequence, which holds SSkillSequenceNode. Each array initializer
 * allocates exactly the SizeConst length declared above it.
 */
using System.Runtime.InteropServices;

/// <summary>
/// 公会成员信息
/// </summary>
public class SGuildMemberInfo //size 17
{
    /// <summary>
    /// The size 17 matches the packed field widths: 4 + 1 + 4 + 4 + 4 bytes, with no padding after
    /// the one-byte title.
    /// </summary>
    public uint dwRoleId; //角色ID
    public byte byTitle; //头衔级别，1-5为有效值，会长为5，副会长为4，精英为3，普通成员为1，0为无效值
    public uint dwContribution; //贡献度
    public uint dwJoinTime; //入会时间
    public uint dwLastLoginTime; //最后登陆时间
};
/// <summary>
/// 公会成员包
/// </summary>
public class PkgGuildMemberInfo
{
    /// <summary>
    /// A class-typed field, so it is null until a SDBGuildMemberInfo is assigned; with 1000 member
    /// slots of 17 bytes each, the member array alone spans 17000 bytes.
    /// </summary>
    public SDBGuildMemberInfo stMemberInfo;
};
public class SMiddleBlob
{
    /// <summary>
    /// wLen counts the meaningful bytes in byBlob, whose capacity is 4 * 1024 = 4096 bytes, so a
    /// usable length runs from 0 to 4096.
    /// </summary>
    public ushort wLen;
    /// <summary>
    /// SizeConst and the array initializer below must change together so the managed array keeps
    /// the declared fixed length.
    /// </summary>
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 4*1024 )]
	public byte[] byBlob = new byte[4*1024];
};
public class EquipInfo
{
    public uint dwTemplateId; //装备模板ID
    public uint dwUnbindedAmount; // 非绑定数量
    public uint dwBindedAmount; // 已绑定数量
    public uint dwInuse; // 穿在身上的
};
public class SLevelBoard
{
    /// <summary>
    /// wCount is the number of filled leading entries in stBoard, from 0 to 500; slots at or beyond
    /// wCount carry no ranking data.
    /// </summary>
    public ushort wCount;
    /// <summary>
    /// new SLevelBoardItem[500] only allocates 500 null references; each slot needs its own
    /// SLevelBoardItem instance before its fields can be set, and the same holds for every
    /// class-typed array in this file.
    /// </summary>
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 500 )]
    public SLevelBoardItem[] stBoard = new SLevelBoardItem[500];
};
public class MercenaryInfoDB //StructSize = 8
{
	/// <summary>
	/// Two uint fields give the 8-byte size noted on the class.
	/// </summary>
	public uint dwRoleId;
	public uint dwHireTime;
};
public class BadgesPkg
{
    /// <summary>
    /// wCount says how many of the 20 dwBadges slots hold badge values.
    /// </summary>
    public ushort wCount;
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 20 )]
    public uint[] dwBadges = new uint[20];
};
public class STaskCDInfo //Size == 8
{
	/// <summary>
	/// Two uint fields give the 8-byte size; STaskCDInfoList carries up to 32 of these.
	/// </summary>
	public uint dwTaskId;
	public uint dwCalmDown;
};
/// <summary>
/// 角色信息
/// </summary>
public class RoleInfo
{
    /// <summary>
    /// szName and szImage below are fixed 32- and 256-byte buffers, so a name or icon value must
    /// fit within those lengths.
    /// </summary>
    public uint dwRoleId;                   //角色ID
    public byte byGender;                   //性别 GENDER_MALE/GENDER_FEMALE
    public byte byRace;                     //种族
    public ushort wLevel;                   //等级
    public uint dwExp;                      //经验值
    public ulong qwGold;                     //金币数量
    public uint dwMoney;                    //礼券数量
    public ulong qwHirePrice;		        //被雇用费用
    public uint dwWantedCount;              //被追捕次数统计
    public uint dwWins;                     //赢
    public uint dwFails;                    //输
    public uint dwPropAP;                   //基础攻击
    public uint dwPropDP;                   //基础防御力
    public uint dwEquipAP;                  //装备攻击力
    public uint dwEquipDP;                  //装备防御力
    public uint dwCreateTime;               //创建时间
    public uint dwLastLoginTime;            //最近登录时间
    public uint dwGuildId;                  //公会ID
    /// <summary>
    /// Name and image are raw bytes, not strings; these classes do no text conversion themselves.
    /// </summary>
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 32 )]
    public byte[] szName = new byte[32];    //角色名
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 256 )]
    public byte[] szImage = new byte[256];  //角色图标
};
public class SWorldBossInfo //size=12
{
    /// <summary>
    /// Three 4-byte fields make up the size of 12.
    /// </summary>
    public uint dwStage;
    public uint dwLeftHP;
    public uint dwBeginTime;
};
public class SSkillSequence //8 + 256*8 = 2056
{
    public uint dwRoleId;
    /// <summary>
    /// byCount tells how many leading stSequence nodes are in use.
    /// </summary>
    public byte byCount; //最多256个节点
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 256 )]
    public SSkillSequenceNode[] stSequence = new SSkillSequenceNode[256];
};
public class SToughBoard
{
    /// <summary>
    /// Same count-plus-500-slot shape as SLevelBoard; wCount bounds the valid SToughBoardItem
    /// entries.
    /// </summary>
    public ushort wCount;
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 500 )]
    public SToughBoardItem[] stBoard = new SToughBoardItem[500];
};
public class SAPDPBoard //size   4+8*500 = 4004
{
    /// <summary>
    /// wCount bounds the valid SAPDPBoardItem entries out of 500.
    /// </summary>
    public ushort wCount;
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 500 )]
    public SAPDPBoardItem[] stBoard = new SAPDPBoardItem[500];
};
public class SToughBoardItem
{
    /// <summary>
    /// One toughness board entry: a role with its win and loss totals.
    /// </summary>
    public uint dwRoleId;
    public uint dwWins; //胜场
    public uint dwLoses; //败场
};
//公会个人排行榜数据
public class GUILD_FIGHT_PLAYER_RANK_PAGE //size=4*6+20*36 = 744
{
    public uint dwErrCode;	//DTERR_SUCCESS为成功
    public uint dwTotlePlayerNum;	//排名列表中的总数
    /// <summary>
    /// dwPagePlayerNum ranges from 0 to 20 and bounds reads of stPage. With 20 entries per page,
    /// page number 2 starts at offset 20 * 2 = 40 in the full list, so stPage[5] sits at list
    /// offset 45.
    /// </summary>
    public uint dwPagePlayerNum;	//stPage中的有效数据个数
    public uint dwMyRank;	//<=GUILD_FIGHT_RANK_LIST_TOP_NUM(1000)为有效值
    public uint dwMyIndex;	//stPage中的数组下标
    public uint dwOffset;	//除最后一页外，一般为stPage的数组长度
    //当前页的数据,在排行榜中求offset = dwPageLen * dwPageNo
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 20 )]
	public GUILD_FIGHT_PLAYER_RANK_INFO[] stPage = new GUILD_FIGHT_PLAYER_RANK_INFO[20];
};
public class MercenaryInfo
{
	/// <summary>
	/// stBaseInfo starts null; a PlayerDisBaseInfo must be assigned before its name or level can be
	/// read.
	/// </summary>
	public PlayerDisBaseInfo stBaseInfo;
	public ulong qwHirePrice;
	public uint dwAP;
	public uint dwDP;
};
public class SHugeBlob
{
    /// <summary>
    /// dwLen counts the meaningful bytes in byBlob, whose capacity is 80 * 1024 = 81920 bytes.
    /// </summary>
    public uint dwLen;
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 80 * 1024 )]
	public byte[] byBlob = new byte[80 * 1024];
};
public class SGoldBoard //size   4+16*500 = 8004
{
    /// <summary>
    /// wCount bounds the valid gold entries out of 500; each SGoldBoardItem pairs a 4-byte role ID
    /// with an 8-byte gold value.
    /// </summary>
    public ushort wCount;
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 500 )]
    public SGoldBoardItem[] stBoard = new SGoldBoardItem[500];
};
public class SLevelBoardItem //size 12
{
    public uint dwRoleId;
    public ushort wLevel;
    public uint dwExp;
};
public class NTF_GiftCodeAward
{
	/// <summary>
	/// dwCount says how many of the 50 stAwards slots are filled, so one gift code redemption
	/// carries at most 50 award entries.
	/// </summary>
	public uint dwCount;
	//礼包码兑换各种奖励
	[MarshalAs( UnmanagedType.ByValArray, SizeConst = 50 )]
	public GIFT_CODE_AWARD[] stAwards = new GIFT_CODE_AWARD[50];
};
public class NTF_Guild
{
    public byte byType; //NOTIFY_GUILD_TYPE_INVITEAPPLY
    public uint dwRoleId; //被邀请加入的战士ID
	public uint dwGuildId;	//所在公会的id
	public uint dwTaskId;	//扫荡的副本ID
	public uint dwTime;	//时间
};
public class DailyTargetInfo
{
	/// <summary>
	/// dwDoCount and dwMaxDoCount together give the remaining attempts: with 3 done out of a
	/// maximum of 5, two remain.
	/// </summary>
	public uint dwTargetId;	//目标ID
	public uint dwDoCount;	//已完成次数
	public uint dwMaxDoCount;	//最大可完成次数
	public byte byExchanged;	//是否已兑换
	public uint dwAwardItemId;	//奖励道具ID
	public uint dwAwardItemCount;	//奖励道具数量
};
public class SHeroBoardItem
{
    public uint dwRoleId;
    public uint dwContinueWins; //当前连胜值
};
//抢占副本的信息
public class SNATCH_PLACE_INFO //Size == 4*5
{
	/// <summary>
	/// Five uint fields give the 4 * 5 = 20 byte size.
	/// </summary>
	public uint dwPlaceId;	//副本ID
	public uint dwRoleId;	//占领者的id
	public uint dwLeftSeconds;	//剩余秒数
	public uint dwBuffType;	//BUFF类型
	public uint dwBuffParam;	//BUFF参数
};
public class ItemsPkg
{
    /// <summary>
    /// wCount bounds the valid stItems entries out of 1024; each ItemInfo keeps unbound and bound
    /// amounts separately, so an item's total is their sum, e.g. 3 unbound + 2 bound = 5.
    /// </summary>
    public ushort wCount;
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 1024 )]
    public ItemInfo[] stItems = new ItemInfo[1024];
};
public class NTF_RecommandAward
{
	public uint dwRoleId;	//被推荐玩家的id
	public uint dwLevel;	//被推荐玩家的等级
	public uint dwAwardItemId;	//奖励物品
	public uint dwAwardItemCount;	//奖励物品数量
};
public class SFightProcedure
{
    public uint dwGloryGot; //战士2这次战斗获得的荣誉，如果战斗没结束这个值就是0
	public byte byAttackerCritical;		//发起方爆击次数
	public byte byAttackerMiss;		//发起方闪避次数
    public byte byAttackeeCritical;		//受击方爆击次数
	public byte byAttackeeMiss;		//受击方发起方闪避次数
	/// <summary>
	/// bySequenceCount tells how many of the 16 stSequence slots are used; each slot holds up to
	/// 256 nodes, so one fight procedure can record at most 16 * 256 = 4096 skill nodes.
	/// </summary>
	public byte bySequenceCount;	//技能触发副作用数量
	[MarshalAs( UnmanagedType.ByValArray, SizeConst = 2*8 )]
	public SSkillSequence[] stSequence = new SSkillSequence[2*8]; //最多16个技能触发的副作用链
};
public class NTF_System //Size = 512
{
    /// <summary>
    /// Message text occupies a fixed 512-byte buffer; anything longer cannot be held.
    /// </summary>
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 512 )]
    public byte[] szMsg = new byte[512]; //最大长度
};
public class SSkillSequenceNode //size 8
{
    /// <summary>
    /// Two uint fields give the size of 8.
    /// </summary>
    public uint dwRoleId;
    public uint dwSkillId;
};
public class QUERY_PLAYER_INFO
{
    /*
    玩家基本信息
    */
    public uint dwRoleId;	//战士id
	/// <summary>
	/// Full profile of one player, built from fixed-width fields followed by fixed-capacity arrays
	/// for the name, icon, mercenaries and skills.
	/// </summary>
	public ushort wLevel;	//等级
	public byte byGender;	//性别
	public byte byRace;	//种族
	public uint dwMaxHP;	//最大血量
	public uint dwMaxEP;	//最大气血
	public uint dwMaxSP;	//最大气力
	public uint dwForce;	//熟练战力
	public ulong qwGold;	//金钱
	public uint dwPropAP;	//基础攻击
	public uint dwPropDP;	//基础防御
	/*
    装备带来的信息
    */
    public uint dwEquipAP;	//装备攻击
    public uint dwEquipDP;	//装备防御
    /*
    雇佣兵的攻防
    */
    public uint dwMercenaryAP;	//随从的攻击
    public uint dwMercenaryDP;	//随从的防御
	public uint dwHP;	//战斗是否设置了血量为0即表示血满，反之有效
    /*
    雇佣信息
    */
    public ulong qwHirePrice;	//出租价格
    public uint dwHireTimeStamp;	//到期时间
	public uint dwMasterId;	//我推荐的玩家
    /*
    物品额外属性加成
    */
    public ushort wSkillAPRate;	//技能伤害百分比加成
    public ushort wSkillDPRate;	//防御百分比加成
	public ushort wSkillAntiAPRate;	//技能伤害百分比加成免疫率
	public ushort wSkillAntiDPRate;	//技能防御百分比减免率
    /*
    公会信息字段
    */
    public uint dwGuildId;	//公会ID
	public uint dwWin; //胜场
	public uint dwLose; //败场
    /*
    每日日常信息
    已成功通缉的次数
    */
    public uint dwNextDailyResetTime; //下一次每日重置的时间，都从这个时间在判断是否可以做每日操作，以后所有的日志操作都在这一次之后
    public byte byDailyIssueWantedCount; //玩家当日成功通缉多少次玩家
    public byte byDailyBeWantedCount; //玩家当天被通缉的次数
	public byte byMercenaryCount;	//item为$MERCENARY_ITEM_ID的个数
    /// <summary>
    /// bySkillsCount bounds the valid stSkillsInfo entries out of 255, and a byte covers that whole
    /// range from 0 to 255.
    /// </summary>
    public byte bySkillsCount;
    public uint dwDailyGlory; //玩家每天获得的荣誉
    /*
    推荐信息
    */
    public uint dwRecommanderId; //我的推荐人
    public uint dwRecommandCount; //我已经推荐的玩家总数
	/// <summary>
	/// dwMercenaryInfo's 100 uints hold 50 ID-and-count pairs, pair k at indexes 2k and 2k+1; for
	/// example the third pair sits at indexes 4 and 5.
	/// </summary>
	[MarshalAs( UnmanagedType.ByValArray, SizeConst = 32 )]
	public byte[] szName = new byte[32];	//角色名字
	[MarshalAs( UnmanagedType.ByValArray, SizeConst = 256 )]
	public byte[] szImage = new byte[256];	//角色图标
    //每个里面两个次都是4个字节，一个是DBID，另一个时数量
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 100 )]
    public uint[] dwMercenaryInfo = new uint[100];
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 255 )]
	public SkillInfo[] stSkillsInfo = new SkillInfo[255]; //能动技信息
};
public class STinyBlob
{
    /// <summary>
    /// byLen counts the meaningful bytes in byBlob.
    /// </summary>
    public byte byLen;
        [MarshalAs( UnmanagedType.ByValArray, SizeConst = 256 )]
    public byte[] byBlob = new byte[256];
};
public class SPlayerInfo //用于离线回复内存数据库的数据
{
    /// <summary>
    /// Pairs a role with a transaction ID; OnlineRecover carries up to 30000 of these.
    /// </summary>
    public uint dwRoleId;
    public uint dwTransId;
};
public class PlayerDisBaseInfo
{
    /// <summary>
    /// Identity record embedded in chat, arena, mercenary, wanted and hire records; its three byte
    /// buffers hold 32 + 256 + 32 = 320 bytes of text.
    /// </summary>
    public uint dwRoleId;           //战士ID
    public ushort wLevel;           //等级
    public byte byGender;           //性别
    public byte byRace;             //种族
    public byte byIMAGE;            //图片
    public uint dwGuildId;          //战士所在的公会ID
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 32 )]
    public byte[] szName = new byte[32];	//角色名字
	[MarshalAs( UnmanagedType.ByValArray, SizeConst = 256 )]
	public byte[] szImage = new byte[256];	//角色图标
	[MarshalAs( UnmanagedType.ByValArray, SizeConst = 32 )]
	public byte[] szGuildName = new byte[32];
};
//公会个人排行信息
public class GUILD_WAR_PLAYER_RANK_INFO
{
	/// <summary>
	/// Six uint fields, 24 bytes in all.
	/// </summary>
	public uint dwRank;	//战斗排名
	public uint dwRoleID;	//战士ID
	public uint dwGuildID;	//战士所在的公会的ID，没有则为0
	public uint dwLevel;	//等级
	public uint dwCredit;	//公会战积分
	public uint dwBlessingRatio;	//公会祝福比例
};
public class NTF_SetAsRecommander //size = 4
{
    /// <summary>
    /// A single uint gives the size of 4.
    /// </summary>
    public uint dwRoleId;
}
public class NTF_Chat
{
    /// <summary>
    /// stMSg is null until a ChatMsg is assigned.
    /// </summary>
    public ChatMsg stMSg;
};
public class SWorldBossBoard //size   4+16*500 = 8004
{
    /// <summary>
    /// wCount bounds the valid SWorldBossBoardItem entries out of 500.
    /// </summary>
    public ushort wCount;
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 500 )]
    public SWorldBossBoardItem[] stBoard = new SWorldBossBoardItem[500];
};
public class PropChangePkg
{
    /// <summary>
    /// dwCount says how many of the 255 stCmd slots hold property change commands.
    /// </summary>
    public uint dwCount;
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 255 )]
    public PropChangeCmd[] stCmd = new PropChangeCmd[255];
};
public class SWorldBossLog //16
{
    /// <summary>
    /// Four uint fields give the size of 16.
    /// </summary>
    public uint dwRoleId;
    public uint dwTime;
    public uint dwStage;
    public uint dwDamage;
};
public class SDBGuildMemberInfo
{
    /// <summary>
    /// wCount bounds stMembers out of 1000, a range a ushort covers easily.
    /// </summary>
    public ushort wCount; //有效的个数
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 1000 )]
    public SGuildMemberInfo[] stMembers = new SGuildMemberInfo[1000];
};
public class EquipBuildState
{
    /// <summary>
    /// byUnlocked and byState are 0/1 flags; a slot with byState 1 is forging byNum units of
    /// dwEquipId until dwEndTime.
    /// </summary>
    public byte byUnlocked; // 0 - 未解锁， 1 - 已解锁
    public byte byState;  // 0 - 空闲， 1 - 使用中
    public uint dwEquipId; // 熔造的装备id
    public byte byNum;    // 熔造个数
    public uint dwEndTime; // 熔造结束时间

};
public class OnlineRecover
{
    /// <summary>
    /// nCount is a signed int, unlike the unsigned counts elsewhere; 30000 entries of 8 bytes each
    /// come to 240000 bytes of player data.
    /// </summary>
    public int nCount;
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 30000 )]
    public SPlayerInfo[] stPlayerInfo = new SPlayerInfo[30000];
}
public class SHeroBoard //size   4+8*500 = 4004
{
    /// <summary>
    /// wCount bounds the valid SHeroBoardItem entries out of 500.
    /// </summary>
    public ushort wCount;
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 500 )]
    public SHeroBoardItem[] stBoard = new SHeroBoardItem[500];
};
//公会战日志
public class GUILD_WAR_LOG_INFO //Size = 20
{
    /// <summary>
    /// Five uint fields make the 20-byte size.
    /// </summary>
    public uint dwRoleID;	//战士
	public uint dwGuildID;	//战士所在的公会
	public uint dwActionType;	//GUILD_WAR_PLAYER_ACTION_ATK为攻击，GUILD_WAR_PLAYER_ACTION_DEF1为被1攻击，GUILD_WAR_PLAYER_ACTION_DEF2为被2击
								//GUILD_WAR_PLAYER_ACTION_WIN为胜利 GUILD_WAR_PLAYER_ACTION_FAIL为失败
	public uint dwValue;	//公会战积分或者公会战积分，依据不同的action不同，去这两个字段的某一个
	public uint dwLogTime;	//日志发生的时间
};

public class NTF_Friend //size=5
{
	/// <summary>
	/// One byte plus one uint give the packed size of 5.
	/// </summary>
	public byte byType; //FRIENDLY_TYPE_DELETE为删除好友通知，FRIENDLY_TYPE_DEL_RELATION为删除关系通知
	public uint dwRoleId; //如果byType为FRIENDLY_TYPE_DELETE，这个值表示删除相应的好友
};
public class NTF_PACKET
{
    /// <summary>
    /// Notification envelope: an ID, a count and a send time carried with a raw 2048-byte payload
    /// in byData.
    /// </summary>
    public uint dwNtfId;
    public ushort wCount;
    public uint dwSendTime;
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 2048 )]
    public byte[] byData = new byte[2048];
};
public class WANTED_PLAYER_INFO
{
    /// <summary>
    /// stWantedInfo is null until a PlayerDisBaseInfo is assigned.
    /// </summary>
    public PlayerDisBaseInfo stWantedInfo; //被通缉战士身份
    public uint dwIssueId; //发起通缉战士ID
	public ulong qwPrice; //通缉费用
	public uint dwAP; //对应战士攻击
	public uint dwDP; //对应战士防御
};
/// <summary>
/// NT to C CHAT_CONTENT
/// </summary>
public class ChatMsg
{
    public uint dwRecvId; //好友聊天对象
    public PlayerDisBaseInfo stBaseInfo; //发消息人身份信息
    public byte byType; //类型  0好友CHAT_CONTENT_TYPE_USER 1,世界CHAT_CONTENT_TYPE_WORLD 2,公会CHAT_CONTENT_TYPE_GUILD 3, 押镖CHAT_CONTENT_TYPE_TRADE
    public uint dwSendTime; //发送时间
    public uint dwSeq; //聊天序号，用于查找离线数据库
    /// <summary>
    /// Chat text is capped by this fixed 1024-byte buffer.
    /// </summary>
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 1024 )]
    public byte[] szMsg = new byte[1024]; //聊天内容
};
//战士的技能信息
public class SkillInfo //Size=12
{
	/// <summary>
	/// One entry of QUERY_PLAYER_INFO.stSkillsInfo.
	/// </summary>
	public uint dwSkillId;	//技能ID
	public ushort wCurLayer;	//当前升级的层数
	public uint dwDoneCount;	//此技能实施的次数
};
//推荐系统
public class FollowersPkg //size=2+4*10000 = 40002
{
	//我的推荐人列表
	public ushort wCount;
	/// <summary>
	/// wCount bounds dwFollowers out of 10000; at 4 bytes each the array spans 40000 bytes.
	/// </summary>
	[MarshalAs( UnmanagedType.ByValArray, SizeConst = 10000 )]
	public uint[] dwFollowers = new uint[10000];
};
public class SGuildLogItem //公会日志子项
{
    public byte byType; //example GUILD_LOG_INVITE
    public uint dwRoleId; //战士ID
    public uint dwBossId; //BOSS的话这里表示BOSS的ID
    public uint dwBossHPDamage; //BOSS的话这里表示BOSS消耗的血，这个值可能被更大的数字覆盖
    public uint dwTaskId; //任务ID
    public uint dwTime; //发生的时间
};
public class NTF_Fight
{
    public byte byType; // NOTIFY_FIGHT_SOLOARENA两个竞技场，NOTIFY_FIGHT_TOUGHEST恶魔的扫荡
	public byte byWin; //0表示失败，1表示胜利
	public uint dwRoleId;	//胜利、失败者的ID
	public uint dwHPHurt;	//扫荡的boss血量	
	public uint dwHPFeedBack;	//反馈消耗的血量
	public uint dwExp;	//战斗结束的时候，角色得到的经验值
	public ulong qwGold;	//战胜角色获得的金币数量
};
//赠送礼物通知
public class NTF_Gift
{
	public byte byType;	//NOTIFY_GIFT_ITEM为赠送礼物，NOTIFY_GIFT_HIRE_PRICE为收货利润
	public uint dwGiverId;	//赠送物品人的id
	public uint dwItemId;	//赠送物品的ID
	public uint dwCount;	//赠送物品的数量
}
public class LOGIN_ROLE_INFO
{
    public uint dwRoleId;	//战士ID<=0即没有角色
	public byte byCreated;	//是否已经创建
	public byte byGender;	//战士性别
	public ushort wLevel;	//战士等级
	public byte byRace;	//种族
	public uint dwGem;	//点券
	[MarshalAs( UnmanagedType.ByValArray, SizeConst = 32 )]
	public byte[] szName = new byte[32];	//战士名称
}
public class ItemInfo //size = 12
{
    /// <summary>
    /// Total amount of an item is dwUnbindedAmount plus dwBindedAmount.
    /// </summary>
    public uint dwItemId;
    public uint dwUnbindedAmount; //非绑定的个数
    public uint dwBindedAmount; //已经绑定的个数
};
public class SGoldBoardItem //size 16
{
    public uint dwRoleId;
    public ulong qwGold;
};
public class SDBGuildTaskInfo //size = 1+21*10 = 211
{
    /// <summary>
    /// byCount bounds stTasks out of 10 slots.
    /// </summary>
    public byte byCount; //当前的项目
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 10 )]
    public SGuildTaskInfo[] stTasks = new SGuildTaskInfo[10];
};
//公会战战绩
public class SGuildFightBattleCreditList //Size = 4+12*10,000 =120,004
{
    /// <summary>
    /// dwCount bounds stList out of 10000 entries.
    /// </summary>
    public uint dwCount;
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 10000 )]
    public SGuildFightBattleCredit[] stList = new SGuildFightBattleCredit[10000];
}
//竞技场信息
public class ArenaInfo
{
    public uint dwArenaId; //竞技场ID
    /// <summary>
    /// stWinner is null until assigned.
    /// </summary>
    public PlayerDisBaseInfo stWinner; //胜利者ID，0表示没有胜利者
    public ushort wWins; //胜利的次数
    public uint dwWinTime; //胜利的时间
    //本届竞技场最少开出目标报名金额，可变值，5个礼券起，第一次本届竞技赛后增加10个礼券，以后每服下一届竞技赛本值增加值减少1个礼券，当第二次本届竞技赛后，这个值增加值为9个礼券
	//每胜利一次本值增加(最少开出目标金额*增加系数)后的余数个礼券即本值是个浮动的动态值，即便第二次本届竞技赛后本次竞技赛的预计获得的金额小于5个礼券他也不能降低5个礼券此次就以5个礼券计算
    public ulong qwEntryFee; //本届竞技场总共收取的报名费
    public ulong qwRewardFee; //本届竞技场总共奖励的金币或者杀气
};
//竞技场通知
public class NTF_Arena
{
    public byte byType; //NOTIFY_ARENA_WIN为胜利通知，NOTIFY_ARENA_LOSE为失败通知
	public PlayerDisBaseInfo stBaseInfo;	//战士
	public ulong qwGold;	//获得的金币或者杀气数目
	public uint dwWins;	//当前的胜利场数，失败则此值为0
};
public class DailyTasksPkg
{
    /// <summary>
    /// wCount bounds the valid stTasks entries out of 1024.
    /// </summary>
    public ushort wCount;
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 1024 )]
    public DailyTaskInfo[] stTasks = new DailyTaskInfo[1024];
};
public class SGuildDisplayInfo //公会信息
{
    public uint dwGuildId;                  //公会ID
    /// <summary>
    /// stBulletin is null until a SGuildBulletin is assigned.
    /// </summary>
    public SGuildBulletin stBulletin;       //公告
    public ushort wMemberCount;             //公会成员数量
    public ushort wAPRate;                  //公会攻击百分比加成
    public ushort wDPRate;                  //公会防御百分比加成
    public ushort wCritical;                //公会暴击几率
    public ushort wMiss;                    //公会闪避几率
    public uint dwActivity;                 //公会活跃度
    public uint dwIntegral;                 //公会积分
    public uint dwRoleId;                   //请求去公会信息玩家ID,如果=0的话，下面为当前公会的信息
    public byte bySelfTitle;                //玩家当前头衔级别，1-5为有效值，会长为5，副会长为4，精英为3，普通成员为1，0为无效值
    public uint dwSelfContribution;         //玩家当前贡献度积分
    public uint dwCreatorId;                //公会创建者
    public byte byLevel;                    //公会等级
    public uint dwWood;                     //公会木材
    public uint dwStone;                    //公会石头
    public uint dwFood;                     //公会食品
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 32 )]
    public byte[] szName = new byte[32];    //公会名称
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 256 )]
    public byte[] szIcon = new byte[256];   //公会图标
};
public class SCriminalBoard //size   4+8*500 = 4004
{
    /// <summary>
    /// wCount bounds the valid SCriminalBoardItem entries out of 500.
    /// </summary>
    public ushort wCount;
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 500 )]
    public SCriminalBoardItem[] stBoard = new SCriminalBoardItem[500];
};
//副本抢占胜利通知
public class NTF_ExpSnatchPlace
{
	//这条通知用于服务器发送给客户端，表示本人抢占成功或者失败的结果
	public byte byType;	//NOTIFY_EXP_SNATCH_PLACE为抢占成功
	public byte byWin;	//0表示失败，1表示胜利
	public uint dwRoleId;	//抢夺这个副本的人的id但是不包括本人
}
public class SGuildProp //公会属性
{
    //服务器在客户端请求的时候要填写的
    //客户端先提交的结构，服务器再填写的结构
    public ushort wAPRate;          //公会攻击百分比加成
    public ushort wDPRate;          //公会防御百分比加成
    public ushort wMiss;            //公会闪避几率
    public ushort wCritical;        //公会暴击几率
    public uint dwWoods;            //公会木材
    public uint dwStones;           //公会石头
    public uint dwFoods;            //公会食品
    public SGuildBulletin stBulletin; //公会公告
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 32 )]
    public byte[] szName = new byte[32]; //公会名字
    //服务器要填写的结构
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 256 )]
    public byte[] szIcon = new byte[256]; //公会图标
};
public class NTF_Mercenary
{
    public byte byType; //NOTIFY_MERCENARY_KIND_HIRE为雇佣完成，NOTIFY_MERCENARY_KIND_EXPIRE为雇佣到期
	public uint dwMercenaryId;	//被雇佣的战士ID
	public uint dwOwnerId;	//雇佣者的id如果提示是被雇佣到期，这个为被雇用者ID
	public ulong qwGold;	//雇佣获得的金币
	public ulong qwPrice;	//雇佣的价格
};
public class STaskCDInfoList //Size = 1+8*32
{
	/// <summary>
	/// byCount bounds stCDList out of 32; 1 + 8 * 32 gives the 257-byte size.
	/// </summary>
	public byte byCount;
	[MarshalAs( UnmanagedType.ByValArray, SizeConst = 32 )]
	public STaskCDInfo[] stCDList = new STaskCDInfo[32];
};
//礼包码兑换的各种奖励
public class GIFT_CODE_AWARD //size = 16
{
    /// <summary>
    /// Four uint fields; reward kinds that do not apply stay 0, so one award can carry any mix of
    /// item, experience and glory.
    /// </summary>
    public uint dwItemId;		//奖励道具ID，没有ID的这个字段应为0
    public uint dwItemNum;		//奖励道具数目
    public uint dwExp;			//经验，没有经验的这个字段为0
    public uint dwGlory;		//荣誉 没有荣誉的这个为0
};
//公会战各个公会的排名
public class GUILD_RANK_INFO //Size = 4*5
{
	/// <summary>
	/// Five uint fields give the 20-byte size.
	/// </summary>
	public uint dwGuildID;	//公会的id
	public uint dwGuildLevel;	//等级
	public uint dwWood;	//木材
	public uint dwCredit;	//积分
	public uint dwBlessingLevel;	//祝福的等级
};
//公会战战斗记录详细子项
public class SGuildFightBattleLog //Size = 4*8+1
{
    /// <summary>
    /// One byte plus eight uint fields gives 1 + 4 * 8 = 33 bytes.
    /// </summary>
    public byte byType; //example GUI
    public uint dwRoleId; //激发战斗的目标ID
    public uint dwKiller; //杀手
    public uint dwKillerGuild; //杀手公会
    public uint dwVictorm; //受害者
    public uint dwVictormGuild; //受害者公会
    public uint dwTimeStamp; //发生的时间
    public uint dwSeq; //序号
    public uint dwWins; //嗜血时的连胜数值
};
public class SCriminalBoardItem
{
    /// <summary>
    /// A role with how many times it was wanted; SCriminalBoard holds up to 500 of these.
    /// </summary>
    public uint dwRoleId;
    public uint dwWantedTimes;
};
