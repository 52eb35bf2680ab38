/*
 * Shows the hero's friends in a scroll list as a sliding window of at most eight entries over
 * Hero.Instance().AllFriends, starting at nowFirstItem. allFriends maps each shown roleId to its
 * Friend object, and the add and insert paths check it so a role is not added twice. ShowContent
 * fills the window, scroll callbacks slide it by one entry at a time, and HideContent destroys the
 * Friend objects and clears the pooled list. The single-friend methods let other code add, remove
 * or refresh one row while the window is kept filled. The search button opens a result panel and
 * sends a search request.
 */
using System;
using System.Collections;
using UnityEngine;
public class FriendsContainer:IContainer
{
#region Field
	private SpriteLink spriteLink;
	private UIScrollList scrollList;
	private static IContainer instance;
	private GameObject prevPlayerIcon;
	/// <summary>
	/// Keyed by roleId; holds the Friend objects created for rows, so HideContent can destroy them
	/// all.
	/// </summary>
	private Hashtable allFriends = new Hashtable();
	private UITextField searchInput;
	/// <summary>
	/// HideContent does not reset this, so showing the list again starts from the same window.
	/// </summary>
	private int nowFirstItem; //当前第一个item的下表
#endregion
#region Function
	public FriendsContainer()
	{
	}
	private void Awake()
	{
		// The last container to wake becomes the shared instance that Instance returns.
		instance = this;
	}
	
	public static IContainer Instance()
	{
		return instance;
	}
	
	// Use this for initialization
	void Start ()
	{
		spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
		scrollList = spriteLink.GetScroll("friends");
		EZValueChangedDelegate dele;
		
		//初始化翻页代理
		dele = new EZValueChangedDelegate(OnScrollPositionChange);
		scrollList.SetScrollPositionDelegate(dele);
		
		//初始化搜索按钮
		UIButton search = spriteLink.GetButton("search");
		dele = new EZValueChangedDelegate(OnClickSearch);
		search.SetValueChangedDelegate(dele);
		
		//初始化搜索输入框
		searchInput = spriteLink.GetTextField("search");
		LanguageManager.Instance().SetSpriteText(searchInput.spriteText,string.Empty);

		//Player上拉图标
		prevPlayerIcon = spriteLink.GetTransform("friendRefresh").gameObject;
		// The pull-up icon starts hidden; OnScrollPositionChange shows it only while pulling past
		// the top when earlier friends exist.
		prevPlayerIcon.SetActiveRecursively(false);
	}

	void OnDestroy()
	{
		ReleaseObjs();
	}

	private void ReleaseObjs()
	{
		if(scrollList == null)
		{
			return;
		}
		
		PoolManager.Instance().ClearScrollList(scrollList);
	}
	public override void ShowContent()
	{
		base.ShowContent();
		// ShowContent can run before Start, so the sprite link and list are resolved here when
		// still unset.
		if(scrollList == null)
		{
			if(spriteLink == null)
			{
			 	spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
            }
			scrollList = spriteLink.GetScroll("friends");
		}
		
		Friend friend;
		ArrayList friends = Hero.Instance().AllFriends;
		
		// Creates rows for indices nowFirstItem to nowFirstItem+7, fewer if the list ends first;
		// e.g. nowFirstItem 3 with 6 friends gives indices 3 to 5.
		for(int i = nowFirstItem; i < friends.Count && i < nowFirstItem + 8; ++i)
		{
			friend = Friend.CreateNewFriend();
			friend.transform.parent = this.transform;
			friend.RoleId = (uint)friends[i];
			
			allFriends[friend.RoleId] = friend;
            
			//添加转场显示对象到列表
			scrollList.AddItem(friend.CreateFriendObj());
        }
		scrollList.ScrollToItem(0, 0.5f);
	}

	private void OnScrollPositionChange(IUIObject sender)
	{
		UIScrollList scroll = sender as UIScrollList;
		bool refreshing = false;
		bool refreshPrev = false;
		ArrayList removes = new ArrayList();
		ArrayList inserts = new ArrayList();
		// Past -0.075 the icon hints that pulling further, below -0.15, loads the previous friend.
		if(scroll.ScrollPosition < -0.075f)
		{
			//上拉
			if(nowFirstItem > 0)
			{
				//刷新
				prevPlayerIcon.SetActiveRecursively(true);
			}
			else
			{
				//不刷新
				prevPlayerIcon.SetActiveRecursively(false);
			}
		}
		else
		{
			prevPlayerIcon.SetActiveRecursively(false);
		}
		
		
		if(scroll.ScrollPosition > 1.0f)
		{
			//下翻页，删除首列表，加入尾列表
			ArrayList friends = Hero.Instance().AllFriends;
			// Slides forward by one only when a friend exists beyond the window: with nowFirstItem
			// 0 and 12 friends, friends[0] is removed, friends[8] appended and nowFirstItem
			// becomes 1.
			if(nowFirstItem + 8 < friends.Count)
			{
				refreshing = true; 
				//旧首列表
				for(int i = nowFirstItem; i < nowFirstItem + 1 && i < friends.Count; ++i)
				{
					removes.Add(friends[i]);
				}
				
				//新尾列表
				for(int i = nowFirstItem + 8; i < nowFirstItem + removes.Count + 8 && i < friends.Count; ++i)
				{
					inserts.Add(friends[i]);
				}
				
				// nowFirstItem moves before the removals run, so RemoveSingleFriend's refill of
				// friends[8] already adds that row and the later insert of the same id is skipped
				// as a duplicate.
				nowFirstItem += removes.Count;	
				refreshPrev = false;
			}
		}
		else if(scroll.ScrollPosition < -0.15f && nowFirstItem > 0)
		{
			//上翻页，删除尾列表，加入首列表
			ArrayList friends = Hero.Instance().AllFriends;
			refreshing = true;
			
			//新列表
			int prevSize = Mathf.Clamp(nowFirstItem - 1, 0, friends.Count);
			for(int i = prevSize; i < nowFirstItem && i < friends.Count; ++i)
			{
				inserts.Add(friends[i]);
			}
			
			//旧列表
			int postfixPos = Mathf.Clamp(prevSize + 8, 0, friends.Count);
			for(int i = postfixPos; i < postfixPos + 8 && i < friends.Count; ++i)
			{
				removes.Add(friends[i]);
			}
			
			nowFirstItem = prevSize;
			// Makes InsertSingleFriend place the new rows at index 0 instead of the tail.
			refreshPrev = true;
		}
    
		if(refreshing)
        {
            //刷新列表
            foreach(uint id in removes)
            {
				RemoveSingleFriend(id);
            }
            foreach(uint id in inserts)
            {
                InsertSingleFriend(id, refreshPrev);
            }
        }
    }

	public override void HideContent ()
	{
		// Resolves the list even if Start never ran, so ReleaseObjs can still clear it before the
		// Friend objects are destroyed.
		if(scrollList == null)
		{
			if(spriteLink == null)
			{
			 	spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
            }
			scrollList = spriteLink.GetScroll("friends");
		}
		ReleaseObjs();
		foreach(Friend friend in allFriends.Values)
		{
			Destroy(friend.gameObject);
		}
		allFriends.Clear();
		base.HideContent ();
	}

	public void RemoveSingleFriend(uint roleId)
	{
		if(allFriends.Contains(roleId))
		{
			Friend friend = allFriends[roleId] as Friend;
			
			//从scrollList移除，需要先获取需要移除的对象
			GameObject friendObj = friend.ShowObj;
			// The pool removes by list item, so the row's UIListItemContainer is taken from the
			// Friend's ShowObj.
			IUIListObject item = friendObj.GetComponent<UIListItemContainer>();
			PoolManager.Instance().RemoveItemFromScrollList(scrollList, item);

			//容器里除掉这个item
			allFriends.Remove(roleId);
            
			//销毁好友脚本
			Destroy(friend.gameObject);
			
			//首先判断是否是最后一个成员
			ArrayList friends = Hero.Instance().AllFriends;
			// When the friends reach past the window, the last window slot friends[nowFirstItem+7]
			// is inserted at the tail; e.g. nowFirstItem 2 with 10 friends inserts friends[9],
			// skipped if already shown.
			if(nowFirstItem + 8 <= friends.Count)
			{
				//不是的情况下需要查看容器中是否有后面第9个成员，有的话进行插入，解决有空位问题
				InsertSingleFriend((uint)friends[nowFirstItem+8-1], false);
			}
		}
	}

	private void InsertSingleFriend(uint roleId, bool begin)
	{
		// No rows are created while IsOn is false.
		if(!IsOn)
		{
			return;
		}
		
		if(allFriends.Contains(roleId))
		{
			//已经在列表的不加入
			return;
		}
		
		Friend friend = Friend.CreateNewFriend();
		friend.transform.parent = this.transform;
		friend.RoleId = roleId;
            
		allFriends[friend.RoleId] = friend;

		// begin true puts the row at index 0 for backward paging; otherwise it goes at index
		// scrollList.Count, the end.
		if(begin)
		{
			//加入到队列头
            scrollList.InsertItem(friend.CreateFriendObj().GetComponent<UIListItemContainer>(), 0);
        }
        else
        {
			//加入队列尾
            scrollList.InsertItem(friend.CreateFriendObj().GetComponent<UIListItemContainer>(), scrollList.Count);
        }
	}
	
	public void AddSingleFriend(uint roleId)
	{
		if(!IsOn)
		{
			return;
		}
		ArrayList friends = Hero.Instance().AllFriends;
		// Appends only when the window has room: nowFirstItem 0 with 5 friends gives 8 > 5, so it
		// adds; with eight or more friends from nowFirstItem on, nothing happens.
		if(!allFriends.Contains(roleId)
		   && (nowFirstItem + 8 > friends.Count))
		{
			//只有当这个对象不存在且当前列表的数量少于8个的时候进行加入
			Friend friend = Friend.CreateNewFriend();
			friend.transform.parent = this.transform;
			friend.RoleId = roleId;
			
			allFriends[friend.RoleId] = friend;
            scrollList.AddItem(friend.CreateFriendObj());
        }
	}

	private void OnClickSearch(IUIObject sender)
	{
		UIButton btn = sender as UIButton;
		GameObject obj = MoveManager.Instance().PushShowObj(btn, 
		                                                   Resources.Load(Consts.UIPrefabPath + Consts.UI_42SearchFriend) as GameObject);
		// A null object means no panel was pushed, so no search request is sent.
		if(obj == null)
		{
			return;
		}
		
		//建立container对象
		SearchResultContainer container = obj.GetComponent<SearchResultContainer>();
		// The panel's Start reads SearchingString for its title, so it is set right after the
		// panel is created.
		container.SearchingString = searchInput.Text;
		
		//开始搜寻
		PacketBuilder builder = new PacketBuilder();
		GMNetManager.Instance().SendData(builder.CGPlayerSearchReq(searchInput.Text), builder.GetPacket());
	}

	public void RefreshSinglePlayer(uint roleId)
	{
		// Only rows currently shown are refreshed; other ids are ignored.
		if(allFriends.Contains(roleId))
		{
			Friend friend = allFriends[roleId] as Friend;
			
			friend.Refresh();
		}
	}
#endregion
#region EventCallback
#endregion
#region Other
#endregion
}
