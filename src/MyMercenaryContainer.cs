/*
 * Shows the hero's own mercenaries in a scroll list as a sliding window of up to eight entries
 * taken from Hero.Instance().MercArray, starting at index nowFirstItem. ShowContent asks the
 * server for the list, and ShowMercenariesInfo builds the window by creating one MyMercenary per
 * role ID, recording it in allMercs and adding its row to the list. Scrolling past either end
 * moves the window by one entry: OnScrollPositionChange removes rows through RemoveMercenary, then
 * adds rows through InsertSingleMercenary, which skips any ID already in allMercs. HideContent
 * empties the list, destroys every entry and rewinds the window to the start.
 */
using System.Collections;
using UnityEngine;

public class MyMercenaryContainer : IContainer
{
    /// <summary>
    /// Looked up in Start; ReleaseObjs does nothing while it is still null.
    /// </summary>
    UIScrollList scrollList;
    /// <summary>
    /// Hint shown only while the list is pulled past its top and earlier entries exist.
    /// </summary>
    GameObject prevPlayerIcon;
    /// <summary>
    /// Index into MercArray of the first row shown, so the window covers indices nowFirstItem to
    /// nowFirstItem + 7.
    /// </summary>
    int nowFirstItem = 0;
    /// <summary>
    /// Maps role ID (uint) to the MyMercenary built for it; used to reject duplicates and to find
    /// the row to remove.
    /// </summary>
    Hashtable allMercs = new Hashtable();
    static IContainer instance;

    void Awake()
    {
        // Each Awake overwrites the static, so Instance returns whichever container woke last.
        instance = this;
    }

    static public IContainer Instance()
    {
        return instance;
    }

    // Use this for initialization
    void Start()
    {
        SpriteLink link = gameObject.GetComponent(
            typeof(SpriteLink)) as SpriteLink;

        scrollList = link.GetScroll("myHire");
        EZValueChangedDelegate del = OnScrollPositionChange;
        // From here on, every scroll movement runs OnScrollPositionChange.
        scrollList.SetScrollPositionDelegate(del);

        prevPlayerIcon = link.GetTransform("mercRefresh").gameObject;
        prevPlayerIcon.SetActiveRecursively(false);
    }

    void OnDestroy()
    {
        ReleaseObjs();
    }

    private void ReleaseObjs()
    {
        if (null == scrollList)
        {
            return;
        }

        // Only the list rows are handed back to the pool; the MyMercenary objects stay in allMercs
        // until HideContent destroys them.
        PoolManager.Instance().ClearScrollList(scrollList);
    }

    public override void ShowContent()
    {
        base.ShowContent();

        PacketBuilder builder = new PacketBuilder();
        // Asks the server for the hero's mercenary list.
        GMNetManager.Instance().SendData(
            builder.CGMercenaryMyListReq(),
            builder.GetPacket());
    }

    public override void HideContent()
    {
        ReleaseObjs();
        foreach (MyMercenary mercenary in allMercs.Values)
        {
            Object.Destroy(mercenary.gameObject);
        }
        allMercs.Clear();
        // Rewinding here makes the next ShowMercenariesInfo start again from the first mercenary.
        nowFirstItem = 0;
        base.HideContent();
    }

    public void ShowMercenariesInfo()
    {
        ReleaseObjs();
        MyMercenary mercenary = null;
        Hashtable mercs = Hero.Instance().Mercenaries;
        ArrayList mercIDs = Hero.Instance().MercArray;
        // With 12 IDs and nowFirstItem 0 this builds indices 0 to 7; with nowFirstItem 10 it
        // builds only 10 and 11.
        for (int i = nowFirstItem; i < mercIDs.Count && i < nowFirstItem + 8; ++i )
        {
            mercenary = MyMercenary.CreateNewMercenary();
            mercenary.transform.parent = transform;
            // The hire time comes from the Mercenaries table keyed by the same role ID; both casts
            // expect the values to be boxed uints.
            mercenary.HireTime = (uint)mercs[(uint)mercIDs[i]];
            mercenary.RoleId = (uint)mercIDs[i];
            allMercs[mercenary.RoleId] = mercenary;
            scrollList.AddItem(mercenary.CreateMercenaryObj());
        }
        scrollList.ScrollToItem(0, .5f);
    }

    private void OnScrollPositionChange(IUIObject sender)
    {
        UIScrollList sl = sender as UIScrollList;
        bool changed = false;
        bool addHead = false;
        ArrayList head = new ArrayList();
        ArrayList tail = new ArrayList();
        // The hint needs a pull past -0.075 and nowFirstItem above 0; the window itself only
        // shifts past -0.15 below.
        if (sl.ScrollPosition < - .075f && nowFirstItem > 0)
        {
            prevPlayerIcon.SetActiveRecursively(true);
        }
        else
        {
            prevPlayerIcon.SetActiveRecursively(false);
        }
        // Past the bottom the window moves down one: head takes the ID at nowFirstItem for removal
        // and tail takes the ID at nowFirstItem + 8 for appending. With 12 IDs and nowFirstItem 2,
        // ID[2] goes, ID[10] comes and nowFirstItem becomes 3.
        if (sl.ScrollPosition > 1.0f)
        {
            ArrayList mercIDs = Hero.Instance().MercArray;
            if (nowFirstItem + 8 < mercIDs.Count)
            {
                changed = true;
                for (int i = nowFirstItem;
                    i < nowFirstItem + 1 && i < mercIDs.Count; ++i)
                {
                    head.Add(mercIDs[i]);
                }

                for (int i = nowFirstItem + 8;
                i < nowFirstItem + head.Count + 8
                    && i < mercIDs.Count; ++i)
                {
                    tail.Add(mercIDs[i]);
                }
                nowFirstItem += head.Count;
                addHead = false;
            }
        }
        else if (sl.ScrollPosition < -.15f)
        {
            if (nowFirstItem > 0)
            {
                ArrayList mercIDs = Hero.Instance().MercArray;
                changed = true;
                // Past the top the ID just before the window goes into tail and is inserted at the
                // front, while head takes up to eight IDs from newItem + 8 on. With 12 IDs and
                // nowFirstItem 3, newItem is 2, ID[2] is added, and ID[10] and ID[11] are removed.
                for (int i = Mathf.Clamp(nowFirstItem - 1, 0, mercIDs.Count);
                    i < nowFirstItem && i < mercIDs.Count; ++i)
                {
                    tail.Add(mercIDs[i]);
                }
                int newItem = Mathf.Clamp(nowFirstItem - 1, 0, mercIDs.Count);
                int removeStart = Mathf.Clamp(newItem + 8, 0, mercIDs.Count);
                for (int i = removeStart;
                    i < removeStart + 8 && i < mercIDs.Count; ++i)
                {
                    head.Add(mercIDs[i]);
                }
                nowFirstItem = newItem;
                addHead = true;
            }
        }

        // Removals run first with nowFirstItem already updated, so RemoveMercenary's top-up can
        // add a row (e.g. ID[10] after moving down from 2 to 3), and the later insert of the same
        // ID is then skipped as a duplicate.
        if (changed)
        {
            foreach (uint i in head)
            {
                RemoveMercenary(i);
            }
            foreach (uint i in tail)
            {
                InsertSingleMercenary(i, addHead);
            }
        }
    }

    private void InsertSingleMercenary(uint roleId, bool begin)
    {
        // Rows arriving while the container is hidden are dropped.
        if (!IsOn)
        {
            return;
        }

        if (allMercs.Contains(roleId))
        {
            return;
        }

        MyMercenary mercenary = MyMercenary.CreateNewMercenary();
        mercenary.transform.parent = transform;
        mercenary.HireTime = (uint)Hero.Instance().Mercenaries[roleId];
        mercenary.RoleId = roleId;
        allMercs[mercenary.RoleId] = mercenary;
        // begin true puts the row at index 0 (window moved up); otherwise it goes at the end.
        if (begin)
        {
            scrollList.InsertItem(mercenary.CreateMercenaryObj().GetComponent<UIListItemContainer>(), 0);
        }
        else
        {
            scrollList.InsertItem(mercenary.CreateMercenaryObj().GetComponent<UIListItemContainer>(), scrollList.Count);
        }
    }

    public void RemoveMercenary(uint roleId)
    {
        if (allMercs.Contains(roleId))
        {
            MyMercenary mercenary = allMercs[roleId] as MyMercenary;
            GameObject showObj = mercenary.ShowObj;
            IUIListObject item = showObj.GetComponent<UIListItemContainer>() as IUIListObject;
            PoolManager.Instance().RemoveItemFromScrollList(scrollList, item);
            allMercs.Remove(roleId);
            Object.Destroy(mercenary.gameObject);
            ArrayList mercIDs = Hero.Instance().MercArray;
            // After a removal the last slot of the window is refilled, as long as MercArray holds
            // a full eight entries from nowFirstItem; the refill is skipped if that ID is already
            // shown.
            if (nowFirstItem + 8 <= mercIDs.Count)
            {
                InsertSingleMercenary((uint)mercIDs[nowFirstItem + 8 - 1], false);
            }
        }
    }

    public void RefreshSinglePlayer(uint roleId)
    {
        // Role IDs with no row in the current window are ignored.
        if (allMercs.Contains(roleId))
        {
            MyMercenary mercenary = allMercs[roleId] as MyMercenary;
            mercenary.Refresh();
        }
    }
}
