/*
 * Drives the arena screen: it requests the arena list and battle log from the server, shows the
 * arena matching the current scene with its holder, and turns log entries into ticker messages.
 * Server replies come back through OnRecvArenaInfo, OnRecvArenaLog and OnArenaChallengeAck. Player
 * and guild details arrive later through lookup callbacks that fill in the winner panel or queue a
 * message. Update polls the server every few seconds, shows one queued message per poll, and
 * advances the holder's hold time locally once per second. The shared field info is the arena
 * record that the button handlers and Update act on.
 */
using System;
using System.Collections;
using UnityEngine;

public class ArenaContainer: IContainer
{
	/// <summary>
	/// Seconds between server polls; each poll also shows at most one queued ticker message.
	/// </summary>
	private const float CHECK_TIME = 5f;
	private const float ARENA_TIME = 1.0f;	// display 1 second
	/// <summary>
	/// Seconds after which the ticker text is cleared, but only when no messages are waiting.
	/// </summary>
	private const float CHECK_TIME_DELAY = 3600;
	
	/// <summary>
	/// Static so the ticker label outlives this instance; Update checks it for null before writing.
	/// </summary>
	private static SpriteText arenaInfo;	
	
	private Hashtable arenas = new Hashtable();
	
	
	/// <summary>
	/// Newest log timestamp seen so far, sent with every log request; it stays 0 until a log reply
	/// arrives.
	/// </summary>
	private uint latestTime = 0; 
	private float m_Elapse;
	private float arena_Elapse;
	
	private float m_ElapseDelay;
	/// <summary>
	/// Every object in this list is deactivated on every frame in Update.
	/// </summary>
	private ArrayList hideObjs = new ArrayList();
	/// <summary>
	/// FIFO queue of ArenaListMessage items built from log entries; Update shows and removes the
	/// head.
	/// </summary>
	private ArrayList displayArenaMessages = new ArrayList();
	
	private GameObject arenaClone;
	/// <summary>
	/// Arena record currently on screen; set by OnRecvArenaInfo and read by the battle handler,
	/// Refresh and the hold-time timer.
	/// </summary>
	private ArenaInfo info;
	private SpriteLink spriteLink;
	private SpriteText holdTimeText;
	private ArenaInfo[] arenaInfoArray;

	private static IContainer instance =null;
	/// <summary>
	/// Level span per arena: arena n covers levels (n-1)*10+1 to n*10, so arena 3 is 21~30.
	/// </summary>
	static int LEVEL_PER_ARENA = 10;
	
    void Awake()
    {
		// Singleton reference; Instance returns null until Awake has run.
		instance = this;
    }
    public static IContainer Instance()
    {
        return instance;
    }

    void Start()
    {
		// The SpriteLink on this object is the lookup for every named label and button used below.
		spriteLink = this.gameObject.GetComponent<SpriteLink>();
		arenaInfo = spriteLink.GetSpriteText("arenaInfo");
		LanguageManager.Instance().SetSpriteText(arenaInfo, "");
		
		SpriteText spriteText = spriteLink.GetSpriteText("info");
		LanguageManager.Instance().SetSpriteText(spriteText, "");
		// The three static help lines are joined with newlines into the info label.
		string arenaInfo1 = LanguageManager.Instance().GetTextById("static.arenaInfo1") + "\n";
		string arenaInfo2 = LanguageManager.Instance().GetTextById("static.arenaInfo2") + "\n";
		string arenaInfo3 = LanguageManager.Instance().GetTextById("static.arenaInfo3");
		spriteText.Text = "" + arenaInfo1 + arenaInfo2 + arenaInfo3;
		
		PacketBuilder packetBuilder1 = new PacketBuilder();
		// Each SendData call evaluates its arguments left to right, so the builder call writes the
		// packet before GetPacket reads it, which lets one builder serve both requests.
		GMNetManager.Instance().SendData(packetBuilder1.CGArenaLogReq(latestTime), packetBuilder1.GetPacket());
		GMNetManager.Instance().SendData(packetBuilder1.CGArenaInfoReq(), packetBuilder1.GetPacket());
	}
	
	public void OnRecvArenaInfo(GC_ARENA_INFO_ACK Data)
	{
		// Picks the arena whose id matches the current scene; if none matches, info is left as the
		// last array entry, and with a count of 0 it keeps its previous value.
		arenaInfoArray = Data.stArenaInfo;
		for (int i=0; i < (int)Data.dwCount; i++)
		{
			info = Data.stArenaInfo[i];
			
			if(info.dwArenaId == SceneLoader.Instance().NowSceneId)
			{
				break;
			}
		}
		
		SpriteText levelRangeTxt = spriteLink.GetSpriteText("levelRange") as SpriteText;
		// Arena 10 is shown with a fixed range instead of the computed 91~100.
		if (info.dwArenaId == 10)
		{
			levelRangeTxt.Text = "91~500";
		}
		else
		{
			levelRangeTxt.Text = "" + ((info.dwArenaId-1)*LEVEL_PER_ARENA + 1) + "~" + (info.dwArenaId*LEVEL_PER_ARENA);			
		}
		
		SpriteText levelTipSpriteText = spriteLink.GetSpriteText("levelTip");
		levelTipSpriteText.gameObject.SetActiveRecursively(false);
		// The level warning is shown only when the hero's level is outside this arena's range,
		// except for level 100 and above in arena 10.
		if (Hero.Instance().Level >= 100 && info.dwArenaId == 10)
		{
			levelTipSpriteText.gameObject.SetActiveRecursively(false);
		}
		else if (Hero.Instance().Level < ((info.dwArenaId-1)*LEVEL_PER_ARENA + 1) || Hero.Instance().Level > info.dwArenaId*LEVEL_PER_ARENA)
		{
			levelTipSpriteText.gameObject.SetActiveRecursively(true);
			LanguageManager.Instance().SetSpriteTextWithStringId(levelTipSpriteText, "tip.arenaLevelIncorrect");
		}
		
		UIButton attackBtn = spriteLink.GetButton("attackBtn");
		// (Level-1)/10+1 maps levels 1-10 to arena 1, 21-30 to arena 3 and so on. Levels above 100
		// also qualify for arena 10.
		if(info.dwArenaId == ((Hero.Instance().Level-1)/10+1) || ((info.dwArenaId == 10) && (Hero.Instance().Level > 100)))	// each 10 level in a city
		{
			// The current holder cannot challenge themselves, so the button stays disabled for
			// them.
			if (Hero.Instance().RoleId == info.stWinner.dwRoleId)
			{
				attackBtn.controlIsEnabled = false;
			}
			else
			{
				attackBtn.controlIsEnabled = true;
				EZValueChangedDelegate attackBtnDelegate = new EZValueChangedDelegate(this.OnClickBattle);
				attackBtn.SetValueChangedDelegate(attackBtnDelegate);
			}
		}
		else
		{
			attackBtn.controlIsEnabled = false;
			LanguageManager.Instance().SetSpriteTextWithStringId(levelTipSpriteText, "tip.arenaLevelIncorrect");
		}

		SpriteText bonus = spriteLink.GetSpriteText("bonus");
		bonus.Text = "" + info.qwRewardFee;
		SpriteText entryFee = spriteLink.GetSpriteText("entryFee");
		entryFee.Text = "" + info.qwEntryFee;
		SpriteText winner = spriteLink.GetSpriteText("winnerName");
		// Winner fields are blanked first; they stay empty until the player lookup callback fills
		// them.
		LanguageManager.Instance().SetSpriteText(winner, "");
		SpriteText level = spriteLink.GetSpriteText("winnerLevel");
		level.Text = "";
		SpriteText guild = spriteLink.GetSpriteText("winnerGuildName");
		LanguageManager.Instance().SetSpriteText(guild, "");
		
		holdTimeText = spriteLink.GetSpriteText("holdTime");
		// With a holder, the win count and hold time come from the record and the holder's details
		// are fetched asynchronously into OnPlayerBaseInfoRecv.
		if (info.stWinner.dwRoleId != Consts.INVALID_ROLEID)
		{
			SpriteText spriteText = spriteLink.GetSpriteText("winTimes");
			spriteText.Text = "" + info.wWins;
			holdTimeText.Text = "" + Utility.IntToTime((int)info.dwWinTime);
	
			PlayerBaseInfoRecvDelegate playerInfoDelegate = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
			OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(info.stWinner.dwRoleId, playerInfoDelegate, arenaClone);
		}
		else
		{
			// With no holder, the hold time is zeroed so the Update timer shows nothing, and a
			// fixed avatar frame replaces the portrait.
			info.dwWinTime = 0;						
			holdTimeText.Text = "";

			PackedSprite sprite = spriteLink.GetPackedSprite("playerIcon");
			bool active = sprite.gameObject.active;
        	if(!active)
        	{
            	sprite.gameObject.SetActiveRecursively(true);
        	}			
            sprite.PlayAnim(0);
            sprite.PauseAnim();
			sprite.SetCurFrame(6);

			PackedSprite picture = spriteLink.GetPackedSprite("playerBG");
			picture.gameObject.SetActiveRecursively(false);			
		}	
	}
	
	private void OnPlayerBaseInfoRecv(SPlayerBaseInfo playerInfo, System.Object data)
	{
		// The lookup can return after the screen is gone or before Start has set spriteLink, so
		// the callback does nothing in that case.
		if(spriteLink == null)
		{
			return;
		}

		SpriteText playerName = spriteLink.GetSpriteText("winnerName");
		LanguageManager.Instance().SetSpriteText(playerName, "" + Utility.BytesToString(playerInfo.stInfo.szName));

		SpriteText level = spriteLink.GetSpriteText("winnerLevel");
		level.Text = "" + playerInfo.stInfo.wLevel;

		SpriteText guildName = spriteLink.GetSpriteText("winnerGuildName");
		// A guild id of 0 or the invalid marker means no guild; any other id starts a second
		// asynchronous lookup that overwrites the label.
		if (playerInfo.stInfo.dwGuildId == 0 || playerInfo.stInfo.dwGuildId == Consts.INVALID_GUILDID)
		{
			LanguageManager.Instance().SetSpriteTextWithStringId(guildName, "static.noGuild");
		}
		else
		{
			GuildBaseInfoRecvDelegate guildInfoDelegate = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);
			GuildBaseInfoMgr.Instance().GetGuildBaseInfo(playerInfo.stInfo.dwGuildId,
															playerInfo.stInfo.dwRoleId,
															guildInfoDelegate);
		}
		SpriteText attack = spriteLink.GetSpriteText("attack");
		attack.Text = "" + playerInfo.dwAP;
		SpriteText defence = spriteLink.GetSpriteText("defence");	
		defence.Text = "" + playerInfo.dwDP;
		
		PackedSprite sprite = spriteLink.GetPackedSprite("playerIcon");

		bool active = sprite.gameObject.active;
        if(!active)
        {
            sprite.gameObject.SetActiveRecursively(true);
        }
		
        sprite.PlayAnim(0);
        sprite.PauseAnim();
		// The avatar frame is chosen from gender and race and shows until the custom head image
		// material finishes loading.
		sprite.SetCurFrame(Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));

		MaterialLoadedDelegate d = new MaterialLoadedDelegate(OnHeadIconLoaded);
		ImageManager.Instance().GetMaterial(Utility.BytesToString(playerInfo.stInfo.szImage), d, sprite);    
		
		PackedSprite picture = spriteLink.GetPackedSprite("playerBG");

		active = picture.gameObject.active;
        if(!active)
        {
            picture.gameObject.SetActiveRecursively(true);
        }
        picture.PlayAnim(0);
        picture.PauseAnim();
		picture.SetCurFrame(Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));

		UIButton viewButton = spriteLink.GetButton("playerBtn");
		EZValueChangedDelegate viewDlgt = new EZValueChangedDelegate(this.OnClickView);
		viewButton.SetValueChangedDelegate(viewDlgt);
		// The role id stored on the button is read back by OnClickView.
		viewButton.Data = playerInfo.stInfo.dwRoleId;
	}
	
	private void OnHeadIconLoaded(Material material, System.Object obj)
	{
		if (obj == null)
		{
			return;
		}
		
		// The sprite was passed as the load callback's user data; anything else is ignored.
		PackedSprite headIcon = obj as PackedSprite;
		if (null != headIcon)
		{
			headIcon.SetMaterial(material);
			// The full 0..1 UV rect makes the whole loaded texture show instead of a packed-atlas
			// frame.
			headIcon.SetUVs(new Rect(0, 0, 1, 1));
		}
	}
	
	private void OnGuildBaseInfoRecv(SGuildDisplayInfo info, System.Object data)
	{
		if(spriteLink == null)
		{
			return;
		}
		
		SpriteText guildName = spriteLink.GetSpriteText("winnerGuildName");
		LanguageManager.Instance().SetSpriteText(guildName, Utility.BytesToString(info.szName));
	}
	
    void OnClickView(IUIObject sender)
    {
        UIButton button = sender as UIButton;
        // Data was set to a uint role id by OnPlayerBaseInfoRecv, so this unboxing cast depends on
        // that type.
        uint roleId = (uint)button.Data;
        Utility.DebugStr("On thumbnail click, roleId: " + roleId);
        // Clicking your own portrait opens nothing.
        if (roleId == Hero.Instance().m_Info.dwRoleId)
        {//主角
            return;
        }

        // The comparison panel opens first, and the player query is sent only if it opened.
        GameObject showObj = MoveManager.Instance().PushShowObj(button, OtherPlayerMgr.Instance().roleComparePrefab);
        if (showObj != null)
        {
            OtherPlayerMgr.Instance().AddOtherPanel(roleId, showObj);
        }
        else
		{
            Debug.LogError("What happened?");
            return;
        }

		PacketBuilder packetBuilder = new PacketBuilder();
		GMNetManager.Instance().SendData(packetBuilder.CGQueryPlayerInfoReq(roleId, 1), packetBuilder.GetPacket());
    }
	
	private void OnClickBattle(IUIObject sender)
	{
		// Challenges whoever holds the arena held in info, paying that arena's entry fee.
		uint dstRoleId = info.stWinner.dwRoleId;
		
		PacketBuilder packetBuilder = new PacketBuilder();
		GMNetManager.Instance().SendData(packetBuilder.CGArenaChallengeReq(info.dwArenaId, dstRoleId, info.qwEntryFee), packetBuilder.GetPacket());	
	}

    public void OnArenaChallengeAck(GC_ARENA_CHALLENGE_ACK Data)
    {
		PacketBuilder packetBuilder = new PacketBuilder();
		// On failure the error is shown and only the arena info is re-requested, since the holder
		// or fees may have changed.
		if (Data.dwErrCode != 0)
		{
			ErrorDialogManager.Instance().ShowErrorDialog(Data.dwErrCode);

			// renew info
			GMNetManager.Instance().SendData(packetBuilder.CGArenaInfoReq(), packetBuilder.GetPacket());
			
			return;
		}
        		
		if (Data.byWin != 0)
		{
			Utility.DebugStr("Win arena.");
			// After a win the role's identity list is fetched again to pick up the title a win
			// adds.
			Hero.Instance().GetPlayerIdentityList(); // 获取角色信息, 玩家战斗胜利后追加称号
		}
		else
		{
			Utility.DebugStr("Lose arena.");	
		}

		// Win or lose, both the log and the arena info are requested again to refresh the screen.
		GMNetManager.Instance().SendData(packetBuilder.CGArenaLogReq(latestTime), packetBuilder.GetPacket());
		GMNetManager.Instance().SendData(packetBuilder.CGArenaInfoReq(), packetBuilder.GetPacket());
    }

	public void OnRecvArenaLog(GC_ARENA_LOG_ACK Data)
	{
		for (int i = 0; i < Data.byCount; i++)
		{
			// latestTime keeps the largest timestamp in the batch whatever order the entries
			// arrive in.
			if(Data.stLogs[i].dwTime > latestTime)
			{
				latestTime = Data.stLogs[i].dwTime;
			}
			
			PlayerBaseInfoRecvDelegate playerInfoDelegate = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfo);
			// The log entry is passed as the lookup's user data so that OnPlayerBaseInfo can pair
			// it with the player's name.
			OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.stLogs[i].dwRoleId, playerInfoDelegate, Data.stLogs[i]);	

		}	
	}

	private void OnPlayerBaseInfo(SPlayerBaseInfo playerInfo, System.Object data)
	{
		if(data == null)
		{
			return;
		}
		
		// The messages join the queue in callback order, which can differ from log order.
		SArenaLogItem oArenaLog = (SArenaLogItem)data;
		
		ArenaListMessage	arenaListMessage = new ArenaListMessage();
		arenaListMessage.playerName = Utility.BytesToString(playerInfo.stInfo.szName);
		arenaListMessage.arenaId = oArenaLog.byArenaId;
		arenaListMessage.type = oArenaLog.byType;
		arenaListMessage.award = oArenaLog.dwAward;
		arenaListMessage.defendCount = oArenaLog.dwDefendCount;
		displayArenaMessages.Add(arenaListMessage);
	}
	
	void Update()
	{
		foreach(object obj in hideObjs)
		{
			GameObject go = (GameObject)obj;
			if(go != null)
			{
				go.SetActiveRecursively(false);
			}	
		}
		
		m_Elapse += Time.deltaTime;
		m_ElapseDelay += Time.deltaTime;
						
		arena_Elapse += Time.deltaTime;
		// Hold time runs on the client, adding 1 to dwWinTime per elapsed second between server
		// refreshes.
		if( (info != null) && (info.stWinner.dwRoleId != Consts.INVALID_ROLEID) )
		{		
			if(arena_Elapse > ARENA_TIME)
			{
				// Subtracting instead of resetting keeps leftover time, so a 1.3 s frame carries
				// 0.3 s forward.
				arena_Elapse -= ARENA_TIME;
				info.dwWinTime++;
				holdTimeText.Text = "" + Utility.IntToTime((int)info.dwWinTime);
			}
		}	
		
        if (m_Elapse > CHECK_TIME)
        {
            m_Elapse -= CHECK_TIME;
		
			PacketBuilder packetBuilder = new PacketBuilder();
			GMNetManager.Instance().SendData(packetBuilder.CGArenaLogReq(latestTime), packetBuilder.GetPacket());
			GMNetManager.Instance().SendData(packetBuilder.CGArenaInfoReq(), packetBuilder.GetPacket());

            // Type 1 entries read as a successful challenge with the arena's city name, and type 2
            // entries as a successful defence with the defend count. Other types are dropped
            // without being shown.
            if ((arenaInfo != null) && (displayArenaMessages.Count>0))
            {
				if ((displayArenaMessages[0] as ArenaListMessage).type == 1)
				{
					string challengeSuccess = LanguageManager.Instance().GetTextById("static.challengeSuccess");
					string become = LanguageManager.Instance().GetTextById("static.become");
					string levelInfo = LanguageManager.Instance().GetTextById("static.levelInfo");
					// CityStr is indexed by arenaId-1, so arena 1 uses its first entry.
					string levelName = LanguageManager.Instance().GetTextById(Consts.CityStr[((int)((displayArenaMessages[0] as ArenaListMessage).arenaId) - 1)]);
					arenaInfo.Text = challengeSuccess + (displayArenaMessages[0] as ArenaListMessage).playerName + become + levelName + levelInfo + (displayArenaMessages[0] as ArenaListMessage).award;
				}
				if ((displayArenaMessages[0] as ArenaListMessage).type == 2)
				{
					string defenceSuccess = LanguageManager.Instance().GetTextById("static.defendSuccess");
					string defenceOK = LanguageManager.Instance().GetTextById("static.defendOK");
					string awardRise = LanguageManager.Instance().GetTextById("static.awardRise");
					arenaInfo.Text = defenceSuccess + (displayArenaMessages[0] as ArenaListMessage).playerName + defenceOK + (displayArenaMessages[0] as ArenaListMessage).defendCount + awardRise + (displayArenaMessages[0] as ArenaListMessage).award;
				}
			
				displayArenaMessages.RemoveAt(0);
            }
        }

        if (m_ElapseDelay > CHECK_TIME_DELAY)
        {   //竞技场跑马灯
            // The ticker is cleared only when the queue is empty; otherwise the text stays until
            // the next poll replaces it.
            if ((arenaInfo != null)&&(displayArenaMessages.Count <= 0))
                arenaInfo.Text = "";

            m_ElapseDelay -= CHECK_TIME_DELAY;
        }
	}

	public void Refresh()
	{
		// Does nothing until arena info has arrived and Start has run.
		if(info == null)
		{
			return;
		}
		
		if(spriteLink == null)
		{
			return;
		}
		
		UIButton attackBtn = spriteLink.GetButton("attackBtn");
		SpriteText levelTipSpriteText = spriteLink.GetSpriteText("levelTip");
		
		// Uses the same level-to-arena rule as OnRecvArenaInfo but does not check whether the hero
		// is the current holder.
		if(info.dwArenaId == ((Hero.Instance().Level-1)/10+1) || ((info.dwArenaId == 10) && (Hero.Instance().Level > 100)))	// each 10 level in a city
		{
			attackBtn.controlIsEnabled = true;
			EZValueChangedDelegate attackBtnDelegate = new EZValueChangedDelegate(this.OnClickBattle);
			attackBtn.SetValueChangedDelegate(attackBtnDelegate);
			levelTipSpriteText.gameObject.SetActiveRecursively(false);
		}
		else
		{
			attackBtn.controlIsEnabled = false;
			levelTipSpriteText.gameObject.SetActiveRecursively(true);
			LanguageManager.Instance().SetSpriteTextWithStringId(levelTipSpriteText, "tip.arenaLevelIncorrect");
		}
	}
}
