/*
 * Serializes and deserializes game network messages field by field through a NetData buffer, with
 * one Encode/Decode pair per message type. Each Encode casts the untyped pHost to its message
 * type, appends that message's fields with NetData Add calls in a fixed order, and returns
 * poNetData.GetDataLen(). Each Decode creates a fresh message, hands it to the caller through
 * pHost straight away, reads the same fields back with the matching Del calls in the same order,
 * and returns 1. If any Add or Del reports -1, the method stops and returns -1. Nested structures
 * and repeated entries go to HeadProto codecs, and a count field sent ahead of the entries limits
 * how many are written or read.
 */
using System.Xml.Serialization;
using UnityEngine;

public partial class CliProto
{
	/// <summary>
	/// Writes the 16 fields of the quest-task result in this order: four dwords, one word, the
	/// byWin byte, two signed ints, three dwords and five bytes. The cast throws
	/// InvalidCastException if pHost holds any other type. Each Add is checked, so a failure
	/// partway through returns -1 with only the earlier fields written.
	/// </summary>
	public static int EncodeGC_GUILD_QUEST_TASK_DO_ACK(object pHost, NetData poNetData)
	{
		GC_GUILD_QUEST_TASK_DO_ACK pstCSGuildQuestTaskDoAck = (GC_GUILD_QUEST_TASK_DO_ACK)pHost;
		if (poNetData.AddDword(pstCSGuildQuestTaskDoAck.dwErrCode) == -1)
		{ return -1;}
		if (poNetData.AddDword(pstCSGuildQuestTaskDoAck.dwGuildId) == -1)
		{ return -1;}
		if (poNetData.AddDword(pstCSGuildQuestTaskDoAck.dwTaskId) == -1)
		{ return -1;}
		if (poNetData.AddDword(pstCSGuildQuestTaskDoAck.dwTaskParm) == -1)
		{ return -1;}
		if (poNetData.AddWord(pstCSGuildQuestTaskDoAck.wItemCount) == -1)
		{ return -1;}
		if (poNetData.AddByte(pstCSGuildQuestTaskDoAck.byWin) == -1)
		{ return -1;}
		// The two HP-loss values go through AddInt rather than AddDword, so they are the only
		// signed fields in this message, and the decoder must read them with DelInt.
		if (poNetData.AddInt(pstCSGuildQuestTaskDoAck.nMonsterHPLose) == -1)
		{ return -1;}
		if (poNetData.AddInt(pstCSGuildQuestTaskDoAck.nSelfHPLose) == -1)
		{ return -1;}
		if (poNetData.AddDword(pstCSGuildQuestTaskDoAck.dwExpGot) == -1)
		{ return -1;}
		if (poNetData.AddDword(pstCSGuildQuestTaskDoAck.dwGoldGot) == -1)
		{ return -1;}
		if (poNetData.AddDword(pstCSGuildQuestTaskDoAck.dwItemGot) == -1)
		{ return -1;}
		if (poNetData.AddByte(pstCSGuildQuestTaskDoAck.bySelfCritical) == -1)
		{ return -1;}
		if (poNetData.AddByte(pstCSGuildQuestTaskDoAck.byMonsterCritical) == -1)
		{ return -1;}
		if (poNetData.AddByte(pstCSGuildQuestTaskDoAck.bySelfMiss) == -1)
		{ return -1;}
		if (poNetData.AddByte(pstCSGuildQuestTaskDoAck.byMonsterMiss) == -1)
		{ return -1;}
		if (poNetData.AddByte(pstCSGuildQuestTaskDoAck.byMonsterCounter) == -1)
		{ return -1;}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Must read exactly the sequence that EncodeGC_GUILD_QUEST_TASK_DO_ACK writes. If wItemCount
	/// were read with DelDword instead of DelWord, byWin and every field after it would be read
	/// from the wrong position.
	/// </summary>
	public static int DecodeGC_GUILD_QUEST_TASK_DO_ACK(ref object pHost, NetData poNetData)
	{
		GC_GUILD_QUEST_TASK_DO_ACK pstCSGuildQuestTaskDoAck = new GC_GUILD_QUEST_TASK_DO_ACK();
		// pHost is set before any field is read. If a Del fails partway, the caller still holds
		// the object, with the fields read so far filled in and the rest left as the constructor
		// set them.
		pHost = pstCSGuildQuestTaskDoAck;
		if (poNetData.DelDword(ref pstCSGuildQuestTaskDoAck.dwErrCode) == -1)
		{ return -1;}
		if (poNetData.DelDword(ref pstCSGuildQuestTaskDoAck.dwGuildId) == -1)
		{ return -1;}
		if (poNetData.DelDword(ref pstCSGuildQuestTaskDoAck.dwTaskId) == -1)
		{ return -1;}
		if (poNetData.DelDword(ref pstCSGuildQuestTaskDoAck.dwTaskParm) == -1)
		{ return -1;}
		if (poNetData.DelWord(ref pstCSGuildQuestTaskDoAck.wItemCount) == -1)
		{ return -1;}
		if (poNetData.DelByte(ref pstCSGuildQuestTaskDoAck.byWin) == -1)
		{ return -1;}
		if (poNetData.DelInt(ref pstCSGuildQuestTaskDoAck.nMonsterHPLose) == -1)
		{ return -1;}
		if (poNetData.DelInt(ref pstCSGuildQuestTaskDoAck.nSelfHPLose) == -1)
		{ return -1;}
		if (poNetData.DelDword(ref pstCSGuildQuestTaskDoAck.dwExpGot) == -1)
		{ return -1;}
		if (poNetData.DelDword(ref pstCSGuildQuestTaskDoAck.dwGoldGot) == -1)
		{ return -1;}
		if (poNetData.DelDword(ref pstCSGuildQuestTaskDoAck.dwItemGot) == -1)
		{ return -1;}
		if (poNetData.DelByte(ref pstCSGuildQuestTaskDoAck.bySelfCritical) == -1)
		{ return -1;}
		if (poNetData.DelByte(ref pstCSGuildQuestTaskDoAck.byMonsterCritical) == -1)
		{ return -1;}
		if (poNetData.DelByte(ref pstCSGuildQuestTaskDoAck.bySelfMiss) == -1)
		{ return -1;}
		if (poNetData.DelByte(ref pstCSGuildQuestTaskDoAck.byMonsterMiss) == -1)
		{ return -1;}
		if (poNetData.DelByte(ref pstCSGuildQuestTaskDoAck.byMonsterCounter) == -1)
		{ return -1;}
		return 1;
	}
	/// <summary>
	/// Buy-task request: a guild id dword followed by one byPosition byte.
	/// </summary>
	public static int EncodeCG_GUILD_BUY_TASK_REQ(object pHost, NetData poNetData)
	{
		CG_GUILD_BUY_TASK_REQ pstCGGuildBuyTaskReq = (CG_GUILD_BUY_TASK_REQ)pHost;
		if (poNetData.AddDword(pstCGGuildBuyTaskReq.dwGuildId) == -1)
		{ return -1;}
		if (poNetData.AddByte(pstCGGuildBuyTaskReq.byPosition) == -1)
		{ return -1;}
		return poNetData.GetDataLen();
	}
	public static int DecodeCG_GUILD_BUY_TASK_REQ(ref object pHost, NetData poNetData)
	{
		CG_GUILD_BUY_TASK_REQ pstCGGuildBuyTaskReq = new CG_GUILD_BUY_TASK_REQ();
		pHost = pstCGGuildBuyTaskReq;
		if (poNetData.DelDword(ref pstCGGuildBuyTaskReq.dwGuildId) == -1)
		{ return -1;}
		if (poNetData.DelByte(ref pstCGGuildBuyTaskReq.byPosition) == -1)
		{ return -1;}
		return 1;
	}
	/// <summary>
	/// Arena identity notification: the role id dword, then two bytes, byIsArenaHost and byArenaId,
	/// in that order.
	/// </summary>
	public static int EncodeGC_PLAYER_ARENA_IDENTITY_NOTIFY(object pHost, NetData poNetData)
	{
		GC_PLAYER_ARENA_IDENTITY_NOTIFY pstCSPlayerArenaIdentityNotify = (GC_PLAYER_ARENA_IDENTITY_NOTIFY)pHost;
		if (poNetData.AddDword(pstCSPlayerArenaIdentityNotify.dwRoleId) == -1)
		{ return -1;}
		if (poNetData.AddByte(pstCSPlayerArenaIdentityNotify.byIsArenaHost) == -1)
		{ return -1;}
		if (poNetData.AddByte(pstCSPlayerArenaIdentityNotify.byArenaId) == -1)
		{ return -1;}
		return poNetData.GetDataLen();
	}
	public static int DecodeGC_PLAYER_ARENA_IDENTITY_NOTIFY(ref object pHost, NetData poNetData)
	{
		GC_PLAYER_ARENA_IDENTITY_NOTIFY pstCSPlayerArenaIdentityNotify = new GC_PLAYER_ARENA_IDENTITY_NOTIFY();
		pHost = pstCSPlayerArenaIdentityNotify;
		if (poNetData.DelDword(ref pstCSPlayerArenaIdentityNotify.dwRoleId) == -1)
		{ return -1;}
		if (poNetData.DelByte(ref pstCSPlayerArenaIdentityNotify.byIsArenaHost) == -1)
		{ return -1;}
		if (poNetData.DelByte(ref pstCSPlayerArenaIdentityNotify.byArenaId) == -1)
		{ return -1;}
		return 1;
	}
	/// <summary>
	/// Both price bounds are 64-bit and written with AddUint64. The decoder must use DelUint64 for
	/// each one, or the high bound would be read from the wrong offset.
	/// </summary>
	public static int EncodeCG_MERCENARY_LIST_REQ(object pHost, NetData poNetData)
	{
		CG_MERCENARY_LIST_REQ pstCGMercenaryListReq = (CG_MERCENARY_LIST_REQ)pHost;
		if (poNetData.AddUint64(pstCGMercenaryListReq.qwLowPrice) == -1)
		{ return -1;}
		if (poNetData.AddUint64(pstCGMercenaryListReq.qwHighPrice) == -1)
		{ return -1;}
		return poNetData.GetDataLen();
	}
	public static int DecodeCG_MERCENARY_LIST_REQ(ref object pHost, NetData poNetData)
	{
		CG_MERCENARY_LIST_REQ pstCGMercenaryListReq = new CG_MERCENARY_LIST_REQ();
		pHost = pstCGMercenaryListReq;
		if (poNetData.DelUint64(ref pstCGMercenaryListReq.qwLowPrice) == -1)
		{ return -1;}
		if (poNetData.DelUint64(ref pstCGMercenaryListReq.qwHighPrice) == -1)
		{ return -1;}
		return 1;
	}
	/// <summary>
	/// Guild kick notification. Its only field is the guild id.
	/// </summary>
	public static int EncodeGC_GUILD_KICK_NTF(object pHost, NetData poNetData)
	{
		GC_GUILD_KICK_NTF pstCSGuildKickNtf = (GC_GUILD_KICK_NTF)pHost;
		if (poNetData.AddDword(pstCSGuildKickNtf.dwGuildId) == -1)
		{ return -1;}
		return poNetData.GetDataLen();
	}
	public static int DecodeGC_GUILD_KICK_NTF(ref object pHost, NetData poNetData)
	{
		GC_GUILD_KICK_NTF pstCSGuildKickNtf = new GC_GUILD_KICK_NTF();
		pHost = pstCSGuildKickNtf;
		if (poNetData.DelDword(ref pstCSGuildKickNtf.dwGuildId) == -1)
		{ return -1;}
		return 1;
	}
	/// <summary>
	/// Item-use result: error code, template id, unbound count and bound count, all dwords. The two
	/// counts have the same width, so swapping their order on one side would exchange them without
	/// causing any read failure.
	/// </summary>
	public static int EncodeGC_ITEM_USE_ACK(object pHost, NetData poNetData)
	{
		GC_ITEM_USE_ACK pstCSItemUseAck = (GC_ITEM_USE_ACK)pHost;
		if (poNetData.AddDword(pstCSItemUseAck.dwErrCode) == -1)
		{ return -1;}
		if (poNetData.AddDword(pstCSItemUseAck.dwTemplateId) == -1)
		{ return -1;}
		if (poNetData.AddDword(pstCSItemUseAck.dwUnbindedCount) == -1)
		{ return -1;}
		if (poNetData.AddDword(pstCSItemUseAck.dwBindedCount) == -1)
		{ return -1;}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads the four dwords back in the order the encoder wrote them. The unbound count must come
	/// before the bound count.
	/// </summary>
	public static int DecodeGC_ITEM_USE_ACK(ref object pHost, NetData poNetData)
	{
		GC_ITEM_USE_ACK pstCSItemUseAck = new GC_ITEM_USE_ACK();
		pHost = pstCSItemUseAck;
		if (poNetData.DelDword(ref pstCSItemUseAck.dwErrCode) == -1)
		{ return -1;}
		if (poNetData.DelDword(ref pstCSItemUseAck.dwTemplateId) == -1)
		{ return -1;}
		if (poNetData.DelDword(ref pstCSItemUseAck.dwUnbindedCount) == -1)
		{ return -1;}
		if (poNetData.DelDword(ref pstCSItemUseAck.dwBindedCount) == -1)
		{ return -1;}
		return 1;
	}
	/// <summary>
	/// The guild id is written first. HeadProto.EncodeSGuildBulletin then appends the nested
	/// bulletin to the same buffer, so this message's length depends on what that codec writes.
	/// </summary>
	public static int EncodeCG_GUILD_MOD_BULLETIN_REQ(object pHost, NetData poNetData)
	{
		CG_GUILD_MOD_BULLETIN_REQ pstCGGuildModBulletinReq = (CG_GUILD_MOD_BULLETIN_REQ)pHost;
		if (poNetData.AddDword(pstCGGuildModBulletinReq.dwGuildId) == -1)
		{ return -1;}
		if (HeadProto.EncodeSGuildBulletin(pstCGGuildModBulletinReq.stBulletin, poNetData) == -1)
		{ return -1;}
		return poNetData.GetDataLen();
	}
	public static int DecodeCG_GUILD_MOD_BULLETIN_REQ(ref object pHost, NetData poNetData)
	{
		CG_GUILD_MOD_BULLETIN_REQ pstCGGuildModBulletinReq = new CG_GUILD_MOD_BULLETIN_REQ();
		pHost = pstCGGuildModBulletinReq;
		// objstBulletin starts as a plain object only because the ref parameter needs a value. The
		// cast below succeeds only if DecodeSGuildBulletin replaced it with an SGuildBulletin.
		object objstBulletin = new object();
		if (poNetData.DelDword(ref pstCGGuildModBulletinReq.dwGuildId) == -1)
		{ return -1;}
		if (HeadProto.DecodeSGuildBulletin(ref objstBulletin, poNetData) == -1)
		{ return -1;}
		// The bulletin is attached only after it has decoded successfully. If decoding fails,
		// stBulletin keeps the value the constructor gave it.
		pstCGGuildModBulletinReq.stBulletin = (SGuildBulletin)objstBulletin;
		return 1;
	}
	/// <summary>
	/// Boss refresh parameters: the current monster count, then the current kill count, both
	/// dwords.
	/// </summary>
	public static int EncodeSFBRefreshBossAckParam(object pHost, NetData poNetData)
	{
		SFBRefreshBossAckParam pstSFBRefreshBossAckParam = (SFBRefreshBossAckParam)pHost;
		if (poNetData.AddDword(pstSFBRefreshBossAckParam.dwCurMonsterCount) == -1)
		{ return -1;}
		if (poNetData.AddDword(pstSFBRefreshBossAckParam.dwCurKillCount) == -1)
		{ return -1;}
		return poNetData.GetDataLen();
	}
	public static int DecodeSFBRefreshBossAckParam(ref object pHost, NetData poNetData)
	{
		SFBRefreshBossAckParam pstSFBRefreshBossAckParam = new SFBRefreshBossAckParam();
		pHost = pstSFBRefreshBossAckParam;
		if (poNetData.DelDword(ref pstSFBRefreshBossAckParam.dwCurMonsterCount) == -1)
		{ return -1;}
		if (poNetData.DelDword(ref pstSFBRefreshBossAckParam.dwCurKillCount) == -1)
		{ return -1;}
		return 1;
	}
	/// <summary>
	/// Activity rank request: activity type, rank type and page index, written as three dwords in
	/// that order.
	/// </summary>
	public static int EncodeCG_ACTIVITY_RANK_REQ(object pHost, NetData poNetData)
	{
		CG_ACTIVITY_RANK_REQ pstCGActivityRankReq = (CG_ACTIVITY_RANK_REQ)pHost;
		if (poNetData.AddDword(pstCGActivityRankReq.dwActivityType) == -1)
		{ return -1;}
		if (poNetData.AddDword(pstCGActivityRankReq.dwRankType) == -1)
		{ return -1;}
		if (poNetData.AddDword(pstCGActivityRankReq.dwPageIndex) == -1)
		{ return -1;}
		return poNetData.GetDataLen();
	}
	public static int DecodeCG_ACTIVITY_RANK_REQ(ref object pHost, NetData poNetData)
	{
		CG_ACTIVITY_RANK_REQ pstCGActivityRankReq = new CG_ACTIVITY_RANK_REQ();
		pHost = pstCGActivityRankReq;
		if (poNetData.DelDword(ref pstCGActivityRankReq.dwActivityType) == -1)
		{ return -1;}
		if (poNetData.DelDword(ref pstCGActivityRankReq.dwRankType) == -1)
		{ return -1;}
		if (poNetData.DelDword(ref pstCGActivityRankReq.dwPageIndex) == -1)
		{ return -1;}
		return 1;
	}
	/// <summary>
	/// Fight player list request. Its only field is a word-sized cursor.
	/// </summary>
	public static int EncodeCG_FIGHT_PLAYER_LIST_REQ(object pHost, NetData poNetData)
	{
		CG_FIGHT_PLAYER_LIST_REQ pstCGFightPlayerListReq = (CG_FIGHT_PLAYER_LIST_REQ)pHost;
		if (poNetData.AddWord(pstCGFightPlayerListReq.wCursor) == -1)
		{ return -1;}
		return poNetData.GetDataLen();
	}
	public static int DecodeCG_FIGHT_PLAYER_LIST_REQ(ref object pHost, NetData poNetData)
	{
		CG_FIGHT_PLAYER_LIST_REQ pstCGFightPlayerListReq = new CG_FIGHT_PLAYER_LIST_REQ();
		pHost = pstCGFightPlayerListReq;
		if (poNetData.DelWord(ref pstCGFightPlayerListReq.wCursor) == -1)
		{ return -1;}
		return 1;
	}
	/// <summary>
	/// Heartbeat. It carries one dword index and nothing else.
	/// </summary>
	public static int EncodeCG_HEARTBEAT(object pHost, NetData poNetData)
	{
		CG_HEARTBEAT pstCGHeartBeat = (CG_HEARTBEAT)pHost;
		if (poNetData.AddDword(pstCGHeartBeat.dwIndex) == -1)
		{ return -1;}
		return poNetData.GetDataLen();
	}
	public static int DecodeCG_HEARTBEAT(ref object pHost, NetData poNetData)
	{
		CG_HEARTBEAT pstCGHeartBeat = new CG_HEARTBEAT();
		pHost = pstCGHeartBeat;
		if (poNetData.DelDword(ref pstCGHeartBeat.dwIndex) == -1)
		{ return -1;}
		return 1;
	}
	/// <summary>
	/// GM role property reply: the role id dword, then the nested stRrop structure, which
	/// HeadProto.EncodeRoleProp appends.
	/// </summary>
	public static int EncodeGC_GM_ROLE_PROP_ACK(object pHost, NetData poNetData)
	{
		GC_GM_ROLE_PROP_ACK pstGCGmRolePropAck = (GC_GM_ROLE_PROP_ACK)pHost;
		if (poNetData.AddDword(pstGCGmRolePropAck.dwRoleId) == -1)
		{ return -1;}
		if (HeadProto.EncodeRoleProp(pstGCGmRolePropAck.stRrop, poNetData) == -1)
		{ return -1;}
		return poNetData.GetDataLen();
	}
	public static int DecodeGC_GM_ROLE_PROP_ACK(ref object pHost, NetData poNetData)
	{
		GC_GM_ROLE_PROP_ACK pstGCGmRolePropAck = new GC_GM_ROLE_PROP_ACK();
		pHost = pstGCGmRolePropAck;
		// Same pattern as the bulletin decoder. The cast below works only if DecodeRoleProp stored
		// a RoleProp in objstRrop.
		object objstRrop = new object();
		if (poNetData.DelDword(ref pstGCGmRolePropAck.dwRoleId) == -1)
		{ return -1;}
		if (HeadProto.DecodeRoleProp(ref objstRrop, poNetData) == -1)
		{ return -1;}
		pstGCGmRolePropAck.stRrop = (RoleProp)objstRrop;
		return 1;
	}
	/// <summary>
	/// Join denial: the guild id, then the id of the role being denied, both dwords.
	/// </summary>
	public static int EncodeCG_GUILD_JOIN_DENY(object pHost, NetData poNetData)
	{
		CG_GUILD_JOIN_DENY pstCGGuildJoinDeny = (CG_GUILD_JOIN_DENY)pHost;
		if (poNetData.AddDword(pstCGGuildJoinDeny.dwGuildId) == -1)
		{ return -1;}
		if (poNetData.AddDword(pstCGGuildJoinDeny.dwRoleId) == -1)
		{ return -1;}
		return poNetData.GetDataLen();
	}
	public static int DecodeCG_GUILD_JOIN_DENY(ref object pHost, NetData poNetData)
	{
		CG_GUILD_JOIN_DENY pstCGGuildJoinDeny = new CG_GUILD_JOIN_DENY();
		pHost = pstCGGuildJoinDeny;
		if (poNetData.DelDword(ref pstCGGuildJoinDeny.dwGuildId) == -1)
		{ return -1;}
		if (poNetData.DelDword(ref pstCGGuildJoinDeny.dwRoleId) == -1)
		{ return -1;}
		return 1;
	}
	/// <summary>
	/// Gift request: target id, item id and count, three dwords in that order.
	/// </summary>
	public static int EncodeCG_SEND_GIFT_REQ(object pHost, NetData poNetData)
	{
		CG_SEND_GIFT_REQ pstCGSendGiftReq = (CG_SEND_GIFT_REQ)pHost;
		if (poNetData.AddDword(pstCGSendGiftReq.dwTargetId) == -1)
		{ return -1;}
		if (poNetData.AddDword(pstCGSendGiftReq.dwItemId) == -1)
		{ return -1;}
		if (poNetData.AddDword(pstCGSendGiftReq.dwCount) == -1)
		{ return -1;}
		return poNetData.GetDataLen();
	}
	public static int DecodeCG_SEND_GIFT_REQ(ref object pHost, NetData poNetData)
	{
		CG_SEND_GIFT_REQ pstCGSendGiftReq = new CG_SEND_GIFT_REQ();
		pHost = pstCGSendGiftReq;
		if (poNetData.DelDword(ref pstCGSendGiftReq.dwTargetId) == -1)
		{ return -1;}
		if (poNetData.DelDword(ref pstCGSendGiftReq.dwItemId) == -1)
		{ return -1;}
		if (poNetData.DelDword(ref pstCGSendGiftReq.dwCount) == -1)
		{ return -1;}
		return 1;
	}
	/// <summary>
	/// Choose-role reply. Its only field is the error code dword.
	/// </summary>
	public static int EncodeGC_LOGIN_CHOOSE_ROLE_ACK(object pHost, NetData poNetData)
	{
		GC_LOGIN_CHOOSE_ROLE_ACK pstGCTiLoginchooseroleack = (GC_LOGIN_CHOOSE_ROLE_ACK)pHost;
		if (poNetData.AddDword(pstGCTiLoginchooseroleack.dwErrCode) == -1)
		{ return -1;}
		return poNetData.GetDataLen();
	}
	public static int DecodeGC_LOGIN_CHOOSE_ROLE_ACK(ref object pHost, NetData poNetData)
	{
		GC_LOGIN_CHOOSE_ROLE_ACK pstGCTiLoginchooseroleack = new GC_LOGIN_CHOOSE_ROLE_ACK();
		pHost = pstGCTiLoginchooseroleack;
		if (poNetData.DelDword(ref pstGCTiLoginchooseroleack.dwErrCode) == -1)
		{ return -1;}
		return 1;
	}
	/// <summary>
	/// Buy-points reply. Like the choose-role reply, it carries only the error code dword.
	/// </summary>
	public static int EncodeGC_BUY_POINTS_ACK(object pHost, NetData poNetData)
	{
		GC_BUY_POINTS_ACK pstGCBuyPointsAck = (GC_BUY_POINTS_ACK)pHost;
		if (poNetData.AddDword(pstGCBuyPointsAck.dwErrCode) == -1)
		{ return -1;}
		return poNetData.GetDataLen();
	}
	public static int DecodeGC_BUY_POINTS_ACK(ref object pHost, NetData poNetData)
	{
		GC_BUY_POINTS_ACK pstGCBuyPointsAck = new GC_BUY_POINTS_ACK();
		pHost = pstGCBuyPointsAck;
		if (poNetData.DelDword(ref pstGCBuyPointsAck.dwErrCode) == -1)
		{ return -1;}
		return 1;
	}
	/// <summary>
	/// Advanced clear-cooldown reply. Its only field is the error code dword.
	/// </summary>
	public static int EncodeGC_GUMBLING_ADVANCED_CLEAR_CD_ACK(object pHost, NetData poNetData)
	{
		GC_GUMBLING_ADVANCED_CLEAR_CD_ACK pstGCGumblingAdvancedClearCdAck = (GC_GUMBLING_ADVANCED_CLEAR_CD_ACK)pHost;
		if (poNetData.AddDword(pstGCGumblingAdvancedClearCdAck.dwErrCode) == -1)
		{ return -1;}
		return poNetData.GetDataLen();
	}
	public static int DecodeGC_GUMBLING_ADVANCED_CLEAR_CD_ACK(ref object pHost, NetData poNetData)
	{
		GC_GUMBLING_ADVANCED_CLEAR_CD_ACK pstGCGumblingAdvancedClearCdAck = new GC_GUMBLING_ADVANCED_CLEAR_CD_ACK();
		pHost = pstGCGumblingAdvancedClearCdAck;
		if (poNetData.DelDword(ref pstGCGumblingAdvancedClearCdAck.dwErrCode) == -1)
		{ return -1;}
		return 1;
	}
	/// <summary>
	/// A five-field header (wCursor, wTotal, byCount, byPageSize, wMyRank) is written before the
	/// entries, and byCount decides how many entries follow. For example, byCount = 4 writes the
	/// header and then stpage[0] to stpage[3], while byCount = 0 writes the header only.
	/// </summary>
	public static int EncodeGC_TOUGH_RANK_ACK(object pHost, NetData poNetData)
	{
		GC_TOUGH_RANK_ACK pstGCToughRankAck = (GC_TOUGH_RANK_ACK)pHost;
		if (poNetData.AddWord(pstGCToughRankAck.wCursor) == -1)
		{ return -1;}
		if (poNetData.AddWord(pstGCToughRankAck.wTotal) == -1)
		{ return -1;}
		if (poNetData.AddByte(pstGCToughRankAck.byCount) == -1)
		{ return -1;}
		if (poNetData.AddByte(pstGCToughRankAck.byPageSize) == -1)
		{ return -1;}
		if (poNetData.AddWord(pstGCToughRankAck.wMyRank) == -1)
		{ return -1;}
			// The loop stops at 10 or at byCount, whichever comes first. stpage must therefore
			// hold at least that many entries, or indexing stpage[i] throws.
			for(int i=0; i< 10; i++)
			{
				if(i>=pstGCToughRankAck.byCount)
						break;
			if (HeadProto.EncodeSToughBoardItem(pstGCToughRankAck.stpage[i], poNetData) == -1)
			{ return -1;}
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// byCount is read as part of the header before the loop, so the loop knows how many board
	/// items follow. The limit of 10 matches the encoder.
	/// </summary>
	public static int DecodeGC_TOUGH_RANK_ACK(ref object pHost, NetData poNetData)
	{
		GC_TOUGH_RANK_ACK pstGCToughRankAck = new GC_TOUGH_RANK_ACK();
		pHost = pstGCToughRankAck;
		// A single objstpage variable is reused for every loop pass. Each decoded entry is cast
		// and stored in stpage[i] before the next decode call overwrites the variable.
		object objstpage = new object();
		if (poNetData.DelWord(ref pstGCToughRankAck.wCursor) == -1)
		{ return -1;}
		if (poNetData.DelWord(ref pstGCToughRankAck.wTotal) == -1)
		{ return -1;}
		if (poNetData.DelByte(ref pstGCToughRankAck.byCount) == -1)
		{ return -1;}
		if (poNetData.DelByte(ref pstGCToughRankAck.byPageSize) == -1)
		{ return -1;}
		if (poNetData.DelWord(ref pstGCToughRankAck.wMyRank) == -1)
		{ return -1;}
			for(int i=0; i< 10; i++)
			{
				if(i>=pstGCToughRankAck.byCount)
						break;
			if (HeadProto.DecodeSToughBoardItem(ref objstpage, poNetData) == -1)
			{ return -1;}
			// The cast succeeds only if DecodeSToughBoardItem stored an SToughBoardItem in
			// objstpage.
			pstGCToughRankAck.stpage[i] = (SToughBoardItem)objstpage;
		}
		return 1;
	}
	/// <summary>
	/// Login request: dwProtoVersion, then wInfoLen, then wInfoLen bytes of byInfo, each written
	/// with its own AddByte call. The length goes first so the decoder knows how many bytes to
	/// read. For example, wInfoLen = 3 writes the version, the value 3, and byInfo[0] to byInfo[2].
	/// </summary>
	public static int EncodeCG_LOGIN_REQ(object pHost, NetData poNetData)
	{
		CG_LOGIN_REQ pstCGLoginReq = (CG_LOGIN_REQ)pHost;
		if (poNetData.AddDword(pstCGLoginReq.dwProtoVersion) == -1)
		{ return -1;}
		if (poNetData.AddWord(pstCGLoginReq.wInfoLen) == -1)
		{ return -1;}
			// The loop is capped at 1024 passes, and the check inside stops it earlier once
			// wInfoLen bytes have been written.
			for(int i=0; i< 1024; i++)
			{
				if(i>=pstCGLoginReq.wInfoLen)
						break;
			if (poNetData.AddByte(pstCGLoginReq.byInfo[i]) == -1)
			{ return -1;}
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads the version and then the length, and uses that length to decide how many bytes to
	/// read.
	/// </summary>
	public static int DecodeCG_LOGIN_REQ(ref object pHost, NetData poNetData)
	{
		CG_LOGIN_REQ pstCGLoginReq = new CG_LOGIN_REQ();
		pHost = pstCGLoginReq;
		if (poNetData.DelDword(ref pstCGLoginReq.dwProtoVersion) == -1)
		{ return -1;}
		if (poNetData.DelWord(ref pstCGLoginReq.wInfoLen) == -1)
		{ return -1;}
			// Each byte is written straight into byInfo[i]. The constructor must therefore already
			// provide a byInfo with room for up to 1024 bytes, or the indexing fails.
			for(int i=0; i< 1024; i++)
			{
				if(i>=pstCGLoginReq.wInfoLen)
						break;
			if (poNetData.DelByte(ref pstCGLoginReq.byInfo[i]) == -1)
			{ return -1;}
		}
		return 1;
	}
	/// <summary>
	/// Gumbling fight request. The message has no fields, so the encoder adds nothing and returns
	/// GetDataLen() with the buffer as it was.
	/// </summary>
	public static int EncodeCG_GUMBLING_FIGHT_REQ(object pHost, NetData poNetData)
	{
		CG_GUMBLING_FIGHT_REQ pstFBGumblingReq = (CG_GUMBLING_FIGHT_REQ)pHost;
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Only creates the empty message and passes it out. No read is made, so this decoder cannot
	/// fail.
	/// </summary>
	public static int DecodeCG_GUMBLING_FIGHT_REQ(ref object pHost, NetData poNetData)
	{
		CG_GUMBLING_FIGHT_REQ pstFBGumblingReq = new CG_GUMBLING_FIGHT_REQ();
		pHost = pstFBGumblingReq;
		return 1;
	}
	/// <summary>
	/// Wanted notification: the byType byte, then the nested stBaseInfo, which
	/// HeadProto.EncodePlayerDisBaseInfo appends.
	/// </summary>
	public static int EncodeGC_WANTED_NTF(object pHost, NetData poNetData)
	{
		GC_WANTED_NTF pstGCWantedNtf = (GC_WANTED_NTF)pHost;
		if (poNetData.AddByte(pstGCWantedNtf.byType) == -1)
		{ return -1;}
		if (HeadProto.EncodePlayerDisBaseInfo(pstGCWantedNtf.stBaseInfo, poNetData) == -1)
		{ return -1;}
		return poNetData.GetDataLen();
	}
	public static int DecodeGC_WANTED_NTF(ref object pHost, NetData poNetData)
	{
		GC_WANTED_NTF pstGCWantedNtf = new GC_WANTED_NTF();
		pHost = pstGCWantedNtf;
		// Placeholder for the ref parameter. The cast below works only if DecodePlayerDisBaseInfo
		// stored a PlayerDisBaseInfo in it.
		object objstBaseInfo = new object();
		if (poNetData.DelByte(ref pstGCWantedNtf.byType) == -1)
		{ return -1;}
		if (HeadProto.DecodePlayerDisBaseInfo(ref objstBaseInfo, poNetData) == -1)
		{ return -1;}
		pstGCWantedNtf.stBaseInfo = (PlayerDisBaseInfo)objstBaseInfo;
		return 1;
	}
	/// <summary>
	/// Role data request. Like the gumbling fight request, it has no fields to write or read.
	/// </summary>
	public static int EncodeCG_ROLEDATA_REQ(object pHost, NetData poNetData)
	{
		CG_ROLEDATA_REQ pstTiRoledataReq = (CG_ROLEDATA_REQ)pHost;
		return poNetData.GetDataLen();
	}
	public static int DecodeCG_ROLEDATA_REQ(ref object pHost, NetData poNetData)
	{
		CG_ROLEDATA_REQ pstTiRoledataReq = new CG_ROLEDATA_REQ();
		pHost = pstTiRoledataReq;
		return 1;
	}
	/// <summary>
	/// World boss log request. Its only field is a dwTime dword.
	/// </summary>
	public static int EncodeCG_WORLD_BOSS_LOG_REQ(object pHost, NetData poNetData)
	{
		CG_WORLD_BOSS_LOG_REQ pstCGWorldBossLogReq = (CG_WORLD_BOSS_LOG_REQ)pHost;
		if (poNetData.AddDword(pstCGWorldBossLogReq.dwTime) == -1)
		{ return -1;}
		return poNetData.GetDataLen();
	}
	public static int DecodeCG_WORLD_BOSS_LOG_REQ(ref object pHost, NetData poNetData)
	{
		CG_WORLD_BOSS_LOG_REQ pstCGWorldBossLogReq = new CG_WORLD_BOSS_LOG_REQ();
		pHost = pstCGWorldBossLogReq;
		if (poNetData.DelDword(ref pstCGWorldBossLogReq.dwTime) == -1)
		{ return -1;}
		return 1;
	}
	/// <summary>
	/// Wanted request: the role id dword, then the 64-bit qwReward, then the byId and byType bytes.
	/// The fields have different widths, so the decoder must use the same order and the same Del
	/// method for each, or every later field is misread.
	/// </summary>
	public static int EncodeCG_ISSUE_WANTED_REQ_EXT(object pHost, NetData poNetData)
	{
		CG_ISSUE_WANTED_REQ_EXT pstCGWantedLevel = (CG_ISSUE_WANTED_REQ_EXT)pHost;
		if (poNetData.AddDword(pstCGWantedLevel.dwWantedRoleId) == -1)
		{ return -1;}
		if (poNetData.AddUint64(pstCGWantedLevel.qwReward) == -1)
		{ return -1;}
		if (poNetData.AddByte(pstCGWantedLevel.byId) == -1)
		{ return -1;}
		if (poNetData.AddByte(pstCGWantedLevel.byType) == -1)
		{ return -1;}
		return poNetData.GetDataLen();
	}
	public static int DecodeCG_ISSUE_WANTED_REQ_EXT(ref object pHost, NetData poNetData)
	{
		CG_ISSUE_WANTED_REQ_EXT pstCGWantedLevel = new CG_ISSUE_WANTED_REQ_EXT();
		pHost = pstCGWantedLevel;
		if (poNetData.DelDword(ref pstCGWantedLevel.dwWantedRoleId) == -1)
		{ return -1;}
		if (poNetData.DelUint64(ref pstCGWantedLevel.qwReward) == -1)
		{ return -1;}
		if (poNetData.DelByte(ref pstCGWantedLevel.byId) == -1)
		{ return -1;}
		if (poNetData.DelByte(ref pstCGWantedLevel.byType) == -1)
		{ return -1;}
		return 1;
	}
	/// <summary>
	/// Guild battle registration reply: error code, HP and guild credit, as three dwords in that
	/// order.
	/// </summary>
	public static int EncodeGC_GUILD_FIGHT_BATTLE_REGISTER_ACK(object pHost, NetData poNetData)
	{
		GC_GUILD_FIGHT_BATTLE_REGISTER_ACK pstCSRegisterBattleAck = (GC_GUILD_FIGHT_BATTLE_REGISTER_ACK)pHost;
		if (poNetData.AddDword(pstCSRegisterBattleAck.dwErrCode) == -1)
		{ return -1;}
		if (poNetData.AddDword(pstCSRegisterBattleAck.dwHP) == -1)
		{ return -1;}
		if (poNetData.AddDword(pstCSRegisterBattleAck.dwGuildCredit) == -1)
		{ return -1;}
		return poNetData.GetDataLen();
	}
	public static int DecodeGC_GUILD_FIGHT_BATTLE_REGISTER_ACK(ref object pHost, NetData poNetData)
	{
		GC_GUILD_FIGHT_BATTLE_REGISTER_ACK pstCSRegisterBattleAck = new GC_GUILD_FIGHT_BATTLE_REGISTER_ACK();
		pHost = pstCSRegisterBattleAck;
		if (poNetData.DelDword(ref pstCSRegisterBattleAck.dwErrCode) == -1)
		{ return -1;}
		if (poNetData.DelDword(ref pstCSRegisterBattleAck.dwHP) == -1)
		{ return -1;}
		if (poNetData.DelDword(ref pstCSRegisterBattleAck.dwGuildCredit) == -1)
		{ return -1;}
		return 1;
	}
	/// <summary>
	/// Winner-guild request. It has no fields, so both the encoder and the decoder only deal with
	/// the empty object.
	/// </summary>
	public static int EncodeCG_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_REQ(object pHost, NetData poNetData)
	{
		CG_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_REQ pstCSGetWinnerGuildReq = (CG_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_REQ)pHost;
		return poNetData.GetDataLen();
	}
	public static int DecodeCG_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_REQ(ref object pHost, NetData poNetData)
	{
		CG_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_REQ pstCSGetWinnerGuildReq = new CG_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_REQ();
		pHost = pstCSGetWinnerGuildReq;
		return 1;
	}
	/// <summary>
	/// Same layout as the tough rank reply, but each entry is an SHeroBoardItem written by
	/// HeadProto.EncodeSHeroBoardItem. At most 10 entries are written, limited further by byCount.
	/// </summary>
	public static int EncodeGC_HERO_RANK_ACK(object pHost, NetData poNetData)
	{
		GC_HERO_RANK_ACK pstGCTiHerorankack = (GC_HERO_RANK_ACK)pHost;
		if (poNetData.AddWord(pstGCTiHerorankack.wCursor) == -1)
		{ return -1;}
		if (poNetData.AddWord(pstGCTiHerorankack.wTotal) == -1)
		{ return -1;}
		if (poNetData.AddByte(pstGCTiHerorankack.byCount) == -1)
		{ return -1;}
		if (poNetData.AddByte(pstGCTiHerorankack.byPageSize) == -1)
		{ return -1;}
		if (poNetData.AddWord(pstGCTiHerorankack.wMyRank) == -1)
		{ return -1;}
			for(int i=0; i< 10; i++)
			{
				if(i>=pstGCTiHerorankack.byCount)
						break;
			if (HeadProto.EncodeSHeroBoardItem(pstGCTiHerorankack.stpage[i], poNetData) == -1)
			{ return -1;}
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads the five header fields, then byCount hero entries up to 10, reusing objstpage for each
	/// entry and storing it in stpage[i].
	/// </summary>
	public static int DecodeGC_HERO_RANK_ACK(ref object pHost, NetData poNetData)
	{
		GC_HERO_RANK_ACK pstGCTiHerorankack = new GC_HERO_RANK_ACK();
		pHost = pstGCTiHerorankack;
		object objstpage = new object();
		if (poNetData.DelWord(ref pstGCTiHerorankack.wCursor) == -1)
		{ return -1;}
		if (poNetData.DelWord(ref pstGCTiHerorankack.wTotal) == -1)
		{ return -1;}
		if (poNetData.DelByte(ref pstGCTiHerorankack.byCount) == -1)
		{ return -1;}
		if (poNetData.DelByte(ref pstGCTiHerorankack.byPageSize) == -1)
		{ return -1;}
		if (poNetData.DelWord(ref pstGCTiHerorankack.wMyRank) == -1)
		{ return -1;}
			for(int i=0; i< 10; i++)
			{
				if(i>=pstGCTiHerorankack.byCount)
						break;
			if (HeadProto.DecodeSHeroBoardItem(ref objstpage, poNetData) == -1)
			{ return -1;}
			// The cast succeeds only if DecodeSHeroBoardItem stored an SHeroBoardItem in
			// objstpage.
			pstGCTiHerorankack.stpage[i] = (SHeroBoardItem)objstpage;
		}
		return 1;
	}
	/// <summary>
	/// Daily award: the byDays byte comes before the item id and count dwords, so the decoder must
	/// read the byte first.
	/// </summary>
	public static int EncodeGC_DAILY_AWARD(object pHost, NetData poNetData)
	{
		GC_DAILY_AWARD pstGCDailyAward = (GC_DAILY_AWARD)pHost;
		if (poNetData.AddByte(pstGCDailyAward.byDays) == -1)
		{ return -1;}
		if (poNetData.AddDword(pstGCDailyAward.dwItemId) == -1)
		{ return -1;}
		if (poNetData.AddDword(pstGCDailyAward.dwCount) == -1)
		{ return -1;}
		return poNetData.GetDataLen();
	}
	public static int DecodeGC_DAILY_AWARD(ref object pHost, NetData poNetData)
	{
		GC_DAILY_AWARD pstGCDailyAward = new GC_DAILY_AWARD();
		pHost = pstGCDailyAward;
		if (poNetData.DelByte(ref pstGCDailyAward.byDays) == -1)
		{ return -1;}
		if (poNetData.DelDword(ref pstGCDailyAward.dwItemId) == -1)
		{ return -1;}
		if (poNetData.DelDword(ref pstGCDailyAward.dwCount) == -1)
		{ return -1;}
		return 1;
	}
	/// <summary>
	/// Refresh-daily-count request. It has no fields, so only the empty object is encoded or
	/// created.
	/// </summary>
	public static int EncodeCG_REFRESH_DAILY_COUNT_REQ(object pHost, NetData poNetData)
	{
		CG_REFRESH_DAILY_COUNT_REQ pstCGRefreshDailyCountReq = (CG_REFRESH_DAILY_COUNT_REQ)pHost;
		return poNetData.GetDataLen();
	}
	public static int DecodeCG_REFRESH_DAILY_COUNT_REQ(ref object pHost, NetData poNetData)
	{
		CG_REFRESH_DAILY_COUNT_REQ pstCGRefreshDailyCountReq = new CG_REFRESH_DAILY_COUNT_REQ();
		pHost = pstCGRefreshDailyCountReq;
		return 1;
	}
	/// <summary>
	/// Incoming gift: the same three-dword layout as the gift request, with the giver's id where
	/// the request has the target's id.
	/// </summary>
	public static int EncodeGC_INCOMING_GIFT(object pHost, NetData poNetData)
	{
		GC_INCOMING_GIFT pstGCGiverInfoAck = (GC_INCOMING_GIFT)pHost;
		if (poNetData.AddDword(pstGCGiverInfoAck.dwGiverId) == -1)
		{ return -1;}
		if (poNetData.AddDword(pstGCGiverInfoAck.dwItemId) == -1)
		{ return -1;}
		if (poNetData.AddDword(pstGCGiverInfoAck.dwCount) == -1)
		{ return -1;}
		return poNetData.GetDataLen();
	}
	public static int DecodeGC_INCOMING_GIFT(ref object pHost, NetData poNetData)
	{
		GC_INCOMING_GIFT pstGCGiverInfoAck = new GC_INCOMING_GIFT();
		pHost = pstGCGiverInfoAck;
		if (poNetData.DelDword(ref pstGCGiverInfoAck.dwGiverId) == -1)
		{ return -1;}
		if (poNetData.DelDword(ref pstGCGiverInfoAck.dwItemId) == -1)
		{ return -1;}
		if (poNetData.DelDword(ref pstGCGiverInfoAck.dwCount) == -1)
		{ return -1;}
		return 1;
	}
	/// <summary>
	/// Skill study request: the skill id, then the count, both dwords.
	/// </summary>
	public static int EncodeCG_SKILL_STUDY_REQ(object pHost, NetData poNetData)
	{
		CG_SKILL_STUDY_REQ pstCGSkillStudyReq = (CG_SKILL_STUDY_REQ)pHost;
		if (poNetData.AddDword(pstCGSkillStudyReq.dwSkillId) == -1)
		{ return -1;}
		if (poNetData.AddDword(pstCGSkillStudyReq.dwCount) == -1)
		{ return -1;}
		return poNetData.GetDataLen();
	}
	public static int DecodeCG_SKILL_STUDY_REQ(ref object pHost, NetData poNetData)
	{
		CG_SKILL_STUDY_REQ pstCGSkillStudyReq = new CG_SKILL_STUDY_REQ();
		pHost = pstCGSkillStudyReq;
		if (poNetData.DelDword(ref pstCGSkillStudyReq.dwSkillId) == -1)
		{ return -1;}
		if (poNetData.DelDword(ref pstCGSkillStudyReq.dwCount) == -1)
		{ return -1;}
		return 1;
	}
}
