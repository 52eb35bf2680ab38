/*
 * Shows a paged ranking of attack and defense values in a scroll list. ShowContent sends the first
 * request, and the reply arrives through OnRecvListAck, which rebuilds the list as previous/next
 * page buttons with one row per entry between them. For each row it then asks for the player's
 * base info, and from that the guild name and head image, filling the row as those asynchronous
 * replies arrive. The cursor, page size, total, own rank and a list version are shared by the
 * reply handler, the page and find-me buttons and those callbacks. A button press only sends a new
 * request with a new cursor; the screen changes when the reply comes back.
 */
using QuadeNo;
using UnityEngine;
public class AttackAndDefenseRankContainer : IContainer
{
    /// <summary>
    /// Publishes this component as the static instance; Instance returns null until Awake has run.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    public static IContainer Instance()
    {
        return instance;
    }

    private static IContainer instance;


    public AttackAndDefenseRankContainer()
        : base()
    {
    }
    private UIScrollList scrollList;
    private UIButton myRankBtn;
    private SpriteText myRankText;


    // Use this for initialization
    void Start()
    {
        // Looks up the scroll list, find-me button and own-rank label by name; later methods guard
        // scrollList, myRankBtn and myRankText with null checks before use.
        SpriteLink link = gameObject.GetComponent<SpriteLink>();

        scrollList = link.GetScroll("AttAndDefScrollList");
        myRankBtn = link.GetButton("myRankBtn");
        myRankText = link.GetSpriteText("myRank");
    }

    void OnDestroy()
    {
        ReleaseObjs();
    }

    /// <summary>
    /// Empties the scroll list through PoolManager; used on destroy and by RenewScrollList before a
    /// new page is built.
    /// </summary>
    private void ReleaseObjs()
    {
        if (scrollList == null)
        {
            return;
        }

        PoolManager.Instance().ClearScrollList(scrollList);
    }

    /// <summary>
    /// Resets the list to exactly two items: the previous-page button at index 0 and the next-page
    /// button at index 1. Page rows are later inserted between them, and the reply handler removes
    /// either button on the first or last page. Each button calls back into this component by
    /// method name, so the names must match OnPrevPageClick and OnNextPageClick.
    /// </summary>
    private void RenewScrollList()
    {
        if (null == scrollList)
        {
            return;
        }

        ReleaseObjs();

        // "上一页", "下一页"按钮

        GameObject obj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_39PageButton);
        SpriteLink subLink = obj.GetComponent<SpriteLink>();
        UIButton btn = subLink.GetButton("btn");
        btn.scriptWithMethodToInvoke = this;
        btn.methodToInvoke = "OnPrevPageClick";
        SpriteText label = subLink.GetSpriteText("text");
        LanguageManager.Instance().SetSpriteTextWithStringId(label, "static.prevPage");
        scrollList.AddItem(obj);

        obj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_39PageButton);
        subLink = obj.GetComponent<SpriteLink>();
        btn = subLink.GetButton("btn");
        btn.scriptWithMethodToInvoke = this;
        btn.methodToInvoke = "OnNextPageClick";
        label = subLink.GetSpriteText("text");
        LanguageManager.Instance().SetSpriteTextWithStringId(label, "static.nextPage");
        scrollList.AddItem(obj);

    }

    #region Use Scroll
    /// <summary>
    /// Zero-based positions below this (0, 1, 2) show a frame of the top3Icon sprite instead of a
    /// number.
    /// </summary>
    private const byte NONE_TOP_NUMBER = 3;
    /// <summary>
    /// Entry point for a rank reply; each page replaces the whole list through OnRecvUsePage.
    /// </summary>
    public void OnRecvListAck(GC_APDP_RANK_ACK Data)
    {
        OnRecvUsePage(Data);
    }

    /// <summary>
    /// Variant that keeps earlier rows: a cursor exactly one page ahead inserts before the last
    /// item (the next button), one page back inserts at index 1, and any other cursor rebuilds the
    /// list.
    /// </summary>
    private void OnRecvUseScroll(GC_APDP_RANK_ACK Data)
    {
		MyRank = Data.wMyRank;
		pageSize = Data.byPageSize;
		rankCount = Data.wTotal;

        int scrollEndIndex = 0;

        if (Data.wCursor == nowCursor + pageSize)
        {
            scrollEndIndex = scrollList.Count - 1;
        }
        else if (Data.wCursor == nowCursor - pageSize)
        {
            scrollEndIndex = 1;
        }
        else
        {
            RenewScrollList();
            scrollEndIndex = 1;
        }

		// At cursor 0 the first item, the previous button, is dropped and the insert index moves
		// back by one.
		if (Data.wCursor == 0 && scrollList.Count > 0) {
			PoolManager.Instance().RemoveItemFromScrollList(scrollList, 0);
			scrollEndIndex--;
		}


        GameObject obj;
        int indexOfMe = 0;
        if (Data.byCount <= 0)
        {
            return;
        }

        for (int i = 0; i < Data.byCount && i < Data.stpage.Length; ++i)
        {
            obj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_37TopAttEdf);
            SpriteLink link = obj.GetComponent<SpriteLink>();
            SpriteText text = link.GetSpriteText("AP");
            uint AP = Data.stpage[i].dwAP;
            text.Text = AP.ToString();
            text = link.GetSpriteText("DP");
            uint DP = Data.stpage[i].dwDP;
            text.Text = DP.ToString();
            text = link.GetSpriteText("rank");
            PackedSprite rankBG = link.GetPackedSprite("top3Icon");
            if (Data.wCursor + i >= NONE_TOP_NUMBER)
            {
                rankBG.transform.localScale = Vector3.zero;
                text.Text = (Data.wCursor + i + 1).ToString();
            }
            else
            {
                text.transform.localScale = Vector3.zero;
                rankBG.PlayAnim(0);
                rankBG.PauseAnim();
                rankBG.SetCurFrame(Data.wCursor + i);
            }

            scrollList.InsertItem(obj.GetComponent<UIListItemContainer>(), scrollEndIndex + i);
            scrollList.ScrollToItem(scrollList.Count - 1, 0.5f);

            // 如果此条信息与自己相关则显示在最上面
            if (Data.stpage[i].dwRoleId == Hero.Instance().m_Info.dwRoleId)
            {
                indexOfMe = scrollEndIndex + i;
            }

            PlayerBaseInfoRecvDelegate bd = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.stpage[i].dwRoleId, bd, new int[] { scrollEndIndex + i, listVersion });
        }

		nowCursor = Data.wCursor;

        // Once past the last page the trailing next button is removed; with cursor 40, page 20 and
        // total 55, 60 > 55.
        if (nowCursor + pageSize > rankCount)
        {
            PoolManager.Instance().RemoveItemFromScrollList(scrollList, scrollList.Count - 1);
        }

        if (isSearchingMyRank)
        {
            scrollList.ScrollToItem(indexOfMe, 0.5f);
            isSearchingMyRank = false;
        }
        else
        {
            scrollList.ScrollToItem(scrollEndIndex, 0.5f);
        }
    }
    #endregion Use Scroll

    /// <summary>
    /// Setting the rank also refreshes the label: INVALID_RANK shows the static.beyond string,
    /// anything else shows the zero-based rank plus one, so 0 reads as 1.
    /// </summary>
    private ushort MyRank
    {
        get { return myRank; }
        set {
            myRank = value;
            if (myRankText)
            {
                if (myRank == INVALID_RANK)
                {
                    LanguageManager.Instance().SetSpriteTextWithStringId(myRankText, "static.beyond");
                }
                else
                {
                    myRankText.Text = (myRank + 1).ToString();
                }
            }
        }
    }
    /// <summary>
    /// Zero-based own rank from the last reply; INVALID_RANK means none and makes the find-me
    /// button do nothing.
    /// </summary>
    private ushort myRank = INVALID_RANK;
    private const ushort INVALID_RANK = ushort.MaxValue;
    /// <summary>
    /// Entries per page; starts at 1 and is replaced by each reply, then used to step the cursor
    /// and to round the find-me cursor.
    /// </summary>
    private byte pageSize = 1;
    private ushort rankCount;
    /// <summary>
    /// Lets only the first ShowContent send a request, so showing again keeps the current page.
    /// </summary>
    private bool hasEntered = false;
    /// <summary>
    /// Cursor of the page on screen, taken from the reply rather than from the request.
    /// </summary>
    private ushort nowCursor = 0;   //扫描到的第几个
    /// <summary>
    /// Bumped each time OnRecvUsePage rebuilds the list and compared in the info callbacks.
    /// </summary>
    private int listVersion = 0;

    /// <summary>
    /// Rebuilds the list for one page: stores own rank, page size and total, bumps listVersion,
    /// resets to the two page buttons, removes the ones not needed, then inserts one pooled row per
    /// entry from scrollEndIndex. Row positions are fixed at insert time and sent with the info
    /// request, so the buttons must be settled before the loop.
    /// </summary>
    private void OnRecvUsePage(GC_APDP_RANK_ACK Data)
    {
		MyRank = Data.wMyRank;
		pageSize = Data.byPageSize;
		rankCount = Data.wTotal;
        ++listVersion;

        RenewScrollList();

        // Rows go after the previous button, at index 1; at cursor 0 that button is removed and
        // rows start at 0.
        int scrollEndIndex = 1;
        if (Data.wCursor == 0)
        {
			PoolManager.Instance().RemoveItemFromScrollList(scrollList, 0);
            scrollEndIndex--;
        }
        

        // This detects the last page. With cursor 40, page size 20 and total 55,
        // 40 + 20 >= 55, so next is removed. It runs before rows are inserted,
        // so Count - 1 is still the next button.
        if (Data.wCursor + pageSize >= rankCount)
        {
            PoolManager.Instance().RemoveItemFromScrollList(scrollList, scrollList.Count - 1);
        }

        GameObject obj;
        int indexOfMe = 0;
        // An empty page returns here, leaving only the page buttons and skipping the cursor update
        // and scrolling.
        if (Data.byCount <= 0)
        {
            return;
        }
            
        // Stops at byCount or the array length, whichever is smaller.
        for (int i = 0; i < Data.byCount && i < Data.stpage.Length; ++i)
        {
            obj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_37TopAttEdf);
            SpriteLink link = obj.GetComponent<SpriteLink>();
            SpriteText text = link.GetSpriteText("AP");
            uint AP = Data.stpage[i].dwAP;
            text.Text = AP.ToString();
            text = link.GetSpriteText("DP");
            uint DP = Data.stpage[i].dwDP;
            text.Text = DP.ToString();
            
            text = link.GetSpriteText("rank");
            PackedSprite rankBG = link.GetPackedSprite("top3Icon");
            // Example: cursor 0, row 2 gives 2 < 3, so the text is hidden and top3Icon is frozen
            // on frame 2; cursor 20, row 0 hides the icon and shows 21. Each branch sets both
            // scales so a pooled row shows exactly one of the two, whatever scale it was fetched
            // with.
            if (Data.wCursor + i >= NONE_TOP_NUMBER)
            {
                text.transform.localScale = Vector3.one;
                rankBG.transform.localScale = Vector3.zero;
                text.Text = (Data.wCursor + i + 1).ToString();
            }
            else
            {
                text.transform.localScale = Vector3.zero;
                rankBG.transform.localScale = Vector3.one;
                // Starting animation 0 and pausing it lets SetCurFrame hold one fixed frame.
                rankBG.PlayAnim(0);
                rankBG.PauseAnim();
                rankBG.SetCurFrame(Data.wCursor + i);
            }

            // 从排行榜结束位置开始插入
            scrollList.InsertItem(obj.GetComponent<UIListItemContainer>(), scrollEndIndex + i);
            scrollList.ScrollToItem(scrollList.Count - 1, 0.5f);

            // 如果此条信息与自己相关则显示在最上面
            if (Data.stpage[i].dwRoleId == Hero.Instance().m_Info.dwRoleId)
            {
                // If the own role is not on this page, indexOfMe stays 0.
                indexOfMe = scrollEndIndex + i;
            }

            PlayerBaseInfoRecvDelegate bd = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
            // The row's list index and the list version go along as callback data, so the reply can
            // find its row and is dropped once another page is shown.
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.stpage[i].dwRoleId, bd, new int[] { scrollEndIndex + i, listVersion });
        }

        // Set after the rows from the reply's cursor, so paging steps from the page actually
        // shown.
        nowCursor = Data.wCursor;

        // A find-me request scrolls to the own row and clears the flag; any other reply scrolls to
        // the first row.
        if (isSearchingMyRank) {
            scrollList.ScrollToItem(indexOfMe, 0.5f);
            isSearchingMyRank = false;
        } else {
            scrollList.ScrollToItem(scrollEndIndex, 0.5f);
        }
        
    }

    /// <summary>
    /// Fills name, level, avatar, guild and background of the row named by the callback tag. tag[0]
    /// is the list index and tag[1] the listVersion at request time; a mismatch means the list was
    /// rebuilt and the reply is dropped.
    /// </summary>
    private void OnPlayerBaseInfoRecv(SPlayerBaseInfo playerInfo, object data)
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
        int itemIndex = tag[0];
        GameObject item = scrollList.GetItem(itemIndex).gameObject;
        if (item == null)
        {
            return;
        }

        SpriteLink link = item.GetComponent<SpriteLink>();

        SpriteText text = link.GetSpriteText("name");
        LanguageManager.Instance().SetSpriteText(text, Utility.BytesToString(playerInfo.stInfo.szName));
        
        text = link.GetSpriteText("level");
        text.Text = string.Empty + playerInfo.stInfo.wLevel;
        
        
        PackedSprite thumbnail = link.GetPackedSprite("headIcon");
        // The head icon is activated only while its frame and material request are set up, then
        // returned to its original active state.
        bool originActive = thumbnail.gameObject.active;
        if (!originActive)
        {
            thumbnail.gameObject.SetActiveRecursively(true);
        }
        thumbnail.PlayAnim(0);
        thumbnail.PauseAnim();
        // A frame chosen from gender and race is shown first; the image request below may later
        // replace the material.
        thumbnail.SetCurFrame(Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));

        MaterialLoadedDelegate mdel = new MaterialLoadedDelegate(OnHeadIconLoaded);
        // The sprite itself is the callback data that OnHeadIconLoaded receives.
        ImageManager.Instance().GetMaterial(Utility.BytesToString(playerInfo.stInfo.szImage), mdel, thumbnail);
        if (!originActive)
        {
            thumbnail.gameObject.SetActiveRecursively(false);
        }

        text = link.GetSpriteText("guildName");
        // Guild id 0 or INVALID_GUILDID shows the static.noGuild text; otherwise the name is
        // fetched with the same tag, so the guild reply is checked against listVersion too.
        if (playerInfo.stInfo.dwGuildId == 0 || playerInfo.stInfo.dwGuildId == Consts.INVALID_GUILDID)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(text, "static.noGuild");
        }
        else
        {
            GuildBaseInfoRecvDelegate gdel = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(playerInfo.stInfo.dwGuildId, playerInfo.stInfo.dwRoleId, gdel, tag);
        }
        
        UIButton btn = link.GetButton("iconBtn");
        EZValueChangedDelegate vdel = new EZValueChangedDelegate(OnClickView);
        btn.SetValueChangedDelegate(vdel);
        // The role id is stored on the button for OnClickView to read back.
        btn.Data = playerInfo.stInfo.dwRoleId;

        PackedSprite roundBG = link.GetPackedSprite("BGColor");
        // The own row gets SELF_RANK_BG, every other row OTHER_RANK_BG.
        if (playerInfo.stInfo.dwRoleId == Hero.Instance().m_Info.dwRoleId)
        {
            roundBG.Color = Consts.SELF_RANK_BG;
        }
        else
        {
            roundBG.Color = Consts.OTHER_RANK_BG;
        }
    }

    // 2009-12-29 公会名字显示
    private void OnGuildBaseInfoRecv(SGuildDisplayInfo info, object data)
    {
        if (scrollList == null)
        {
            return;
        }

        // Same index and version check as the player info callback, after which only the guild
        // name label is set.
        int[] tag = (int[])data;
        if (tag[1] != listVersion)
        {
            return;
        }
        int itemIndex = tag[0];
        GameObject item = scrollList.GetItem(itemIndex).gameObject;
        if (item == null)
        {
            return;
        }

        SpriteLink link = item.GetComponent<SpriteLink>();
        SpriteText text = link.GetSpriteText("guildName");
        LanguageManager.Instance().SetSpriteText(text, Utility.BytesToString(info.szName));
    }

    /// <summary>
    /// Applies a loaded image to the sprite passed as callback data, with UVs covering the whole
    /// texture (0 to 1 on both axes).
    /// </summary>
    private void OnHeadIconLoaded(Material material, object obj)
    {
        if (obj == null)
        {
            return;
        }

        PackedSprite sprite = obj as PackedSprite;
        if (null != sprite)
        {
            sprite.SetMaterial(material);
            sprite.SetUVs(new Rect(0f, 0f, 1f, 1f));
        }
    }



    /// <summary>
    /// Opens a comparison panel for another player's row: the button's Data holds the role id,
    /// clicks on the own row are ignored, and the panel is pushed from roleComparePrefab and
    /// registered under the role id before the player info query is sent. If no panel comes back,
    /// no query is sent.
    /// </summary>
    private void OnClickView(IUIObject sender)
    {
        UIButton btn = sender as UIButton;
        uint roleId = (uint)btn.Data;
        
        Utility.DebugStr("On thumbnail click, roleId: " + roleId);
        
        if (roleId == Hero.Instance().m_Info.dwRoleId)
        {
            return;
        }

        GameObject other = MoveManager.Instance().PushShowObj(btn, OtherPlayerMgr.Instance().roleComparePrefab);

        if (other != null)
        {
			OtherPlayerMgr.Instance().AddOtherPanel(roleId, other);
        }
        else
        {
            Debug.LogError("What happened?");
            return;
        }

        PacketBuilder builder = new PacketBuilder();

        GMNetManager.Instance().SendData(builder.CGQueryPlayerInfoReq(roleId, 1), builder.GetPacket());
    }

    public override void HideContent()
    {
        base.HideContent();

    }

    /// <summary>
    /// The first show requests the page at nowCursor (0 initially). Reassigning MyRank reruns its
    /// setter so the label matches the stored rank on every show.
    /// </summary>
    public override void ShowContent()
    {
        base.ShowContent();
        if (!hasEntered) {
            SendRequest(nowCursor);
            hasEntered = true;
        }

		if (myRankBtn) {
			myRankBtn.scriptWithMethodToInvoke = this;
			myRankBtn.methodToInvoke = "OnMyRankClick";
		}

        MyRank = MyRank;
    }
    
    /// <summary>
    /// Cursors are ushort, so a step below zero wraps; read as short, values of 32768 and up turn
    /// negative and are reset to 0. Example: cursor 10, page 20 gives (ushort)(-10) = 65526, read
    /// as -10, so page 0 is requested.
    /// </summary>
    private void SendRequest(ushort cursor)
    {
        if ((short)cursor < 0)
        {
            Debug.LogWarning("Cursor is negative: " + (short)cursor);
            cursor = 0;
        }
        
        PacketBuilder builder = new PacketBuilder();
        
        GMNetManager.Instance().SendData(builder.CGApDpRankReq(cursor), builder.GetPacket());
    }

    // 2009-11-24 战斗力排行资料修正
    private bool isSearchingMyRank = false;

    /// <summary>
    /// Requests the page holding the own rank, rounded down to a page multiple: rank 45 with page
    /// 20 gives cursor 40. The flag makes the reply scroll to the own row.
    /// </summary>
    private void OnMyRankClick()
    {
        if (myRank != INVALID_RANK) {
            // 2009-12-14   讨论结果： 点击"找我"显示的时候，定位在最上排
            SendRequest((ushort)(myRank / pageSize * pageSize));
            isSearchingMyRank = true;
        }
    }
    
    /// <summary>
    /// No upper check here; on the last page the next button has already been removed.
    /// </summary>
    private void OnNextPageClick()
    {
        SendRequest((ushort)(nowCursor + pageSize));
    }
    
    /// <summary>
    /// Does nothing on the first page; a cursor smaller than one page wraps and is reset to 0 in
    /// SendRequest.
    /// </summary>
    private void OnPrevPageClick()
    {
        if (nowCursor <= 0)
        {
            return;
        }
        
        SendRequest((ushort)(nowCursor - pageSize));
    }
}
