/*
 * Routes message ids to per-message serializers, and holds the paired encode and decode routines
 * for a set of client and server messages. Encode and Decode first prepare the shared m_oData
 * buffer with the caller's byte array, then look up the delegate stored under the id in
 * EncodeMethod or DecodeMethod and run it on that buffer. Each encoder casts the host object to
 * its message type and appends its fields in a fixed order. Each decoder builds a new message
 * object, hands it back through the ref parameter at once, and reads the same fields in the same
 * order. Nested records and arrays go through HeadProto helpers, and any step that yields -1 stops
 * the routine with -1; encoders otherwise return the buffer's data length, decoders return 1.
 */
using System;
using UnityEngine;

public partial class CliProto
{
    /// <summary>
    /// Serializes pHost through the encoder stored for nMsgId. It returns -1 and logs when the
    /// table has no entry for the id; otherwise it returns whatever that encoder returns, which for
    /// the encoders here is -1 on a failed write or the buffer's data length. The caller must pass
    /// an object of the type that the id's encoder casts to, or the cast inside the encoder throws.
    /// </summary>
    public int Encode(Int32 nMsgId, System.Object pHost, byte[] pNet)
    {
        // Prepare runs before the id check, so m_oData is prepared with pNet even when the id is
        // unknown. m_oData is one field shared by Encode and Decode, and each call prepares it
        // again before any delegate uses it.
        m_oData.Prepare(pNet);

        // Unknown ids are reported through Unity's Debug.Log and signalled with -1. That is the
        // same value the encoders return for a failed write, so the return value alone cannot tell
        // the two cases apart.
        if (!EncodeMethod.Contains(nMsgId))
        {
            Debug.Log("MessageId not found: "+nMsgId);
            return -1;
        }

        // The table gives back its entries as plain objects, so each entry is cast back to
        // EncodeDelegate; an entry of any other type would make this cast throw.
        EncodeDelegate func = (EncodeDelegate)EncodeMethod[nMsgId];

        return func(pHost, m_oData);
    }

    /// <summary>
    /// Decodes pNet into a new message object chosen by nMsgId. pHost is passed by ref because the
    /// decoder creates the object itself and assigns it there, so whatever the caller passed in is
    /// replaced. On an unknown id, pHost is left as the caller gave it and -1 is returned; the
    /// decoders here return 1 on success rather than a length.
    /// </summary>
    public int Decode(Int32 nMsgId, ref System.Object pHost, byte[] pNet)
    {
        m_oData.Prepare(pNet);

        if (!DecodeMethod.Contains(nMsgId))
        {
            Debug.Log("MessageId not found: " + nMsgId);
            return -1;
        }
        
        // This is the same cast as in Encode, made against the DecodeDelegate table. The ref pHost
        // is passed straight through, so the object the decoder builds reaches the caller.
        DecodeDelegate func = (DecodeDelegate)DecodeMethod[nMsgId];

        return func(ref pHost, m_oData);
    }

    #region GC_GUMBLING_FIGHT_ACK
    /// <summary>
    /// Writes the gumbling fight reply: error code, status, win byte, the two signed HP values, the
    /// nested fight procedure, and then the experience gained. The decoder reads these in exactly
    /// this order, so adding or moving a field means changing both routines together.
    /// </summary>
    public static int EncodeGC_GUMBLING_FIGHT_ACK(System.Object pHost, NetData poNetData)
    {
        GC_GUMBLING_FIGHT_ACK oGC_GUMBLING_FIGHT_ACK = (GC_GUMBLING_FIGHT_ACK)pHost;

        if (poNetData.AddDword(oGC_GUMBLING_FIGHT_ACK.dwErrCode) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_GUMBLING_FIGHT_ACK.dwStatus) == -1)
        {
            return -1;
        }

        if (poNetData.AddByte(oGC_GUMBLING_FIGHT_ACK.byWin) == -1)
        {
            return -1;
        }

        if (poNetData.AddInt(oGC_GUMBLING_FIGHT_ACK.nHP) == -1)
        {
            return -1;
        }

        if (poNetData.AddInt(oGC_GUMBLING_FIGHT_ACK.nMonsterHP) == -1)
        {
            return -1;
        }
        // The nested SFightProcedure sits in the middle of the message, between nMonsterHP and
        // dwExpGot. HeadProto's encoder writes it into the same poNetData.
        if (HeadProto.EncodeSFightProcedure(oGC_GUMBLING_FIGHT_ACK.stFightProcedure, poNetData) == -1)
        {
            return -1;
        }
        if (poNetData.AddDword(oGC_GUMBLING_FIGHT_ACK.dwExpGot) == -1)
        {
            return -1;
        }    

        // This point is reached only after every field has been added. The result is the data
        // length as NetData reports it, not the fixed 1 that the decoders return.
        return poNetData.GetDataLen();
    }

    /// <summary>
    /// Rebuilds a gumbling fight reply from the buffer. The new object is assigned to pHost before
    /// any field is read. If a read fails part-way, the caller still holds that object, with the
    /// fields read so far filled in and the rest as the constructor left them.
    /// </summary>
    public static int DecodeGC_GUMBLING_FIGHT_ACK(ref System.Object pHost, NetData poNetData)
    {
        GC_GUMBLING_FIGHT_ACK oGC_GUMBLING_FIGHT_ACK = new GC_GUMBLING_FIGHT_ACK();
        pHost = oGC_GUMBLING_FIGHT_ACK;

        // This placeholder receives the nested decoder's output. HeadProto.DecodeSFightProcedure
        // takes it by ref, and the value it holds afterwards is cast to SFightProcedure.
        System.Object oDecodeTempObj = new System.Object();

        if (poNetData.DelDword(ref oGC_GUMBLING_FIGHT_ACK.dwErrCode) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_GUMBLING_FIGHT_ACK.dwStatus) == -1)
        {
            return -1;
        }

        if (poNetData.DelByte(ref oGC_GUMBLING_FIGHT_ACK.byWin) == -1)
        {
            return -1;
        }

        if (poNetData.DelInt(ref oGC_GUMBLING_FIGHT_ACK.nHP) == -1)
        {
            return -1;
        }

        if (poNetData.DelInt(ref oGC_GUMBLING_FIGHT_ACK.nMonsterHP) == -1)
        {
            return -1;
        }
        if (HeadProto.DecodeSFightProcedure(ref oDecodeTempObj, poNetData) == -1)
        {
            return -1;
        }
        // The cast runs only after the nested decode succeeded. On failure the method has already
        // returned, so stFightProcedure keeps its constructed value.
        oGC_GUMBLING_FIGHT_ACK.stFightProcedure = (SFightProcedure)oDecodeTempObj;
        if (poNetData.DelDword(ref oGC_GUMBLING_FIGHT_ACK.dwExpGot) == -1)
        {
            return -1;
        }
        // Decoders report success as 1, not as a byte count.
        return 1;
    }
    #endregion


    #region GC_GUMBLING_CLEAR_CD_ACK
    /// <summary>
    /// The clear-cooldown reply carries a single dword, the error code.
    /// </summary>
    public static int EncodeGC_GUMBLING_CLEAR_CD_ACK(System.Object pHost, NetData poNetData)
    {
        GC_GUMBLING_CLEAR_CD_ACK oGC_GUMBLING_CLEAR_CD_ACK = (GC_GUMBLING_CLEAR_CD_ACK)pHost;

        if (poNetData.AddDword(oGC_GUMBLING_CLEAR_CD_ACK.dwErrCode) == -1)
        {
            return -1;
        }

        return poNetData.GetDataLen();
    }

    /// <summary>
    /// Reads the single error-code dword. If the read fails, pHost already points at the new object
    /// and dwErrCode keeps its constructed value.
    /// </summary>
    public static int DecodeGC_GUMBLING_CLEAR_CD_ACK(ref System.Object pHost, NetData poNetData)
    {
        GC_GUMBLING_CLEAR_CD_ACK oGC_GUMBLING_CLEAR_CD_ACK = new GC_GUMBLING_CLEAR_CD_ACK();
        pHost = oGC_GUMBLING_CLEAR_CD_ACK;

        if (poNetData.DelDword(ref oGC_GUMBLING_CLEAR_CD_ACK.dwErrCode) == -1)
        {
            return -1;
        }

        return 1;
    }
    #endregion


    #region CG_GUILD_LEVEL_UP_REQ
    /// <summary>
    /// The guild level-up request carries one dword, the guild id.
    /// </summary>
    public static int EncodeCG_GUILD_LEVEL_UP_REQ(System.Object pHost, NetData poNetData)
    {
        CG_GUILD_LEVEL_UP_REQ oCG_GUILD_LEVEL_UP_REQ = (CG_GUILD_LEVEL_UP_REQ)pHost;

        if (poNetData.AddDword(oCG_GUILD_LEVEL_UP_REQ.dwGuildId) == -1)
        {
            return -1;
        }

        return poNetData.GetDataLen();
    }

    /// <summary>
    /// Reads the guild id back; it returns -1 if the dword cannot be read.
    /// </summary>
    public static int DecodeCG_GUILD_LEVEL_UP_REQ(ref System.Object pHost, NetData poNetData)
    {
        CG_GUILD_LEVEL_UP_REQ oCG_GUILD_LEVEL_UP_REQ = new CG_GUILD_LEVEL_UP_REQ();
        pHost = oCG_GUILD_LEVEL_UP_REQ;

        if (poNetData.DelDword(ref oCG_GUILD_LEVEL_UP_REQ.dwGuildId) == -1)
        {
            return -1;
        }

        return 1;
    }
    #endregion


    #region CG_GET_DAILY_TARGET_LIST_REQ
    /// <summary>
    /// The daily target list request has no fields. The cast still throws if pHost is of another
    /// type. Nothing is added, so the result is whatever length the buffer already reports.
    /// </summary>
    public static int EncodeCG_GET_DAILY_TARGET_LIST_REQ(System.Object pHost, NetData poNetData)
    {
        CG_GET_DAILY_TARGET_LIST_REQ oCG_GET_DAILY_TARGET_LIST_REQ = (CG_GET_DAILY_TARGET_LIST_REQ)pHost;

        return poNetData.GetDataLen();
    }

    /// <summary>
    /// Nothing is read here. Decoding only produces an empty message object and returns 1, with no
    /// Del calls on poNetData.
    /// </summary>
    public static int DecodeCG_GET_DAILY_TARGET_LIST_REQ(ref System.Object pHost, NetData poNetData)
    {
        CG_GET_DAILY_TARGET_LIST_REQ oCG_GET_DAILY_TARGET_LIST_REQ = new CG_GET_DAILY_TARGET_LIST_REQ();
        pHost = oCG_GET_DAILY_TARGET_LIST_REQ;

        return 1;
    }
    #endregion


    #region CG_ACTIVITY_PLAYER_LEAVE_REQ
    /// <summary>
    /// The leave-activity request carries one dword, the activity type.
    /// </summary>
    public static int EncodeCG_ACTIVITY_PLAYER_LEAVE_REQ(System.Object pHost, NetData poNetData)
    {
        CG_ACTIVITY_PLAYER_LEAVE_REQ oCG_ACTIVITY_PLAYER_LEAVE_REQ = (CG_ACTIVITY_PLAYER_LEAVE_REQ)pHost;

        if (poNetData.AddDword(oCG_ACTIVITY_PLAYER_LEAVE_REQ.dwActivityType) == -1)
        {
            return -1;
        }

        return poNetData.GetDataLen();
    }

    /// <summary>
    /// Reads the activity type dword back into a new request object.
    /// </summary>
    public static int DecodeCG_ACTIVITY_PLAYER_LEAVE_REQ(ref System.Object pHost, NetData poNetData)
    {
        CG_ACTIVITY_PLAYER_LEAVE_REQ oCG_ACTIVITY_PLAYER_LEAVE_REQ = new CG_ACTIVITY_PLAYER_LEAVE_REQ();
        pHost = oCG_ACTIVITY_PLAYER_LEAVE_REQ;

        if (poNetData.DelDword(ref oCG_ACTIVITY_PLAYER_LEAVE_REQ.dwActivityType) == -1)
        {
            return -1;
        }

        return 1;
    }
    #endregion


    #region CG_BUY_GOLD_REQ
    /// <summary>
    /// The buy-gold request has no payload. As with the daily target request, only the cast and the
    /// length call run.
    /// </summary>
    public static int EncodeCG_BUY_GOLD_REQ(System.Object pHost, NetData poNetData)
    {
        CG_BUY_GOLD_REQ oCG_BUY_GOLD_REQ = (CG_BUY_GOLD_REQ)pHost;

        return poNetData.GetDataLen();
    }

    /// <summary>
    /// There is no payload to read, so this only creates the object and returns 1.
    /// </summary>
    public static int DecodeCG_BUY_GOLD_REQ(ref System.Object pHost, NetData poNetData)
    {
        CG_BUY_GOLD_REQ oCG_BUY_GOLD_REQ = new CG_BUY_GOLD_REQ();
        pHost = oCG_BUY_GOLD_REQ;

        return 1;
    }
    #endregion


    #region GC_ITEMS_ACK
    /// <summary>
    /// The item list reply is a word count followed by that many ItemInfo records, each written by
    /// HeadProto.
    /// </summary>
    public static int EncodeGC_ITEMS_ACK(System.Object pHost, NetData poNetData)
    {
        GC_ITEMS_ACK oGC_ITEMS_ACK = (GC_ITEMS_ACK)pHost;

        if (poNetData.AddWord(oGC_ITEMS_ACK.wCount) == -1)
        {
            return -1;
        }


        // The loop stops at the smaller of wCount and 1024. With wCount 3 it writes stItems[0]
        // through stItems[2]; with wCount 2000 it writes indices 0 through 1023 only. stItems must
        // hold at least that many entries, or indexing throws.
        for (int i = 0; i < (int)oGC_ITEMS_ACK.wCount && i < 1024; i++)
        {
            if (HeadProto.EncodeItemInfo(oGC_ITEMS_ACK.stItems[i], poNetData) == -1)
            {
                return -1;
            }
        }

        return poNetData.GetDataLen();
    }

    /// <summary>
    /// Reads the count, then one ItemInfo for each index, up to the same 1024 cap the encoder uses,
    /// so both sides handle the same number of records for a given wCount.
    /// </summary>
    public static int DecodeGC_ITEMS_ACK(ref System.Object pHost, NetData poNetData)
    {
        GC_ITEMS_ACK oGC_ITEMS_ACK = new GC_ITEMS_ACK();
        pHost = oGC_ITEMS_ACK;

        // One temp object serves every pass of the loop. Each pass hands it to DecodeItemInfo by
        // ref and stores whatever it holds afterwards.
        System.Object oDecodeTempObj = new System.Object();

        if (poNetData.DelWord(ref oGC_ITEMS_ACK.wCount) == -1)
        {
            return -1;
        }


        for (int i = 0; i < (int)oGC_ITEMS_ACK.wCount && i < 1024; i++)
        {
            if (HeadProto.DecodeItemInfo(ref oDecodeTempObj, poNetData) == -1)
            {
                return -1;
            }
            // The decoder never allocates stItems, so the array must already exist after new
            // GC_ITEMS_ACK() with room for the capped count, or this store throws.
            oGC_ITEMS_ACK.stItems[i] = (ItemInfo)oDecodeTempObj;
        }
        return 1;
    }
    #endregion


    #region CG_WORLD_BOSS_RANK2_REQ
    /// <summary>
    /// The world boss rank request carries one dword, the index.
    /// </summary>
    public static int EncodeCG_WORLD_BOSS_RANK2_REQ(System.Object pHost, NetData poNetData)
    {
        CG_WORLD_BOSS_RANK2_REQ oCG_WORLD_BOSS_RANK2_REQ = (CG_WORLD_BOSS_RANK2_REQ)pHost;

        if (poNetData.AddDword(oCG_WORLD_BOSS_RANK2_REQ.dwIndex) == -1)
        {
            return -1;
        }

        return poNetData.GetDataLen();
    }

    /// <summary>
    /// Reads the index dword back; it returns -1 if the read fails.
    /// </summary>
    public static int DecodeCG_WORLD_BOSS_RANK2_REQ(ref System.Object pHost, NetData poNetData)
    {
        CG_WORLD_BOSS_RANK2_REQ oCG_WORLD_BOSS_RANK2_REQ = new CG_WORLD_BOSS_RANK2_REQ();
        pHost = oCG_WORLD_BOSS_RANK2_REQ;

        if (poNetData.DelDword(ref oCG_WORLD_BOSS_RANK2_REQ.dwIndex) == -1)
        {
            return -1;
        }

        return 1;
    }
    #endregion


    #region GC_WANTED_LIST_ACK
    /// <summary>
    /// The wanted list reply is an error code, a word count, and then up to 500 WANTED_PLAYER_INFO
    /// entries.
    /// </summary>
    public static int EncodeGC_WANTED_LIST_ACK(System.Object pHost, NetData poNetData)
    {
        GC_WANTED_LIST_ACK oGC_WANTED_LIST_ACK = (GC_WANTED_LIST_ACK)pHost;

        if (poNetData.AddDword(oGC_WANTED_LIST_ACK.dwErrCode) == -1)
        {
            return -1;
        }

        if (poNetData.AddWord(oGC_WANTED_LIST_ACK.wCount) == -1)
        {
            return -1;
        }


        // The cap here is 500, not 1024. With wCount 600, entries 0 through 499 are written.
        for (int i = 0; i < (int)oGC_WANTED_LIST_ACK.wCount && i < 500; i++)
        {
            if (HeadProto.EncodeWANTED_PLAYER_INFO(oGC_WANTED_LIST_ACK.stWanted[i], poNetData) == -1)
            {
                return -1;
            }
        }

        return poNetData.GetDataLen();
    }

    /// <summary>
    /// Reads the error code and the count before any entry. A failure at any step returns -1,
    /// leaving the partly filled object in pHost.
    /// </summary>
    public static int DecodeGC_WANTED_LIST_ACK(ref System.Object pHost, NetData poNetData)
    {
        GC_WANTED_LIST_ACK oGC_WANTED_LIST_ACK = new GC_WANTED_LIST_ACK();
        pHost = oGC_WANTED_LIST_ACK;

        System.Object oDecodeTempObj = new System.Object();

        if (poNetData.DelDword(ref oGC_WANTED_LIST_ACK.dwErrCode) == -1)
        {
            return -1;
        }

        if (poNetData.DelWord(ref oGC_WANTED_LIST_ACK.wCount) == -1)
        {
            return -1;
        }


        // The decoder uses the same 500 cap as the encoder, so the number of entries read matches
        // the number written.
        for (int i = 0; i < (int)oGC_WANTED_LIST_ACK.wCount && i < 500; i++)
        {
            if (HeadProto.DecodeWANTED_PLAYER_INFO(ref oDecodeTempObj, poNetData) == -1)
            {
                return -1;
            }
            // Each entry is cast from the shared temp object into stWanted[i]. That array must
            // already be allocated by the constructor.
            oGC_WANTED_LIST_ACK.stWanted[i] = (WANTED_PLAYER_INFO)oDecodeTempObj;
        }
        return 1;
    }
    #endregion


    #region GC_DAILY_TASK_DO_ACK
    /// <summary>
    /// The daily task step reply is nineteen fixed-width fields of dwords, words, ints and bytes,
    /// with no nested records or loops. Each Add call here must match the Del call the decoder uses
    /// for that field; a mismatched kind would misalign every field read after it.
    /// </summary>
    public static int EncodeGC_DAILY_TASK_DO_ACK(System.Object pHost, NetData poNetData)
    {
        GC_DAILY_TASK_DO_ACK oGC_DAILY_TASK_DO_ACK = (GC_DAILY_TASK_DO_ACK)pHost;

        if (poNetData.AddDword(oGC_DAILY_TASK_DO_ACK.dwErrCode) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_DAILY_TASK_DO_ACK.dwTaskId) == -1)
        {
            return -1;
        }

        if (poNetData.AddWord(oGC_DAILY_TASK_DO_ACK.wDailyFinishCount) == -1)
        {
            return -1;
        }

        if (poNetData.AddWord(oGC_DAILY_TASK_DO_ACK.wThisTaskFinishCount) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_DAILY_TASK_DO_ACK.dwTaskParm) == -1)
        {
            return -1;
        }

        if (poNetData.AddWord(oGC_DAILY_TASK_DO_ACK.wItemCount) == -1)
        {
            return -1;
        }

        // nMonsterHPLose and nSelfHPLose go through AddInt rather than AddDword, and the decoder
        // reads them with DelInt to match.
        if (poNetData.AddInt(oGC_DAILY_TASK_DO_ACK.nMonsterHPLose) == -1)
        {
            return -1;
        }

        if (poNetData.AddInt(oGC_DAILY_TASK_DO_ACK.nSelfHPLose) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_DAILY_TASK_DO_ACK.dwExpGot) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_DAILY_TASK_DO_ACK.dwGoldGot) == -1)
        {
            return -1;
        }

        // The seven byte fields from byWin through byIsFinish are written one after another,
        // between dwGoldGot and dwInterval.
        if (poNetData.AddByte(oGC_DAILY_TASK_DO_ACK.byWin) == -1)
        {
            return -1;
        }

        if (poNetData.AddByte(oGC_DAILY_TASK_DO_ACK.bySelfCritical) == -1)
        {
            return -1;
        }

        if (poNetData.AddByte(oGC_DAILY_TASK_DO_ACK.byMonsterCritical) == -1)
        {
            return -1;
        }

        if (poNetData.AddByte(oGC_DAILY_TASK_DO_ACK.bySelfMiss) == -1)
        {
            return -1;
        }

        if (poNetData.AddByte(oGC_DAILY_TASK_DO_ACK.byMonsterMiss) == -1)
        {
            return -1;
        }

        if (poNetData.AddByte(oGC_DAILY_TASK_DO_ACK.byMonsterCounter) == -1)
        {
            return -1;
        }

        if (poNetData.AddByte(oGC_DAILY_TASK_DO_ACK.byIsFinish) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_DAILY_TASK_DO_ACK.dwInterval) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_DAILY_TASK_DO_ACK.dwDailyCount) == -1)
        {
            return -1;
        }

        return poNetData.GetDataLen();
    }

    /// <summary>
    /// Reads the same nineteen fields in the same order and with the same kinds. Any failed read
    /// returns -1, with pHost already set to the partly filled object.
    /// </summary>
    public static int DecodeGC_DAILY_TASK_DO_ACK(ref System.Object pHost, NetData poNetData)
    {
        GC_DAILY_TASK_DO_ACK oGC_DAILY_TASK_DO_ACK = new GC_DAILY_TASK_DO_ACK();
        pHost = oGC_DAILY_TASK_DO_ACK;

        if (poNetData.DelDword(ref oGC_DAILY_TASK_DO_ACK.dwErrCode) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_DAILY_TASK_DO_ACK.dwTaskId) == -1)
        {
            return -1;
        }

        if (poNetData.DelWord(ref oGC_DAILY_TASK_DO_ACK.wDailyFinishCount) == -1)
        {
            return -1;
        }

        if (poNetData.DelWord(ref oGC_DAILY_TASK_DO_ACK.wThisTaskFinishCount) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_DAILY_TASK_DO_ACK.dwTaskParm) == -1)
        {
            return -1;
        }

        if (poNetData.DelWord(ref oGC_DAILY_TASK_DO_ACK.wItemCount) == -1)
        {
            return -1;
        }

        if (poNetData.DelInt(ref oGC_DAILY_TASK_DO_ACK.nMonsterHPLose) == -1)
        {
            return -1;
        }

        if (poNetData.DelInt(ref oGC_DAILY_TASK_DO_ACK.nSelfHPLose) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_DAILY_TASK_DO_ACK.dwExpGot) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_DAILY_TASK_DO_ACK.dwGoldGot) == -1)
        {
            return -1;
        }

        if (poNetData.DelByte(ref oGC_DAILY_TASK_DO_ACK.byWin) == -1)
        {
            return -1;
        }

        if (poNetData.DelByte(ref oGC_DAILY_TASK_DO_ACK.bySelfCritical) == -1)
        {
            return -1;
        }

        if (poNetData.DelByte(ref oGC_DAILY_TASK_DO_ACK.byMonsterCritical) == -1)
        {
            return -1;
        }

        if (poNetData.DelByte(ref oGC_DAILY_TASK_DO_ACK.bySelfMiss) == -1)
        {
            return -1;
        }

        if (poNetData.DelByte(ref oGC_DAILY_TASK_DO_ACK.byMonsterMiss) == -1)
        {
            return -1;
        }

        if (poNetData.DelByte(ref oGC_DAILY_TASK_DO_ACK.byMonsterCounter) == -1)
        {
            return -1;
        }

        if (poNetData.DelByte(ref oGC_DAILY_TASK_DO_ACK.byIsFinish) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_DAILY_TASK_DO_ACK.dwInterval) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_DAILY_TASK_DO_ACK.dwDailyCount) == -1)
        {
            return -1;
        }

        return 1;
    }
    #endregion


    #region GC_WORLD_BOSS_FIGHT_ACK
    /// <summary>
    /// The world boss fight reply is a run of dwords: error code, boss and self figures, the main
    /// item with its counts, experience, money and last hit. Three last-hit item groups follow,
    /// each an id then its count, unbinded count and binded count, in the order item 1, 2, 3. The
    /// nested fight procedure comes last.
    /// </summary>
    public static int EncodeGC_WORLD_BOSS_FIGHT_ACK(System.Object pHost, NetData poNetData)
    {
        GC_WORLD_BOSS_FIGHT_ACK oGC_WORLD_BOSS_FIGHT_ACK = (GC_WORLD_BOSS_FIGHT_ACK)pHost;

        if (poNetData.AddDword(oGC_WORLD_BOSS_FIGHT_ACK.dwErrCode) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_WORLD_BOSS_FIGHT_ACK.dwBossHurt) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_WORLD_BOSS_FIGHT_ACK.dwBossHP) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_WORLD_BOSS_FIGHT_ACK.dwSelfHurt) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_WORLD_BOSS_FIGHT_ACK.dwSPCost) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_WORLD_BOSS_FIGHT_ACK.dwItemId) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_WORLD_BOSS_FIGHT_ACK.dwItemCount) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_WORLD_BOSS_FIGHT_ACK.dwItemUnbindedCount) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_WORLD_BOSS_FIGHT_ACK.dwItemBindedCount) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_WORLD_BOSS_FIGHT_ACK.dwExp) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_WORLD_BOSS_FIGHT_ACK.dwUseMoney) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_WORLD_BOSS_FIGHT_ACK.dwLastHit) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_WORLD_BOSS_FIGHT_ACK.dwLastHitItem1) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_WORLD_BOSS_FIGHT_ACK.dwLastHitItem1Count) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_WORLD_BOSS_FIGHT_ACK.dwLastHitItem1UnbindedCount) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_WORLD_BOSS_FIGHT_ACK.dwLastHitItem1BindedCount) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_WORLD_BOSS_FIGHT_ACK.dwLastHitItem2) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_WORLD_BOSS_FIGHT_ACK.dwLastHitItem2Count) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_WORLD_BOSS_FIGHT_ACK.dwLastHitItem2UnbindedCount) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_WORLD_BOSS_FIGHT_ACK.dwLastHitItem2BindedCount) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_WORLD_BOSS_FIGHT_ACK.dwLastHitItem3) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_WORLD_BOSS_FIGHT_ACK.dwLastHitItem3Count) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_WORLD_BOSS_FIGHT_ACK.dwLastHitItem3UnbindedCount) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_WORLD_BOSS_FIGHT_ACK.dwLastHitItem3BindedCount) == -1)
        {
            return -1;
        }
        // Here the fight procedure closes the message, after all the dwords. In the gumbling reply
        // it sits before the final field instead.
        if (HeadProto.EncodeSFightProcedure(oGC_WORLD_BOSS_FIGHT_ACK.stFightProcedure, poNetData) == -1)
        {
            return -1;
        }

        return poNetData.GetDataLen();
    }

    /// <summary>
    /// Reads the dwords in encoder order, then the trailing fight procedure. pHost is set first, so
    /// a failed read still leaves the caller with the partly filled object.
    /// </summary>
    public static int DecodeGC_WORLD_BOSS_FIGHT_ACK(ref System.Object pHost, NetData poNetData)
    {
        GC_WORLD_BOSS_FIGHT_ACK oGC_WORLD_BOSS_FIGHT_ACK = new GC_WORLD_BOSS_FIGHT_ACK();
        pHost = oGC_WORLD_BOSS_FIGHT_ACK;

        System.Object oDecodeTempObj = new System.Object();

        if (poNetData.DelDword(ref oGC_WORLD_BOSS_FIGHT_ACK.dwErrCode) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_WORLD_BOSS_FIGHT_ACK.dwBossHurt) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_WORLD_BOSS_FIGHT_ACK.dwBossHP) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_WORLD_BOSS_FIGHT_ACK.dwSelfHurt) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_WORLD_BOSS_FIGHT_ACK.dwSPCost) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_WORLD_BOSS_FIGHT_ACK.dwItemId) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_WORLD_BOSS_FIGHT_ACK.dwItemCount) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_WORLD_BOSS_FIGHT_ACK.dwItemUnbindedCount) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_WORLD_BOSS_FIGHT_ACK.dwItemBindedCount) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_WORLD_BOSS_FIGHT_ACK.dwExp) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_WORLD_BOSS_FIGHT_ACK.dwUseMoney) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_WORLD_BOSS_FIGHT_ACK.dwLastHit) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_WORLD_BOSS_FIGHT_ACK.dwLastHitItem1) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_WORLD_BOSS_FIGHT_ACK.dwLastHitItem1Count) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_WORLD_BOSS_FIGHT_ACK.dwLastHitItem1UnbindedCount) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_WORLD_BOSS_FIGHT_ACK.dwLastHitItem1BindedCount) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_WORLD_BOSS_FIGHT_ACK.dwLastHitItem2) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_WORLD_BOSS_FIGHT_ACK.dwLastHitItem2Count) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_WORLD_BOSS_FIGHT_ACK.dwLastHitItem2UnbindedCount) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_WORLD_BOSS_FIGHT_ACK.dwLastHitItem2BindedCount) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_WORLD_BOSS_FIGHT_ACK.dwLastHitItem3) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_WORLD_BOSS_FIGHT_ACK.dwLastHitItem3Count) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_WORLD_BOSS_FIGHT_ACK.dwLastHitItem3UnbindedCount) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_WORLD_BOSS_FIGHT_ACK.dwLastHitItem3BindedCount) == -1)
        {
            return -1;
        }
        // The nested record is decoded last into the temp object, and it is cast only if this call
        // does not return -1.
        if (HeadProto.DecodeSFightProcedure(ref oDecodeTempObj, poNetData) == -1)
        {
            return -1;
        }
        oGC_WORLD_BOSS_FIGHT_ACK.stFightProcedure = (SFightProcedure)oDecodeTempObj;
        return 1;
    }
    #endregion


    #region CG_CHANGE_NAME_IMAGE_REQ
    /// <summary>
    /// The name and image change request is two strings, written with length arguments 32 and 256.
    /// </summary>
    public static int EncodeCG_CHANGE_NAME_IMAGE_REQ(System.Object pHost, NetData poNetData)
    {
        CG_CHANGE_NAME_IMAGE_REQ oCG_CHANGE_NAME_IMAGE_REQ = (CG_CHANGE_NAME_IMAGE_REQ)pHost;

        // The length argument is part of the field layout. DecodeCG_CHANGE_NAME_IMAGE_REQ passes
        // the same 32 and 256, and the two sides must keep using equal values.
        if (poNetData.AddString(oCG_CHANGE_NAME_IMAGE_REQ.szNick, 32) == -1)
        {
            return -1;
        }

        if (poNetData.AddString(oCG_CHANGE_NAME_IMAGE_REQ.szImage, 256) == -1)
        {
            return -1;
        }

        return poNetData.GetDataLen();
    }

    /// <summary>
    /// Reads szNick with 32 and szImage with 256, matching the encoder.
    /// </summary>
    public static int DecodeCG_CHANGE_NAME_IMAGE_REQ(ref System.Object pHost, NetData poNetData)
    {
        CG_CHANGE_NAME_IMAGE_REQ oCG_CHANGE_NAME_IMAGE_REQ = new CG_CHANGE_NAME_IMAGE_REQ();
        pHost = oCG_CHANGE_NAME_IMAGE_REQ;

        if (poNetData.DelString(ref oCG_CHANGE_NAME_IMAGE_REQ.szNick, 32) == -1)
        {
            return -1;
        }

        if (poNetData.DelString(ref oCG_CHANGE_NAME_IMAGE_REQ.szImage, 256) == -1)
        {
            return -1;
        }

        return 1;
    }
    #endregion


    #region GC_CHECK_PURCHASE_ORDER_ACK
    /// <summary>
    /// The purchase order check reply is a result byte followed by szOrderSeq at length 32.
    /// </summary>
    public static int EncodeGC_CHECK_PURCHASE_ORDER_ACK(System.Object pHost, NetData poNetData)
    {
        GC_CHECK_PURCHASE_ORDER_ACK oGC_CHECK_PURCHASE_ORDER_ACK = (GC_CHECK_PURCHASE_ORDER_ACK)pHost;

        if (poNetData.AddByte(oGC_CHECK_PURCHASE_ORDER_ACK.byResult) == -1)
        {
            return -1;
        }

        // The decoder reads szOrderSeq with the same length, 32.
        if (poNetData.AddString(oGC_CHECK_PURCHASE_ORDER_ACK.szOrderSeq, 32) == -1)
        {
            return -1;
        }

        return poNetData.GetDataLen();
    }

    /// <summary>
    /// Reads the result byte, then the order string, in the encoder's order.
    /// </summary>
    public static int DecodeGC_CHECK_PURCHASE_ORDER_ACK(ref System.Object pHost, NetData poNetData)
    {
        GC_CHECK_PURCHASE_ORDER_ACK oGC_CHECK_PURCHASE_ORDER_ACK = new GC_CHECK_PURCHASE_ORDER_ACK();
        pHost = oGC_CHECK_PURCHASE_ORDER_ACK;

        if (poNetData.DelByte(ref oGC_CHECK_PURCHASE_ORDER_ACK.byResult) == -1)
        {
            return -1;
        }

        if (poNetData.DelString(ref oGC_CHECK_PURCHASE_ORDER_ACK.szOrderSeq, 32) == -1)
        {
            return -1;
        }

        return 1;
    }
    #endregion


    #region CG_SNATCH_PLACE_CLICK_REQ
    /// <summary>
    /// The snatch place click request is four dwords in this order: role id, buff type, place id
    /// and place role id.
    /// </summary>
    public static int EncodeCG_SNATCH_PLACE_CLICK_REQ(System.Object pHost, NetData poNetData)
    {
        CG_SNATCH_PLACE_CLICK_REQ oCG_SNATCH_PLACE_CLICK_REQ = (CG_SNATCH_PLACE_CLICK_REQ)pHost;

        if (poNetData.AddDword(oCG_SNATCH_PLACE_CLICK_REQ.dwRoleId) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oCG_SNATCH_PLACE_CLICK_REQ.dwBuffType) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oCG_SNATCH_PLACE_CLICK_REQ.dwPlaceId) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oCG_SNATCH_PLACE_CLICK_REQ.dwPlaceRoleId) == -1)
        {
            return -1;
        }

        return poNetData.GetDataLen();
    }

    /// <summary>
    /// Reads the four dwords back in the same order.
    /// </summary>
    public static int DecodeCG_SNATCH_PLACE_CLICK_REQ(ref System.Object pHost, NetData poNetData)
    {
        CG_SNATCH_PLACE_CLICK_REQ oCG_SNATCH_PLACE_CLICK_REQ = new CG_SNATCH_PLACE_CLICK_REQ();
        pHost = oCG_SNATCH_PLACE_CLICK_REQ;

        if (poNetData.DelDword(ref oCG_SNATCH_PLACE_CLICK_REQ.dwRoleId) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oCG_SNATCH_PLACE_CLICK_REQ.dwBuffType) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oCG_SNATCH_PLACE_CLICK_REQ.dwPlaceId) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oCG_SNATCH_PLACE_CLICK_REQ.dwPlaceRoleId) == -1)
        {
            return -1;
        }

        return 1;
    }
    #endregion


    #region CG_GUILD_FIGHT_BATTLE_REGISTER_REQ
    /// <summary>
    /// The guild fight battle register request has no payload, and its decoder likewise reads
    /// nothing and returns 1.
    /// </summary>
    public static int EncodeCG_GUILD_FIGHT_BATTLE_REGISTER_REQ(System.Object pHost, NetData poNetData)
    {
        CG_GUILD_FIGHT_BATTLE_REGISTER_REQ oCG_GUILD_FIGHT_BATTLE_REGISTER_REQ = (CG_GUILD_FIGHT_BATTLE_REGISTER_REQ)pHost;

        return poNetData.GetDataLen();
    }

    public static int DecodeCG_GUILD_FIGHT_BATTLE_REGISTER_REQ(ref System.Object pHost, NetData poNetData)
    {
        CG_GUILD_FIGHT_BATTLE_REGISTER_REQ oCG_GUILD_FIGHT_BATTLE_REGISTER_REQ = new CG_GUILD_FIGHT_BATTLE_REGISTER_REQ();
        pHost = oCG_GUILD_FIGHT_BATTLE_REGISTER_REQ;

        return 1;
    }
    #endregion


    #region GC_MERCENARYS_MY_LIST_ACK
    /// <summary>
    /// In the mercenary list reply the count is a single byte, so it can be at most 255. The loop
    /// caps it further at 100.
    /// </summary>
    public static int EncodeGC_MERCENARYS_MY_LIST_ACK(System.Object pHost, NetData poNetData)
    {
        GC_MERCENARYS_MY_LIST_ACK oGC_MERCENARYS_MY_LIST_ACK = (GC_MERCENARYS_MY_LIST_ACK)pHost;

        if (poNetData.AddByte(oGC_MERCENARYS_MY_LIST_ACK.byCount) == -1)
        {
            return -1;
        }


        // With byCount 120, only stMercenaries[0] through stMercenaries[99] are written.
        for (int i = 0; i < (int)oGC_MERCENARYS_MY_LIST_ACK.byCount && i < 100; i++)
        {
            if (HeadProto.EncodeMercenaryInfoDB(oGC_MERCENARYS_MY_LIST_ACK.stMercenaries[i], poNetData) == -1)
            {
                return -1;
            }
        }

        return poNetData.GetDataLen();
    }

    /// <summary>
    /// The count is read with DelByte to match the encoder's AddByte, then each MercenaryInfoDB is
    /// read through HeadProto.
    /// </summary>
    public static int DecodeGC_MERCENARYS_MY_LIST_ACK(ref System.Object pHost, NetData poNetData)
    {
        GC_MERCENARYS_MY_LIST_ACK oGC_MERCENARYS_MY_LIST_ACK = new GC_MERCENARYS_MY_LIST_ACK();
        pHost = oGC_MERCENARYS_MY_LIST_ACK;

        System.Object oDecodeTempObj = new System.Object();

        if (poNetData.DelByte(ref oGC_MERCENARYS_MY_LIST_ACK.byCount) == -1)
        {
            return -1;
        }


        // The same cap of 100 applies here, so reader and writer agree on the number of records.
        for (int i = 0; i < (int)oGC_MERCENARYS_MY_LIST_ACK.byCount && i < 100; i++)
        {
            if (HeadProto.DecodeMercenaryInfoDB(ref oDecodeTempObj, poNetData) == -1)
            {
                return -1;
            }
            oGC_MERCENARYS_MY_LIST_ACK.stMercenaries[i] = (MercenaryInfoDB)oDecodeTempObj;
        }
        return 1;
    }
    #endregion


    #region RoleData_Dword
    /// <summary>
    /// RoleData_Dword pairs a byte data id with a dword value, and the id is written first.
    /// </summary>
    public static int EncodeRoleData_Dword(System.Object pHost, NetData poNetData)
    {
        RoleData_Dword oRoleData_Dword = (RoleData_Dword)pHost;

        if (poNetData.AddByte(oRoleData_Dword.byDataId) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oRoleData_Dword.dwValue) == -1)
        {
            return -1;
        }

        return poNetData.GetDataLen();
    }

    /// <summary>
    /// Reads the id byte, then the value dword.
    /// </summary>
    public static int DecodeRoleData_Dword(ref System.Object pHost, NetData poNetData)
    {
        RoleData_Dword oRoleData_Dword = new RoleData_Dword();
        pHost = oRoleData_Dword;

        if (poNetData.DelByte(ref oRoleData_Dword.byDataId) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oRoleData_Dword.dwValue) == -1)
        {
            return -1;
        }

        return 1;
    }
    #endregion


    #region GC_WORLD_BOSS_RANK2_ACK
    /// <summary>
    /// The world boss rank reply consists only of a nested GUILD_FIGHT_PLAYER_RANK_PAGE, which
    /// HeadProto writes into the same buffer.
    /// </summary>
    public static int EncodeGC_WORLD_BOSS_RANK2_ACK(System.Object pHost, NetData poNetData)
    {
        GC_WORLD_BOSS_RANK2_ACK oGC_WORLD_BOSS_RANK2_ACK = (GC_WORLD_BOSS_RANK2_ACK)pHost;
        if (HeadProto.EncodeGUILD_FIGHT_PLAYER_RANK_PAGE(oGC_WORLD_BOSS_RANK2_ACK.stBoard, poNetData) == -1)
        {
            return -1;
        }

        return poNetData.GetDataLen();
    }

    /// <summary>
    /// Decodes the nested rank page into the temp object and stores it in stBoard only after that
    /// decode succeeds.
    /// </summary>
    public static int DecodeGC_WORLD_BOSS_RANK2_ACK(ref System.Object pHost, NetData poNetData)
    {
        GC_WORLD_BOSS_RANK2_ACK oGC_WORLD_BOSS_RANK2_ACK = new GC_WORLD_BOSS_RANK2_ACK();
        pHost = oGC_WORLD_BOSS_RANK2_ACK;

        System.Object oDecodeTempObj = new System.Object();
        if (HeadProto.DecodeGUILD_FIGHT_PLAYER_RANK_PAGE(ref oDecodeTempObj, poNetData) == -1)
        {
            return -1;
        }
        oGC_WORLD_BOSS_RANK2_ACK.stBoard = (GUILD_FIGHT_PLAYER_RANK_PAGE)oDecodeTempObj;
        return 1;
    }
    #endregion


    #region GC_ACTIVITY_ERROR_ACK
    /// <summary>
    /// The activity error reply carries one dword, dwErrorCode.
    /// </summary>
    public static int EncodeGC_ACTIVITY_ERROR_ACK(System.Object pHost, NetData poNetData)
    {
        GC_ACTIVITY_ERROR_ACK oGC_ACTIVITY_ERROR_ACK = (GC_ACTIVITY_ERROR_ACK)pHost;

        if (poNetData.AddDword(oGC_ACTIVITY_ERROR_ACK.dwErrorCode) == -1)
        {
            return -1;
        }

        return poNetData.GetDataLen();
    }

    public static int DecodeGC_ACTIVITY_ERROR_ACK(ref System.Object pHost, NetData poNetData)
    {
        GC_ACTIVITY_ERROR_ACK oGC_ACTIVITY_ERROR_ACK = new GC_ACTIVITY_ERROR_ACK();
        pHost = oGC_ACTIVITY_ERROR_ACK;

        if (poNetData.DelDword(ref oGC_ACTIVITY_ERROR_ACK.dwErrorCode) == -1)
        {
            return -1;
        }

        return 1;
    }
    #endregion


    #region CG_SETPOINT_REQ
    /// <summary>
    /// The set-point request is four dwords in this order: dwAddHPMax, dwAddSPMax, dwAddEPMax,
    /// dwAddForce.
    /// </summary>
    public static int EncodeCG_SETPOINT_REQ(System.Object pHost, NetData poNetData)
    {
        CG_SETPOINT_REQ oCG_SETPOINT_REQ = (CG_SETPOINT_REQ)pHost;

        if (poNetData.AddDword(oCG_SETPOINT_REQ.dwAddHPMax) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oCG_SETPOINT_REQ.dwAddSPMax) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oCG_SETPOINT_REQ.dwAddEPMax) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oCG_SETPOINT_REQ.dwAddForce) == -1)
        {
            return -1;
        }

        return poNetData.GetDataLen();
    }

    /// <summary>
    /// Reads the four dwords back in the encoder's order.
    /// </summary>
    public static int DecodeCG_SETPOINT_REQ(ref System.Object pHost, NetData poNetData)
    {
        CG_SETPOINT_REQ oCG_SETPOINT_REQ = new CG_SETPOINT_REQ();
        pHost = oCG_SETPOINT_REQ;

        if (poNetData.DelDword(ref oCG_SETPOINT_REQ.dwAddHPMax) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oCG_SETPOINT_REQ.dwAddSPMax) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oCG_SETPOINT_REQ.dwAddEPMax) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oCG_SETPOINT_REQ.dwAddForce) == -1)
        {
            return -1;
        }

        return 1;
    }
    #endregion


    #region GC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK
    /// <summary>
    /// The award reply is an error code followed by two item pairs, each an id and then its count.
    /// </summary>
    public static int EncodeGC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK(System.Object pHost, NetData poNetData)
    {
        GC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK oGC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK = (GC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK)pHost;

        if (poNetData.AddDword(oGC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK.dwErrCode) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK.dwItemId1) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK.dwItemId1Num) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK.dwItemId2) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK.dwItemId2Num) == -1)
        {
            return -1;
        }

        return poNetData.GetDataLen();
    }

    /// <summary>
    /// Reads the error code and both id and count pairs, in the encoder's order.
    /// </summary>
    public static int DecodeGC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK(ref System.Object pHost, NetData poNetData)
    {
        GC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK oGC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK = new GC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK();
        pHost = oGC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK;

        if (poNetData.DelDword(ref oGC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK.dwErrCode) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK.dwItemId1) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK.dwItemId1Num) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK.dwItemId2) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK.dwItemId2Num) == -1)
        {
            return -1;
        }

        return 1;
    }
    #endregion


    #region GC_GUILD_JOIN_LIST_ACK
    /// <summary>
    /// The guild join list reply is error code, guild id and a word count, followed by up to 200
    /// SGuildJoinApply entries.
    /// </summary>
    public static int EncodeGC_GUILD_JOIN_LIST_ACK(System.Object pHost, NetData poNetData)
    {
        GC_GUILD_JOIN_LIST_ACK oGC_GUILD_JOIN_LIST_ACK = (GC_GUILD_JOIN_LIST_ACK)pHost;

        if (poNetData.AddDword(oGC_GUILD_JOIN_LIST_ACK.dwErrCode) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oGC_GUILD_JOIN_LIST_ACK.dwGuildId) == -1)
        {
            return -1;
        }

        if (poNetData.AddWord(oGC_GUILD_JOIN_LIST_ACK.wCount) == -1)
        {
            return -1;
        }


        // The cap here is 200. When wCount is 0, the loop body never runs and nothing follows the
        // count.
        for (int i = 0; i < (int)oGC_GUILD_JOIN_LIST_ACK.wCount && i < 200; i++)
        {
            if (HeadProto.EncodeSGuildJoinApply(oGC_GUILD_JOIN_LIST_ACK.stApplies[i], poNetData) == -1)
            {
                return -1;
            }
        }

        return poNetData.GetDataLen();
    }

    /// <summary>
    /// Reads the three header fields, then the capped list of entries, into a new object that is
    /// already assigned to pHost.
    /// </summary>
    public static int DecodeGC_GUILD_JOIN_LIST_ACK(ref System.Object pHost, NetData poNetData)
    {
        GC_GUILD_JOIN_LIST_ACK oGC_GUILD_JOIN_LIST_ACK = new GC_GUILD_JOIN_LIST_ACK();
        pHost = oGC_GUILD_JOIN_LIST_ACK;

        System.Object oDecodeTempObj = new System.Object();

        if (poNetData.DelDword(ref oGC_GUILD_JOIN_LIST_ACK.dwErrCode) == -1)
        {
            return -1;
        }

        if (poNetData.DelDword(ref oGC_GUILD_JOIN_LIST_ACK.dwGuildId) == -1)
        {
            return -1;
        }

        if (poNetData.DelWord(ref oGC_GUILD_JOIN_LIST_ACK.wCount) == -1)
        {
            return -1;
        }


        // The decoder uses the same cap of 200, and each entry is cast into stApplies[i], which
        // the constructor must already have allocated.
        for (int i = 0; i < (int)oGC_GUILD_JOIN_LIST_ACK.wCount && i < 200; i++)
        {
            if (HeadProto.DecodeSGuildJoinApply(ref oDecodeTempObj, poNetData) == -1)
            {
                return -1;
            }
            oGC_GUILD_JOIN_LIST_ACK.stApplies[i] = (SGuildJoinApply)oDecodeTempObj;
        }
        return 1;
    }
    #endregion


    #region CG_SNATCH_PLACE_LIST_REQ
    /// <summary>
    /// The snatch place list request is role id then buff type, both dwords. It returns -1 on a
    /// failed write; otherwise it returns the buffer's data length.
    /// </summary>
    public static int EncodeCG_SNATCH_PLACE_LIST_REQ(System.Object pHost, NetData poNetData)
    {
        CG_SNATCH_PLACE_LIST_REQ oCG_SNATCH_PLACE_LIST_REQ = (CG_SNATCH_PLACE_LIST_REQ)pHost;

        if (poNetData.AddDword(oCG_SNATCH_PLACE_LIST_REQ.dwRoleId) == -1)
        {
            return -1;
        }

        if (poNetData.AddDword(oCG_SNATCH_PLACE_LIST_REQ.dwBuffType) == -1)
        {
            return -1;
        }

        return poNetData.GetDataLen();
    }
    #endregion

}
