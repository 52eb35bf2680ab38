/*
 * Shows the hero's follow list as a window of at most eight rows, starting at index nowFirstItem
 * of Hero.Instance().AllFollowOnly. Each row is a Friend object kept in allFollows under its role
 * id. ShowContent builds the window, and OnScrollPositionChange shifts it by one entry at a time
 * through RemoveSingleFollow and InsertSingleFollow. HideContent destroys every row and clears the
 * table. The panel also has a search box: its button opens a search result panel and sends a
 * player search request carrying the typed text.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 关注者容器类(支持虚拟滚动列表)
/// </summary>
public class FollowContainer : IContainer {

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
    /// 搜索输入框
    /// </summary>
    private UITextField searchInput;

    /// <summary>
    /// 当前显示的第一个条目的序号
    /// </summary>
	private int nowFirstItem;

    /// <summary>
    /// 所有的关注者
    /// </summary>
	private Hashtable allFollows = new Hashtable();
	
	/// <summary>
    /// 调用Awake方法初始化相关数据
    /// </summary>
	private void Awake(){
		// Each Awake overwrites the static reference, so Instance returns the latest awakened
		// container, or null before Awake.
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
		spriteLink = this.gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
		
		// Every scroll position change of the "follow" list is routed to OnScrollPositionChange,
		// which drives the windowed paging.
		scrollList = spriteLink.GetScroll("follow");
        EZValueChangedDelegate del = OnScrollPositionChange;
        scrollList.SetScrollPositionDelegate(del);

        UIButton searchBtn = spriteLink.GetButton("searchBtn");
        del = OnClickSearch;

        searchBtn.SetValueChangedDelegate(del);

        searchInput = spriteLink.GetTextField("searchInput");

        // The search field is cleared through LanguageManager when the panel starts.
        LanguageManager.Instance().SetSpriteText(searchInput.spriteText, string.Empty);
		
		prevPlayerIcon = spriteLink.GetTransform("followRefresh").gameObject;
		// The refresh hint stays hidden until the list is pulled above its top while earlier
		// entries exist.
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

        // Returns the list's rows to the pool. The Friend objects are destroyed separately in
        // HideContent.
        PoolManager.Instance().ClearScrollList(scrollList);
    }

    /// <summary>
    /// 每次界面显示初始化相关数据
    /// </summary>
    public override void ShowContent()
    {
        base.ShowContent();

        // ShowContent may run before Start, so the sprite link and scroll list are resolved here
        // on demand.
        if (scrollList == null)
        {
            if (spriteLink == null)
            {
                spriteLink = this.gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
            }
            scrollList = spriteLink.GetScroll("follow");
        }
		
		Friend friend;
		
		ArrayList friends = Hero.Instance().AllFollowOnly;
		
        // The window starts at nowFirstItem, which survives hide and show. For example,
        // nowFirstItem 2 with 5 follows creates rows for entries 2 through 4 only.
        for (int i = this.nowFirstItem; i < friends.Count && i < this.nowFirstItem + 8; ++i)
        {
            friend = Friend.CreateNewFriend();
            friend.transform.parent = transform;
            friend.RoleId = (uint)friends[i];
			
            allFollows[friend.RoleId] = friend;
            scrollList.AddItem(friend.CreateFriendObj());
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

		// Showing the hint at -0.075 comes before the -0.15 threshold below, which actually loads
		// the previous entry.
		if(list.ScrollPosition < -0.075f && this.nowFirstItem>0){
        	prevPlayerIcon.SetActiveRecursively(true);
        }
		else{
			prevPlayerIcon.SetActiveRecursively(false);
		}

        if(list.ScrollPosition > 1.0f)
        {
			ArrayList friends = Hero.Instance().AllFollowOnly;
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

                // Trace with nowFirstItem 0 and 20 follows: rm holds entry 0 and ad holds entry 8.
                // nowFirstItem becomes 1 before RemoveSingleFollow runs, and that method's refill
                // reads the new value.
                this.nowFirstItem += rm.Count;
				add = false;
            }
        }
		else if(list.ScrollPosition < -0.15f && this.nowFirstItem > 0)
        {
			ArrayList friends = Hero.Instance().AllFollowOnly;
			needUpdate = true;
			
			int i = 0;
            int newTop = Mathf.Clamp(this.nowFirstItem - 1, 0, friends.Count);
            // Trace with nowFirstItem 1 and 20 follows: newTop 0 and newBottom 8, so ad gets entry
            // 0 and rm gets entries 8 through 15. Only entry 8 has a row and is removed.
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
			
            // Removals run first. Their refill may already have created the rows listed in ad, in
            // which case InsertSingleFollow skips them.
            foreach (uint i in rm)
            {
                RemoveSingleFollow(i);
            }
			
			foreach (uint i in ad)
            {
                InsertSingleFollow(i, add);
            }
        }
    }

    /// <summary>
    /// 隐藏面板内容
    /// </summary>
    public override void HideContent()
    {
        // ReleaseObjs returns early without a scroll list, so the list is resolved before it runs.
        if (scrollList == null)
        {
            if (spriteLink == null)
            {
                spriteLink = this.gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
            }
            scrollList = spriteLink.GetScroll("follow");
        }
        ReleaseObjs();

        foreach (Friend friend in allFollows.Values)
        {
            Object.Destroy(friend.gameObject);
        }
        
		allFollows.Clear();

        base.HideContent();
    }

    /// <summary>
    /// 移除某个人
    /// </summary>
    /// <param name="roleId"></param>
    public void RemoveSingleFollow(uint roleId)
    {
        if (allFollows.Contains(roleId))
        {
			Friend info = allFollows[roleId] as Friend;
            GameObject go = info.ShowObj;
            IUIListObject item = go.GetComponent<UIListItemContainer>();

            PoolManager.Instance().RemoveItemFromScrollList(scrollList, item);

            allFollows.Remove(roleId);
            Object.Destroy(info.gameObject);
			
			ArrayList friends = Hero.Instance().AllFollowOnly;
			// Keeps the window full after a removal by appending the entry at index
			// nowFirstItem+7, when the list is that long and the entry has no row yet.
			if(this.nowFirstItem + 8 <= friends.Count)
            {
            	InsertSingleFollow((uint)friends[this.nowFirstItem + 8 - 1], false);
            }
        }
    }
	
	private void InsertSingleFollow(uint roleId, bool begin)
    {
        // No row is created while IsOn is false, or when the role id already has one.
        if (!IsOn)
        {
            return;
        }

        if (allFollows.Contains(roleId))
        {
            return;
        }

        Friend friend = Friend.CreateNewFriend();
        friend.transform.parent = transform;
        friend.RoleId = roleId;
        allFollows[friend.RoleId] = friend;
        // When begin is true the row is placed at index 0 for upward scrolling; otherwise it goes
        // after the current last row.
        if(begin){
        	scrollList.InsertItem(friend.CreateFriendObj().GetComponent<UIListItemContainer>(), 0);
        }
		else{
        	scrollList.InsertItem(friend.CreateFriendObj().GetComponent<UIListItemContainer>(), scrollList.Count);
		}
    }

    /// <summary>
    /// 添加某个人
    /// </summary>
    public void AddSingleFollow(uint roleId)
    {
        if (!IsOn)
        {
            return;
        }

        ArrayList friends = Hero.Instance().AllFollowOnly;

        // A new follow gets a row only when the window already reaches past the list's end, e.g.
        // nowFirstItem 0 with 6 follows. Otherwise it appears once scrolling reaches it.
        if (!allFollows.Contains(roleId) && this.nowFirstItem + 8 > friends.Count)
        {
			Friend friend = Friend.CreateNewFriend();
            friend.transform.parent = transform;
            friend.RoleId = roleId;

            allFollows[friend.RoleId] = friend;

            scrollList.AddItem(friend.CreateFriendObj());
        }
    }

    /// <summary>
    /// 搜索按钮按下时
    /// </summary>
    private void OnClickSearch(IUIObject sender)
    {
        UIButton btn = sender as UIButton;

        GameObject go = MoveManager.Instance().PushShowObj(btn,
            Resources.Load(Consts.UIPrefabPath + Consts.UI_42SearchFriend) as GameObject);

        // If the search panel could not be pushed, no search request is sent.
        if (go == null)
            return;

        SearchResultContainer container = go.GetComponent<SearchResultContainer>();
        // The result panel receives the search text before the request goes out, using the same
        // text that is sent.
        container.SearchingString = searchInput.Text;

        // send data
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(
            builder.CGPlayerSearchReq(searchInput.Text),
            builder.GetPacket()
        );
    }

    /// <summary>
    /// 刷新某个人
    /// </summary>
    /// <param name="roleId"></param>
    public void RefreshSinglePlayer(uint roleId)
    {
        // Only follows that currently have a row are refreshed.
        if (allFollows.Contains(roleId))
        {
            (allFollows[roleId] as Friend).Refresh();
        }
    }
}
