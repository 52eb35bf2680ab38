/*
 * Shows a guild's member list as a scroll list of at most eight pooled rows, backed by the full
 * member data received from the server. OnRecvGuildMember stores every member in allMembers and
 * calls ShowInOrder, which sorts the data with one of the comparers and builds the first eight
 * rows through InsertNew. OnScrollPositionChange slides the eight-row window by dropping rows at
 * one end and inserting them at the other, using nowFirstItem as the window's start index in the
 * sorted array. AddMember, RemoveMember and ChangePos patch the data and the visible rows after
 * server acknowledgments. Button handlers send promote, demote, kick, view and disband requests.
 */
using UnityEngine;
using System.Collections;

public class MemberContainer : IContainer 
{
	/// <summary>
	/// Assigned in Awake and returned by Instance(), so it refers to whichever container awoke
	/// last.
	/// </summary>
	private static IContainer instance;               // conn panel instance
	/// <summary>
	/// Role id picked in OnClickFire and read by OnClickFireOk, because the dialog's OK delegate
	/// takes no arguments; a second fire click before confirming overwrites it.
	/// </summary>
	private uint fireRoleId = 0;
	
	/// <summary>
	/// Keyed by role id; holds the SGuildMemberInfo of every member, not just the visible ones.
	/// </summary>
	Hashtable allMembers = new Hashtable();			// store basic info
	/// <summary>
	/// Keyed by role id; holds only the rows currently in the scroll list, so RemoveOne and
	/// RemoveMember use it to tell whether a member is on screen.
	/// </summary>
	Hashtable allMembersObj = new Hashtable();			// store list item obj

	private SpriteLink spriteLink = null;				// panel link
	private UIScrollList scrollList = null;			// scroll

	private enum ShowOrderType
	{
		Order_Contribution,
		Order_JoinTime,
		Order_LastTime,
	};
	
	/// <summary>
	/// Picks the comparer GetNowArray sorts with; OnRecvGuildMember resets it to contribution
	/// order.
	/// </summary>
	ShowOrderType nowOrderType = ShowOrderType.Order_Contribution;
	/// <summary>
	/// Index, in the sorted array from GetNowArray, of the top visible row; the window covers
	/// nowFirstItem up to nowFirstItem + 7.
	/// </summary>
	int nowFirstItem = 0;

	void Awake()
	{
		instance = this;
	}
	
	public static IContainer Instance()
	{
		return instance;
	}

	public Hashtable AllMembers					{ get{ return allMembers; } }
	
	void OnDestroy()
	{
		ReleaseObjs();
	}

	/// <summary>
	/// Hands every row back to the pool; it does nothing before Start has found the scroll list, so
	/// early calls from OnDestroy or OnRecvGuildMember are harmless.
	/// </summary>
	void ReleaseObjs()
	{
		if (scrollList == null)
			return;
		
		PoolManager.Instance().ClearScrollList(scrollList);
	}

	// Use this for initialization
	void Start () 
	{
		if (spriteLink == null)
			spriteLink = gameObject.GetComponent<SpriteLink>();
		
		// Every later row insert and removal goes through this list, so Start must run before any
		// member data is shown.
		scrollList = spriteLink.GetScroll("guildMembersList");
		
		EZValueChangedDelegate DelScorllPosChange = new EZValueChangedDelegate(OnScrollPositionChange);
		scrollList.SetScrollPositionDelegate(DelScorllPosChange);

		// The member request is sent only when the hero has a guild id that is neither the invalid
		// constant nor zero; the acknowledgment fills the list through OnRecvGuildMember.
		if( Hero.Instance().GuildId != Consts.INVALID_GUILDID && Hero.Instance().GuildId != 0) 
		{
			PacketBuilder pb = new PacketBuilder();
			GMNetManager.Instance().SendData(pb.CGGuildMemberReq(Hero.Instance().GuildId), pb.GetPacket());
		} 
	}

	public override void ShowContent()
	{
		base.ShowContent();
	}

	public override void HideContent()
	{
		base.HideContent();
	}

	// insert new item to list head
	void InsertNew(SGuildMemberInfo info, bool begin)
	{
		// Builds one row from a pooled prefab: fills the texts, chooses which action buttons show
		// for this member given the hero's title, records the row in allMembersObj, asks for name
		// and icon, then inserts it at the top when begin is true or at the bottom otherwise.
		GameObject prefab = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_26GuildMembers);		// fetch list prefab
		SpriteLink memberLink = prefab.GetComponent<SpriteLink>();

		SpriteText spriteText = memberLink.GetSpriteText("joinTime");			// set join time
		spriteText.Text = Utility.UTCToTimeString((int)info.dwJoinTime, Consts.DATE_SECOND);
		
		spriteText = memberLink.GetSpriteText("position");						// set position
		// byTitle is used directly as an index into the position string table.
		LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, Consts.GuildPositionStringId[info.byTitle]);
		
		spriteText = memberLink.GetSpriteText("contribution");					// set contribution
		spriteText.Text = "" + info.dwContribution;

		spriteText = memberLink.GetSpriteText("lastLoginTime");					// set last login time
		spriteText.Text = Utility.UTCToTimeString((int)info.dwLastLoginTime, Consts.DATE_SECOND);
		
		UIButton	promoteBtn = memberLink.GetButton("promoteBtn");			// set promote/demote
		UIButton	kickBtn = memberLink.GetButton("kickBtn");					// set kick/ dismiss

		SpriteText	promoteText = memberLink.GetSpriteText("promoteText");
		SpriteText	kickText = memberLink.GetSpriteText("kickText");
		
		// A scale of zero hides a button and one shows it. Pooled rows can carry settings from
		// earlier use, so each branch sets the scales it depends on.
		if(GetHeroPos() == EGuildPosition.GuildPosition_President)
		{
			promoteBtn.transform.localScale = Vector3.one;
			kickBtn.transform.localScale = Vector3.one;
			
			if (info.byTitle == (uint)EGuildPosition.GuildPosition_Member)
			{
				LanguageManager.Instance().SetSpriteTextWithStringId(promoteText, "static.promote");	// if hero is president show promote + fire on  member
				EZValueChangedDelegate del = new EZValueChangedDelegate(OnClickPromote);
				promoteBtn.SetValueChangedDelegate(del);
				// The role id is stored on the button and cast back to uint by OnClickPromote,
				// OnClickDemote and OnClickFire.
				promoteBtn.Data = info.dwRoleId;
				
				LanguageManager.Instance().SetSpriteTextWithStringId(kickText, "static.fire");
				del = new EZValueChangedDelegate(OnClickFire);
				kickBtn.SetValueChangedDelegate(del);
				kickBtn.Data = info.dwRoleId;
			}
			if (info.byTitle == (uint)EGuildPosition.GuildPosition_VicePresident)
			{
				promoteBtn.transform.localScale = Vector3.zero;	// if hero is president show disband on vice president
				LanguageManager.Instance().SetSpriteTextWithStringId(kickText, "static.disband");
				// No role id is stored here, because OnClickDisband acts on the hero's own guild
				// and reads no button data.
				EZValueChangedDelegate del = new EZValueChangedDelegate(OnClickDisband);
				kickBtn.SetValueChangedDelegate(del);
			}
			if (info.byTitle == (uint)EGuildPosition.GuildPosition_Vice)
			{
				LanguageManager.Instance().SetSpriteTextWithStringId(promoteText, "static.demote");	// if hero is president show demote + fire on vice
				EZValueChangedDelegate del = new EZValueChangedDelegate(OnClickDemote);
				promoteBtn.SetValueChangedDelegate(del);
				promoteBtn.Data = info.dwRoleId;
				
				LanguageManager.Instance().SetSpriteTextWithStringId(kickText, "static.fire");
				del = new EZValueChangedDelegate(OnClickFire);
				kickBtn.SetValueChangedDelegate(del);
				kickBtn.Data = info.dwRoleId;
			}
		}
		else if(GetHeroPos() == EGuildPosition.GuildPosition_VicePresident)		// if hero is vice president show fire on members
		{
			if (info.byTitle == (uint)EGuildPosition.GuildPosition_Member)
			{
				promoteBtn.transform.localScale = Vector3.zero;
				kickBtn.transform.localScale = Vector3.one;
				LanguageManager.Instance().SetSpriteTextWithStringId(kickText, "static.fire");
				EZValueChangedDelegate del = new EZValueChangedDelegate(OnClickFire);
				kickBtn.SetValueChangedDelegate(del);
				kickBtn.Data = info.dwRoleId;
			}
			else
			{	// else hide buttons
				promoteBtn.transform.localScale = Vector3.zero;
				kickBtn.transform.localScale = Vector3.zero;
			}
		}
		else
		{	// else hide buttons
			promoteBtn.transform.localScale = Vector3.zero;
			kickBtn.transform.localScale = Vector3.zero;
		}
		// Assigning by key replaces an earlier row for the same role id instead of throwing as Add
		// would.
		if (allMembersObj.ContainsKey(info.dwRoleId))			// add it to objlist
		{
			allMembersObj[info.dwRoleId] = prefab;
		}
		else
		{
			allMembersObj.Add(info.dwRoleId, prefab);
		}
		
		// Name, head icon and level arrive later in OnPlayerBaseInfoRecv; the prefab is passed
		// through as the callback data so the reply can find its row.
		PlayerBaseInfoRecvDelegate del1 = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv); // get role name, head icon, level, id
		OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(info.dwRoleId, del1, prefab);
		
		// Scrolling up passes true so the new row lands above the window; every other caller
		// appends it at the bottom.
		if (begin)
		{
		    scrollList.InsertItem(prefab.GetComponent<UIListItemContainer>(), 0);	// insert it in scroll list
		}
		else
		{
			scrollList.InsertItem(prefab.GetComponent<UIListItemContainer>(), scrollList.Count);
		}

		PackedSprite BG = memberLink.GetPackedSprite("BGColor");					// set owner's BG
		
		// Only the hero's own row gets the self background colour.
		if (info.dwRoleId == Hero.Instance().m_Info.dwRoleId)
		{
			BG.Color = Consts.SELF_RANK_BG;
		}
		else
		{
			BG.Color = Consts.OTHER_RANK_BG;
		}
	}

	// roll callback
	void OnScrollPositionChange(IUIObject sender)
	{
		// Slides the eight-row window when the list is dragged past either end. Past the bottom
		// (position above 1) it moves down one row; past the top (below -0.1) it moves up one row.
		UIScrollList list = sender as UIScrollList;
		
		bool	changed = false;
		bool	begin = false;

		ArrayList	removeArray = new ArrayList();
		ArrayList	newArray = new ArrayList();
		
		ArrayList	nowArray = new ArrayList();
		
		// Example: 20 members, nowFirstItem 0. Since 0 + 8 < 20, the row at index 0 is removed,
		// the row at index 8 is appended, and nowFirstItem becomes 1.
		if ( list.ScrollPosition > 1.0f )	// => , down
		{
			nowArray = GetNowArray();
			if (nowFirstItem + 8 < nowArray.Count)
			{
				changed = true;

				for (int i = nowFirstItem; i < nowFirstItem + 1 && i < nowArray.Count; ++i)
				{
					removeArray.Add((nowArray[i] as SGuildMemberInfo).dwRoleId);
				}

				for (int i = nowFirstItem + 8; i < nowFirstItem + removeArray.Count + 8 && i < nowArray.Count; ++i)
				{
					newArray.Add(nowArray[i]);
				}
				
				nowFirstItem += removeArray.Count;
				begin = false;
			}
		}
		else if (list.ScrollPosition < -0.1f)
		{
			// Example: nowFirstItem 1. head is 0, so index 0 is inserted at the top and indices 8
			// to 15 are queued for removal; nowFirstItem becomes 0.
			if (nowFirstItem > 0)	// <= , up
			{
				nowArray = GetNowArray();
				
				changed = true;

				int head = Mathf.Clamp(nowFirstItem - 1, 0, nowArray.Count);
				for (int i = head; i < nowFirstItem && i < nowArray.Count; ++i)
				{
					newArray.Add(nowArray[i]);
				}
				
				int remove = Mathf.Clamp(head + 8, 0, nowArray.Count);
				// Up to eight ids from head + 8 onward are queued; RemoveOne ignores those that
				// have no row, so only the row that fell off the bottom really goes.
				for (int i = remove; i < remove + 8 && i < nowArray.Count; ++i)
				{
					removeArray.Add((nowArray[i] as SGuildMemberInfo).dwRoleId);
				}
				
				nowFirstItem = head;
				begin = true;
			}
		}
		
		// Removals run before inserts, so the list never holds more rows than the window allows.
		if (changed)
		{
			foreach(uint roleId in removeArray)
			{
				RemoveOne(roleId);
			}

			foreach(SGuildMemberInfo info in newArray)
			{
				InsertNew(info, begin);
			}
		}
	}

	// generate all members from recv
	public void OnRecvGuildMember(GC_GUILD_MEMBER_ACK Data)
	{
		// Rebuilds everything from a full member list: drops all rows and stored data, stores each
		// member, copies title and contribution into GuildBaseInfoMgr, shows the list in
		// contribution order, wires the three order radio buttons, and updates the member count on
		// the other guild panels.
		ReleaseObjs();									// release all obj
		
		allMembers.Clear();								// init all sort
		allMembersObj.Clear();
		for (int i = 0; i < Data.stMembers.wCount; ++i)
		{
			// Hashtable.Add throws if the packet lists the same role id twice.
			allMembers.Add(Data.stMembers.stMembers[i].dwRoleId, Data.stMembers.stMembers[i]);
			
			GuildBaseInfoMgr.Instance().ChangeGuildMemberPosition(Data.dwGuildId, 
				Data.stMembers.stMembers[i].dwRoleId, (EGuildPosition)Data.stMembers.stMembers[i].byTitle);
			GuildBaseInfoMgr.Instance().ChangeGuildMemberContribution(Data.dwGuildId, 
				Data.stMembers.stMembers[i].dwRoleId, Data.stMembers.stMembers[i].dwContribution);
		}
		
		nowOrderType = ShowOrderType.Order_Contribution;// default contribution sort

		ShowInOrder();
		
		// Each radio button's Data holds its ShowOrderType, which OnClickOrder casts back to
		// choose the sort.
		UIRadioBtn	orderBtn = spriteLink.GetRadioBtn("contributionBtn");
		orderBtn.Value = true;
		EZValueChangedDelegate del = new EZValueChangedDelegate(OnClickOrder);
		orderBtn.SetValueChangedDelegate(del);
		orderBtn.Data = ShowOrderType.Order_Contribution;
		orderBtn.SetValueChangedDelegate(del);

		orderBtn = spriteLink.GetRadioBtn("joinTimeBtn");
		del = new EZValueChangedDelegate(OnClickOrder);
		orderBtn.SetValueChangedDelegate(del);
		orderBtn.Data = ShowOrderType.Order_JoinTime;
		orderBtn.SetValueChangedDelegate(del);
		
		orderBtn = spriteLink.GetRadioBtn("lastLoginBtn");
		del = new EZValueChangedDelegate(OnClickOrder);
		orderBtn.SetValueChangedDelegate(del);
		orderBtn.Data = ShowOrderType.Order_LastTime;
		
		GuildBaseInfoMgr.Instance().SetGuildMemberCount(Data.dwGuildId, Data.stMembers.wCount);
		// Unity's bool conversion on these components is false when no panel instance exists, so
		// only open panels are refreshed.
		if (InGuildPanel.Instance())
		{
			InGuildPanel.Instance().RefreshMemberCount();
		}
		if (MemberPanel.Instance())
		{
			MemberPanel.Instance().Refresh();
		}
	}

	// new member add , insert head
	public void AddMember(GC_GUILD_JOIN_APPROVE_ACK Data)
	{
		// Adds an approved joiner as a plain member with zero contribution and no login time. The
		// row is appended at the bottom rather than at its sorted place, and only when the window
		// is not yet full.
		SGuildMemberInfo info = new SGuildMemberInfo();
		info.dwRoleId = Data.dwRoleId;
		info.byTitle = (byte)EGuildPosition.GuildPosition_Member;
		info.dwContribution = 0;
		info.dwJoinTime = Data.dwTime;
		info.dwLastLoginTime = 0;

		// Hashtable.Add throws if this role id is already stored.
		allMembers.Add(Data.dwRoleId, info);

		// Example: nowFirstItem 0 and 5 members after the add gives 8 >= 5, so a row is shown;
		// with 12 members, 8 >= 12 fails and the member stays off screen until the list is rebuilt
		// or scrolled.
		if (nowFirstItem + 8 >= allMembers.Count)
		{
			InsertNew(info, false);
		}
	}

	/// <summary>
	/// Returns a new array of all members sorted by the current order; each call sorts again, so
	/// indices are only stable while allMembers and nowOrderType stay unchanged.
	/// </summary>
	ArrayList GetNowArray()
	{
		ArrayList nowArray = new ArrayList();
		foreach(SGuildMemberInfo info in allMembers.Values)
		{
			nowArray.Add(info);
		}

		IComparer sortTypeIComparer = null;

		switch (nowOrderType)
		{
		case ShowOrderType.Order_Contribution:
			sortTypeIComparer = new ContributeSort();
			nowArray.Sort(sortTypeIComparer);
			break;
		case ShowOrderType.Order_JoinTime:
			sortTypeIComparer = new JoinTimeSort();
			nowArray.Sort(sortTypeIComparer);
			break;
		case ShowOrderType.Order_LastTime:
			sortTypeIComparer = new LastLoginTimeSort();
			nowArray.Sort(sortTypeIComparer);
			break;
		}

		return nowArray;
	}
	/// <summary>
	/// Rebuilds the window from scratch: all rows go back to the pool, the data is sorted again,
	/// and rows 0 to 7 are created.
	/// </summary>
	void ShowInOrder()
	{
		ReleaseObjs();
		allMembersObj.Clear();							// clear obj list

		ArrayList	nowArray = GetNowArray();

		nowFirstItem = 0;
		for (int i = nowFirstItem; i < 8 && i < nowArray.Count; ++i)
		{
			SGuildMemberInfo info = nowArray[i] as SGuildMemberInfo;

			InsertNew(info, false);
		}
		
		// Scrolls to item 0 so the view matches nowFirstItem being reset to zero.
		scrollList.ScrollToItem(0, 0.5f);					// scroll to top
	}

	/// <summary>
	/// Removes only the on-screen row; the member's data in allMembers is kept.
	/// </summary>
	void RemoveOne(uint roleId)								// remove one item list
	{
		if (allMembersObj.Contains(roleId))
		{
			GameObject prefab = allMembersObj[roleId] as GameObject;
			PoolManager.Instance().RemoveItemFromScrollList(scrollList, prefab.GetComponent<UIListItemContainer>());
			
			allMembersObj.Remove(roleId);
		}
	}

	// remove one item from panel and data
	public void RemoveMember(uint roleId)
	{
		// Removes the member's data and, if the member was on screen, its row; the window is then
		// refilled from the sorted array.
		if (allMembers.Contains(roleId))
		{
			allMembers.Remove(roleId);
		}
		
		if (allMembersObj.Contains(roleId))							// remove all containers
		{
			GameObject prefab = allMembersObj[roleId] as GameObject;
			PoolManager.Instance().RemoveItemFromScrollList(scrollList, prefab.GetComponent<UIListItemContainer>());
			
			Debug.Log("Remove: " + roleId);

			allMembersObj.Remove(roleId);
			
			ArrayList nowArray = GetNowArray();
			
			// Example: nowFirstItem 2 with 12 members left. 10 <= 12, so the member at index 9 is
			// appended to bring the window back to eight rows.
			if (nowFirstItem + 8 <= nowArray.Count && nowArray.Count > 0)
			{
				InsertNew(nowArray[nowFirstItem + 8 - 1] as SGuildMemberInfo, false);
			}
		}
	}
	
	// change postion of member
	public void ChangePos(uint roleId, byte title)
	{
		// Stores the new title, restyles the member's row if it is visible, then rebuilds the
		// window so the member moves to its sorted place.
		if (allMembers.Contains(roleId))
		{
		    SGuildMemberInfo info = allMembers[roleId] as SGuildMemberInfo;
			info.byTitle = title;
		}

		if (allMembersObj.Contains(roleId))
		{
			GameObject prefab = allMembersObj[roleId] as GameObject;
			SpriteLink memberLink = prefab.GetComponent<SpriteLink>();
			
			SpriteText position = memberLink.GetSpriteText("position");
			LanguageManager.Instance().SetSpriteTextWithStringId(position, Consts.GuildPositionStringId[title]);
			
			UIButton	promoteBtn = memberLink.GetButton("promoteBtn");			// set promote/demote
			UIButton	kickBtn = memberLink.GetButton("kickBtn");					// set kick/ dismiss
			
			SpriteText	promoteText = memberLink.GetSpriteText("promoteText");
			SpriteText	kickText = memberLink.GetSpriteText("kickText");
			
			// ShowInOrder rebuilds every visible row through InsertNew right after this, so the
			// buttons set here are replaced.
			if(GetHeroPos() == EGuildPosition.GuildPosition_President)
			{
				promoteBtn.transform.localScale = Vector3.one;
				kickBtn.transform.localScale = Vector3.one;
				
				if (title == (uint)EGuildPosition.GuildPosition_Member)
				{
					LanguageManager.Instance().SetSpriteTextWithStringId(promoteText, "static.promote");	// if hero is president show promote + fire on  member
					EZValueChangedDelegate del = new EZValueChangedDelegate(OnClickPromote);
					promoteBtn.SetValueChangedDelegate(del);
					promoteBtn.Data = roleId;
					
					LanguageManager.Instance().SetSpriteTextWithStringId(kickText, "static.fire");
					del = new EZValueChangedDelegate(OnClickFire);
					kickBtn.SetValueChangedDelegate(del);
					kickBtn.Data = roleId;
				}
				if (title == (uint)EGuildPosition.GuildPosition_VicePresident)
				{
					promoteBtn.transform.localScale = Vector3.zero;	// if hero is president show disband on vice president
					LanguageManager.Instance().SetSpriteTextWithStringId(kickText, "static.disband");
					EZValueChangedDelegate del = new EZValueChangedDelegate(OnClickDisband);
					kickBtn.SetValueChangedDelegate(del);
				}
				if (title == (uint)EGuildPosition.GuildPosition_Vice)
				{
					LanguageManager.Instance().SetSpriteTextWithStringId(promoteText, "static.demote");	// if hero is president show demote + fire on vice
					EZValueChangedDelegate del = new EZValueChangedDelegate(OnClickDemote);
					promoteBtn.SetValueChangedDelegate(del);
					promoteBtn.Data = roleId;
					
					LanguageManager.Instance().SetSpriteTextWithStringId(kickText, "static.fire");
					del = new EZValueChangedDelegate(OnClickFire);
					kickBtn.SetValueChangedDelegate(del);
					kickBtn.Data = roleId;
				}
			}
			else
			{	// else hide buttons
				promoteBtn.transform.localScale = Vector3.zero;
				kickBtn.transform.localScale = Vector3.zero;
			}
		}

		// Runs even when the member is unknown or off screen, so every title change resets the
		// view to the top.
		ShowInOrder();
	}

	// get hero position
	EGuildPosition GetHeroPos()									
	{
		// Returns the hero's own title from allMembers. If the hero is missing, it logs an error
		// and reports a plain member, which hides all action buttons in InsertNew.
		if(!allMembers.Contains(Hero.Instance().RoleId))
		{
            Debug.LogError("I'm not in this guild??? But how can I get into this panel?!");
            return EGuildPosition.GuildPosition_Member;
		}
		
		SGuildMemberInfo info = allMembers[Hero.Instance().RoleId] as SGuildMemberInfo;
		return (EGuildPosition)info.byTitle;
	}

	void OnPlayerBaseInfoRecv(SPlayerBaseInfo playerInfo, object data)
	{
		// Fills a row's name, head icon, level and view button once base info arrives; it exits if
		// the scroll list does not exist yet or the callback data is not a GameObject.
		if (scrollList == null)
			return;
		
		GameObject	prefab = data as GameObject;
		if (prefab == null)
			return;

		SpriteLink memberLink = prefab.GetComponent<SpriteLink>();
		
		SpriteText spriteText = memberLink.GetSpriteText("name");
		LanguageManager.Instance().SetSpriteText(spriteText, Utility.BytesToString(playerInfo.stInfo.szName));
		
		PackedSprite		iconSprite = memberLink.GetPackedSprite("headIcon");
		// The icon's active state is remembered so it can be switched on for the frame and
		// material calls and then returned to how it was.
		bool				needDisplay = iconSprite.gameObject.active;
		if (!needDisplay)
		{
			iconSprite.gameObject.SetActiveRecursively(true);
		}
		
		iconSprite.PlayAnim(0);
		iconSprite.PauseAnim();
		// The default avatar frame depends on gender and race; a custom image requested just below
		// may later replace it.
		iconSprite.SetCurFrame(Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));
		
		MaterialLoadedDelegate del = new MaterialLoadedDelegate(OnHeadIconLoaded);
		// The sprite itself is passed as the callback data, so OnHeadIconLoaded knows which icon
		// to update.
		ImageManager.Instance().GetMaterial(Utility.BytesToString(playerInfo.stInfo.szImage), del, iconSprite);
		
		if (!needDisplay)
		{
			iconSprite.gameObject.SetActiveRecursively(false);
		}
		
		SpriteText	levelText = memberLink.GetSpriteText("level");
		levelText.Text = "" + playerInfo.stInfo.wLevel;

		UIButton iconBtn = memberLink.GetButton("iconBtn");
		EZValueChangedDelegate clickHead = new EZValueChangedDelegate(OnClickView);
		iconBtn.SetValueChangedDelegate(clickHead);
		iconBtn.Data = playerInfo.stInfo.dwRoleId;
	}

	/// <summary>
	/// Puts the loaded material on the sprite and sets its UVs to the whole texture, 0,0 to 1,1; it
	/// does nothing when the data is null or not a PackedSprite.
	/// </summary>
	void OnHeadIconLoaded(Material material, object obj)
	{
		if (obj == null)
		{
			return;
		}

		PackedSprite mySprite = obj as PackedSprite;
		if (null != mySprite)
		{
			mySprite.SetMaterial(material);
			mySprite.SetUVs(new Rect(0,0,1,1));
		}
	}
	
	void OnClickView(IUIObject sender)								// click to view other hero
	{
		UIButton thisButton = sender as UIButton;
		
		System.UInt32 roleId = (System.UInt32)thisButton.Data;
		Utility.DebugStr("On thumbnail click, roleId: " + roleId);
		
		// Clicking the hero's own icon opens nothing.
		if (roleId == Hero.Instance().m_Info.dwRoleId)
		{
			return;
		}
		
		// The compare panel must exist before the info request is sent; if it cannot be created,
		// the method logs and sends nothing.
		GameObject roleCompareObj = MoveManager.Instance().PushShowObj(thisButton, OtherPlayerMgr.Instance().roleComparePrefab);
		if(roleCompareObj != null)
		{
			OtherPlayerMgr.Instance().AddOtherPanel(roleId, roleCompareObj); //加入到管理器
		}
		else
		{
			Debug.LogError("What happened?");
			return;
		}
		
		PacketBuilder pb = new PacketBuilder();
		GMNetManager.Instance().SendData(pb.CGQueryPlayerInfoReq(roleId, 1), pb.GetPacket());
	}

	// click on order
	void OnClickOrder(IUIObject sender)
	{
		// Radio buttons raise this callback when they are switched off as well as on, so only the
		// one turned on is handled, and choosing the current order again does not rebuild the
		// list.
		UIRadioBtn item = (UIRadioBtn)sender;
		if (item.Value)
		{
			ShowOrderType order = (ShowOrderType)((UIRadioBtn)sender).Data;
			if (order == nowOrderType)
			{
				return;
			}
			nowOrderType = order;
			ShowInOrder();
		}
	}

	// click on disband
	void OnClickDisband(IUIObject sender)		
	{
		// Disbanding is allowed only when the member data holds at most one entry; otherwise an
		// error dialog is shown.
		if (allMembers.Count > 1)
		{
			ModuleDialogManager.Instance().ShowModuleDialog("static.disbandError", "static.disbandErrorInfo", ENModuleDialogType.ModuleDlg_OK, null, null);
			return;
		}
		
		ModuleDialogManager.OnClickOKDelegate del = ConfirmDismissGuild;
		ModuleDialogManager.Instance().ShowModuleDialog("static.title.dismissGuild", "static.tip.dismissGuild", 
			ENModuleDialogType.ModuleDlg_Both, del, null);
	}
	
	/// <summary>
	/// Runs only from the dialog's OK button and sends the dispose request for the hero's guild.
	/// </summary>
	void ConfirmDismissGuild()
	{
		PacketBuilder	pb = new PacketBuilder();
		GMNetManager.Instance().SendData(pb.CGGuildDesposeReq(Hero.Instance().GuildId), pb.GetPacket());
	}

	// click on demote
	void OnClickDemote(IUIObject sender)
	{
		// The request is sent at once with no confirmation dialog; the row itself is not changed
		// here.
		uint	roleId = (uint)((IEZDragDrop)sender).Data;
		
		PacketBuilder	pb = new PacketBuilder();
		GMNetManager.Instance().SendData(pb.CGGuildDemoteReq(Hero.Instance().GuildId, roleId), pb.GetPacket());
	}

	// click on fire
	void OnClickFire(IUIObject sender)
	{
		// Only the role id is stored here; the kick request waits for the dialog's OK.
		fireRoleId = (uint)((IEZDragDrop)sender).Data;
		
		ModuleDialogManager.OnClickOKDelegate del = OnClickFireOk;
		ModuleDialogManager.Instance().ShowModuleDialog("static.fireTip", "static.fireInfo", ENModuleDialogType.ModuleDlg_Both, del, null);
		return;
	}
	
	/// <summary>
	/// Sends the kick for the role id last stored by OnClickFire.
	/// </summary>
	void OnClickFireOk()
	{
		PacketBuilder	pb = new PacketBuilder();
		GMNetManager.Instance().SendData(pb.CGGuildKickMem(Hero.Instance().GuildId, fireRoleId), pb.GetPacket());
	}

	// click on promote
	void OnClickPromote(IUIObject sender)
	{
		// The request is sent at once with no confirmation dialog; the row itself is not changed
		// here.
		uint	roleId = (uint)((IEZDragDrop)sender).Data;

		PacketBuilder	pb = new PacketBuilder();
		GMNetManager.Instance().SendData(pb.CGGuildPromoteReq(Hero.Instance().GuildId, roleId), pb.GetPacket());
	}

	/// <summary>
	/// Closes every panel MoveManager tracks, not only this one.
	/// </summary>
	public void DestroyThis()
	{
		MoveManager.Instance().CloseAll();
	}

	/// <summary>
	/// Requests the member list again; unlike Start it does not check the guild id first. The reply
	/// rebuilds the whole list through OnRecvGuildMember.
	/// </summary>
	public void Refresh()
	{
		PacketBuilder	pb = new PacketBuilder();
		GMNetManager.Instance().SendData(pb.CGGuildMemberReq(Hero.Instance().GuildId), pb.GetPacket());
	}
}
