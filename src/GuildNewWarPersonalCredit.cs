/*
 * Shows the player's personal credit ranking for the new guild war as a paged scroll list, and
 * lets the player claim a prize based on rank. ShowContent asks the server for the page at
 * nowCursor. OnRecvListAck receives the reply and rebuilds the list as a previous-page button, the
 * page's rank rows and a next-page button, dropping either button on the first or last page. Each
 * row then requests player and guild details, and the replies come back through callbacks. These
 * callbacks fill the row whose index was tagged on the request, unless listVersion has changed
 * since then. The page buttons and the my-rank button only send a new request, so the list changes
 * only when a reply arrives.
 */
using UnityEngine;
using QuadeNo;

public class GuildNewWarPersonalCredit : IContainer
{
	/// <summary>
	/// Set in Awake to the live component, so Instance returns null before the first Awake.
	/// </summary>
	private static IContainer instance;
	void Awake()
	{
		instance = this;
	}
	
	public static IContainer Instance()
	{
		return instance;
	}

    UIScrollList scrollList;

    UIButton myRankBtn;

    SpriteText myRankText;

	UIButton prizeBtn;

    private bool hasEntered = false;
    /// <summary>
    /// Set by OnMyRankClick and cleared by the next page reply, which then scrolls to the player's
    /// own row instead of the first row.
    /// </summary>
    private bool isSearchingMyRank = false;

    /// <summary>
    /// Number of rows on the current page, copied from the reply's dwPagePlayersNum and used as the
    /// row loop bound.
    /// </summary>
    private ushort rankCount = 0;
    /// <summary>
    /// Zero-based page index of the page shown last; the previous/next buttons request nowCursor -
    /// 1 and nowCursor + 1.
    /// </summary>
    private ushort nowCursor = 0;
    /// <summary>
    /// Page index that holds the player's own rank, as reported by the server; OnMyRankClick
    /// requests this page.
    /// </summary>
    private ushort MyIndex = 0;

    /// <summary>
    /// 65535 is the sentinel for "no rank": the label shows the noPost string, OnMyRankClick does
    /// nothing, and the prize lookup is made with this value.
    /// </summary>
    private ushort myRank = 65535;
    /// <summary>
    /// Setting the value also refreshes myRankText, so assigning MyRank to itself, as ShowContent
    /// does, redraws the label.
    /// </summary>
    private ushort MyRank
    {
        get
        {
            return myRank;
        }
        set
        {
            myRank = value;
            if (myRankText)
            {
                if (myRank == 65535)
                {
                    LanguageManager.Instance().SetSpriteTextWithStringId(myRankText, "static.noPost");
                }
                else
                {
                    myRankText.Text = "" + myRank;
                }
            }
        }
    }

    /// <summary>
    /// Rows per page; it is used only to decide whether the current page is the last one.
    /// </summary>
    private byte pageSize = 20;
    /// <summary>
    /// Increased on each full rebuild and sent with every asynchronous info request, so replies for
    /// rows built earlier can be recognised and dropped.
    /// </summary>
    private int listVersion = 0;

    /// <summary>
    /// Looks up the child widgets by name through SpriteLink; the names must match the prefab, or
    /// the later calls on these fields fail.
    /// </summary>
    void Start()
    {
        SpriteLink spriteLink = gameObject.GetComponent<SpriteLink>();
        scrollList = spriteLink.GetScroll("personalScrollList");
        myRankBtn = spriteLink.GetButton("myRankBtn");
        myRankText = spriteLink.GetSpriteText("myRank");
        prizeBtn = spriteLink.GetButton("prizeBtn");
        // EZ-style buttons call the method named in methodToInvoke on scriptWithMethodToInvoke, so
        // renaming OnClickPrize breaks the button without a compile error.
        prizeBtn.scriptWithMethodToInvoke = this;
        prizeBtn.methodToInvoke = "OnClickPrize";
    }

	GameObject awardObj;
	SpriteLink showSpriteLink;
	/// <summary>
	/// Opens a prize preview for MyRank. It is refused while the war state is Active or CD, and it
	/// shows a message when no bonus template matches the rank. Otherwise it fills up to two reward
	/// slots, each shown as equipment or as an item depending on its id.
	/// </summary>
	void OnClickPrize()
	{
		EN_NewGuildWar_State curState = (GuildNewWarContainer.Instance() as GuildNewWarContainer).State;
		if(curState == EN_NewGuildWar_State.NewGuildWarState_Active
			|| curState == EN_NewGuildWar_State.NewGuildWarState_CD)
		{
			SecondModuleDialogManager.Instance().ShowModuleDialog(
				"static.newGuildWar.notEnd",
				"static.newGuildWar.notEndInfo",
				ENModuleDialogType.ModuleDlg_OK,
				null, null, null);
			return;
		}
		
		// With MyRank still at 65535, this lookup is done with that sentinel; a null result leads
		// to the award-info message below.
		SNewGuildWarBonusTemplate nwgb = ConfigInstance.Instance().GetNewGuildWarBonusByRank(MyRank);
		if(nwgb == null)
		{
			SecondModuleDialogManager.Instance().ShowModuleDialog(
				"static.newGuildWar.awardTitle",
				"static.newGuildWar.awardInfo",
				ENModuleDialogType.ModuleDlg_OK,
				null, null, null);
			return;
		}
		
		// A second click does nothing once awardObj has been created.
		if(awardObj != null)
			return;
		
		awardObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_96WarPrize)) as GameObject;
		showSpriteLink = awardObj.GetComponent<SpriteLink>();
		UIButton closeBtn = showSpriteLink.GetButton("closeBtn");
		ModuleDialogManager.Instance().ShowCustomModuleDialog(awardObj, closeBtn, null);
		
		SpriteText showTitle = showSpriteLink.GetSpriteText("title");
		LanguageManager.Instance().SetSpriteTextWithStringId(showTitle, "static.crete.awardInfo", new object[]{MyRank});
		
		
		SpriteText ItemNum1 = showSpriteLink.GetSpriteText("num1");
		ItemNum1.Text = "" +nwgb.itemNum1;
		SpriteText ItemNum2 = showSpriteLink.GetSpriteText("num2");
		SpriteText showName1 = showSpriteLink.GetSpriteText("name1");
		SpriteText showName2 = showSpriteLink.GetSpriteText("name2");
		// A zero count for the second reward blanks its number and name, and its icons stay hidden
		// because the block below is entered only for equipment or item ids.
		if(nwgb.itemNum2 == 0)
		{
			ItemNum2.Text = "";
			showName2.Text = "";
		}
		else
		{
			ItemNum2.Text = "" +nwgb.itemNum2;
		}
		
		
		// Every icon starts hidden at zero scale; only the icons matching each reward's kind are
		// scaled back to one below.
		PackedSprite rank1Icon = showSpriteLink.GetPackedSprite("rankIcon1");
		rank1Icon.transform.localScale = Vector3.zero;
		PackedSprite rank2Icon = showSpriteLink.GetPackedSprite("rankIcon2");
		rank2Icon.transform.localScale = Vector3.zero;
		PackedSprite item1Icon = showSpriteLink.GetPackedSprite("itemIcon1");
		item1Icon.transform.localScale = Vector3.zero;
		PackedSprite item2Icon = showSpriteLink.GetPackedSprite("itemIcon2");
		item2Icon.transform.localScale = Vector3.zero;
		PackedSprite equip1Icon = showSpriteLink.GetPackedSprite("equipIcon1");
		equip1Icon.transform.localScale = Vector3.zero;
		PackedSprite equip2Icon = showSpriteLink.GetPackedSprite("equipIcon2");
		equip2Icon.transform.localScale = Vector3.zero;
		
		// An equipment reward shows a quality frame plus an equipment icon. Frames are zero-based
		// while quality and icon ids are one-based; for example, quality 3 selects frame 2.
		if(Consts.IsEquip(nwgb.itemId1))
		{
			rank1Icon.transform.localScale = Vector3.one;
			equip1Icon.transform.localScale = Vector3.one;
			
			QuadeNo.SEquipTemplate et = ConfigInstance.Instance().GetEquipTemplate(nwgb.itemId1);
			LanguageManager.Instance().SetSpriteTextWithStringId(showName1, et.strName);
			
			rank1Icon.PlayAnim(0);
			rank1Icon.PauseAnim();
			rank1Icon.SetCurFrame(et.byQuality-1);
			
			equip1Icon.PlayAnim(0);
			equip1Icon.PauseAnim();
			// strIcon holds a one-based frame number as text, and int.Parse throws if it is not
			// numeric.
			equip1Icon.SetCurFrame(int.Parse(et.strIcon)-1);
		}
		else if(Consts.IsItem(nwgb.itemId1))
		{
			rank1Icon.transform.localScale = Vector3.one;
			item1Icon.transform.localScale = Vector3.one;
			
			QuadeNo.SItemTemplate it = ConfigInstance.Instance().GetItemTemplate(nwgb.itemId1);
			LanguageManager.Instance().SetSpriteTextWithStringId(showName1, it.strName);
			
			item1Icon.PlayAnim(0);
			item1Icon.PauseAnim();
			item1Icon.SetCurFrame(int.Parse(it.strIcon)-1);
		}
		
		// Same handling for the second reward slot. An id that is neither equipment nor an item
		// leaves both second-slot icons hidden.
		if(Consts.IsEquip(nwgb.itemId2))
		{
			rank2Icon.transform.localScale = Vector3.one;
			equip2Icon.transform.localScale = Vector3.one;
			
			QuadeNo.SEquipTemplate et = ConfigInstance.Instance().GetEquipTemplate(nwgb.itemId2);
			LanguageManager.Instance().SetSpriteTextWithStringId(showName2, et.strName);
			
			rank2Icon.PlayAnim(0);
			rank2Icon.PauseAnim();
			rank2Icon.SetCurFrame(et.byQuality-1);
			
			equip2Icon.PlayAnim(0);
			equip2Icon.PauseAnim();
			equip2Icon.SetCurFrame(int.Parse(et.strIcon)-1);
		}
		else if(Consts.IsItem(nwgb.itemId2))
		{
			rank2Icon.transform.localScale = Vector3.one;
			item2Icon.transform.localScale = Vector3.one;
			
			QuadeNo.SItemTemplate it = ConfigInstance.Instance().GetItemTemplate(nwgb.itemId2);
			LanguageManager.Instance().SetSpriteTextWithStringId(showName2, it.strName);
			
			item2Icon.PlayAnim(0);
			item2Icon.PauseAnim();
			item2Icon.SetCurFrame(int.Parse(it.strIcon)-1);
		}
		
		// Confirming goes through OnClickConfirmPrize, which sends the claim request.
		UIButton okBtn = showSpriteLink.GetButton("okBtn");
		okBtn.scriptWithMethodToInvoke = this;
		okBtn.methodToInvoke = "OnClickConfirmPrize";
	}
	
	/// <summary>
	/// Sends the award claim with type 2 and closes the dialog without waiting for the server's
	/// answer.
	/// </summary>
	void OnClickConfirmPrize()
	{
		PacketBuilder pb = new PacketBuilder();
		uint uiType = 2;
		GMNetManager.Instance().SendData(pb.CGPlayerAwardReq(uiType), pb.GetPacket());
		ModuleDialogManager.Instance().CloseDialog();
	}
	
    void OnDestroy()
    {
        ReleaseObjs();
    }

    /// <summary>
    /// Returns the list's pooled rows to PoolManager; it is used both on destroy and before each
    /// rebuild.
    /// </summary>
    void ReleaseObjs()
    {
        if (scrollList == null)
        {
            return;
        }
        PoolManager.Instance().ClearScrollList(scrollList);
    }

    /// <summary>
    /// Rebuilds the list skeleton as two pooled page buttons, prev at index 0 and next at index 1.
    /// Rows are later inserted between them starting at index 1, so the list reads prev, rows,
    /// next.
    /// </summary>
    void RenewScrollList()
    {
        if (null == scrollList)
        {
            return;
        }
        ReleaseObjs();
        GameObject obj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_39PageButton);
        SpriteLink spriteLink = obj.GetComponent<SpriteLink>();
        UIButton m_btn = spriteLink.GetButton("btn");
        m_btn.scriptWithMethodToInvoke = this;
        m_btn.methodToInvoke = "OnPrevPageClick";
        SpriteText textLabel = spriteLink.GetSpriteText("text");
        LanguageManager.Instance().SetSpriteTextWithStringId(textLabel, "static.prevPage");
        // The prev button must be added first; the page handlers assume it sits at index 0 and
        // remove it from there on page 0.
        scrollList.AddItem(obj);

        obj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_39PageButton);
        spriteLink = obj.GetComponent<SpriteLink>();
        m_btn = spriteLink.GetButton("btn");
        m_btn.scriptWithMethodToInvoke = this;
        m_btn.methodToInvoke = "OnNextPageClick";
        textLabel = spriteLink.GetSpriteText("text");
        LanguageManager.Instance().SetSpriteTextWithStringId(textLabel, "static.nextPage");
        scrollList.AddItem(obj);
    }

	//换页
    public void OnRecvListAck(GC_ACTIVITY_PLAYER_RANK_ACK Data)
    {
		// Emptied before OnRecvUsePage, which also releases pooled items and rebuilds the
		// skeleton.
		scrollList.ClearList(true);
        OnRecvUsePage(Data);
    }

    /// <summary>
    /// Rebuilds the whole list for one page reply and stores the rank fields. It inserts one row
    /// per player, starts the asynchronous detail requests, then scrolls either to the player's own
    /// row (after a my-rank search) or to the first row.
    /// </summary>
    private void OnRecvUsePage(GC_ACTIVITY_PLAYER_RANK_ACK Data)
    {
        MyIndex = (ushort) Data.dwMyPageIndex;
		MyRank = (ushort)Data.dwRank;
        rankCount = (ushort)Data.dwPagePlayersNum;
        // Rows go after the prev button at index 0; this drops to 0 when the prev button is
        // removed on the first page.
        int startindex = 1;
        // Increased before any row is requested, so every request from this rebuild carries the
        // new version.
        ++listVersion;
		RenewScrollList();

        // On the first page there is nothing before it, so the prev button at index 0 is removed.
        if (Data.dwPageIndex == 0)
        {
            PoolManager.Instance().RemoveItemFromScrollList(scrollList, 0);
            startindex = 0;
        }

        // Last-page test. With 45 players, page 2 gives 3 * 20 = 60 >= 45, so the next button
        // goes; page 1 gives 40 < 45, so it stays.
        if ((Data.dwPageIndex + 1) * pageSize >= Data.dwTotalPlayersNum)
        {
            PoolManager.Instance().RemoveItemFromScrollList(scrollList, scrollList.Count - 1);
        }


        GameObject nd;
        int ScrollToIdx = 0;
        // When no one is ranked, the list keeps only whatever page buttons survived the two checks
        // above.
        if (Data.dwTotalPlayersNum <= 0)
        {
            return;
        }
        // Reads stPagePlayersInfo by index up to rankCount, so the array must hold at least
        // dwPagePlayersNum entries.
        for (int i = 0; i < rankCount; i++)
        {
            nd = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_76GuildWar);
            SpriteLink spriteLink = nd.GetComponent<SpriteLink>();
            SpriteText playerLabel = spriteLink.GetSpriteText("credit");
            playerLabel.Text = "" + Data.stPagePlayersInfo[i].dwCredit;
            SpriteText rankLabel = spriteLink.GetSpriteText("rank");
            PackedSprite iconTop3 = spriteLink.GetPackedSprite("top3Icon");

            // Ranks 1 to 3 show a medal frame (rank - 1, so rank 1 uses frame 0) instead of the
            // number; higher ranks show the number and hide the medal.
            if (Data.stPagePlayersInfo[i].dwRank > 3)
            {
                rankLabel.transform.localScale = Vector3.one;
                iconTop3.transform.localScale = Vector3.zero;
                rankLabel.Text = "" + Data.stPagePlayersInfo[i].dwRank;
            }
            else
            {
                rankLabel.transform.localScale = Vector3.zero;
                iconTop3.transform.localScale = Vector3.one;
                iconTop3.PlayAnim(0);
                iconTop3.PauseAnim();
                iconTop3.SetCurFrame((int)Data.stPagePlayersInfo[i].dwRank - 1);
            }

            // Inserting at startindex + i keeps the rows in server order and before the trailing
            // next button.
            scrollList.InsertItem(nd.GetComponent<UIListItemContainer>(), startindex + i);
            scrollList.ScrollToItem(scrollList.Count - 1, 0.5f);
            // Remembers the list index of the player's own row, for the my-rank scroll at the end.
            if (Data.stPagePlayersInfo[i].dwRoleID == Hero.Instance().m_Info.dwRoleId)
            {
				ScrollToIdx = startindex + i;
            }
			// Names, levels and heads arrive asynchronously; the list index passed as data tells
			// the callback which row to fill, and the list version drops a reply for an earlier page.
			PlayerBaseInfoRecvDelegate onPlayerBaseInfoRecv = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
			OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.stPagePlayersInfo[i].dwRoleID, onPlayerBaseInfoRecv, new int[] { startindex + i, listVersion });
        }

        // Only updated after the rows are built, so the prev and next buttons step from the page
        // actually shown.
        nowCursor = (ushort)Data.dwPageIndex;
        // The final scroll overrides the per-row scroll calls made in the loop.
        if (isSearchingMyRank)
        {
            scrollList.ScrollToItem(ScrollToIdx, 0.5f);
            isSearchingMyRank = false;
        }
        else
        {
            scrollList.ScrollToItem(startindex, 0.5f);
        }
    }

	//滚动
    private void OnRecvUseScroll(GC_ACTIVITY_PLAYER_RANK_ACK Data)
    {
        // Adds a page to the existing list without a full rebuild when the requested page is next
        // to the current one. Any other page rebuilds the skeleton first. It does not change
        // listVersion.
        MyIndex = (ushort)Data.dwMyPageIndex;
        MyRank = (ushort)Data.dwRank;
        rankCount = (ushort)Data.dwPagePlayersNum;
        int startindex = 0;

        // For the next page, rows go just before the trailing next button (Count - 1). For the
        // previous page, they go right after the prev button at index 0.
        if (Data.dwPageIndex == nowCursor + 1)
        {
            startindex = scrollList.Count - 1;
        }
        else if (Data.dwPageIndex == nowCursor - 1)
        {
            startindex = 1;
        }
        else
        {
            // A jump to a page that is not adjacent rebuilds the skeleton, so rows start after the
            // new prev button.
            RenewScrollList();
            startindex = 1;
        }

        // Removing index 0 on the first page shifts every later index down by one, so startindex
        // is decreased to match.
        if (Data.dwPageIndex == 0 && scrollList.Count > 0)
        {
            PoolManager.Instance().RemoveItemFromScrollList(scrollList, 0);
            startindex--;
        }

        if ((Data.dwPageIndex + 1) * pageSize >= Data.dwTotalPlayersNum)
        {
            PoolManager.Instance().RemoveItemFromScrollList(scrollList, scrollList.Count - 1);
        }


        GameObject nd;
        int ScrollToIdx = 0;
        // This check uses the page's row count, where OnRecvUsePage checks the total player count.
        if (Data.dwPagePlayersNum <= 0)
        {
            return;
        }
        for (int i = 0; i < rankCount; i++)
        {
            // Rows here come from a different pooled prefab than the one OnRecvUsePage uses.
            nd = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_74WarRank);
            SpriteLink spriteLink = nd.GetComponent<SpriteLink>();
            SpriteText playerLabel = spriteLink.GetSpriteText("credit");
            playerLabel.Text = "" + Data.stPagePlayersInfo[i].dwCredit;
            SpriteText rankLabel = spriteLink.GetSpriteText("rank");
            PackedSprite iconTop3 = spriteLink.GetPackedSprite("top3Icon");
            if (Data.stPagePlayersInfo[i].dwRank > 3)
            {
                rankLabel.transform.localScale = Vector3.one;
                iconTop3.transform.localScale = Vector3.zero;
                rankLabel.Text = "" + Data.stPagePlayersInfo[i].dwRank;
            }
            else
            {
                rankLabel.transform.localScale = Vector3.zero;
                iconTop3.transform.localScale = Vector3.one;
                iconTop3.PlayAnim(0);
                iconTop3.PauseAnim();
                iconTop3.SetCurFrame((int)Data.stPagePlayersInfo[i].dwRank);
            }

            scrollList.InsertItem(nd.GetComponent<UIListItemContainer>(), startindex + i);
            scrollList.ScrollToItem(scrollList.Count - 1, 0.5f);
            if (Data.stPagePlayersInfo[i].dwRoleID == Hero.Instance().m_Info.dwRoleId)
            {
				ScrollToIdx = startindex + i;
            }
			PlayerBaseInfoRecvDelegate onPlayerBaseInfoRecv = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
			OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.stPagePlayersInfo[i].dwRoleID, onPlayerBaseInfoRecv, new int[] { startindex + i, listVersion });
        }

        nowCursor = (ushort)Data.dwPageIndex;
        if (isSearchingMyRank)
        {
            scrollList.ScrollToItem(ScrollToIdx, 0.5f);
            isSearchingMyRank = false;
        }
        else
        {
            scrollList.ScrollToItem(startindex, 0.5f);
        }
    }

    /// <summary>
    /// Fills a row's name, level, head icon, guild and click handler once player details arrive.
    /// The target row comes from the tag [row index, listVersion] passed with the request.
    /// </summary>
    private void OnPlayerBaseInfoRecv(SPlayerBaseInfo playerInfo, object data)
    {
        if (scrollList == null)
        {
            return;
        }
        // The index is the row position recorded when the request was sent; a reply from before
        // the list was rebuilt is dropped.
        int[] tag = (int[])data;
        if (tag[1] != listVersion)
        {
            return;
        }
        // The index points into the current list, so it is valid only while no items have been
        // inserted or removed before it since the request.
        int index = tag[0];
        GameObject nd = scrollList.GetItem(index).gameObject;
        if (nd == null)
        {
            return;
        }
        SpriteLink spriteLink = nd.GetComponent<SpriteLink>();
        SpriteText playerLabel = spriteLink.GetSpriteText("player");
		LanguageManager.Instance().SetSpriteText(playerLabel, Utility.BytesToString(playerInfo.stInfo.szName));
        playerLabel = spriteLink.GetSpriteText("level");
        playerLabel.Text = "" + playerInfo.stInfo.wLevel;
        PackedSprite headIcon = spriteLink.GetPackedSprite("headIcon");
        // The head icon may be inactive. It is switched on while its frame and material request
        // are set, then its earlier active state is restored.
        bool isActive = headIcon.gameObject.active;
        if (!isActive)
        {
            headIcon.gameObject.SetActiveRecursively(true);

        }
        headIcon.PlayAnim(0);
        headIcon.PauseAnim();
        headIcon.SetCurFrame(Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));
        MaterialLoadedDelegate onHeadIconLoaded = new MaterialLoadedDelegate(OnHeadIconLoaded);
        ImageManager.Instance().GetMaterial(Utility.BytesToString(playerInfo.stInfo.szImage), onHeadIconLoaded, headIcon);

        if (!isActive)
        {
            headIcon.gameObject.SetActiveRecursively(false);
        }

        playerLabel = spriteLink.GetSpriteText("guildName");
		// A guild id of 0 or INVALID_GUILDID means no guild. Otherwise the guild name is fetched
		// asynchronously with the same tag, so it is dropped after a rebuild too.
		if (playerInfo.stInfo.dwGuildId == 0 || playerInfo.stInfo.dwGuildId == Consts.INVALID_GUILDID)
		{
			LanguageManager.Instance().SetSpriteTextWithStringId(playerLabel, "static.noGuild");
		}
		else
		{
			GuildBaseInfoRecvDelegate onGuildBaseInfoRecv = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);
			GuildBaseInfoMgr.Instance().GetGuildBaseInfo(playerInfo.stInfo.dwGuildId, playerInfo.stInfo.dwRoleId, onGuildBaseInfoRecv, tag);
		}

        UIButton icon = spriteLink.GetButton("iconBtn");
        EZValueChangedDelegate del = this.OnClickView;
        icon.SetValueChangedDelegate(del);
        // The role id is stored on the button so that OnClickView can tell which player was
        // clicked.
        icon.Data = playerInfo.stInfo.dwRoleId;


        PackedSprite BGColor = spriteLink.GetPackedSprite("BGColor");
        // The player's own row gets SELF_RANK_BG, and every other row gets OTHER_RANK_BG.
        if (playerInfo.stInfo.dwRoleId == Hero.Instance().m_Info.dwRoleId)
        {
            BGColor.Color = Consts.SELF_RANK_BG;
        }
        else
        {
            BGColor.Color = Consts.OTHER_RANK_BG;
        }
    }

    /// <summary>
    /// Writes the guild name into the row tagged on the request, after the same null and version
    /// checks as the player callback.
    /// </summary>
    private void OnGuildBaseInfoRecv(SGuildDisplayInfo info, object data)
    {
        if (scrollList == null)
        {
            return;
        }
        int[] tag = (int[])data;
        if (tag[1] != listVersion)
        {
            return;
        }
        int index = tag[0];
        GameObject nd = scrollList.GetItem(index).gameObject;
        if (nd == null)
        {
            return;
        }
        SpriteLink spriteLink = nd.GetComponent<SpriteLink>();
        SpriteText playerLabel = spriteLink.GetSpriteText("guildName");
		LanguageManager.Instance().SetSpriteText(playerLabel, Utility.BytesToString(info.szName));
    }

    /// <summary>
    /// obj is the head icon passed as context to GetMaterial. The loaded material replaces its
    /// sprite, and UVs of (0, 0, 1, 1) show the whole texture instead of one atlas frame.
    /// </summary>
    private void OnHeadIconLoaded(Material material, object obj)
    {
        if (obj == null)
        {
            return;
        }
        PackedSprite head = (obj as PackedSprite);
        if (null != head)
        {
            head.SetMaterial(material);
            head.SetUVs(new Rect(0, 0, 1, 1));
        }
    }

    /// <summary>
    /// Opens the comparison panel for the clicked row's player, then queries that player's info
    /// from the server.
    /// </summary>
    private void OnClickView(IUIObject sender)
    {
        UIButton btn = sender as UIButton;
        uint otherRoleId = (uint)btn.Data;
        Utility.DebugStr("On thumbnail click, roleId: " + otherRoleId);
        // Clicking your own row does nothing.
        if (otherRoleId == Hero.Instance().m_Info.dwRoleId)
        {
            return;
        }

        // If no panel object comes back, nothing is registered and no query is sent.
        GameObject objPlayerOSM = MoveManager.Instance().PushShowObj(btn, OtherPlayerMgr.Instance().roleComparePrefab);
        if (objPlayerOSM != null)
        {
            OtherPlayerMgr.Instance().AddOtherPanel(otherRoleId, objPlayerOSM);
        }
        else
        {
            Debug.LogError("What happened?");
            return;
        }
        PacketBuilder pb = new PacketBuilder();
        GMNetManager.Instance().SendData(pb.CGQueryPlayerInfoReq(otherRoleId, 1), pb.GetPacket());
    }

	public override void HideContent ()
	{
        base.HideContent();
	}

    /// <summary>
    /// Each time the tab is shown, it re-requests the current page, wires the my-rank button and
    /// redraws the rank label.
    /// </summary>
    public override void ShowContent()
    {
        base.ShowContent();
        SendRequest(nowCursor);
        if (myRankBtn)
        {
            myRankBtn.scriptWithMethodToInvoke = this;
            myRankBtn.methodToInvoke = "OnMyRankClick";
        }
        MyRank = MyRank;
    }

    /// <summary>
    /// A cursor of 32768 or more reads as negative when cast to short and is reset to 0. For
    /// example, (ushort)(0 - 1) = 65535 becomes -1 and is sent as page 0.
    /// </summary>
    void SendRequest(ushort cursor)
    {
        if ((short)cursor < 0)
        {
            Debug.LogWarning("Cursor is negative: " + (short)cursor);
            cursor = 0;
        }
        PacketBuilder pb = new PacketBuilder();
        uint type = 1;
        uint subType = 2;
        GMNetManager.Instance().SendData(pb.CGActivityPlayerRankReq(type, subType, cursor), pb.GetPacket());
    }

    /// <summary>
    /// Requests the page holding the player's rank and marks the search, so the reply scrolls to
    /// the player's row; it does nothing when there is no rank.
    /// </summary>
    void OnMyRankClick()
    {
        if (myRank != 65535)
        {
            SendRequest(MyIndex);
            isSearchingMyRank = true;
        }
    }

    /// <summary>
    /// No upper bound is checked here; the next button is removed on the last page instead.
    /// </summary>
    void OnNextPageClick()
    {
        SendRequest((ushort)(nowCursor + 1));
    }

    /// <summary>
    /// Does nothing on page 0; this guard keeps nowCursor - 1 from wrapping around as an unsigned
    /// value.
    /// </summary>
    void OnPrevPageClick()
    {
        if (nowCursor <= 0)
        {
            return;
        }
        SendRequest((ushort)(nowCursor - 1));
    }

    
}
