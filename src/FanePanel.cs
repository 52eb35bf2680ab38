/*
 * Drives a list of seats that can be snatched, each row showing an occupant, a buff and a
 * countdown. Start picks the snatch type from the current scene, sets the title and requests the
 * seat list. OnRecvSnatchPlaceList builds the rows once, keyed by place id, and on later replies
 * redraws only the seats whose occupant changed. Update decrements every countdown once per second
 * and resets a seat to free when its countdown reaches zero. Clicks send a snatch request, and
 * OnSnatchOnePosAckSuccess applies the server's answer. Player names and portraits arrive
 * asynchronously through OnPlayerBaseInfoRecv and OnHeadIconLoaded, which receive the row or
 * sprite as context.
 */
using System;
using System.Collections;
using UnityEngine;

public class FanePanel : IContainer
{
    /// <summary>
    /// Update accumulates frame time in m_fElapse and ticks all countdowns each time it reaches
    /// CHECK_TIME seconds.
    /// </summary>
    private const float CHECK_TIME = 1f;
    private float m_fElapse = 0;

    private const uint MAX_SNATCH_LEFT_TIME = 15;//剩余时间大于该值的位置,不能点击
    /// <summary>
    /// One seat's countdown: remaining seconds, the seat's place id and the label that shows the
    /// time.
    /// </summary>
    public class LeftTimeContent
    {
        public uint leftTime;
        public uint placeId;
        public SpriteText leftTimeText;
    }

    private static IContainer instance = null;
    private SpriteLink spriteLink = null;
    private UIScrollList2D scrollList = null;
    private GameObject helpObj = null;
    
    private uint holdNums = 0;
    /// <summary>
    /// False until the first seat list has built the rows. After that, replies update the existing
    /// rows instead of creating new ones.
    /// </summary>
    private bool listGot = false;

    /// <summary>
    /// Defaults to the eternal-place type. Start overrides it when the scene id has an entry in
    /// SceneIdToRobType.
    /// </summary>
    private uint robType = (uint)PlayerSnatchType.ENPST_ETERNAL_PLACE;//当前抢夺的类型
    
    /// <summary>
    /// leftTimeHashtable, m_SnatchPlace and m_SnatchPos are all keyed by place id. They map to the
    /// countdown, the row GameObject and the current occupant's role id.
    /// </summary>
    private Hashtable leftTimeHashtable = new Hashtable();
    private Hashtable m_SnatchPlace = new Hashtable();
    private Hashtable m_SnatchPos = new Hashtable();

    private void Awake()
    {
        instance = this;
    }

    public static IContainer Instance()
    {
        return instance;
    }

	// Use this for initialization
	void Start ()
    {
        spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;

        UIButton closeBtn = spriteLink.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(closeBtn);

        UIButton helpBtn = spriteLink.GetButton("helpBtn");
        helpBtn.scriptWithMethodToInvoke = this;
        helpBtn.methodToInvoke = "OnClickHelp";

        scrollList = spriteLink.GetScroll("scrollList") as UIScrollList2D;
        
        PacketBuilder pkBuilder = new PacketBuilder();
        // When the activities container exists, its Param is used as the scene id instead of the
        // loaded scene.
        int nowSceneId = SceneLoader.Instance().NowSceneId;
        if (ActivitiesContainer.Instance() as ActivitiesContainer)
        {
            nowSceneId = (int)(ActivitiesContainer.Instance() as ActivitiesContainer).Param;
        }
        if (Consts.SceneIdToRobType.Contains(nowSceneId))
        {
            // The table value is unboxed as int before conversion, because a boxed int cannot be
            // unboxed straight to uint.
            this.robType = (uint)(int)Consts.SceneIdToRobType[nowSceneId];
        }
        SpriteText title = spriteLink.GetSpriteText("title");
        // The title is set only for the two known types. Any other type leaves the title text as
        // it is.
        if ((uint)PlayerSnatchType.ENPST_ETERNAL_PLACE == robType)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(title, "static.athenaeum", null);
        }
        else if((uint)PlayerSnatchType.ENPST_HONOUR_PLACE == robType)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(title, "static.venus", null);
        }
        // The reply is handled by OnRecvSnatchPlaceList.
        GMNetManager.Instance().SendData(pkBuilder.CGSnatchPlaceListReq(Hero.Instance().RoleId, this.robType), pkBuilder.GetPacket());
	}
	
    public void OnClickHelp()
    {
        //判断是否打开界面
        if (helpObj)
        {
            return;
        }

        if (helpObj == null)
        {
            helpObj = (GameObject)Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_53TextHelp));
        }
        
        SpriteLink spLink = helpObj.GetComponent(typeof(SpriteLink)) as SpriteLink;
        
        SpriteText intro = spLink.GetSpriteText("intro");
        // Picks the help text for the current snatch type. Any other type leaves the intro label
        // untouched.
        if ((uint)PlayerSnatchType.ENPST_ETERNAL_PLACE == robType)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(intro, "static.snatchEPHelpInfo", null);
        }
        else if ((uint)PlayerSnatchType.ENPST_HONOUR_PLACE == robType)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(intro, "static.snatchHPHelpInfo", null);
        }
    }

    /// <summary>
    /// 接收扇形列表数据
    /// </summary>
    /// <param name="Data"></param>
    public void OnRecvSnatchPlaceList(GC_SNATCH_PLACE_LIST_ACK Data)
    {
        // Every countdown is rebuilt from this reply, the seats skipped below as unchanged too.
        leftTimeHashtable.Clear();
        // Later replies look rows up by place id in m_SnatchPlace. They rely on the ids recorded
        // from the first reply.
        for( int i=0; i<Data.wCount; ++i)
        {
            GameObject go = null;
            SpriteLink spLink = null;
            if (listGot)
            {
                //已经填充过的位置
                uint placeId = Data.stPlaces[i].dwPlaceId;
                // A seat with the same occupant keeps its text, color and portrait as they are; only
                // its countdown is taken from this reply.
                if (Data.stPlaces[i].dwRoleId == (uint)m_SnatchPos[placeId])
                {
                    //相同数量，相同位置不刷新
                    LeftTimeContent kept = new LeftTimeContent();
                    kept.leftTime = Data.stPlaces[i].dwLeftSeconds;
                    kept.placeId = placeId;
                    // Only the countdown label is refreshed for an unchanged seat, and its entry
                    // is re-added to leftTimeHashtable.
                    kept.leftTimeText = ((m_SnatchPlace[placeId] as GameObject).GetComponent(typeof(SpriteLink)) as SpriteLink).GetSpriteText("timeTable");
                    kept.leftTimeText.Text = Utility.IntToTime((int)(kept.leftTime));
                    leftTimeHashtable[placeId] = kept;
                    continue;
                }
                else
                {
                    //更新数据
                    m_SnatchPos[placeId] = Data.stPlaces[i].dwRoleId;
                    // A changed occupant reuses the existing row. The rest of the loop then
                    // redraws it.
                    go = m_SnatchPlace[placeId] as GameObject;
                    spLink = go.GetComponent(typeof(SpriteLink)) as SpriteLink;
                }
            }
            else
            {
                // First reply: one row is instantiated from the seat prefab for each place and
                // added under the scroll list.
                go = (GameObject)Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_59Rob));
                go.transform.parent = scrollList.gameObject.transform;
                
                scrollList.AddItem(go);

                spLink = go.GetComponent(typeof(SpriteLink)) as SpriteLink;

                //保存位置信息
                m_SnatchPlace.Add(Data.stPlaces[i].dwPlaceId,go);
                // Hashtable.Add throws on a duplicate key, so place ids in the first reply must be
                // unique.
                m_SnatchPos.Add(Data.stPlaces[i].dwPlaceId, Data.stPlaces[i].dwRoleId);
            }

            //显示玩家信息
            SpriteText playerName = spLink.GetSpriteText("playerName");
            SpriteText playerBuff = spLink.GetSpriteText("buffType");
            SpriteText buffParam = spLink.GetSpriteText("buffParam");
            SpriteText stip = spLink.GetSpriteText("btnTip");
            PackedSprite playerHead = spLink.GetPackedSprite("playerIcon");
            UIButton faneBtn = spLink.GetButton("faneBtn");
            // The snatch button is shown and the icon button hidden on every redraw.
            faneBtn.gameObject.transform.localScale = Vector3.one;//显示按钮
            UIButton iconBtn = spLink.GetButton("iconBtn");
            iconBtn.gameObject.transform.localScale = Vector3.zero;
            SpriteText time = spLink.GetSpriteText("timeTable");
            time.Text = Utility.IntToTime((int)(Data.stPlaces[i].dwLeftSeconds)); 

            LeftTimeContent cont = new LeftTimeContent();
            cont.leftTime = Data.stPlaces[i].dwLeftSeconds;
            cont.placeId = Data.stPlaces[i].dwPlaceId;
            cont.leftTimeText = time;
            // Overwrites any entry with the same place id, so each seat has at most one live
            // countdown.
            leftTimeHashtable[cont.placeId] = cont;

            //判断并显示buffer
            if (Data.stPlaces[i].dwBuffType == (uint)RoleAttributeType.RA_HP_DWORD)
            {
                LanguageManager.Instance().SetSpriteTextWithStringId(playerBuff, "static.buff.HP", null);
                playerBuff.Color = Consts.HP_COLOR;
            }
            else if (Data.stPlaces[i].dwBuffType == (uint)RoleAttributeType.RA_EP_DWORD)
            {
                LanguageManager.Instance().SetSpriteTextWithStringId(playerBuff, "static.buff.EP", null);
                playerBuff.Color = Consts.EP_COLOR;
            }
            else if (Data.stPlaces[i].dwBuffType == (uint)RoleAttributeType.RA_SP_DWORD)
            {
                LanguageManager.Instance().SetSpriteTextWithStringId(playerBuff, "static.buff.SP", null);
                playerBuff.Color = Consts.SP_COLOR;
            }
            // The buff parameter is always formatted, whatever the buff type.
            object[] pram = { Data.stPlaces[i].dwBuffParam };
            LanguageManager.Instance().SetSpriteTextWithStringId(buffParam, "static.paramMultiply", pram);

            // Role id 0 or INVALID_ROLEID marks a free seat.
            if (Data.stPlaces[i].dwRoleId == 0 || Data.stPlaces[i].dwRoleId == Consts.INVALID_ROLEID)
            {
                //无人占据
                playerHead.gameObject.transform.localScale = Vector3.zero;

                LanguageManager.Instance().SetSpriteTextWithStringId(stip, "static.snatchPlace", null);
                LanguageManager.Instance().SetSpriteTextWithStringId(playerName, "static.placeFree", null);        //动态文字
            }
            else
            {
                //有人占据
                ++holdNums;

                PlayerBaseInfoRecvDelegate onRecvPlayerInfo = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
                // The row is passed as context, so OnPlayerBaseInfoRecv fills this row's name and
                // portrait when the info arrives.
                OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.stPlaces[i].dwRoleId, onRecvPlayerInfo, go);
            }

            
            EZValueChangedDelegate snatch = new EZValueChangedDelegate(SnatchPlaceByPos);
            faneBtn.SetValueChangedDelegate(snatch);
            // SnatchPlaceByPos reads the place id back from the button's Data.
            faneBtn.Data = Data.stPlaces[i].dwPlaceId;
        }

        //扇区定位
        if (!listGot)
        {
            // Scrolling happens only after the first build, so later refreshes keep the player's
            // scroll position.
            scrollList.ScrollToItem(0, 0.5f);
            listGot = true;
        }
    }

    /// <summary>
    /// 点击扇区回调
    /// </summary>
    /// <param name="sender"></param>
    public void SnatchPlaceByPos(IUIObject sender)
    {
        // Unboxes the place id stored on the seat's button.
        uint plcleId = (uint)((AutoSpriteControlBase)sender).Data;
        
        if (leftTimeHashtable.Contains(plcleId))
        {
            LeftTimeContent cont = (LeftTimeContent)leftTimeHashtable[plcleId];
            // A seat with more than 15 seconds left ignores clicks. For example, 16 is ignored and
            // 15 sends the request. A seat with no countdown entry is always sent.
            if (cont.leftTime > MAX_SNATCH_LEFT_TIME)
            {//剩余时间大于某个间隔的时候不可点击
                return;
            }
        }

        PacketBuilder pkBuilder = new PacketBuilder();
        // The request carries the current occupant's role id from m_SnatchPos along with the seat
        // and the snatch type.
        GMNetManager.Instance().SendData(pkBuilder.CGSnatchPlaceClickReq(Hero.Instance().RoleId,
                this.robType, plcleId, (uint)m_SnatchPos[plcleId]), pkBuilder.GetPacket());
    }

    /// <summary>
    /// 接收点击扇区的返回值
    /// </summary>
    /// <param name="Data"></param>
    public void OnSnatchOnePosAckSuccess(GC_SNATCH_PLACE_CLICK_ACK Data)
    {
        // A click reply arriving before the rows exist is ignored.
        if (m_SnatchPlace.Count == 0)
        {
            return;
        }
        // Updates the occupant and restarts the countdown from the reply. The new occupant's name
        // and portrait then arrive through OnPlayerBaseInfoRecv.
        if (m_SnatchPos.Contains(Data.stPlaceInfo.dwPlaceId))
        {
            m_SnatchPos[Data.stPlaceInfo.dwPlaceId] = Data.stPlaceInfo.dwRoleId;

            GameObject go = m_SnatchPlace[Data.stPlaceInfo.dwPlaceId] as GameObject;
            SpriteLink spLink = go.GetComponent(typeof(SpriteLink)) as SpriteLink;
            SpriteText time = spLink.GetSpriteText("timeTable");
            time.Text = Utility.IntToTime((int)(Data.stPlaceInfo.dwLeftSeconds));
            LeftTimeContent cont = new LeftTimeContent();
            cont.leftTime = Data.stPlaceInfo.dwLeftSeconds;
            cont.placeId = Data.stPlaceInfo.dwPlaceId;
            cont.leftTimeText = time;
            leftTimeHashtable[cont.placeId] = cont;

            PlayerBaseInfoRecvDelegate onRecvPlayerInfo = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.stPlaceInfo.dwRoleId, onRecvPlayerInfo, go);
        }
        //刷新以展示新的状态
        if (scrollList)
        {
            // Redraws the scroll list so the changed row is shown.
            scrollList.UpdateCamera();
        }
    }

    /// <summary>
    /// Called from Update when a countdown reaches zero. It redraws the row as a free seat with the
    /// other-player colors and re-binds the snatch button. m_SnatchPos keeps its stored role id.
    /// </summary>
    private void OnSnatchPlaceTurnEmpty(uint placeId)
    {
        if (m_SnatchPos.Contains(placeId))
        {
            GameObject go = m_SnatchPlace[placeId] as GameObject;
            SpriteLink spLink = go.GetComponent(typeof(SpriteLink)) as SpriteLink;
            SpriteText playerName = spLink.GetSpriteText("playerName");
            SpriteText stip = spLink.GetSpriteText("btnTip");
            PackedSprite playerHead = spLink.GetPackedSprite("playerIcon");
            UIButton faneBtn = spLink.GetButton("faneBtn");
            UIButton iconBtn = spLink.GetButton("iconBtn");
            SpriteText time = spLink.GetSpriteText("timeTable");
            PackedSprite BG = spLink.GetPackedSprite("BG");
            time.Text = Utility.IntToTime(0);
            faneBtn.gameObject.transform.localScale = Vector3.one;//显示按钮
            iconBtn.gameObject.transform.localScale = Vector3.zero;
            playerHead.gameObject.transform.localScale = Vector3.zero;
            LanguageManager.Instance().SetSpriteTextWithStringId(stip, "static.snatchPlace", null);
            LanguageManager.Instance().SetSpriteTextWithStringId(playerName, "static.placeFree", null);
            playerName.Color = Consts.OTHER_NAME_SNATCH_PLACE;
            BG.Color = Consts.OTHER_SNATCH_PLACE;

            EZValueChangedDelegate snatch = new EZValueChangedDelegate(SnatchPlaceByPos);
            faneBtn.SetValueChangedDelegate(snatch);
            faneBtn.Data = placeId;
        }
    }

    /// <summary>
    /// data is the row GameObject passed with the request. Unity's == reports a destroyed object as
    /// null, so a reply for a row that has been destroyed is dropped.
    /// </summary>
    public void OnPlayerBaseInfoRecv(SPlayerBaseInfo playerInfo, object data)
    {
        GameObject go = (GameObject)data;
        if (go == null)
        {
            return;
        }

        SpriteLink spLink = go.GetComponent(typeof(SpriteLink)) as SpriteLink;

        PackedSprite BG = spLink.GetPackedSprite("BG");
        SpriteText playerName = spLink.GetSpriteText("playerName");
        LanguageManager.Instance().SetSpriteText(playerName, Utility.BytesToString(playerInfo.stInfo.szName));

        // The hero's own seat gets the self colors. Every other occupant gets the other-player
        // colors.
        if (playerInfo.stInfo.dwRoleId == Hero.Instance().RoleId)
        {
            playerName.Color = Consts.SELF_NAME_SNATCH_PLACE;
            BG.Color = Consts.SELF_SNATCH_PLACE;
        }
        else
        {
            playerName.Color = Consts.OTHER_NAME_SNATCH_PLACE;
            BG.Color = Consts.OTHER_SNATCH_PLACE;
        }

        PackedSprite playerHead = spLink.GetPackedSprite("playerIcon");
        UIButton iconBtn = spLink.GetButton("iconBtn");
        UIButton faneBtn = spLink.GetButton("faneBtn");
        faneBtn.gameObject.transform.localScale = Vector3.one;//显示按钮
        iconBtn.gameObject.transform.localScale = Vector3.zero;
        playerHead.gameObject.transform.localScale = Vector3.one;

        // The portrait's active state is saved and restored around the frame and material setup.
        bool isActive = playerHead.gameObject.active;
        if (!isActive)
        {
            playerHead.gameObject.SetActiveRecursively(true); // workaround for wrong offset and width problem
        }

        playerHead.PlayAnim(0);
        playerHead.PauseAnim();
        // The built-in frame picked by gender and race shows until the custom image loads.
        playerHead.SetCurFrame(Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));
        MaterialLoadedDelegate onLoaded = new MaterialLoadedDelegate(OnHeadIconLoaded);

        // The sprite is passed as context to OnHeadIconLoaded.
        ImageManager.Instance().GetMaterial(Utility.BytesToString(playerInfo.stInfo.szImage), onLoaded, playerHead);

        if (!isActive)
        {
            playerHead.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// The context must be the portrait PackedSprite. A null context is ignored.
    /// </summary>
    private void OnHeadIconLoaded(Material material, System.Object obj)
    {
        if (obj == null)
        {
            return;
        }

        PackedSprite pks = obj as PackedSprite;
        if (null != pks)
        {
            pks.SetMaterial(material);
            // A UV rect from 0 to 1 maps the whole loaded texture onto the sprite.
            pks.SetUVs(new Rect(0f, 0f, 1f, 1f));
        }

        // Redraws the scroll list so the new portrait appears.
        if (scrollList)
        {
            scrollList.UpdateCamera();
        }
    }

    private void OnClickView(IUIObject sender)
    {
    }

    void Update()
    {
        //显示倒计时时间
        m_fElapse += Time.deltaTime;
        // Each full second lowers every running countdown by one. Subtracting CHECK_TIME keeps the
        // remainder: a 1.3-second frame ticks once and carries 0.3 into the next frame.
        if (m_fElapse >= CHECK_TIME)
        {
            foreach (LeftTimeContent content in leftTimeHashtable.Values)
            {
                // Countdowns already at zero are skipped, so each one calls OnSnatchPlaceTurnEmpty
                // only once.
                if (content.leftTime > 0)
                {
                    --content.leftTime;
                    if (content.leftTimeText.Text != null)
                    {
                        content.leftTimeText.Text = Utility.IntToTime((int)(content.leftTime));
                    }

                    if (content.leftTime <= 0)
                    {
                        OnSnatchPlaceTurnEmpty(content.placeId);
                    }
                }
            }
            m_fElapse -= CHECK_TIME;
        }
    }
}
