/*
 * Runs a guild-war battle panel. It keeps the player's war state from server replies, plays the
 * player's own duels one at a time, and feeds two scrolling logs: one for guild-wide events and
 * one for the player's own fights. Each public OnRecv method rewrites the state fields, and
 * ShowWithNowState redraws the buttons and HP bars from them. Fight actions run at once through
 * DealPacket or wait in fightActions while isDealing is set. For the player's own attacks,
 * isDealing is cleared in OnBattleAnimEnd. Both logs print entries in arrival order once the
 * needed names have been fetched. Update ticks the countdowns, runs queued actions and polls for
 * guild log records.
 */
using UnityEngine;
using System.Collections;

public class GuildWarContainer : IContainer
{
    #region member variables

    /// <summary>
    /// Minimum display time per guild log line, handed to guildLogController.Init. Both controllers
    /// are driven with Time.deltaTime in Update.
    /// </summary>
    const float GUILD_LOG_MIN_TIME = 2.0f;
    const float SELF_LOG_MIN_TIME = 0.5f;
    /// <summary>
    /// Seconds between countdown ticks in Update. Each tick takes one off LeftTime and, while the
    /// player is dead, one off ReviveLeftTime.
    /// </summary>
    const int CHECK_TIME = 1;
    /// <summary>
    /// Seconds between guild log requests sent from Update.
    /// </summary>
    const int BATTLE_LOG_REQ_CHECK_TIME = 5;

    /// <summary>
    /// Set in Awake. Instance returns it and stays null until some container has woken.
    /// </summary>
    private static IContainer instance;
    private SpriteLink spriteLink;
    private UIButton startBtn;
    private UIButton encourageBtn;
    private SpriteText leftTimeText;
    private SpriteText reviveLeftTimeText;

    private bool isOpen;
    private bool isWarrior;
    /// <summary>
    /// myHPMax and myHP come from the state and register replies, and DealPacket also updates myHP.
    /// An HP of zero is the dead state that the revive countdown, the revive button and the extra
    /// state requests all test.
    /// </summary>
    private uint myHPMax;
    private uint myHP;
    private uint guildCredit;
    private uint rate;
    private uint otherHPMax;
    private uint otherHP;
    private uint reviveLeftTime;

    /// <summary>
    /// Every write refreshes the revive countdown label. The zero check below decides whether a
    /// fresh state request is sent.
    /// </summary>
    private uint ReviveLeftTime
    {
        get { return reviveLeftTime; }
        set {
            uint lastTime = reviveLeftTime;
            reviveLeftTime = value; 
            if (null != reviveLeftTimeText)
            {
                reviveLeftTimeText.Text = Utility.IntToTime((int)reviveLeftTime);
            }
            // A request goes out only on the step from nonzero to zero while dead. For example,
            // Update lowers 1 to 0 with myHP 0 and one request is sent so the server can confirm
            // revival. Writing 0 over 0 sends nothing.
            if (lastTime > 0 && reviveLeftTime == 0 && myHP == 0)
                SendStateReq();
        }
    }
    private uint leftTime;
    /// <summary>
    /// The battle countdown works like ReviveLeftTime. Reaching zero from a positive value asks for
    /// state, which lets the server report the war opening or closing.
    /// </summary>
    private uint LeftTime
    {
        get { return leftTime; }
        set {
            uint lastTime = leftTime;
            leftTime = value;
            if (null != leftTimeText)
            {
                leftTimeText.Text = Utility.IntToTime((int)leftTime);
            }
            if (lastTime > 0 && leftTime == 0)
                SendStateReq();
        }
    }

    /// <summary>
    /// The guild log rotates two labels and the self log uses one. Both hold content pushed by the
    /// two log-building methods.
    /// </summary>
    private LogController guildLogController = new LogController();
    private LogController selfLogController = new LogController();
    private GameObject helpObj;
    /// <summary>
    /// True while the player's own duel animation plays. While it is true, new fight actions are
    /// queued instead of shown. It is cleared by OnBattleAnimEnd, by an action where the player is
    /// attacked, and by HideContent.
    /// </summary>
    private bool isDealing;
    /// <summary>
    /// FIFO of fight action packets waiting for the current duel animation to end. Update takes
    /// from the front.
    /// </summary>
    private ArrayList fightActions = new ArrayList();
    private GameObject swordAnimGO;
    private GameObject winObj;
    /// <summary>
    /// Result of the player's latest own attack. OnBattleAnimEnd reads it to choose the win or lose
    /// prefab.
    /// </summary>
    private bool isWin;

    /// <summary>
    /// One line of the self log. The hasGotOtherRoleName field works as a ready flag: the entry
    /// prints only once it is true. For the player's own attacks it is set after the animation, and
    /// for attacks on the player when the attacker's name arrives.
    /// </summary>
    public class SelfFightLogInfo
    {
        public bool isSelfFight;
        public bool isWin;
        public uint selfLoseHP;
        public uint otherLoseHP;
        public uint otherRoleId = Consts.INVALID_ROLEID;
        public string otherRoleName = string.Empty;
        public uint honorGot;
        public bool hasGotOtherRoleName;
    }
    /// <summary>
    /// Entry of the duel now animating. OnBattleAnimEnd marks it ready.
    /// </summary>
    SelfFightLogInfo nowSelfLog;
    /// <summary>
    /// Self log entries in action order, waiting for DriveSelfLog to print them.
    /// </summary>
    private ArrayList allSelfFightLogs = new ArrayList();

    #endregion

    #region MonoBehaviour functions

    public GuildWarContainer() { }

    void Awake()
    {
        // Registers this component as the shared instance returned by Instance().
        instance = this;
    }

    public static IContainer Instance()
    {
        return null == instance ? null : instance;
    }

	// Use this for initialization
	void Start () {
        // Everything below uses spriteLink. The callbacks check it for null, so replies that come
        // in before Start are ignored.
        spriteLink = gameObject.GetComponent<SpriteLink>() as SpriteLink;

        // log 等级
        // 公会
        SpriteText log = null;
        // The two guild labels are blanked and rotated by guildLogController. The single self
        // label goes to selfLogController.
        ArrayList logList = new ArrayList();
        log = spriteLink.GetSpriteText("log1");
        log.Text = string.Empty;
        logList.Add(log);
        log = spriteLink.GetSpriteText("log2");
        log.Text = string.Empty;
        logList.Add(log);
        guildLogController.Init(logList, GUILD_LOG_MIN_TIME);
        // 个人
        ArrayList selfLogList = new ArrayList();
        log = spriteLink.GetSpriteText("selfFightLog");
        log.Text = string.Empty;
        selfLogList.Add(log);
        selfLogController.Init(selfLogList, SELF_LOG_MIN_TIME);

        // 设置自己的信息
        SpriteText selfInfoText = null;
        selfInfoText = spriteLink.GetSpriteText("selfName");
        LanguageManager.Instance().SetSpriteText(selfInfoText, Hero.Instance().Name);
        selfInfoText = spriteLink.GetSpriteText("selfLevel");
        selfInfoText.Text = string.Empty + Hero.Instance().Level;
        GuildBaseInfoRecvDelegate del = OnRecvSelfGuildInfo;
        // The guild name is filled in later by OnRecvSelfGuildInfo, which may run once the manager
        // has the data.
        GuildBaseInfoMgr.Instance().GetGuildBaseInfo(Hero.Instance().GuildId, Hero.Instance().RoleId,del);
        leftTimeText = spriteLink.GetSpriteText("leftTime");
        reviveLeftTimeText = spriteLink.GetSpriteText("reviveLeftTime");
        
        PackedSprite selfHeadIcon = spriteLink.GetPackedSprite("selfHeadIcon");
        selfHeadIcon.PlayAnim(0);
        selfHeadIcon.PauseAnim();
        // Shows an avatar frame picked from gender and race. The sprite is passed along below so
        // OnHeadIconLoaded can swap in the loaded head image.
        selfHeadIcon.SetCurFrame(Consts.GetRoleAvatar(Hero.Instance().m_Info.byGender, Hero.Instance().m_Info.byRace));
        MaterialLoadedDelegate headDel = OnHeadIconLoaded;
        ImageManager.Instance().GetMaterial(Utility.BytesToString(Hero.Instance().Image), headDel, selfHeadIcon);

        // 按钮 （开始战斗、鼓舞士气、退出）
        startBtn = spriteLink.GetButton("startBtn");
        // Start and encourage stay disabled until the first state reply reaches ShowWithNowState
        // and decides which one applies.
        startBtn.controlIsEnabled = false;
        encourageBtn = spriteLink.GetButton("encourageBtn");
        encourageBtn.controlIsEnabled = false;
        UIButton helpBtn = spriteLink.GetButton("helpBtn");
        // The button calls by method name string, so renaming OnClickHelp would silently break the
        // button. The same holds for the names set on startBtn and encourageBtn later.
        helpBtn.scriptWithMethodToInvoke = this;
        helpBtn.methodToInvoke = "OnClickHelp";

        // First state request. The reply goes to OnRecvFightBattleStateAck, which shows the
        // correct buttons.
        SendStateReq();
	}
    
    #endregion

    public void OnClickHelp()
    {
        // Only one help panel exists at a time. After the panel is destroyed, Unity's null
        // comparison on helpObj lets a new one open.
        if (null != helpObj)
            return;
        if (null == helpObj)
        {
            helpObj = Instantiate(UnityEngine.Resources.Load(Consts.ResPrefabPath + Consts.Res_53TextHelp)) as GameObject;
        }
        SpriteLink helpLink = helpObj.GetComponent<SpriteLink>();
        SpriteText helpInfo = helpLink.GetSpriteText("intro");
        LanguageManager.Instance().SetSpriteTextWithStringId(helpInfo, "static.epicWar.helpInfo");
    }

    private void OnRecvSelfGuildInfo(SGuildDisplayInfo info, object obj)
    {
        // Ignores a guild-info reply that arrives before Start has set spriteLink.
        if (null == spriteLink)
            return;
        SpriteText selfInfoText = spriteLink.GetSpriteText("selfGuildName");
        LanguageManager.Instance().SetSpriteText(selfInfoText, Utility.BytesToString(info.szName));
    }

    public void OnRecvFightBattleStateAck(GC_GUILD_FIGHT_BATTLE_STATE_ACK Data)
    {
        // LeftTime and ReviveLeftTime are written through their properties, so labels refresh and
        // a drop to zero can trigger another request. ReviveLeftTime is set after myHP, so its
        // dead check sees the new HP.
        isOpen = Data.byIsOpen == 0 ? false : true;
        LeftTime = Data.dwLeftTime;
        isWarrior = Data.byIsWarrior == 0 ? false : true;
        myHPMax = Data.dwHPMax;
        myHP = Data.dwHP;
        guildCredit = Data.dwGuildCredit;
        rate = Data.dwRate;
        ReviveLeftTime = Data.dwReviveLeftTime;

        // Redraws every state-dependent control from the fields just set.
        ShowWithNowState();
    }

    public void OnRecvFightBattleRegisterAck(GC_GUILD_FIGHT_BATTLE_REGISTER_ACK Data)
    {
        // Registering makes the player a warrior at full HP. isOpen is left as it was, so the
        // panel switches to the alive-warrior layout with the encourage button.
        isWarrior = true;
        myHPMax = Data.dwHP;
        myHP = Data.dwHP;
        guildCredit = Data.dwGuildCredit;
        ShowWithNowState();
    }

    public void OnRecvFightBattleAddBuffAck(GC_GUILD_FIGHT_BATTLE_ADD_BUFF_ACK Data)
    {}

    public void OnRecvFightBattleAction(GC_GUILD_FIGHT_BATTLE_ACTION Data)
    {
        // An action runs immediately only if no duel is animating and nothing is queued. Otherwise
        // it goes to the back of the queue so actions keep their order.
        if (!isDealing && fightActions.Count == 0)
            DealPacket(Data);
        else
            fightActions.Add(Data);
    }

    private void DealPacket(GC_GUILD_FIGHT_BATTLE_ACTION Data)
    {
        // If the panel or its battle area is inactive, the method returns without touching any
        // state.
        if (!gameObject.active)
            return;
        if (null == spriteLink)
            return;
        Transform epicWar = spriteLink.GetTransform("epicWar");
        if (!epicWar.gameObject.active)
            return;
        // 进入战斗动画 -> 战斗动画内容（从战报队列中获取） -> 战斗结果文字显示（剩余时间归零）
        Transform noOpponent = spriteLink.GetTransform("noOpponent");
        // Hides any leftover no-opponent label before the new action is shown.
        noOpponent.localScale = Vector3.zero;

        // An invalid winner id means no opponent was found. The opponent panel is hidden, the
        // no-opponent tweens play, and no log entry is made.
        if (Data.dwWinnerId == Consts.INVALID_ROLEID)
        {
            // 显示无人应战
            // otherPlayer 隐藏
            Transform otherPlayer = spriteLink.GetTransform("otherPlayer");
            otherPlayer.localScale = Vector3.zero;

            iTweenEvent iTEvent = iTweenEvent.GetEvent(noOpponent.gameObject, "noOpponent");
            // The event's Values persist between plays, so the completion callback is added only
            // the first time.
            if (!iTEvent.Values.ContainsKey("oncomplete"))
            {
                iTEvent.Values.Add("oncomplete", "OnShowNoOpponentAnimEnd");
                iTEvent.Values.Add("oncompletetarget", gameObject);
            }

            iTweenEvent[] iTEvents = noOpponent.gameObject.GetComponents<iTweenEvent>();
            for (int i = 0; i < iTEvents.Length; ++i)
                iTEvents[i].Play();
            return;
        }

        SelfFightLogInfo selfFightLog = new SelfFightLogInfo();
        // Honor is shown as zero once today's glory has reached the cap, which is higher for the
        // crete owner. For example, cap 100, dwDailyGlory 100 and dwGloryGot 5 log 0 honor.
        int maxHonorPerDay = ConfigInstance.Instance().GetConsts.DailyMaxHonor;
        if (Hero.Instance().isCreteOwner)
            maxHonorPerDay = ConfigInstance.Instance().GetConsts.DailyMaxHonorCreteOwner;
        selfFightLog.honorGot = Data.stFightProcedure.dwGloryGot;
        if (Hero.Instance().m_Prop.dwDailyGlory >= maxHonorPerDay)
            selfFightLog.honorGot = 0;
        if (Data.dwAttackerId == Hero.Instance().RoleId)
        {
            // The player attacked. Later actions queue until OnBattleAnimEnd clears this flag.
            isDealing = true;
            isWin = (Data.dwWinnerId == Hero.Instance().RoleId) ? true : false;
            myHP = Data.dwAttackerHP;

            selfFightLog.isSelfFight = true;
            selfFightLog.isWin = isWin;
            selfFightLog.otherRoleId = Data.dwAttackeeId;
            selfFightLog.hasGotOtherRoleName = false;
            selfFightLog.selfLoseHP = Data.dwAttackerDamage;
            selfFightLog.otherLoseHP = Data.dwAttackeeDamage;

            Transform otherPlayer = spriteLink.GetTransform("otherPlayer");
            otherPlayer.localScale = Vector3.one;
            PlayerBaseInfoRecvDelegate del = OnRecvOtherPlayerInfo;
            // Passing the entry as the user object lets OnRecvOtherPlayerInfo fill in the
            // opponent's name on that exact entry.
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.dwAttackeeId, del, selfFightLog);
            GuildBaseInfoRecvDelegate guildDel = OnRecvOtherPlayerGuildInfo;
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(Data.dwAttackeeGuildId, Data.dwAttackeeId, guildDel);
            
            // Opponent HP shown before the animation, rebuilt from the values after the fight. For
            // example, dwAttackeeHP 300, dwAttackeeDamage 200 and dwAttackeeHemophegia 50 show 450
            // now, and OnBattleAnimEnd later shows 300.
            uint nowSeled = Data.dwAttackeeHP + Data.dwAttackeeDamage - Data.dwAttackeeHemophegia;
            otherHP = Data.dwAttackeeHP;
            otherHPMax = Data.dwAttackeeHPMax;
            SpriteText otherHPText = spriteLink.GetSpriteText("otherHP");
            otherHPText.Text = string.Empty + nowSeled + "/" + otherHPMax;
            PackedSprite otherHPBar = spriteLink.GetPackedSprite("otherHPBar");
            float otherPercent = 0f;
            // A zero maximum leaves the bar empty instead of dividing by zero.
            if (otherHPMax != 0)
            {
                otherPercent = (float)(nowSeled) / (float)otherHPMax;
            }
            otherHPBar.transform.localScale = new Vector3(otherPercent, otherHPBar.transform.localScale.y, otherHPBar.transform.localScale.z);
        }
        else
        {
            // Another player attacked the hero. No animation plays, so isDealing is cleared below
            // and the next queued action can run on the next frame.
            myHP = Data.dwAttackeeHP;

            selfFightLog.isSelfFight = false;
            selfFightLog.isWin = (Data.dwWinnerId == Hero.Instance().RoleId) ? true : false;
            selfFightLog.otherRoleId = Data.dwAttackerId;
            selfFightLog.hasGotOtherRoleName = false;
            selfFightLog.selfLoseHP = Data.dwAttackeeDamage;
            selfFightLog.otherLoseHP = Data.dwAttackerDamage;

            PlayerBaseInfoRecvDelegate del = OnRecvOtherPlayerInfo;
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.dwAttackerId, del, selfFightLog);
            otherHP = Data.dwAttackerHP;
            otherHPMax = Data.dwAttackerHPMax;
            
            isDealing = false;

            // When the hero is knocked to zero HP, a state request brings the dead layout and
            // revive countdown.
            if (myHP == 0)
                SendStateReq();
        }
        // The entry is stored in action order. Its name and ready flag are filled in by the
        // callbacks, at once when the name is cached, so the log is driven again here.
        allSelfFightLogs.Add(selfFightLog);
        DriveSelfLog();
    }

    private void OnShowNoOpponentAnimEnd()
    {
        // Called by name from the no-opponent tween when it completes. Collapses the label again.
        Transform noOpponent = spriteLink.GetTransform("noOpponent");
        noOpponent.localScale = Vector3.zero;
    }

    private void OnRecvOtherPlayerInfo(SPlayerBaseInfo info, object obj)
    {
        if (null == spriteLink)
            return;
        // A null user object means there is no log entry to fill, so the reply is ignored.
        if (null == obj)
            return;

        SelfFightLogInfo fightLog = obj as SelfFightLogInfo;
        // For the player's own duel, this fills the opponent panel, spawns the sword animation and
        // hooks its end to OnBattleAnimEnd. It also stores the entry in nowSelfLog so it can be
        // finished there.
        if (fightLog.isSelfFight)
        {
            // Only a duel's entry waits for OnBattleAnimEnd; a name that arrives for an attack
            // on the player during the animation leaves it alone.
            nowSelfLog = fightLog;
            Transform epicWar = spriteLink.GetTransform("epicWar");

            SpriteText otherNameText = spriteLink.GetSpriteText("otherName");
            LanguageManager.Instance().SetSpriteText(otherNameText, Utility.BytesToString(info.stInfo.szName));
            otherNameText = spriteLink.GetSpriteText("otherLevel");
            otherNameText.Text = string.Empty + info.stInfo.wLevel;
            
            PackedSprite otherHeadIcon = spriteLink.GetPackedSprite("otherHeadIcon");
            otherHeadIcon.PlayAnim(0);
            otherHeadIcon.PauseAnim();
            otherHeadIcon.SetCurFrame(Consts.GetRoleAvatar(info.stInfo.byGender, info.stInfo.byRace));
            MaterialLoadedDelegate del = OnOtherPlayerHeadLoaded;
            ImageManager.Instance().GetMaterial(Utility.BytesToString(info.stInfo.szImage), del, otherHeadIcon);

            // 战斗相应的预设
            swordAnimGO = Instantiate(UnityEngine.Resources.Load(Consts.EffectPrefabPath + Consts.Effect_38SwordAni)) as GameObject;
            // The animation is parented to the battle area so it appears in front of the panel and
            // is removed with it.
            swordAnimGO.transform.parent = epicWar;
            swordAnimGO.transform.localPosition = new Vector3(0, 0, -10);
            SpriteLink anim = swordAnimGO.GetComponent<SpriteLink>();
            PackedSprite selfAvatar = anim.GetPackedSprite("selfAvatar");
            selfAvatar.PlayAnim(0);
            selfAvatar.PauseAnim();
            selfAvatar.SetCurFrame(Consts.GetRoleAvatar(Hero.Instance().m_Info.byGender, Hero.Instance().m_Info.byRace));

            PackedSprite otherAvatar = anim.GetPackedSprite("otherAvatar");
            otherAvatar.PlayAnim(0);
            otherAvatar.PauseAnim();
            otherAvatar.SetCurFrame(Consts.GetRoleAvatar(info.stInfo.byGender, info.stInfo.byRace));

            iTweenEvent animEvent = iTweenEvent.GetEventInChildren(swordAnimGO, "animEnd");
            // When the animation's animEnd event completes, OnBattleAnimEnd is called by name on
            // this object.
            animEvent.Values.Add("oncomplete", "OnBattleAnimEnd");
            animEvent.Values.Add("oncompletetarget", gameObject);

            // The entry keeps its name but stays not ready, so the self log does not print the
            // result before the animation shows it.
            fightLog.hasGotOtherRoleName = false;
            fightLog.otherRoleName = Utility.BytesToString(info.stInfo.szName);
        }
        else
        {
            // The player was attacked. The self HP bar updates now, and the entry becomes ready so
            // it can print at once.
            SpriteText selfHPText = spriteLink.GetSpriteText("selfHP");
            selfHPText.Text = string.Empty + myHP + "/" + myHPMax;
            PackedSprite selfHPBar = spriteLink.GetPackedSprite("selfHPBar");
            float selfPercent = 0f;
            if (myHPMax != 0)
            {
                selfPercent = (float)(myHP) / (float)myHPMax;
            }
            selfHPBar.transform.localScale = new Vector3(selfPercent, selfHPBar.transform.localScale.y, selfHPBar.transform.localScale.z);
            fightLog.hasGotOtherRoleName = true;
            fightLog.otherRoleName = Utility.BytesToString(info.stInfo.szName);
        }
        // Tries to print any entries that have become ready.
        DriveSelfLog();
    }

    /// <summary>
    /// 更新自己的日志
    /// </summary>
    private void DriveSelfLog()
    {
        // Keeps only the newest ten entries, then prints ready entries from the front and stops at
        // the first one still waiting. With thirteen entries, the oldest three are dropped before
        // printing.
        string content = string.Empty;

        // 只处理最接近当前的10条记录
        if (allSelfFightLogs.Count >= 10)
            allSelfFightLogs.RemoveRange(0, allSelfFightLogs.Count - 10);

        int i = 0;
        // Example: entries ready, ready, waiting, ready push two lines and remove two. The fourth
        // waits behind the third so lines keep action order.
        for (i = 0; i < allSelfFightLogs.Count; i++)
        {
            SelfFightLogInfo log = allSelfFightLogs[i] as SelfFightLogInfo;

            if (log.hasGotOtherRoleName)
            {
                content = string.Empty;
                // Texts for the player's own attacks take four arguments, ending with honor. Texts
                // for attacks on the player take three.
                if (log.isSelfFight)
                {
                    if (log.isWin)
                    {
                        object[] args = new object[4] { log.otherRoleName, log.selfLoseHP, log.otherLoseHP, log.honorGot };
                        content = LanguageManager.Instance().GetTextByIdWithArgs("log.epicWar.selfAttackSelfWin", args);
                    }
                    else
                    {
                        object[] args = new object[4] { log.otherRoleName, log.selfLoseHP, log.otherLoseHP, log.honorGot };
                        content = LanguageManager.Instance().GetTextByIdWithArgs("log.epicWar.selfAttackSelfLose", args);
                    }
                }
                else
                {
                    if (log.isWin)
                    {
                        object[] args = new object[3] { log.otherRoleName, log.selfLoseHP, log.otherLoseHP };
                        content = LanguageManager.Instance().GetTextByIdWithArgs("log.epicWar.otherAttackedSelfWin", args);
                    }
                    else
                    {
                        object[] args = new object[3] { log.otherRoleName, log.selfLoseHP, log.otherLoseHP };
                        content = LanguageManager.Instance().GetTextByIdWithArgs("log.epicWar.otherAttackedSelfLose", args);
                    }
                }
                // Each ready entry becomes one line, passed to the controller, which shows lines
                // for at least SELF_LOG_MIN_TIME.
                selfLogController.PushContent(content);
            }
            else
                break;
        }
        // Removes only the printed prefix. The entry that stopped the loop and everything after it
        // stay for a later call.
        if (i > 0)
            allSelfFightLogs.RemoveRange(0, i);
    }

    private void OnOtherPlayerHeadLoaded(Material material, object obj)
    {
        // The user object is the sprite given to GetMaterial. The full texture is mapped onto it
        // once loaded.
        if (obj == null)
            return;
        PackedSprite ps = obj as PackedSprite;
        if (null != ps)
        {
            ps.SetMaterial(material);
            ps.SetUVs(new Rect(0, 0, 1, 1));
        }
    }

    private void OnRecvOtherPlayerGuildInfo(SGuildDisplayInfo info, object obj)
    {
        // Ignores a reply that arrives before Start has set spriteLink.
        if (null == spriteLink)
            return;
        SpriteText selfInfoText = spriteLink.GetSpriteText("otherGuildName");
        LanguageManager.Instance().SetSpriteText(selfInfoText, Utility.BytesToString(info.szName));
    }

    private void OnBattleAnimEnd()
    {
        // 战斗动画
        if (swordAnimGO)
            Destroy(swordAnimGO);
        // 结果动画
        if (isWin)
            winObj = Instantiate(UnityEngine.Resources.Load(Consts.AnimPrefabPath + Consts.Anim_25Win)) as GameObject;
        else
            winObj = Instantiate(UnityEngine.Resources.Load(Consts.AnimPrefabPath + Consts.Anim_24Lose)) as GameObject;
        if (winObj)
        {
            // The result prefab is parented to the battle area and placed closer than the sword
            // animation was.
            Transform epicWar = spriteLink.GetTransform("epicWar");
            winObj.transform.parent = epicWar;
            winObj.transform.localPosition = new Vector3(0, 0, -30);
        }

        if (null != spriteLink)
        {
            // Both HP bars now show the values stored by DealPacket. The opponent's bar drops from
            // its pre-fight figure to its current HP.
            SpriteText selfHPText = spriteLink.GetSpriteText("selfHP");
            selfHPText.Text = string.Empty + myHP + "/" + myHPMax;
            PackedSprite selfHPBar = spriteLink.GetPackedSprite("selfHPBar");
            float selfPercent = 0f;
            if (myHPMax != 0)
            {
                selfPercent = (float)(myHP) / (float)myHPMax;
            }
            selfHPBar.transform.localScale = new Vector3(selfPercent, selfHPBar.transform.localScale.y, selfHPBar.transform.localScale.z);

            SpriteText otherHPText = spriteLink.GetSpriteText("otherHP");
            otherHPText.Text = string.Empty + otherHP + "/" + otherHPMax;
            PackedSprite otherHPBar = spriteLink.GetPackedSprite("otherHPBar");
            float otherPercent = 0f;
            if (otherHPMax != 0)
            {
                otherPercent = (float)(otherHP) / (float)otherHPMax;
            }
            otherHPBar.transform.localScale = new Vector3(otherPercent, otherHPBar.transform.localScale.y, otherHPBar.transform.localScale.z);
        }
        // Lets Update start the next queued action, then asks for state if this duel left the hero
        // at zero HP.
        isDealing = false;
        if (myHP == 0)
            SendStateReq();
        // 写入日志
        if (null != nowSelfLog)
            nowSelfLog.hasGotOtherRoleName = true;
        DriveSelfLog();
    }

    private void ShowWithNowState()
    {
        // Every optional control is hidden first. Each branch below then shows only what the
        // current state needs.
        if (null == spriteLink)
            return;
        if (null != reviveLeftTimeText)
        {
            reviveLeftTimeText.transform.localScale = Vector3.zero;
        }
        if (null != encourageBtn)
        {
            encourageBtn.transform.localScale = Vector3.zero;
        }
        if (null != startBtn)
        {
            startBtn.transform.localScale = Vector3.zero;
        }
        Transform dead = spriteLink.GetTransform("dead");
        dead.transform.localScale = Vector3.zero;
        Transform otherPlayer = spriteLink.GetTransform("otherPlayer");
        otherPlayer.localScale = Vector3.zero;

        SpriteText selfHPText = spriteLink.GetSpriteText("selfHP");
        selfHPText.Text = string.Empty + myHP + "/" + myHPMax;
        PackedSprite selfHPBar = spriteLink.GetPackedSprite("selfHPBar");
        float selfPercent = 0f;
        if (myHPMax != 0)
        {
            selfPercent = (float)(myHP) / (float)myHPMax;
        }
        selfHPBar.transform.localScale = new Vector3(selfPercent, selfHPBar.transform.localScale.y, selfHPBar.transform.localScale.z);

        SpriteText nowState = spriteLink.GetSpriteText("nowState");
        SpriteText startBtnText = spriteLink.GetSpriteText("startBtnText");
        // Closed war: the start button is shown but disabled. Open war and not registered: start
        // is enabled. Registered and dead: the revive timer, the dead mark and start-again are
        // shown. Registered and alive: the encourage button is enabled.
        if (isOpen)
        {
            // 显示剩余xx分钟战斗结束
            LanguageManager.Instance().SetSpriteTextWithStringId(nowState, "static.epicWar.battleEndTime");
            if (isWarrior)
            {
                if (myHP == 0)
                {
                    if (null != reviveLeftTimeText)
                    {
                        reviveLeftTimeText.transform.localScale = Vector3.one;
                    }
                    // 开始战斗更换
                    startBtn.transform.localScale = Vector3.one;
                    LanguageManager.Instance().SetSpriteTextWithStringId(startBtnText, "static.epicWar.startAgain");
                    // Start-again is enabled only when the revive countdown has reached zero. The
                    // ReviveLeftTime setter sends a state request at that moment, so this branch
                    // runs again and enables the button.
                    if (ReviveLeftTime == 0)
                    {
                        startBtn.controlIsEnabled = true;
                        startBtn.scriptWithMethodToInvoke = this;
                        startBtn.methodToInvoke = "OnClickStartBattle";
                    }
                    else
                    {
                        startBtn.controlIsEnabled = false;
                    }
                    dead.transform.localScale = Vector3.one;
                }
                else
                {
                    
                    encourageBtn.transform.localScale = Vector3.one;
                    encourageBtn.controlIsEnabled = true;
                    encourageBtn.scriptWithMethodToInvoke = this;
                    encourageBtn.methodToInvoke = "OnClickEncourage";
                }
                
            }
            else
            {
                // 开始战斗
                startBtn.transform.localScale = Vector3.one;
                LanguageManager.Instance().SetSpriteTextWithStringId(startBtnText, "static.epicWar.start");
                startBtn.controlIsEnabled = true;
                startBtn.scriptWithMethodToInvoke = this;
                startBtn.methodToInvoke = "OnClickStartBattle";
            }
        }
        else
        {
            // 显示明天xx点开始战斗
            LanguageManager.Instance().SetSpriteTextWithStringId(nowState, "static.epicWar.battleStartTime");
            startBtn.transform.localScale = Vector3.one;
            startBtn.controlIsEnabled = false;
        }
    }

    private void OnHeadIconLoaded(Material material, object obj)
    {
        // Same handling as OnOtherPlayerHeadLoaded, used for the player's own head icon set up in
        // Start.
        if (obj == null)
            return;
        PackedSprite ps = obj as PackedSprite;
        if (null != ps)
        {
            ps.SetMaterial(material);
            ps.SetUVs(new Rect(0, 0, 1, 1));
        }
    }

    private void OnClickStartBattle()
    {
        // Invoked by name from startBtn. The server's reply comes back through
        // OnRecvFightBattleRegisterAck.
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGGuildFightBattleRegisterReq(), builder.GetPacket());
    }

    private void OnClickEncourage()
    {
        // Invoked by name from encourageBtn. Its reply handler, OnRecvFightBattleAddBuffAck, does
        // nothing.
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGGuildFightBattleAddBuffReq(), builder.GetPacket());
    }

    /// <summary>
    /// Time accumulators for Update: one for the per-second countdown tick and one for the guild
    /// log poll.
    /// </summary>
    float m_Elapse = 0;
    float m_BattleLogReqElapse = 0;
    private void SendStateReq()
    {
        PacketBuilder builder = new PacketBuilder();
        // The reply goes to OnRecvFightBattleStateAck, which overwrites the state fields and
        // redraws the panel.
        GMNetManager.Instance().SendData(builder.CGGuildFightBattleStateReq(), builder.GetPacket());
    }

    public override void ShowContent()
    {
        base.ShowContent();
    }

    public override void HideContent()
    {
        // Removes animations, queued actions and pending log entries, and clears isDealing. A
        // later reopen then does not wait on an animation that no longer exists.
        if (swordAnimGO)
            Destroy(swordAnimGO);
        if (winObj)
            Destroy(winObj);
        fightActions.Clear();
        isDealing = false;
        allSelfFightLogs.Clear();
        
        logPackets.Clear();
        base.HideContent();
    }

    /////////////////////////////////////////////////////////
    public class MyGuildBattleLogInfo 
    {
        /// <summary>
        /// Raw guild log record from the server.
        /// </summary>
        public SGuildFightBattleLog log;
        /// <summary>
        /// Guild id of the role in a type 4 record, taken from that player's info reply.
        /// </summary>
        public uint roleGuildId;
        /// <summary>
        /// Maps role id to fetched name. A record prints once every role it mentions is present
        /// here.
        /// </summary>
        public Hashtable gotName = new Hashtable();
    }

    /// <summary>
    /// Guild log records in arrival order, waiting for their names.
    /// </summary>
    ArrayList logPackets = new ArrayList();
    public void OnRecvFightBattleLogAck(GC_GUILD_FIGHT_BATTLE_LOG_ACK Data)
    {
        for (int i = 0;i < Data.dwCount;i++)
        {
            MyGuildBattleLogInfo log = new MyGuildBattleLogInfo();
            log.log = Data.stLogs[i];
            // Each record is added before its name request. A reply that arrives during the
            // request can therefore already find it.
            logPackets.Add(log);
            PlayerBaseInfoRecvDelegate del = null;
            // Types 1, 2 and 4 fetch one role. Type 3 fetches both killer and victim. Other types
            // request nothing and are removed without output when the print loop reaches them.
            switch (log.log.byType)
            {
                case 1:
                    {
                        del = OnRecvLogRoleInfo;
                        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(log.log.dwRoleId, del);
                    }
                    break;
                case 2:
                    {
                        del = OnRecvLogRoleInfo;
                        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(log.log.dwRoleId, del);
                    }
                    break;
                case 3:
                    {
                        del = OnRecvLogRoleInfo;
                        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(log.log.dwKiller, del);
                        del = OnRecvLogRoleInfo;
                        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(log.log.dwVictorm, del);
                    }
                    break;
                case 4:
                    {
                        del = OnRecvLogRoleInfo;
                        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(log.log.dwRoleId, del);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    // 先确认收到玩家信息，然后获取公会信息，最后显示log
    // 查看是否所有人的信息都获取的完整，并building log
    private void OnRecvLogRoleInfo(SPlayerBaseInfo info, object obj)
    {
        // First pass: the fetched name is stored in every pending record that mentions this role,
        // since the request carries no user object.
        foreach (MyGuildBattleLogInfo log in logPackets)
        {
            switch (log.log.byType)
            {
                case 1:
                    if (log.log.dwRoleId == info.stInfo.dwRoleId)
                        log.gotName[info.stInfo.dwRoleId] = Utility.BytesToString(info.stInfo.szName);
                    break;
                case 2:
                    if (log.log.dwRoleId == info.stInfo.dwRoleId)
                        log.gotName[info.stInfo.dwRoleId] = Utility.BytesToString(info.stInfo.szName);
                    break;
                case 3:
                    if (log.log.dwKiller == info.stInfo.dwRoleId)
                        log.gotName[info.stInfo.dwRoleId] = Utility.BytesToString(info.stInfo.szName);
                    else if (log.log.dwVictorm == info.stInfo.dwRoleId)
                        log.gotName[info.stInfo.dwRoleId] = Utility.BytesToString(info.stInfo.szName);
                    break;
                case 4:
                    if (log.log.dwRoleId == info.stInfo.dwRoleId)
                    {
                        log.roleGuildId = info.stInfo.dwGuildId;
                        log.gotName[info.stInfo.dwRoleId] = Utility.BytesToString(info.stInfo.szName);
                    }
                    break;
                default:
                    break;
            }
        }

        string content = string.Empty;
        SGuildDisplayInfo guildInfo = null;
        int i = 0;
        // Second pass: prints records from the front until one still lacks a name, then removes
        // only the printed prefix, as DriveSelfLog does.
        for (i = 0; i < logPackets.Count; i++)
        {
            MyGuildBattleLogInfo log = logPackets[i] as MyGuildBattleLogInfo;
            content = string.Empty;
            bool needBreak = false;
            switch (log.log.byType)
            {
                case 1:
                    {
                        // 报名
                        if (log.gotName.Contains(log.log.dwRoleId))
                        {
                            object[] args = new object[1] { log.gotName[log.log.dwRoleId] as string };
                            content = LanguageManager.Instance().GetTextByIdWithArgs("log.epicWar.guild.register", args);
                            guildLogController.PushContent(content);
                        }
                        else
                            needBreak = true;
                    }
                    break;
                case 2:
                    {
                        // 复活
                        if (log.gotName.Contains(log.log.dwRoleId))
                        {
                            object[] args = new object[1] { log.gotName[log.log.dwRoleId] as string };
                            content = LanguageManager.Instance().GetTextByIdWithArgs("log.epicWar.guild.revive", args);
                            guildLogController.PushContent(content);
                        }
                        else
                            needBreak = true;
                    }
                    break;
                case 3:
                    {
                        // 击杀：杀手名字、杀手公会名字、被击杀者名字、被击杀者公会名字
                        string killerGuildName = string.Empty;
                        string victormGuildName = string.Empty;
                        if (log.gotName.Contains(log.log.dwKiller) && log.gotName.Contains(log.log.dwVictorm))
                        {
                            // Guild names come only from the manager's cache. An uncached guild
                            // prints as an empty string instead of holding up the line.
                            guildInfo = GuildBaseInfoMgr.Instance().GetGuildInfo(log.log.dwKillerGuild);
                            if (null != guildInfo)
                                killerGuildName = Utility.BytesToString(guildInfo.szName);
                            guildInfo = GuildBaseInfoMgr.Instance().GetGuildInfo(log.log.dwVictormGuild);
                            if (null != guildInfo)
                                victormGuildName = Utility.BytesToString(guildInfo.szName);
                            object[] args = new object[4] { log.gotName[log.log.dwKiller] as string, killerGuildName, log.gotName[log.log.dwVictorm] as string, victormGuildName };
                            content = LanguageManager.Instance().GetTextByIdWithArgs("log.epicWar.guild.kill", args);
                            guildLogController.PushContent(content);
                        }
                        else
                            needBreak = true;
                    }
                    break;
                case 4:
                    {
                        // 连胜：玩家名字、行会名字、连胜次数
                        if (log.gotName.Contains(log.log.dwRoleId))
                        {
                            string groupName = string.Empty;
                            guildInfo = GuildBaseInfoMgr.Instance().GetGuildInfo(log.roleGuildId);
                            if (null != guildInfo)
                                groupName = Utility.BytesToString(guildInfo.szName);
                            object[] args = new object[3] { log.gotName[log.log.dwRoleId] as string, groupName, log.log.dwWins };
                            content = LanguageManager.Instance().GetTextByIdWithArgs("log.epicWar.guild.wins", args);
                            guildLogController.PushContent(content);
                        }
                        else
                            needBreak = true;
                    }
                    break;
                default:
                    break;
            }
            if (needBreak)
                break;
        }
        if (i > 0)
            logPackets.RemoveRange(0, i);
    }

	// Update is called once per frame
	void Update () {
        m_Elapse += Time.deltaTime;
        if (m_Elapse >= CHECK_TIME)
        {
            // Subtracting instead of resetting keeps the leftover fraction. For example, 1.02
            // becomes 0.02, so the ticks stay one second apart on average.
            m_Elapse -= CHECK_TIME;
            if (LeftTime > 0)
                --LeftTime;
            // The revive countdown runs only while the hero is dead.
            if (myHP == 0 && ReviveLeftTime > 0)
                --ReviveLeftTime;
        }
        
        // The controllers use frame time to decide when the next queued line may replace the
        // current one.
        guildLogController.Drive(Time.deltaTime);
        selfLogController.Drive(Time.deltaTime);


	    // At most one queued action starts per frame. If it starts the player's own duel,
	    // isDealing blocks the rest until the animation ends.
	    if (!isDealing && fightActions.Count > 0)
        {
            GC_GUILD_FIGHT_BATTLE_ACTION action = fightActions[0] as GC_GUILD_FIGHT_BATTLE_ACTION;
            DealPacket(action);
            fightActions.RemoveAt(0);
        }
        
        m_BattleLogReqElapse += Time.deltaTime;

        // Subtracting keeps the five-second poll interval steady across frames.
        if (m_BattleLogReqElapse >= BATTLE_LOG_REQ_CHECK_TIME)
        {
            m_BattleLogReqElapse -= BATTLE_LOG_REQ_CHECK_TIME;
            PacketBuilder builder = new PacketBuilder();
            // Asks for guild log records after the last saved log time and sequence number.
            // Replies go to OnRecvFightBattleLogAck.
            GMNetManager.Instance().SendData(builder.CGGuildFightBattleLogReq(GuildEpicWarLogSaveFile.Instance().LastWarLogTime, GuildEpicWarLogSaveFile.Instance().nowSeqNum), builder.GetPacket());
        }
	}
}
