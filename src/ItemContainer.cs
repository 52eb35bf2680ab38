/*
 * Lists every item the hero holds as rows in the inventory scroll list and keeps that list in step
 * with the hero's counts. The fill walks Hero.Items, makes one Item per entry and records it in
 * items by id. RefreshItem either drops a row whose count has reached zero or rebuilds the whole
 * list when the id is new, and then reloads the counts of the entry that remains.
 */
using System.Collections;
using UnityEngine;
using QuadeNo;

/// <summary>
/// 礼包界面
/// </summary>
public class ItemContainer : IContainer
{
    private UIScrollList2D scrollList;
    private static IContainer instance;
    private Hashtable items = new Hashtable();

    void Awake()
    {
        instance = this;
    }

    public static IContainer Instance()
    {
        return instance;
    }

    void Start()
    {
        SpriteLink link = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
        scrollList = link.GetScroll("inventory") as UIScrollList2D;
        
        FillScrollList();
    }

    void OnDestroy()
    {
        ReleaseObjs();
    }

    private void ReleaseObjs()
    {
        if (scrollList == null)
            return;

        scrollList.ClearList(true);
    }

    private void FillScrollList()
    {
        items.Clear();
        ReleaseObjs();

        ItemInfo itemInfo;
        Item item;
        Hashtable heroItems = Hero.Instance().Items;
        // Row order follows Hashtable enumeration, which has no defined order.
        foreach (DictionaryEntry itemHashtable in heroItems)
        {
            itemInfo = itemHashtable.Value as ItemInfo;
            item = Item.CreateNewItem();
            item.transform.parent = this.transform;
            item.SetInfo(itemInfo);
            // Keyed by the uint item id, the same key RefreshItem looks up.
            items[itemInfo.dwItemId] = item;
            scrollList.AddItem(item.CreateItemObj());
        }

        scrollList.ScrollToItem(0, 0.5f);
    }

    // 刷新指定Item,可以是Euip或者Item,总之在items表中的都可以刷新,
    // 在购买道具和更换装备栏内装备之后进行刷新
    public void RefreshItem(uint itemId)
    {
        if(items.Contains(itemId))
        {
            // 数量为 0 时不从items中去掉相应物品会有若干问题
            //   a)没有数量还显示有点难看
            //   b)用了没数量的再买一次会出现 2 个同样的
            //   c)用光后没数量的道具无法从数量为1的状态变回1
            if (Hero.Instance().GetItemAmountByID(itemId) <= 0)
            {
                // 数量为 0 时去掉UI和items中相应物品
                Item curItem = items[itemId] as Item;
                curItem.SetInfoWithHeroData();
                curItem.RefreshShowInfo();

                scrollList.RemoveItem(curItem.ShowObj.GetComponent<UIListItem>(), true);

                items.Remove(itemId);
            }
        }
        else
        {
            // An unknown id means the hero has gained a new item, so the whole list is rebuilt
            // rather than one row appended; the first purchase of an item lands here.
            FillScrollList();
        }

        // Runs after either branch, so a row created by the rebuild is refreshed as well.
        if (Hero.Instance().Items.Contains(itemId))
        {
            Item curItem = items[itemId] as Item;
            curItem.SetInfoWithHeroData();
            curItem.RefreshShowInfo();
        }
    }
}
