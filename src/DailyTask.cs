using UnityEngine;
using QuadeNo;

/// <summary>
/// One daily task: its row in the daily task list and, when chosen, the list's detail area (costs,
/// rewards, progress, cooldown, start and speed-up buttons). Doing it shows the result animation;
/// the same row-with-static-factory pattern as QuestTask and GuildTask.
/// </summary>
public class DailyTask : MonoBehaviour
{
    private const float CHECK_TIME = 1f;

    private DailyTaskInfo info = new DailyTaskInfo();
    private SDailyTaskTemplate config;
    private GameObject showObj;
    private float m_fElapse;

    /// <summary>
    /// One result animation shared by every task, so the tutorial can remove it.
    /// </summary>
    private static GameObject anim;

    public static DailyTask CreateDailyTask()
    {
        GameObject obj = new GameObject("DailyTask");
        return obj.AddComponent<DailyTask>();
    }

    public static void DestroyAnimStatic()
    {
        if (anim != null)
        {
            Destroy(anim);
            anim = null;
        }
    }

    public GameObject ShowObj
    {
        get { return showObj; }
    }

    public void SetInfo(DailyTaskInfo taskInfo)
    {
        info = taskInfo;
        config = ConfigInstance.Instance().GetDailyTaskById(info.dwTaskId);
        if (config == null)
        {
            Debug.LogError("Config not got: " + info.dwTaskId);
        }
    }

    /// <summary>
    /// The list row (Res_07DailyQuestList_Button); its taskBtn chooses this task.
    /// </summary>
    public GameObject CreateNewObj(GameObject parent)
    {
        if (showObj == null)
        {
            showObj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_07DailyQuestList_Button);
        }
        showObj.transform.parent = parent.transform;
        SpriteLink link = showObj.GetComponent<SpriteLink>();
        LanguageManager.Instance().SetSpriteTextWithStringId(link.GetSpriteText("name"), config.strName);
        UIButton btn = link.GetButton("taskBtn");
        btn.scriptWithMethodToInvoke = this;
        btn.methodToInvoke = "OnClickDailyTask";
        return showObj;
    }

    private DailyTaskContainer Container
    {
        get { return DailyTaskContainer.Instance() as DailyTaskContainer; }
    }

    /// <summary>
    /// Makes this the chosen task: its button stays pressed, the others are released.
    /// </summary>
    public void OnClickDailyTask()
    {
        DailyTaskContainer container = Container;
        container.NowDailyTask = this;
        container.NowTaskId = info.dwTaskId;
        UIButton own = showObj.GetComponent<SpriteLink>().GetButton("taskBtn");
        foreach (UIButton btn in container.AllButtons)
        {
            if (btn != own)
            {
                btn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
            }
        }
        own.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        Refresh();
    }

    /// <summary>
    /// Redraws the detail area when this is the chosen task. Start is open while the task is
    /// off cooldown and has times left today; during the cooldown the speed-up button shows.
    /// </summary>
    public void Refresh()
    {
        DailyTaskContainer container = Container;
        if (container == null || container.NowDailyTask != this)
        {
            return;
        }
        SpriteLink link = container.gameObject.GetComponent<SpriteLink>();
        LanguageManager.Instance().SetSpriteTextWithStringId(link.GetSpriteText("taskName"), config.strName);
        float percent = config.dwTaskCount == 0 ? 1f : Mathf.Min(1f, (float)info.dwTaskCount / config.dwTaskCount);
        link.GetPackedSprite("questBar").transform.localScale = new Vector3(percent, 1f, 1f);
        link.GetSpriteText("energy").Text = "" + config.dwCostEP;
        link.GetSpriteText("friend").Text = "" + config.wFriends;
        link.GetSpriteText("goldReward").Text = "" + config.dwAwardGold;
        link.GetSpriteText("expReward").Text = "" + config.dwAwardExp;
        object[] times = { Hero.Instance().NowDailyTaskTimes, Hero.Instance().DailyMaxTaskTimes };
        LanguageManager.Instance().SetSpriteTextWithStringId(link.GetSpriteText("dailyCount"), "static.dailyTask.times", times);

        bool inCD = info.dwLeftTime > 0;
        UIButton startBtn = link.GetButton("startBtn");
        startBtn.gameObject.transform.localScale = Vector3.one;
        startBtn.controlIsEnabled = !inCD && info.dwDailyCount < config.wTimesPerDay;
        startBtn.scriptWithMethodToInvoke = this;
        startBtn.methodToInvoke = "OnClickDoTask";
        UIButton upBtn = link.GetButton("UpBtn");
        upBtn.gameObject.transform.localScale = inCD ? Vector3.one : Vector3.zero;
        upBtn.scriptWithMethodToInvoke = this;
        upBtn.methodToInvoke = "OnClickSpeedUp";
        link.GetPackedSprite("timeTablePanel").gameObject.transform.localScale = inCD ? Vector3.one : Vector3.zero;
        link.GetSpriteText("leftTimePanel").Text = inCD ? Utility.IntToTime((int)info.dwLeftTime) : string.Empty;
    }

    /// <summary>
    /// Once today's daily quests are used up, offers to buy more (the daily maximum) instead.
    /// </summary>
    private void OnClickDoTask()
    {
        if (Hero.Instance().NowDailyTaskTimes >= Hero.Instance().DailyMaxTaskTimes)
        {
            ModuleDialogManager.OnClickOKDelegate ok = new ModuleDialogManager.OnClickOKDelegate(OnClickAddMaxOK);
            ModuleDialogManager.Instance().ShowModuleDialog("static.dailyTask.addMax", "static.dailyTask.addMaxInfo",
                ENModuleDialogType.ModuleDlg_Both, ok, null);
            return;
        }
        PacketBuilder pb = new PacketBuilder();
        GMNetManager.Instance().SendData(pb.CGDailyTaskDoReq(info.dwTaskId, 0), pb.GetPacket());
    }

    /// <summary>
    /// Ends the cooldown for the task's speed-up price in gems, after a confirmation.
    /// </summary>
    private void OnClickSpeedUp()
    {
        ModuleDialogManager.OnClickOKDelegate ok = new ModuleDialogManager.OnClickOKDelegate(OnClickSpeedUpOK);
        ModuleDialogManager.Instance().ShowModuleDialog("static.dailyTask.speedUp", "static.dailyTask.speedUpInfo",
            ENModuleDialogType.ModuleDlg_Both, ok, null, config.dwSpeedUpPrice);
    }

    private void OnClickAddMaxOK()
    {
        PacketBuilder pb = new PacketBuilder();
        GMNetManager.Instance().SendData(pb.CGBuyDailyTaskReq(), pb.GetPacket());
    }

    private void OnClickSpeedUpOK()
    {
        PacketBuilder pb = new PacketBuilder();
        GMNetManager.Instance().SendData(pb.CGDailyTaskBuyReq(info.dwTaskId), pb.GetPacket());
    }

    public void OnRecvTaskBuyAck()
    {
        info.dwLeftTime = 0;
        Refresh();
    }

    /// <summary>
    /// Keeps the new progress, cooldown and counts, adds the loot to the hero and shows the result
    /// animation (title, HP lost, gold, experience, loot).
    /// </summary>
    public void OnRecvTaskDoAck(GC_DAILY_TASK_DO_ACK data)
    {
        info.dwTaskCount = data.dwTaskParm;
        info.dwLeftTime = data.dwInterval;
        info.dwDailyCount = data.dwDailyCount;
        Hero.Instance().NowDailyTaskTimes = data.wDailyFinishCount;

        if (anim == null)
        {
            anim = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Anim_23DailyQuest)) as GameObject;
            anim.transform.localPosition = new Vector3(0, 0, -150f);
        }
        SpriteLink link = anim.GetComponent<SpriteLink>();
        LanguageManager.Instance().SetSpriteTextWithStringId(link.GetSpriteText("title"), config.strName);
        link.GetSpriteText("hp").Text = data.nSelfHPLose > 0 ? "-" + data.nSelfHPLose : "" + data.nSelfHPLose;
        link.GetSpriteText("money").Text = "+" + data.dwGoldGot;
        link.GetSpriteText("exp").Text = "+" + data.dwExpGot;
        SpriteText loot = link.GetSpriteText("info");
        if (data.wItemCount > 0)
        {
            string name = Consts.IsEquip(config.dwAwardItem) ?
                ConfigInstance.Instance().GetEquipTemplate(config.dwAwardItem).strName :
                ConfigInstance.Instance().GetItemTemplate(config.dwAwardItem).strName;
            object[] param = { LanguageManager.Instance().GetTextById(name), data.wItemCount };
            LanguageManager.Instance().SetSpriteTextWithStringId(loot, "static.dailyTask.loot", param);
            Hero.Instance().AddRewardItemOrEquip(config.dwAwardItem, data.wItemCount);
        }
        else
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(loot, "static.noLoot");
        }
        UIButton closeBtn = link.GetButton("closeBtn");
        closeBtn.scriptWithMethodToInvoke = this;
        closeBtn.methodToInvoke = "OnClickCloseAnim";
        Refresh();
    }

    private void OnClickCloseAnim()
    {
        DestroyAnimStatic();
    }

    /// <summary>
    /// Counts the cooldown down once a second.
    /// </summary>
    void Update()
    {
        if (info.dwLeftTime == 0)
        {
            return;
        }
        m_fElapse += Time.deltaTime;
        if (m_fElapse >= CHECK_TIME)
        {
            m_fElapse -= CHECK_TIME;
            info.dwLeftTime--;
            Refresh();
        }
    }
}
