/*
 * Shows guild war log entries from NewGuildWarLogSaveFile through a sliding window of at most
 * eight rows in the scroll list. ShowContent fills the window with the newest entries the first
 * time it runs. PushSingleLog stores each received log but rebuilds the window only when it was
 * at, or one row short of, the end. Pulling the list beyond its end or before its start shifts the
 * window by one entry, dropping a row at one end and adding one at the other. Each row's text is
 * completed asynchronously: player info gives the actor's name, and guild info gives the guild
 * name when the log has a guild.
 */
using UnityEngine;
using System.Collections;

public class GuildNewWarLog : IContainer
{
    private static IContainer instance;
    private SpriteLink spriteLink;
    private UIScrollList scrollList;

    /// <summary>
    /// Per-row state carried as user data through the player and guild lookups: the log, its row
    /// object, and the names gathered by role id.
    /// </summary>
    public class GuildNewWarLogScrollListParam
    {
        public GUILD_WAR_LOG_INFO warLog;
        public GameObject showObj;
        public Hashtable gotName = new Hashtable();
    }

    /// <summary>
    /// Becomes true after the first ShowContent and is never reset, so the initial window is built
    /// once; after that, PushSingleLog alone refreshes the list.
    /// </summary>
    private bool sign = false;

    /// <summary>
    /// Index in AllNewGuildWarLogList of the top visible row; the rows cover nowFirstItem up to
    /// nowFirstItem + 7.
    /// </summary>
    private int nowFirstItem = 0;

    void Awake()
    {
        instance = this;
    }

    public static IContainer Instance()
    {
        return instance;
    }

    // Use this for initialization
    void Start()
    {
        spriteLink = gameObject.GetComponent<SpriteLink>();
        scrollList = spriteLink.GetScroll("guildLogList");

        EZValueChangedDelegate del = new EZValueChangedDelegate(OnScrollPositionChange);
        // Scroll position changes drive the window shifts in OnScrollPositionChange.
        scrollList.SetScrollPositionDelegate(del);
    }

    void OnDestroy()
    {
        ReleaseObjs();
    }

    void ReleaseObjs()
    {
        if (scrollList == null)
            return;

        PoolManager.Instance().ClearScrollList(scrollList);
    }

    public override void ShowContent()
    {
        base.ShowContent();

        if (NewGuildWarLogSaveFile.Instance() != null)
            NewGuildWarLogSaveFile.Instance().Init();

        // The components are looked up again in case ShowContent runs before Start has assigned
        // them.
        if (spriteLink == null || scrollList == null)
        {
            spriteLink = gameObject.GetComponent<SpriteLink>();
            scrollList = spriteLink.GetScroll("guildLogList");
        }

        if (!sign)
        {
            ArrayList allNewGuildWarLogList = NewGuildWarLogSaveFile.Instance().AllNewGuildWarLogList;
            // Starts the window eight entries from the end, clamped at zero: with 20 logs it
            // covers indexes 12 to 19, and with 5 logs it covers indexes 0 to 4.
            nowFirstItem = allNewGuildWarLogList.Count - 8;
            nowFirstItem = nowFirstItem < 0 ? 0 : nowFirstItem;

            for (int i = nowFirstItem; i < allNewGuildWarLogList.Count && i < nowFirstItem + 8; ++i)
            {
                GUILD_WAR_LOG_INFO log = (GUILD_WAR_LOG_INFO)allNewGuildWarLogList[i];
                InsertNewLog(log, false);
            }

            // Scrolls to the newest row, at the bottom.
            scrollList.ScrollToItem(scrollList.Count - 1, 0.5f);
        }
        sign = true;
    }

    public override void HideContent()
    {
        base.HideContent();
    }

    public void OnRecvNewGuildWarLogAck(GC_GUILD_WAR_LOG_ACK Data)
    {
        int i = 0;

        for (i = 0; i < Data.dwLogCount; i++)
        {
            PushSingleLog(Data.stGuildWarLogs[i]);
        }
    }

    private void PushSingleLog(GUILD_WAR_LOG_INFO warLog)
    {
        // Every log is stored, even when the content has not been shown yet or the window is not
        // rebuilt.
        NewGuildWarLogSaveFile.Instance().PushLog(warLog);

        if (!sign)
            return;

        ArrayList allNewGuildWarLogList = NewGuildWarLogSaveFile.Instance().AllNewGuildWarLogList;

        // The window follows new logs only when it was at the end or one row behind. With 19 logs
        // and nowFirstItem 11, a push makes 20 logs; 11 is not below 11, so the window moves to
        // 12..19. A window scrolled back to 10 stays where it is.
        if (nowFirstItem < allNewGuildWarLogList.Count - 8 - 1)
            return;

        // All rows go back to the pool before the window is rebuilt from scratch.
        ReleaseObjs();

        nowFirstItem = allNewGuildWarLogList.Count - 8;
        nowFirstItem = nowFirstItem < 0 ? 0 : nowFirstItem;

        for (int i = nowFirstItem; i < allNewGuildWarLogList.Count && i < nowFirstItem + 8; ++i)
        {
            GUILD_WAR_LOG_INFO log = allNewGuildWarLogList[i] as GUILD_WAR_LOG_INFO;
            InsertNewLog(log, false);
        }

        scrollList.ScrollToItem(scrollList.Count - 1, 0.5f);
    }

    private void RemoveMessage(int index)
    {
        PoolManager.Instance().RemoveItemFromScrollList(scrollList, index);
    }

    private void InsertNewLog(GUILD_WAR_LOG_INFO warLog, bool begin)
    {
        if (scrollList)
        {
            GameObject newObj = null;
            // Rows come from the pool and are parented to this object before their texts are set.
            newObj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_62GuildNews);
            newObj.transform.parent = transform;

            SpriteLink spriteLink = newObj.GetComponent<SpriteLink>();
            SpriteText spriteText = spriteLink.GetSpriteText("time");
            spriteText.Text = "" + Utility.UTCToTimeString((int)(warLog.dwLogTime), Consts.DATE_SECOND);

            spriteText = spriteLink.GetSpriteText("info");
            // The info text stays empty until the role and possibly guild lookups return; log
            // types other than attack and bless never fill it.
            spriteText.Text = "";

            GuildNewWarLogScrollListParam param = new GuildNewWarLogScrollListParam();
            param.warLog = warLog;
            param.showObj = newObj;
            PackedSprite bg = spriteLink.GetPackedSprite("BGColor");
            // Logs of the player's own guild get the MY_GUILD background; all others get
            // OTHER_GUILD.
            if (param.warLog.dwGuildID == Hero.Instance().GuildId)
            {
                bg.Color = Consts.MY_GUILD;
            }
            else
            {
                bg.Color = Consts.OTHER_GUILD;
            }


            PlayerBaseInfoRecvDelegate del = null;

            //玩家是攻击方
            if (warLog.dwActionType == (uint)NEWGUILDWAR_TIMER_TYPE.GUILD_WAR_ATTACK_TIMER)
            {
                del = new PlayerBaseInfoRecvDelegate(OnRecvLogRoleInfo);
                OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(warLog.dwRoleID, del, param);
            }
            //玩家是祝福可
            else if (warLog.dwActionType == (uint)NEWGUILDWAR_TIMER_TYPE.GUILD_WAR_BLESS_TIMER)
            {
                del = new PlayerBaseInfoRecvDelegate(OnRecvLogRoleInfo);
                OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(warLog.dwRoleID, del, param);
            }

            // begin puts the row at the top, which is used when scrolling back to older entries;
            // otherwise the row is appended at the bottom.
            if (begin)
            {
                this.scrollList.InsertItem(newObj.GetComponent<UIListItemContainer>(), 0);
            }
            else
            {
                this.scrollList.InsertItem(newObj.GetComponent<UIListItemContainer>(), this.scrollList.Count);
            }
        }
    }

    void OnRecvLogRoleInfo(SPlayerBaseInfo info, object obj)
    {
        if (obj == null)
            return;

        GuildNewWarLogScrollListParam param = obj as GuildNewWarLogScrollListParam;

        if (null == param.showObj)
            return;

        SpriteLink spriteLink = param.showObj.GetComponent<SpriteLink>();
        SpriteText spriteText = spriteLink.GetSpriteText("info");

        //玩家是攻击方
        if (param.warLog.dwActionType == (uint)NEWGUILDWAR_TIMER_TYPE.GUILD_WAR_ATTACK_TIMER)
        {
            // The returned name is stored under its role id, so the Contains check below proceeds
            // only when that id matches the log's dwRoleID.
            param.gotName[info.stInfo.dwRoleId] = Utility.BytesToString(info.stInfo.szName);

            string guildStr = "";
            if (param.gotName.Contains(param.warLog.dwRoleID))
            {
                // A guild id of 0 or INVALID_GUILDID means no guild: the localized no-guild text
                // fills the second format argument and the text is set at once. Otherwise the
                // guild lookup finishes the text.
                if (param.warLog.dwGuildID == 0 || param.warLog.dwGuildID == Consts.INVALID_GUILDID)
                {
                    guildStr = LanguageManager.Instance().GetTextById("static.noGuild");

                    // Format arguments are the actor name, the guild text and the log's dwValue.
                    object[] param2 = { param.gotName[param.warLog.dwRoleID] as string, guildStr, param.warLog.dwValue };

                    LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "static.newGuildWar.attackLogInfo", param2);
                }
                else
                {
                    GuildBaseInfoRecvDelegate del = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);

                    GuildBaseInfoMgr.Instance().GetGuildBaseInfo(param.warLog.dwGuildID, param.warLog.dwRoleID, del, param);
                }
            }
        }
        //玩家是祝福可
        else if (param.warLog.dwActionType == (uint)NEWGUILDWAR_TIMER_TYPE.GUILD_WAR_BLESS_TIMER)
        {
            // Same steps as the attack branch, but formatted with blessLogText.
            param.gotName[info.stInfo.dwRoleId] = Utility.BytesToString(info.stInfo.szName);

            string guildStr = "";
            if (param.gotName.Contains(param.warLog.dwRoleID))
            {
                if (param.warLog.dwGuildID == 0 || param.warLog.dwGuildID == Consts.INVALID_GUILDID)
                {
                    guildStr = LanguageManager.Instance().GetTextById("static.noGuild");

                    object[] param2 = { param.gotName[param.warLog.dwRoleID] as string, guildStr, param.warLog.dwValue };

                    LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "static.newGuildWar.blessLogText", param2);
                }
                else
                {
                    GuildBaseInfoRecvDelegate del = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);
                    GuildBaseInfoMgr.Instance().GetGuildBaseInfo(param.warLog.dwGuildID, param.warLog.dwRoleID, del, param);
                }
            }
        }
    }

    /// <summary>
    /// Called back from the guild lookups in OnRecvLogRoleInfo after the name is already in
    /// gotName; it builds the same arguments, with the guild name in place of the no-guild text.
    /// </summary>
    void OnGuildBaseInfoRecv(SGuildDisplayInfo info, object data)
    {
        GuildNewWarLogScrollListParam param = data as GuildNewWarLogScrollListParam;

        if (param.showObj == null)
            return;

        SpriteLink spriteLink = param.showObj.GetComponent<SpriteLink>();
        SpriteText spriteText = spriteLink.GetSpriteText("info");

        string guildName = Utility.BytesToString(info.szName);

        if (param.warLog.dwActionType == (uint)NEWGUILDWAR_TIMER_TYPE.GUILD_WAR_BLESS_TIMER)
        {
            object[] param2 = { param.gotName[param.warLog.dwRoleID] as string, guildName, param.warLog.dwValue };
            LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "static.newGuildWar.blessLogText", param2);
        }
        else if (param.warLog.dwActionType == (uint)NEWGUILDWAR_TIMER_TYPE.GUILD_WAR_ATTACK_TIMER)
        {
            object[] param2 = { param.gotName[param.warLog.dwRoleID] as string, guildName, param.warLog.dwValue };
            LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "static.newGuildWar.attackLogInfo", param2);
        }
    }

    private void OnScrollPositionChange(IUIObject sender)
    {
        UIScrollList scroll = sender as UIScrollList;
        bool moved = false;
        bool isPriorData = false;

        ArrayList adjList = new ArrayList();
        ArrayList allNewGuildWarLogList;

        // A position above 1 means the list was pulled beyond its end, and below -0.15 before its
        // start.
        if (scroll.ScrollPosition > 1)
        {
            allNewGuildWarLogList = NewGuildWarLogSaveFile.Instance().AllNewGuildWarLogList;

            if (nowFirstItem + 8 < allNewGuildWarLogList.Count)
            {
                moved = true;

                // The loop takes at most one entry, the one just after the window: with
                // nowFirstItem 5 and 20 logs it adds index 13 and moves nowFirstItem to 6.
                for (int i = nowFirstItem + 8; i < nowFirstItem + 1 + 8 && i < allNewGuildWarLogList.Count; ++i)
                {
                    adjList.Add(allNewGuildWarLogList[i]);
                }

                nowFirstItem += adjList.Count;
                isPriorData = false;
            }
        }
        else if (scroll.ScrollPosition < -0.15f)
        {
            if (nowFirstItem > 0)
            {
                allNewGuildWarLogList = NewGuildWarLogSaveFile.Instance().AllNewGuildWarLogList;
                moved = true;

                // Takes the one entry just before the window: with nowFirstItem 6 it adds index 5
                // and sets nowFirstItem to 5.
                int final = Mathf.Clamp(nowFirstItem - 1, 0, allNewGuildWarLogList.Count);

                for (int i = final; i < nowFirstItem && i < allNewGuildWarLogList.Count; ++i)
                {
                    adjList.Add(allNewGuildWarLogList[i]);
                }

                nowFirstItem = final;
                isPriorData = true;
            }
        }

        if (moved)
        {
            // Removes as many rows as are added, from the opposite end, so the window keeps eight
            // rows. The bottom row is dropped when older entries are added at the top, and the top
            // row otherwise.
            for (int i = 0; i < adjList.Count; ++i)
            {
                if (isPriorData)
                {
                    RemoveMessage(scrollList.Count - 1);
                }
                else
                {
                    RemoveMessage(0);
                }
            }

            foreach (GUILD_WAR_LOG_INFO log in adjList)
                InsertNewLog(log, isPriorData);
        }
    }
}
