/*
 * Keeps the in-memory history of server notifications and of private, world and guild chat, and
 * forwards each new entry to whichever UI container is open. AddNtf is the entry point for
 * notifications. Chat notifications go into per-role private conversations and the save file. All
 * other types must pass CheckAvailable; they are then appended to allMessages and, if
 * MessageContainer exists and its current tab fits, shown at once. The category properties filter
 * allMessages into new lists sorted with NtfTimeComparer. World and guild chat are capped lists,
 * and each add tells its container whether the list hit the cap. Instance() is null until Awake
 * has run on some component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NtfManager : MonoBehaviour
{

    public const int MAX_SAVE_NTF = 1000;
    /// <summary>
    /// Caps on stored entries: world chat here, then private chat per role and guild chat. When an
    /// add pushes a list past its cap, the oldest entries are dropped from the front.
    /// </summary>
    public const int MAX_SAVE_WORLD_CHAT = 300;
    public const int MAX_SAVE_PRIVATE_CHAT = 300;
    public const int MAX_SAVE_GUILD_CHAT = 300;

    /// <summary>
    /// Awake sets this, and each later Awake overwrites it, so the last awakened component is the
    /// one Instance() returns.
    /// </summary>
    private static NtfManager instance = null;
    void Awake()
    {
        instance = this;
    }

    public static NtfManager Instance()
    {
        return instance;
    }

    //保存所有的消息
    private ArrayList allMessages = new ArrayList();
    //私聊
    private Hashtable allPrivateChat = new Hashtable();
    //世界聊天
    private ArrayList allWorldChat = new ArrayList();
    private uint sequence = 0;

    //公会聊天
    private ArrayList allGuildChat = new ArrayList();
    private uint seq = 0;


    private void LoadFile()
    {

    }

    private void LoadNtf()
    {
    }
    

    //根据消息类型判断一个通知类型是否需要被显示
    private bool CheckAvailable(NtfContent ntf)
    {
        // Types with no subtype check return true at once. Typed cases return true only for the
        // byType values they list; otherwise their break reaches the final return false. Unlisted
        // types, NTFTYPE_CHAT among them, hit default and are rejected.
        switch (ntf.ntfType)
        {
            case (ushort)NtfTypeDefine.NTFTYPE_MONSTER_CTRL:
                return true;
            case (ushort)NtfTypeDefine.NTFTYPE_FRIEND:
                {
                    // obj must be an NTF_Friend here; any other payload makes the as-cast yield
                    // null and the byType read throw. The same precondition holds for each typed
                    // case below.
                    NTF_Friend frd = ntf.obj as NTF_Friend;
                    // E.g. a friend notification whose byType is RequestAdd or Remove is kept; any
                    // other friend subtype is dropped.
                    if (frd.byType == (byte)ENFriendNtfType.ENFriendNtf_RequestAdd || frd.byType == (byte)ENFriendNtfType.ENFriendNtf_Remove)
                    {
                        return true;
                    }
                    break;
                }
            case (ushort)NtfTypeDefine.NTFTYPE_MILITARYGROUP:
                {
                    NTF_Mercenary mi = ntf.obj as NTF_Mercenary;
                    if (mi.byType == (byte)ENMercenaryNtfType.ENMercenaryNtf_RequestAdd || mi.byType == (byte)ENMercenaryNtfType.ENMercenaryNtf_AddingSucceeded || mi.byType == (byte)ENMercenaryNtfType.ENMercenaryNtf_LeaderChangeAdd)
                    {
                        return true;
                    }
                    break;
                }
            case (ushort)NtfTypeDefine.NTFTYPE_WANTED:
                {
                    NTF_Wanted wa = ntf.obj as NTF_Wanted;
                    if (wa.byType == (byte)ENWantedNtfType.ENWantedNtf_Killed || wa.byType == (byte)ENWantedNtfType.ENWantedNtf_RequestAdd)
                    {
                        return true;
                    }
                    break;
                }
            case (ushort)NtfTypeDefine.NTFTYPE_ARENA:
                {
                    NTF_Arena ar = ntf.obj as NTF_Arena;
                    if (ar.byType == (byte)ENArenaNtfType.ENArenaNtf_ReplaceSucceedAttacker || ar.byType == (byte)ENArenaNtfType.ENArenaNtf_ReplaceSucceedDefender || ar.byType == (byte)ENArenaNtfType.ENArenaNtf_ReplaceFailedAttacker || ar.byType == (byte)ENArenaNtfType.ENArenaNtf_ReplaceFailedDefender)
                    {
                        return true;
                    }
                    break;
                }
            case (ushort)NtfTypeDefine.NTFTYPE_GIFT:
                {
                    NTF_Gift gt = ntf.obj as NTF_Gift;
                    if (gt.byType == (byte)ENGiftNtfType.ENGiftNtf_GetGift)
                    {
                        return true;
                    }
                    break;
                }
            case (ushort)NtfTypeDefine.NTFTYPE_GUILD:
                {
                    NTF_Guild gd = ntf.obj as NTF_Guild;
                    // Nine guild subtypes are accepted; every other guild notification falls
                    // through to the break.
                    if (gd.byType == (byte)ENGuildNtfType.ENGuildNtf_LeaderChange || gd.byType == (byte)ENGuildNtfType.ENGuildNtf_LeaderFired || gd.byType == (byte)ENGuildNtfType.ENGuildNtf_LeaderDisable || gd.byType == (byte)ENGuildNtfType.ENGuildNtf_LeaderApply || gd.byType == (byte)ENGuildNtfType.ENGuildNtf_Establish || gd.byType == (byte)ENGuildNtfType.ENGuildNtf_Add || gd.byType == (byte)ENGuildNtfType.ENGuildNtf_AddSucceeded || gd.byType == (byte)ENGuildNtfType.ENGuildNtf_AddFailed || gd.byType == (byte)ENGuildNtfType.ENGuildNtf_MemberFired)
                    {
                        return true;
                    }
                    break;
                }
            case (ushort)NtfTypeDefine.NTFTYPE_EXP_SNATCHPLACE:
                {
                    NTF_ExpSnatchPlace exp = ntf.obj as NTF_ExpSnatchPlace;
                    if (exp.byType == (byte)ENExpSnatchPlaceType.ENExpSnatchPlace_Jewel || exp.byType == (byte)ENExpSnatchPlaceType.ENExpSnatchPlace_Shrine)
                    {
                        return true;
                    }
                    break;
                }
            case (ushort)NtfTypeDefine.NTFTYPE_CODE:
                {
                    return true;
                }
            case (ushort)NtfTypeDefine.NTFTYPE_SYSTEM_MSG:
                {
                    return true;
                }
            case (ushort)NtfTypeDefine.NTFTYPE_GUILD_ENEMY_APPEAR:
                {
                    return true;
                }
            case (ushort)NtfTypeDefine.NTFTYPE_ADDFRIEND:
                {
                    return true;
                }

            default:
                return false;
        }
        // Reached through the break of every typed case whose subtype did not match.
        return false;
    }

    //增加一条通知
    public bool AddNtf(ushort ntfType, uint sendTime, object ntf)
    {
        // The wrapper is built before filtering because CheckAvailable reads ntfType and obj from
        // it.
        NtfContent messageEntry = new NtfContent();
        messageEntry.ntfType = ntfType;
        messageEntry.sendTime = sendTime;
        messageEntry.obj = ntf;

        // Chat notifications skip CheckAvailable and never enter allMessages. They go to the
        // sender's private conversation as an incoming message (isSelf false) and are written to
        // the save file under the sender's role id.
        if (ntfType == (ushort)NtfTypeDefine.NTFTYPE_CHAT)
        {
            // A hard cast: ntf must be an NTF_Chat, or this throws InvalidCastException.
            NTF_Chat chat = (NTF_Chat)ntf;
            uint roleId = chat.stMSg.stBaseInfo.dwRoleId;
            AddPrivateChat(roleId, ntf, false);

            string strCon = Utility.BytesToString(chat.stMSg.szMsg);
            // The save file gets the message's own dwSendTime, not the sendTime argument.
            uint time = chat.stMSg.dwSendTime;
            ChatSaveFile.Instance().CreateDirectMessageXml(roleId, strCon, time);
        }
        else
        {
            // Rejected notifications return false and are neither stored nor shown; every other
            // path, the chat path included, returns true.
            if (!CheckAvailable(messageEntry))
            {
                return false;
            }

            // Stored even when no container is open, so the category getters can still list the
            // entry later.
            allMessages.Add(messageEntry);

            //将消息放到容器显示
            if (null != MessageContainer.Instance())
            {
                // A live entry is added only when the open tab matches its type, and Message_All
                // accepts every type. The mapping matches the getters below: Battle for monster
                // control, wanted, arena and snatch place; Friend for friend, military group and
                // guild enemy appear; Gift for gift and add friend; Guild for guild; System for
                // code and system message.
                MessageContainer container = MessageContainer.Instance() as MessageContainer;
                //你所在的页面是哪一类消息页面 或者这条页面满足你的显示类型
                switch (ntfType)
                {
                    case (ushort)NtfTypeDefine.NTFTYPE_MONSTER_CTRL:
                        {
                            if (container.NowShowMsgType == ENMessageType.Message_All || container.NowShowMsgType == ENMessageType.Message_Battle)
                            {
                                container.AddNewInfo(messageEntry);
                            }
                            break;
                        }
                    case (ushort)NtfTypeDefine.NTFTYPE_FRIEND:
                        {
                            if (container.NowShowMsgType == ENMessageType.Message_All || container.NowShowMsgType == ENMessageType.Message_Friend)
                            {
                                container.AddNewInfo(messageEntry);
                            }
                            break;
                        }
                    case (ushort)NtfTypeDefine.NTFTYPE_MILITARYGROUP:
                        {
                            if (container.NowShowMsgType == ENMessageType.Message_All || container.NowShowMsgType == ENMessageType.Message_Friend)
                            {
                                container.AddNewInfo(messageEntry);
                            }
                            break;
                        }
                    case (ushort)NtfTypeDefine.NTFTYPE_WANTED:
                        {
                            if (container.NowShowMsgType == ENMessageType.Message_All || container.NowShowMsgType == ENMessageType.Message_Battle)
                            {
                                container.AddNewInfo(messageEntry);
                            }
                            break;
                        }
                    case (ushort)NtfTypeDefine.NTFTYPE_ARENA:
                        {
                            if (container.NowShowMsgType == ENMessageType.Message_All || container.NowShowMsgType == ENMessageType.Message_Battle)
                            {
                                container.AddNewInfo(messageEntry);
                            }
                            break;
                        }
                    case (ushort)NtfTypeDefine.NTFTYPE_GIFT:
                        {
                            if (container.NowShowMsgType == ENMessageType.Message_All || container.NowShowMsgType == ENMessageType.Message_Gift)
                            {
                                container.AddNewInfo(messageEntry);
                            }
                            break;
                        }
                    case (ushort)NtfTypeDefine.NTFTYPE_GUILD:
                        {
                            if (container.NowShowMsgType == ENMessageType.Message_All || container.NowShowMsgType == ENMessageType.Message_Guild)
                            {
                                container.AddNewInfo(messageEntry);
                            }
                            break;
                        }
                    case (ushort)NtfTypeDefine.NTFTYPE_EXP_SNATCHPLACE:
                        {
                            if (container.NowShowMsgType == ENMessageType.Message_All || container.NowShowMsgType == ENMessageType.Message_Battle)
                            {
                                container.AddNewInfo(messageEntry);
                            }
                            break;
                        }
                    case (ushort)NtfTypeDefine.NTFTYPE_GUILD_ENEMY_APPEAR:
                        {
                            if (container.NowShowMsgType == ENMessageType.Message_All || container.NowShowMsgType == ENMessageType.Message_Friend)
                            {
                                container.AddNewInfo(messageEntry);
                            }
                            break;
                        }
                    case (ushort)NtfTypeDefine.NTFTYPE_ADDFRIEND:
                        {
                            if (container.NowShowMsgType == ENMessageType.Message_All || container.NowShowMsgType == ENMessageType.Message_Gift)
                            {
                                container.AddNewInfo(messageEntry);
                            }
                            break;
                        }
                    case (ushort)NtfTypeDefine.NTFTYPE_CODE:
                        {
                            if (container.NowShowMsgType == ENMessageType.Message_All || container.NowShowMsgType == ENMessageType.Message_System)
                            {
                                container.AddNewInfo(messageEntry);
                            }
                            break;
                        }
                    case (ushort)NtfTypeDefine.NTFTYPE_SYSTEM_MSG:
                        {
                            if (container.NowShowMsgType == ENMessageType.Message_All || container.NowShowMsgType == ENMessageType.Message_System)
                            {
                                container.AddNewInfo(messageEntry);
                            }
                            break;
                        }

                    // Only types that CheckAvailable accepts get here. A type added there also
                    // needs a case here to show up live.
                    default:
                        break;
                }
            }
        }

        return true;
    }

    //所有消息
    public ArrayList AllMessages
    {
        // Sorts the stored list in place on each read and returns that same list, not a copy.
        // Callers therefore hold the internal storage, and later AddNtf calls append to it
        // unsorted.
        get
        {
            IComparer mySort = new NtfTimeComparer();
            allMessages.Sort(mySort);
            return allMessages;
        }
    }


    //战斗类消息
    public ArrayList AllBattleMessages
    {
        get
        {
            // Each category getter builds a fresh list from allMessages on every read and sorts
            // only that copy. allMessages itself is not reordered here.
            ArrayList arr = new ArrayList();
            foreach (NtfContent ntf in allMessages)
            {
                // The battle types here are the same four that AddNtf routes to the Battle tab.
                if (ntf.ntfType == (ushort)NtfTypeDefine.NTFTYPE_MONSTER_CTRL || ntf.ntfType == (ushort)NtfTypeDefine.NTFTYPE_WANTED || ntf.ntfType == (ushort)NtfTypeDefine.NTFTYPE_ARENA || ntf.ntfType == (ushort)NtfTypeDefine.NTFTYPE_EXP_SNATCHPLACE)
                {
                    arr.Add(ntf);
                }
            }
            IComparer mySort = new NtfTimeComparer();
            arr.Sort(mySort);
            return arr;
        }
    }


    //好友
    public ArrayList AllFriendMessages
    {
        get
        {
            ArrayList arr = new ArrayList();
            foreach (NtfContent ntf in allMessages)
            {
                // GUILD_ENEMY_APPEAR counts as a friend message, matching the Friend tab routing
                // in AddNtf.
                if (ntf.ntfType == (ushort)NtfTypeDefine.NTFTYPE_FRIEND || ntf.ntfType == (ushort)NtfTypeDefine.NTFTYPE_MILITARYGROUP || ntf.ntfType == (ushort)NtfTypeDefine.NTFTYPE_GUILD_ENEMY_APPEAR)
                {
                    arr.Add(ntf);
                }
            }
            IComparer mySort = new NtfTimeComparer();
            arr.Sort(mySort);
            return arr;
        }
    }

    //雇佣
    public ArrayList AllMercenaryMessages
    {
        get
        {
            ArrayList arr = new ArrayList();
            foreach (NtfContent ntf in allMessages)
            {
                // Military group entries also appear in AllFriendMessages; this view holds only
                // them.
                if (ntf.ntfType == (ushort)NtfTypeDefine.NTFTYPE_MILITARYGROUP)
                {
                    arr.Add(ntf);
                }
            }
            IComparer mySort = new NtfTimeComparer();
            arr.Sort(mySort);
            return arr;
        }
    }

    //赠送
    public ArrayList AllGiftMessages
    {
        get
        {
            ArrayList arr = new ArrayList();
            foreach (NtfContent ntf in allMessages)
            {
                // ADDFRIEND is grouped with gifts, as in AddNtf's Gift tab routing.
                if (ntf.ntfType == (ushort)NtfTypeDefine.NTFTYPE_GIFT || ntf.ntfType == (ushort)NtfTypeDefine.NTFTYPE_ADDFRIEND)
                {
                    arr.Add(ntf);
                }
            }
            IComparer mySort = new NtfTimeComparer();
            arr.Sort(mySort);
            return arr;
        }
    }

    //悬赏
    public ArrayList AllWantedMessages
    {
        get
        {
            ArrayList arr = new ArrayList();
            foreach (NtfContent ntf in allMessages)
            {
                if (ntf.ntfType == (ushort)NtfTypeDefine.NTFTYPE_WANTED)
                {
                    arr.Add(ntf);
                }
            }
            IComparer mySort = new NtfTimeComparer();
            arr.Sort(mySort);
            return arr;
        }
    }

    //公会
    public ArrayList AllGuildMessages
    {
        get
        {
            ArrayList arr = new ArrayList();
            foreach (NtfContent ntf in allMessages)
            {
                if (ntf.ntfType == (ushort)NtfTypeDefine.NTFTYPE_GUILD)
                {
                    arr.Add(ntf);
                }
            }
            IComparer mySort = new NtfTimeComparer();
            arr.Sort(mySort);
            return arr;
        }
    }


    //系统
    public ArrayList AllSystemMessages
    {
        get
        {
            ArrayList arr = new ArrayList();
            foreach (NtfContent ntf in allMessages)
            {
                // CODE and SYSTEM_MSG together make up the System category.
                if (ntf.ntfType == (ushort)NtfTypeDefine.NTFTYPE_CODE || ntf.ntfType == (ushort)NtfTypeDefine.NTFTYPE_SYSTEM_MSG)
                {
                    arr.Add(ntf);
                }
            }
            IComparer mySort = new NtfTimeComparer();
            arr.Sort(mySort);
            return arr;
        }
    }

    private void LoadPrivateChat()
    {
    }

    //单个私聊
    public PrivateChatNtf GetSingleRolePrivateChat(uint roleId)
    {
        // Returns null for a role with no stored conversation, including one removed by
        // removeOneChat.
        if (!allPrivateChat.Contains(roleId))
        {
            return null;
        }
        PrivateChatNtf ntf = allPrivateChat[roleId] as PrivateChatNtf;
        return ntf;
    }

    //私聊简要
    public ArrayList GetAllBriefPrivateChat()
    {
        // Builds one summary per conversation from its last stored message and sorts them with
        // PrivateMsgTimeComparer. PrivateChatContainer pages through this list by index, so the
        // order sets which rows its window shows.
        ArrayList arr = new ArrayList();
        foreach (PrivateChatNtf ntf in allPrivateChat.Values)
        {
            LastWordsOfPrivateChat chat = new LastWordsOfPrivateChat();
            chat.roleId = ntf.roleId;
            chat.lastChatTime = ntf.lastChatTime;
            // Every stored conversation has at least one entry, because AddPrivateChat creates it
            // and appends to it in the same call and trimming never goes below the cap. So Count -
            // 1 is always a valid index here.
            SinglePrivateChat last = (SinglePrivateChat)ntf.arr[ntf.arr.Count - 1];
            chat.message = Utility.BytesToString(last.msg.stMSg.szMsg);
            chat.isSelf = last.isSelf;
            arr.Add(chat);
        }
        IComparer mySort = new PrivateMsgTimeComparer();
        arr.Sort(mySort);
        return arr;
    }

    /// <summary>
    /// ntf must be an NTF_Chat, or the cast throws. isSelf marks messages sent by the local player;
    /// AddNtf passes false for incoming ones.
    /// </summary>
    public void AddPrivateChat(uint roleId, object ntf, bool isSelf)
    {
        NTF_Chat chat = (NTF_Chat)ntf;
        //大表
        PrivateChatNtf panel = null;
        // The first message for a role creates its conversation entry.
        if (!allPrivateChat.Contains(roleId))
        {
            panel = new PrivateChatNtf();
            panel.roleId = roleId;
            allPrivateChat[roleId] = panel;
        }
        else
        {
            panel = allPrivateChat[roleId] as PrivateChatNtf;
        }
        // lastChatTime always takes the latest added message's send time, even if that is earlier
        // than the value it replaces.
        panel.lastChatTime = (int)chat.stMSg.dwSendTime;
        //小表
        SinglePrivateChat single = new SinglePrivateChat();
        single.msg = chat;
        single.isSelf = isSelf;

        // originCount is the size before the add; the isCut test below compares against it.
        int originCount = panel.arr.Count;
        bool isCut = false;
        //添加 

        panel.arr.Add(single);
        //清理
        if (panel.arr.Count > MAX_SAVE_PRIVATE_CHAT)
        {
            // With one add per call the list is at most one over the cap, so this removes a single
            // oldest entry.
            panel.arr.RemoveRange(0, panel.arr.Count - MAX_SAVE_PRIVATE_CHAT);
        }
        // isCut is true only when this add fills the list to exactly the cap. Traced: 299 entries
        // plus one gives 300, above originCount 299, so isCut is true. 300 plus one is trimmed
        // back to 300, equal to originCount, so isCut stays false.
        if (panel.arr.Count == MAX_SAVE_PRIVATE_CHAT && originCount < panel.arr.Count)
        {
            isCut = true;
        }

        //如果打开了这个所互动的页面
        PrivateChatPanel chatPanel = PrivateChatManager.Instance().GetPanelModule(roleId);
        // Only an open conversation panel for this role gets the new line, together with isCut.
        if (null != chatPanel)
        {
            chatPanel.AddChatContent(isSelf, ntf, isCut);
        }

        //出现在聊天容器上

        PrivateChatContainer container = PrivateChatContainer.Instance() as PrivateChatContainer;
        if (null != container)
        {
            LastWordsOfPrivateChat last = new LastWordsOfPrivateChat();
            last.lastChatTime = (int)chat.stMSg.dwSendTime;
            last.message = Utility.BytesToString(chat.stMSg.szMsg);
            last.roleId = panel.roleId;
            last.isSelf = isSelf;
            // A role that already has a summary row is updated in place. Otherwise PushChat
            // decides whether the new summary gets a row, based on the container's scroll window.
            if (container.IsThisChatExists(roleId))
            {
                container.RefreshShowing(last);
            }
            else
            {
                container.PushChat(last);
            }
        }
    }

    public void removeOneChat(uint roleId)
    {
        // Drops the whole stored conversation for the role, and unknown ids are ignored. Neither
        // the UI nor the save file is touched here.
        if (allPrivateChat.Contains(roleId))
        {
            allPrivateChat.Remove(roleId);
        }
    }

    //世界聊天
    private void LoadWorldChat()
    {
    }

    public ArrayList AllWorldChat
    {
        get
        {
            // Returns the stored list itself, not a copy.
            return allWorldChat;
        }
    }

    public uint NowWorldChatSeq
    {
        get
        {
            return sequence;
        }
    }
    /// <summary>
    /// Uses the same append, trim and isCut rule as AddPrivateChat, over one shared list capped at
    /// MAX_SAVE_WORLD_CHAT. The container gets the raw ChatMsg.
    /// </summary>
    public void AddWorldChat(ChatMsg msg, bool isSelf)
    {
        WorldChatNtf chat = new WorldChatNtf();
        chat.msg = msg;
        chat.isSelf = isSelf;
        int originCount = allWorldChat.Count;
        allWorldChat.Add(chat);
        if (allWorldChat.Count > MAX_SAVE_WORLD_CHAT)
        {
            allWorldChat.RemoveRange(0, allWorldChat.Count - MAX_SAVE_WORLD_CHAT);
        }
        bool isCut = false;
        if (allWorldChat.Count == MAX_SAVE_WORLD_CHAT && originCount < allWorldChat.Count)
        {
            isCut = true;
        }

        WorldChatContainer container = WorldChatContainer.Instance() as WorldChatContainer;
        if (null != container)
        {
            container.PushChat(msg, isSelf, isCut);
        }
    }

    //公会聊天
    private void LoadGuildChat()
    {
    }

    public ArrayList AllGuildChat
    {
        get
        {
            // Returns the stored list itself, not a copy.
            return allGuildChat;
        }
    }

    public uint NowGuildChatSeq
    {
        get
        {
            return seq;
        }
    }
    /// <summary>
    /// Mirrors AddWorldChat with its own list and cap, and the guild chat container as target.
    /// </summary>
    public void AddGuildChat(ChatMsg msg, bool isSelf)
    {
        GuildChatNtf chat = new GuildChatNtf();
        chat.msg = msg;
        chat.isSelf = isSelf;
        int originCount = allGuildChat.Count;
        allGuildChat.Add(chat);
        if (allGuildChat.Count > MAX_SAVE_GUILD_CHAT)
        {
            allGuildChat.RemoveRange(0, allGuildChat.Count - MAX_SAVE_GUILD_CHAT);
        }
        bool isCut = false;
        if (allGuildChat.Count == MAX_SAVE_GUILD_CHAT && originCount < allGuildChat.Count)
        {
            isCut = true;
        }

        GuildChatContainer container = GuildChatContainer.Instance() as GuildChatContainer;
        if (null != container)
        {
            container.PushChat(msg, isSelf, isCut);
        }
    }
}
