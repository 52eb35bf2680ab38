/*
 * Serializes and parses a set of protocol messages and records to and from a NetData buffer, with
 * one static Encode and one Decode method per type. Each Encode casts the untyped host to its type
 * and appends the fields in a fixed order. Scalars go through NetData's Add calls and nested
 * records through HeadProto's encoders. It returns -1 on the first failed append and otherwise
 * NetData.GetDataLen(). Each Decode builds a new instance, hands it out through pHost at once, and
 * reads the fields back with the matching Del calls in the same order, returning 1 when every read
 * succeeds. The stream carries no field tags, so each Encode/Decode pair must agree on every
 * field's kind, width and position.
 */
using System;

public partial class CliProto {
 /// <summary>
 /// Writes the gold ranking page: cursor, total, item count, page size and own rank, then the
 /// SGoldBoardItem records. The count goes out before the items because the decoder needs it before
 /// it can tell how many records follow.
 /// </summary>
 public static int EncodeGC_GOLD_RANK_ACK( Object pHost, NetData poNetData )
	{
	GC_GOLD_RANK_ACK host = (GC_GOLD_RANK_ACK)pHost;
	// Field order here is the wire order and must match DecodeGC_GOLD_RANK_ACK field for field.
	// Swapping two fields would shift every later read.
	if( poNetData.AddWord( host.wCursor ) ==-1 )
		return -1;
							
	if( poNetData.AddWord( host.wTotal ) ==-1 )
		return -1;
							
	if( poNetData.AddByte( host.byCount ) ==-1 )
		return -1;
							
	if( poNetData.AddByte( host.byPageSize ) ==-1 )
		return -1;
							
	if( poNetData.AddWord( host.wMyRank ) ==-1 )
		return -1;
	int i;
	// Runs until i reaches byCount or 10, whichever comes first. With byCount 3 it writes
	// stpage[0], stpage[1] and stpage[2] and breaks at i=3. A byCount of 0 writes no items.
	for( i=0; i<10; i++ )
		{
		if( i>=host.byCount )
			 break;
							
		// Each nested record is encoded by HeadProto, and its -1 is passed straight up without
		// writing the rest.
		if ( HeadProto.EncodeSGoldBoardItem (host.stpage[i], poNetData) == -1 )
			return -1;
		}

	// Success returns GetDataLen of poNetData rather than the 1 the decoders return. The two sides
	// share only -1 as the failure value.
	return poNetData.GetDataLen();
	}

 /// <summary>
 /// Reads a GC_GOLD_RANK_ACK in exactly the order EncodeGC_GOLD_RANK_ACK wrote it.
 /// </summary>
 public static int DecodeGC_GOLD_RANK_ACK( ref Object pHost, NetData poNetData )
	{
	GC_GOLD_RANK_ACK host = new GC_GOLD_RANK_ACK();
	// pHost is set before any read. On a -1 the caller still holds the partly filled instance, and
	// fields after the failed read keep whatever the constructor gave them.
	pHost = host;
	Object o;
	// o is one slot reused for every record: each HeadProto decoder fills it through ref. The
	// starting plain Object only initializes the variable, and the cast below needs the decoder to
	// have stored the record type in it.
	o = new Object();
	if( poNetData.DelWord( ref host.wCursor ) ==-1 )
		return -1;

	if( poNetData.DelWord( ref host.wTotal ) ==-1 )
		return -1;

	// byCount must be read before the loop, which uses it as the number of records to pull.
	if( poNetData.DelByte( ref host.byCount ) ==-1 )
		return -1;

	if( poNetData.DelByte( ref host.byPageSize ) ==-1 )
		return -1;

	if( poNetData.DelWord( ref host.wMyRank ) ==-1 )
		return -1;

	int i;
	// Mirrors the encoder's bound of 10 records, stopping earlier when byCount is smaller. For
	// example, byCount 4 reads four records into stpage[0] through stpage[3].
	for( i=0; i<10; i++ )
		{
		if( i>=host.byCount )
			 break;

		if ( HeadProto.DecodeSGoldBoardItem (ref o,poNetData) == -1 )
			return -1;
                    // Nothing in this method creates stpage, so the instance must already hold an
                    // array with a slot at index i.
                    host.stpage[i] = (SGoldBoardItem)o;
		}

	// 1 only signals success; it is not a byte count like the encoders' result.
	return 1;
	}

 /// <summary>
 /// Uses the same count-then-items layout as the gold rank message. Here a Word count, wCount, sits
 /// after wDailyFinishCount, and each item is a DailyTaskInfo.
 /// </summary>
 public static int EncodeGC_DAILY_TASK_LIST_ACK( Object pHost, NetData poNetData )
	{
	GC_DAILY_TASK_LIST_ACK host = (GC_DAILY_TASK_LIST_ACK)pHost;
	if( poNetData.AddWord( host.wDailyFinishCount ) ==-1 )
		return -1;
							
	if( poNetData.AddWord( host.wCount ) ==-1 )
		return -1;
	int i;
	// Stops at wCount or at 1024, whichever comes first. A wCount of 0 leaves only the two Words
	// in the buffer.
	for( i=0; i<1024; i++ )
		{
		if( i>=host.wCount )
			 break;
							
		if ( HeadProto.EncodeDailyTaskInfo (host.stTasks[i], poNetData) == -1 )
			return -1;
		}

	return poNetData.GetDataLen();
	}

 /// <summary>
 /// Reads the finish count and wCount, then that many DailyTaskInfo records through the shared slot
 /// o.
 /// </summary>
 public static int DecodeGC_DAILY_TASK_LIST_ACK( ref Object pHost, NetData poNetData )
	{
	GC_DAILY_TASK_LIST_ACK host = new GC_DAILY_TASK_LIST_ACK();
	pHost = host;
	Object o;
	o = new Object();
	if( poNetData.DelWord( ref host.wDailyFinishCount ) ==-1 )
		return -1;

	// The wCount read here drives the loop below, so it has to come off the stream before any task
	// record.
	if( poNetData.DelWord( ref host.wCount ) ==-1 )
		return -1;

	int i;
	for( i=0; i<1024; i++ )
		{
		if( i>=host.wCount )
			 break;

		if ( HeadProto.DecodeDailyTaskInfo (ref o,poNetData) == -1 )
			return -1;
                    // Each decoded task is cast and stored at its index. stTasks must already
                    // exist with room for wCount entries, up to 1024.
                    host.stTasks[i] = (DailyTaskInfo)o;
		}

	return 1;
	}

 /// <summary>
 /// Writes the platform byte and then the platform id string, passing 100 to AddString.
 /// </summary>
 public static int EncodeCG_UNBIND_ACCOUNT_REQ( Object pHost, NetData poNetData )
	{
	CG_UNBIND_ACCOUNT_REQ host = (CG_UNBIND_ACCOUNT_REQ)pHost;
	if( poNetData.AddByte( host.byPlatform ) ==-1 )
		return -1;
							
	// DecodeCG_UNBIND_ACCOUNT_REQ passes the same 100 to DelString, so both sides handle the
	// string with one shared value.
	if( poNetData.AddString( host.szPlatformId, 100 ) == -1 )
		return -1;

	return poNetData.GetDataLen();
	}

 /// <summary>
 /// No temporary o is needed here, since every field is read straight into host by ref.
 /// </summary>
 public static int DecodeCG_UNBIND_ACCOUNT_REQ( ref Object pHost, NetData poNetData )
	{
	CG_UNBIND_ACCOUNT_REQ host = new CG_UNBIND_ACCOUNT_REQ();
	pHost = host;
	if( poNetData.DelByte( ref host.byPlatform ) ==-1 )
		return -1;

	if( poNetData.DelString( ref host.szPlatformId, 100 ) == -1 )
		return -1;

	return 1;
	}

 /// <summary>
 /// Writes an op byte, an error code and a role id, in that order.
 /// </summary>
 public static int EncodeGC_FOLLOW_OP_ACK( Object pHost, NetData poNetData )
	{
	GC_FOLLOW_OP_ACK host = (GC_FOLLOW_OP_ACK)pHost;
	if( poNetData.AddByte( host.byOp ) ==-1 )
		return -1;
							
	if( poNetData.AddDword( host.dwErrCode ) ==-1 )
		return -1;
							
	if( poNetData.AddDword( host.dwRoleId ) ==-1 )
		return -1;

	return poNetData.GetDataLen();
	}

 /// <summary>
 /// Reads byOp, dwErrCode and dwRoleId in the encoder's order, returning -1 at the first failed
 /// read.
 /// </summary>
 public static int DecodeGC_FOLLOW_OP_ACK( ref Object pHost, NetData poNetData )
	{
	GC_FOLLOW_OP_ACK host = new GC_FOLLOW_OP_ACK();
	pHost = host;
	if( poNetData.DelByte( ref host.byOp ) ==-1 )
		return -1;

	if( poNetData.DelDword( ref host.dwErrCode ) ==-1 )
		return -1;

	if( poNetData.DelDword( ref host.dwRoleId ) ==-1 )
		return -1;

	return 1;
	}

 /// <summary>
 /// A plain record rather than a message, encoded the same way: HP, damage and round as three
 /// Dwords.
 /// </summary>
 public static int EncodeSFBAttackBossAckParam( Object pHost, NetData poNetData )
	{
	SFBAttackBossAckParam host = (SFBAttackBossAckParam)pHost;
	if( poNetData.AddDword( host.dwHP ) ==-1 )
		return -1;
							
	if( poNetData.AddDword( host.dwDamage ) ==-1 )
		return -1;
							
	if( poNetData.AddDword( host.dwRound ) ==-1 )
		return -1;

	return poNetData.GetDataLen();
	}

 /// <summary>
 /// Reads back the three Dwords. Callers that embed this record rely on the returned instance in
 /// pHost.
 /// </summary>
 public static int DecodeSFBAttackBossAckParam( ref Object pHost, NetData poNetData )
	{
	SFBAttackBossAckParam host = new SFBAttackBossAckParam();
	pHost = host;
	if( poNetData.DelDword( ref host.dwHP ) ==-1 )
		return -1;

	if( poNetData.DelDword( ref host.dwDamage ) ==-1 )
		return -1;

	if( poNetData.DelDword( ref host.dwRound ) ==-1 )
		return -1;

	return 1;
	}

 /// <summary>
 /// Writes the task id, then the byIsUseMoney flag as a single byte.
 /// </summary>
 public static int EncodeCG_DAILY_TASK_DO_REQ( Object pHost, NetData poNetData )
	{
	CG_DAILY_TASK_DO_REQ host = (CG_DAILY_TASK_DO_REQ)pHost;
	if( poNetData.AddDword( host.dwTaskId ) ==-1 )
		return -1;
							
	if( poNetData.AddByte( host.byIsUseMoney ) ==-1 )
		return -1;

	return poNetData.GetDataLen();
	}

 /// <summary>
 /// Reads the two fields in the same order: a Dword, then a Byte.
 /// </summary>
 public static int DecodeCG_DAILY_TASK_DO_REQ( ref Object pHost, NetData poNetData )
	{
	CG_DAILY_TASK_DO_REQ host = new CG_DAILY_TASK_DO_REQ();
	pHost = host;
	if( poNetData.DelDword( ref host.dwTaskId ) ==-1 )
		return -1;

	if( poNetData.DelByte( ref host.byIsUseMoney ) ==-1 )
		return -1;

	return 1;
	}

 /// <summary>
 /// Writes the role list as an error code and a Dword count, followed by up to 256 LOGIN_ROLE_INFO
 /// records.
 /// </summary>
 public static int EncodeGC_GET_ROLE_LIST_ACK( Object pHost, NetData poNetData )
	{
	GC_GET_ROLE_LIST_ACK host = (GC_GET_ROLE_LIST_ACK)pHost;
	if( poNetData.AddDword( host.dwErrCode ) ==-1 )
		return -1;
							
	if( poNetData.AddDword( host.dwCount ) ==-1 )
		return -1;
	int i;
	for( i=0; i<256; i++ )
		{
		// dwCount is cast to int for the comparison with the loop index i.
		if( i>=(int)host.dwCount )
			 break;
							
		if ( HeadProto.EncodeLOGIN_ROLE_INFO (host.stRoleList[i], poNetData) == -1 )
			return -1;
		}

	return poNetData.GetDataLen();
	}

 /// <summary>
 /// Reads the error code and count, then one LOGIN_ROLE_INFO per index through the shared slot o.
 /// </summary>
 public static int DecodeGC_GET_ROLE_LIST_ACK( ref Object pHost, NetData poNetData )
	{
	GC_GET_ROLE_LIST_ACK host = new GC_GET_ROLE_LIST_ACK();
	pHost = host;
	Object o;
	o = new Object();
	if( poNetData.DelDword( ref host.dwErrCode ) ==-1 )
		return -1;

	if( poNetData.DelDword( ref host.dwCount ) ==-1 )
		return -1;

	int i;
	for( i=0; i<256; i++ )
		{
		// Uses the same cast and the same 256 bound as the encoder, so both sides agree on how
		// many records are exchanged.
		if( i>=(int)host.dwCount )
			 break;

		if ( HeadProto.DecodeLOGIN_ROLE_INFO (ref o,poNetData) == -1 )
			return -1;
                    // stRoleList must already exist, since only its elements are assigned here.
                    host.stRoleList[i] = (LOGIN_ROLE_INFO)o;
		}

	return 1;
	}

 /// <summary>
 /// Carries no fields. Encoding appends nothing and only reports GetDataLen, and the cast still
 /// throws if pHost holds another type.
 /// </summary>
 public static int EncodeCG_GUMBLING_STATE_REQ( Object pHost, NetData poNetData )
	{
	CG_GUMBLING_STATE_REQ host = (CG_GUMBLING_STATE_REQ)pHost;
	return poNetData.GetDataLen();
	}

 /// <summary>
 /// Only allocates an empty instance and hands it out; no bytes are consumed.
 /// </summary>
 public static int DecodeCG_GUMBLING_STATE_REQ( ref Object pHost, NetData poNetData )
	{
	CG_GUMBLING_STATE_REQ host = new CG_GUMBLING_STATE_REQ();
	pHost = host;
	return 1;
	}

 /// <summary>
 /// An empty message, handled like CG_GUMBLING_STATE_REQ: nothing is written and GetDataLen is
 /// returned.
 /// </summary>
 public static int EncodeCG_FREE_EP_REFILL_REQ( Object pHost, NetData poNetData )
	{
	CG_FREE_EP_REFILL_REQ host = (CG_FREE_EP_REFILL_REQ)pHost;
	return poNetData.GetDataLen();
	}

 /// <summary>
 /// Consumes nothing from poNetData and always returns 1.
 /// </summary>
 public static int DecodeCG_FREE_EP_REFILL_REQ( ref Object pHost, NetData poNetData )
	{
	CG_FREE_EP_REFILL_REQ host = new CG_FREE_EP_REFILL_REQ();
	pHost = host;
	return 1;
	}

 /// <summary>
 /// Writes a single Dword target id.
 /// </summary>
 public static int EncodeGC_DAILY_TARGET_ACHIEVED_NTF( Object pHost, NetData poNetData )
	{
	GC_DAILY_TARGET_ACHIEVED_NTF host = (GC_DAILY_TARGET_ACHIEVED_NTF)pHost;
	if( poNetData.AddDword( host.dwTargetId ) ==-1 )
		return -1;

	return poNetData.GetDataLen();
	}

 /// <summary>
 /// Reads the single dwTargetId field, or returns -1 if the read fails.
 /// </summary>
 public static int DecodeGC_DAILY_TARGET_ACHIEVED_NTF( ref Object pHost, NetData poNetData )
	{
	GC_DAILY_TARGET_ACHIEVED_NTF host = new GC_DAILY_TARGET_ACHIEVED_NTF();
	pHost = host;
	if( poNetData.DelDword( ref host.dwTargetId ) ==-1 )
		return -1;

	return 1;
	}

 /// <summary>
 /// An empty request: nothing is appended.
 /// </summary>
 public static int EncodeCG_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_REQ( Object pHost, NetData poNetData )
	{
	CG_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_REQ host = (CG_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_REQ)pHost;
	return poNetData.GetDataLen();
	}

 /// <summary>
 /// Produces an empty instance without reading.
 /// </summary>
 public static int DecodeCG_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_REQ( ref Object pHost, NetData poNetData )
	{
	CG_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_REQ host = new CG_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_REQ();
	pHost = host;
	return 1;
	}

 /// <summary>
 /// Writes the error code as a Dword, then the position as a Byte.
 /// </summary>
 public static int EncodeGC_EQUIP_SLOT_GATHER_ACK( Object pHost, NetData poNetData )
	{
	GC_EQUIP_SLOT_GATHER_ACK host = (GC_EQUIP_SLOT_GATHER_ACK)pHost;
	if( poNetData.AddDword( host.dwErrCode ) ==-1 )
		return -1;
							
	if( poNetData.AddByte( host.byPosition ) ==-1 )
		return -1;

	return poNetData.GetDataLen();
	}

 /// <summary>
 /// The read widths must match the encoder's: Dword first, then Byte.
 /// </summary>
 public static int DecodeGC_EQUIP_SLOT_GATHER_ACK( ref Object pHost, NetData poNetData )
	{
	GC_EQUIP_SLOT_GATHER_ACK host = new GC_EQUIP_SLOT_GATHER_ACK();
	pHost = host;
	if( poNetData.DelDword( ref host.dwErrCode ) ==-1 )
		return -1;

	if( poNetData.DelByte( ref host.byPosition ) ==-1 )
		return -1;

	return 1;
	}

 /// <summary>
 /// An empty message, treated like the other field-less requests.
 /// </summary>
 public static int EncodeCG_GUMBLING_CLEAR_CD_REQ( Object pHost, NetData poNetData )
	{
	CG_GUMBLING_CLEAR_CD_REQ host = (CG_GUMBLING_CLEAR_CD_REQ)pHost;
	return poNetData.GetDataLen();
	}

 /// <summary>
 /// Produces an empty instance without reading.
 /// </summary>
 public static int DecodeCG_GUMBLING_CLEAR_CD_REQ( ref Object pHost, NetData poNetData )
	{
	CG_GUMBLING_CLEAR_CD_REQ host = new CG_GUMBLING_CLEAR_CD_REQ();
	pHost = host;
	return 1;
	}

 /// <summary>
 /// Writes three Dwords in order: activity type, action type and deadline.
 /// </summary>
 public static int EncodeCG_ACTIVITY_LOG_REQ( Object pHost, NetData poNetData )
	{
	CG_ACTIVITY_LOG_REQ host = (CG_ACTIVITY_LOG_REQ)pHost;
	if( poNetData.AddDword( host.dwActivityType ) ==-1 )
		return -1;
							
	if( poNetData.AddDword( host.dwActionType ) ==-1 )
		return -1;
							
	if( poNetData.AddDword( host.dwDeadline ) ==-1 )
		return -1;

	return poNetData.GetDataLen();
	}

 /// <summary>
 /// Reads back the three Dwords in the encoder's order.
 /// </summary>
 public static int DecodeCG_ACTIVITY_LOG_REQ( ref Object pHost, NetData poNetData )
	{
	CG_ACTIVITY_LOG_REQ host = new CG_ACTIVITY_LOG_REQ();
	pHost = host;
	if( poNetData.DelDword( ref host.dwActivityType ) ==-1 )
		return -1;

	if( poNetData.DelDword( ref host.dwActionType ) ==-1 )
		return -1;

	if( poNetData.DelDword( ref host.dwDeadline ) ==-1 )
		return -1;

	return 1;
	}

 /// <summary>
 /// Carries only the error code.
 /// </summary>
 public static int EncodeGC_ADD_MAX_MERCENARY_ACK( Object pHost, NetData poNetData )
	{
	GC_ADD_MAX_MERCENARY_ACK host = (GC_ADD_MAX_MERCENARY_ACK)pHost;
	if( poNetData.AddDword( host.dwErrCode ) ==-1 )
		return -1;

	return poNetData.GetDataLen();
	}

 public static int DecodeGC_ADD_MAX_MERCENARY_ACK( ref Object pHost, NetData poNetData )
	{
	GC_ADD_MAX_MERCENARY_ACK host = new GC_ADD_MAX_MERCENARY_ACK();
	pHost = host;
	if( poNetData.DelDword( ref host.dwErrCode ) ==-1 )
		return -1;

	return 1;
	}

 /// <summary>
 /// Carries only the activity type.
 /// </summary>
 public static int EncodeCG_ACTIVITY_PLAYER_REGISTER_REQ( Object pHost, NetData poNetData )
	{
	CG_ACTIVITY_PLAYER_REGISTER_REQ host = (CG_ACTIVITY_PLAYER_REGISTER_REQ)pHost;
	if( poNetData.AddDword( host.dwActivityType ) ==-1 )
		return -1;

	return poNetData.GetDataLen();
	}

 public static int DecodeCG_ACTIVITY_PLAYER_REGISTER_REQ( ref Object pHost, NetData poNetData )
	{
	CG_ACTIVITY_PLAYER_REGISTER_REQ host = new CG_ACTIVITY_PLAYER_REGISTER_REQ();
	pHost = host;
	if( poNetData.DelDword( ref host.dwActivityType ) ==-1 )
		return -1;

	return 1;
	}

 /// <summary>
 /// Writes the error code, guild id and role id as three Dwords.
 /// </summary>
 public static int EncodeGC_GUILD_KICK_MEM_ACK( Object pHost, NetData poNetData )
	{
	GC_GUILD_KICK_MEM_ACK host = (GC_GUILD_KICK_MEM_ACK)pHost;
	if( poNetData.AddDword( host.dwErrCode ) ==-1 )
		return -1;
							
	if( poNetData.AddDword( host.dwGuildId ) ==-1 )
		return -1;
							
	if( poNetData.AddDword( host.dwRoleId ) ==-1 )
		return -1;

	return poNetData.GetDataLen();
	}

 /// <summary>
 /// Reads the three Dwords in the same order. A failure part-way leaves the later fields unread.
 /// </summary>
 public static int DecodeGC_GUILD_KICK_MEM_ACK( ref Object pHost, NetData poNetData )
	{
	GC_GUILD_KICK_MEM_ACK host = new GC_GUILD_KICK_MEM_ACK();
	pHost = host;
	if( poNetData.DelDword( ref host.dwErrCode ) ==-1 )
		return -1;

	if( poNetData.DelDword( ref host.dwGuildId ) ==-1 )
		return -1;

	if( poNetData.DelDword( ref host.dwRoleId ) ==-1 )
		return -1;

	return 1;
	}

 /// <summary>
 /// Carries only the error code.
 /// </summary>
 public static int EncodeGC_GUILD_MANAGER_NTF_ACK( Object pHost, NetData poNetData )
	{
	GC_GUILD_MANAGER_NTF_ACK host = (GC_GUILD_MANAGER_NTF_ACK)pHost;
	if( poNetData.AddDword( host.dwErrCode ) ==-1 )
		return -1;

	return poNetData.GetDataLen();
	}

 public static int DecodeGC_GUILD_MANAGER_NTF_ACK( ref Object pHost, NetData poNetData )
	{
	GC_GUILD_MANAGER_NTF_ACK host = new GC_GUILD_MANAGER_NTF_ACK();
	pHost = host;
	if( poNetData.DelDword( ref host.dwErrCode ) ==-1 )
		return -1;

	return 1;
	}

 /// <summary>
 /// Carries only the chest id.
 /// </summary>
 public static int EncodeCG_OPEN_TREASURE_CHEST_REQ( Object pHost, NetData poNetData )
	{
	CG_OPEN_TREASURE_CHEST_REQ host = (CG_OPEN_TREASURE_CHEST_REQ)pHost;
	if( poNetData.AddDword( host.dwChestId ) ==-1 )
		return -1;

	return poNetData.GetDataLen();
	}

 public static int DecodeCG_OPEN_TREASURE_CHEST_REQ( ref Object pHost, NetData poNetData )
	{
	CG_OPEN_TREASURE_CHEST_REQ host = new CG_OPEN_TREASURE_CHEST_REQ();
	pHost = host;
	if( poNetData.DelDword( ref host.dwChestId ) ==-1 )
		return -1;

	return 1;
	}

 /// <summary>
 /// Writes the error code, the max arena count and the count, then up to 20 ArenaInfo records.
 /// </summary>
 public static int EncodeGC_ARENA_INFO_ACK( Object pHost, NetData poNetData )
	{
	GC_ARENA_INFO_ACK host = (GC_ARENA_INFO_ACK)pHost;
	if( poNetData.AddDword( host.dwErrCode ) ==-1 )
		return -1;
							
	if( poNetData.AddDword( host.dwMaxArenaCount ) ==-1 )
		return -1;
							
	if( poNetData.AddDword( host.dwCount ) ==-1 )
		return -1;
	int i;
	for( i=0; i<20; i++ )
		{
		// Breaks once i reaches dwCount, so with dwCount 2 only stArenaInfo[0] and stArenaInfo[1]
		// are written.
		if( i>=(int)host.dwCount )
			 break;
							
		if ( HeadProto.EncodeArenaInfo (host.stArenaInfo[i], poNetData) == -1 )
			return -1;
		}

	return poNetData.GetDataLen();
	}

 /// <summary>
 /// Reads the three Dwords, then the ArenaInfo records through the shared slot o.
 /// </summary>
 public static int DecodeGC_ARENA_INFO_ACK( ref Object pHost, NetData poNetData )
	{
	GC_ARENA_INFO_ACK host = new GC_ARENA_INFO_ACK();
	pHost = host;
	Object o;
	o = new Object();
	if( poNetData.DelDword( ref host.dwErrCode ) ==-1 )
		return -1;

	if( poNetData.DelDword( ref host.dwMaxArenaCount ) ==-1 )
		return -1;

	if( poNetData.DelDword( ref host.dwCount ) ==-1 )
		return -1;

	int i;
	for( i=0; i<20; i++ )
		{
		// Applies the same count check and bound of 20 as EncodeGC_ARENA_INFO_ACK.
		if( i>=(int)host.dwCount )
			 break;

		if ( HeadProto.DecodeArenaInfo (ref o,poNetData) == -1 )
			return -1;
                    // stArenaInfo must already exist, because this loop only fills its slots.
                    host.stArenaInfo[i] = (ArenaInfo)o;
		}

	return 1;
	}

 /// <summary>
 /// Sends only the wCursor paging value as a Word.
 /// </summary>
 public static int EncodeCG_HERO_RANK_REQ( Object pHost, NetData poNetData )
	{
	CG_HERO_RANK_REQ host = (CG_HERO_RANK_REQ)pHost;
	if( poNetData.AddWord( host.wCursor ) ==-1 )
		return -1;

	return poNetData.GetDataLen();
	}

 public static int DecodeCG_HERO_RANK_REQ( ref Object pHost, NetData poNetData )
	{
	CG_HERO_RANK_REQ host = new CG_HERO_RANK_REQ();
	pHost = host;
	if( poNetData.DelWord( ref host.wCursor ) ==-1 )
		return -1;

	return 1;
	}

 /// <summary>
 /// An empty message: encode writes nothing, and decode reads nothing.
 /// </summary>
 public static int EncodeCG_BUY_POINTS_REQ( Object pHost, NetData poNetData )
	{
	CG_BUY_POINTS_REQ host = (CG_BUY_POINTS_REQ)pHost;
	return poNetData.GetDataLen();
	}

 public static int DecodeCG_BUY_POINTS_REQ( ref Object pHost, NetData poNetData )
	{
	CG_BUY_POINTS_REQ host = new CG_BUY_POINTS_REQ();
	pHost = host;
	return 1;
	}

 /// <summary>
 /// Has the same layout as CG_HERO_RANK_REQ: a single Word, wCursor.
 /// </summary>
 public static int EncodeCG_LEVEL_RANK_REQ( Object pHost, NetData poNetData )
	{
	CG_LEVEL_RANK_REQ host = (CG_LEVEL_RANK_REQ)pHost;
	if( poNetData.AddWord( host.wCursor ) ==-1 )
		return -1;

	return poNetData.GetDataLen();
	}

 public static int DecodeCG_LEVEL_RANK_REQ( ref Object pHost, NetData poNetData )
	{
	CG_LEVEL_RANK_REQ host = new CG_LEVEL_RANK_REQ();
	pHost = host;
	if( poNetData.DelWord( ref host.wCursor ) ==-1 )
		return -1;

	return 1;
	}

 /// <summary>
 /// Carries only the error code.
 /// </summary>
 public static int EncodeGC_SET_RECOMMANDER_ACK( Object pHost, NetData poNetData )
	{
	GC_SET_RECOMMANDER_ACK host = (GC_SET_RECOMMANDER_ACK)pHost;
	if( poNetData.AddDword( host.dwErrCode ) ==-1 )
		return -1;

	return poNetData.GetDataLen();
	}

 public static int DecodeGC_SET_RECOMMANDER_ACK( ref Object pHost, NetData poNetData )
	{
	GC_SET_RECOMMANDER_ACK host = new GC_SET_RECOMMANDER_ACK();
	pHost = host;
	if( poNetData.DelDword( ref host.dwErrCode ) ==-1 )
		return -1;

	return 1;
	}

 /// <summary>
 /// Writes the error code and guild id as Dwords, then the new level as a Byte.
 /// </summary>
 public static int EncodeGC_GUILD_LEVEL_UP_ACK( Object pHost, NetData poNetData )
	{
	GC_GUILD_LEVEL_UP_ACK host = (GC_GUILD_LEVEL_UP_ACK)pHost;
	if( poNetData.AddDword( host.dwErrCode ) ==-1 )
		return -1;
							
	if( poNetData.AddDword( host.dwGuildId ) ==-1 )
		return -1;
							
	if( poNetData.AddByte( host.byLevel ) ==-1 )
		return -1;

	return poNetData.GetDataLen();
	}

 /// <summary>
 /// Reads two Dwords and then a Byte, matching the encoder's widths.
 /// </summary>
 public static int DecodeGC_GUILD_LEVEL_UP_ACK( ref Object pHost, NetData poNetData )
	{
	GC_GUILD_LEVEL_UP_ACK host = new GC_GUILD_LEVEL_UP_ACK();
	pHost = host;
	if( poNetData.DelDword( ref host.dwErrCode ) ==-1 )
		return -1;

	if( poNetData.DelDword( ref host.dwGuildId ) ==-1 )
		return -1;

	if( poNetData.DelByte( ref host.byLevel ) ==-1 )
		return -1;

	return 1;
	}

 /// <summary>
 /// An empty request, like the other field-less messages in this class.
 /// </summary>
 public static int EncodeCG_GUMBLING_ROLL_REQ( Object pHost, NetData poNetData )
	{
	CG_GUMBLING_ROLL_REQ host = (CG_GUMBLING_ROLL_REQ)pHost;
	return poNetData.GetDataLen();
	}

 public static int DecodeCG_GUMBLING_ROLL_REQ( ref Object pHost, NetData poNetData )
	{
	CG_GUMBLING_ROLL_REQ host = new CG_GUMBLING_ROLL_REQ();
	pHost = host;
	return 1;
	}

 /// <summary>
 /// Unlike the other lists, the items are raw Dwords appended directly rather than HeadProto
 /// records, with a loop bound of 10000.
 /// </summary>
 public static int EncodeGC_FOLLOWERS_INIT( Object pHost, NetData poNetData )
	{
	GC_FOLLOWERS_INIT host = (GC_FOLLOWERS_INIT)pHost;
	if( poNetData.AddWord( host.wCount ) ==-1 )
		return -1;
	int i;
	for( i=0; i<10000; i++ )
		{
		// The loop ends at wCount; for example, a wCount of 5 writes dwFollowers[0] through
		// dwFollowers[4].
		if( i>=host.wCount )
			 break;
							
		if( poNetData.AddDword( host.dwFollowers[i] ) ==-1 )
			return -1;
		}

	return poNetData.GetDataLen();
	}

 /// <summary>
 /// Reads the Word count and then that many Dwords, up to 10000.
 /// </summary>
 public static int DecodeGC_FOLLOWERS_INIT( ref Object pHost, NetData poNetData )
	{
	GC_FOLLOWERS_INIT host = new GC_FOLLOWERS_INIT();
	pHost = host;
	if( poNetData.DelWord( ref host.wCount ) ==-1 )
		return -1;

	int i;
	for( i=0; i<10000; i++ )
		{
		if( i>=host.wCount )
			 break;

		// Each Dword goes by ref straight into dwFollowers[i], which must already hold enough
		// slots, since nothing here allocates it.
		if( poNetData.DelDword( ref host.dwFollowers[i] ) ==-1 )
			return -1;
		}

	return 1;
	}

 /// <summary>
 /// Carries only the task id.
 /// </summary>
 public static int EncodeCG_DAILY_TASK_BUY_REQ( Object pHost, NetData poNetData )
	{
	CG_DAILY_TASK_BUY_REQ host = (CG_DAILY_TASK_BUY_REQ)pHost;
	if( poNetData.AddDword( host.dwTaskId ) ==-1 )
		return -1;

	return poNetData.GetDataLen();
	}

 public static int DecodeCG_DAILY_TASK_BUY_REQ( ref Object pHost, NetData poNetData )
	{
	CG_DAILY_TASK_BUY_REQ host = new CG_DAILY_TASK_BUY_REQ();
	pHost = host;
	if( poNetData.DelDword( ref host.dwTaskId ) ==-1 )
		return -1;

	return 1;
	}

 /// <summary>
 /// Writes a Word count followed by up to 1024 EquipInfo records.
 /// </summary>
 public static int EncodeGC_EQUIPS_ACK( Object pHost, NetData poNetData )
	{
	GC_EQUIPS_ACK host = (GC_EQUIPS_ACK)pHost;
	if( poNetData.AddWord( host.wCount ) ==-1 )
		return -1;
	int i;
	for( i=0; i<1024; i++ )
		{
		if( i>=host.wCount )
			 break;
							
		if ( HeadProto.EncodeEquipInfo (host.stEquips[i], poNetData) == -1 )
			return -1;
		}

	return poNetData.GetDataLen();
	}

 /// <summary>
 /// Reads wCount and then the EquipInfo records through the shared slot o.
 /// </summary>
 public static int DecodeGC_EQUIPS_ACK( ref Object pHost, NetData poNetData )
	{
	GC_EQUIPS_ACK host = new GC_EQUIPS_ACK();
	pHost = host;
	Object o;
	o = new Object();
	if( poNetData.DelWord( ref host.wCount ) ==-1 )
		return -1;

	int i;
	for( i=0; i<1024; i++ )
		{
		if( i>=host.wCount )
			 break;

		if ( HeadProto.DecodeEquipInfo (ref o,poNetData) == -1 )
			return -1;
                    // Each record is cast and stored into stEquips, which must already exist.
                    host.stEquips[i] = (EquipInfo)o;
		}

	return 1;
	}

 /// <summary>
 /// Writes the error code, then the roll result, as two Dwords.
 /// </summary>
 public static int EncodeGC_GUMBLING_ADVANCED_ROLL_ACK( Object pHost, NetData poNetData )
	{
	GC_GUMBLING_ADVANCED_ROLL_ACK host = (GC_GUMBLING_ADVANCED_ROLL_ACK)pHost;
	if( poNetData.AddDword( host.dwErrCode ) ==-1 )
		return -1;
							
	if( poNetData.AddDword( host.dwResult ) ==-1 )
		return -1;

	return poNetData.GetDataLen();
	}

 public static int DecodeGC_GUMBLING_ADVANCED_ROLL_ACK( ref Object pHost, NetData poNetData )
	{
	GC_GUMBLING_ADVANCED_ROLL_ACK host = new GC_GUMBLING_ADVANCED_ROLL_ACK();
	pHost = host;
	if( poNetData.DelDword( ref host.dwErrCode ) ==-1 )
		return -1;

	if( poNetData.DelDword( ref host.dwResult ) ==-1 )
		return -1;

	return 1;
	}

 /// <summary>
 /// Writes a time value and the last sequence number as two Dwords.
 /// </summary>
 public static int EncodeCG_WORLD_CHAT_HISTORY_REQ( Object pHost, NetData poNetData )
	{
	CG_WORLD_CHAT_HISTORY_REQ host = (CG_WORLD_CHAT_HISTORY_REQ)pHost;
	if( poNetData.AddDword( host.dwTime ) ==-1 )
		return -1;
							
	if( poNetData.AddDword( host.dwLastSeq ) ==-1 )
		return -1;

	return poNetData.GetDataLen();
	}

 public static int DecodeCG_WORLD_CHAT_HISTORY_REQ( ref Object pHost, NetData poNetData )
	{
	CG_WORLD_CHAT_HISTORY_REQ host = new CG_WORLD_CHAT_HISTORY_REQ();
	pHost = host;
	if( poNetData.DelDword( ref host.dwTime ) ==-1 )
		return -1;

	if( poNetData.DelDword( ref host.dwLastSeq ) ==-1 )
		return -1;

	return 1;
	}

 /// <summary>
 /// A guild summary record with mixed widths: a Dword id, a Byte level, a Dword activity and a Word
 /// member sum.
 /// </summary>
 public static int EncodeSGuildListInfo( Object pHost, NetData poNetData )
	{
	SGuildListInfo host = (SGuildListInfo)pHost;
	if( poNetData.AddDword( host.dwGuildId ) ==-1 )
		return -1;
							
	if( poNetData.AddByte( host.byLevel ) ==-1 )
		return -1;
							
	if( poNetData.AddDword( host.dwActivity ) ==-1 )
		return -1;
							
	if( poNetData.AddWord( host.wMemberSum ) ==-1 )
		return -1;

	return poNetData.GetDataLen();
	}

 /// <summary>
 /// The Del calls must use the same widths in the same order as the Add calls, or every field after
 /// the mismatch is misread.
 /// </summary>
 public static int DecodeSGuildListInfo( ref Object pHost, NetData poNetData )
	{
	SGuildListInfo host = new SGuildListInfo();
	pHost = host;
	if( poNetData.DelDword( ref host.dwGuildId ) ==-1 )
		return -1;

	if( poNetData.DelByte( ref host.byLevel ) ==-1 )
		return -1;

	if( poNetData.DelDword( ref host.dwActivity ) ==-1 )
		return -1;

	if( poNetData.DelWord( ref host.wMemberSum ) ==-1 )
		return -1;

	return 1;
	}

 /// <summary>
 /// Writes the guild id and a time offset as two Dwords.
 /// </summary>
 public static int EncodeCG_GUILD_LOG_REQ( Object pHost, NetData poNetData )
	{
	CG_GUILD_LOG_REQ host = (CG_GUILD_LOG_REQ)pHost;
	if( poNetData.AddDword( host.dwGuildId ) ==-1 )
		return -1;
							
	if( poNetData.AddDword( host.dwTimeOffset ) ==-1 )
		return -1;

	return poNetData.GetDataLen();
	}

 public static int DecodeCG_GUILD_LOG_REQ( ref Object pHost, NetData poNetData )
	{
	CG_GUILD_LOG_REQ host = new CG_GUILD_LOG_REQ();
	pHost = host;
	if( poNetData.DelDword( ref host.dwGuildId ) ==-1 )
		return -1;

	if( poNetData.DelDword( ref host.dwTimeOffset ) ==-1 )
		return -1;

	return 1;
	}

 /// <summary>
 /// Writes six Dwords in a fixed order: remaining cooldown, remaining count, status, clear count,
 /// can-clear flag and clear price.
 /// </summary>
 public static int EncodeGC_GUMBLING_ADVANCED_STATE_ACK( Object pHost, NetData poNetData )
	{
	GC_GUMBLING_ADVANCED_STATE_ACK host = (GC_GUMBLING_ADVANCED_STATE_ACK)pHost;
	if( poNetData.AddDword( host.dwLeftCDTime ) ==-1 )
		return -1;
							
	if( poNetData.AddDword( host.dwLeftCount ) ==-1 )
		return -1;
							
	if( poNetData.AddDword( host.dwStatus ) ==-1 )
		return -1;
							
	if( poNetData.AddDword( host.dwClearCDTimes ) ==-1 )
		return -1;
							
	if( poNetData.AddDword( host.dwCanClearCD ) ==-1 )
		return -1;
							
	if( poNetData.AddDword( host.dwClearCDPrice ) ==-1 )
		return -1;

	return poNetData.GetDataLen();
	}

 /// <summary>
 /// Reads the six Dwords in the encoder's order. A -1 at any step leaves the later fields of the
 /// instance in pHost unset by this method.
 /// </summary>
 public static int DecodeGC_GUMBLING_ADVANCED_STATE_ACK( ref Object pHost, NetData poNetData )
	{
	GC_GUMBLING_ADVANCED_STATE_ACK host = new GC_GUMBLING_ADVANCED_STATE_ACK();
	pHost = host;
	if( poNetData.DelDword( ref host.dwLeftCDTime ) ==-1 )
		return -1;

	if( poNetData.DelDword( ref host.dwLeftCount ) ==-1 )
		return -1;

	if( poNetData.DelDword( ref host.dwStatus ) ==-1 )
		return -1;

	if( poNetData.DelDword( ref host.dwClearCDTimes ) ==-1 )
		return -1;

	if( poNetData.DelDword( ref host.dwCanClearCD ) ==-1 )
		return -1;

	if( poNetData.DelDword( ref host.dwClearCDPrice ) ==-1 )
		return -1;

	return 1;
	}

}
