/*
 * Drives one quest task entry in a Unity UI. It draws the task's radio-button icon, fills a shared
 * info panel when the entry is clicked, sends do-task requests to the server, and shows the result
 * animation when an acknowledgement is handed to OnRecvTaskDoAck. The QuestTaskId setter must run
 * before SetObj, because SetObj calls Refresh, which reads config, monsterConfig and icon.
 * OnQuestTaskClick caches panel widgets in fields that Refresh later recolours and redraws from
 * Hero's state. One static animation object and the static dialog texts are shared by every
 * instance, so whichever instance wrote them last is the one every Refresh updates.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using QuadeNo;

public class QuestTask : MonoBehaviour
{
    /// <summary>
    /// Key for the config lookup and for Hero's per-task progress; set only through QuestTaskId.
    /// </summary>
    private byte questTaskId;
    /// <summary>
    /// Task template loaded by the QuestTaskId setter; almost every method reads it without a null
    /// check, so the setter must have run.
    /// </summary>
    private SQuestTaskTemplate config;
    /// <summary>
    /// Whether this is null picks the display throughout: null shows a count progress bar, non-null
    /// shows the target monster's remaining HP.
    /// </summary>
    private SMonsterTemplate monsterConfig;

    // assets
    private Transform questInfoPanel;
    /// <summary>
    /// Looked up again on each click from the shared info panel, so it always matches the panel
    /// passed to SetObj.
    /// </summary>
    private SpriteLink spriteLink;

    /// <summary>
    /// These four bar widgets are only assigned in OnQuestTaskClick; Refresh treats a non-null
    /// percentText or bloodPrecent as proof that all four are cached.
    /// </summary>
    private SpriteText percentText; 		
    private SpriteText bloodPrecent;		
    private PackedSprite panelBar;
    private PackedSprite bloodBar;
    
    /// <summary>
    /// Its frame encodes both the task kind and its state relative to the hero (see Refresh);
    /// assigned in SetObj and used by Refresh without a check.
    /// </summary>
    private PackedSprite icon; // radio icon
    /// <summary>
    /// Selection marker, shown and hidden by scale; it stays null until SetObj runs, which
    /// OnQuestTaskValueChange uses to ignore the event.
    /// </summary>
    private PackedSprite choosed;

    private SpriteText goldReward;
    private SpriteText expReward;
    private SpriteText rewardProp; // 好像已经废了，所以下文有隐藏的语句
    /// <summary>
    /// Reward widgets are hidden at the start of every click and only the set that matches the
    /// award kind is shown again.
    /// </summary>
    private PackedSprite equipRewardQuality; 
    private PackedSprite equipRewardIcon;
    private SpriteText equipRewardNum;
    private PackedSprite itemRewardQuality; 
    private PackedSprite itemRewardIcon;
    private SpriteText itemRewardNum;
    
    private UIButton equipRewardBtn;
    private UIButton itemRewardBtn;

    private UIButton closeAnimBtn;
    private UIButton getOverBtn;    
    private UIButton doAgainBtn;

    /// <summary>
    /// Condition texts turn CONDITION_RED through ColorManager when the hero falls short; OnDestroy
    /// unregisters them.
    /// </summary>
    private SpriteText energyCondition; 
    private SpriteText friendCondition; 
    private SpriteText equip1ShowText; // 显示持有装备和要求的文字
    private SpriteText equip2ShowText; // 显示持有装备和要求的文字
    private SpriteText levelCondText;
    /// <summary>
    /// Static, so a dialog opened from any task instance is redrawn by any instance's Refresh or
    /// RefreshEquipNum.
    /// </summary>
    private static SpriteText buyDialogAmountText; // 用于买装备时显示拥有数量的文字，装备id要一致
    private static SpriteText inuseText; // 用于买装备时显示在使用数量的文字，装备id要一致
    private static SpriteText lackForceText; // 用于买装备时显示战力不足的文字
    
    /// <summary>
    /// The single result animation shared by all instances; null means none is on screen. It is
    /// created lazily in OnRecvTaskDoAck and cleared by DestroyAnim or DestroyAnimStatic.
    /// </summary>
    private static GameObject anim;
    private GameObject epRecoverObj; // 体力恢复窗口
    private GameObject hpRecoverObj; // HP恢复窗口
    private UIButton gemRechargeBtn; // 充值按钮

    /// <summary>
    /// Widgets cached from anim on each acknowledgement; questBg and combat are read back on the
    /// next acknowledgement to replay their tweens.
    /// </summary>
    private SpriteLink animSpriteLink;
    private SpriteText animPercent;
    private SpriteText noExp;
    private PackedSprite questBg;
    private PackedSprite animBar;
    private PackedSprite combat;
    private PackedSprite sword;
    private PackedSprite win;
    private PackedSprite lost;

    /// <summary>
    /// The "MoveRight" tween on anim; its completion calls DestroyAnim on the instance that created
    /// the animation.
    /// </summary>
    private iTweenEvent outAction;
    private Vector3 lostPos;
    private Vector3 lostSca;
    private Vector3 winPos;
    private Vector3 winSca;

    /// <summary>
    /// Progress snapshot taken when the panel opens and after each acknowledgement; the finished
    /// test only fires when the new progress exceeds this value.
    /// </summary>
    private uint lastTaskParam;

    /// <summary>
    /// Equipment id of the most recently opened equipment dialog; Refresh uses it to redraw that
    /// dialog's static texts.
    /// </summary>
    private static ushort nowBuyingEquipId = 0;
    
    /// <summary>
    /// Non-null blocks a second dialog from opening. Once the dialog's GameObject is destroyed,
    /// Unity's bool conversion yields false and another can open.
    /// </summary>
    private GameObject rewardObj;
    private GameObject equipBuyObj;

    /// <summary>
    /// Lets other code check whether a result animation is currently showing.
    /// </summary>
    public static GameObject NowAnim
    {
        get { return anim;}
    }
    /// <summary>
    /// Read from Hero on every access rather than cached, so it always reflects the latest progress
    /// the hero holds.
    /// </summary>
    public uint TaskParam
    {
        get { return Hero.Instance().GetQuestTaskParam(questTaskId); }
    }

    /// <summary>
    /// The setter loads both templates. The rest of the class treats a null monsterConfig as a task
    /// without a monster target.
    /// </summary>
    public byte QuestTaskId
    {
        set 
        {
            questTaskId = value;
            config = ConfigInstance.Instance().GetQuestTaskById(questTaskId);
            monsterConfig = ConfigInstance.Instance().GetMonsterById(config.dwTargetMonsterId);
        }
        get 
        {
            return questTaskId;
        }
    }

    /// <summary>
    /// Only adds the component to a new "Task" object; the caller still has to set QuestTaskId and
    /// call SetObj before any other member is used.
    /// </summary>
    public static QuestTask CreateQuestTask()
    {
        GameObject gameObj = new GameObject("Task");
        QuestTask quest = gameObj.AddComponent<QuestTask>();

        return quest;
    }

    /// <summary>
    /// buyDialogAmountText is static, so this removes whichever dialog text was assigned last, not
    /// necessarily one this instance opened.
    /// </summary>
    void OnDestroy()
    {
        ColorManager.Instance().RemoveText(levelCondText);
        ColorManager.Instance().RemoveText(equip1ShowText);
        ColorManager.Instance().RemoveText(friendCondition);
        ColorManager.Instance().RemoveText(energyCondition);
        ColorManager.Instance().RemoveText(buyDialogAmountText);
    }

    /// <summary>
    /// Wires the radio button so that a click invokes OnQuestTaskClick by name and a value change
    /// goes through the delegate. It then caches the icon and marker and draws the icon's state.
    /// </summary>
    public void SetObj(UIRadioBtn button, Transform inputQuestInfoPanel)
    {
        questInfoPanel = inputQuestInfoPanel;
        button.scriptWithMethodToInvoke = this;
        button.methodToInvoke = "OnQuestTaskClick";
        EZValueChangedDelegate del = new EZValueChangedDelegate(OnQuestTaskValueChange);
        button.SetValueChangedDelegate(del);

        icon = button.transform.Find("QuestIcon").GetComponent<PackedSprite>();
        icon.gameObject.SetActiveRecursively(true);
        choosed = button.transform.Find("Choose").GetComponent<PackedSprite>();		
        choosed.gameObject.SetActiveRecursively(true);
        // Zero scale hides the marker while keeping it active, so OnQuestTaskValueChange can show
        // it by scale and play its animation.
        choosed.transform.localScale = Vector3.zero;

        // Needs icon, which was assigned just above.
        Refresh();
    }

    /// <summary>
    /// Shows the marker at full scale and replays its animation when this radio becomes selected,
    /// hides it otherwise, and then refreshes the panel's scroll list.
    /// </summary>
    public void OnQuestTaskValueChange(IUIObject sender)
    {
        UIRadioBtn button = sender as UIRadioBtn;
        if (null == choosed)
        {
            // dummy radio, just do nothing
            return;
        }
        choosed.transform.localScale = (button.Value) ? Vector3.one : Vector3.zero;
        if (button.Value)
        {
            choosed.PlayAnim(0);
        }

        QuestsPanel.Instance().RefreshScrollList();
    }

    /// <summary>
    /// Fills the shared info panel with this task's name, rewards, progress or monster HP,
    /// requirements and level label, and enables the go button when the task is reachable.
    /// </summary>
    public void OnQuestTaskClick()
    {
        // Taken first, so a later acknowledgement is compared against the progress as it stood
        // when the panel opened.
        lastTaskParam = TaskParam;

        #region Task info panel
        // Marks this instance as QuestsPanel's current task.
        QuestsPanel.Instance().NowQuestTask = this;

        // 点击后推出任务介绍面板
        spriteLink = questInfoPanel.gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;

        SpriteText spriteText = spriteLink.GetSpriteText("name");
        LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, config.strName);

        // 进度条
        percentText = spriteLink.GetSpriteText("percent");
        bloodPrecent = spriteLink.GetSpriteText("bloodPrecent");
        panelBar = spriteLink.GetPackedSprite("progress");
        bloodBar = spriteLink.GetPackedSprite("blood");
        // 可领取奖励
        goldReward = spriteLink.GetSpriteText("goldReward");
        expReward = spriteLink.GetSpriteText("expReward");
        rewardProp = spriteLink.GetSpriteText("rewardProb");
        // Every reward widget is hidden first because the panel is shared between tasks; otherwise
        // widgets shown for a previous task's award would stay visible.
        rewardProp.gameObject.SetActiveRecursively(false); 	// 目前未支持
        equipRewardQuality = spriteLink.GetPackedSprite("equipRewardQuality");
        equipRewardQuality.gameObject.SetActiveRecursively(false);
        equipRewardIcon = spriteLink.GetPackedSprite("equipRewardIcon");
        equipRewardIcon.gameObject.SetActiveRecursively(false);
        equipRewardNum = spriteLink.GetSpriteText("equipRewardNum");
        equipRewardNum.gameObject.SetActiveRecursively(false);
        itemRewardQuality = spriteLink.GetPackedSprite("itemRewardQuality");
        itemRewardQuality.gameObject.SetActiveRecursively(false);
        itemRewardIcon = spriteLink.GetPackedSprite("itemRewardIcon");
        itemRewardIcon.gameObject.SetActiveRecursively(false);
        itemRewardNum = spriteLink.GetSpriteText("itemRewardNum");
        itemRewardNum.gameObject.SetActiveRecursively(false);
        equipRewardBtn = spriteLink.GetButton("equipBtn");
        equipRewardBtn.gameObject.SetActiveRecursively(false);
        itemRewardBtn = spriteLink.GetButton("itemBtn");
        itemRewardBtn.gameObject.SetActiveRecursively(false);
        
        goldReward.Text = "" + config.dwAwardGold;
        // The award id is checked as equipment first, then as an item; if it is neither, no award
        // widgets are shown and only gold is filled in.
        if (Consts.IsEquip(config.dwAwardItem))
        {
            if (config.dwAwardItemNum != 0)
            {
                equipRewardNum.gameObject.SetActiveRecursively(true);
                equipRewardNum.Text = "" + config.dwAwardItemNum;
            }
            equipRewardQuality.gameObject.SetActiveRecursively(true);
            equipRewardIcon.gameObject.SetActiveRecursively(true);
            SEquipTemplate equipTemplate = ConfigInstance.Instance().GetEquipTemplate(config.dwAwardItem);
            // PlayAnim(0) then PauseAnim freezes the sprite, so SetCurFrame picks a static frame.
            // Quality 1 maps to frame 0.
            equipRewardQuality.PlayAnim(0);
            equipRewardQuality.PauseAnim();
            equipRewardQuality.SetCurFrame(equipTemplate.byQuality - 1);
            equipRewardIcon.PlayAnim(0);
            equipRewardIcon.PauseAnim();
            // strIcon is a 1-based number stored as text, so "12" selects frame 11. int.Parse
            // throws FormatException on non-numeric text.
            equipRewardIcon.SetCurFrame(int.Parse(equipTemplate.strIcon) - 1);   
            equipRewardBtn.gameObject.SetActiveRecursively(true);
            EZValueChangedDelegate del = new EZValueChangedDelegate(OnRewardClick);
            // The id travels in Data so OnRewardClick can recover it; that method unboxes Data as
            // ushort, which only succeeds if the boxed value is exactly a ushort.
            equipRewardBtn.Data = (ushort)(equipTemplate.dwItemId);
            equipRewardBtn.SetValueChangedDelegate(del);
        }
        else if (Consts.IsItem(config.dwAwardItem))
        {
            if (config.dwAwardItemNum != 0)
            {
                itemRewardNum.gameObject.SetActiveRecursively(true);
                itemRewardNum.Text = "" + config.dwAwardItemNum;
            }
            itemRewardQuality.gameObject.SetActiveRecursively(true);
            itemRewardIcon.gameObject.SetActiveRecursively(true);
            SItemTemplate itemTp = ConfigInstance.Instance().GetItemTemplate(config.dwAwardItem);
            itemRewardIcon.PlayAnim(0);
            itemRewardIcon.PauseAnim();
            itemRewardIcon.SetCurFrame(int.Parse(itemTp.strIcon) - 1);
            
            itemRewardBtn.gameObject.SetActiveRecursively(true);
            EZValueChangedDelegate del = new EZValueChangedDelegate(OnRewardClick);
            equipRewardBtn.Data = itemTp.dwItemId;
            equipRewardBtn.SetValueChangedDelegate(del);
        }

        // 处理progress和blood
        if (null == monsterConfig)
        {
            // 显示进度
            bloodPrecent.gameObject.SetActiveRecursively(false);
            bloodBar.gameObject.SetActiveRecursively(false);
            panelBar.gameObject.SetActiveRecursively(true);
            percentText.gameObject.SetActiveRecursively(true);
            panelBar.Color = Consts.ORIGINAL_COLOR;
            percentText.Text = "" + TaskParam + "/" + config.dwTaskCount;
            // Fraction of the count done, used as the bar's x-scale. For example, 3 of 5 gives
            // 0.6. Float division by a zero dwTaskCount gives infinity or NaN rather than
            // throwing.
            float barPercent = (float)TaskParam / (float)config.dwTaskCount;
            panelBar.transform.localScale = new Vector3(barPercent, 1.0f, 1.0f);
            // Only exact equality with dwTaskCount shows 0; any other progress shows dwAwardExp.
            if (TaskParam == config.dwTaskCount)
            {
                expReward.Text = "0";  // 如果已经最后一个任务并且已经做完，经验显示为0 
            }
            else
            {
                expReward.Text = "" + config.dwAwardExp;
            }
        }
        else
        {
            // 显示血量,打怪物的任务都默认为全血满血
            panelBar.gameObject.SetActiveRecursively(false);
            percentText.gameObject.SetActiveRecursively(false);
            bloodBar.gameObject.SetActiveRecursively(true);
            bloodPrecent.gameObject.SetActiveRecursively(true);
            bloodBar.Color = Consts.REDIFY_COLOR;
            // Remaining HP is clamped before subtracting so the unsigned value cannot wrap. For
            // example, HP 100 with progress 30 gives 70 and a scale of 0.7, while progress of 100
            // or more gives 0.
            uint bloodNum = TaskParam >= monsterConfig.dwHP ? 0 : monsterConfig.dwHP - TaskParam;
            bloodNum = (uint)(bloodNum < 0 ? 0 : bloodNum);
            bloodPrecent.Text = "" + bloodNum + "/" + monsterConfig.dwHP;
            float barPercent = (float)bloodNum / (float)monsterConfig.dwHP;
            bloodBar.transform.localScale = new Vector3(barPercent, 1.0f, 1.0f);
            if (bloodNum == 0)
            {
                expReward.Text = "0";  // 如果已经最后一个任务并且已经做完，经验显示为0 
            }
            else
            {
                expReward.Text = "" + config.dwAwardExp;
            }
        }

        // 显示需求
        energyCondition = spriteLink.GetSpriteText("EP");
        energyCondition.Text = "" + config.dwCostEP;
        friendCondition = spriteLink.GetSpriteText("friends");
        // Shows followers owned against followers required, for example "4/5"; Refresh later
        // colours it red when the count is short.
        friendCondition.Text = "" + Hero.Instance().AllFollows.Count + "/" + config.wFriends;


        PackedSprite equip1Quality = spriteLink.GetPackedSprite("equip1Quality");
        PackedSprite equip1Icon = spriteLink.GetPackedSprite("equip1Icon");
        equip1ShowText = spriteLink.GetSpriteText("equip1Num");
        UIButton equip1Button = spriteLink.GetButton("equip1Btn");
        // A first equipment id of zero means there is no equipment requirement, and the whole slot
        // is hidden.
        if (config.wEquipId[0] != 0)
        {
            SEquipTemplate equipTemplate = ConfigInstance.Instance().GetEquipTemplate(config.wEquipId[0]);
            equip1Quality.PlayAnim(0);
            equip1Quality.PauseAnim();
            equip1Quality.SetCurFrame(equipTemplate.byQuality - 1);
            equip1Icon.PlayAnim(0);
            equip1Icon.PauseAnim();
            equip1Icon.SetCurFrame(int.Parse(equipTemplate.strIcon) - 1);
            // Shows equipment owned against equipment required, for example "1/2".
            equip1ShowText.Text = "" + Hero.Instance().GetEquipAmountByID(config.wEquipId[0])
                                    + "/" + config.wEquipNum[0];
            EZValueChangedDelegate del = new EZValueChangedDelegate(OnEquipClick);
            equip1Button.Data = config.wEquipId[0];
            equip1Button.SetValueChangedDelegate(del);
            equip1Quality.Hide(false);
            equip1Icon.Hide(false);
            equip1ShowText.Hide(false);
            equip1Button.Hide(false);
        }
        else
        {
            equip1Quality.Hide(true);
            equip1Icon.Hide(true);
            equip1ShowText.Hide(true);
            equip1Button.Hide(true);
        }
        
        // 任务等级
        SpriteText questLevelText = spriteLink.GetSpriteText("questLevel");
        // Splits the task id into groups of ten, with a multiple of ten shown as step 10 of the
        // previous group. For example, 23 gives "3 - 3", 20 gives "2 - 10" and 1 gives "1 - 1".
        UInt32 tmpTaskId = config.dwTaskId;
        if ((tmpTaskId % 10) == 0)
        {
            questLevelText.Text = "" + (tmpTaskId / 10) + " - 10";
        }
        else
        {
            questLevelText.Text = "" + (tmpTaskId / 10 + 1) + " - "
                                + (tmpTaskId % 10);
        }
        levelCondText = spriteLink.GetSpriteText("nowLevel");
        levelCondText.Text = "" + config.wUnlockLevel;
        if (Hero.Instance().Level < config.wUnlockLevel)
        {
            ColorManager.Instance().SetTextColor(levelCondText, Consts.CONDITION_RED);
        }
        else
        {
            ColorManager.Instance().ResetTextColor(levelCondText);
        }
        // doBtn as go button
        UIButton doBtn = spriteLink.GetButton("doBtn");
        // Compares the task id, cast to byte, with the hero's current quest task id. If the hero
        // is at 5, tasks 1 to 5 get a working button and task 6 is disabled.
        if ((byte)config.dwTaskId > Hero.Instance().m_Prop.byQuestTaskId)
        {
            doBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        }
        else
        {
            doBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
            doBtn.scriptWithMethodToInvoke = this;
            doBtn.methodToInvoke = "OnDoTaskClick";
        }

        // Applies the condition colours and redraws the bars using the widgets cached above.
        Refresh();
        #endregion
    }

    /// <summary>
    /// Opens the bag equipment dialog for the task's award. Buy and sell controls are hidden, the
    /// sell price is shown, and nowBuyingEquipId is set so Refresh redraws this dialog.
    /// </summary>
    public void OnRewardClick(IUIObject sender)
    {
        if (rewardObj)
        {
            return;
        }

        // Throws InvalidCastException unless the button's Data holds a boxed ushort.
        ushort equipId = (ushort)((IEZDragDrop)sender).Data;
        nowBuyingEquipId = equipId;

        SEquipTemplate equip = ConfigInstance.Instance().GetEquipTemplate(equipId);
        rewardObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_04BagEquipBuy)) as GameObject;
        SpriteLink sl = rewardObj.GetComponent<SpriteLink>();
        
        SpriteText name = sl.GetSpriteText("name");
        name.Color = Consts.GetColorByQuality(equip.byQuality);
        LanguageManager.Instance().SetSpriteTextWithStringId(name, equip.strName);

        PackedSprite icon = sl.GetPackedSprite("icon");
        icon.PlayAnim(0);
        icon.PauseAnim();
        icon.SetCurFrame(int.Parse(equip.strIcon) -1);

        PackedSprite iconRank = sl.GetPackedSprite("quality");
        iconRank.PlayAnim(0);
        iconRank.PauseAnim();
        iconRank.SetCurFrame(equip.byQuality-1);

        buyDialogAmountText = sl.GetSpriteText("num");
        // The owned amount stays hidden in the reward view, whereas OnEquipClick shows it.
        buyDialogAmountText.gameObject.SetActiveRecursively(false);
        name = sl.GetSpriteText("unlockLevel");
        name.Text = "" + equip.wUnlockLevel;

        name = sl.GetSpriteText("attack");
        name.Text = "" + equip.dwAP;
        name = sl.GetSpriteText("defence");
        name.Text = "" + equip.dwDP;

        name = sl.GetSpriteText("buyPrice");
        name.gameObject.SetActiveRecursively(false);
        PackedSprite buySprite = sl.GetPackedSprite("buy");
        buySprite.gameObject.SetActiveRecursively(false);

        name = sl.GetSpriteText("sellPrice");
        name.Text = "" + equip.dwSellPrice;
        
        inuseText = sl.GetSpriteText("inuse");
        inuseText.Text = "" + Hero.Instance().GetEquipInUseByID(equip.dwItemId);
        lackForceText = sl.GetSpriteText("lackForce");
        lackForceText.gameObject.SetActiveRecursively(false);

        UIButton exitButton = sl.GetButton("exitBtn");
        UIButton firstButton = sl.GetButton("firstSellBtn");
        UIButton secondButton = sl.GetButton("secondSellBtn");
        UIButton thirdButton = sl.GetButton("thirdSellBtn");
        firstButton.gameObject.SetActiveRecursively(false);
        secondButton.gameObject.SetActiveRecursively(false);
        thirdButton.gameObject.SetActiveRecursively(false);

        // 最后调整模式
        ModuleDialogManager.Instance().ShowCustomModuleDialog(rewardObj, exitButton, null);
        // Redraws the static in-use and lack-force texts for the equipment id stored just above.
        Refresh();
    }

    /// <summary>
    /// Only sends the do-task request; nothing in the UI changes here. OnClickDoAgainBtn sends the
    /// same request.
    /// </summary>
    private void OnDoTaskClick()
    {
        Utility.DebugStr("Do quest task: " + QuestTaskId);
        PacketBuilder pb = new PacketBuilder();
        GMNetManager.Instance().SendData(pb.CGQuestTaskDoReq(QuestTaskId), pb.GetPacket());
    }

    /// <summary>
    /// Handles one acknowledgement. It creates the result animation or replays the one already
    /// showing, fills in HP, gold, exp and loot, draws the new progress, and plays the completion
    /// effect when this acknowledgement finished the task.
    /// </summary>
    public void OnRecvTaskDoAck(GC_QUEST_TASK_DO_ACK Data)
    {
        // The server's new task progress, or damage dealt for monster tasks; every bar and the
        // finished test below are based on it.
        uint lastProgress = Data.dwTaskParm;
        if (null == QuestsPanel.Instance())
        {
            // 点的时候返回太快
            return;
        }
        // Prefab choice: destination type 1 uses Quest03, type 2 uses Quest02 for a boss and
        // Quest01 otherwise. Any other type logs and returns early, so lastTaskParam is not
        // updated.
        if (null == anim)
        {
            if (config.byTaskDestType == 1)
            {
                anim = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Quest03)) as GameObject;
            }
            else if (config.byTaskDestType == 2)
            {
                if (null == monsterConfig)
                {
                    Debug.LogError("Config not got, monsterId: " + config.dwTargetMonsterId);
                    return;
                }
                if (monsterConfig.isBoss)
                {
                    anim = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Quest02)) as GameObject;
                }
                else
                {
                    anim = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Quest01)) as GameObject;
                }

            }
            else
            {
                Debug.LogError("Config error! Quest task dest type is: " + config.byTaskDestType);
                return;
            }

            // A z of -150 puts the animation in front of the panel.
            anim.transform.localPosition = new Vector3(0, 0, -150f);
            // The completion hooks are added only when the animation is created, so DestroyAnim is
            // called on the instance that created it.
            outAction = iTweenEvent.GetEvent(anim, "MoveRight");
            outAction.Values.Add("oncomplete", "DestroyAnim");
            outAction.Values.Add("oncompletetarget", gameObject);
            animSpriteLink = anim.GetComponent<SpriteLink>();
        }
        else
        {
            // Replays the existing animation instead of creating a new one. This relies on questBg
            // and combat having been cached by an earlier call.
            iTweenEvent[] eles = questBg.gameObject.GetComponentsInChildren<iTweenEvent>();
            iTweenEvent[] eles2 = combat.gameObject.GetComponentsInChildren<iTweenEvent>();

            for (int i = 0; i < eles.Length; i++)
            {
                bool destroied = false;
                for (int j = 0; j < eles2.Length; j++)
                {
                    if (eles[i] == eles2[j])
                    {
                        destroied = true;
                        break;
                    }
                }
                if (!destroied)
                {
                    // The 1.75 s delay is shortened only while Play starts and is then restored,
                    // so background tweens outside combat start sooner on a replay but keep their
                    // configured delay.
                    eles[i].delay -= 1.75f;
                    eles[i].Play();
                    eles[i].delay += 1.75f;
                }
            }
            for (int j = 0; j < eles2.Length; j++)
            {
                // Combat is flattened to zero width and its tweens are played with no delay, so it
                // grows in again at once; the zeroed delay stays on those tweens afterwards.
                combat.gameObject.transform.localScale = new Vector3(0, combat.gameObject.transform.localScale.y, combat.gameObject.transform.localScale.z);
                eles2[j].delay = 0;
                eles2[j].Play();
            }

            if (closeAnimBtn)
            {
                iTweenEvent ie = closeAnimBtn.gameObject.GetComponentInChildren<iTweenEvent>();
                // Both buttons shrink to zero and their own tweens scale them back in.
                closeAnimBtn.gameObject.transform.localScale = new Vector3(0f, 0f, closeAnimBtn.gameObject.transform.localScale.z);
                ie.Play();
            }
            if (doAgainBtn)
            {
                iTweenEvent ie = doAgainBtn.gameObject.GetComponentInChildren<iTweenEvent>();
                doAgainBtn.gameObject.transform.localScale = new Vector3(0f, 0f, doAgainBtn.gameObject.transform.localScale.z);
                ie.Play();
            }
        }

        // Fetched again on both paths because the replay branch skips the creation block.
        animSpriteLink = anim.GetComponent<SpriteLink>();
        SpriteText title = animSpriteLink.GetSpriteText("title");
        LanguageManager.Instance().SetSpriteTextWithStringId(title, config.strName);

        noExp = animSpriteLink.GetSpriteText("noExp");
        noExp.gameObject.SetActiveRecursively(false);

        questBg = animSpriteLink.GetPackedSprite("bg");
        combat = animSpriteLink.GetPackedSprite("combat");

        closeAnimBtn = animSpriteLink.GetButton("closeBtn");
        closeAnimBtn.scriptWithMethodToInvoke = this;
        closeAnimBtn.methodToInvoke = "OnClickCloseBtn";

        // Count tasks get the get-over button; once progress has reached dwTaskCount the button is
        // hidden and nulled and the no-exp message is shown.
        if (null == monsterConfig)
        {
            getOverBtn = animSpriteLink.GetButton("getOverBtn");
            getOverBtn.scriptWithMethodToInvoke = this;
            getOverBtn.methodToInvoke = "OnClickGetOverBtn";
            if (lastProgress >= config.dwTaskCount)
            {
                noExp.gameObject.SetActiveRecursively(true);
                LanguageManager.Instance().SetSpriteTextWithStringId(noExp, "static.noExp");
                getOverBtn.gameObject.SetActiveRecursively(false);
                getOverBtn = null;
            }
        }
        else
        {
            // For a monster task, zero progress shows the no-exp message.
            if (lastProgress <= 0)
            {
                noExp.gameObject.SetActiveRecursively(true);
                LanguageManager.Instance().SetSpriteTextWithStringId(noExp, "static.noExp");
            }

            GameObject resultObj = null;
            // byWin 1 loads the win overlay and 0 the lose overlay; any other value adds no
            // overlay.
            if (Data.byWin == 1)
            {
                resultObj = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Anim_25Win)) as GameObject;
            }
            else if (Data.byWin == 0)
            {
                resultObj = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Anim_24Lose)) as GameObject;
            }
            if (resultObj)
            {
                // Parenting to anim means Unity destroys the overlay together with the animation.
                resultObj.transform.parent = anim.transform;
                resultObj.transform.localPosition = new Vector3(0, 0, -30f);
            }
        }

        doAgainBtn = animSpriteLink.GetButton("doAgainBtn");
        doAgainBtn.scriptWithMethodToInvoke = this;
        doAgainBtn.methodToInvoke = "OnClickDoAgainBtn";

        // hp
        SpriteText hp = animSpriteLink.GetSpriteText("hp");
        // Positive values get an explicit "+"; zero and negative values print as they are.
        if (Data.nSelfHPLose > 0)
        {
            hp.Text = "+" + Data.nSelfHPLose;
        }
        else
        {
            hp.Text = "" + Data.nSelfHPLose;
        }

        // gold
        SpriteText money = animSpriteLink.GetSpriteText("money");
        money.Text = "" + Data.dwGoldGot;

        // exp
        SpriteText exp = animSpriteLink.GetSpriteText("exp");
        exp.Text = "" + Data.dwExpGot;

        // loot
        SpriteText info = animSpriteLink.GetSpriteText("info");
        SpriteText loot = animSpriteLink.GetSpriteText("loot");
        SpriteText itemName = animSpriteLink.GetSpriteText("itemName");
        SpriteText itemNum = animSpriteLink.GetSpriteText("itemNum");
        PackedSprite itemIcon = animSpriteLink.GetPackedSprite("icon");
        PackedSprite itemRank = animSpriteLink.GetPackedSprite("iconRank");
        SpriteText equipNum = animSpriteLink.GetSpriteText("equipNum");
        PackedSprite equipIcon = animSpriteLink.GetPackedSprite("equipIcon");
        PackedSprite equipRank = animSpriteLink.GetPackedSprite("equipIconRank");
        // With no loot, only the "static.noLoot" info text is shown and every loot widget is
        // hidden.
        if (Data.wItemCount <= 0)
        {
            loot.gameObject.SetActiveRecursively(false);
            info.gameObject.SetActiveRecursively(true);
            itemName.gameObject.SetActiveRecursively(false);
            itemNum.gameObject.SetActiveRecursively(false);
            itemIcon.gameObject.SetActiveRecursively(false);
            itemRank.gameObject.SetActiveRecursively(false);
            equipNum.gameObject.SetActiveRecursively(false);
            equipIcon.gameObject.SetActiveRecursively(false);
            equipRank.gameObject.SetActiveRecursively(false);
            LanguageManager.Instance().SetSpriteTextWithStringId(info, "static.noLoot");
             
        }
        else
        {
            loot.gameObject.SetActiveRecursively(true);
            info.gameObject.SetActiveRecursively(false);
            itemName.gameObject.SetActiveRecursively(true);
            LanguageManager.Instance().SetSpriteTextWithStringId(loot, "static.loot");
            itemNum.Text = "" + Data.wItemCount;
            // Credits the loot to Hero locally before it is displayed.
            Hero.Instance().AddRewardItemOrEquip(config.dwAwardItem, Data.wItemCount);
            if (Consts.IsEquip(config.dwAwardItem))
            {
                itemNum.gameObject.SetActiveRecursively(false);
                itemIcon.gameObject.SetActiveRecursively(false);
                itemRank.gameObject.SetActiveRecursively(false);
                equipNum.gameObject.SetActiveRecursively(true);
                equipIcon.gameObject.SetActiveRecursively(true);
                equipRank.gameObject.SetActiveRecursively(true);

                SEquipTemplate equipTp = ConfigInstance.Instance().GetEquipTemplate(config.dwAwardItem);
                LanguageManager.Instance().SetSpriteTextWithStringId(itemName, equipTp.strName);
                equipNum.Text = "" + Data.wItemCount;
                equipIcon.PlayAnim(0);
                equipIcon.PauseAnim();
                equipIcon.SetCurFrame(int.Parse(equipTp.strIcon) - 1);
                equipRank.PlayAnim(0);
                equipRank.PauseAnim();
                equipRank.SetCurFrame(equipTp.byQuality - 1);
            }
            else if (Consts.IsItem(config.dwAwardItem))
            {
                itemNum.gameObject.SetActiveRecursively(true);
                itemIcon.gameObject.SetActiveRecursively(true);
                itemRank.gameObject.SetActiveRecursively(true);
                equipNum.gameObject.SetActiveRecursively(false);
                equipIcon.gameObject.SetActiveRecursively(false);
                equipRank.gameObject.SetActiveRecursively(false);

                SItemTemplate itemTp = ConfigInstance.Instance().GetItemTemplate(config.dwAwardItem);
                LanguageManager.Instance().SetSpriteTextWithStringId(itemName, itemTp.strName);
                itemNum.Text = "" + Data.wItemCount;
                itemIcon.PlayAnim(0);
                itemIcon.PauseAnim();
                itemIcon.SetCurFrame(int.Parse(itemTp.strIcon) - 1);
                itemRank.PlayAnim(0);
                itemRank.PauseAnim();
                itemRank.SetCurFrame(itemTp.byQuality - 1);

            }
        }
        
        animPercent = animSpriteLink.GetSpriteText("precent");
        animBar = animSpriteLink.GetPackedSprite("progress");
        // Uses the same bar math as the info panel, but based on lastProgress from the
        // acknowledgement.
        if (null == monsterConfig)
        {
            animBar.Color = Consts.ORIGINAL_COLOR;
            animPercent.Text = "" + lastProgress + "/" + config.dwTaskCount;
            float barPercent = (float)lastProgress / (float)config.dwTaskCount;
            animBar.transform.localScale = new Vector3(barPercent, 1.0f, 1.0f);
        }
        else
        {
            animBar.Color = Consts.REDIFY_COLOR;
            uint bloodNum = lastProgress >= monsterConfig.dwHP ? 0 : monsterConfig.dwHP - lastProgress;
            bloodNum = (uint)(bloodNum < 0 ? 0 : bloodNum);
            animPercent.Text = "" + bloodNum + "/" + monsterConfig.dwHP;
            float barPercent = (float)bloodNum / (float)monsterConfig.dwHP;
            animBar.transform.localScale = new Vector3(barPercent, 1.0f, 1.0f);
        }

        PackedSprite image = animSpriteLink.GetPackedSprite("image");
        // Type 1 shows the hero's avatar frame, chosen by gender and race. Type 2 shows the
        // monster's icon, using strIcon directly as the frame index without subtracting 1.
        if (config.byTaskDestType == 1)
        {
            image.PlayAnim(0);
            image.PauseAnim();
            // 把任务的人展示出来
            image.SetCurFrame(Consts.GetRoleAvatar(Hero.Instance().m_Info.byGender, Hero.Instance().m_Info.byRace));
        }
        else if (config.byTaskDestType == 2)
        {
            image.PlayAnim(0);
            image.PauseAnim();
            image.SetCurFrame(int.Parse(monsterConfig.strIcon));
        }

        // A task counts as finished here only when the progress grew with this ack and reached
        // dwTaskCount or left the monster with no HP.
        bool finished = false;
        // For example, with lastTaskParam 4, dwTaskCount 5 and an acknowledgement of 5, the task
        // counts as finished. Doing it again while already at 5 gives 5, which is not greater than
        // 5, so it does not.
        if (null == monsterConfig) // 和怪物无关
        {
            if (lastProgress > lastTaskParam
                && lastProgress == config.dwTaskCount)
            {
                finished = true;
            }
        }
        else
        {
            if (lastProgress > lastTaskParam)
            {
                // For example, with HP 100, a previous progress of 90 and an acknowledgement of
                // 100, the remaining HP is 0 and the task counts as finished.
                uint bloodNum = lastProgress >= monsterConfig.dwHP ? 0 : monsterConfig.dwHP - lastProgress;
                bloodNum = (uint)(bloodNum < 0 ? 0 : bloodNum);
                if (bloodNum <= 0)
                {
                    finished = true;
                }
            }
        }

        if (finished)
        {
            // The one-second delay holds the slide-out briefly while the completion prefab appears
            // on top at z -1100.
            outAction.delay = 1.0f;
            OnClickCloseBtn();
            GameObject completed = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Mission_Complete)) as GameObject;
            completed.transform.localPosition = new Vector3(0, 0, -1100f);
            // Pushes a task help trigger whose value is the acknowledged task id plus one, for
            // example 7 becomes 8.
            HitDestroyWhenAnimEnd.PushLevelAndTaskHelpModuleTrigger(new HelpModuleTriggerCondition { condType = HelpModuleTriggerConditionType.Cond_Task, condValue = (int)Data.dwTaskId + 1 });
        }

        // Stored so the next acknowledgement, for example after "do again", is compared against
        // this result.
        lastTaskParam = lastProgress;

        Refresh();
    }

    /// <summary>
    /// Only starts the slide-out; anim stays non-null until the tween completes and calls
    /// DestroyAnim.
    /// </summary>
    public void OnClickCloseBtn()
    {
        outAction.Play();
    }

    // call back of outAction, to destroy anim
    public void DestroyAnim()
    {
        if (null != anim)
        {
            Destroy(anim);
            anim = null;
        }
    }

    /// <summary>
    /// Does the same as DestroyAnim without needing an instance, for code that has to clear the
    /// shared animation.
    /// </summary>
    public static void DestroyAnimStatic()
    {
        if (null != anim)
        {
            Destroy(anim);
            anim = null;
        }
    }

    /// <summary>
    /// Sends the same request as OnDoTaskClick. The acknowledgement then arrives while anim is
    /// still set, so the replay branch runs.
    /// </summary>
    public void OnClickDoAgainBtn()
    {
        Utility.DebugStr("Do quest task: " + QuestTaskId);
        PacketBuilder pb = new PacketBuilder();
        GMNetManager.Instance().SendData(pb.CGQuestTaskDoReq(QuestTaskId), pb.GetPacket());
    }

    /// <summary>
    /// Passes 1 as the extra argument to CGQuestTaskDoReq. Its button is hidden once a count task
    /// is complete.
    /// </summary>
    public void OnClickGetOverBtn()
    {
        Utility.DebugStr("Do quest task: " + QuestTaskId);
        PacketBuilder pb = new PacketBuilder();
        GMNetManager.Instance().SendData(pb.CGQuestTaskDoReq(QuestTaskId, 1), pb.GetPacket());
    }


    /// <summary>
    /// Opens the bag equipment dialog for the task's required equipment, showing amount owned,
    /// amount in use, stats and sell price. Buying and selling buttons are hidden.
    /// </summary>
    private void OnEquipClick(IUIObject sender)
    {
        if (equipBuyObj)
		{
            return;
		}

        ushort equipId = (ushort)((IEZDragDrop)sender).Data;
        nowBuyingEquipId = equipId;

        SEquipTemplate equip = ConfigInstance.Instance().GetEquipTemplate(equipId);
        equipBuyObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_04BagEquipBuy)) as GameObject;
        SpriteLink sl = equipBuyObj.GetComponent<SpriteLink>();
        
        SpriteText name = sl.GetSpriteText("name");
        name.Color = Consts.GetColorByQuality(equip.byQuality);
        LanguageManager.Instance().SetSpriteTextWithStringId(name, equip.strName);

        PackedSprite icon = sl.GetPackedSprite("icon");
        icon.PlayAnim(0);
        icon.PauseAnim();
        icon.SetCurFrame(int.Parse(equip.strIcon) - 1);

        PackedSprite iconRank = sl.GetPackedSprite("quality");
        iconRank.PlayAnim(0);
        iconRank.PauseAnim();
        iconRank.SetCurFrame(equip.byQuality - 1);

        // 显示装备数量
        buyDialogAmountText = sl.GetSpriteText("num");
        buyDialogAmountText.Text = "" + Hero.Instance().GetEquipAmountByID(equipId);
        name = sl.GetSpriteText("unlockLevel");
        name.Text = "" + equip.wUnlockLevel;

        name = sl.GetSpriteText("attack");
        name.Text = "" + equip.dwAP;
        name = sl.GetSpriteText("defence");
        name.Text = "" + equip.dwDP;

        name = sl.GetSpriteText("buyPrice");
        name.gameObject.SetActiveRecursively(false);
        PackedSprite buySprite = sl.GetPackedSprite("buy");
        buySprite.gameObject.SetActiveRecursively(false);

        name = sl.GetSpriteText("sellPrice");
        name.Text = "" + equip.dwSellPrice;
        
        inuseText = sl.GetSpriteText("inuse");
        inuseText.Text = "" + Hero.Instance().GetEquipInUseByID(equip.dwItemId);
        lackForceText = sl.GetSpriteText("lackForce");
        // Three cases are checked here and again in RefreshEquipNum and Refresh. If the level is
        // met and more are owned than in use, the lack-force text is shown; if the level is met
        // and owned is at most in use, the label is empty; if the level is too low, the lack-level
        // text is shown. For example, level 10, unlock 8, three owned and two in use shows
        // lack-force.
        if ((equip.wUnlockLevel <= Hero.Instance().m_Info.wLevel) &&
           (Hero.Instance().GetEquipAmountByID(equipId) > Hero.Instance().GetEquipInUseByID(equip.dwItemId)))
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(lackForceText, "static.lackForce");
        }
        else if ((equip.wUnlockLevel <= Hero.Instance().m_Info.wLevel) &&
           (Hero.Instance().GetEquipAmountByID(equipId) <= Hero.Instance().GetEquipInUseByID(equip.dwItemId)))
        {
            lackForceText.Text = string.Empty;
        }
        else if (equip.wUnlockLevel > Hero.Instance().m_Info.wLevel)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(lackForceText, "static.lackLevel");
        }

        UIButton exitButton = sl.GetButton("exitBtn");
        UIButton firstButton = sl.GetButton("firstSellBtn");
        UIButton secondButton = sl.GetButton("secondSellBtn");
        UIButton thirdButton = sl.GetButton("thirdSellBtn");
        firstButton.gameObject.SetActiveRecursively(false);
        secondButton.gameObject.SetActiveRecursively(false);
        thirdButton.gameObject.SetActiveRecursively(false);

        // 最后调整模式
        ModuleDialogManager.Instance().ShowCustomModuleDialog(equipBuyObj, exitButton, null);
        Refresh();
    }

    /// <summary>
    /// Unboxes the equipment id from Data as ushort and asks the server to sell one unit; no local
    /// state changes here.
    /// </summary>
    public void OnClickSellEquip(IUIObject sender)
    {
        // to server to sell
        ushort equipId = (ushort)((IEZDragDrop)sender).Data;
        Utility.DebugStr("Sell equip:" + equipId);
        PacketBuilder pb = new PacketBuilder();
        GMNetManager.Instance().SendData(pb.CGSellItemReq(equipId, 1), pb.GetPacket());
    }

    /// <summary>
    /// Closes the current dialog first, then pushes the production UI with the clicked button as
    /// its source.
    /// </summary>
    public void OnClickForgeEquip(IUIObject sender)
    {
        ushort equipId = (ushort)((IEZDragDrop)sender).Data;
        Utility.DebugStr("forging equip:" + equipId);

        UIButton btn = sender as UIButton;
        ModuleDialogManager.Instance().CloseDialog();
        MoveManager.Instance().PushShowObj(btn, Resources.Load(Consts.UIPrefabPath + Consts.UI_53Production) as GameObject);
    }


    /// <summary>
    /// 刷确认框里数量的显示
    /// </summary>
    public void RefreshEquipNum(uint equipId)
    {
        // Expects equip1ShowText to have been cached by OnQuestTaskClick. Unlike Refresh, this
        // uses the equipId argument for the dialog texts rather than nowBuyingEquipId, and it does
        // not recolour.
        if (false == equip1ShowText.IsHidden())
        {
            equip1ShowText.Text = "" + Hero.Instance().GetEquipAmountByID(config.wEquipId[0])
                                    + "/" + config.wEquipNum[0];
        }

        if (buyDialogAmountText != null) 
        {
            buyDialogAmountText.Text = "" + Hero.Instance().GetEquipAmountByID(equipId);
        }

        if (lackForceText != null)
        {
            SEquipTemplate equip = ConfigInstance.Instance().GetEquipTemplate(equipId);
            if ((equip.wUnlockLevel <= Hero.Instance().m_Info.wLevel) &&
               (Hero.Instance().GetEquipAmountByID(equipId) > Hero.Instance().GetEquipInUseByID(equip.dwItemId)))
            {
                LanguageManager.Instance().SetSpriteTextWithStringId(lackForceText, "static.lackForce");
            }
            else if ((equip.wUnlockLevel <= Hero.Instance().m_Info.wLevel) &&
               (Hero.Instance().GetEquipAmountByID(equipId) <= Hero.Instance().GetEquipInUseByID(equip.dwItemId)))
            {
                lackForceText.Text = string.Empty;
            }
            else if (equip.wUnlockLevel > Hero.Instance().m_Info.wLevel)
            {
                LanguageManager.Instance().SetSpriteTextWithStringId(lackForceText, "static.lackLevel");
            }
        }

        if (inuseText != null)
        {
            inuseText.Text = "" + Hero.Instance().GetEquipInUseByID(equipId);
        }
    }

    /// <summary>
    /// Redraws icon state, condition colours, the open equipment dialog and both progress bars from
    /// Hero's current data. It can be called repeatedly; sections whose widgets are not cached yet
    /// are skipped, except the icon, which SetObj must have set.
    /// </summary>
    public void Refresh()
    {
        int curFrame = 0;
        // The base frame is 0 for type 1, 3 for an ordinary monster and 6 for a boss. Any other
        // type keeps 0. Type 2 needs monsterConfig to be non-null.
        switch (config.byTaskDestType)
        {
            case 1: // 主线活动
                curFrame = 0;
                break;
            case 2: // 杀怪
                if (monsterConfig.isBoss)
                {
                    curFrame = 6;
                }
                else
                {
                    curFrame = 3;
                }
                break;
        }

        icon.PlayAnim(0);
        // Adds 2 for a task before the hero's current task and 1 for the current task; later tasks
        // add nothing. For example, a boss task equal to the current one gives frame 7.
        if (QuestTaskId < Hero.Instance().m_Prop.byQuestTaskId)
        {
            curFrame += 2;
        }
        else if (QuestTaskId == Hero.Instance().m_Prop.byQuestTaskId)
        {
            curFrame++;
        }
        icon.PauseAnim();
        icon.SetCurFrame(curFrame);

        // 刷装备数量文字
        if (equip1ShowText && (equip1ShowText.IsHidden() == false))
        {
            equip1ShowText.Text = "" + Hero.Instance().GetEquipAmountByID(config.wEquipId[0])
                                    + "/" + config.wEquipNum[0];
            if (Hero.Instance().GetEquipAmountByID(config.wEquipId[0]) < config.wEquipNum[0])
            {
                ColorManager.Instance().SetTextColor(equip1ShowText, Consts.CONDITION_RED);
            }
            else
            {
                ColorManager.Instance().ResetTextColor(equip1ShowText);
            }
        }

        // 刷新level文字
        if (levelCondText)
        {
            // 当前等级比解锁低就显示红色
            if (Hero.Instance().Level < config.wUnlockLevel)
            {
                ColorManager.Instance().SetTextColor(levelCondText, Consts.CONDITION_RED);
            }
            else
            {
                ColorManager.Instance().ResetTextColor(levelCondText);
            }
        }
        // 刷新friend文字
        if (friendCondition)
        {
            friendCondition.Text = "" + Hero.Instance().AllFollows.Count + "/" + config.wFriends;
            if (Hero.Instance().AllFollows.Count < config.wFriends)
            {
                ColorManager.Instance().SetTextColor(friendCondition, Consts.CONDITION_RED);
            }
            else
            {
                ColorManager.Instance().ResetTextColor(friendCondition);
            }
        }
        // 刷新体力显示
        if (energyCondition)
        {
            if (Hero.Instance().EP < config.dwCostEP)
            {
                ColorManager.Instance().SetTextColor(energyCondition, Consts.CONDITION_RED);
            }
            else
            {
                ColorManager.Instance().ResetTextColor(energyCondition);
            }
        }

        // 刷新买装备确认框的数量文字
        if (buyDialogAmountText)
        {
            buyDialogAmountText.Text = "" + Hero.Instance().GetEquipAmountByID(nowBuyingEquipId);
            // Scans the three requirement slots for the dialog's equipment. The text is recoloured
            // only when that equipment is a requirement of this task, so wEquipId and wEquipNum
            // need at least three entries.
            for (int i = 0; i < 3; ++i) 
            {
                if (config.wEquipId[i] == nowBuyingEquipId)
                {
                    if (Hero.Instance().GetEquipAmountByID(nowBuyingEquipId) < config.wEquipNum[i])
                    {
                        ColorManager.Instance().SetTextColor(buyDialogAmountText, Consts.CONDITION_RED);
                    }
                    else
                    {
                        ColorManager.Instance().ResetTextColor(buyDialogAmountText);
                    }
                    break;
                }
            }
        }

        // 刷新买装备确认框的在使用数量文字
        if (inuseText)
        {
            inuseText.Text = "" + Hero.Instance().GetEquipInUseByID(nowBuyingEquipId); 
        }
        
        // 刷新买装备确认框的能力不足文字
        if (lackForceText)
        {
            SEquipTemplate equip = ConfigInstance.Instance().GetEquipTemplate(nowBuyingEquipId);
            if ((equip.wUnlockLevel <= Hero.Instance().m_Info.wLevel) &&
               (Hero.Instance().GetEquipAmountByID(nowBuyingEquipId) > Hero.Instance().GetEquipInUseByID(equip.dwItemId)))
            {
                LanguageManager.Instance().SetSpriteTextWithStringId(lackForceText, "static.lackForce");
            }
            else if ((equip.wUnlockLevel <= Hero.Instance().m_Info.wLevel) &&
               (Hero.Instance().GetEquipAmountByID(nowBuyingEquipId) <= Hero.Instance().GetEquipInUseByID(equip.dwItemId)))
            {
                lackForceText.Text = string.Empty;
            }
            else if (equip.wUnlockLevel > Hero.Instance().m_Info.wLevel)
            {
                LanguageManager.Instance().SetSpriteTextWithStringId(lackForceText, "static.lackLevel");
            }
        }

        // 刷新页面上的进度条，主要有可能是在做任务的时候收到前一个任务的返回消息，需要刷新
        if (percentText || bloodPrecent)
        {
            // Looks up progress by dwTaskId cast to byte rather than by questTaskId.
            uint curPro = Hero.Instance().GetQuestTaskParam((byte)config.dwTaskId);
            if (null == monsterConfig)
            {
                // 显示进度
                bloodPrecent.gameObject.SetActiveRecursively(false);
                bloodBar.gameObject.SetActiveRecursively(false);
                panelBar.gameObject.SetActiveRecursively(true);
                percentText.gameObject.SetActiveRecursively(true);
                percentText.Text = "" + curPro + "/" + config.dwTaskCount;
                float barPercent = (float)curPro / (float)config.dwTaskCount;
                panelBar.transform.localScale = new Vector3(barPercent, 1.0f, 1.0f);
            }
            else
            {
                panelBar.gameObject.SetActiveRecursively(false);
                percentText.gameObject.SetActiveRecursively(false);
                bloodBar.gameObject.SetActiveRecursively(true);
                bloodPrecent.gameObject.SetActiveRecursively(true);
                // Remaining HP is dwHP minus progress; for example, 100 - 40 gives 60 and a bar
                // scale of 0.6.
                uint bloodNum = monsterConfig.dwHP - curPro;
                bloodNum = (uint)(bloodNum < 0 ? 0 : bloodNum);
                bloodPrecent.Text = "" + bloodNum + "/" + monsterConfig.dwHP;
                float barPercent = (float)bloodNum / (float)monsterConfig.dwHP;
                bloodBar.transform.localScale = new Vector3(barPercent, 1.0f, 1.0f);
            }

            // 刷新动画中的进度条
            if (animPercent)
            {
                // animPercent is set only after an acknowledgement, so the animation's text is
                // updated only while a result has been shown.
                uint animPro = Hero.Instance().GetQuestTaskParam((byte)config.dwTaskId);
                if (null == monsterConfig)
                {
                    animPercent.Text = "" + animPro + "/" + config.dwTaskCount;
                    float barPercent = (float)animPro / (float)config.dwTaskCount;
                    panelBar.transform.localScale = new Vector3(barPercent, 1.0f, 1.0f);
                }
                else
                {
                    uint bloodNum = monsterConfig.dwHP - animPro;
                    bloodNum = (uint)(bloodNum < 0 ? 0 : bloodNum);
                    animPercent.Text = "" + bloodNum + "/" + monsterConfig.dwHP;
                    float barPercent = (float)bloodNum / (float)monsterConfig.dwHP;
                    panelBar.transform.localScale = new Vector3(barPercent, 1.0f, 1.0f);
                }
            }
        }
    }
}
