/*
 * Converts game protocol messages between their object form and a NetData buffer, with one encoder
 * and one decoder per message type. Each encoder casts the boxed message back to its concrete
 * type, appends fields in a fixed order through NetData's Add calls and returns the length NetData
 * reports. Each decoder creates a fresh instance, hands it to the caller through pHost, then reads
 * the same fields in the same order through the matching Del calls. Nested structures go through
 * HeadProto or through SGuildListInfo codecs in this class, using a boxed temporary. Each encoder
 * and its decoder must use the same field order and widths, or every field after the first
 * mismatch is misread.
 */
using System;

public partial class CliProto 
{
	/// <summary>
	/// Reads two dwords, dwRoleId then dwBuffType, into a new CG_SNATCH_PLACE_LIST_REQ and returns
	/// RET_OK; the first read that reports RET_ERROR stops decoding there.
	/// </summary>
	public static int DecodeCG_SNATCH_PLACE_LIST_REQ(ref Object pHost, NetData poNetData)	
	{
		CG_SNATCH_PLACE_LIST_REQ stTar = new CG_SNATCH_PLACE_LIST_REQ();
		// pHost is set before any read, so on a failed read the caller still holds this instance,
		// with the fields read so far filled and the rest left at their defaults.
		pHost = stTar;
		
		// Only RET_ERROR counts as failure here; any other return from DelDword is taken as
		// success and decoding goes on.
		if (poNetData.DelDword(ref stTar.dwRoleId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwBuffType) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// This message has no body, so nothing is appended and the result is just the length NetData
	/// already reports.
	/// </summary>
	public static int EncodeCG_GUILD_LIST_REQ(Object pHost, NetData poNetData)	
	{
		// The cast is the only check on the argument: a pHost of another type throws
		// InvalidCastException instead of returning RET_ERROR.
		CG_GUILD_LIST_REQ stTar = (CG_GUILD_LIST_REQ)pHost;
		// Encoders return GetDataLen() on success, while decoders return RET_OK, so a caller must
		// not compare the two kinds of result the same way.
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Nothing is read from poNetData; the decoder only supplies an empty instance through pHost
	/// and always returns RET_OK.
	/// </summary>
	public static int DecodeCG_GUILD_LIST_REQ(ref Object pHost, NetData poNetData)	
	{
		CG_GUILD_LIST_REQ stTar = new CG_GUILD_LIST_REQ();
		pHost = stTar;
		
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// Carries no fields, so encoding writes nothing and returns the current data length.
	/// </summary>
	public static int EncodeCG_GUILD_FIGHT_BATTLE_ADD_BUFF_REQ(Object pHost, NetData poNetData)	
	{
		CG_GUILD_FIGHT_BATTLE_ADD_BUFF_REQ stTar = (CG_GUILD_FIGHT_BATTLE_ADD_BUFF_REQ)pHost;
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads nothing from the buffer; the result is always RET_OK with a new empty instance in
	/// pHost.
	/// </summary>
	public static int DecodeCG_GUILD_FIGHT_BATTLE_ADD_BUFF_REQ(ref Object pHost, NetData poNetData)	
	{
		CG_GUILD_FIGHT_BATTLE_ADD_BUFF_REQ stTar = new CG_GUILD_FIGHT_BATTLE_ADD_BUFF_REQ();
		pHost = stTar;
		
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// Writes dwGuildId then dwRate; DecodeGC_GUILD_BOSS_BOOST_RATE_SYN reads them back in that
	/// order.
	/// </summary>
	public static int EncodeGC_GUILD_BOSS_BOOST_RATE_SYN(Object pHost, NetData poNetData)	
	{
		GC_GUILD_BOSS_BOOST_RATE_SYN stTar = (GC_GUILD_BOSS_BOOST_RATE_SYN)pHost;
		// If this append fails, the method returns at once and nothing is written for dwRate.
		if (poNetData.AddDword(stTar.dwGuildId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwRate) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Mirror of the encoder above: two dwords, guild id first, then rate.
	/// </summary>
	public static int DecodeGC_GUILD_BOSS_BOOST_RATE_SYN(ref Object pHost, NetData poNetData)	
	{
		GC_GUILD_BOSS_BOOST_RATE_SYN stTar = new GC_GUILD_BOSS_BOOST_RATE_SYN();
		pHost = stTar;
		
		if (poNetData.DelDword(ref stTar.dwGuildId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwRate) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// Writes a one-byte count followed by that many dword player ids, capped at 50 entries. For
	/// example, byCount = 3 produces the count byte and then dwPlayerList[0], [1] and [2].
	/// </summary>
	public static int EncodeGC_PLAYER_SEARCH_ACK(Object pHost, NetData poNetData)	
	{
		GC_PLAYER_SEARCH_ACK stTar = (GC_PLAYER_SEARCH_ACK)pHost;
		// The count goes first so the decoder knows how many dwords follow before it reads any of
		// them.
		if (poNetData.AddByte(stTar.byCount) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		// The fixed bound of 50 limits the loop no matter what byCount says, so entries past index
		// 49 are never written.
		for(int c = 0; c < 50; c ++)
		{
			// Stops after byCount entries; with byCount = 0 only the count byte is written.
			if (c >= stTar.byCount) {
				break;
			}
			// Reads dwPlayerList by index, so the array must hold at least min(byCount, 50)
			// elements or indexing throws.
			if (poNetData.AddDword(stTar.dwPlayerList[c]) == (int)NetData.ERROR.RET_ERROR ) {
				return (int)NetData.ERROR.RET_ERROR;
			}
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads the count byte, then up to min(byCount, 50) dword ids into dwPlayerList of the new
	/// instance, matching the encoder entry for entry.
	/// </summary>
	public static int DecodeGC_PLAYER_SEARCH_ACK(ref Object pHost, NetData poNetData)	
	{
		GC_PLAYER_SEARCH_ACK stTar = new GC_PLAYER_SEARCH_ACK();
		pHost = stTar;
		
		// byCount is filled before the loop, because the loop condition below depends on it.
		if (poNetData.DelByte(ref stTar.byCount) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		// Same cap of 50 as the encoder, so both sides consume the same number of dwords for any
		// count byte.
		for(int c = 0; c < 50; c ++)
		{
			if (c >= stTar.byCount) {
				break;
			}
			// Writes into the dwPlayerList held by the fresh instance, so that array must already
			// have room for the entries being read.
			if (poNetData.DelDword(ref stTar.dwPlayerList[c]) == (int)NetData.ERROR.RET_ERROR ) {
				return (int)NetData.ERROR.RET_ERROR;
			}
		}
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// Single-field reply: only dwErrCode is written.
	/// </summary>
	public static int EncodeGC_GUILD_TRANSFER_ACK(Object pHost, NetData poNetData)	
	{
		GC_GUILD_TRANSFER_ACK stTar = (GC_GUILD_TRANSFER_ACK)pHost;
		if (poNetData.AddDword(stTar.dwErrCode) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads back the single dwErrCode written by EncodeGC_GUILD_TRANSFER_ACK.
	/// </summary>
	public static int DecodeGC_GUILD_TRANSFER_ACK(ref Object pHost, NetData poNetData)	
	{
		GC_GUILD_TRANSFER_ACK stTar = new GC_GUILD_TRANSFER_ACK();
		pHost = stTar;
		
		if (poNetData.DelDword(ref stTar.dwErrCode) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// Five dwords in this order: error code, template id, unbinded count, binded count, gold. The
	/// unbinded count comes before the binded one here, the reverse of
	/// GC_GUMBLING_ADVANCED_GET_ITEM_ACK, so the two layouts cannot share code.
	/// </summary>
	public static int EncodeGC_SELL_ITEM_ACK(Object pHost, NetData poNetData)	
	{
		GC_SELL_ITEM_ACK stTar = (GC_SELL_ITEM_ACK)pHost;
		// A failed append returns at once; nothing here removes the fields already appended to
		// poNetData.
		if (poNetData.AddDword(stTar.dwErrCode) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwTemplateId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwUnbindedCount) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwBindedCount) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwGold) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads the five dwords in the encoder's order; swapping dwUnbindedCount and dwBindedCount
	/// here would swap their values without any error.
	/// </summary>
	public static int DecodeGC_SELL_ITEM_ACK(ref Object pHost, NetData poNetData)	
	{
		GC_SELL_ITEM_ACK stTar = new GC_SELL_ITEM_ACK();
		pHost = stTar;
		
		if (poNetData.DelDword(ref stTar.dwErrCode) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwTemplateId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwUnbindedCount) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwBindedCount) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwGold) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// Writes dwActivityType before dwErrorCode; the decoder depends on that order.
	/// </summary>
	public static int EncodeGC_ACTIVITY_PLAYER_LEAVE_ACK(Object pHost, NetData poNetData)	
	{
		GC_ACTIVITY_PLAYER_LEAVE_ACK stTar = (GC_ACTIVITY_PLAYER_LEAVE_ACK)pHost;
		if (poNetData.AddDword(stTar.dwActivityType) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwErrorCode) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads activity type, then error code.
	/// </summary>
	public static int DecodeGC_ACTIVITY_PLAYER_LEAVE_ACK(ref Object pHost, NetData poNetData)	
	{
		GC_ACTIVITY_PLAYER_LEAVE_ACK stTar = new GC_ACTIVITY_PLAYER_LEAVE_ACK();
		pHost = stTar;
		
		if (poNetData.DelDword(ref stTar.dwActivityType) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwErrorCode) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// Request with no body: nothing is appended.
	/// </summary>
	public static int EncodeCG_ARENA_INFO_REQ(Object pHost, NetData poNetData)	
	{
		CG_ARENA_INFO_REQ stTar = (CG_ARENA_INFO_REQ)pHost;
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Only allocates the empty request object and returns RET_OK.
	/// </summary>
	public static int DecodeCG_ARENA_INFO_REQ(ref Object pHost, NetData poNetData)	
	{
		CG_ARENA_INFO_REQ stTar = new CG_ARENA_INFO_REQ();
		pHost = stTar;
		
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// Writes 18 dwords, covering winner, attacker and attackee ids, both guild ids and credits,
	/// each side's HP, max HP, damage, Hemophegia and revive time, and the rate, then appends the
	/// nested stFightProcedure.
	/// </summary>
	public static int EncodeGC_GUILD_FIGHT_BATTLE_ACTION(Object pHost, NetData poNetData)	
	{
		GC_GUILD_FIGHT_BATTLE_ACTION stTar = (GC_GUILD_FIGHT_BATTLE_ACTION)pHost;
		// The attacker block of five (HP, HPMax, Damage, Hemophegia, ReviveTime) comes before the
		// matching attackee block, and DecodeGC_GUILD_FIGHT_BATTLE_ACTION reads both blocks in the
		// same order.
		if (poNetData.AddDword(stTar.dwWinnerId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwAttackerId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwAttackeeId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwAttackerGuildId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwAttackerGuildCredit) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwAttackeeGuildId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwAttackeeGuildCredit) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwAttackerHP) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwAttackerHPMax) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwAttackerDamage) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwAttackerHemophegia) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwAttackerReviveTime) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwAttackeeHP) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwAttackeeHPMax) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwAttackeeDamage) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwAttackeeHemophegia) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwAttackeeReviveTime) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwRate) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		// The nested procedure goes last and is encoded by HeadProto, so its layout comes from
		// that codec, not from this method.
		if (HeadProto.EncodeSFightProcedure(stTar.stFightProcedure, poNetData) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads the 18 dwords in encoder order, then decodes stFightProcedure through HeadProto into a
	/// temporary before storing it in the message.
	/// </summary>
	public static int DecodeGC_GUILD_FIGHT_BATTLE_ACTION(ref Object pHost, NetData poNetData)	
	{
		GC_GUILD_FIGHT_BATTLE_ACTION stTar = new GC_GUILD_FIGHT_BATTLE_ACTION();
		pHost = stTar;
		// HeadProto decoders hand their result back through a ref Object, so a boxed holder is
		// needed; its starting value is replaced by the decode call.
		Object stLocalTmp = new Object();
		
		if (poNetData.DelDword(ref stTar.dwWinnerId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwAttackerId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwAttackeeId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwAttackerGuildId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwAttackerGuildCredit) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwAttackeeGuildId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwAttackeeGuildCredit) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwAttackerHP) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwAttackerHPMax) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwAttackerDamage) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwAttackerHemophegia) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwAttackerReviveTime) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwAttackeeHP) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwAttackeeHPMax) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwAttackeeDamage) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwAttackeeHemophegia) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwAttackeeReviveTime) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwRate) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		// If the nested decode fails, stFightProcedure stays unset on the instance already handed
		// out through pHost.
		if (HeadProto.DecodeSFightProcedure(ref stLocalTmp, poNetData) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		// The cast expects the decoder to have left an SFightProcedure in stLocalTmp; any other
		// type throws InvalidCastException.
		stTar.stFightProcedure = (SFightProcedure)stLocalTmp;
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// Writes the role id as a dword, then the nested RoleInfo through HeadProto.
	/// </summary>
	public static int EncodeGC_GM_ROLE_INFO_ACK(Object pHost, NetData poNetData)	
	{
		GC_GM_ROLE_INFO_ACK stTar = (GC_GM_ROLE_INFO_ACK)pHost;
		if (poNetData.AddDword(stTar.dwRoleId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		// Everything RoleInfo contributes to the buffer comes after dwRoleId, so the decoder must
		// read the id first.
		if (HeadProto.EncodeRoleInfo(stTar.stInfo, poNetData) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads dwRoleId, then decodes RoleInfo into a boxed temporary and casts it into stInfo.
	/// </summary>
	public static int DecodeGC_GM_ROLE_INFO_ACK(ref Object pHost, NetData poNetData)	
	{
		GC_GM_ROLE_INFO_ACK stTar = new GC_GM_ROLE_INFO_ACK();
		pHost = stTar;
		Object stLocalTmp = new Object();
		
		if (poNetData.DelDword(ref stTar.dwRoleId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		// The nested decode consumes whatever bytes HeadProto.DecodeRoleInfo needs, right after
		// the role id.
		if (HeadProto.DecodeRoleInfo(ref stLocalTmp, poNetData) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		// stInfo is assigned only after a successful nested decode; on failure it keeps its
		// default.
		stTar.stInfo = (RoleInfo)stLocalTmp;
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// Writes dwErrCode, then dwRoleId.
	/// </summary>
	public static int EncodeGC_MERCENARY_FIRE_ACK(Object pHost, NetData poNetData)	
	{
		GC_MERCENARY_FIRE_ACK stTar = (GC_MERCENARY_FIRE_ACK)pHost;
		if (poNetData.AddDword(stTar.dwErrCode) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwRoleId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads error code, then role id, in encoder order.
	/// </summary>
	public static int DecodeGC_MERCENARY_FIRE_ACK(ref Object pHost, NetData poNetData)	
	{
		GC_MERCENARY_FIRE_ACK stTar = new GC_MERCENARY_FIRE_ACK();
		pHost = stTar;
		
		if (poNetData.DelDword(ref stTar.dwErrCode) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwRoleId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// One dword: the role id.
	/// </summary>
	public static int EncodeCG_MERCENARY_HIRE_REQ(Object pHost, NetData poNetData)	
	{
		CG_MERCENARY_HIRE_REQ stTar = (CG_MERCENARY_HIRE_REQ)pHost;
		if (poNetData.AddDword(stTar.dwRoleId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads the single role id dword.
	/// </summary>
	public static int DecodeCG_MERCENARY_HIRE_REQ(ref Object pHost, NetData poNetData)	
	{
		CG_MERCENARY_HIRE_REQ stTar = new CG_MERCENARY_HIRE_REQ();
		pHost = stTar;
		
		if (poNetData.DelDword(ref stTar.dwRoleId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// Empty request body; the result is the current data length.
	/// </summary>
	public static int EncodeCG_DAILY_TASK_LIST_REQ(Object pHost, NetData poNetData)	
	{
		CG_DAILY_TASK_LIST_REQ stTar = (CG_DAILY_TASK_LIST_REQ)pHost;
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Nothing is read; returns a new empty request and RET_OK.
	/// </summary>
	public static int DecodeCG_DAILY_TASK_LIST_REQ(ref Object pHost, NetData poNetData)	
	{
		CG_DAILY_TASK_LIST_REQ stTar = new CG_DAILY_TASK_LIST_REQ();
		pHost = stTar;
		
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// Writes a word-sized count followed by that many SGuildListInfo entries, capped at 10000. For
	/// example, wCount = 2 gives the count word and then entries 0 and 1.
	/// </summary>
	public static int EncodeGC_GUILD_LIST_ACK(Object pHost, NetData poNetData)	
	{
		GC_GUILD_LIST_ACK stTar = (GC_GUILD_LIST_ACK)pHost;
		// The count is a word here, unlike the byte counts in the other list messages, so both
		// sides must use AddWord and DelWord for it.
		if (poNetData.AddWord(stTar.wCount) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		// The 10000 cap bounds the loop; entries are written only while i is below both the cap
		// and wCount.
		for(int i = 0; i < 10000; i ++)
		{
			if (i >= stTar.wCount) {
				break;
			}
			// Entries go through this class's own EncodeSGuildListInfo, not HeadProto, so their
			// layout is set in that method.
			if (EncodeSGuildListInfo(stTar.stGuildList[i], poNetData) == (int)NetData.ERROR.RET_ERROR) {
				return (int)NetData.ERROR.RET_ERROR;
		}
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads the word count, then decodes up to min(wCount, 10000) SGuildListInfo entries into
	/// stGuildList.
	/// </summary>
	public static int DecodeGC_GUILD_LIST_ACK(ref Object pHost, NetData poNetData)	
	{
		GC_GUILD_LIST_ACK stTar = new GC_GUILD_LIST_ACK();
		pHost = stTar;
		// One boxed holder is used for every entry; each pass reads it right after
		// DecodeSGuildListInfo has filled it.
		Object stLocalTmp = new Object();
		
		// wCount must be read first because the loop below stops on it; wCount = 0 reads no
		// entries.
		if (poNetData.DelWord(ref stTar.wCount) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		for(int i = 0; i < 10000; i ++)
		{
			if (i >= stTar.wCount) {
				break;
			}
			// A failed entry stops the loop, leaving that slot and all later ones unfilled on the
			// instance already in pHost.
			if (DecodeSGuildListInfo(ref stLocalTmp, poNetData) == (int)NetData.ERROR.RET_ERROR) {
				return (int)NetData.ERROR.RET_ERROR;
		}
			// Each slot takes what the decode call just left in stLocalTmp, so stGuildList must
			// have room for index i.
			stTar.stGuildList[i] = (SGuildListInfo)stLocalTmp;
		}
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// Four dwords in order: activity type, target, target type, action type.
	/// </summary>
	public static int EncodeCG_ACTIVITY_PLAYER_ACTION_REQ(Object pHost, NetData poNetData)	
	{
		CG_ACTIVITY_PLAYER_ACTION_REQ stTar = (CG_ACTIVITY_PLAYER_ACTION_REQ)pHost;
		if (poNetData.AddDword(stTar.dwActivityType) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwTarget) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwTargetType) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwActionType) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads the four dwords in the encoder's order: activity type, target, target type, action
	/// type.
	/// </summary>
	public static int DecodeCG_ACTIVITY_PLAYER_ACTION_REQ(ref Object pHost, NetData poNetData)	
	{
		CG_ACTIVITY_PLAYER_ACTION_REQ stTar = new CG_ACTIVITY_PLAYER_ACTION_REQ();
		pHost = stTar;
		
		if (poNetData.DelDword(ref stTar.dwActivityType) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwTarget) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwTargetType) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwActionType) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// Two single bytes: buff type, then value.
	/// </summary>
	public static int EncodeGC_BUFF_SYNC(Object pHost, NetData poNetData)	
	{
		GC_BUFF_SYNC stTar = (GC_BUFF_SYNC)pHost;
		// The byte writes limit both fields to byte range on the wire.
		if (poNetData.AddByte(stTar.byBuffType) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddByte(stTar.byValue) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads the two bytes back in the same order.
	/// </summary>
	public static int DecodeGC_BUFF_SYNC(ref Object pHost, NetData poNetData)	
	{
		GC_BUFF_SYNC stTar = new GC_BUFF_SYNC();
		pHost = stTar;
		
		if (poNetData.DelByte(ref stTar.byBuffType) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelByte(ref stTar.byValue) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// A single dword offset.
	/// </summary>
	public static int EncodeCG_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_REQ(Object pHost, NetData poNetData)	
	{
		CG_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_REQ stTar = (CG_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_REQ)pHost;
		if (poNetData.AddDword(stTar.dwOffset) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads the single offset dword.
	/// </summary>
	public static int DecodeCG_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_REQ(ref Object pHost, NetData poNetData)	
	{
		CG_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_REQ stTar = new CG_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_REQ();
		pHost = stTar;
		
		if (poNetData.DelDword(ref stTar.dwOffset) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// Mixed widths in order: dword error code, byte item type, then four dwords (item id, count,
	/// binded count, unbinded count).
	/// </summary>
	public static int EncodeGC_GUMBLING_ADVANCED_GET_ITEM_ACK(Object pHost, NetData poNetData)	
	{
		GC_GUMBLING_ADVANCED_GET_ITEM_ACK stTar = (GC_GUMBLING_ADVANCED_GET_ITEM_ACK)pHost;
		if (poNetData.AddDword(stTar.dwErrCode) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		// The one byte-wide field sits between dwords, so the decoder must call DelByte at exactly
		// this point or all later fields shift.
		if (poNetData.AddByte(stTar.byItemType) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwItemId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwCount) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwBindedCount) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwUnbindedCount) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads the fields in encoder order with the same widths; here binded comes before unbinded,
	/// the reverse of GC_SELL_ITEM_ACK.
	/// </summary>
	public static int DecodeGC_GUMBLING_ADVANCED_GET_ITEM_ACK(ref Object pHost, NetData poNetData)	
	{
		GC_GUMBLING_ADVANCED_GET_ITEM_ACK stTar = new GC_GUMBLING_ADVANCED_GET_ITEM_ACK();
		pHost = stTar;
		
		if (poNetData.DelDword(ref stTar.dwErrCode) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		// Byte read for byItemType, matching AddByte in the encoder.
		if (poNetData.DelByte(ref stTar.byItemType) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwItemId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwCount) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwBindedCount) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwUnbindedCount) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// Empty body: nothing is appended.
	/// </summary>
	public static int EncodeCG_DO_FB_REQ(Object pHost, NetData poNetData)	
	{
		CG_DO_FB_REQ stTar = (CG_DO_FB_REQ)pHost;
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Only creates the empty request; always RET_OK.
	/// </summary>
	public static int DecodeCG_DO_FB_REQ(ref Object pHost, NetData poNetData)	
	{
		CG_DO_FB_REQ stTar = new CG_DO_FB_REQ();
		pHost = stTar;
		
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// Writes three dwords in order: guild id, time, last sequence.
	/// </summary>
	public static int EncodeCG_GUILD_CHAT_HISTORY_REQ(Object pHost, NetData poNetData)	
	{
		CG_GUILD_CHAT_HISTORY_REQ stTar = (CG_GUILD_CHAT_HISTORY_REQ)pHost;
		if (poNetData.AddDword(stTar.dwGuildId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwTime) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwLastSeq) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads guild id, time and last sequence in the encoder's order.
	/// </summary>
	public static int DecodeCG_GUILD_CHAT_HISTORY_REQ(ref Object pHost, NetData poNetData)	
	{
		CG_GUILD_CHAT_HISTORY_REQ stTar = new CG_GUILD_CHAT_HISTORY_REQ();
		pHost = stTar;
		
		if (poNetData.DelDword(ref stTar.dwGuildId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwTime) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwLastSeq) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// Writes the guild id and then the role id.
	/// </summary>
	public static int EncodeCG_GUILD_JOIN_APPROVE(Object pHost, NetData poNetData)	
	{
		CG_GUILD_JOIN_APPROVE stTar = (CG_GUILD_JOIN_APPROVE)pHost;
		if (poNetData.AddDword(stTar.dwGuildId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwRoleId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads guild id, then role id.
	/// </summary>
	public static int DecodeCG_GUILD_JOIN_APPROVE(ref Object pHost, NetData poNetData)	
	{
		CG_GUILD_JOIN_APPROVE stTar = new CG_GUILD_JOIN_APPROVE();
		pHost = stTar;
		
		if (poNetData.DelDword(ref stTar.dwGuildId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwRoleId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// Alternates widths: word level, dword item id, word item count, dword equip id, word equip
	/// count, word gem.
	/// </summary>
	public static int EncodeGC_LEVELUP_NTF(Object pHost, NetData poNetData)	
	{
		GC_LEVELUP_NTF stTar = (GC_LEVELUP_NTF)pHost;
		// Level, counts and gem go out as words, the two ids as dwords; changing a width on one
		// side only misaligns every later field.
		if (poNetData.AddWord(stTar.wLevel) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwItemId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddWord(stTar.wItemCount) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwEquipId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddWord(stTar.wEquipCount) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddWord(stTar.wGem) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads with the same word/dword pattern as the encoder: word, dword, word, dword, word, word.
	/// </summary>
	public static int DecodeGC_LEVELUP_NTF(ref Object pHost, NetData poNetData)	
	{
		GC_LEVELUP_NTF stTar = new GC_LEVELUP_NTF();
		pHost = stTar;
		
		if (poNetData.DelWord(ref stTar.wLevel) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwItemId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelWord(ref stTar.wItemCount) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwEquipId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelWord(ref stTar.wEquipCount) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelWord(ref stTar.wGem) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// Writes dword error code, word cursor, byte count, then up to 8 PKLIST_PLAYER_INFO entries
	/// through HeadProto.
	/// </summary>
	public static int EncodeGC_FIGHT_PLAYER_LIST_ACK(Object pHost, NetData poNetData)	
	{
		GC_FIGHT_PLAYER_LIST_ACK stTar = (GC_FIGHT_PLAYER_LIST_ACK)pHost;
		if (poNetData.AddDword(stTar.dwErrCode) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddWord(stTar.wCursor) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddByte(stTar.byCount) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		// At most 8 entries are written; with byCount = 10 the loop stops after index 7.
		for(int i = 0; i < 8; i ++)
		{
			if (i >= stTar.byCount) {
				break;
			}
			// Each entry's layout comes from HeadProto.EncodePKLIST_PLAYER_INFO, and stFightInfo
			// must have at least min(byCount, 8) elements.
			if (HeadProto.EncodePKLIST_PLAYER_INFO(stTar.stFightInfo[i], poNetData) == (int)NetData.ERROR.RET_ERROR) {
				return (int)NetData.ERROR.RET_ERROR;
		}
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads error code, cursor and count, then decodes up to min(byCount, 8) entries into
	/// stFightInfo.
	/// </summary>
	public static int DecodeGC_FIGHT_PLAYER_LIST_ACK(ref Object pHost, NetData poNetData)	
	{
		GC_FIGHT_PLAYER_LIST_ACK stTar = new GC_FIGHT_PLAYER_LIST_ACK();
		pHost = stTar;
		Object stLocalTmp = new Object();
		
		if (poNetData.DelDword(ref stTar.dwErrCode) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelWord(ref stTar.wCursor) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		// byCount is read before the loop that depends on it.
		if (poNetData.DelByte(ref stTar.byCount) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		for(int i = 0; i < 8; i ++)
		{
			if (i >= stTar.byCount) {
				break;
			}
			// A failed entry decode ends the method; earlier entries stay stored on the instance
			// in pHost.
			if (HeadProto.DecodePKLIST_PLAYER_INFO(ref stLocalTmp, poNetData) == (int)NetData.ERROR.RET_ERROR) {
				return (int)NetData.ERROR.RET_ERROR;
		}
			// Each entry is cast from the shared holder right after its decode and stored by
			// index.
			stTar.stFightInfo[i] = (PKLIST_PLAYER_INFO)stLocalTmp;
		}
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// Two dwords: guild id, then rate, the same layout as GC_GUILD_BOSS_BOOST_RATE_SYN.
	/// </summary>
	public static int EncodeGC_GUILD_GET_BOSS_BOOST_RATE_ACK(Object pHost, NetData poNetData)	
	{
		GC_GUILD_GET_BOSS_BOOST_RATE_ACK stTar = (GC_GUILD_GET_BOSS_BOOST_RATE_ACK)pHost;
		if (poNetData.AddDword(stTar.dwGuildId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwRate) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads the guild id and rate dwords in encoder order.
	/// </summary>
	public static int DecodeGC_GUILD_GET_BOSS_BOOST_RATE_ACK(ref Object pHost, NetData poNetData)	
	{
		GC_GUILD_GET_BOSS_BOOST_RATE_ACK stTar = new GC_GUILD_GET_BOSS_BOOST_RATE_ACK();
		pHost = stTar;
		
		if (poNetData.DelDword(ref stTar.dwGuildId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwRate) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// The message body is a single nested SGuildFightBattleCreditList, fully encoded by HeadProto.
	/// </summary>
	public static int EncodeGC_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_ACK(Object pHost, NetData poNetData)	
	{
		GC_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_ACK stTar = (GC_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_ACK)pHost;
		// Nothing else is appended, so the bytes written are exactly what HeadProto produces for
		// stList.
		if (HeadProto.EncodeSGuildFightBattleCreditList(stTar.stList, poNetData) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Decodes the nested list through HeadProto into a boxed temporary and stores it in stList.
	/// </summary>
	public static int DecodeGC_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_ACK(ref Object pHost, NetData poNetData)	
	{
		GC_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_ACK stTar = new GC_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_ACK();
		pHost = stTar;
		Object stLocalTmp = new Object();
		
		if (HeadProto.DecodeSGuildFightBattleCreditList(ref stLocalTmp, poNetData) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		// The cast requires the nested decoder to have produced an SGuildFightBattleCreditList.
		stTar.stList = (SGuildFightBattleCreditList)stLocalTmp;
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// A single dword target id.
	/// </summary>
	public static int EncodeCG_QUERY_PLAYER_BASE_INFO_REQ(Object pHost, NetData poNetData)	
	{
		CG_QUERY_PLAYER_BASE_INFO_REQ stTar = (CG_QUERY_PLAYER_BASE_INFO_REQ)pHost;
		if (poNetData.AddDword(stTar.dwTargetId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads the single target id dword.
	/// </summary>
	public static int DecodeCG_QUERY_PLAYER_BASE_INFO_REQ(ref Object pHost, NetData poNetData)	
	{
		CG_QUERY_PLAYER_BASE_INFO_REQ stTar = new CG_QUERY_PLAYER_BASE_INFO_REQ();
		pHost = stTar;
		
		if (poNetData.DelDword(ref stTar.dwTargetId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// No fields are encoded; the current data length is returned.
	/// </summary>
	public static int EncodeCG_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_REQ(Object pHost, NetData poNetData)	
	{
		CG_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_REQ stTar = (CG_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_REQ)pHost;
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Nothing is read; returns the empty request with RET_OK.
	/// </summary>
	public static int DecodeCG_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_REQ(ref Object pHost, NetData poNetData)	
	{
		CG_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_REQ stTar = new CG_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_REQ();
		pHost = stTar;
		
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// Writes dwErrCode, then dwRate.
	/// </summary>
	public static int EncodeGC_GUILD_FIGHT_BATTLE_ADD_BUFF_ACK(Object pHost, NetData poNetData)	
	{
		GC_GUILD_FIGHT_BATTLE_ADD_BUFF_ACK stTar = (GC_GUILD_FIGHT_BATTLE_ADD_BUFF_ACK)pHost;
		if (poNetData.AddDword(stTar.dwErrCode) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.AddDword(stTar.dwRate) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads error code, then rate, in encoder order.
	/// </summary>
	public static int DecodeGC_GUILD_FIGHT_BATTLE_ADD_BUFF_ACK(ref Object pHost, NetData poNetData)	
	{
		GC_GUILD_FIGHT_BATTLE_ADD_BUFF_ACK stTar = new GC_GUILD_FIGHT_BATTLE_ADD_BUFF_ACK();
		pHost = stTar;
		
		if (poNetData.DelDword(ref stTar.dwErrCode) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		if (poNetData.DelDword(ref stTar.dwRate) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return (int)NetData.ERROR.RET_OK;
	}
	/// <summary>
	/// One dword: the guild id being applied to.
	/// </summary>
	public static int EncodeCG_GUILD_JOIN_APPLY(Object pHost, NetData poNetData)	
	{
		CG_GUILD_JOIN_APPLY stTar = (CG_GUILD_JOIN_APPLY)pHost;
		if (poNetData.AddDword(stTar.dwGuildId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return poNetData.GetDataLen();
	}
	/// <summary>
	/// Reads the guild id dword back into a new CG_GUILD_JOIN_APPLY.
	/// </summary>
	public static int DecodeCG_GUILD_JOIN_APPLY(ref Object pHost, NetData poNetData)	
	{
		CG_GUILD_JOIN_APPLY stTar = new CG_GUILD_JOIN_APPLY();
		pHost = stTar;
		
		if (poNetData.DelDword(ref stTar.dwGuildId) == (int)NetData.ERROR.RET_ERROR ) {
			return (int)NetData.ERROR.RET_ERROR;
		}
		return (int)NetData.ERROR.RET_OK;
	}
}
