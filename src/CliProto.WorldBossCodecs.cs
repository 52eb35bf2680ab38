public partial class CliProto {
	public static int EncodeCG_EQUIP_SLOT_BUILD_EQUIP_REQ (object pHost, NetData poNetData)
	{
		CG_EQUIP_SLOT_BUILD_EQUIP_REQ msg = (CG_EQUIP_SLOT_BUILD_EQUIP_REQ)pHost;
		if ( poNetData.AddByte( msg.byPosition ) == -1) {
			return -1;
		}
		if ( poNetData.AddDword( msg.dwEquipId ) == -1) {
			return -1;
		}
		if ( poNetData.AddWord( msg.wNum ) == -1) {
			return -1;
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Creates a new message and hands it to the caller through pHost before reading anything. If a
	/// read fails and -1 comes back, the caller still holds a partly filled object whose unread
	/// fields keep their constructor values. Success returns 1, not a length as the encoder does.
	/// </summary>
	public static int DecodeCG_EQUIP_SLOT_BUILD_EQUIP_REQ ( ref object pHost, NetData poNetData)
	{
		CG_EQUIP_SLOT_BUILD_EQUIP_REQ msg = new CG_EQUIP_SLOT_BUILD_EQUIP_REQ();
		// Setting pHost first means every exit path, including each -1 return, leaves pHost
		// pointing at this message.
		pHost = msg;
		// Fields are read in the same order the encoder writes them: position, equip id, then
		// count. If either side is reordered, every later field is read from the wrong place.
		if ( poNetData.DelByte( ref msg.byPosition ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelDword( ref msg.dwEquipId ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelWord( ref msg.wNum ) == -1 ) {
			return -1;
		}

		return 1;
	}

	/// <summary>
	/// Writes the page number as the only field of this request.
	/// </summary>
	public static int EncodeCG_WORLD_BOSS_RANK_REQ (object pHost, NetData poNetData)
	{
		CG_WORLD_BOSS_RANK_REQ msg = (CG_WORLD_BOSS_RANK_REQ)pHost;
		if ( poNetData.AddDword( msg.dwPage ) == -1) {
			return -1;
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Reads back the single page number, returning -1 if the read fails and 1 if it succeeds.
	/// </summary>
	public static int DecodeCG_WORLD_BOSS_RANK_REQ ( ref object pHost, NetData poNetData)
	{
		CG_WORLD_BOSS_RANK_REQ msg = new CG_WORLD_BOSS_RANK_REQ();
		pHost = msg;
		if ( poNetData.DelDword( ref msg.dwPage ) == -1 ) {
			return -1;
		}

		return 1;
	}

	/// <summary>
	/// Writes only the activity type. The unregister request further down has the same layout.
	/// </summary>
	public static int EncodeCG_ACTIVITY_PLAYER_ENTER_REQ (object pHost, NetData poNetData)
	{
		CG_ACTIVITY_PLAYER_ENTER_REQ msg = (CG_ACTIVITY_PLAYER_ENTER_REQ)pHost;
		if ( poNetData.AddDword( msg.dwActivityType ) == -1) {
			return -1;
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Reads the activity type, the only field, back into a new message.
	/// </summary>
	public static int DecodeCG_ACTIVITY_PLAYER_ENTER_REQ ( ref object pHost, NetData poNetData)
	{
		CG_ACTIVITY_PLAYER_ENTER_REQ msg = new CG_ACTIVITY_PLAYER_ENTER_REQ();
		pHost = msg;
		if ( poNetData.DelDword( ref msg.dwActivityType ) == -1 ) {
			return -1;
		}

		return 1;
	}

	/// <summary>
	/// Writes the entry count, then one SWorldBossLog per entry through HeadProto, stopping at the
	/// count or at 50 entries, whichever comes first. For example, a dwCount of 3 writes the count
	/// and three records. A dwCount of 60 still writes 60 as the count but only 50 records.
	/// </summary>
	public static int EncodeGC_WORLD_BOSS_LOG_ACK (object pHost, NetData poNetData)
	{
		GC_WORLD_BOSS_LOG_ACK msg = (GC_WORLD_BOSS_LOG_ACK)pHost;
		if ( poNetData.AddDword( msg.dwCount ) == -1) {
			return -1;
		}
		int idx0 = 0;
		for( idx0 = 0 ; idx0 < 50 ; idx0++ ) {
			// Checking the count inside the fixed 50-step loop keeps the index within the first 50
			// slots of stLogs and stops early for shorter lists.
			if ( idx0 >= msg.dwCount ){
				break;
			}
			if ( HeadProto.EncodeSWorldBossLog(msg.stLogs[idx0], poNetData)== -1 ) {
				return -1;
			}
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Mirrors the encoder: it reads the count, then decodes records until it reaches the count or
	/// 50. Because the same cap of 50 applies here, a count of 60 reads exactly the 50 records the
	/// encoder wrote.
	/// </summary>
	public static int DecodeGC_WORLD_BOSS_LOG_ACK ( ref object pHost, NetData poNetData)
	{
		GC_WORLD_BOSS_LOG_ACK msg = new GC_WORLD_BOSS_LOG_ACK();
		pHost = msg;
		// oHost is only a placeholder passed by ref. Each HeadProto decode call fills it, and the
		// result is then cast into the message.
		object oHost = new object();
		if ( poNetData.DelDword( ref msg.dwCount ) == -1 ) {
			return -1;
		}
		int idx0 = 0;
		for( idx0 = 0 ; idx0 < 50 ; idx0++ ) {
			if ( idx0 >= msg.dwCount ){
				break;
			}
			if ( HeadProto.DecodeSWorldBossLog(ref oHost, poNetData)== -1 ) {
				return -1;
			}
			// The cast to SWorldBossLog must match the type DecodeSWorldBossLog puts into oHost.
			msg.stLogs[idx0] = (SWorldBossLog)oHost;
		}

		return 1;
	}

	/// <summary>
	/// The whole body of this message is one NTF_PACKET, and HeadProto encodes it.
	/// </summary>
	public static int EncodeGC_CMDNTF_PACKET (object pHost, NetData poNetData)
	{
		GC_CMDNTF_PACKET msg = (GC_CMDNTF_PACKET)pHost;
		if ( HeadProto.EncodeNTF_PACKET(msg.stntf, poNetData)== -1 ) {
			return -1;
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Decodes the nested NTF_PACKET through HeadProto into oHost and casts it into stntf. It
	/// returns -1 if the nested decode fails.
	/// </summary>
	public static int DecodeGC_CMDNTF_PACKET ( ref object pHost, NetData poNetData)
	{
		GC_CMDNTF_PACKET msg = new GC_CMDNTF_PACKET();
		pHost = msg;
		object oHost = new object();
		if ( HeadProto.DecodeNTF_PACKET(ref oHost, poNetData)== -1 ) {
			return -1;
		}
		msg.stntf = (NTF_PACKET)oHost;

		return 1;
	}

	/// <summary>
	/// Writes the target id, then the guild id. The decoder reads them in the same order.
	/// </summary>
	public static int EncodeCG_GUILD_DISPLAYINFO_REQ (object pHost, NetData poNetData)
	{
		CG_GUILD_DISPLAYINFO_REQ msg = (CG_GUILD_DISPLAYINFO_REQ)pHost;
		if ( poNetData.AddDword( msg.dwTargetId ) == -1) {
			return -1;
		}
		if ( poNetData.AddDword( msg.dwGuildId ) == -1) {
			return -1;
		}

		return poNetData.GetDataLen();
	}

	public static int DecodeCG_GUILD_DISPLAYINFO_REQ ( ref object pHost, NetData poNetData)
	{
		CG_GUILD_DISPLAYINFO_REQ msg = new CG_GUILD_DISPLAYINFO_REQ();
		pHost = msg;
		if ( poNetData.DelDword( ref msg.dwTargetId ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelDword( ref msg.dwGuildId ) == -1 ) {
			return -1;
		}

		return 1;
	}

	/// <summary>
	/// Writes the order sequence string with a limit of 32. The decoder passes the same 32, so a
	/// change to one limit must also be made in the other.
	/// </summary>
	public static int EncodeCG_CHECK_PURCHASE_ORDER_REQ (object pHost, NetData poNetData)
	{
		CG_CHECK_PURCHASE_ORDER_REQ msg = (CG_CHECK_PURCHASE_ORDER_REQ)pHost;
		if ( poNetData.AddString( msg.szOrderSeq, 32) == -1) {
			return -1;
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Reads the order sequence string with the same limit of 32 the encoder uses.
	/// </summary>
	public static int DecodeCG_CHECK_PURCHASE_ORDER_REQ ( ref object pHost, NetData poNetData)
	{
		CG_CHECK_PURCHASE_ORDER_REQ msg = new CG_CHECK_PURCHASE_ORDER_REQ();
		pHost = msg;
		if ( poNetData.DelString( ref msg.szOrderSeq, 32 ) == -1 ) {
			return -1;
		}

		return 1;
	}

	/// <summary>
	/// Writes the count, then up to 100 plain dword ids. No nested structures are involved. For
	/// example, a count of 2 writes the count followed by two ids.
	/// </summary>
	public static int EncodeGC_WANTED_IDENTITY_PLAYER_LIST_ACK (object pHost, NetData poNetData)
	{
		GC_WANTED_IDENTITY_PLAYER_LIST_ACK msg = (GC_WANTED_IDENTITY_PLAYER_LIST_ACK)pHost;
		if ( poNetData.AddByte( msg.byCount ) == -1) {
			return -1;
		}
		int idx0 = 0;
		for( idx0 = 0 ; idx0 < 100 ; idx0++ ) {
			if ( idx0 >= msg.byCount ){
				break;
			}
			if ( poNetData.AddDword( msg.dwList[idx0] ) == -1) {
				return -1;
			}
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Reads the count, then up to that many ids (at most 100) into dwList. It uses the same cap as
	/// the encoder, so both sides agree on how many ids follow.
	/// </summary>
	public static int DecodeGC_WANTED_IDENTITY_PLAYER_LIST_ACK ( ref object pHost, NetData poNetData)
	{
		GC_WANTED_IDENTITY_PLAYER_LIST_ACK msg = new GC_WANTED_IDENTITY_PLAYER_LIST_ACK();
		pHost = msg;
		if ( poNetData.DelByte( ref msg.byCount ) == -1 ) {
			return -1;
		}
		int idx0 = 0;
		for( idx0 = 0 ; idx0 < 100 ; idx0++ ) {
			if ( idx0 >= msg.byCount ){
				break;
			}
			if ( poNetData.DelDword( ref msg.dwList[idx0] ) == -1 ) {
				return -1;
			}
		}

		return 1;
	}

	/// <summary>
	/// Writes the count, then up to 255 SkillInfo records encoded by HeadProto.
	/// </summary>
	public static int EncodeGC_SKILLS_ACK (object pHost, NetData poNetData)
	{
		GC_SKILLS_ACK msg = (GC_SKILLS_ACK)pHost;
		if ( poNetData.AddByte( msg.byCount ) == -1) {
			return -1;
		}
		int idx0 = 0;
		for( idx0 = 0 ; idx0 < 255 ; idx0++ ) {
			if ( idx0 >= msg.byCount ){
				break;
			}
			if ( HeadProto.EncodeSkillInfo(msg.stSkills[idx0], poNetData)== -1 ) {
				return -1;
			}
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Reads the count, then decodes up to that many SkillInfo records (at most 255). Each record
	/// is decoded into oHost and cast into stSkills.
	/// </summary>
	public static int DecodeGC_SKILLS_ACK ( ref object pHost, NetData poNetData)
	{
		GC_SKILLS_ACK msg = new GC_SKILLS_ACK();
		pHost = msg;
		object oHost = new object();
		if ( poNetData.DelByte( ref msg.byCount ) == -1 ) {
			return -1;
		}
		int idx0 = 0;
		for( idx0 = 0 ; idx0 < 255 ; idx0++ ) {
			if ( idx0 >= msg.byCount ){
				break;
			}
			if ( HeadProto.DecodeSkillInfo(ref oHost, poNetData)== -1 ) {
				return -1;
			}
			msg.stSkills[idx0] = (SkillInfo)oHost;
		}

		return 1;
	}

	/// <summary>
	/// Writes the error code, the guild id, and then the new name with a limit of 32.
	/// </summary>
	public static int EncodeGC_GUILD_RENAME_ACK (object pHost, NetData poNetData)
	{
		GC_GUILD_RENAME_ACK msg = (GC_GUILD_RENAME_ACK)pHost;
		if ( poNetData.AddDword( msg.dwErrCode ) == -1) {
			return -1;
		}
		if ( poNetData.AddDword( msg.dwGuildId ) == -1) {
			return -1;
		}
		if ( poNetData.AddString( msg.szName, 32) == -1) {
			return -1;
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Reads the error code, guild id and name in the encoder's order, with the same limit of 32 on
	/// the name.
	/// </summary>
	public static int DecodeGC_GUILD_RENAME_ACK ( ref object pHost, NetData poNetData)
	{
		GC_GUILD_RENAME_ACK msg = new GC_GUILD_RENAME_ACK();
		pHost = msg;
		if ( poNetData.DelDword( ref msg.dwErrCode ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelDword( ref msg.dwGuildId ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelString( ref msg.szName, 32 ) == -1 ) {
			return -1;
		}

		return 1;
	}

	/// <summary>
	/// Writes only the chosen role id.
	/// </summary>
	public static int EncodeCG_LOGIN_CHOOSE_ROLE_REQ (object pHost, NetData poNetData)
	{
		CG_LOGIN_CHOOSE_ROLE_REQ msg = (CG_LOGIN_CHOOSE_ROLE_REQ)pHost;
		if ( poNetData.AddDword( msg.dwRoleId ) == -1) {
			return -1;
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Reads the role id, returning -1 if the read fails and 1 if it succeeds.
	/// </summary>
	public static int DecodeCG_LOGIN_CHOOSE_ROLE_REQ ( ref object pHost, NetData poNetData)
	{
		CG_LOGIN_CHOOSE_ROLE_REQ msg = new CG_LOGIN_CHOOSE_ROLE_REQ();
		pHost = msg;
		if ( poNetData.DelDword( ref msg.dwRoleId ) == -1 ) {
			return -1;
		}

		return 1;
	}

	/// <summary>
	/// Writes only dwUseMoney.
	/// </summary>
	public static int EncodeCG_WORLD_BOSS_FIGHT_REQ (object pHost, NetData poNetData)
	{
		CG_WORLD_BOSS_FIGHT_REQ msg = (CG_WORLD_BOSS_FIGHT_REQ)pHost;
		if ( poNetData.AddDword( msg.dwUseMoney ) == -1) {
			return -1;
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Reads dwUseMoney back into a new request.
	/// </summary>
	public static int DecodeCG_WORLD_BOSS_FIGHT_REQ ( ref object pHost, NetData poNetData)
	{
		CG_WORLD_BOSS_FIGHT_REQ msg = new CG_WORLD_BOSS_FIGHT_REQ();
		pHost = msg;
		if ( poNetData.DelDword( ref msg.dwUseMoney ) == -1 ) {
			return -1;
		}

		return 1;
	}

	/// <summary>
	/// Writes the error code as a dword, followed by a single type byte.
	/// </summary>
	public static int EncodeGC_LOGOUT_ACK (object pHost, NetData poNetData)
	{
		GC_LOGOUT_ACK msg = (GC_LOGOUT_ACK)pHost;
		if ( poNetData.AddDword( msg.dwErrCode ) == -1) {
			return -1;
		}
		if ( poNetData.AddByte( msg.byType ) == -1) {
			return -1;
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Reads the error code and then the type byte, in the encoder's order.
	/// </summary>
	public static int DecodeGC_LOGOUT_ACK ( ref object pHost, NetData poNetData)
	{
		GC_LOGOUT_ACK msg = new GC_LOGOUT_ACK();
		pHost = msg;
		if ( poNetData.DelDword( ref msg.dwErrCode ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelByte( ref msg.byType ) == -1 ) {
			return -1;
		}

		return 1;
	}

	/// <summary>
	/// This message has no fields. Encoding writes nothing and only returns poNetData.GetDataLen().
	/// </summary>
	public static int EncodeGC_NEED_CREATE_NTF (object pHost, NetData poNetData)
	{
		GC_NEED_CREATE_NTF msg = (GC_NEED_CREATE_NTF)pHost;

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Nothing is read. The caller receives a new, empty message, and the method returns 1.
	/// </summary>
	public static int DecodeGC_NEED_CREATE_NTF ( ref object pHost, NetData poNetData)
	{
		GC_NEED_CREATE_NTF msg = new GC_NEED_CREATE_NTF();
		pHost = msg;

		return 1;
	}

	/// <summary>
	/// The fields have mixed widths: an error code, a killed flag written as one byte, the wanted
	/// role id, a 64-bit reward, and finally the nested fight procedure from HeadProto. The decoder
	/// must use the matching Del call for each width in this order.
	/// </summary>
	public static int EncodeGC_KILL_WANTED_ACK (object pHost, NetData poNetData)
	{
		GC_KILL_WANTED_ACK msg = (GC_KILL_WANTED_ACK)pHost;
		if ( poNetData.AddDword( msg.dwErrCode ) == -1) {
			return -1;
		}
		if ( poNetData.AddByte( msg.byKilled ) == -1) {
			return -1;
		}
		if ( poNetData.AddDword( msg.dwWantedRoleId ) == -1) {
			return -1;
		}
		if ( poNetData.AddUint64( msg.qwReward ) == -1) {
			return -1;
		}
		if ( HeadProto.EncodeSFightProcedure(msg.stFightProcedure, poNetData)== -1 ) {
			return -1;
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Reads the four scalar fields first, then decodes the fight procedure into oHost and casts it
	/// into stFightProcedure.
	/// </summary>
	public static int DecodeGC_KILL_WANTED_ACK ( ref object pHost, NetData poNetData)
	{
		GC_KILL_WANTED_ACK msg = new GC_KILL_WANTED_ACK();
		pHost = msg;
		object oHost = new object();
		if ( poNetData.DelDword( ref msg.dwErrCode ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelByte( ref msg.byKilled ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelDword( ref msg.dwWantedRoleId ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelUint64( ref msg.qwReward ) == -1 ) {
			return -1;
		}
		if ( HeadProto.DecodeSFightProcedure(ref oHost, poNetData)== -1 ) {
			return -1;
		}
		msg.stFightProcedure = (SFightProcedure)oHost;

		return 1;
	}

	/// <summary>
	/// Writes three dwords: the guild id, then the begin and now timestamps.
	/// </summary>
	public static int EncodeGC_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_ACK (object pHost, NetData poNetData)
	{
		GC_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_ACK msg = (GC_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_ACK)pHost;
		if ( poNetData.AddDword( msg.dwGuildId ) == -1) {
			return -1;
		}
		if ( poNetData.AddDword( msg.dwBeginTimeStamp ) == -1) {
			return -1;
		}
		if ( poNetData.AddDword( msg.dwNowTimeStamp ) == -1) {
			return -1;
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Reads the guild id and the two timestamps in the same order the encoder writes them.
	/// </summary>
	public static int DecodeGC_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_ACK ( ref object pHost, NetData poNetData)
	{
		GC_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_ACK msg = new GC_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_ACK();
		pHost = msg;
		if ( poNetData.DelDword( ref msg.dwGuildId ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelDword( ref msg.dwBeginTimeStamp ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelDword( ref msg.dwNowTimeStamp ) == -1 ) {
			return -1;
		}

		return 1;
	}

	/// <summary>
	/// Writes the error code, followed by a one-byte win value.
	/// </summary>
	public static int EncodeGC_ARENA_NTF (object pHost, NetData poNetData)
	{
		GC_ARENA_NTF msg = (GC_ARENA_NTF)pHost;
		if ( poNetData.AddDword( msg.dwErrCode ) == -1) {
			return -1;
		}
		if ( poNetData.AddByte( msg.byWin ) == -1) {
			return -1;
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Reads the error code and then the win byte.
	/// </summary>
	public static int DecodeGC_ARENA_NTF ( ref object pHost, NetData poNetData)
	{
		GC_ARENA_NTF msg = new GC_ARENA_NTF();
		pHost = msg;
		if ( poNetData.DelDword( ref msg.dwErrCode ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelByte( ref msg.byWin ) == -1 ) {
			return -1;
		}

		return 1;
	}

	/// <summary>
	/// Writes the error code ahead of the template id and the count, so the decoder must also read
	/// it first.
	/// </summary>
	public static int EncodeCG_SELL_ITEM_REQ (object pHost, NetData poNetData)
	{
		CG_SELL_ITEM_REQ msg = (CG_SELL_ITEM_REQ)pHost;
		if ( poNetData.AddDword( msg.dwErrCode ) == -1) {
			return -1;
		}
		if ( poNetData.AddDword( msg.dwTemplateId ) == -1) {
			return -1;
		}
		if ( poNetData.AddDword( msg.dwCount ) == -1) {
			return -1;
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Reads the error code, template id and count in the encoder's order.
	/// </summary>
	public static int DecodeCG_SELL_ITEM_REQ ( ref object pHost, NetData poNetData)
	{
		CG_SELL_ITEM_REQ msg = new CG_SELL_ITEM_REQ();
		pHost = msg;
		if ( poNetData.DelDword( ref msg.dwErrCode ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelDword( ref msg.dwTemplateId ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelDword( ref msg.dwCount ) == -1 ) {
			return -1;
		}

		return 1;
	}

	/// <summary>
	/// Writes only the guild id.
	/// </summary>
	public static int EncodeCG_GUILD_BOSS_BOOST_REQ (object pHost, NetData poNetData)
	{
		CG_GUILD_BOSS_BOOST_REQ msg = (CG_GUILD_BOSS_BOOST_REQ)pHost;
		if ( poNetData.AddDword( msg.dwGuildId ) == -1) {
			return -1;
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Reads the guild id, the only field, back into a new request.
	/// </summary>
	public static int DecodeCG_GUILD_BOSS_BOOST_REQ ( ref object pHost, NetData poNetData)
	{
		CG_GUILD_BOSS_BOOST_REQ msg = new CG_GUILD_BOSS_BOOST_REQ();
		pHost = msg;
		if ( poNetData.DelDword( ref msg.dwGuildId ) == -1 ) {
			return -1;
		}

		return 1;
	}

	/// <summary>
	/// Writes byValid as one byte, followed by five dwords: stage, remaining HP, remaining time,
	/// cooldown and recover buff. The decoder must keep exactly this sequence.
	/// </summary>
	public static int EncodeGC_WORLD_BOSS_STATE_ACK (object pHost, NetData poNetData)
	{
		GC_WORLD_BOSS_STATE_ACK msg = (GC_WORLD_BOSS_STATE_ACK)pHost;
		if ( poNetData.AddByte( msg.byValid ) == -1) {
			return -1;
		}
		if ( poNetData.AddDword( msg.dwStage ) == -1) {
			return -1;
		}
		if ( poNetData.AddDword( msg.dwLeftHP ) == -1) {
			return -1;
		}
		if ( poNetData.AddDword( msg.dwLeftTime ) == -1) {
			return -1;
		}
		if ( poNetData.AddDword( msg.dwCD ) == -1) {
			return -1;
		}
		if ( poNetData.AddDword( msg.dwRecoverBuff ) == -1) {
			return -1;
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Reads the byte flag and then the five dwords in the encoder's order. It returns -1 at the
	/// first read that fails.
	/// </summary>
	public static int DecodeGC_WORLD_BOSS_STATE_ACK ( ref object pHost, NetData poNetData)
	{
		GC_WORLD_BOSS_STATE_ACK msg = new GC_WORLD_BOSS_STATE_ACK();
		pHost = msg;
		if ( poNetData.DelByte( ref msg.byValid ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelDword( ref msg.dwStage ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelDword( ref msg.dwLeftHP ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelDword( ref msg.dwLeftTime ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelDword( ref msg.dwCD ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelDword( ref msg.dwRecoverBuff ) == -1 ) {
			return -1;
		}

		return 1;
	}

	/// <summary>
	/// The nested base info sits between the error code and dwHireTime, so the hire time is written
	/// only after HeadProto has finished the whole nested structure.
	/// </summary>
	public static int EncodeGC_MERCENARY_HIRE_ACK (object pHost, NetData poNetData)
	{
		GC_MERCENARY_HIRE_ACK msg = (GC_MERCENARY_HIRE_ACK)pHost;
		if ( poNetData.AddDword( msg.dwErrCode ) == -1) {
			return -1;
		}
		if ( HeadProto.EncodePlayerDisBaseInfo(msg.stBaseInfo, poNetData)== -1 ) {
			return -1;
		}
		if ( poNetData.AddDword( msg.dwHireTime ) == -1) {
			return -1;
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// The nested PlayerDisBaseInfo must be fully decoded before the decoder reads dwHireTime,
	/// which follows it in the stream.
	/// </summary>
	public static int DecodeGC_MERCENARY_HIRE_ACK ( ref object pHost, NetData poNetData)
	{
		GC_MERCENARY_HIRE_ACK msg = new GC_MERCENARY_HIRE_ACK();
		pHost = msg;
		object oHost = new object();
		if ( poNetData.DelDword( ref msg.dwErrCode ) == -1 ) {
			return -1;
		}
		if ( HeadProto.DecodePlayerDisBaseInfo(ref oHost, poNetData)== -1 ) {
			return -1;
		}
		msg.stBaseInfo = (PlayerDisBaseInfo)oHost;
		if ( poNetData.DelDword( ref msg.dwHireTime ) == -1 ) {
			return -1;
		}

		return 1;
	}

	/// <summary>
	/// Writes the count, then up to 100 SArenaIdentityListItem records encoded by HeadProto.
	/// </summary>
	public static int EncodeGC_ARENA_IDENTITY_PLAYER_LIST_ACK (object pHost, NetData poNetData)
	{
		GC_ARENA_IDENTITY_PLAYER_LIST_ACK msg = (GC_ARENA_IDENTITY_PLAYER_LIST_ACK)pHost;
		if ( poNetData.AddByte( msg.byCount ) == -1) {
			return -1;
		}
		int idx0 = 0;
		for( idx0 = 0 ; idx0 < 100 ; idx0++ ) {
			if ( idx0 >= msg.byCount ){
				break;
			}
			if ( HeadProto.EncodeSArenaIdentityListItem(msg.stList[idx0], poNetData)== -1 ) {
				return -1;
			}
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Reads the count, then decodes up to that many list items (at most 100) into stList.
	/// </summary>
	public static int DecodeGC_ARENA_IDENTITY_PLAYER_LIST_ACK ( ref object pHost, NetData poNetData)
	{
		GC_ARENA_IDENTITY_PLAYER_LIST_ACK msg = new GC_ARENA_IDENTITY_PLAYER_LIST_ACK();
		pHost = msg;
		object oHost = new object();
		if ( poNetData.DelByte( ref msg.byCount ) == -1 ) {
			return -1;
		}
		int idx0 = 0;
		for( idx0 = 0 ; idx0 < 100 ; idx0++ ) {
			if ( idx0 >= msg.byCount ){
				break;
			}
			if ( HeadProto.DecodeSArenaIdentityListItem(ref oHost, poNetData)== -1 ) {
				return -1;
			}
			msg.stList[idx0] = (SArenaIdentityListItem)oHost;
		}

		return 1;
	}

	/// <summary>
	/// Writes the guild id first and the role id second.
	/// </summary>
	public static int EncodeCG_GUILD_KICK_MEM (object pHost, NetData poNetData)
	{
		CG_GUILD_KICK_MEM msg = (CG_GUILD_KICK_MEM)pHost;
		if ( poNetData.AddDword( msg.dwGuildId ) == -1) {
			return -1;
		}
		if ( poNetData.AddDword( msg.dwRoleId ) == -1) {
			return -1;
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Reads the guild id and then the role id.
	/// </summary>
	public static int DecodeCG_GUILD_KICK_MEM ( ref object pHost, NetData poNetData)
	{
		CG_GUILD_KICK_MEM msg = new CG_GUILD_KICK_MEM();
		pHost = msg;
		if ( poNetData.DelDword( ref msg.dwGuildId ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelDword( ref msg.dwRoleId ) == -1 ) {
			return -1;
		}

		return 1;
	}

	/// <summary>
	/// The header has five fields: cursor, total, count, page size and my rank. The number of board
	/// items is limited only by byCount and the cap of 10. byPageSize is sent but has no effect on
	/// how many items are written.
	/// </summary>
	public static int EncodeGC_APDP_RANK_ACK (object pHost, NetData poNetData)
	{
		GC_APDP_RANK_ACK msg = (GC_APDP_RANK_ACK)pHost;
		if ( poNetData.AddWord( msg.wCursor ) == -1) {
			return -1;
		}
		if ( poNetData.AddWord( msg.wTotal ) == -1) {
			return -1;
		}
		if ( poNetData.AddByte( msg.byCount ) == -1) {
			return -1;
		}
		if ( poNetData.AddByte( msg.byPageSize ) == -1) {
			return -1;
		}
		if ( poNetData.AddWord( msg.wMyRank ) == -1) {
			return -1;
		}
		int idx0 = 0;
		for( idx0 = 0 ; idx0 < 10 ; idx0++ ) {
			if ( idx0 >= msg.byCount ){
				break;
			}
			if ( HeadProto.EncodeSAPDPBoardItem(msg.stpage[idx0], poNetData)== -1 ) {
				return -1;
			}
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Reads the five header fields, then decodes SAPDPBoardItem records until it reaches byCount
	/// or 10.
	/// </summary>
	public static int DecodeGC_APDP_RANK_ACK ( ref object pHost, NetData poNetData)
	{
		GC_APDP_RANK_ACK msg = new GC_APDP_RANK_ACK();
		pHost = msg;
		object oHost = new object();
		if ( poNetData.DelWord( ref msg.wCursor ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelWord( ref msg.wTotal ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelByte( ref msg.byCount ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelByte( ref msg.byPageSize ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelWord( ref msg.wMyRank ) == -1 ) {
			return -1;
		}
		int idx0 = 0;
		for( idx0 = 0 ; idx0 < 10 ; idx0++ ) {
			if ( idx0 >= msg.byCount ){
				break;
			}
			if ( HeadProto.DecodeSAPDPBoardItem(ref oHost, poNetData)== -1 ) {
				return -1;
			}
			msg.stpage[idx0] = (SAPDPBoardItem)oHost;
		}

		return 1;
	}

	public static int EncodeGC_ACTIVITY_PLAYER_RANK_ACK (object pHost, NetData poNetData)
	{
		GC_ACTIVITY_PLAYER_RANK_ACK msg = (GC_ACTIVITY_PLAYER_RANK_ACK)pHost;
		if ( poNetData.AddDword( msg.dwActivityType ) == -1) {
			return -1;
		}
		if ( poNetData.AddDword( msg.dwTotalPlayersNum ) == -1) {
			return -1;
		}
		if ( poNetData.AddDword( msg.dwPagePlayersNum ) == -1) {
			return -1;
		}
		if ( poNetData.AddDword( msg.dwRank ) == -1) {
			return -1;
		}
		if ( poNetData.AddDword( msg.dwPageIndex ) == -1) {
			return -1;
		}
		if ( poNetData.AddDword( msg.dwMyPageIndex ) == -1) {
			return -1;
		}
		int idx0 = 0;
		// This loop does not use dwPagePlayersNum. It writes every slot of stPagePlayersInfo up to
		// 20. For example, an array of length 20 with dwPagePlayersNum 5 still writes 20 entries,
		// so each slot must hold a value HeadProto can encode.
		for( idx0 = 0 ; idx0 < 20 && idx0 < msg.stPagePlayersInfo.Length ; idx0++ ) {
			if ( HeadProto.EncodeGUILD_WAR_PLAYER_RANK_INFO(msg.stPagePlayersInfo[idx0], poNetData)== -1 ) {
				return -1;
			}
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Reads the six dword header fields, then decodes rank entries into stPagePlayersInfo.
	/// </summary>
	public static int DecodeGC_ACTIVITY_PLAYER_RANK_ACK ( ref object pHost, NetData poNetData)
	{
		GC_ACTIVITY_PLAYER_RANK_ACK msg = new GC_ACTIVITY_PLAYER_RANK_ACK();
		pHost = msg;
		object oHost = new object();
		if ( poNetData.DelDword( ref msg.dwActivityType ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelDword( ref msg.dwTotalPlayersNum ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelDword( ref msg.dwPagePlayersNum ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelDword( ref msg.dwRank ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelDword( ref msg.dwPageIndex ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelDword( ref msg.dwMyPageIndex ) == -1 ) {
			return -1;
		}
		int idx0 = 0;
		// How many entries are read depends on the length of the array in the freshly constructed
		// message, not on any count in the stream. Both ends must therefore build the array with
		// the same length, or later reads fall out of step.
		for( idx0 = 0 ; idx0 < 20 && idx0 < msg.stPagePlayersInfo.Length ; idx0++ ) {
			if ( HeadProto.DecodeGUILD_WAR_PLAYER_RANK_INFO(ref oHost, poNetData)== -1 ) {
				return -1;
			}
			msg.stPagePlayersInfo[idx0] = (GUILD_WAR_PLAYER_RANK_INFO)oHost;
		}

		return 1;
	}

	/// <summary>
	/// Writes only the activity type, the same layout as the enter request.
	/// </summary>
	public static int EncodeCG_ACTIVITY_PLAYER_UNREGISTER_REQ (object pHost, NetData poNetData)
	{
		CG_ACTIVITY_PLAYER_UNREGISTER_REQ msg = (CG_ACTIVITY_PLAYER_UNREGISTER_REQ)pHost;
		if ( poNetData.AddDword( msg.dwActivityType ) == -1) {
			return -1;
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Reads the activity type back into a new unregister request.
	/// </summary>
	public static int DecodeCG_ACTIVITY_PLAYER_UNREGISTER_REQ ( ref object pHost, NetData poNetData)
	{
		CG_ACTIVITY_PLAYER_UNREGISTER_REQ msg = new CG_ACTIVITY_PLAYER_UNREGISTER_REQ();
		pHost = msg;
		if ( poNetData.DelDword( ref msg.dwActivityType ) == -1 ) {
			return -1;
		}

		return 1;
	}

	/// <summary>
	/// Writes the error code, a platform byte, and then the platform id string with a limit of 100.
	/// </summary>
	public static int EncodeGC_UNBIND_ACCOUNT_ACK (object pHost, NetData poNetData)
	{
		GC_UNBIND_ACCOUNT_ACK msg = (GC_UNBIND_ACCOUNT_ACK)pHost;
		if ( poNetData.AddDword( msg.dwErrCode ) == -1) {
			return -1;
		}
		if ( poNetData.AddByte( msg.byPlatform ) == -1) {
			return -1;
		}
		if ( poNetData.AddString( msg.szPlatformId, 100) == -1) {
			return -1;
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Reads the error code, the platform byte and the platform id with the same limit of 100 the
	/// encoder uses.
	/// </summary>
	public static int DecodeGC_UNBIND_ACCOUNT_ACK ( ref object pHost, NetData poNetData)
	{
		GC_UNBIND_ACCOUNT_ACK msg = new GC_UNBIND_ACCOUNT_ACK();
		pHost = msg;
		if ( poNetData.DelDword( ref msg.dwErrCode ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelByte( ref msg.byPlatform ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelString( ref msg.szPlatformId, 100 ) == -1 ) {
			return -1;
		}

		return 1;
	}

	/// <summary>
	/// Writes the error code and guild id, then stMembers as one nested SDBGuildMemberInfo encoded
	/// by HeadProto. There is no count field ahead of it.
	/// </summary>
	public static int EncodeGC_GUILD_MEMBER_ACK (object pHost, NetData poNetData)
	{
		GC_GUILD_MEMBER_ACK msg = (GC_GUILD_MEMBER_ACK)pHost;
		if ( poNetData.AddDword( msg.dwErrCode ) == -1) {
			return -1;
		}
		if ( poNetData.AddDword( msg.dwGuildId ) == -1) {
			return -1;
		}
		if ( HeadProto.EncodeSDBGuildMemberInfo(msg.stMembers, poNetData)== -1 ) {
			return -1;
		}

		return poNetData.GetDataLen();
	}

	/// <summary>
	/// Reads the two dwords, then decodes the nested member info into oHost and casts it into
	/// stMembers.
	/// </summary>
	public static int DecodeGC_GUILD_MEMBER_ACK ( ref object pHost, NetData poNetData)
	{
		GC_GUILD_MEMBER_ACK msg = new GC_GUILD_MEMBER_ACK();
		pHost = msg;
		object oHost = new object();
		if ( poNetData.DelDword( ref msg.dwErrCode ) == -1 ) {
			return -1;
		}
		if ( poNetData.DelDword( ref msg.dwGuildId ) == -1 ) {
			return -1;
		}
		if ( HeadProto.DecodeSDBGuildMemberInfo(ref oHost, poNetData)== -1 ) {
			return -1;
		}
		msg.stMembers = (SDBGuildMemberInfo)oHost;

		return 1;
	}
}
