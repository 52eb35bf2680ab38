/*
 * Lists the players returned by a player search, splitting them into followed players, shown as
 * Friend rows and kept in allFollows, and the rest, shown as Fans rows and kept in allPeople, both
 * keyed by roleId. OnRecvSearchResult fills the list from a GC_PLAYER_SEARCH_ACK, and RemoveSingle
 * and AddSingle swap one row between the two kinds at the same list position when follow state
 * changes. Start shows SearchingString quoted in the title. Rows are cleared through PoolManager
 * when the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class SearchResultContainer : MonoBehaviour
{
    public string SearchingString
    {
        get; set;
    }

    #region Field
    
    private SpriteLink spriteLink;
    private UIScrollList scrollList;
    private static SearchResultContainer instance;
    private Hashtable allPeople = new Hashtable();
	private Hashtable allFollows = new Hashtable();
    #endregion
#region Function
	public SearchResultContainer()
	{
	}
	private void Awake()
	{
		// The most recently awoken panel becomes the one Instance returns.
		instance = this;
	}

	public static SearchResultContainer Instance()
	{
		return instance;
	}
	// Use this for initialization
	void Start ()
	{
		spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
		
		scrollList = spriteLink.GetScroll("people");
		//初始化关闭按钮
	    UIButton closeBtn = spriteLink.GetButton("closeBtn");
	    MoveManager.Instance().AddCloseBtn(closeBtn);
	    
	    SpriteText text = spriteLink.GetSpriteText("title");
	    // Wraps the search text in quotes, e.g. abc is shown as "abc".
	    LanguageManager.Instance().SetSpriteText(text, "\"" + SearchingString + "\"");
	}
	
    void OnDestroy()
    {
        ReleaseObjs();
    }

    private void ReleaseObjs()
    {
        if (scrollList == null)
        {
            return;
        }

        PoolManager.Instance().ClearScrollList(scrollList);
    }

    public void OnRecvSearchResult(GC_PLAYER_SEARCH_ACK Data)
    {
		// The result can arrive before Start, so the list is resolved here when still unset.
		if(scrollList == null)
		{
			if(spriteLink == null)
			{
			 	spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
            }
			scrollList = spriteLink.GetScroll("people");
		}
		
		// With a count of zero only the dialog is shown; the loop adds nothing and the list still
		// scrolls to the top.
		if(Data.byCount == 0)
		{
			//提示没有搜索到PLAYER
			ModuleDialogManager.Instance().ShowModuleDialog("static.searchTip",
		    "static.searchTipInfo", ENModuleDialogType.ModuleDlg_OK,null,null,null);
		}
        for(int i = 0;i < Data.byCount;i ++)
        {
            //判断是否已经关注这个Player
            if(Hero.Instance().IsFollowingPlayer(Data.dwPlayerList[i]))
           	{
				//已经关注
				Friend friend = Friend.CreateNewFriend();
				friend.transform.parent = this.transform;
            	friend.RoleId = Data.dwPlayerList[i];
				// The hero's own id gets no row and no table entry.
				if(Hero.Instance().m_Info.dwRoleId != friend.RoleId)
				{
		            allFollows[friend.RoleId] = friend;
		            //添加转场显示对象到列表
		            scrollList.AddItem(friend.CreateFriendObj());
		        }
			}
			else
			{
				Fans fans = Fans.CreateNewFans();
				fans.transform.parent = this.transform;
				fans.RoleId = Data.dwPlayerList[i];
				if(Hero.Instance().m_Info.dwRoleId != fans.RoleId)
				{
					allPeople[fans.RoleId] = fans;
					scrollList.AddItem(fans.CreateFansObj());
				}
       		}
        }
		scrollList.ScrollToItem(0, 0.5f);
    }

    /// <summary>
    /// Turns a not-followed row into a followed one; ids not in allPeople are ignored.
    /// </summary>
    public void RemoveSingle(uint roleId)
    {
        if(allPeople.Contains(roleId))
        {
			//记录需要新建的脚本所在scrollList的位置
			int pos = 0;
			
			//添加到关注列表
			IUIListObject item;
			Fans fans = allPeople[roleId] as Fans;
			GameObject fanObj = fans.ShowObj;
			item = fanObj.GetComponent<UIListItemContainer>();
			// The index is read before removal so the new Friend row takes the same place in the
			// list.
			pos = item.Index;
			PoolManager.Instance().RemoveItemFromScrollList(scrollList, item);
			
			allPeople.Remove(roleId);
			Destroy(fans.gameObject);

            Friend friend = Friend.CreateNewFriend();
            friend.transform.parent = this.transform;
            friend.RoleId = roleId;

            allFollows[friend.RoleId] = friend;
            //添加转场显示对象到列表
            GameObject friendObj = friend.CreateFriendObj();
            item = friendObj.GetComponent<UIListItemContainer>();
			scrollList.InsertItem(item, pos);
			scrollList.ScrollToItem(pos, 0.5f);
        }
    }

    /// <summary>
    /// Reverse of RemoveSingle: a Friend row becomes a Fans row at the same index; ids not in
    /// allFollows are ignored.
    /// </summary>
    public void AddSingle(uint roleId)
    {
		if(allFollows.Contains(roleId))
        {
			//记录需要新建的脚本所在scrollList的位置
			int pos = 0;
			
			//添加到未关注列表
			IUIListObject item;
			Friend friend = allFollows[roleId] as Friend;
			GameObject friendObj = friend.ShowObj;
			item = friendObj.GetComponent<UIListItemContainer>();
			pos = item.Index;
			PoolManager.Instance().RemoveItemFromScrollList(scrollList, item);
			
			allFollows.Remove(roleId);
			Destroy(friend.gameObject);

            Fans fans = Fans.CreateNewFans();
            fans.transform.parent = this.transform;
            fans.RoleId = roleId;

            allPeople[fans.RoleId] = fans;
            //添加转场显示对象到列表
            GameObject fanObj = fans.CreateFansObj();
            item = fanObj.GetComponent<UIListItemContainer>();
			scrollList.InsertItem(item, pos);
			scrollList.ScrollToItem(pos, 0.5f);
        }
    }

	public void RefreshSinglePlayer(uint roleId)
	{
		// allFollows is checked first; an id in neither table is ignored.
		if(allFollows.Contains(roleId))
		{
			Friend friend = allFollows[roleId] as Friend;
			
			friend.Refresh();
		}
		else if(allPeople.Contains(roleId))
		{
			Fans fan = allPeople[roleId] as Fans;
			
			fan.Refresh();
		}
	}
#endregion
#region EventCallback
#endregion
#region Other
#endregion
}
