/*
 * Builds the give list for the player targeted by RoleId. On Start it walks the hero's items and
 * equipment, keeps those that are giveable and have unbound copies, and adds one row per entry to
 * the scroll list. Rows are indexed by id so that Refresh can either drop a row when its unbound
 * count reaches zero or update its count. Awake publishes the instance for the entries, which read
 * RoleId from it, so RoleId must be set before any give dialog opens.
 */
using System;
using System.Collections;
using QuadeNo;
using UnityEngine;

public class GiftPanel : MonoBehaviour
{
    private static GiftPanel instance;

    private UIScrollList2D scrollList;
    private Hashtable items = new Hashtable();
    private Hashtable equips = new Hashtable();

    /// <summary>
    /// The recipient role, read by both give dialogs and the gift requests.
    /// </summary>
    public uint RoleId { get; set; }

    void Awake()
    {
        instance = this;
    }

    public static GiftPanel Instance()
    {
        return instance;
    }
    // Use this for initialization
    void Start()
    {
        // get sprite link
        SpriteLink link = gameObject.GetComponent<SpriteLink>();

        // register close function
        UIButton closeBtn = link.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(closeBtn);

        // initial scroll list
        scrollList = link.GetScroll("giveList") as UIScrollList2D;

        // initial items
        GiftItem item;
        QuadeNo.SItemTemplate itemConfig;
        foreach (ItemInfo itemInfo in Hero.Instance().Items.Values)
        {
            itemConfig = ConfigInstance.Instance().GetItemTemplate(itemInfo.dwItemId);
            // An item is skipped if it has, for example, 0 unbound copies or byIsGiveable set to
            // 0.
            if (itemInfo.dwUnbindedAmount <= 0 || itemConfig.byIsGiveable == 0)
            {
                continue;
            }

            item = GiftItem.CreateNewItem();
            item.transform.parent = transform;
            item.SetInfo(itemInfo);
            // Keyed by dwItemId; Refresh looks rows up by this key.
            items[itemInfo.dwItemId] = item;
            scrollList.AddItem(item.CreateGiftItemObj());
        }

        // initial equips
        GiftEquip equip;
        QuadeNo.SEquipTemplate equipConfig;
        foreach (EquipInfo equipInfo in Hero.Instance().Equips.Values)
        {
            equipConfig = ConfigInstance.Instance().GetEquipTemplate(equipInfo.dwTemplateId);
            // Equipment also needs a quality above 1: quality 1 is skipped, quality 2 is listed.
            if (equipConfig.byQuality <= 1 || equipInfo.dwUnbindedAmount <= 0 || equipConfig.byIsGiveable == 0)
            {
                continue;
            }

            equip = GiftEquip.CreateNewEquip();
            equip.transform.parent = transform;
            equip.SetInfo(equipInfo);
            equips[equipInfo.dwTemplateId] = equip;
            scrollList.AddItem(equip.CreateEquipGiftObj());
        }

        scrollList.ScrollToItem(0, 0.5f);

    }

    public void Refresh(uint dwItemId)
    {
        // Items are checked before equipment, so an id present in both tables refreshes the item
        // row.
        if (items.Contains(dwItemId))
        {
            GiftItem item = items[dwItemId] as GiftItem;
            if (Hero.Instance().GetItemUnbindedAmountByID(dwItemId) <= 0)
            {
                // When nothing unbound is left, the row is removed from the list along with its
                // object.
                scrollList.RemoveItem(item.ShowObj.GetComponent<UIListItem>(), true);
            }
            else
            {
                item.Refresh();
            }
        }
        else if (equips.Contains(dwItemId))
        {
            GiftEquip equip = equips[dwItemId] as GiftEquip;
            if (Hero.Instance().GetEquipUnbindedAmountByID(dwItemId) <= 0)
            {
                scrollList.RemoveItem(equip.ShowObj.GetComponent<UIListItem>(), true);
            }
            else
            {
                equip.Refresh();
            }
        }
    }
}
