/*
 * Builds the honor shop list from the configured honor-shop ids. For each id it makes one Equip or
 * Item component under this object and adds that component's row to the scroll list. Each
 * component is stored in honors under its template id, so RefreshItem can find it after a purchase
 * or equipment change and have it reload counts from Hero and redraw its row. RefreshItem finds
 * nothing until Start has filled the table.
 */
using System.Collections;
using UnityEngine;
using QuadeNo;

/// <summary>
/// 荣誉商店
/// </summary>
public class HonorShop : IContainer
{
    private SpriteLink spriteLink;
    private UIScrollList2D scrollList;
    private static IContainer instance;
    /// <summary>
    /// Maps a uint template id to its Equip or Item; keys are boxed uint values, so a lookup must
    /// pass a uint, not an int, to match.
    /// </summary>
    private Hashtable honors = new Hashtable();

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
        scrollList = spriteLink.GetScroll("scrollList") as UIScrollList2D;

        FillScrollList();
    }

    void OnDestroy()
    {
        ReleaseObjs();
    }

    private void ReleaseObjs()
    {
        // OnDestroy can run on an object whose Start never ran, which leaves scrollList unset.
        if (scrollList == null)
            return;

        scrollList.ClearList(true);
    }

    private void FillScrollList()
    {
        // Clearing both the table and the list first lets the fill run again without stale rows or
        // entries.
        honors.Clear();
        ReleaseObjs();

        ArrayList Ids = ConfigInstance.Instance().AllHonorShopArrayList;
        SItemTemplate itemConfig;
        SEquipTemplate equipConfig;
        ItemInfo itemInfo;
        EquipInfo eInfo;
        Item item;
        Equip equip;
        // Ids that are neither equipment nor items are skipped; a repeated id adds a second row,
        // but only the last component stays in honors.
        foreach (uint id in Ids)
        {
            // 判断是装备还是道具
            if (Consts.IsEquip(id))
            {
                equipConfig = ConfigInstance.Instance().GetEquipTemplate(id);
                eInfo = new EquipInfo();
                eInfo.dwTemplateId = equipConfig.dwItemId;
                eInfo.dwUnbindedAmount = Hero.Instance().GetEquipUnbindedAmountByID(equipConfig.dwItemId);
                eInfo.dwBindedAmount = Hero.Instance().GetEquipBindedAmountByID(equipConfig.dwItemId);
                eInfo.dwInuse = Hero.Instance().GetEquipInUseByID(equipConfig.dwItemId);
                equip = Equip.CreateNewEquip();
                equip.transform.parent = this.gameObject.transform;
                equip.SetInfo(eInfo);
                honors[eInfo.dwTemplateId] = equip;
                scrollList.AddItem(equip.CreateHonorShopEquipObj());
            }
            else if (Consts.IsItem(id))
            {
                itemConfig = ConfigInstance.Instance().GetItemTemplate(id);
                itemInfo = new ItemInfo();
                itemInfo.dwItemId = itemConfig.dwItemId;
                itemInfo.dwBindedAmount = Hero.Instance().GetItemBindedAmountByID(itemInfo.dwItemId);
                itemInfo.dwUnbindedAmount = Hero.Instance().GetItemUnbindedAmountByID(itemInfo.dwItemId);
                item = Item.CreateNewItem();
                item.transform.parent = this.gameObject.transform;
                item.SetInfo(itemInfo);
                honors[itemInfo.dwItemId] = item;
                // The honor-shop row marks its button so a click opens the honor-price dialog
                // instead of the regular one.
                scrollList.AddItem(item.CreateHonorShopItemObj());
            }
        }

        scrollList.ScrollToItem(0, 0);
    }

    // 刷新指定Item,可以是Euip或者Item,总之在honors表中的都可以刷新,
    // 在购买道具和更换装备栏内装备之后进行刷新
    public void RefreshItem(uint itemId)
    {
        if(honors.Contains(itemId))
        {
            // The type is derived again from the id, and the stored object is cast to match it.
            if (Consts.IsEquip(itemId))
            {
                Equip curEquip = honors[itemId] as Equip;
                curEquip.SetInfoWithHeroData();
                curEquip.RefreshShowInfo();
            }else if(Consts.IsItem(itemId))
            {
                Item curItem = honors[itemId] as Item;
                curItem.SetInfoWithHeroData();
                curItem.RefreshShowInfo();
            }
        }
    }
}
