/*
 * Shows the armor sold by the current scene's store as a sorted scroll list, taken from the
 * "armorList" scroll. ShowContent creates one Equip per configured armor id, fills in the hero's
 * bound, unbound and in-use counts, then sorts them with EquipLevelComparer and adds their objects
 * to the list. HideContent clears the list and destroys the Equip objects. RefreshEquip re-reads
 * hero data for every listed item.
 */
using UnityEngine;
using System;
using System.Collections;

public class StoreArmorContainer : IContainer
{
	private SpriteLink spriteLink;
	private UIScrollList2D scrollList;
	private uint intStoreId;
    private static IContainer instance = null; 
	Hashtable equips = new Hashtable();
	void Start ()
	{
		spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
		scrollList = spriteLink.GetScroll("armorList") as UIScrollList2D;

		intStoreId = (uint)SceneLoader.Instance().NowSceneId;
	}
	
	void Awake()
	{
		instance = this;
	}
	
	public static IContainer Instance()
	{
		return instance;
	}
	
	public override void ShowContent()
	{
		base.ShowContent();

		FillScrollList();
	}
	
	void FillScrollList()
	{
		// ShowContent can run before Start has cached these references. In that case the sprite
		// link, scroll list and store id are looked up here instead.
		if (spriteLink == null || scrollList == null)
		{
			spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
			scrollList = spriteLink.GetScroll("armorList") as UIScrollList2D;
			
			intStoreId = (uint)SceneLoader.Instance().NowSceneId;
		}
		
		ArrayList stores = ConfigInstance.Instance().GetStoreArmorsById((int)intStoreId);
		if (stores == null)
			return;
		ArrayList sortedEquipList = new ArrayList();
		foreach (uint itemId in stores)
        {
			Equip equip = Equip.CreateNewEquip();
			equip.transform.parent = this.transform;
			EquipInfo info = new EquipInfo();
			info.dwTemplateId = itemId;
			info.dwBindedAmount = Hero.Instance().GetEquipBindedAmountByID(itemId);
			info.dwUnbindedAmount = Hero.Instance().GetEquipUnbindedAmountByID(itemId);
            info.dwInuse = Hero.Instance().GetEquipInUseByID(itemId);
			equip.SetInfo(info);
			equips[info.dwTemplateId] = equip;
			sortedEquipList.Add(equip);
		}

		EquipLevelComparer myEquipLevelComparer = new EquipLevelComparer();
		sortedEquipList.Sort(myEquipLevelComparer);
		for (int i = 0; i < sortedEquipList.Count; i++)
		{
			Equip equip = sortedEquipList[i] as Equip;
			scrollList.AddItem(equip.CreateEquipObj());
		}

		scrollList.ScrollToItem(0, 0.5f);
	}
	
	public override void HideContent()
	{
		scrollList.ClearList(true);
		foreach (Equip equip in equips.Values)
		{
			GameObject.Destroy(equip.gameObject);
		}
		base.HideContent();
	}

	public void RefreshEquip()
	{ 
		foreach (Equip equip in equips.Values)
		{
			equip.SetInfoWithHeroData();
			equip.RefreshShowInfo();
		}
		// After every entry is refreshed, the item open in the buy dialog, tracked by
		// Equip.buyDialogNowEquipId, is refreshed once more if this store lists it.
		if (equips.Contains(Equip.buyDialogNowEquipId))
		{
			Equip equip = equips[Equip.buyDialogNowEquipId] as Equip;
			equip.SetInfoWithHeroData();
			equip.RefreshShowInfo();
		}
	}
}
