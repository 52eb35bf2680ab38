/*
 * Builds the quest panel for the current scene: each configured quest task whose id falls in this
 * scene's block of ten is bound to one of the named radio buttons and kept in a table keyed by its
 * byte id. The first task bound is selected on start, and ChangeTask, registered as the panel's
 * open callback, selects the hero's current task and scrolls its button into view. Task replies
 * are routed to their task by id, and IsOn is true between Start and OnDestroy, both of which turn
 * on the music.
 */
using System;
using System.Collections;
using QuadeNo;
using UnityEngine;


public class QuestsPanel : MonoBehaviour
{
    /// <summary>
    /// Task ids map to scenes in blocks of this size: ids 1 to 10 belong to scene 1, 11 to 20 to
    /// scene 2.
    /// </summary>
    private const int QUESTS_PER_CITY = 10;
	
	private static QuestsPanel instance;

	public bool IsOn{ get; set; }

    void Awake()
    {
        instance = this;
    }

    public static QuestsPanel Instance()
    {
        return instance;
    }
    private UIScrollList scrollList;
	
	private UIListItemContainer container;

    private Hashtable tasks = new Hashtable();
    

    // Use this for initialization
    void Start()
    {
        SpriteLink link = gameObject.GetComponent<SpriteLink>();
        UIButton closeBtn = link.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(closeBtn);
        scrollList = link.GetScroll("scrollList");        

        container = link.GetTransform("container").GetComponent<UIListItemContainer>();
        
        int cityId = SceneLoader.Instance().NowSceneId;
        
        SQuestTaskTemplate taskTemplate;
        QuestTask task;
        Hashtable configTasks = ConfigInstance.Instance().AllQuestTasks;
        Transform taskInfoTransform = link.GetTransform("taskInfo");
        int test = 0;
        foreach (DictionaryEntry de in configTasks)
        {
            taskTemplate = de.Value as SQuestTaskTemplate;
            // Example: task 13 gives (13 + 9) / 10 = 2, so it is shown in scene 2, on button
            // questBtn03 from (13 - 1) % 10 + 1 = 3.
            if ((taskTemplate.dwTaskId + QUESTS_PER_CITY - 1) / QUESTS_PER_CITY == cityId)
            {
                int questId = (int)(taskTemplate.dwTaskId - 1) % QUESTS_PER_CITY + 1;
                byte taskId = (byte)taskTemplate.dwTaskId;

                string btnName = string.Format("questBtn{0:00}", questId);
                UIRadioBtn btn = link.GetRadioBtn(btnName);
                if (!btn)
                {
                    Utility.DebugStr("Index not found. TaskId: " + taskId + ", index: " + questId);
                    continue;
                }

                task = QuestTask.CreateQuestTask();
                task.transform.parent = transform;
                // Hashtable.Add throws if two templates reduce to the same byte id.
                tasks.Add(taskId, task);

                task.QuestTaskId = taskId;
                task.SetObj(btn, taskInfoTransform);
                
                // Only the first task bound in the table's enumeration order is selected on start.
                if (test == 0)
                {
                    btn.Value = true;
                    task.OnQuestTaskClick();
                }
                        
                test++;
            }
        }

        // 注册打开界面时调用的方法
        MovePanelOpenDelegate openDel = new MovePanelOpenDelegate(ChangeTask);
        MoveManager.Instance().SetOpenDel(openDel);

        IsOn = true;        
        SoundManager.Instance().TurnOnMusic();
    }

    void OnDestroy()
    {
        IsOn = false;        
        SoundManager.Instance().TurnOnMusic();
    }

    /// <summary>
    /// Write-only; the stored task is read back through NowQuestTaskId, which gives 0 when none is
    /// set.
    /// </summary>
    public QuestTask NowQuestTask
    {
        set
        {
            nowTask = value;
        }
    }
    private QuestTask nowTask;

    public byte NowQuestTaskId
    {
        get
        {
            if (null == nowTask)
            {
                return 0;
            }

            return nowTask.QuestTaskId;
        }
    }

    /// <summary>
    /// Hands a task reply to the task with the same byte id; replies for tasks not on this panel
    /// are ignored.
    /// </summary>
    public void DealQuestTaskAck(GC_QUEST_TASK_DO_ACK Data)
    {
        byte taskId = (byte)Data.dwTaskId;
        if (tasks.Contains(taskId))
        {
            QuestTask task = tasks[taskId] as QuestTask;
            task.OnRecvTaskDoAck(Data);
        }
    }

    /// <summary>
    /// Switches to the hero's current task only if it is on this panel, belongs to this scene and
    /// is not already selected. The task just before it, if present, is refreshed first; then the
    /// button is selected and the list scrolled to it.
    /// </summary>
    public void ChangeTask()
    {
        byte questTaskId = Hero.Instance().m_Prop.byQuestTaskId;

        if (!tasks.Contains(questTaskId))
        {
            return;
        }

        if ((questTaskId - 1) / QUESTS_PER_CITY + 1 != SceneLoader.Instance().NowSceneId)
        {
            Utility.DebugStr("This task is not in this scene. TaskId: " + questTaskId + ". Now sceneId: " + SceneLoader.Instance().NowSceneId);
            return;
        }


        int questIndex = (int)((questTaskId - 1) % QUESTS_PER_CITY) + 1;

        if (questTaskId != NowQuestTaskId)
        {
            SpriteLink link = gameObject.GetComponent<SpriteLink>();

            string btnName = string.Format("questBtn{0:00}", questIndex);
            UIRadioBtn btn = link.GetRadioBtn(btnName);
            if (!btn)
            {
                Utility.DebugStr("Index not found. TaskId: " + questTaskId + ", index: " + questIndex);
                return;
            }

            QuestTask task;
            if (tasks.Contains((byte)(questTaskId - 1)))
            {
                task = tasks[(byte)(questTaskId - 1)] as QuestTask;
                task.Refresh();
            }
            
            task = tasks[questTaskId] as QuestTask;

            btn.Value = true;  //设置显示
            task.OnQuestTaskClick();
                        
            container.FindOuterEdges();
            // Example: container width 800 and button x 200 give (400 + 200) / 800 = 0.75, plus
            // 0.1 gives 0.85.
            float x = container.BottomRightEdge.x - container.TopLeftEdge.x;
            
            //计算自动滚动条值的时候出现计算错误，暂时+-0.1解决
            float v = Mathf.Clamp01((x/2f + btn.transform.localPosition.x) / x + (btn.transform.localPosition.x < 0f ? -0.1f : 0.1f));
            
            scrollList.ScrollListTo(v, 0.5f);
        }
    }
    
    /// <summary>
    /// Refreshes the selected task, if one has been set.
    /// </summary>
    public void Refresh()
    {
        if (nowTask != null) {
            nowTask.Refresh();
        }
    }

    /// <summary>
    /// Scrolls to the current position over 0.1 seconds, reapplying it without moving.
    /// </summary>
    public void RefreshScrollList() {
        if (scrollList) {
            scrollList.ScrollListTo(scrollList.ScrollPosition, 0.1f);
        }

    }



}
