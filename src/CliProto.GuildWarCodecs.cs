/*
 * Encodes and decodes a set of game protocol messages covering guilds, shops, the arena,
 * activities and equipment, using NetData as the byte buffer. Each Encode method casts the untyped
 * host to its message class and appends the fields with NetData's Add calls in the order the
 * summary lists. It stops with -1 at the first failed write and otherwise returns GetDataLen. Each
 * Decode method builds a new message, hands it out through pHost before reading, and pulls the
 * same fields with the matching Del calls, returning 1 on success or -1 at the first failed read.
 * Nested structures go through HeadProto's Encode and Decode methods, which decoders reach through
 * a shared object slot that they then cast. Nothing on the wire names the fields, so the Add and
 * Del sequences of a pair must list the same fields with the same widths in the same order.
 */
using System;
using UnityEngine;

/// <summary>
/// CliProto
/// msg define
/// </summary>
public partial class CliProto {
    /// <summary>
    /// host_class : GC_GUILD_BOSS_BOOST_ACK 
    /// description : 工会Boss鼓舞术返回消息
    /// variable : 4 , DWORD , dwErrCode , ERR_*  
    /// variable : 4 , DWORD , dwGuildId , 
    /// variable : 4 , DWORD , dwBossBoostRate , 
    /// variable : 4 , DWORD , dwRate , 当前工会Boss鼓舞术效果
    /// variable : 4 , DWORD , dwMoney , 
    /// </summary>
    public static int DecodeGC_GUILD_BOSS_BOOST_ACK(ref System.Object pHost , NetData poNetData)
    {
        // Assigning the new object to pHost before any read means a caller that ignores -1 still
        // gets a partly filled message whose unread fields keep their constructor values. By the
        // summary's sizes the five DWORDs take 20 bytes, read in the order dwErrCode, dwGuildId,
        // dwBossBoostRate, dwRate, dwMoney.
        GC_GUILD_BOSS_BOOST_ACK poHost = new GC_GUILD_BOSS_BOOST_ACK(); pHost = poHost;
        // The first failing read ends decoding at once, and later fields are not touched.
        if( poNetData.DelDword(ref poHost.dwErrCode) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwGuildId) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwBossBoostRate) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwRate) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwMoney) == -1)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// host_class : CG_APDP_RANK_REQ 
    /// description : 抢红包: 领取排行榜
    /// variable : 2 , WORD , wCursor , 
    /// </summary>
    public static int EncodeCG_APDP_RANK_REQ(System.Object pHost , NetData poNetData)
    {
        // Passing an object of any other message type makes this cast throw InvalidCastException.
        CG_APDP_RANK_REQ poHost = (CG_APDP_RANK_REQ)pHost;
        // wCursor is a WORD, so it goes through AddWord; writing it with AddDword would make the
        // body four bytes instead of the two that DelWord in the decoder consumes.
        if( poNetData.AddWord(poHost.wCursor) == -1)
        {
            return -1;
        }
        // On success the result is the buffer length that GetDataLen reports after writing, not a
        // fixed 1 as in the decoders, so encode and decode results mean different things: a length
        // versus a success flag.
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_APDP_RANK_REQ(ref System.Object pHost , NetData poNetData)
    {
        // Mirrors the encoder above: a single DelWord fills wCursor, and the method reports 1
        // rather than a length.
        CG_APDP_RANK_REQ poHost = new CG_APDP_RANK_REQ(); pHost = poHost;
        if( poNetData.DelWord(ref poHost.wCursor) == -1)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// host_class : GC_EQUIP_SLOT_BUILD_ACCELERATE_ACK 
    /// description : 使用勇士石武器/防具加速返回
    /// variable : 4 , DWORD , dwErrCode , 
    /// variable : 1 , BYTE , byPosition , 
    /// </summary>
    public static int EncodeGC_EQUIP_SLOT_BUILD_ACCELERATE_ACK(System.Object pHost , NetData poNetData)
    {
        // The DWORD is written before the BYTE, 5 bytes in all. The decoder reads dwErrCode first,
        // so swapping these calls would make it take the position byte plus three bytes of the
        // error code as dwErrCode.
        GC_EQUIP_SLOT_BUILD_ACCELERATE_ACK poHost = (GC_EQUIP_SLOT_BUILD_ACCELERATE_ACK)pHost;
        if( poNetData.AddDword(poHost.dwErrCode) == -1)
        {
            return -1;
        }
        if( poNetData.AddByte(poHost.byPosition) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_EQUIP_SLOT_BUILD_ACCELERATE_ACK(ref System.Object pHost , NetData poNetData)
    {
        // Reads the same 5 bytes in writer order. A buffer that holds only the DWORD makes DelByte
        // fail, so the method returns -1 with dwErrCode already set on the object in pHost.
        GC_EQUIP_SLOT_BUILD_ACCELERATE_ACK poHost = new GC_EQUIP_SLOT_BUILD_ACCELERATE_ACK(); pHost = poHost;
        if( poNetData.DelDword(ref poHost.dwErrCode) == -1)
        {
            return -1;
        }
        if( poNetData.DelByte(ref poHost.byPosition) == -1)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// host_class : GC_BUY_ITEM_ACK 
    /// description : 购买物品返回
    /// variable : 4 , DWORD , dwErrCode , ERR_*  
    /// variable : 4 , DWORD , dwTemplateId , 
    /// variable : 4 , DWORD , dwUnbindedCount , 总数
    /// variable : 4 , DWORD , dwBindedCount , 
    /// variable : 4 , DWORD , dwGold , 
    /// </summary>
    public static int EncodeGC_BUY_ITEM_ACK(System.Object pHost , NetData poNetData)
    {
        // Writes five DWORDs, 20 bytes by the summary: error code, template id, unbound count,
        // bound count, gold. Here the unbound count comes before the bound count, the reverse of
        // GC_GUMBLING_GET_ITEM_ACK.
        GC_BUY_ITEM_ACK poHost = (GC_BUY_ITEM_ACK)pHost;
        if( poNetData.AddDword(poHost.dwErrCode) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwTemplateId) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwUnbindedCount) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwBindedCount) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwGold) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_BUY_ITEM_ACK(ref System.Object pHost , NetData poNetData)
    {
        // Reads follow the encoder exactly. A -1 part way through leaves the remaining counts and
        // dwGold at their constructor values inside the object already stored in pHost.
        GC_BUY_ITEM_ACK poHost = new GC_BUY_ITEM_ACK(); pHost = poHost;
        if( poNetData.DelDword(ref poHost.dwErrCode) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwTemplateId) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwUnbindedCount) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwBindedCount) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwGold) == -1)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// host_class : GC_SKILL_STUDY_ACK 
    /// description : 技能学习结果返回
    /// variable : 4 , DWORD , dwErrCode , 
    /// variable : 4 , DWORD , dwSkillId , 
    /// variable : 2 , WORD , wCurLayer , 最新技能层数
    /// variable : 4 , DWORD , dwCount , 升级材料数量
    /// variable : 4 , DWORD , dwGold , 
    /// </summary>
    public static int EncodeGC_SKILL_STUDY_ACK(System.Object pHost , NetData poNetData)
    {
        // Mixes widths: dwErrCode and dwSkillId take 4 bytes each, wCurLayer takes 2, then dwCount
        // and dwGold take 4 each, 18 bytes in all by the summary. Writing wCurLayer with AddDword
        // would move dwCount and dwGold two bytes away from where the reader expects them.
        GC_SKILL_STUDY_ACK poHost = (GC_SKILL_STUDY_ACK)pHost;
        if( poNetData.AddDword(poHost.dwErrCode) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwSkillId) == -1)
        {
            return -1;
        }
        if( poNetData.AddWord(poHost.wCurLayer) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwCount) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwGold) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_SKILL_STUDY_ACK(ref System.Object pHost , NetData poNetData)
    {
        GC_SKILL_STUDY_ACK poHost = new GC_SKILL_STUDY_ACK(); pHost = poHost;
        if( poNetData.DelDword(ref poHost.dwErrCode) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwSkillId) == -1)
        {
            return -1;
        }
        // DelWord must match the writer's AddWord; reading wCurLayer as a DWORD would swallow the
        // first two bytes of dwCount.
        if( poNetData.DelWord(ref poHost.wCurLayer) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwCount) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwGold) == -1)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// host_class : GC_GUILD_FIGHT_BATTLE_LOG_ACK 
    /// description : 获取公会战战斗日志返回
    /// variable : 4 , DWORD , dwCount , 
    /// array : dwCount : 20 { 
    /// variable : 4 , struct , stLogs , 
    /// }
    /// </summary>
    public static int EncodeGC_GUILD_FIGHT_BATTLE_LOG_ACK(System.Object pHost , NetData poNetData)
    {
        GC_GUILD_FIGHT_BATTLE_LOG_ACK poHost = (GC_GUILD_FIGHT_BATTLE_LOG_ACK)pHost;
        // dwCount goes out first so the reader knows how many log structures follow, within the
        // 20-slot limit.
        if( poNetData.AddDword(poHost.dwCount) == -1)
        {
            return -1;
        }
        int i=0;
        // Sends min(dwCount, 20) entries. With dwCount 3 the loop writes stLogs[0..2] and breaks
        // at i == 3; with dwCount 25 it writes 20 entries while the count on the wire still says
        // 25. If the (int) cast gives a negative number, the break fires at i == 0 and no entries
        // are written.
        for(i=0;i<20;i++)
        {
            if( i >= (int)poHost.dwCount)
                break;
            // Each entry is written by HeadProto straight into the same buffer, so stLogs must
            // hold at least as many elements as the loop visits.
            if( HeadProto.EncodeSGuildFightBattleLog(poHost.stLogs[i] , poNetData) == -1)
            {
                return -1;
            }
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_GUILD_FIGHT_BATTLE_LOG_ACK(ref System.Object pHost , NetData poNetData)
    {
        GC_GUILD_FIGHT_BATTLE_LOG_ACK poHost = new GC_GUILD_FIGHT_BATTLE_LOG_ACK(); pHost = poHost;
        // cls is a reusable ref slot for HeadProto's decoder. Its starting plain object would make
        // the SGuildFightBattleLog cast throw, so each cast relies on the decode call having
        // stored a log object in it.
        System.Object cls = new System.Object();
        if( poNetData.DelDword(ref poHost.dwCount) == -1)
        {
            return -1;
        }
        int i=0;
        // Applies the same min(dwCount, 20) rule as the encoder, so both sides agree on how many
        // entries follow the count. stLogs slots past that point stay as the constructor left
        // them.
        for(i=0;i<20;i++)
        {
            if( i >= (int)poHost.dwCount)
                break;
            if( HeadProto.DecodeSGuildFightBattleLog(ref cls , poNetData) == -1)
            {
                return -1;
            }
            // Indexing assumes the constructor already sized stLogs to at least 20 elements; this
            // method does not allocate the array.
            poHost.stLogs[i] = (SGuildFightBattleLog)cls;
        }
        return 1;
    }

    /// <summary>
    /// host_class : GC_SEND_GIFT_ACK 
    /// description : 赠送道具返回
    /// variable : 4 , DWORD , dwErrCode , ERR_*  
    /// variable : 4 , DWORD , dwTargetId , 对方id
    /// variable : 4 , DWORD , dwItemId , 道具id
    /// variable : 4 , DWORD , dwCount , 道具数量
    /// </summary>
    public static int EncodeGC_SEND_GIFT_ACK(System.Object pHost , NetData poNetData)
    {
        // Four DWORDs, 16 bytes by the summary, in the order error code, target id, item id,
        // count.
        GC_SEND_GIFT_ACK poHost = (GC_SEND_GIFT_ACK)pHost;
        if( poNetData.AddDword(poHost.dwErrCode) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwTargetId) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwItemId) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwCount) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_SEND_GIFT_ACK(ref System.Object pHost , NetData poNetData)
    {
        // Reads the four DWORDs in writer order into the object already published through pHost.
        GC_SEND_GIFT_ACK poHost = new GC_SEND_GIFT_ACK(); pHost = poHost;
        if( poNetData.DelDword(ref poHost.dwErrCode) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwTargetId) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwItemId) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwCount) == -1)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// host_class : GC_GUILD_WAR_LOG_ACK 
    /// description : 公会战战报日志返回
    /// array : 100 { 
    /// variable : 4 , struct , stGuildWarLogs , 
    /// }
    /// variable : 4 , DWORD , dwLogCount , 日志总数
    /// variable : 4 , DWORD , dwActionType , 备用
    /// </summary>
    public static int EncodeGC_GUILD_WAR_LOG_ACK(System.Object pHost , NetData poNetData)
    {
        // Unlike the battle-log message, no count comes before the array. The GUILD_WAR_LOG_INFO
        // entries come first, and dwLogCount and dwActionType follow them.
        GC_GUILD_WAR_LOG_ACK poHost = (GC_GUILD_WAR_LOG_ACK)pHost;
        int i=0;
        // Stops at 100 or at the array length, whichever is smaller. An array with 100 or more
        // elements sends exactly 100 entries, and a shorter one sends only as many as it has.
        for(i=0;i<100&&i<poHost.stGuildWarLogs.Length;i++)
        {
            if( HeadProto.EncodeGUILD_WAR_LOG_INFO(poHost.stGuildWarLogs[i] , poNetData) == -1)
            {
                return -1;
            }
        }
        // The two trailing DWORDs sit after the entries, so their offset depends on how many
        // entries the loop wrote.
        if( poNetData.AddDword(poHost.dwLogCount) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwActionType) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_GUILD_WAR_LOG_ACK(ref System.Object pHost , NetData poNetData)
    {
        GC_GUILD_WAR_LOG_ACK poHost = new GC_GUILD_WAR_LOG_ACK(); pHost = poHost;
        System.Object cls = new System.Object();
        int i=0;
        // Always reads exactly 100 entries with no count to bound it, so the stream must hold 100
        // serialized records before dwLogCount. stGuildWarLogs must already have at least 100
        // slots for the assignment below.
        for(i=0;i<100;i++)
        {
            if( HeadProto.DecodeGUILD_WAR_LOG_INFO(ref cls , poNetData) == -1)
            {
                return -1;
            }
            poHost.stGuildWarLogs[i] = (GUILD_WAR_LOG_INFO)cls;
        }
        // dwLogCount is read only after all 100 entries, so it cannot limit how many of them were
        // decoded.
        if( poNetData.DelDword(ref poHost.dwLogCount) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwActionType) == -1)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// host_class : CG_REG_DEVICE_TOKEN 
    /// description : 同步token
    /// variable : 128 , CHAR_PTR , szDeviceToken , 
    /// </summary>
    public static int EncodeCG_REG_DEVICE_TOKEN(System.Object pHost , NetData poNetData)
    {
        CG_REG_DEVICE_TOKEN poHost = (CG_REG_DEVICE_TOKEN)pHost;
        // The 128 passed here is the CHAR_PTR size from the summary. DelString in the decoder
        // passes the same 128, and the two calls must keep the same value.
        if( poNetData.AddString(poHost.szDeviceToken , 128) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_REG_DEVICE_TOKEN(ref System.Object pHost , NetData poNetData)
    {
        CG_REG_DEVICE_TOKEN poHost = new CG_REG_DEVICE_TOKEN(); pHost = poHost;
        // Fills szDeviceToken using the same 128 size as the writer.
        if( poNetData.DelString(ref poHost.szDeviceToken , 128) == -1)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// host_class : GC_ACTIVITY_PLAYER_REGISTER_ACK 
    /// variable : 4 , DWORD , dwActivityType , 活动类型
    /// variable : 4 , DWORD , dwErrCode , ERR_*  
    /// </summary>
    public static int EncodeGC_ACTIVITY_PLAYER_REGISTER_ACK(System.Object pHost , NetData poNetData)
    {
        GC_ACTIVITY_PLAYER_REGISTER_ACK poHost = (GC_ACTIVITY_PLAYER_REGISTER_ACK)pHost;
        // The activity type comes before the error code here, the reverse of the acks in this
        // class that lead with dwErrCode, and both sides keep that order.
        if( poNetData.AddDword(poHost.dwActivityType) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwErrCode) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_ACTIVITY_PLAYER_REGISTER_ACK(ref System.Object pHost , NetData poNetData)
    {
        GC_ACTIVITY_PLAYER_REGISTER_ACK poHost = new GC_ACTIVITY_PLAYER_REGISTER_ACK(); pHost = poHost;
        // Reads dwActivityType and then dwErrCode, matching the writer's order.
        if( poNetData.DelDword(ref poHost.dwActivityType) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwErrCode) == -1)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// host_class : GC_GUMBLING_GET_ITEM_ACK 
    /// description : 五一节领取道具返回
    /// variable : 4 , DWORD , dwErrCode , 
    /// variable : 4 , DWORD , dwItemId , 
    /// variable : 4 , DWORD , dwCount , 
    /// variable : 4 , DWORD , dwBindedCount , 
    /// variable : 4 , DWORD , dwUnbindedCount , 
    /// </summary>
    public static int EncodeGC_GUMBLING_GET_ITEM_ACK(System.Object pHost , NetData poNetData)
    {
        GC_GUMBLING_GET_ITEM_ACK poHost = (GC_GUMBLING_GET_ITEM_ACK)pHost;
        // dwBindedCount is written before dwUnbindedCount, the opposite of GC_BUY_ITEM_ACK and
        // GC_GLORY_BUY_ACK. Handling copied from those messages must not reorder these calls.
        if( poNetData.AddDword(poHost.dwErrCode) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwItemId) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwCount) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwBindedCount) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwUnbindedCount) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_GUMBLING_GET_ITEM_ACK(ref System.Object pHost , NetData poNetData)
    {
        // Five DWORDs, 20 bytes, read in the same order as the encoder above, with the bound count
        // first.
        GC_GUMBLING_GET_ITEM_ACK poHost = new GC_GUMBLING_GET_ITEM_ACK(); pHost = poHost;
        if( poNetData.DelDword(ref poHost.dwErrCode) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwItemId) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwCount) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwBindedCount) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwUnbindedCount) == -1)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// host_class : CG_GUILD_FIGHT_BATTLE_LOG_REQ 
    /// description : 获取公会战战斗日志
    /// variable : 4 , DWORD , dwTimeStamp , 时间戳
    /// variable : 4 , DWORD , dwSeq , 查询序号，用于查看更多日志
    /// </summary>
    public static int EncodeCG_GUILD_FIGHT_BATTLE_LOG_REQ(System.Object pHost , NetData poNetData)
    {
        CG_GUILD_FIGHT_BATTLE_LOG_REQ poHost = (CG_GUILD_FIGHT_BATTLE_LOG_REQ)pHost;
        // dwTimeStamp and then dwSeq, 8 bytes; the reader expects the same order.
        if( poNetData.AddDword(poHost.dwTimeStamp) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwSeq) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_GUILD_FIGHT_BATTLE_LOG_REQ(ref System.Object pHost , NetData poNetData)
    {
        // Fills dwTimeStamp and then dwSeq, returning -1 if either read fails.
        CG_GUILD_FIGHT_BATTLE_LOG_REQ poHost = new CG_GUILD_FIGHT_BATTLE_LOG_REQ(); pHost = poHost;
        if( poNetData.DelDword(ref poHost.dwTimeStamp) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwSeq) == -1)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// host_class : GC_ARENA_CHALLENGE_ACK 
    /// description : 决斗场挑战返回
    /// description : 失败者逃跑,也算失败
    /// variable : 4 , DWORD , dwErrCode , 
    /// variable : 1 , BYTE , byWin , 是否胜利
    /// variable : 4 , DWORD , dwOldWinnerId , 
    /// variable : 8 , UINT64 , qwAward , 
    /// variable : 4 , struct , stFightProcedure , 
    /// </summary>
    public static int EncodeGC_ARENA_CHALLENGE_ACK(System.Object pHost , NetData poNetData)
    {
        // Layout: a 4-byte dwErrCode, a 1-byte byWin, a 4-byte dwOldWinnerId and an 8-byte
        // qwAward, then the SFightProcedure structure written by HeadProto. The fixed part before
        // the structure is 17 bytes by the summary's sizes.
        GC_ARENA_CHALLENGE_ACK poHost = (GC_ARENA_CHALLENGE_ACK)pHost;
        if( poNetData.AddDword(poHost.dwErrCode) == -1)
        {
            return -1;
        }
        if( poNetData.AddByte(poHost.byWin) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwOldWinnerId) == -1)
        {
            return -1;
        }
        // qwAward must stay 8 bytes wide to match DelUint64 in the decoder.
        if( poNetData.AddUint64(poHost.qwAward) == -1)
        {
            return -1;
        }
        if( HeadProto.EncodeSFightProcedure(poHost.stFightProcedure , poNetData) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_ARENA_CHALLENGE_ACK(ref System.Object pHost , NetData poNetData)
    {
        GC_ARENA_CHALLENGE_ACK poHost = new GC_ARENA_CHALLENGE_ACK(); pHost = poHost;
        // cls starts as a plain object, so the SFightProcedure cast below succeeds only after
        // HeadProto.DecodeSFightProcedure has stored a procedure in it.
        System.Object cls = new System.Object();
        if( poNetData.DelDword(ref poHost.dwErrCode) == -1)
        {
            return -1;
        }
        if( poNetData.DelByte(ref poHost.byWin) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwOldWinnerId) == -1)
        {
            return -1;
        }
        if( poNetData.DelUint64(ref poHost.qwAward) == -1)
        {
            return -1;
        }
        if( HeadProto.DecodeSFightProcedure(ref cls , poNetData) == -1)
        {
            return -1;
        }
        // Assigned only after a successful nested decode; on failure stFightProcedure keeps its
        // constructor value.
        poHost.stFightProcedure = (SFightProcedure)cls;
        return 1;
    }

    /// <summary>
    /// host_class : CG_GUILD_DESPOSE_REQ 
    /// message : ======工会
    /// description : 工会解散
    /// variable : 4 , DWORD , dwGuildId , 工会id
    /// </summary>
    public static int EncodeCG_GUILD_DESPOSE_REQ(System.Object pHost , NetData poNetData)
    {
        CG_GUILD_DESPOSE_REQ poHost = (CG_GUILD_DESPOSE_REQ)pHost;
        // A single DWORD, the guild id, makes up the whole body.
        if( poNetData.AddDword(poHost.dwGuildId) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_GUILD_DESPOSE_REQ(ref System.Object pHost , NetData poNetData)
    {
        CG_GUILD_DESPOSE_REQ poHost = new CG_GUILD_DESPOSE_REQ(); pHost = poHost;
        // Reads the lone guild id and returns 1.
        if( poNetData.DelDword(ref poHost.dwGuildId) == -1)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// host_class : CG_GUILD_MEMBER_REQ 
    /// description : 获取工会成员列表
    /// variable : 4 , DWORD , dwGuildId , 工会id
    /// </summary>
    public static int EncodeCG_GUILD_MEMBER_REQ(System.Object pHost , NetData poNetData)
    {
        CG_GUILD_MEMBER_REQ poHost = (CG_GUILD_MEMBER_REQ)pHost;
        // A single DWORD guild id is the entire request body.
        if( poNetData.AddDword(poHost.dwGuildId) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_GUILD_MEMBER_REQ(ref System.Object pHost , NetData poNetData)
    {
        CG_GUILD_MEMBER_REQ poHost = new CG_GUILD_MEMBER_REQ(); pHost = poHost;
        if( poNetData.DelDword(ref poHost.dwGuildId) == -1)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// host_class : CG_GUILD_TRANSFER_REQ 
    /// description : 转让工会
    /// variable : 4 , DWORD , dwTargetId , 受让人
    /// </summary>
    public static int EncodeCG_GUILD_TRANSFER_REQ(System.Object pHost , NetData poNetData)
    {
        CG_GUILD_TRANSFER_REQ poHost = (CG_GUILD_TRANSFER_REQ)pHost;
        // The body is one DWORD holding the target's id.
        if( poNetData.AddDword(poHost.dwTargetId) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_GUILD_TRANSFER_REQ(ref System.Object pHost , NetData poNetData)
    {
        CG_GUILD_TRANSFER_REQ poHost = new CG_GUILD_TRANSFER_REQ(); pHost = poHost;
        // Reads the target's id, the only field.
        if( poNetData.DelDword(ref poHost.dwTargetId) == -1)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// host_class : GC_ACTIVITY_PLAYER_ENTER_ACK 
    /// variable : 4 , DWORD , dwActivityType , 活动类型
    /// variable : 4 , DWORD , dwErrorCode , ERR_*  
    /// variable : 4 , DWORD , dwLeftTime , 活动结束剩余时间
    /// </summary>
    public static int EncodeGC_ACTIVITY_PLAYER_ENTER_ACK(System.Object pHost , NetData poNetData)
    {
        // Three DWORDs, 12 bytes: activity type, then dwErrorCode (spelled differently from the
        // dwErrCode used elsewhere), then dwLeftTime.
        GC_ACTIVITY_PLAYER_ENTER_ACK poHost = (GC_ACTIVITY_PLAYER_ENTER_ACK)pHost;
        if( poNetData.AddDword(poHost.dwActivityType) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwErrorCode) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwLeftTime) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_ACTIVITY_PLAYER_ENTER_ACK(ref System.Object pHost , NetData poNetData)
    {
        // Reads the three DWORDs in writer order.
        GC_ACTIVITY_PLAYER_ENTER_ACK poHost = new GC_ACTIVITY_PLAYER_ENTER_ACK(); pHost = poHost;
        if( poNetData.DelDword(ref poHost.dwActivityType) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwErrorCode) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwLeftTime) == -1)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// host_class : CG_GUILD_MANAGER_NTF_REQ 
    /// description : 工会管理通知
    /// variable : 4 , DWORD , dwGuildId , 工会
    /// variable : 1024 , CHAR_PTR , szMsg , 通知公告
    /// </summary>
    public static int EncodeCG_GUILD_MANAGER_NTF_REQ(System.Object pHost , NetData poNetData)
    {
        CG_GUILD_MANAGER_NTF_REQ poHost = (CG_GUILD_MANAGER_NTF_REQ)pHost;
        // The DWORD guild id comes before the text, which is written with the 1024 size from the
        // summary.
        if( poNetData.AddDword(poHost.dwGuildId) == -1)
        {
            return -1;
        }
        if( poNetData.AddString(poHost.szMsg , 1024) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_GUILD_MANAGER_NTF_REQ(ref System.Object pHost , NetData poNetData)
    {
        CG_GUILD_MANAGER_NTF_REQ poHost = new CG_GUILD_MANAGER_NTF_REQ(); pHost = poHost;
        if( poNetData.DelDword(ref poHost.dwGuildId) == -1)
        {
            return -1;
        }
        // Passes the same 1024 size as AddString in the encoder.
        if( poNetData.DelString(ref poHost.szMsg , 1024) == -1)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// host_class : GC_QUERY_PLAYER_INFO_ACK 
    /// description : 查询玩家信息返回消息
    /// variable : 4 , DWORD , dwTargetId , 
    /// variable : 1 , BYTE , byType , 查询类型.1:排行榜. 2: 战报
    /// variable : 4 , struct , stInfo , 
    /// </summary>
    public static int EncodeGC_QUERY_PLAYER_INFO_ACK(System.Object pHost , NetData poNetData)
    {
        GC_QUERY_PLAYER_INFO_ACK poHost = (GC_QUERY_PLAYER_INFO_ACK)pHost;
        // stInfo is always encoded after byType. The code does not branch on byType, so every
        // query type carries the same QUERY_PLAYER_INFO layout.
        if( poNetData.AddDword(poHost.dwTargetId) == -1)
        {
            return -1;
        }
        if( poNetData.AddByte(poHost.byType) == -1)
        {
            return -1;
        }
        if( HeadProto.EncodeQUERY_PLAYER_INFO(poHost.stInfo , poNetData) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_QUERY_PLAYER_INFO_ACK(ref System.Object pHost , NetData poNetData)
    {
        GC_QUERY_PLAYER_INFO_ACK poHost = new GC_QUERY_PLAYER_INFO_ACK(); pHost = poHost;
        // The shared cls slot receives the nested QUERY_PLAYER_INFO; the cast after the call
        // throws InvalidCastException if HeadProto left some other type in it.
        System.Object cls = new System.Object();
        if( poNetData.DelDword(ref poHost.dwTargetId) == -1)
        {
            return -1;
        }
        if( poNetData.DelByte(ref poHost.byType) == -1)
        {
            return -1;
        }
        if( HeadProto.DecodeQUERY_PLAYER_INFO(ref cls , poNetData) == -1)
        {
            return -1;
        }
        // Stored only when the nested decode returned something other than -1.
        poHost.stInfo = (QUERY_PLAYER_INFO)cls;
        return 1;
    }

    /// <summary>
    /// host_class : GC_ROLEDATA_ACK 
    /// description : 角色数据返回
    /// variable : 4 , struct , stRoleInfo , 
    /// variable : 4 , struct , stRoleProp , 
    /// </summary>
    public static int EncodeGC_ROLEDATA_ACK(System.Object pHost , NetData poNetData)
    {
        GC_ROLEDATA_ACK poHost = (GC_ROLEDATA_ACK)pHost;
        // The body is two nested structures back to back, RoleInfo then RoleProp, with no length
        // between them. The reader therefore depends on the RoleInfo decoder consuming exactly the
        // bytes its encoder wrote.
        if( HeadProto.EncodeRoleInfo(poHost.stRoleInfo , poNetData) == -1)
        {
            return -1;
        }
        if( HeadProto.EncodeRoleProp(poHost.stRoleProp , poNetData) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_ROLEDATA_ACK(ref System.Object pHost , NetData poNetData)
    {
        GC_ROLEDATA_ACK poHost = new GC_ROLEDATA_ACK(); pHost = poHost;
        // One cls slot serves both nested decodes, and each result is cast and stored before the
        // next call can overwrite the slot.
        System.Object cls = new System.Object();
        if( HeadProto.DecodeRoleInfo(ref cls , poNetData) == -1)
        {
            return -1;
        }
        poHost.stRoleInfo = (RoleInfo)cls;
        if( HeadProto.DecodeRoleProp(ref cls , poNetData) == -1)
        {
            return -1;
        }
        // If the RoleProp decode fails, stRoleInfo is already set while stRoleProp keeps its
        // constructor value.
        poHost.stRoleProp = (RoleProp)cls;
        return 1;
    }

    /// <summary>
    /// host_class : GC_FREE_EP_REFILL_ACK 
    /// message : =======体力相关
    /// description : 回复免费体力
    /// variable : 4 , DWORD , dwErrCode , ERR_*  
    /// </summary>
    public static int EncodeGC_FREE_EP_REFILL_ACK(System.Object pHost , NetData poNetData)
    {
        GC_FREE_EP_REFILL_ACK poHost = (GC_FREE_EP_REFILL_ACK)pHost;
        // The body is a lone DWORD error code.
        if( poNetData.AddDword(poHost.dwErrCode) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_FREE_EP_REFILL_ACK(ref System.Object pHost , NetData poNetData)
    {
        GC_FREE_EP_REFILL_ACK poHost = new GC_FREE_EP_REFILL_ACK(); pHost = poHost;
        // Reads the single error code and returns 1.
        if( poNetData.DelDword(ref poHost.dwErrCode) == -1)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// host_class : GC_EQUIP_SLOT_UNLOCK 
    /// message : ======装备
    /// description : 解锁武器/防具
    /// variable : 4 , DWORD , dwErrCode , ERR_*  
    /// variable : 1 , BYTE , byPosition , 卡槽位置
    /// </summary>
    public static int EncodeGC_EQUIP_SLOT_UNLOCK(System.Object pHost , NetData poNetData)
    {
        GC_EQUIP_SLOT_UNLOCK poHost = (GC_EQUIP_SLOT_UNLOCK)pHost;
        // Same layout as GC_EQUIP_SLOT_BUILD_ACCELERATE_ACK: a 4-byte error code followed by a
        // 1-byte slot position, 5 bytes.
        if( poNetData.AddDword(poHost.dwErrCode) == -1)
        {
            return -1;
        }
        if( poNetData.AddByte(poHost.byPosition) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_EQUIP_SLOT_UNLOCK(ref System.Object pHost , NetData poNetData)
    {
        GC_EQUIP_SLOT_UNLOCK poHost = new GC_EQUIP_SLOT_UNLOCK(); pHost = poHost;
        // Reads the DWORD and then the BYTE, in writer order.
        if( poNetData.DelDword(ref poHost.dwErrCode) == -1)
        {
            return -1;
        }
        if( poNetData.DelByte(ref poHost.byPosition) == -1)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// host_class : GC_QUERY_FB_STATE_ACK 
    /// description : 查询最新副本信息返回
    /// variable : 4 , DWORD , dwDailyDoneCount , 今日已经通关次数
    /// variable : 4 , DWORD , dwDailyMaxDoCount , 每天最大通关次数
    /// variable : 4 , DWORD , dwPersonBestKillCount , 个人最好的杀戮次数记录
    /// variable : 4 , DWORD , dwMonsterId , 当前怪物id
    /// variable : 4 , DWORD , dwMonsterHP , 当前怪物血量
    /// variable : 4 , DWORD , dwRound , 当前轮数
    /// variable : 4 , DWORD , dwCurKillCount , 本场杀戮次数
    /// variable : 4 , DWORD , dwLeftTime , 剩余时间
    /// </summary>
    public static int EncodeGC_QUERY_FB_STATE_ACK(System.Object pHost , NetData poNetData)
    {
        GC_QUERY_FB_STATE_ACK poHost = (GC_QUERY_FB_STATE_ACK)pHost;
        // Eight DWORDs, 32 bytes by the summary, written in the order listed. No field is
        // conditional, so every call writes all eight, including zero values.
        if( poNetData.AddDword(poHost.dwDailyDoneCount) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwDailyMaxDoCount) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwPersonBestKillCount) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwMonsterId) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwMonsterHP) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwRound) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwCurKillCount) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwLeftTime) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_QUERY_FB_STATE_ACK(ref System.Object pHost , NetData poNetData)
    {
        GC_QUERY_FB_STATE_ACK poHost = new GC_QUERY_FB_STATE_ACK(); pHost = poHost;
        // Reads the eight DWORDs in writer order. A buffer that ends after the fifth field returns
        // -1 with dwDailyDoneCount through dwMonsterHP filled and dwRound onward unset.
        if( poNetData.DelDword(ref poHost.dwDailyDoneCount) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwDailyMaxDoCount) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwPersonBestKillCount) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwMonsterId) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwMonsterHP) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwRound) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwCurKillCount) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwLeftTime) == -1)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// host_class : GC_GLORY_BUY_ACK 
    /// description : 购买装备返回
    /// variable : 4 , DWORD , dwErrCode , ERR_*  
    /// variable : 4 , DWORD , dwItemId , 
    /// variable : 4 , DWORD , dwUnbindedCount , 
    /// variable : 4 , DWORD , dwBindedCount , 
    /// </summary>
    public static int EncodeGC_GLORY_BUY_ACK(System.Object pHost , NetData poNetData)
    {
        GC_GLORY_BUY_ACK poHost = (GC_GLORY_BUY_ACK)pHost;
        // Four DWORDs, 16 bytes. As in GC_BUY_ITEM_ACK, the unbound count comes before the bound
        // count.
        if( poNetData.AddDword(poHost.dwErrCode) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwItemId) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwUnbindedCount) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwBindedCount) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_GLORY_BUY_ACK(ref System.Object pHost , NetData poNetData)
    {
        GC_GLORY_BUY_ACK poHost = new GC_GLORY_BUY_ACK(); pHost = poHost;
        // Reads the four DWORDs in writer order, with the unbound count before the bound count.
        if( poNetData.DelDword(ref poHost.dwErrCode) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwItemId) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwUnbindedCount) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwBindedCount) == -1)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// host_class : GC_PLAYER_AWARD_ACK 
    /// description : 领取奖励结果通知
    /// variable : 4 , DWORD , dwAwardType , 领取奖励类型
    /// variable : 4 , DWORD , dwErrorCode , 0:代表成功
    /// variable : 4 , DWORD , dwItemId1 , 道具id1(dwErrorCode为0是有效)
    /// variable : 4 , DWORD , dwItemId1Num , 道具id1的数量(dwErrorCode为0是有效)
    /// variable : 4 , DWORD , dwItemId2 , 道具id2(dwErrorCode为0是有效)
    /// variable : 4 , DWORD , dwItemId2Num , 道具id2的数量(dwErrorCode为0是有效)
    /// </summary>
    public static int EncodeGC_PLAYER_AWARD_ACK(System.Object pHost , NetData poNetData)
    {
        GC_PLAYER_AWARD_ACK poHost = (GC_PLAYER_AWARD_ACK)pHost;
        // Six DWORDs, 24 bytes. The item fields are written even when dwErrorCode is nonzero, so
        // the layout is the same whatever the outcome.
        if( poNetData.AddDword(poHost.dwAwardType) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwErrorCode) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwItemId1) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwItemId1Num) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwItemId2) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwItemId2Num) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_PLAYER_AWARD_ACK(ref System.Object pHost , NetData poNetData)
    {
        GC_PLAYER_AWARD_ACK poHost = new GC_PLAYER_AWARD_ACK(); pHost = poHost;
        // All six fields are decoded whatever dwErrorCode holds; this method does not decide
        // whether the item fields are meaningful.
        if( poNetData.DelDword(ref poHost.dwAwardType) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwErrorCode) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwItemId1) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwItemId1Num) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwItemId2) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwItemId2Num) == -1)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// host_class : CG_BUY_ITEM_REQ 
    /// description : 购买物品
    /// variable : 4 , DWORD , dwTemplateId , 物品的TemplateId
    /// variable : 4 , DWORD , dwCount , 数量
    /// </summary>
    public static int EncodeCG_BUY_ITEM_REQ(System.Object pHost , NetData poNetData)
    {
        CG_BUY_ITEM_REQ poHost = (CG_BUY_ITEM_REQ)pHost;
        // Two DWORDs, template id then count, 8 bytes.
        if( poNetData.AddDword(poHost.dwTemplateId) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwCount) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeCG_BUY_ITEM_REQ(ref System.Object pHost , NetData poNetData)
    {
        CG_BUY_ITEM_REQ poHost = new CG_BUY_ITEM_REQ(); pHost = poHost;
        // Reads the template id and then the count, in writer order.
        if( poNetData.DelDword(ref poHost.dwTemplateId) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwCount) == -1)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// host_class : GC_GUILD_FIGHT_BATTLE_STATE_ACK 
    /// description : 获取个人状态
    /// variable : 1 , BYTE , byIsOpen , 是否开放
    /// variable : 4 , DWORD , dwLeftTime , 
    /// variable : 1 , BYTE , byIsWarrior , 是否是君主
    /// variable : 4 , DWORD , dwHP , 当前血量
    /// variable : 4 , DWORD , dwHPMax , 最大血量
    /// variable : 4 , DWORD , dwGuildId , 公会Id
    /// variable : 4 , DWORD , dwGuildCredit , 工会当前积分
    /// variable : 4 , DWORD , dwReviveLeftTime , 个人复活剩余时间
    /// variable : 4 , DWORD , dwRate , 当前自己工会鼓舞术效果，倍率
    /// </summary>
    public static int EncodeGC_GUILD_FIGHT_BATTLE_STATE_ACK(System.Object pHost , NetData poNetData)
    {
        GC_GUILD_FIGHT_BATTLE_STATE_ACK poHost = (GC_GUILD_FIGHT_BATTLE_STATE_ACK)pHost;
        // BYTEs and DWORDs mix at the start: byIsOpen (1), dwLeftTime (4), byIsWarrior (1), then
        // six DWORDs, 34 bytes by the summary. This method adds nothing between fields, so each
        // Add call must keep its width for the reader's Del calls to line up.
        if( poNetData.AddByte(poHost.byIsOpen) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwLeftTime) == -1)
        {
            return -1;
        }
        if( poNetData.AddByte(poHost.byIsWarrior) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwHP) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwHPMax) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwGuildId) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwGuildCredit) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwReviveLeftTime) == -1)
        {
            return -1;
        }
        if( poNetData.AddDword(poHost.dwRate) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_GUILD_FIGHT_BATTLE_STATE_ACK(ref System.Object pHost , NetData poNetData)
    {
        GC_GUILD_FIGHT_BATTLE_STATE_ACK poHost = new GC_GUILD_FIGHT_BATTLE_STATE_ACK(); pHost = poHost;
        // The decoder must use DelByte exactly where the encoder used AddByte.
        if( poNetData.DelByte(ref poHost.byIsOpen) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwLeftTime) == -1)
        {
            return -1;
        }
        // byIsWarrior is read with DelByte between two DWORD reads; reading it as a DWORD would
        // shift dwHP and every later field by three bytes.
        if( poNetData.DelByte(ref poHost.byIsWarrior) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwHP) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwHPMax) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwGuildId) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwGuildCredit) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwReviveLeftTime) == -1)
        {
            return -1;
        }
        if( poNetData.DelDword(ref poHost.dwRate) == -1)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// host_class : GC_CREATE_GUILD_ACK 
    /// description : 创建工会返回
    /// variable : 4 , DWORD , dwErrCode , 
    /// </summary>
    public static int EncodeGC_CREATE_GUILD_ACK(System.Object pHost , NetData poNetData)
    {
        GC_CREATE_GUILD_ACK poHost = (GC_CREATE_GUILD_ACK)pHost;
        // The body is only the DWORD error code.
        if( poNetData.AddDword(poHost.dwErrCode) == -1)
        {
            return -1;
        }
        return poNetData.GetDataLen();
    }
    public static int DecodeGC_CREATE_GUILD_ACK(ref System.Object pHost , NetData poNetData)
    {
        GC_CREATE_GUILD_ACK poHost = new GC_CREATE_GUILD_ACK(); pHost = poHost;
        // Reads the error code into the new object and returns 1.
        if( poNetData.DelDword(ref poHost.dwErrCode) == -1)
        {
            return -1;
        }
        return 1;
    }

}
