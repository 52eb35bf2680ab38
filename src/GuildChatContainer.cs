/*
 * Shows guild chat in a scroll list that holds at most eight rows at a time, taken from the shared
 * history in NtfManager.AllGuildChat; nowFirstItem is the history index of the top row.
 * ShowContent fills the list with the newest eight entries once. After that, dragging past either
 * end of the list, or a new message arriving near the tail, moves the window by one entry: one row
 * is removed at one end and one row is added at the other. Each row is a pooled prefab that is
 * filled at once with the time and text, then filled later with name, level, guild and head icon
 * through chained asynchronous lookups. The text typed in the input box is saved on destroy and
 * restored on start.
 */
using System;
using System.Collections;
using UnityEngine;

public class GuildChatContainer : IContainer
{
    /// <summary>
    /// Passed as user data to the player-info lookup so its callback can find the row it must fill.
    /// </summary>
    private class GuildChatScrollListParam
    {
        public GameObject showObj = null;
        public ChatMsg msg = null;
    }
    private UIScrollList scrollList;
    private SpriteLink spriteLink;
    private UIButton sendBtn;
    private UITextField inputText;
    private UInt32 nowTarget = 0;
    private bool mark;
    private bool sign = false;
    /// <summary>
    /// Set by Awake, so it refers to whichever container woke most recently.
    /// </summary>
    private static IContainer instance = null;
    /// <summary>
    /// History index of the top visible row; the window covers indexes nowFirstItem to nowFirstItem
    /// + 7.
    /// </summary>
    private int nowFirstItem;
    public GuildChatContainer()
    {
    }
    private void Awake()
    {
        instance = this;
    }
    public static IContainer Instance()
    {
        return instance;
    }
    private void Start()
    {
        spriteLink = gameObject.GetComponent<SpriteLink>();
        // The scroll callback drives paging, so dragging past either end of the list loads older
        // or newer entries.
        scrollList = spriteLink.GetScroll("guildList");
        EZValueChangedDelegate onPositionChange = new EZValueChangedDelegate(OnScrollPositionChange);
        scrollList.SetScrollPositionDelegate(onPositionChange);
        inputText = spriteLink.GetTextField("guildChatInput");
        SpriteText te = spriteLink.GetSpriteText("guildChatInput");
        LanguageManager.Instance().SetSpriteText(te, string.Empty);
        // Restores any draft the player left unsent, which OnDestroy saved under the same key.
        string msg = StoredData.Instance().GetValueByKey(Consts.Store_GuildChat);
        inputText.Text = msg;
        sendBtn = spriteLink.GetButton("guildChatBtn");
        sendBtn.scriptWithMethodToInvoke = this;
        // The button finds its handler by this name, so renaming OnClickEnter breaks sending.
        sendBtn.methodToInvoke = "OnClickEnter";
    }
    private void OnDestroy()
    {
        StoredData.Instance().StoreKeyValue(Consts.Store_GuildChat, inputText.Text);
        ReleaseObjs();
    }
    private void ReleaseObjs()
    {
        if (scrollList == null) return;
        // Gives the pooled row objects back to the pool instead of leaving them under this object.
        PoolManager.Instance().ClearScrollList(scrollList);
    }
    public override void ShowContent()
    {
        base.ShowContent();
        // ShowContent can run before Start has cached these references, so they are looked up
        // again here.
        if ((spriteLink == null) || (scrollList == null))
        {
            spriteLink = gameObject.GetComponent<SpriteLink>();
            scrollList = spriteLink.GetScroll("guildList");
        }
        // The list is filled from history only on the first show; later messages reach it through
        // PushChat.
        if (!sign)
        {
            ArrayList allGuildChatMsg = NtfManager.Instance().AllGuildChat;
            // Starts the window at the newest eight entries: with 20 entries it starts at 12 and
            // shows 12 to 19, and with 3 entries the start is clamped to 0 and shows 0 to 2.
            nowFirstItem = allGuildChatMsg.Count - 8;
            nowFirstItem = nowFirstItem < 0 ? 0 : nowFirstItem;
            for (int i = nowFirstItem; i < allGuildChatMsg.Count && i < nowFirstItem + 8; i++)
            {
                GuildChatNtf ntf = (GuildChatNtf)allGuildChatMsg[i];
                InsertNewInfo(ntf.msg, ntf.isSelf, false);
            }
            scrollList.ScrollToItem(scrollList.Count - 1, 0.5f);
        }
        sign = true;
        MessagePanel.Instance().OnClickGuildChat();
    }

    public override void HideContent()
    {
        base.HideContent();
    }
    private void OnScrollPositionChange(IUIObject sender)
    {
        UIScrollList list = (sender as UIScrollList);
        OnScrollPosition(list.ScrollPosition);
    }
    private void OnScrollPosition(float pos)
    {
        bool isAdd = false;
        bool isInsertBegin = false;
        ArrayList datas = new ArrayList();
        ArrayList allGuildChatMsg = null;
        // A position above 1 means the list was dragged past its bottom. The window then moves one
        // entry toward newer messages, but only if there is one: with nowFirstItem 10 and 20
        // entries, entry 18 is added and nowFirstItem becomes 11.
        if (pos > 1f)
        {
            allGuildChatMsg = NtfManager.Instance().AllGuildChat;
            if (nowFirstItem + 8 < allGuildChatMsg.Count)
            {
                isAdd = true;
                int i = 0;
                for (i = nowFirstItem + 8; i < nowFirstItem + 1 + 8 && i < allGuildChatMsg.Count; i++)
                {
                    datas.Add(allGuildChatMsg[i]);
                }
                nowFirstItem += datas.Count;
                isInsertBegin = false;
            }
        }
        else if (pos < -0.15f && nowFirstItem > 0)
        {
            allGuildChatMsg = NtfManager.Instance().AllGuildChat;
            isAdd = true;
            int i = 0;
            int idx = Mathf.Clamp((nowFirstItem - 1), 0, allGuildChatMsg.Count);
            for (i = idx; i < nowFirstItem && i < allGuildChatMsg.Count; i++)
            {
                datas.Add(allGuildChatMsg[i]);
            }
            nowFirstItem = idx;
            isInsertBegin = true;
        }
        if (isAdd)
        {
            // Removes one row per added entry from the opposite end before inserting, so the list
            // stays at eight rows.
            for (int i = 0; i < datas.Count; i++)
            {
                if (isInsertBegin)
                {
                    RemoveMessage(scrollList.Count - 1);
                }
                else
                {
                    RemoveMessage(0);
                }
            }
            foreach (GuildChatNtf item in datas)
            {
                InsertNewInfo(item.msg, item.isSelf, isInsertBegin);
            }
        }
    }
    private void InsertNewInfo(ChatMsg msg, bool isSelf, bool begin)
    {
        // Uses Unity's object truth test, so nothing is built once the list object has been
        // destroyed.
        if (scrollList)
        {
            GameObject gObj = null;
            gObj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_16ChatList_Guild);
            gObj.transform.parent = transform;
            SpriteLink link = gObj.GetComponent<SpriteLink>();
            SpriteText st = link.GetSpriteText("time");
            st.Text = "" + Utility.UTCToTimeString((int)msg.dwSendTime, Consts.DATE_SECOND);
            st = link.GetSpriteText("info");
            LanguageManager.Instance().SetSpriteText(st, Utility.BytesToString(msg.szMsg
                 ));
            UIButton button = link.GetButton("iconBtn");
            PackedSprite bg = link.GetPackedSprite("bg");
            // The player's own messages are tinted with a different background from other players'
            // messages.
            if (msg.stBaseInfo.dwRoleId == Hero.Instance().RoleId)
            {
                bg.Color = Consts.CONDITION_RED;
            }
            else
            {
                bg.Color = Consts.WORLD_CHAT_ORIGINAL_WHITE;
            }
            EZValueChangedDelegate eventHandle = new EZValueChangedDelegate(OnClickView);
            // OnClickView reads this role id back to know whose profile to open.
            button.Data = msg.stBaseInfo.dwRoleId;
            button.SetValueChangedDelegate(eventHandle);
            PlayerBaseInfoRecvDelegate handle = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
            GuildChatScrollListParam param = new GuildChatScrollListParam();
            param.msg = msg;
            param.showObj = gObj;
            // The name, level, guild and icon fill in later in OnPlayerBaseInfoRecv, possibly
            // after the row has already been inserted.
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(msg.stBaseInfo.dwRoleId, handle, param);
            if (begin)
            {
                scrollList.InsertItem(gObj.GetComponent<UIListItemContainer>(), 0);
            }
            else
            {
                scrollList.InsertItem(gObj.GetComponent<UIListItemContainer>(), scrollList.Count);
            }
        }
    }
    private void RemoveMessage(Int32 index)
    {
        PoolManager.Instance().RemoveItemFromScrollList(scrollList, index);
    }

    public void PushChat(ChatMsg msg, bool isSelf, bool isFirstTimeReachMax)
    {
        // Drops a message carrying the hero's own role id unless it is flagged as self.
        if (msg.stBaseInfo.dwRoleId == Hero.Instance().RoleId && !isSelf)
            return;
        ArrayList allGuildInfo = NtfManager.Instance().AllGuildChat;
        // If the window starts more than one entry before the tail, its rows are left untouched,
        // though its start index still follows any entry dropped at the cap. For
        // example, with 20 entries the window must start at 11 or later to update.
        if (nowFirstItem < (allGuildInfo.Count - 8 - 1))
        {
            if (!isFirstTimeReachMax && allGuildInfo.Count >= NtfManager.MAX_SAVE_GUILD_CHAT && nowFirstItem > 0)
                --nowFirstItem;
            return;
        }
        // When a new entry arrives at the history cap, the window start moves down by one (not
        // below 0), because the entry it pointed at has shifted one index down.
        if (!isFirstTimeReachMax && allGuildInfo.Count >= NtfManager.MAX_SAVE_GUILD_CHAT)
        {
            --nowFirstItem;
            if (nowFirstItem < 0)
                nowFirstItem = 0;
        }
        // While the history still fits in the first window, the new last entry is simply appended.
        // Otherwise the window is paged forward: with 9 entries and nowFirstItem 0, entry 8 is
        // added, row 0 is dropped, and nowFirstItem becomes 1.
        if (nowFirstItem == 0 && allGuildInfo.Count <= 8)
        {
            GuildChatNtf gcNft = (GuildChatNtf)allGuildInfo[allGuildInfo.Count - 1];
            InsertNewInfo(gcNft.msg, gcNft.isSelf, false);
        }
        else
        {
            OnScrollPosition(1.1f);
        }
        scrollList.ScrollToItem(scrollList.Count - 1, 0.5f);
    }

    private void OnPlayerBaseInfoRecv(SPlayerBaseInfo info, System.Object data)
    {
        if (data != null)
        {
            GuildChatScrollListParam param = (data as GuildChatScrollListParam);
            GameObject showObj = param.showObj;
            // The row object may be gone by the time the lookup answers, and then nothing is
            // filled.
            if (showObj == null)
            {
                return;
            }
            SpriteText tSt;
            SpriteLink link = showObj.GetComponent<SpriteLink>();

            tSt = link.GetSpriteText("name");
            LanguageManager.Instance().SetSpriteText(
                 tSt, Utility.BytesToString(info.stInfo.szName));
            tSt = link.GetSpriteText("level");
            tSt.Text = "" + info.stInfo.wLevel;
            // The guild label needs a second lookup only when the sender has a real guild id;
            // otherwise it shows the no-guild string.
            if (info.stInfo.dwGuildId != Consts.INVALID_GUILDID &&
                 info.stInfo.dwGuildId != 0)
            {
                GuildBaseInfoRecvDelegate gHandle = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);
                GuildBaseInfoMgr.Instance().GetGuildBaseInfo(info.stInfo.dwGuildId, info.stInfo.dwRoleId, gHandle, link);
            }
            else
            {
                tSt = link.GetSpriteText("guildName");
                LanguageManager.Instance().SetSpriteTextWithStringId(tSt, "static.noGuild");
            }

            PackedSprite ps = link.GetPackedSprite("headIcon");
            // The head sprite is switched on for the frame and material calls if it is inactive,
            // and put back to its earlier state afterwards.
            Boolean wasActive = ps.gameObject.active;
            if (!wasActive)
            {
                ps.gameObject.SetActiveRecursively(true);
            }
            ps.PlayAnim(0);
            ps.PauseAnim();
            // Shows a default avatar frame chosen by gender and race until the player's own image
            // material loads.
            ps.SetCurFrame(Consts.GetRoleAvatar(info.stInfo.byGender, info.stInfo.byRace));
            MaterialLoadedDelegate mHandle = new MaterialLoadedDelegate(OnHeadIconLoaded);
            ImageManager.Instance().GetMaterial(
                 Utility.BytesToString(info.stInfo.szImage), mHandle, ps);
            if (!wasActive)
            {
                ps.gameObject.SetActiveRecursively(false);
            }
        }
    }
    private void OnGuildBaseInfoRecv(SGuildDisplayInfo guildInfo, System.Object obj)
    {
        if (obj != null)
        {
            SpriteLink link = (obj as SpriteLink);
            SpriteText tSt = link.GetSpriteText("guildName");
            // Another guild's name is shown as text. For the hero's own guild, the sender's title
            // is shown instead: titles 0 to 2 index the position strings, and any higher title
            // falls back to entry 0.
            if (guildInfo.dwGuildId != Hero.Instance().GuildId)
            {
                LanguageManager.Instance().SetSpriteText(
                     tSt, Utility.BytesToString(guildInfo.szName));
            }
            else
            {
                string position = Consts.GuildPositionStringId[0];
                if (guildInfo.bySelfTitle <= 2)
                {
                    position = Consts.GuildPositionStringId[guildInfo.bySelfTitle];
                }
                LanguageManager.Instance().SetSpriteTextWithStringId(tSt, position);
            }
        }
    }
    private void OnHeadIconLoaded(Material material, System.Object obj)
    {
        if (obj == null)
        {
            return;
        }
        PackedSprite ps = obj as PackedSprite;
        if (null != ps)
        {
            ps.SetMaterial(material);
            // Spans the whole loaded texture instead of the atlas frame that was set earlier.
            ps.SetUVs(new Rect(0, 0, 1, 1));
        }
    }

    public void OnClickEnter()
    {
        // A guild id of 0 or INVALID_GUILDID means there is no guild, so the player gets a dialog
        // and nothing is sent.
        if (Hero.Instance().GuildId == 0 || Hero.Instance().GuildId == Consts.INVALID_GUILDID)
        {
            ModuleDialogManager.Instance().ShowModuleDialog("static.noGuild", "static.noGuildInfo",
                ENModuleDialogType.ModuleDlg_OK, null, null, null);
            return;
        }

        #region 过滤字符
        ArrayList allFilter = ConfigInstance.Instance().AllFilterItems;
        string msgString = inputText.Text;
        foreach (object item in allFilter)
        {
            string filterString = item.ToString();
            if (msgString.IndexOf(filterString) > -1)
            {
                // Each filter string is replaced wherever it occurs, so with filter "b" the text
                // "abcb" becomes "a**c**".
                msgString = msgString.Replace(filterString, "**");
            }
        }
        #endregion

        // The length limit is checked after filtering, so the replacements count toward the 1024
        // characters.
        if (msgString != string.Empty && msgString.Length <= 1024)
        {
            ChatMsg cMsg = new ChatMsg();
            cMsg.stBaseInfo = new PlayerDisBaseInfo();
            cMsg.stBaseInfo.dwRoleId = Hero.Instance().m_Info.dwRoleId;
            cMsg.dwSendTime = (UInt32)Utility.GetNowUTC();
            cMsg.stBaseInfo.szName = Hero.Instance().m_Info.szName;
            cMsg.szMsg = Utility.StringToBytes(msgString);
            // The message is added to the local history as the player's own before it is sent to
            // the server.
            NtfManager.Instance().AddGuildChat(cMsg, true);
            PacketBuilder pBuilder = new PacketBuilder();
            GMNetManager.Instance().SendData(
                 pBuilder.CGChatSend(3, Hero.Instance().GuildId, msgString),
                 pBuilder.GetPacket());
            inputText.Text = string.Empty;
        }
    }
    public void OnClickView(IUIObject sender)
    {
        UIButton button = (sender as UIButton);
        UInt32 playRoleId = (UInt32)button.Data;

        Utility.DebugStr("On thumbnail click, roleId: " + playRoleId);
        // Clicking the player's own icon does nothing.
        if (playRoleId == Hero.Instance().m_Info.dwRoleId)
        {
            return;
        }
        // The comparison panel is registered for this role id before the player-info request is
        // sent.
        GameObject tempObj = MoveManager.Instance().PushShowObj(
             button, OtherPlayerMgr.Instance().roleComparePrefab);
        if (tempObj != null)
        {
            OtherPlayerMgr.Instance().AddOtherPanel(playRoleId, tempObj);
        }
        else
        {
            Debug.LogError("What happened?");
            return;
        }

        PacketBuilder pBuilder = new PacketBuilder();
        GMNetManager.Instance().SendData(
             pBuilder.CGQueryPlayerInfoReq(playRoleId, 1),
             pBuilder.GetPacket());
    }
}
