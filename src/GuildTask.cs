/*
 * Drives one guild task entry in the guild task UI. It is a MonoBehaviour that InitWithObj binds
 * to a radio button, and the button shows the task's icon, its cooldown timer and a selection
 * marker. Setting TaskId loads the task template and, for monster tasks, the monster template.
 * State picks the icon frame and the click target. CDTime is counted down once per second by
 * Update and switches the task back to Active when it reaches zero. Clicking the entry makes it
 * the panel's current task and fills the shared detail panel, whose widgets Refresh reuses. Start
 * and buy send requests through GMNetManager, and OnRecvDoGuildTaskAck shows a result animation
 * held in a static field shared by all instances.
 */
using UnityEngine;

public class GuildTask : MonoBehaviour {

    /// <summary>
    /// Seconds of accumulated frame time that make up one cooldown tick in Update.
    /// </summary>
    private const float CHECK_TIME = 1f;
    
    private const string addAppend = "+";

    private const string cutAppend = "-";
    
    /// <summary>
    /// Loaded by the TaskId setter and read by State, OnGuildTaskClick and Refresh, so TaskId has
    /// to be set before any of them is used.
    /// </summary>
    private QuadeNo.SGuildTaskTemplate config = null;

    /// <summary>
    /// Non-null marks a monster task, shown as remaining HP instead of a count. It is only assigned
    /// when the template names a target monster and is not cleared by a later TaskId that has none.
    /// </summary>
    private QuadeNo.SMonsterTemplate monsterConfig = null;

    /// <summary>
    /// Purchase dialog instance. While it is non-null, OnBuyTaskClick returns at once;
    /// ExitBuyDialog clears it.
    /// </summary>
    private GameObject buyGuildTask = null;

    /// <summary>
    /// Shared detail panel handed in by InitWithObj; OnGuildTaskClick reads its SpriteLink to reach
    /// the panel widgets.
    /// </summary>
    private Transform guildTaskPanel = null;

    private SpriteLink spriteLink = null;

    /// <summary>
    /// This and the bar widgets below are cached by OnGuildTaskClick; Refresh does nothing while
    /// percentText or bloodPrecent is still null.
    /// </summary>
    private SpriteText percentText = null;

    private SpriteText bloodPrecent = null;

    private PackedSprite panelBar = null;

    private PackedSprite bloodBar = null;

    private SGuildTaskInfo m_Info = new SGuildTaskInfo();

    private Vector3 position;

    private PackedSprite icon = null;

    private UIRadioBtn radioBtn = null;

    private PackedSprite timeIcon = null;

    private SpriteText iconTimeText = null;
    
    private PackedSprite choosed = null;

    /// <summary>
    /// Frame time collected by Update toward the next one-second cooldown tick.
    /// </summary>
    private float m_fElapse;
    
    /// <summary>
    /// Widgets of the shared result animation, cached on the instance that builds it.
    /// </summary>
    private SpriteLink animSpriteLink = null;

    private SpriteText animPercent = null;

    /// <summary>
    /// Set only on the instance that built the shared anim. A null value here, while anim exists,
    /// tells OnRecvDoGuildTaskAck that another task built the animation.
    /// </summary>
    private GameObject questBg = null;

    private PackedSprite combat = null;

    private PackedSprite sword1 = null;

    private PackedSprite sword2 = null;

    private PackedSprite sword3 = null;

    private PackedSprite sword4 = null;
    
    private iTweenEvent outAction = null;

    /// <summary>
    /// Static, so one result animation object is shared by every GuildTask. Once it exists, later
    /// results on the task that built it reuse it instead of building a new one.
    /// </summary>
    private static GameObject anim = null;

    /// <summary>
    /// Sword start positions captured when the animation is built, so a replay can put the swords
    /// back before their tweens run again.
    /// </summary>
    private Vector3 sword1Pos;

    private Vector3 sword2Pos;

    private Vector3 sword3Pos;

    private Vector3 sword4Pos;
    
    /// <summary>
    /// Progress value recorded at the end of a successfully handled do-task ack.
    /// </summary>
    private uint lastTaskParam = 0;

    /// <summary>
    /// Cooldown count, lowered by one each second in Update. The CDTime setter keeps it from
    /// wrapping below zero.
    /// </summary>
    private uint cdTime = 0;

    private EN_GuildTask_State state;

    public QuadeNo.SGuildTaskTemplate GuildTaskConfig
    {
        get
        {
            return config;
        }
    }

    public QuadeNo.SMonsterTemplate MonsterConfig
    {
        get
        {
            return monsterConfig;
        }
    }
    
    public UIRadioBtn RadioBtn
    {
        get
        {
            return radioBtn;
        }
    }

    public SGuildTaskInfo Info
    {
        get
        {
            return m_Info;
        }
    }
    
    public uint TaskId
    {
        get
        {
            return m_Info.dwTaskId;
        }
        set
        {
            m_Info.dwTaskId = value;
            // Setting the id also reloads config from ConfigInstance and, when the template has a
            // nonzero target monster id, monsterConfig.
            config = ConfigInstance.Instance().GetGuildTaskTemplate(m_Info.dwTaskId);
            if (config.dwTargetMonsterId != 0)
            {
                monsterConfig = ConfigInstance.Instance().GetMonsterById(config.dwTargetMonsterId);
            }
        }
    }

    /// <summary>
    /// Progress from the server: a count toward config.dwTaskCount, or for monster tasks an amount
    /// subtracted from the monster's HP.
    /// </summary>
    public uint TaskParam
    {
        get
        {
            return m_Info.dwTaskParam;
        }
        set
        {
            m_Info.dwTaskParam = value;
        }
    }

    public uint CDTime
    {
        get
        {
            return cdTime;
        }
        set
        {
            // The old value is kept so the switch to Active below happens only on the transition
            // from a nonzero cooldown to zero, not on every later tick that stays at zero.
            uint tmp = cdTime;
            cdTime = value;
            // The int cast makes a value wrapped by uint subtraction read negative. Update's
            // CDTime-- at 0 yields 4294967295, which is -1 as an int and is clamped back to 0.
            if ((int)cdTime <= 0)
            {
                cdTime = 0;
            }
            // A positive cooldown shows the time icon at full scale, with the remaining time
            // formatted by Utility.IntToTime.
            if ((int)cdTime > 0)
            {
                if (timeIcon != null)
                {
                    timeIcon.transform.localScale = Vector3.one;
                    if (iconTimeText != null)
                    {
                        iconTimeText.Text = Utility.IntToTime((int)cdTime);
                    }
                }
            }
            else
            {
                // The icon is hidden only when the task is already Active. On the tick that
                // reaches zero from CD, this check runs before State is switched below, so the
                // icon disappears on the following tick.
                if (timeIcon != null && State == EN_GuildTask_State.GuildTaskState_Active)
                {
                    timeIcon.transform.localScale = Vector3.zero;
                }
                if (tmp != 0)
                {
                    State = EN_GuildTask_State.GuildTaskState_Active;
                }
            }
        }
    }

    /// <summary>
    /// Creates a bare GameObject carrying the component. InitWithObj must follow, because State
    /// ignores assignments while radioBtn is null.
    /// </summary>
    public static GuildTask CreateNewTask()
    {
        GameObject guildTaskObj = new GameObject("GuildTask");
        GuildTask guildTask = guildTaskObj.AddComponent<GuildTask>();
        return guildTask;
    }

    public EN_GuildTask_State State
    {
        get
        {
            return state;
        }
        set
        {
            // Before InitWithObj the new state is dropped, not stored.
            if (radioBtn == null)
            {
                return;
            }
            state = value;
            // Icon frames come in pairs per task type, starting at (byTaskType - 1) * 2. The
            // second frame of a pair is used for CD on non-FreeWar tasks and for Init on
            // DayBuilding. Example: type 2 in CD starts at 2 and moves to 3.
            int index = (config.byTaskType - 1) * 2;
           
            // Active and CD both enlarge the button to 1.25 and route its clicks to
            // OnGuildTaskClick.
            if (state == EN_GuildTask_State.GuildTaskState_Active)
            {
                radioBtn.transform.localScale = new Vector3(1.25f, 1.25f, 1f);
                radioBtn.scriptWithMethodToInvoke = this;
                radioBtn.methodToInvoke = "OnGuildTaskClick";
            }
            else if (state == EN_GuildTask_State.GuildTaskState_CD)
            {
                if (config.byTaskType != (int)QuadeNo.SGuildTaskTemplate.EN_GuildTaskType.GuildTask_FreeWar)
                {
                    index++;
                }
                radioBtn.transform.localScale = new Vector3(1.25f, 1.25f, 1f);
                radioBtn.scriptWithMethodToInvoke = this;
                radioBtn.methodToInvoke = "OnGuildTaskClick";
            }
            else if (state == EN_GuildTask_State.GuildTaskState_Init)
            {
                // In Init, FreeWar and FreeBuilding entries are hidden by zero scale. DayBuilding
                // stays clickable, and OnGuildTaskClick then offers the buy button.
                if (config.byTaskType == (int)QuadeNo.SGuildTaskTemplate.EN_GuildTaskType.GuildTask_FreeWar)
                {
                    radioBtn.transform.localScale = Vector3.zero;
                }
                else if (config.byTaskType == (int)QuadeNo.SGuildTaskTemplate.EN_GuildTaskType.GuildTask_FreeBuilding)
                {
                    radioBtn.transform.localScale = Vector3.zero;
                }
                else if (config.byTaskType == (int)QuadeNo.SGuildTaskTemplate.EN_GuildTaskType.GuildTask_DayBuilding)
                {
                    radioBtn.transform.localScale = new Vector3(1.25f, 1.25f, 1f);
                    radioBtn.scriptWithMethodToInvoke = this;
                    radioBtn.methodToInvoke = "OnGuildTaskClick";
                    index++;
                }
            }
            // If the icon was inactive, it is activated around the frame change and then returned
            // to its previous active flag.
            bool tmpActive = icon.gameObject.active;
            if (!tmpActive)
            {
                icon.gameObject.SetActiveRecursively(true);
            }            
            // PlayAnim followed by PauseAnim freezes animation 0, so SetCurFrame picks a fixed
            // frame. The same pattern selects every icon frame in this class.
            icon.PlayAnim(0);
            icon.PauseAnim();
            icon.SetCurFrame(index);
            if (!tmpActive)
            {
                icon.gameObject.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Binds this task to its radio button and to the shared detail panel. It finds the QuestIcon,
    /// 32Time, 32Time/Num and Choose children by path, and hides the timer and selection marker by
    /// zero scale while leaving them active.
    /// </summary>
    public void InitWithObj(UIRadioBtn button, Transform inputGuildTaskInfoPanel)
    {
        guildTaskPanel = inputGuildTaskInfoPanel;
        radioBtn = button;
        radioBtn.scriptWithMethodToInvoke = this;
        radioBtn.methodToInvoke = "OnGuildTaskClick";
        EZValueChangedDelegate onQuestTaskValueChange = new EZValueChangedDelegate(OnQuestTaskValueChange);
        radioBtn.SetValueChangedDelegate(onQuestTaskValueChange);
        icon = button.transform.Find("QuestIcon").GetComponent<PackedSprite>();
        timeIcon = button.transform.Find("32Time").GetComponent<PackedSprite>();
        iconTimeText = button.transform.Find("32Time/Num").GetComponent<SpriteText>();
        timeIcon.transform.localScale = Vector3.zero;
        choosed = button.transform.Find("Choose").GetComponent<PackedSprite>();
        icon.gameObject.SetActiveRecursively(true);
        choosed.gameObject.SetActiveRecursively(true);
        choosed.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Shows the Choose marker and plays its animation when the button turns on, hides it when the
    /// button turns off, then asks GuildTaskPanel to refresh its scroll list.
    /// </summary>
    private void OnQuestTaskValueChange(IUIObject sender)
    {
        UIRadioBtn tmpUI = sender as UIRadioBtn;
        if (!tmpUI.Value)
        {
            choosed.transform.localScale = Vector3.zero;
        }
        else
        {
            choosed.transform.localScale = Vector3.one;
            choosed.PlayAnim(0);
        }
        GuildTaskPanel.Instance().RefreshScrollList();
    }

    /// <summary>
    /// Replaces m_Info as a whole without going through the TaskId setter, so config and
    /// monsterConfig are not reloaded. The cooldown comes from GuildTaskPanel, and the detail panel
    /// is refreshed only when this is the panel's current task.
    /// </summary>
    public void SetInfo(SGuildTaskInfo info)
    {
        m_Info = info;
        CDTime = GuildTaskPanel.Instance().GetCDTime(TaskId);
        if (GuildTaskPanel.Instance().NowGuildTask == this)
        {
            Refresh();
        }
    }

    /// <summary>
    /// Makes this the current task and fills the shared detail panel with the name, the progress or
    /// HP bar, EP cost, rewards, reward icon, and the start or buy button for the current State. It
    /// also caches the bar widgets that Refresh updates later.
    /// </summary>
    public void OnGuildTaskClick()
    {
        GuildTaskPanel.Instance().NowGuildTask = this;
        
        spriteLink = guildTaskPanel.gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
        SpriteText tmpText;
        tmpText = spriteLink.GetSpriteText("name");
        LanguageManager.Instance().SetSpriteTextWithStringId(tmpText, config.strName);
        percentText = spriteLink.GetSpriteText("percent");
        bloodPrecent = spriteLink.GetSpriteText("bloodPrecent");
        panelBar = spriteLink.GetPackedSprite("progress");
        bloodBar = spriteLink.GetPackedSprite("blood");
        // Count tasks show a bar scaled by TaskParam / dwTaskCount; for example, 3 of 10 shows
        // 3/10 with an x scale of 0.3.
        if (monsterConfig == null)
        {
            bloodPrecent.gameObject.SetActiveRecursively(false);
            bloodBar.gameObject.SetActiveRecursively(false);
            panelBar.gameObject.SetActiveRecursively(true);
            percentText.gameObject.SetActiveRecursively(true);
            panelBar.Color = Consts.ORIGINAL_COLOR;
            percentText.Text = string.Empty + TaskParam + "/" + config.dwTaskCount;
            float percent = (float)TaskParam / (float)config.dwTaskCount;
            panelBar.transform.localScale = new Vector3(percent, 1f, 1f);
        }
        else
        {
            panelBar.gameObject.SetActiveRecursively(false);
            percentText.gameObject.SetActiveRecursively(false);
            bloodBar.gameObject.SetActiveRecursively(true);
            bloodPrecent.gameObject.SetActiveRecursively(true);
            bloodBar.Color = Consts.REDIFY_COLOR;
            // The uint subtraction wraps when damage exceeds HP, so the next line clamps it. With
            // dwHP 100 and TaskParam 130 the panel shows 0/100 and an empty bar; with TaskParam 40
            // it shows 60/100 and a scale of 0.6.
            uint hp = monsterConfig.dwHP - TaskParam;
            hp = TaskParam > monsterConfig.dwHP ? 0 : hp;
            bloodPrecent.Text = string.Empty + hp + "/" + monsterConfig.dwHP;
            float percent = hp / (float)monsterConfig.dwHP;
            bloodBar.transform.localScale = new Vector3(percent, 1f, 1f);
        }
        SpriteText tmpEP = spriteLink.GetSpriteText("EP");
        tmpEP.Text = string.Empty + config.dwCostEP;
        tmpText = spriteLink.GetSpriteText("goldReward");
        // Gold and exp rewards scale with the hero's level, so dwRewardGold 50 at level 12 shows
        // 600. Wood, stone and food are shown as configured.
        tmpText.Text = string.Empty + config.dwRewardGold * Hero.Instance().Level;
        tmpText = spriteLink.GetSpriteText("expReward");
        tmpText.Text = string.Empty + config.dwRewardExp * Hero.Instance().Level;
        tmpText = spriteLink.GetSpriteText("woodReward");
        tmpText.Text = string.Empty + config.dwRewardWood;
        tmpText = spriteLink.GetSpriteText("stoneReward");
        tmpText.Text = string.Empty + config.dwRewardStone;
        tmpText = spriteLink.GetSpriteText("foodReward");
        tmpText.Text = string.Empty + config.dwRewardFood;
        PackedSprite rewardQuality = spriteLink.GetPackedSprite("rewardQuality");
        PackedSprite equipRewardIcon = spriteLink.GetPackedSprite("equipRewardIcon");
        PackedSprite itemRewardIcon = spriteLink.GetPackedSprite("itemRewardIcon");
        tmpText = spriteLink.GetSpriteText("rate");
        // The rate label is always hidden. The count label shows only when the task has a reward
        // item id.
        tmpText.gameObject.transform.localScale = Vector3.zero;
        tmpText = spriteLink.GetSpriteText("rewardCount");
        if (config.dwItemId == 0)
        {
            tmpText.gameObject.transform.localScale = Vector3.zero;
        }
        else
        {
            tmpText.gameObject.transform.localScale = Vector3.one;
            tmpText.Text = string.Empty + config.dwRewardNum;
        }
        // Equipment shows the quality frame and the equip icon, plain items show the item icon,
        // and anything else hides all three. The icon frame is the parsed icon number minus 1, so
        // "7" selects frame 6.
        if (Consts.IsEquip(config.dwItemId))
        {
            itemRewardIcon.gameObject.transform.localScale = Vector3.zero;
            rewardQuality.gameObject.transform.localScale = Vector3.one;
            equipRewardIcon.gameObject.transform.localScale = Vector3.one;
            QuadeNo.SEquipTemplate equipTemp = ConfigInstance.Instance().GetEquipTemplate(config.dwItemId);
            rewardQuality.PlayAnim(0);
            rewardQuality.PauseAnim();
            rewardQuality.SetCurFrame(equipTemp.byQuality - 1);
            equipRewardIcon.PlayAnim(0);
            equipRewardIcon.PauseAnim();
            equipRewardIcon.SetCurFrame(int.Parse(equipTemp.strIcon) - 1);
        }
        else if (Consts.IsItem(config.dwItemId))
        {
            equipRewardIcon.gameObject.transform.localScale = Vector3.zero;
            itemRewardIcon.gameObject.transform.localScale = Vector3.one;
            rewardQuality.gameObject.transform.localScale = Vector3.one;
            QuadeNo.SItemTemplate itemTemp = ConfigInstance.Instance().GetItemTemplate(config.dwItemId);
            itemRewardIcon.PlayAnim(0);
            itemRewardIcon.PauseAnim();
            itemRewardIcon.SetCurFrame(int.Parse(itemTemp.strIcon) - 1);
        }
        else
        {
            rewardQuality.gameObject.transform.localScale = Vector3.zero;
            equipRewardIcon.gameObject.transform.localScale = Vector3.zero;
            itemRewardIcon.gameObject.transform.localScale = Vector3.zero;
        }
        UIButton startBtn = spriteLink.GetButton("startBtn");
        UIButton buyBtn = spriteLink.GetButton("buyBtn");
        Transform priceTran = spriteLink.GetTransform("gemPrice");
        // Active enables start and wires it to OnDoTaskClick. CD shows start disabled. Init shows
        // the buy button and price only for DayBuilding, and a disabled start for the other types.
        if (State == EN_GuildTask_State.GuildTaskState_Active)
        {
            startBtn.gameObject.SetActiveRecursively(true);
            buyBtn.gameObject.SetActiveRecursively(false);
            priceTran.gameObject.SetActiveRecursively(false);
            startBtn.controlIsEnabled = true;
            startBtn.scriptWithMethodToInvoke = this;
            startBtn.methodToInvoke = "OnDoTaskClick";
        }
        else if (State == EN_GuildTask_State.GuildTaskState_CD)
        {
            startBtn.gameObject.SetActiveRecursively(true);
            buyBtn.gameObject.SetActiveRecursively(false);
            priceTran.gameObject.SetActiveRecursively(false);
            startBtn.controlIsEnabled = false;
        }
        else if (State == EN_GuildTask_State.GuildTaskState_Init)
        {
            if (config.byTaskType == (int)QuadeNo.SGuildTaskTemplate.EN_GuildTaskType.GuildTask_DayBuilding)
            {
                buyBtn.gameObject.SetActiveRecursively(true);
                priceTran.gameObject.SetActiveRecursively(true);
                startBtn.gameObject.SetActiveRecursively(false);
                buyBtn.controlIsEnabled = true;
                buyBtn.scriptWithMethodToInvoke = this;
                buyBtn.methodToInvoke = "OnBuyTaskClick";                
                tmpText = spriteLink.GetSpriteText("price");
                tmpText.Text = string.Empty + config.dwTaskPrice;                
            }
            else
            {
                startBtn.gameObject.SetActiveRecursively(true);
                buyBtn.gameObject.SetActiveRecursively(false);
                priceTran.gameObject.SetActiveRecursively(false);
                startBtn.controlIsEnabled = false;
            }
        }
    }
    
    /// <summary>
    /// Opens the purchase dialog. It shows the price, and a warning with a disabled buy button when
    /// Hero.Money is below dwTaskPrice. A charge button leads to the store. The exit button is
    /// wired to ExitBuyDialog both as a click target and as the dialog manager's cancel callback.
    /// </summary>
    private void OnBuyTaskClick()
    {
        // The dialog counts as open until ExitBuyDialog clears the reference, so repeated clicks
        // do nothing.
        if(buyGuildTask)
        {
            return;
        }
        if (buyGuildTask == null)
        {
            buyGuildTask = GameObject.Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_58GuildQuestBuy)) as GameObject;
        }
        SpriteLink tmpSpriteLink = buyGuildTask.GetComponent<SpriteLink>();
        SpriteText tmpGem = tmpSpriteLink.GetSpriteText("gem");
        tmpGem.Text = string.Empty + config.dwTaskPrice;
        SpriteText tmpText = tmpSpriteLink.GetSpriteText("info");
        object[] strParam = {config.dwTaskPrice};
        LanguageManager.Instance().SetSpriteTextWithStringId(tmpText, "static.buyInfo", strParam);
        SpriteText tipText = tmpSpriteLink.GetSpriteText("notEnough");
        UIButton tmpBtn = tmpSpriteLink.GetButton("buyBtn");
        if (Hero.Instance().Money < config.dwTaskPrice)
        {
            tipText.gameObject.SetActiveRecursively(true);
            LanguageManager.Instance().SetSpriteTextWithStringId(tipText, "static.goldNoEnough");
            tmpBtn.controlIsEnabled = false;
        }
        else
        {
            tipText.gameObject.SetActiveRecursively(false);
            tmpBtn.controlIsEnabled = true;
            tmpBtn.scriptWithMethodToInvoke = this;
            tmpBtn.methodToInvoke = "OnClickBuyGuildQuest";
        }
        UIButton chargeBtn = tmpSpriteLink.GetButton("chargeBtn");
        EZValueChangedDelegate chargeBtnDelegate = new EZValueChangedDelegate(OnClickChargeBtn);
        chargeBtn.SetValueChangedDelegate(chargeBtnDelegate);
        UIButton cancelBtn = tmpSpriteLink.GetButton("exitBtn");
        cancelBtn.scriptWithMethodToInvoke = this;
        cancelBtn.methodToInvoke = "ExitBuyDialog";
        ModuleDialogManager.OnClickCancelDelegate cancelDelegate = new ModuleDialogManager.OnClickCancelDelegate(ExitBuyDialog);
        ModuleDialogManager.Instance().ShowCustomModuleDialog(buyGuildTask, cancelBtn, cancelDelegate);
    }

    /// <summary>
    /// Closes the dialog and pushes the store screen. If PushShowObj returns null nothing more
    /// happens; otherwise the store's tab list is set to select tab 1 by default.
    /// </summary>
    private void OnClickChargeBtn(IUIObject sender)
    {
        ModuleDialogManager.Instance().CloseDialog();
        UIButton tmpSender = sender as UIButton;
        GameObject prefab = Resources.Load(Consts.UIPrefabPath + Consts.UI_48Store) as GameObject;
        GameObject storeInstance = MoveManager.Instance().PushShowObj(tmpSender, prefab);
        if (storeInstance == null)
        {
            return;
        }
        RadioButtonTab tmpTabList = storeInstance.GetComponentInChildren<RadioButtonTab>();
        tmpTabList.defaultSelect = 1;
    }

    /// <summary>
    /// Sends the buy request with the guild id and the task's slot from wTaskPos, narrowed to a
    /// byte.
    /// </summary>
    private void OnClickBuyGuildQuest()
    {
        PacketBuilder packetBuilder = new PacketBuilder();
        GMNetManager.Instance().SendData(packetBuilder.CGGuildBuyTaskReq(Hero.Instance().GuildId, (byte)config.wTaskPos), packetBuilder.GetPacket());
    }

    /// <summary>
    /// Only the reference is cleared, which lets OnBuyTaskClick build a new dialog on the next
    /// click.
    /// </summary>
    public void ExitBuyDialog()
    {
        if(buyGuildTask)
        {
            buyGuildTask = null;
        }
    }

    /// <summary>
    /// Sends the do-task request with the hero's guild id and this task's TaskId.
    /// </summary>
    private void OnDoTaskClick()
    {
        PacketBuilder packetBuilder = new PacketBuilder();
        GMNetManager.Instance().SendData(packetBuilder.CGGuildDoTaskReq(Hero.Instance().GuildId, TaskId), packetBuilder.GetPacket());
    }

    /// <summary>
    /// Sends the same request as the start button.
    /// </summary>
    private void OnClickDoAgainBtn()
    {
        OnDoTaskClick();
    }

    public void OnRecvBuyGuildTaskAck()
    {
    }

    /// <summary>
    /// Stores the new progress and builds or replays the shared result animation. It fills the
    /// animation with HP lost, gold, exp, progress and loot, adds any loot to the hero, and
    /// refreshes the detail panel.
    /// </summary>
    public void OnRecvDoGuildTaskAck(GC_GUILD_QUEST_TASK_DO_ACK Data)
    {
        TaskParam = Data.dwTaskParm;
        if (!SystemConfig.Instance().IsAnimOn)
        {
        }

        // anim is static while questBg belongs to one instance, so an animation built by a
        // different task is destroyed and rebuilt with this task's prefab and widgets.
        if (anim != null && questBg == null)
        {
            DestroyAnim();
        }
        // A fresh build picks one of three prefabs by task type and places it at z -150. It caches
        // the widgets the replay branch needs and hides the doAgain button by zero scale.
        if (anim == null)
            {
                if (config.byTaskType == (int)QuadeNo.SGuildTaskTemplate.EN_GuildTaskType.GuildTask_FreeBuilding)
                {
                    anim = GameObject.Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.GuildQuest01)) as GameObject;
                }
                else if (config.byTaskType == (int)QuadeNo.SGuildTaskTemplate.EN_GuildTaskType.GuildTask_DayBuilding)
                {
                    anim = GameObject.Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.GuildQuest02)) as GameObject;
                }
                else
                {
                    anim = GameObject.Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.GuildQuest03)) as GameObject;
                }
                anim.transform.localPosition = new Vector3(0, 0, -150);
                animSpriteLink = anim.GetComponent<SpriteLink>();
                questBg = animSpriteLink.GetTransform("bg").gameObject;
                combat = animSpriteLink.GetPackedSprite("combat");
                if (config.byTaskType == (int)QuadeNo.SGuildTaskTemplate.EN_GuildTaskType.GuildTask_FreeBuilding)
                {
                    sword1 = animSpriteLink.GetPackedSprite("sword1");
                    sword1Pos = sword1.gameObject.transform.localPosition;
                    sword2 = animSpriteLink.GetPackedSprite("sword2");
                    sword2Pos = sword2.gameObject.transform.localPosition;
                }
                else if (config.byTaskType == (int)QuadeNo.SGuildTaskTemplate.EN_GuildTaskType.GuildTask_DayBuilding)
                {
                    sword1 = animSpriteLink.GetPackedSprite("sword1");
                    sword1Pos = sword1.gameObject.transform.localPosition;
                    sword2 = animSpriteLink.GetPackedSprite("sword2");
                    sword2Pos = sword2.gameObject.transform.localPosition;
                    sword3 = animSpriteLink.GetPackedSprite("sword3");
                    sword3Pos = sword3.gameObject.transform.localPosition;
                    sword4 = animSpriteLink.GetPackedSprite("sword4");
                    sword4Pos = sword4.gameObject.transform.localPosition;
                }
                else if (config.byTaskType == (int)QuadeNo.SGuildTaskTemplate.EN_GuildTaskType.GuildTask_FreeWar)
                {
                    if (monsterConfig != null)
                    {
                        PackedSprite image = animSpriteLink.GetPackedSprite("image");
                        image.PlayAnim(0);
                        image.PauseAnim();
                        image.SetCurFrame(int.Parse(monsterConfig.strIcon));
                    }
                }
                UIButton tmpBtn = animSpriteLink.GetButton("doAgainBtn");
                tmpBtn.transform.localScale = Vector3.zero;
            }
            else
            {
                // Replaying an existing animation: background tweens start with their delay
                // shortened by 1.75 seconds, and the stored delay is restored after Play. Combat
                // tweens restart with their delay set to 0 permanently. The swords return to their
                // captured start positions.
                iTweenEvent[] iTweens = questBg.GetComponentsInChildren<iTweenEvent>();
                for (int i = 0; i < iTweens.Length; i++)
                {
                    iTweens[i].delay -= 1.75f;
                    iTweens[i].Play();
                    iTweens[i].delay += 1.75f;
                }
                iTweens = combat.gameObject.GetComponentsInChildren<iTweenEvent>();
                for (int i = 0; i < iTweens.Length; i++)
                {
                    iTweens[i].delay = 0f;
                    iTweens[i].Play();
                }
                if (config.byTaskType == (int)QuadeNo.SGuildTaskTemplate.EN_GuildTaskType.GuildTask_FreeBuilding)
                {
                    sword1.gameObject.transform.localPosition = sword1Pos;
                    sword2.gameObject.transform.localPosition = sword2Pos;
                }
                else if (config.byTaskType == (int)QuadeNo.SGuildTaskTemplate.EN_GuildTaskType.GuildTask_DayBuilding)
                {
                    sword1.gameObject.transform.localPosition = sword1Pos;
                    sword2.gameObject.transform.localPosition = sword2Pos;
                    sword3.gameObject.transform.localPosition = sword3Pos;
                    sword4.gameObject.transform.localPosition = sword4Pos;
                }
            }
            if (animSpriteLink == null)
            {
                animSpriteLink = anim.GetComponent<SpriteLink>();
            }
            SpriteText tmpText = animSpriteLink.GetSpriteText("title");
            LanguageManager.Instance().SetSpriteTextWithStringId(tmpText, config.strName);
            SpriteText tmpMonit = animSpriteLink.GetSpriteText("hp");
            // A positive loss is shown with a minus sign, so 25 becomes -25; zero or less is
            // printed unchanged.
            if (Data.nSelfHPLose > 0)
            {
                tmpMonit.Text = "-" + Data.nSelfHPLose;
            }
            else
            {
                tmpMonit.Text = string.Empty + Data.nSelfHPLose;
            }
            tmpMonit = animSpriteLink.GetSpriteText("money");
            tmpMonit.Text = "+" + Data.dwGoldGot;
            tmpMonit = animSpriteLink.GetSpriteText("exp");
            tmpMonit.Text = "+" + Data.dwExpGot;
            animPercent = animSpriteLink.GetSpriteText("precent");
            PackedSprite tmpSprite = animSpriteLink.GetPackedSprite("progress");
            // Uses the same count or HP rules as the detail panel; for example, 7 of 10 shows 7/10
            // with a scale of 0.7.
            if (monsterConfig == null)
            {
                tmpSprite.Color = Consts.ORIGINAL_COLOR;
                animPercent.Text = string.Empty + TaskParam + "/" + config.dwTaskCount;
                float percent1 = (float)TaskParam / (float)config.dwTaskCount;
                tmpSprite.transform.localScale = new Vector3(percent1, 1f, 1f);
            }
            else
            {
                tmpSprite.Color = Consts.REDIFY_COLOR;
                uint hp = monsterConfig.dwHP - TaskParam;
                hp = TaskParam > monsterConfig.dwHP ? 0 : hp;
                animPercent.Text = string.Empty + hp + "/" + monsterConfig.dwHP;
                float percent1 = (float)hp / (float)monsterConfig.dwHP;
                tmpSprite.transform.localScale = new Vector3(percent1, 1f, 1f);
            }
            tmpText = animSpriteLink.GetSpriteText("info");
            SpriteText tmpItemName = animSpriteLink.GetSpriteText("itemName");
            PackedSprite tmpItemIcon = animSpriteLink.GetPackedSprite("itemIcon");
            PackedSprite tmpItemRankIcon = animSpriteLink.GetPackedSprite("itemRank");
            SpriteText tmpItemNum = animSpriteLink.GetSpriteText("itemNum");
            PackedSprite tmpEquipIcon = animSpriteLink.GetPackedSprite("equipIcon");
            PackedSprite tmpEquipRankIcon = animSpriteLink.GetPackedSprite("equipRank");
            SpriteText tmpEquipNum = animSpriteLink.GetSpriteText("equipNum");
            // With loot, both icon sets are first shown and their counts cleared, then the set for
            // the other kind is hidden. An invalid item id logs an error and returns before
            // lastTaskParam and Refresh are reached.
            if (Data.wItemCount > 0)
            {
                if (Data.dwItemGot == Consts.INVALID_ITEMID)
                {
                    Debug.LogError("Invalid itemId!!");
                    return;
                }
                tmpText.Text = string.Empty;
                tmpItemIcon.transform.localScale = Vector3.one;
                tmpItemRankIcon.transform.localScale = Vector3.one;
                tmpItemNum.Text = string.Empty;
                tmpEquipIcon.transform.localScale = Vector3.one;
                tmpEquipRankIcon.transform.localScale = Vector3.one;
                tmpEquipNum.Text = string.Empty;
                if (Consts.IsItem(Data.dwItemGot))
                {
                    QuadeNo.SItemTemplate tmpItem = ConfigInstance.Instance().GetItemTemplate(Data.dwItemGot);
                    tmpItemNum.Text = string.Empty + Data.wItemCount;
                    LanguageManager.Instance().SetSpriteTextWithStringId(tmpItemName, tmpItem.strName);
                    tmpItemIcon.PlayAnim(0);
                    tmpItemIcon.PauseAnim();
                    tmpItemIcon.SetCurFrame(int.Parse(tmpItem.strIcon)-1);
                    tmpEquipIcon.transform.localScale = Vector3.zero;
                    tmpEquipRankIcon.transform.localScale = Vector3.zero;
                }
                else if (Consts.IsEquip(Data.dwItemGot))
                {
                    QuadeNo.SEquipTemplate tmpEquip = ConfigInstance.Instance().GetEquipTemplate(Data.dwItemGot);
                    tmpEquipNum.Text = string.Empty + Data.wItemCount;
                    LanguageManager.Instance().SetSpriteTextWithStringId(tmpItemName, tmpEquip.strName);
                    tmpEquipIcon.PlayAnim(0);
                    tmpEquipIcon.PauseAnim();
                    tmpEquipIcon.SetCurFrame(int.Parse(tmpEquip.strIcon) - 1);
                    tmpEquipRankIcon.PlayAnim(0);
                    tmpEquipRankIcon.PauseAnim();
                    tmpEquipRankIcon.SetCurFrame(tmpEquip.byQuality - 1);
                    tmpItemIcon.transform.localScale = Vector3.zero;
                    tmpItemRankIcon.transform.localScale = Vector3.zero;
                }
                // The reward is added to the hero here, while the ack is handled.
                Hero.Instance().AddRewardItemOrEquip(Data.dwItemGot, Data.wItemCount);
            }
            else
            {
                // With no loot, the noLoot string is shown and every icon and count is hidden.
                LanguageManager.Instance().SetSpriteTextWithStringId(tmpText, "static.noLoot");
                tmpItemName.Text = string.Empty;
                tmpItemIcon.transform.localScale = Vector3.zero;
                tmpItemRankIcon.transform.localScale = Vector3.zero;
                tmpItemNum.Text = string.Empty;
                tmpEquipIcon.transform.localScale = Vector3.zero;
                tmpEquipRankIcon.transform.localScale = Vector3.zero;
                tmpEquipNum.Text = string.Empty;
            }            
            lastTaskParam = TaskParam;
            Refresh();
    }

    /// <summary>
    /// Runs only when outAction is set: it plays that tween and asks the server for the guild's
    /// task list.
    /// </summary>
    private void OnClickAnimCloseBtn()
    {
        if (outAction)
        {
            outAction.Play();
            PacketBuilder packetBuilder = new PacketBuilder();
            GMNetManager.Instance().SendData(packetBuilder.CGGuildTaskListReq(Hero.Instance().GuildId), packetBuilder.GetPacket());
        }
    }

    /// <summary>
    /// Both this and the static form destroy the one shared animation and null the field, so the
    /// next ack builds a new one.
    /// </summary>
    public void DestroyAnim()
    {
        if (anim != null)
        {
            GameObject.Destroy(anim);
            anim = null;
        }
    }

    public static void DestroyAnimStatic()
    {
        if (anim != null)
        {
            GameObject.Destroy(anim);
            anim = null;
        }
    }

    /// <summary>
    /// Updates the detail panel's count or HP text and bar from TaskParam, using the same rules as
    /// OnGuildTaskClick. It does nothing until OnGuildTaskClick has cached the widgets. Once a
    /// result animation has been filled, it also rewrites the animPercent text.
    /// </summary>
    public void Refresh()
    {
        if (percentText != null && bloodPrecent != null)
        {
            if (monsterConfig == null)
            {
                bloodPrecent.gameObject.SetActiveRecursively(false);
                bloodBar.gameObject.SetActiveRecursively(false);
                panelBar.gameObject.SetActiveRecursively(true);
                percentText.gameObject.SetActiveRecursively(true);
                percentText.Text = string.Empty + TaskParam + "/" + config.dwTaskCount;
                float percent = (float)TaskParam / (float)config.dwTaskCount;
                panelBar.transform.localScale = new Vector3(percent, 1f, 1f);
            }
            else
            {
                panelBar.gameObject.SetActiveRecursively(false);
                percentText.gameObject.SetActiveRecursively(false);
                bloodBar.gameObject.SetActiveRecursively(true);
                bloodPrecent.gameObject.SetActiveRecursively(true);
                uint hp = monsterConfig.dwHP - TaskParam;
                hp = TaskParam > monsterConfig.dwHP ? 0 : hp;
                bloodPrecent.Text = string.Empty + hp + "/" + monsterConfig.dwHP;
                float percent = hp / (float)monsterConfig.dwHP;
                bloodBar.transform.localScale = new Vector3(percent, 1f, 1f);
            }
            if (animPercent != null)
            {
                if (monsterConfig == null)
                {
                    animPercent.Text = string.Empty + TaskParam + "/" + config.dwTaskCount;
                    float percent = (float)TaskParam / (float)config.dwTaskCount;
                    panelBar.transform.localScale = new Vector3(percent, 1f, 1f);
                }
                else
                {
                    uint hp = monsterConfig.dwHP - TaskParam;
                    hp = TaskParam > monsterConfig.dwHP ? 0 : hp;
                    animPercent.Text = string.Empty + hp + "/" + monsterConfig.dwHP;
                    float percent = hp / (float)monsterConfig.dwHP;
                    panelBar.transform.localScale = new Vector3(percent, 1f, 1f);
                }
            }
        }
    }

    /// <summary>
    /// Lowers the cooldown by one per second of accumulated time. Subtracting CHECK_TIME keeps the
    /// leftover, so 1.02 leaves 0.02, and at most one tick happens per frame.
    /// </summary>
    void Update()
    {
        m_fElapse += Time.deltaTime;
        if (m_fElapse >= CHECK_TIME)
        {
            CDTime--;
            m_fElapse -= CHECK_TIME;
        }
    }
}
