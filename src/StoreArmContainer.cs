/*
 * Shows the equipment sold by the current scene's store as a sorted scroll list. Start caches the
 * sprite link, the "weaponsList" scroll and the scene id, which serves as the store id.
 * ShowContent builds one Equip per configured item, filled with the hero's bound, unbound and
 * in-use counts, then sorts them with EquipLevelComparer and adds their objects. HideContent
 * clears the list and destroys those Equip objects, and RefreshEquip re-reads hero data for the
 * listed items.
 */
using UnityEngine;
using System;
using System.Collections;

public class StoreArmContainer : IContainer
{
	private SpriteLink spriteLink;
	private UIScrollList2D scrollList;
	private uint intStoreId;
    private static IContainer instance = null;
	Hashtable equips = new Hashtable();
	void Start ()
	{
		spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
		scrollList = spriteLink.GetScroll("weaponsList") as UIScrollList2D;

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
		ArrayList stores = ConfigInstance.Instance().GetStoreArmsById((int)intStoreId);
		// A store with no configured arms leaves the list empty after the base content is shown.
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
		// The Equip objects were created and parented here, so they are destroyed once the scroll
		// list has released its items.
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
		if (equips.Contains(Equip.buyDialogNowEquipId))
		{
			Equip equip = equips[Equip.buyDialogNowEquipId] as Equip;
			equip.SetInfoWithHeroData();
			equip.RefreshShowInfo();
		}
	}

}
