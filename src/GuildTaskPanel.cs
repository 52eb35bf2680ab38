/*
 * Drives a guild task panel that builds one GuildTask per configured task, polls the server for
 * the task list and guild log, and shows resources, unlock masks, a boss countdown and a boss
 * blessing dialog. Start binds the UI, creates the tasks and sends the first requests. Server
 * replies come back through the OnRecv methods, which update task states, cooldowns and the boost
 * rate. Update resends the list and log requests every five seconds, counts the boss timer down
 * once a second and shows at most one queued log line per second. Log entries wait in a queue
 * until the player name they need has arrived.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuadeNo;

public class GuildTaskPanel : MonoBehaviour {
	/// <summary>
	/// One queued log line; hasSetName turns true once roleName is filled in, or at once for
	/// entries with no role, and only then can Update show and dequeue it.
	/// </summary>
	public class GuildDisplayLog
	{
		public SGuildLogItem logItem;
		public bool hasSetName;
		public string roleName;
	}

	// config
	private const int POSITOINS_COUNT = 14;
	private const int MASKS_COUNT = 4;
	private const float REFRESH_CHECK_TIME = 5f;
	private const float BOSS_CHECK_TIME = 1f;
	private const float LOG_CHECK_MIN_TIME = 1f;

	/// <summary>
	/// Keyed by the boxed uint task id, so lookups must pass a uint; a boxed int with the same
	/// value would not match.
	/// </summary>
	Hashtable tasks = new Hashtable();
	/// <summary>
	/// Keyed by boxed int positions 1 to 14, filled in Start from the guildTaskBtnNN buttons.
	/// </summary>
	Hashtable radioBtns = new Hashtable();
	ArrayList masks = new ArrayList(); // PackedSprite
	ArrayList citys = new ArrayList(); // PackedSprite
	/// <summary>
	/// Maps mask index 0 to 3 to the guild level it unlocks at; the indices match the order of the
	/// masks list.
	/// </summary>
	Hashtable maskUnlockLevel = new Hashtable();
	/// <summary>
	/// Maps city index 0 to 3 to the guild level needed to show that city; HideUnlockMask shows the
	/// best one reached.
	/// </summary>
	Hashtable showCityLevel = new Hashtable();
	/// <summary>
	/// Cooldown per task id, rebuilt from scratch on each task list reply; GetCDTime returns 0 for
	/// ids not listed.
	/// </summary>
	Hashtable cdTime = new Hashtable();
	/// <summary>
	/// FIFO of GuildDisplayLog; Update only reads index 0, so an entry still waiting for its name
	/// holds back every entry behind it.
	/// </summary>
	ArrayList displayGuildLogs = new ArrayList();

	GuildTask nowGuildTask;

	SpriteLink spriteLink;
	UIScrollList scrollList;
	UIListItemContainer container;

	Transform infoPanel;
	SpriteText logText;

	SpriteText woodText;
	SpriteText stoneText;
	SpriteText foodText;

	// boss
	UIButton blessingBtn;
	SpriteText blessingText;
	uint bossBoostRate;


	float m_fRefreshElapse;
	float m_fBossCheckElapse;
	float m_fLogElapse;

	SpriteText bossBeginOrEndText;
	SpriteText bossTimeText;
	GuildTask bossTask;
	uint bossTime;
	/// <summary>
	/// Seconds left on the boss countdown, reduced by one each second in Update.
	/// </summary>
	uint BossTime
	{
		get { return bossTime; }
		set
		{
			uint oldValue = bossTime;
			bossTime = value;
			// The int cast also catches a uint that wrapped below zero: decrementing 0 yields
			// uint.MaxValue, which casts to -1 and is clamped back to 0.
			if ((int)bossTime <= 0)
			{
				bossTime = 0;
			}
			
			if (bossTimeText)
			{
				bossTimeText.Text = Utility.IntToTime((int)bossTime);
			}
			
			// Requests a fresh task list only when the timer moves from nonzero to zero, e.g. 1 to
			// 0; further decrements at 0 stay at 0 and send nothing.
			if (oldValue != 0 && bossTime == 0)
			{
				PacketBuilder pb = new PacketBuilder();
				GMNetManager.Instance().SendData(pb.CGGuildTaskListReq(Hero.Instance().GuildId), pb.GetPacket());
			}
		}
	}

	/// <summary>
	/// Static, so it keeps its value when the panel is destroyed and opened again; it is the time
	/// of the newest log already queued and acts as the filter in OnRecvGuildLogAck.
	/// </summary>
	static uint logTime = 0;

	private static GuildTaskPanel instance = null;
	void Awake()
	{
		instance = this;
		transform.localPosition = new Vector3(0, 0, 50);
	}
	
	public static GuildTaskPanel Instance()
	{
		return instance;
	}


	public GuildTask NowGuildTask
	{
		get { return nowGuildTask; }
		set { nowGuildTask = value; }
	}


	void Start () {

		spriteLink = gameObject.GetComponent<SpriteLink>();

		UIButton closeBtn = spriteLink.GetButton("closeBtn");
		MoveManager.Instance().AddCloseBtn(closeBtn);

		scrollList = spriteLink.GetScroll("scrollList");
		container = spriteLink.GetTransform("container").GetComponent<UIListItemContainer>();

		woodText = spriteLink.GetSpriteText("wood");
		woodText.Text = string.Empty;

		stoneText = spriteLink.GetSpriteText("stone");
		stoneText.Text = string.Empty;

		foodText = spriteLink.GetSpriteText("food");
		foodText.Text = string.Empty;

		// boss
		blessingBtn = spriteLink.GetButton("blessingBtn");
		blessingBtn.scriptWithMethodToInvoke = this;
		blessingBtn.methodToInvoke = "OnClickBlessingBtn";

		blessingText = spriteLink.GetSpriteText("blessingText");
		blessingText.Text = string.Empty;

		logText = spriteLink.GetSpriteText("log");
		logText.Text = string.Empty;

		PacketBuilder pb = new PacketBuilder();
		// C# evaluates arguments left to right, so the CG builder call fills pb before GetPacket
		// reads it; the same pb is reused for the later sends in this method.
		GMNetManager.Instance().SendData(pb.CGGuildTaskListReq(Hero.Instance().GuildId), pb.GetPacket());

		infoPanel = spriteLink.GetTransform("taskInfo");

		bossBeginOrEndText = spriteLink.GetSpriteText("bossBeginOrEnd");
		bossTimeText = spriteLink.GetSpriteText("bossTime");

		maskUnlockLevel.Add(0, 2);
		maskUnlockLevel.Add(1, 4);
		maskUnlockLevel.Add(2, 6);
		maskUnlockLevel.Add(3, 8);

		showCityLevel.Add(0, 2);
		showCityLevel.Add(1, 4);
		showCityLevel.Add(2, 8);
		showCityLevel.Add(3, 10);

		// Looks up guildTaskBtn01 to guildTaskBtn14 and stores them under positions 1 to 14.
		for (int i = 0; i < GuildTaskPanel.POSITOINS_COUNT; ++i)
		{
			int pos = i + 1;
			string btnName = string.Format("guildTaskBtn{0:00}", pos);
			UIRadioBtn btn = spriteLink.GetRadioBtn(btnName);
			radioBtns.Add(pos, btn);
		}

		for (int i = 0; i < GuildTaskPanel.MASKS_COUNT; ++i)
		{
			// mask
			int mask = i + 1;
			// mask1..mask4 and city1..city4 land at list indices 0..3, the keys used by
			// maskUnlockLevel and showCityLevel.
			string bgName = string.Format("mask{0:0}", mask);
			PackedSprite bg = spriteLink.GetPackedSprite(bgName);
			masks.Add(bg);

			// city
			string cityName = string.Format("city{0:0}", mask);
			PackedSprite city = spriteLink.GetPackedSprite(cityName);
			citys.Add(city);
		}

		uint taskId = 0;
		// Every configured task starts NotActive and becomes active only once it appears in a task
		// list reply.
		foreach (SGuildTaskTemplate config in ConfigInstance.Instance().AllGuildTasks.Values)
		{
			taskId = config.dwTaskId;

			GuildTask gt = GuildTask.CreateNewTask();
			gt.TaskId = taskId;
			tasks.Add(taskId, gt);

			// wTaskPos is cast to int because radioBtns holds boxed int keys; a boxed value of
			// another integer type would not be found.
			UIRadioBtn btn = radioBtns[(int)config.wTaskPos] as UIRadioBtn;

			gt.InitWithObj(btn, infoPanel);

			// set state
			gt.State = EN_GuildTask_State.GuildTaskState_NotActive;


			gt.transform.parent = transform;
		}

		// Guild base info is requested only for a real guild id; otherwise the resource texts stay
		// empty and no masks are hidden.
		if (Hero.Instance().GuildId != Consts.INVALID_GUILDID && Hero.Instance().GuildId != 0)
		{
			GuildBaseInfoRecvDelegate del = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);
			GuildBaseInfoMgr.Instance().GetGuildBaseInfo(Hero.Instance().GuildId, Hero.Instance().RoleId, del, null);
		}

		GMNetManager.Instance().SendData(pb.CGGuildLogReq(Hero.Instance().GuildId, logTime), pb.GetPacket());

		GMNetManager.Instance().SendData(pb.CGGuildGetBossBoostRateReq(Hero.Instance().GuildId), pb.GetPacket());
	}


	void OnGuildBaseInfoRecv(SGuildDisplayInfo info, object obj)
	{
		if (woodText)
		{
			woodText.Text = string.Empty + info.dwWood;
		}

		if (stoneText)
		{
			stoneText.Text = string.Empty + info.dwStone;
		}

		if (foodText)
		{
			foodText.Text = string.Empty + info.dwFood;
		}

		// HideUnlockMask reads the guild level from the GuildBaseInfoMgr cache rather than from
		// info.
		HideUnlockMask();
	}

	public uint GetCDTime(uint taskId)
	{
		if (cdTime.Contains(taskId))
		{
			return (uint)cdTime[taskId];
		}
		
		return 0;
	}


	/// <summary>
	/// Applies a full task list: rebuilds cooldowns, sets tasks missing from the reply to
	/// NotActive, sets each listed task to CD or Active, then handles the boss task and refreshes
	/// the selected task.
	/// </summary>
	public void OnRecvGuildTaskList(GC_GUILD_TASK_LIST_ACK Data)
	{
		uint taskId = 0;
		GuildTask gt = null;
		int i = 0;

		// cd
		cdTime.Clear();
		// The entry counts come from byCount; entries past it are not read.
		for (i = 0; i < Data.stCDList.byCount; ++i)
		{
			cdTime.Add(Data.stCDList.stCDList[i].dwTaskId, Data.stCDList.stCDList[i].dwCalmDown);
		}

		// first reset
		HashSet<uint> newTaskIds = new HashSet<uint>();
		for (i = 0; i < Data.stTasks.byCount; ++i)
		{
			newTaskIds.Add(Data.stTasks.stTasks[i].dwTaskId);
		}

		if (Data.stBossTask.dwTaskId != Consts.INVALID_GUILD_TASKID)
		{
			newTaskIds.Add(Data.stBossTask.dwTaskId);
		}

		foreach (GuildTask task in tasks.Values)
		{
			if (!newTaskIds.Contains(task.TaskId))
			{
				task.State = EN_GuildTask_State.GuildTaskState_NotActive;
			}
		}

		for (i = 0; i < Data.stTasks.byCount; ++i)
		{
			taskId = Data.stTasks.stTasks[i].dwTaskId;

			gt = tasks[taskId] as GuildTask;

			// support cd
			if (cdTime.Contains(taskId))
			{
				// A listed cooldown of 0 counts as Active, the same as having no cooldown entry.
				if ((uint)cdTime[taskId] > 0)
				{
					// cd
					gt.State = EN_GuildTask_State.GuildTaskState_CD;
				}
				else
				{
					gt.State = EN_GuildTask_State.GuildTaskState_Active;
				}
			}
			else
			{
				gt.State = EN_GuildTask_State.GuildTaskState_Active;
			}

			// set info
			gt.SetInfo(Data.stTasks.stTasks[i]);

			// With nothing selected yet, the first task in the reply is selected and opened.
			if (NowGuildTask == null && i==0)
			{
				gt.RadioBtn.Value = true;
				gt.OnGuildTaskClick();
			}
		}

		// handle boss
		if (Data.stBossTask.dwTaskId != Consts.INVALID_GUILD_TASKID)
		{
			taskId = Data.stBossTask.dwTaskId;
			gt = tasks[taskId] as GuildTask;
			bossTask = gt;

			// boss
			if ((int)Data.stBossTask.dwBeginTime > 0)
			{
				// boss begin
				gt.State = EN_GuildTask_State.GuildTaskState_NotActive;
				LanguageManager.Instance().SetSpriteTextWithStringId(bossBeginOrEndText, "static.bossBegin");

				BossTime = Data.stBossTask.dwBeginTime;

				if (blessingBtn)
				{
					blessingBtn.transform.localScale = Vector3.zero;
				}

			}
			else if ((int)Data.stBossTask.dwEndTime > 0)
			{
				if (cdTime.Contains(taskId) && (uint)cdTime[taskId] > 0)
				{
					gt.State = EN_GuildTask_State.GuildTaskState_CD;
				}
				else
				{
					gt.State = EN_GuildTask_State.GuildTaskState_Active;
				}

				LanguageManager.Instance().SetSpriteTextWithStringId(bossBeginOrEndText, "static.bossEnd");

				BossTime = Data.stBossTask.dwEndTime;

				if (blessingBtn)
				{
					blessingBtn.transform.localScale = Vector3.one;
				}
			}
			else
			{
				Debug.LogError("Boss time error. beginTime: " + Data.stBossTask.dwBeginTime + ". endTime: " + Data.stBossTask.dwEndTime);
			}

			gt.SetInfo(Data.stBossTask);
		}

		// Re-runs the click on the selected task so its info panel reflects the new data.
		if (NowGuildTask != null)
		{
			NowGuildTask.OnGuildTaskClick();
		}
	}

	/// <summary>
	/// Deals the guild task ack.
	/// </summary>
	/// <param name='Data'>
	/// Data.
	/// </param>
	public void DealGuildTaskAck(GC_GUILD_QUEST_TASK_DO_ACK Data)
	{
		uint taskId = Data.dwTaskId;
		// Acks for task ids not in the config are ignored.
		if (tasks.Contains(taskId))
		{
			GuildTask gt = tasks[taskId] as GuildTask;
			gt.OnRecvDoGuildTaskAck(Data);
		}
	}

	public void OnRecvBuyGuildTaskAck(GC_GUILD_BUY_TASK_ACK Data)
	{
		ModuleDialogManager.Instance().CloseDialog();
		PacketBuilder pb = new PacketBuilder();
		GMNetManager.Instance().SendData(pb.CGGuildTaskListReq(Hero.Instance().GuildId), pb.GetPacket());
	}


	/// <summary>
	/// Opens the blessing dialog only while the boss task is running or cooling down. Gem shortage
	/// is checked before the max boost rate, so a player lacking both sees only the gem message.
	/// </summary>
	void OnClickBlessingBtn()
	{
		// check boss
		if (bossTask != null && bossTask.State != EN_GuildTask_State.GuildTaskState_NotActive)
		{
			GameObject tempObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_70GuildBlessing)) as GameObject;

			SpriteLink tempSpriteLink = tempObj.GetComponent<SpriteLink>();

			SpriteText tempText;
			// set add value
			tempText = tempSpriteLink.GetSpriteText("attackAdd");
			tempText.Text = "+" + ConfigInstance.Instance().GetConsts.BossBlessingAttackAdd + "%";

			// price
			tempText = tempSpriteLink.GetSpriteText("gem");
			tempText.Text = string.Empty + ConfigInstance.Instance().GetConsts.BossBlessingPrice;

			// insufficient
			tempText = tempSpriteLink.GetSpriteText("gemNotEnough");

			UIButton btn = tempSpriteLink.GetButton("buyBtn");

			if (Hero.Instance().Money < ConfigInstance.Instance().GetConsts.BossBlessingPrice)
			{
				btn.controlIsEnabled = false;

				tempText.transform.localScale = Vector3.one;

				LanguageManager.Instance().SetSpriteTextWithStringId(tempText, "static.guild.buyBossGemInsufficient");
			}
			else if (bossBoostRate >= ConfigInstance.Instance().GetConsts.MaxBossBoostRate)
			{
				btn.controlIsEnabled = false;
				tempText.transform.localScale = Vector3.one;
				LanguageManager.Instance().SetSpriteTextWithStringId(tempText, "static.guild.reachMaxBossBoostRate");
			}
			else
			{
				// Only this branch wires the buy button; in the other two it stays disabled and
				// the gemNotEnough text shows the reason.
				btn.controlIsEnabled = true;
				btn.scriptWithMethodToInvoke = this;
				btn.methodToInvoke = "OnClickConfirmBuyBossBlessing";

				tempText.transform.localScale = Vector3.zero;
			}

			btn = tempSpriteLink.GetButton("exitBtn");

			ModuleDialogManager.Instance().ShowCustomModuleDialog(tempObj, btn);
		}
	}

	void OnClickConfirmBuyBossBlessing()
	{
		PacketBuilder pb = new PacketBuilder();
		GMNetManager.Instance().SendData(pb.CGGuildBossBoostReq(Hero.Instance().GuildId), pb.GetPacket());

		ModuleDialogManager.Instance().CloseDialog();
	}

	/// <summary>
	/// This and the next two handlers store and display the rate only while a boss task is set and
	/// not NotActive, so a rate that arrives before any task list has set bossTask is dropped.
	/// </summary>
	public void OnRecvGuildBossBoostAck(GC_GUILD_BOSS_BOOST_ACK Data)
	{
		if (bossTask != null && bossTask.State != EN_GuildTask_State.GuildTaskState_NotActive)
		{
			blessingText.Text = "+" + Data.dwBossBoostRate + "%";
			this.bossBoostRate = Data.dwBossBoostRate;
		}
	}


	public void OnRecvGuildGetBossBoostRateAck(GC_GUILD_GET_BOSS_BOOST_RATE_ACK Data)
	{
		if (bossTask != null && bossTask.State != EN_GuildTask_State.GuildTaskState_NotActive)
		{
			blessingText.Text = "+" + Data.dwRate + "%";
			this.bossBoostRate = Data.dwRate;
		}
	}

	public void OnRecvGuildBossBoostRateSyn(GC_GUILD_BOSS_BOOST_RATE_SYN Data)
	{
		if (bossTask != null && bossTask.State != EN_GuildTask_State.GuildTaskState_NotActive)
		{
			blessingText.Text = "+" + Data.dwRate + "%";
			this.bossBoostRate = Data.dwRate;
		}
	}


	/// <summary>
	/// Queues only logs newer than logTime. logTime is advanced per entry, so within one reply an
	/// entry older than one already taken is skipped. Logs with a role fetch the player name
	/// asynchronously and pass the log as state.
	/// </summary>
	public void OnRecvGuildLogAck(GC_GUILD_LOG_ACK Data)
	{
		for (int i = 0; i < Data.byCount; ++i)
		{
			if (Data.stLogs[i].dwTime > logTime)
			{
				logTime = Data.stLogs[i].dwTime;

				GuildDisplayLog log = new GuildDisplayLog();
				log.logItem = Data.stLogs[i];

				if (Data.stLogs[i].dwRoleId != Consts.INVALID_ROLEID)
				{
					PlayerBaseInfoRecvDelegate del = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfo);
					OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.stLogs[i].dwRoleId, del, log);
				}
				else
				{
					// no name log
					log.hasSetName = true;

				}



				displayGuildLogs.Add(log);
			}
		}
	}



	/// <summary>
	/// obj is the GuildDisplayLog passed to GetPlayerBaseInfo; filling it in lets Update show and
	/// dequeue it.
	/// </summary>
	void OnPlayerBaseInfo(SPlayerBaseInfo info, object obj)
	{
		if (obj == null)
		{
			return;
		}
		GuildDisplayLog log = obj as GuildDisplayLog;

		log.roleName = Utility.BytesToString(info.stInfo.szName);
		log.hasSetName = true;
	}

	/// <summary>
	/// Updates only the resource texts from the cached guild info; masks and city are not touched
	/// here.
	/// </summary>
	public void Refresh()
	{

		SGuildDisplayInfo info = GuildBaseInfoMgr.Instance().GetGuildInfo(Hero.Instance().GuildId);
		if (info == null)
		{
			return;
		}
		if (woodText)
		{
			woodText.Text = string.Empty + info.dwWood;
		}
		
		if (stoneText)
		{
			stoneText.Text = string.Empty + info.dwStone;
		}
		
		if (foodText)
		{
			foodText.Text = string.Empty + info.dwFood;
		}
	}

	/// <summary>
	/// Hides masks whose unlock level is strictly below the guild level: at level 5, masks 0 and 1
	/// (levels 2 and 4) are hidden and masks 2 and 3 stay.
	/// </summary>
	void HideUnlockMask()
	{
		SGuildDisplayInfo info = GuildBaseInfoMgr.Instance().GetGuildInfo(Hero.Instance().GuildId);
		if (info == null)
		{
			return;
		}
		

		int level = (int)info.byLevel;

		foreach (DictionaryEntry en in maskUnlockLevel)
		{
			if ((int)en.Value < level)
			{
				// Masks are hidden by scaling to zero, the same way cities and texts are hidden
				// elsewhere in this panel.
				PackedSprite mask = masks[(int)en.Key] as PackedSprite;
				mask.transform.localScale = Vector3.zero;
			}
		}

		// city
		foreach (PackedSprite city in citys)
		{
			// hide
			city.transform.localScale = Vector3.zero;
		}

		int showingCity = 0;
		// This keeps the key of the highest level that is at most the guild level. At
		// level 5, keys 0 and 1 qualify. If none qualify, city 0 is shown.
		foreach (DictionaryEntry en in showCityLevel)
		{
			if ((int)en.Value <= level && (int)en.Value > (int)showCityLevel[showingCity])
			{
				showingCity = (int)en.Key;
			}
		}

		PackedSprite tempCity = citys[showingCity] as PackedSprite;
		tempCity.transform.localScale = Vector3.one;
	}

	public void RefreshScrollList()
	{
		if (scrollList)
		{
			// Scrolls to the current position over 0.1 seconds, which makes the list recompute its
			// layout without moving.
			scrollList.ScrollListTo(scrollList.ScrollPosition, 0.1f);
		}
	}

	void Update () {

		m_fRefreshElapse += Time.deltaTime;
		// Subtracting the period instead of resetting keeps any overshoot, so the five-second
		// rhythm does not drift with frame time.
		if (m_fRefreshElapse >= REFRESH_CHECK_TIME)
		{
			PacketBuilder pb = new PacketBuilder();
			GMNetManager.Instance().SendData(pb.CGGuildTaskListReq(Hero.Instance().GuildId), pb.GetPacket());

			// logs aren't affect by task, so update differently
			GMNetManager.Instance().SendData(pb.CGGuildLogReq(Hero.Instance().GuildId, 0), pb.GetPacket());
			m_fRefreshElapse -= REFRESH_CHECK_TIME;
		}

		m_fBossCheckElapse += Time.deltaTime;
		if (m_fBossCheckElapse >= BOSS_CHECK_TIME)
		{
			// Goes through the BossTime setter, which clamps at 0 and fires the list request when
			// the countdown ends.
			--BossTime;
			--m_fBossCheckElapse;
		}

		m_fLogElapse += Time.deltaTime;
		// Uses a strict comparison, unlike the other two timers, and shows at most one log per
		// pass.
		if (m_fLogElapse > LOG_CHECK_MIN_TIME)
		{
			--m_fLogElapse;

			if (logText != null && displayGuildLogs.Count > 0)
			{
				GuildDisplayLog log = displayGuildLogs[0] as GuildDisplayLog;
				GuildTask task = tasks[log.logItem.dwTaskId] as GuildTask;

				// An entry still waiting for its name stays at the head and is retried on the next
				// pass.
				if (log.hasSetName)
				{
					switch (log.logItem.byType)
					{
					case 2:
					{
						object[] replaceStr = { log.roleName, LanguageManager.Instance().GetTextById(task.GuildTaskConfig.strName) };
						LanguageManager.Instance().SetSpriteTextWithStringId(logText, "log.guildTask.buyTask", replaceStr);
						break;
					}
						
					case 1:
					{
						object[] replaceStr = { log.roleName, LanguageManager.Instance().GetTextById(task.GuildTaskConfig.strName) };
						LanguageManager.Instance().SetSpriteTextWithStringId(logText, "log.guildTask.doCount", replaceStr);
						break;
					}
							
					case 4:
					{
						string mName = string.Empty;
						if (task.MonsterConfig != null)
						{
							mName = LanguageManager.Instance().GetTextById(task.MonsterConfig.strName);
						}
						object[] replaceStr = { log.roleName, mName, log.logItem.dwBossHPDamage };
						LanguageManager.Instance().SetSpriteTextWithStringId(logText, "log.guildTask.doBoss", replaceStr);
						break;
					}
						
					case 6:
					{
						object[] replaceStr = { log.roleName, LanguageManager.Instance().GetTextById(task.GuildTaskConfig.strName) };
						LanguageManager.Instance().SetSpriteTextWithStringId(logText, "log.guildTask.completeTask", replaceStr);
						break;
					}
						
					// Log types other than 1, 2, 4 and 6 are dequeued without changing the shown
					// text.
					default:
						break;
					}

					displayGuildLogs.RemoveAt(0);
				}
			}
		}


	}
}
