/*
 * Shows one page of the wanted ranking, built from GC_CRIMINAL_RANK_ACK replies, in a scroll list.
 * The first ShowContent sends a request, and each reply given to OnRecvListAck rebuilds the list
 * as a prev-page button, one pooled row per entry and a next-page button, removing a button at
 * either end of the ranking. Rows get their name, icon, level and guild later from asynchronous
 * lookups that carry a row index and the listVersion at the time of sending. The paging and
 * my-rank buttons send requests computed from nowCursor, pageSize and myRank as set by the latest
 * reply.
 */
using System;
using UnityEngine;

public class WantedRankContainer : IContainer
{
	/// <summary>
	/// Assigned in Awake to the most recently woken instance; null before that.
	/// </summary>
	private static IContainer instance;

	private UIScrollList scrollList = null;

	private UIButton myRankBtn = null;

	private SpriteText myRankText = null;

	/// <summary>
	/// Setting MyRank redraws the label: UInt16.MaxValue shows the static.beyond text, other values
	/// show the rank plus one, e.g. stored 4 shows 5.
	/// </summary>
	private ushort MyRank
	{
		get{return myRank;}
		set
		{
			myRank = value;
			//to text
			if(myRankText)
			{
				if(myRank == UInt16.MaxValue)
				{
					LanguageManager.Instance().SetSpriteTextWithStringId(myRankText, "static.beyond");
				}
				else
				{
					myRankText.Text = string.Empty + (myRank + 1) ;
				}
			}
		}
	}
	/// <summary>
	/// UInt16.MaxValue stands for no rank; OnMyRankClick ignores clicks while it holds.
	/// </summary>
	private ushort myRank = UInt16.MaxValue;

	/// <summary>
	/// Limits ShowContent to a single automatic request.
	/// </summary>
	private bool hasEntered = false;

	//to check whethe the cursor to recv is my rank's page
	private bool isSearchingMyRank = false;

	/// <summary>
	/// Stays 0 until the first reply sets it from byPageSize.
	/// </summary>
	private byte pageSize = 0;
	/// <summary>
	/// Incremented on every full rebuild; lookup callbacks with an older value return without
	/// touching the list.
	/// </summary>
	private int listVersion = 0;
	private ushort rankCount;
	/// <summary>
	/// Rank of the first shown row, counted from 0, copied from the reply cursor.
	/// </summary>
	private ushort nowCursor = 0;

	public WantedRankContainer()
	{
	}
	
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
		// Looks up the list, button and label by child name; the null checks elsewhere skip work
		// while they are unset.
		SpriteLink sprites = gameObject.GetComponent<SpriteLink>();
		scrollList = sprites.GetScroll("wantedScrollList");

		myRankBtn = sprites.GetButton("myRankBtn");
		myRankText = sprites.GetSpriteText("myRank");
	}

	private void OnDestroy()
	{
		ReleaseObjs();
	}

	/// <summary>
	/// Returns all list items to the pool, including the page buttons.
	/// </summary>
	private void ReleaseObjs()
	{
		if(scrollList == null)
			return;

		PoolManager.Instance().ClearScrollList(scrollList);
	}
	
	/// <summary>
	/// Resets the list to exactly two items, prev-page at index 0 and next-page at index 1. The
	/// buttons reach their handlers through methodToInvoke strings, so the handler names must stay
	/// as written.
	/// </summary>
	private void RenewScrollList()
	{
		if(null == scrollList)
			return;
				
		ReleaseObjs();
		
		//add prev page btn at first
		GameObject objTemp = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_39PageButton);
		SpriteLink sprites = objTemp.GetComponent<SpriteLink>();
		UIButton btn = sprites.GetButton("btn");
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnPrevPageClick";
		SpriteText label = sprites.GetSpriteText("text");
		LanguageManager.Instance().SetSpriteTextWithStringId(label, "static.prevPage");
		scrollList.AddItem(objTemp);
		
		//add next page btn at last
		objTemp = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_39PageButton);
		sprites = objTemp.GetComponent<SpriteLink>();
		btn = sprites.GetButton("btn");
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnNextPageClick";
		label = sprites.GetSpriteText("text");
		LanguageManager.Instance().SetSpriteTextWithStringId(label, "static.nextPage");
		scrollList.AddItem(objTemp);
	}

	public void OnRecvListAck(GC_CRIMINAL_RANK_ACK Data)
	{
		OnRecvUsePage(Data);
	}
	/// <summary>
	/// startIndex is 1 so rows follow the prev-page button, or 0 when the first page drops that
	/// button.
	/// </summary>
	private void OnRecvUsePage(GC_CRIMINAL_RANK_ACK Data)
	{
		MyRank = Data.wMyRank;
		pageSize = Data.byPageSize;
		rankCount = Data.wTotal;
		
		int startIndex = 1;
		// Incremented before lookups go out, so answers for the previous page fail the version
		// check.
		++listVersion;

		RenewScrollList();

		#region remove prev page
		// No earlier page exists at cursor 0, so the prev-page button at index 0 goes.
		if(Data.wCursor == 0)
		{
			PoolManager.Instance().RemoveItemFromScrollList(scrollList,0);	
			startIndex = 0;
		}
		#endregion
		#region remove next page
		// Drops the next-page button when this page reaches the end, e.g. page size 10, total 25,
		// cursor 20: 20 + 10 >= 25.
		if(Data.wCursor + pageSize >= rankCount)
		{
			PoolManager.Instance().RemoveItemFromScrollList(scrollList,scrollList.Count - 1);
		}
		#endregion
				
		GameObject objTemp;
		int toIndex = 0;
		// An empty page returns early, leaving nowCursor and the scroll position as they were.
		if(Data.byCount <= 0)
			return;
		// The loop stops at whichever is smaller, byCount or the array length.
		for(int i = 0; i < Data.byCount && i < Data.stpage.Length; i++)
		{
			objTemp = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_38TopWanted);
			SpriteLink sprites = objTemp.GetComponent<SpriteLink>();
			
			//set WantedTimes
			SpriteText label = sprites.GetSpriteText("wantedCount");
			label.Text = string.Empty + Data.stpage[i].dwWantedTimes;
			//set rank
			label = sprites.GetSpriteText("rank");
			PackedSprite rankInfo = sprites.GetPackedSprite("top3Icon");
			// The first three ranks use a top-three icon frame instead of a number, e.g. cursor 0
			// and i 2 show frame 2, while cursor 20 and i 0 show 21. Both scales are set since a
			// pooled row may arrive in either state.
			if(Data.wCursor + i >= 3)//not top3 only show text
			{
				label.transform.localScale = Vector3.one;
				rankInfo.transform.localScale = Vector3.zero;
				label.Text = string.Empty + (Data.wCursor + i + 1);
			}
			else
			{
				label.transform.localScale = Vector3.zero;
				rankInfo.transform.localScale = Vector3.one;
				rankInfo.PlayAnim(0);
				rankInfo.PauseAnim();
				rankInfo.SetCurFrame(Data.wCursor + i);
			}
			// Rows go in at startIndex + i, which keeps the next-page button last.
			scrollList.InsertItem(objTemp.GetComponent<UIListItemContainer>(), startIndex + i);
			scrollList.ScrollToItem(scrollList.Count - 1, 0.5f);
			
			// Records the row holding the local player; if none does, toIndex stays 0.
			if(Data.stpage[i].dwRoleId == Hero.Instance().m_Info.dwRoleId)
			{
				toIndex = startIndex + i;
			}
			
			PlayerBaseInfoRecvDelegate recvDelegate = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
			// The row index travels as callback data and picks the row when the reply arrives, so
			// rows must keep their positions until then. The list version drops a reply once
			// another page is shown.
			OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.stpage[i].dwRoleId, recvDelegate, new int[] { startIndex + i, listVersion });
		}
		
		nowCursor = Data.wCursor;
		
		//scroll to target rank index
		if(isSearchingMyRank)
		{
			scrollList.ScrollToItem(toIndex,0.5f);
			//reset
			isSearchingMyRank = false;
		}
		else
		{
			scrollList.ScrollToItem(startIndex, 0.5f);
		}
	}
	
	/// <summary>
	/// Merges a page into the current list instead of rebuilding it: a cursor one page past
	/// nowCursor inserts before the last item, one page before inserts after the first, anything
	/// else rebuilds. listVersion stays the same, so stored row indexes of pending lookups are
	/// still matched.
	/// </summary>
	private void OnRecvUseScroll(GC_CRIMINAL_RANK_ACK Data)
	{
		MyRank = Data.wMyRank;
		pageSize = Data.byPageSize;
		rankCount = Data.wTotal;
		
		int startIndex = 0;
		#region check request type
		// Arithmetic is in int, so nowCursor - pageSize at nowCursor 0 is negative and never
		// matches.
		if(Data.wCursor == nowCursor + pageSize)
		{
			//next
			startIndex = scrollList.Count - 1;	//next
		}
		else if(Data.wCursor == nowCursor - pageSize)
		{
			startIndex = 1;		//prev
		}
		else
		{
			// Starts over from just the two page buttons.
			RenewScrollList();
			startIndex = 1;
		}
		#endregion
		#region remove prev page
		// Checks Count before removing index 0 and shifts startIndex down to fill the freed slot.
		if(Data.wCursor == 0 && scrollList.Count > 0)
		{
			PoolManager.Instance().RemoveItemFromScrollList(scrollList,0);	
			startIndex --;
		}
		#endregion

		GameObject objTemp;
		int toIndex = 0;
		if(Data.byCount <= 0)
			return;
		for(int i = 0; i < Data.byCount && i < Data.stpage.Length; i++)
		{
			objTemp = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_38TopWanted);
			SpriteLink sprites = objTemp.GetComponent<SpriteLink>();
						
			//set WantedTimes
			SpriteText label = sprites.GetSpriteText("wantedCount");
			label.Text = string.Empty + Data.stpage[i].dwWantedTimes;
			//set rank
			label = sprites.GetSpriteText("rank");
			PackedSprite rankInfo = sprites.GetPackedSprite("top3Icon");
			if(Data.wCursor + i >= 3)//not top3 only show text
			{
				rankInfo.transform.localScale = Vector3.zero;
				label.Text = string.Empty + (Data.wCursor + i + 1);
			}
			else
			{
				label.transform.localScale = Vector3.zero;
				rankInfo.PlayAnim(0);
				rankInfo.PauseAnim();
				rankInfo.SetCurFrame(Data.wCursor + i);
			}
			scrollList.InsertItem(objTemp.GetComponent<UIListItemContainer>(), startIndex + i);
			scrollList.ScrollToItem(scrollList.Count - 1, 0.5f);
			
			if(Data.stpage[i].dwRoleId == Hero.Instance().m_Info.dwRoleId)
			{
				toIndex = startIndex + i;
			}
			
			PlayerBaseInfoRecvDelegate recvDelegate = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
			OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.stpage[i].dwRoleId, recvDelegate, new int[] { startIndex + i, listVersion });
		}
		
		nowCursor = Data.wCursor;
		
		//remove next page btn
		if(nowCursor + pageSize > rankCount)
		{
			PoolManager.Instance().RemoveItemFromScrollList(scrollList, scrollList.Count - 1);
		}
		
		if(isSearchingMyRank)
		{
			scrollList.ScrollToItem(toIndex, 0.5f);
			//reset
			isSearchingMyRank = false;
		}
		else
		{
			scrollList.ScrollToItem(startIndex, 0.5f);
		}
	}
	
	/// <summary>
	/// Completes a row when the player info arrives. tag carries the row index and the list version
	/// at request time; a stale version means the list was rebuilt, so nothing is changed.
	/// </summary>
	private void OnPlayerBaseInfoRecv(SPlayerBaseInfo playerInfo, object data)
	{
		if(scrollList == null)
			return;
		
		//get target object
		int[] tag = (int[])data;
		if(tag[1] != listVersion)
			return;
		int index = tag[0];
		GameObject objTemp = scrollList.GetItem(index).gameObject;
		if(objTemp == null)
			return;
		SpriteLink sprites = objTemp.GetComponent<SpriteLink>();
		
		//set name
		SpriteText label = sprites.GetSpriteText("name");
		LanguageManager.Instance().SetSpriteText(label, Utility.BytesToString(playerInfo.stInfo.szName));
		//set icon
		PackedSprite headIcon = sprites.GetPackedSprite("headIcon");
		// Temporarily activates an inactive head icon for the sprite calls, then restores it to
		// inactive.
		bool isActive = headIcon.gameObject.active;
		if(!isActive)
		{
			headIcon.gameObject.SetActiveRecursively(true);
		}
		headIcon.PlayAnim(0);
		headIcon.PauseAnim();
		// A frame picked from gender and race stands in until OnHeadIconLoaded applies the loaded
		// image material.
		headIcon.SetCurFrame(Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));
		MaterialLoadedDelegate materialLoadedDelegate = new MaterialLoadedDelegate(OnHeadIconLoaded);
		ImageManager.Instance().GetMaterial(Utility.BytesToString(playerInfo.stInfo.szImage), materialLoadedDelegate, headIcon);
		if(!isActive)
		{
			headIcon.gameObject.SetActiveRecursively(false);
		}
		//set level
		label = sprites.GetSpriteText("level");
		label.Text = string.Empty + playerInfo.stInfo.wLevel;
		//set guild
		label = sprites.GetSpriteText("guildName");
		// Either 0 or INVALID_GUILDID means the player has no guild.
		if(playerInfo.stInfo.dwGuildId == 0 || playerInfo.stInfo.dwGuildId == Consts.INVALID_GUILDID)
		{
			//single
			LanguageManager.Instance().SetSpriteTextWithStringId(label, "static.noGuild");
		}
		else
		{
			GuildBaseInfoRecvDelegate recvDelegate = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);
			// Forwards tag so the guild answer passes the same version and row check.
			GuildBaseInfoMgr.Instance().GetGuildBaseInfo(playerInfo.stInfo.dwGuildId, playerInfo.stInfo.dwRoleId, recvDelegate, tag);
		}
		//set thumbnail button
		UIButton button = sprites.GetButton("iconBtn");
		EZValueChangedDelegate thumbnailBtnClickDelegate = new EZValueChangedDelegate(OnClickView);
		button.SetValueChangedDelegate(thumbnailBtnClickDelegate);
		// Stored for OnClickView, which casts it back to uint.
		button.Data = playerInfo.stInfo.dwRoleId;
		
		//set color
		PackedSprite packSprite = sprites.GetPackedSprite("BGColor");
		if(playerInfo.stInfo.dwRoleId == Hero.Instance().m_Info.dwRoleId)
		{
			packSprite.Color = Consts.SELF_RANK_BG;
		}
		else
		{
			packSprite.Color = Consts.OTHER_RANK_BG;
		}
	}
	/// <summary>
	/// Checks the version and row like the player callback, then sets only the guild name.
	/// </summary>
	void OnGuildBaseInfoRecv(SGuildDisplayInfo info, object data)
	{
		if(scrollList == null)
			return;
		
		//get target object
		int[] tag = (int[])data;
		if(tag[1] != listVersion)
			return;
		int index = tag[0];
		GameObject objTemp = scrollList.GetItem(index).gameObject;
		if(objTemp == null)
			return;
		SpriteLink sprites = objTemp.GetComponent<SpriteLink>();
		
		//set name
		SpriteText label = sprites.GetSpriteText("guildName");
		LanguageManager.Instance().SetSpriteText(label, Utility.BytesToString(info.szName));
	}
	
	/// <summary>
	/// The sprite passed to GetMaterial returns here as obj; a 0 to 1 UV rect shows the entire
	/// texture.
	/// </summary>
	void OnHeadIconLoaded(Material material, object obj)
	{
		if(obj == null)
		{
			return;
		}
		PackedSprite resourceIcon = obj as PackedSprite;
		if(null != resourceIcon)
		{
			resourceIcon.SetMaterial(material);
			resourceIcon.SetUVs(new Rect(0.0f, 0.0f, 1.0f, 1.0f));
		}
	}
	
	/// <summary>
	/// For a row other than the local player's, pushes a compare panel and queries that player. A
	/// null panel logs an error and sends nothing.
	/// </summary>
	private void OnClickView(IUIObject sender)
	{
		UIButton button = sender as UIButton;
		uint roleId = (uint)button.Data;
		Utility.DebugStr("On thumbnail click, roleId: " + roleId);
		if(roleId == Hero.Instance().m_Info.dwRoleId)
		{
			//self
			return;
		}
		
		GameObject obj = MoveManager.Instance().PushShowObj(button, OtherPlayerMgr.Instance().roleComparePrefab);
		if(null != obj)
		{
			OtherPlayerMgr.Instance().AddOtherPanel(roleId, obj);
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
	/// Each show rebinds the my-rank button and re-assigns MyRank to redraw its label.
	/// </summary>
	public override void ShowContent()
	{
		base.ShowContent();
		//send a request
		if(!hasEntered)
		{
			SendRequest(nowCursor);
			hasEntered = true;
		}
		
		if(myRankBtn)
		{
			myRankBtn.scriptWithMethodToInvoke = this;
			myRankBtn.methodToInvoke = "OnMyRankClick";
		}
		//update html to text
		MyRank = MyRank;
	}
	
	/// <summary>
	/// Casting to short makes values above 32767 negative, e.g. 0 minus 10 wraps to 65526, which
	/// reads as -10 and is replaced by cursor 0.
	/// </summary>
	private void SendRequest(ushort cursor)
	{
		if((short)cursor < 0)
		{
			Debug.LogWarning("Cursor is negative: " + (short)cursor);
			cursor = 0;
		}
		PacketBuilder builder = new PacketBuilder();
		GMNetManager.Instance().SendData(builder.CGCriminalRankReq(cursor), builder.GetPacket());
	}
	
	/// <summary>
	/// Requests the page start holding the player's rank, e.g. rank 37 with page size 10 gives
	/// cursor 30, and flags the reply to scroll to that row.
	/// </summary>
	private void OnMyRankClick()
	{
		if(myRank != UInt16.MaxValue)
		{
			SendRequest((ushort)(myRank / pageSize * pageSize));
			isSearchingMyRank = true;
		}
	}

	/// <summary>
	/// Not bounded here; the last page has no next-page button.
	/// </summary>
	private void OnNextPageClick()
	{
		SendRequest((ushort)(nowCursor + pageSize));
	}
	/// <summary>
	/// At cursor 0 there is no earlier page to request.
	/// </summary>
	private void OnPrevPageClick()
	{
		if(nowCursor <= 0)
			return;
		SendRequest((ushort)(nowCursor - pageSize));
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
