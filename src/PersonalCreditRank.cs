/*
 * Drives a paged ranking list of players' credits. A page request goes to the server with a row
 * offset, and each reply becomes list rows framed by optional previous and next page buttons. Each
 * row then asks for that player's base info and, if the player has a guild, the guild's info;
 * those replies arrive later tagged with the row index and the list version, and are dropped once
 * the version has changed. The player's own rank, kept in MyRank, feeds the rank label, the
 * jump-to-my-page button and the prize dialog, which looks up a bonus by rank and sends a claim on
 * confirm. nowCursor holds the offset of the page last laid out, and the page buttons step it by
 * pageSize.
 */
using System;
using UnityEngine;
using QuadeNo;

public class PersonalCreditRank : IContainer
{
    /// <summary>
    /// Holds the player's 0-based rank. 65535, the ushort maximum, is the start value and marks
    /// that no rank is known, so the label shows the static.noPost text until a reply sets a real
    /// rank.
    /// </summary>
    private ushort myRank = 65535;

    /// <summary>
    /// Setting this also refreshes myRankText when it exists: 65535 shows the static.noPost string,
    /// and any other value shows the rank 1-based, so a stored 0 displays as 1. ShowContent assigns
    /// it to itself only to rerun this refresh.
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
                    LanguageManager.Instance().SetSpriteTextWithStringId(myRankText, "static.noPost", null);
                }
                else
                {
                    myRankText.Text = "" + (myRank + 1);
                }
            }
        }
    }

    /// <summary>
    /// Rows per page. The page buttons and the own-rank jump move the offset in steps of this, and
    /// the last-page test compares offset plus this against the total.
    /// </summary>
    private byte pageSize = 20;

    /// <summary>
    /// Awake sets this to the last instance that woke, and Instance returns it without creating
    /// one.
    /// </summary>
    private static IContainer instance;

    // ui
    private UIScrollList scrollList;
    private UIButton myRankBtn;
    private SpriteText myRankText;
    private UIButton prizeBtn;

    /// <summary>
    /// Stays false until ShowContent sends the first page request; later shows keep the list
    /// already built.
    /// </summary>
    private bool hasEntered = false;
    /// <summary>
    /// Set by OnMyRankClick and cleared when the next reply is laid out. That layout then scrolls
    /// to the player's own row instead of the page start.
    /// </summary>
    private bool isSearchingMyRank = false;

    /// <summary>
    /// Player count of the last reply, which bounds the row-building loop.
    /// </summary>
    private ushort rankCount;
    /// <summary>
    /// Offset of the first player on the page last laid out. It starts at 0, so the first request
    /// asks for the top page.
    /// </summary>
    private ushort nowCursor;

    // Bumped whenever the list is rebuilt, so replies for an earlier list are ignored.
    private int listVersion = 0;

    /// <summary>
    /// The prize panel while it exists; OnClickPrize returns early then, so only one panel is open
    /// at a time.
    /// </summary>
    private GameObject awardObj = null;
    private SpriteLink showSpriteLink = null;

    // help info obj
    private GameObject helpObj;

    // my index in rank
    private ushort MyIndex;

    void Awake()
    {
        instance = this;
    }

    public static IContainer Instance()
    {
        return instance;
    }

    /// <summary>
    /// Finds widgets by name through the SpriteLink on this object and wires the help and prize
    /// buttons by method-name strings, so renaming OnClickHelp or OnClickPrize unhooks them. The
    /// own-rank button is wired in ShowContent instead.
    /// </summary>
    private void Start()
    {
        SpriteLink spriteLink = this.gameObject.GetComponent<SpriteLink>();
        scrollList = spriteLink.GetScroll("personalScrollList");

        UIButton btnHelp = spriteLink.GetButton("help");
        btnHelp.scriptWithMethodToInvoke = this;
        btnHelp.methodToInvoke = "OnClickHelp";

        myRankBtn = spriteLink.GetButton("myRankBtn");
        myRankText = spriteLink.GetSpriteText("myRank");

        prizeBtn = spriteLink.GetButton("prizeBtn");
        prizeBtn.scriptWithMethodToInvoke = this;
        prizeBtn.methodToInvoke = "OnClickPrize";
    }

    /// <summary>
    /// Looks up the bonus for the 1-based rank, so MyRank 4 looks up rank 5. With MyRank still
    /// 65535 the sum is the int 65536. When no bonus comes back, a plain OK dialog is shown instead
    /// of the prize panel.
    /// </summary>
    private void OnClickPrize()
    {
        SRankBonusTemplate rankBonus = ConfigInstance.Instance().GetRankBonusByRank(MyRank + 1);

        if (null == rankBonus)
        {
            SecondModuleDialogManager.Instance().ShowModuleDialog(
                    "static.crete.awardTitle",
                    "static.crete.awardInfoText",
                    ENModuleDialogType.ModuleDlg_OK,
                    null,
                    null,
                    null
            );

            return;
        }

        // The bonus check runs first, so a missing bonus still shows the info dialog even while a
        // panel is open.
        if (awardObj)
        {
            return;
        }

        // Loads the prize panel prefab and gives it to the dialog manager along with its close
        // button.
        awardObj = UnityEngine.Object.Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_96WarPrize)) as GameObject;
        showSpriteLink = awardObj.GetComponent<SpriteLink>();

        UIButton okBtn = showSpriteLink.GetButton("closeBtn");
        ModuleDialogManager.Instance().ShowCustomModuleDialog(awardObj, okBtn, null);

        // rank
        SpriteText sprite = showSpriteLink.GetSpriteText("title");
        object[] args = new object[] {MyRank + 1};
        LanguageManager.Instance().SetSpriteTextWithStringId(sprite, "static.crete.awardInfo", args);

        // num
        SpriteText num1 = showSpriteLink.GetSpriteText("num1");
        num1.Text = "" + rankBonus.itemNum1;

        SpriteText num2 = showSpriteLink.GetSpriteText("num2");
        SpriteText name1 = showSpriteLink.GetSpriteText("name1");
        SpriteText name2 = showSpriteLink.GetSpriteText("name2");
        // An itemNum2 of 0 means only one reward, so the second count and name are blanked. The
        // second slot's icons stay hidden unless itemId2 is an equip or item id.
        if (0 == rankBonus.itemNum2)
        {
            num2.Text = "";
            name2.Text = "";
        }
        else
        {
            num2.Text = "" + rankBonus.itemNum2;
        }

        // icon
        PackedSprite rankIcon1 = showSpriteLink.GetPackedSprite("rankIcon1");
        // All six icons start at zero scale. Each reward slot then shows the quality frame and
        // only the icon type its id belongs to, equip or item.
        rankIcon1.transform.localScale = Vector3.zero;
        PackedSprite rankIcon2 = showSpriteLink.GetPackedSprite("rankIcon2");
        rankIcon2.transform.localScale = Vector3.zero;

        PackedSprite itemIcon1 = showSpriteLink.GetPackedSprite("itemIcon1");
        itemIcon1.transform.localScale = Vector3.zero;
        PackedSprite itemIcon2 = showSpriteLink.GetPackedSprite("itemIcon2");
        itemIcon2.transform.localScale = Vector3.zero;

        PackedSprite equipIcon1 = showSpriteLink.GetPackedSprite("equipIcon1");
        equipIcon1.transform.localScale = Vector3.zero;
        PackedSprite equipIcon2 = showSpriteLink.GetPackedSprite("equipIcon2");
        equipIcon2.transform.localScale = Vector3.zero;
        // For an equip, the quality frame is byQuality - 1 and the icon frame is strIcon parsed as
        // an integer minus 1. A byQuality of 3 gives frame 2; a non-numeric strIcon makes
        // int.Parse throw.
        if (Consts.IsEquip(rankBonus.itemId1))
        {
            rankIcon1.transform.localScale = Vector3.one;
            equipIcon1.transform.localScale = Vector3.one;

            SEquipTemplate equipTemplate = ConfigInstance.Instance().GetEquipTemplate(rankBonus.itemId1);
            LanguageManager.Instance().SetSpriteTextWithStringId(name1, equipTemplate.strName);
            rankIcon1.PlayAnim(0);
            rankIcon1.PauseAnim();
            rankIcon1.SetCurFrame(equipTemplate.byQuality - 1);

            equipIcon1.PlayAnim(0);
            equipIcon1.PauseAnim();
            equipIcon1.SetCurFrame(int.Parse(equipTemplate.strIcon) - 1);
        }
        else if (Consts.IsItem(rankBonus.itemId1))
        {
            // The item branch shows the quality frame but sets a frame only on the item icon.
            rankIcon1.transform.localScale = Vector3.one;
            itemIcon1.transform.localScale = Vector3.one;

            SItemTemplate itemTemplate = ConfigInstance.Instance().GetItemTemplate(rankBonus.itemId1);
            LanguageManager.Instance().SetSpriteTextWithStringId(name1, itemTemplate.strName);
            itemIcon1.PlayAnim(0);
            itemIcon1.PauseAnim();
            itemIcon1.SetCurFrame(int.Parse(itemTemplate.strIcon) - 1);
        }
        // The second slot repeats the same equip-or-item choice for itemId2.
        if (Consts.IsEquip(rankBonus.itemId2))
        {
            rankIcon2.transform.localScale = Vector3.one;
            equipIcon2.transform.localScale = Vector3.one;

            SEquipTemplate equipTemplate = ConfigInstance.Instance().GetEquipTemplate(rankBonus.itemId2);
            LanguageManager.Instance().SetSpriteTextWithStringId(name2, equipTemplate.strName);
            rankIcon2.PlayAnim(0);
            rankIcon2.PauseAnim();
            rankIcon2.SetCurFrame(equipTemplate.byQuality - 1);

            equipIcon2.PlayAnim(0);
            equipIcon2.PauseAnim();
            equipIcon2.SetCurFrame(int.Parse(equipTemplate.strIcon) - 1);
        }
        else if (Consts.IsItem(rankBonus.itemId2))
        {
            rankIcon2.transform.localScale = Vector3.one;
            itemIcon2.transform.localScale = Vector3.one;

            SItemTemplate itemTemplate = ConfigInstance.Instance().GetItemTemplate(rankBonus.itemId2);
            LanguageManager.Instance().SetSpriteTextWithStringId(name2, itemTemplate.strName);
            itemIcon2.PlayAnim(0);
            itemIcon2.PauseAnim();
            itemIcon2.SetCurFrame(int.Parse(itemTemplate.strIcon) - 1);
        }


        // The confirm button is wired by name to OnClickConfirmPrize, which sends the claim
        // request.
        UIButton okbtn = showSpriteLink.GetButton("okBtn");
        okbtn.scriptWithMethodToInvoke = this;
        okbtn.methodToInvoke = "OnClickConfirmPrize";
    }

    /// <summary>
    /// Sends the award claim request, built with no arguments, then closes the dialog.
    /// </summary>
    private void OnClickConfirmPrize()
    {
		PacketBuilder pb = new PacketBuilder();
		GMNetManager.Instance().SendData(pb.CGGetGuildFightBattlePlaterAwardReq(), pb.GetPacket());
        ModuleDialogManager.Instance().CloseDialog();
    }

    private void OnDestroy()
    {
        ReleaseObjs();
    }

    /// <summary>
    /// Hands the scroll list's rows back to PoolManager. It does nothing before Start has found the
    /// list.
    /// </summary>
    private void ReleaseObjs()
    {
        if(scrollList == null)
        {
            return;
        }

        PoolManager.Instance().ClearScrollList(this.scrollList);
    }

    /// <summary>
    /// Empties the list and rebuilds it with two rows: previous-page at index 0 and next-page at
    /// index 1. Page rows then go in between them, starting at row 1. Bumping listVersion makes
    /// info replies for the old rows be dropped, since their row indices no longer match.
    /// </summary>
    private void RenewScrollList()
    {
		if (null == scrollList)
		{
			return;

		}

        ReleaseObjs();
        ++listVersion;

        // 前一页
		GameObject pageBtnObj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath  + Consts.Res_39PageButton);
		SpriteLink spriteLink = pageBtnObj.GetComponent<SpriteLink>();

		UIButton Btn = spriteLink.GetButton("btn");
		Btn.scriptWithMethodToInvoke = this;
		Btn.methodToInvoke = "OnPrevPageClick";

		SpriteText spriteText = spriteLink.GetSpriteText("text");
		LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "static.prevPage");

		scrollList.AddItem(pageBtnObj);

        // 下一页
		pageBtnObj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_39PageButton);
		spriteLink = pageBtnObj.GetComponent<SpriteLink>();

		Btn = spriteLink.GetButton("btn");
		Btn.scriptWithMethodToInvoke = this;
		Btn.methodToInvoke = "OnNextPageClick";

		spriteText = spriteLink.GetSpriteText("text");
		LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "static.nextPage");

		scrollList.AddItem(pageBtnObj);
    }

    /// <summary>
    /// A reply handled here always rebuilds the whole list through OnRecvUsePage rather than
    /// appending to it.
    /// </summary>
    public void OnRecvListAck(GC_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_ACK Data)
    {
        scrollList.ClearList(true);
        OnRecvUsePage(Data);
    }

    /// <summary>
    /// Creates the help panel once and fills its intro text. While that panel still exists, further
    /// clicks do nothing.
    /// </summary>
    public void OnClickHelp()
    {
        if (helpObj)
        {
            return;
        }

        if (helpObj == null)
        {
            helpObj = UnityEngine.Object.Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_53TextHelp)) as GameObject;
        }

        SpriteLink spriteLink = helpObj.GetComponent<SpriteLink>();
        SpriteText spriteText = spriteLink.GetSpriteText("intro");
        LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "static.credits.helpInfoText");
    }

    // 换页
    private void OnRecvUsePage(GC_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_ACK Data)
    {   
        // Each reply carries the player's own index and rank, so MyRank and its label refresh with
        // every page.
        MyIndex = (ushort)Data.stPage.dwMyIndex;
        MyRank = (ushort)Data.stPage.dwMyRank;

        rankCount = (ushort)Data.stPage.dwPagePlayerNum;

        // 列表项开始插入的行数
        int scrollRow = 1;

        RenewScrollList();

        // On the first page the previous button at row 0 is removed, so player rows start at 0
        // instead of 1.
        if (Data.stPage.dwOffset == 0)
        {
            // 去掉“上一页”按钮
            PoolManager.Instance().RemoveItemFromScrollList(scrollList, 0);
            scrollRow = 0;
        }

        // The next button is the last row and is removed when this page reaches the total. With
        // offset 40, pageSize 20 and 55 players, 60 >= 55, so the third page has no next button.
        if (Data.stPage.dwOffset + pageSize >= Data.stPage.dwTotlePlayerNum)
        {
            // 去掉“下一页”按钮
            PoolManager.Instance().RemoveItemFromScrollList(scrollList, scrollList.Count - 1);
        }

        GameObject listItem;
        int OwnRankIndex = 0;

        // An empty ranking returns here with the buttons already settled. With offset 0 and total
        // 0, both buttons are gone and the list stays empty; nowCursor is not updated.
        if (Data.stPage.dwTotlePlayerNum <= 0)
        {
            return;
        }

        // Entries are read from stPage.stPage by index up to dwPagePlayerNum, so the reply's array
        // must hold at least that many.
        for (int i = 0; i < rankCount; ++i)
        {
            // 往列表里加一项
            listItem = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_74WarRank);
            SpriteLink spriteLink = listItem.GetComponent<SpriteLink>();

            // 积分
            SpriteText sprite = spriteLink.GetSpriteText("credit");
            sprite.Text = "" + Data.stPage.stPage[i].dwCredits;

            // 排名
            sprite = spriteLink.GetSpriteText("rank");
            PackedSprite top3Icon = spriteLink.GetPackedSprite("top3Icon");
            // dwRank is 0-based. Ranks 0 to 2 show the medal icon with frame equal to dwRank. From
            // 3 up, the 1-based number is shown, so dwRank 3 reads 4.
            if (Data.stPage.stPage[i].dwRank + 1 > 3)
            {
                // 前三名以外
                sprite.transform.localScale = Vector3.one;
                top3Icon.transform.localScale = Vector3.zero;
                sprite.Text = "" + (Data.stPage.stPage[i].dwRank + 1);
            }
            else
            {
                // 前三名
                sprite.transform.localScale = Vector3.zero;
                top3Icon.transform.localScale = Vector3.one;

                // 动画
                top3Icon.PlayAnim(0);
                top3Icon.PauseAnim();
                top3Icon.SetCurFrame((int)Data.stPage.stPage[i].dwRank);
            }

            // Entry i goes at scrollRow + i, which places the page between the buttons. With the
            // previous button present, the first player lands at row 1.
            scrollList.InsertItem(listItem.GetComponent("UIListItemContainer") as UIListItemContainer, scrollRow + i);
			// This per-row scroll is replaced by the ScrollToItem call after the loop, which
			// decides where the list ends up.
			scrollList.ScrollToItem(scrollList.Count - 1, 0.5f);

            // If the hero is not on this page, OwnRankIndex stays 0 and the own-rank scroll goes
            // to the top row.
            if (Data.stPage.stPage[i].dwRoleId == Hero.Instance().m_Info.dwRoleId)
            {
                // 是自己
                OwnRankIndex = scrollRow + i;
            }

            // 发送playerbaseinfo请求
            PlayerBaseInfoRecvDelegate fun = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
            // The row number and list version are passed as the callback data. The reply is matched
            // to its row by that index, so the rows must not move before the reply arrives.
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.stPage.stPage[i].dwRoleId, fun, new int[] { scrollRow + i, listVersion });
        }

        // 滚动条
        nowCursor = (ushort)Data.stPage.dwOffset;
        // After a my-rank jump the list scrolls once to the player's own row. Any other page
        // scrolls to its first player row.
        if (isSearchingMyRank)
        {
            scrollList.ScrollToItem(OwnRankIndex, 0.5f);
            isSearchingMyRank = false;
        }
        else
        {
            scrollList.ScrollToItem(scrollRow, 0.5f);
        }
    }

    /// <summary>
    /// Extends the current list when the reply's offset is exactly one page after or before
    /// nowCursor, and rebuilds it otherwise. With nowCursor 20, offset 40 inserts just above the
    /// trailing next button, offset 0 inserts at row 1 below the previous button, and offset 100
    /// rebuilds.
    /// </summary>
    private void OnRecvUseScroll(GC_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_ACK Data)
    {
        MyIndex = (ushort)Data.stPage.dwMyIndex;
        MyRank = (ushort)Data.stPage.dwMyRank;

        rankCount = (ushort)Data.stPage.dwPagePlayerNum;

        // 插入的位置
        int insertRow = 0;

        // 下翻页
        if (Data.stPage.dwOffset == nowCursor + pageSize)
        {
            // Count - 1 is the next button's index, so the new rows go just above it.
            insertRow = scrollList.Count - 1;
        }
        // 上翻页
        else if (Data.stPage.dwOffset == nowCursor - pageSize)
        {
            // Row 1 is just below the previous button, so the new page goes above the rows already
            // shown.
            insertRow = 1;
        }
        // 跳转
        else
        {
            RenewScrollList();
            insertRow = 1;
        }

        // On the first page, removing row 0 drops the previous button and moves the insert point
        // up one row.
        if (Data.stPage.dwOffset == 0 && scrollList.Count > 0)
        {
            // 去掉“上一页”按钮
            PoolManager.Instance().RemoveItemFromScrollList(scrollList, 0);
            --insertRow;
        }

        if (Data.stPage.dwOffset + pageSize >= Data.stPage.dwTotlePlayerNum)
        {
            // 去掉“下一页”按钮
            PoolManager.Instance().RemoveItemFromScrollList(scrollList, scrollList.Count - 1);
        }

        GameObject listItem;
        int OwnRankIndex = 0;

        // This checks the page's player count, where OnRecvUsePage checks the total.
        if (Data.stPage.dwPagePlayerNum <= 0)
        {
            return;
        }

        for (int i = 0; i < rankCount; ++i)
        {
            // 往列表里加一项
            listItem = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_74WarRank);
            SpriteLink spriteLink = listItem.GetComponent<SpriteLink>();

            // 积分
            SpriteText sprite = spriteLink.GetSpriteText("credit");
            sprite.Text = "" + Data.stPage.stPage[i].dwCredits;

            // 排名
            sprite = spriteLink.GetSpriteText("rank");
            PackedSprite top3Icon = spriteLink.GetPackedSprite("top3Icon");
            if (Data.stPage.stPage[i].dwRank + 1 > 3)
            {
                // 前三名以外
                sprite.transform.localScale = Vector3.one;
                top3Icon.transform.localScale = Vector3.zero;
                sprite.Text = "" + (Data.stPage.stPage[i].dwRank + 1);
            }
            else
            {
                // 前三名
                sprite.transform.localScale = Vector3.zero;
                top3Icon.transform.localScale = Vector3.one;

                // 动画
                top3Icon.PlayAnim(0);
                top3Icon.PauseAnim();
                top3Icon.SetCurFrame((int)Data.stPage.stPage[i].dwRank);
            }

            scrollList.InsertItem(listItem.GetComponent("UIListItemContainer") as UIListItemContainer, insertRow + i);
            scrollList.ScrollToItem(scrollList.Count - 1, 0.5f);

            if (Data.stPage.stPage[i].dwRoleId == Hero.Instance().m_Info.dwRoleId)
            {
                // 是自己
                OwnRankIndex = insertRow + i;
            }

            // 发送playerbaseinfo请求
            PlayerBaseInfoRecvDelegate fun = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
            // Tags the request with insertRow + i and listVersion, as OnRecvUsePage does, so
            // OnPlayerBaseInfoRecv can find the row.
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.stPage.stPage[i].dwRoleId, fun, new int[] { insertRow + i, listVersion });
        }

        // 滚动条
        nowCursor = (ushort)Data.stPage.dwOffset;
        if (isSearchingMyRank)
        {
            scrollList.ScrollToItem(OwnRankIndex, 0.5f);
            isSearchingMyRank = false;
        }
        else
        {
            scrollList.ScrollToItem(insertRow, 0.5f);
        }
    }

    /// <summary>
    /// Fills in a row's name, level, head icon, guild and click target once the player's base info
    /// arrives. The same tag array is passed on to the guild request, so the guild reply is checked
    /// against the same row and version.
    /// </summary>
    private void OnPlayerBaseInfoRecv(SPlayerBaseInfo playerInfo, object data)
    {
        if (scrollList == null)
        {
            return;
        }

        // The data is the row index and list version supplied when the request was sent.
        int[] rowInfo = (int[])data;
        // A reply with an older version belongs to a list that has since been rebuilt, and its row
        // index may now point at a different player.
        if (rowInfo[1] != listVersion)
        {
            return;
        }
        int index = rowInfo[0];
        GameObject listItem = scrollList.GetItem(index).gameObject;
        if(listItem == null)
        {
            return;
        }

        SpriteLink spriteLink = listItem.GetComponent<SpriteLink>();
        SpriteText sprite = spriteLink.GetSpriteText("player");
        LanguageManager.Instance().SetSpriteText(sprite, Utility.BytesToString(playerInfo.stInfo.szName));

        sprite = spriteLink.GetSpriteText("level");
        sprite.Text = "" + playerInfo.stInfo.wLevel;

        PackedSprite packedSprite = spriteLink.GetPackedSprite("headIcon");
        // An inactive head icon is switched on for the frame and material calls, then switched
        // back off, so its visibility is left as it was.
        bool isActive = packedSprite.gameObject.active;
        if (!isActive)
        {
            packedSprite.gameObject.SetActiveRecursively(true);
        }

        packedSprite.PlayAnim(0);
		packedSprite.PauseAnim();
		// The default avatar frame comes from gender and race. The image named by szImage later
		// replaces the material through OnHeadIconLoaded.
		packedSprite.SetCurFrame(Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));
        MaterialLoadedDelegate ImageDelegate = new MaterialLoadedDelegate(OnHeadIconLoaded);
        ImageManager.Instance().GetMaterial(Utility.BytesToString(playerInfo.stInfo.szImage), ImageDelegate, packedSprite);

        if (!isActive)
        {
            packedSprite.gameObject.SetActiveRecursively(false);
        }

        // Guild name
        sprite = spriteLink.GetSpriteText("guildName");
        // Guild id 0 and INVALID_GUILDID both count as no guild. Otherwise the guild name arrives
        // later through OnGuildBaseInfoRecv.
        if (playerInfo.stInfo.dwGuildId == 0 || playerInfo.stInfo.dwGuildId == Consts.INVALID_GUILDID)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(sprite, "static.noGuild");
        }
        else
        {
            GuildBaseInfoRecvDelegate GuildDelegate = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(playerInfo.stInfo.dwGuildId, playerInfo.stInfo.dwRoleId, GuildDelegate, rowInfo);
        }

        UIButton uiBtn = spriteLink.GetButton("iconBtn");
        EZValueChangedDelegate onClickViewDel = new EZValueChangedDelegate(OnClickView);
        uiBtn.SetValueChangedDelegate(onClickViewDel);
        // The role id is stored on the button so OnClickView knows which player to open.
        uiBtn.Data = playerInfo.stInfo.dwRoleId;

        // 设置背景颜色
        PackedSprite bkColorSprite = spriteLink.GetPackedSprite("BGColor");
        // The row for the player's own role gets SELF_RANK_BG, and every other row gets
        // OTHER_RANK_BG.
        if (playerInfo.stInfo.dwRoleId == Hero.Instance().m_Info.dwRoleId)
        {
            bkColorSprite.Color = Consts.SELF_RANK_BG;
        }
        else
        {
            bkColorSprite.Color = Consts.OTHER_RANK_BG;
        }
    }

    /// <summary>
    /// Writes the guild name into the row tagged in data, after the same null-list and version
    /// checks as the player info reply.
    /// </summary>
    private void OnGuildBaseInfoRecv(SGuildDisplayInfo info, object data)
    {
        if (scrollList == null)
        {
            return;
        }

        int[] rowInfo = (int[])data;
        if (rowInfo[1] != listVersion)
        {
            return;
        }
        int index = rowInfo[0];
        GameObject listItem = scrollList.GetItem(index).gameObject;
        if(listItem == null)
        {
            return;
        }

        SpriteLink spriteLink = listItem.GetComponent<SpriteLink>();
        SpriteText sprite = spriteLink.GetSpriteText("guildName");
        LanguageManager.Instance().SetSpriteText(sprite, Utility.BytesToString(info.szName));
    }

    /// <summary>
    /// obj is the PackedSprite passed with the material request. The loaded material is applied
    /// with UVs from 0,0 to 1,1, so the whole texture shows.
    /// </summary>
    private void OnHeadIconLoaded(Material material, object obj)
    {
        if (obj == null)
        {
            return;
        }

        //Load to animation object
        PackedSprite packedSprite = obj as PackedSprite;
        if (null != packedSprite)
        {
            packedSprite.SetMaterial(material);
            packedSprite.SetUVs(new Rect(0, 0, 1, 1));
        }
    }

    /// <summary>
    /// Opens the compare panel for the clicked row's player and asks the server for that player's
    /// info. Clicking your own row does nothing. The panel is registered under the role id before
    /// the query is sent, and a null panel stops the request.
    /// </summary>
    private void OnClickView(IUIObject sender)
    {
        UIButton pressedBtn = sender as UIButton;

        uint roleId = (uint)pressedBtn.Data;
        Utility.DebugStr("On thumbnail click, roleId: " + roleId);

        if (roleId == Hero.Instance().m_Info.dwRoleId)
        {
            // 不能查看自己
            return;
        }

        GameObject otherRoleObj = MoveManager.Instance().PushShowObj(pressedBtn, OtherPlayerMgr.Instance().roleComparePrefab);

        if (otherRoleObj != null)
        {
            OtherPlayerMgr.Instance().AddOtherPanel(roleId, otherRoleObj);
        }
        else
        {
            Debug.LogError("What happened?");
            return;
        }

		PacketBuilder pb = new PacketBuilder();
		GMNetManager.Instance().SendData(pb.CGQueryPlayerInfoReq(roleId, 1), pb.GetPacket());
    }

    public override void HideContent()
    {
        base.HideContent();
    }

    /// <summary>
    /// The first show requests the page at nowCursor, which is 0 at that point. The own-rank button
    /// is wired on each show, and the self-assignment of MyRank reruns its setter to refresh the
    /// label.
    /// </summary>
    public override void ShowContent()
    {
        base.ShowContent();

        if (!hasEntered)
        {
            Debug.Log("nowCursor:" + nowCursor);
            SendRequest(nowCursor);
            hasEntered = true;
        }

        if (myRankBtn)
        {
            myRankBtn.scriptWithMethodToInvoke = this;
            myRankBtn.methodToInvoke = "OnMyRankClick";
        }

        MyRank = MyRank;
    }

    /// <summary>
    /// Reading the ushort as a short catches offsets that wrapped below zero: 0 - 20 cast to ushort
    /// is 65516, which reads as -20, so the request falls back to offset 0. Any offset of 32768 or
    /// more reads as negative too and is also reset to 0.
    /// </summary>
    private void SendRequest(ushort cursor)
    {
        if ((short)cursor < 0)
        {
            Debug.LogWarning("Cursor is negative: " + (short)cursor);
            cursor = 0;
        }

        // 发送消息给服务器
        PacketBuilder pb = new PacketBuilder();
		GMNetManager.Instance().SendData(pb.CGGetGuildFightBattlePlayerRankReq(cursor), pb.GetPacket());
    }

    private void OnMyRankClick()
    {
        // myRank 65535 means no rank, so the button does nothing until a reply sets one.
        if (myRank != 65535)
        {
            // Rounds the own (0-based) rank down to the start of its page. With MyRank 47 and
            // pageSize 20, the request is for offset 40.
            SendRequest((ushort)(MyRank / pageSize * pageSize));
            isSearchingMyRank = true;
        }
    }

    /// <summary>
    /// Asks for the page after nowCursor. The end of the list is handled by removing the next
    /// button on the last page, not here.
    /// </summary>
    private void OnNextPageClick()
    {
        SendRequest((ushort)(nowCursor + pageSize));
        Debug.Log(nowCursor + pageSize);
    }

    /// <summary>
    /// On the first page nowCursor is 0 and the click is ignored. From offset 20 it asks for offset
    /// 0.
    /// </summary>
    private void OnPrevPageClick()
    {
        if (nowCursor <= 0)
        {
            return;
        }

        SendRequest((ushort)(nowCursor - pageSize));
    }

    void Update()
    {
    }
}
