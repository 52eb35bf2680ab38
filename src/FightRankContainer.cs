/*
 * Shows a paged leaderboard of win and loss counts in a scroll list framed by previous-page and
 * next-page buttons. SendRequest asks the server for the page starting at a cursor. The reply
 * enters at OnRecvListAck, which rebuilds the list, inserts one row per entry and asks for each
 * player's details; those callbacks then fill in the row's name, avatar, level and guild. Rows are
 * addressed by list index, and listVersion, sent with each detail request, lets callbacks from an
 * older build be dropped. nowCursor, pageSize and rankCount from the latest reply drive the page
 * buttons and the jump to the player's own rank.
 */
using UnityEngine;
using System;

public class FightRankContainer : IContainer
{
	/// <summary>
	/// Set by Awake; Instance returns null until an instance has woken, and the last one to wake
	/// replaces any earlier one.
	/// </summary>
	private static IContainer	instance					=	null;

	private UIScrollList		scrollList					=	null;
	private UIButton			myRankBtn					=	null;
	private SpriteText			myRankText					=	null;
    private bool				hasEntered					=	false;
    private bool				isSearchingMyRank			=	false;

	/// <summary>
	/// Zero-based rank of the local player; UInt16.MaxValue means unranked and is shown as the
	/// "static.beyond" text.
	/// </summary>
	private ushort				myRank						=	UInt16.MaxValue;
	private ushort				rankCount					=	0;
	/// <summary>
	/// Index of the first entry on the page last shown, taken from the reply's wCursor.
	/// </summary>
	private ushort				nowCursor					= 	0;
	/// <summary>
	/// Entries per page as last reported; it starts at 1, which keeps the division in OnMyRankClick
	/// off zero before the first reply arrives.
	/// </summary>
	private byte				pageSize					=	1;
	/// <summary>
	/// Bumped on each full rebuild and sent with each detail request; a callback carrying another
	/// value is ignored, because its stored row index may now point at a different row.
	/// </summary>
	private int					listVersion					=	0;

	void Awake()
	{
		instance	=	this;
	}

	public static IContainer Instance()
	{
		return instance;
	}

	/// <summary>
	/// Setting the value also refreshes the label when it exists: rank 0 shows "1" and rank 41
	/// shows "42".
	/// </summary>
	private ushort MyRank
	{
		get { return myRank; }
		set
		{ 
			myRank = value;
			if (myRankText)
			{
				if (myRank == UInt16.MaxValue)
				{
					LanguageManager.Instance().SetSpriteTextWithStringId(myRankText, "static.beyond");
				}
				else
				{
					myRankText.Text = string.Empty + (myRank + 1);
				}
			}
		}
	}
	/// <summary>
	/// Looks up the list, the my-rank button and its label by name from the SpriteLink on the same
	/// object.
	/// </summary>
	void Start () 
	{
        SpriteLink spriteLink	=	gameObject.GetComponent<SpriteLink>();
		scrollList				=	spriteLink.GetScroll("fightScrollList");
		myRankBtn				=	spriteLink.GetButton("myRankBtn");
		myRankText				=	spriteLink.GetSpriteText("myRank");
	}

	/// <summary>
	/// Hands the list's items back through PoolManager when the object is destroyed.
	/// </summary>
	void OnDestroy()
	{
		ReleaseObjs();
	}

	void ReleaseObjs()
	{
		if (scrollList == null)
		{
			return;
		}

		PoolManager.Instance().ClearScrollList(scrollList);
	}

	/// <summary>
	/// Clears the list, then adds the previous-page button at index 0 and the next-page button at
	/// index 1; rows are inserted between them, so the next-page button stays last. The buttons
	/// call back by method name, so renaming OnPrevPageClick or OnNextPageClick breaks them.
	/// </summary>
	void RenewScrollList()
	{
		if (null == scrollList)
		{
			return;
		}

		ReleaseObjs();

		GameObject instance		=	PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_39PageButton);
		SpriteLink	link		=	instance.GetComponent<SpriteLink>();
		UIButton	btn			=	link.GetButton("btn");
		btn.scriptWithMethodToInvoke	=	this;
		btn.methodToInvoke				=	"OnPrevPageClick";
		SpriteText	text		=	link.GetSpriteText("text");
		LanguageManager.Instance().SetSpriteTextWithStringId(text, "static.prevPage");
		scrollList.AddItem(instance);

		instance				=	PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_39PageButton);
		link					=	instance.GetComponent<SpriteLink>();
		btn						=	link.GetButton("btn");
		btn.scriptWithMethodToInvoke	=	this;
		btn.methodToInvoke				=	"OnNextPageClick";
		text					=	link.GetSpriteText("text");
		LanguageManager.Instance().SetSpriteTextWithStringId(text, "static.nextPage");
		scrollList.AddItem(instance);
	}

	/// <summary>
	/// Hands each reply to OnRecvUsePage, which rebuilds the whole list.
	/// </summary>
	public void OnRecvListAck(GC_TOUGH_RANK_ACK Data)
	{
		OnRecvUsePage(Data);
	}

	void OnRecvUsePage(GC_TOUGH_RANK_ACK Data)
	{
		MyRank		=	Data.wMyRank;
		pageSize	=	Data.byPageSize;
		rankCount	=	Data.wTotal;
		// Rows start at index 1, just after the previous-page button, unless the first-page case
		// below removes that button.
		int validCursor		=	1; // 做为插入锚点, 逻辑上永估计算在前端
		// Makes every detail callback still pending from the previous build fail its version
		// check.
		++listVersion;

		RenewScrollList();
		
		if (Data.wCursor == 0) // 第一页
		{
			// On the first page the previous-page button goes away and rows start at index 0.
			PoolManager.Instance().RemoveItemFromScrollList(scrollList, 0);
			validCursor		=	0;
		}

		// Checks whether this page reaches the end. With pageSize 10 and wTotal 25, wCursor 20 gives
		// 30 >= 25, so the next-page button is removed.
		if (Data.wCursor + pageSize >= rankCount) // 最后一页
		{
			PoolManager.Instance().RemoveItemFromScrollList(scrollList, scrollList.Count - 1);
		}

		GameObject		item		=	null;
		int				myCursor	=	0;
		// An empty page leaves just the buttons and returns before nowCursor is updated or
		// isSearchingMyRank is cleared.
		if (Data.byCount <= 0)
		{
			return;
		}

		// Takes up to byCount rows but never reads past the end of stpage.
		for (int i = 0; i < Data.byCount && i < Data.stpage.Length; ++i)
		{
			item					=	PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_36TopFighter);
			SpriteLink	link		=	item.GetComponent<SpriteLink>();
			SpriteText	text		=	link.GetSpriteText("win");
			text.Text				=	string.Empty + Data.stpage[i].dwWins;
			text					=	link.GetSpriteText("lose");
			text.Text				=	string.Empty + Data.stpage[i].dwLoses;

			text					=	link.GetSpriteText("rank");
			PackedSprite top3Icon	=	link.GetPackedSprite("top3Icon");
			// wCursor + i is the zero-based overall position. Positions 0 to 2 hide the number and
			// show top3Icon paused on frame 0, 1 or 2; the rest show a 1-based number, so wCursor
			// 10 with i 2 shows "13".
			if (Data.wCursor + i >= 3) // 前3名除外
			{
				top3Icon.transform.localScale	=	Vector3.zero;
				text.transform.localScale		=	Vector3.one;

				text.Text		=	string.Empty + (Data.wCursor + i + 1);
			}
			else
			{
				text.transform.localScale		=	Vector3.zero;
				top3Icon.transform.localScale	=	Vector3.one;
				top3Icon.PlayAnim(0);
				top3Icon.PauseAnim();
				top3Icon.SetCurFrame(Data.wCursor + i);
			}

			// Inserting at validCursor + i keeps rows in server order and ahead of the next-page
			// button.
			scrollList.InsertItem(item.GetComponent<UIListItemContainer>(), validCursor + i);
			scrollList.ScrollToItem(scrollList.Count - 1, 0.5f);

			// Records the list index of the local player's row for the my-rank jump; it stays 0
			// when the player is not on this page.
			if (Data.stpage[i].dwRoleId == Hero.Instance().m_Info.dwRoleId)
			{
				myCursor	=	validCursor + i;
			}

			PlayerBaseInfoRecvDelegate onPlayerBaseInfoRecv = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
			// The tag pairs this row's list index with the current listVersion, which
			// OnPlayerBaseInfoRecv checks before touching the row.
			OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.stpage[i].dwRoleId, onPlayerBaseInfoRecv, new int[] { validCursor + i, listVersion });
		}

		// Stored after the rows are in, as the base for the page buttons' next request.
		nowCursor	=	Data.wCursor;
        // After a my-rank jump the view goes to the player's row and the flag is cleared;
        // otherwise it goes to the first row of the page.
        if (isSearchingMyRank)
        {
            scrollList.ScrollToItem(myCursor, 0.5f);
            isSearchingMyRank	=	false;
        }
        else
        {
		    scrollList.ScrollToItem(validCursor, 0.5f);
        }
	}

	/// <summary>
	/// Updates the list in place instead of rebuilding it: a page directly after nowCursor is
	/// inserted before the next-page button, one directly before is inserted after the
	/// previous-page button, and any other cursor falls back to a rebuild.
	/// </summary>
	void OnRecvUseScroll(GC_TOUGH_RANK_ACK Data)
	{
		MyRank		=	Data.wMyRank;
		pageSize	=	Data.byPageSize;
		rankCount	=	Data.wTotal;
		int validCursor		=	0; // 添加位置是最后第2个

		if (Data.wCursor == nowCursor + pageSize) // 下一页
		{
			validCursor		=	scrollList.Count - 1;
		}
		else if (Data.wCursor == nowCursor - pageSize) // 上一页, 且不是第一页
		{
			validCursor		=	1;
		}
		else // 暂时不知道该如何处理, 干脆全换掉
		{
			RenewScrollList();
			validCursor		=	1;
		}

		if (Data.wCursor == 0 && scrollList.Count > 0) // 第一页
		{
			PoolManager.Instance().RemoveItemFromScrollList(scrollList, 0);
			// Removing index 0 shifts every later item down by one, so the insert position moves
			// down with it.
			validCursor		=	validCursor - 1;
		}

		GameObject		item		=	null;
		int				myCursor	=	0;
		if (Data.byCount <= 0)
		{
			return;
		}

		for (int i = 0; i < Data.byCount && i < Data.stpage.Length; ++i)
		{
			item					=	PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_36TopFighter);
			SpriteLink	link		=	item.GetComponent<SpriteLink>();
			SpriteText	text		=	link.GetSpriteText("win");
			text.Text				=	string.Empty + Data.stpage[i].dwWins;
			text					=	link.GetSpriteText("lose");
			text.Text				=	string.Empty + Data.stpage[i].dwLoses;

			text					=	link.GetSpriteText("rank");
			PackedSprite top3Icon	=	link.GetPackedSprite("top3Icon");
			if (Data.wCursor + i >= 3) // 前3名除外
			{
				top3Icon.transform.localScale	=	Vector3.zero;

				text.Text		=	string.Empty + (Data.wCursor + i + 1);
			}
			else
			{
				text.transform.localScale		=	Vector3.zero;
				top3Icon.PlayAnim(0);
				top3Icon.PauseAnim();
				top3Icon.SetCurFrame(Data.wCursor + i);
			}

			scrollList.InsertItem(item.GetComponent<UIListItemContainer>(), validCursor + i);
			scrollList.ScrollToItem(scrollList.Count - 1, 0.5f);

			if (Data.stpage[i].dwRoleId == Hero.Instance().m_Info.dwRoleId)
			{
				myCursor	=	validCursor + i;
			}

			PlayerBaseInfoRecvDelegate onPlayerBaseInfoRecv = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
			OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.stpage[i].dwRoleId, onPlayerBaseInfoRecv, new int[] { validCursor + i, listVersion });
		}

		nowCursor	=	Data.wCursor;

		// 如果这一个cursor加上pageSize之后的值依然不足最后一页, 则删除最后一项
		if (Data.wCursor + pageSize > rankCount)
		{
			// With pageSize 10 and rankCount 25, wCursor 20 gives 30 > 25 and the last item in the
			// list is removed.
			PoolManager.Instance().RemoveItemFromScrollList(scrollList, scrollList.Count - 1);
		}

        if (isSearchingMyRank)
        {
            scrollList.ScrollToItem(myCursor, 0.5f);
            isSearchingMyRank	=	false;
        }
        else
        {
            scrollList.ScrollToItem(validCursor, 0.5f);
        }
	}

	/// <summary>
	/// Fills a row once its player info arrives. data holds the row index and list version given with the request.
	/// </summary>
	void OnPlayerBaseInfoRecv(SPlayerBaseInfo playerInfo, object data)
	{
		if (scrollList == null)
		{
			return;
		}

		int[]			tag					=	(int[])data;
		// A version mismatch means the list was rebuilt after this request, so the stored index
		// may belong to another row.
		if (tag[1] != listVersion)
		{
			return;
		}
		int				cursor				=	tag[0];
		GameObject		listItem			=	scrollList.GetItem(cursor).gameObject;
		if (listItem == null)
		{
			return;
		}

		SpriteLink		link				=	listItem.GetComponent<SpriteLink>();
		SpriteText		playerNameText		=	link.GetSpriteText("name");
		LanguageManager.Instance().SetSpriteText(playerNameText, Utility.BytesToString(playerInfo.stInfo.szName));

		PackedSprite	headIcon			=	link.GetPackedSprite("headIcon");
		// An inactive head icon is switched on for the frame and material calls, then switched
		// back off so its visible state is unchanged.
		bool			isHeadIconActive	=	headIcon.gameObject.active;
		if (!isHeadIconActive)
		{
			headIcon.gameObject.SetActiveRecursively(true);
		}		
		headIcon.PlayAnim(0);
		headIcon.PauseAnim();
		// The avatar frame chosen from gender and race shows at once; the image requested next
		// replaces the material when OnHeadIconLoaded runs.
		headIcon.SetCurFrame(Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));
		MaterialLoadedDelegate	imageLoaded	=	new MaterialLoadedDelegate(OnHeadIconLoaded);
		ImageManager.Instance().GetMaterial(Utility.BytesToString(playerInfo.stInfo.szImage), imageLoaded, headIcon);
		if (!isHeadIconActive)
		{
			headIcon.gameObject.SetActiveRecursively(false);
		}

		playerNameText							=	link.GetSpriteText("level"); // Re-used
		playerNameText.Text						=	string.Empty + playerInfo.stInfo.wLevel;

		playerNameText							=	link.GetSpriteText("guildName"); // Re-used
		// Guild id 0 or INVALID_GUILDID shows the no-guild text; any other id asks for guild
		// details with the same tag, so that reply is checked against listVersion too.
		if (playerInfo.stInfo.dwGuildId == 0 || playerInfo.stInfo.dwGuildId == Consts.INVALID_GUILDID)
		{
			LanguageManager.Instance().SetSpriteTextWithStringId(playerNameText, "static.noGuild");
		}
		else
		{
			GuildBaseInfoRecvDelegate	onGuildBaseInfoRecv	=	new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);
			GuildBaseInfoMgr.Instance().GetGuildBaseInfo(playerInfo.stInfo.dwGuildId, playerInfo.stInfo.dwRoleId, onGuildBaseInfoRecv, tag);
		}

		UIButton				viewBtn		=	link.GetButton("iconBtn");
		EZValueChangedDelegate	viewClick	=	new EZValueChangedDelegate(OnClickView);
		viewBtn.SetValueChangedDelegate(viewClick);
		// The role id is stored on the button for OnClickView to read back.
		viewBtn.Data						=	playerInfo.stInfo.dwRoleId;

		PackedSprite			bkColor		=	link.GetPackedSprite("BGColor");
		// The local player's row gets its own background colour.
		if (playerInfo.stInfo.dwRoleId == Hero.Instance().m_Info.dwRoleId)
		{
			bkColor.Color	=	Consts.SELF_RANK_BG;
		}
		else
		{
			bkColor.Color	=	Consts.OTHER_RANK_BG;
		}
	}

	/// <summary>
	/// Writes the guild name into the row named by the tag, after the same null and version checks
	/// as the player callback.
	/// </summary>
	void OnGuildBaseInfoRecv(SGuildDisplayInfo info, object data)
	{
		if (scrollList == null)
		{
			return;
		}

		int[]		tag				=	(int[])data;
		if (tag[1] != listVersion)
		{
			return;
		}
		GameObject	listItem		=	scrollList.GetItem(tag[0]).gameObject;
		if (listItem == null)
		{
			return;
		}

		SpriteLink	link			=	listItem.GetComponent<SpriteLink>();
		SpriteText	textGuildName	=	link.GetSpriteText("guildName");
		LanguageManager.Instance().SetSpriteText(textGuildName, Utility.BytesToString(info.szName));
	}

	/// <summary>
	/// obj is the head icon handed to GetMaterial; the new material is shown whole, with UVs from 0
	/// to 1.
	/// </summary>
	void OnHeadIconLoaded(Material material, object obj)
	{
		if (obj == null)
		{
			return;
		}

		PackedSprite iconSprite		=	obj as PackedSprite;
		if (null != iconSprite)
		{
			iconSprite.SetMaterial(material);
			iconSprite.SetUVs(new Rect(0f, 0f, 1f, 1f));
		}
	}

	/// <summary>
	/// Opens the comparison panel for the clicked row's role id and sends a query for that player's
	/// info. Clicks on the local player's own row do nothing, and if no panel comes back the error
	/// is logged and no query is sent.
	/// </summary>
	void OnClickView(IUIObject sender)
	{
		UIButton	clickedBtn	=	sender as UIButton;
		uint		roleId		=	(uint)clickedBtn.Data;
		Utility.DebugStr("On thumbnail click, roleId: " + roleId);

		if (roleId == Hero.Instance().m_Info.dwRoleId)
		{
			return;
		}

		GameObject	otherPanel	=	MoveManager.Instance().PushShowObj(clickedBtn, OtherPlayerMgr.Instance().roleComparePrefab);
		if (otherPanel != null)
		{
			OtherPlayerMgr.Instance().AddOtherPanel(roleId, otherPanel);
		}
		else
		{
			Debug.LogError("What happened?");
			return;
		}

		PacketBuilder	pb	=	new PacketBuilder();
		GMNetManager.Instance().SendData(pb.CGQueryPlayerInfoReq(roleId, 1), pb.GetPacket());
	}

	public override void HideContent() 
	{
		base.HideContent();
	}

	/// <summary>
	/// The first call requests the page at nowCursor, which is 0 then; later calls only rebind the
	/// my-rank button and reapply MyRank, which refreshes the label through the setter.
	/// </summary>
	public override void ShowContent() 
	{
		base.ShowContent();

        if (!hasEntered)
        {
		    SendRequest(nowCursor);
            hasEntered  =   true;
        }

		if (myRankBtn)
		{
			myRankBtn.scriptWithMethodToInvoke = this;
			myRankBtn.methodToInvoke = "OnMyRankClick";
		}

		MyRank = MyRank;
	}

	void SendRequest(ushort cursor)
	{
		// Reading the cursor as a signed short catches values that wrapped below zero: nowCursor 5
		// with pageSize 10 gives (ushort)-5, which is 65531 and reads as -5, so the request goes
		// out for 0 instead.
		if (unchecked((short)cursor) < 0)
		{
			Debug.LogWarning("Cursor is negative: " + unchecked((short)cursor));
			cursor = 0;
		}

		PacketBuilder	pb							=	new PacketBuilder();
        GMNetManager.Instance().SendData(pb.CGToughRankReq(cursor), pb.GetPacket());
	}

	/// <summary>
	/// Rounds the rank down to its page start, so rank 23 with pageSize 10 requests cursor 20, and
	/// flags the reply to scroll to the player's row. An unranked player sends nothing.
	/// </summary>
	void OnMyRankClick()
	{
		if (myRank != UInt16.MaxValue)
		{
			SendRequest((ushort)(myRank / pageSize * pageSize));
		    isSearchingMyRank    =    true;
        }
	}

	/// <summary>
	/// Has no upper bound of its own; the next-page button is removed once a page reaches
	/// rankCount.
	/// </summary>
	void OnNextPageClick()
	{
		SendRequest((ushort)(nowCursor + pageSize));
	}

	/// <summary>
	/// Does nothing at cursor 0; a step that would cross zero is caught in SendRequest.
	/// </summary>
	void OnPrevPageClick()
	{
		if (nowCursor <= 0)
		{
			return;
		}

		SendRequest((ushort)(nowCursor - pageSize));
	}

	void Update ()
    {

	}
}
