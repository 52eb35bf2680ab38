/*
 * Drives the world chat tab as a sliding window over NtfManager's shared world chat list, eight
 * messages long once the list holds that many, with nowFirstItem as the list index of the top row.
 * ShowContent fills the window with the newest messages once. PushChat keeps it following new
 * arrivals unless the user has scrolled back, and OnScrollPosition slides it one message when the
 * list is dragged past either end. Rows come from PoolManager, and rows for players are completed
 * asynchronously by player, guild and head image lookups. Sending needs a horn item, and the horn
 * dialog offers to buy one.
 */
using System;
using UnityEngine;
using System.Collections;
using QuadeNo;

public class WorldChatContainer : IContainer
{
    private UIScrollList scrollList;
    private UIButton sendBtn;
    private UITextField inputText;
    private UIButton hornBtn;
    private SpriteText hornNum;
    private GameObject hornBuyShowObj;

    private SpriteLink spriteLink;
    private SItemTemplate itemConfig;
    private SpriteText buyDialogNumText;

    private bool mark = false;
    /// <summary>
    /// Set after the first ShowContent, so the window is filled from the list only once and later
    /// shows keep the rows already built.
    /// </summary>
    private bool sign = false;

    /// <summary>
    /// Set in Awake, so Instance returns null until this component has awoken.
    /// </summary>
    private static IContainer instance;

    /// <summary>
    /// Travels with the asynchronous player info lookup so the callback knows which message and
    /// which row to fill.
    /// </summary>
    private class WorldChatScrollListParam
    {
        public GameObject showObj;
        public ChatMsg msg;
    }

    /// <summary>
    /// List index in AllWorldChat of the top shown row; the window covers this index and the next
    /// seven.
    /// </summary>
    private int nowFirstItem;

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
        spriteLink = gameObject.GetComponent<SpriteLink>();
        scrollList = spriteLink.GetScroll("worldList");
        EZValueChangedDelegate valueChange = new EZValueChangedDelegate(OnScrollPositionChange);
        // Scroll position changes go to OnScrollPosition, which pages older or newer messages in
        // as the list is dragged past its ends.
        scrollList.SetScrollPositionDelegate(valueChange);

        inputText = spriteLink.GetTextField("worldChatInput");
        SpriteText tip = spriteLink.GetSpriteText("worldChatInput");
        LanguageManager.Instance().SetSpriteText(tip, string.Empty);       
        // Restores the unsent draft that OnDestroy stores, so typed text survives the panel being
        // destroyed and rebuilt.
        string msg = StoredData.Instance().GetValueByKey(Consts.Store_WorldChat);
        inputText.Text = msg;

        itemConfig = ConfigInstance.Instance().GetItemTemplate(Consts.HORN_ITEMID);
        if (itemConfig == null)
        {
            Debug.LogError("Horn item id incorrect: " + Consts.HORN_ITEMID);
        }

        sendBtn = spriteLink.GetButton("worldChatBtn");
        // The buttons hold the handler name as a string, so renaming OnClickEnter or
        // OnClickHornBtn means updating these assignments too.
        sendBtn.scriptWithMethodToInvoke = this;
        sendBtn.methodToInvoke = "OnClickEnter";

        hornBtn = spriteLink.GetButton("hornBtn");
        hornBtn.scriptWithMethodToInvoke = this;
        hornBtn.methodToInvoke = "OnClickHornBtn";

        hornNum = spriteLink.GetSpriteText("hornNum");
        hornNum.Text = string.Empty + Hero.Instance().GetItemAmountByID(Consts.HORN_ITEMID);
    }

    void OnDestroy()
    {
        StoredData.Instance().StoreKeyValue(Consts.Store_WorldChat, inputText.Text);
        ReleaseObjs();
    }

    void ReleaseObjs()
    {
        // If Start never ran there are no rows to hand back.
        if (scrollList == null)
        {
            return;
        }

        PoolManager.Instance().ClearScrollList(scrollList);
    }

    public override void ShowContent()
    {
        base.ShowContent();
        // ShowContent can run before Start, so the link and the list are looked up here as well.
        if (spriteLink == null || scrollList == null)
        {
            spriteLink = gameObject.GetComponent<SpriteLink>();
            scrollList = spriteLink.GetScroll("worldList");

        }
        if (!sign)
        {
            ArrayList allWorldChatMsgs = NtfManager.Instance().AllWorldChat;
            // Takes the newest eight; e.g. 20 stored messages give nowFirstItem 12 and rows 12 to
            // 19, while 5 give 0 and rows 0 to 4.
            nowFirstItem = allWorldChatMsgs.Count - 8;
            nowFirstItem = nowFirstItem < 0 ? 0 : nowFirstItem;
            for (int i = nowFirstItem; i < allWorldChatMsgs.Count && i < nowFirstItem + 8; i++)
            {
                WorldChatNtf worldChatNtf = (WorldChatNtf)allWorldChatMsgs[i];
                InsertNewInfo(worldChatNtf.msg, worldChatNtf.isSelf, false);
            }
            scrollList.ScrollToItem(scrollList.Count - 1, 0.5f);
        }
        sign = true;
        MessagePanel.Instance().OnClickWorldChat();
    }

    public override void HideContent()
    {
        base.HideContent();
    }

    void RemoveMessage(int index)
    {
        PoolManager.Instance().RemoveItemFromScrollList(scrollList, index);
    }

    private void InsertNewInfo(ChatMsg msg, bool isSelf, bool begin)
    {
        if (scrollList)
        {
            GameObject showObj = null;
            // The invalid role id marks system news, which gets the simpler prefab with only time
            // and text. Player messages get a row whose name, level, guild and head icon are
            // filled in later by OnPlayerBaseInfoRecved.
            if(msg.stBaseInfo.dwRoleId != Consts.INVALID_ROLEID)
            {
                showObj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_15ChatList_World);
                showObj.transform.parent = transform;
                SpriteLink showObjLink = showObj.GetComponent<SpriteLink>();

                SpriteText infoText = showObjLink.GetSpriteText("time");
                infoText.Text = string.Empty + Utility.UTCToTimeString((Int32)msg.dwSendTime, Consts.DATE_SECOND);
                infoText = showObjLink.GetSpriteText("info");
                LanguageManager.Instance().SetSpriteText(infoText, Utility.BytesToString(msg.szMsg));

                UIButton icon = showObjLink.GetButton("iconBtn");
                EZValueChangedDelegate onClickDele = OnClickView;
                // The icon keeps the sender's role id for OnClickView to read.
                icon.Data = msg.stBaseInfo.dwRoleId;
                icon.SetValueChangedDelegate(onClickDele);

                PlayerBaseInfoRecvDelegate onPlayerInfoRecv = OnPlayerBaseInfoRecved;
                WorldChatScrollListParam param = new WorldChatScrollListParam();
                param.msg = msg;
                param.showObj = showObj;
                // The reply may come later, so the row and its message travel with the request in
                // param.
                OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(msg.stBaseInfo.dwRoleId, onPlayerInfoRecv, param);
            }
            else
            {
                showObj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_45SystemNews);
                showObj.transform.parent = transform;
                SpriteLink showObjLink = showObj.GetComponent<SpriteLink>();
                SpriteText infoText = showObjLink.GetSpriteText("time");
                infoText.Text = string.Empty + Utility.UTCToTimeString((Int32)msg.dwSendTime, Consts.DATE_SECOND);
                infoText = showObjLink.GetSpriteText("info");
                LanguageManager.Instance().SetSpriteText(infoText, Utility.BytesToString(msg.szMsg));
            }

            // begin puts the row at the top, as when paging an older message in; otherwise the row
            // goes at the bottom.
            if (begin)
            {
                scrollList.InsertItem(showObj.GetComponent<UIListItemContainer>(), 0);
            }
            else
            {
                scrollList.InsertItem(showObj.GetComponent<UIListItemContainer>(), scrollList.Count);
            }
        }
    }

    public void PushChat(ChatMsg msg, bool isSelf, bool isFirstTimeReachMax)
    {
        // Skips messages whose sender is the hero unless isSelf is set, which OnClickEnter passes
        // for its local copy.
        if (msg.stBaseInfo.dwRoleId == Hero.Instance().m_Info.dwRoleId && !isSelf)
        {
            return;
        }

        ArrayList allWorldChatMsgs = NtfManager.Instance().AllWorldChat;
        // If the user has scrolled back in history, the window's rows are left alone, e.g. 30
        // messages keep it when nowFirstItem < 21, though its start follows a dropped oldest entry.
        if (nowFirstItem < allWorldChatMsgs.Count - 8 - 1)
        {
            if (!isFirstTimeReachMax && allWorldChatMsgs.Count >= NtfManager.MAX_SAVE_WORLD_CHAT && nowFirstItem > 0)
            {
                nowFirstItem--;
            }
            return;
        }
        
        // Once the list is at its cap, and this is not the push that first filled it, every index
        // counts as shifted down by one, so the top index drops with it. With N entries and the
        // window at N-8, it becomes N-9, and the slide below brings it back to N-8 with the newest
        // row added.
        if(!isFirstTimeReachMax)
        {
            if (allWorldChatMsgs.Count >= NtfManager.MAX_SAVE_WORLD_CHAT)
            {
                nowFirstItem--;
                if (nowFirstItem < 0)
                {
                    nowFirstItem = 0;
                }
            }
        }
        
        // While the list holds eight or fewer messages the window is not yet full, so the new row
        // is just appended; e.g. the fifth message becomes the fifth row.
        if (nowFirstItem == 0 && allWorldChatMsgs.Count <= 8)
        {
            // The last entry is read as the new message, so the caller must have added it to the
            // list first.
            WorldChatNtf worldChatNtf = (WorldChatNtf)allWorldChatMsgs[allWorldChatMsgs.Count - 1];
            InsertNewInfo(worldChatNtf.msg, worldChatNtf.isSelf, false);            
        }
        else
        {
            // Otherwise a position past the bottom is faked so OnScrollPosition drops the top row
            // and appends the next message. For example, with 9 messages and nowFirstItem 0, row 0
            // goes, message 8 is added and nowFirstItem becomes 1.
            OnScrollPosition(1.1f);
        }
        scrollList.ScrollToItem(scrollList.Count - 1, 0.5f);
    }

    private void OnScrollPositionChange(IUIObject sender)
    {
        UIScrollList list = sender as UIScrollList;
        OnScrollPosition(list.ScrollPosition);
    }

    /// <summary>
    /// Positions above 1.0 (past the bottom) or below -0.15 (past the top) slide the window by one
    /// message; positions in between change nothing.
    /// </summary>
    private void OnScrollPosition(float pos)
    {
        bool showAction = false;
        bool reverse = false;
        ArrayList tempAdd = new ArrayList();
        if (pos > 1.0f)
        {
            ArrayList allWorldChatMsgs = NtfManager.Instance().AllWorldChat;
            if (nowFirstItem + 8 < allWorldChatMsgs.Count)
            {
                showAction = true;
                int i = 0;
                // The upper bound nowFirstItem + 1 + 8 limits each call to one newer message.
                for (i = nowFirstItem + 8; i < nowFirstItem + 1 + 8 && i < allWorldChatMsgs.Count; i++)
                {
                    tempAdd.Add(allWorldChatMsgs[i]);
                }
                nowFirstItem += tempAdd.Count;
                reverse = false;
            }
        }
        else if (pos < -0.15f)
        {
            if (nowFirstItem > 0)
            {
                ArrayList allWorldChatMsgs = NtfManager.Instance().AllWorldChat;
                showAction = true;
                int i = 0;
                // Takes the single message just above the window; e.g. nowFirstItem 5 adds message
                // 4 at the top and makes 4 the new top index.
                int start = Mathf.Clamp(nowFirstItem - 1, 0, allWorldChatMsgs.Count);
                for (i = start; i < nowFirstItem && i < allWorldChatMsgs.Count; i++)
                {
                    tempAdd.Add(allWorldChatMsgs[i]);
                }
                nowFirstItem = start;
                reverse = true;
            }
        }

        // For each row added, one is removed from the opposite end, so the number of shown rows
        // stays the same. Moving forward drops the top row, moving back drops the bottom row.
        if (showAction)
        {
            for (int i = 0; i < tempAdd.Count; i++)
            {
                if (reverse)
                {
                    RemoveMessage(scrollList.Count - 1);
                }
                else
                {
                    RemoveMessage(0);
                }
            }
            foreach (WorldChatNtf worldInfo in tempAdd)
            {
                InsertNewInfo(worldInfo.msg, worldInfo.isSelf, reverse);
            }
        }
    }

    private void OnPlayerBaseInfoRecved(SPlayerBaseInfo info, object data)
    {
        if(scrollList == null)
        {
            return;
        }
        
        if(data != null)
        {
            WorldChatScrollListParam param = data as WorldChatScrollListParam;
            ChatMsg msg = param.msg;
            GameObject showObj = param.showObj;
            // Unity's null test also catches a row destroyed before the reply came.
            if(showObj == null)
            {
                return;
            }
            SpriteLink showObjLink = showObj.GetComponent<SpriteLink>();
            SpriteText infoText;
            PackedSprite back = showObjLink.GetPackedSprite("BG");
            // The hero's own messages get a red background, everyone else's the standard white.
            if (msg.stBaseInfo.dwRoleId == Hero.Instance().RoleId)
            {
                back.Color = Consts.CONDITION_RED;
            }
            else
            {
                back.Color = Consts.WORLD_CHAT_ORIGINAL_WHITE;
            }
            // Both zero and INVALID_GUILDID mean no guild. A real guild's name is fetched
            // asynchronously and written by OnGuildBaseInfoRecv into the link passed along.
            if (info.stInfo.dwGuildId != 0 && info.stInfo.dwGuildId != Consts.INVALID_GUILDID)
            {
                GuildBaseInfoRecvDelegate guildInfoDele = OnGuildBaseInfoRecv;            
                GuildBaseInfoMgr.Instance().GetGuildBaseInfo(info.stInfo.dwGuildId, info.stInfo.dwRoleId, guildInfoDele, showObjLink);
            }
            else
            {
                infoText = showObjLink.GetSpriteText("guildName");
                LanguageManager.Instance().SetSpriteTextWithStringId(infoText, "static.noGuild");
            }
            infoText = showObjLink.GetSpriteText("name");
            LanguageManager.Instance().SetSpriteText(infoText, Utility.BytesToString(info.stInfo.szName));
            infoText = showObjLink.GetSpriteText("level");
            infoText.Text = string.Empty + info.stInfo.wLevel;

            PackedSprite headIcon = showObjLink.GetPackedSprite("headIcon");

            // An inactive head icon is switched on for the frame and material setup, then switched
            // off again, leaving its visibility as it was.
            bool actived = headIcon.gameObject.active;
            if (!actived)
            {
                headIcon.gameObject.SetActiveRecursively(true);
            }
            headIcon.PlayAnim(0);
            headIcon.PauseAnim();
            // The frame from gender and race is set first. When the image named by szImage loads,
            // OnHeadIconLoaded swaps in that material with UVs covering the whole texture.
            headIcon.SetCurFrame(Consts.GetRoleAvatar(info.stInfo.byGender, info.stInfo.byRace));
            MaterialLoadedDelegate materialLoaded = new MaterialLoadedDelegate(OnHeadIconLoaded);
            ImageManager.Instance().GetMaterial(Utility.BytesToString(info.stInfo.szImage), materialLoaded, headIcon);

            if (!actived)
            {
                headIcon.gameObject.SetActiveRecursively(false);
            }
        }
    }

    private void OnGuildBaseInfoRecv(SGuildDisplayInfo guildInfo, object obj)
    {
        if (obj != null)
        {
            SpriteLink showObjLink = obj as SpriteLink;
            SpriteText infoText = showObjLink.GetSpriteText("guildName");
            LanguageManager.Instance().SetSpriteText(infoText, Utility.BytesToString(guildInfo.szName));
        }
    }

    private void OnHeadIconLoaded(Material material, object obj)
    {
        if (obj == null)
        {
            return;
        }
        Utility.DebugStr("On head icon loaded: " + material);
        PackedSprite showObj = obj as PackedSprite;
        if (null != showObj)
        {
            showObj.SetMaterial(material);
            showObj.SetUVs(new Rect(0.0f, 0.0f, 1.0f, 1.0f));
        }
    }

    public void OnClickView(IUIObject sender)
    {
        UIButton btn = sender as UIButton;
        UInt32 roleId = (UInt32)btn.Data;
        Utility.DebugStr("On thumbnail click, roleId: " + roleId);
        if (roleId == Hero.Instance().m_Info.dwRoleId)
        {
            return;
        }
        // The comparison panel is registered under the role id before the player info query is
        // sent; if no panel could be pushed, nothing is sent.
        GameObject showObj = MoveManager.Instance().PushShowObj(btn, OtherPlayerMgr.Instance().roleComparePrefab);
        if (showObj != null)
        {
            OtherPlayerMgr.Instance().AddOtherPanel(roleId, showObj);
        }
        else
        {
            Debug.LogError("What happened?");
            return;
        }
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGQueryPlayerInfoReq(roleId, 1), builder.GetPacket());
    }

    public void OnClickHornBtn()
    {
        // Only one horn dialog exists at a time; ExitUseDialog clears the field so the next click
        // builds a fresh one.
        if (hornBuyShowObj)
        {
            return;
        }

        if (hornBuyShowObj == null)
        {
            hornBuyShowObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_03BagItemBuy)) as GameObject;
        }

        SpriteLink hornBuyShowObjLink = hornBuyShowObj.GetComponent<SpriteLink>();
        SpriteText infoText = hornBuyShowObjLink.GetSpriteText("name");
        LanguageManager.Instance().SetSpriteTextWithStringId(infoText, itemConfig.strName);

        PackedSprite itemIcon = hornBuyShowObjLink.GetPackedSprite("icon");
        itemIcon.PlayAnim(0);
        itemIcon.PauseAnim();
        // Template icon numbers count from 1 and frames from 0; e.g. strIcon "3" shows frame 2.
        itemIcon.SetCurFrame(int.Parse(itemConfig.strIcon) - 1);
        PackedSprite itemQuality = hornBuyShowObjLink.GetPackedSprite("quality");
        itemQuality.PlayAnim(0);
        itemQuality.PauseAnim();
        itemQuality.SetCurFrame((int)itemConfig.byQuality);
        infoText = hornBuyShowObjLink.GetSpriteText("info");
        object []p = new object[] { itemConfig.dwValue };
        LanguageManager.Instance().SetSpriteTextWithStringId(infoText, itemConfig.strDetail, p);

        buyDialogNumText = hornBuyShowObjLink.GetSpriteText("num");
        buyDialogNumText.Text = string.Empty + Hero.Instance().GetItemAmountByID(Consts.HORN_ITEMID);

        infoText = hornBuyShowObjLink.GetSpriteText("price");
        infoText.Text = string.Empty + itemConfig.dwBuyPrice;
        infoText = hornBuyShowObjLink.GetSpriteText("desc");
        // The description and the use button are hidden by scaling them to zero, leaving a
        // buy-only dialog.
        infoText.gameObject.transform.localScale = Vector3.zero;

        UIButton exitButton = hornBuyShowObjLink.GetButton("exitBtn");
        exitButton.scriptWithMethodToInvoke = this;
        exitButton.methodToInvoke = "ExitUseDialog";

        UIButton useButton = hornBuyShowObjLink.GetButton("useBtn");
        useButton.gameObject.transform.localScale = Vector3.zero;

        UIButton buyButton = hornBuyShowObjLink.GetButton("buyBtn");
        buyButton.scriptWithMethodToInvoke = this;
        buyButton.methodToInvoke = "OnClickBuyItem";

        // The cancel path also runs ExitUseDialog, so the dialog object is destroyed whichever way
        // it closes.
        ModuleDialogManager.OnClickCancelDelegate cancelDele = new ModuleDialogManager.OnClickCancelDelegate(ExitUseDialog);
        ModuleDialogManager.Instance().ShowCustomModuleDialog(hornBuyShowObj, exitButton, cancelDele);
    }

    private void ExitUseDialog()
    {
        if (hornBuyShowObj)
        {
            Destroy(hornBuyShowObj);
            hornBuyShowObj = null;
        }
    }

    private void OnClickBuyItem()
    {
        Utility.DebugStr("Buy horn: " + Consts.HORN_ITEMID);
        // Buying needs the price in the hero's money; short of that, a recharge prompt appears and
        // no request is sent.
        if (itemConfig.dwBuyPrice > Hero.Instance().m_Info.dwMoney)
        {
            SecondModuleDialogManager.Instance().ShowModuleDialog("static.rechargeProTitle", "static.rechargeProInfo", ENModuleDialogType.ModuleDlg_OK);
            return;
        }
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGBuyItemReq(Consts.HORN_ITEMID, 1), builder.GetPacket());
    }

    public void ReceiveNewWorldChat()
    {
    }

    /// <summary>
    /// Sends the typed line to world chat; each line costs a horn, so without one the horn dialog
    /// opens instead. The line shows at once, as the server's copy of it is dropped.
    /// </summary>
    public void OnClickEnter()
    {
        if (Hero.Instance().GetItemAmountByID(Consts.HORN_ITEMID) == 0)
        {
            OnClickHornBtn();
            return;
        }

        string msgString = inputText.Text;
        // Each filter word is replaced with "**" in turn; e.g. "hi foo" becomes "hi **" when foo
        // is listed.
        foreach (object item in ConfigInstance.Instance().AllFilterItems)
        {
            msgString = msgString.Replace(item.ToString(), "**");
        }

        // The checks run on the filtered text. Empty text and text over 1024 characters are not
        // sent, and the input then keeps its contents.
        if (msgString != string.Empty && msgString.Length <= 1024)
        {
            ChatMsg cMsg = new ChatMsg();
            cMsg.stBaseInfo = new PlayerDisBaseInfo();
            cMsg.stBaseInfo.dwRoleId = Hero.Instance().m_Info.dwRoleId;
            cMsg.dwSendTime = (UInt32)Utility.GetNowUTC();
            cMsg.stBaseInfo.szName = Hero.Instance().m_Info.szName;
            cMsg.szMsg = Utility.StringToBytes(msgString);
            // The local copy carries isSelf true, which is what lets PushChat accept a message
            // from the hero.
            NtfManager.Instance().AddWorldChat(cMsg, true);
            PacketBuilder pBuilder = new PacketBuilder();
            GMNetManager.Instance().SendData(pBuilder.CGChatSend((byte)EN_ChatType.Chat_World, 0, msgString), pBuilder.GetPacket());
            inputText.Text = string.Empty;
        }
    }

    public void Refresh()
    {
        // Either label may not exist yet or may be destroyed; Unity's bool test skips both cases.
        if (hornNum)
        {
            hornNum.Text = string.Empty + Hero.Instance().GetItemAmountByID(Consts.HORN_ITEMID);
        }

        if (buyDialogNumText)
        {
            buyDialogNumText.Text = string.Empty + Hero.Instance().GetItemAmountByID(Consts.HORN_ITEMID);
        }
    }
}
