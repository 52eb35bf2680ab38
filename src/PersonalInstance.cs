/*
 * Drives a timed fight panel: the server reports each step as an acknowledgement packet, and this
 * component plays the matching animation before it handles the next one. Awake asks the server for
 * the current state. Start then picks a panel from the hero's properties: the start panel when no
 * monster is set, otherwise the monster panel. SwitchState builds or hides the two panels, and
 * each hide tween calls back into OnStartGOHide or OnFightGOHide. Acks that arrive while an
 * animation runs wait in tobeDealedPackets, and Update feeds them to DealPacket one at a time
 * whenever the dealing flag is clear.
 */
using System.IO;

using UnityEngine;

using System.Collections;

using QuadeNo;

public class PersonalInstance : MonoBehaviour {
	/// <summary>
	/// Panel states. MonsterLeft hides the monster panel after a kill or flee, and ShouldClose
	/// hides whichever panel is open and then pops this view.
	/// </summary>
	public enum ENFBState {
		ENState_None,
		ENState_NotStart,
		ENState_Started,
		ENState_MonsterLeft,
		ENState_ShouldClose
	}
	
	/// <summary>
	/// The countdown gets the pulsing number animation only while the remaining time is above 0 and
	/// below this value.
	/// </summary>
	private const int NUM_JUMP_TIME = 30;
	private const string MONSTER_NAME_SAVE_FILE = "fb_name.txt";
	/// <summary>
	/// Number of reward slots in the award popup. OnDieAnimEnd fills at most three entries (item,
	/// gem, gold), so it never needs more slots than this.
	/// </summary>
	private const int MAX_AWARD_COUNT = 3;
	
	private static PersonalInstance instance;
	private RoleProp prop;
	private SFBMonsterTemplate monsterConfig;
	/// <summary>
	/// Name-table index used for the current monster's display name and icon, kept in a per-role
	/// file so the name stays the same between sessions.
	/// </summary>
	private int savedMonsterIndex;
	private SFBMonsterNameTemplate monsterNameConfig;
	
	//Packet
	private ArrayList tobeDealedPackets = new ArrayList();
	
	//State
	private ENFBState m_state = ENFBState.ENState_None;
	
	//UI
	private SpriteText countDownText;
	/// <summary>
	/// Shows prop.dwFBBestKillCount. RefreshPanelShowing also writes it.
	/// </summary>
	private SpriteText historyText;
	
	//	GO1
	private GameObject fbStartGO;
	private SpriteLink startGOSpriteLink;
	/// <summary>
	/// Hide tween on the start panel's background. Its completion target is set to OnStartGOHide
	/// when the panel is built.
	/// </summary>
	private iTweenEvent startGOHideAction;
	
	//	GO2
	private GameObject fbMonsterGO;
	private SpriteLink monsterGOSpriteLink;
	/// <summary>
	/// Hide tween on the monster panel's background. It completes into OnFightGOHide.
	/// </summary>
	private iTweenEvent fightGOHideAction1;
	
	/// <summary>
	/// Interval in seconds between the queue checks in Update.
	/// </summary>
	private float CHECK_TIME = 0.5f;
	private float m_Elapse;

	private SpriteText percentText;
	private SpriteText monsterNameText;
	private PackedSprite hpBar;
	private PackedSprite monsterImage;
	private SpriteText roundText;
	private SpriteText killCountText;
	private Transform monsterAttackAnim;
	private Transform attackEffect;
	private Transform monsterDieAnim;
	
	//Operation
	private UIButton attackBtn;
	/// <summary>
	/// True from the moment an attack, flee or death packet starts its animation until that
	/// animation's end callback clears it. While it is set, new acks are queued instead of handled.
	/// </summary>
	private bool dealing = false;
	
	//Pop
	private GameObject timeupObj;
	
	//Award
	private ulong awardGold = 0;
	/// <summary>
	/// Rewards from a death packet. They are held here until the death animation ends and
	/// OnDieAnimEnd shows them.
	/// </summary>
	private uint awardGem = 0;
	private uint awardItemId = 0;
	private uint awardItemNum = 0;
	
	/// <summary>
	/// One row of the award popup: a template id, looked up as an item first and then as equipment,
	/// and the amount to display.
	/// </summary>
	public class AwardItemInfo{
		public uint awardId;
		public uint awardNum;
	}

    void Awake()
    {
        instance = this;
		// The z offset of 50 places this panel behind the popups created later at z -850 and -900.
		transform.localPosition = new Vector3(0f, 0f, 50f);
		
		PacketBuilder pb = new PacketBuilder();
		// Asks the server for the current state, so the hero's properties are up to date. Start
		// reads those properties on the next step.
		GMNetManager.Instance().SendData(pb.CGQueryFBStateReq(), pb.GetPacket());
	}
	
	public static PersonalInstance Instance()
	{
		return instance;	
	}
	
	// Use this for initialization
	void Start () {
		prop = Hero.Instance().m_Prop;
		SpriteLink link = gameObject.GetComponent<SpriteLink>();
		UIButton button;
		
		countDownText = link.GetSpriteText("countDown");
		// dwFBEndTimeStamp is treated as remaining seconds and formatted by Utility.IntToTime.
		countDownText.Text = Utility.IntToTime((int)prop.dwFBEndTimeStamp);
		if(prop.dwFBEndTimeStamp < NUM_JUMP_TIME && prop.dwFBEndTimeStamp > 0)
		{
			AnimAttacher.Instance().
				AttachAnim(countDownText.gameObject, Consts.AnimPrefabPath + Consts.Anim_33FBNumAni);	
		}
		
		historyText = link.GetSpriteText("history");
		historyText.Text = "" + prop.dwFBBestKillCount;
		
		button = link.GetButton("closeBtn");
		
		EZValueChangedDelegate valueChangeDelegate = new EZValueChangedDelegate(OnClickClose);
		button.SetValueChangedDelegate(valueChangeDelegate);
		
		// Without a monster id, there is no fight in progress to resume.
		if(prop.dwFBMonsterId == Consts.INVALID_MONSTERID)
		{
			SwitchState(ENFBState.ENState_NotStart);	
		}
		else
		{
			SwitchState(ENFBState.ENState_Started);
		}
	}
	
	void OnDestroy()
	{
		if(fbMonsterGO != null)
		{
			Destroy(fbMonsterGO);	
		}
		
		if(fbStartGO != null)
		{
			Destroy(fbStartGO);	
		}
		
		if(timeupObj != null)
		{
			Destroy(timeupObj);	
		}
		
		instance = null;
	}
	
	public void SwitchState(ENFBState enState)
	{
		// Reloads prop because the server may have replaced the hero's property object since the
		// last call.
		prop = Hero.Instance().m_Prop;
		m_state = enState;
		
		switch(m_state)
		{
		case ENFBState.ENState_NotStart:
		{
			// A monster panel that is still open slides out first. Its callback destroys it, and
			// the new state is already set when that callback runs.
			if(fbMonsterGO && fightGOHideAction1) fightGOHideAction1.Play();
			
			// An existing start panel is left as it is. This also keeps the hide tween's callback
			// keys from being added a second time.
			if(fbStartGO) break;
			
			fbStartGO = GameObject.Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Anim_32FBStart)) as GameObject;
			fbStartGO.transform.parent = transform;
			fbStartGO.transform.localPosition = Vector3.zero;
			
			startGOSpriteLink = fbStartGO.GetComponent<SpriteLink>();
			
			SpriteText descText = startGOSpriteLink.GetSpriteText("desc");
			LanguageManager.Instance().SetSpriteTextWithStringId(
				descText, "static.fb.startDesc");
			
			descText = startGOSpriteLink.GetSpriteText("count");
			descText.Text = "" + prop.dwFBDailyDoneCount + "/" + prop.dwFBDailyMaxDoCount;
			
			UIButton button = startGOSpriteLink.GetButton("startBtn");
			
			// When the daily count is used up, the start button is disabled and never gets the
			// click handler.
			if(prop.dwFBDailyDoneCount >= prop.dwFBDailyMaxDoCount)
			{
				button.controlIsEnabled = false;
			}
			else
			{
				button.controlIsEnabled = true;
				button.scriptWithMethodToInvoke = this;
				button.methodToInvoke = "OnClickAttackBtn";
			}
			
			Transform t = startGOSpriteLink.GetTransform("bg");
			startGOHideAction = iTweenEvent.GetEvent(t.gameObject, "BGHide");
			startGOHideAction.Values.Add("oncompletetarget", gameObject);
			startGOHideAction.Values.Add("oncomplete", "OnStartGOHide");
			break;
		}
		case ENFBState.ENState_Started:
		{
			// The start panel hides in parallel while the monster panel is built over it.
			if(fbStartGO && startGOHideAction) startGOHideAction.Play();
			
			if(fbMonsterGO) break;
			
			fbMonsterGO = GameObject.Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Anim_31FBMonster)) as GameObject;
			fbMonsterGO.transform.parent = transform;
			fbMonsterGO.transform.localPosition = Vector3.zero;
			monsterGOSpriteLink = fbMonsterGO.GetComponent<SpriteLink>();
			
			attackBtn = monsterGOSpriteLink.GetButton("attackBtn");
			attackBtn.scriptWithMethodToInvoke = this;
			attackBtn.methodToInvoke = "OnClickAttackBtn";
			
			Transform t = monsterGOSpriteLink.GetTransform("bg1");
			fightGOHideAction1 = iTweenEvent.GetEvent(t.gameObject, "BGHide");
			fightGOHideAction1.Values.Add("oncompletetarget", gameObject);
			fightGOHideAction1.Values.Add("oncomplete", "OnFightGOHide");
			
			percentText = monsterGOSpriteLink.GetSpriteText("percent");
			hpBar = monsterGOSpriteLink.GetPackedSprite("progress");
			monsterNameText = monsterGOSpriteLink.GetSpriteText("name");
			monsterImage = monsterGOSpriteLink.GetPackedSprite("image");
			roundText = monsterGOSpriteLink.GetSpriteText("round");
			killCountText = monsterGOSpriteLink.GetSpriteText("killCount");
			SpriteText levelText = monsterGOSpriteLink.GetSpriteText("level");
			Transform eliteAnimT = monsterGOSpriteLink.GetTransform("eliteAnim");
			// The elite marker starts hidden and is shown only when monsterConfig reports a
			// non-zero monster type.
			eliteAnimT.localScale = Vector3.zero;
			monsterAttackAnim = monsterGOSpriteLink.GetTransform("monsterAttack");
			attackEffect = monsterGOSpriteLink.GetTransform("attackEffect");
			monsterDieAnim = monsterGOSpriteLink.GetTransform("monsterDie");
			
			monsterConfig = ConfigInstance.Instance().GetFBMonsterById(prop.dwFBMonsterId);
			
			GetRandomMonsterNameIndex();
			
			if(monsterConfig != null)
			{
				percentText.Text = "" + prop.dwFBMonsterCurHP + "/" + monsterConfig.dwHP;
				if(monsterConfig.byMonsterType != 0)
				{
					eliteAnimT.localScale = Vector3.one;
				}
				// The HP bar is scaled along x by current/max HP. For example, 250 of 1000 HP
				// gives a scale of 0.25, and the y scale is kept.
				hpBar.transform.localScale = new Vector3(
					(float)prop.dwFBMonsterCurHP/(float)monsterConfig.dwHP,
					hpBar.transform.localScale.y, 1f);
			}
		
			// monsterConfig is checked here and in the name branch below, as above.
			if(monsterConfig != null)
			{
				levelText.Text = "" + monsterConfig.dwLevel;
			}
			
			roundText.Text = "" + prop.dwFBRound;
			killCountText.Text = "" + prop.dwFBKillCount;
			
			if(monsterNameConfig != null && monsterConfig != null)
			{
				string nameText = LanguageManager.Instance().GetTextById(monsterNameConfig.strName);
				object[] tArray = {nameText};
				// Type 0 uses the ordinary-monster string, type 1 the junior-elite string, and any
				// other value the senior-elite string. The translated name is passed in as the
				// format argument.
				if(monsterConfig.byMonsterType == 0)
				{
					LanguageManager.Instance().SetSpriteTextWithStringId(
						monsterNameText, "static.fb.ordinaryMonster", tArray);
				}
				else if(monsterConfig.byMonsterType == 1)
				{
					LanguageManager.Instance().SetSpriteTextWithStringId(
						monsterNameText, "static.fb.juniorEliteMonster", tArray);
				}
				else
				{
					LanguageManager.Instance().SetSpriteTextWithStringId(
						monsterNameText, "static.fb.seniorEliteMonster", tArray);
				}
				
				monsterImage.PlayAnim(0);
				monsterImage.PauseAnim();
				// Shows one frame of the sprite animation, chosen by strIcon. Icon "3" selects
				// frame 2, because frames count from 0 and icons from 1.
				monsterImage.SetCurFrame(int.Parse(monsterNameConfig.strIcon)-1);
			}
			break;
		}
		case ENFBState.ENState_MonsterLeft:
			if(fbMonsterGO && fightGOHideAction1) fightGOHideAction1.Play();
			break;
		case ENFBState.ENState_ShouldClose:
			// The monster panel wins if both panels exist. Each hide callback then pops the view
			// because the state is ShouldClose. With no panel open, the view is popped right away.
			if(fbMonsterGO && fightGOHideAction1)
			{
				fightGOHideAction1.Play();	
			}
			else if(fbStartGO && startGOHideAction)
			{
				startGOHideAction.Play();	
			}
			else
			{
				MoveManager.Instance().PopShowObj();
			}
			break;
		default:
			break;
		}
	}
	
	public void OnClickClose(IUIObject sender)
	{
		SwitchState(ENFBState.ENState_ShouldClose);	
	}
	
	/// <summary>
	/// Serves both the start button and the attack button. attackBtn is null until the monster
	/// panel exists, hence the check.
	/// </summary>
	void OnClickAttackBtn()
	{
		PacketBuilder pb = new PacketBuilder();
		GMNetManager.Instance().SendData(pb.CGDoFBReq(), pb.GetPacket());
		
		if(attackBtn) attackBtn.controlIsEnabled = false;
	}
	
	public void OnRecvDoFBAck(GC_DO_FB_ACK Data)
	{
		// Type 1 (enter) replaces the saved name index as soon as the packet arrives, even if the
		// packet itself is queued behind others.
		if(Data.dwType == 1)
		{
			//generate new name index
			GenerateNewMonsterNameIndex();	
		}
		// Handling is immediate only if nothing is queued and no animation is running. Otherwise
		// the ack goes to the end of the queue, so the server's order is kept.
		if(tobeDealedPackets.Count == 0 && !dealing)
		{
			DealPacket(Data);	
		}
		else
		{
			tobeDealedPackets.Add(Data);	
		}
	}
	
	void FetchPacketToDeal()
	{
		if(tobeDealedPackets.Count > 0)
		{
			// The head is handled before it is removed. Update calls this only when dealing is
			// false, so one packet leaves the queue per check.
			GC_DO_FB_ACK Data = (GC_DO_FB_ACK)tobeDealedPackets[0];
			DealPacket(Data);
			tobeDealedPackets.RemoveAt(0);	
		}
	}
	
	private void DealPacket(GC_DO_FB_ACK Data)
	{
		// 1 = a new monster enters, 2 = attack result, 3 = the monster flees, 4 = the monster
		// dies. Types 2-4 set dealing, and their animation chains clear it again.
		switch(Data.dwType)
		{
		case 1:	//enter
			prop.dwFBMonsterId = Data.dwMonsterId;
			monsterConfig = ConfigInstance.Instance().GetFBMonsterById(prop.dwFBMonsterId);
			if(monsterConfig != null)
			{
				prop.dwFBMonsterCurHP = monsterConfig.dwHP;
			}
			// A new monster starts at full HP and round 0. Kill and monster counts come from the
			// packet.
			prop.dwFBRound = 0;
			prop.dwFBKillCount = Data.stNewBossParam.dwCurKillCount;
			prop.dwFBMonsterCount = Data.stNewBossParam.dwCurMonsterCount;
			if(killCountText)
			{
				killCountText.Text = "" + prop.dwFBKillCount;
			}
			// If the old monster panel still exists, the Started branch only hides the start
			// panel. The monster panel is rebuilt after OnFightGOHide has destroyed it.
			SwitchState(ENFBState.ENState_Started);
			break;
		case 2:	//attack
			dealing = true;
			prop.dwFBMonsterCurHP = Data.stAttackBossParam.dwHP;
			prop.dwFBRound = Data.stAttackBossParam.dwRound;
			// With no monster panel, no animation will ever clear dealing, so it is cleared here
			// to keep the queue moving.
			if(fbMonsterGO == null)
			{
				dealing = false;	
				break;
			}
			if(monsterConfig != null)
			{
				percentText.Text = "" + prop.dwFBMonsterCurHP + "/" + monsterConfig.dwHP;
				hpBar.transform.localScale = new Vector3(
						(float)prop.dwFBMonsterCurHP/(float)monsterConfig.dwHP,
						hpBar.transform.localScale.y, 1f);
			}
			roundText.Text = "" + prop.dwFBRound;
			
			// Every tween on the attack animation plays. Only the one named AttackEnd reports
			// back, via OnAttackAnimEnd. The key check lets the callback be added once for the
			// life of this panel.
			foreach(iTweenEvent ev in monsterAttackAnim.GetComponents<iTweenEvent>())
			{
				if(ev.tweenName == "AttackEnd")
				{
					if(!ev.Values.ContainsKey("oncompletetarget"))
					{
						ev.Values.Add("oncompletetarget", gameObject);
						ev.Values.Add("oncomplete", "OnAttackAnimEnd");
					}
				}
				
				ev.Play();
			}
			
			foreach(iTweenEvent ev in attackEffect.GetComponents<iTweenEvent>())
			{
				ev.Play();
			}
			break;
		case 3:	//flee
			dealing = true;
			if(fbMonsterGO == null)
			{
				dealing = false;	
				break;
			}
			// The flee popup sits at z -900, in front of the panel. When its animation ends,
			// OnFleeClose runs, which moves to MonsterLeft, and OnFightGOHide then clears dealing.
			GameObject animPop = GameObject.Instantiate(
					Resources.Load(Consts.ResPrefabPath + 
						Consts.Res_58FBFlee)) as GameObject;
			animPop.transform.position = new Vector3(0f, 0f, -900f);
			
			HitDestroyWhenAnimEnd dest = animPop.GetComponent<HitDestroyWhenAnimEnd>();
			HitDestroyWhenAnimEnd.AnimEndHitDelegate d = new HitDestroyWhenAnimEnd.AnimEndHitDelegate(OnFleeClose);
			
			dest.SetAnimEndHitDelegate(d);
			break;
		case 4:	//dead
			dealing = true;
			// Rewards are stored before the panel check, so they are updated even if the animation
			// is skipped.
			awardGold = Data.stBossDieParam.dwGold;
			awardGem = Data.stBossDieParam.dwGem;
			awardItemId = Data.stBossDieParam.dwItemId;
			awardItemNum = Data.stBossDieParam.dwItemCount;
			if(fbMonsterGO == null)
			{
				dealing = false;	
				break;
			}
			// The DieEnd tween calls OnDieAnimEnd, which opens the award popup. Closing the popup
			// leads to MonsterLeft, and OnFightGOHide then clears dealing.
			foreach(iTweenEvent ev in monsterDieAnim.GetComponents<iTweenEvent>())
			{
				if(ev.tweenName == "DieEnd")
				{
					if(!ev.Values.ContainsKey("oncompletetarget"))
					{
						ev.Values.Add("oncompletetarget", gameObject);
						ev.Values.Add("oncomplete", "OnDieAnimEnd");
					}
				}
				
				ev.Play();
			}
			break;
		default:
			break;
		}
	}
	
	void OnStartGOHide()
	{
		// The references are set to null so that later checks in SwitchState treat the start panel
		// as gone.
		Destroy(fbStartGO);
		fbStartGO = null;
		startGOHideAction = null;
		
		switch(m_state)
		{
		case ENFBState.ENState_ShouldClose:
			MoveManager.Instance().PopShowObj();
			break;
		}
	}
	
	void OnFightGOHide()
	{
		Destroy(fbMonsterGO);
		fbMonsterGO = null;
		fightGOHideAction1 = null;
		
		// In MonsterLeft, clearing dealing lets Update pass the next queued ack (usually an enter)
		// to DealPacket.
		switch(m_state)
		{
		case ENFBState.ENState_MonsterLeft:
			dealing = false;
			break;
		case ENFBState.ENState_ShouldClose:
			MoveManager.Instance().PopShowObj();
			break;
		}
	}
	
	void OnAttackAnimEnd()
	{
		// Sends the next attack request only while the monster still has HP. One click on attack
		// therefore keeps the fight going until a death or flee packet arrives.
		dealing = false;
		if(attackBtn && prop.dwFBMonsterCurHP > 0)
		{
			PacketBuilder pb = new PacketBuilder();
			GMNetManager.Instance().SendData(pb.CGDoFBReq(), pb.GetPacket());
		}
	}
	
	void OnDieAnimEnd()
	{
		//pop the aword
		ArrayList awardItems = new ArrayList();
		AwardItemInfo awardItem;
		// Entries are added in the order item, gem, gold. Only the item entry is given to the hero
		// here. Gem and gold are only displayed.
		if(awardItemNum > 0)
		{
			awardItem = new AwardItemInfo();
			awardItem.awardId = awardItemId;
			awardItem.awardNum = awardItemNum;
			awardItems.Add(awardItem);
			Hero.Instance().AddRewardItemOrEquip(awardItemId, awardItemNum);
		}
		
		if(awardGem > 0)
		{
			awardItem = new AwardItemInfo();
			// Gem and gold use fixed ids and are looked up like any other award id in the loop
			// below.
			awardItem.awardId = 50001;
			awardItem.awardNum = awardGem;
			awardItems.Add(awardItem);
		}
		
		if(awardGold > 0)
		{
			awardItem = new AwardItemInfo();
			awardItem.awardId = 50000;
			// The cast keeps only the low 32 bits of the gold amount for display.
			awardItem.awardNum = (uint)awardGold;
			awardItems.Add(awardItem);
		}
		
		GameObject animPop = GameObject.Instantiate(
				Resources.Load(Consts.UIPrefabPath + 
					Consts.UI_67FBBuons)) as GameObject;
		animPop.transform.position = new Vector3(0f, 0f, -900f);
		
		//Set animpop info
		SpriteLink link = animPop.GetComponent<SpriteLink>();
		
        //Account for diff items gained
        //Hide all icons first
        for (int i = 0; i < MAX_AWARD_COUNT; ++i)
        {
            // Every widget of every slot is hidden first. Slots with no entry, or with an id that
            // can't be found, stay hidden.
            string aniName = string.Empty;
	        PackedSprite spriteIcon = null;
	        SpriteText itemInfo = null;
	               
			//equip icon
            aniName = string.Format("equipIcon{0}", (i + 1).ToString());
		    spriteIcon = link.GetPackedSprite(aniName);
		    spriteIcon.transform.localScale = Vector3.zero;
			
			//item icon
			aniName = string.Format("itemIcon{0}", (i + 1).ToString());
		    spriteIcon = link.GetPackedSprite(aniName);
		    spriteIcon.transform.localScale = Vector3.zero;

            //equiprank icon
            aniName = string.Format("equipRank{0}", (i + 1).ToString());
            spriteIcon = link.GetPackedSprite(aniName);
			spriteIcon.transform.localScale = Vector3.zero;
			
			//item name
			aniName = string.Format("itemName{0}", (i + 1).ToString());
			itemInfo = link.GetSpriteText(aniName);
			itemInfo.transform.localScale = Vector3.zero;
			
			//num
			aniName = string.Format("itemNum{0}", (i + 1).ToString());
			itemInfo =  link.GetSpriteText(aniName);
			itemInfo.transform.localScale = Vector3.zero;
		}
		
		// Entry i fills the widgets numbered i+1. For example, with no item, 5 gems and 100 gold,
		// slot 1 shows the gem, slot 2 the gold, and slot 3 stays hidden.
		for(int i = 0; i < awardItems.Count; ++i)
		{
			awardItem = awardItems[i] as AwardItemInfo;
			
			string aniName = string.Empty;
			PackedSprite spriteIcon = null;
			SpriteText itemInfo = null;
				
			SItemTemplate iteminfo = ConfigInstance.Instance().GetItemTemplate(awardItem.awardId);
			// An id with no item template is looked up as equipment. If neither template exists,
			// the error is logged and that slot stays hidden.
			if(iteminfo == null)
			{
				//Must be equip
				SEquipTemplate equipInfo = 
						ConfigInstance.Instance().GetEquipTemplate(awardItem.awardId);
				
				if(equipInfo == null) 
				{
					Debug.LogError("AwardItem id not found: " + awardItem.awardId);
					continue;
				}
				string itemIcon = equipInfo.strIcon;
				byte rank = equipInfo.byQuality;
				//Set icon
				aniName = string.Format("equipIcon{0}", (i + 1).ToString());
				spriteIcon = link.GetPackedSprite(aniName);
				spriteIcon.transform.localScale = Vector3.one;
		
				spriteIcon.PlayAnim(0);
				spriteIcon.PauseAnim();
				spriteIcon.SetCurFrame(int.Parse(itemIcon)-1);
                aniName = string.Format("equipRank{0}", (i + 1).ToString());
                spriteIcon = link.GetPackedSprite(aniName);
				spriteIcon.transform.localScale = Vector3.one;
	
	            spriteIcon.PlayAnim(0);
	            spriteIcon.PauseAnim();
	            // byQuality picks the rank frame, counting from 1: quality 2 shows frame 1.
	            spriteIcon.SetCurFrame(rank - 1);
				
				//Set info
				aniName = string.Format("itemName{0}", (i + 1).ToString());
				itemInfo = link.GetSpriteText(aniName);
				itemInfo.transform.localScale = Vector3.one;
				LanguageManager.Instance().SetSpriteTextWithStringId(itemInfo, equipInfo.strName);
				aniName = string.Format("itemNum{0}", (i + 1).ToString());
				itemInfo =  link.GetSpriteText(aniName);
				itemInfo.transform.localScale = Vector3.one;
				itemInfo.Text = "" + awardItem.awardNum;
			}
			else
			{
				string itemIcon = iteminfo.strIcon;
				//Set icon
                aniName = string.Format("equipRank{0}", (i + 1).ToString());
                spriteIcon = link.GetPackedSprite(aniName);
				spriteIcon.transform.localScale = Vector3.one;
				aniName = string.Format("itemIcon{0}", (i + 1).ToString());
				spriteIcon = link.GetPackedSprite(aniName);
				spriteIcon.transform.localScale = Vector3.one;

				spriteIcon.PlayAnim(0);
				spriteIcon.PauseAnim();
				spriteIcon.SetCurFrame(int.Parse(itemIcon)-1);
				
				//Set info
				aniName = string.Format("itemName{0}", (i + 1).ToString());
				itemInfo = link.GetSpriteText(aniName);
				itemInfo.transform.localScale = Vector3.one;
				LanguageManager.Instance().SetSpriteTextWithStringId(itemInfo, iteminfo.strName);
				aniName = string.Format("itemNum{0}", (i + 1).ToString());
				itemInfo =  link.GetSpriteText(aniName);
				itemInfo.transform.localScale = Vector3.one;
				itemInfo.Text = "" + awardItem.awardNum;
			} 
		}
		//end aword pop
		
		HitDestroyWhenAnimEnd dest = animPop.GetComponent<HitDestroyWhenAnimEnd>();
		// When the popup's animation ends, OnAwardClose runs, which hides the monster panel.
		HitDestroyWhenAnimEnd.AnimEndHitDelegate d = new HitDestroyWhenAnimEnd.AnimEndHitDelegate(OnAwardClose);
			
		dest.SetAnimEndHitDelegate(d);
	}
	
	void OnAwardClose()
	{
		SwitchState(ENFBState.ENState_MonsterLeft);
	}
	
	void OnFleeClose()
	{
		SwitchState(ENFBState.ENState_MonsterLeft);
	}
	
	public void RefreshCountDown()
	{
		if(countDownText)
		{
			countDownText.Text = Utility.IntToTime((int)prop.dwFBEndTimeStamp);
			if(prop.dwFBEndTimeStamp < NUM_JUMP_TIME && prop.dwFBEndTimeStamp > 0)
			{
				// Attaches the animation only once and removes it once the time leaves the range
				// from 1 to NUM_JUMP_TIME - 1.
				if(!AnimAttacher.Instance().HasAnim(countDownText.gameObject))
				{
					AnimAttacher.Instance().
						AttachAnim(countDownText.gameObject, Consts.AnimPrefabPath + Consts.Anim_33FBNumAni);		
				}
			}
			else
			{
				AnimAttacher.Instance().DetachAnim(countDownText.gameObject);	
			}
		}
	}

	public void RefreshPanelShowing()
	{
		if(historyText)
		{
			historyText.Text = "" + prop.dwFBBestKillCount;	
		}
	 	
	 	// A monster id of 0 means no fight, so the monster widgets are left untouched.
	 	if(prop == null || prop.dwFBMonsterId == 0) return;
	 	monsterConfig = ConfigInstance.Instance().GetFBMonsterById(prop.dwFBMonsterId);
			
		if(monsterConfig != null)
		{
			if(percentText)
			{
				percentText.Text = "" + prop.dwFBMonsterCurHP + "/" + monsterConfig.dwHP;
			}
			
			if(monsterGOSpriteLink)
			{
				Transform eliteAnimT = monsterGOSpriteLink.GetTransform("eliteAnim");
				// Unlike the Started branch, this sets the elite marker both ways, because the
				// monster may have changed since the panel was built.
				if(monsterConfig.byMonsterType != 0)
				{
					eliteAnimT.localScale = Vector3.one;
				}
				else
				{
					eliteAnimT.localScale = Vector3.zero;
				}
			}
			
			if(hpBar)
			{
				hpBar.transform.localScale = new Vector3(
					(float)prop.dwFBMonsterCurHP/(float)monsterConfig.dwHP,
					hpBar.transform.localScale.y, 1f);
			}
		}
	}
	
	public void Timeup()
	{
		// Only one time-up popup exists at a time, and later calls do nothing while it is shown.
		if(timeupObj != null)
			return;
			
		//Do timeup processing
		timeupObj = GameObject.Instantiate(
			Resources.Load(Consts.AnimPrefabPath + 
				Consts.Anim_34TimeUp)) as GameObject;
		
		timeupObj.transform.position = new Vector3(0f, 0f, -850f);
		
		SpriteLink link = timeupObj.GetComponent<SpriteLink>();
		SpriteText killMonsterNum = link.GetSpriteText("killMonsterNum");
		killMonsterNum.Text = "" + prop.dwFBKillCount;
		
		SpriteText goldNumText = link.GetSpriteText("goldGotText");
		// The gold and item result rows are hidden, and only the kill count is filled in.
		goldNumText.transform.localScale = Vector3.zero;
		
		SpriteText itemNumText = link.GetSpriteText("itemGotText");
		itemNumText.transform.localScale = Vector3.zero;
		
		SpriteText goldGotnumText = link.GetSpriteText("goldGotNum");
		goldGotnumText.transform.localScale = Vector3.zero;
		
		SpriteText itemGotnumText = link.GetSpriteText("itemGotNum");
		itemGotnumText.transform.localScale = Vector3.zero;
		
		UIButton leaveBtn = link.GetButton("leaveFBBtn");
		leaveBtn.scriptWithMethodToInvoke = this;
		leaveBtn.methodToInvoke = "OnClickTimeupLeaveBtn";
		
		UIButton continueBtn = link.GetButton("continueBtn");
		// Continuing is allowed only while the daily count has room, as with the start button.
		if(prop.dwFBDailyDoneCount >= prop.dwFBDailyMaxDoCount)
		{
			continueBtn.controlIsEnabled = false;	
		}
		else
		{
			continueBtn.controlIsEnabled = true;
			continueBtn.scriptWithMethodToInvoke = this;
			continueBtn.methodToInvoke = "OnClickTimeupContinueBtn";
		}
		
		// Returns to the start panel and drops all queued acks, with dealing cleared, so nothing
		// from the finished run gets animated.
		SwitchState(ENFBState.ENState_NotStart);
		dealing = false;
		tobeDealedPackets.Clear();
	}
	
	void OnClickTimeupLeaveBtn()
	{
		if(timeupObj) Destroy(timeupObj);
		// Passing null is enough here because OnClickClose doesn't use its sender.
		OnClickClose(null);
	}
	
	void OnClickTimeupContinueBtn()
	{
		// Only the popup goes away. The start panel that Timeup set up stays open.
		if(timeupObj) Destroy(timeupObj);
	}
	
	private void GetRandomMonsterNameIndex()
	{
		// A random index is the fallback. A saved file for this role replaces it.
		int index = ConfigInstance.Instance().GetRandomInstanceMonsterNameIndex();
		string name = Utility.GetDataPath() + Hero.Instance().m_Info.dwRoleId
			 + "/" + MONSTER_NAME_SAVE_FILE;
		if(File.Exists(name))
		{
			//read from the file
		    FileInfo fi = null;
		    StreamReader sr = null;

			string desc = string.Empty;
			// Read the information
			fi = new FileInfo(name);
		    if (fi != null && fi.Exists)
				sr = fi.OpenText();

			if (sr != null)
			{
					//Read the description
				desc = sr.ReadToEnd();
				
				// The file has to hold only a whole number, as GenerateNewMonsterNameIndex writes
				// it.
				index = int.Parse(desc);
				
				//File end
				sr.Close();
			}
		}
		savedMonsterIndex = index;
		monsterNameConfig = ConfigInstance.Instance().GetInstanceMonsterNameTemplateByIndex(savedMonsterIndex);
	}
	
	private void GenerateNewMonsterNameIndex()
	{
		int index = ConfigInstance.Instance().GetRandomInstanceMonsterNameIndex();
		string dir = Utility.GetDataPath() + Hero.Instance().m_Info.dwRoleId;
		// The per-role folder is created on demand. File.CreateText then replaces any earlier
		// saved index.
		if(!Directory.Exists(dir))
			Directory.CreateDirectory(dir);
		string name = Utility.GetDataPath() + Hero.Instance().m_Info.dwRoleId
			 + "/" + MONSTER_NAME_SAVE_FILE;
		StreamWriter sw = File.CreateText(name);
		sw.Write("" + index);
		sw.Close();

		savedMonsterIndex = index;
		monsterNameConfig = ConfigInstance.Instance().GetInstanceMonsterNameTemplateByIndex(savedMonsterIndex);
	}
	
	void Update()
	{
		m_Elapse += Time.deltaTime;
		// Subtracting instead of resetting keeps the leftover time. Frames of 0.3 s reach 0.6,
		// fire once, and keep 0.1 for the next check.
		if(m_Elapse >= CHECK_TIME)
		{
			m_Elapse -= CHECK_TIME;
			if(!dealing)
			{
				if(tobeDealedPackets.Count > 0)
				{
					FetchPacketToDeal();
				}
			}
		}
	}
}
