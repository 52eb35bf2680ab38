/*
 * Shows the hero's fan list as a window of at most eight rows in a scroll list, starting at index
 * nowFirstItem of Hero.Instance().AllFansOnly. ShowContent builds the rows for that window.
 * OnScrollPositionChange slides the window by one entry when the list is dragged past its bottom
 * or above its top, and it does so through RemoveSingleFans and InsertSingleFans. allFans maps
 * each displayed role id to its Fans object and is the shared record of which rows exist.
 * HideContent destroys every row and empties that record.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 粉丝容器类(支持虚拟滚动列表)
/// </summary>
public class FansContainer : IContainer {

    /// <summary>
    /// 当前容器对象里包含的Sprite连线
    /// </summary>
    private SpriteLink spriteLink;

    /// <summary>
    /// 滚动列表
    /// </summary>
    private UIScrollList scrollList;

    /// <summary>
    /// 单件对象
    /// </summary>
    private static IContainer instance;

    /// <summary>
    /// 刷新玩家按钮
    /// </summary>
	private GameObject prevPlayerIcon;

    /// <summary>
    /// 当前显示的第一个条目的序号
    /// </summary>
	private int nowFirstItem;

    /// <summary>
    /// 所有的粉丝
    /// </summary>
	private Hashtable allFans = new Hashtable();

	public FansContainer()
	{
	}
	
	/// <summary>
    /// 调用Awake方法初始化相关数据
    /// </summary>
	private void Awake(){
		// Each Awake overwrites the static reference, so Instance returns the most recently
		// awakened container, or null before any has awakened.
		instance = this;
	}

    /// <summary>
    /// 得到单件对象
    /// </summary>
	public static IContainer Instance(){
		return instance;
	}

    /// <summary>
    /// 调用Start方法初始化相关界面
    /// </summary>
	private void Start(){
		// Start caches the sprite link and the "fans" scroll list. ShowContent and HideContent
		// repeat this lookup because they may run before Start.
		spriteLink = this.gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
		
		scrollList = spriteLink.GetScroll("fans");
        EZValueChangedDelegate del = OnScrollPositionChange;
        scrollList.SetScrollPositionDelegate(del);
		prevPlayerIcon = spriteLink.GetTransform("fansRefresh").gameObject;
		// The refresh hint starts hidden. It is shown only while the list is pulled above its top
		// and earlier entries exist.
		prevPlayerIcon.SetActiveRecursively(false);
	}

    /// <summary>
    /// 调用OnDestroy清理相关数据
    /// </summary>
	private void OnDestroy(){
        ReleaseObjs();
	}

    /// <summary>
    /// 释放对象
    /// </summary>
    private void ReleaseObjs()
    {
        if (scrollList == null)
        {
            return;
        }

        PoolManager.Instance().ClearScrollList(scrollList);
    }

    /// <summary>
    /// 每次界面显示初始化相关数据
    /// </summary>
    public override void ShowContent()
    {
        base.ShowContent();

        if (scrollList == null)
        {
            if (spriteLink == null)
            {
                spriteLink = this.gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
            }
            scrollList = spriteLink.GetScroll("fans");
        }

        Fans friend;

        ArrayList friends = Hero.Instance().AllFansOnly;

        // nowFirstItem is not reset between shows, so reopening rebuilds the same window. For
        // example, nowFirstItem 3 with 20 fans creates rows for entries 3 through 10.
        for (int i = this.nowFirstItem; i < friends.Count && i < this.nowFirstItem + 8; ++i)
        {
            friend = Fans.CreateNewFans();
            friend.transform.parent = transform;
            friend.RoleId = (uint)friends[i];
			
            allFans[friend.RoleId] = friend;
            scrollList.AddItem(friend.CreateFansObj());
        }

        scrollList.ScrollToItem(0, 0.5f);
    }

    /// <summary>
    /// 滚动条自动滚动时触发
    /// </summary>
    private void OnScrollPositionChange(IUIObject sender)
    {
        UIScrollList list = sender as UIScrollList;

        bool needUpdate = false;
        bool add = false;
        ArrayList rm = new ArrayList();
        ArrayList ad = new ArrayList();

		// The hint appears at -0.075, before the -0.15 threshold below actually loads the previous
		// entry.
		if(list.ScrollPosition < -0.075f && this.nowFirstItem>0){
        	prevPlayerIcon.SetActiveRecursively(true);
        }
		else{
			prevPlayerIcon.SetActiveRecursively(false);
		}

        // A position above 1.0 means the list is dragged past its bottom. The window then advances
        // by one only if some entry lies beyond it.
        if(list.ScrollPosition > 1.0f)
        {
			ArrayList friends = Hero.Instance().AllFansOnly;
            // 如果下面还有
			if(this.nowFirstItem + 8 < friends.Count){
                needUpdate = true;

                // 后移一位
                int i = 0;
                for (i = this.nowFirstItem; i < this.nowFirstItem + 1 && i < friends.Count; ++i)
                {
                    rm.Add(friends[i]);
                }

                for (i = this.nowFirstItem + 8; i < this.nowFirstItem + rm.Count + 8 && i < friends.Count; ++i)
                {
                    ad.Add(friends[i]);
                }

                // Trace with nowFirstItem 0 and 20 fans: rm holds entry 0, ad holds entry 8, and
                // nowFirstItem becomes 1 before the removals run. RemoveSingleFans reads that new
                // value.
                this.nowFirstItem += rm.Count;
				add = false;
            }
        }
		else if(list.ScrollPosition < -0.15f && this.nowFirstItem > 0)
        {
			ArrayList friends = Hero.Instance().AllFansOnly;
			needUpdate = true;
			
			int i = 0;
            // Trace with nowFirstItem 1 and 20 fans: newTop is 0 and newBottom is 8, so ad gets
            // entry 0 and rm gets entries 8 through 15. Only entry 8 has a row; RemoveSingleFans
            // ignores the rest.
            int newTop = Mathf.Clamp(this.nowFirstItem - 1, 0, friends.Count);
            int newBottom = Mathf.Clamp(newTop + 8, 0, friends.Count);

            for (i = newTop; i < this.nowFirstItem && i < friends.Count; ++i)
            {
                ad.Add(friends[i]);
            }

            for (i = newBottom; i < newBottom + 8 && i < friends.Count; ++i)
            {
                rm.Add(friends[i]);
            }

            this.nowFirstItem = newTop;
            add = true;
        }

        if (needUpdate)
        {
			
            // Removals run before insertions. When moving down, RemoveSingleFans already appends
            // entry nowFirstItem+7, so the following InsertSingleFans finds it in allFans and does
            // nothing.
            foreach (uint i in rm)
            {
                RemoveSingleFans(i);
            }
			
			foreach (uint i in ad)
            {
                InsertSingleFans(i, add);
            }
        }
    }

    /// <summary>
    /// 隐藏面板内容
    /// </summary>
    public override void HideContent()
    {
        // ReleaseObjs does nothing without a scroll list, so the list is resolved first in case
        // Start has not run.
        if (scrollList == null)
        {
            if (spriteLink == null)
            {
                spriteLink = this.gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
            }
            scrollList = spriteLink.GetScroll("fans");
        }
        ReleaseObjs();

        foreach (Fans friend in allFans.Values)
        {
            Object.Destroy(friend.gameObject);
        }
        allFans.Clear();

        base.HideContent();
    }

    /// <summary>
    /// 移除某个人
    /// </summary>
    /// <param name="roleId"></param>
    public void RemoveSingleFans(uint roleId)
    {
        if (allFans.Contains(roleId))
        {
            Fans info = allFans[roleId] as Fans;
            GameObject go = info.ShowObj;
            IUIListObject item = go.GetComponent<UIListItemContainer>();

            PoolManager.Instance().RemoveItemFromScrollList(scrollList, item);

            allFans.Remove(roleId);
            Object.Destroy(info.gameObject);
			
			ArrayList friends = Hero.Instance().AllFansOnly;
			// Refills the window after a removal. If an entry exists at index nowFirstItem+7, it
			// is appended at the bottom, unless it already has a row.
			if(this.nowFirstItem + 8 <= friends.Count)
            {
            	InsertSingleFans((uint)friends[this.nowFirstItem + 8 - 1], false);
            }
        }
    }
	
	private void InsertSingleFans(uint roleId, bool begin)
    {
        // Nothing is inserted while IsOn is false or when the role id already has a row. This
        // keeps allFans free of duplicates.
        if (!IsOn)
        {
            return;
        }

        if (allFans.Contains(roleId))
        {
            return;
        }

        Fans friend = Fans.CreateNewFans();
        friend.transform.parent = transform;
        friend.RoleId = roleId;
        allFans[friend.RoleId] = friend;
        // When begin is true the row goes to the top, as for upward scrolling; otherwise it goes
        // after the last row.
        if(begin){
        	scrollList.InsertItem(friend.CreateFansObj().GetComponent<UIListItemContainer>(), 0);
        }
		else{
        	scrollList.InsertItem(friend.CreateFansObj().GetComponent<UIListItemContainer>(), scrollList.Count);
		}
    }

    /// <summary>
    /// 添加某个人
    /// </summary>
    public void AddSingleFans(uint roleId)
    {
        if (!IsOn)
        {
            return;
        }

        ArrayList friends = Hero.Instance().AllFansOnly;

        // A new fan gets a row only if the window already reaches past the list's end. With
        // nowFirstItem 0 and 5 fans this passes because 8 > 5. With nowFirstItem 3 and 20 fans it
        // does not, and the entry is shown later through scrolling.
        if (!allFans.Contains(roleId) && this.nowFirstItem + 8 > friends.Count)
        {
            Fans friend = Fans.CreateNewFans();
            friend.transform.parent = transform;
            friend.RoleId = roleId;

            allFans[friend.RoleId] = friend;

            scrollList.AddItem(friend.CreateFansObj());
        }
    }

    /// <summary>
    /// 刷新某个人
    /// </summary>
    /// <param name="roleId"></param>
    public void RefreshSinglePlayer(uint roleId)
    {
        if (allFans.Contains(roleId))
        {
            Fans info = allFans[roleId] as Fans;
            info.Refresh();
        }

    }
}
