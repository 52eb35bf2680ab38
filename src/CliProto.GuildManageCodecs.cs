/*
 * Static codec pairs that write message objects into a NetData buffer and read them back, one
 * Encode and one Decode per message type. Encode casts the untyped host to its concrete type,
 * appends each field in a fixed order with NetData's Add calls, and returns -1 at the first failed
 * append. Otherwise it returns whatever GetDataLen reports. Decode builds a new instance, hands it
 * out through the ref parameter, removes the same fields in the same order with the matching Del
 * calls, and returns 1 or -1. Nested structures and counted arrays go through per-structure
 * codecs, so each Encode and its Decode must list identical fields, widths and order.
 */
using UnityEngine;

public partial class CliProto
{	
	/// <summary>
	/// Writes the guild id, then the role id, then the one-byte title. The decoder below reads them
	/// back in exactly this order.
	/// </summary>
	public static int EncodeCG_GUILD_MOD_MEM_TITLE_REQ(object pHost, NetData poNetData)
	{
		// A host of any other type makes this cast throw an exception rather than return -1.
		CG_GUILD_MOD_MEM_TITLE_REQ host = (CG_GUILD_MOD_MEM_TITLE_REQ)pHost;

		if(poNetData.AddDword(host.dwGuildId) == -1)
			return -1;

		if(poNetData.AddDword(host.dwRoleId) == -1)
			return -1;

		if(poNetData.AddByte(host.byTitle) == -1)
			return -1;

		// The result is the length NetData reports after the appends, not a count of bytes added
		// by this call. Callers treat any value other than -1 as success.
		return poNetData.GetDataLen();
		
	}

	/// <summary>
	/// Fields are read back in the same order the encoder wrote them: guild id, role id, then title
	/// byte.
	/// </summary>
	public static int DecodeCG_GUILD_MOD_MEM_TITLE_REQ(ref object pHost, NetData poNetData)
	{
		CG_GUILD_MOD_MEM_TITLE_REQ host = new CG_GUILD_MOD_MEM_TITLE_REQ();
		// The new instance is published before any field is read. If a read fails, the caller
		// still holds a partly filled object whose remaining fields keep their defaults.
		pHost = host;

		if(poNetData.DelDword(ref host.dwGuildId) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwRoleId) == -1)
			return -1;

		if(poNetData.DelByte(ref host.byTitle) == -1)
			return -1;

		// Decoders report success with 1, not with a length, unlike the encoders.
		return 1;
	}

	public static int EncodeGC_BIND_ACCOUNT_ACK(object pHost, NetData poNetData)
	{
		GC_BIND_ACCOUNT_ACK host = (GC_BIND_ACCOUNT_ACK)pHost;

		if(poNetData.AddDword(host.dwErrCode) == -1)
			return -1;

		if(poNetData.AddByte(host.byPlatform) == -1)
			return -1;

		// The limit of 100 passed here must equal the one DelString uses in the decoder, so both
		// sides agree on how the string is laid out.
		if(poNetData.AddString(host.szPlatformId, 100) == -1)
			return -1;

		return poNetData.GetDataLen();
		
	}

	public static int DecodeGC_BIND_ACCOUNT_ACK(ref object pHost, NetData poNetData)
	{
		GC_BIND_ACCOUNT_ACK host = new GC_BIND_ACCOUNT_ACK();
		pHost = host;

		if(poNetData.DelDword(ref host.dwErrCode) == -1)
			return -1;

		if(poNetData.DelByte(ref host.byPlatform) == -1)
			return -1;

		if(poNetData.DelString(ref host.szPlatformId, 100) == -1)
			return -1;

		return 1;
	}

	/// <summary>
	/// Six dwords in a fixed order: activity type, start flag, time left, boss maximum and current
	/// HP, and attack cooldown.
	/// </summary>
	public static int EncodeGC_ACTIVITY_STATE_ACK(object pHost, NetData poNetData)
	{
		GC_ACTIVITY_STATE_ACK host = (GC_ACTIVITY_STATE_ACK)pHost;

		if(poNetData.AddDword(host.dwActivityType) == -1)
			return -1;

		if(poNetData.AddDword(host.dwIsStart) == -1)
			return -1;

		if(poNetData.AddDword(host.dwLeftTime) == -1)
			return -1;

		if(poNetData.AddDword(host.dwBossMaxHP) == -1)
			return -1;

		if(poNetData.AddDword(host.dwBossHP) == -1)
			return -1;

		if(poNetData.AddDword(host.dwAttackCooldown) == -1)
			return -1;

		return poNetData.GetDataLen();
		
	}

	public static int DecodeGC_ACTIVITY_STATE_ACK(ref object pHost, NetData poNetData)
	{
		GC_ACTIVITY_STATE_ACK host = new GC_ACTIVITY_STATE_ACK();
		pHost = host;

		if(poNetData.DelDword(ref host.dwActivityType) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwIsStart) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwLeftTime) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwBossMaxHP) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwBossHP) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwAttackCooldown) == -1)
			return -1;

		return 1;
	}

	/// <summary>
	/// Nine scalar fields, then a nested fight-procedure structure, then three more dwords. The
	/// nested block sits between the money and cooldown fields, and the decoder must read it at
	/// that same point.
	/// </summary>
	public static int EncodeGC_ACTIVITY_PLAYER_ATTACK_ACK(object pHost, NetData poNetData)
	{
		GC_ACTIVITY_PLAYER_ATTACK_ACK host = (GC_ACTIVITY_PLAYER_ATTACK_ACK)pHost;

		if(poNetData.AddDword(host.dwActivityType) == -1)
			return -1;

		if(poNetData.AddDword(host.dwErrorCode) == -1)
			return -1;

		if(poNetData.AddDword(host.dwTargetType) == -1)
			return -1;

		if(poNetData.AddDword(host.dwTargetID) == -1)
			return -1;

		if(poNetData.AddDword(host.dwTargetMaxHP) == -1)
			return -1;

		// Hurt is the one signed field here, written with AddInt where its neighbours use
		// AddDword. The decoder must use DelInt to match.
		if(poNetData.AddInt(host.nTargetHurt) == -1)
			return -1;

		if(poNetData.AddDword(host.dwTargetHP) == -1)
			return -1;

		if(poNetData.AddDword(host.dwSelfSP) == -1)
			return -1;

		if(poNetData.AddDword(host.dwUseMoney) == -1)
			return -1;

		// The nested encoder appends into the same buffer, so its bytes continue directly after
		// dwUseMoney.
		if(HeadProto.EncodeSFightProcedure(host.stFightProcedure, poNetData) == -1)
			return -1;

		if(poNetData.AddDword(host.dwCooldown) == -1)
			return -1;

		if(poNetData.AddDword(host.dwDropItemID) == -1)
			return -1;

		if(poNetData.AddDword(host.dwDropItemNum) == -1)
			return -1;

		return poNetData.GetDataLen();
		
	}

	public static int DecodeGC_ACTIVITY_PLAYER_ATTACK_ACK(ref object pHost, NetData poNetData)
	{
		GC_ACTIVITY_PLAYER_ATTACK_ACK host = new GC_ACTIVITY_PLAYER_ATTACK_ACK();
		pHost = host;

		// This object only serves as the ref slot that nested decoders replace. Its initial value
		// is never copied into the host.
		object objSubStruct = new object();

		if(poNetData.DelDword(ref host.dwActivityType) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwErrorCode) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwTargetType) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwTargetID) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwTargetMaxHP) == -1)
			return -1;

		if(poNetData.DelInt(ref host.nTargetHurt) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwTargetHP) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwSelfSP) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwUseMoney) == -1)
			return -1;

		// A failure inside the nested structure aborts the whole message. The trailing cooldown
		// and drop fields then stay at their defaults.
		if(HeadProto.DecodeSFightProcedure(ref objSubStruct, poNetData) == -1)
			return -1;
		// The cast throws if the nested decoder stored something other than an SFightProcedure.
		host.stFightProcedure = (SFightProcedure)objSubStruct;

		if(poNetData.DelDword(ref host.dwCooldown) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwDropItemID) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwDropItemNum) == -1)
			return -1;

		return 1;
	}

	/// <summary>
	/// The message has no fields, so nothing is appended. The cast still rejects a host of the
	/// wrong type.
	/// </summary>
	public static int EncodeCG_ADD_MAX_MERCENARY_REQ(object pHost, NetData poNetData)
	{
		CG_ADD_MAX_MERCENARY_REQ host = (CG_ADD_MAX_MERCENARY_REQ)pHost;

		return poNetData.GetDataLen();
		
	}

	/// <summary>
	/// No bytes are consumed; success is reported with an empty instance.
	/// </summary>
	public static int DecodeCG_ADD_MAX_MERCENARY_REQ(ref object pHost, NetData poNetData)
	{
		CG_ADD_MAX_MERCENARY_REQ host = new CG_ADD_MAX_MERCENARY_REQ();
		pHost = host;

		return 1;
	}

	public static int EncodeCG_GUMBLING_ADVANCED_ROLL_REQ(object pHost, NetData poNetData)
	{
		CG_GUMBLING_ADVANCED_ROLL_REQ host = (CG_GUMBLING_ADVANCED_ROLL_REQ)pHost;

		// The bet amount is written as a 64-bit unsigned value and the multiplier as a signed int.
		// The decoder reads them with DelUint64 and DelInt in this order.
		if(poNetData.AddUint64(host.qwBetAmount) == -1)
			return -1;

		if(poNetData.AddInt(host.nMultiples) == -1)
			return -1;

		return poNetData.GetDataLen();
		
	}

	public static int DecodeCG_GUMBLING_ADVANCED_ROLL_REQ(ref object pHost, NetData poNetData)
	{
		CG_GUMBLING_ADVANCED_ROLL_REQ host = new CG_GUMBLING_ADVANCED_ROLL_REQ();
		pHost = host;

		if(poNetData.DelUint64(ref host.qwBetAmount) == -1)
			return -1;

		if(poNetData.DelInt(ref host.nMultiples) == -1)
			return -1;

		return 1;
	}

	public static int EncodeCG_CRIMINAL_RANK_REQ(object pHost, NetData poNetData)
	{
		CG_CRIMINAL_RANK_REQ host = (CG_CRIMINAL_RANK_REQ)pHost;

		// The cursor is written as a word, so the decoder must read it with DelWord rather than
		// DelDword.
		if(poNetData.AddWord(host.wCursor) == -1)
			return -1;

		return poNetData.GetDataLen();
		
	}

	public static int DecodeCG_CRIMINAL_RANK_REQ(ref object pHost, NetData poNetData)
	{
		CG_CRIMINAL_RANK_REQ host = new CG_CRIMINAL_RANK_REQ();
		pHost = host;

		if(poNetData.DelWord(ref host.wCursor) == -1)
			return -1;

		return 1;
	}

	public static int EncodeCG_SELF_GUILDID_REQ(object pHost, NetData poNetData)
	{
		CG_SELF_GUILDID_REQ host = (CG_SELF_GUILDID_REQ)pHost;

		return poNetData.GetDataLen();
		
	}

	public static int DecodeCG_SELF_GUILDID_REQ(ref object pHost, NetData poNetData)
	{
		CG_SELF_GUILDID_REQ host = new CG_SELF_GUILDID_REQ();
		pHost = host;

		return 1;
	}

	/// <summary>
	/// Three dwords are followed by all three nested parameter structures. All three are written
	/// whatever dwType holds, so the layout never depends on that field.
	/// </summary>
	public static int EncodeGC_DO_FB_ACK(object pHost, NetData poNetData)
	{
		GC_DO_FB_ACK host = (GC_DO_FB_ACK)pHost;

		if(poNetData.AddDword(host.dwErrCode) == -1)
			return -1;

		if(poNetData.AddDword(host.dwType) == -1)
			return -1;

		if(poNetData.AddDword(host.dwMonsterId) == -1)
			return -1;

		// These unqualified calls use the same class's structure encoders, unlike the HeadProto
		// calls used elsewhere.
		if(EncodeSFBRefreshBossAckParam(host.stNewBossParam, poNetData) == -1)
			return -1;

		if(EncodeSFBAttackBossAckParam(host.stAttackBossParam, poNetData) == -1)
			return -1;

		if(EncodeSFBMonsterDieAckParam(host.stBossDieParam, poNetData) == -1)
			return -1;

		return poNetData.GetDataLen();
		
	}

	public static int DecodeGC_DO_FB_ACK(ref object pHost, NetData poNetData)
	{
		GC_DO_FB_ACK host = new GC_DO_FB_ACK();
		pHost = host;

		// One slot is reused for three nested decodes. Each result is cast into its host field
		// straight after its call, before the next call replaces the slot.
		object objSubStruct = new object();

		if(poNetData.DelDword(ref host.dwErrCode) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwType) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwMonsterId) == -1)
			return -1;

		if(DecodeSFBRefreshBossAckParam(ref objSubStruct, poNetData) == -1)
			return -1;
		host.stNewBossParam = (SFBRefreshBossAckParam)objSubStruct;

		if(DecodeSFBAttackBossAckParam(ref objSubStruct, poNetData) == -1)
			return -1;
		host.stAttackBossParam = (SFBAttackBossAckParam)objSubStruct;

		if(DecodeSFBMonsterDieAckParam(ref objSubStruct, poNetData) == -1)
			return -1;
		// The third cast must follow the third decode. Moving a cast after a later call would cast
		// the wrong structure and throw.
		host.stBossDieParam = (SFBMonsterDieAckParam)objSubStruct;

		return 1;
	}

	/// <summary>
	/// Error code, then task id, both dwords.
	/// </summary>
	public static int EncodeGC_DAILY_TASK_BUY_ACK(object pHost, NetData poNetData)
	{
		GC_DAILY_TASK_BUY_ACK host = (GC_DAILY_TASK_BUY_ACK)pHost;

		if(poNetData.AddDword(host.dwErrCode) == -1)
			return -1;

		if(poNetData.AddDword(host.dwTaskId) == -1)
			return -1;

		return poNetData.GetDataLen();
		
	}

	public static int DecodeGC_DAILY_TASK_BUY_ACK(ref object pHost, NetData poNetData)
	{
		GC_DAILY_TASK_BUY_ACK host = new GC_DAILY_TASK_BUY_ACK();
		pHost = host;

		if(poNetData.DelDword(ref host.dwErrCode) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwTaskId) == -1)
			return -1;

		return 1;
	}

	public static int EncodeCG_MERCENARYS_MY_LIST_REQ(object pHost, NetData poNetData)
	{
		CG_MERCENARYS_MY_LIST_REQ host = (CG_MERCENARYS_MY_LIST_REQ)pHost;

		return poNetData.GetDataLen();
		
	}

	public static int DecodeCG_MERCENARYS_MY_LIST_REQ(ref object pHost, NetData poNetData)
	{
		CG_MERCENARYS_MY_LIST_REQ host = new CG_MERCENARYS_MY_LIST_REQ();
		pHost = host;

		return 1;
	}

	/// <summary>
	/// Eight dwords: error, chest id, bound and unbound counts, gold, award item id, and bound and
	/// unbound item counts.
	/// </summary>
	public static int EncodeGC_OPEN_TREASURE_CHEST_ACK(object pHost, NetData poNetData)
	{
		GC_OPEN_TREASURE_CHEST_ACK host = (GC_OPEN_TREASURE_CHEST_ACK)pHost;

		if(poNetData.AddDword(host.dwErrCode) == -1)
			return -1;

		if(poNetData.AddDword(host.dwChestId) == -1)
			return -1;

		if(poNetData.AddDword(host.dwBindedCount) == -1)
			return -1;

		if(poNetData.AddDword(host.dwUnbindedCount) == -1)
			return -1;

		if(poNetData.AddDword(host.dwGold) == -1)
			return -1;

		if(poNetData.AddDword(host.dwAwardItemId) == -1)
			return -1;

		if(poNetData.AddDword(host.dwBindedItemCount) == -1)
			return -1;

		if(poNetData.AddDword(host.dwUnbindedItemCount) == -1)
			return -1;

		return poNetData.GetDataLen();
		
	}

	public static int DecodeGC_OPEN_TREASURE_CHEST_ACK(ref object pHost, NetData poNetData)
	{
		GC_OPEN_TREASURE_CHEST_ACK host = new GC_OPEN_TREASURE_CHEST_ACK();
		pHost = host;

		if(poNetData.DelDword(ref host.dwErrCode) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwChestId) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwBindedCount) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwUnbindedCount) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwGold) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwAwardItemId) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwBindedItemCount) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwUnbindedItemCount) == -1)
			return -1;

		return 1;
	}

	/// <summary>
	/// Error, target id, item id and count, all written as dwords in this order.
	/// </summary>
	public static int EncodeGC_GET_DAILY_TARGET_AWARD_ACK(object pHost, NetData poNetData)
	{
		GC_GET_DAILY_TARGET_AWARD_ACK host = (GC_GET_DAILY_TARGET_AWARD_ACK)pHost;

		if(poNetData.AddDword(host.dwErrCode) == -1)
			return -1;

		if(poNetData.AddDword(host.dwTargetId) == -1)
			return -1;

		if(poNetData.AddDword(host.dwItemId) == -1)
			return -1;

		if(poNetData.AddDword(host.dwCount) == -1)
			return -1;

		return poNetData.GetDataLen();
		
	}

	public static int DecodeGC_GET_DAILY_TARGET_AWARD_ACK(ref object pHost, NetData poNetData)
	{
		GC_GET_DAILY_TARGET_AWARD_ACK host = new GC_GET_DAILY_TARGET_AWARD_ACK();
		pHost = host;

		if(poNetData.DelDword(ref host.dwErrCode) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwTargetId) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwItemId) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwCount) == -1)
			return -1;

		return 1;
	}

	/// <summary>
	/// Carries the same guild id, role id and title fields as the request, with an error code
	/// written in front of them.
	/// </summary>
	public static int EncodeGC_GUILD_MOD_MEM_TITLE_ACK(object pHost, NetData poNetData)
	{
		GC_GUILD_MOD_MEM_TITLE_ACK host = (GC_GUILD_MOD_MEM_TITLE_ACK)pHost;

		if(poNetData.AddDword(host.dwErrCode) == -1)
			return -1;

		if(poNetData.AddDword(host.dwGuildId) == -1)
			return -1;

		if(poNetData.AddDword(host.dwRoleId) == -1)
			return -1;

		if(poNetData.AddByte(host.byTitle) == -1)
			return -1;

		return poNetData.GetDataLen();
		
	}

	public static int DecodeGC_GUILD_MOD_MEM_TITLE_ACK(ref object pHost, NetData poNetData)
	{
		GC_GUILD_MOD_MEM_TITLE_ACK host = new GC_GUILD_MOD_MEM_TITLE_ACK();
		pHost = host;

		if(poNetData.DelDword(ref host.dwErrCode) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwGuildId) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwRoleId) == -1)
			return -1;

		if(poNetData.DelByte(ref host.byTitle) == -1)
			return -1;

		return 1;
	}

	/// <summary>
	/// Only the guild id is sent.
	/// </summary>
	public static int EncodeCG_GUILD_TASK_LIST_REQ(object pHost, NetData poNetData)
	{
		CG_GUILD_TASK_LIST_REQ host = (CG_GUILD_TASK_LIST_REQ)pHost;

		if(poNetData.AddDword(host.dwGuildId) == -1)
			return -1;

		return poNetData.GetDataLen();
		
	}

	public static int DecodeCG_GUILD_TASK_LIST_REQ(ref object pHost, NetData poNetData)
	{
		CG_GUILD_TASK_LIST_REQ host = new CG_GUILD_TASK_LIST_REQ();
		pHost = host;

		if(poNetData.DelDword(ref host.dwGuildId) == -1)
			return -1;

		return 1;
	}

	/// <summary>
	/// Error code followed by the wanted role id.
	/// </summary>
	public static int EncodeGC_ISSUE_WANTED_ACK(object pHost, NetData poNetData)
	{
		GC_ISSUE_WANTED_ACK host = (GC_ISSUE_WANTED_ACK)pHost;

		if(poNetData.AddDword(host.dwErrCode) == -1)
			return -1;

		if(poNetData.AddDword(host.dwWantedRoleId) == -1)
			return -1;

		return poNetData.GetDataLen();
		
	}

	public static int DecodeGC_ISSUE_WANTED_ACK(ref object pHost, NetData poNetData)
	{
		GC_ISSUE_WANTED_ACK host = new GC_ISSUE_WANTED_ACK();
		pHost = host;

		if(poNetData.DelDword(ref host.dwErrCode) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwWantedRoleId) == -1)
			return -1;

		return 1;
	}

	public static int EncodeCG_GUILD_MOD_ICON_REQ(object pHost, NetData poNetData)
	{
		CG_GUILD_MOD_ICON_REQ host = (CG_GUILD_MOD_ICON_REQ)pHost;

		if(poNetData.AddDword(host.dwGuildId) == -1)
			return -1;

		// The icon string uses a limit of 256, which DelString in the decoder repeats.
		if(poNetData.AddString(host.szIcon, 256) == -1)
			return -1;

		return poNetData.GetDataLen();
		
	}

	public static int DecodeCG_GUILD_MOD_ICON_REQ(ref object pHost, NetData poNetData)
	{
		CG_GUILD_MOD_ICON_REQ host = new CG_GUILD_MOD_ICON_REQ();
		pHost = host;

		if(poNetData.DelDword(ref host.dwGuildId) == -1)
			return -1;

		if(poNetData.DelString(ref host.szIcon, 256) == -1)
			return -1;

		return 1;
	}

	/// <summary>
	/// Seven dwords describe the error and the source and resulting equipment with their unbound
	/// and bound counts. Unbound comes before bound for both.
	/// </summary>
	public static int EncodeGC_COMPOSE_EQUIP_ACK(object pHost, NetData poNetData)
	{
		GC_COMPOSE_EQUIP_ACK host = (GC_COMPOSE_EQUIP_ACK)pHost;

		if(poNetData.AddDword(host.dwErrCode) == -1)
			return -1;

		if(poNetData.AddDword(host.dwOrgEquipId) == -1)
			return -1;

		if(poNetData.AddDword(host.dwOrgEquipUnbindedCount) == -1)
			return -1;

		if(poNetData.AddDword(host.dwOrgEquipBindedCount) == -1)
			return -1;

		if(poNetData.AddDword(host.dwEquipId) == -1)
			return -1;

		if(poNetData.AddDword(host.dwEquipUnbindedCount) == -1)
			return -1;

		if(poNetData.AddDword(host.dwEquipBindedCount) == -1)
			return -1;

		return poNetData.GetDataLen();
		
	}

	public static int DecodeGC_COMPOSE_EQUIP_ACK(ref object pHost, NetData poNetData)
	{
		GC_COMPOSE_EQUIP_ACK host = new GC_COMPOSE_EQUIP_ACK();
		pHost = host;

		if(poNetData.DelDword(ref host.dwErrCode) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwOrgEquipId) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwOrgEquipUnbindedCount) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwOrgEquipBindedCount) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwEquipId) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwEquipUnbindedCount) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwEquipBindedCount) == -1)
			return -1;

		return 1;
	}

	/// <summary>
	/// Two dwords are followed by a nested bulletin structure written by HeadProto's encoder into
	/// the same buffer.
	/// </summary>
	public static int EncodeGC_GUILD_MOD_BULLETIN_ACK(object pHost, NetData poNetData)
	{
		GC_GUILD_MOD_BULLETIN_ACK host = (GC_GUILD_MOD_BULLETIN_ACK)pHost;

		if(poNetData.AddDword(host.dwErrCode) == -1)
			return -1;

		if(poNetData.AddDword(host.dwGuildId) == -1)
			return -1;

		if(HeadProto.EncodeSGuildBulletin(host.stBulletin, poNetData) == -1)
			return -1;

		return poNetData.GetDataLen();
		
	}

	public static int DecodeGC_GUILD_MOD_BULLETIN_ACK(ref object pHost, NetData poNetData)
	{
		GC_GUILD_MOD_BULLETIN_ACK host = new GC_GUILD_MOD_BULLETIN_ACK();
		pHost = host;

		object objSubStruct = new object();

		if(poNetData.DelDword(ref host.dwErrCode) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwGuildId) == -1)
			return -1;

		// The nested bulletin is read into the shared slot and cast to SGuildBulletin only after
		// the call succeeds.
		if(HeadProto.DecodeSGuildBulletin(ref objSubStruct, poNetData) == -1)
			return -1;
		host.stBulletin = (SGuildBulletin)objSubStruct;

		return 1;
	}

	public static int EncodeGC_SELF_GUILDID_ACK(object pHost, NetData poNetData)
	{
		GC_SELF_GUILDID_ACK host = (GC_SELF_GUILDID_ACK)pHost;

		if(poNetData.AddDword(host.dwGuildId) == -1)
			return -1;

		return poNetData.GetDataLen();
		
	}

	public static int DecodeGC_SELF_GUILDID_ACK(ref object pHost, NetData poNetData)
	{
		GC_SELF_GUILDID_ACK host = new GC_SELF_GUILDID_ACK();
		pHost = host;

		if(poNetData.DelDword(ref host.dwGuildId) == -1)
			return -1;

		return 1;
	}

	/// <summary>
	/// The session string is allowed up to 1024 by the limit argument, and the decoder passes the
	/// same limit.
	/// </summary>
	public static int EncodeGC_RELOGIN_ACK(object pHost, NetData poNetData)
	{
		GC_RELOGIN_ACK host = (GC_RELOGIN_ACK)pHost;

		if(poNetData.AddDword(host.dwErrCode) == -1)
			return -1;

		if(poNetData.AddDword(host.dwRoleId) == -1)
			return -1;

		if(poNetData.AddString(host.szReLoginSession, 1024) == -1)
			return -1;

		return poNetData.GetDataLen();
		
	}

	public static int DecodeGC_RELOGIN_ACK(ref object pHost, NetData poNetData)
	{
		GC_RELOGIN_ACK host = new GC_RELOGIN_ACK();
		pHost = host;

		if(poNetData.DelDword(ref host.dwErrCode) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwRoleId) == -1)
			return -1;

		if(poNetData.DelString(ref host.szReLoginSession, 1024) == -1)
			return -1;

		return 1;
	}

	/// <summary>
	/// Six scalar fields, then a word count, then that many place entries up to a cap of 100.
	/// </summary>
	public static int EncodeGC_SNATCH_PLACE_LIST_ACK(object pHost, NetData poNetData)
	{
		GC_SNATCH_PLACE_LIST_ACK host = (GC_SNATCH_PLACE_LIST_ACK)pHost;

		if(poNetData.AddDword(host.dwErrCode) == -1)
			return -1;

		if(poNetData.AddDword(host.dwBuffType) == -1)
			return -1;

		if(poNetData.AddByte(host.byOpen) == -1)
			return -1;

		if(poNetData.AddDword(host.dwLeftSeconds) == -1)
			return -1;

		if(poNetData.AddDword(host.dwCurAward) == -1)
			return -1;

		if(poNetData.AddDword(host.dwAwardPerSec) == -1)
			return -1;

		// The count goes out before the entries so the decoder knows how many entries follow.
		if(poNetData.AddWord(host.wCount) == -1)
			return -1;

		// The number of entries written is the smaller of wCount and 100. With wCount 3, three
		// entries follow. With wCount 120, only 100 are written while the count field still says
		// 120; the decoder applies the same cap, so both sides stay aligned.
		for(int i = 0; i < 100; ++i){
			if (i>= host.wCount) {
				break;
			}
			// Only indexes below the effective count are read from stPlaces; later array slots are
			// ignored.
			if (HeadProto.EncodeSNATCH_PLACE_INFO(host.stPlaces[i], poNetData) == -1){
				return -1;
			}
		}


		return poNetData.GetDataLen();
		
	}

	public static int DecodeGC_SNATCH_PLACE_LIST_ACK(ref object pHost, NetData poNetData)
	{
		GC_SNATCH_PLACE_LIST_ACK host = new GC_SNATCH_PLACE_LIST_ACK();
		pHost = host;

		object objSubStruct = new object();

		if(poNetData.DelDword(ref host.dwErrCode) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwBuffType) == -1)
			return -1;

		if(poNetData.DelByte(ref host.byOpen) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwLeftSeconds) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwCurAward) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwAwardPerSec) == -1)
			return -1;

		if(poNetData.DelWord(ref host.wCount) == -1)
			return -1;

		// The same two limits as the encoder apply here: stop at wCount or at 100, whichever comes
		// first.
		for(int i = 0; i < 100; i++){
			if (i>= host.wCount) {
				break;
			}
			if (HeadProto.DecodeSNATCH_PLACE_INFO(ref objSubStruct, poNetData) == -1)
				return -1;
			// Each decoded entry is stored into the host's existing stPlaces array. This method
			// does not create that array.
			host.stPlaces[i] = (SNATCH_PLACE_INFO)objSubStruct;
		}


		return 1;
	}

	public static int EncodeCG_PLAYER_AWARD_REQ(object pHost, NetData poNetData)
	{
		CG_PLAYER_AWARD_REQ host = (CG_PLAYER_AWARD_REQ)pHost;

		if(poNetData.AddDword(host.dwAwardType) == -1)
			return -1;

		return poNetData.GetDataLen();
		
	}

	public static int DecodeCG_PLAYER_AWARD_REQ(ref object pHost, NetData poNetData)
	{
		CG_PLAYER_AWARD_REQ host = new CG_PLAYER_AWARD_REQ();
		pHost = host;

		if(poNetData.DelDword(ref host.dwAwardType) == -1)
			return -1;

		return 1;
	}

	public static int EncodeCG_QUERY_PLAYER_INFO_REQ(object pHost, NetData poNetData)
	{
		CG_QUERY_PLAYER_INFO_REQ host = (CG_QUERY_PLAYER_INFO_REQ)pHost;

		if(poNetData.AddByte(host.byType) == -1)
			return -1;

		if(poNetData.AddDword(host.dwTargetId) == -1)
			return -1;

		return poNetData.GetDataLen();
		
	}

	public static int DecodeCG_QUERY_PLAYER_INFO_REQ(ref object pHost, NetData poNetData)
	{
		CG_QUERY_PLAYER_INFO_REQ host = new CG_QUERY_PLAYER_INFO_REQ();
		pHost = host;

		if(poNetData.DelByte(ref host.byType) == -1)
			return -1;

		if(poNetData.DelDword(ref host.dwTargetId) == -1)
			return -1;

		return 1;
	}

	public static int EncodeCG_ACTIVITY_STATE_REQ(object pHost, NetData poNetData)
	{
		CG_ACTIVITY_STATE_REQ host = (CG_ACTIVITY_STATE_REQ)pHost;

		if(poNetData.AddDword(host.dwActivityType) == -1)
			return -1;

		return poNetData.GetDataLen();
		
	}

	public static int DecodeCG_ACTIVITY_STATE_REQ(ref object pHost, NetData poNetData)
	{
		CG_ACTIVITY_STATE_REQ host = new CG_ACTIVITY_STATE_REQ();
		pHost = host;

		if(poNetData.DelDword(ref host.dwActivityType) == -1)
			return -1;

		return 1;
	}

	/// <summary>
	/// An error dword, a one-byte count, then up to 50 log entries.
	/// </summary>
	public static int EncodeGC_ARENA_LOG_ACK(object pHost, NetData poNetData)
	{
		GC_ARENA_LOG_ACK host = (GC_ARENA_LOG_ACK)pHost;

		if(poNetData.AddDword(host.dwErrCode) == -1)
			return -1;

		if(poNetData.AddByte(host.byCount) == -1)
			return -1;

		// The effective count is the smaller of byCount and 50. With byCount 7, seven entries are
		// written. With byCount 60, fifty are written and the decoder's matching cap keeps it in
		// step.
		for(int i = 0; i < 50; ++i){
			if (i>= host.byCount) {
				break;
			}
			if (HeadProto.EncodeSArenaLogItem(host.stLogs[i], poNetData) == -1){
				return -1;
			}
		}


		return poNetData.GetDataLen();
		
	}

	public static int DecodeGC_ARENA_LOG_ACK(ref object pHost, NetData poNetData)
	{
		GC_ARENA_LOG_ACK host = new GC_ARENA_LOG_ACK();
		pHost = host;

		object objSubStruct = new object();

		if(poNetData.DelDword(ref host.dwErrCode) == -1)
			return -1;

		if(poNetData.DelByte(ref host.byCount) == -1)
			return -1;

		// Entries are read until byCount or 50 is reached, mirroring the encoder's loop.
		for(int i = 0; i < 50; i++){
			if (i>= host.byCount) {
				break;
			}
			if (HeadProto.DecodeSArenaLogItem(ref objSubStruct, poNetData) == -1)
				return -1;
			// Each entry goes into the host's existing stLogs array, which this method does not
			// allocate.
			host.stLogs[i] = (SArenaLogItem)objSubStruct;
		}


		return 1;
	}

	/// <summary>
	/// Writes gender and race as single bytes, then the name with a limit of 32 and the image with
	/// a limit of 256.
	/// </summary>
	public static int EncodeCG_CREATE_REQ(object pHost, NetData poNetData)
	{
		CG_CREATE_REQ host = (CG_CREATE_REQ)pHost;

		if(poNetData.AddByte(host.byGender) == -1)
			return -1;

		if(poNetData.AddByte(host.byRace) == -1)
			return -1;

		if(poNetData.AddString(host.szName, 32) == -1)
			return -1;

		if(poNetData.AddString(host.szImage, 256) == -1)
			return -1;

		return poNetData.GetDataLen();
		
	}

}
