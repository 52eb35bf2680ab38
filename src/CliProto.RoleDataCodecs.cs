public partial class CliProto
{
    /// <summary>
    /// Writes the activity-attack notice to poNetData as activity type (dword), own hurt (signed
    /// int), own HP (dword), then the nested fight procedure. Each write is checked, and the first
    /// one that returns -1 makes the method return -1 at once. On success it returns
    /// poNetData.GetDataLen() after the last write.
    /// </summary>
    public static int EncodeGC_ACTIVITY_TARGET_ATTACK_NTF(object pHost, NetData poNetData)
    {
        // The cast throws InvalidCastException if pHost holds a different message type. Every
        // encoder in this class starts with such a cast, including the ones that then write
        // nothing.
        GC_ACTIVITY_TARGET_ATTACK_NTF stSend = (GC_ACTIVITY_TARGET_ATTACK_NTF)pHost;
        if (poNetData.AddDword(stSend.dwActivityType) == -1) { return -1; }
        if (poNetData.AddInt(stSend.nSelfHurt) == -1) { return -1; }
        if (poNetData.AddDword(stSend.dwSelfHP) == -1) { return -1; }
        if (HeadProto.EncodeSFightProcedure(stSend.stFightProcedure, poNetData) == -1) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_ACTIVITY_TARGET_ATTACK_NTF(ref object pHost, NetData poNetData)
    {
        // Every decoder builds a fresh message and reads fields in exactly the order its encoder
        // wrote them. Any reordering on one side only shifts every later field.
        GC_ACTIVITY_TARGET_ATTACK_NTF pRecv = new GC_ACTIVITY_TARGET_ATTACK_NTF();
        // pHost is assigned before any read, so a caller that gets -1 back still holds this
        // object, with only the fields read before the failure filled in.
        pHost = pRecv;
        // pHostInner is a scratch slot for nested decoders, which hand their result back through
        // the ref argument. Its initial plain object is only a placeholder to be replaced.
        object pHostInner = new object();
        if (poNetData.DelDword(ref pRecv.dwActivityType) == -1) { return -1; }
        if (poNetData.DelInt(ref pRecv.nSelfHurt) == -1) { return -1; }
        if (poNetData.DelDword(ref pRecv.dwSelfHP) == -1) { return -1; }
        if (HeadProto.DecodeSFightProcedure(ref pHostInner, poNetData) == -1) { return -1; }
        // The cast succeeds only if DecodeSFightProcedure left an SFightProcedure in pHostInner.
        // Decoders return 1 on success instead of a length.
        pRecv.stFightProcedure = (SFightProcedure)pHostInner;
        return 1;
    }

    /// <summary>
    /// Writes the follow list as a word count followed by that many dwords from dwFollows. For
    /// example, wCount 3 writes the count and then dwFollows[0], [1] and [2].
    /// </summary>
    public static int EncodeGC_FOLLOWS_INIT(object pHost, NetData poNetData)
    {
        GC_FOLLOWS_INIT stSend = (GC_FOLLOWS_INIT)pHost;
        if (poNetData.AddWord(stSend.wCount) == -1) { return -1; }
        // The loop bound of 2000 caps the number of dwords written regardless of wCount. The break
        // below stops earlier when wCount is smaller, so a count of 0 writes only the count word.
        for (int i = 0; i < 2000; i++)
        {
            if (i >= stSend.wCount) break;
            if (poNetData.AddDword(stSend.dwFollows[i]) == -1) { return -1; }
        }
        return poNetData.GetDataLen();
    }
    /// <summary>
    /// Reads the word count first, then that many dwords into dwFollows by index, up to the same
    /// 2000 cap as the encoder.
    /// </summary>
    public static int DecodeGC_FOLLOWS_INIT(ref object pHost, NetData poNetData)
    {
        GC_FOLLOWS_INIT pRecv = new GC_FOLLOWS_INIT();
        pHost = pRecv;
        if (poNetData.DelWord(ref pRecv.wCount) == -1) { return -1; }
        for (int i = 0; i < 2000; i++)
        {
            if (i >= pRecv.wCount) break;
            // Writes straight into pRecv.dwFollows[i] through ref, so the array must already exist
            // and be long enough when the message is constructed.
            if (poNetData.DelDword(ref pRecv.dwFollows[i]) == -1) { return -1; }
        }
        return 1;
    }
    /// <summary>
    /// Writes four dwords in fixed order: error code, stage, time left and exp. The decoder below
    /// reads them back in the same order.
    /// </summary>
    public static int EncodeGC_GET_ONLINE_EXP_ACK(object pHost, NetData poNetData)
    {
        GC_GET_ONLINE_EXP_ACK stSend = (GC_GET_ONLINE_EXP_ACK)pHost;
        if (poNetData.AddDword(stSend.dwErrCode) == -1) { return -1; }
        if (poNetData.AddDword(stSend.dwStage) == -1) { return -1; }
        if (poNetData.AddDword(stSend.dwLeftTime) == -1) { return -1; }
        if (poNetData.AddDword(stSend.dwExp) == -1) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_GET_ONLINE_EXP_ACK(ref object pHost, NetData poNetData)
    {
        GC_GET_ONLINE_EXP_ACK pRecv = new GC_GET_ONLINE_EXP_ACK();
        pHost = pRecv;
        if (poNetData.DelDword(ref pRecv.dwErrCode) == -1) { return -1; }
        if (poNetData.DelDword(ref pRecv.dwStage) == -1) { return -1; }
        if (poNetData.DelDword(ref pRecv.dwLeftTime) == -1) { return -1; }
        if (poNetData.DelDword(ref pRecv.dwExp) == -1) { return -1; }
        return 1;
    }
    /// <summary>
    /// A one-field message carrying only a dword error code.
    /// </summary>
    public static int EncodeGC_ERROR(object pHost, NetData poNetData)
    {
        GC_ERROR stSend = (GC_ERROR)pHost;
        if (poNetData.AddDword(stSend.dwErrCode) == -1) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_ERROR(ref object pHost, NetData poNetData)
    {
        GC_ERROR pRecv = new GC_ERROR();
        pHost = pRecv;
        if (poNetData.DelDword(ref pRecv.dwErrCode) == -1) { return -1; }
        return 1;
    }

    /// <summary>
    /// Writes a byte count followed by that many RoleData_Dword records, each encoded by
    /// EncodeRoleData_Dword into the same buffer.
    /// </summary>
    public static int EncodeGC_ROLEDATA_SYNC(object pHost, NetData poNetData)
    {
        GC_ROLEDATA_SYNC stSend = (GC_ROLEDATA_SYNC)pHost;
        if (poNetData.AddByte(stSend.byDwordCount) == -1) { return -1; }
        // byDwordCount is a byte, so it never exceeds 255, and this loop bound never cuts the list
        // short. A count of 255 runs i from 0 to 254 and writes all 255 records.
        for (int i = 0; i < 255; i++)
        {
            if (i >= stSend.byDwordCount) break;
            if (CliProto.EncodeRoleData_Dword(stSend.stRoleDatas[i], poNetData) == -1) { return -1; }
        }
        return poNetData.GetDataLen();
    }
    /// <summary>
    /// Mirror of the encoder: reads the byte count, then decodes each record and stores it at its
    /// index in stRoleDatas.
    /// </summary>
    public static int DecodeGC_ROLEDATA_SYNC(ref object pHost, NetData poNetData)
    {
        GC_ROLEDATA_SYNC pRecv = new GC_ROLEDATA_SYNC();
        pHost = pRecv;
        // pHostInner is reused for every record in the loop below, so each element takes whatever
        // object the inner decoder leaves there on that pass.
        object pHostInner = new object();
        if (poNetData.DelByte(ref pRecv.byDwordCount) == -1) { return -1; }
        for (int i = 0; i < 255; i++)
        {
            if (i >= pRecv.byDwordCount) break;
            // A failure on record i returns -1 and leaves records before i already stored in
            // pRecv, which the caller can still reach through pHost.
            if (CliProto.DecodeRoleData_Dword(ref pHostInner, poNetData) == -1) { return -1; }
            pRecv.stRoleDatas[i] = (RoleData_Dword)pHostInner;
        }
        return 1;
    }

    /// <summary>
    /// Sends a single dword role id.
    /// </summary>
    public static int EncodeCG_SET_RECOMMANDER_REQ(object pHost, NetData poNetData)
    {
        CG_SET_RECOMMANDER_REQ stSend = (CG_SET_RECOMMANDER_REQ)pHost;
        if (poNetData.AddDword(stSend.dwRoleId) == -1) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_SET_RECOMMANDER_REQ(ref object pHost, NetData poNetData)
    {
        CG_SET_RECOMMANDER_REQ pRecv = new CG_SET_RECOMMANDER_REQ();
        pHost = pRecv;
        if (poNetData.DelDword(ref pRecv.dwRoleId) == -1) { return -1; }
        return 1;
    }
    /// <summary>
    /// Writes the fight result fields in a fixed order. HP values go as signed ints, so they can
    /// carry negatives, while gold goes as a 64-bit unsigned value. The nested fight procedure
    /// comes last.
    /// </summary>
    public static int EncodeGC_FIGHT_ACK(object pHost, NetData poNetData)
    {
        GC_FIGHT_ACK stSend = (GC_FIGHT_ACK)pHost;
        if (poNetData.AddDword(stSend.dwErrCode) == -1) { return -1; }
        if (poNetData.AddByte(stSend.byType) == -1) { return -1; }
        if (poNetData.AddByte(stSend.byWin) == -1) { return -1; }
        if (poNetData.AddDword(stSend.dwTargetId) == -1) { return -1; }
        if (poNetData.AddInt(stSend.nAttackerHP) == -1) { return -1; }
        if (poNetData.AddInt(stSend.nAttackeeHP) == -1) { return -1; }
        if (poNetData.AddDword(stSend.dwSP) == -1) { return -1; }
        if (poNetData.AddDword(stSend.dwExp) == -1) { return -1; }
        // qwGold takes eight bytes through AddUint64, and DelUint64 in the decoder reads eight
        // bytes back. Both sides must agree on that width for the fight procedure after it to line
        // up.
        if (poNetData.AddUint64(stSend.qwGold) == -1) { return -1; }
        if (HeadProto.EncodeSFightProcedure(stSend.stFightProcedure, poNetData) == -1) { return -1; }
        return poNetData.GetDataLen();
    }
    /// <summary>
    /// Reads the same ten items in the same order as EncodeGC_FIGHT_ACK and returns -1 at the first
    /// read that fails.
    /// </summary>
    public static int DecodeGC_FIGHT_ACK(ref object pHost, NetData poNetData)
    {
        GC_FIGHT_ACK pRecv = new GC_FIGHT_ACK();
        pHost = pRecv;
        object pHostInner = new object();
        if (poNetData.DelDword(ref pRecv.dwErrCode) == -1) { return -1; }
        if (poNetData.DelByte(ref pRecv.byType) == -1) { return -1; }
        if (poNetData.DelByte(ref pRecv.byWin) == -1) { return -1; }
        if (poNetData.DelDword(ref pRecv.dwTargetId) == -1) { return -1; }
        if (poNetData.DelInt(ref pRecv.nAttackerHP) == -1) { return -1; }
        if (poNetData.DelInt(ref pRecv.nAttackeeHP) == -1) { return -1; }
        if (poNetData.DelDword(ref pRecv.dwSP) == -1) { return -1; }
        if (poNetData.DelDword(ref pRecv.dwExp) == -1) { return -1; }
        if (poNetData.DelUint64(ref pRecv.qwGold) == -1) { return -1; }
        if (HeadProto.DecodeSFightProcedure(ref pHostInner, poNetData) == -1) { return -1; }
        pRecv.stFightProcedure = (SFightProcedure)pHostInner;
        return 1;
    }
    /// <summary>
    /// Writes the target id, then a nested SPlayerBaseInfo encoded by HeadProto into the same
    /// buffer.
    /// </summary>
    public static int EncodeGC_QUERY_PLAYER_BASE_INFO_ACK(object pHost, NetData poNetData)
    {
        GC_QUERY_PLAYER_BASE_INFO_ACK stSend = (GC_QUERY_PLAYER_BASE_INFO_ACK)pHost;
        if (poNetData.AddDword(stSend.dwTargetId) == -1) { return -1; }
        if (HeadProto.EncodeSPlayerBaseInfo(stSend.stInfo, poNetData) == -1) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_QUERY_PLAYER_BASE_INFO_ACK(ref object pHost, NetData poNetData)
    {
        GC_QUERY_PLAYER_BASE_INFO_ACK pRecv = new GC_QUERY_PLAYER_BASE_INFO_ACK();
        pHost = pRecv;
        object pHostInner = new object();
        if (poNetData.DelDword(ref pRecv.dwTargetId) == -1) { return -1; }
        if (HeadProto.DecodeSPlayerBaseInfo(ref pHostInner, poNetData) == -1) { return -1; }
        pRecv.stInfo = (SPlayerBaseInfo)pHostInner;
        return 1;
    }
    /// <summary>
    /// Writes the role id, then ten nested packages in a fixed order, from role info through
    /// badges. Each one is encoded by its own HeadProto method, and the decoder must consume them
    /// in exactly this sequence.
    /// </summary>
    public static int EncodeGC_GM_QUERY_ROLEINFO_ACK(object pHost, NetData poNetData)
    {
        GC_GM_QUERY_ROLEINFO_ACK stSend = (GC_GM_QUERY_ROLEINFO_ACK)pHost;
        if (poNetData.AddDword(stSend.dwRoleId) == -1) { return -1; }
        if (HeadProto.EncodeRoleInfo(stSend.stRoleInfo, poNetData) == -1) { return -1; }
        if (HeadProto.EncodeRoleProp(stSend.stRoleProp, poNetData) == -1) { return -1; }
        if (HeadProto.EncodeMercenarysPkg(stSend.stMercenarys, poNetData) == -1) { return -1; }
        if (HeadProto.EncodeFollowsPkg(stSend.stFollows, poNetData) == -1) { return -1; }
        if (HeadProto.EncodeFollowersPkg(stSend.stFollowers, poNetData) == -1) { return -1; }
        if (HeadProto.EncodeSkillsPkg(stSend.stSkills, poNetData) == -1) { return -1; }
        if (HeadProto.EncodeEquipsPkg(stSend.stEquips, poNetData) == -1) { return -1; }
        if (HeadProto.EncodeItemsPkg(stSend.stItems, poNetData) == -1) { return -1; }
        if (HeadProto.EncodeDailyTasksPkg(stSend.stDailyTasks, poNetData) == -1) { return -1; }
        if (HeadProto.EncodeBadgesPkg(stSend.stBadge, poNetData) == -1) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_GM_QUERY_ROLEINFO_ACK(ref object pHost, NetData poNetData)
    {
        GC_GM_QUERY_ROLEINFO_ACK pRecv = new GC_GM_QUERY_ROLEINFO_ACK();
        pHost = pRecv;
        // pHostInner is reused for all ten nested decodes. Each result is cast and copied into its
        // field right after its decode call, before the next call reuses the slot.
        object pHostInner = new object();
        if (poNetData.DelDword(ref pRecv.dwRoleId) == -1) { return -1; }
        if (HeadProto.DecodeRoleInfo(ref pHostInner, poNetData) == -1) { return -1; }
        pRecv.stRoleInfo = (RoleInfo)pHostInner;
        if (HeadProto.DecodeRoleProp(ref pHostInner, poNetData) == -1) { return -1; }
        pRecv.stRoleProp = (RoleProp)pHostInner;
        if (HeadProto.DecodeMercenarysPkg(ref pHostInner, poNetData) == -1) { return -1; }
        pRecv.stMercenarys = (MercenarysPkg)pHostInner;
        if (HeadProto.DecodeFollowsPkg(ref pHostInner, poNetData) == -1) { return -1; }
        pRecv.stFollows = (FollowsPkg)pHostInner;
        if (HeadProto.DecodeFollowersPkg(ref pHostInner, poNetData) == -1) { return -1; }
        pRecv.stFollowers = (FollowersPkg)pHostInner;
        if (HeadProto.DecodeSkillsPkg(ref pHostInner, poNetData) == -1) { return -1; }
        pRecv.stSkills = (SkillsPkg)pHostInner;
        if (HeadProto.DecodeEquipsPkg(ref pHostInner, poNetData) == -1) { return -1; }
        pRecv.stEquips = (EquipsPkg)pHostInner;
        if (HeadProto.DecodeItemsPkg(ref pHostInner, poNetData) == -1) { return -1; }
        pRecv.stItems = (ItemsPkg)pHostInner;
        if (HeadProto.DecodeDailyTasksPkg(ref pHostInner, poNetData) == -1) { return -1; }
        pRecv.stDailyTasks = (DailyTasksPkg)pHostInner;
        if (HeadProto.DecodeBadgesPkg(ref pHostInner, poNetData) == -1) { return -1; }
        pRecv.stBadge = (BadgesPkg)pHostInner;
        return 1;
    }
    /// <summary>
    /// Sends one byte giving the equip slot position.
    /// </summary>
    public static int EncodeCG_EQUIP_SLOT_BUILD_ACCELERATE_REQ(object pHost, NetData poNetData)
    {
        CG_EQUIP_SLOT_BUILD_ACCELERATE_REQ stSend = (CG_EQUIP_SLOT_BUILD_ACCELERATE_REQ)pHost;
        if (poNetData.AddByte(stSend.byPosition) == -1) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_EQUIP_SLOT_BUILD_ACCELERATE_REQ(ref object pHost, NetData poNetData)
    {
        CG_EQUIP_SLOT_BUILD_ACCELERATE_REQ pRecv = new CG_EQUIP_SLOT_BUILD_ACCELERATE_REQ();
        pHost = pRecv;
        if (poNetData.DelByte(ref pRecv.byPosition) == -1) { return -1; }
        return 1;
    }
    /// <summary>
    /// Sends a byte for the operation mode followed by a 64-bit quantity.
    /// </summary>
    public static int EncodeCG_BANK_OP_REQ(object pHost, NetData poNetData)
    {
        CG_BANK_OP_REQ stSend = (CG_BANK_OP_REQ)pHost;
        if (poNetData.AddByte(stSend.byOpMod) == -1) { return -1; }
        if (poNetData.AddUint64(stSend.qwQuantity) == -1) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_BANK_OP_REQ(ref object pHost, NetData poNetData)
    {
        CG_BANK_OP_REQ pRecv = new CG_BANK_OP_REQ();
        pHost = pRecv;
        if (poNetData.DelByte(ref pRecv.byOpMod) == -1) { return -1; }
        if (poNetData.DelUint64(ref pRecv.qwQuantity) == -1) { return -1; }
        return 1;
    }
    /// <summary>
    /// A one-field message carrying only a dword error code.
    /// </summary>
    public static int EncodeGC_CREATE_ACK(object pHost, NetData poNetData)
    {
        GC_CREATE_ACK stSend = (GC_CREATE_ACK)pHost;
        if (poNetData.AddDword(stSend.dwErrCode) == -1) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_CREATE_ACK(ref object pHost, NetData poNetData)
    {
        GC_CREATE_ACK pRecv = new GC_CREATE_ACK();
        pHost = pRecv;
        if (poNetData.DelDword(ref pRecv.dwErrCode) == -1) { return -1; }
        return 1;
    }
    /// <summary>
    /// Sends the gift code as one string, with 128 passed to AddString as the length limit.
    /// DecodeCG_GIFT_CODE_AWARD_REQ passes the same 128 to DelString.
    /// </summary>
    public static int EncodeCG_GIFT_CODE_AWARD_REQ(object pHost, NetData poNetData)
    {
        CG_GIFT_CODE_AWARD_REQ stSend = (CG_GIFT_CODE_AWARD_REQ)pHost;
        if (poNetData.AddString(stSend.szCode, 128) == -1) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_GIFT_CODE_AWARD_REQ(ref object pHost, NetData poNetData)
    {
        CG_GIFT_CODE_AWARD_REQ pRecv = new CG_GIFT_CODE_AWARD_REQ();
        pHost = pRecv;
        if (poNetData.DelString(ref pRecv.szCode, 128) == -1) { return -1; }
        return 1;
    }
    /// <summary>
    /// The request has no fields. The method writes nothing and returns the buffer length
    /// unchanged, so the message body is empty.
    /// </summary>
    public static int EncodeCG_GET_PLAYER_IDENTITY_LIST_REQ(object pHost, NetData poNetData)
    {
        CG_GET_PLAYER_IDENTITY_LIST_REQ stSend = (CG_GET_PLAYER_IDENTITY_LIST_REQ)pHost;
        return poNetData.GetDataLen();
    }
    /// <summary>
    /// Decoding an empty request reads nothing and always succeeds with a default-constructed
    /// message.
    /// </summary>
    public static int DecodeCG_GET_PLAYER_IDENTITY_LIST_REQ(ref object pHost, NetData poNetData)
    {
        CG_GET_PLAYER_IDENTITY_LIST_REQ pRecv = new CG_GET_PLAYER_IDENTITY_LIST_REQ();
        pHost = pRecv;
        return 1;
    }
    /// <summary>
    /// Sends a word length followed by that many raw bytes from byInfo, one AddByte per byte,
    /// capped at 1024 by the loop bound.
    /// </summary>
    public static int EncodeCG_RELOGIN_REQ(object pHost, NetData poNetData)
    {
        CG_RELOGIN_REQ stSend = (CG_RELOGIN_REQ)pHost;
        if (poNetData.AddWord(stSend.wInfoLen) == -1) { return -1; }
        for (int i = 0; i < 1024; i++)
        {
            if (i >= stSend.wInfoLen) break;
            if (poNetData.AddByte(stSend.byInfo[i]) == -1) { return -1; }
        }
        return poNetData.GetDataLen();
    }
    /// <summary>
    /// Reads the word length, then that many bytes into byInfo by index. As with the encoder, at
    /// most 1024 bytes are read.
    /// </summary>
    public static int DecodeCG_RELOGIN_REQ(ref object pHost, NetData poNetData)
    {
        CG_RELOGIN_REQ pRecv = new CG_RELOGIN_REQ();
        pHost = pRecv;
        if (poNetData.DelWord(ref pRecv.wInfoLen) == -1) { return -1; }
        for (int i = 0; i < 1024; i++)
        {
            if (i >= pRecv.wInfoLen) break;
            if (poNetData.DelByte(ref pRecv.byInfo[i]) == -1) { return -1; }
        }
        return 1;
    }
    /// <summary>
    /// An empty request, so only the cast and the length query run.
    /// </summary>
    public static int EncodeCG_ADD_DAILY_MAX_TASK_COUNT_REQ(object pHost, NetData poNetData)
    {
        CG_ADD_DAILY_MAX_TASK_COUNT_REQ stSend = (CG_ADD_DAILY_MAX_TASK_COUNT_REQ)pHost;
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_ADD_DAILY_MAX_TASK_COUNT_REQ(ref object pHost, NetData poNetData)
    {
        CG_ADD_DAILY_MAX_TASK_COUNT_REQ pRecv = new CG_ADD_DAILY_MAX_TASK_COUNT_REQ();
        pHost = pRecv;
        return 1;
    }
    /// <summary>
    /// Sends only the activity type dword.
    /// </summary>
    public static int EncodeGC_ACTIVITY_START_NTF(object pHost, NetData poNetData)
    {
        GC_ACTIVITY_START_NTF stSend = (GC_ACTIVITY_START_NTF)pHost;
        if (poNetData.AddDword(stSend.dwActivityType) == -1) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_ACTIVITY_START_NTF(ref object pHost, NetData poNetData)
    {
        GC_ACTIVITY_START_NTF pRecv = new GC_ACTIVITY_START_NTF();
        pHost = pRecv;
        if (poNetData.DelDword(ref pRecv.dwActivityType) == -1) { return -1; }
        return 1;
    }
    /// <summary>
    /// An empty request, so no fields are written.
    /// </summary>
    public static int EncodeCG_GUMBLING_ADVANCED_CLEAR_CD_REQ(object pHost, NetData poNetData)
    {
        CG_GUMBLING_ADVANCED_CLEAR_CD_REQ stSend = (CG_GUMBLING_ADVANCED_CLEAR_CD_REQ)pHost;
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_GUMBLING_ADVANCED_CLEAR_CD_REQ(ref object pHost, NetData poNetData)
    {
        CG_GUMBLING_ADVANCED_CLEAR_CD_REQ pRecv = new CG_GUMBLING_ADVANCED_CLEAR_CD_REQ();
        pHost = pRecv;
        return 1;
    }
    /// <summary>
    /// The whole body is one nested GUILD_FIGHT_PLAYER_RANK_PAGE encoded by HeadProto.
    /// </summary>
    public static int EncodeGC_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_ACK(object pHost, NetData poNetData)
    {
        GC_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_ACK stSend = (GC_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_ACK)pHost;
        if (HeadProto.EncodeGUILD_FIGHT_PLAYER_RANK_PAGE(stSend.stPage, poNetData) == -1) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_ACK(ref object pHost, NetData poNetData)
    {
        GC_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_ACK pRecv = new GC_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_ACK();
        pHost = pRecv;
        object pHostInner = new object();
        if (HeadProto.DecodeGUILD_FIGHT_PLAYER_RANK_PAGE(ref pHostInner, poNetData) == -1) { return -1; }
        pRecv.stPage = (GUILD_FIGHT_PLAYER_RANK_PAGE)pHostInner;
        return 1;
    }
    /// <summary>
    /// Sends the activity type and then a string, with 1024 passed as the length limit on both
    /// encode and decode.
    /// </summary>
    public static int EncodeGC_ACTIVITY_STREAM_NTF(object pHost, NetData poNetData)
    {
        GC_ACTIVITY_STREAM_NTF stSend = (GC_ACTIVITY_STREAM_NTF)pHost;
        if (poNetData.AddDword(stSend.dwActivityType) == -1) { return -1; }
        if (poNetData.AddString(stSend.szData, 1024) == -1) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_ACTIVITY_STREAM_NTF(ref object pHost, NetData poNetData)
    {
        GC_ACTIVITY_STREAM_NTF pRecv = new GC_ACTIVITY_STREAM_NTF();
        pHost = pRecv;
        if (poNetData.DelDword(ref pRecv.dwActivityType) == -1) { return -1; }
        if (poNetData.DelString(ref pRecv.szData, 1024) == -1) { return -1; }
        return 1;
    }
    /// <summary>
    /// An empty request, so no fields are written.
    /// </summary>
    public static int EncodeCG_GUMBLING_ADVANCED_STATE_REQ(object pHost, NetData poNetData)
    {
        CG_GUMBLING_ADVANCED_STATE_REQ stSend = (CG_GUMBLING_ADVANCED_STATE_REQ)pHost;
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_GUMBLING_ADVANCED_STATE_REQ(ref object pHost, NetData poNetData)
    {
        CG_GUMBLING_ADVANCED_STATE_REQ pRecv = new CG_GUMBLING_ADVANCED_STATE_REQ();
        pHost = pRecv;
        return 1;
    }
    /// <summary>
    /// An empty request, so no fields are written.
    /// </summary>
    public static int EncodeCG_WORLD_BOSS_STATE_REQ(object pHost, NetData poNetData)
    {
        CG_WORLD_BOSS_STATE_REQ stSend = (CG_WORLD_BOSS_STATE_REQ)pHost;
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_WORLD_BOSS_STATE_REQ(ref object pHost, NetData poNetData)
    {
        CG_WORLD_BOSS_STATE_REQ pRecv = new CG_WORLD_BOSS_STATE_REQ();
        pHost = pRecv;
        return 1;
    }
    /// <summary>
    /// Sends the task id dword and then a single byte flag.
    /// </summary>
    public static int EncodeCG_QUEST_TASK_DO_REQ(object pHost, NetData poNetData)
    {
        CG_QUEST_TASK_DO_REQ stSend = (CG_QUEST_TASK_DO_REQ)pHost;
        if (poNetData.AddDword(stSend.dwTaskId) == -1) { return -1; }
        if (poNetData.AddByte(stSend.byIsUseMoney) == -1) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_QUEST_TASK_DO_REQ(ref object pHost, NetData poNetData)
    {
        CG_QUEST_TASK_DO_REQ pRecv = new CG_QUEST_TASK_DO_REQ();
        pHost = pRecv;
        if (poNetData.DelDword(ref pRecv.dwTaskId) == -1) { return -1; }
        if (poNetData.DelByte(ref pRecv.byIsUseMoney) == -1) { return -1; }
        return 1;
    }
    /// <summary>
    /// Sends the guild id and then the task id, both as dwords in that order.
    /// </summary>
    public static int EncodeCG_GUILD_QUEST_TASK_DO_REQ(object pHost, NetData poNetData)
    {
        CG_GUILD_QUEST_TASK_DO_REQ stSend = (CG_GUILD_QUEST_TASK_DO_REQ)pHost;
        if (poNetData.AddDword(stSend.dwGuildId) == -1) { return -1; }
        if (poNetData.AddDword(stSend.dwTaskId) == -1) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_GUILD_QUEST_TASK_DO_REQ(ref object pHost, NetData poNetData)
    {
        CG_GUILD_QUEST_TASK_DO_REQ pRecv = new CG_GUILD_QUEST_TASK_DO_REQ();
        pHost = pRecv;
        if (poNetData.DelDword(ref pRecv.dwGuildId) == -1) { return -1; }
        if (poNetData.DelDword(ref pRecv.dwTaskId) == -1) { return -1; }
        return 1;
    }
    /// <summary>
    /// Sends four dwords in a fixed order: role id, buff type, place id and place role id.
    /// </summary>
    public static int EncodeCG_SNATCH_PLACE_PK_REQ(object pHost, NetData poNetData)
    {
        CG_SNATCH_PLACE_PK_REQ stSend = (CG_SNATCH_PLACE_PK_REQ)pHost;
        if (poNetData.AddDword(stSend.dwRoleId) == -1) { return -1; }
        if (poNetData.AddDword(stSend.dwBuffType) == -1) { return -1; }
        if (poNetData.AddDword(stSend.dwPlaceId) == -1) { return -1; }
        if (poNetData.AddDword(stSend.dwPlaceRoleId) == -1) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_SNATCH_PLACE_PK_REQ(ref object pHost, NetData poNetData)
    {
        CG_SNATCH_PLACE_PK_REQ pRecv = new CG_SNATCH_PLACE_PK_REQ();
        pHost = pRecv;
        if (poNetData.DelDword(ref pRecv.dwRoleId) == -1) { return -1; }
        if (poNetData.DelDword(ref pRecv.dwBuffType) == -1) { return -1; }
        if (poNetData.DelDword(ref pRecv.dwPlaceId) == -1) { return -1; }
        if (poNetData.DelDword(ref pRecv.dwPlaceRoleId) == -1) { return -1; }
        return 1;
    }
    /// <summary>
    /// The whole body is one nested NTF_PACKET encoded by HeadProto.
    /// </summary>
    public static int EncodeGC_NTF_PACKET(object pHost, NetData poNetData)
    {
        GC_NTF_PACKET stSend = (GC_NTF_PACKET)pHost;
        if (HeadProto.EncodeNTF_PACKET(stSend.stntf, poNetData) == -1) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_NTF_PACKET(ref object pHost, NetData poNetData)
    {
        GC_NTF_PACKET pRecv = new GC_NTF_PACKET();
        pHost = pRecv;
        object pHostInner = new object();
        if (HeadProto.DecodeNTF_PACKET(ref pHostInner, poNetData) == -1) { return -1; }
        pRecv.stntf = (NTF_PACKET)pHostInner;
        return 1;
    }
    /// <summary>
    /// Sends the equip id and then the auxiliary item id, both as dwords.
    /// </summary>
    public static int EncodeCG_COMPOSE_EQUIP_REQ(object pHost, NetData poNetData)
    {
        CG_COMPOSE_EQUIP_REQ stSend = (CG_COMPOSE_EQUIP_REQ)pHost;
        if (poNetData.AddDword(stSend.dwEquipId) == -1) { return -1; }
        if (poNetData.AddDword(stSend.dwAuxItemId) == -1) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_COMPOSE_EQUIP_REQ(ref object pHost, NetData poNetData)
    {
        CG_COMPOSE_EQUIP_REQ pRecv = new CG_COMPOSE_EQUIP_REQ();
        pHost = pRecv;
        if (poNetData.DelDword(ref pRecv.dwEquipId) == -1) { return -1; }
        if (poNetData.DelDword(ref pRecv.dwAuxItemId) == -1) { return -1; }
        return 1;
    }
    /// <summary>
    /// Sends only the target id dword.
    /// </summary>
    public static int EncodeCG_GET_DAILY_TARGET_AWARD_REQ(object pHost, NetData poNetData)
    {
        CG_GET_DAILY_TARGET_AWARD_REQ stSend = (CG_GET_DAILY_TARGET_AWARD_REQ)pHost;
        if (poNetData.AddDword(stSend.dwTargetId) == -1) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_GET_DAILY_TARGET_AWARD_REQ(ref object pHost, NetData poNetData)
    {
        CG_GET_DAILY_TARGET_AWARD_REQ pRecv = new CG_GET_DAILY_TARGET_AWARD_REQ();
        pHost = pRecv;
        if (poNetData.DelDword(ref pRecv.dwTargetId) == -1) { return -1; }
        return 1;
    }
    /// <summary>
    /// Writes four header dwords, then guild rank records. The record loop does not use
    /// dwPageGuildsNum.
    /// </summary>
    public static int EncodeGC_ACTIVITY_GUILD_RANK_ACK(object pHost, NetData poNetData)
    {
        GC_ACTIVITY_GUILD_RANK_ACK stSend = (GC_ACTIVITY_GUILD_RANK_ACK)pHost;
        if (poNetData.AddDword(stSend.dwActivityType) == -1) { return -1; }
        if (poNetData.AddDword(stSend.dwTotalGuildsNum) == -1) { return -1; }
        if (poNetData.AddDword(stSend.dwPageGuildsNum) == -1) { return -1; }
        if (poNetData.AddDword(stSend.dwPageIndex) == -1) { return -1; }
        // Records are written until 20 have gone out or the array ends, whichever comes first. For
        // example, an array of 12 writes 12 records and an array of 30 writes 20.
        for (int i = 0; i < 20 && i < stSend.stPageGuildsData.Length; i++)
        {
            if (HeadProto.EncodeGUILD_RANK_INFO(stSend.stPageGuildsData[i], poNetData) == -1) { return -1; }
        }
        return poNetData.GetDataLen();
    }
    /// <summary>
    /// Reads the four header dwords and then a fixed block of guild rank records.
    /// </summary>
    public static int DecodeGC_ACTIVITY_GUILD_RANK_ACK(ref object pHost, NetData poNetData)
    {
        GC_ACTIVITY_GUILD_RANK_ACK pRecv = new GC_ACTIVITY_GUILD_RANK_ACK();
        pHost = pRecv;
        object pHostInner = new object();
        if (poNetData.DelDword(ref pRecv.dwActivityType) == -1) { return -1; }
        if (poNetData.DelDword(ref pRecv.dwTotalGuildsNum) == -1) { return -1; }
        if (poNetData.DelDword(ref pRecv.dwPageGuildsNum) == -1) { return -1; }
        if (poNetData.DelDword(ref pRecv.dwPageIndex) == -1) { return -1; }
        // The decoder always reads exactly 20 GUILD_RANK_INFO records, independent of
        // dwPageGuildsNum. The buffer must therefore hold 20 encoded records after the header for
        // this to return 1.
        for (int i = 0; i < 20; i++)
        {
            if (HeadProto.DecodeGUILD_RANK_INFO(ref pHostInner, poNetData) == -1) { return -1; }
            pRecv.stPageGuildsData[i] = (GUILD_RANK_INFO)pHostInner;
        }
        return 1;
    }
    /// <summary>
    /// An empty request, so no fields are written.
    /// </summary>
    public static int EncodeCG_GET_ROLE_LIST_REQ(object pHost, NetData poNetData)
    {
        CG_GET_ROLE_LIST_REQ stSend = (CG_GET_ROLE_LIST_REQ)pHost;
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_GET_ROLE_LIST_REQ(ref object pHost, NetData poNetData)
    {
        CG_GET_ROLE_LIST_REQ pRecv = new CG_GET_ROLE_LIST_REQ();
        pHost = pRecv;
        return 1;
    }
    /// <summary>
    /// Writes the error code, then the nickname with a 32 limit, then the image string with a 64 *
    /// 4 = 256 limit. DecodeGC_CHANGE_NAME_IMAGE_ACK passes the same two limits, in the same order,
    /// to DelString.
    /// </summary>
    public static int EncodeGC_CHANGE_NAME_IMAGE_ACK(object pHost, NetData poNetData)
    {
        GC_CHANGE_NAME_IMAGE_ACK stSend = (GC_CHANGE_NAME_IMAGE_ACK)pHost;
        if (poNetData.AddDword(stSend.dwErrCode) == -1) { return -1; }
        if (poNetData.AddString(stSend.szNick, 32) == -1) { return -1; }
        if (poNetData.AddString(stSend.szImage, 64 * 4) == -1) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_CHANGE_NAME_IMAGE_ACK(ref object pHost, NetData poNetData)
    {
        GC_CHANGE_NAME_IMAGE_ACK pRecv = new GC_CHANGE_NAME_IMAGE_ACK();
        pHost = pRecv;
        if (poNetData.DelDword(ref pRecv.dwErrCode) == -1) { return -1; }
        if (poNetData.DelString(ref pRecv.szNick, 32) == -1) { return -1; }
        if (poNetData.DelString(ref pRecv.szImage, 64 * 4) == -1) { return -1; }
        return 1;
    }
}
