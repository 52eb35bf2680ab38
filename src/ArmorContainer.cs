/*
 * Builds and maintains the armour list screen. FillScrollList turns each of the hero's armours
 * into an Equip object, keyed by template id in equips, and adds the sorted display objects to the
 * scroll list. RefreshEquip updates that state for one armour, and Refresh redraws the in-use
 * count and force.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Armour list screen, the twin of ArmContainer: the hero's armour sorted by EquipAPDPComparer,
/// with the count in use and the force shown.
/// </summary>
public class ArmorContainer : IContainer
{
    private SpriteLink		spriteLink;
    /// <summary>
    /// Template id -&gt; Equip; RefreshEquip looks entries up with the same key.
    /// </summary>
    private Hashtable		equips = new Hashtable();
    private UIScrollList2D	scrollList;
    private SpriteText		equipedText;
    private SpriteText		forceText;
    private static IContainer instance;

    void Awake()
    {
        instance = this;
    }

    public static IContainer Instance()
    {
        return instance;
    }

    void OnDestroy()
    {
        ReleaseObjs();
    }

    void ReleaseObjs()
    {
        if (scrollList != null)
        {
            scrollList.ClearList(true);
        }
    }

    public override void ShowContent()
    {
        base.ShowContent();
        FillScrollList();
    }

    void FillScrollList()
    {
        // ShowContent can run before Start, so the links are fetched here.
        if (spriteLink == null)
        {
            spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
            scrollList = spriteLink.GetScroll("armorList") as UIScrollList2D;
            equipedText = spriteLink.GetSpriteText("armorEquiped");
            forceText = spriteLink.GetSpriteText("armorForce");
        }

        // The old Equip objects and rows are cleared first, so a refill does not show every armour
        // twice.
        DestroyEquips();
        ReleaseObjs();

        ArrayList arrayEquip = new ArrayList();
        foreach (EquipInfo info in Hero.Instance().Armors.Values)
        {
            Equip equip = Equip.CreateNewEquip();
            equip.transform.parent = transform;
            equip.SetInfo(info);
            equips[info.dwTemplateId] = equip;
            arrayEquip.Add(equip);
        }
        arrayEquip.Sort(new EquipAPDPComparer());
        foreach (Equip equip in arrayEquip)
        {
            scrollList.AddItem(equip.CreateEquipObj());
        }

        Refresh();
        // The view returns to the first row after each rebuild.
        scrollList.ScrollToItem(0, 0.5f);
    }

    void DestroyEquips()
    {
        foreach (Equip equip in equips.Values)
        {
            UnityEngine.Object.Destroy(equip.gameObject);
        }
        equips.Clear();
    }

    public override void HideContent()
    {
        ReleaseObjs();
        DestroyEquips();
        base.HideContent();
    }

    /// <summary>
    /// A new armour rebuilds the list; one whose amount fell to zero loses its row.
    /// </summary>
    public void RefreshEquip(uint equipId)
    {
        // An id that has no entry yet means a new armour, which needs a full rebuild so it is
        // sorted in.
        if (!equips.Contains(equipId))
        {
            FillScrollList();
            return;
        }
        RefreshEquips();
        // An amount of zero or less removes the row, then the table entry, then the Equip object.
        if (Hero.Instance().GetEquipAmountByID(equipId) <= 0)
        {
            Equip equip = equips[equipId] as Equip;
            PoolManager.Instance().RemoveItemFromScrollList(scrollList, equip.ShowObj.GetComponent<UIListItem>());
            equips.Remove(equipId);
            UnityEngine.Object.Destroy(equip.gameObject);
        }
    }

    public void RefreshEquips()
    {
        foreach (Equip equip in equips.Values)
        {
            equip.SetInfoWithHeroData();
            equip.RefreshShowInfo();
        }
        Refresh();
    }

    public void Refresh()
    {
        // Unity's boolean check treats a destroyed text as missing.
        if (equipedText)
        {
            equipedText.Text = string.Empty + Hero.Instance().GetInUseArmorsCount();
        }
        if (forceText)
        {
            forceText.Text = string.Empty + Hero.Instance().m_Prop.dwForce;
        }
    }
}
