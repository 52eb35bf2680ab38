/*
 * Drives the mineral-war place list panel. It asks the server for the list of snatch places and
 * builds one scrolling row per place on the first reply. Later replies and per-action acks update
 * those rows in place. Player, guild and image details arrive through asynchronous callbacks that
 * carry the placeId or icon as context, so every row lookup goes through m_SnatchPosInfo. Update
 * runs a one-second tick that advances occupancy timers, counts the event time down and adds to
 * the hero's award, plus a separate five-second tick that re-requests the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Awake publishes this component as the static instance, and the public handlers take the server
/// ack structures directly.
/// </summary>
public class GuildMineralWarContainer : IContainer
{
    /// <summary>
    /// Per-place timer entry kept in occupyTimeHashtable; Update adds one to occupyTime on each
    /// tick and writes the result to occupyTimeText.
    /// </summary>
    public class OccupyTimeContent
    {
        public uint occupyTime;
        public uint placeId;
        public SpriteText occupyTimeText;
    }

    /// <summary>
    /// Row object of one place plus the role id that currently holds it, where
    /// Consts.INVALID_ROLEID means the place is empty.
    /// </summary>
    public class OccupyInfo
    {
        public GameObject go;
        public uint roleId;
    }

    /// <summary>
    /// Handed to the log controller in Start as its minimum time.
    /// </summary>
    private const float GUILD_LOG_MIN_TIME = 2f;
    private const float CHECK_TIME = 1f;     // check time 1 second.
    private const float RECHECK_LIST_TIME = 5f; //check list 5 seconds
    private static GuildMineralWarContainer    instance = null;

    SpriteLink spriteLink;
    UIScrollList2D scrollList;

    SpriteText isOpenText;
    bool isOpen;
    SpriteText leftTimeText;
    uint leftTime;
    bool isSelfOccupying;
    SpriteText getWoodStateText;
    SpriteText curAwardText;
    uint curAward;
    /// <summary>
    /// Sent as the type field of every list, click, leave and PK request, so all requests here
    /// target the same place type.
    /// </summary>
    private uint robType = (uint)ECDataType.CDT_SNATCH_PLACE;

    LogController guildLogController = new LogController();
    GameObject helpObj = null;

    /// <summary>
    /// Maps placeId to OccupyTimeContent and holds entries only for occupied places; an entry is
    /// removed whenever its place turns empty or changes hands, and re-added for the new holder.
    /// </summary>
    Hashtable occupyTimeHashtable = new Hashtable();
    private Hashtable m_SnatchGO = new Hashtable();
    /// <summary>
    /// Maps placeId to OccupyInfo; filled only on the first list reply and reused afterwards, so
    /// rows are never recreated.
    /// </summary>
    private Hashtable m_SnatchPosInfo = new Hashtable();
    /// <summary>
    /// Seconds accumulated toward the next one-second tick.
    /// </summary>
    float m_fElapse;
    /// <summary>
    /// Seconds accumulated toward the next five-second list re-request.
    /// </summary>
    float m_elapseRecheck;
    uint leftSeconds;
    /// <summary>
    /// False until the first list reply has created the rows; it decides between creating rows and
    /// reusing them.
    /// </summary>
    bool listGot = false;
    /// <summary>
    /// Amount added to CurAward on each one-second tick while the hero holds a place.
    /// </summary>
    uint awardPerSec;
    

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Returns the most recently awakened container, or null before any Awake.
    /// </summary>
    public static GuildMineralWarContainer Instance()
    {
        return instance;
    }

    /// <summary>
    /// Setting it also swaps the label: open shows the close-time text and closed shows the
    /// open-time text. The label is skipped before Start binds it.
    /// </summary>
    private bool IsOpen
    {
        get
        {
            return isOpen;
        }
        set
        {
            isOpen = value;
            if (null == isOpenText)
                return;

            if (isOpen)
                LanguageManager.Instance().SetSpriteTextWithStringId( isOpenText, "static.woodWar.closeTime" ); 
            else
                LanguageManager.Instance().SetSpriteTextWithStringId( isOpenText, "static.woodWar.openTime" ); 
        }
    }

    /// <summary>
    /// Countdown of the event in seconds, decremented by Update.
    /// </summary>
    private uint LeftTime
    {
        get
        {
            return leftTime;
        }
        set
        {
            uint oldTime = leftTime;
            leftTime = value;
            if (null == leftTimeText)
                return;
            // we show leftime's current time for 1 sec, it will get 0 after 1sec,
            // then we will send listreq to get new time
            if (oldTime > 0) 
            {
                // The label refreshes only when the previous value was nonzero, so a reply of 0
                // while already at 0 leaves it unchanged.
                leftTimeText.Text = Utility.IntToTime((int)leftTime);
            }

            // Example: Update decrements 1 to 0, oldTime is 1, so a fresh list request goes out to
            // learn the next period's time.
            if (oldTime > 0 && leftTime == 0)
            {
                SendListReq();
            }
        }
    }

    /// <summary>
    /// The setter shows the got-wood state and reveals the award text by scaling it to one, or
    /// shows the not-robbing state and hides the award by scaling it to zero.
    /// </summary>
    private bool IsSelfOccupying
    {
        get { return isSelfOccupying;  }
        set
        {
            isSelfOccupying = value;
            if (null != getWoodStateText)
            {
                if (isSelfOccupying)
                {
                    LanguageManager.Instance().SetSpriteTextWithStringId( getWoodStateText, "static.woodWar.gotWood" ); 
                    if (null != curAwardText)
                        curAwardText.transform.localScale = Vector3.one;

                }
                else
                {
                    LanguageManager.Instance().SetSpriteTextWithStringId( getWoodStateText, "static.woodWar.notRob" ); 
                    if (null != curAwardText)
                        curAwardText.transform.localScale = Vector3.zero;
                }
            }
        }
    }

    /// <summary>
    /// The setter writes the value as a decimal string, so 120 shows "120".
    /// </summary>
    private uint CurAward
    {
        get
        {
            return curAward;
        }
        set
        {
            curAward = value;
            if (null != curAwardText)
            {
                curAwardText.Text = string.Empty + curAward;
            }
        }
    }

    /// <summary>
    /// Binds the panel controls by name through SpriteLink, wires the close and help buttons, and
    /// resets the time and award labels. It then hands the two log lines to the log controller and
    /// sends the first list request, whose reply builds the rows.
    /// </summary>
    void Start()
    {
        spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;

        UIButton closeBtn = spriteLink.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(closeBtn);

        UIButton helpBtn = spriteLink.GetButton("helpBtn");
        helpBtn.scriptWithMethodToInvoke = this;
        helpBtn.methodToInvoke = "OnClickHelp";

        // Initialize
        leftTimeText = spriteLink.GetSpriteText("leftTime");
        leftTimeText.Text = Utility.IntToTime(0);

        curAwardText = spriteLink.GetSpriteText("woodGot");
        curAwardText.Text = "0";

        getWoodStateText = spriteLink.GetSpriteText("getWoodState");
        isOpenText = spriteLink.GetSpriteText("openOrCloseText");

        // The cast yields null if the scroll is not a UIScrollList2D; the first list reply parents
        // its rows under this list.
        scrollList = spriteLink.GetScroll("woodList") as UIScrollList2D;

        SpriteText log;
        ArrayList list = new ArrayList();
        log = spriteLink.GetSpriteText("log1");
        log.Text = string.Empty;
        list.Add(log);
        log = spriteLink.GetSpriteText("log2");
        log.Text = string.Empty;
        list.Add(log);
        // Both log lines are cleared before being handed over, in the order log1 then log2.
        guildLogController.Init(list, GUILD_LOG_MIN_TIME);

        SendListReq();
    }
    /// <summary>
    /// Requests the full place list for the hero and robType; OnRecvOccupySlotList handles the
    /// reply.
    /// </summary>
    void SendListReq()
    {
         //Fetch the record
         PacketBuilder builder = new PacketBuilder();
         GMNetManager.Instance().SendData(builder.CGSnatchPlaceListReq(Hero.Instance().RoleId, robType), builder.GetPacket());
    }


    /// <summary>
    /// Creates the help popup once; later clicks return early while helpObj is set, and the intro
    /// text is filled from the help string id.
    /// </summary>
    public void OnClickHelp()
    {
        if (helpObj != null)
            return;

        if (helpObj == null)
        {
            helpObj = Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_53TextHelp)) as GameObject;
            helpObj.transform.position = new Vector3(0.0f, 0.0f, -920f);
        }

        SpriteLink sl = helpObj.GetComponent<SpriteLink>();

        SpriteText label = sl.GetSpriteText("intro");
        LanguageManager.Instance().SetSpriteTextWithStringId(label, "static.woodWar.helpInfo");
    }

    /// <summary>
    /// Applies one full list reply. Event state, remaining time, award rate and current award are
    /// set first, then each place row in order, created on the first reply and updated on later
    /// ones.
    /// </summary>
    public void OnRecvOccupySlotList(GC_SNATCH_PLACE_LIST_ACK Data)
    {
        IsOpen = (Data.byOpen == 0 ? false : true);
        LeftTime = Data.dwLeftSeconds;
        awardPerSec = Data.dwAwardPerSec;
        CurAward = Data.dwCurAward;

        // Cleared here and set again by the loop if the hero is found; the property also switches
        // the state label and the award text.
        IsSelfOccupying = false;
        // clear the hashtable before refill data
        occupyTimeHashtable.Clear();
        // wCount gives how many entries of stPlaces are read.
        for (int i = 0; i < Data.wCount; ++i)
        {
            GameObject go = null;
            SpriteLink sl = null;
            uint placeId = Data.stPlaces[i].dwPlaceId;
            // On repeat replies the row comes from m_SnatchPosInfo, and its stored role id is
            // overwritten with the new holder.
            if (listGot)
            {
                if (m_SnatchPosInfo.Contains(placeId) )
                {
                    // A place that was empty and is still empty is skipped, so its row keeps the
                    // state OnSnatchPlaceTurnEmpty gave it.
                    if (Data.stPlaces[i].dwRoleId == Consts.INVALID_ROLEID
                     && Data.stPlaces[i].dwRoleId == (m_SnatchPosInfo[placeId] as OccupyInfo).roleId)
                        continue;

                    (m_SnatchPosInfo[placeId] as OccupyInfo).roleId = Data.stPlaces[i].dwRoleId;

                    go = (m_SnatchPosInfo[placeId] as OccupyInfo).go;
                    sl = go.GetComponent<SpriteLink>();
                }
            }
            else // first time: need add 
            {
                // Each row is a prefab instance parented under the scroll list and added to it.
                // Its protect period is hidden and its tip text shows awardPerSec, which was set
                // above from this reply.
                go = Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_66ExpRob)) as GameObject;
                go.transform.parent = scrollList.transform;
                scrollList.AddItem(go);
                sl = go.GetComponent<SpriteLink>();

                SpriteText state = sl.GetSpriteText("buffType");
                SpriteText period = sl.GetSpriteText("protectPeriod");

                period.transform.localScale = Vector3.zero;
                LanguageManager.Instance().SetSpriteTextWithStringId( state, "static.woodWar.tip" ,   new object[] {awardPerSec }); 

                OccupyInfo info = new OccupyInfo();
                info.go = go;
                info.roleId = Data.stPlaces[i].dwRoleId;
                m_SnatchPosInfo[Data.stPlaces[i].dwPlaceId] = info;
            }

            // For an occupied place the player panel is shown, the rob panel hidden, the timer
            // entry started and the holder's details requested. placeId rides along as context so
            // OnPlayerBaseInfoRecv can find the row.
            if (Data.stPlaces[i].dwRoleId != Consts.INVALID_ROLEID)
            {
                Transform playerInfoTransform = sl.GetTransform("playerInfo");
                Transform robInfoTransform = sl.GetTransform("robInfo");
                playerInfoTransform.localScale = Vector3.one;
                robInfoTransform.localScale = Vector3.zero;

                SpriteText time = sl.GetSpriteText("timeTable");
                time.Text = Utility.IntToTime((int)Data.stPlaces[i].dwLeftSeconds);
                OccupyTimeContent content = new OccupyTimeContent();
                content.occupyTime = Data.stPlaces[i].dwLeftSeconds;
                content.placeId = placeId;
                content.occupyTimeText = time;
                // Add is used after the Clear above, so each placeId is expected once per reply; a
                // repeated id would throw.
                occupyTimeHashtable.Add(content.placeId, content);

                PlayerBaseInfoRecvDelegate eh = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
                OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.stPlaces[i].dwRoleId, eh, placeId);
                // Only here can IsSelfOccupying turn true again after being cleared above.
                if (Data.stPlaces[i].dwRoleId == Hero.Instance().RoleId)
                {
                    IsSelfOccupying = true;
                }
            }
            else
            {
               // An empty place is reset to its occupy-empty state.
               OnSnatchPlaceTurnEmpty( placeId );
            }
        }

        // The scroll to the first item happens only once, right after the rows first exist.
        if (!listGot)
        {
            scrollList.ScrollToItem(0, 0.5f);
            listGot = true;
        }
    }
    /// <summary>
    /// Fills a row once the holder's base info arrives: name, level, avatar, head image, the action
    /// button and the guild name.
    /// </summary>
    void OnPlayerBaseInfoRecv(SPlayerBaseInfo playerInfo, object data)
    {
        // data is the placeId passed when the request was made; an id with no row is logged and
        // dropped.
        uint placeId = (uint)data;
        if (!m_SnatchPosInfo.Contains(placeId))
        {
            Debug.LogError("Snatch info not found: " + placeId);
            return;
        }

        OccupyInfo info = m_SnatchPosInfo[placeId] as OccupyInfo;
        GameObject go = info.go;
        SpriteLink sl = go.GetComponent<SpriteLink>();
        // information of currently oppying
        PackedSprite bg = sl.GetPackedSprite("BG");
        
        
        // Player Name Text
        SpriteText name = sl.GetSpriteText("playerName");
        LanguageManager.Instance().SetSpriteText(name, Utility.BytesToString(playerInfo.stInfo.szName));

        // Player Level Text
        SpriteText level = sl.GetSpriteText("playerLevel");
        level.Text = string.Empty + playerInfo.stInfo.wLevel;
        
        // Player Icon
        PackedSprite headIcon = sl.GetPackedSprite("playerIcon");
        headIcon.gameObject.transform.localScale = Vector3.one;
        // The head icon is switched on briefly if inactive so its animation frame can be set, then
        // returned to inactive.
        bool active = headIcon.gameObject.active;
        if (!active)
        {
            headIcon.gameObject.SetActiveRecursively(true);
        }
        headIcon.PlayAnim(0);
        headIcon.PauseAnim();
        // The frame index comes from the holder's gender and race.
        headIcon.SetCurFrame((int)Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));

        MaterialLoadedDelegate hh = new MaterialLoadedDelegate(OnHeadIconLoaded);
        // The head image loads asynchronously; headIcon is passed as context so OnHeadIconLoaded
        // can apply the material.
        ImageManager.Instance().GetMaterial(Utility.BytesToString(playerInfo.stInfo.szImage), hh, headIcon);
        if (!active)
        {
            headIcon.gameObject.SetActiveRecursively(false);
        }
        // handle btn of occupy
        UIButton handleBtn = sl.GetButton("handleBtn");
        SpriteText handleBtnText = sl.GetSpriteText("btnName");
        SpriteText guildName = sl.GetSpriteText("guildName");
        EZValueChangedDelegate del = null;
        // The hero's own place gets a stand-up button and the self colors, and any other holder
        // gets an occupy button that starts a PK. Both store placeId in the button Data for the
        // click handler.
        if (playerInfo.stInfo.dwRoleId == Hero.Instance().RoleId)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(handleBtnText, "exp.standUp");
            del = new EZValueChangedDelegate(OnClickStandUp);
            handleBtn.SetValueChangedDelegate(del);
            handleBtn.Data = placeId;

            // name should be color enhanced for me
            name.Color = Consts.SELF_NAME_SNATCH_PLACE;
            bg.Color = Consts.SELF_SNATCH_PLACE;
        }
        else
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(handleBtnText, "exp.occupy");
            del = new EZValueChangedDelegate(OnClickOccupyPK);
            handleBtn.SetValueChangedDelegate(del);
            handleBtn.Data = placeId;
            name.Color = Consts.OTHER_NAME_SNATCH_PLACE;
            bg.Color = Consts.OTHER_SNATCH_PLACE;

            
        }
        // handle view btn of occupy
        UIButton viewBtn = sl.GetButton("iconBtn");
        // The view button carries the holder's role id, which OnClickView reads.
        del = new EZValueChangedDelegate(OnClickView);
        viewBtn.SetValueChangedDelegate(del);
        viewBtn.Data = playerInfo.stInfo.dwRoleId;

        // Guild ids of 0 and INVALID_GUILDID both count as no guild.
        if (playerInfo.stInfo.dwGuildId != 0 && playerInfo.stInfo.dwGuildId != Consts.INVALID_GUILDID)
        {
            GuildBaseInfoRecvDelegate cb = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(playerInfo.stInfo.dwGuildId, playerInfo.stInfo.dwRoleId, cb, placeId);
        }
        else
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(guildName, "static.noGuild");
        }
    }

    /// <summary>
    /// Writes the guild name into the row found by placeId; missing rows are logged and null row
    /// objects ignored.
    /// </summary>
    void OnGuildBaseInfoRecv(SGuildDisplayInfo guildInfo, object data)
    {
        uint placeId = (uint)data;
        if (!m_SnatchPosInfo.Contains(placeId))
        {
            Debug.LogError("Snatch info not found: " + placeId);
            return;
        }

        OccupyInfo info = m_SnatchPosInfo[placeId] as OccupyInfo;
        GameObject go = info.go;
        if (go == null)
            return;

        SpriteLink sl = go.GetComponent<SpriteLink>();
        SpriteText guildName = sl.GetSpriteText("guildName");
        LanguageManager.Instance().SetSpriteText(guildName , Utility.BytesToString(guildInfo.szName));
    }

    /// <summary>
    /// Sends a leave request for the place stored in the button Data; OnSnatchPlaceLeaveAck handles
    /// the reply.
    /// </summary>
    void OnClickStandUp(IUIObject sender)
    {
        uint placeId = (uint)((IEZDragDrop)sender).Data;

        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGSnatchPlaceLeaveReq(Hero.Instance().RoleId, robType, placeId), builder.GetPacket());
    }

    /// <summary>
    /// Sends a click request on an empty place, with INVALID_ROLEID as the target role.
    /// </summary>
    void OnClickOccupyEmpty(IUIObject sender)
    {
        uint placeId = (uint)((IEZDragDrop)sender).Data;

        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGSnatchPlaceClickReq(Hero.Instance().RoleId, robType, placeId, Consts.INVALID_ROLEID), builder.GetPacket());
    }

    /// <summary>
    /// Sends a PK request against the role stored for this place; the hero's own place and unknown
    /// places are logged and nothing is sent.
    /// </summary>
    void OnClickOccupyPK(IUIObject sender)
    {
        uint placeId = (uint)((IEZDragDrop)sender).Data;

        if (m_SnatchPosInfo.Contains(placeId))
        {
            OccupyInfo info = m_SnatchPosInfo[placeId] as OccupyInfo;
            uint roleId = info.roleId;
            if (roleId == Hero.Instance().RoleId)
            {
                Debug.LogError("Fight yourself??? " + placeId);
                return;
            }

            //Fetch the record
            PacketBuilder builder = new PacketBuilder();
            GMNetManager.Instance().SendData(builder.CGSnatchPlacePKReq(Hero.Instance().RoleId, robType, placeId, roleId), builder.GetPacket());
        }
        else
        {
            Debug.LogError("snatch place not found??? " + placeId);
        }
    }

    /// <summary>
    /// Applies the reply to a click: the place's timer entry is replaced, the new holder stored and
    /// their details requested. Unknown places are ignored apart from the camera refresh.
    /// </summary>
    public void OnSnatchPlaceClickAck(GC_SNATCH_PLACE_CLICK_ACK Data)
    {
        uint placeId = Data.stPlaceInfo.dwPlaceId;
        if (m_SnatchPosInfo.Contains(placeId))
        {
            if (occupyTimeHashtable.Contains(placeId))
            {
                occupyTimeHashtable.Remove(placeId);
            }

            OccupyInfo info = m_SnatchPosInfo[placeId] as OccupyInfo;
            info.roleId = Data.stPlaceInfo.dwRoleId;

            GameObject go = info.go;
            SpriteLink sl = go.GetComponent<SpriteLink>();
            SpriteText time = sl.GetSpriteText("timeTable");
            time.Text = Utility.IntToTime((int)Data.stPlaceInfo.dwLeftSeconds);
            
            OccupyTimeContent content = new OccupyTimeContent();
            content.occupyTime = Data.stPlaceInfo.dwLeftSeconds;
            content.placeId = placeId;
            content.occupyTimeText = time;
            // Indexer assignment after the Remove, so the new entry replaces any old one.
            occupyTimeHashtable[content.placeId] = content;

            PlayerBaseInfoRecvDelegate eh = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.stPlaceInfo.dwRoleId, eh, placeId);

            if (Data.stPlaceInfo.dwRoleId == Hero.Instance().RoleId)
            {
                IsSelfOccupying = true;
            }
        }

        // The Unity null check skips the refresh if the scroll list is destroyed or unset.
        if (scrollList)
        {
            scrollList.UpdateCamera();
        }

    }

    /// <summary>
    /// Applies a PK result; the row is switched to the player panel and given a fresh timer entry
    /// whatever the error code.
    /// </summary>
    public void OnSnatchPlacePKAck(GC_SNATCH_PLACE_PK_ACK Data)
    {
        uint placeId = Data.stPlaceInfo.dwPlaceId;
        if (occupyTimeHashtable.Contains(placeId))
        {
            occupyTimeHashtable.Remove(placeId);
        }

        OccupyInfo info = m_SnatchPosInfo[placeId] as OccupyInfo;
        // The previous holder is read before being overwritten, because the battle result is shown
        // against them.
        uint oriRoleId = info.roleId;
        info.roleId = Data.stPlaceInfo.dwRoleId;

        GameObject go = info.go;
        SpriteLink sl = go.GetComponent<SpriteLink>();
        Transform playerInfoTransform = sl.GetTransform("playerInfo");
        Transform robInfoTransform = sl.GetTransform("robInfo");
        playerInfoTransform.localScale = Vector3.one;
        robInfoTransform.localScale = Vector3.zero;

        SpriteText time = sl.GetSpriteText("timeTable");
        time.Text = Utility.IntToTime((int)Data.stPlaceInfo.dwLeftSeconds);

        OccupyTimeContent content = new OccupyTimeContent();
        content.occupyTime = Data.stPlaceInfo.dwLeftSeconds;
        content.placeId = placeId;
        content.occupyTimeText = time;
        occupyTimeHashtable[content.placeId] = content;

        // With error code 0 the battle plays first, and OnFightAnimEnd refreshes the row after the
        // animation with placeId as context. Otherwise the holder's details are requested at once.
        if (Data.dwErrCode == 0)
        {
            BattleModule.BattleModuleFightEndDelegate dele = new BattleModule.BattleModuleFightEndDelegate(OnFightAnimEnd);        
            BattleModule.Instance().SetAnimEndDel(dele, placeId);
            BattleModule.Instance().OnBattleResult(oriRoleId, Data.byWin, Data, EN_FightType.Fight_ExpSnatch, 0);
        }
        else if (m_SnatchPosInfo.Contains(placeId))
        {
            PlayerBaseInfoRecvDelegate fe = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.stPlaceInfo.dwRoleId, fe, placeId);

            if (Data.stPlaceInfo.dwRoleId == Hero.Instance().RoleId)
            {
                IsSelfOccupying = false;
            }
        }
        
        if (scrollList)
        {
            scrollList.UpdateCamera();
        }
    }

    /// <summary>
    /// Requests details for the holder stored by OnSnatchPlacePKAck, and marks the hero as
    /// occupying if that holder is the hero.
    /// </summary>
    void OnFightAnimEnd(bool isWin, object obj)
    {
        uint placeId = (uint)obj;
        OccupyInfo info = m_SnatchPosInfo[placeId] as OccupyInfo;
        PlayerBaseInfoRecvDelegate f = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(info.roleId, f, placeId);

        if (info.roleId == Hero.Instance().RoleId)
        {
            IsSelfOccupying = true;
        }
    }

    /// <summary>
    /// Leaving clears the hero's occupying state first, then resets the row.
    /// </summary>
    public void OnSnatchPlaceLeaveAck(GC_SNATCH_PLACE_LEAVE_ACK Data)
    {
        IsSelfOccupying = false;
        OnSnatchPlaceTurnEmpty(Data.stPlaceInfo.dwPlaceId);
    }

    /// <summary>
    /// Puts a row in its empty state: timer entry removed, holder set to INVALID_ROLEID, player
    /// panel hidden and rob panel shown, background set to the other-player color. The button is
    /// relabeled and rewired to OnClickOccupyEmpty, and unknown places are ignored.
    /// </summary>
    void OnSnatchPlaceTurnEmpty(uint placeId)
    {

        if (m_SnatchPosInfo.Contains(placeId))
        {
            if (occupyTimeHashtable.Contains(placeId))
            {
                occupyTimeHashtable.Remove(placeId);
            }

            OccupyInfo info = m_SnatchPosInfo[placeId] as OccupyInfo;
            GameObject go = info.go;
            info.roleId = Consts.INVALID_ROLEID;

            SpriteLink sl = go.GetComponent<SpriteLink>();

            Transform playerInfoTransform = sl.GetTransform("playerInfo");
            Transform robInfoTransform = sl.GetTransform("robInfo");
            playerInfoTransform.localScale = Vector3.zero;
            robInfoTransform.localScale = Vector3.one;

            PackedSprite bg = sl.GetPackedSprite("BG");
            bg.Color = Consts.OTHER_SNATCH_PLACE;

            SpriteText handleBtnText = sl.GetSpriteText("btnName");
            LanguageManager.Instance().SetSpriteTextWithStringId(handleBtnText, "exp.occupy");
            UIButton handleBtn = sl.GetButton("handleBtn");
            EZValueChangedDelegate del = new EZValueChangedDelegate(OnClickOccupyEmpty);
            handleBtn.SetValueChangedDelegate(del);
            handleBtn.Data = placeId;
        }
    }
    /// <summary>
    /// Opens the compare panel for the clicked holder and queries their info. Clicks on the hero's
    /// own icon do nothing, and a failed panel push is logged and stops before the query.
    /// </summary>
    void OnClickView(IUIObject sender)
    {
        UIButton uibtn = sender as UIButton;
        uint roleId = (uint)uibtn.Data;
        Utility.DebugStr("On thumbnail click, roleId: " + roleId);
        if (roleId == Hero.Instance().m_Info.dwRoleId)
        {
            return;
        }

        GameObject thumbnailContainer = MoveManager.Instance().PushShowObj(uibtn, OtherPlayerMgr.Instance().roleComparePrefab);
        if (thumbnailContainer != null)
        {
            OtherPlayerMgr.Instance().AddOtherPanel(roleId, thumbnailContainer);
        }
        else
        {
            Debug.LogError("What happened?");
            return;
        }

        //Fetch the record
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGQueryPlayerInfoReq(roleId, (byte)EN_RoleMessageType.Type_Compare), builder.GetPacket());
    }

    /// <summary>
    /// Applies the loaded material to the head icon with UVs covering the whole texture, then
    /// refreshes the scroll camera; a null context is ignored.
    /// </summary>
    void OnHeadIconLoaded(Material material, object obj)
    {
        if (obj == null)
            return;

        PackedSprite headIcon = obj as PackedSprite;
        if (null != headIcon)
        {
            headIcon.SetMaterial(material);
            headIcon.SetUVs(new Rect(0, 0, 1, 1));
        }

        if (scrollList)
        {
            scrollList.UpdateCamera();
        }
    }

    /// <summary>
    /// Two independent timers accumulate frame time.
    /// </summary>
    void Update()
    {
        m_fElapse += Time.deltaTime;
        // At most one tick runs per frame, and subtracting CHECK_TIME keeps the remainder. A 2.5 s
        // frame ticks once and leaves 1.5, so the next frame ticks again.
        if (m_fElapse >= CHECK_TIME)
        {
            //update the occupyTime Table
            foreach (OccupyTimeContent content in occupyTimeHashtable.Values)
            {
                // update occupy time
                content.occupyTime ++ ;

                if (content.occupyTimeText != null)
                {
                    content.occupyTimeText.Text = Utility.IntToTime((int)content.occupyTime);
                }
            }

            // Guarded so the unsigned value never wraps below zero; the step down to 0 triggers a
            // list request through the setter.
            if (LeftTime > 0)
                --LeftTime;

            if (isSelfOccupying)
            {
                // Example: with awardPerSec 3 and CurAward 10, one tick gives 13.
                CurAward += awardPerSec * 1;
            }

            m_fElapse -= CHECK_TIME;
        }

        m_elapseRecheck += Time.deltaTime;
        // Re-requests the full list every five seconds, so rows are refreshed from the server even
        // without acks.
        if (m_elapseRecheck >= RECHECK_LIST_TIME)
        {
            //Fetch the record
            PacketBuilder builder = new PacketBuilder();
            GMNetManager.Instance().SendData(builder.CGSnatchPlaceListReq(Hero.Instance().RoleId, robType), builder.GetPacket());
            m_elapseRecheck -= RECHECK_LIST_TIME;
        }
    }
}
