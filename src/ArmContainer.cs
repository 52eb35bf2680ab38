/*
 * Rebuilds the hero's arms list each time the content is shown. It creates one Equip per entry in
 * Hero.Arms, parents it here, indexes it by template id, sorts all of them with EquipAPDPComparer
 * and adds each one's row to the 2D scroll list. It then writes the in-use arms count and the
 * force value. HideContent clears the list and destroys the Equip objects. RefreshEquip updates
 * known arms in place, drops rows the hero no longer holds, and rebuilds everything for an id it
 * does not know.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ArmContainer : IContainer
{
    private SpriteLink		spriteLink;
    private Hashtable		equips = new Hashtable();
    private UIScrollList2D	scrollList;
    private SpriteText		equipedText;
    private SpriteText		forceText;
    private static IContainer instance;
    
    void Start()
    {
        spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
        scrollList = spriteLink.GetScroll("weaponsList") as UIScrollList2D;
    }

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

    // Clean up
    void ReleaseObjs()
    {
        if (scrollList == null)
        {
            return;
        }
        scrollList.ClearList(true);
    }

    public override void ShowContent()
    {
        base.ShowContent();
        // Rebuilding on every show keeps the rows in step with the hero's current arms.
        FillScrollList();
    }

    void FillScrollList()
    {
        // ShowContent can run before Start, so the references are fetched here if they are still
        // unset.
        if (spriteLink == null || scrollList == null)
        {
            spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
            scrollList = spriteLink.GetScroll("weaponsList") as UIScrollList2D;
        }
        
        equips.Clear();
        ReleaseObjs();
        
        Equip equip;
        EquipInfo info;
        Hashtable HeroEquips = Hero.Instance().Arms;
        ArrayList arrayEquip = new ArrayList();
        foreach (DictionaryEntry item in HeroEquips)
        {
            info = item.Value as EquipInfo;
            
            equip = Equip.CreateNewEquip();
            equip.transform.parent = transform;
            equip.SetInfo(info);
            // Keyed by template id, which is the id RefreshEquip receives as equipId.
            equips[info.dwTemplateId] = equip;
            arrayEquip.Add(equip);
        }
        EquipAPDPComparer comparer = new EquipAPDPComparer();
        // Rows are added in comparer order, not in the table's unordered enumeration order.
        arrayEquip.Sort(comparer);
        for (int i = 0; i < arrayEquip.Count;++i)
        {
            equip = arrayEquip[i] as Equip;
            scrollList.AddItem(equip.CreateEquipObj());
        }

        equipedText = spriteLink.GetSpriteText("armEquiped");
        forceText = spriteLink.GetSpriteText("armForce");
        equipedText.Text = string.Empty + Hero.Instance().GetInUseArmsCount();
        forceText.Text = string.Empty + Hero.Instance().m_Prop.dwForce;
        scrollList.ScrollToItem(0, 0.5f);
    }

    public override void HideContent()
    {
        ReleaseObjs();
        // Only the Equip objects are destroyed here; the table itself is emptied by the next
        // FillScrollList.
        foreach (Equip equip in equips.Values)
        {
            UnityEngine.Object.Destroy(equip.gameObject);
        }
        base.HideContent();
    }

    public void RefreshEquip(uint equipId)
    {
        // For a known id, every arm is refreshed, and the row is removed once the hero holds none
        // of it. An unknown id, such as a newly gained arm, rebuilds the whole list.
        if (equips.Contains(equipId))
        {
            RefreshEquips();
            if (Hero.Instance().GetEquipAmountByID(equipId) <= 0)
            {
                Equip equip = equips[equipId] as Equip;
                equip.SetInfoWithHeroData();
                equip.RefreshShowInfo();
                PoolManager.Instance().RemoveItemFromScrollList(scrollList, equip.ShowObj.GetComponent<UIListItem>());
                equips.Remove(equipId);
            }
        }
        else
        {
            FillScrollList();
        }

        if (equips.Contains(equipId))
        {
            Equip equip = equips[equipId] as Equip;
            equip.SetInfoWithHeroData();
            equip.RefreshShowInfo();
        }
    }

    public void RefreshEquips()
    {
        foreach (Equip equip in equips.Values)
        {
            equip.SetInfoWithHeroData();
            equip.RefreshShowInfo();
        }
        if (equips.Contains(Equip.buyDialogNowEquipId))
        {
            Equip equip = equips[Equip.buyDialogNowEquipId] as Equip;
            equip.SetInfoWithHeroData();
            equip.RefreshShowInfo();
        }
    }
    
    public void Refresh()
    {
        // These labels are assigned in FillScrollList, so before the first show they are null and
        // the updates are skipped.
        if (equipedText)
        {
            equipedText.Text = string.Empty + Hero.Instance().GetInUseArmsCount();
        }
        if (forceText)
        {
            forceText.Text = string.Empty + Hero.Instance().m_Prop.dwForce;
        }
    }
}
