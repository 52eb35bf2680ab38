/*
 * Serializes and deserializes fixed-layout game records through a NetData object, dispatched by
 * numeric message id. The constructor registers a paired encoder and decoder delegate under each
 * id. Encode and Decode prepare the shared m_oData with the caller's byte array, look up the
 * delegate and run it. Each static routine handles one record field by field, calling the routine
 * of any nested record in place. Counted arrays are written as a count followed by elements up to
 * a fixed cap. A -1 from any NetData call or nested routine returns at once up the chain, and each
 * encoder's field order must match its decoder's exactly.
 */
using System;
using System.Collections;

public class HeadProto
{
  /// <summary>
  /// Registers one encoder and one decoder under each id, so after construction both tables hold
  /// the same keys. Ids 1 to 14 cover RoleProp and the *Pkg records, and 20 to 32 the NTF_ records.
  /// Ids 15 to 19 are never added, so Encode or Decode with them logs and returns -1. Hashtable.Add
  /// throws ArgumentException on a repeated key, so reusing an id here fails when a HeadProto is
  /// constructed.
  /// </summary>
  public HeadProto()
  {
	// Both locals are reassigned for each id. The tables keep the delegate objects already added,
	// so reusing the locals does not disturb earlier entries.
	EncodeDelegate EncodeDel;
	DecodeDelegate DecodeDel;
	EncodeDel = new EncodeDelegate(EncodeRoleProp);
	DecodeDel = new DecodeDelegate(DecodeRoleProp);
	// Id 1 pairs the RoleProp encoder and decoder. Each pair must share one id, or a round trip
	// would run mismatched layouts.
	EncodeMethod.Add(1, EncodeDel);
	DecodeMethod.Add(1, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodeFollowsPkg);
	DecodeDel = new DecodeDelegate(DecodeFollowsPkg);
	EncodeMethod.Add(2, EncodeDel);
	DecodeMethod.Add(2, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodeFollowersPkg);
	DecodeDel = new DecodeDelegate(DecodeFollowersPkg);
	EncodeMethod.Add(3, EncodeDel);
	DecodeMethod.Add(3, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodeMercenarysPkg);
	DecodeDel = new DecodeDelegate(DecodeMercenarysPkg);
	EncodeMethod.Add(4, EncodeDel);
	DecodeMethod.Add(4, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodeEquipsPkg);
	DecodeDel = new DecodeDelegate(DecodeEquipsPkg);
	EncodeMethod.Add(5, EncodeDel);
	DecodeMethod.Add(5, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodeSkillsPkg);
	DecodeDel = new DecodeDelegate(DecodeSkillsPkg);
	EncodeMethod.Add(6, EncodeDel);
	DecodeMethod.Add(6, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodeItemsPkg);
	DecodeDel = new DecodeDelegate(DecodeItemsPkg);
	EncodeMethod.Add(7, EncodeDel);
	DecodeMethod.Add(7, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodeDailyTasksPkg);
	DecodeDel = new DecodeDelegate(DecodeDailyTasksPkg);
	EncodeMethod.Add(8, EncodeDel);
	DecodeMethod.Add(8, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodeBadgesPkg);
	DecodeDel = new DecodeDelegate(DecodeBadgesPkg);
	EncodeMethod.Add(9, EncodeDel);
	DecodeMethod.Add(9, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodePkgGuildProp);
	DecodeDel = new DecodeDelegate(DecodePkgGuildProp);
	EncodeMethod.Add(10, EncodeDel);
	DecodeMethod.Add(10, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodePkgGuildTaskInfo);
	DecodeDel = new DecodeDelegate(DecodePkgGuildTaskInfo);
	EncodeMethod.Add(11, EncodeDel);
	DecodeMethod.Add(11, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodePkgGuildMemberInfo);
	DecodeDel = new DecodeDelegate(DecodePkgGuildMemberInfo);
	EncodeMethod.Add(12, EncodeDel);
	DecodeMethod.Add(12, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodeDailyTargetPkg);
	DecodeDel = new DecodeDelegate(DecodeDailyTargetPkg);
	EncodeMethod.Add(13, EncodeDel);
	DecodeMethod.Add(13, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodeOtherVariblesPkg);
	DecodeDel = new DecodeDelegate(DecodeOtherVariblesPkg);
	EncodeMethod.Add(14, EncodeDel);
	DecodeMethod.Add(14, DecodeDel);
	// Numbering resumes at 20 for the notification records, and nothing fills 15 through 19.
	EncodeDel = new EncodeDelegate(EncodeNTF_Arena);
	DecodeDel = new DecodeDelegate(DecodeNTF_Arena);
	EncodeMethod.Add(20, EncodeDel);
	DecodeMethod.Add(20, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodeNTF_Mercenary);
	DecodeDel = new DecodeDelegate(DecodeNTF_Mercenary);
	EncodeMethod.Add(21, EncodeDel);
	DecodeMethod.Add(21, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodeNTF_Fight);
	DecodeDel = new DecodeDelegate(DecodeNTF_Fight);
	EncodeMethod.Add(22, EncodeDel);
	DecodeMethod.Add(22, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodeNTF_Friend);
	DecodeDel = new DecodeDelegate(DecodeNTF_Friend);
	EncodeMethod.Add(23, EncodeDel);
	DecodeMethod.Add(23, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodeNTF_Gift);
	DecodeDel = new DecodeDelegate(DecodeNTF_Gift);
	EncodeMethod.Add(24, EncodeDel);
	DecodeMethod.Add(24, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodeNTF_Wanted);
	DecodeDel = new DecodeDelegate(DecodeNTF_Wanted);
	EncodeMethod.Add(25, EncodeDel);
	DecodeMethod.Add(25, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodeNTF_Chat);
	DecodeDel = new DecodeDelegate(DecodeNTF_Chat);
	EncodeMethod.Add(26, EncodeDel);
	DecodeMethod.Add(26, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodeNTF_Guild);
	DecodeDel = new DecodeDelegate(DecodeNTF_Guild);
	EncodeMethod.Add(27, EncodeDel);
	DecodeMethod.Add(27, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodeNTF_ExpSnatchPlace);
	DecodeDel = new DecodeDelegate(DecodeNTF_ExpSnatchPlace);
	EncodeMethod.Add(28, EncodeDel);
	DecodeMethod.Add(28, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodeNTF_RecommandAward);
	DecodeDel = new DecodeDelegate(DecodeNTF_RecommandAward);
	EncodeMethod.Add(29, EncodeDel);
	DecodeMethod.Add(29, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodeNTF_SetAsRecommander);
	DecodeDel = new DecodeDelegate(DecodeNTF_SetAsRecommander);
	EncodeMethod.Add(30, EncodeDel);
	DecodeMethod.Add(30, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodeNTF_GiftCodeAward);
	DecodeDel = new DecodeDelegate(DecodeNTF_GiftCodeAward);
	EncodeMethod.Add(31, EncodeDel);
	DecodeMethod.Add(31, DecodeDel);
	EncodeDel = new EncodeDelegate(EncodeNTF_System);
	DecodeDel = new DecodeDelegate(DecodeNTF_System);
	// Id 32 is the last registration. A new message needs one Add to each table under a fresh id.
	EncodeMethod.Add(32, EncodeDel);
	DecodeMethod.Add(32, DecodeDel);
  }



  /// <summary>
  /// Returns the selected encoder's result: GetDataLen on success, or -1 if any field fails or
  /// nMsgId has no entry. For example, Encode(5, equips, buf) runs EncodeEquipsPkg, which writes
  /// the count and then each equip into buf.
  /// </summary>
  public int Encode(int nMsgId, object pHost, byte[] pNet)
  {
    // Prepare runs before the id check, so even an unknown id leaves m_oData bound to the new
    // buffer.
    m_oData.Prepare(pNet);
	// Keys were stored as boxed ints, and Hashtable compares them by value, so any int equal to a
	// registered id finds its delegate.
	if (!EncodeMethod.Contains(nMsgId))
	{
	  // Only a log line marks the miss. Callers see just the -1, which is the same value a failed
	  // field write returns.
	  UnityEngine.Debug.Log("MessageId not found: "  + nMsgId);
	  return -1;
	}

	// The cast cannot fail for a found key, because the constructor stores only EncodeDelegate
	// values in this table.
	EncodeDelegate f = (EncodeDelegate)EncodeMethod[nMsgId];
	return f(pHost, m_oData);
  }

  /// <summary>
  /// On success the chosen decoder replaces pHost with a record it creates and the result is 1; the
  /// incoming pHost is never read. An unknown id returns -1 and leaves pHost as it was. A decoder
  /// that fails partway has already replaced pHost, since every decoder assigns it before reading.
  /// </summary>
  public int Decode(int nMsgId, ref object pHost, byte[] pNet)
  {
    // The buffer is bound before the lookup, in the same order as in Encode.
    m_oData.Prepare(pNet);
	if (!DecodeMethod.Contains(nMsgId))
	{
	  UnityEngine.Debug.Log("MessageId not found: "  + nMsgId);
	  return -1;
	}

	// Like the encoder table, this one holds only DecodeDelegate values, so the cast is exact.
	DecodeDelegate f = (DecodeDelegate)DecodeMethod[nMsgId];
	return f(ref pHost, m_oData);
  }

  /// <summary>
  /// Id 10. The package is only an SGuildProp with no header of its own, so its bytes are exactly
  /// those EncodeSGuildProp writes. The return value comes from GetDataLen after the nested call,
  /// not from the nested call's own result.
  /// </summary>
  public static int EncodePkgGuildProp(object pHost, NetData poNetData)
  {
    PkgGuildProp stPkgGuildProp = (PkgGuildProp)pHost;
    if (EncodeSGuildProp(stPkgGuildProp.stGuildProp, poNetData) == -1)
      return -1;
    
    return poNetData.GetDataLen();
  }

  /// <summary>
  /// Creates a fresh PkgGuildProp and publishes it through pHost before reading, then fills
  /// stGuildProp from the nested decoder's result.
  /// </summary>
  public static int DecodePkgGuildProp(ref object pHost, NetData poNetData)
  {
    PkgGuildProp stPkgGuildProp = new PkgGuildProp();
    pHost = stPkgGuildProp;
    
    // oTemp starts as a plain object only so there is something to pass by ref. DecodeSGuildProp
    // replaces it with its own new record, so this initial value is never cast.
    object oTemp = new object();
    if (DecodeSGuildProp(ref oTemp, poNetData) == -1)
      return -1;
    stPkgGuildProp.stGuildProp = (SGuildProp)oTemp;
    
    // Decoders report success as 1, not as a length, unlike the encoders.
    return 1;
  }

  /// <summary>
  /// Writes the role id, then the apply time. A failure on the first dword skips the second and
  /// returns -1.
  /// </summary>
  public static int EncodeSGuildJoinApply(object pHost, NetData poNetData)
  {
    SGuildJoinApply stSGuildJoinApply = (SGuildJoinApply)pHost;
	if (poNetData.AddDword(stSGuildJoinApply.dwRoleId) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildJoinApply.dwApplyTime) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the two dwords back in the order the encoder wrote them, directly into the new record's
  /// fields by ref.
  /// </summary>
  public static int DecodeSGuildJoinApply(ref object pHost, NetData poNetData)
  {
    SGuildJoinApply stSGuildJoinApply = new SGuildJoinApply();
	pHost = stSGuildJoinApply;
	
	if (poNetData.DelDword(ref stSGuildJoinApply.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildJoinApply.dwApplyTime) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Four dwords in fixed order: task id, task parameter, begin time, end time. SDBGuildTaskInfo
  /// writes a list of these.
  /// </summary>
  public static int EncodeSGuildTaskInfo(object pHost, NetData poNetData)
  {
    SGuildTaskInfo stSGuildTaskInfo = (SGuildTaskInfo)pHost;
	if (poNetData.AddDword(stSGuildTaskInfo.dwTaskId) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildTaskInfo.dwTaskParam) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildTaskInfo.dwBeginTime) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildTaskInfo.dwEndTime) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Mirrors the encoder's four-field order. Changing one side without the other shifts every later
  /// field in the stream.
  /// </summary>
  public static int DecodeSGuildTaskInfo(ref object pHost, NetData poNetData)
  {
    SGuildTaskInfo stSGuildTaskInfo = new SGuildTaskInfo();
	pHost = stSGuildTaskInfo;
	
	if (poNetData.DelDword(ref stSGuildTaskInfo.dwTaskId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildTaskInfo.dwTaskParam) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildTaskInfo.dwBeginTime) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildTaskInfo.dwEndTime) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Id 13. Writes wCount, then one DailyTargetInfo per entry, stopping at the smaller of wCount
  /// and 32. With wCount 3 the output is the count and targets 0, 1 and 2; with wCount 0 it is the
  /// count alone.
  /// </summary>
  public static int EncodeDailyTargetPkg(object pHost, NetData poNetData)
  {
    DailyTargetPkg stDailyTargetPkg = (DailyTargetPkg)pHost;
	if (poNetData.AddWord(stDailyTargetPkg.wCount) == -1)
      return -1;
	// The bound of 32 matches the decoder's loop, so both sides stop at the same index for any
	// count.
	for (int i = 0; i < 32; i ++)
	{
		// The count check sits inside the loop rather than in the for condition, which gives an
		// effective limit of min(32, wCount).
		if (i >= stDailyTargetPkg.wCount)
		  break;
		
		if (EncodeDailyTargetInfo(stDailyTargetPkg.stTargets[i], poNetData) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads wCount first because it decides how many DailyTargetInfo records follow. Array slots
  /// past that index keep whatever the new DailyTargetPkg holds.
  /// </summary>
  public static int DecodeDailyTargetPkg(ref object pHost, NetData poNetData)
  {
    DailyTargetPkg stDailyTargetPkg = new DailyTargetPkg();
	pHost = stDailyTargetPkg;
	
	object oTemp = new object();
	if (poNetData.DelWord(ref stDailyTargetPkg.wCount) == -1)
      return -1;
	for (int i = 0; i < 32; i ++)
	{
		if (i >= stDailyTargetPkg.wCount)
		  break;
		
		// Each call replaces oTemp with a newly created DailyTargetInfo, so one oTemp serves every
		// iteration.
		if (DecodeDailyTargetInfo(ref oTemp, poNetData) == -1)
		  return -1;
		
		stDailyTargetPkg.stTargets[i] = (DailyTargetInfo)oTemp;
	}
	
	return 1;
  }

  /// <summary>
  /// Id 14. The count is a dword here, and entries go up to a cap of 10000 OtherVariblesInfo pairs.
  /// A count of 2 writes the count followed by two enumeration/value pairs.
  /// </summary>
  public static int EncodeOtherVariblesPkg(object pHost, NetData poNetData)
  {
    OtherVariblesPkg stOtherVariblesPkg = (OtherVariblesPkg)pHost;
	if (poNetData.AddDword(stOtherVariblesPkg.dwCount) == -1)
      return -1;
	for (int i = 0; i < 10000; i ++)
	{
		// dwCount is cast to int for the comparison. In C#'s default unchecked context a value
		// above int.MaxValue turns negative, so i >= count is true at i = 0 and no entries are
		// written.
		if (i >= (int)stOtherVariblesPkg.dwCount)
		  break;
		
		if (EncodeOtherVariblesInfo(stOtherVariblesPkg.stVaribles[i], poNetData) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Uses the same dword count and 10000 cap as the encoder, and the int cast gives the same
  /// zero-entry result for counts above int.MaxValue.
  /// </summary>
  public static int DecodeOtherVariblesPkg(ref object pHost, NetData poNetData)
  {
    OtherVariblesPkg stOtherVariblesPkg = new OtherVariblesPkg();
	pHost = stOtherVariblesPkg;
	
	object oTemp = new object();
	if (poNetData.DelDword(ref stOtherVariblesPkg.dwCount) == -1)
      return -1;
	for (int i = 0; i < 10000; i ++)
	{
		if (i >= (int)stOtherVariblesPkg.dwCount)
		  break;
		
		if (DecodeOtherVariblesInfo(ref oTemp, poNetData) == -1)
		  return -1;
		
		stOtherVariblesPkg.stVaribles[i] = (OtherVariblesInfo)oTemp;
	}
	
	return 1;
  }

  /// <summary>
  /// Writes wLen and then wLen raw bytes from byBlob, capped at 8*1024 = 8192. A wLen of 5 emits
  /// the length and byBlob[0] through byBlob[4].
  /// </summary>
  public static int EncodeSBigBlob(object pHost, NetData poNetData)
  {
    SBigBlob stSBigBlob = (SBigBlob)pHost;
	if (poNetData.AddWord(stSBigBlob.wLen) == -1)
      return -1;
	for (int i = 0; i < 8*1024; i ++)
	{
		if (i >= stSBigBlob.wLen)
		  break;
		
		if (poNetData.AddByte(stSBigBlob.byBlob[i]) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the length, then that many bytes into the new record's byBlob, one DelByte per element.
  /// </summary>
  public static int DecodeSBigBlob(ref object pHost, NetData poNetData)
  {
    SBigBlob stSBigBlob = new SBigBlob();
	pHost = stSBigBlob;
	
	// wLen has to be read before the loop, because it is the loop's stop condition.
	if (poNetData.DelWord(ref stSBigBlob.wLen) == -1)
      return -1;
	for (int i = 0; i < 8*1024; i ++)
	{
		if (i >= stSBigBlob.wLen)
		  break;
		
		if (poNetData.DelByte(ref stSBigBlob.byBlob[i]) == -1)
		  return -1;
	}
	
	return 1;
  }

  /// <summary>
  /// Starts with a nested PlayerDisBaseInfo, then gold and price through AddUint64, then AP, DP and
  /// master id. Any change to PlayerDisBaseInfo's layout shifts every field after it here.
  /// </summary>
  public static int EncodeSPlayerBaseInfo(object pHost, NetData poNetData)
  {
    SPlayerBaseInfo stSPlayerBaseInfo = (SPlayerBaseInfo)pHost;
    if (EncodePlayerDisBaseInfo(stSPlayerBaseInfo.stInfo, poNetData) == -1)
      return -1;
	if (poNetData.AddUint64(stSPlayerBaseInfo.qwGold) == -1)
      return -1;
	if (poNetData.AddUint64(stSPlayerBaseInfo.qwPrice) == -1)
      return -1;
	if (poNetData.AddDword(stSPlayerBaseInfo.dwAP) == -1)
      return -1;
	if (poNetData.AddDword(stSPlayerBaseInfo.dwDP) == -1)
      return -1;
	if (poNetData.AddDword(stSPlayerBaseInfo.dwMasterId) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  public static int DecodeSPlayerBaseInfo(ref object pHost, NetData poNetData)
  {
    SPlayerBaseInfo stSPlayerBaseInfo = new SPlayerBaseInfo();
	pHost = stSPlayerBaseInfo;
	
	object oTemp = new object();
	// The embedded base info comes first in the stream, so it is decoded before the scalar fields
	// that follow it.
	if (DecodePlayerDisBaseInfo(ref oTemp, poNetData) == -1)
      return -1;
	stSPlayerBaseInfo.stInfo = (PlayerDisBaseInfo)oTemp;
	
	if (poNetData.DelUint64(ref stSPlayerBaseInfo.qwGold) == -1)
      return -1;
	
	if (poNetData.DelUint64(ref stSPlayerBaseInfo.qwPrice) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSPlayerBaseInfo.dwAP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSPlayerBaseInfo.dwDP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSPlayerBaseInfo.dwMasterId) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Three dwords: guild id, credit and stones got. SGuildFightBattleCreditList writes a run of
  /// these.
  /// </summary>
  public static int EncodeSGuildFightBattleCredit(object pHost, NetData poNetData)
  {
    SGuildFightBattleCredit stSGuildFightBattleCredit = (SGuildFightBattleCredit)pHost;
	if (poNetData.AddDword(stSGuildFightBattleCredit.dwGuildId) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildFightBattleCredit.dwCredit) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildFightBattleCredit.dwStonesGot) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the three dwords back in the same order into a new record.
  /// </summary>
  public static int DecodeSGuildFightBattleCredit(ref object pHost, NetData poNetData)
  {
    SGuildFightBattleCredit stSGuildFightBattleCredit = new SGuildFightBattleCredit();
	pHost = stSGuildFightBattleCredit;
	
	if (poNetData.DelDword(ref stSGuildFightBattleCredit.dwGuildId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildFightBattleCredit.dwCredit) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildFightBattleCredit.dwStonesGot) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Id 2. Writes wCount, then up to 2000 follow ids as dwords. With wCount 4 the stream is the
  /// count plus four ids, and array slots from index 4 on are never touched.
  /// </summary>
  public static int EncodeFollowsPkg(object pHost, NetData poNetData)
  {
    FollowsPkg stFollowsPkg = (FollowsPkg)pHost;
	if (poNetData.AddWord(stFollowsPkg.wCount) == -1)
      return -1;
	for (int i = 0; i < 2000; i ++)
	{
		if (i >= stFollowsPkg.wCount)
		  break;
		
		if (poNetData.AddDword(stFollowsPkg.dwFollows[i]) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the count, then fills dwFollows from index 0 for min(wCount, 2000) entries. The rest of
  /// the array stays as the new FollowsPkg created it.
  /// </summary>
  public static int DecodeFollowsPkg(ref object pHost, NetData poNetData)
  {
    FollowsPkg stFollowsPkg = new FollowsPkg();
	pHost = stFollowsPkg;
	
	if (poNetData.DelWord(ref stFollowsPkg.wCount) == -1)
      return -1;
	for (int i = 0; i < 2000; i ++)
	{
		if (i >= stFollowsPkg.wCount)
		  break;
		
		if (poNetData.DelDword(ref stFollowsPkg.dwFollows[i]) == -1)
		  return -1;
	}
	
	return 1;
  }

  /// <summary>
  /// Header of reason byte, requester id, requestee id and a byte count, then that many data bytes,
  /// then a whole QUERY_PLAYER_INFO. The embedded record follows the data bytes directly, so the
  /// decoder finds it only if the count matches the bytes written.
  /// </summary>
  public static int EncodeQUERY_PLAYER_INFO_ACK(object pHost, NetData poNetData)
  {
    QUERY_PLAYER_INFO_ACK stQUERY_PLAYER_INFO_ACK = (QUERY_PLAYER_INFO_ACK)pHost;
	if (poNetData.AddByte(stQUERY_PLAYER_INFO_ACK.byReqReason) == -1)
      return -1;
	if (poNetData.AddDword(stQUERY_PLAYER_INFO_ACK.dwRequesterId) == -1)
      return -1;
	if (poNetData.AddDword(stQUERY_PLAYER_INFO_ACK.dwRequesteeId) == -1)
      return -1;
	if (poNetData.AddByte(stQUERY_PLAYER_INFO_ACK.byCount) == -1)
      return -1;
	// The 255 bound stops the loop only if byCount exceeds it, giving min(byCount, 255) data
	// bytes.
	for (int i = 0; i < 255; i ++)
	{
		if (i >= stQUERY_PLAYER_INFO_ACK.byCount)
		  break;
		
		if (poNetData.AddByte(stQUERY_PLAYER_INFO_ACK.byData[i]) == -1)
		  return -1;
	}
    if (EncodeQUERY_PLAYER_INFO(stQUERY_PLAYER_INFO_ACK.stInfo, poNetData) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Decodes in encoder order, reading the nested QUERY_PLAYER_INFO last, after all the data bytes.
  /// </summary>
  public static int DecodeQUERY_PLAYER_INFO_ACK(ref object pHost, NetData poNetData)
  {
    QUERY_PLAYER_INFO_ACK stQUERY_PLAYER_INFO_ACK = new QUERY_PLAYER_INFO_ACK();
	pHost = stQUERY_PLAYER_INFO_ACK;
	
	object oTemp = new object();
	if (poNetData.DelByte(ref stQUERY_PLAYER_INFO_ACK.byReqReason) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO_ACK.dwRequesterId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO_ACK.dwRequesteeId) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stQUERY_PLAYER_INFO_ACK.byCount) == -1)
      return -1;
	for (int i = 0; i < 255; i ++)
	{
		if (i >= stQUERY_PLAYER_INFO_ACK.byCount)
		  break;
		
		if (poNetData.DelByte(ref stQUERY_PLAYER_INFO_ACK.byData[i]) == -1)
		  return -1;
	}
	
	// oTemp is used once here. DecodeQUERY_PLAYER_INFO replaces it with its new record before the
	// cast.
	if (DecodeQUERY_PLAYER_INFO(ref oTemp, poNetData) == -1)
      return -1;
	stQUERY_PLAYER_INFO_ACK.stInfo = (QUERY_PLAYER_INFO)oTemp;
	
	return 1;
  }

  /// <summary>
  /// Id 6. Writes byCount, then up to 255 SkillInfo records. A count of 2 gives the count followed
  /// by two skill id/layer/done-count groups.
  /// </summary>
  public static int EncodeSkillsPkg(object pHost, NetData poNetData)
  {
    SkillsPkg stSkillsPkg = (SkillsPkg)pHost;
	if (poNetData.AddByte(stSkillsPkg.byCount) == -1)
      return -1;
	for (int i = 0; i < 255; i ++)
	{
		if (i >= stSkillsPkg.byCount)
		  break;
		
		if (EncodeSkillInfo(stSkillsPkg.stSkills[i], poNetData) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads byCount, then decodes one SkillInfo per entry into stSkills, stopping at min(byCount,
  /// 255).
  /// </summary>
  public static int DecodeSkillsPkg(ref object pHost, NetData poNetData)
  {
    SkillsPkg stSkillsPkg = new SkillsPkg();
	pHost = stSkillsPkg;
	
	object oTemp = new object();
	if (poNetData.DelByte(ref stSkillsPkg.byCount) == -1)
      return -1;
	for (int i = 0; i < 255; i ++)
	{
		if (i >= stSkillsPkg.byCount)
		  break;
		
		if (DecodeSkillInfo(ref oTemp, poNetData) == -1)
		  return -1;
		
		stSkillsPkg.stSkills[i] = (SkillInfo)oTemp;
	}
	
	return 1;
  }

  /// <summary>
  /// Guild id, creator id and create time, then a byte level, then activity and integral. The
  /// single byte sits between dwords, so the decoder must call DelByte at the same position.
  /// </summary>
  public static int EncodeSGuildInfo(object pHost, NetData poNetData)
  {
    SGuildInfo stSGuildInfo = (SGuildInfo)pHost;
	if (poNetData.AddDword(stSGuildInfo.dwGuildId) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildInfo.dwCreatorId) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildInfo.dwCreateTime) == -1)
      return -1;
	if (poNetData.AddByte(stSGuildInfo.byLevel) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildInfo.dwActivity) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildInfo.dwIntegral) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the six fields back in the encoder's order, using DelByte for the level only.
  /// </summary>
  public static int DecodeSGuildInfo(ref object pHost, NetData poNetData)
  {
    SGuildInfo stSGuildInfo = new SGuildInfo();
	pHost = stSGuildInfo;
	
	if (poNetData.DelDword(ref stSGuildInfo.dwGuildId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildInfo.dwCreatorId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildInfo.dwCreateTime) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stSGuildInfo.byLevel) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildInfo.dwActivity) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildInfo.dwIntegral) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Poster id and time as dwords, then two strings passed 32 and 1024. SGuildDisplayInfo and
  /// SGuildProp both embed this record, so its layout is part of both of theirs.
  /// </summary>
  public static int EncodeSGuildBulletin(object pHost, NetData poNetData)
  {
    SGuildBulletin stSGuildBulletin = (SGuildBulletin)pHost;
	if (poNetData.AddDword(stSGuildBulletin.dwPosterId) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildBulletin.dwPosterTime) == -1)
      return -1;
	// The second argument to AddString is passed again to DelString in the decoder, and the two
	// numbers must stay equal for each string.
	if (poNetData.AddString(stSGuildBulletin.szName, 32) == -1)
	  return -1;
	if (poNetData.AddString(stSGuildBulletin.szBulletin, 1024) == -1)
	  return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the two dwords, then the two strings with the same 32 and 1024 the encoder used.
  /// </summary>
  public static int DecodeSGuildBulletin(ref object pHost, NetData poNetData)
  {
    SGuildBulletin stSGuildBulletin = new SGuildBulletin();
	pHost = stSGuildBulletin;
	
	if (poNetData.DelDword(ref stSGuildBulletin.dwPosterId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildBulletin.dwPosterTime) == -1)
      return -1;
	if (poNetData.DelString(ref stSGuildBulletin.szName, 32) == -1)
	  return -1;
	if (poNetData.DelString(ref stSGuildBulletin.szBulletin, 1024) == -1)
	  return -1;
	
	return 1;
  }

  /// <summary>
  /// Two dwords, role id then boss HP. SWorldBossBoard repeats this per board entry.
  /// </summary>
  public static int EncodeSWorldBossBoardItem(object pHost, NetData poNetData)
  {
    SWorldBossBoardItem stSWorldBossBoardItem = (SWorldBossBoardItem)pHost;
	if (poNetData.AddDword(stSWorldBossBoardItem.dwRoleId) == -1)
      return -1;
	if (poNetData.AddDword(stSWorldBossBoardItem.dwBossHP) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads role id and boss HP in that order into a new item.
  /// </summary>
  public static int DecodeSWorldBossBoardItem(ref object pHost, NetData poNetData)
  {
    SWorldBossBoardItem stSWorldBossBoardItem = new SWorldBossBoardItem();
	pHost = stSWorldBossBoardItem;
	
	if (poNetData.DelDword(ref stSWorldBossBoardItem.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSWorldBossBoardItem.dwBossHP) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Id 25. A type byte, then issuer, wanted and killer ids, then the award through AddUint64.
  /// </summary>
  public static int EncodeNTF_Wanted(object pHost, NetData poNetData)
  {
    NTF_Wanted stNTF_Wanted = (NTF_Wanted)pHost;
	if (poNetData.AddByte(stNTF_Wanted.byType) == -1)
      return -1;
	if (poNetData.AddDword(stNTF_Wanted.dwIssuerId) == -1)
      return -1;
	if (poNetData.AddDword(stNTF_Wanted.dwWantedId) == -1)
      return -1;
	if (poNetData.AddDword(stNTF_Wanted.dwKillerId) == -1)
      return -1;
	if (poNetData.AddUint64(stNTF_Wanted.qwAward) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the type byte first, then the three ids and the award, matching the encoder.
  /// </summary>
  public static int DecodeNTF_Wanted(ref object pHost, NetData poNetData)
  {
    NTF_Wanted stNTF_Wanted = new NTF_Wanted();
	pHost = stNTF_Wanted;
	
	if (poNetData.DelByte(ref stNTF_Wanted.byType) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stNTF_Wanted.dwIssuerId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stNTF_Wanted.dwWantedId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stNTF_Wanted.dwKillerId) == -1)
      return -1;
	
	if (poNetData.DelUint64(ref stNTF_Wanted.qwAward) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Id 11. Holds only an SDBGuildTaskInfo, so the bytes written are that record's count and tasks.
  /// </summary>
  public static int EncodePkgGuildTaskInfo(object pHost, NetData poNetData)
  {
    PkgGuildTaskInfo stPkgGuildTaskInfo = (PkgGuildTaskInfo)pHost;
    if (EncodeSDBGuildTaskInfo(stPkgGuildTaskInfo.stTaskInfo, poNetData) == -1)
      return -1;
    
    return poNetData.GetDataLen();
  }

  /// <summary>
  /// Publishes the new package through pHost, then stores the decoded SDBGuildTaskInfo in
  /// stTaskInfo.
  /// </summary>
  public static int DecodePkgGuildTaskInfo(ref object pHost, NetData poNetData)
  {
    PkgGuildTaskInfo stPkgGuildTaskInfo = new PkgGuildTaskInfo();
    pHost = stPkgGuildTaskInfo;
    
    object oTemp = new object();
    if (DecodeSDBGuildTaskInfo(ref oTemp, poNetData) == -1)
      return -1;
    stPkgGuildTaskInfo.stTaskInfo = (SDBGuildTaskInfo)oTemp;
    
    return 1;
  }

  /// <summary>
  /// Task id, task count, left time and daily count as four dwords. DailyTasksPkg repeats this per
  /// task.
  /// </summary>
  public static int EncodeDailyTaskInfo(object pHost, NetData poNetData)
  {
    DailyTaskInfo stDailyTaskInfo = (DailyTaskInfo)pHost;
	if (poNetData.AddDword(stDailyTaskInfo.dwTaskId) == -1)
      return -1;
	if (poNetData.AddDword(stDailyTaskInfo.dwTaskCount) == -1)
      return -1;
	if (poNetData.AddDword(stDailyTaskInfo.dwLeftTime) == -1)
      return -1;
	if (poNetData.AddDword(stDailyTaskInfo.dwDailyCount) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the four dwords back in the same order.
  /// </summary>
  public static int DecodeDailyTaskInfo(ref object pHost, NetData poNetData)
  {
    DailyTaskInfo stDailyTaskInfo = new DailyTaskInfo();
	pHost = stDailyTaskInfo;
	
	if (poNetData.DelDword(ref stDailyTaskInfo.dwTaskId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stDailyTaskInfo.dwTaskCount) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stDailyTaskInfo.dwLeftTime) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stDailyTaskInfo.dwDailyCount) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Id 1. Writes the whole role property set as one flat run. It covers HP/SP/EP pools with max
  /// and stamp values, combat and skill rates, guild and badge bonuses, daily counters, deposits,
  /// recovery rates and four equip build slots. It ends with the FB, glory and account fields.
  /// There is no count or tag, so DecodeRoleProp relies purely on identical field order and widths.
  /// </summary>
  public static int EncodeRoleProp(object pHost, NetData poNetData)
  {
    RoleProp stRoleProp = (RoleProp)pHost;
	// The first ten dwords are points and the HP, SP and EP triples of current value, max and
	// stamp.
	if (poNetData.AddDword(stRoleProp.dwPoints) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwHP) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwHPMax) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwHPStamp) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwSP) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwSPMax) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwSPStamp) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwEP) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwEPMax) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwEPStamp) == -1)
      return -1;
	// Word-sized fields begin here. Because AddWord, AddDword and AddByte are mixed, each
	// position's width must be mirrored by the matching Del call in the decoder.
	if (poNetData.AddWord(stRoleProp.wCritical) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wMiss) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wAntiAP) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wAntiDP) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwNextDailyResetTime) == -1)
      return -1;
	if (poNetData.AddByte(stRoleProp.byDailyIssueWantedCount) == -1)
      return -1;
	if (poNetData.AddByte(stRoleProp.byDailyBeWantedCount) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wSkillAPRate) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wSkillDPRate) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wSkillAntiAP) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wSkillAntiDP) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wSkillHemophagia) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wSkillAbsorb) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wSkillEnthusiasm) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wSkillFeedback) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wSkillContinue) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wSkillDamageAvoid) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwMercenaryAP) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwMercenaryDP) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwLastHireTime) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wMaxHireCnt) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwMasterId) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wGuildAPRate) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wGuildDPRate) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wGuildCritical) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wGuildMiss) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wBadgeAP) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wBadgeDP) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwForce) == -1)
      return -1;
	if (poNetData.AddByte(stRoleProp.byQuestTaskId) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwQuestTaskParm) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wDailyTaskCount) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wDailyMaxTaskCount) == -1)
      return -1;
	// Deposit and max deposit are the only fields in this record written with AddUint64.
	if (poNetData.AddUint64(stRoleProp.qwDeposit) == -1)
      return -1;
	if (poNetData.AddUint64(stRoleProp.qwMaxDeposit) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wSPRecoverRate) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwSPEndTimeStamp) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wHPRecoverRate) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwHPEndTimeStamp) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wEPRecoverRate) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwEPEndTimeStamp) == -1)
      return -1;
	if (poNetData.AddByte(stRoleProp.byContinueLoginCount) == -1)
      return -1;
	if (poNetData.AddWord(stRoleProp.wExpRate) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwExpEndTimeStamp) == -1)
      return -1;
	// Writes at most four slots, and fewer if stEquipBuildSlots is shorter. With a four-element
	// array this is exactly four EquipBuildState records in index order.
	for (int i = 0; i < 4 && i < stRoleProp.stEquipBuildSlots.Length; i ++)
	{
      if (EncodeEquipBuildState(stRoleProp.stEquipBuildSlots[i], poNetData) == -1)
        return -1;
    }
	// The decoder reaches these fields only after its four slot decodes, so the slots written here
	// decide where these fields land.
	if (poNetData.AddDword(stRoleProp.dwAdditionalPoints) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwFBDailyDoneCount) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwFBEndTimeStamp) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwFBRound) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwFBMonsterId) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwFBMonsterCurHP) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwFBKillCount) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwFBBestKillCount) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwFBMonsterCount) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwFBDailyMaxDoCount) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwGlory) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwDailyGlory) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwNextDailyTargetResetTimeStamp) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwLeftEPRefillCount) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwDailyExpStage) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwDailyExpTimeStamp) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwRecommanderId) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwRecommandCount) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwBindedAccounts) == -1)
      return -1;
	if (poNetData.AddDword(stRoleProp.dwLastDoFBTime) == -1)
      return -1;
	if (poNetData.AddByte(stRoleProp.byBuyGoldTimes) == -1)
      return -1;
	if (poNetData.AddByte(stRoleProp.byFlags) == -1)
      return -1;
	if (poNetData.AddByte(stRoleProp.byBuyPointTimes) == -1)
      return -1;
	// byReserved is written like any other field and holds its byte position in the layout.
	if (poNetData.AddByte(stRoleProp.byReserved) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the same flat run back into a new RoleProp. Each step is one Del call of the same width
  /// as the encoder's Add at that position, and the only nested records are the equip build slots.
  /// </summary>
  public static int DecodeRoleProp(ref object pHost, NetData poNetData)
  {
    RoleProp stRoleProp = new RoleProp();
	pHost = stRoleProp;
	
	// oTemp is needed only for the four EquipBuildState decodes in the middle of the record.
	object oTemp = new object();
	if (poNetData.DelDword(ref stRoleProp.dwPoints) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwHP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwHPMax) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwHPStamp) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwSP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwSPMax) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwSPStamp) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwEP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwEPMax) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwEPStamp) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wCritical) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wMiss) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wAntiAP) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wAntiDP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwNextDailyResetTime) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stRoleProp.byDailyIssueWantedCount) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stRoleProp.byDailyBeWantedCount) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wSkillAPRate) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wSkillDPRate) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wSkillAntiAP) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wSkillAntiDP) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wSkillHemophagia) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wSkillAbsorb) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wSkillEnthusiasm) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wSkillFeedback) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wSkillContinue) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wSkillDamageAvoid) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwMercenaryAP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwMercenaryDP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwLastHireTime) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wMaxHireCnt) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwMasterId) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wGuildAPRate) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wGuildDPRate) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wGuildCritical) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wGuildMiss) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wBadgeAP) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wBadgeDP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwForce) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stRoleProp.byQuestTaskId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwQuestTaskParm) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wDailyTaskCount) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wDailyMaxTaskCount) == -1)
      return -1;
	
	if (poNetData.DelUint64(ref stRoleProp.qwDeposit) == -1)
      return -1;
	
	if (poNetData.DelUint64(ref stRoleProp.qwMaxDeposit) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wSPRecoverRate) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwSPEndTimeStamp) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wHPRecoverRate) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwHPEndTimeStamp) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wEPRecoverRate) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwEPEndTimeStamp) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stRoleProp.byContinueLoginCount) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stRoleProp.wExpRate) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwExpEndTimeStamp) == -1)
      return -1;
	// Reads exactly four slots regardless of the array, so the stream must hold four
	// EquipBuildState records at this point.
	for (int i = 0; i < 4; i ++)
	{
      if (DecodeEquipBuildState(ref oTemp, poNetData) == -1)
        return -1;
      // Stores each decoded slot by index into the new RoleProp's stEquipBuildSlots.
      stRoleProp.stEquipBuildSlots[i] = (EquipBuildState)oTemp;
    }
	
	if (poNetData.DelDword(ref stRoleProp.dwAdditionalPoints) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwFBDailyDoneCount) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwFBEndTimeStamp) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwFBRound) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwFBMonsterId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwFBMonsterCurHP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwFBKillCount) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwFBBestKillCount) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwFBMonsterCount) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwFBDailyMaxDoCount) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwGlory) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwDailyGlory) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwNextDailyTargetResetTimeStamp) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwLeftEPRefillCount) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwDailyExpStage) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwDailyExpTimeStamp) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwRecommanderId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwRecommandCount) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwBindedAccounts) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleProp.dwLastDoFBTime) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stRoleProp.byBuyGoldTimes) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stRoleProp.byFlags) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stRoleProp.byBuyPointTimes) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stRoleProp.byReserved) == -1)
      return -1;
	
	// Success is reported only after the last byte field, byReserved, has been read.
	return 1;
  }

  /// <summary>
  /// A type byte, a property id byte and a value through AddUint64. PropChangePkg writes a list of
  /// these.
  /// </summary>
  public static int EncodePropChangeCmd(object pHost, NetData poNetData)
  {
    PropChangeCmd stPropChangeCmd = (PropChangeCmd)pHost;
	if (poNetData.AddByte(stPropChangeCmd.byType) == -1)
      return -1;
	if (poNetData.AddByte(stPropChangeCmd.byPropId) == -1)
      return -1;
	if (poNetData.AddUint64(stPropChangeCmd.qwValue) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the two bytes, then the Uint64 value, in the encoder's order.
  /// </summary>
  public static int DecodePropChangeCmd(ref object pHost, NetData poNetData)
  {
    PropChangeCmd stPropChangeCmd = new PropChangeCmd();
	pHost = stPropChangeCmd;
	
	if (poNetData.DelByte(ref stPropChangeCmd.byType) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stPropChangeCmd.byPropId) == -1)
      return -1;
	
	if (poNetData.DelUint64(ref stPropChangeCmd.qwValue) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Role id, credits and rank as three dwords. GUILD_FIGHT_PLAYER_RANK_PAGE repeats this per page
  /// entry.
  /// </summary>
  public static int EncodeGUILD_FIGHT_PLAYER_RANK_INFO(object pHost, NetData poNetData)
  {
    GUILD_FIGHT_PLAYER_RANK_INFO stGUILD_FIGHT_PLAYER_RANK_INFO = (GUILD_FIGHT_PLAYER_RANK_INFO)pHost;
	if (poNetData.AddDword(stGUILD_FIGHT_PLAYER_RANK_INFO.dwRoleId) == -1)
      return -1;
	if (poNetData.AddDword(stGUILD_FIGHT_PLAYER_RANK_INFO.dwCredits) == -1)
      return -1;
	if (poNetData.AddDword(stGUILD_FIGHT_PLAYER_RANK_INFO.dwRank) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the three dwords back in order into a new rank info.
  /// </summary>
  public static int DecodeGUILD_FIGHT_PLAYER_RANK_INFO(ref object pHost, NetData poNetData)
  {
    GUILD_FIGHT_PLAYER_RANK_INFO stGUILD_FIGHT_PLAYER_RANK_INFO = new GUILD_FIGHT_PLAYER_RANK_INFO();
	pHost = stGUILD_FIGHT_PLAYER_RANK_INFO;
	
	if (poNetData.DelDword(ref stGUILD_FIGHT_PLAYER_RANK_INFO.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stGUILD_FIGHT_PLAYER_RANK_INFO.dwCredits) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stGUILD_FIGHT_PLAYER_RANK_INFO.dwRank) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// An embedded PlayerDisBaseInfo, followed by gold through AddUint64 and the AP and DP dwords.
  /// </summary>
  public static int EncodePKLIST_PLAYER_INFO(object pHost, NetData poNetData)
  {
    PKLIST_PLAYER_INFO stPKLIST_PLAYER_INFO = (PKLIST_PLAYER_INFO)pHost;
    if (EncodePlayerDisBaseInfo(stPKLIST_PLAYER_INFO.stBaseInfo, poNetData) == -1)
      return -1;
	if (poNetData.AddUint64(stPKLIST_PLAYER_INFO.qwGold) == -1)
      return -1;
	if (poNetData.AddDword(stPKLIST_PLAYER_INFO.dwAP) == -1)
      return -1;
	if (poNetData.AddDword(stPKLIST_PLAYER_INFO.dwDP) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Decodes the base info first, then the gold, AP and DP that follow it.
  /// </summary>
  public static int DecodePKLIST_PLAYER_INFO(ref object pHost, NetData poNetData)
  {
    PKLIST_PLAYER_INFO stPKLIST_PLAYER_INFO = new PKLIST_PLAYER_INFO();
	pHost = stPKLIST_PLAYER_INFO;
	
	object oTemp = new object();
	if (DecodePlayerDisBaseInfo(ref oTemp, poNetData) == -1)
      return -1;
	stPKLIST_PLAYER_INFO.stBaseInfo = (PlayerDisBaseInfo)oTemp;
	
	if (poNetData.DelUint64(ref stPKLIST_PLAYER_INFO.qwGold) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stPKLIST_PLAYER_INFO.dwAP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stPKLIST_PLAYER_INFO.dwDP) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Id 5. Writes wCount, then up to 1024 EquipInfoDB records of template id and two amounts.
  /// </summary>
  public static int EncodeEquipsPkg(object pHost, NetData poNetData)
  {
    EquipsPkg stEquipsPkg = (EquipsPkg)pHost;
	if (poNetData.AddWord(stEquipsPkg.wCount) == -1)
      return -1;
	// The 1024 bound matches the decoder's, keeping both sides at min(wCount, 1024) entries.
	for (int i = 0; i < 1024; i ++)
	{
		if (i >= stEquipsPkg.wCount)
		  break;
		
		if (EncodeEquipInfoDB(stEquipsPkg.stEquips[i], poNetData) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads wCount, then that many EquipInfoDB records up to 1024, storing each by index in
  /// stEquips.
  /// </summary>
  public static int DecodeEquipsPkg(ref object pHost, NetData poNetData)
  {
    EquipsPkg stEquipsPkg = new EquipsPkg();
	pHost = stEquipsPkg;
	
	object oTemp = new object();
	if (poNetData.DelWord(ref stEquipsPkg.wCount) == -1)
      return -1;
	for (int i = 0; i < 1024; i ++)
	{
		if (i >= stEquipsPkg.wCount)
		  break;
		
		if (DecodeEquipInfoDB(ref oTemp, poNetData) == -1)
		  return -1;
		
		stEquipsPkg.stEquips[i] = (EquipInfoDB)oTemp;
	}
	
	return 1;
  }

  /// <summary>
  /// Same shape as SBigBlob with a 1024-byte cap: wLen, then min(wLen, 1024) raw bytes.
  /// </summary>
  public static int EncodeSSmallBlob(object pHost, NetData poNetData)
  {
    SSmallBlob stSSmallBlob = (SSmallBlob)pHost;
	if (poNetData.AddWord(stSSmallBlob.wLen) == -1)
      return -1;
	for (int i = 0; i < 1024; i ++)
	{
		if (i >= stSSmallBlob.wLen)
		  break;
		
		if (poNetData.AddByte(stSSmallBlob.byBlob[i]) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads wLen, then fills byBlob from index 0 for min(wLen, 1024) bytes.
  /// </summary>
  public static int DecodeSSmallBlob(ref object pHost, NetData poNetData)
  {
    SSmallBlob stSSmallBlob = new SSmallBlob();
	pHost = stSSmallBlob;
	
	if (poNetData.DelWord(ref stSSmallBlob.wLen) == -1)
      return -1;
	for (int i = 0; i < 1024; i ++)
	{
		if (i >= stSSmallBlob.wLen)
		  break;
		
		if (poNetData.DelByte(ref stSSmallBlob.byBlob[i]) == -1)
		  return -1;
	}
	
	return 1;
  }

  /// <summary>
  /// Id 4. A byte count, then up to 100 MercenaryInfoDB records. A count of 3 writes the count and
  /// three role id/hire time pairs.
  /// </summary>
  public static int EncodeMercenarysPkg(object pHost, NetData poNetData)
  {
    MercenarysPkg stMercenarysPkg = (MercenarysPkg)pHost;
	if (poNetData.AddByte(stMercenarysPkg.byCount) == -1)
      return -1;
	// 100 is the same bound the decoder loops to.
	for (int i = 0; i < 100; i ++)
	{
		if (i >= stMercenarysPkg.byCount)
		  break;
		
		if (EncodeMercenaryInfoDB(stMercenarysPkg.stMercenarys[i], poNetData) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the count byte, then decodes min(byCount, 100) records into stMercenarys.
  /// </summary>
  public static int DecodeMercenarysPkg(ref object pHost, NetData poNetData)
  {
    MercenarysPkg stMercenarysPkg = new MercenarysPkg();
	pHost = stMercenarysPkg;
	
	object oTemp = new object();
	if (poNetData.DelByte(ref stMercenarysPkg.byCount) == -1)
      return -1;
	for (int i = 0; i < 100; i ++)
	{
		if (i >= stMercenarysPkg.byCount)
		  break;
		
		if (DecodeMercenaryInfoDB(ref oTemp, poNetData) == -1)
		  return -1;
		
		stMercenarysPkg.stMercenarys[i] = (MercenaryInfoDB)oTemp;
	}
	
	return 1;
  }

  /// <summary>
  /// Two dwords, an enumeration then a value. OtherVariblesPkg writes up to 10000 of these.
  /// </summary>
  public static int EncodeOtherVariblesInfo(object pHost, NetData poNetData)
  {
    OtherVariblesInfo stOtherVariblesInfo = (OtherVariblesInfo)pHost;
	if (poNetData.AddDword(stOtherVariblesInfo.dwEnumeration) == -1)
      return -1;
	if (poNetData.AddDword(stOtherVariblesInfo.dwValue) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the enumeration, then the value, into a new record.
  /// </summary>
  public static int DecodeOtherVariblesInfo(ref object pHost, NetData poNetData)
  {
    OtherVariblesInfo stOtherVariblesInfo = new OtherVariblesInfo();
	pHost = stOtherVariblesInfo;
	
	if (poNetData.DelDword(ref stOtherVariblesInfo.dwEnumeration) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stOtherVariblesInfo.dwValue) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Same header as QUERY_PLAYER_INFO_ACK without the trailing QUERY_PLAYER_INFO: a reason byte,
  /// requester and requestee ids, a byte count and that many data bytes.
  /// </summary>
  public static int EncodeQUERY_PLAYER_INFO_REQ(object pHost, NetData poNetData)
  {
    QUERY_PLAYER_INFO_REQ stQUERY_PLAYER_INFO_REQ = (QUERY_PLAYER_INFO_REQ)pHost;
	if (poNetData.AddByte(stQUERY_PLAYER_INFO_REQ.byReqReason) == -1)
      return -1;
	if (poNetData.AddDword(stQUERY_PLAYER_INFO_REQ.dwRequesterId) == -1)
      return -1;
	if (poNetData.AddDword(stQUERY_PLAYER_INFO_REQ.dwRequesteeId) == -1)
      return -1;
	// byCount comes before the data bytes, so the decoder knows how many to read before the record
	// ends.
	if (poNetData.AddByte(stQUERY_PLAYER_INFO_REQ.byCount) == -1)
      return -1;
	for (int i = 0; i < 255; i ++)
	{
		if (i >= stQUERY_PLAYER_INFO_REQ.byCount)
		  break;
		
		if (poNetData.AddByte(stQUERY_PLAYER_INFO_REQ.byData[i]) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the header, then min(byCount, 255) data bytes into byData.
  /// </summary>
  public static int DecodeQUERY_PLAYER_INFO_REQ(ref object pHost, NetData poNetData)
  {
    QUERY_PLAYER_INFO_REQ stQUERY_PLAYER_INFO_REQ = new QUERY_PLAYER_INFO_REQ();
	pHost = stQUERY_PLAYER_INFO_REQ;
	
	if (poNetData.DelByte(ref stQUERY_PLAYER_INFO_REQ.byReqReason) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO_REQ.dwRequesterId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO_REQ.dwRequesteeId) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stQUERY_PLAYER_INFO_REQ.byCount) == -1)
      return -1;
	for (int i = 0; i < 255; i ++)
	{
		if (i >= stQUERY_PLAYER_INFO_REQ.byCount)
		  break;
		
		if (poNetData.DelByte(ref stQUERY_PLAYER_INFO_REQ.byData[i]) == -1)
		  return -1;
	}
	
	return 1;
  }

  /// <summary>
  /// Template id, unbinded amount and binded amount as three dwords. EquipsPkg uses this once per
  /// equip.
  /// </summary>
  public static int EncodeEquipInfoDB(object pHost, NetData poNetData)
  {
    EquipInfoDB stEquipInfoDB = (EquipInfoDB)pHost;
	if (poNetData.AddDword(stEquipInfoDB.dwTemplateId) == -1)
      return -1;
	if (poNetData.AddDword(stEquipInfoDB.dwUnbindedAmount) == -1)
      return -1;
	if (poNetData.AddDword(stEquipInfoDB.dwBindedAmount) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the three dwords back in order.
  /// </summary>
  public static int DecodeEquipInfoDB(ref object pHost, NetData poNetData)
  {
    EquipInfoDB stEquipInfoDB = new EquipInfoDB();
	pHost = stEquipInfoDB;
	
	if (poNetData.DelDword(ref stEquipInfoDB.dwTemplateId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stEquipInfoDB.dwUnbindedAmount) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stEquipInfoDB.dwBindedAmount) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Role id, AP and DP as dwords. SAPDPBoard writes a list of these.
  /// </summary>
  public static int EncodeSAPDPBoardItem(object pHost, NetData poNetData)
  {
    SAPDPBoardItem stSAPDPBoardItem = (SAPDPBoardItem)pHost;
	if (poNetData.AddDword(stSAPDPBoardItem.dwRoleId) == -1)
      return -1;
	if (poNetData.AddDword(stSAPDPBoardItem.dwAP) == -1)
      return -1;
	if (poNetData.AddDword(stSAPDPBoardItem.dwDP) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads role id, AP and DP in order into a new item.
  /// </summary>
  public static int DecodeSAPDPBoardItem(ref object pHost, NetData poNetData)
  {
    SAPDPBoardItem stSAPDPBoardItem = new SAPDPBoardItem();
	pHost = stSAPDPBoardItem;
	
	if (poNetData.DelDword(ref stSAPDPBoardItem.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSAPDPBoardItem.dwAP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSAPDPBoardItem.dwDP) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// A role id dword, then an arena id byte.
  /// </summary>
  public static int EncodeSArenaIdentityListItem(object pHost, NetData poNetData)
  {
    SArenaIdentityListItem stSArenaIdentityListItem = (SArenaIdentityListItem)pHost;
	if (poNetData.AddDword(stSArenaIdentityListItem.dwRoleId) == -1)
      return -1;
	if (poNetData.AddByte(stSArenaIdentityListItem.byArenaId) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the dword first, then the byte, matching the encoder's widths.
  /// </summary>
  public static int DecodeSArenaIdentityListItem(ref object pHost, NetData poNetData)
  {
    SArenaIdentityListItem stSArenaIdentityListItem = new SArenaIdentityListItem();
	pHost = stSArenaIdentityListItem;
	
	if (poNetData.DelDword(ref stSArenaIdentityListItem.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stSArenaIdentityListItem.byArenaId) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// A type byte, role id, an arena id byte, then award, defend count and time as dwords.
  /// </summary>
  public static int EncodeSArenaLogItem(object pHost, NetData poNetData)
  {
    SArenaLogItem stSArenaLogItem = (SArenaLogItem)pHost;
	if (poNetData.AddByte(stSArenaLogItem.byType) == -1)
      return -1;
	if (poNetData.AddDword(stSArenaLogItem.dwRoleId) == -1)
      return -1;
	if (poNetData.AddByte(stSArenaLogItem.byArenaId) == -1)
      return -1;
	if (poNetData.AddDword(stSArenaLogItem.dwAward) == -1)
      return -1;
	if (poNetData.AddDword(stSArenaLogItem.dwDefendCount) == -1)
      return -1;
	if (poNetData.AddDword(stSArenaLogItem.dwTime) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the six fields back with the same byte or dword width at each position.
  /// </summary>
  public static int DecodeSArenaLogItem(ref object pHost, NetData poNetData)
  {
    SArenaLogItem stSArenaLogItem = new SArenaLogItem();
	pHost = stSArenaLogItem;
	
	if (poNetData.DelByte(ref stSArenaLogItem.byType) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSArenaLogItem.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stSArenaLogItem.byArenaId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSArenaLogItem.dwAward) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSArenaLogItem.dwDefendCount) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSArenaLogItem.dwTime) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Role id, a title byte, then contribution, join time and last login time. SDBGuildMemberInfo
  /// repeats this per member.
  /// </summary>
  public static int EncodeSGuildMemberInfo(object pHost, NetData poNetData)
  {
    SGuildMemberInfo stSGuildMemberInfo = (SGuildMemberInfo)pHost;
	if (poNetData.AddDword(stSGuildMemberInfo.dwRoleId) == -1)
      return -1;
	if (poNetData.AddByte(stSGuildMemberInfo.byTitle) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildMemberInfo.dwContribution) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildMemberInfo.dwJoinTime) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildMemberInfo.dwLastLoginTime) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the five fields back, using DelByte for the title only.
  /// </summary>
  public static int DecodeSGuildMemberInfo(ref object pHost, NetData poNetData)
  {
    SGuildMemberInfo stSGuildMemberInfo = new SGuildMemberInfo();
	pHost = stSGuildMemberInfo;
	
	if (poNetData.DelDword(ref stSGuildMemberInfo.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stSGuildMemberInfo.byTitle) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildMemberInfo.dwContribution) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildMemberInfo.dwJoinTime) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildMemberInfo.dwLastLoginTime) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Id 12. Wraps SDBGuildMemberInfo with nothing before or after it, so the output is that
  /// record's count and member list.
  /// </summary>
  public static int EncodePkgGuildMemberInfo(object pHost, NetData poNetData)
  {
    PkgGuildMemberInfo stPkgGuildMemberInfo = (PkgGuildMemberInfo)pHost;
    if (EncodeSDBGuildMemberInfo(stPkgGuildMemberInfo.stMemberInfo, poNetData) == -1)
      return -1;
    
    return poNetData.GetDataLen();
  }

  /// <summary>
  /// Publishes the new package, then stores the decoded member list in stMemberInfo.
  /// </summary>
  public static int DecodePkgGuildMemberInfo(ref object pHost, NetData poNetData)
  {
    PkgGuildMemberInfo stPkgGuildMemberInfo = new PkgGuildMemberInfo();
    pHost = stPkgGuildMemberInfo;
    
    object oTemp = new object();
    if (DecodeSDBGuildMemberInfo(ref oTemp, poNetData) == -1)
      return -1;
    stPkgGuildMemberInfo.stMemberInfo = (SDBGuildMemberInfo)oTemp;
    
    return 1;
  }

  /// <summary>
  /// Same layout as the other blobs, with a cap of 4*1024 = 4096 bytes after the wLen header.
  /// </summary>
  public static int EncodeSMiddleBlob(object pHost, NetData poNetData)
  {
    SMiddleBlob stSMiddleBlob = (SMiddleBlob)pHost;
	if (poNetData.AddWord(stSMiddleBlob.wLen) == -1)
      return -1;
	for (int i = 0; i < 4*1024; i ++)
	{
		if (i >= stSMiddleBlob.wLen)
		  break;
		
		if (poNetData.AddByte(stSMiddleBlob.byBlob[i]) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads wLen, then min(wLen, 4096) bytes into byBlob.
  /// </summary>
  public static int DecodeSMiddleBlob(ref object pHost, NetData poNetData)
  {
    SMiddleBlob stSMiddleBlob = new SMiddleBlob();
	pHost = stSMiddleBlob;
	
	if (poNetData.DelWord(ref stSMiddleBlob.wLen) == -1)
      return -1;
	for (int i = 0; i < 4*1024; i ++)
	{
		if (i >= stSMiddleBlob.wLen)
		  break;
		
		if (poNetData.DelByte(ref stSMiddleBlob.byBlob[i]) == -1)
		  return -1;
	}
	
	return 1;
  }

  /// <summary>
  /// Like EquipInfoDB, with a fourth dword, dwInuse, after the two amounts.
  /// </summary>
  public static int EncodeEquipInfo(object pHost, NetData poNetData)
  {
    EquipInfo stEquipInfo = (EquipInfo)pHost;
	if (poNetData.AddDword(stEquipInfo.dwTemplateId) == -1)
      return -1;
	if (poNetData.AddDword(stEquipInfo.dwUnbindedAmount) == -1)
      return -1;
	if (poNetData.AddDword(stEquipInfo.dwBindedAmount) == -1)
      return -1;
	if (poNetData.AddDword(stEquipInfo.dwInuse) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the four dwords back, ending with dwInuse.
  /// </summary>
  public static int DecodeEquipInfo(ref object pHost, NetData poNetData)
  {
    EquipInfo stEquipInfo = new EquipInfo();
	pHost = stEquipInfo;
	
	if (poNetData.DelDword(ref stEquipInfo.dwTemplateId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stEquipInfo.dwUnbindedAmount) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stEquipInfo.dwBindedAmount) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stEquipInfo.dwInuse) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// A word count, then up to 500 SLevelBoardItem records of role id, level and exp.
  /// </summary>
  public static int EncodeSLevelBoard(object pHost, NetData poNetData)
  {
    SLevelBoard stSLevelBoard = (SLevelBoard)pHost;
	if (poNetData.AddWord(stSLevelBoard.wCount) == -1)
      return -1;
	for (int i = 0; i < 500; i ++)
	{
		if (i >= stSLevelBoard.wCount)
		  break;
		
		if (EncodeSLevelBoardItem(stSLevelBoard.stBoard[i], poNetData) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the count, then min(wCount, 500) level board items into stBoard.
  /// </summary>
  public static int DecodeSLevelBoard(ref object pHost, NetData poNetData)
  {
    SLevelBoard stSLevelBoard = new SLevelBoard();
	pHost = stSLevelBoard;
	
	object oTemp = new object();
	if (poNetData.DelWord(ref stSLevelBoard.wCount) == -1)
      return -1;
	for (int i = 0; i < 500; i ++)
	{
		if (i >= stSLevelBoard.wCount)
		  break;
		
		if (DecodeSLevelBoardItem(ref oTemp, poNetData) == -1)
		  return -1;
		
		stSLevelBoard.stBoard[i] = (SLevelBoardItem)oTemp;
	}
	
	return 1;
  }

  /// <summary>
  /// Role id, then hire time, as two dwords. MercenarysPkg lists these.
  /// </summary>
  public static int EncodeMercenaryInfoDB(object pHost, NetData poNetData)
  {
    MercenaryInfoDB stMercenaryInfoDB = (MercenaryInfoDB)pHost;
	if (poNetData.AddDword(stMercenaryInfoDB.dwRoleId) == -1)
      return -1;
	if (poNetData.AddDword(stMercenaryInfoDB.dwHireTime) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads role id, then hire time, into a new record.
  /// </summary>
  public static int DecodeMercenaryInfoDB(ref object pHost, NetData poNetData)
  {
    MercenaryInfoDB stMercenaryInfoDB = new MercenaryInfoDB();
	pHost = stMercenaryInfoDB;
	
	if (poNetData.DelDword(ref stMercenaryInfoDB.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stMercenaryInfoDB.dwHireTime) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Id 9. A word count, then up to 20 badge ids as dwords.
  /// </summary>
  public static int EncodeBadgesPkg(object pHost, NetData poNetData)
  {
    BadgesPkg stBadgesPkg = (BadgesPkg)pHost;
	if (poNetData.AddWord(stBadgesPkg.wCount) == -1)
      return -1;
	// The decoder loops to the same bound of 20.
	for (int i = 0; i < 20; i ++)
	{
		if (i >= stBadgesPkg.wCount)
		  break;
		
		if (poNetData.AddDword(stBadgesPkg.dwBadges[i]) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the count, then min(wCount, 20) badge ids into dwBadges.
  /// </summary>
  public static int DecodeBadgesPkg(ref object pHost, NetData poNetData)
  {
    BadgesPkg stBadgesPkg = new BadgesPkg();
	pHost = stBadgesPkg;
	
	if (poNetData.DelWord(ref stBadgesPkg.wCount) == -1)
      return -1;
	for (int i = 0; i < 20; i ++)
	{
		if (i >= stBadgesPkg.wCount)
		  break;
		
		if (poNetData.DelDword(ref stBadgesPkg.dwBadges[i]) == -1)
		  return -1;
	}
	
	return 1;
  }

  /// <summary>
  /// Task id, then dwCalmDown, as two dwords. STaskCDInfoList holds up to 32 of these.
  /// </summary>
  public static int EncodeSTaskCDInfo(object pHost, NetData poNetData)
  {
    STaskCDInfo stSTaskCDInfo = (STaskCDInfo)pHost;
	if (poNetData.AddDword(stSTaskCDInfo.dwTaskId) == -1)
      return -1;
	if (poNetData.AddDword(stSTaskCDInfo.dwCalmDown) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads task id, then dwCalmDown.
  /// </summary>
  public static int DecodeSTaskCDInfo(ref object pHost, NetData poNetData)
  {
    STaskCDInfo stSTaskCDInfo = new STaskCDInfo();
	pHost = stSTaskCDInfo;
	
	if (poNetData.DelDword(ref stSTaskCDInfo.dwTaskId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSTaskCDInfo.dwCalmDown) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Role id, gender and race bytes, and a name string passed 32. Then level, exp, gold, money,
  /// hire price, wanted count, wins, fails, and prop and equip AP and DP. Then an image string
  /// passed 256, then create time, last login time and guild id.
  /// </summary>
  public static int EncodeRoleInfo(object pHost, NetData poNetData)
  {
    RoleInfo stRoleInfo = (RoleInfo)pHost;
	if (poNetData.AddDword(stRoleInfo.dwRoleId) == -1)
      return -1;
	if (poNetData.AddByte(stRoleInfo.byGender) == -1)
      return -1;
	if (poNetData.AddByte(stRoleInfo.byRace) == -1)
      return -1;
	// The 32 passed here must match the 32 DecodeRoleInfo passes to DelString for the name.
	if (poNetData.AddString(stRoleInfo.szName, 32) == -1)
	  return -1;
	if (poNetData.AddWord(stRoleInfo.wLevel) == -1)
      return -1;
	if (poNetData.AddDword(stRoleInfo.dwExp) == -1)
      return -1;
	if (poNetData.AddUint64(stRoleInfo.qwGold) == -1)
      return -1;
	if (poNetData.AddDword(stRoleInfo.dwMoney) == -1)
      return -1;
	if (poNetData.AddUint64(stRoleInfo.qwHirePrice) == -1)
      return -1;
	if (poNetData.AddDword(stRoleInfo.dwWantedCount) == -1)
      return -1;
	if (poNetData.AddDword(stRoleInfo.dwWins) == -1)
      return -1;
	if (poNetData.AddDword(stRoleInfo.dwFails) == -1)
      return -1;
	if (poNetData.AddDword(stRoleInfo.dwPropAP) == -1)
      return -1;
	if (poNetData.AddDword(stRoleInfo.dwPropDP) == -1)
      return -1;
	if (poNetData.AddDword(stRoleInfo.dwEquipAP) == -1)
      return -1;
	if (poNetData.AddDword(stRoleInfo.dwEquipDP) == -1)
      return -1;
	// The image string comes after the numeric combat fields, not next to the name, so the decoder
	// must read it at this same point.
	if (poNetData.AddString(stRoleInfo.szImage, 256) == -1)
	  return -1;
	if (poNetData.AddDword(stRoleInfo.dwCreateTime) == -1)
      return -1;
	if (poNetData.AddDword(stRoleInfo.dwLastLoginTime) == -1)
      return -1;
	if (poNetData.AddDword(stRoleInfo.dwGuildId) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads every field in the encoder's order, with DelString for name and image at their original
  /// positions.
  /// </summary>
  public static int DecodeRoleInfo(ref object pHost, NetData poNetData)
  {
    RoleInfo stRoleInfo = new RoleInfo();
	pHost = stRoleInfo;
	
	if (poNetData.DelDword(ref stRoleInfo.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stRoleInfo.byGender) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stRoleInfo.byRace) == -1)
      return -1;
	
	if (poNetData.DelString(ref stRoleInfo.szName, 32) == -1)
	  return -1;
	
	if (poNetData.DelWord(ref stRoleInfo.wLevel) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleInfo.dwExp) == -1)
      return -1;
	
	if (poNetData.DelUint64(ref stRoleInfo.qwGold) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleInfo.dwMoney) == -1)
      return -1;
	
	if (poNetData.DelUint64(ref stRoleInfo.qwHirePrice) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleInfo.dwWantedCount) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleInfo.dwWins) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleInfo.dwFails) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleInfo.dwPropAP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleInfo.dwPropDP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleInfo.dwEquipAP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleInfo.dwEquipDP) == -1)
      return -1;
	
	if (poNetData.DelString(ref stRoleInfo.szImage, 256) == -1)
	  return -1;
	
	if (poNetData.DelDword(ref stRoleInfo.dwCreateTime) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleInfo.dwLastLoginTime) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stRoleInfo.dwGuildId) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Stage, left HP and begin time as three dwords.
  /// </summary>
  public static int EncodeSWorldBossInfo(object pHost, NetData poNetData)
  {
    SWorldBossInfo stSWorldBossInfo = (SWorldBossInfo)pHost;
	if (poNetData.AddDword(stSWorldBossInfo.dwStage) == -1)
      return -1;
	if (poNetData.AddDword(stSWorldBossInfo.dwLeftHP) == -1)
      return -1;
	if (poNetData.AddDword(stSWorldBossInfo.dwBeginTime) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the three dwords back in order.
  /// </summary>
  public static int DecodeSWorldBossInfo(ref object pHost, NetData poNetData)
  {
    SWorldBossInfo stSWorldBossInfo = new SWorldBossInfo();
	pHost = stSWorldBossInfo;
	
	if (poNetData.DelDword(ref stSWorldBossInfo.dwStage) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSWorldBossInfo.dwLeftHP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSWorldBossInfo.dwBeginTime) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// A role id, a byte count, then up to 256 SSkillSequenceNode records. SFightProcedure writes up
  /// to 16 of these, so by the loop bounds one procedure can carry up to 16 × 256 = 4096 nodes.
  /// </summary>
  public static int EncodeSSkillSequence(object pHost, NetData poNetData)
  {
    SSkillSequence stSSkillSequence = (SSkillSequence)pHost;
	if (poNetData.AddDword(stSSkillSequence.dwRoleId) == -1)
      return -1;
	if (poNetData.AddByte(stSSkillSequence.byCount) == -1)
      return -1;
	// Stops at min(byCount, 256) nodes, and the decoder uses the same bound.
	for (int i = 0; i < 256; i ++)
	{
		if (i >= stSSkillSequence.byCount)
		  break;
		
		if (EncodeSSkillSequenceNode(stSSkillSequence.stSequence[i], poNetData) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the role id and count, then decodes each node into stSequence by index.
  /// </summary>
  public static int DecodeSSkillSequence(ref object pHost, NetData poNetData)
  {
    SSkillSequence stSSkillSequence = new SSkillSequence();
	pHost = stSSkillSequence;
	
	object oTemp = new object();
	if (poNetData.DelDword(ref stSSkillSequence.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stSSkillSequence.byCount) == -1)
      return -1;
	for (int i = 0; i < 256; i ++)
	{
		if (i >= stSSkillSequence.byCount)
		  break;
		
		if (DecodeSSkillSequenceNode(ref oTemp, poNetData) == -1)
		  return -1;
		
		stSSkillSequence.stSequence[i] = (SSkillSequenceNode)oTemp;
	}
	
	return 1;
  }

  /// <summary>
  /// A word count, then up to 500 SToughBoardItem records.
  /// </summary>
  public static int EncodeSToughBoard(object pHost, NetData poNetData)
  {
    SToughBoard stSToughBoard = (SToughBoard)pHost;
	if (poNetData.AddWord(stSToughBoard.wCount) == -1)
      return -1;
	for (int i = 0; i < 500; i ++)
	{
		if (i >= stSToughBoard.wCount)
		  break;
		
		if (EncodeSToughBoardItem(stSToughBoard.stBoard[i], poNetData) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the count, then min(wCount, 500) tough board items.
  /// </summary>
  public static int DecodeSToughBoard(ref object pHost, NetData poNetData)
  {
    SToughBoard stSToughBoard = new SToughBoard();
	pHost = stSToughBoard;
	
	object oTemp = new object();
	if (poNetData.DelWord(ref stSToughBoard.wCount) == -1)
      return -1;
	for (int i = 0; i < 500; i ++)
	{
		if (i >= stSToughBoard.wCount)
		  break;
		
		if (DecodeSToughBoardItem(ref oTemp, poNetData) == -1)
		  return -1;
		
		stSToughBoard.stBoard[i] = (SToughBoardItem)oTemp;
	}
	
	return 1;
  }

  /// <summary>
  /// A word count, then up to 500 SAPDPBoardItem records of role id, AP and DP.
  /// </summary>
  public static int EncodeSAPDPBoard(object pHost, NetData poNetData)
  {
    SAPDPBoard stSAPDPBoard = (SAPDPBoard)pHost;
	if (poNetData.AddWord(stSAPDPBoard.wCount) == -1)
      return -1;
	for (int i = 0; i < 500; i ++)
	{
		if (i >= stSAPDPBoard.wCount)
		  break;
		
		if (EncodeSAPDPBoardItem(stSAPDPBoard.stBoard[i], poNetData) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the count, then the AP/DP items into stBoard.
  /// </summary>
  public static int DecodeSAPDPBoard(ref object pHost, NetData poNetData)
  {
    SAPDPBoard stSAPDPBoard = new SAPDPBoard();
	pHost = stSAPDPBoard;
	
	object oTemp = new object();
	if (poNetData.DelWord(ref stSAPDPBoard.wCount) == -1)
      return -1;
	for (int i = 0; i < 500; i ++)
	{
		if (i >= stSAPDPBoard.wCount)
		  break;
		
		if (DecodeSAPDPBoardItem(ref oTemp, poNetData) == -1)
		  return -1;
		
		stSAPDPBoard.stBoard[i] = (SAPDPBoardItem)oTemp;
	}
	
	return 1;
  }

  /// <summary>
  /// Role id, wins and loses as three dwords.
  /// </summary>
  public static int EncodeSToughBoardItem(object pHost, NetData poNetData)
  {
    SToughBoardItem stSToughBoardItem = (SToughBoardItem)pHost;
	if (poNetData.AddDword(stSToughBoardItem.dwRoleId) == -1)
      return -1;
	if (poNetData.AddDword(stSToughBoardItem.dwWins) == -1)
      return -1;
	if (poNetData.AddDword(stSToughBoardItem.dwLoses) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the three dwords back in order.
  /// </summary>
  public static int DecodeSToughBoardItem(ref object pHost, NetData poNetData)
  {
    SToughBoardItem stSToughBoardItem = new SToughBoardItem();
	pHost = stSToughBoardItem;
	
	if (poNetData.DelDword(ref stSToughBoardItem.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSToughBoardItem.dwWins) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSToughBoardItem.dwLoses) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Six header dwords, then the page entries. The entry count is dwPagePlayerNum, the third header
  /// field. dwTotlePlayerNum is written but does not drive the loop. A page of 3 writes the header,
  /// then three rank infos.
  /// </summary>
  public static int EncodeGUILD_FIGHT_PLAYER_RANK_PAGE(object pHost, NetData poNetData)
  {
    GUILD_FIGHT_PLAYER_RANK_PAGE stGUILD_FIGHT_PLAYER_RANK_PAGE = (GUILD_FIGHT_PLAYER_RANK_PAGE)pHost;
	if (poNetData.AddDword(stGUILD_FIGHT_PLAYER_RANK_PAGE.dwErrCode) == -1)
      return -1;
	if (poNetData.AddDword(stGUILD_FIGHT_PLAYER_RANK_PAGE.dwTotlePlayerNum) == -1)
      return -1;
	if (poNetData.AddDword(stGUILD_FIGHT_PLAYER_RANK_PAGE.dwPagePlayerNum) == -1)
      return -1;
	if (poNetData.AddDword(stGUILD_FIGHT_PLAYER_RANK_PAGE.dwMyRank) == -1)
      return -1;
	if (poNetData.AddDword(stGUILD_FIGHT_PLAYER_RANK_PAGE.dwMyIndex) == -1)
      return -1;
	if (poNetData.AddDword(stGUILD_FIGHT_PLAYER_RANK_PAGE.dwOffset) == -1)
      return -1;
	// Writes up to 20 entries, and the decoder stops at the same bound.
	for (int i = 0; i < 20; i ++)
	{
		// Because of the int cast, a dwPagePlayerNum above int.MaxValue becomes negative and ends
		// the loop at once, so no entries are written.
		if (i >= (int)stGUILD_FIGHT_PLAYER_RANK_PAGE.dwPagePlayerNum)
		  break;
		
		if (EncodeGUILD_FIGHT_PLAYER_RANK_INFO(stGUILD_FIGHT_PLAYER_RANK_PAGE.stPage[i], poNetData) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads all six header dwords before any entry, since the entries come after dwOffset.
  /// </summary>
  public static int DecodeGUILD_FIGHT_PLAYER_RANK_PAGE(ref object pHost, NetData poNetData)
  {
    GUILD_FIGHT_PLAYER_RANK_PAGE stGUILD_FIGHT_PLAYER_RANK_PAGE = new GUILD_FIGHT_PLAYER_RANK_PAGE();
	pHost = stGUILD_FIGHT_PLAYER_RANK_PAGE;
	
	object oTemp = new object();
	if (poNetData.DelDword(ref stGUILD_FIGHT_PLAYER_RANK_PAGE.dwErrCode) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stGUILD_FIGHT_PLAYER_RANK_PAGE.dwTotlePlayerNum) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stGUILD_FIGHT_PLAYER_RANK_PAGE.dwPagePlayerNum) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stGUILD_FIGHT_PLAYER_RANK_PAGE.dwMyRank) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stGUILD_FIGHT_PLAYER_RANK_PAGE.dwMyIndex) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stGUILD_FIGHT_PLAYER_RANK_PAGE.dwOffset) == -1)
      return -1;
	for (int i = 0; i < 20; i ++)
	{
		// Uses the same int cast and cap of 20 as the encoder.
		if (i >= (int)stGUILD_FIGHT_PLAYER_RANK_PAGE.dwPagePlayerNum)
		  break;
		
		if (DecodeGUILD_FIGHT_PLAYER_RANK_INFO(ref oTemp, poNetData) == -1)
		  return -1;
		
		stGUILD_FIGHT_PLAYER_RANK_PAGE.stPage[i] = (GUILD_FIGHT_PLAYER_RANK_INFO)oTemp;
	}
	
	return 1;
  }

  /// <summary>
  /// Base info, then hire price through AddUint64, then AP and DP.
  /// </summary>
  public static int EncodeMercenaryInfo(object pHost, NetData poNetData)
  {
    MercenaryInfo stMercenaryInfo = (MercenaryInfo)pHost;
    if (EncodePlayerDisBaseInfo(stMercenaryInfo.stBaseInfo, poNetData) == -1)
      return -1;
	if (poNetData.AddUint64(stMercenaryInfo.qwHirePrice) == -1)
      return -1;
	if (poNetData.AddDword(stMercenaryInfo.dwAP) == -1)
      return -1;
	if (poNetData.AddDword(stMercenaryInfo.dwDP) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Decodes the base info first, then hire price, AP and DP.
  /// </summary>
  public static int DecodeMercenaryInfo(ref object pHost, NetData poNetData)
  {
    MercenaryInfo stMercenaryInfo = new MercenaryInfo();
	pHost = stMercenaryInfo;
	
	object oTemp = new object();
	if (DecodePlayerDisBaseInfo(ref oTemp, poNetData) == -1)
      return -1;
	stMercenaryInfo.stBaseInfo = (PlayerDisBaseInfo)oTemp;
	
	if (poNetData.DelUint64(ref stMercenaryInfo.qwHirePrice) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stMercenaryInfo.dwAP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stMercenaryInfo.dwDP) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// The length is a dword here, allowing up to 80*1024 = 81920 bytes.
  /// </summary>
  public static int EncodeSHugeBlob(object pHost, NetData poNetData)
  {
    SHugeBlob stSHugeBlob = (SHugeBlob)pHost;
	if (poNetData.AddDword(stSHugeBlob.dwLen) == -1)
      return -1;
	for (int i = 0; i <80* 1024; i ++)
	{
		// dwLen is cast to int, so in the default unchecked context a length above int.MaxValue
		// turns negative and no bytes follow.
		if (i >= (int)stSHugeBlob.dwLen)
		  break;
		
		if (poNetData.AddByte(stSHugeBlob.byBlob[i]) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the dword length, then min(length, 81920) bytes into byBlob.
  /// </summary>
  public static int DecodeSHugeBlob(ref object pHost, NetData poNetData)
  {
    SHugeBlob stSHugeBlob = new SHugeBlob();
	pHost = stSHugeBlob;
	
	if (poNetData.DelDword(ref stSHugeBlob.dwLen) == -1)
      return -1;
	for (int i = 0; i <80* 1024; i ++)
	{
		if (i >= (int)stSHugeBlob.dwLen)
		  break;
		
		if (poNetData.DelByte(ref stSHugeBlob.byBlob[i]) == -1)
		  return -1;
	}
	
	return 1;
  }

  /// <summary>
  /// A word count, then up to 500 SGoldBoardItem records of role id and gold.
  /// </summary>
  public static int EncodeSGoldBoard(object pHost, NetData poNetData)
  {
    SGoldBoard stSGoldBoard = (SGoldBoard)pHost;
	if (poNetData.AddWord(stSGoldBoard.wCount) == -1)
      return -1;
	for (int i = 0; i < 500; i ++)
	{
		if (i >= stSGoldBoard.wCount)
		  break;
		
		if (EncodeSGoldBoardItem(stSGoldBoard.stBoard[i], poNetData) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the count, then the gold board items into stBoard.
  /// </summary>
  public static int DecodeSGoldBoard(ref object pHost, NetData poNetData)
  {
    SGoldBoard stSGoldBoard = new SGoldBoard();
	pHost = stSGoldBoard;
	
	object oTemp = new object();
	if (poNetData.DelWord(ref stSGoldBoard.wCount) == -1)
      return -1;
	for (int i = 0; i < 500; i ++)
	{
		if (i >= stSGoldBoard.wCount)
		  break;
		
		if (DecodeSGoldBoardItem(ref oTemp, poNetData) == -1)
		  return -1;
		
		stSGoldBoard.stBoard[i] = (SGoldBoardItem)oTemp;
	}
	
	return 1;
  }

  /// <summary>
  /// Role id, a word level and exp. The middle field is narrower than the other two.
  /// </summary>
  public static int EncodeSLevelBoardItem(object pHost, NetData poNetData)
  {
    SLevelBoardItem stSLevelBoardItem = (SLevelBoardItem)pHost;
	if (poNetData.AddDword(stSLevelBoardItem.dwRoleId) == -1)
      return -1;
	if (poNetData.AddWord(stSLevelBoardItem.wLevel) == -1)
      return -1;
	if (poNetData.AddDword(stSLevelBoardItem.dwExp) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads role id, then level through DelWord, then exp.
  /// </summary>
  public static int DecodeSLevelBoardItem(ref object pHost, NetData poNetData)
  {
    SLevelBoardItem stSLevelBoardItem = new SLevelBoardItem();
	pHost = stSLevelBoardItem;
	
	if (poNetData.DelDword(ref stSLevelBoardItem.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stSLevelBoardItem.wLevel) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSLevelBoardItem.dwExp) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Id 31. A dword count, then up to 50 GIFT_CODE_AWARD records. A count of 2 writes the count and
  /// two item id/num/exp/glory groups.
  /// </summary>
  public static int EncodeNTF_GiftCodeAward(object pHost, NetData poNetData)
  {
    NTF_GiftCodeAward stNTF_GiftCodeAward = (NTF_GiftCodeAward)pHost;
	if (poNetData.AddDword(stNTF_GiftCodeAward.dwCount) == -1)
      return -1;
	for (int i = 0; i < 50; i ++)
	{
		// Because of the int cast, a count above int.MaxValue writes no awards.
		if (i >= (int)stNTF_GiftCodeAward.dwCount)
		  break;
		
		if (EncodeGIFT_CODE_AWARD(stNTF_GiftCodeAward.stAwards[i], poNetData) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the dword count, then decodes min(count, 50) awards into stAwards.
  /// </summary>
  public static int DecodeNTF_GiftCodeAward(ref object pHost, NetData poNetData)
  {
    NTF_GiftCodeAward stNTF_GiftCodeAward = new NTF_GiftCodeAward();
	pHost = stNTF_GiftCodeAward;
	
	object oTemp = new object();
	if (poNetData.DelDword(ref stNTF_GiftCodeAward.dwCount) == -1)
      return -1;
	for (int i = 0; i < 50; i ++)
	{
		if (i >= (int)stNTF_GiftCodeAward.dwCount)
		  break;
		
		if (DecodeGIFT_CODE_AWARD(ref oTemp, poNetData) == -1)
		  return -1;
		
		stNTF_GiftCodeAward.stAwards[i] = (GIFT_CODE_AWARD)oTemp;
	}
	
	return 1;
  }

  /// <summary>
  /// Id 27. A type byte, then role id, guild id, task id and time as dwords.
  /// </summary>
  public static int EncodeNTF_Guild(object pHost, NetData poNetData)
  {
    NTF_Guild stNTF_Guild = (NTF_Guild)pHost;
	if (poNetData.AddByte(stNTF_Guild.byType) == -1)
      return -1;
	if (poNetData.AddDword(stNTF_Guild.dwRoleId) == -1)
      return -1;
	if (poNetData.AddDword(stNTF_Guild.dwGuildId) == -1)
      return -1;
	if (poNetData.AddDword(stNTF_Guild.dwTaskId) == -1)
      return -1;
	if (poNetData.AddDword(stNTF_Guild.dwTime) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the type byte, then the four dwords in order.
  /// </summary>
  public static int DecodeNTF_Guild(ref object pHost, NetData poNetData)
  {
    NTF_Guild stNTF_Guild = new NTF_Guild();
	pHost = stNTF_Guild;
	
	if (poNetData.DelByte(ref stNTF_Guild.byType) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stNTF_Guild.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stNTF_Guild.dwGuildId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stNTF_Guild.dwTaskId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stNTF_Guild.dwTime) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Target id, do count and max do count, an exchanged byte, then award item id and count.
  /// DailyTargetPkg writes up to 32 of these.
  /// </summary>
  public static int EncodeDailyTargetInfo(object pHost, NetData poNetData)
  {
    DailyTargetInfo stDailyTargetInfo = (DailyTargetInfo)pHost;
	if (poNetData.AddDword(stDailyTargetInfo.dwTargetId) == -1)
      return -1;
	if (poNetData.AddDword(stDailyTargetInfo.dwDoCount) == -1)
      return -1;
	if (poNetData.AddDword(stDailyTargetInfo.dwMaxDoCount) == -1)
      return -1;
	if (poNetData.AddByte(stDailyTargetInfo.byExchanged) == -1)
      return -1;
	if (poNetData.AddDword(stDailyTargetInfo.dwAwardItemId) == -1)
      return -1;
	if (poNetData.AddDword(stDailyTargetInfo.dwAwardItemCount) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the six fields in the encoder's order, using DelByte for byExchanged.
  /// </summary>
  public static int DecodeDailyTargetInfo(ref object pHost, NetData poNetData)
  {
    DailyTargetInfo stDailyTargetInfo = new DailyTargetInfo();
	pHost = stDailyTargetInfo;
	
	if (poNetData.DelDword(ref stDailyTargetInfo.dwTargetId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stDailyTargetInfo.dwDoCount) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stDailyTargetInfo.dwMaxDoCount) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stDailyTargetInfo.byExchanged) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stDailyTargetInfo.dwAwardItemId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stDailyTargetInfo.dwAwardItemCount) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Role id, then dwContinueWins, as two dwords. SHeroBoard lists these.
  /// </summary>
  public static int EncodeSHeroBoardItem(object pHost, NetData poNetData)
  {
    SHeroBoardItem stSHeroBoardItem = (SHeroBoardItem)pHost;
	if (poNetData.AddDword(stSHeroBoardItem.dwRoleId) == -1)
      return -1;
	if (poNetData.AddDword(stSHeroBoardItem.dwContinueWins) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads role id, then dwContinueWins.
  /// </summary>
  public static int DecodeSHeroBoardItem(ref object pHost, NetData poNetData)
  {
    SHeroBoardItem stSHeroBoardItem = new SHeroBoardItem();
	pHost = stSHeroBoardItem;
	
	if (poNetData.DelDword(ref stSHeroBoardItem.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSHeroBoardItem.dwContinueWins) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Place id, role id, left seconds, buff type and buff parameter as five dwords.
  /// </summary>
  public static int EncodeSNATCH_PLACE_INFO(object pHost, NetData poNetData)
  {
    SNATCH_PLACE_INFO stSNATCH_PLACE_INFO = (SNATCH_PLACE_INFO)pHost;
	if (poNetData.AddDword(stSNATCH_PLACE_INFO.dwPlaceId) == -1)
      return -1;
	if (poNetData.AddDword(stSNATCH_PLACE_INFO.dwRoleId) == -1)
      return -1;
	if (poNetData.AddDword(stSNATCH_PLACE_INFO.dwLeftSeconds) == -1)
      return -1;
	if (poNetData.AddDword(stSNATCH_PLACE_INFO.dwBuffType) == -1)
      return -1;
	if (poNetData.AddDword(stSNATCH_PLACE_INFO.dwBuffParam) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the five dwords back in order.
  /// </summary>
  public static int DecodeSNATCH_PLACE_INFO(ref object pHost, NetData poNetData)
  {
    SNATCH_PLACE_INFO stSNATCH_PLACE_INFO = new SNATCH_PLACE_INFO();
	pHost = stSNATCH_PLACE_INFO;
	
	if (poNetData.DelDword(ref stSNATCH_PLACE_INFO.dwPlaceId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSNATCH_PLACE_INFO.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSNATCH_PLACE_INFO.dwLeftSeconds) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSNATCH_PLACE_INFO.dwBuffType) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSNATCH_PLACE_INFO.dwBuffParam) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Id 7. A word count, then up to 1024 ItemInfo records of item id and two amounts.
  /// </summary>
  public static int EncodeItemsPkg(object pHost, NetData poNetData)
  {
    ItemsPkg stItemsPkg = (ItemsPkg)pHost;
	if (poNetData.AddWord(stItemsPkg.wCount) == -1)
      return -1;
	for (int i = 0; i < 1024; i ++)
	{
		if (i >= stItemsPkg.wCount)
		  break;
		
		if (EncodeItemInfo(stItemsPkg.stItems[i], poNetData) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the count, then min(wCount, 1024) items into stItems.
  /// </summary>
  public static int DecodeItemsPkg(ref object pHost, NetData poNetData)
  {
    ItemsPkg stItemsPkg = new ItemsPkg();
	pHost = stItemsPkg;
	
	object oTemp = new object();
	if (poNetData.DelWord(ref stItemsPkg.wCount) == -1)
      return -1;
	for (int i = 0; i < 1024; i ++)
	{
		if (i >= stItemsPkg.wCount)
		  break;
		
		if (DecodeItemInfo(ref oTemp, poNetData) == -1)
		  return -1;
		
		stItemsPkg.stItems[i] = (ItemInfo)oTemp;
	}
	
	return 1;
  }

  /// <summary>
  /// Id 29. Role id, level, award item id and award item count, all as dwords.
  /// </summary>
  public static int EncodeNTF_RecommandAward(object pHost, NetData poNetData)
  {
    NTF_RecommandAward stNTF_RecommandAward = (NTF_RecommandAward)pHost;
	if (poNetData.AddDword(stNTF_RecommandAward.dwRoleId) == -1)
      return -1;
	if (poNetData.AddDword(stNTF_RecommandAward.dwLevel) == -1)
      return -1;
	if (poNetData.AddDword(stNTF_RecommandAward.dwAwardItemId) == -1)
      return -1;
	if (poNetData.AddDword(stNTF_RecommandAward.dwAwardItemCount) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the four dwords back in order.
  /// </summary>
  public static int DecodeNTF_RecommandAward(ref object pHost, NetData poNetData)
  {
    NTF_RecommandAward stNTF_RecommandAward = new NTF_RecommandAward();
	pHost = stNTF_RecommandAward;
	
	if (poNetData.DelDword(ref stNTF_RecommandAward.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stNTF_RecommandAward.dwLevel) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stNTF_RecommandAward.dwAwardItemId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stNTF_RecommandAward.dwAwardItemCount) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Glory got, four byte fields for attacker and attackee critical and miss, and a sequence count
  /// byte. Then up to 16 SSkillSequence records follow, each with its own nested node list.
  /// </summary>
  public static int EncodeSFightProcedure(object pHost, NetData poNetData)
  {
    SFightProcedure stSFightProcedure = (SFightProcedure)pHost;
	if (poNetData.AddDword(stSFightProcedure.dwGloryGot) == -1)
      return -1;
	if (poNetData.AddByte(stSFightProcedure.byAttackerCritical) == -1)
      return -1;
	if (poNetData.AddByte(stSFightProcedure.byAttackerMiss) == -1)
      return -1;
	if (poNetData.AddByte(stSFightProcedure.byAttackeeCritical) == -1)
      return -1;
	if (poNetData.AddByte(stSFightProcedure.byAttackeeMiss) == -1)
      return -1;
	if (poNetData.AddByte(stSFightProcedure.bySequenceCount) == -1)
      return -1;
	// 16 caps the sequences. Each sequence carries its own node count, so the total size depends
	// on every nested byCount.
	for (int i = 0; i < 16; i ++)
	{
		if (i >= stSFightProcedure.bySequenceCount)
		  break;
		
		if (EncodeSSkillSequence(stSFightProcedure.stSequence[i], poNetData) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the header, then each SSkillSequence, which in turn reads its role id, count and nodes.
  /// </summary>
  public static int DecodeSFightProcedure(ref object pHost, NetData poNetData)
  {
    SFightProcedure stSFightProcedure = new SFightProcedure();
	pHost = stSFightProcedure;
	
	object oTemp = new object();
	if (poNetData.DelDword(ref stSFightProcedure.dwGloryGot) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stSFightProcedure.byAttackerCritical) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stSFightProcedure.byAttackerMiss) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stSFightProcedure.byAttackeeCritical) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stSFightProcedure.byAttackeeMiss) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stSFightProcedure.bySequenceCount) == -1)
      return -1;
	for (int i = 0; i < 16; i ++)
	{
		if (i >= stSFightProcedure.bySequenceCount)
		  break;
		
		// DecodeSSkillSequence consumes a whole sequence, nodes included, before the next
		// iteration starts.
		if (DecodeSSkillSequence(ref oTemp, poNetData) == -1)
		  return -1;
		
		stSFightProcedure.stSequence[i] = (SSkillSequence)oTemp;
	}
	
	return 1;
  }

  /// <summary>
  /// Id 32. Carries a single string, written with the argument 512.
  /// </summary>
  public static int EncodeNTF_System(object pHost, NetData poNetData)
  {
    NTF_System stNTF_System = (NTF_System)pHost;
	if (poNetData.AddString(stNTF_System.szMsg, 512) == -1)
	  return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the one string with the same 512.
  /// </summary>
  public static int DecodeNTF_System(ref object pHost, NetData poNetData)
  {
    NTF_System stNTF_System = new NTF_System();
	pHost = stNTF_System;
	
	if (poNetData.DelString(ref stNTF_System.szMsg, 512) == -1)
	  return -1;
	
	return 1;
  }

  /// <summary>
  /// Role id, then skill id, as two dwords, forming one node of an SSkillSequence.
  /// </summary>
  public static int EncodeSSkillSequenceNode(object pHost, NetData poNetData)
  {
    SSkillSequenceNode stSSkillSequenceNode = (SSkillSequenceNode)pHost;
	if (poNetData.AddDword(stSSkillSequenceNode.dwRoleId) == -1)
      return -1;
	if (poNetData.AddDword(stSSkillSequenceNode.dwSkillId) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads role id, then skill id.
  /// </summary>
  public static int DecodeSSkillSequenceNode(ref object pHost, NetData poNetData)
  {
    SSkillSequenceNode stSSkillSequenceNode = new SSkillSequenceNode();
	pHost = stSSkillSequenceNode;
	
	if (poNetData.DelDword(ref stSSkillSequenceNode.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSSkillSequenceNode.dwSkillId) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// A large flat record with two counted arrays in the middle. After the daily wanted counters
  /// come byMercenaryCount and that many mercenary ids, then bySkillsCount and that many SkillInfo
  /// records, then three trailing dwords. Each array sits between fixed fields, so the trailing
  /// fields line up only if each count matches the entries written.
  /// </summary>
  public static int EncodeQUERY_PLAYER_INFO(object pHost, NetData poNetData)
  {
    QUERY_PLAYER_INFO stQUERY_PLAYER_INFO = (QUERY_PLAYER_INFO)pHost;
	if (poNetData.AddDword(stQUERY_PLAYER_INFO.dwRoleId) == -1)
      return -1;
	if (poNetData.AddString(stQUERY_PLAYER_INFO.szName, 32) == -1)
	  return -1;
	if (poNetData.AddString(stQUERY_PLAYER_INFO.szImage, 256) == -1)
	  return -1;
	if (poNetData.AddWord(stQUERY_PLAYER_INFO.wLevel) == -1)
      return -1;
	if (poNetData.AddByte(stQUERY_PLAYER_INFO.byGender) == -1)
      return -1;
	if (poNetData.AddByte(stQUERY_PLAYER_INFO.byRace) == -1)
      return -1;
	if (poNetData.AddDword(stQUERY_PLAYER_INFO.dwMaxHP) == -1)
      return -1;
	if (poNetData.AddDword(stQUERY_PLAYER_INFO.dwMaxEP) == -1)
      return -1;
	if (poNetData.AddDword(stQUERY_PLAYER_INFO.dwMaxSP) == -1)
      return -1;
	if (poNetData.AddDword(stQUERY_PLAYER_INFO.dwForce) == -1)
      return -1;
	if (poNetData.AddUint64(stQUERY_PLAYER_INFO.qwGold) == -1)
      return -1;
	if (poNetData.AddDword(stQUERY_PLAYER_INFO.dwPropAP) == -1)
      return -1;
	if (poNetData.AddDword(stQUERY_PLAYER_INFO.dwPropDP) == -1)
      return -1;
	if (poNetData.AddDword(stQUERY_PLAYER_INFO.dwEquipAP) == -1)
      return -1;
	if (poNetData.AddDword(stQUERY_PLAYER_INFO.dwEquipDP) == -1)
      return -1;
	if (poNetData.AddDword(stQUERY_PLAYER_INFO.dwMercenaryAP) == -1)
      return -1;
	if (poNetData.AddDword(stQUERY_PLAYER_INFO.dwMercenaryDP) == -1)
      return -1;
	if (poNetData.AddDword(stQUERY_PLAYER_INFO.dwHP) == -1)
      return -1;
	if (poNetData.AddUint64(stQUERY_PLAYER_INFO.qwHirePrice) == -1)
      return -1;
	if (poNetData.AddDword(stQUERY_PLAYER_INFO.dwHireTimeStamp) == -1)
      return -1;
	if (poNetData.AddDword(stQUERY_PLAYER_INFO.dwMasterId) == -1)
      return -1;
	if (poNetData.AddWord(stQUERY_PLAYER_INFO.wSkillAPRate) == -1)
      return -1;
	if (poNetData.AddWord(stQUERY_PLAYER_INFO.wSkillDPRate) == -1)
      return -1;
	if (poNetData.AddWord(stQUERY_PLAYER_INFO.wSkillAntiAPRate) == -1)
      return -1;
	if (poNetData.AddWord(stQUERY_PLAYER_INFO.wSkillAntiDPRate) == -1)
      return -1;
	if (poNetData.AddDword(stQUERY_PLAYER_INFO.dwGuildId) == -1)
      return -1;
	if (poNetData.AddDword(stQUERY_PLAYER_INFO.dwWin) == -1)
      return -1;
	if (poNetData.AddDword(stQUERY_PLAYER_INFO.dwLose) == -1)
      return -1;
	if (poNetData.AddDword(stQUERY_PLAYER_INFO.dwNextDailyResetTime) == -1)
      return -1;
	if (poNetData.AddByte(stQUERY_PLAYER_INFO.byDailyIssueWantedCount) == -1)
      return -1;
	if (poNetData.AddByte(stQUERY_PLAYER_INFO.byDailyBeWantedCount) == -1)
      return -1;
	// The mercenary count is written just before its ids, and the loop writes min(count, 100)
	// dwords.
	if (poNetData.AddByte(stQUERY_PLAYER_INFO.byMercenaryCount) == -1)
      return -1;
	for (int i = 0; i < 100; i ++)
	{
		if (i >= stQUERY_PLAYER_INFO.byMercenaryCount)
		  break;
		
		if (poNetData.AddDword(stQUERY_PLAYER_INFO.dwMercenaryInfo[i]) == -1)
		  return -1;
	}
	// The skills count follows the last mercenary id, so the decoder can find it only after
	// reading every mercenary id.
	if (poNetData.AddByte(stQUERY_PLAYER_INFO.bySkillsCount) == -1)
      return -1;
	for (int i = 0; i < 255; i ++)
	{
		if (i >= stQUERY_PLAYER_INFO.bySkillsCount)
		  break;
		
		if (EncodeSkillInfo(stQUERY_PLAYER_INFO.stSkillsInfo[i], poNetData) == -1)
		  return -1;
	}
	// These three dwords come after the variable-length skill list, so their position depends on
	// both counts.
	if (poNetData.AddDword(stQUERY_PLAYER_INFO.dwDailyGlory) == -1)
      return -1;
	if (poNetData.AddDword(stQUERY_PLAYER_INFO.dwRecommanderId) == -1)
      return -1;
	if (poNetData.AddDword(stQUERY_PLAYER_INFO.dwRecommandCount) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the fixed fields, then the mercenary ids, then the skill records, then the three
  /// trailing dwords, in the encoder's order.
  /// </summary>
  public static int DecodeQUERY_PLAYER_INFO(ref object pHost, NetData poNetData)
  {
    QUERY_PLAYER_INFO stQUERY_PLAYER_INFO = new QUERY_PLAYER_INFO();
	pHost = stQUERY_PLAYER_INFO;
	
	object oTemp = new object();
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelString(ref stQUERY_PLAYER_INFO.szName, 32) == -1)
	  return -1;
	
	if (poNetData.DelString(ref stQUERY_PLAYER_INFO.szImage, 256) == -1)
	  return -1;
	
	if (poNetData.DelWord(ref stQUERY_PLAYER_INFO.wLevel) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stQUERY_PLAYER_INFO.byGender) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stQUERY_PLAYER_INFO.byRace) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO.dwMaxHP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO.dwMaxEP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO.dwMaxSP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO.dwForce) == -1)
      return -1;
	
	if (poNetData.DelUint64(ref stQUERY_PLAYER_INFO.qwGold) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO.dwPropAP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO.dwPropDP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO.dwEquipAP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO.dwEquipDP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO.dwMercenaryAP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO.dwMercenaryDP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO.dwHP) == -1)
      return -1;
	
	if (poNetData.DelUint64(ref stQUERY_PLAYER_INFO.qwHirePrice) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO.dwHireTimeStamp) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO.dwMasterId) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stQUERY_PLAYER_INFO.wSkillAPRate) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stQUERY_PLAYER_INFO.wSkillDPRate) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stQUERY_PLAYER_INFO.wSkillAntiAPRate) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stQUERY_PLAYER_INFO.wSkillAntiDPRate) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO.dwGuildId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO.dwWin) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO.dwLose) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO.dwNextDailyResetTime) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stQUERY_PLAYER_INFO.byDailyIssueWantedCount) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stQUERY_PLAYER_INFO.byDailyBeWantedCount) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stQUERY_PLAYER_INFO.byMercenaryCount) == -1)
      return -1;
	for (int i = 0; i < 100; i ++)
	{
		if (i >= stQUERY_PLAYER_INFO.byMercenaryCount)
		  break;
		
		if (poNetData.DelDword(ref stQUERY_PLAYER_INFO.dwMercenaryInfo[i]) == -1)
		  return -1;
	}
	
	// The skill count is read only after all mercenary ids, matching where the encoder put it.
	if (poNetData.DelByte(ref stQUERY_PLAYER_INFO.bySkillsCount) == -1)
      return -1;
	for (int i = 0; i < 255; i ++)
	{
		if (i >= stQUERY_PLAYER_INFO.bySkillsCount)
		  break;
		
		if (DecodeSkillInfo(ref oTemp, poNetData) == -1)
		  return -1;
		
		stQUERY_PLAYER_INFO.stSkillsInfo[i] = (SkillInfo)oTemp;
	}
	
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO.dwDailyGlory) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO.dwRecommanderId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stQUERY_PLAYER_INFO.dwRecommandCount) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// A byte length, then up to 256 raw bytes.
  /// </summary>
  public static int EncodeSTinyBlob(object pHost, NetData poNetData)
  {
    STinyBlob stSTinyBlob = (STinyBlob)pHost;
	if (poNetData.AddByte(stSTinyBlob.byLen) == -1)
      return -1;
	// Stops at min(byLen, 256), and the decoder loops to the same bound.
	for (int i = 0; i < 256; i ++)
	{
		if (i >= stSTinyBlob.byLen)
		  break;
		
		if (poNetData.AddByte(stSTinyBlob.byBlob[i]) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the length byte, then that many bytes into byBlob.
  /// </summary>
  public static int DecodeSTinyBlob(ref object pHost, NetData poNetData)
  {
    STinyBlob stSTinyBlob = new STinyBlob();
	pHost = stSTinyBlob;
	
	if (poNetData.DelByte(ref stSTinyBlob.byLen) == -1)
      return -1;
	for (int i = 0; i < 256; i ++)
	{
		if (i >= stSTinyBlob.byLen)
		  break;
		
		if (poNetData.DelByte(ref stSTinyBlob.byBlob[i]) == -1)
		  return -1;
	}
	
	return 1;
  }

  /// <summary>
  /// Role id, then dwTransId, as two dwords. OnlineRecover lists these.
  /// </summary>
  public static int EncodeSPlayerInfo(object pHost, NetData poNetData)
  {
    SPlayerInfo stSPlayerInfo = (SPlayerInfo)pHost;
	if (poNetData.AddDword(stSPlayerInfo.dwRoleId) == -1)
      return -1;
	if (poNetData.AddDword(stSPlayerInfo.dwTransId) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads role id, then dwTransId.
  /// </summary>
  public static int DecodeSPlayerInfo(ref object pHost, NetData poNetData)
  {
    SPlayerInfo stSPlayerInfo = new SPlayerInfo();
	pHost = stSPlayerInfo;
	
	if (poNetData.DelDword(ref stSPlayerInfo.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSPlayerInfo.dwTransId) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Role id, a name passed 32, level, then gender, race and byIMAGE bytes, an image string passed
  /// 256, guild id, and a guild name passed 32. SPlayerBaseInfo, PKLIST_PLAYER_INFO, MercenaryInfo,
  /// WANTED_PLAYER_INFO, OsPlayerInfo, ChatMsg, ArenaInfo and NTF_Arena all embed this record, so
  /// any change here shifts all of their layouts.
  /// </summary>
  public static int EncodePlayerDisBaseInfo(object pHost, NetData poNetData)
  {
    PlayerDisBaseInfo stPlayerDisBaseInfo = (PlayerDisBaseInfo)pHost;
	if (poNetData.AddDword(stPlayerDisBaseInfo.dwRoleId) == -1)
      return -1;
	// Each of the three AddString arguments in this record is repeated in the decoder at the same
	// position.
	if (poNetData.AddString(stPlayerDisBaseInfo.szName, 32) == -1)
	  return -1;
	if (poNetData.AddWord(stPlayerDisBaseInfo.wLevel) == -1)
      return -1;
	if (poNetData.AddByte(stPlayerDisBaseInfo.byGender) == -1)
      return -1;
	if (poNetData.AddByte(stPlayerDisBaseInfo.byRace) == -1)
      return -1;
	if (poNetData.AddByte(stPlayerDisBaseInfo.byIMAGE) == -1)
      return -1;
	if (poNetData.AddString(stPlayerDisBaseInfo.szImage, 256) == -1)
	  return -1;
	if (poNetData.AddDword(stPlayerDisBaseInfo.dwGuildId) == -1)
      return -1;
	if (poNetData.AddString(stPlayerDisBaseInfo.szGuildName, 32) == -1)
	  return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the fields back in encoder order, with the three strings using the same 32, 256 and 32.
  /// </summary>
  public static int DecodePlayerDisBaseInfo(ref object pHost, NetData poNetData)
  {
    PlayerDisBaseInfo stPlayerDisBaseInfo = new PlayerDisBaseInfo();
	pHost = stPlayerDisBaseInfo;
	
	if (poNetData.DelDword(ref stPlayerDisBaseInfo.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelString(ref stPlayerDisBaseInfo.szName, 32) == -1)
	  return -1;
	
	if (poNetData.DelWord(ref stPlayerDisBaseInfo.wLevel) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stPlayerDisBaseInfo.byGender) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stPlayerDisBaseInfo.byRace) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stPlayerDisBaseInfo.byIMAGE) == -1)
      return -1;
	
	if (poNetData.DelString(ref stPlayerDisBaseInfo.szImage, 256) == -1)
	  return -1;
	
	if (poNetData.DelDword(ref stPlayerDisBaseInfo.dwGuildId) == -1)
      return -1;
	
	if (poNetData.DelString(ref stPlayerDisBaseInfo.szGuildName, 32) == -1)
	  return -1;
	
	return 1;
  }

  /// <summary>
  /// Rank, role id, guild id, level, credit and blessing ratio as six dwords. Rank comes first
  /// here, unlike in GUILD_FIGHT_PLAYER_RANK_INFO.
  /// </summary>
  public static int EncodeGUILD_WAR_PLAYER_RANK_INFO(object pHost, NetData poNetData)
  {
    GUILD_WAR_PLAYER_RANK_INFO stGUILD_WAR_PLAYER_RANK_INFO = (GUILD_WAR_PLAYER_RANK_INFO)pHost;
	if (poNetData.AddDword(stGUILD_WAR_PLAYER_RANK_INFO.dwRank) == -1)
      return -1;
	if (poNetData.AddDword(stGUILD_WAR_PLAYER_RANK_INFO.dwRoleID) == -1)
      return -1;
	if (poNetData.AddDword(stGUILD_WAR_PLAYER_RANK_INFO.dwGuildID) == -1)
      return -1;
	if (poNetData.AddDword(stGUILD_WAR_PLAYER_RANK_INFO.dwLevel) == -1)
      return -1;
	if (poNetData.AddDword(stGUILD_WAR_PLAYER_RANK_INFO.dwCredit) == -1)
      return -1;
	if (poNetData.AddDword(stGUILD_WAR_PLAYER_RANK_INFO.dwBlessingRatio) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the six dwords back in the same order.
  /// </summary>
  public static int DecodeGUILD_WAR_PLAYER_RANK_INFO(ref object pHost, NetData poNetData)
  {
    GUILD_WAR_PLAYER_RANK_INFO stGUILD_WAR_PLAYER_RANK_INFO = new GUILD_WAR_PLAYER_RANK_INFO();
	pHost = stGUILD_WAR_PLAYER_RANK_INFO;
	
	if (poNetData.DelDword(ref stGUILD_WAR_PLAYER_RANK_INFO.dwRank) == -1)
      return -1;
	if (poNetData.DelDword(ref stGUILD_WAR_PLAYER_RANK_INFO.dwRoleID) == -1)
      return -1;
	if (poNetData.DelDword(ref stGUILD_WAR_PLAYER_RANK_INFO.dwGuildID) == -1)
      return -1;
	if (poNetData.DelDword(ref stGUILD_WAR_PLAYER_RANK_INFO.dwLevel) == -1)
      return -1;
	if (poNetData.DelDword(ref stGUILD_WAR_PLAYER_RANK_INFO.dwCredit) == -1)
      return -1;
	if (poNetData.DelDword(ref stGUILD_WAR_PLAYER_RANK_INFO.dwBlessingRatio) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Id 30. A single role id dword.
  /// </summary>
  public static int EncodeNTF_SetAsRecommander(object pHost, NetData poNetData)
  {
    NTF_SetAsRecommander stNTF_SetAsRecommander = (NTF_SetAsRecommander)pHost;
	if (poNetData.AddDword(stNTF_SetAsRecommander.dwRoleId) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the one dword into a new record.
  /// </summary>
  public static int DecodeNTF_SetAsRecommander(ref object pHost, NetData poNetData)
  {
    NTF_SetAsRecommander stNTF_SetAsRecommander = new NTF_SetAsRecommander();
	pHost = stNTF_SetAsRecommander;
	
	if (poNetData.DelDword(ref stNTF_SetAsRecommander.dwRoleId) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Id 26. The record is only a ChatMsg held in the field stMSg, so the output is that message's
  /// fields.
  /// </summary>
  public static int EncodeNTF_Chat(object pHost, NetData poNetData)
  {
    NTF_Chat stNTF_Chat = (NTF_Chat)pHost;
    if (EncodeChatMsg(stNTF_Chat.stMSg, poNetData) == -1)
      return -1;
    
    return poNetData.GetDataLen();
  }

  /// <summary>
  /// Publishes the new notification, then stores the decoded ChatMsg in stMSg.
  /// </summary>
  public static int DecodeNTF_Chat(ref object pHost, NetData poNetData)
  {
    NTF_Chat stNTF_Chat = new NTF_Chat();
    pHost = stNTF_Chat;
    
    object oTemp = new object();
    if (DecodeChatMsg(ref oTemp, poNetData) == -1)
      return -1;
    stNTF_Chat.stMSg = (ChatMsg)oTemp;
    
    return 1;
  }

  /// <summary>
  /// A word count, then up to 500 SWorldBossBoardItem records.
  /// </summary>
  public static int EncodeSWorldBossBoard(object pHost, NetData poNetData)
  {
    SWorldBossBoard stSWorldBossBoard = (SWorldBossBoard)pHost;
	if (poNetData.AddWord(stSWorldBossBoard.wCount) == -1)
      return -1;
	for (int i = 0; i < 500; i ++)
	{
		if (i >= stSWorldBossBoard.wCount)
		  break;
		
		if (EncodeSWorldBossBoardItem(stSWorldBossBoard.stBoard[i], poNetData) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the count, then the boss board items into stBoard.
  /// </summary>
  public static int DecodeSWorldBossBoard(ref object pHost, NetData poNetData)
  {
    SWorldBossBoard stSWorldBossBoard = new SWorldBossBoard();
	pHost = stSWorldBossBoard;
	
	object oTemp = new object();
	if (poNetData.DelWord(ref stSWorldBossBoard.wCount) == -1)
      return -1;
	for (int i = 0; i < 500; i ++)
	{
		if (i >= stSWorldBossBoard.wCount)
		  break;
		
		if (DecodeSWorldBossBoardItem(ref oTemp, poNetData) == -1)
		  return -1;
		
		stSWorldBossBoard.stBoard[i] = (SWorldBossBoardItem)oTemp;
	}
	
	return 1;
  }

  /// <summary>
  /// A dword count, then up to 255 PropChangeCmd records. A count of 2 writes the count and two
  /// type/prop id/value groups.
  /// </summary>
  public static int EncodePropChangePkg(object pHost, NetData poNetData)
  {
    PropChangePkg stPropChangePkg = (PropChangePkg)pHost;
	if (poNetData.AddDword(stPropChangePkg.dwCount) == -1)
      return -1;
	for (int i = 0; i < 255; i ++)
	{
		// Because of the int cast, a count above int.MaxValue writes no commands.
		if (i >= (int)stPropChangePkg.dwCount)
		  break;
		
		if (EncodePropChangeCmd(stPropChangePkg.stCmd[i], poNetData) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the dword count, then min(count, 255) commands into stCmd.
  /// </summary>
  public static int DecodePropChangePkg(ref object pHost, NetData poNetData)
  {
    PropChangePkg stPropChangePkg = new PropChangePkg();
	pHost = stPropChangePkg;
	
	object oTemp = new object();
	if (poNetData.DelDword(ref stPropChangePkg.dwCount) == -1)
      return -1;
	for (int i = 0; i < 255; i ++)
	{
		if (i >= (int)stPropChangePkg.dwCount)
		  break;
		
		if (DecodePropChangeCmd(ref oTemp, poNetData) == -1)
		  return -1;
		
		stPropChangePkg.stCmd[i] = (PropChangeCmd)oTemp;
	}
	
	return 1;
  }

  /// <summary>
  /// Role id, time, stage and damage as four dwords.
  /// </summary>
  public static int EncodeSWorldBossLog(object pHost, NetData poNetData)
  {
    SWorldBossLog stSWorldBossLog = (SWorldBossLog)pHost;
	if (poNetData.AddDword(stSWorldBossLog.dwRoleId) == -1)
      return -1;
	if (poNetData.AddDword(stSWorldBossLog.dwTime) == -1)
      return -1;
	if (poNetData.AddDword(stSWorldBossLog.dwStage) == -1)
      return -1;
	if (poNetData.AddDword(stSWorldBossLog.dwDamage) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the four dwords back in order.
  /// </summary>
  public static int DecodeSWorldBossLog(ref object pHost, NetData poNetData)
  {
    SWorldBossLog stSWorldBossLog = new SWorldBossLog();
	pHost = stSWorldBossLog;
	
	if (poNetData.DelDword(ref stSWorldBossLog.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSWorldBossLog.dwTime) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSWorldBossLog.dwStage) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSWorldBossLog.dwDamage) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// A word count, then up to 1000 SGuildMemberInfo records. PkgGuildMemberInfo (id 12) wraps this
  /// record.
  /// </summary>
  public static int EncodeSDBGuildMemberInfo(object pHost, NetData poNetData)
  {
    SDBGuildMemberInfo stSDBGuildMemberInfo = (SDBGuildMemberInfo)pHost;
	if (poNetData.AddWord(stSDBGuildMemberInfo.wCount) == -1)
      return -1;
	for (int i = 0; i < 1000; i ++)
	{
		if (i >= stSDBGuildMemberInfo.wCount)
		  break;
		
		if (EncodeSGuildMemberInfo(stSDBGuildMemberInfo.stMembers[i], poNetData) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the count, then min(wCount, 1000) members into stMembers.
  /// </summary>
  public static int DecodeSDBGuildMemberInfo(ref object pHost, NetData poNetData)
  {
    SDBGuildMemberInfo stSDBGuildMemberInfo = new SDBGuildMemberInfo();
	pHost = stSDBGuildMemberInfo;
	
	object oTemp = new object();
	if (poNetData.DelWord(ref stSDBGuildMemberInfo.wCount) == -1)
      return -1;
	for (int i = 0; i < 1000; i ++)
	{
		if (i >= stSDBGuildMemberInfo.wCount)
		  break;
		
		if (DecodeSGuildMemberInfo(ref oTemp, poNetData) == -1)
		  return -1;
		
		stSDBGuildMemberInfo.stMembers[i] = (SGuildMemberInfo)oTemp;
	}
	
	return 1;
  }

  /// <summary>
  /// Unlocked and state bytes, an equip id dword, a num byte and an end time dword. RoleProp holds
  /// four of these.
  /// </summary>
  public static int EncodeEquipBuildState(object pHost, NetData poNetData)
  {
    EquipBuildState stEquipBuildState = (EquipBuildState)pHost;
	if (poNetData.AddByte(stEquipBuildState.byUnlocked) == -1)
      return -1;
	if (poNetData.AddByte(stEquipBuildState.byState) == -1)
      return -1;
	if (poNetData.AddDword(stEquipBuildState.dwEquipId) == -1)
      return -1;
	if (poNetData.AddByte(stEquipBuildState.byNum) == -1)
      return -1;
	if (poNetData.AddDword(stEquipBuildState.dwEndTime) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the five fields back with the encoder's byte or dword width at each position.
  /// </summary>
  public static int DecodeEquipBuildState(ref object pHost, NetData poNetData)
  {
    EquipBuildState stEquipBuildState = new EquipBuildState();
	pHost = stEquipBuildState;
	
	if (poNetData.DelByte(ref stEquipBuildState.byUnlocked) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stEquipBuildState.byState) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stEquipBuildState.dwEquipId) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stEquipBuildState.byNum) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stEquipBuildState.dwEndTime) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// The count is written with AddInt, followed by up to 30000 SPlayerInfo pairs.
  /// </summary>
  public static int EncodeOnlineRecover(object pHost, NetData poNetData)
  {
    OnlineRecover stOnlineRecover = (OnlineRecover)pHost;
	if (poNetData.AddInt(stOnlineRecover.nCount) == -1)
      return -1;
	for (int i = 0; i < 30000; i ++)
	{
		// nCount is compared without a cast, so a negative count ends the loop at i = 0 and
		// nothing follows the count.
		if (i >= stOnlineRecover.nCount)
		  break;
		
		if (EncodeSPlayerInfo(stOnlineRecover.stPlayerInfo[i], poNetData) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the count, then min(nCount, 30000) SPlayerInfo records into stPlayerInfo.
  /// </summary>
  public static int DecodeOnlineRecover(ref object pHost, NetData poNetData)
  {
    OnlineRecover stOnlineRecover = new OnlineRecover();
	pHost = stOnlineRecover;
	
	object oTemp = new object();
	if (poNetData.DelInt(ref stOnlineRecover.nCount) == -1)
      return -1;
	for (int i = 0; i < 30000; i ++)
	{
		if (i >= stOnlineRecover.nCount)
		  break;
		
		if (DecodeSPlayerInfo(ref oTemp, poNetData) == -1)
		  return -1;
		
		stOnlineRecover.stPlayerInfo[i] = (SPlayerInfo)oTemp;
	}
	
	return 1;
  }

  /// <summary>
  /// A word count, then up to 500 SHeroBoardItem records.
  /// </summary>
  public static int EncodeSHeroBoard(object pHost, NetData poNetData)
  {
    SHeroBoard stSHeroBoard = (SHeroBoard)pHost;
	if (poNetData.AddWord(stSHeroBoard.wCount) == -1)
      return -1;
	for (int i = 0; i < 500; i ++)
	{
		if (i >= stSHeroBoard.wCount)
		  break;
		
		if (EncodeSHeroBoardItem(stSHeroBoard.stBoard[i], poNetData) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the count, then the hero board items into stBoard.
  /// </summary>
  public static int DecodeSHeroBoard(ref object pHost, NetData poNetData)
  {
    SHeroBoard stSHeroBoard = new SHeroBoard();
	pHost = stSHeroBoard;
	
	object oTemp = new object();
	if (poNetData.DelWord(ref stSHeroBoard.wCount) == -1)
      return -1;
	for (int i = 0; i < 500; i ++)
	{
		if (i >= stSHeroBoard.wCount)
		  break;
		
		if (DecodeSHeroBoardItem(ref oTemp, poNetData) == -1)
		  return -1;
		
		stSHeroBoard.stBoard[i] = (SHeroBoardItem)oTemp;
	}
	
	return 1;
  }

  /// <summary>
  /// Role id, guild id, action type, value and log time as five dwords.
  /// </summary>
  public static int EncodeGUILD_WAR_LOG_INFO(object pHost, NetData poNetData)
  {
    GUILD_WAR_LOG_INFO stGUILD_WAR_LOG_INFO = (GUILD_WAR_LOG_INFO)pHost;
	if (poNetData.AddDword(stGUILD_WAR_LOG_INFO.dwRoleID) == -1)
      return -1;
	if (poNetData.AddDword(stGUILD_WAR_LOG_INFO.dwGuildID) == -1)
      return -1;
	if (poNetData.AddDword(stGUILD_WAR_LOG_INFO.dwActionType) == -1)
      return -1;
	if (poNetData.AddDword(stGUILD_WAR_LOG_INFO.dwValue) == -1)
      return -1;
	if (poNetData.AddDword(stGUILD_WAR_LOG_INFO.dwLogTime) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the five dwords back in order.
  /// </summary>
  public static int DecodeGUILD_WAR_LOG_INFO(ref object pHost, NetData poNetData)
  {
    GUILD_WAR_LOG_INFO stGUILD_WAR_LOG_INFO = new GUILD_WAR_LOG_INFO();
	pHost = stGUILD_WAR_LOG_INFO;
	
	if (poNetData.DelDword(ref stGUILD_WAR_LOG_INFO.dwRoleID) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stGUILD_WAR_LOG_INFO.dwGuildID) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stGUILD_WAR_LOG_INFO.dwActionType) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stGUILD_WAR_LOG_INFO.dwValue) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stGUILD_WAR_LOG_INFO.dwLogTime) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Id 23. A type byte, then a role id dword.
  /// </summary>
  public static int EncodeNTF_Friend(object pHost, NetData poNetData)
  {
    NTF_Friend stNTF_Friend = (NTF_Friend)pHost;
	if (poNetData.AddByte(stNTF_Friend.byType) == -1)
      return -1;
	if (poNetData.AddDword(stNTF_Friend.dwRoleId) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the type byte, then the role id.
  /// </summary>
  public static int DecodeNTF_Friend(ref object pHost, NetData poNetData)
  {
    NTF_Friend stNTF_Friend = new NTF_Friend();
	pHost = stNTF_Friend;
	
	if (poNetData.DelByte(ref stNTF_Friend.byType) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stNTF_Friend.dwRoleId) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// A notification id, a word byte count, the send time, then that many data bytes up to 2*1024 =
  /// 2048. The send time sits between the count and the bytes it counts.
  /// </summary>
  public static int EncodeNTF_PACKET(object pHost, NetData poNetData)
  {
    NTF_PACKET stNTF_PACKET = (NTF_PACKET)pHost;
	if (poNetData.AddDword(stNTF_PACKET.dwNtfId) == -1)
      return -1;
	if (poNetData.AddWord(stNTF_PACKET.wCount) == -1)
      return -1;
	if (poNetData.AddDword(stNTF_PACKET.dwSendTime) == -1)
      return -1;
	// Bounded at 2048, and the decoder reads to the same bound.
	for (int i = 0; i < 2 * 1024; i ++)
	{
		if (i >= stNTF_PACKET.wCount)
		  break;
		
		if (poNetData.AddByte(stNTF_PACKET.byData[i]) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the id, count and send time first. The data loop can start only after all three, because
  /// the send time comes before the bytes.
  /// </summary>
  public static int DecodeNTF_PACKET(ref object pHost, NetData poNetData)
  {
    NTF_PACKET stNTF_PACKET = new NTF_PACKET();
	pHost = stNTF_PACKET;
	
	if (poNetData.DelDword(ref stNTF_PACKET.dwNtfId) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stNTF_PACKET.wCount) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stNTF_PACKET.dwSendTime) == -1)
      return -1;
	for (int i = 0; i < 2 * 1024; i ++)
	{
		if (i >= stNTF_PACKET.wCount)
		  break;
		
		if (poNetData.DelByte(ref stNTF_PACKET.byData[i]) == -1)
		  return -1;
	}
	
	return 1;
  }

  /// <summary>
  /// The wanted player's base info, then issue id, price through AddUint64, AP and DP.
  /// </summary>
  public static int EncodeWANTED_PLAYER_INFO(object pHost, NetData poNetData)
  {
    WANTED_PLAYER_INFO stWANTED_PLAYER_INFO = (WANTED_PLAYER_INFO)pHost;
    if (EncodePlayerDisBaseInfo(stWANTED_PLAYER_INFO.stWantedInfo, poNetData) == -1)
      return -1;
	if (poNetData.AddDword(stWANTED_PLAYER_INFO.dwIssueId) == -1)
      return -1;
	if (poNetData.AddUint64(stWANTED_PLAYER_INFO.qwPrice) == -1)
      return -1;
	if (poNetData.AddDword(stWANTED_PLAYER_INFO.dwAP) == -1)
      return -1;
	if (poNetData.AddDword(stWANTED_PLAYER_INFO.dwDP) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Decodes the base info into stWantedInfo, then the four trailing fields.
  /// </summary>
  public static int DecodeWANTED_PLAYER_INFO(ref object pHost, NetData poNetData)
  {
    WANTED_PLAYER_INFO stWANTED_PLAYER_INFO = new WANTED_PLAYER_INFO();
	pHost = stWANTED_PLAYER_INFO;
	
	object oTemp = new object();
	if (DecodePlayerDisBaseInfo(ref oTemp, poNetData) == -1)
      return -1;
	stWANTED_PLAYER_INFO.stWantedInfo = (PlayerDisBaseInfo)oTemp;
	
	if (poNetData.DelDword(ref stWANTED_PLAYER_INFO.dwIssueId) == -1)
      return -1;
	
	if (poNetData.DelUint64(ref stWANTED_PLAYER_INFO.qwPrice) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stWANTED_PLAYER_INFO.dwAP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stWANTED_PLAYER_INFO.dwDP) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Skill id, the current layer as a word, and done count. Used by SkillsPkg and
  /// QUERY_PLAYER_INFO.
  /// </summary>
  public static int EncodeSkillInfo(object pHost, NetData poNetData)
  {
    SkillInfo stSkillInfo = (SkillInfo)pHost;
	if (poNetData.AddDword(stSkillInfo.dwSkillId) == -1)
      return -1;
	if (poNetData.AddWord(stSkillInfo.wCurLayer) == -1)
      return -1;
	if (poNetData.AddDword(stSkillInfo.dwDoneCount) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads skill id, then wCurLayer through DelWord, then done count.
  /// </summary>
  public static int DecodeSkillInfo(ref object pHost, NetData poNetData)
  {
    SkillInfo stSkillInfo = new SkillInfo();
	pHost = stSkillInfo;
	
	if (poNetData.DelDword(ref stSkillInfo.dwSkillId) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stSkillInfo.wCurLayer) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSkillInfo.dwDoneCount) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Base info, then hire price and gold through AddUint64, then AP, DP and HP.
  /// </summary>
  public static int EncodeOsPlayerInfo(object pHost, NetData poNetData)
  {
    OsPlayerInfo stOsPlayerInfo = (OsPlayerInfo)pHost;
    if (EncodePlayerDisBaseInfo(stOsPlayerInfo.stBaseInfo, poNetData) == -1)
      return -1;
	if (poNetData.AddUint64(stOsPlayerInfo.qwHirePrice) == -1)
      return -1;
	if (poNetData.AddUint64(stOsPlayerInfo.qwGold) == -1)
      return -1;
	if (poNetData.AddDword(stOsPlayerInfo.dwAP) == -1)
      return -1;
	if (poNetData.AddDword(stOsPlayerInfo.dwDP) == -1)
      return -1;
	if (poNetData.AddDword(stOsPlayerInfo.dwHP) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Decodes the base info, then the two Uint64 fields and the three dwords, in order.
  /// </summary>
  public static int DecodeOsPlayerInfo(ref object pHost, NetData poNetData)
  {
    OsPlayerInfo stOsPlayerInfo = new OsPlayerInfo();
	pHost = stOsPlayerInfo;
	
	object oTemp = new object();
	if (DecodePlayerDisBaseInfo(ref oTemp, poNetData) == -1)
      return -1;
	stOsPlayerInfo.stBaseInfo = (PlayerDisBaseInfo)oTemp;
	
	if (poNetData.DelUint64(ref stOsPlayerInfo.qwHirePrice) == -1)
      return -1;
	
	if (poNetData.DelUint64(ref stOsPlayerInfo.qwGold) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stOsPlayerInfo.dwAP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stOsPlayerInfo.dwDP) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stOsPlayerInfo.dwHP) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// The receiver id comes before the embedded base info. Then come a type byte, send time,
  /// sequence number and a message string passed 1024.
  /// </summary>
  public static int EncodeChatMsg(object pHost, NetData poNetData)
  {
    ChatMsg stChatMsg = (ChatMsg)pHost;
	if (poNetData.AddDword(stChatMsg.dwRecvId) == -1)
      return -1;
    // The embedded base info is not first in this record, so the decoder must read the receiver id
    // dword before it.
    if (EncodePlayerDisBaseInfo(stChatMsg.stBaseInfo, poNetData) == -1)
      return -1;
	if (poNetData.AddByte(stChatMsg.byType) == -1)
      return -1;
	if (poNetData.AddDword(stChatMsg.dwSendTime) == -1)
      return -1;
	if (poNetData.AddDword(stChatMsg.dwSeq) == -1)
      return -1;
	if (poNetData.AddString(stChatMsg.szMsg, 1024) == -1)
	  return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the receiver id, then the base info, then the remaining fields in the encoder's order.
  /// </summary>
  public static int DecodeChatMsg(ref object pHost, NetData poNetData)
  {
    ChatMsg stChatMsg = new ChatMsg();
	pHost = stChatMsg;
	
	object oTemp = new object();
	if (poNetData.DelDword(ref stChatMsg.dwRecvId) == -1)
      return -1;
	
	if (DecodePlayerDisBaseInfo(ref oTemp, poNetData) == -1)
      return -1;
	stChatMsg.stBaseInfo = (PlayerDisBaseInfo)oTemp;
	
	if (poNetData.DelByte(ref stChatMsg.byType) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stChatMsg.dwSendTime) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stChatMsg.dwSeq) == -1)
      return -1;
	
	if (poNetData.DelString(ref stChatMsg.szMsg, 1024) == -1)
	  return -1;
	
	return 1;
  }

  /// <summary>
  /// Id 3. A word count, then up to 10000 follower ids as dwords.
  /// </summary>
  public static int EncodeFollowersPkg(object pHost, NetData poNetData)
  {
    FollowersPkg stFollowersPkg = (FollowersPkg)pHost;
	if (poNetData.AddWord(stFollowersPkg.wCount) == -1)
      return -1;
	// The decoder uses the same bound of 10000.
	for (int i = 0; i < 10000; i ++)
	{
		if (i >= stFollowersPkg.wCount)
		  break;
		
		if (poNetData.AddDword(stFollowersPkg.dwFollowers[i]) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the count, then min(wCount, 10000) ids into dwFollowers.
  /// </summary>
  public static int DecodeFollowersPkg(ref object pHost, NetData poNetData)
  {
    FollowersPkg stFollowersPkg = new FollowersPkg();
	pHost = stFollowersPkg;
	
	if (poNetData.DelWord(ref stFollowersPkg.wCount) == -1)
      return -1;
	for (int i = 0; i < 10000; i ++)
	{
		if (i >= stFollowersPkg.wCount)
		  break;
		
		if (poNetData.DelDword(ref stFollowersPkg.dwFollowers[i]) == -1)
		  return -1;
	}
	
	return 1;
  }

  /// <summary>
  /// A type byte, then role id, boss id, boss HP damage, task id and time as dwords.
  /// </summary>
  public static int EncodeSGuildLogItem(object pHost, NetData poNetData)
  {
    SGuildLogItem stSGuildLogItem = (SGuildLogItem)pHost;
	if (poNetData.AddByte(stSGuildLogItem.byType) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildLogItem.dwRoleId) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildLogItem.dwBossId) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildLogItem.dwBossHPDamage) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildLogItem.dwTaskId) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildLogItem.dwTime) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the type byte, then the five dwords in order.
  /// </summary>
  public static int DecodeSGuildLogItem(ref object pHost, NetData poNetData)
  {
    SGuildLogItem stSGuildLogItem = new SGuildLogItem();
	pHost = stSGuildLogItem;
	
	if (poNetData.DelByte(ref stSGuildLogItem.byType) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildLogItem.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildLogItem.dwBossId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildLogItem.dwBossHPDamage) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildLogItem.dwTaskId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildLogItem.dwTime) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Id 22. Type and win bytes, then role id, HP hurt, HP feedback and exp dwords, then gold
  /// through AddUint64.
  /// </summary>
  public static int EncodeNTF_Fight(object pHost, NetData poNetData)
  {
    NTF_Fight stNTF_Fight = (NTF_Fight)pHost;
	if (poNetData.AddByte(stNTF_Fight.byType) == -1)
      return -1;
	if (poNetData.AddByte(stNTF_Fight.byWin) == -1)
      return -1;
	if (poNetData.AddDword(stNTF_Fight.dwRoleId) == -1)
      return -1;
	if (poNetData.AddDword(stNTF_Fight.dwHPHurt) == -1)
      return -1;
	if (poNetData.AddDword(stNTF_Fight.dwHPFeedBack) == -1)
      return -1;
	if (poNetData.AddDword(stNTF_Fight.dwExp) == -1)
      return -1;
	if (poNetData.AddUint64(stNTF_Fight.qwGold) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the seven fields back in the encoder's order.
  /// </summary>
  public static int DecodeNTF_Fight(ref object pHost, NetData poNetData)
  {
    NTF_Fight stNTF_Fight = new NTF_Fight();
	pHost = stNTF_Fight;
	
	if (poNetData.DelByte(ref stNTF_Fight.byType) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stNTF_Fight.byWin) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stNTF_Fight.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stNTF_Fight.dwHPHurt) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stNTF_Fight.dwHPFeedBack) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stNTF_Fight.dwExp) == -1)
      return -1;
	
	if (poNetData.DelUint64(ref stNTF_Fight.qwGold) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Id 24. A type byte, then giver id, item id and count as dwords.
  /// </summary>
  public static int EncodeNTF_Gift(object pHost, NetData poNetData)
  {
    NTF_Gift stNTF_Gift = (NTF_Gift)pHost;
	if (poNetData.AddByte(stNTF_Gift.byType) == -1)
      return -1;
	if (poNetData.AddDword(stNTF_Gift.dwGiverId) == -1)
      return -1;
	if (poNetData.AddDword(stNTF_Gift.dwItemId) == -1)
      return -1;
	if (poNetData.AddDword(stNTF_Gift.dwCount) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the type byte, then the three dwords.
  /// </summary>
  public static int DecodeNTF_Gift(ref object pHost, NetData poNetData)
  {
    NTF_Gift stNTF_Gift = new NTF_Gift();
	pHost = stNTF_Gift;
	
	if (poNetData.DelByte(ref stNTF_Gift.byType) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stNTF_Gift.dwGiverId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stNTF_Gift.dwItemId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stNTF_Gift.dwCount) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Role id, a created byte, a name string passed 32, a gender byte, a level word, a race byte and
  /// a gem dword.
  /// </summary>
  public static int EncodeLOGIN_ROLE_INFO(object pHost, NetData poNetData)
  {
    LOGIN_ROLE_INFO stLOGIN_ROLE_INFO = (LOGIN_ROLE_INFO)pHost;
	if (poNetData.AddDword(stLOGIN_ROLE_INFO.dwRoleId) == -1)
      return -1;
	if (poNetData.AddByte(stLOGIN_ROLE_INFO.byCreated) == -1)
      return -1;
	if (poNetData.AddString(stLOGIN_ROLE_INFO.szName, 32) == -1)
	  return -1;
	if (poNetData.AddByte(stLOGIN_ROLE_INFO.byGender) == -1)
      return -1;
	if (poNetData.AddWord(stLOGIN_ROLE_INFO.wLevel) == -1)
      return -1;
	if (poNetData.AddByte(stLOGIN_ROLE_INFO.byRace) == -1)
      return -1;
	if (poNetData.AddDword(stLOGIN_ROLE_INFO.dwGem) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the fields in the same order, with the name read between byCreated and byGender.
  /// </summary>
  public static int DecodeLOGIN_ROLE_INFO(ref object pHost, NetData poNetData)
  {
    LOGIN_ROLE_INFO stLOGIN_ROLE_INFO = new LOGIN_ROLE_INFO();
	pHost = stLOGIN_ROLE_INFO;
	
	if (poNetData.DelDword(ref stLOGIN_ROLE_INFO.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stLOGIN_ROLE_INFO.byCreated) == -1)
      return -1;
	
	if (poNetData.DelString(ref stLOGIN_ROLE_INFO.szName, 32) == -1)
	  return -1;
	
	if (poNetData.DelByte(ref stLOGIN_ROLE_INFO.byGender) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stLOGIN_ROLE_INFO.wLevel) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stLOGIN_ROLE_INFO.byRace) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stLOGIN_ROLE_INFO.dwGem) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Item id, then unbinded and binded amounts. ItemsPkg repeats this per item.
  /// </summary>
  public static int EncodeItemInfo(object pHost, NetData poNetData)
  {
    ItemInfo stItemInfo = (ItemInfo)pHost;
	if (poNetData.AddDword(stItemInfo.dwItemId) == -1)
      return -1;
	if (poNetData.AddDword(stItemInfo.dwUnbindedAmount) == -1)
      return -1;
	if (poNetData.AddDword(stItemInfo.dwBindedAmount) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the three dwords back in order.
  /// </summary>
  public static int DecodeItemInfo(ref object pHost, NetData poNetData)
  {
    ItemInfo stItemInfo = new ItemInfo();
	pHost = stItemInfo;
	
	if (poNetData.DelDword(ref stItemInfo.dwItemId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stItemInfo.dwUnbindedAmount) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stItemInfo.dwBindedAmount) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// A role id dword, then gold through AddUint64.
  /// </summary>
  public static int EncodeSGoldBoardItem(object pHost, NetData poNetData)
  {
    SGoldBoardItem stSGoldBoardItem = (SGoldBoardItem)pHost;
	if (poNetData.AddDword(stSGoldBoardItem.dwRoleId) == -1)
      return -1;
	if (poNetData.AddUint64(stSGoldBoardItem.qwGold) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads role id, then the Uint64 gold.
  /// </summary>
  public static int DecodeSGoldBoardItem(ref object pHost, NetData poNetData)
  {
    SGoldBoardItem stSGoldBoardItem = new SGoldBoardItem();
	pHost = stSGoldBoardItem;
	
	if (poNetData.DelDword(ref stSGoldBoardItem.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelUint64(ref stSGoldBoardItem.qwGold) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// A byte count, then up to 10 SGuildTaskInfo records of four dwords each.
  /// </summary>
  public static int EncodeSDBGuildTaskInfo(object pHost, NetData poNetData)
  {
    SDBGuildTaskInfo stSDBGuildTaskInfo = (SDBGuildTaskInfo)pHost;
	if (poNetData.AddByte(stSDBGuildTaskInfo.byCount) == -1)
      return -1;
	// 10 is the cap on both sides, so a count of 3 writes the count and three tasks.
	for (int i = 0; i < 10; i ++)
	{
		if (i >= stSDBGuildTaskInfo.byCount)
		  break;
		
		if (EncodeSGuildTaskInfo(stSDBGuildTaskInfo.stTasks[i], poNetData) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the count, then min(byCount, 10) tasks into stTasks.
  /// </summary>
  public static int DecodeSDBGuildTaskInfo(ref object pHost, NetData poNetData)
  {
    SDBGuildTaskInfo stSDBGuildTaskInfo = new SDBGuildTaskInfo();
	pHost = stSDBGuildTaskInfo;
	
	object oTemp = new object();
	if (poNetData.DelByte(ref stSDBGuildTaskInfo.byCount) == -1)
      return -1;
	for (int i = 0; i < 10; i ++)
	{
		if (i >= stSDBGuildTaskInfo.byCount)
		  break;
		
		if (DecodeSGuildTaskInfo(ref oTemp, poNetData) == -1)
		  return -1;
		
		stSDBGuildTaskInfo.stTasks[i] = (SGuildTaskInfo)oTemp;
	}
	
	return 1;
  }

  /// <summary>
  /// A dword count, then up to 10000 SGuildFightBattleCredit records. Because of the int cast, a
  /// count above int.MaxValue writes none.
  /// </summary>
  public static int EncodeSGuildFightBattleCreditList(object pHost, NetData poNetData)
  {
    SGuildFightBattleCreditList stSGuildFightBattleCreditList = (SGuildFightBattleCreditList)pHost;
	if (poNetData.AddDword(stSGuildFightBattleCreditList.dwCount) == -1)
      return -1;
	for (int i = 0; i < 10000; i ++)
	{
		if (i >= (int)stSGuildFightBattleCreditList.dwCount)
		  break;
		
		if (EncodeSGuildFightBattleCredit(stSGuildFightBattleCreditList.stList[i], poNetData) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the dword count, then min(count, 10000) credits into stList.
  /// </summary>
  public static int DecodeSGuildFightBattleCreditList(ref object pHost, NetData poNetData)
  {
    SGuildFightBattleCreditList stSGuildFightBattleCreditList = new SGuildFightBattleCreditList();
	pHost = stSGuildFightBattleCreditList;
	
	object oTemp = new object();
	if (poNetData.DelDword(ref stSGuildFightBattleCreditList.dwCount) == -1)
      return -1;
	for (int i = 0; i < 10000; i ++)
	{
		if (i >= (int)stSGuildFightBattleCreditList.dwCount)
		  break;
		
		if (DecodeSGuildFightBattleCredit(ref oTemp, poNetData) == -1)
		  return -1;
		
		stSGuildFightBattleCreditList.stList[i] = (SGuildFightBattleCredit)oTemp;
	}
	
	return 1;
  }

  /// <summary>
  /// Arena id, the winner's base info, a word win count, win time, then entry and reward fees
  /// through AddUint64.
  /// </summary>
  public static int EncodeArenaInfo(object pHost, NetData poNetData)
  {
    ArenaInfo stArenaInfo = (ArenaInfo)pHost;
	if (poNetData.AddDword(stArenaInfo.dwArenaId) == -1)
      return -1;
    if (EncodePlayerDisBaseInfo(stArenaInfo.stWinner, poNetData) == -1)
      return -1;
	if (poNetData.AddWord(stArenaInfo.wWins) == -1)
      return -1;
	if (poNetData.AddDword(stArenaInfo.dwWinTime) == -1)
      return -1;
	if (poNetData.AddUint64(stArenaInfo.qwEntryFee) == -1)
      return -1;
	if (poNetData.AddUint64(stArenaInfo.qwRewardFee) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the arena id, then the winner's base info into stWinner, then the remaining fields.
  /// </summary>
  public static int DecodeArenaInfo(ref object pHost, NetData poNetData)
  {
    ArenaInfo stArenaInfo = new ArenaInfo();
	pHost = stArenaInfo;
	
	object oTemp = new object();
	if (poNetData.DelDword(ref stArenaInfo.dwArenaId) == -1)
      return -1;
	
	if (DecodePlayerDisBaseInfo(ref oTemp, poNetData) == -1)
      return -1;
	stArenaInfo.stWinner = (PlayerDisBaseInfo)oTemp;
	
	if (poNetData.DelWord(ref stArenaInfo.wWins) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stArenaInfo.dwWinTime) == -1)
      return -1;
	
	if (poNetData.DelUint64(ref stArenaInfo.qwEntryFee) == -1)
      return -1;
	
	if (poNetData.DelUint64(ref stArenaInfo.qwRewardFee) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Id 20. A type byte, then base info, gold through AddUint64, and a wins dword.
  /// </summary>
  public static int EncodeNTF_Arena(object pHost, NetData poNetData)
  {
    NTF_Arena stNTF_Arena = (NTF_Arena)pHost;
	if (poNetData.AddByte(stNTF_Arena.byType) == -1)
      return -1;
    if (EncodePlayerDisBaseInfo(stNTF_Arena.stBaseInfo, poNetData) == -1)
      return -1;
	if (poNetData.AddUint64(stNTF_Arena.qwGold) == -1)
      return -1;
	if (poNetData.AddDword(stNTF_Arena.dwWins) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the type byte before decoding the embedded base info, then gold and wins.
  /// </summary>
  public static int DecodeNTF_Arena(ref object pHost, NetData poNetData)
  {
    NTF_Arena stNTF_Arena = new NTF_Arena();
	pHost = stNTF_Arena;
	
	object oTemp = new object();
	if (poNetData.DelByte(ref stNTF_Arena.byType) == -1)
      return -1;
	
	if (DecodePlayerDisBaseInfo(ref oTemp, poNetData) == -1)
      return -1;
	stNTF_Arena.stBaseInfo = (PlayerDisBaseInfo)oTemp;
	
	if (poNetData.DelUint64(ref stNTF_Arena.qwGold) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stNTF_Arena.dwWins) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Id 8. A word count, then up to 1024 DailyTaskInfo records.
  /// </summary>
  public static int EncodeDailyTasksPkg(object pHost, NetData poNetData)
  {
    DailyTasksPkg stDailyTasksPkg = (DailyTasksPkg)pHost;
	if (poNetData.AddWord(stDailyTasksPkg.wCount) == -1)
      return -1;
	for (int i = 0; i < 1024; i ++)
	{
		if (i >= stDailyTasksPkg.wCount)
		  break;
		
		if (EncodeDailyTaskInfo(stDailyTasksPkg.stTasks[i], poNetData) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the count, then min(wCount, 1024) tasks into stTasks.
  /// </summary>
  public static int DecodeDailyTasksPkg(ref object pHost, NetData poNetData)
  {
    DailyTasksPkg stDailyTasksPkg = new DailyTasksPkg();
	pHost = stDailyTasksPkg;
	
	object oTemp = new object();
	if (poNetData.DelWord(ref stDailyTasksPkg.wCount) == -1)
      return -1;
	for (int i = 0; i < 1024; i ++)
	{
		if (i >= stDailyTasksPkg.wCount)
		  break;
		
		if (DecodeDailyTaskInfo(ref oTemp, poNetData) == -1)
		  return -1;
		
		stDailyTasksPkg.stTasks[i] = (DailyTaskInfo)oTemp;
	}
	
	return 1;
  }

  /// <summary>
  /// Guild id, name and icon strings passed 32 and 256, and an embedded SGuildBulletin. Then the
  /// member count and four rate words, activity and integral. Then dwRoleId, bySelfTitle,
  /// dwSelfContribution, creator id, a level byte, and wood, stone and food.
  /// </summary>
  public static int EncodeSGuildDisplayInfo(object pHost, NetData poNetData)
  {
    SGuildDisplayInfo stSGuildDisplayInfo = (SGuildDisplayInfo)pHost;
	if (poNetData.AddDword(stSGuildDisplayInfo.dwGuildId) == -1)
      return -1;
	if (poNetData.AddString(stSGuildDisplayInfo.szName, 32) == -1)
	  return -1;
	if (poNetData.AddString(stSGuildDisplayInfo.szIcon, 256) == -1)
	  return -1;
    // The bulletin's own strings sit between the icon and wMemberCount, so the decoder must run
    // DecodeSGuildBulletin at exactly this point.
    if (EncodeSGuildBulletin(stSGuildDisplayInfo.stBulletin, poNetData) == -1)
      return -1;
	if (poNetData.AddWord(stSGuildDisplayInfo.wMemberCount) == -1)
      return -1;
	if (poNetData.AddWord(stSGuildDisplayInfo.wAPRate) == -1)
      return -1;
	if (poNetData.AddWord(stSGuildDisplayInfo.wDPRate) == -1)
      return -1;
	if (poNetData.AddWord(stSGuildDisplayInfo.wCritical) == -1)
      return -1;
	if (poNetData.AddWord(stSGuildDisplayInfo.wMiss) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildDisplayInfo.dwActivity) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildDisplayInfo.dwIntegral) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildDisplayInfo.dwRoleId) == -1)
      return -1;
	if (poNetData.AddByte(stSGuildDisplayInfo.bySelfTitle) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildDisplayInfo.dwSelfContribution) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildDisplayInfo.dwCreatorId) == -1)
      return -1;
	if (poNetData.AddByte(stSGuildDisplayInfo.byLevel) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildDisplayInfo.dwWood) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildDisplayInfo.dwStone) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildDisplayInfo.dwFood) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the fields in order, decoding the bulletin into stBulletin right after the icon string.
  /// </summary>
  public static int DecodeSGuildDisplayInfo(ref object pHost, NetData poNetData)
  {
    SGuildDisplayInfo stSGuildDisplayInfo = new SGuildDisplayInfo();
	pHost = stSGuildDisplayInfo;
	
	object oTemp = new object();
	if (poNetData.DelDword(ref stSGuildDisplayInfo.dwGuildId) == -1)
      return -1;
	
	if (poNetData.DelString(ref stSGuildDisplayInfo.szName, 32) == -1)
	  return -1;
	
	if (poNetData.DelString(ref stSGuildDisplayInfo.szIcon, 256) == -1)
	  return -1;
	
	if (DecodeSGuildBulletin(ref oTemp, poNetData) == -1)
      return -1;
	stSGuildDisplayInfo.stBulletin = (SGuildBulletin)oTemp;
	
	if (poNetData.DelWord(ref stSGuildDisplayInfo.wMemberCount) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stSGuildDisplayInfo.wAPRate) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stSGuildDisplayInfo.wDPRate) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stSGuildDisplayInfo.wCritical) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stSGuildDisplayInfo.wMiss) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildDisplayInfo.dwActivity) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildDisplayInfo.dwIntegral) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildDisplayInfo.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stSGuildDisplayInfo.bySelfTitle) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildDisplayInfo.dwSelfContribution) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildDisplayInfo.dwCreatorId) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stSGuildDisplayInfo.byLevel) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildDisplayInfo.dwWood) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildDisplayInfo.dwStone) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildDisplayInfo.dwFood) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// A word count, then up to 500 SCriminalBoardItem records.
  /// </summary>
  public static int EncodeSCriminalBoard(object pHost, NetData poNetData)
  {
    SCriminalBoard stSCriminalBoard = (SCriminalBoard)pHost;
	if (poNetData.AddWord(stSCriminalBoard.wCount) == -1)
      return -1;
	for (int i = 0; i < 500; i ++)
	{
		if (i >= stSCriminalBoard.wCount)
		  break;
		
		if (EncodeSCriminalBoardItem(stSCriminalBoard.stBoard[i], poNetData) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the count, then the criminal board items into stBoard.
  /// </summary>
  public static int DecodeSCriminalBoard(ref object pHost, NetData poNetData)
  {
    SCriminalBoard stSCriminalBoard = new SCriminalBoard();
	pHost = stSCriminalBoard;
	
	object oTemp = new object();
	if (poNetData.DelWord(ref stSCriminalBoard.wCount) == -1)
      return -1;
	for (int i = 0; i < 500; i ++)
	{
		if (i >= stSCriminalBoard.wCount)
		  break;
		
		if (DecodeSCriminalBoardItem(ref oTemp, poNetData) == -1)
		  return -1;
		
		stSCriminalBoard.stBoard[i] = (SCriminalBoardItem)oTemp;
	}
	
	return 1;
  }

  /// <summary>
  /// Id 28. Type and win bytes, then a role id dword.
  /// </summary>
  public static int EncodeNTF_ExpSnatchPlace(object pHost, NetData poNetData)
  {
    NTF_ExpSnatchPlace stNTF_ExpSnatchPlace = (NTF_ExpSnatchPlace)pHost;
	if (poNetData.AddByte(stNTF_ExpSnatchPlace.byType) == -1)
      return -1;
	if (poNetData.AddByte(stNTF_ExpSnatchPlace.byWin) == -1)
      return -1;
	if (poNetData.AddDword(stNTF_ExpSnatchPlace.dwRoleId) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the two bytes, then the role id.
  /// </summary>
  public static int DecodeNTF_ExpSnatchPlace(ref object pHost, NetData poNetData)
  {
    NTF_ExpSnatchPlace stNTF_ExpSnatchPlace = new NTF_ExpSnatchPlace();
	pHost = stNTF_ExpSnatchPlace;
	
	if (poNetData.DelByte(ref stNTF_ExpSnatchPlace.byType) == -1)
      return -1;
	
	if (poNetData.DelByte(ref stNTF_ExpSnatchPlace.byWin) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stNTF_ExpSnatchPlace.dwRoleId) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Name and icon strings, four rate words, and wood, stone and food dwords, with an
  /// SGuildBulletin at the end. PkgGuildProp (id 10) consists of just this record.
  /// </summary>
  public static int EncodeSGuildProp(object pHost, NetData poNetData)
  {
    SGuildProp stSGuildProp = (SGuildProp)pHost;
	if (poNetData.AddString(stSGuildProp.szName, 32) == -1)
	  return -1;
	if (poNetData.AddString(stSGuildProp.szIcon, 256) == -1)
	  return -1;
	if (poNetData.AddWord(stSGuildProp.wAPRate) == -1)
      return -1;
	if (poNetData.AddWord(stSGuildProp.wDPRate) == -1)
      return -1;
	if (poNetData.AddWord(stSGuildProp.wMiss) == -1)
      return -1;
	if (poNetData.AddWord(stSGuildProp.wCritical) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildProp.dwWoods) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildProp.dwStones) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildProp.dwFoods) == -1)
      return -1;
    // Here the bulletin comes last, unlike in SGuildDisplayInfo where it sits mid-record.
    if (EncodeSGuildBulletin(stSGuildProp.stBulletin, poNetData) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the strings, words and dwords, then the trailing bulletin into stBulletin.
  /// </summary>
  public static int DecodeSGuildProp(ref object pHost, NetData poNetData)
  {
    SGuildProp stSGuildProp = new SGuildProp();
	pHost = stSGuildProp;
	
	object oTemp = new object();
	if (poNetData.DelString(ref stSGuildProp.szName, 32) == -1)
	  return -1;
	
	if (poNetData.DelString(ref stSGuildProp.szIcon, 256) == -1)
	  return -1;
	
	if (poNetData.DelWord(ref stSGuildProp.wAPRate) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stSGuildProp.wDPRate) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stSGuildProp.wMiss) == -1)
      return -1;
	
	if (poNetData.DelWord(ref stSGuildProp.wCritical) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildProp.dwWoods) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildProp.dwStones) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildProp.dwFoods) == -1)
      return -1;
	
	if (DecodeSGuildBulletin(ref oTemp, poNetData) == -1)
      return -1;
	stSGuildProp.stBulletin = (SGuildBulletin)oTemp;
	
	return 1;
  }

  /// <summary>
  /// Id 21. A type byte, mercenary and owner ids, then gold and price through AddUint64.
  /// </summary>
  public static int EncodeNTF_Mercenary(object pHost, NetData poNetData)
  {
    NTF_Mercenary stNTF_Mercenary = (NTF_Mercenary)pHost;
	if (poNetData.AddByte(stNTF_Mercenary.byType) == -1)
      return -1;
	if (poNetData.AddDword(stNTF_Mercenary.dwMercenaryId) == -1)
      return -1;
	if (poNetData.AddDword(stNTF_Mercenary.dwOwnerId) == -1)
      return -1;
	if (poNetData.AddUint64(stNTF_Mercenary.qwGold) == -1)
      return -1;
	if (poNetData.AddUint64(stNTF_Mercenary.qwPrice) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the five fields back in order.
  /// </summary>
  public static int DecodeNTF_Mercenary(ref object pHost, NetData poNetData)
  {
    NTF_Mercenary stNTF_Mercenary = new NTF_Mercenary();
	pHost = stNTF_Mercenary;
	
	if (poNetData.DelByte(ref stNTF_Mercenary.byType) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stNTF_Mercenary.dwMercenaryId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stNTF_Mercenary.dwOwnerId) == -1)
      return -1;
	
	if (poNetData.DelUint64(ref stNTF_Mercenary.qwGold) == -1)
      return -1;
	
	if (poNetData.DelUint64(ref stNTF_Mercenary.qwPrice) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// A byte count, then up to 32 STaskCDInfo records.
  /// </summary>
  public static int EncodeSTaskCDInfoList(object pHost, NetData poNetData)
  {
    STaskCDInfoList stSTaskCDInfoList = (STaskCDInfoList)pHost;
	if (poNetData.AddByte(stSTaskCDInfoList.byCount) == -1)
      return -1;
	for (int i = 0; i < 32; i ++)
	{
		if (i >= stSTaskCDInfoList.byCount)
		  break;
		
		if (EncodeSTaskCDInfo(stSTaskCDInfoList.stCDList[i], poNetData) == -1)
		  return -1;
	}
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the count, then min(byCount, 32) entries into stCDList.
  /// </summary>
  public static int DecodeSTaskCDInfoList(ref object pHost, NetData poNetData)
  {
    STaskCDInfoList stSTaskCDInfoList = new STaskCDInfoList();
	pHost = stSTaskCDInfoList;
	
	object oTemp = new object();
	if (poNetData.DelByte(ref stSTaskCDInfoList.byCount) == -1)
      return -1;
	for (int i = 0; i < 32; i ++)
	{
		if (i >= stSTaskCDInfoList.byCount)
		  break;
		
		if (DecodeSTaskCDInfo(ref oTemp, poNetData) == -1)
		  return -1;
		
		stSTaskCDInfoList.stCDList[i] = (STaskCDInfo)oTemp;
	}
	
	return 1;
  }

  /// <summary>
  /// Item id, item num, exp and glory as four dwords. NTF_GiftCodeAward lists up to 50 of these.
  /// </summary>
  public static int EncodeGIFT_CODE_AWARD(object pHost, NetData poNetData)
  {
    GIFT_CODE_AWARD stGIFT_CODE_AWARD = (GIFT_CODE_AWARD)pHost;
	if (poNetData.AddDword(stGIFT_CODE_AWARD.dwItemId) == -1)
      return -1;
	if (poNetData.AddDword(stGIFT_CODE_AWARD.dwItemNum) == -1)
      return -1;
	if (poNetData.AddDword(stGIFT_CODE_AWARD.dwExp) == -1)
      return -1;
	if (poNetData.AddDword(stGIFT_CODE_AWARD.dwGlory) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the four dwords back in order.
  /// </summary>
  public static int DecodeGIFT_CODE_AWARD(ref object pHost, NetData poNetData)
  {
    GIFT_CODE_AWARD stGIFT_CODE_AWARD = new GIFT_CODE_AWARD();
	pHost = stGIFT_CODE_AWARD;
	
	if (poNetData.DelDword(ref stGIFT_CODE_AWARD.dwItemId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stGIFT_CODE_AWARD.dwItemNum) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stGIFT_CODE_AWARD.dwExp) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stGIFT_CODE_AWARD.dwGlory) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Guild id, guild level, wood, credit and blessing level as five dwords.
  /// </summary>
  public static int EncodeGUILD_RANK_INFO(object pHost, NetData poNetData)
  {
    GUILD_RANK_INFO stGUILD_RANK_INFO = (GUILD_RANK_INFO)pHost;
	if (poNetData.AddDword(stGUILD_RANK_INFO.dwGuildID) == -1)
      return -1;
	if (poNetData.AddDword(stGUILD_RANK_INFO.dwGuildLevel) == -1)
      return -1;
	if (poNetData.AddDword(stGUILD_RANK_INFO.dwWood) == -1)
      return -1;
	if (poNetData.AddDword(stGUILD_RANK_INFO.dwCredit) == -1)
      return -1;
	if (poNetData.AddDword(stGUILD_RANK_INFO.dwBlessingLevel) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the five dwords back in order.
  /// </summary>
  public static int DecodeGUILD_RANK_INFO(ref object pHost, NetData poNetData)
  {
    GUILD_RANK_INFO stGUILD_RANK_INFO = new GUILD_RANK_INFO();
	pHost = stGUILD_RANK_INFO;
	
	if (poNetData.DelDword(ref stGUILD_RANK_INFO.dwGuildID) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stGUILD_RANK_INFO.dwGuildLevel) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stGUILD_RANK_INFO.dwWood) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stGUILD_RANK_INFO.dwCredit) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stGUILD_RANK_INFO.dwBlessingLevel) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// A type byte, then role, killer, killer guild, dwVictorm, dwVictormGuild, timestamp, sequence
  /// and wins dwords.
  /// </summary>
  public static int EncodeSGuildFightBattleLog(object pHost, NetData poNetData)
  {
    SGuildFightBattleLog stSGuildFightBattleLog = (SGuildFightBattleLog)pHost;
	if (poNetData.AddByte(stSGuildFightBattleLog.byType) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildFightBattleLog.dwRoleId) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildFightBattleLog.dwKiller) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildFightBattleLog.dwKillerGuild) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildFightBattleLog.dwVictorm) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildFightBattleLog.dwVictormGuild) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildFightBattleLog.dwTimeStamp) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildFightBattleLog.dwSeq) == -1)
      return -1;
	if (poNetData.AddDword(stSGuildFightBattleLog.dwWins) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads the type byte and the eight dwords back in order.
  /// </summary>
  public static int DecodeSGuildFightBattleLog(ref object pHost, NetData poNetData)
  {
    SGuildFightBattleLog stSGuildFightBattleLog = new SGuildFightBattleLog();
	pHost = stSGuildFightBattleLog;
	
	if (poNetData.DelByte(ref stSGuildFightBattleLog.byType) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildFightBattleLog.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildFightBattleLog.dwKiller) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildFightBattleLog.dwKillerGuild) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildFightBattleLog.dwVictorm) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildFightBattleLog.dwVictormGuild) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildFightBattleLog.dwTimeStamp) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildFightBattleLog.dwSeq) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSGuildFightBattleLog.dwWins) == -1)
      return -1;
	
	return 1;
  }

  /// <summary>
  /// Role id, then wanted times, as two dwords. SCriminalBoard lists these.
  /// </summary>
  public static int EncodeSCriminalBoardItem(object pHost, NetData poNetData)
  {
    SCriminalBoardItem stSCriminalBoardItem = (SCriminalBoardItem)pHost;
	if (poNetData.AddDword(stSCriminalBoardItem.dwRoleId) == -1)
      return -1;
	if (poNetData.AddDword(stSCriminalBoardItem.dwWantedTimes) == -1)
      return -1;
	
	return poNetData.GetDataLen();
  }

  /// <summary>
  /// Reads role id, then dwWantedTimes.
  /// </summary>
  public static int DecodeSCriminalBoardItem(ref object pHost, NetData poNetData)
  {
    SCriminalBoardItem stSCriminalBoardItem = new SCriminalBoardItem();
	pHost = stSCriminalBoardItem;
	
	if (poNetData.DelDword(ref stSCriminalBoardItem.dwRoleId) == -1)
      return -1;
	
	if (poNetData.DelDword(ref stSCriminalBoardItem.dwWantedTimes) == -1)
      return -1;
	
	return 1;
  }
  /// <summary>
  /// Encoders get the record as object and return a length or -1. Encode passes that return value
  /// back unchanged.
  /// </summary>
  public delegate int EncodeDelegate(object pHost, NetData poNetData);
  /// <summary>
  /// Decoders take pHost by ref because they allocate the record themselves and hand it back
  /// through this parameter.
  /// </summary>
  public delegate int DecodeDelegate(ref object pHost, NetData poNetData);

  /// <summary>
  /// Keyed by int message id, with EncodeDelegate values. Entries are added only in the
  /// constructor.
  /// </summary>
  private System.Collections.Hashtable EncodeMethod = new Hashtable();
  /// <summary>
  /// Mirrors EncodeMethod, holding DecodeDelegate values under the same ids.
  /// </summary>
  private System.Collections.Hashtable DecodeMethod = new Hashtable();
  /// <summary>
  /// Shared by Encode and Decode on this instance. Each call rebinds it to a new buffer with
  /// Prepare, so its state lasts only until the next call.
  /// </summary>
  private NetData m_oData = new NetData();
}
