/*
 * Shows the private-chat summary list, one row per conversation partner, as a scroll list over a
 * window of NtfManager's sorted summaries. nowFirstItem is the index of the first summary in the
 * window. Scrolling past either end moves the window by one: rows are removed and inserted, and
 * allChats maps each role id to its row object. Name, guild and avatar arrive asynchronously
 * through lookups that take the row as their data argument. NtfManager calls RefreshShowing or
 * PushChat as messages arrive.
 */
using UnityEngine;
using System.Collections;

public class PrivateChatContainer : IContainer
{
	//刷新聊天的滚动列表
	UIScrollList scrollList;
	SpriteLink spriteLink;

	//发送按钮
	UIButton sendBtn;

	//你现在的聊天目标
	uint nowTarget;

	bool mark = false;

	//私聊容器单例对象
	static IContainer instance = null;

	/// <summary>
	/// Set after the first ShowContent, so the first rows are built only once for this component;
	/// later shows keep the rows already there.
	/// </summary>
	bool sign = false;

	//存储所有私聊
	Hashtable allChats = new Hashtable();

	//当前显示的第一项
	int nowFirstItem = 0;

	void Awake()
	{
		// The last component to run Awake is what Instance() returns; it is null before that.
		instance = this;
	}

	public static IContainer Instance()
	{
		return instance;
	}

	void Start()
	{
		//获取滚动列表
		spriteLink = gameObject.GetComponent<SpriteLink>();
		scrollList = spriteLink.GetScroll("chatList");
		//滚动监听
		EZValueChangedDelegate chatDlg = new EZValueChangedDelegate(OnScrollPositionChange);
		// This callback drives the paging done in OnScrollPosition.
		scrollList.SetScrollPositionDelegate(chatDlg);
	}

	void OnDestroy()
	{
		ReleaseObjs();
	}

	void ReleaseObjs()
	{
		// Pooled rows go back to PoolManager; this is skipped if the list was never looked up.
		// allChats itself is not cleared.
		if (scrollList == null)
		{
			return;
		}
		//清理子对象
		PoolManager.Instance().ClearScrollList(scrollList);
	}

	public override void ShowContent()
	{
		base.ShowContent();

		// Covers a ShowContent call made before Start has looked up the list.
		if (spriteLink == null || scrollList == null)
		{
			//获取滚动列表
			spriteLink = gameObject.GetComponent<SpriteLink>();
			scrollList = spriteLink.GetScroll("chatList");
		}

		if (sign == false)
		{
			ArrayList chats = NtfManager.Instance().GetAllBriefPrivateChat();
			// The window starts at the last eight summaries. With 11 summaries, nowFirstItem is 3
			// and rows 3 to 10 are built; with 5, it clamps to 0 and all five are built.
			nowFirstItem = chats.Count - 8;
			if (nowFirstItem < 0)
			{
				nowFirstItem = 0;
			}
			for (int i = nowFirstItem; (i < chats.Count) && (i < nowFirstItem + 8); i++)
			{
				LastWordsOfPrivateChat chat = (LastWordsOfPrivateChat)chats[i];
				InsertNewInfo(chat, false);
			}
			scrollList.ScrollToItem(scrollList.Count - 1, 0.5f);
		}
		sign = true;
		MessagePanel.Instance().OnClickPrivateChat();
	}

	public override void HideContent()
	{
		base.HideContent();
	}

	void RemoveMessage(uint roleId)
	{
		// Roles without a row are ignored; otherwise the row goes back to the pool and leaves
		// allChats.
		if (allChats.Contains(roleId))
		{
			GameObject obj = allChats[roleId] as GameObject;
			IUIListObject item = obj.GetComponent<UIListItemContainer>();
			PoolManager.Instance().RemoveItemFromScrollList(scrollList, item);
			allChats.Remove(roleId);
		}
	}

	void OnScrollPositionChange(IUIObject sender)
	{
		UIScrollList scroll = sender as UIScrollList;

		OnScrollPosition(scroll.ScrollPosition);
	}

	void OnScrollPosition(float pos)
	{
		// This local hides the field of the same name; only the local is read below.
		bool mark = false;
		bool Forward = false;
		ArrayList remove = new ArrayList();
		ArrayList insert = new ArrayList();

		// A position above 1.0 is a drag past the end. It moves the window forward only if
		// summaries lie beyond it.
		if (pos > 1.0f)
		{
			ArrayList chats = NtfManager.Instance().GetAllBriefPrivateChat();
			//后出数据的边界
			if (nowFirstItem + 8 < chats.Count)
			{
				mark = true;
				//1.删除起始
				for (int i = nowFirstItem; (i < nowFirstItem + 1) && ((i) < chats.Count); i++)
				{
					remove.Add((chats[i] as LastWordsOfPrivateChat).roleId);
				}
				//2.添加结束
				for (int i = nowFirstItem + 8; (i < nowFirstItem + remove.Count + 8) && (i < chats.Count); i++)
				{
					insert.Add(chats[i]);
				}
				nowFirstItem += remove.Count;
				Forward = false;
			}
		}
		else if (pos < -0.15)
		{
			if (nowFirstItem > 0)
			{
				ArrayList chats = NtfManager.Instance().GetAllBriefPrivateChat();

				//先出数据的边界
				mark = true;
				//1.添加开始
				int toNext = Mathf.Clamp(nowFirstItem - 1, 0, chats.Count);
				for (int i = toNext; (i < nowFirstItem) && (i < chats.Count); i++)
				{
					insert.Add(chats[i]);
				}

				//2.删除结尾
				int toRemove = Mathf.Clamp(toNext + 8, 0, chats.Count);
				for (int i = toRemove; (i < toRemove + 8) && (i < chats.Count); i++)
				{
					remove.Add((chats[i] as LastWordsOfPrivateChat).roleId);
				}
				nowFirstItem = toNext;
				Forward = true;
			}
		}

		// Removals run first, then inserts. Indices refer to the freshly fetched summary list, not
		// to the list the rows were built from.
		if (mark == true)
		{
			foreach (uint toExtcute in remove)
			{
				RemoveMessage(toExtcute);
			}
			foreach (LastWordsOfPrivateChat ins in insert)
			{
				InsertNewInfo(ins, Forward);
			}
		}
	}

	//插入一条消息
	void InsertNewInfo(LastWordsOfPrivateChat chat, bool begin)
	{
		// Any row the role already has goes back to the pool first, which keeps one row per role
		// and keeps the Add at the end from meeting a duplicate key.
		if (allChats.Contains(chat.roleId))
		{
			GameObject temp = allChats[chat.roleId] as GameObject;
			if (temp != null)
			{
				PoolManager.Instance().RemoveItemFromScrollList(scrollList, temp.GetComponent<UIListItemContainer>());
			}
			allChats.Remove(chat.roleId);
		}

		GameObject obj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_50ChatList_Whisper_Other);

		SpriteLink sl = obj.GetComponent<SpriteLink>();

		SpriteText v = sl.GetSpriteText("time");
		v.Text = "" + Utility.UTCToTimeString(chat.lastChatTime, Consts.DATE_SECOND);

		PlayerBaseInfoRecvDelegate dlg = new PlayerBaseInfoRecvDelegate(OnPlayerInfoRecved);
		// Name, guild, level and avatar are filled in later by OnPlayerInfoRecved, which gets this
		// row object as its data.
		OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(chat.roleId, dlg, obj);

		v = sl.GetSpriteText("info");
		LanguageManager.Instance().SetSpriteText(v, chat.message);
		if (chat.isSelf)
		{
			v.Color = Consts.CHAT_BY_ME;
		}
		else
		{
			v.Color = Consts.CHAT_BY_OTHER;
		}

		UIButton button = sl.GetButton("iconBtn");
		EZValueChangedDelegate viewDlg = new EZValueChangedDelegate(OnClickView);
		button.SetValueChangedDelegate(viewDlg);
		// The icon and chat buttons both carry the summary, so either click reaches OnClickView
		// with it.
		button.Data = chat;

		button = sl.GetButton("chatBtn");
		button.SetValueChangedDelegate(viewDlg);
		button.Data = chat;

		//删除按钮
		button = sl.GetButton("delBtn");
		EZValueChangedDelegate delDlg = new EZValueChangedDelegate(OnClickDeleteOneChat);
		button.SetValueChangedDelegate(delDlg);
		// The delete button carries the role id as a boxed uint, which OnClickDeleteOneChat
		// unboxes.
		button.Data = chat.roleId;

		// begin true puts the row at the top, as backward paging needs; otherwise it goes at the
		// bottom.
		if (begin)
		{
			scrollList.InsertItem(obj.GetComponent<UIListItemContainer>(), 0);
		}
		else
		{
			scrollList.InsertItem(obj.GetComponent<UIListItemContainer>(), scrollList.Count);
		}
		allChats.Add(chat.roleId, obj);
	}

	public void PushChat(LastWordsOfPrivateChat chat)
	{
		//先把第一个删除了，再把最后一个放第一个
		ArrayList chats = NtfManager.Instance().GetAllBriefPrivateChat();
		// If the window is more than one step behind the end, nothing changes on screen. E.g. with
		// 20 summaries, any nowFirstItem below 11 returns here.
		if (nowFirstItem < chats.Count - 8 - 1)
		{
			return;
		}
		// With eight or fewer summaries the window already covers them all, so the last sorted
		// summary is simply appended. Otherwise the window moves forward one step, as if scrolled
		// past the end.
		if (nowFirstItem == 0 && chats.Count <= 8)
		{
			LastWordsOfPrivateChat pushChat = (LastWordsOfPrivateChat)chats[chats.Count - 1];
			InsertNewInfo(pushChat, false);
		}
		else
		{
			OnScrollPosition(1.1f);
		}
		scrollList.ScrollToItem(scrollList.Count - 1, 0.5f);
	}

	void OnPlayerInfoRecved(SPlayerBaseInfo info, object data)
	{
		// data is the row passed to GetPlayerBaseInfo; a null or non-GameObject value is skipped.
		if (data == null)
		{
			return;
		}
		GameObject targetObj = data as GameObject;
		if (targetObj == null)
		{
			return;
		}
		SpriteLink sl = targetObj.GetComponent<SpriteLink>();
		SpriteText v = sl.GetSpriteText("name");
		SpriteText g = sl.GetSpriteText("guildName");
		// Names of role ids up to MAX_FAKE_ROLEID are passed on as string ids; other names are
		// shown as given.
		if (info.stInfo.dwRoleId <= Consts.MAX_FAKE_ROLEID)
		{
			LanguageManager.Instance().SetSpriteTextWithStringId(v, Utility.BytesToString(info.stInfo.szName));
		}
		else
		{
			LanguageManager.Instance().SetSpriteText(v, Utility.BytesToString(info.stInfo.szName));
		}

		// The guild name is requested only for a guild id that is neither 0 nor INVALID_GUILDID;
		// any other row shows the no-guild text.
		if (info.stInfo.dwGuildId != 0 && info.stInfo.dwGuildId != Consts.INVALID_GUILDID)
		{
			GuildBaseInfoRecvDelegate dlg = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);
			GuildBaseInfoMgr.Instance().GetGuildBaseInfo(info.stInfo.dwGuildId, info.stInfo.dwRoleId, dlg, targetObj);
		}
		else
		{
			LanguageManager.Instance().SetSpriteTextWithStringId(g, "static.noGuild");
		}

		v = sl.GetSpriteText("level");
		v.Text = "" + info.stInfo.wLevel;

		PackedSprite src = sl.GetPackedSprite("headIcon");
		// An inactive icon is activated while its frame and material are set, then deactivated
		// again to restore its state.
		bool active = src.gameObject.active;
		if (!active)
		{
			src.gameObject.SetActiveRecursively(true);
		}

		src.PlayAnim(0);
		src.PauseAnim();
		// A frame from gender and race is set first, and OnHeadIconLoaded then applies the loaded
		// material.
		src.SetCurFrame(Consts.GetRoleAvatar(info.stInfo.byGender, info.stInfo.byRace));
		MaterialLoadedDelegate loadDlg = new MaterialLoadedDelegate(OnHeadIconLoaded);
		ImageManager.Instance().GetMaterial(Utility.BytesToString(info.stInfo.szImage), loadDlg, src);

		if (!active)
		{
			src.gameObject.SetActiveRecursively(false);
		}
	}

	void OnGuildBaseInfoRecv(SGuildDisplayInfo guildInfo, object obj)
	{
		if (obj == null)
		{
			return;
		}
		GameObject targetObj = obj as GameObject;

		SpriteLink sl = targetObj.GetComponent<SpriteLink>();
		SpriteText g = sl.GetSpriteText("guildName");
		LanguageManager.Instance().SetSpriteText(g, Utility.BytesToString(guildInfo.szName));
	}

	public bool IsThisChatExists(uint roleId)
	{
		return allChats.Contains(roleId);
	}

	public void RefreshShowing(LastWordsOfPrivateChat chat)
	{
		// Does nothing when the role has no row; NtfManager sends such summaries to PushChat
		// instead.
		if (allChats.Contains(chat.roleId))
		{
			GameObject target = allChats[chat.roleId] as GameObject;
			SpriteLink sl = target.GetComponent<SpriteLink>();
			SpriteText v = sl.GetSpriteText("time");
			v.Text = "" + Utility.UTCToTimeString(chat.lastChatTime, Consts.DATE_SECOND);

			PlayerBaseInfoRecvDelegate dlg = new PlayerBaseInfoRecvDelegate(OnPlayerInfoRecved);
			OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(chat.roleId, dlg, target);

			//目标对话
			v = sl.GetSpriteText("info");
			LanguageManager.Instance().SetSpriteText(v, chat.message);
			//是谁发送的
			if (chat.isSelf)
			{
				v.Color = Consts.CHAT_BY_ME;
			}
			else
			{
				v.Color = Consts.CHAT_BY_OTHER;
			}
			scrollList.UpdateCamera();
		}
	}

	void OnHeadIconLoaded(Material material, object obj)
	{
		if (obj == null)
		{
			return;
		}
		PackedSprite v = obj as PackedSprite;
		if (null != v)
		{
			v.SetMaterial(material);
			// UVs covering 0 to 1 show the whole loaded texture.
			v.SetUVs(new Rect(0, 0, 1, 1));
		}
	}

	//点击某一项，显示玩家详细信息
	public void OnClickView(IUIObject sender)
	{
		LastWordsOfPrivateChat chat = ((IEZDragDrop)sender).Data as LastWordsOfPrivateChat;

		UIButton button = sender as UIButton;
		GameObject prefab = Resources.Load(Consts.UIPrefabPath + Consts.UI_22ChatUI) as GameObject;
		GameObject chatObj = MoveManager.Instance().PushShowObj(button, prefab);
		// PushShowObj can return null, and then no panel is opened or registered.
		if (chatObj == null)
		{
			return;
		}
		PrivateChatPanel panel = chatObj.GetComponent<PrivateChatPanel>();
		panel.RoleId = chat.roleId;
		// Registering the panel lets NtfManager.AddPrivateChat find it and append new lines live.
		PrivateChatManager.Instance().AddPrivatePanel(chat.roleId, chatObj);
	}

	//删除一条私聊
	public void OnClickDeleteOneChat(IUIObject sender)
	{
		// Removes the conversation from the save file, its row and the stored history. The
		// conversation that moves up into the window's last place gets its row.
		uint roleId = (uint)((IEZDragDrop)sender).Data;
		ChatSaveFile.Instance().deleteOnePrivateChat(roleId);
		RemoveMessage(roleId);
		NtfManager.Instance().removeOneChat(roleId);
		ArrayList chats = NtfManager.Instance().GetAllBriefPrivateChat();
		// Index nowFirstItem + 7 is the eighth window slot in the now shorter list. E.g.
		// nowFirstItem 2 with 12 summaries left refills the slot with summary 9.
		if (nowFirstItem + 7 < chats.Count)
		{
			InsertNewInfo((LastWordsOfPrivateChat)chats[nowFirstItem + 7], false);
		}
	}
}
