/*
 * Shows a player's mercenaries, the hero's own or another player's, through a sliding window of at
 * most 8 entries starting at nowFirstItem. Start sets the title and fills the first window.
 * OnScrollPositionChange shifts the window by one entry when the list is dragged past either end,
 * removing entries that leave and inserting those that enter. allMercs maps each displayed
 * mercenary's role id to its component, and the insert and remove helpers check it. Each live
 * instance sits in a static list from Awake until OnDestroy. Mercs and RoleId must be set before
 * Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SomebodyMercenaryContainer : IContainer
{
    /// <summary>
    /// AllSomebodyMercContainers returns this same list object, so callers see additions and
    /// removals directly.
    /// </summary>
    private static ArrayList allSomebodyMercContainers = new ArrayList();
    public SomebodyMercenaryContainer()
        : base()
    {
    }
    void Awake()
    {
        allSomebodyMercContainers.Add(this);
    }


    void OnDestroy()
    {
        allSomebodyMercContainers.Remove(this);
        ReleaseObjs();
    }
    /// <summary>
    /// Returns the current scroll list's entries to the pool. Before Start assigns scrollList there
    /// is nothing to release.
    /// </summary>
    private void ReleaseObjs()
    {
        if (scrollList == null)
        {
            return;
        }

        PoolManager.Instance().ClearScrollList(scrollList);
    }

    public static ArrayList AllSomebodyMercContainers()
    {
        return allSomebodyMercContainers;
    }

    public uint RoleId
    {
        get
        {
            return roleId;
        }
        set
        {
            roleId = value;
        }
    }
    
    public ArrayList Mercs
    {
        set
        {
            mercs = value;
        }
    }

    private UIScrollList scrollList;
    private GameObject prevPlayerIcon;
    /// <summary>
    /// Holds only entries in the current window; ids outside it are absent.
    /// </summary>
    private Hashtable allMercs = new Hashtable();
    uint roleId;
    private ArrayList mercs = new ArrayList();
    /// <summary>
    /// Index into mercs of the first displayed entry; starts at 0.
    /// </summary>
    private int nowFirstItem;

    // Use this for initialization
    void Start()
    {
        // get sprite link
        SpriteLink link = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;

        // get scroll list
        scrollList = link.GetScroll("otherMercs");
        EZValueChangedDelegate method = OnScrollPositionChange;
        scrollList.SetScrollPositionDelegate(method);

        // get prev icon
        prevPlayerIcon = link.GetTransform("mercRefresh").gameObject;
        prevPlayerIcon.SetActiveRecursively(false);

        // register close function
        UIButton closeBtn = link.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(closeBtn);

        // initial other's player info
        {
            // set title		
            string name = string.Empty;
            // The title uses the hero's own name when RoleId is the hero, and otherwise the cached
            // base info.
            if (RoleId == Hero.Instance().m_Info.dwRoleId)
            {
                name = Hero.Instance().Name;
            }
            else
            {
                SPlayerBaseInfo info = OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(RoleId);
                if (info == null)
                {
                    Debug.LogError("Role info not got, must be some error! RoleId: " + RoleId);
                    // Without base info, Start stops here and the list stays empty.
                    return;
                }
                name = Utility.BytesToString(info.stInfo.szName);
            }
            string[] words = { name };

            SpriteText text = link.GetSpriteText("otherMercsTitle");
            LanguageManager.Instance().SetSpriteTextWithStringId(text, "static.somebodyMercenary", words);
        }

        // Clears any pooled rows before the window is filled.
        ReleaseObjs();

        // initial mercs
        SomebodyMercenary merc = null;
        // Adds entries from mercs[nowFirstItem] until 8 have been added or mercs ends.
        for (int i = nowFirstItem; i < mercs.Count && i < nowFirstItem + 8; i++)
        {
            merc = SomebodyMercenary.CreateNewMercenary();
            merc.transform.parent = transform;
            merc.RoleId = (uint)mercs[i];
            merc.BelongToRoleId = RoleId;

            allMercs[merc.RoleId] = merc;

            scrollList.AddItem(merc.CreateMercenaryObj());
        }

        scrollList.ScrollToItem(0, 0.5f);
    }

    private void OnScrollPositionChange(IUIObject sender)
    {
        UIScrollList parent = sender as UIScrollList;

        bool needChange = false;
        bool beginAdd = false;

        ArrayList removes = new ArrayList();
        ArrayList inserts = new ArrayList();

        // update prev icon
        if (parent.ScrollPosition < -0.075f && nowFirstItem > 0)
        {
            prevPlayerIcon.SetActiveRecursively(true);
        }
        else
        {
            prevPlayerIcon.SetActiveRecursively(false);
        }

        // change all
        if (parent.ScrollPosition > 1)
        {
            // Forward paging needs an entry beyond the window. With 20 mercs and nowFirstItem 0,
            // mercs[0] is removed, mercs[8] is queued, and nowFirstItem becomes 1.
            if (nowFirstItem + 8 < mercs.Count)
            {
                needChange = true;
                int i = 0;
                for (i = nowFirstItem; i < nowFirstItem + 1 && i < mercs.Count; i++)
                {
                    removes.Add(mercs[i]);
                }

                for (i = nowFirstItem + 8; i < nowFirstItem + removes.Count + 8 && i < mercs.Count; i++)
                {
                    inserts.Add(mercs[i]);
                }

                // nowFirstItem is updated before the removals run. The refill in
                // RemoveSinglePlayerFromScrollList therefore already uses the new window and adds
                // the queued id first, so InsertSingleMercenary later skips it as a duplicate.
                nowFirstItem += removes.Count;

                beginAdd = false;
            }
        }
        else if (parent.ScrollPosition < -0.15f && nowFirstItem > 0)
        {
            needChange = true;

            int i = 0;
            // Backward paging moves by one. From nowFirstItem 1 with 20 mercs, newFirstItem is 0
            // and mercs[0] is queued for the front. mercs[8..15] are queued for removal, but only
            // mercs[8] is displayed, so the allMercs check ignores the rest.
            int newFirstItem = Mathf.Clamp(nowFirstItem - 1, 0, mercs.Count);
            for (i = newFirstItem; i < nowFirstItem && i < mercs.Count; i++)
            {
                inserts.Add(mercs[i]);
            }

            int removeEnd = Mathf.Clamp(newFirstItem + 8, 0, mercs.Count);
            for (i = removeEnd; i < removeEnd + 8 && i < mercs.Count; i++)
            {
                removes.Add(mercs[i]);
            }

            nowFirstItem = newFirstItem;

            // Inserted entries go to the front when paging back and to the end when paging
            // forward.
            beginAdd = true;
        }

        if (needChange)
        {
            // Removals run before inserts. After a back page, the refill inside each removal tries
            // mercs[nowFirstItem + 7], which is already shown and so is skipped.
            foreach (uint playerId in removes)
            {
                RemoveSinglePlayerFromScrollList(playerId);
            }

            foreach (uint playerId in inserts)
            {
                InsertSingleMercenary(playerId, beginAdd);
            }
        }
    }

    // change single player
    public void RefreshSinglePlayer(uint roleId)
    {
        // Ids outside the current window are ignored.
        if (allMercs.Contains(roleId))
        {
            SomebodyMercenary mercenary = allMercs[roleId] as SomebodyMercenary;
            mercenary.Refresh();
        }
    }

    // insert and remove player
    private void InsertSingleMercenary(uint roleId, bool begin)
    {
        // Duplicate guard, needed because the paging path and the refill path can both request the
        // same id.
        if (allMercs.Contains(roleId))
        {
            return;
        }

        SomebodyMercenary mercenary = SomebodyMercenary.CreateNewMercenary();
        mercenary.transform.parent = transform;
        mercenary.RoleId = roleId;
        mercenary.BelongToRoleId = RoleId;

        allMercs[mercenary.RoleId] = mercenary;

        if (begin)
        {
            // Index 0 places the row first; scrollList.Count appends it.
            scrollList.InsertItem(mercenary.CreateMercenaryObj().GetComponent<UIListItemContainer>(), 0);
        }
        else
        {
            scrollList.InsertItem(mercenary.CreateMercenaryObj().GetComponent<UIListItemContainer>(), scrollList.Count);
        }
    }

    private void RemoveSinglePlayerFromScrollList(uint roleId)
    {
        if (allMercs.Contains(roleId))
        {
            SomebodyMercenary mercenary = allMercs[roleId] as SomebodyMercenary;

            GameObject oldObj = mercenary.ShowObj;

            IUIListObject item = oldObj.GetComponent<UIListItemContainer>();
            // The row goes back to the pool, and the mercenary's own object is destroyed.
            PoolManager.Instance().RemoveItemFromScrollList(scrollList, item);

            allMercs.Remove(roleId);
            Destroy(mercenary.gameObject);

            // Keeps the window full by adding its last entry when mercs has enough entries. For
            // example, nowFirstItem 2 with 12 mercs adds mercs[9].
            if (nowFirstItem + 8 <= mercs.Count)
            {
                InsertSingleMercenary((uint)mercs[nowFirstItem + 8 - 1], false);
            }
        }
    }

    /// <summary>
    /// Also tells each scene object of owner RoleId to drop the mercenary; null entries in that
    /// list are skipped.
    /// </summary>
    public void RemoveSinglePlayer(uint roleId)
    {
        RemoveSinglePlayerFromScrollList(roleId);

        // remove merc from original player
        ArrayList otherPlayers = OtherPlayerMgr.Instance().GetOtherPlayer(RoleId);
        foreach (GameObject playerObj in otherPlayers)
        {
            if (playerObj == null)
            {
                continue;
            }
            OtherPlayer player = playerObj.GetComponent<OtherPlayer>();
            player.RemoveMerc(roleId);
        }
    }
}
