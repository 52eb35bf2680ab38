/*
 * Builds the request objects a client sends, one method per request kind, and pairs each with a
 * fixed ushort code. Each builder creates a fresh request object from its arguments, turns strings
 * into bytes (mostly with Utility.StringToBytes), stores the object in the shared static m_Data,
 * and returns that kind's code. A caller must read the object with GetPacket after a builder and
 * before the next builder runs, because every builder on every instance overwrites the same slot.
 * CGReLoginReq is the one builder with real logic: it puts together a JSON payload from stored
 * session data and the stored login channel. The static constructor creates two proto objects
 * once, and static getters hand them out.
 */
using System.Collections;
using UnityEngine;
using System.Text;

public class PacketBuilder
{
    /// <summary>
    /// Holds the most recent request built by any instance, because it is static. It is null until
    /// the first builder runs, so GetPacket returns null before then.
    /// </summary>
    private static object m_Data;
    /// <summary>
    /// Assigned only in the static constructor, so GetCliProto returns the same instance on every
    /// call and never returns null.
    /// </summary>
    private static CliProto m_CliProto;
    private static HeadProto m_HeadProto;
    /// <summary>
    /// Holds no instance state, so every PacketBuilder reads and writes the same static m_Data as
    /// all the others.
    /// </summary>
    public PacketBuilder()
    {

    }
    /// <summary>
    /// Runs once before the type is first used, so both getters are safe to call from any static or
    /// instance context right away.
    /// </summary>
    static PacketBuilder()
    {
        m_CliProto = new CliProto();
        m_HeadProto = new HeadProto();
    }
    public static CliProto GetCliProto()
    {
        return m_CliProto;
    }
    public static HeadProto GetHeadProto()
    {
        return m_HeadProto;
    }
    /// <summary>
    /// Returns the object the last builder stored, typed as object. The caller needs the code that
    /// builder returned to know which concrete request type to cast to or serialize. If a second
    /// builder runs before this read, it returns the second request.
    /// </summary>
    public object GetPacket()
    {
        return m_Data;
    }
    /// <summary>
    /// wInfoLen is the UTF-16 character count of Info cast to ushort, so the text must stay under
    /// 65536 characters. A null Info throws at Info.Length before m_Data is changed.
    /// </summary>
    public ushort CGLoginReq(uint ProtoVersion, string Info)
    {
        m_Data = new CG_LOGIN_REQ()
        {
            dwProtoVersion = ProtoVersion,
            wInfoLen = (ushort)Info.Length,
            byInfo = Utility.StringToBytes(Info)
        };

        return 1001;
    }
    /// <summary>
    /// Has the same field layout and the same length and byte rules as CGLoginReq, but uses a
    /// different request type and its own code.
    /// </summary>
    public ushort CGNewLoginReq(uint ProtoVersion, string Info)
    {
        m_Data = new CG_NEW_LOGIN_REQ()
        {
            dwProtoVersion = ProtoVersion,
            wInfoLen = (ushort)Info.Length,
            byInfo = Utility.StringToBytes(Info)
        };

        return 1021;
    }
    /// <summary>
    /// Only the token bytes are set. This request carries no separate length field.
    /// </summary>
    public ushort CGRegDeviceToken(string token)
    {
        m_Data = new CG_REG_DEVICE_TOKEN()
        {
            szDeviceToken = Utility.StringToBytes(token)
        };

        return 1110;
    }

    /// <summary>
    /// Builds the relogin payload as JSON text with RoleId, ReLoginSession and ClientType, plus
    /// Platform and Uin when the stored login channel is recognised for the current runtime. It
    /// then stores the text's length and bytes in a CG_RELOGIN_REQ.
    /// </summary>
    public ushort CGReLoginReq()
    {
        CG_RELOGIN_REQ RoleProto = new CG_RELOGIN_REQ();

        Hashtable rootObj = new Hashtable();
        // Prefixing string.Empty turns the value into text, and a null value becomes "" instead of
        // throwing. For example, RoleId 12345 is stored as "12345".
        rootObj["RoleId"] = string.Empty + StoredData.Instance().RoleId;
        // The session id goes in as-is, with no string conversion, so the JSON encoder receives
        // whatever type SessionId has.
        rootObj["ReLoginSession"] = StoredData.Instance().SessionId;

        // Casting the platform constant to int before adding it to the string puts its numeric
        // value into the JSON, not its name.
        rootObj["ClientType"] = string.Empty + (int)Consts.PLATFORM;

        // Stays 0 when nothing is stored under the login-type key, and 0 is then compared against
        // the channel constants like any other value.
        int loginType = 0;

        string loginTypeStr = StoredData.Instance().GetValueByKey(Consts.Store_LoginType);
        if (!string.IsNullOrEmpty(loginTypeStr))
        {
            // int.Parse throws FormatException on non-numeric stored text and OverflowException
            // outside the int range. Null and empty values were already skipped by the check
            // above.
            loginType = int.Parse(loginTypeStr);
        }
        // On device builds every listed channel is handled. Inside the editor only the guest
        // channel is.
        if (!UnityEngine.Application.isEditor)
        {

            // Each branch writes the channel number as Platform and that channel's stored account
            // id as Uin. The branches differ only in which stored key supplies Uin.
            if (loginType == (int)Consts.GAMCHANNEL_91)
            {
                rootObj["Platform"] = string.Empty + (int)Consts.GAMCHANNEL_91;
                // A missing stored id becomes "" because of the string.Empty prefix, so Uin is
                // still present in the JSON.
                rootObj["Uin"] = string.Empty + StoredData.Instance().GetValueByKey(Consts.Store_91_Uin);

            }
            else if (loginType == (int)Consts.GAMECHANNEL_DEVICEID)
            {
                rootObj["Platform"] = string.Empty + (int)Consts.GAMECHANNEL_DEVICEID;
                // Uin comes from the native device-UDID call, not from stored data, and is
                // assigned directly without the string.Empty prefix.
                rootObj["Uin"] = NativeInterface.GetDeviceUDID_Wrapper();
            }
            else if (loginType == (int)Consts.GAMECHANNEL_GUEST)
            {
                rootObj["Platform"] = string.Empty + (int)Consts.GAMECHANNEL_GUEST;
                // Guest logins always send an empty Uin.
                rootObj["Uin"] = string.Empty;
            }
            else if (loginType == (int)Consts.GAMECHANNEL_FB)
            {
                rootObj["Platform"] = string.Empty + (int)Consts.GAMECHANNEL_FB;
                rootObj["Uin"] = string.Empty + StoredData.Instance().GetValueByKey(Consts.Store_FB_ID);
            }
            else if (loginType == (int)Consts.GAMCHANNEL_TENCENT)
            {
                rootObj["Platform"] = string.Empty + (int)Consts.GAMCHANNEL_TENCENT;
                rootObj["Uin"] = string.Empty + StoredData.Instance().GetValueByKey(Consts.Store_QQ_OPEN_ID);
            }
            else if (loginType == (int)Consts.GAMECHANNEL_GFAN)
            {
                rootObj["Platform"] = string.Empty + (int)Consts.GAMECHANNEL_GFAN;
                rootObj["Uin"] = string.Empty + StoredData.Instance().GetValueByKey(Consts.Store_GFan_Uid);
            }
            else if (loginType == (int)Consts.GAMECHANNEL_DJ)
            {
                rootObj["Platform"] = string.Empty + (int)Consts.GAMECHANNEL_DJ;
                rootObj["Uin"] = string.Empty + StoredData.Instance().GetValueByKey(Consts.Store_DJ_Uin);
            }
            else if (loginType == (int)Consts.GAMECHANNEL_UC)
            {
                rootObj["Platform"] = string.Empty + (int)Consts.GAMECHANNEL_UC;
                rootObj["Uin"] = string.Empty + StoredData.Instance().GetValueByKey(Consts.Store_UC_Uin);
            }
            else if (loginType == (int)Consts.GAMECHANNEL_PP)
            {
                rootObj["Platform"] = string.Empty + (int)Consts.GAMECHANNEL_PP;
                rootObj["Uin"] = string.Empty + StoredData.Instance().GetValueByKey(Consts.Store_PP_Uid);
            }
            else
            {
                // An unrecognised type is only logged. Execution continues, and the JSON is built
                // without Platform and Uin keys.
                Debug.LogError("Login type not got! " + loginType);
            }
        }
        else
        {
            // In the editor a stored non-guest type falls to the error log below, so the editor
            // payload carries only the three common keys.
            if (loginType == (int)Consts.GAMECHANNEL_GUEST)
            {
                rootObj["Platform"] = string.Empty + (int)Consts.GAMECHANNEL_GUEST;
                rootObj["Uin"] = string.Empty;
            }
            else
            {
                Debug.LogError("Login type not got! " + loginType);
            }
        }

        // Hashtable enumeration order is not defined, so the order of keys in the JSON text can
        // vary between runs.
        string jsonStr = MiniJSON.jsonEncode(rootObj);
        Debug.Log("Json: " + jsonStr);

        // The length is the JSON string's character count. It is taken from the same string that
        // byInfo is encoded from, so both describe the same payload.
        RoleProto.wInfoLen = (ushort)jsonStr.Length;
        RoleProto.byInfo = Utility.StringToBytes(jsonStr);

        // m_Data is assigned only after every field is filled, so it never holds a partly built
        // relogin request.
        m_Data = RoleProto;
        return 1003;
    }
    /// <summary>
    /// Gender and Race are narrowed from int to byte, so in an unchecked context 256 becomes 0 and
    /// 300 becomes 44. Name and Image go through StringToBytes without any length limit here.
    /// </summary>
    public ushort CGCreateReq(string Name, int Gender, int Race, string Image)
    {
        m_Data = new CG_CREATE_REQ()
        {
            szName = Utility.StringToBytes(Name),
            szImage = Utility.StringToBytes(Image),
            byGender = (byte)Gender,
            byRace = (byte)Race
        };
        return 1008;
    }
    /// <summary>
    /// Sends no fields; the request type and code alone identify it.
    /// </summary>
    public ushort CGGetRoleListReq()
    {
        CG_GET_ROLE_LIST_REQ CGGetRoleListReq = new CG_GET_ROLE_LIST_REQ();
        m_Data = CGGetRoleListReq;
        return 1019;
    }
    public ushort CGLoginChooseRoleReq(uint roleId)
    {
        m_Data = new CG_LOGIN_CHOOSE_ROLE_REQ()
        {
            dwRoleId = roleId
        };
        return 1017;
    }
    public ushort CGRoleDataReq()
    {
        CG_ROLEDATA_REQ CGRoleDataReq = new CG_ROLEDATA_REQ();
        m_Data = CGRoleDataReq;
        return 1100;
    }
    /// <summary>
    /// All four increments are sent on every call as separate uint fields.
    /// </summary>
    public ushort CGSetPointReq(uint addHPMax, uint addSPMax, uint addEPMax, uint addForce)
    {
        m_Data = new CG_SETPOINT_REQ()
        {
            dwAddHPMax = addHPMax,
            dwAddSPMax = addSPMax,
            dwAddEPMax = addEPMax,
            dwAddForce = addForce
        };
        return 1120;
    }

    /// <summary>
    /// The single byte is copied straight into the request, with no range check here.
    /// </summary>
    public ushort CGQuickRefillReq(byte byType)
    {
        m_Data = new CG_QUICK_REFILL_REQ(){
            byType = byType
        };
        return 1960;
    }

    public ushort CGBuyGoldReq()
    {
        CG_BUY_GOLD_REQ CGBuyGoldReq = new CG_BUY_GOLD_REQ();
        m_Data = CGBuyGoldReq;
        return 2024;
    }

    public ushort CGBuyPointsReq()
    {
        CG_BUY_POINTS_REQ CGBuyPointsReq = new CG_BUY_POINTS_REQ();
        m_Data = CGBuyPointsReq;
        return 2044;
    }
    /// <summary>
    /// Unlike the other string fields, the code is encoded with ASCII. Characters outside ASCII
    /// become '?' (0x3F), so "AB©" becomes bytes 41 42 3F.
    /// </summary>
    public ushort CGGiftCodeAwardReq(string code)
    {
        m_Data = new CG_GIFT_CODE_AWARD_REQ()
        {
            szCode = System.Text.Encoding.ASCII.GetBytes(code)
        };

        return 2040;
    }
    /// <summary>
    /// The nickname is cut to its first 10 UTF-16 characters before encoding, so "abcdefghijkl" is
    /// sent as "abcdefghij". The image string is not cut. A null name throws at name.Length.
    /// </summary>
    public ushort CGChangeNameImageReq(string name, string image)
    {
        CG_CHANGE_NAME_IMAGE_REQ changeReq = new CG_CHANGE_NAME_IMAGE_REQ();
        if (name.Length > 10)
        {
            name = name.Substring(0, 10);
        }

        changeReq.szNick = Utility.StringToBytes(name);
        changeReq.szImage = Utility.StringToBytes(image);
        m_Data = changeReq;
        return 1220;
    }
    /// <summary>
    /// Takes the same template id and count as CGSellItemReq below; the two differ only in request
    /// type and code.
    /// </summary>
    public ushort CGBuyItemReq( uint dwTemplateId, uint dwCount)
    {
        m_Data = new CG_BUY_ITEM_REQ()
        {
            dwTemplateId = dwTemplateId,
            dwCount = dwCount,
        };
        return 1200;
    }

    public ushort CGSellItemReq(uint dwTemplateId, uint dwCount)
    {
        m_Data = new CG_SELL_ITEM_REQ()
        {
            dwTemplateId = dwTemplateId,
            dwCount = dwCount
        };
        return 1203;
    }
    public ushort CGItemUseReq(uint dwTemplateId)
    {
        m_Data = new CG_ITEM_USE_REQ()
        {
            dwTemplateId = dwTemplateId
        };
        return 1205;
    }
    /// <summary>
    /// The argument named dwTemplateId is written into the request's dwChestId field.
    /// </summary>
    public ushort CGOpenTreasureChestReq(uint dwTemplateId)
    {
        m_Data = new CG_OPEN_TREASURE_CHEST_REQ()
        {
            dwChestId = dwTemplateId
        };
        return 1580;
    }
    /// <summary>
    /// dwItemId is sent as the request's dwAuxItemId.
    /// </summary>
    public ushort CGComposeEquipReq(uint dwEquipId, uint dwItemId)
    {
        m_Data = new CG_COMPOSE_EQUIP_REQ()
        {
            dwEquipId = dwEquipId,
            dwAuxItemId = dwItemId
        };
        return 1996;
    }

    public ushort CGSkillStudyReq(uint dwSkillId, uint dwCount)
    {
        m_Data = new CG_SKILL_STUDY_REQ()
        {
            dwSkillId = dwSkillId,
            dwCount = dwCount,
        };
        return 1207;
    }
    /// <summary>
    /// isUseMoney defaults to 0, so callers may leave it out. CGDailyTaskDoReq below has the same
    /// fields but requires the flag explicitly.
    /// </summary>
    public ushort CGQuestTaskDoReq(uint dwTaskId, byte isUseMoney = 0)
    {
        m_Data = new CG_QUEST_TASK_DO_REQ()
        {
            dwTaskId = dwTaskId,
            byIsUseMoney = isUseMoney,
        };
        return 1209;
    }
    public ushort CGBuyDailyTaskReq()
    {
        CG_ADD_DAILY_MAX_TASK_COUNT_REQ CGBuyDailyTaskReq = new CG_ADD_DAILY_MAX_TASK_COUNT_REQ();
        m_Data = CGBuyDailyTaskReq;
        return 1800;
    }
    public ushort CGDailyTaskListReq()
    {
        CG_DAILY_TASK_LIST_REQ CGDailyTaskListReq = new CG_DAILY_TASK_LIST_REQ();
        m_Data = CGDailyTaskListReq;
        return 1217;
    }
    public ushort CGDailyTaskDoReq(uint dwTaskId, byte isUseMoney)
    {
        m_Data = new CG_DAILY_TASK_DO_REQ()
        {
            dwTaskId = dwTaskId,
            byIsUseMoney = isUseMoney,
        };
        return 1210;
    }
    /// <summary>
    /// Sets only the task id; no money flag is sent with this request.
    /// </summary>
    public ushort CGDailyTaskBuyReq(uint dwTaskId)
    {
        m_Data = new CG_DAILY_TASK_BUY_REQ()
        {
            dwTaskId = dwTaskId,
        };
        return 1802;
    }
    /// <summary>
    /// The cursor is passed through unchanged. The rank requests further down follow the same
    /// one-cursor pattern.
    /// </summary>
    public ushort CGFightPlayerListReq(ushort cursor)
    {
        m_Data = new CG_FIGHT_PLAYER_LIST_REQ()
        {
            wCursor = cursor
        };
        return 1300;
    }
    /// <summary>
    /// Sets both fields by name, so their order in the initializer does not matter.
    /// </summary>
    public ushort CGQueryPlayerInfoReq(uint targetId, byte type)
    {
        m_Data = new CG_QUERY_PLAYER_INFO_REQ()
        {
            byType = type,
            dwTargetId = targetId,
        };
        return 1304;
    }
    public ushort CGQueryPlayerBaseInfoReq(uint roleId)
    {
        m_Data = new CG_QUERY_PLAYER_BASE_INFO_REQ()
        {
            dwTargetId = roleId
        };
        return 1306;
    }
    public ushort CGGetPlayerIdentityListReq()
    {
        CG_GET_PLAYER_IDENTITY_LIST_REQ CGGetPlayerIdentityListReq = new CG_GET_PLAYER_IDENTITY_LIST_REQ();
        m_Data = CGGetPlayerIdentityListReq;
        return 1992;
    }
    public ushort CGFightReq(uint targetId, byte type)
    {
        m_Data = new CG_FIGHT_REQ()
        {
            dwTargetId = targetId,
            byType = type,
        };
        return 1302;
    }
    /// <summary>
    /// The reward is 64-bit and the money flag is a raw byte. No validation happens here.
    /// </summary>
    public ushort CGIssueWantedReq(uint wantedRoleId, ulong reward, byte useMoney)
    {
        m_Data = new CG_ISSUE_WANTED_REQ()
        {
            dwWantedRoleId = wantedRoleId,
            qwReward = reward,
            byUseMoney = useMoney,
        };
        return 1400;
    }
    public ushort CGWantedListReq()
    {
        CG_WANTED_LIST_REQ CGWantedListReq = new CG_WANTED_LIST_REQ();
        m_Data = CGWantedListReq;
        return 1402;
    }
    public ushort CGArenaInfoReq()
    {
        CG_ARENA_INFO_REQ CGArenaInfoReq = new CG_ARENA_INFO_REQ();
        m_Data = CGArenaInfoReq;
        return 1412;
    }
    /// <summary>
    /// The roleId argument is stored in the request's dwWinnerId field, and the entry fee is
    /// 64-bit.
    /// </summary>
    public ushort CGArenaChallengeReq(uint arenaId, uint roleId, ulong entryFee)
    {
        m_Data = new CG_ARENA_CHALLENGE_REQ()
        {
            dwArenaId = arenaId,
            dwWinnerId = roleId,
            qwEntryFee = entryFee
        };
        return 1410;
    }
    public ushort CGArenaLogReq(uint timeOffset)
    {
        m_Data = new CG_ARENA_LOG_REQ()
        {
            dwTimeOffset = timeOffset
        };
        return 1415;
    }
    public ushort CGMercenaryMyListReq()
    {
        CG_MERCENARYS_MY_LIST_REQ CGMercenaryMyListReq = new CG_MERCENARYS_MY_LIST_REQ();
        m_Data = CGMercenaryMyListReq;
        return 1506;
    }
    /// <summary>
    /// Both price bounds are sent as given. This method does not check that lowPrice is at most
    /// highPrice.
    /// </summary>
    public ushort CGMercenaryListReq(ulong lowPrice, ulong highPrice)
    {
        m_Data = new CG_MERCENARY_LIST_REQ()
        {
            qwLowPrice = lowPrice,
            qwHighPrice = highPrice
        };
        return 1500;
    }
    public ushort CGAddMaxMercenaryReq()
    {
        CG_ADD_MAX_MERCENARY_REQ req = new CG_ADD_MAX_MERCENARY_REQ();
        m_Data = req;
        return 1950;
    }
    public ushort CGMercenaryHireReq(uint dwRoleId)
    {
        m_Data = new CG_MERCENARY_HIRE_REQ()
        {
            dwRoleId = dwRoleId
        };
        return 1502;
    }
    public ushort CGMercenaryFireReq(uint dwRoleId)
    {
        m_Data = new CG_MERCENARY_FIRE_REQ()
        {
            dwRoleId = dwRoleId
        };
        return 1504;
    }
    /// <summary>
    /// The dwSeq argument fills the request's dwLastSeq field.
    /// </summary>
    public ushort CGWorldChatHistoryReq(uint dwTime, uint dwSeq)
    {
        m_Data = new CG_WORLD_CHAT_HISTORY_REQ()
        {
            dwTime = dwTime,
            dwLastSeq = dwSeq
        };
        return 1127;
    }
    /// <summary>
    /// dwLastTime fills dwTime and dwSeq fills dwLastSeq, the same mapping as the world-chat
    /// history request with a guild id added.
    /// </summary>
    public ushort CGGuildChatHistoryReq(uint guildId, uint dwLastTime, uint dwSeq)
    {
        m_Data = new CG_GUILD_CHAT_HISTORY_REQ()
        {
            dwGuildId = guildId,
            dwTime = dwLastTime,
            dwLastSeq = dwSeq
        };
        return 1129;
    }
    /// <summary>
    /// Only the message text is converted to bytes. The chat type and target id are copied as raw
    /// numbers.
    /// </summary>
    public ushort CGChatSend(byte type, uint targetId,string msg)
    {
        m_Data = new CG_CHAT_SEND()
        {
            byType = type,
            dwTarget = targetId,
            szMsg = Utility.StringToBytes(msg)
        };
        return 1128;
    }
    /// <summary>
    /// op is the byte that selects the follow operation on the target role.
    /// </summary>
    public ushort CGFollowOpReq(uint targetId, byte op)
    {
        m_Data = new CG_FOLLOW_OP_REQ()
        {
            byOp = op,
            dwRoleId = targetId
        };
        return 1107;
    }
    public ushort CGPlayerSearchReq(string searchText)
    {
        m_Data = new CG_PLAYER_SEARCH_REQ()
        {
            szCondition = Utility.StringToBytes(searchText)
        };
        return 1920;
    }
    
    /// <summary>
    /// The op argument is written into byOpMod, and the quantity is 64-bit.
    /// </summary>
    public ushort CGBankOpReq( byte op ,ulong quantity)
    {
        m_Data = new CG_BANK_OP_REQ()
        {
            byOpMod = op,
            qwQuantity = quantity,
        };
        return 1900;
    }

    public ushort CGMaxDepositReq()
    {
        CG_INC_MAX_DEPOSIT_REQ req = new CG_INC_MAX_DEPOSIT_REQ();
        m_Data = req;
        return 1902;
    }

    /// <summary>
    /// The target role, item id and count each map to their own field.
    /// </summary>
    public ushort CGSendGiftReq(uint roleId, uint itemId, uint num)
    {
        m_Data = new CG_SEND_GIFT_REQ()
        {
            dwTargetId = roleId,
            dwItemId = itemId,
            dwCount = num
        };
        return 1910;
    }

    /// <summary>
    /// The rank builders from here down differ only in request type and code. Their codes are not
    /// in declaration order, for example level 1940, gold 1942, hero 1944, tough 1946.
    /// </summary>
    public ushort CGLevelRankReq(ushort cursor)
    {
        m_Data = new CG_LEVEL_RANK_REQ()
        {
            wCursor = cursor
        };
        return 1940;
    }
    public ushort CGToughRankReq(ushort cursor)
    {
        m_Data = new CG_TOUGH_RANK_REQ()
        {
            wCursor = cursor
        };
        return 1946;
    }
    public ushort CGGoldRankReq(ushort cursor)
    {
        m_Data = new CG_GOLD_RANK_REQ()
        {
            wCursor = cursor
        };
        return 1942;
    }
    public ushort CGHeroRankReq(ushort cursor)
    {
        m_Data = new CG_HERO_RANK_REQ()
        {
            wCursor = cursor
        };
        return 1944;
    }
    public ushort CGApDpRankReq(ushort cursor)
    {
        m_Data = new CG_APDP_RANK_REQ()
        {
            wCursor = cursor
        };
        return 1952;
    }
    public ushort CGCriminalRankReq(ushort cursor)
    {
        m_Data = new CG_CRIMINAL_RANK_REQ()
        {
            wCursor = cursor
        };
        return 1948;
    }
    public ushort CGEquipSlotQuickUnlock(byte position)
    {
        m_Data = new CG_EQUIP_SLOT_QUICK_UNLOCK()
        {
            byPosition = position
        };
        return 1970;
    }
    /// <summary>
    /// Combines a slot position, an equip id and a ushort count. The quick-unlock, accelerate and
    /// gather requests around it carry only the position.
    /// </summary>
    public ushort CGEquipSlotBuildEquipReq(byte position, uint equipId, ushort num)
    {
        m_Data = new CG_EQUIP_SLOT_BUILD_EQUIP_REQ()
        {
            byPosition = position,
            dwEquipId = equipId,
            wNum = num
        };
        return 1972;
    }
    public ushort CGEquipSlotBuildAccelerateReq(byte position)
    {
        m_Data = new CG_EQUIP_SLOT_BUILD_ACCELERATE_REQ()
        {
            byPosition = position
        };
        return 1974;
    }
    public ushort CGEquipSlotGatherReq(byte position)
    {
        m_Data = new CG_EQUIP_SLOT_GATHER_REQ()
        {
            byPosition = position
        };
        return 1976;
    }
    #region guild

    public ushort CGGuildListReq()
    {
        CG_GUILD_LIST_REQ CGGuildListReq = new CG_GUILD_LIST_REQ();
        m_Data = CGGuildListReq;
        return 1550;
    }

    public ushort CGCreateGuildReq(string guildName)
    {
        m_Data = new CG_CREATE_GUILD_REQ()
        {
            szName = Utility.StringToBytes(guildName)
        };
        return 1510;
    }

    public ushort CGGuildJoinApply(uint guildId)
    {
        m_Data = new CG_GUILD_JOIN_APPLY
        {
            dwGuildId = guildId
        };
        return 1512;
    }

    /// <summary>
    /// Fills both the guild id and the target role id. CGQueryGuildInfoReq builds the same type
    /// with the same code but sets only the guild id.
    /// </summary>
    public ushort CGGuildDisplayInfoReq(uint guildId, uint roleId)
    {
        m_Data = new CG_GUILD_DISPLAYINFO_REQ
        {
            dwGuildId = guildId,
            dwTargetId = roleId
        };
        return 1530;
    }

    public ushort CGGuildMemberReq(uint guildId)
    {
        m_Data = new CG_GUILD_MEMBER_REQ()
        {
            dwGuildId = guildId
        };
        return 1520;
    }

    public ushort CGGuildJoinListReq(uint guildId)
    {
        m_Data = new CG_GUILD_JOIN_LIST_REQ()
        {
            dwGuildId = guildId
        };
        return 1513;
    }

    public ushort CGGuildJoinApprove(uint guildId ,uint roleId)
    {
        m_Data = new CG_GUILD_JOIN_APPROVE()
        {
            dwGuildId = guildId,
            dwRoleId = roleId
        };
        return 1515;
    }
    public ushort CGGuildJoinDeny(uint guildId, uint roleId)
    {
        m_Data = new CG_GUILD_JOIN_DENY()
        {
            dwGuildId = guildId,
            dwRoleId = roleId
        };
        return 1517;
    }
    /// <summary>
    /// Reuses CG_GUILD_DISPLAYINFO_REQ and code 1530, leaving dwTargetId at its default value.
    /// </summary>
    public ushort CGQueryGuildInfoReq(uint guildId)
    {
        m_Data = new CG_GUILD_DISPLAYINFO_REQ()
        {
            dwGuildId = guildId
        };
        return 1530;
    }

	public ushort CGGuildDesposeReq(uint guildId){
		m_Data = new CG_GUILD_DESPOSE_REQ(){
			dwGuildId = guildId
		};
		return 1560;
	}
	
	/// <summary>
	/// Demote and CGGuildPromoteReq send the same request type with the same code 1522. They differ
	/// only in byTitle: member here, admin there.
	/// </summary>
	public ushort CGGuildDemoteReq(uint guildId, uint roleId){
		CG_GUILD_MOD_MEM_TITLE_REQ req = new CG_GUILD_MOD_MEM_TITLE_REQ();
		req.dwGuildId = guildId;
		req.dwRoleId = roleId;
		req.byTitle = (byte) GUILD_TITLE.GUILD_TITLE_MEMEBER;
		m_Data = req;
		return 1522;		
	}
	
	public ushort CGGuildKickMem(uint guildId, uint roleId){
		m_Data = new CG_GUILD_KICK_MEM{
			dwGuildId = guildId,
			dwRoleId = roleId
		};
		return 1518;
	}
	
	/// <summary>
	/// Same request as demote, but byTitle is set to the admin title.
	/// </summary>
	public ushort CGGuildPromoteReq(uint guildId, uint roleId){
		m_Data = new CG_GUILD_MOD_MEM_TITLE_REQ(){
		 	dwGuildId = guildId,
			dwRoleId = roleId,
			byTitle = (byte) GUILD_TITLE.GUILD_TITLE_ADMIN
		};
		return 1522;
	}
	
	public ushort CGGuildTaskListReq(uint guildId){
		m_Data = new CG_GUILD_TASK_LIST_REQ(){
			dwGuildId = guildId
		};
		return 1552;
	}
	
	public ushort CGGuildRenameReq(uint guildId, string szName){
		m_Data = new CG_GUILD_RENAME_REQ(){
			dwGuildId = guildId,
			szName = Utility.StringToBytes(szName)
		};
		return 1524;
	}
	
	/// <summary>
	/// The role id arrives as text and is parsed with uint.Parse, which throws on non-numeric,
	/// negative or over-4294967295 input before m_Data is touched. No guild id is sent.
	/// </summary>
	public ushort CGGuildTransferReq(string roleId){
		m_Data = new CG_GUILD_TRANSFER_REQ{
			dwTargetId = uint.Parse(roleId)
		};
		return 2042;
	}
	
	public ushort CGGuildLevelUpReq(uint guildId){
		m_Data = new CG_GUILD_LEVEL_UP_REQ(){
			dwGuildId = guildId
		};
		return 1570;
	}
	
	/// <summary>
	/// Creates a new SGuildBulletin. Its name is set to the encoding of an empty string, and only
	/// the bulletin text comes from the caller.
	/// </summary>
	public ushort CGGuildChangeNote(uint guildId, string szBulletin){
		CG_GUILD_MOD_BULLETIN_REQ req = new CG_GUILD_MOD_BULLETIN_REQ();
		req.dwGuildId = guildId;
		req.stBulletin = new SGuildBulletin();
		req.stBulletin.szName = Utility.StringToBytes(string.Empty);
		req.stBulletin.szBulletin = Utility.StringToBytes(szBulletin);
		m_Data = req;
		return 1528;
	}
	
	/// <summary>
	/// Sends the guild id together with a byte slot position.
	/// </summary>
	public ushort CGGuildBuyTaskReq(uint guildId, byte position){
		m_Data = new CG_GUILD_BUY_TASK_REQ{
			dwGuildId = guildId,
			byPosition = position
		};
		return 1554;
	}
	
	public ushort CGGuildDoTaskReq(uint guildId, uint taskId){
		m_Data = new CG_GUILD_QUEST_TASK_DO_REQ{
			dwGuildId = guildId,
			dwTaskId = taskId
		};
		return 1556;
	}
	
	public ushort CGGuildLeaveReq(uint guildId){
		m_Data = new CG_GUILD_LEAVE_REQ(){
			dwGuildId = guildId
		};
		return 1558;
	}

	/// <summary>
	/// The time offset is passed through unchanged alongside the guild id.
	/// </summary>
	public ushort CGGuildLogReq(uint guildId, uint timeOffset)
	{
		m_Data = new CG_GUILD_LOG_REQ(){
			dwGuildId = guildId,
			dwTimeOffset = timeOffset
		};
		return 1572;
	}

	/// <summary>
	/// Sends no fields. The guild id presumably comes back from the other side, since none is sent
	/// here.
	/// </summary>
	public ushort CGSelfGuildIdReq(){
		CG_SELF_GUILDID_REQ req = new CG_SELF_GUILDID_REQ();
		m_Data = req;
		return 1998;
	}

	public ushort CGGuildBossBoostReq(uint guildId){
		m_Data = new CG_GUILD_BOSS_BOOST_REQ{
			dwGuildId = guildId
		};
		return 1583;
	}
	
	public ushort CGGuildGetBossBoostRateReq(uint guildId){
		m_Data = new CG_GUILD_GET_BOSS_BOOST_RATE_REQ{
			dwGuildId = guildId
		};
		return 1585;
	}

    #endregion
    #region Guild Fight
	
	/// <summary>
	/// Each guild-fight request in this region without parameters is just an empty request paired
	/// with its own code.
	/// </summary>
	public ushort CGGuildFightBattleStateReq(){
		CG_GUILD_FIGHT_BATTLE_STATE_REQ req = new CG_GUILD_FIGHT_BATTLE_STATE_REQ();
		m_Data = req;
		return 1750;
	}
	
	public ushort CGGuildFightBattleRegisterReq(){
		CG_GUILD_FIGHT_BATTLE_REGISTER_REQ req = new CG_GUILD_FIGHT_BATTLE_REGISTER_REQ();
		m_Data = req;
		return 1752;
	}
	
	/// <summary>
	/// Sends a timestamp together with a sequence number.
	/// </summary>
	public ushort CGGuildFightBattleLogReq(uint timeStamp, uint seq){
		m_Data = new CG_GUILD_FIGHT_BATTLE_LOG_REQ{
			dwTimeStamp = timeStamp,
			dwSeq = seq
		};
		return 1755;
	}
	
	public ushort CGGuildFightBattleCreditBillboardReq(){
		CG_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_REQ req = new CG_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_REQ();
		m_Data = req;
		return 1757;
	}
	
	public ushort CGGuildFightBattleAddBuffReq(){
		CG_GUILD_FIGHT_BATTLE_ADD_BUFF_REQ req = new CG_GUILD_FIGHT_BATTLE_ADD_BUFF_REQ();
		m_Data = req;
		return 1759;
	}
	
	public ushort CGGuildFightBattleGetWinnerGuildReq(){
		CG_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_REQ req = new CG_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_REQ();
		m_Data = req;
		return 1761;
	}
	
	/// <summary>
	/// noteText goes through StringToBytes into szMsg.
	/// </summary>
	public ushort CGGuildManagerNtfReq(uint guildId, string noteText){
		m_Data = new CG_GUILD_MANAGER_NTF_REQ(){
			dwGuildId = guildId,
			szMsg = Utility.StringToBytes(noteText)
		};
		return 2022;
	}
	
	/// <summary>
	/// The ushort cursor is widened into the dwOffset field, so all of its values fit.
	/// </summary>
	public ushort CGGetGuildFightBattlePlayerRankReq(ushort cursor){
		m_Data = new CG_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_REQ{
			dwOffset = cursor
		};
		return 2030;
	}
	
	public ushort CGGetGuildFightBattlePlaterAwardReq(){
		CG_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_REQ req = new CG_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_REQ();
		m_Data = req;
		return 2032;
	}
    #endregion


    /// <summary>
    /// The order string goes through StringToBytes into szOrderSeq.
    /// </summary>
    public ushort CGCheckPurchaseOrderReq(string guid)
    {

        m_Data = new CG_CHECK_PURCHASE_ORDER_REQ
        {
            szOrderSeq = Utility.StringToBytes(guid)
        };

        return 1980;
    }
	
	/// <summary>
	/// Every snatch-place request carries roleId and buffType. Click and PK add the place id and
	/// the id of the role holding it, and leave adds only the place id.
	/// </summary>
	public ushort CGSnatchPlaceListReq(uint roleId, uint buffType){
		m_Data = new CG_SNATCH_PLACE_LIST_REQ(){
			dwRoleId = roleId,
			dwBuffType = buffType
		};
		return 1590;
	}
	
	/// <summary>
	/// The fields are assigned by name in a different order from the parameters, which has no
	/// effect on the result.
	/// </summary>
	public ushort CGSnatchPlaceClickReq(uint roleId, uint buffType, uint placeId, uint placeRoleId){
		m_Data = new CG_SNATCH_PLACE_CLICK_REQ{
			dwRoleId = roleId,
			dwPlaceId = placeId,
			dwPlaceRoleId = placeRoleId,
			dwBuffType = buffType
		};
		return 1592;
	}
	
	public ushort CGSnatchPlacePKReq(uint roleId, uint buffType, uint placeId, uint placeRoleId){
		m_Data = new CG_SNATCH_PLACE_PK_REQ{
			dwRoleId = roleId,
			dwBuffType = buffType,
			dwPlaceId = placeId,
			dwPlaceRoleId = placeRoleId
		};
		return 1594;
	}
	
	public ushort CGSnatchPlaceLeaveReq(uint roleId, uint buffType, uint placeId){
		m_Data = new CG_SNATCH_PLACE_LEAVE_REQ{
			dwRoleId = roleId,
			dwBuffType = buffType,
			dwPlaceId = placeId
		};
		return 1596;
	}
	
	/// <summary>
	/// Sends no fields, like CGDoFBReq below.
	/// </summary>
	public ushort CGQueryFBStateReq(){
		CG_QUERY_FB_STATE_REQ req = new CG_QUERY_FB_STATE_REQ();
		m_Data = req;
		return 1600;
	}
	
	public ushort CGDoFBReq(){
		CG_DO_FB_REQ req = new CG_DO_FB_REQ();
		m_Data = req;
		return 1602;
	}

	/// <summary>
	/// Sends only the item id.
	/// </summary>
	public ushort CGGloryBuyReq(uint itemId){
		m_Data = new CG_GLORY_BUY_REQ(){
			dwItemId = itemId
		};
		return 2000;
	}

	/// <summary>
	/// The target id is sent in a request type named for the award, while the list request below
	/// sends no fields.
	/// </summary>
	public ushort CGGetDailyTargetReq(uint targetId){
		m_Data = new CG_GET_DAILY_TARGET_AWARD_REQ{
			dwTargetId = targetId
		};
		return 2002;
	}
	
	public ushort CGGetDailyTargetListReq(){
		CG_GET_DAILY_TARGET_LIST_REQ req = new CG_GET_DAILY_TARGET_LIST_REQ();
		m_Data = req;
		return 2004;
	}
	
	public ushort CGFreeEPRefillReq()
	{
		CG_FREE_EP_REFILL_REQ req = new CG_FREE_EP_REFILL_REQ();
		m_Data = req;
		return 2010;
	}
	
	public ushort CGGetOnlineExpReq()
	{
		CG_GET_ONLINE_EXP_REQ req = new CG_GET_ONLINE_EXP_REQ();
		m_Data = req;
		return 2012;
	}
	
	/// <summary>
	/// The referrer id is stored in the request's dwRoleId field.
	/// </summary>
	public ushort CGSetRecommenderReq(uint refererId)
	{
		m_Data = new CG_SET_RECOMMANDER_REQ{
			dwRoleId = refererId
		};
		return 2014;
	}
	public ushort CGRefreshDailyCountReq()
	{
		CG_REFRESH_DAILY_COUNT_REQ req = new CG_REFRESH_DAILY_COUNT_REQ();
		m_Data = req;
		return 2016;
	}
	
	/// <summary>
	/// The platform int is narrowed to a byte, so only values 0 to 255 are kept as given. The
	/// platform id goes through StringToBytes.
	/// </summary>
	public ushort CGBindAccountReq(int platform, string platform_id)
	{
		m_Data = new CG_BIND_ACCOUNT_REQ{
			byPlatform = (byte) platform,
			szPlatformId = Utility.StringToBytes(platform_id)
		};
		return 1013;
	}

    public ushort CGWorldBossStateReq(){
        CG_WORLD_BOSS_STATE_REQ req = new CG_WORLD_BOSS_STATE_REQ();
        m_Data = req;
        return 2050;
    }

    /// <summary>
    /// dwPage is fixed at 0, so this always asks for the first page. CGWorldBossRank2Req takes a
    /// caller-supplied index instead.
    /// </summary>
    public ushort CGWorldBossRankReq(){
        CG_WORLD_BOSS_RANK_REQ req = new CG_WORLD_BOSS_RANK_REQ();
        req.dwPage = 0;
        m_Data = req;
        return 2056;
    }

    /// <summary>
    /// useMoney is a uint flag copied into dwUseMoney as given.
    /// </summary>
    public ushort CGWorldBossFightReq(uint useMoney){
        m_Data = new CG_WORLD_BOSS_FIGHT_REQ{
            dwUseMoney = useMoney
        };
        return 2052;
    }

    /// <summary>
    /// The time value is passed through unchanged.
    /// </summary>
    public ushort CGWorldBossLogReq(uint time){
        m_Data = new CG_WORLD_BOSS_LOG_REQ{
            dwTime = time
        };
        return 2054;
    }

    /// <summary>
    /// The award type is copied into dwAwardType.
    /// </summary>
    public ushort CGPlayerAwardReq(uint type){
        m_Data = new CG_PLAYER_AWARD_REQ{
            dwAwardType = type
        };
        return 2150;
    }

    /// <summary>
    /// The ushort cursor is widened into dwIndex.
    /// </summary>
    public ushort CGWorldBossRank2Req(ushort cursor){
        m_Data = new CG_WORLD_BOSS_RANK2_REQ{
            dwIndex = cursor
        };
        return 2058;
    }

    /// <summary>
    /// The gumbling requests from here to the activity section send no fields, except the advanced
    /// roll. Basic and advanced variants use separate types and codes.
    /// </summary>
    public ushort CGGumblingStateReq(){
        CG_GUMBLING_STATE_REQ req = new CG_GUMBLING_STATE_REQ();
        m_Data = req;
        return 2066;
    }

    public ushort CGGumblingRollReq(){
        CG_GUMBLING_ROLL_REQ req = new CG_GUMBLING_ROLL_REQ();
        m_Data = req;
        return 2060;
    }

    public ushort CGGumblingGetItemReq(){
        CG_GUMBLING_GET_ITEM_REQ req = new CG_GUMBLING_GET_ITEM_REQ();
        m_Data = req;
        return 2064;
    }

    public ushort CGGumblingFightReq(){
        CG_GUMBLING_FIGHT_REQ req = new CG_GUMBLING_FIGHT_REQ();
        m_Data = req;
        return 2062;
    }

    /// <summary>
    /// Builds the basic clear-cooldown request with code 2068. The advanced variant uses code 2076.
    /// </summary>
    public ushort CGGumbingClearCD(){
        CG_GUMBLING_CLEAR_CD_REQ req = new CG_GUMBLING_CLEAR_CD_REQ();
        m_Data = req;
        return 2068;
    }

    public ushort CGGumblingAdvancedStateReq(){
        CG_GUMBLING_ADVANCED_STATE_REQ req = new CG_GUMBLING_ADVANCED_STATE_REQ();
        m_Data = req;
        return 2074;
    }

    /// <summary>
    /// times is stored unchanged as the int nMultiples. No range check happens here.
    /// </summary>
    public ushort CGGumblingAdvancedRollReq(int times){
        m_Data = new CG_GUMBLING_ADVANCED_ROLL_REQ{
            nMultiples = times
        };
        return 2070;
    }

    public ushort CGGumblingAdvancedClearCD(){
        CG_GUMBLING_ADVANCED_CLEAR_CD_REQ req = new CG_GUMBLING_ADVANCED_CLEAR_CD_REQ();
        m_Data = req;
        return 2076;
    }

    public ushort CGGumblingAdvancedGetItemReq(){
        CG_GUMBLING_ADVANCED_GET_ITEM_REQ req = new CG_GUMBLING_ADVANCED_GET_ITEM_REQ();
        m_Data = req;
        return 2072;
    }

    /// <summary>
    /// Sends both an action type and an activity type, in separately named fields.
    /// </summary>
    public ushort CGActivityPlayerActionReq(uint actionType, uint activityType){
        m_Data = new CG_ACTIVITY_PLAYER_ACTION_REQ{
            dwActionType = actionType,
            dwActivityType = activityType
        };
        return 2088;
    }

    /// <summary>
    /// Sends only the activity type.
    /// </summary>
    public ushort CGActivityStateReq(uint activityType){
        m_Data = new CG_ACTIVITY_STATE_REQ{
            dwActivityType = activityType
        };
        return 2093;
    }

    /// <summary>
    /// The page argument fills dwPageIndex, next to the activity and rank types.
    /// </summary>
    public ushort CGActivityPlayerRankReq(uint activityType, uint rankType, uint page){
        m_Data = new CG_ACTIVITY_RANK_REQ{
            dwActivityType = activityType,
            dwRankType = rankType,
            dwPageIndex = page
        };
        return 2102;
    }

    /// <summary>
    /// Sends only the activity type, in a different request type and code from the state query.
    /// </summary>
    public ushort CGActivityPlayerEnterReq(uint activityType){
        m_Data = new CG_ACTIVITY_PLAYER_ENTER_REQ{
            dwActivityType = activityType
        };
        return 2084;
    }
    /// <summary>
    /// The deadLine argument fills dwDeadline, with the activity and action types alongside.
    /// </summary>
    public ushort CGActivityLogReq(uint activityType, uint actionType, uint deadLine){
        m_Data = new CG_ACTIVITY_LOG_REQ{
            dwActivityType = activityType,
            dwActionType = actionType,
            dwDeadline = deadLine
        };
        return 2106;
    }
}
