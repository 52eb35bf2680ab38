/*
 * Shop tab listing every item in the configured shop together with the hero's held counts. Rows
 * are built in ShowContent rather than Start, so each showing rebuilds them from the current
 * config and counts. RefreshItem then updates a single existing row after a purchase or use.
 */
using System.Collections;
using UnityEngine;
using QuadeNo;

/// <summary>
/// 商店界面
/// </summary>
public class ItemShop : IContainer
{
    private SpriteLink spriteLink;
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
        spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
        // Cached here, but ShowContent may reach FillScrollList before Start has run.
        scrollList = spriteLink.GetScroll("store") as UIScrollList2D;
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

    public override void ShowContent()
    {
        base.ShowContent();

        FillScrollList();
    }

    private void FillScrollList()
    {
        // Fetched on demand when ShowContent comes before Start has cached these.
        if (spriteLink == null || scrollList == null)
        {
            spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
            scrollList = spriteLink.GetScroll("store") as UIScrollList2D;
        }
            
        // The list is rebuilt on every showing, and clearing first keeps rows from piling up.
        items.Clear();
        ReleaseObjs();

        Item item;
        ItemInfo itemInfo;
        ArrayList Ids = ConfigInstance.Instance().AllShopItems;
        SItemTemplate itemConfig;
        foreach (uint id in Ids)
        {
            itemConfig = ConfigInstance.Instance().GetItemTemplate(id);
            itemInfo = new ItemInfo();
            itemInfo.dwItemId = itemConfig.dwItemId;
            itemInfo.dwBindedAmount = Hero.Instance().GetItemBindedAmountByID(itemInfo.dwItemId);
            itemInfo.dwUnbindedAmount = Hero.Instance().GetItemUnbindedAmountByID(itemInfo.dwItemId);
            item = Item.CreateNewItem();
            item.transform.parent = this.gameObject.transform;
            item.SetInfo(itemInfo);
            items[itemInfo.dwItemId] = item;
            // Regular rows, so clicks open the buy dialog priced with dwBuyPrice.
            scrollList.AddItem(item.CreateItemObj());
        }

        scrollList.ScrollToItem(0, 0);
    }

    public override void HideContent()
    {
        base.HideContent();
    }

    public void RefreshItem(uint itemId)
    {
        // Unlike the bag, a zero count keeps the row, and ids not in the shop are ignored.
        if(items.Contains(itemId))
        {
            Item curItem = items[itemId] as Item;
            curItem.SetInfoWithHeroData();
            curItem.RefreshShowInfo();
        }
    }
}
