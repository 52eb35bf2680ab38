/*
 * Runs a Unity panel listing the places of an experience-snatching activity. From each row the
 * player can take an empty place, challenge its occupant, or stand up from their own, while the
 * panel counts occupation time and the player's award. Start finds the controls and sends a list
 * request. The first list reply creates one row per place; later replies change only rows whose
 * occupant differs. Row details arrive through chained callbacks: player info, then head image and
 * guild name. Two Hashtables keyed by place id hold the shared state. Update reads them each
 * second to advance the counters and every five seconds to request the list again.
 */
using UnityEngine;
using System.Collections;

public class ExpPanel : MonoBehaviour {
    
    /// <summary>
    /// Seconds between counter ticks in Update. It is also the multiplier in the award step, cast
    /// to uint. With 1.0, each tick adds awardPerSec once; a value such as 1.5 would still add it
    /// only once, because the cast truncates to 1.
    /// </summary>
    const float CHECK_TIME = 1.0f;
    /// <summary>
    /// Seconds between automatic list requests sent from Update. Each reply goes through the same
    /// diffing path as any later list reply.
    /// </summary>
    const float RECHECK_LIST_TIME = 5.0f;
    
    /// <summary>
    /// Holds the most recently awoken panel. Instance() returns null until Awake has run.
    /// </summary>
    static ExpPanel instance;
    
    void Awake()
    {
        instance = this;
    }
    
    public static ExpPanel Instance()
    {
        return instance;
    }
    
    SpriteLink spriteLink;
    UIScrollList2D scrollList;
    
    SpriteText isOpenText;
    
    bool isOpen = false;
    /// <summary>
    /// Besides storing the flag, the setter relabels the open/close text and rebinds the handle
    /// button of every row already in m_SnatchPosInfo. If isOpenText is still null (before Start),
    /// it returns early and no row is touched. On the first list reply it runs before any rows
    /// exist, so the loop is empty and the buttons are set later by OnPlayerBaseInfoRecv or
    /// OnSnatchPlaceTurnEmpty.
    /// </summary>
    bool IsOpen
    {
        get
        {
            return isOpen;
        }
        set
        {
            isOpen = value;
            if (null == isOpenText)
            {
                return;
            }
            if (isOpen)
            {
                LanguageManager.Instance().SetSpriteTextWithStringId(isOpenText, "exp.closeTime");
            }
            else
            {
                LanguageManager.Instance().SetSpriteTextWithStringId(isOpenText, "exp.openTime");
            }
            
            // The handler is chosen by the row's stored occupant: none gives occupy-empty, the
            // hero gives stand-up, and anyone else gives a PK challenge. The place id goes into
            // the button's Data so the click handler can read it back as a uint.
            foreach (uint placeId in m_SnatchPosInfo.Keys)
            {
                OccupyInfo info = m_SnatchPosInfo[placeId] as OccupyInfo;
                GameObject go = info.go;
                SpriteLink spriteLink = go.GetComponent<SpriteLink>();
                UIButton handleBtn = spriteLink.GetButton("handleBtn");
                if (isOpen)
                {
                    handleBtn.controlIsEnabled = true;
                    handleBtn.Data = placeId;
                    SpriteText btnName = spriteLink.GetSpriteText("btnName");
                    if (info.roleId == Consts.INVALID_ROLEID)
                    {
                        handleBtn.SetValueChangedDelegate(new EZValueChangedDelegate(OnClickOccupyEmpty));
                        LanguageManager.Instance().SetSpriteTextWithStringId(btnName, "exp.occupy");
                    }
                    else if (info.roleId == Hero.Instance().RoleId)
                    {
                        handleBtn.SetValueChangedDelegate(new EZValueChangedDelegate(OnClickStandUp));
                        LanguageManager.Instance().SetSpriteTextWithStringId(btnName, "exp.standUp");
                    }
                    else
                    {
                        handleBtn.SetValueChangedDelegate(new EZValueChangedDelegate(OnClickOccupyPK));
                        LanguageManager.Instance().SetSpriteTextWithStringId(btnName, "exp.occupy");
                    }
                }
                else
                {
                    handleBtn.controlIsEnabled = false;
                }
            }
        }
    }
    
    SpriteText leftTimeText;
    uint leftTime = 0;
    
    /// <summary>
    /// The label is written only when the previous value was non-zero. For example, 0 -&gt; 120
    /// leaves the text set in Start, and the next tick 120 -&gt; 119 shows 119. A step from 1 to 0
    /// writes the final time and requests a fresh list so every row is reloaded.
    /// </summary>
    uint LeftTime
    {
        get
        {
            return leftTime;
        } 
        set
        {
            uint oldValue = leftTime; 
            leftTime = value;
            if (null == leftTimeText)
            {
                return;
            }
            if (oldValue > 0)
            {
                leftTimeText.Text = Utility.IntToTime((int)leftTime);
            }
            if (oldValue > 0 && leftTime == 0)
            {
                // 倒计时结束，所有东西都刷新
                SendListReq();
            }
        }
    }
    
    bool isSelfOccupying = false;
    /// <summary>
    /// Switches the state text between getting experience and not robbing. While occupying it shows
    /// the award text at scale one, otherwise it hides it at scale zero. Nothing changes if
    /// getExpStateText has not been found yet.
    /// </summary>
    bool IsSelfOccupying
    {
        get
        {
            return isSelfOccupying;
        }
        set
        {
            isSelfOccupying = value;
            if (null != getExpStateText)
            {
                if (isSelfOccupying)
                {
                    LanguageManager.Instance().SetSpriteTextWithStringId(getExpStateText, "exp.getExp");

                    // 下面的可能为null
                    if (null != curAwardText)
                    {
                        curAwardText.transform.localScale = Vector3.one;
                    }
                }
                else
                {
                    LanguageManager.Instance().SetSpriteTextWithStringId(getExpStateText, "exp.notRob");

                    if (null != curAwardText)
                    {
                        curAwardText.transform.localScale = Vector3.zero;
                    }
                }
            }
        }
    }
    
    SpriteText getExpStateText;
    
    SpriteText curAwardText;
    uint curAward = 0;
    
    /// <summary>
    /// Every assignment, including the += in Update, rewrites the award label with the plain
    /// number.
    /// </summary>
    uint CurAward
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
    
    SpriteText awardPerSecText;
    
    /// <summary>
    /// Passed as the type argument in every snatch-place request this panel sends: list, click, PK
    /// and leave.
    /// </summary>
    uint robType = 16;
    
    GameObject helpObj;
    
    /// <summary>
    /// Time since the last one-second tick. Update subtracts CHECK_TIME rather than zeroing it, so
    /// leftover fractions carry over.
    /// </summary>
    float m_fElapse = 0;
    /// <summary>
    /// Time since the last automatic list request, carried over the same way as m_fElapse.
    /// </summary>
    float m_elapseRecheck = 0;
    
    uint leftSeconds = 0;
    
    
    /// <summary>
    /// Stays false until the first list reply is processed. It decides whether that reply creates
    /// rows or compares occupants against the existing ones.
    /// </summary>
    bool listGot = false;
    
    /// <summary>
    /// Award per second from the latest list reply. It is multiplied by occupation seconds whenever
    /// CurAward is recomputed.
    /// </summary>
    uint awardPerSec;
    
    /// <summary>
    /// A running counter for one occupied place. occupyTime starts at the server's dwLeftSeconds
    /// and Update adds one to it each tick, writing the result into occupyTimeText.
    /// </summary>
    public class OccupyTimeContent
    {
        public uint occupyTime;
        public uint placeId;
        public SpriteText occupyTimeText;
    }
    /// <summary>
    /// Holds entries only for occupied places, keyed by place id. Entries are removed when a place
    /// empties or is about to be replaced, and re-added from acks and list replies.
    /// </summary>
    System.Collections.Hashtable occupyTimeHashtable = new System.Collections.Hashtable();
    
    
    
    /// <summary>
    /// Pairs a place's row object with its current occupant role id. The role id is
    /// Consts.INVALID_ROLEID when the place is empty.
    /// </summary>
    public class OccupyInfo
    {
        public GameObject go;
        public uint roleId;
    }
    
    // 需要查看玩家的信息
    System.Collections.Hashtable m_SnatchPosInfo = new System.Collections.Hashtable();

    /// <summary>
    /// All text and scroll references are looked up by child name through the SpriteLink on this
    /// object. Server replies that arrive before Start runs find them null, and the property
    /// setters skip their UI work.
    /// </summary>
    void Start()
    {
        spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
        
        
        UIButton closeBtn = spriteLink.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(closeBtn);
        
        UIButton helpBtn = spriteLink.GetButton("helpBtn");
        // The help button calls OnClickHelp by method name, so renaming that method breaks the
        // button.
        helpBtn.scriptWithMethodToInvoke = this;
        helpBtn.methodToInvoke = "OnClickHelp";
        
        

        leftTimeText = spriteLink.GetSpriteText("leftTime");
        leftTimeText.Text = Utility.IntToTime(0);
        
        curAwardText = spriteLink.GetSpriteText("expGot");
        curAwardText.Text = "0";
        
        getExpStateText = spriteLink.GetSpriteText("getExpState");
        
        awardPerSecText = spriteLink.GetSpriteText("awardPerSec");

        isOpenText = spriteLink.GetSpriteText("openOrCloseText");

        scrollList = spriteLink.GetScroll("scrollList") as UIScrollList2D;
        
        // Only the first list request is sent here. Later ones come from Update's timer or from
        // the countdown reaching zero.
        SendListReq();
    }
    
    void SendListReq()
    {
        // The request carries the hero's role id and robType.
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGSnatchPlaceListReq(Hero.Instance().RoleId, (uint)robType), builder.GetPacket());
    }
    
    /// <summary>
    /// Creates at most one help popup: while helpObj still refers to a live object, further clicks
    /// return immediately.
    /// </summary>
    public void OnClickHelp()
    {
        if (helpObj)
        {
            return;
        }

        if (helpObj == null)
        {
            helpObj = (Object.Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_53TextHelp)) as GameObject);
            // Placed at z -920, which sets its depth against the panel.
            helpObj.transform.position = new Vector3(0, 0, -920f);
        }
        SpriteLink spriteLink = helpObj.GetComponent<SpriteLink>();
        
        SpriteText helpInfo = spriteLink.GetSpriteText("intro");
        LanguageManager.Instance().SetSpriteTextWithStringId(helpInfo, "exp.helpInfo");
    }
    
    
    /// <summary>
    /// Applies one list reply. IsOpen and LeftTime are set first so that the row callbacks, which
    /// read isOpen, see the current state. isSelf collects whether the hero holds any place,
    /// including places skipped because they did not change. IsSelfOccupying is set only after the
    /// loop.
    /// </summary>
    public void OnRecvOccupyExpList(GC_SNATCH_PLACE_LIST_ACK Data)
    {
        
        IsOpen = Data.byOpen == 0 ? false : true;
        LeftTime = Data.dwLeftSeconds;
        
        awardPerSec = Data.dwAwardPerSec;
        if (awardPerSecText)
        {
            object[] rgs = {awardPerSec};
            LanguageManager.Instance().SetSpriteTextWithStringId(awardPerSecText, "exp.awardPerSec", rgs);
        }

        bool isSelf = false;
        for (int i = 0; i < Data.wCount; i++)
        {
            GameObject go = null;
            SpriteLink spriteLink = null;
            
            uint placeId = Data.stPlaces[i].dwPlaceId;
            
            // On later replies an unchanged occupant is skipped outright. A place that became
            // empty loses its counter and falls through to OnSnatchPlaceTurnEmpty below. A new
            // occupant updates the stored role id and reuses the existing row.
            if (listGot)
            {
                if (m_SnatchPosInfo.Contains(placeId))
                {
                    if (Data.stPlaces[i].dwRoleId == (m_SnatchPosInfo[placeId] as OccupyInfo).roleId)
                    {
                        if (Data.stPlaces[i].dwRoleId == Hero.Instance().RoleId)
                        {
                            isSelf = true;
                        }
                        
                        // 被占领的玩家没有改变，continue
                        continue;
                    }
                    
                    // 被占领的玩家发生了改变
                    if (Data.stPlaces[i].dwRoleId == Consts.INVALID_ROLEID)
                    {
                        // 这个位置已经没人占领了
                        occupyTimeHashtable.Remove(placeId);
                    }
                    else
                    {
                        // 有人有人占领
                        (m_SnatchPosInfo[placeId] as OccupyInfo).roleId = Data.stPlaces[i].dwRoleId;
                        go = (m_SnatchPosInfo[placeId] as OccupyInfo).go;
                        spriteLink = go.GetComponent<SpriteLink>();
                    }

                    
                    
                }
            }
            else
            {
                // First reply: every listed place gets a row from the prefab, empty ones included,
                // and its OccupyInfo records the occupant reported by the server.
                go = (Object.Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_66ExpRob)) as GameObject);
                go.transform.parent = scrollList.gameObject.transform;
                scrollList.AddItem(go);
                spriteLink = go.GetComponent<SpriteLink>();

                SpriteText emptyStatus = spriteLink.GetSpriteText("buffType");
                LanguageManager.Instance().SetSpriteTextWithStringId(emptyStatus, "exp.notRob");

                OccupyInfo occupyInfo = new OccupyInfo();
                occupyInfo.go = go;
                occupyInfo.roleId = Data.stPlaces[i].dwRoleId;
                m_SnatchPosInfo[Data.stPlaces[i].dwPlaceId] = occupyInfo;
            }
            
            
            // 如果是空位的话，没有下面的设置
            if (Data.stPlaces[i].dwRoleId != Consts.INVALID_ROLEID)
            {
                // For an occupied place, the row's time and status are set and a fresh counter
                // replaces any old one. Player info is then requested with the place id as
                // callback context, and OnPlayerBaseInfoRecv fills the rest of the row later.
                SpriteText leftTime = spriteLink.GetSpriteText("timeTable");
                leftTime.Text = Utility.IntToTime((int)Data.stPlaces[i].dwLeftSeconds);
                SpriteText status = spriteLink.GetSpriteText("buffType");
                LanguageManager.Instance().SetSpriteTextWithStringId(status, "exp.robbed");

                OccupyTimeContent item = new OccupyTimeContent();
                item.occupyTime = Data.stPlaces[i].dwLeftSeconds;
                item.placeId = placeId;
                item.occupyTimeText = leftTime;

                occupyTimeHashtable[item.placeId] = item;

                PlayerBaseInfoRecvDelegate del = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
                OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.stPlaces[i].dwRoleId, del, placeId);

                if (Data.stPlaces[i].dwRoleId == Hero.Instance().RoleId)
                {
                    // The award is recomputed from the counter's starting value. For example, 5
                    // per second for 120 seconds gives 600.
                    CurAward = awardPerSec * item.occupyTime;
                    
                    isSelf = true;
                }
            }
            else
            {
                // Empty places, including ones just vacated, are reset to the empty-row look,
                // which also enables the occupy button if the activity is open.
                OnSnatchPlaceTurnEmpty(placeId);
            }
        }
        
        if (isSelf)
        {
            IsSelfOccupying = true;
        }
        else
        {
            IsSelfOccupying = false;
        }
        
        if (!listGot)
        {
            // Scrolls to the first item only once, so periodic refreshes do not move the player's
            // scroll position.
            scrollList.ScrollToItem(0, 0.5f);
            listGot = true;
        }
        
    }
    
    /// <summary>
    /// Callback for GetPlayerBaseInfo. data is the boxed place id passed with the request, and
    /// unknown ids are logged and ignored. It fills the name and avatar, binds the action button by
    /// whether this player is the hero, and points the view button at the player's role id. Colors
    /// and button handlers are changed only while the activity is open; when closed the button is
    /// just disabled.
    /// </summary>
    void OnPlayerBaseInfoRecv(SPlayerBaseInfo playerInfo, object data)
    {
        uint placeId = (uint)data;
        if (!m_SnatchPosInfo.Contains(placeId))
        {
            Debug.LogError("Snatch info not found: " + placeId);
            return;
        }
        OccupyInfo occupyInfo = m_SnatchPosInfo[placeId] as OccupyInfo;
        GameObject go = occupyInfo.go;
        SpriteLink spriteLink = go.GetComponent<SpriteLink>();
        
        PackedSprite BG = spriteLink.GetPackedSprite("BG");
        
        // 玩家姓名
        SpriteText playerName = spriteLink.GetSpriteText("playerName");
        LanguageManager.Instance().SetSpriteText(playerName, Utility.BytesToString(playerInfo.stInfo.szName));
        
        // 玩家icon
        PackedSprite playerIcon = spriteLink.GetPackedSprite("playerIcon");
        // The row's icon may be hidden by OnSnatchPlaceTurnEmpty, so it is scaled back up first.
        playerIcon.gameObject.transform.localScale = Vector3.one;
        // The icon object is switched on temporarily when inactive so the animation and frame
        // calls take effect, then restored to its earlier state.
        bool ori = playerIcon.gameObject.active;
        if (!ori)
        {
            playerIcon.gameObject.SetActiveRecursively(true);
        }
        playerIcon.PlayAnim(0);
        playerIcon.PauseAnim();
        playerIcon.SetCurFrame(Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));
        MaterialLoadedDelegate del = new MaterialLoadedDelegate(OnHeadIconLoaded);
        // Loads the player's head image asynchronously. OnHeadIconLoaded receives this sprite as
        // its context and applies the material.
        ImageManager.Instance().GetMaterial(Utility.BytesToString(playerInfo.stInfo.szImage), del, playerIcon);
        if (!ori)
        {
            playerIcon.gameObject.SetActiveRecursively(false);
        }
        
        
        UIButton handleBtn = spriteLink.GetButton("handleBtn");
        SpriteText btnName = spriteLink.GetSpriteText("btnName");
        SpriteText guildName = spriteLink.GetSpriteText("guildName");
        
        EZValueChangedDelegate del2 = null;
        
        // 活动是否开放
        if (isOpen)
        {
            handleBtn.controlIsEnabled = true;
            // 按钮init
            if (playerInfo.stInfo.dwRoleId == Hero.Instance().RoleId)
            {
                LanguageManager.Instance().SetSpriteTextWithStringId(btnName, "exp.standUp");
                del2 = new EZValueChangedDelegate(OnClickStandUp);
                handleBtn.SetValueChangedDelegate(del2);
                handleBtn.Data = placeId;
                
                playerName.Color = Consts.SELF_NAME_SNATCH_PLACE;
                guildName.Color = Consts.SELF_NAME_SNATCH_PLACE;
                BG.Color = Consts.SELF_SNATCH_PLACE;
            }
            else
            {
                LanguageManager.Instance().SetSpriteTextWithStringId(btnName, "exp.occupy");
                del2 = new EZValueChangedDelegate(OnClickOccupyPK);
                handleBtn.SetValueChangedDelegate(del2);
                handleBtn.Data = placeId;
                
                playerName.Color = Consts.OTHER_NAME_SNATCH_PLACE;
                guildName.Color = Consts.OTHER_NAME_SNATCH_PLACE;
                BG.Color = Consts.OTHER_SNATCH_PLACE;
            }
        }
        else
        {
            handleBtn.controlIsEnabled = false;
        }
        

        UIButton iconBtn = spriteLink.GetButton("iconBtn");
        iconBtn.gameObject.transform.localScale = Vector3.one;
        del2 = new EZValueChangedDelegate(OnClickView);
        iconBtn.SetValueChangedDelegate(del2);
        iconBtn.Data = playerInfo.stInfo.dwRoleId;
        
        // Guild ids of 0 and INVALID_GUILDID both mean no guild. Otherwise the guild name is
        // filled in later by OnGuildBaseInfoRecv, again keyed by place id.
        if (playerInfo.stInfo.dwGuildId != 0 &&
            playerInfo.stInfo.dwGuildId != Consts.INVALID_GUILDID)
        {
            GuildBaseInfoRecvDelegate gdel = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(playerInfo.stInfo.dwGuildId, playerInfo.stInfo.dwRoleId, gdel, placeId);
        }
        else
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(guildName, "static.noGuild");
        }
    }
    
    /// <summary>
    /// Writes the guild name into the row for the place id passed as context. Unknown places and
    /// rows whose object is gone are skipped.
    /// </summary>
    void OnGuildBaseInfoRecv(SGuildDisplayInfo guildInfo, object data)
    {
        uint placeId = (uint)data;
        if (!m_SnatchPosInfo.Contains(placeId))
        {
            Debug.LogError("Snatch info not found: " + placeId);
            return;
        }
        
        OccupyInfo occupyInfo = m_SnatchPosInfo[placeId] as OccupyInfo;
        GameObject go = occupyInfo.go;
        if (go == null)
        {
            return;
        }
        SpriteLink spriteLink = go.GetComponent<SpriteLink>();
        
        SpriteText guildName = spriteLink.GetSpriteText("guildName");
        LanguageManager.Instance().SetSpriteText(guildName, Utility.BytesToString(guildInfo.szName));
    }

    /// <summary>
    /// Sends a leave request for the place stored in the button's Data. The row changes only when
    /// OnSnatchPlaceLeaveAck arrives.
    /// </summary>
    void OnClickStandUp(IUIObject sender)
    {
        // sender is a btn
        uint snatchPlaceId = (uint)(sender as IEZDragDrop).Data;
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGSnatchPlaceLeaveReq(Hero.Instance().RoleId, (uint)robType, snatchPlaceId), builder.GetPacket());
    }
    
    


    /// <summary>
    /// Asks to occupy an empty place, passing INVALID_ROLEID as the target. The result comes back
    /// through OnSnatchPlaceClickAck.
    /// </summary>
    void OnClickOccupyEmpty(IUIObject sender)
    {
        // sender is a btn
        uint snatchPlaceId = (uint)(sender as IEZDragDrop).Data;
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGSnatchPlaceClickReq(Hero.Instance().RoleId, (uint)robType, snatchPlaceId, Consts.INVALID_ROLEID), builder.GetPacket());
    }

    /// <summary>
    /// Challenges the occupant recorded in m_SnatchPosInfo rather than one sent by the server. It
    /// refuses a place the hero already holds and logs unknown places instead of sending.
    /// </summary>
    void OnClickOccupyPK(IUIObject sender)
    {
        // sender is a btn
        uint snatchPlaceId = (uint)(sender as IEZDragDrop).Data;
        
        if (m_SnatchPosInfo.Contains(snatchPlaceId))
        {
            OccupyInfo occupyInfo = m_SnatchPosInfo[snatchPlaceId] as OccupyInfo;
            uint dwRoleId = occupyInfo.roleId;
            if (dwRoleId == Hero.Instance().RoleId)
            {
                Debug.LogError("Fight yourself??? " + snatchPlaceId);
                return;
            }
            PacketBuilder builder = new PacketBuilder();
            
            GMNetManager.Instance().SendData(builder.CGSnatchPlacePKReq(Hero.Instance().RoleId, (uint)robType, snatchPlaceId, dwRoleId), builder.GetPacket());
        }
        else
        {
            Debug.LogError("snatch place not found??? " + snatchPlaceId);
        }
    }
    
    /// <summary>
    /// Applies the result of occupying an empty place. The row gets a new occupant, time text,
    /// status and counter, and player info is requested to fill the name and buttons. Only the
    /// success case for the hero changes the award and self flag; other occupants leave
    /// IsSelfOccupying as it was.
    /// </summary>
    public void OnSnatchPlaceClickAck(GC_SNATCH_PLACE_CLICK_ACK Data)
    {
        uint snatchPlaceId = Data.stPlaceInfo.dwPlaceId;
        if (m_SnatchPosInfo.Contains(snatchPlaceId))
        {
            // 不用考虑occupyTimeHashtable的状态，数据刷新时还要重新加进去
            if (occupyTimeHashtable.Contains(snatchPlaceId))
            {
                occupyTimeHashtable.Remove(snatchPlaceId);
            }
            
            OccupyInfo occupyInfo = m_SnatchPosInfo[snatchPlaceId] as OccupyInfo;
            occupyInfo.roleId = Data.stPlaceInfo.dwRoleId;
            GameObject go = occupyInfo.go;
            
            SpriteLink spriteLink = go.GetComponent<SpriteLink>();
            // 活动倒计时
            SpriteText leftTime = spriteLink.GetSpriteText("timeTable");
            leftTime.Text = Utility.IntToTime((int)Data.stPlaceInfo.dwLeftSeconds);
            
            SpriteText status = spriteLink.GetSpriteText("buffType");
            LanguageManager.Instance().SetSpriteTextWithStringId(status, "exp.robbed");

            OccupyTimeContent item = new OccupyTimeContent();
            item.occupyTime = Data.stPlaceInfo.dwLeftSeconds;
            item.placeId = snatchPlaceId;
            item.occupyTimeText = leftTime;
            
            occupyTimeHashtable[item.placeId] = item;
            
            PlayerBaseInfoRecvDelegate del2 = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.stPlaceInfo.dwRoleId, del2, snatchPlaceId);

            // 自己占领了位置
            if (Data.stPlaceInfo.dwRoleId == Hero.Instance().RoleId)
            {
                CurAward = awardPerSec * item.occupyTime;
                IsSelfOccupying = true;
            }
        }
        
        if (scrollList)
        {
            scrollList.UpdateCamera();
        }
        
    }
    
    /// <summary>
    /// Unlike the click ack, there is no Contains check here, so the place must already have a row.
    /// The previous occupant is read before being overwritten because BattleModule needs it as the
    /// opponent.
    /// </summary>
    public void OnSnatchPlacePKAck(GC_SNATCH_PLACE_PK_ACK Data)
    {
        uint placeId = Data.stPlaceInfo.dwPlaceId;
        
        // 不用考虑occupyTimeHashtable的状态，数据刷新时还要重新加进去
        if (occupyTimeHashtable.Contains(placeId))
        {
            occupyTimeHashtable.Remove(placeId);
        }
            
        OccupyInfo occupyInfo = m_SnatchPosInfo[placeId] as OccupyInfo;
        uint oriRoleId = occupyInfo.roleId;
        occupyInfo.roleId = Data.stPlaceInfo.dwRoleId;
        GameObject go = occupyInfo.go;
        
        SpriteLink spriteLink = go.GetComponent<SpriteLink>();
        // 活动倒计时
        SpriteText leftTime = spriteLink.GetSpriteText("timeTable");
        leftTime.Text = Utility.IntToTime((int)Data.stPlaceInfo.dwLeftSeconds);

        OccupyTimeContent item = new OccupyTimeContent();
        item.occupyTime = Data.stPlaceInfo.dwLeftSeconds;
        item.placeId = placeId;
        item.occupyTimeText = leftTime;
            
        occupyTimeHashtable[item.placeId] = item;
        
        // 播放战斗动画
        if (Data.dwErrCode == 0)
        {
            // 战斗结束，更新界面
            BattleModule.BattleModuleFightEndDelegate del = new BattleModule.BattleModuleFightEndDelegate(OnFightAnimEnd);
            BattleModule.Instance().SetAnimEndDel(del, placeId);
            
            BattleModule.Instance().OnBattleResult(oriRoleId, Data.byWin, Data, EN_FightType.Fight_ExpSnatch, 0);
        }
        else
        {
            if (m_SnatchPosInfo.Contains(placeId))
            {
                PlayerBaseInfoRecvDelegate del = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
                OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.stPlaceInfo.dwRoleId, del, placeId);

                if (Data.stPlaceInfo.dwRoleId != Hero.Instance().RoleId)
                {
                    IsSelfOccupying = false;
                }
                else
                {
                    IsSelfOccupying = true;
                }
            }
        }
        
        if (scrollList)
        {
            scrollList.UpdateCamera();
        }
    }
    
    /// <summary>
    /// Called when the battle animation ends. isWin is not read; the occupant stored by
    /// OnSnatchPlacePKAck decides the outcome. When the hero is the occupant, the award is taken
    /// from the counter that the PK ack created for this place.
    /// </summary>
    void OnFightAnimEnd(bool isWin, object obj)
    {
        // 战斗动画播放完毕
        uint placeId = (uint) obj;
            
        OccupyInfo occupyInfo = m_SnatchPosInfo[placeId] as OccupyInfo;
        
        PlayerBaseInfoRecvDelegate del = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(occupyInfo.roleId, del, placeId);
        
        
        if (occupyInfo.roleId == Hero.Instance().RoleId)
        {
            OccupyTimeContent item = occupyTimeHashtable[placeId] as OccupyTimeContent;
            CurAward = awardPerSec * item.occupyTime;
            IsSelfOccupying = true;
        }
    }

    /// <summary>
    /// The self flag is cleared before the row reset, which clears it again only if the stored
    /// occupant was the hero.
    /// </summary>
    public void OnSnatchPlaceLeaveAck(GC_SNATCH_PLACE_LEAVE_ACK Data)
    {
        IsSelfOccupying = false;
        
        OnSnatchPlaceTurnEmpty(Data.stPlaceInfo.dwPlaceId);
    }

    /// <summary>
    /// Resets a known row to the empty look: timer 0, status not robbed, guild text cleared, icon
    /// and view button hidden by zero scale, and the free-place name. Unknown place ids are
    /// ignored. The occupy button is enabled and bound to OnClickOccupyEmpty only while IsOpen.
    /// </summary>
    void OnSnatchPlaceTurnEmpty(uint placeId)
    {
        if (m_SnatchPosInfo.Contains(placeId))
        {
            // 不用考虑occupyTimeHashtable的状态，数据刷新时还要重新加进去
            if (occupyTimeHashtable.Contains(placeId))
            {
                occupyTimeHashtable.Remove(placeId);
            }
            
            OccupyInfo occupyInfo = m_SnatchPosInfo[placeId] as OccupyInfo;
           
            // The occupant is checked before it is set to INVALID_ROLEID, because afterwards the
            // hero's hold on the place can no longer be detected.
            if (occupyInfo.roleId == Hero.Instance().RoleId)
            {
                IsSelfOccupying = false;
            }
            
            GameObject go = occupyInfo.go;
            occupyInfo.roleId = Consts.INVALID_ROLEID;
            
            SpriteLink spriteLink = go.GetComponent<SpriteLink>();
            
            SpriteText playerName = spriteLink.GetSpriteText("playerName");
            
            // 公会名
            SpriteText guildName = spriteLink.GetSpriteText("guildName");
            guildName.Text = string.Empty;
            
            SpriteText tip = spriteLink.GetSpriteText("tip");
            
            SpriteText btnName = spriteLink.GetSpriteText("btnName");
            
            PackedSprite playerIcon = spriteLink.GetPackedSprite("playerIcon");
            
            
            UIButton handleBtn = spriteLink.GetButton("handleBtn");

            UIButton iconBtn = spriteLink.GetButton("iconBtn");
            SpriteText timeTable = spriteLink.GetSpriteText("timeTable");
            PackedSprite BG = spriteLink.GetPackedSprite("BG");
            
            timeTable.Text = Utility.IntToTime(0);
            SpriteText status = spriteLink.GetSpriteText("buffType");
            LanguageManager.Instance().SetSpriteTextWithStringId(status, "exp.notRob");
            
            handleBtn.gameObject.transform.localScale = Vector3.one;
            iconBtn.gameObject.transform.localScale = Vector3.zero;
            playerIcon.gameObject.transform.localScale = Vector3.zero;
            
            LanguageManager.Instance().SetSpriteTextWithStringId(btnName, "exp.occupy");
            LanguageManager.Instance().SetSpriteTextWithStringId(tip, "exp.empty");
            LanguageManager.Instance().SetSpriteTextWithStringId(playerName, "static.placeFree");
            playerName.Color = Consts.OTHER_NAME_SNATCH_PLACE;
            BG.Color = Consts.OTHER_SNATCH_PLACE;
            
            // 需要判断IsOpen
            if (IsOpen)
            {
                handleBtn.controlIsEnabled = true;
                EZValueChangedDelegate del2 = new EZValueChangedDelegate(OnClickOccupyEmpty);
                handleBtn.SetValueChangedDelegate(del2);
                handleBtn.Data = placeId;
            }
            else
            {
                handleBtn.controlIsEnabled = false;
            }
            
            
        }
    }
    
    /// <summary>
    /// The button's Data holds the role id set in OnPlayerBaseInfoRecv. Clicks on the hero's own
    /// icon do nothing. For anyone else, a comparison panel is pushed and registered for that role,
    /// then the player's info is requested.
    /// </summary>
    void OnClickView(IUIObject sender)
    {
        UIButton button = sender as UIButton;
        uint roleID = (uint)button.Data;
        Utility.DebugStr("On thumbnail click, roleId: " + roleID);
        if (roleID == Hero.Instance().m_Info.dwRoleId)
        {
            return;
        }
        GameObject obj = MoveManager.Instance().PushShowObj(button, OtherPlayerMgr.Instance().roleComparePrefab);
        
        if (obj != null)
        {
            OtherPlayerMgr.Instance().AddOtherPanel(roleID, obj);
        }
        else
        {
            Debug.LogError("What happened?");
            return;
        }
        
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGQueryPlayerInfoReq(roleID, 1), builder.GetPacket());
    }
    
    /// <summary>
    /// obj is the PackedSprite passed to GetMaterial. The full texture is mapped with a 0..1 UV
    /// rect, and the list camera is updated so the new icon is redrawn.
    /// </summary>
    void OnHeadIconLoaded(Material material, object obj)
    {
        if (obj == null)
        {
            return;
        }
                
        PackedSprite sprite = obj as PackedSprite;
        if (null != sprite)
        {
            sprite.SetMaterial(material);
            sprite.SetUVs(new Rect(0, 0, 1, 1));
        }
        
        if (scrollList)
        {
            scrollList.UpdateCamera();
        }
    }
    
    
    
    /// <summary>
    /// Runs at most one tick per frame. A 2.5 second frame ticks once, leaving 1.5, and the next
    /// frame ticks again. Each tick adds one to every counter, decrements LeftTime (which at zero
    /// triggers a list request), and adds the award while the hero occupies a place.
    /// </summary>
    void Update()
    {
        m_fElapse += Time.deltaTime;
    
        // 间隔几秒算一次
        if (m_fElapse >= CHECK_TIME)
        {
            foreach(OccupyTimeContent item in occupyTimeHashtable.Values)
            {
                item.occupyTime ++;
                
                // 无论是不是自己，都需要更改时间计数，所以不用刷新，在这里改变值
                if (item.occupyTimeText != null)
                {
                    item.occupyTimeText.Text = Utility.IntToTime((int)item.occupyTime);
                }
            }
            
            if ( LeftTime > 0)
            {
                LeftTime--;
            }
            
            // 计算获得的经验
            if (isSelfOccupying)
            {
                // Between list replies the award is counted locally. A later reply overwrites it
                // only when it reports the hero as a new occupant.
                CurAward += awardPerSec * (uint)CHECK_TIME;
            }
            
            m_fElapse -= CHECK_TIME;
        }
        
        m_elapseRecheck += Time.deltaTime;
        if (m_elapseRecheck >= RECHECK_LIST_TIME)
        {
            // 获取数据列表
            PacketBuilder builder = new PacketBuilder();

            // Sends the same request as SendListReq. Subtracting the interval keeps the
            // five-second rhythm without drift.
            GMNetManager.Instance().SendData(builder.CGSnatchPlaceListReq(Hero.Instance().RoleId, (uint)robType), builder.GetPacket());
            m_elapseRecheck -= RECHECK_LIST_TIME;
        }
    
    }
    
}
