/**
 * @file NewQuestPanel.cs
 * @brief MapQuestPanel 大量修改後的新版本
 *
 * 使用SpriteText調整文字/名稱撐大問題
 * 從常數字串陣列中直接讀任務地區名稱
 * 10 個任務用 container + scroll 實作
 * 右方 panel 與舊的一樣是用Hashtable記錄任務號碼與該物件內info的配置
 */

using System.Collections;
using UnityEngine;
using QuadeNo;


public class NewQuestPanel : MonoBehaviour
{
    /// <summary>
    /// Task ids are grouped by city in blocks of this size, so scene 1 owns ids 1–10, scene 2 owns
    /// ids 11–20, and so on.
    /// </summary>
    private const int QUESTS_PER_CITY = 10; ///< 每城任務個數

    /// <summary>
    /// Assigned in Awake, so Instance() returns null until a panel has woken.
    /// </summary>
    private static NewQuestPanel instance; ///< singleton 的實作

    /// 使用container做捲軸
    private UIScrollList scrollList; ///< 因為星球背景會擋不住捲軸用選的太窄，container正在顯示地區任務
    private UIListItemContainer container; ///< 包含10個任務鈕
    private NewQuestTask nowTask; ///< 目前選擇的NewQuestTask物件

    /// <summary>
    /// Keys are boxed byte task ids. Lookups must cast to byte, because a boxed int with the same
    /// value is a different key.
    /// </summary>
    private Hashtable tasks = new Hashtable(); ///< 紀錄對應的任務


    /// @cond UNITY_FUNCTIONS
    private void Awake()
    {
        instance = this;
    }

    public static NewQuestPanel Instance()
    {
        return instance;
    }

    /*! @remarks
     *  使用簡化的 NewQuestTask 來改進任務面板資料的修改問題 \n
     *  因為程式中不會使用到 NewQuestTask 裡面的介面物件
     *  所以創立方式不是直接修改，而是以CreateQuestTask 創立新的實體
     *  來達到該物件只是做為功能介面提供用
     *  對應的介面物件記錄另外用Hashtable處理
     */
    private void Start()
    {
	    SpriteLink link = this.gameObject.GetComponent<SpriteLink>();

	    UIButton closeBtn = link.GetButton("closeBtn");
	    MoveManager.Instance().AddCloseBtn(closeBtn);

        scrollList = link.GetScroll("scrollList");
        container = link.GetTransform("container").GetComponent<UIListItemContainer>();

        //set title
        int sceneId = SceneLoader.Instance().NowSceneId;

        SpriteText cityName = link.GetSpriteText("cityName");
        // CityStr is indexed by sceneId - 1, so scene ids are expected to start at 1.
        LanguageManager.Instance().SetSpriteTextWithStringId(
                cityName, Consts.CityStr[sceneId - 1], null);

	    /* 初始化內層繪製 */
	    SQuestTaskTemplate taskInfo;
	    NewQuestTask questTask;

	    Hashtable allTasks = ConfigInstance.Instance().AllQuestTasks;

	    Transform taskInfoTran = link.GetTransform("taskInfo");

	    // 初始化 10 個圖示塔的資料
	    int i = 0;
	    foreach (DictionaryEntry dE in allTasks)
	    {
		    taskInfo = dE.Value as SQuestTaskTemplate;

		    //這顆星球的任務按鈕放進tasks裡
		    if ((taskInfo.dwTaskId + QUESTS_PER_CITY - 1) / QUESTS_PER_CITY == sceneId)
		    {
			    // Position within the city, from 1 to 10. Id 13 gives 12 % 10 + 1 = 3, which
			    // selects the button "questBtn03".
			    int taskIndex = (int)(taskInfo.dwTaskId - 1) % QUESTS_PER_CITY + 1;
			    byte taskNum = (byte)taskInfo.dwTaskId;

			    string spriteStr = string.Format("questBtn{0:00}", taskIndex); //對應任務[1~10]
			    UIRadioBtn taskBtn = link.GetRadioBtn(spriteStr);

			    if (!taskBtn)
			    {
				    Utility.DebugStr("Index not found. TaskId: " + taskNum + ", index: " + taskIndex);
				    continue;
			    }

			    questTask = NewQuestTask.CreateQuestTask();
			    questTask.transform.parent = this.transform; // dummy useless thing
			    // Hashtable.Add throws if the same task id appears twice for this city.
			    tasks.Add(taskNum, questTask);
	    
			    questTask.QuestTaskId = taskNum;
			    questTask.SetObj(taskBtn, taskInfoTran);
	    
			    // 預設任務0
			    if (i == 0)
			    {
				    taskBtn.Value = true; // 不會去觸發 RadioBtn 的事件，故下一行
				    questTask.OnQuestTaskClick();
			    }

			    i++;
		    }
	    }

        // the change task callback will fire when the panel is actually open
        MovePanelOpenDelegate openDel = ChangeTask;
        // ChangeTask is handed to MoveManager here, so the hero's current task is selected when
        // the panel opens rather than during Start.
        MoveManager.Instance().SetOpenDel(openDel);

        IsOn = true;
        SoundManager.Instance().TurnOnMusic();
    }

    public bool IsOn { get; set; }

    /* 當離開場景時做的事 */
    void OnDestroy()
    {
        IsOn = false;
        SoundManager.Instance().TurnOnMusic();
    }
    /// @endcond

    /**
    * 存取NowQuestTask
    */
    public NewQuestTask NowQuestTask 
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

    /**
    * 存取目前任務的TaskId
    */
    public byte NowQuestTaskId
    {
        get
        {
            // Returns 0 when nothing is selected. Real ids start at 1, so 0 matches no task.
            if (null == nowTask)
            {
                return 0;
            }
            return nowTask.QuestTaskId;
        }
    }

    /**
    * 使用TaskId來對應選定Task，呼叫OnRecvTaskDoAck
    */
    public void DealQuestTaskAck(GC_QUEST_TASK_DO_ACK Data)
    {
        // The cast to byte is needed to match the key type stored in Start.
        byte taskId = (byte)Data.dwTaskId;
	    if (tasks.Contains(taskId))
	    {
		    NewQuestTask taskEle = tasks[taskId] as NewQuestTask;
		    taskEle.OnRecvTaskDoAck(Data);
	    }
    }

    /* 自動切換任務 */
    public void ChangeTask()
    {
	    byte taskId = Hero.Instance().m_Prop.byQuestTaskId;

	    if (!tasks.Contains(taskId))
	    {
		    return;
	    }

	    // Uses the same city mapping as Start, written another way. Id 13 gives 12 / 10 + 1 = 2.
	    if ((taskId - 1) / QUESTS_PER_CITY + 1 != SceneLoader.Instance().NowSceneId)
	    {
		    Utility.DebugStr("This task is not in this scene. TaskId: " + taskId + ". Now sceneId: " + SceneLoader.Instance().NowSceneId);
		    return;
	    }

	    int taskIndex = (taskId - 1) % QUESTS_PER_CITY + 1;

	    if (taskId != NowQuestTaskId)
	    {
		    SpriteLink link = this.gameObject.GetComponent<SpriteLink>();

		    string spriteStr = string.Format("questBtn{0:00}", taskIndex); //對應任務[1~10]
		    UIRadioBtn curQuestBtn = link.GetRadioBtn(spriteStr);

		    if (!curQuestBtn)
		    {
			    Utility.DebugStr("Index not found. TaskId: " + taskId + ", index: " + taskIndex);
			    return;
		    }

		    /// 變換任務
		    NewQuestTask taskEle;

		    //lastTask: refresh the icon
		    if (tasks.Contains((byte) (taskId - 1)))
		    {
			    taskEle = tasks[(byte) (taskId - 1)] as NewQuestTask;
			    taskEle.RefreshIcon();
		    }

		    //curTask
		    taskEle = tasks[taskId] as NewQuestTask;
		    curQuestBtn.Value = true;
		    taskEle.OnQuestTaskClick();

		    container.FindOuterEdges();
		    // The scrollable range is the content height minus the visible height. For example,
		    // with edges at 0 and -1000 and a viewable height of 400, the range is 600.
		    float totalDisplacement = container.TopLeftEdge.y - container.BottomRightEdge.y - scrollList.viewableArea.y;
		    // This is the fraction that centres the chosen button in view. A button at y = -500
		    // gives (0 + 500 - 200) / 600 = 0.5, so the list scrolls halfway.
		    float v = (container.TopLeftEdge.y - curQuestBtn.transform.localPosition.y - scrollList.viewableArea.y / 2) / totalDisplacement;
		    scrollList.ScrollListTo(v, 0.5f);
	    }
    }

    /**
    * 供NotificationCenter 發送 refresh 來呼叫
    */
    public void Refresh()
    {
        if (nowTask != null)
        {
            nowTask.RefreshIcon();
            nowTask.OnSelectTask();
        }
    }

    /**
    * @brief 純功用
    * 重設Container位置，讓做為螢幕大小不同時，不會被排序過的方式影響
    * 按理是只有大小會不同，但使用重設會較簡化且無錯誤
    */
    public void RefreshScrollList()
    {
        if (scrollList)
        {
            // Scrolls to the current position, which redoes the list layout without moving the
            // content.
            scrollList.ScrollListTo(scrollList.ScrollPosition, 0.1f);
        }
    } 
}
