/*
 * Static encoder and decoder pairs that move game protocol messages between typed message objects
 * and a NetData buffer, one field at a time in a fixed order. Each encoder casts the untyped pHost
 * to its message type, appends the fields with NetData Add calls and returns
 * poNetData.GetDataLen(). Each decoder builds a new message, hands it back through pHost at once,
 * reads the same fields with the matching Del calls and returns 1. A -1 from NetData or from a
 * nested HeadProto codec stops the method, which then returns -1 itself. Nested structures and
 * counted arrays go through HeadProto, so each encoder, its decoder and the HeadProto codecs must
 * agree on field order and width.
 */
using UnityEngine;

public partial class CliProto
{
    //create role
    public static int DecodeCG_CREATE_REQ(ref object pHost, NetData poNetData)
    {
        // The new request goes out through pHost before any field is read. If a read fails and -1
        // is returned, the caller still holds a partly filled object whose later fields keep their
        // default values.
        CG_CREATE_REQ pstCG_CREATE_REQ = new CG_CREATE_REQ();
        pHost = pstCG_CREATE_REQ;
        if (-1 == poNetData.DelByte(ref pstCG_CREATE_REQ.byGender)) { return -1; }
        if (-1 == poNetData.DelByte(ref pstCG_CREATE_REQ.byRace)) { return -1; }
        // Name and image are read as bounded strings, with 32 and 256 passed to DelString as their
        // limits. The order gender, race, name, image is the wire order, and the sender must write
        // the fields in that order.
        if (-1 == poNetData.DelString(ref pstCG_CREATE_REQ.szName, 32)) { return -1; }
        if (-1 == poNetData.DelString(ref pstCG_CREATE_REQ.szImage, 256)) { return -1; }
        // Decoders report success as 1, while encoders report the buffer length, so callers must
        // not read the two results the same way.
        return 1;
    }
    public static int EncodeGC_ROLEQWDATA_SYNC(object pHost, NetData poNetData)
    {
        // The cast throws if pHost holds a different message type, so each message object must be
        // handed to its own encoder.
        GC_ROLEQWDATA_SYNC pstGC_ROLEQWDATA_SYNC = (GC_ROLEQWDATA_SYNC)pHost;
        // Gold and price are both written as 64-bit unsigned values. The decoder below reads them
        // back in the same order with DelUint64, and changing the width on one side only would
        // shift every later read.
        if (-1 == poNetData.AddUint64(pstGC_ROLEQWDATA_SYNC.qwGold)) { return -1; }
        if (-1 == poNetData.AddUint64(pstGC_ROLEQWDATA_SYNC.qwPrice)) { return -1; }
        // The result is the length poNetData reports after these appends. Because it is a length
        // and not 1, a caller can tell success from failure only by comparing it with -1.
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_ROLEQWDATA_SYNC(ref object pHost, NetData poNetData)
    {
        GC_ROLEQWDATA_SYNC pstGC_ROLEQWDATA_SYNC = new GC_ROLEQWDATA_SYNC();
        pHost = pstGC_ROLEQWDATA_SYNC;
        if (-1 == poNetData.DelUint64(ref pstGC_ROLEQWDATA_SYNC.qwGold)) { return -1; }
        if (-1 == poNetData.DelUint64(ref pstGC_ROLEQWDATA_SYNC.qwPrice)) { return -1; }
        return 1;
    }
    public static int EncodeCG_ITEM_USE_REQ(object pHost, NetData poNetData)
    {
        CG_ITEM_USE_REQ pstCG_ITEM_USE_REQ = (CG_ITEM_USE_REQ)pHost;
        // The template id is the only field, so the wire form of this request is a single dword.
        if (-1 == poNetData.AddDword(pstCG_ITEM_USE_REQ.dwTemplateId)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_ITEM_USE_REQ(ref object pHost, NetData poNetData)
    {
        CG_ITEM_USE_REQ pstCG_ITEM_USE_REQ = new CG_ITEM_USE_REQ();
        pHost = pstCG_ITEM_USE_REQ;
        if (-1 == poNetData.DelDword(ref pstCG_ITEM_USE_REQ.dwTemplateId)) { return -1; }
        return 1;
    }
    public static int EncodeCG_GOLD_RANK_REQ(object pHost, NetData poNetData)
    {
        CG_GOLD_RANK_REQ pstCG_GOLD_RANK_REQ = (CG_GOLD_RANK_REQ)pHost;
        // wCursor is written with AddWord, so the decoder must read it with DelWord. Mixing widths
        // between the two sides would misalign whatever the buffer holds after it.
        if (-1 == poNetData.AddWord(pstCG_GOLD_RANK_REQ.wCursor)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_GOLD_RANK_REQ(ref object pHost, NetData poNetData)
    {
        CG_GOLD_RANK_REQ pstCG_GOLD_RANK_REQ = new CG_GOLD_RANK_REQ();
        pHost = pstCG_GOLD_RANK_REQ;
        if (-1 == poNetData.DelWord(ref pstCG_GOLD_RANK_REQ.wCursor)) { return -1; }
        return 1;
    }
    public static int EncodeGC_GUMBLING_ROLL_ACK(object pHost, NetData poNetData)
    {
        GC_GUMBLING_ROLL_ACK pstGC_GUMBLING_ROLL_ACK = (GC_GUMBLING_ROLL_ACK)pHost;
        // The error code comes before the result. The decoder reads them in this order, and
        // swapping them on one side only would exchange the two values without any failure being
        // reported.
        if (-1 == poNetData.AddDword(pstGC_GUMBLING_ROLL_ACK.dwErrCode)) { return -1; }
        if (-1 == poNetData.AddDword(pstGC_GUMBLING_ROLL_ACK.dwResult)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_GUMBLING_ROLL_ACK(ref object pHost, NetData poNetData)
    {
        GC_GUMBLING_ROLL_ACK pstGC_GUMBLING_ROLL_ACK = new GC_GUMBLING_ROLL_ACK();
        pHost = pstGC_GUMBLING_ROLL_ACK;
        if (-1 == poNetData.DelDword(ref pstGC_GUMBLING_ROLL_ACK.dwErrCode)) { return -1; }
        if (-1 == poNetData.DelDword(ref pstGC_GUMBLING_ROLL_ACK.dwResult)) { return -1; }
        return 1;
    }
    public static int EncodeGC_GUILD_DESPOSE_ACK(object pHost, NetData poNetData)
    {
        GC_GUILD_DESPOSE_ACK pstGC_GUILD_DESPOSE_ACK = (GC_GUILD_DESPOSE_ACK)pHost;
        // Same two-dword layout as the guild leave acknowledgement below: error code first, then
        // guild id.
        if (-1 == poNetData.AddDword(pstGC_GUILD_DESPOSE_ACK.dwErrCode)) { return -1; }
        if (-1 == poNetData.AddDword(pstGC_GUILD_DESPOSE_ACK.dwGuildId)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_GUILD_DESPOSE_ACK(ref object pHost, NetData poNetData)
    {
        GC_GUILD_DESPOSE_ACK pstGC_GUILD_DESPOSE_ACK = new GC_GUILD_DESPOSE_ACK();
        pHost = pstGC_GUILD_DESPOSE_ACK;
        if (-1 == poNetData.DelDword(ref pstGC_GUILD_DESPOSE_ACK.dwErrCode)) { return -1; }
        if (-1 == poNetData.DelDword(ref pstGC_GUILD_DESPOSE_ACK.dwGuildId)) { return -1; }
        return 1;
    }
    public static int EncodeSFBMonsterDieAckParam(object pHost, NetData poNetData)
    {
        SFBMonsterDieAckParam pstSFBMonsterDieAckParam = (SFBMonsterDieAckParam)pHost;
        // Six dwords follow in fixed order, starting with gold and ending with the unbinded item
        // count. The decoder reads the same six in the same order.
        if (-1 == poNetData.AddDword(pstSFBMonsterDieAckParam.dwGold)) { return -1; }
        if (-1 == poNetData.AddDword(pstSFBMonsterDieAckParam.dwGem)) { return -1; }
        if (-1 == poNetData.AddDword(pstSFBMonsterDieAckParam.dwItemId)) { return -1; }
        if (-1 == poNetData.AddDword(pstSFBMonsterDieAckParam.dwItemCount)) { return -1; }
        if (-1 == poNetData.AddDword(pstSFBMonsterDieAckParam.dwItemBindedCount)) { return -1; }
        if (-1 == poNetData.AddDword(pstSFBMonsterDieAckParam.dwItemUnbindedCount)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeSFBMonsterDieAckParam(ref object pHost, NetData poNetData)
    {
        // The parameter object goes back through pHost before the six reads, so a failure after
        // gem, for example, leaves gold and gem filled and the item fields at their defaults.
        SFBMonsterDieAckParam pstSFBMonsterDieAckParam = new SFBMonsterDieAckParam();
        pHost = pstSFBMonsterDieAckParam;
        if (-1 == poNetData.DelDword(ref pstSFBMonsterDieAckParam.dwGold)) { return -1; }
        if (-1 == poNetData.DelDword(ref pstSFBMonsterDieAckParam.dwGem)) { return -1; }
        if (-1 == poNetData.DelDword(ref pstSFBMonsterDieAckParam.dwItemId)) { return -1; }
        if (-1 == poNetData.DelDword(ref pstSFBMonsterDieAckParam.dwItemCount)) { return -1; }
        if (-1 == poNetData.DelDword(ref pstSFBMonsterDieAckParam.dwItemBindedCount)) { return -1; }
        if (-1 == poNetData.DelDword(ref pstSFBMonsterDieAckParam.dwItemUnbindedCount)) { return -1; }
        return 1;
    }
    public static int EncodeGC_WORLD_BOSS_RANK_ACK(object pHost, NetData poNetData)
    {
        GC_WORLD_BOSS_RANK_ACK pstGC_WORLD_BOSS_RANK_ACK = (GC_WORLD_BOSS_RANK_ACK)pHost;
        if (-1 == poNetData.AddDword(pstGC_WORLD_BOSS_RANK_ACK.dwPage)) { return -1; }
        // The board is encoded by HeadProto right after the page dword, so its bytes follow the
        // page number. A -1 from that nested encoder aborts the whole message, and the page stays
        // appended.
        if (-1 == HeadProto.EncodeSWorldBossBoard(pstGC_WORLD_BOSS_RANK_ACK.stBoard, poNetData)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_WORLD_BOSS_RANK_ACK(ref object pHost, NetData poNetData)
    {
        GC_WORLD_BOSS_RANK_ACK pstGC_WORLD_BOSS_RANK_ACK = new GC_WORLD_BOSS_RANK_ACK();
        pHost = pstGC_WORLD_BOSS_RANK_ACK;
        // pvTmp0 only holds a place. HeadProto.DecodeSWorldBossBoard takes it by ref, and the
        // value left there is cast to SWorldBossBoard two lines down.
        object pvTmp0 = new object();
        if (-1 == poNetData.DelDword(ref pstGC_WORLD_BOSS_RANK_ACK.dwPage)) { return -1; }
        if (-1 == HeadProto.DecodeSWorldBossBoard(ref pvTmp0, poNetData)) return -1;
        // This cast throws if the nested decoder left anything other than an SWorldBossBoard in
        // pvTmp0.
        pstGC_WORLD_BOSS_RANK_ACK.stBoard = (SWorldBossBoard)pvTmp0;
        return 1;
    }
    public static int EncodeCG_CREATE_GUILD_REQ(object pHost, NetData poNetData)
    {
        CG_CREATE_GUILD_REQ pstCG_CREATE_GUILD_REQ = (CG_CREATE_GUILD_REQ)pHost;
        // The guild name is written as a string with limit 32, the same limit its decoder and the
        // guild rename request use.
        if (-1 == poNetData.AddString(pstCG_CREATE_GUILD_REQ.szName, 32)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_CREATE_GUILD_REQ(ref object pHost, NetData poNetData)
    {
        CG_CREATE_GUILD_REQ pstCG_CREATE_GUILD_REQ = new CG_CREATE_GUILD_REQ();
        pHost = pstCG_CREATE_GUILD_REQ;
        if (-1 == poNetData.DelString(ref pstCG_CREATE_GUILD_REQ.szName, 32)) { return -1; }
        return 1;
    }
    public static int EncodeGC_GUILD_LEAVE_ACK(object pHost, NetData poNetData)
    {
        GC_GUILD_LEAVE_ACK pstGC_GUILD_LEAVE_ACK = (GC_GUILD_LEAVE_ACK)pHost;
        if (-1 == poNetData.AddDword(pstGC_GUILD_LEAVE_ACK.dwErrCode)) { return -1; }
        if (-1 == poNetData.AddDword(pstGC_GUILD_LEAVE_ACK.dwGuildId)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_GUILD_LEAVE_ACK(ref object pHost, NetData poNetData)
    {
        GC_GUILD_LEAVE_ACK pstGC_GUILD_LEAVE_ACK = new GC_GUILD_LEAVE_ACK();
        pHost = pstGC_GUILD_LEAVE_ACK;
        if (-1 == poNetData.DelDword(ref pstGC_GUILD_LEAVE_ACK.dwErrCode)) { return -1; }
        if (-1 == poNetData.DelDword(ref pstGC_GUILD_LEAVE_ACK.dwGuildId)) { return -1; }
        return 1;
    }
    public static int EncodeCG_INC_MAX_DEPOSIT_REQ(object pHost, NetData poNetData)
    {
        // The request carries no payload. The cast only checks the type, nothing is appended, and
        // the encoder returns whatever length poNetData already reports.
        CG_INC_MAX_DEPOSIT_REQ pstCG_INC_MAX_DEPOSIT_REQ = (CG_INC_MAX_DEPOSIT_REQ)pHost;
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_INC_MAX_DEPOSIT_REQ(ref object pHost, NetData poNetData)
    {
        // Decoding a payload-free message consumes nothing from poNetData and returns 1 with a
        // fresh object.
        CG_INC_MAX_DEPOSIT_REQ pstCG_INC_MAX_DEPOSIT_REQ = new CG_INC_MAX_DEPOSIT_REQ();
        pHost = pstCG_INC_MAX_DEPOSIT_REQ;
        return 1;
    }
    public static int EncodeGC_INC_MAX_DEPOSIT_ACK(object pHost, NetData poNetData)
    {
        GC_INC_MAX_DEPOSIT_ACK pstGC_INC_MAX_DEPOSIT_ACK = (GC_INC_MAX_DEPOSIT_ACK)pHost;
        // The error code goes out as a dword and the max deposit as a 64-bit value, so this
        // message mixes widths. The decoder must use DelDword and then DelUint64.
        if (-1 == poNetData.AddDword(pstGC_INC_MAX_DEPOSIT_ACK.dwError)) { return -1; }
        if (-1 == poNetData.AddUint64(pstGC_INC_MAX_DEPOSIT_ACK.qwMaxDeposit)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_INC_MAX_DEPOSIT_ACK(ref object pHost, NetData poNetData)
    {
        GC_INC_MAX_DEPOSIT_ACK pstGC_INC_MAX_DEPOSIT_ACK = new GC_INC_MAX_DEPOSIT_ACK();
        pHost = pstGC_INC_MAX_DEPOSIT_ACK;
        if (-1 == poNetData.DelDword(ref pstGC_INC_MAX_DEPOSIT_ACK.dwError)) { return -1; }
        if (-1 == poNetData.DelUint64(ref pstGC_INC_MAX_DEPOSIT_ACK.qwMaxDeposit)) { return -1; }
        return 1;
    }
    public static int EncodeGC_GET_DAILY_TARGET_LIST_ACK(object pHost, NetData poNetData)
    {
        GC_GET_DAILY_TARGET_LIST_ACK pstGC_GET_DAILY_TARGET_LIST_ACK = (GC_GET_DAILY_TARGET_LIST_ACK)pHost;
        // The count is written first so the reader knows how many DailyTargetInfo entries follow.
        if (-1 == poNetData.AddDword(pstGC_GET_DAILY_TARGET_LIST_ACK.dwCount)) { return -1; }
        // The loop stops at whichever is smaller, dwCount or 32. With dwCount 5 it writes
        // stList[0] to stList[4]. With 0 it writes only the count, and with 40 it stops after 32
        // entries.
        for(int i=0; i<32; ++i)
        {
            if (i >= pstGC_GET_DAILY_TARGET_LIST_ACK.dwCount) { break; }
            // Each entry is encoded by HeadProto. A failure on entry i returns -1, and entries 0
            // to i-1 have already been appended.
            if (-1 == HeadProto.EncodeDailyTargetInfo(pstGC_GET_DAILY_TARGET_LIST_ACK.stList[i], poNetData)) { return -1; }
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_GET_DAILY_TARGET_LIST_ACK(ref object pHost, NetData poNetData)
    {
        GC_GET_DAILY_TARGET_LIST_ACK pstGC_GET_DAILY_TARGET_LIST_ACK = new GC_GET_DAILY_TARGET_LIST_ACK();
        pHost = pstGC_GET_DAILY_TARGET_LIST_ACK;
        // One temporary object is reused for every entry. It is overwritten by each nested decode
        // and cast out right after.
        object pvTmp0 = new object();
        // The count must be read before any entry because it decides how many passes the loop
        // below makes.
        if (-1 == poNetData.DelDword(ref pstGC_GET_DAILY_TARGET_LIST_ACK.dwCount)) { return -1; }
        for (int i = 0; i < 32; ++i)
        {
            if (i >= pstGC_GET_DAILY_TARGET_LIST_ACK.dwCount) { break; }
            // Each pass decodes the next entry and stores it at index i, so entries keep their
            // wire order. The loop uses the same cap of 32 as the encoder, so both sides handle
            // the same number of entries for a given count.
            if (-1 == HeadProto.DecodeDailyTargetInfo(ref pvTmp0, poNetData)) return -1;
            // The cast throws if the nested decoder produced anything other than a
            // DailyTargetInfo.
            pstGC_GET_DAILY_TARGET_LIST_ACK.stList[i] = (DailyTargetInfo)pvTmp0;
        }
        return 1;
    }
    public static int EncodeGC_PLAYER_WANTED_IDENTITY_NOTIFY(object pHost, NetData poNetData)
    {
        GC_PLAYER_WANTED_IDENTITY_NOTIFY pstGC_PLAYER_WANTED_IDENTITY_NOTIFY = (GC_PLAYER_WANTED_IDENTITY_NOTIFY)pHost;
        if (-1 == poNetData.AddDword(pstGC_PLAYER_WANTED_IDENTITY_NOTIFY.dwRoleId)) { return -1; }
        // The wanted flag is a single byte after the role id dword. The decoder reads it back with
        // DelByte.
        if (-1 == poNetData.AddByte(pstGC_PLAYER_WANTED_IDENTITY_NOTIFY.byIsWanted)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_PLAYER_WANTED_IDENTITY_NOTIFY(ref object pHost, NetData poNetData)
    {
        GC_PLAYER_WANTED_IDENTITY_NOTIFY pstGC_PLAYER_WANTED_IDENTITY_NOTIFY = new GC_PLAYER_WANTED_IDENTITY_NOTIFY();
        pHost = pstGC_PLAYER_WANTED_IDENTITY_NOTIFY;
        if (-1 == poNetData.DelDword(ref pstGC_PLAYER_WANTED_IDENTITY_NOTIFY.dwRoleId)) { return -1; }
        if (-1 == poNetData.DelByte(ref pstGC_PLAYER_WANTED_IDENTITY_NOTIFY.byIsWanted)) { return -1; }
        return 1;
    }
    public static int EncodeGC_GIFT_CODE_AWARD_ACK(object pHost, NetData poNetData)
    {
        GC_GIFT_CODE_AWARD_ACK pstGC_GIFT_CODE_AWARD_ACK = (GC_GIFT_CODE_AWARD_ACK)pHost;
        if (-1 == poNetData.AddDword(pstGC_GIFT_CODE_AWARD_ACK.dwErrCode)) { return -1; }
        if (-1 == poNetData.AddDword(pstGC_GIFT_CODE_AWARD_ACK.dwCount)) { return -1; }
        // This uses the same counted-list layout as the daily target list but with a cap of 10.
        // With dwCount 3, awards 0 to 2 follow the error code and count dwords.
        for(int i=0; i<10; ++i)
        {
            if (i >= pstGC_GIFT_CODE_AWARD_ACK.dwCount) { break; }
            if (-1 == HeadProto.EncodeGIFT_CODE_AWARD(pstGC_GIFT_CODE_AWARD_ACK.stAwards[i], poNetData)) { return -1; }
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_GIFT_CODE_AWARD_ACK(ref object pHost, NetData poNetData)
    {
        GC_GIFT_CODE_AWARD_ACK pstGC_GIFT_CODE_AWARD_ACK = new GC_GIFT_CODE_AWARD_ACK();
        pHost = pstGC_GIFT_CODE_AWARD_ACK;
        object pvTmp0 = new object();
        if (-1 == poNetData.DelDword(ref pstGC_GIFT_CODE_AWARD_ACK.dwErrCode)) { return -1; }
        // The error code is read before the count, matching the encoder, so the count used by the
        // loop is the second dword.
        if (-1 == poNetData.DelDword(ref pstGC_GIFT_CODE_AWARD_ACK.dwCount)) { return -1; }
        for (int i = 0; i < 10; ++i)
        {
            // Reading stops at the smaller of dwCount and 10, the same bound the encoder applies.
            if (i >= pstGC_GIFT_CODE_AWARD_ACK.dwCount) { break; }
            // A failure decoding any award returns -1, and awards already stored stay in stAwards.
            if (-1 == HeadProto.DecodeGIFT_CODE_AWARD(ref pvTmp0, poNetData)) return -1;
            pstGC_GIFT_CODE_AWARD_ACK.stAwards[i] = (GIFT_CODE_AWARD)pvTmp0;
        }
        return 1;
    }
    public static int EncodeGC_ACTIVITY_PLAYER_UNREGISTER_ACK(object pHost, NetData poNetData)
    {
        GC_ACTIVITY_PLAYER_UNREGISTER_ACK pstGC_ACTIVITY_PLAYER_UNREGISTER_ACK = (GC_ACTIVITY_PLAYER_UNREGISTER_ACK)pHost;
        // Here the activity type comes before the error code, so the decoder must read them in
        // that order.
        if (-1 == poNetData.AddDword(pstGC_ACTIVITY_PLAYER_UNREGISTER_ACK.dwActivityType)) { return -1; }
        if (-1 == poNetData.AddDword(pstGC_ACTIVITY_PLAYER_UNREGISTER_ACK.dwErrCode)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_ACTIVITY_PLAYER_UNREGISTER_ACK(ref object pHost, NetData poNetData)
    {
        GC_ACTIVITY_PLAYER_UNREGISTER_ACK pstGC_ACTIVITY_PLAYER_UNREGISTER_ACK = new GC_ACTIVITY_PLAYER_UNREGISTER_ACK();
        pHost = pstGC_ACTIVITY_PLAYER_UNREGISTER_ACK;
        if (-1 == poNetData.DelDword(ref pstGC_ACTIVITY_PLAYER_UNREGISTER_ACK.dwActivityType)) { return -1; }
        if (-1 == poNetData.DelDword(ref pstGC_ACTIVITY_PLAYER_UNREGISTER_ACK.dwErrCode)) { return -1; }
        return 1;
    }
    public static int EncodeGC_SNATCH_PLACE_PK_ACK(object pHost, NetData poNetData)
    {
        GC_SNATCH_PLACE_PK_ACK pstGC_SNATCH_PLACE_PK_ACK = (GC_SNATCH_PLACE_PK_ACK)pHost;
        if (-1 == poNetData.AddDword(pstGC_SNATCH_PLACE_PK_ACK.dwErrCode)) { return -1; }
        // The place info is encoded by HeadProto directly after the error code. Its bytes sit
        // between the error code and the two hit-point values.
        if (-1 == HeadProto.EncodeSNATCH_PLACE_INFO(pstGC_SNATCH_PLACE_PK_ACK.stPlaceInfo, poNetData)) { return -1; }
        // Both hit-point fields use AddInt, the signed variant, not AddDword. The decoder must use
        // DelInt for them.
        if (-1 == poNetData.AddInt(pstGC_SNATCH_PLACE_PK_ACK.nAttackerHP)) { return -1; }
        if (-1 == poNetData.AddInt(pstGC_SNATCH_PLACE_PK_ACK.nAttackeeHP)) { return -1; }
        if (-1 == poNetData.AddByte(pstGC_SNATCH_PLACE_PK_ACK.byWin)) { return -1; }
        // The fight procedure is the last and nested part of the message. A -1 here leaves every
        // earlier field already appended.
        if (-1 == HeadProto.EncodeSFightProcedure(pstGC_SNATCH_PLACE_PK_ACK.stFightProcedure, poNetData)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_SNATCH_PLACE_PK_ACK(ref object pHost, NetData poNetData)
    {
        GC_SNATCH_PLACE_PK_ACK pstGC_SNATCH_PLACE_PK_ACK = new GC_SNATCH_PLACE_PK_ACK();
        pHost = pstGC_SNATCH_PLACE_PK_ACK;
        // One temporary object serves both nested decodes. Each result is cast out of pvTmp0 right
        // after its call, before the next call reuses it.
        object pvTmp0 = new object();
        if (-1 == poNetData.DelDword(ref pstGC_SNATCH_PLACE_PK_ACK.dwErrCode)) { return -1; }
        if (-1 == HeadProto.DecodeSNATCH_PLACE_INFO(ref pvTmp0, poNetData)) return -1;
        // The cast throws if the decoded object is not a SNATCH_PLACE_INFO.
        pstGC_SNATCH_PLACE_PK_ACK.stPlaceInfo = (SNATCH_PLACE_INFO)pvTmp0;
        if (-1 == poNetData.DelInt(ref pstGC_SNATCH_PLACE_PK_ACK.nAttackerHP)) { return -1; }
        if (-1 == poNetData.DelInt(ref pstGC_SNATCH_PLACE_PK_ACK.nAttackeeHP)) { return -1; }
        // byWin is read as one byte between the hit points and the fight procedure, the same
        // position the encoder gives it.
        if (-1 == poNetData.DelByte(ref pstGC_SNATCH_PLACE_PK_ACK.byWin)) { return -1; }
        if (-1 == HeadProto.DecodeSFightProcedure(ref pvTmp0, poNetData)) return -1;
        // The cast takes whatever DecodeSFightProcedure left in pvTmp0, which replaces the place
        // info held there earlier.
        pstGC_SNATCH_PLACE_PK_ACK.stFightProcedure = (SFightProcedure)pvTmp0;
        return 1;
    }
    public static int EncodeCG_GUILD_RENAME_REQ(object pHost, NetData poNetData)
    {
        CG_GUILD_RENAME_REQ pstCG_GUILD_RENAME_REQ = (CG_GUILD_RENAME_REQ)pHost;
        // The guild id comes first, then the new name with the same limit of 32 used when a guild
        // is created.
        if (-1 == poNetData.AddDword(pstCG_GUILD_RENAME_REQ.dwGuildId)) { return -1; }
        if (-1 == poNetData.AddString(pstCG_GUILD_RENAME_REQ.szName, 32)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_GUILD_RENAME_REQ(ref object pHost, NetData poNetData)
    {
        CG_GUILD_RENAME_REQ pstCG_GUILD_RENAME_REQ = new CG_GUILD_RENAME_REQ();
        pHost = pstCG_GUILD_RENAME_REQ;
        if (-1 == poNetData.DelDword(ref pstCG_GUILD_RENAME_REQ.dwGuildId)) { return -1; }
        if (-1 == poNetData.DelString(ref pstCG_GUILD_RENAME_REQ.szName, 32)) { return -1; }
        return 1;
    }
    public static int EncodeCG_GUILD_FIGHT_BATTLE_STATE_REQ(object pHost, NetData poNetData)
    {
        CG_GUILD_FIGHT_BATTLE_STATE_REQ pstCG_GUILD_FIGHT_BATTLE_STATE_REQ = (CG_GUILD_FIGHT_BATTLE_STATE_REQ)pHost;
        // The request carries no fields, so the encoder appends nothing and returns the current
        // buffer length.
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_GUILD_FIGHT_BATTLE_STATE_REQ(ref object pHost, NetData poNetData)
    {
        CG_GUILD_FIGHT_BATTLE_STATE_REQ pstCG_GUILD_FIGHT_BATTLE_STATE_REQ = new CG_GUILD_FIGHT_BATTLE_STATE_REQ();
        pHost = pstCG_GUILD_FIGHT_BATTLE_STATE_REQ;
        return 1;
    }
    public static int EncodeGC_GUMBLING_STATE_ACK(object pHost, NetData poNetData)
    {
        GC_GUMBLING_STATE_ACK pstGC_GUMBLING_STATE_ACK = (GC_GUMBLING_STATE_ACK)pHost;
        // Six dwords follow in fixed order, from the remaining cooldown time to the clear-cooldown
        // price. The decoder reads the same six in the same order.
        if (-1 == poNetData.AddDword(pstGC_GUMBLING_STATE_ACK.dwLeftCDTime)) { return -1; }
        if (-1 == poNetData.AddDword(pstGC_GUMBLING_STATE_ACK.dwLeftCount)) { return -1; }
        if (-1 == poNetData.AddDword(pstGC_GUMBLING_STATE_ACK.dwStatus)) { return -1; }
        if (-1 == poNetData.AddDword(pstGC_GUMBLING_STATE_ACK.dwClearCDTimes)) { return -1; }
        if (-1 == poNetData.AddDword(pstGC_GUMBLING_STATE_ACK.dwCanClearCD)) { return -1; }
        if (-1 == poNetData.AddDword(pstGC_GUMBLING_STATE_ACK.dwClearCDPrice)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_GUMBLING_STATE_ACK(ref object pHost, NetData poNetData)
    {
        GC_GUMBLING_STATE_ACK pstGC_GUMBLING_STATE_ACK = new GC_GUMBLING_STATE_ACK();
        pHost = pstGC_GUMBLING_STATE_ACK;
        if (-1 == poNetData.DelDword(ref pstGC_GUMBLING_STATE_ACK.dwLeftCDTime)) { return -1; }
        if (-1 == poNetData.DelDword(ref pstGC_GUMBLING_STATE_ACK.dwLeftCount)) { return -1; }
        if (-1 == poNetData.DelDword(ref pstGC_GUMBLING_STATE_ACK.dwStatus)) { return -1; }
        if (-1 == poNetData.DelDword(ref pstGC_GUMBLING_STATE_ACK.dwClearCDTimes)) { return -1; }
        if (-1 == poNetData.DelDword(ref pstGC_GUMBLING_STATE_ACK.dwCanClearCD)) { return -1; }
        if (-1 == poNetData.DelDword(ref pstGC_GUMBLING_STATE_ACK.dwClearCDPrice)) { return -1; }
        return 1;
    }
    public static int EncodeCG_LOGOUT_REQ(object pHost, NetData poNetData)
    {
        CG_LOGOUT_REQ pstCG_LOGOUT_REQ = (CG_LOGOUT_REQ)pHost;
        // This request carries an error code dword followed by a type byte, and the decoder reads
        // them in that order.
        if (-1 == poNetData.AddDword(pstCG_LOGOUT_REQ.dwErrCode)) { return -1; }
        if (-1 == poNetData.AddByte(pstCG_LOGOUT_REQ.byType)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_LOGOUT_REQ(ref object pHost, NetData poNetData)
    {
        CG_LOGOUT_REQ pstCG_LOGOUT_REQ = new CG_LOGOUT_REQ();
        pHost = pstCG_LOGOUT_REQ;
        if (-1 == poNetData.DelDword(ref pstCG_LOGOUT_REQ.dwErrCode)) { return -1; }
        if (-1 == poNetData.DelByte(ref pstCG_LOGOUT_REQ.byType)) { return -1; }
        return 1;
    }
    public static int EncodeGC_ADD_DAILY_MAX_TASK_COUNT_ACK(object pHost, NetData poNetData)
    {
        GC_ADD_DAILY_MAX_TASK_COUNT_ACK pstGC_ADD_DAILY_MAX_TASK_COUNT_ACK = (GC_ADD_DAILY_MAX_TASK_COUNT_ACK)pHost;
        if (-1 == poNetData.AddDword(pstGC_ADD_DAILY_MAX_TASK_COUNT_ACK.dwErrCode)) { return -1; }
        // The error code is a dword and the task count a word. The decoder pairs DelDword with
        // DelWord in the same order.
        if (-1 == poNetData.AddWord(pstGC_ADD_DAILY_MAX_TASK_COUNT_ACK.wDailyMaxTaskCount)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_ADD_DAILY_MAX_TASK_COUNT_ACK(ref object pHost, NetData poNetData)
    {
        GC_ADD_DAILY_MAX_TASK_COUNT_ACK pstGC_ADD_DAILY_MAX_TASK_COUNT_ACK = new GC_ADD_DAILY_MAX_TASK_COUNT_ACK();
        pHost = pstGC_ADD_DAILY_MAX_TASK_COUNT_ACK;
        if (-1 == poNetData.DelDword(ref pstGC_ADD_DAILY_MAX_TASK_COUNT_ACK.dwErrCode)) { return -1; }
        if (-1 == poNetData.DelWord(ref pstGC_ADD_DAILY_MAX_TASK_COUNT_ACK.wDailyMaxTaskCount)) { return -1; }
        return 1;
    }
    public static int EncodeCG_MERCENARY_FIRE_REQ(object pHost, NetData poNetData)
    {
        CG_MERCENARY_FIRE_REQ pstCG_MERCENARY_FIRE_REQ = (CG_MERCENARY_FIRE_REQ)pHost;
        // The role id is the only field of this request.
        if (-1 == poNetData.AddDword(pstCG_MERCENARY_FIRE_REQ.dwRoleId)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_MERCENARY_FIRE_REQ(ref object pHost, NetData poNetData)
    {
        CG_MERCENARY_FIRE_REQ pstCG_MERCENARY_FIRE_REQ = new CG_MERCENARY_FIRE_REQ();
        pHost = pstCG_MERCENARY_FIRE_REQ;
        if (-1 == poNetData.DelDword(ref pstCG_MERCENARY_FIRE_REQ.dwRoleId)) { return -1; }
        return 1;
    }
    public static int EncodeCG_QUICK_REFILL_REQ(object pHost, NetData poNetData)
    {
        CG_QUICK_REFILL_REQ pstCG_QUICK_REFILL_REQ = (CG_QUICK_REFILL_REQ)pHost;
        // The refill type is a single byte and the whole payload.
        if (-1 == poNetData.AddByte(pstCG_QUICK_REFILL_REQ.byType)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_QUICK_REFILL_REQ(ref object pHost, NetData poNetData)
    {
        CG_QUICK_REFILL_REQ pstCG_QUICK_REFILL_REQ = new CG_QUICK_REFILL_REQ();
        pHost = pstCG_QUICK_REFILL_REQ;
        if (-1 == poNetData.DelByte(ref pstCG_QUICK_REFILL_REQ.byType)) { return -1; }
        return 1;
    }
    public static int EncodeCG_GUMBLING_GET_ITEM_REQ(object pHost, NetData poNetData)
    {
        CG_GUMBLING_GET_ITEM_REQ pstCG_GUMBLING_GET_ITEM_REQ = (CG_GUMBLING_GET_ITEM_REQ)pHost;
        // The request has no fields, so the encoder returns the buffer length unchanged.
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_GUMBLING_GET_ITEM_REQ(ref object pHost, NetData poNetData)
    {
        CG_GUMBLING_GET_ITEM_REQ pstCG_GUMBLING_GET_ITEM_REQ = new CG_GUMBLING_GET_ITEM_REQ();
        pHost = pstCG_GUMBLING_GET_ITEM_REQ;
        return 1;
    }
    public static int EncodeCG_BIND_ACCOUNT_REQ(object pHost, NetData poNetData)
    {
        CG_BIND_ACCOUNT_REQ pstCG_BIND_ACCOUNT_REQ = (CG_BIND_ACCOUNT_REQ)pHost;
        // The platform byte is written before the platform id string. The string is passed a limit
        // of 100, which the decoder matches.
        if (-1 == poNetData.AddByte(pstCG_BIND_ACCOUNT_REQ.byPlatform)) { return -1; }
        if (-1 == poNetData.AddString(pstCG_BIND_ACCOUNT_REQ.szPlatformId, 100)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_BIND_ACCOUNT_REQ(ref object pHost, NetData poNetData)
    {
        CG_BIND_ACCOUNT_REQ pstCG_BIND_ACCOUNT_REQ = new CG_BIND_ACCOUNT_REQ();
        pHost = pstCG_BIND_ACCOUNT_REQ;
        if (-1 == poNetData.DelByte(ref pstCG_BIND_ACCOUNT_REQ.byPlatform)) { return -1; }
        if (-1 == poNetData.DelString(ref pstCG_BIND_ACCOUNT_REQ.szPlatformId, 100)) { return -1; }
        return 1;
    }
    public static int EncodeCG_BADGE_REQ(object pHost, NetData poNetData)
    {
        CG_BADGE_REQ pstCG_BADGE_REQ = (CG_BADGE_REQ)pHost;
        // A single dword carries the badge part.
        if (-1 == poNetData.AddDword(pstCG_BADGE_REQ.dwBadgePart)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_BADGE_REQ(ref object pHost, NetData poNetData)
    {
        CG_BADGE_REQ pstCG_BADGE_REQ = new CG_BADGE_REQ();
        pHost = pstCG_BADGE_REQ;
        if (-1 == poNetData.DelDword(ref pstCG_BADGE_REQ.dwBadgePart)) { return -1; }
        return 1;
    }
    public static int EncodeGC_GUILD_JOIN_APPROVE_ACK(object pHost, NetData poNetData)
    {
        GC_GUILD_JOIN_APPROVE_ACK pstGC_GUILD_JOIN_APPROVE_ACK = (GC_GUILD_JOIN_APPROVE_ACK)pHost;
        // Four dwords are written: error code, guild id, role id, time. The decoder reads the same
        // four in the same order.
        if (-1 == poNetData.AddDword(pstGC_GUILD_JOIN_APPROVE_ACK.dwErrCode)) { return -1; }
        if (-1 == poNetData.AddDword(pstGC_GUILD_JOIN_APPROVE_ACK.dwGuildId)) { return -1; }
        if (-1 == poNetData.AddDword(pstGC_GUILD_JOIN_APPROVE_ACK.dwRoleId)) { return -1; }
        if (-1 == poNetData.AddDword(pstGC_GUILD_JOIN_APPROVE_ACK.dwTime)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_GUILD_JOIN_APPROVE_ACK(ref object pHost, NetData poNetData)
    {
        GC_GUILD_JOIN_APPROVE_ACK pstGC_GUILD_JOIN_APPROVE_ACK = new GC_GUILD_JOIN_APPROVE_ACK();
        pHost = pstGC_GUILD_JOIN_APPROVE_ACK;
        if (-1 == poNetData.DelDword(ref pstGC_GUILD_JOIN_APPROVE_ACK.dwErrCode)) { return -1; }
        if (-1 == poNetData.DelDword(ref pstGC_GUILD_JOIN_APPROVE_ACK.dwGuildId)) { return -1; }
        if (-1 == poNetData.DelDword(ref pstGC_GUILD_JOIN_APPROVE_ACK.dwRoleId)) { return -1; }
        if (-1 == poNetData.DelDword(ref pstGC_GUILD_JOIN_APPROVE_ACK.dwTime)) { return -1; }
        return 1;
    }
    public static int EncodeCG_GUILD_GET_BOSS_BOOST_RATE_REQ(object pHost, NetData poNetData)
    {
        CG_GUILD_GET_BOSS_BOOST_RATE_REQ pstCG_GUILD_GET_BOSS_BOOST_RATE_REQ = (CG_GUILD_GET_BOSS_BOOST_RATE_REQ)pHost;
        // The guild id is the only field.
        if (-1 == poNetData.AddDword(pstCG_GUILD_GET_BOSS_BOOST_RATE_REQ.dwGuildId)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_GUILD_GET_BOSS_BOOST_RATE_REQ(ref object pHost, NetData poNetData)
    {
        CG_GUILD_GET_BOSS_BOOST_RATE_REQ pstCG_GUILD_GET_BOSS_BOOST_RATE_REQ = new CG_GUILD_GET_BOSS_BOOST_RATE_REQ();
        pHost = pstCG_GUILD_GET_BOSS_BOOST_RATE_REQ;
        if (-1 == poNetData.DelDword(ref pstCG_GUILD_GET_BOSS_BOOST_RATE_REQ.dwGuildId)) { return -1; }
        return 1;
    }
    public static int EncodeCG_SNATCH_PLACE_LEAVE_REQ(object pHost, NetData poNetData)
    {
        CG_SNATCH_PLACE_LEAVE_REQ pstCG_SNATCH_PLACE_LEAVE_REQ = (CG_SNATCH_PLACE_LEAVE_REQ)pHost;
        // The order role id, buff type, place id is the wire order. The decoder reads them the
        // same way, so reordering on one side only would mix up the three values without an error.
        if (-1 == poNetData.AddDword(pstCG_SNATCH_PLACE_LEAVE_REQ.dwRoleId)) { return -1; }
        if (-1 == poNetData.AddDword(pstCG_SNATCH_PLACE_LEAVE_REQ.dwBuffType)) { return -1; }
        if (-1 == poNetData.AddDword(pstCG_SNATCH_PLACE_LEAVE_REQ.dwPlaceId)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_SNATCH_PLACE_LEAVE_REQ(ref object pHost, NetData poNetData)
    {
        CG_SNATCH_PLACE_LEAVE_REQ pstCG_SNATCH_PLACE_LEAVE_REQ = new CG_SNATCH_PLACE_LEAVE_REQ();
        pHost = pstCG_SNATCH_PLACE_LEAVE_REQ;
        if (-1 == poNetData.DelDword(ref pstCG_SNATCH_PLACE_LEAVE_REQ.dwRoleId)) { return -1; }
        if (-1 == poNetData.DelDword(ref pstCG_SNATCH_PLACE_LEAVE_REQ.dwBuffType)) { return -1; }
        if (-1 == poNetData.DelDword(ref pstCG_SNATCH_PLACE_LEAVE_REQ.dwPlaceId)) { return -1; }
        return 1;
    }
    public static int EncodeCG_GLORY_BUY_REQ(object pHost, NetData poNetData)
    {
        CG_GLORY_BUY_REQ pstCG_GLORY_BUY_REQ = (CG_GLORY_BUY_REQ)pHost;
        // The item id is the only field.
        if (-1 == poNetData.AddDword(pstCG_GLORY_BUY_REQ.dwItemId)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_GLORY_BUY_REQ(ref object pHost, NetData poNetData)
    {
        CG_GLORY_BUY_REQ pstCG_GLORY_BUY_REQ = new CG_GLORY_BUY_REQ();
        pHost = pstCG_GLORY_BUY_REQ;
        if (-1 == poNetData.DelDword(ref pstCG_GLORY_BUY_REQ.dwItemId)) { return -1; }
        return 1;
    }
    public static int EncodeCG_FIGHT_REQ(object pHost, NetData poNetData)
    {
        CG_FIGHT_REQ pstCG_FIGHT_REQ = (CG_FIGHT_REQ)pHost;
        // The target id dword comes before the type byte, and the decoder reads the dword first.
        if (-1 == poNetData.AddDword(pstCG_FIGHT_REQ.dwTargetId)) { return -1; }
        if (-1 == poNetData.AddByte(pstCG_FIGHT_REQ.byType)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_FIGHT_REQ(ref object pHost, NetData poNetData)
    {
        CG_FIGHT_REQ pstCG_FIGHT_REQ = new CG_FIGHT_REQ();
        pHost = pstCG_FIGHT_REQ;
        if (-1 == poNetData.DelDword(ref pstCG_FIGHT_REQ.dwTargetId)) { return -1; }
        if (-1 == poNetData.DelByte(ref pstCG_FIGHT_REQ.byType)) { return -1; }
        return 1;
    }
    public static int EncodeCG_ARENA_CHALLENGE_REQ(object pHost, NetData poNetData)
    {

        CG_ARENA_CHALLENGE_REQ pstCG_ARENA_CHALLENGE_REQ = (CG_ARENA_CHALLENGE_REQ)pHost;
        // Two dwords are followed by a 64-bit entry fee. The decoder reads the fee with DelUint64
        // after both dwords.
        if (-1 == poNetData.AddDword(pstCG_ARENA_CHALLENGE_REQ.dwArenaId)) { return -1; }
        if (-1 == poNetData.AddDword(pstCG_ARENA_CHALLENGE_REQ.dwWinnerId)) { return -1; }
        if (-1 == poNetData.AddUint64(pstCG_ARENA_CHALLENGE_REQ.qwEntryFee)) { return -1; }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_ARENA_CHALLENGE_REQ(ref object pHost, NetData poNetData)
    {
        CG_ARENA_CHALLENGE_REQ pstCG_ARENA_CHALLENGE_REQ = new CG_ARENA_CHALLENGE_REQ();
        pHost = pstCG_ARENA_CHALLENGE_REQ;
        if (-1 == poNetData.DelDword(ref pstCG_ARENA_CHALLENGE_REQ.dwArenaId)) { return -1; }
        if (-1 == poNetData.DelDword(ref pstCG_ARENA_CHALLENGE_REQ.dwWinnerId)) { return -1; }
        // The entry fee is read last as a 64-bit value. Reading it as a dword would leave the
        // remaining bytes of the fee unread in poNetData.
        if (-1 == poNetData.DelUint64(ref pstCG_ARENA_CHALLENGE_REQ.qwEntryFee)) { return -1; }
        return 1;
    }
    public static int EncodeGC_GUILD_BOSS_BOOST_ACK(object pHost, NetData poNetData)
    {
        GC_GUILD_BOSS_BOOST_ACK pstGC_GUILD_BOSS_BOOST_ACK = (GC_GUILD_BOSS_BOOST_ACK)pHost;
        // Five dwords are written in fixed order, starting with the error code and ending with
        // money. Any reader of this message must take them in exactly this order.
        if (-1 == poNetData.AddDword(pstGC_GUILD_BOSS_BOOST_ACK.dwErrCode)) { return -1; }
        if (-1 == poNetData.AddDword(pstGC_GUILD_BOSS_BOOST_ACK.dwGuildId)) { return -1; }
        if (-1 == poNetData.AddDword(pstGC_GUILD_BOSS_BOOST_ACK.dwBossBoostRate)) { return -1; }
        if (-1 == poNetData.AddDword(pstGC_GUILD_BOSS_BOOST_ACK.dwRate)) { return -1; }
        if (-1 == poNetData.AddDword(pstGC_GUILD_BOSS_BOOST_ACK.dwMoney)) { return -1; }
        // As with the other encoders, the result is the length poNetData reports after the
        // appends, or -1 if any append failed.
        return poNetData.GetDataLen();
    }
}
