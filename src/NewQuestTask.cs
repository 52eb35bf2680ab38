/*
 * Runs one quest-task entry in a quest list: a radio button whose icon frame and caption show the
 * task's state, plus a shared info panel that shows the selected task's conditions, rewards,
 * progress and a small animated scene. CreateQuestTask makes the host object. Setting QuestTaskId
 * loads the task and monster config, and it must come before SetObj, because SetObj binds the
 * panel controls and button callbacks and then calls RefreshIcon, which reads config. Clicking the
 * entry makes it NewQuestPanel's current task and fills the panel through OnSelectTask. The do
 * button sends a request, and OnRecvTaskDoAck draws the returned progress and loot and plays the
 * scene. The scene object and its event list are static, so every entry shares one scene at a
 * time.
 */
using UnityEngine;
using System.Collections;
using QuadeNo;

public class NewQuestTask : MonoBehaviour {

    // 当前任务Id
    private byte questTaskId;

    // 配置数据
    private SQuestTaskTemplate config;

    /// <summary>
    /// Looked up from config.dwTargetMonsterId; the progress, scene and win checks treat null as a
    /// counted delivery task and non-null as a kill task.
    /// </summary>
    private SMonsterTemplate monsterConfig;

    // 存放控件的Transform
    private Transform questInfoPanel;
  

    // 精灵连接
    private SpriteLink spriteLink;

    // 上次执行任务的数值
    private uint lastTaskParam;

    // 是否刚完成一个任务
    private bool isFinish;

    // 按钮控件
    private PackedSprite icon;
    private PackedSprite choosed;
    private SpriteText taskText;

    // 控制面板内控件
    private UIButton doBtn;
    private UIButton oneTimeDoBtn;
    /// <summary>
    /// The "show" iTween event on doBtn, played right after a do click hides the button.
    /// </summary>
    private iTweenEvent showDoBtnAnim;

    // 任务说明
    private SpriteText questName;
    private SpriteText story;

    // 条件
    private SpriteText energyCondition;
    private SpriteText followCondition;
    private SpriteText levelCondition;

    // 奖励
    private SpriteText expReward;
    private SpriteText goldReward;
    private SpriteText randomItem;

    // 进度
    private SpriteText taskPercent;
    private PackedSprite taskBar;
    private SpriteText monsterPercent;
    private PackedSprite monsterBar;

    // 结果
    private Transform result;
    /// <summary>
    /// The "anim" event on the result panel, played when the server's ack arrives.
    /// </summary>
    private iTweenEvent resultAnim;

    // 没有掉落
    private Transform noLoot;

    // 有掉落
    private Transform loot;

    // 掉落物品
    private Transform itemReward;

    // 掉落装备
    private Transform equipReward;

    private SpriteText itemGot;
    private SpriteText itemGotNum;
    private SpriteText equipGotNum;

    private PackedSprite itemRewardIcon;
    private PackedSprite equipRewardIcon;
    private PackedSprite equipRewardRank;

    // 金钱
    private SpriteText goldGot;

    // 体力损失
    private SpriteText hpLost;

    // 经验
    private SpriteText expGot;

    // 动态添加的场景特效
    private static GameObject anim;

    /// <summary>
    /// Non-auto-play iTween events of the current scene, rebuilt by each OnSelectTask and all
    /// played together by OnRecvTaskDoAck.
    /// </summary>
    private static ArrayList animActions = new ArrayList();

    /// <summary>
    /// Only creates a GameObject named NewTask with this component; the caller still has to set
    /// QuestTaskId and then call SetObj.
    /// </summary>
    public static NewQuestTask CreateQuestTask()
    {
        GameObject questTask = new GameObject("NewTask");
        NewQuestTask panel = questTask.AddComponent<NewQuestTask>();
        return panel; 
    }

    public byte QuestTaskId
    {
        get
        {
            return questTaskId;
        }
        set
        {
            questTaskId = value;
            config = ConfigInstance.Instance().GetQuestTaskById(questTaskId);
            // Must run after config is set, because the monster id comes from the task template.
            monsterConfig = ConfigInstance.Instance().GetMonsterById(config.dwTargetMonsterId);
        }
    }

    public uint TaskParam
    {
        get
        {
            // Live progress from the hero for this task; the do handlers copy it into
            // lastTaskParam so the next ack can tell whether progress rose.
            return Hero.Instance().GetQuestTaskParam(questTaskId);
        }
    }

    /// <summary>
    /// Binds the shared info panel's controls by name through its SpriteLink, then wires this
    /// entry's own radio button and its child sprites.
    /// </summary>
    public void SetObj(UIRadioBtn button ,Transform inputQuestInfoPanel)
    {
        questInfoPanel = inputQuestInfoPanel;
        spriteLink = questInfoPanel.gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;

        questName = spriteLink.GetSpriteText("questName");
        story = spriteLink.GetSpriteText("story");
        energyCondition = spriteLink.GetSpriteText("energyCondition");
        followCondition = spriteLink.GetSpriteText("followCondition");
        levelCondition = spriteLink.GetSpriteText("levelCondition");
        expReward = spriteLink.GetSpriteText("expReward");
        goldReward = spriteLink.GetSpriteText("goldReward");
        randomItem = spriteLink.GetSpriteText("randomItem");
        taskPercent = spriteLink.GetSpriteText("taskPercent");
        taskBar = spriteLink.GetPackedSprite("taskBar");
        monsterPercent = spriteLink.GetSpriteText("monsterPercent");
        monsterBar = spriteLink.GetPackedSprite("monsterBar");
        result = spriteLink.GetTransform("result");
        resultAnim = iTweenEvent.GetEvent(result.gameObject, "anim");
        noLoot = spriteLink.GetTransform("noLoot");
        loot = spriteLink.GetTransform("loot");
        itemReward = spriteLink.GetTransform("itemReward");
        equipReward = spriteLink.GetTransform("equipReward");
        itemGot = spriteLink.GetSpriteText("itemGot");
        itemGotNum = spriteLink.GetSpriteText("itemGotNum");
        equipGotNum = spriteLink.GetSpriteText("equipGotNum");
        itemRewardIcon = spriteLink.GetPackedSprite("itemRewardIcon");
        equipRewardIcon = spriteLink.GetPackedSprite("equipRewardIcon");
        equipRewardRank = spriteLink.GetPackedSprite("equipRewardRank");
        goldGot = spriteLink.GetSpriteText("goldGot");
        hpLost = spriteLink.GetSpriteText("hpLost");
        Transform hpTrans = spriteLink.GetTransform("hp");
        // The hp row under the panel is switched off here whenever it is active.
        if (hpTrans.gameObject.active)
        {
            hpTrans.gameObject.SetActiveRecursively(false);
        }
        expGot = spriteLink.GetSpriteText("expGot");

        // The click handler is found by method name as a string, so renaming OnQuestTaskClick
        // breaks the click silently.
        button.scriptWithMethodToInvoke = this;
        button.methodToInvoke = "OnQuestTaskClick";

        EZValueChangedDelegate del = new EZValueChangedDelegate(OnQuestTaskValueChange);
        button.SetValueChangedDelegate(del);

        icon = button.transform.Find("QuestIcon").GetComponent<PackedSprite>();
        icon.gameObject.SetActiveRecursively(true);

        choosed = button.transform.Find("Choose").GetComponent<PackedSprite>();
        choosed.gameObject.SetActiveRecursively(true);
        // The highlight stays at zero scale until the radio value turns true in
        // OnQuestTaskValueChange.
        choosed.transform.localScale = Vector3.zero;

        taskText = button.transform.Find("01Text").GetComponent<SpriteText>();

        RefreshIcon();
    }

    void OnQuestTaskValueChange(IUIObject sender)
    {
        UIRadioBtn radioBtn = sender as UIRadioBtn;
        // Value changes that arrive before SetObj has bound choosed are ignored.
        if (null == choosed) return;

        if (!radioBtn.Value)
        {
            choosed.transform.localScale = Vector3.zero;
        }
        else
        {
            choosed.transform.localScale = Vector3.one;
        }

        NewQuestPanel.Instance().RefreshScrollList();
    }

    public void OnQuestTaskClick()
    {
        // Clicking the already current entry does nothing, so its scene is not destroyed and
        // rebuilt.
        if (NewQuestPanel.Instance().NowQuestTask == this)
        {
            return;
        }

        NewQuestPanel.Instance().NowQuestTask = this;
        RefreshIcon();
        
        // OnSelectTask binds doBtn to this entry, so the checks below see the shared panel button.
        OnSelectTask();
  
        if (null == spriteLink)
        {
            return;
        }

        if (doBtn)
        {
            // Restores the do button that a previous do click shrank to zero.
            doBtn.transform.localScale = Vector3.one;
        }

        if (oneTimeDoBtn)
        {
            oneTimeDoBtn.transform.localScale = Vector3.one;
        }
    }

    void OnClickDoBtn()
    {
        // Sends the do request with mode 0, hides the button, replays its show event, hides the
        // result panel and snapshots progress for the ack.
        Utility.DebugStr("Do quest task: " + QuestTaskId);

        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGQuestTaskDoReq(QuestTaskId, 0), builder.GetPacket());

        // 先隐藏
        doBtn.transform.localScale = Vector3.zero;

        if (showDoBtnAnim)
        {
            showDoBtnAnim.Play();
        }

        if (result)
        {
            // Zero x scale hides the result panel until resultAnim plays on the ack.
            result.localScale = new Vector3(0.0f, 1.0f, 1.0f);
        }

        // Taken after sending, so it still holds the progress from before the server answers;
        // OnRecvTaskDoAck compares against it.
        lastTaskParam = TaskParam;
    }

    void OnClickOnTimeDoBtn()
    {
        // Same as OnClickDoBtn except the request's mode argument is 1 and oneTimeDoBtn is shrunk
        // as well.
        Utility.DebugStr("One Time Do quest task: " + QuestTaskId);

        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGQuestTaskDoReq(QuestTaskId, 1), builder.GetPacket());

        // 先隐藏
        doBtn.transform.localScale = Vector3.zero;

        if (showDoBtnAnim)
        {
            showDoBtnAnim.Play();
        }

        oneTimeDoBtn.transform.localScale = Vector3.zero;

        if (result)
        {
            result.localScale = new Vector3(0.0f, 1.0f, 1.0f);
        }

        lastTaskParam = TaskParam;
    }

    public void RefreshIcon()
    {
        // Frame = base by type, plus 0 when locked or not reached, 1 when current and unlocked, 2
        // when finished. Boss kill: 6 base, so 8 finished, 7 doing. Normal kill: 3, 5, 4. Delivery
        // and any other type: 0, 2, 1.
        int iconIndex = 0;

        switch (config.byTaskDestType)
        {
            // 交付
            case (int)QuestTaskDestType.Submit:
                {
                    iconIndex = 0;
                    break;
                }

            // 除妖
            case (int)QuestTaskDestType.Kill:
                {
                    if (monsterConfig.isBoss)
                    {
                        iconIndex = 6;
                    }
                    else
                    {
                        iconIndex = 3;
                    }

                    break;
                }
        }

        // Starting animation 0 and pausing it below lets SetCurFrame show one still frame; the
        // same pattern is used for every icon in this class.
        icon.PlayAnim(0);

        // Ids lower than the hero's current quest task id count as finished; only the equal id can
        // be the one in progress.
        if (QuestTaskId < Hero.Instance().m_Prop.byQuestTaskId)
        {
            iconIndex += 2;

            LanguageManager.Instance().SetSpriteTextWithStringId(taskText, "static.questTask.taskState.finish");
        }
        else if (QuestTaskId == Hero.Instance().m_Prop.byQuestTaskId)
        {
            // The current task still shows as locked, with its unlock level passed into the text,
            // while the hero's level is below wUnlockLevel; the icon keeps its base frame.
            if (Hero.Instance().Level < config.wUnlockLevel)
            {
                object[] array = { config.wUnlockLevel };

                LanguageManager.Instance().SetSpriteTextWithStringId(taskText, "static.questTask.taskState.locked", array);
            }
            else
            {
                iconIndex++;

                LanguageManager.Instance().SetSpriteTextWithStringId(taskText, "static.questTask.taskState.doing");
            }
        }
        else
        {
            if (Hero.Instance().Level < config.wUnlockLevel)
            {
                object[] array = { config.wUnlockLevel };

                LanguageManager.Instance().SetSpriteTextWithStringId(taskText, "static.questTask.taskState.locked", array);
            }
            else
            {
                LanguageManager.Instance().SetSpriteTextWithStringId(taskText, "static.questTask.taskState.notReach");
            }
        }

        icon.PauseAnim();
        icon.SetCurFrame(iconIndex);
    }

    void RefreshPanel()
    {
        // Does nothing until SetObj has bound the panel.
        if (null == spriteLink)
        {
            return;
        }

        // 说明
        LanguageManager.Instance().SetSpriteTextWithStringId(questName, config.strName);
        LanguageManager.Instance().SetSpriteTextWithStringId(story, config.strDesc);

        // 伙伴条件
        if (followCondition)
        {
            // Shows owned followers over required, e.g. "2/3", tinted red while short and reset to
            // the default color once met.
            followCondition.Text = string.Empty + Hero.Instance().AllFollows.Count
                               + "/" + config.wFriends;

            if (Hero.Instance().AllFollows.Count < config.wFriends)
            {
                ColorManager.Instance().SetTextColor(followCondition, Consts.CONDITION_RED);
            }
            else
            {
                ColorManager.Instance().ResetTextColor(followCondition);
            }
        }

        // 体力条件
        if (energyCondition)
        {
            // Energy and level rows follow the same pattern: red while the hero is below the cost
            // or unlock level.
            energyCondition.Text = string.Empty + config.dwCostEP;

            if (Hero.Instance().EP < config.dwCostEP)
            {
                ColorManager.Instance().SetTextColor(energyCondition, Consts.CONDITION_RED);
            }
            else
            {
                ColorManager.Instance().ResetTextColor(energyCondition);
            }
        }

        // 等级条件
        if (levelCondition)
        {
            levelCondition.Text = string.Empty + config.wUnlockLevel;

            if (Hero.Instance().Level < config.wUnlockLevel)
            {
                ColorManager.Instance().SetTextColor(levelCondition, Consts.CONDITION_RED);
            }
            else
            {
                ColorManager.Instance().ResetTextColor(levelCondition);
            }
        }

        // 进度
        if (taskPercent || monsterPercent)
        {
            // Progress is read by the template's own task id narrowed to byte.
            uint questTaskParam = Hero.Instance().GetQuestTaskParam((byte)config.dwTaskId);

            if (monsterConfig == null)
            {
                // 交付
                monsterPercent.gameObject.SetActiveRecursively(false);
                monsterBar.gameObject.SetActiveRecursively(false);
                taskPercent.gameObject.SetActiveRecursively(true);
                taskBar.gameObject.SetActiveRecursively(true);

                // Delivery shows count over target and scales the bar to the ratio, e.g. 3 of 10
                // gives x scale 0.3.
                taskPercent.Text = string.Empty + questTaskParam + "/" + config.dwTaskCount;

                float proportion = (float)questTaskParam / (float)config.dwTaskCount;

                taskBar.transform.localScale = new Vector3(proportion, 1.0f, 1.0f);
            }
            else
            {
                // 除妖
                taskBar.gameObject.SetActiveRecursively(false);
                taskPercent.gameObject.SetActiveRecursively(false);
                monsterPercent.gameObject.SetActiveRecursively(true);
                monsterBar.gameObject.SetActiveRecursively(true);

                // Remaining monster HP is dwHP minus progress; uint subtraction wraps when
                // progress exceeds dwHP, so the next line forces 0. Example: dwHP 100, progress 30
                // gives "70/100" and bar 0.7; progress 120 gives 0.
                uint temp = monsterConfig.dwHP - questTaskParam;
                temp = (uint)(questTaskParam > monsterConfig.dwHP ? 0 : temp);
                monsterPercent.Text = string.Empty + temp + "/" + monsterConfig.dwHP;

                float proportion = (float)temp / (float)monsterConfig.dwHP;

                monsterBar.transform.localScale = new Vector3(proportion, 1.0f, 1.0f);
            }
        }
    }

    public void OnSelectTask()
    {
        // RefreshPanel fills conditions and progress; rewards, the scene and the do button are set
        // here.
        RefreshPanel();

        // 奖励
        expReward.Text = string.Empty + config.dwAwardExp;
        goldReward.Text = string.Empty + config.dwAwardGold;

        // The random reward line shows only when the award item is neither of the two invalid ids.
        if (config.dwAwardItem != Consts.INVALID_ITEMID && config.dwAwardItem != Consts.INVALID_ITEMID2)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(randomItem, "static.questTask.randomEquip");
        }
        else
        {
            randomItem.Text = string.Empty;
        }

        if (result)
        {
            result.localScale = new Vector3(0.0f, 1.0f, 1.0f);
        }

        // Only one scene exists across all entries, so the previous one and its event list are
        // dropped before building this entry's.
        animActions.Clear();
        if (null != anim)
        {
            Destroy(anim);     // 需要先删除上一次显示的控件
        }

        SpriteLink animSpriteLink = null;

        // Delivery tasks show the hero's avatar frame chosen by gender and race; kill tasks pick
        // the boss or normal prefab and use strIcon parsed as an integer frame.
        if (monsterConfig == null)
        {
            anim = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Anim_45Quest_PAni)) as GameObject;
            animSpriteLink = anim.GetComponent<SpriteLink>();

            PackedSprite roleIcon = animSpriteLink.GetPackedSprite("image");

            roleIcon.PlayAnim(0);
            roleIcon.PauseAnim();

            roleIcon.SetCurFrame(Consts.GetRoleAvatar(Hero.Instance().m_Info.byGender, Hero.Instance().m_Info.byRace));
        }
        else
        {
            // 除妖
            if (monsterConfig.isBoss)
            {   // 除妖boss
                anim = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Anim_44Quest_BAni)) as GameObject;
            }
            else
            {   // 除妖普通
                anim = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Anim_43Quest_MAni)) as GameObject;
            }

            animSpriteLink = anim.GetComponent<SpriteLink>();
            PackedSprite monsterIcon = animSpriteLink.GetPackedSprite("monster");

            monsterIcon.PlayAnim(0);
            monsterIcon.PauseAnim();

            monsterIcon.SetCurFrame(int.Parse(monsterConfig.strIcon));
        }

        // The scene goes under the info panel, placed at z -10 in its local space.
        anim.transform.parent = questInfoPanel;            
        anim.transform.localPosition = new Vector3(0f, 0f, -10f);
        Transform animTrans = animSpriteLink.GetTransform("anim");

        // Finds the collected event that ends last, by delay plus time. Example: (0, 1.0) ends at
        // 1.0 and (0.5, 0.8) at 1.3, so the second wins; on a tie the earlier one is kept. Each
        // collected event must carry a "time" value for the cast.
        iTweenEvent lastEvent = null;
        float lastEventTime = 0.0f;
        iTweenEvent[] animEvents = animTrans.GetComponentsInChildren<iTweenEvent>();
        for (int i = 0; i < animEvents.Length; i++ )
        {
            if (!animEvents[i].playAutomatically)
            {
                animActions.Add(animEvents[i]);

                float tempTime = animEvents[i].delay + (float)animEvents[i].Values["time"];

                if (lastEventTime < tempTime)
                {
                    lastEventTime = tempTime;
                    lastEvent = animEvents[i];
                }
            }
        }

        if (null != lastEvent)
        {
            // The prefab is instantiated fresh on each selection, so this end callback is attached
            // once per scene, and it calls OnAnimEnd on this entry's GameObject.
            lastEvent.Values.Add("oncomplete", "OnAnimEnd");
            lastEvent.Values.Add("oncompletetarget", this.gameObject);
        }

        // doBtn belongs to the shared panel, so each selection points its callback at the selected
        // entry.
        doBtn = spriteLink.GetButton("doBtn");
        doBtn.scriptWithMethodToInvoke = this;
        doBtn.methodToInvoke = "OnClickDoBtn";
        doBtn.controlIsEnabled = true;

        showDoBtnAnim = iTweenEvent.GetEvent(doBtn.gameObject, "show");       
    }

    void OnAnimEnd()
    {
        // isFinish is set by the latest ack, so the panel moves to the next task only after the
        // finishing scene has played out.
        if (isFinish)
        {
            NewQuestPanel.Instance().ChangeTask();
        }
    }

    public void OnRecvTaskDoAck(GC_QUEST_TASK_DO_ACK Data)
    {
        // Progress here comes from the ack itself, not from Hero, and goes through the same
        // delivery and remaining-HP maths as RefreshPanel.
        uint NowTaskParam = Data.dwTaskParm;

        // Acks that arrive before SetObj has bound the panel are ignored.
        if (null == spriteLink) 
        {
            return;
        }

        // 进度
        if (taskPercent || monsterPercent)
        {
            if (monsterConfig == null)
            {
                // 交付
                taskPercent.gameObject.SetActiveRecursively(true);
                taskBar.gameObject.SetActiveRecursively(true);

                taskPercent.Text = string.Empty + NowTaskParam + "/" + config.dwTaskCount;

                float proportion = (float)NowTaskParam / (float)config.dwTaskCount;

                taskBar.transform.localScale = new Vector3(proportion, 1.0f, 1.0f);
            }
            else
            {
                // 除妖
                monsterPercent.gameObject.SetActiveRecursively(true);
                monsterBar.gameObject.SetActiveRecursively(true);

                uint temp = monsterConfig.dwHP - NowTaskParam;
                temp = (uint)(NowTaskParam > monsterConfig.dwHP ? 0 : temp);
                monsterPercent.Text = string.Empty + temp + "/" + monsterConfig.dwHP;

                float proportion = (float)temp / (float)monsterConfig.dwHP;

                monsterBar.transform.localScale = new Vector3(proportion, 1.0f, 1.0f);
            }
        }
       
        if (goldGot)
        {
            goldGot.Text = string.Empty + Data.dwGoldGot;
        }

        if (hpLost)
        {
            hpLost.Text = string.Empty + Data.nSelfHPLose;
        }
        

        if (expGot)
        {
            expGot.Text = string.Empty + Data.dwExpGot;
        }

        // With loot, the reward is added to the hero and either the equipment view or the item
        // view is shown; without it, only the no-loot view shows.
        if (Data.wItemCount > 0)
        {
            loot.localScale = Vector3.one;
            noLoot.localScale = Vector3.zero;

            Hero.Instance().AddRewardItemOrEquip(config.dwAwardItem, Data.wItemCount);   

            if (Consts.IsEquip(config.dwAwardItem))
            {
                // 装备
                itemReward.localScale = Vector3.zero;
                equipReward.localScale = Vector3.one;

                SEquipTemplate equipTemplate = ConfigInstance.Instance().GetEquipTemplate(config.dwAwardItem);

                LanguageManager.Instance().SetSpriteTextWithStringId(itemGot, equipTemplate.strName);

                equipGotNum.Text = string.Empty + Data.wItemCount;

                equipRewardIcon.PlayAnim(0);
                equipRewardIcon.PauseAnim();
                // Icon and rank frames are zero-based, so strIcon and quality are lowered by one;
                // e.g. quality 3 shows rank frame 2.
                equipRewardIcon.SetCurFrame(int.Parse(equipTemplate.strIcon) - 1);

                equipRewardRank.PlayAnim(0);
                equipRewardRank.PauseAnim();
                equipRewardRank.SetCurFrame(equipTemplate.byQuality - 1);
            }
            else if (Consts.IsItem(config.dwAwardItem))
            {
                // 物品
                itemReward.localScale = Vector3.one;
                equipReward.localScale = Vector3.zero;

                SItemTemplate itemTemplate = ConfigInstance.Instance().GetItemTemplate(config.dwAwardItem);

                LanguageManager.Instance().SetSpriteTextWithStringId(itemGot, itemTemplate.strName);

                itemGotNum.Text = string.Empty + Data.wItemCount;

                itemRewardIcon.PlayAnim(0);
                itemRewardIcon.PauseAnim();
                itemRewardIcon.SetCurFrame(int.Parse(itemTemplate.strIcon) - 1);
            }
        }
        else
        {
            loot.localScale = Vector3.zero;
            noLoot.localScale = Vector3.one;
        }

        if (resultAnim)
        {
            resultAnim.Play();
        }

        // Plays every collected scene event; the one that ends last fires OnAnimEnd.
        foreach (iTweenEvent eachEvent in animActions)
        {
            eachEvent.Play();
        }

        // Cleared on every ack, so a later ack that does not finish the task stops OnAnimEnd from
        // changing tasks.
        isFinish = false;
        // 胜利条件
        if (monsterConfig == null)
        {
            // A finish counts only when the progress rose with this ack. For delivery, it must also
            // land exactly on dwTaskCount.
            if (NowTaskParam > lastTaskParam
                && NowTaskParam == config.dwTaskCount)
            {
                isFinish = true;
            }
        }
        else
        {
            // A kill finishes when progress rose and the clamped remaining HP is 0. Example: dwHP
            // 100, last 80, now 100 gives 0 and a finish; as a uint, temp <= 0 holds only at 0.
            if (NowTaskParam > lastTaskParam)
            {
                uint temp = monsterConfig.dwHP - NowTaskParam;
                temp = (uint)(NowTaskParam > monsterConfig.dwHP ? 0 : temp);
                if (temp <= 0)
                {
                    isFinish = true;
                }
            }
        }
        if (isFinish)
        {
            // The completion effect is spawned without a parent at z -1100.
            GameObject bg = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Mission_Complete)) as GameObject;
            bg.transform.localPosition = new Vector3(0f, 0f, -1100);

			// The help trigger's value is the acked task id plus one.
			HitDestroyWhenAnimEnd.PushLevelAndTaskHelpModuleTrigger(new HelpModuleTriggerCondition(){
				condType = HelpModuleTriggerConditionType.Cond_Task,
				condValue = (int)Data.dwTaskId + 1});
        }
        
        // Kept even without a new click, so the next ack compares against this value.
        lastTaskParam = NowTaskParam;
    }
}
