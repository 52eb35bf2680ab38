/*
 * Shows the hero's daily tasks. Start sends a request for the task list, blanks the detail area
 * (name, progress bar, costs, rewards and time) and hides the start and continue buttons and the
 * time box. ShowAllDailyTasks rebuilds the scroll list from Hero.AllDailyTasks, puts the first
 * task's button into the disabled state and opens that task's details, and leaves the other
 * buttons normal. allButtons holds the row buttons in row order. nowTask holds the selected task,
 * and Refresh forwards to it.
 */
using UnityEngine;
using System.Collections;

public class DailyTaskContainer : IContainer {
    private const int ADD_TASK = 5;

    UIScrollList scrollList = null;
    static IContainer instance = null;
    ArrayList allButtons = new ArrayList();
    static GameObject addDailyTaskObj = null;
    DailyTask nowTask;
    uint nowTaskId;

    void Awake() {
        instance = this;
    }

    public static IContainer Instance() {
        return instance;
    }
    public ArrayList AllButtons
    {
        get
        {
            return allButtons;
        }
    }
    public DailyTask NowDailyTask
    {
        get
        {
            return nowTask;
        }
        set
        {
            nowTask = value;
        }
    }

    public uint NowTaskId
    {
        get
        {
            return nowTaskId;
        }
        set
        {
            nowTaskId = value;
        }
    }

    void Start() {
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(
              builder.CGDailyTaskListReq(),   // 每日任务界面打开时向服务器请求每日任务列表
              builder.GetPacket());

        SpriteLink spriteLink = gameObject.GetComponent<SpriteLink>();
        scrollList = spriteLink.GetScroll("questScrollList");           // 每日任务列表

        // 清空当前每日任务区域的文本和条状图标
        SpriteText spText = spriteLink.GetSpriteText("taskName");       // 每日任务头部的每日任务文字
        spText.Text = string.Empty;
        PackedSprite bar = spriteLink.GetPackedSprite("questBar");      // 任务完成进度的条状图标
        // A zero x scale collapses the progress bar to empty.
        bar.transform.localScale = new Vector3(0, 1, 1);
        spText = spriteLink.GetSpriteText("energy");                    // 消耗体力
        spText.Text = string.Empty;
        spText = spriteLink.GetSpriteText("friend");                    // 消耗友情
        spText.Text = string.Empty;
        spText = spriteLink.GetSpriteText("goldReward");                // 金币奖励
        spText.Text = string.Empty;
        spText = spriteLink.GetSpriteText("expReward");                 // 经验奖励
        spText.Text = string.Empty;

        UIButton closeBtn = spriteLink.GetButton("closeBtn");           // 关闭按钮
        MoveManager.Instance().AddCloseBtn(closeBtn);

        UIButton startBtn = spriteLink.GetButton("startBtn");           // 开始按钮
        // Both action buttons are hidden by zero scale, not by deactivation.
        startBtn.gameObject.transform.localScale = Vector3.zero;
        UIButton continueBtn = spriteLink.GetButton("UpBtn");           // 继续按钮
        continueBtn.gameObject.transform.localScale = Vector3.zero;

        // 任务时间
        SpriteText timeText = spriteLink.GetSpriteText("leftTimePanel");
        timeText.Text = string.Empty;
        PackedSprite msgBox = spriteLink.GetPackedSprite("timeTablePanel");
        msgBox.gameObject.transform.localScale = Vector3.zero;
    }

    public override void ShowContent() {
        base.ShowContent();
    }

    public void ShowAllDailyTasks() {
        SpriteLink spriteLink;
        GameObject itemList;
        Hashtable allTasks = Hero.Instance().AllDailyTasks;
        int flag = 0;
        scrollList.ClearList(true);
        // The button list is rebuilt along with the rows, so its indexes match the new rows.
        allButtons.Clear();
        // Hashtable enumeration order is unspecified, so which task counts as first, and is
        // selected by default, depends on the table.
        foreach (DailyTask entry in allTasks.Values) {

            itemList = entry.CreateNewObj(base.gameObject);
            scrollList.AddItem(itemList);
            entry.transform.parent = this.transform;

            spriteLink = entry.ShowObj.GetComponent<SpriteLink>();
            UIButton btn = spriteLink.GetButton("taskBtn"); // listitem点击按钮
            // flag counts rows, so only the first row takes this branch.
            if (flag == 0) {
                // 默认选中第一个任务，显示该任务详细信息
                btn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
                entry.OnClickDailyTask();
            } else {
                // 未选中的任务listitem
                btn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
            }
            flag++;
            allButtons.Add(btn);
        }
        scrollList.ScrollToItem(0, 0.5f);
    }

    public override void HideContent() {
        // 关闭滚动列表
        scrollList.ClearList(true);
        base.HideContent();
    }

    public void RemoveShowObj(GameObject showObj) {
        // showObj must carry a UIListItemContainer for its row to be found and removed.
        scrollList.RemoveItem(showObj.GetComponent<UIListItemContainer>(), true);
    }

    // 请求服务器下发每日任务列表
    public void RequestDailyTask()
    {
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(
              builder.CGDailyTaskListReq(),   // 每日任务界面打开时向服务器请求每日任务列表
              builder.GetPacket());
    }

    public void Refresh() {
        // Does nothing until a task has been selected.
        if (nowTask != null) {
            nowTask.Refresh();
        }
    }

    public void RefreshScrollList()
    {
        // scrollList is null before Start.
        if (scrollList)
        {
            scrollList.UpdateCamera();
        }
    }
}
