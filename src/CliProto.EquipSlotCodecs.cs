public partial class CliProto {
  /// <summary>
  /// The message carries no fields: after the cast nothing is written, and the method returns what
  /// GetDataLen reports. The cast still makes a pHost of another type throw.
  /// </summary>
  public static int EncodeCG_GUMBLING_ADVANCED_GET_ITEM_REQ( object pHost, NetData poNetData )
  {
     CG_GUMBLING_ADVANCED_GET_ITEM_REQ phost = (CG_GUMBLING_ADVANCED_GET_ITEM_REQ) pHost;


      return poNetData.GetDataLen();
  }

  /// <summary>
  /// This counterpart reads no bytes. It puts a fresh instance into pHost and returns 1. Like every
  /// decoder here, success is 1, not a byte count as the encoders return.
  /// </summary>
  public static int DecodeCG_GUMBLING_ADVANCED_GET_ITEM_REQ( ref object pHost, NetData poNetData )
  {
      CG_GUMBLING_ADVANCED_GET_ITEM_REQ phost = new CG_GUMBLING_ADVANCED_GET_ITEM_REQ();
      pHost = phost;


      return 1;
  }

  /// <summary>
  /// Wire order is dwErrCode and dwGuildId as uints, then byPosition as one byte. The first Add
  /// call that gives -1 aborts, so the fields already added stay in the buffer.
  /// </summary>
  public static int EncodeGC_GUILD_BUY_TASK_ACK( object pHost, NetData poNetData )
  {
     GC_GUILD_BUY_TASK_ACK phost = (GC_GUILD_BUY_TASK_ACK) pHost;
      if( poNetData.AddDword( ( uint )phost.dwErrCode ) == -1 ) 
          return -1;

      if( poNetData.AddDword( ( uint )phost.dwGuildId ) == -1 ) 
          return -1;

      if( poNetData.AddByte( ( byte )phost.byPosition ) == -1 ) 
          return -1;


      return poNetData.GetDataLen();
  }

  /// <summary>
  /// Fields must be read in exactly the order EncodeGC_GUILD_BUY_TASK_ACK wrote them. pHost is
  /// assigned before any read, so when a Del call fails and -1 is returned, the caller still holds
  /// a partly filled object whose later fields keep their defaults.
  /// </summary>
  public static int DecodeGC_GUILD_BUY_TASK_ACK( ref object pHost, NetData poNetData )
  {
      GC_GUILD_BUY_TASK_ACK phost = new GC_GUILD_BUY_TASK_ACK();
      pHost = phost;

      if( poNetData.DelDword( ref phost.dwErrCode ) == -1  ) 
          return -1;

      if( poNetData.DelDword( ref phost.dwGuildId ) == -1  ) 
          return -1;

      if( poNetData.DelByte( ref phost.byPosition ) == -1  ) 
          return -1;


      return 1;
  }

  /// <summary>
  /// This is a paged ranking reply. Five header values go first: two words, two bytes and a word.
  /// Then the board entries follow, each serialized by HeadProto.EncodeSLevelBoardItem.
  /// </summary>
  public static int EncodeGC_LEVEL_RANK_ACK( object pHost, NetData poNetData )
  {
     GC_LEVEL_RANK_ACK phost = (GC_LEVEL_RANK_ACK) pHost;
      if( poNetData.AddWord( ( ushort )phost.wCursor ) == -1 ) 
          return -1;

      if( poNetData.AddWord( ( ushort )phost.wTotal ) == -1 ) 
          return -1;

      if( poNetData.AddByte( ( byte )phost.byCount ) == -1 ) 
          return -1;

      if( poNetData.AddByte( ( byte )phost.byPageSize ) == -1 ) 
          return -1;

      if( poNetData.AddWord( ( ushort )phost.wMyRank ) == -1 ) 
          return -1;

      // Only byCount decides how many entries go out, capped at 10. For byCount 4, stpage[0]
      // through stpage[3] are written; for byCount 0, none are. The index never passes 9, and
      // byPageSize and wTotal have no effect on the count.
      for( int i=0; i<10; i++ ) {
          if( i >= ( int)phost.byCount ) {
              break;
          }
          if( HeadProto.EncodeSLevelBoardItem( phost.stpage[i], poNetData ) == -1 ) 
              return -1;
      }

      return poNetData.GetDataLen();
  }

  /// <summary>
  /// byCount is read before the loop, because the loop uses it to know how many SLevelBoardItem
  /// entries follow in the stream.
  /// </summary>
  public static int DecodeGC_LEVEL_RANK_ACK( ref object pHost, NetData poNetData )
  {
      GC_LEVEL_RANK_ACK phost = new GC_LEVEL_RANK_ACK();
      pHost = phost;
      // hos0_h is a scratch holder passed by ref to each HeadProto decoder. It is cast to the
      // entry type only after that call returns something other than -1.
      object hos0_h = new object();

      if( poNetData.DelWord( ref phost.wCursor ) == -1  ) 
          return -1;

      if( poNetData.DelWord( ref phost.wTotal ) == -1  ) 
          return -1;

      if( poNetData.DelByte( ref phost.byCount ) == -1  ) 
          return -1;

      if( poNetData.DelByte( ref phost.byPageSize ) == -1  ) 
          return -1;

      if( poNetData.DelWord( ref phost.wMyRank ) == -1  ) 
          return -1;

      // This mirrors the encoder's bound by reading min(byCount, 10) entries. With byCount 3 it
      // fills stpage[0..2], and the other slots are left as the new object had them.
      for( int i=0; i<10; i++ ) {
          if( i >= ( int)phost.byCount ) {
              break;
          }
          if( HeadProto.DecodeSLevelBoardItem(ref hos0_h, poNetData ) == -1 ) 
              return -1;
          // The cast runs after a successful decode. On failure the method returns -1 before this
          // line, so stpage[i] is not replaced.
          phost.stpage[i] = (SLevelBoardItem) hos0_h;
      }

      return 1;
  }

  /// <summary>
  /// The entire payload is one nested NTF_PACKET, so the wire layout is whatever
  /// HeadProto.EncodeNTF_PACKET produces.
  /// </summary>
  public static int EncodeGC_VIPCMDNTF_PACKET( object pHost, NetData poNetData )
  {
     GC_VIPCMDNTF_PACKET phost = (GC_VIPCMDNTF_PACKET) pHost;
      if( HeadProto.EncodeNTF_PACKET( phost.stntf, poNetData) == -1 ) 
          return -1;


      return poNetData.GetDataLen();
  }

  /// <summary>
  /// Decoding is delegated to HeadProto.DecodeNTF_PACKET through the hos0_h holder. The result is
  /// then cast back into stntf.
  /// </summary>
  public static int DecodeGC_VIPCMDNTF_PACKET( ref object pHost, NetData poNetData )
  {
      GC_VIPCMDNTF_PACKET phost = new GC_VIPCMDNTF_PACKET();
      pHost = phost;
      object hos0_h = new object();

      if( HeadProto.DecodeNTF_PACKET(ref hos0_h, poNetData ) == -1 ) 
          return -1;
           phost.stntf = (NTF_PACKET) hos0_h;


      return 1;
  }

  /// <summary>
  /// The request holds a single byte, byId, written with AddByte.
  /// </summary>
  public static int EncodeCG_WANTED_LIST_REQ( object pHost, NetData poNetData )
  {
     CG_WANTED_LIST_REQ phost = (CG_WANTED_LIST_REQ) pHost;
      if( poNetData.AddByte( ( byte )phost.byId ) == -1 ) 
          return -1;


      return poNetData.GetDataLen();
  }

  public static int DecodeCG_WANTED_LIST_REQ( ref object pHost, NetData poNetData )
  {
      CG_WANTED_LIST_REQ phost = new CG_WANTED_LIST_REQ();
      pHost = phost;

      if( poNetData.DelByte( ref phost.byId ) == -1  ) 
          return -1;


      return 1;
  }

  /// <summary>
  /// Layout: dwErrCode, dwRoleId, then szReLoginSession written by AddString with bound 1024. The
  /// decoder passes the same 1024 to DelString, and both sides must keep that number equal.
  /// </summary>
  public static int EncodeGC_LOGIN_ACK( object pHost, NetData poNetData )
  {
     GC_LOGIN_ACK phost = (GC_LOGIN_ACK) pHost;
      if( poNetData.AddDword( ( uint )phost.dwErrCode ) == -1 ) 
          return -1;

      if( poNetData.AddDword( ( uint )phost.dwRoleId ) == -1 ) 
          return -1;

      if( poNetData.AddString( phost.szReLoginSession, 1024 ) == -1 ) 
          return -1;


      return poNetData.GetDataLen();
  }

  /// <summary>
  /// This reads the two uints, then the session string with the same 1024 bound the encoder used.
  /// </summary>
  public static int DecodeGC_LOGIN_ACK( ref object pHost, NetData poNetData )
  {
      GC_LOGIN_ACK phost = new GC_LOGIN_ACK();
      pHost = phost;

      if( poNetData.DelDword( ref phost.dwErrCode ) == -1  ) 
          return -1;

      if( poNetData.DelDword( ref phost.dwRoleId ) == -1  ) 
          return -1;

      if( poNetData.DelString( ref phost.szReLoginSession, 1024 ) == -1  ) 
          return -1;


      return 1;
  }

  /// <summary>
  /// The guild log reply uses the same count-prefixed pattern as the rank replies: error code,
  /// guild id, a byte count, then the SGuildLogItem entries.
  /// </summary>
  public static int EncodeGC_GUILD_LOG_ACK( object pHost, NetData poNetData )
  {
     GC_GUILD_LOG_ACK phost = (GC_GUILD_LOG_ACK) pHost;
      if( poNetData.AddDword( ( uint )phost.dwErrCode ) == -1 ) 
          return -1;

      if( poNetData.AddDword( ( uint )phost.dwGuildId ) == -1 ) 
          return -1;

      if( poNetData.AddByte( ( byte )phost.byCount ) == -1 ) 
          return -1;

      // The loop writes min(byCount, 50) entries. With byCount 12, stLogs[0] through stLogs[11]
      // are encoded, and the index never goes past 49.
      for( int i=0; i<50; i++ ) {
          if( i >= ( int)phost.byCount ) {
              break;
          }
          if( HeadProto.EncodeSGuildLogItem( phost.stLogs[i], poNetData ) == -1 ) 
              return -1;
      }

      return poNetData.GetDataLen();
  }

  /// <summary>
  /// This reads the header in encoder order, then uses the decoded byCount to drive the entry loop.
  /// </summary>
  public static int DecodeGC_GUILD_LOG_ACK( ref object pHost, NetData poNetData )
  {
      GC_GUILD_LOG_ACK phost = new GC_GUILD_LOG_ACK();
      pHost = phost;
      object hos0_h = new object();

      if( poNetData.DelDword( ref phost.dwErrCode ) == -1  ) 
          return -1;

      if( poNetData.DelDword( ref phost.dwGuildId ) == -1  ) 
          return -1;

      if( poNetData.DelByte( ref phost.byCount ) == -1  ) 
          return -1;

      // The loop stops at the smaller of byCount and 50. Each decoded SGuildLogItem is cast from
      // hos0_h into stLogs[i].
      for( int i=0; i<50; i++ ) {
          if( i >= ( int)phost.byCount ) {
              break;
          }
          if( HeadProto.DecodeSGuildLogItem(ref hos0_h, poNetData ) == -1 ) 
              return -1;
          phost.stLogs[i] = (SGuildLogItem) hos0_h;
      }

      return 1;
  }

  /// <summary>
  /// The request holds one byte, byPosition.
  /// </summary>
  public static int EncodeCG_EQUIP_SLOT_GATHER_REQ( object pHost, NetData poNetData )
  {
     CG_EQUIP_SLOT_GATHER_REQ phost = (CG_EQUIP_SLOT_GATHER_REQ) pHost;
      if( poNetData.AddByte( ( byte )phost.byPosition ) == -1 ) 
          return -1;


      return poNetData.GetDataLen();
  }

  /// <summary>
  /// This reads back the single byPosition byte.
  /// </summary>
  public static int DecodeCG_EQUIP_SLOT_GATHER_REQ( ref object pHost, NetData poNetData )
  {
      CG_EQUIP_SLOT_GATHER_REQ phost = new CG_EQUIP_SLOT_GATHER_REQ();
      pHost = phost;

      if( poNetData.DelByte( ref phost.byPosition ) == -1  ) 
          return -1;


      return 1;
  }

  /// <summary>
  /// The reply holds only dwErrCode, as a uint.
  /// </summary>
  public static int EncodeGC_BUY_GOLD_ACK( object pHost, NetData poNetData )
  {
     GC_BUY_GOLD_ACK phost = (GC_BUY_GOLD_ACK) pHost;
      if( poNetData.AddDword( ( uint )phost.dwErrCode ) == -1 ) 
          return -1;


      return poNetData.GetDataLen();
  }

  public static int DecodeGC_BUY_GOLD_ACK( ref object pHost, NetData poNetData )
  {
      GC_BUY_GOLD_ACK phost = new GC_BUY_GOLD_ACK();
      pHost = phost;

      if( poNetData.DelDword( ref phost.dwErrCode ) == -1  ) 
          return -1;


      return 1;
  }

  /// <summary>
  /// Five uints go out in a fixed order: dwHPMax, dwSPMax, dwEPMax, dwForce, dwLeftPoints.
  /// Reordering them here without reordering the decoder would swap values on the receiving side.
  /// </summary>
  public static int EncodeGC_SETPOINT_ACK( object pHost, NetData poNetData )
  {
     GC_SETPOINT_ACK phost = (GC_SETPOINT_ACK) pHost;
      if( poNetData.AddDword( ( uint )phost.dwHPMax ) == -1 ) 
          return -1;

      if( poNetData.AddDword( ( uint )phost.dwSPMax ) == -1 ) 
          return -1;

      if( poNetData.AddDword( ( uint )phost.dwEPMax ) == -1 ) 
          return -1;

      if( poNetData.AddDword( ( uint )phost.dwForce ) == -1 ) 
          return -1;

      if( poNetData.AddDword( ( uint )phost.dwLeftPoints ) == -1 ) 
          return -1;


      return poNetData.GetDataLen();
  }

  /// <summary>
  /// This reads the five uints in the same HP, SP, EP, Force, LeftPoints order.
  /// </summary>
  public static int DecodeGC_SETPOINT_ACK( ref object pHost, NetData poNetData )
  {
      GC_SETPOINT_ACK phost = new GC_SETPOINT_ACK();
      pHost = phost;

      if( poNetData.DelDword( ref phost.dwHPMax ) == -1  ) 
          return -1;

      if( poNetData.DelDword( ref phost.dwSPMax ) == -1  ) 
          return -1;

      if( poNetData.DelDword( ref phost.dwEPMax ) == -1  ) 
          return -1;

      if( poNetData.DelDword( ref phost.dwForce ) == -1  ) 
          return -1;

      if( poNetData.DelDword( ref phost.dwLeftPoints ) == -1  ) 
          return -1;


      return 1;
  }

  /// <summary>
  /// dwErrCode and dwGuildId go out, then szIcon through AddString with bound 256.
  /// DecodeGC_GUILD_MOD_ICON_ACK must use the same 256.
  /// </summary>
  public static int EncodeGC_GUILD_MOD_ICON_ACK( object pHost, NetData poNetData )
  {
     GC_GUILD_MOD_ICON_ACK phost = (GC_GUILD_MOD_ICON_ACK) pHost;
      if( poNetData.AddDword( ( uint )phost.dwErrCode ) == -1 ) 
          return -1;

      if( poNetData.AddDword( ( uint )phost.dwGuildId ) == -1 ) 
          return -1;

      if( poNetData.AddString( phost.szIcon, 256 ) == -1 ) 
          return -1;


      return poNetData.GetDataLen();
  }

  /// <summary>
  /// This reads the two uints and then szIcon with the matching 256 bound.
  /// </summary>
  public static int DecodeGC_GUILD_MOD_ICON_ACK( ref object pHost, NetData poNetData )
  {
      GC_GUILD_MOD_ICON_ACK phost = new GC_GUILD_MOD_ICON_ACK();
      pHost = phost;

      if( poNetData.DelDword( ref phost.dwErrCode ) == -1  ) 
          return -1;

      if( poNetData.DelDword( ref phost.dwGuildId ) == -1  ) 
          return -1;

      if( poNetData.DelString( ref phost.szIcon, 256 ) == -1  ) 
          return -1;


      return 1;
  }

  /// <summary>
  /// This composite reply writes dwGuildId, then three nested structures in a fixed order: stTasks,
  /// stBossTask, stCDList. Each one's bytes come from its HeadProto encoder.
  /// </summary>
  public static int EncodeGC_GUILD_TASK_LIST_ACK( object pHost, NetData poNetData )
  {
     GC_GUILD_TASK_LIST_ACK phost = (GC_GUILD_TASK_LIST_ACK) pHost;
      if( poNetData.AddDword( ( uint )phost.dwGuildId ) == -1 ) 
          return -1;

      if( HeadProto.EncodeSDBGuildTaskInfo( phost.stTasks, poNetData) == -1 ) 
          return -1;

      if( HeadProto.EncodeSGuildTaskInfo( phost.stBossTask, poNetData) == -1 ) 
          return -1;

      if( HeadProto.EncodeSTaskCDInfoList( phost.stCDList, poNetData) == -1 ) 
          return -1;


      return poNetData.GetDataLen();
  }

  public static int DecodeGC_GUILD_TASK_LIST_ACK( ref object pHost, NetData poNetData )
  {
      GC_GUILD_TASK_LIST_ACK phost = new GC_GUILD_TASK_LIST_ACK();
      pHost = phost;
      // A single holder, hos0_h, serves all three nested decodes. Each result is cast right after
      // its call, before the next call takes hos0_h by ref again.
      object hos0_h = new object();

      if( poNetData.DelDword( ref phost.dwGuildId ) == -1  ) 
          return -1;

      // The order must match the encoder: SDBGuildTaskInfo first, then SGuildTaskInfo, then
      // STaskCDInfoList. Otherwise each cast would receive the wrong type.
      if( HeadProto.DecodeSDBGuildTaskInfo(ref hos0_h, poNetData ) == -1 ) 
          return -1;
           phost.stTasks = (SDBGuildTaskInfo) hos0_h;

      if( HeadProto.DecodeSGuildTaskInfo(ref hos0_h, poNetData ) == -1 ) 
          return -1;
           phost.stBossTask = (SGuildTaskInfo) hos0_h;

      if( HeadProto.DecodeSTaskCDInfoList(ref hos0_h, poNetData ) == -1 ) 
          return -1;
           phost.stCDList = (STaskCDInfoList) hos0_h;


      return 1;
  }

  /// <summary>
  /// Layout: byOp as one byte, then dwRoleId as a uint.
  /// </summary>
  public static int EncodeCG_FOLLOW_OP_REQ( object pHost, NetData poNetData )
  {
     CG_FOLLOW_OP_REQ phost = (CG_FOLLOW_OP_REQ) pHost;
      if( poNetData.AddByte( ( byte )phost.byOp ) == -1 ) 
          return -1;

      if( poNetData.AddDword( ( uint )phost.dwRoleId ) == -1 ) 
          return -1;


      return poNetData.GetDataLen();
  }

  /// <summary>
  /// This reads byOp before dwRoleId, matching the encoder's byte-then-uint order.
  /// </summary>
  public static int DecodeCG_FOLLOW_OP_REQ( ref object pHost, NetData poNetData )
  {
      CG_FOLLOW_OP_REQ phost = new CG_FOLLOW_OP_REQ();
      pHost = phost;

      if( poNetData.DelByte( ref phost.byOp ) == -1  ) 
          return -1;

      if( poNetData.DelDword( ref phost.dwRoleId ) == -1  ) 
          return -1;


      return 1;
  }

  /// <summary>
  /// Wire order is dwErrCode, then byPosition as a single byte between uints, then dwEquipId, dwNum
  /// and dwNeedTime. That makes 4×4 + 1 field sizes as given by the Add calls.
  /// </summary>
  public static int EncodeGC_EQUIP_SLOT_BUILD_EQUIP_ACK( object pHost, NetData poNetData )
  {
     GC_EQUIP_SLOT_BUILD_EQUIP_ACK phost = (GC_EQUIP_SLOT_BUILD_EQUIP_ACK) pHost;
      if( poNetData.AddDword( ( uint )phost.dwErrCode ) == -1 ) 
          return -1;

      if( poNetData.AddByte( ( byte )phost.byPosition ) == -1 ) 
          return -1;

      if( poNetData.AddDword( ( uint )phost.dwEquipId ) == -1 ) 
          return -1;

      if( poNetData.AddDword( ( uint )phost.dwNum ) == -1 ) 
          return -1;

      if( poNetData.AddDword( ( uint )phost.dwNeedTime ) == -1 ) 
          return -1;


      return poNetData.GetDataLen();
  }

  /// <summary>
  /// This reads the five fields in the encoder's order; the byte is second.
  /// </summary>
  public static int DecodeGC_EQUIP_SLOT_BUILD_EQUIP_ACK( ref object pHost, NetData poNetData )
  {
      GC_EQUIP_SLOT_BUILD_EQUIP_ACK phost = new GC_EQUIP_SLOT_BUILD_EQUIP_ACK();
      pHost = phost;

      if( poNetData.DelDword( ref phost.dwErrCode ) == -1  ) 
          return -1;

      if( poNetData.DelByte( ref phost.byPosition ) == -1  ) 
          return -1;

      if( poNetData.DelDword( ref phost.dwEquipId ) == -1  ) 
          return -1;

      if( poNetData.DelDword( ref phost.dwNum ) == -1  ) 
          return -1;

      if( poNetData.DelDword( ref phost.dwNeedTime ) == -1  ) 
          return -1;


      return 1;
  }

  /// <summary>
  /// The layout matches EncodeGC_LEVEL_RANK_ACK: wCursor, wTotal, byCount, byPageSize, wMyRank. The
  /// difference is that the up-to-10 entries are SCriminalBoardItem.
  /// </summary>
  public static int EncodeGC_CRIMINAL_RANK_ACK( object pHost, NetData poNetData )
  {
     GC_CRIMINAL_RANK_ACK phost = (GC_CRIMINAL_RANK_ACK) pHost;
      if( poNetData.AddWord( ( ushort )phost.wCursor ) == -1 ) 
          return -1;

      if( poNetData.AddWord( ( ushort )phost.wTotal ) == -1 ) 
          return -1;

      if( poNetData.AddByte( ( byte )phost.byCount ) == -1 ) 
          return -1;

      if( poNetData.AddByte( ( byte )phost.byPageSize ) == -1 ) 
          return -1;

      if( poNetData.AddWord( ( ushort )phost.wMyRank ) == -1 ) 
          return -1;

      // For byCount 7, stpage[0..6] are encoded. 10 is the hard cap on the index.
      for( int i=0; i<10; i++ ) {
          if( i >= ( int)phost.byCount ) {
              break;
          }
          if( HeadProto.EncodeSCriminalBoardItem( phost.stpage[i], poNetData ) == -1 ) 
              return -1;
      }

      return poNetData.GetDataLen();
  }

  /// <summary>
  /// This reads the same five-value header, then min(byCount, 10) SCriminalBoardItem entries
  /// through the shared hos0_h holder.
  /// </summary>
  public static int DecodeGC_CRIMINAL_RANK_ACK( ref object pHost, NetData poNetData )
  {
      GC_CRIMINAL_RANK_ACK phost = new GC_CRIMINAL_RANK_ACK();
      pHost = phost;
      object hos0_h = new object();

      if( poNetData.DelWord( ref phost.wCursor ) == -1  ) 
          return -1;

      if( poNetData.DelWord( ref phost.wTotal ) == -1  ) 
          return -1;

      if( poNetData.DelByte( ref phost.byCount ) == -1  ) 
          return -1;

      if( poNetData.DelByte( ref phost.byPageSize ) == -1  ) 
          return -1;

      if( poNetData.DelWord( ref phost.wMyRank ) == -1  ) 
          return -1;

      for( int i=0; i<10; i++ ) {
          if( i >= ( int)phost.byCount ) {
              break;
          }
          if( HeadProto.DecodeSCriminalBoardItem(ref hos0_h, poNetData ) == -1 ) 
              return -1;
          // The cast happens only after DecodeSCriminalBoardItem did not return -1.
          phost.stpage[i] = (SCriminalBoardItem) hos0_h;
      }

      return 1;
  }

  /// <summary>
  /// The request holds only a ushort cursor, wCursor.
  /// </summary>
  public static int EncodeCG_TOUGH_RANK_REQ( object pHost, NetData poNetData )
  {
     CG_TOUGH_RANK_REQ phost = (CG_TOUGH_RANK_REQ) pHost;
      if( poNetData.AddWord( ( ushort )phost.wCursor ) == -1 ) 
          return -1;


      return poNetData.GetDataLen();
  }

  /// <summary>
  /// This reads back the single wCursor word.
  /// </summary>
  public static int DecodeCG_TOUGH_RANK_REQ( ref object pHost, NetData poNetData )
  {
      CG_TOUGH_RANK_REQ phost = new CG_TOUGH_RANK_REQ();
      pHost = phost;

      if( poNetData.DelWord( ref phost.wCursor ) == -1  ) 
          return -1;


      return 1;
  }

  /// <summary>
  /// Here dwActivityType comes before dwErrorCode, then dwBlessingLevel and dwUseMoney, all as
  /// uints. The decoder keeps that order.
  /// </summary>
  public static int EncodeGC_ACTIVITY_PLAYER_BLESSING_ACK( object pHost, NetData poNetData )
  {
     GC_ACTIVITY_PLAYER_BLESSING_ACK phost = (GC_ACTIVITY_PLAYER_BLESSING_ACK) pHost;
      if( poNetData.AddDword( ( uint )phost.dwActivityType ) == -1 ) 
          return -1;

      if( poNetData.AddDword( ( uint )phost.dwErrorCode ) == -1 ) 
          return -1;

      if( poNetData.AddDword( ( uint )phost.dwBlessingLevel ) == -1 ) 
          return -1;

      if( poNetData.AddDword( ( uint )phost.dwUseMoney ) == -1 ) 
          return -1;


      return poNetData.GetDataLen();
  }

  /// <summary>
  /// This reads four uints, activity type first and error code second, as written by the encoder.
  /// </summary>
  public static int DecodeGC_ACTIVITY_PLAYER_BLESSING_ACK( ref object pHost, NetData poNetData )
  {
      GC_ACTIVITY_PLAYER_BLESSING_ACK phost = new GC_ACTIVITY_PLAYER_BLESSING_ACK();
      pHost = phost;

      if( poNetData.DelDword( ref phost.dwActivityType ) == -1  ) 
          return -1;

      if( poNetData.DelDword( ref phost.dwErrorCode ) == -1  ) 
          return -1;

      if( poNetData.DelDword( ref phost.dwBlessingLevel ) == -1  ) 
          return -1;

      if( poNetData.DelDword( ref phost.dwUseMoney ) == -1  ) 
          return -1;


      return 1;
  }

  /// <summary>
  /// The chat notification writes byType, a byte count, then up to 99 ChatMsg entries via
  /// HeadProto.EncodeChatMsg.
  /// </summary>
  public static int EncodeGC_CHAT_NTF( object pHost, NetData poNetData )
  {
     GC_CHAT_NTF phost = (GC_CHAT_NTF) pHost;
      if( poNetData.AddByte( ( byte )phost.byType ) == -1 ) 
          return -1;

      if( poNetData.AddByte( ( byte )phost.byCount ) == -1 ) 
          return -1;

      // The loop sends min(byCount, 99) messages. byCount 5 sends stMsg[0..4], and a byte count of
      // 0 sends only the two header bytes.
      for( int i=0; i<99; i++ ) {
          if( i >= ( int)phost.byCount ) {
              break;
          }
          if( HeadProto.EncodeChatMsg( phost.stMsg[i], poNetData ) == -1 ) 
              return -1;
      }

      return poNetData.GetDataLen();
  }

  /// <summary>
  /// byType and byCount are read first. byCount then bounds how many ChatMsg values are decoded
  /// into stMsg.
  /// </summary>
  public static int DecodeGC_CHAT_NTF( ref object pHost, NetData poNetData )
  {
      GC_CHAT_NTF phost = new GC_CHAT_NTF();
      pHost = phost;
      object hos0_h = new object();

      if( poNetData.DelByte( ref phost.byType ) == -1  ) 
          return -1;

      if( poNetData.DelByte( ref phost.byCount ) == -1  ) 
          return -1;

      // The loop is bounded the same way as the encoder, reading at most 99 entries. Each is cast
      // from hos0_h after a successful DecodeChatMsg.
      for( int i=0; i<99; i++ ) {
          if( i >= ( int)phost.byCount ) {
              break;
          }
          if( HeadProto.DecodeChatMsg(ref hos0_h, poNetData ) == -1 ) 
              return -1;
          phost.stMsg[i] = (ChatMsg) hos0_h;
      }

      return 1;
  }

  /// <summary>
  /// Layout: byOpMod, dwErrCode, then qwCash and qwDeposit, each written as a 64-bit ulong by
  /// AddUint64.
  /// </summary>
  public static int EncodeGC_BANK_OP_ACK( object pHost, NetData poNetData )
  {
     GC_BANK_OP_ACK phost = (GC_BANK_OP_ACK) pHost;
      if( poNetData.AddByte( ( byte )phost.byOpMod ) == -1 ) 
          return -1;

      if( poNetData.AddDword( ( uint )phost.dwErrCode ) == -1 ) 
          return -1;

      if( poNetData.AddUint64( ( ulong )phost.qwCash ) == -1 ) 
          return -1;

      if( poNetData.AddUint64( ( ulong )phost.qwDeposit ) == -1 ) 
          return -1;


      return poNetData.GetDataLen();
  }

  /// <summary>
  /// This reads the byte, the uint and the two ulongs in the order written.
  /// </summary>
  public static int DecodeGC_BANK_OP_ACK( ref object pHost, NetData poNetData )
  {
      GC_BANK_OP_ACK phost = new GC_BANK_OP_ACK();
      pHost = phost;

      if( poNetData.DelByte( ref phost.byOpMod ) == -1  ) 
          return -1;

      if( poNetData.DelDword( ref phost.dwErrCode ) == -1  ) 
          return -1;

      if( poNetData.DelUint64( ref phost.qwCash ) == -1  ) 
          return -1;

      if( poNetData.DelUint64( ref phost.qwDeposit ) == -1  ) 
          return -1;


      return 1;
  }

  /// <summary>
  /// Layout: dwWantedRoleId as a uint, qwReward as a ulong, then byUseMoney as a byte.
  /// </summary>
  public static int EncodeCG_ISSUE_WANTED_REQ( object pHost, NetData poNetData )
  {
     CG_ISSUE_WANTED_REQ phost = (CG_ISSUE_WANTED_REQ) pHost;
      if( poNetData.AddDword( ( uint )phost.dwWantedRoleId ) == -1 ) 
          return -1;

      if( poNetData.AddUint64( ( ulong )phost.qwReward ) == -1 ) 
          return -1;

      if( poNetData.AddByte( ( byte )phost.byUseMoney ) == -1 ) 
          return -1;


      return poNetData.GetDataLen();
  }

  /// <summary>
  /// This reads the wanted request back in the same uint, ulong, byte order.
  /// </summary>
  public static int DecodeCG_ISSUE_WANTED_REQ( ref object pHost, NetData poNetData )
  {
      CG_ISSUE_WANTED_REQ phost = new CG_ISSUE_WANTED_REQ();
      pHost = phost;

      if( poNetData.DelDword( ref phost.dwWantedRoleId ) == -1  ) 
          return -1;

      if( poNetData.DelUint64( ref phost.qwReward ) == -1  ) 
          return -1;

      if( poNetData.DelByte( ref phost.byUseMoney ) == -1  ) 
          return -1;


      return 1;
  }

  /// <summary>
  /// The login request writes dwProtoVersion and a ushort length wInfoLen. Then it writes the raw
  /// byInfo buffer one byte at a time.
  /// </summary>
  public static int EncodeCG_NEW_LOGIN_REQ( object pHost, NetData poNetData )
  {
     CG_NEW_LOGIN_REQ phost = (CG_NEW_LOGIN_REQ) pHost;
      if( poNetData.AddDword( ( uint )phost.dwProtoVersion ) == -1 ) 
          return -1;

      if( poNetData.AddWord( ( ushort )phost.wInfoLen ) == -1 ) 
          return -1;

      // This writes min(wInfoLen, 1024) bytes. With wInfoLen 300 there are 300 AddByte calls. A
      // ushort allows up to 65535, but the index here stops at 1023.
      for( int i=0; i<1024; i++ ) {
          if( i >= ( int)phost.wInfoLen ) {
              break;
          }
          if( poNetData.AddByte( ( byte )phost.byInfo[i] ) == -1 ) 
              return -1;
      }

      return poNetData.GetDataLen();
  }

  /// <summary>
  /// wInfoLen must be read before the loop, because it tells the loop how many raw bytes follow.
  /// </summary>
  public static int DecodeCG_NEW_LOGIN_REQ( ref object pHost, NetData poNetData )
  {
      CG_NEW_LOGIN_REQ phost = new CG_NEW_LOGIN_REQ();
      pHost = phost;

      if( poNetData.DelDword( ref phost.dwProtoVersion ) == -1  ) 
          return -1;

      if( poNetData.DelWord( ref phost.wInfoLen ) == -1  ) 
          return -1;

      for( int i=0; i<1024; i++ ) {
          if( i >= ( int)phost.wInfoLen ) {
              break;
          }
          // DelByte receives byInfo[i] by ref, so each byte lands directly in the array slot. The
          // loop stops at the smaller of wInfoLen and 1024, as on the encode side.
          if( poNetData.DelByte( ref phost.byInfo[i] ) == -1  ) 
              return -1;
      }

      return 1;
  }

  /// <summary>
  /// Layout: byType, dwTarget as a uint, then szMsg through AddString with bound 1024.
  /// </summary>
  public static int EncodeCG_CHAT_SEND( object pHost, NetData poNetData )
  {
     CG_CHAT_SEND phost = (CG_CHAT_SEND) pHost;
      if( poNetData.AddByte( ( byte )phost.byType ) == -1 ) 
          return -1;

      if( poNetData.AddDword( ( uint )phost.dwTarget ) == -1 ) 
          return -1;

      if( poNetData.AddString( phost.szMsg, 1024 ) == -1 ) 
          return -1;


      return poNetData.GetDataLen();
  }

  /// <summary>
  /// This reads byType, dwTarget and szMsg, with the same 1024 bound passed to DelString.
  /// </summary>
  public static int DecodeCG_CHAT_SEND( ref object pHost, NetData poNetData )
  {
      CG_CHAT_SEND phost = new CG_CHAT_SEND();
      pHost = phost;

      if( poNetData.DelByte( ref phost.byType ) == -1  ) 
          return -1;

      if( poNetData.DelDword( ref phost.dwTarget ) == -1  ) 
          return -1;

      if( poNetData.DelString( ref phost.szMsg, 1024 ) == -1  ) 
          return -1;


      return 1;
  }

  /// <summary>
  /// The request holds only dwGuildId, as a uint.
  /// </summary>
  public static int EncodeCG_GUILD_LEAVE_REQ( object pHost, NetData poNetData )
  {
     CG_GUILD_LEAVE_REQ phost = (CG_GUILD_LEAVE_REQ) pHost;
      if( poNetData.AddDword( ( uint )phost.dwGuildId ) == -1 ) 
          return -1;


      return poNetData.GetDataLen();
  }

  public static int DecodeCG_GUILD_LEAVE_REQ( ref object pHost, NetData poNetData )
  {
      CG_GUILD_LEAVE_REQ phost = new CG_GUILD_LEAVE_REQ();
      pHost = phost;

      if( poNetData.DelDword( ref phost.dwGuildId ) == -1  ) 
          return -1;


      return 1;
  }

  /// <summary>
  /// dwErrCode goes first, then the nested SNATCH_PLACE_INFO written by
  /// HeadProto.EncodeSNATCH_PLACE_INFO.
  /// </summary>
  public static int EncodeGC_SNATCH_PLACE_LEAVE_ACK( object pHost, NetData poNetData )
  {
     GC_SNATCH_PLACE_LEAVE_ACK phost = (GC_SNATCH_PLACE_LEAVE_ACK) pHost;
      if( poNetData.AddDword( ( uint )phost.dwErrCode ) == -1 ) 
          return -1;

      if( HeadProto.EncodeSNATCH_PLACE_INFO( phost.stPlaceInfo, poNetData) == -1 ) 
          return -1;


      return poNetData.GetDataLen();
  }

  /// <summary>
  /// The error code is read first, then the nested place info through hos0_h. That info is cast
  /// into stPlaceInfo only when the decode does not give -1.
  /// </summary>
  public static int DecodeGC_SNATCH_PLACE_LEAVE_ACK( ref object pHost, NetData poNetData )
  {
      GC_SNATCH_PLACE_LEAVE_ACK phost = new GC_SNATCH_PLACE_LEAVE_ACK();
      pHost = phost;
      object hos0_h = new object();

      if( poNetData.DelDword( ref phost.dwErrCode ) == -1  ) 
          return -1;

      if( HeadProto.DecodeSNATCH_PLACE_INFO(ref hos0_h, poNetData ) == -1 ) 
          return -1;
           phost.stPlaceInfo = (SNATCH_PLACE_INFO) hos0_h;


      return 1;
  }

  /// <summary>
  /// The request holds only szCondition, written by AddString with bound 32. The decoder uses the
  /// same 32.
  /// </summary>
  public static int EncodeCG_PLAYER_SEARCH_REQ( object pHost, NetData poNetData )
  {
     CG_PLAYER_SEARCH_REQ phost = (CG_PLAYER_SEARCH_REQ) pHost;
      if( poNetData.AddString( phost.szCondition, 32 ) == -1 ) 
          return -1;


      return poNetData.GetDataLen();
  }

  public static int DecodeCG_PLAYER_SEARCH_REQ( ref object pHost, NetData poNetData )
  {
      CG_PLAYER_SEARCH_REQ phost = new CG_PLAYER_SEARCH_REQ();
      pHost = phost;

      if( poNetData.DelString( ref phost.szCondition, 32 ) == -1  ) 
          return -1;


      return 1;
  }

  /// <summary>
  /// The request holds one byte, byPosition, just like CG_EQUIP_SLOT_GATHER_REQ.
  /// </summary>
  public static int EncodeCG_EQUIP_SLOT_QUICK_UNLOCK( object pHost, NetData poNetData )
  {
     CG_EQUIP_SLOT_QUICK_UNLOCK phost = (CG_EQUIP_SLOT_QUICK_UNLOCK) pHost;
      if( poNetData.AddByte( ( byte )phost.byPosition ) == -1 ) 
          return -1;


      return poNetData.GetDataLen();
  }

  public static int DecodeCG_EQUIP_SLOT_QUICK_UNLOCK( ref object pHost, NetData poNetData )
  {
      CG_EQUIP_SLOT_QUICK_UNLOCK phost = new CG_EQUIP_SLOT_QUICK_UNLOCK();
      pHost = phost;

      if( poNetData.DelByte( ref phost.byPosition ) == -1  ) 
          return -1;


      return 1;
  }

  /// <summary>
  /// The battle result has 14 fields in a fixed order: three uints, a ushort item count, two signed
  /// ints, two more uints, then six single-byte flags.
  /// </summary>
  public static int EncodeGC_QUEST_TASK_DO_ACK( object pHost, NetData poNetData )
  {
     GC_QUEST_TASK_DO_ACK phost = (GC_QUEST_TASK_DO_ACK) pHost;
      if( poNetData.AddDword( ( uint )phost.dwErrCode ) == -1 ) 
          return -1;

      if( poNetData.AddDword( ( uint )phost.dwTaskId ) == -1 ) 
          return -1;

      if( poNetData.AddDword( ( uint )phost.dwTaskParm ) == -1 ) 
          return -1;

      if( poNetData.AddWord( ( ushort )phost.wItemCount ) == -1 ) 
          return -1;

      // nMonsterHPLose and nSelfHPLose go through AddInt as signed ints, unlike the surrounding
      // uint fields. On the decode side they are read with DelInt.
      if( poNetData.AddInt( ( int )phost.nMonsterHPLose ) == -1 ) 
          return -1;

      if( poNetData.AddInt( ( int )phost.nSelfHPLose ) == -1 ) 
          return -1;

      if( poNetData.AddDword( ( uint )phost.dwExpGot ) == -1 ) 
          return -1;

      if( poNetData.AddDword( ( uint )phost.dwGoldGot ) == -1 ) 
          return -1;

      if( poNetData.AddByte( ( byte )phost.byWin ) == -1 ) 
          return -1;

      if( poNetData.AddByte( ( byte )phost.bySelfCritical ) == -1 ) 
          return -1;

      if( poNetData.AddByte( ( byte )phost.byMonsterCritical ) == -1 ) 
          return -1;

      if( poNetData.AddByte( ( byte )phost.bySelfMiss ) == -1 ) 
          return -1;

      if( poNetData.AddByte( ( byte )phost.byMonsterMiss ) == -1 ) 
          return -1;

      if( poNetData.AddByte( ( byte )phost.byMonsterCounter ) == -1 ) 
          return -1;


      return poNetData.GetDataLen();
  }

  /// <summary>
  /// All 14 fields are read in the encoder's order. A failure at any step returns -1 and leaves the
  /// later fields at their defaults in the object already stored in pHost.
  /// </summary>
  public static int DecodeGC_QUEST_TASK_DO_ACK( ref object pHost, NetData poNetData )
  {
      GC_QUEST_TASK_DO_ACK phost = new GC_QUEST_TASK_DO_ACK();
      pHost = phost;

      if( poNetData.DelDword( ref phost.dwErrCode ) == -1  ) 
          return -1;

      if( poNetData.DelDword( ref phost.dwTaskId ) == -1  ) 
          return -1;

      if( poNetData.DelDword( ref phost.dwTaskParm ) == -1  ) 
          return -1;

      if( poNetData.DelWord( ref phost.wItemCount ) == -1  ) 
          return -1;

      if( poNetData.DelInt( ref phost.nMonsterHPLose ) == -1  ) 
          return -1;

      if( poNetData.DelInt( ref phost.nSelfHPLose ) == -1  ) 
          return -1;

      if( poNetData.DelDword( ref phost.dwExpGot ) == -1  ) 
          return -1;

      if( poNetData.DelDword( ref phost.dwGoldGot ) == -1  ) 
          return -1;

      // The last six fields are one byte each: win, two critical flags, two miss flags and the
      // counter flag.
      if( poNetData.DelByte( ref phost.byWin ) == -1  ) 
          return -1;

      if( poNetData.DelByte( ref phost.bySelfCritical ) == -1  ) 
          return -1;

      if( poNetData.DelByte( ref phost.byMonsterCritical ) == -1  ) 
          return -1;

      if( poNetData.DelByte( ref phost.bySelfMiss ) == -1  ) 
          return -1;

      if( poNetData.DelByte( ref phost.byMonsterMiss ) == -1  ) 
          return -1;

      if( poNetData.DelByte( ref phost.byMonsterCounter ) == -1  ) 
          return -1;


      return 1;
  }

  /// <summary>
  /// This is an empty request like CG_GUMBLING_ADVANCED_GET_ITEM_REQ. It writes nothing after the
  /// cast and returns the buffer's current data length.
  /// </summary>
  public static int EncodeCG_GET_ONLINE_EXP_REQ( object pHost, NetData poNetData )
  {
     CG_GET_ONLINE_EXP_REQ phost = (CG_GET_ONLINE_EXP_REQ) pHost;


      return poNetData.GetDataLen();
  }

  /// <summary>
  /// No bytes are consumed. A new instance goes into pHost, and 1 reports success.
  /// </summary>
  public static int DecodeCG_GET_ONLINE_EXP_REQ( ref object pHost, NetData poNetData )
  {
      CG_GET_ONLINE_EXP_REQ phost = new CG_GET_ONLINE_EXP_REQ();
      pHost = phost;


      return 1;
  }


}
