/*
 * Shows guild war battle logs in a scroll list as a sliding window of up to eight rows over the
 * saved log list. ShowContent fills the window with the newest logs once. After that, each log
 * pushed from a server ack is saved, and the window is rebuilt at the newest eight only while it
 * sits at the tail. Scrolling past either end shifts the window by one log, dropping a row at the
 * other end. Row text is filled later, when player info arrives in OnRecvLogRoleInfo.
 */
using UnityEngine;
using System.Collections;

public class GuildWarNoteContainer : IContainer {
	
	/// <summary>
	/// Context carried with each player info request for one row. gotName maps role id to name, so
	/// a kill row can wait until both of its names have arrived.
	/// </summary>
	public class GuildWarNoteScrollListParam
	{
		public SGuildFightBattleLog warLog;
		public GameObject showObj;
		public Hashtable gotName = new Hashtable();
	}
	
	private static IContainer instance = null;
	SpriteLink spriteLink;
	UIScrollList scrollList;
	/// <summary>
	/// Stays false until ShowContent has run; before that, pushed logs are only saved and no rows
	/// are built.
	/// </summary>
	bool sign = false;
	
	/// <summary>
	/// Index in the saved log list of the top displayed row; the window covers nowFirstItem to
	/// nowFirstItem+7.
	/// </summary>
	int nowFirstItem = 0;
	
	void Awake()
	{
		// The static instance is whichever container woke last.
		instance = this;
	}
	
	public static IContainer Instance()
	{
		return instance as IContainer;
	}
	
	// Use this for initialization
	void Start () {
		// Hooks the scroll position callback that drives window shifting, and the credit button.
		spriteLink = gameObject.GetComponent<SpriteLink>();
		scrollList = spriteLink.GetScroll("guildNoteList");
		EZValueChangedDelegate ezd = new EZValueChangedDelegate(OnScrollPositionChange);
		scrollList.SetScrollPositionDelegate(ezd);
		UIButton btnCredit = spriteLink.GetButton("creditBtn");
		EZValueChangedDelegate credit = new EZValueChangedDelegate(OnClickCredit);
		btnCredit.SetValueChangedDelegate(credit);
	}
	
	void OnDestroy()
	{
		ReleaseObjs();
	}
	
	void ReleaseObjs()
	{
		if(scrollList == null)
		{
			return;
		}
		// Returns every row to the pool.
		PoolManager.Instance().ClearScrollList(scrollList);
	}
	
	public override void ShowContent()
	{
		base.ShowContent();
		// ShowContent can run before Start, so it looks up the components itself.
		if(spriteLink == null || scrollList == null)
		{
			spriteLink = gameObject.GetComponent<SpriteLink>();
			scrollList = spriteLink.GetScroll("guildNoteList");
		}

		if(!sign)
		{
			ArrayList logList = GuildEpicWarLogSaveFile.Instance().AllGuildWarLogList;
			// Starts at the last eight logs: 20 logs gives 12, covering 12..19; 5 logs gives -3,
			// which is clamped to 0.
			nowFirstItem = logList.Count-8;
			nowFirstItem = nowFirstItem <0?0:nowFirstItem;
			for(int i=nowFirstItem;i<logList.Count&&i<nowFirstItem+8;i++)
			{
				SGuildFightBattleLog log = (SGuildFightBattleLog)logList[i];
				InsertNewLog(log,false);
			}
			scrollList.ScrollToItem(scrollList.Count-1,0.5f);
		}
		
		sign = true;
	}
	
	public override void HideContent()
	{
		base.HideContent();
	}
	
	/// <summary>
	/// 接收公会战情报返回
	/// </summary>
	public void OnRecvFightBattleLogAck(GC_GUILD_FIGHT_BATTLE_LOG_ACK Data)
	{
		int i=0;
		// Each of the dwCount entries is saved and shown in order.
		for(i=0;i<Data.dwCount;i++)
		{
			PushSingleLog(Data.stLogs[i]);	
		}
	}
	
	void OnClickCredit(IUIObject sender)
	{
		UIButton btn = sender as UIButton;
      	// Opens the battle report prefab through MoveManager.
      	MoveManager.Instance().PushShowObj(btn,
			Resources.Load(Consts.UIPrefabPath+Consts.UI_78War_BattleReport) as GameObject );
	}
	
	void PushSingleLog(SGuildFightBattleLog warLog)
	{
		GuildEpicWarLogSaveFile.Instance().PushLog(warLog);
		if(!sign)
		{
			return;	
		}
		
		ArrayList logList = GuildEpicWarLogSaveFile.Instance().AllGuildWarLogList;
		
		// Rebuilds only when the window was showing the newest logs. For example, with 19 logs the
		// window starts at 11; after a push there are 20 logs, 11 < 11 is false, so it rebuilds at
		// 12. If the user has scrolled further back, the log is saved but the view stays.
		if(nowFirstItem < logList.Count-8-1)
		{
			return;	
		}
		
		ReleaseObjs();
		
		nowFirstItem = logList.Count-8;
		nowFirstItem = nowFirstItem <0?0:nowFirstItem;
		for(int i=nowFirstItem;i<logList.Count&&i<nowFirstItem+8;i++)
		{
			SGuildFightBattleLog log = logList[i] as SGuildFightBattleLog;
			InsertNewLog(log,false);
		}
		scrollList.ScrollToItem(scrollList.Count-1,0.5f);
	}
	
	void RemoveMessage(int index)
	{
		PoolManager.Instance().RemoveItemFromScrollList(scrollList, index);
	}
	
	/// <summary>
	/// 插入新的情报到ui中    begin表示是否添加到前端，
	/// </summary>
	void InsertNewLog(SGuildFightBattleLog warLog,bool begin)
	{
		// A Unity object test, so nothing is built when the list is missing or destroyed.
		if(scrollList)
		{
			GameObject newSLI = null;
			newSLI = PoolManager.Instance().FetchObj(Consts.ResPrefabPath+Consts.Res_62GuildNews);
			
			newSLI.transform.parent = transform;
			SpriteLink sl = newSLI.GetComponent<SpriteLink>();
			
			SpriteText spriteText = sl.GetSpriteText("time");
		
			// Rows are pooled, so info is cleared here and written later by OnRecvLogRoleInfo.
			spriteText.Text = string.Empty+Utility.UTCToTimeString((int)warLog.dwTimeStamp,Consts.DATE_SECOND);
			spriteText = sl.GetSpriteText("info");
			spriteText.Text = string.Empty;
			GuildWarNoteScrollListParam param = new GuildWarNoteScrollListParam();
			param.warLog = warLog;
			param.showObj = newSLI;
			PlayerBaseInfoRecvDelegate recvInfoDel = null;
			// Types 1, 2 and 4 request one player. Type 3 requests killer and victim with the same
			// param, so the callback runs twice for that row. Any other type leaves info empty.
			switch (warLog.byType)
			{
			case 1:
				recvInfoDel = new PlayerBaseInfoRecvDelegate(OnRecvLogRoleInfo);
				OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(warLog.dwRoleId,recvInfoDel,param);
			
				break;
			case 2:
				recvInfoDel = new PlayerBaseInfoRecvDelegate(OnRecvLogRoleInfo);
				OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(warLog.dwRoleId,recvInfoDel,param);
			
				break;
			case 3:
				recvInfoDel = new PlayerBaseInfoRecvDelegate(OnRecvLogRoleInfo);
				OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(warLog.dwKiller,recvInfoDel,param);
				
				recvInfoDel = new PlayerBaseInfoRecvDelegate(OnRecvLogRoleInfo);
				OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(warLog.dwVictorm,recvInfoDel,param);
			
				break;
			case 4:
				recvInfoDel = new PlayerBaseInfoRecvDelegate(OnRecvLogRoleInfo);
				OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(warLog.dwRoleId,recvInfoDel,param);
				break;
			}
	
							
			// begin puts the row at the top, which is used when scrolling up; otherwise it is
			// appended at the bottom.
			if(begin)
			{
				scrollList.InsertItem(newSLI.GetComponent<UIListItemContainer>(),0);
			}
			else
			{
				scrollList.InsertItem(newSLI.GetComponent<UIListItemContainer>(),scrollList.Count);
			}
		}
	}
	
	void OnRecvLogRoleInfo(SPlayerBaseInfo info,object obj)
	{
		if(obj==null)
		{
			return;	
		}
		GuildWarNoteScrollListParam param = obj as GuildWarNoteScrollListParam;
		if(null==param.showObj)
		{
			return;	
		}
		SpriteLink sl = param.showObj.GetComponent<SpriteLink>();
		SpriteText spriteText = sl.GetSpriteText("info");
		SGuildDisplayInfo guildInfo;
		switch(param.warLog.byType)
		{
			case 1:				
				// Types 1 and 2 write text only when the reply matches the log's role id.
				if(param.warLog.dwRoleId == info.stInfo.dwRoleId)
				{
					param.gotName[info.stInfo.dwRoleId]= Utility.BytesToString(info.stInfo.szName);
					string nameText = param.gotName[param.warLog.dwRoleId] as string;
					object[] vals = {nameText};
					LanguageManager.Instance().SetSpriteTextWithStringId(spriteText,"log.epicWar.guild.register",vals);
				}
				break;
			case 2:
				if(param.warLog.dwRoleId == info.stInfo.dwRoleId)
				{
					param.gotName[info.stInfo.dwRoleId]= Utility.BytesToString(info.stInfo.szName);
					string nameText = param.gotName[param.warLog.dwRoleId] as string;
					object[] vals = {nameText};
					LanguageManager.Instance().SetSpriteTextWithStringId(spriteText,"log.epicWar.guild.revive",vals);
				}
				break;
			case 3:
				
				// Stores whichever name arrived. The text is set only once both names are present,
				// so the first reply of the pair writes nothing. A guild name stays empty when
				// GuildBaseInfoMgr has no info for it.
				if(param.warLog.dwKiller == info.stInfo.dwRoleId)
				{
					param.gotName[info.stInfo.dwRoleId]= Utility.BytesToString(info.stInfo.szName);
				}
				else if(param.warLog.dwVictorm == info.stInfo.dwRoleId)
				{
					param.gotName[info.stInfo.dwRoleId]= Utility.BytesToString(info.stInfo.szName);
				}
				
				
				string killerGuildName = string.Empty;
				string victormGuildName = string.Empty;
								
				if(param.gotName.Contains(param.warLog.dwKiller)
					&&param.gotName.Contains(param.warLog.dwVictorm))
				{
					guildInfo = GuildBaseInfoMgr.Instance().GetGuildInfo(param.warLog.dwKillerGuild);
					if(guildInfo!=null)
					{
                        killerGuildName = Utility.BytesToString(guildInfo.szName);
					}
					
					guildInfo = GuildBaseInfoMgr.Instance().GetGuildInfo(param.warLog.dwVictormGuild);
					if(guildInfo!=null)
					{
                        victormGuildName = Utility.BytesToString(guildInfo.szName);
					}
					
					
					string killerName = param.gotName[param.warLog.dwKiller] as string;
					string victormName = param.gotName[param.warLog.dwVictorm] as string;
					object[] vals = {killerName,killerGuildName, victormName,victormGuildName};
					LanguageManager.Instance().SetSpriteTextWithStringId(spriteText,"log.epicWar.guild.kill",vals);
				}
				
				break;
			case 4:	
				if(param.warLog.dwRoleId == info.stInfo.dwRoleId
					&&param.warLog.dwRoleId == info.stInfo.dwRoleId)
				{
					string guildName = string.Empty;
					// Type 4 takes the guild from the player's current info, not from the log, and
					// shows dwWins.
					guildInfo = GuildBaseInfoMgr.Instance().GetGuildInfo(info.stInfo.dwGuildId);
					if(guildInfo!=null)
					{
                        guildName = Utility.BytesToString(guildInfo.szName);
					}
					string name = Utility.BytesToString(info.stInfo.szName);
					object[] vals = {name, guildName, param.warLog.dwWins};
					LanguageManager.Instance().SetSpriteTextWithStringId(spriteText,"log.epicWar.guild.wins",vals);
				}
				break;
		}
	}

	void OnScrollPositionChange(IUIObject sender)
	{
		UIScrollList list = sender as UIScrollList;
		bool ok = false;
		bool first = false;
		ArrayList addObjs = new ArrayList();
		// Past the bottom, the window moves down one if a log exists beyond it. With 20 logs and
		// nowFirstItem 10, log 18 is added and nowFirstItem becomes 11.
		if(list.ScrollPosition > 1)
		{
			ArrayList logList = GuildEpicWarLogSaveFile.Instance().AllGuildWarLogList;
			if(nowFirstItem + 8 < logList.Count)
			{
				ok = true;
				
				for(int i=nowFirstItem+8;i<nowFirstItem+1+8 && i < logList.Count;++i)
				{
					addObjs.Add(logList[i]);
				}
				nowFirstItem += addObjs.Count;
				first = false;
			}
			
		}
		else if(list.ScrollPosition < -0.15 && nowFirstItem > 0)
		{
			// More than 0.15 past the top with logs above, the log just before the window is added
			// at the top.
			ArrayList logList = GuildEpicWarLogSaveFile.Instance().AllGuildWarLogList;
			ok = true;
			
			// With nowFirstItem 3, firstItem becomes 2 and log 2 is added.
			int firstItem = Mathf.Clamp(nowFirstItem-1,0,logList.Count);
			for(int i=firstItem;i<nowFirstItem && i<logList.Count;++i)
			{
				addObjs.Add(logList[i]);
			}
			nowFirstItem = firstItem;

			first = true;

		}
		
		if(ok)
		{
			// One row is removed from the opposite end for each row added, which keeps the window
			// at eight rows.
			for(int i=0;i<addObjs.Count;++i)
			{
				if(first)
				{
					RemoveMessage(scrollList.Count-1);
				}
				else
				{
					RemoveMessage(0);	
				}
			}
			foreach(SGuildFightBattleLog addObj in addObjs)
			{
				InsertNewLog(addObj,first);
			}
		}
	}

}
