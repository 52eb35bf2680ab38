/*
 * Shows the level-up popup. It writes the new level and its localized text, turns the packet's
 * reward fields into at most three award entries, and lays those entries into three fixed reward
 * slots on the panel. Item and equip rewards are also recorded on the hero while the list is
 * built. The first instance to wake becomes the shared one returned by Instance(). SetInfo does
 * nothing unless that component's Awake found its SpriteLink.
 */
using System;
using System.Collections;
using UnityEngine;

public class LevelUpRewardsContainer : MonoBehaviour
{
    /// <summary>
    /// One reward to display. awardId is looked up first as an item template and then as an equip
    /// template, and awardNum is printed beside the icon.
    /// </summary>
    public class AwardInfoForLevelUp
    {
        public uint awardId;
        public UInt16 awardNum;
    }

    //最多3个奖励
    const int MAX_AWARD_COUNT = 3;
    SpriteLink spriteLink;
    static LevelUpRewardsContainer instance = null;

    //字符设置
    SpriteText levelUpInfo;
    SpriteText levelNum;

    void Awake()
    {
        if (instance != null)
            return;
        // Only the first instance registers and caches its SpriteLink. A later copy keeps
        // spriteLink null, so SetInfo on it returns at once.
        instance = this;
        spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
    }

    public static LevelUpRewardsContainer Instance()
    {
        return instance;
    }

    public void SetInfo(GC_LEVELUP_NTF Data)
    {
        if (spriteLink == null)
            return;

		ArrayList awardInfos = new ArrayList();
	
		QuadeNo.SExpTemplate expTemplate = ConfigInstance.Instance().GetExpById(Data.wLevel);
		
		levelNum = spriteLink.GetSpriteText("levelNum");
		levelNum.Text = "" + Data.wLevel;
		levelUpInfo = spriteLink.GetSpriteText("levelUpInfo");
		LanguageManager.Instance().SetSpriteTextWithStringId(levelUpInfo, expTemplate.dwLevelUpInfo);
		
		//插入奖励
		if(Data.wGem > 0)
		{
			// The gem amount is shown under the fixed id 50001, which goes through the same
			// item/equip template lookup as the other rewards.
			AwardInfoForLevelUp awardInfo = new AwardInfoForLevelUp();
			awardInfo.awardId = 50001;
			awardInfo.awardNum = Data.wGem;
			awardInfos.Add(awardInfo);
		}
		
		// Item and equip entries are recorded on the hero here, before any display; the gem entry
		// is not. The order of the three checks fixes slot order: gem, item, equip. With no gem,
		// the item takes slot 1.
		if(Data.wItemCount > 0)
		{
			AwardInfoForLevelUp awardInfo = new AwardInfoForLevelUp();
			awardInfo.awardId = Data.dwItemId;
			awardInfo.awardNum = Data.wItemCount;
			awardInfos.Add(awardInfo);
			
			//记录物品
			Hero.Instance().AddRewardItemOrEquip(Data.dwItemId, Data.wItemCount);
		}
		
		if(Data.wEquipCount > 0)
		{
			AwardInfoForLevelUp awardInfo = new AwardInfoForLevelUp();
			awardInfo.awardId = Data.dwEquipId;
			awardInfo.awardNum = Data.wEquipCount;
			awardInfos.Add(awardInfo);
			
			//记录装备
			Hero.Instance().AddRewardItemOrEquip(Data.dwEquipId, Data.wEquipCount);
		}
		
		string strGameObjName = string.Empty;
		PackedSprite packedSprite = null;
		SpriteText textSprite = null;
    	// Hides all six widgets of every slot by scaling them to zero, so slots left from an
    	// earlier call with more rewards don't stay visible. Slot names are 1-based: i = 0 targets
    	// equipIcon1, itemIcon1 and so on.
    	for(int i=0; i<MAX_AWARD_COUNT; i++){
			strGameObjName = string.Format("equipIcon{0}", (i+1));
			packedSprite = spriteLink.GetPackedSprite(strGameObjName);
			packedSprite.transform.localScale = Vector3.zero;
			
			strGameObjName = string.Format("itemIcon{0}", (i+1));
			packedSprite = spriteLink.GetPackedSprite(strGameObjName);
			packedSprite.transform.localScale = Vector3.zero;
			
			strGameObjName = string.Format("equipRank{0}", (i+1));
			packedSprite = spriteLink.GetPackedSprite(strGameObjName);
			packedSprite.transform.localScale = Vector3.zero;
			
			strGameObjName = string.Format("itemName{0}", (i+1));
			textSprite = spriteLink.GetSpriteText(strGameObjName);
			textSprite.transform.localScale = Vector3.zero;
			
			strGameObjName = string.Format("itemNum{0}", (i+1));
			textSprite = spriteLink.GetSpriteText(strGameObjName);
			textSprite.transform.localScale = Vector3.zero;
			
			strGameObjName = string.Format("rewardBG{0}", (i+1));
			packedSprite = spriteLink.GetPackedSprite(strGameObjName);
			packedSprite.transform.localScale = Vector3.zero;
    	}
    	
		QuadeNo.SItemTemplate itemTemplate;
		QuadeNo.SEquipTemplate equipTemplate;
    	// At most three entries can exist, one per check above, so index i+1 stays within the
    	// three slots hidden above.
    	for(int i=0; i<awardInfos.Count; i++)
    	{
    		AwardInfoForLevelUp awardItem = (awardInfos[i] as AwardInfoForLevelUp);
			strGameObjName = string.Empty;
			packedSprite = null;
			textSprite = null;
    		
			strGameObjName = string.Format("rewardBG{0}", (i+1));
			packedSprite = spriteLink.GetPackedSprite(strGameObjName);
			// The background is shown before the template lookup. A slot whose id has no template
			// keeps its background but gets no icon, name or count.
			packedSprite.transform.localScale = Vector3.one;
			
			itemTemplate = ConfigInstance.Instance().GetItemTemplate(awardItem.awardId);
			// An id with an item template is shown as an item and is tried as an equip only
			// otherwise, so an id present in both tables displays as an item.
			if(itemTemplate == null)
			{
				equipTemplate = ConfigInstance.Instance().GetEquipTemplate(awardItem.awardId);
				if(equipTemplate == null)
				{
					Debug.LogError("AwardItem id not found: " + awardItem.awardId);
					continue;
				}
				
				string iconName = equipTemplate.strIcon;
				byte quality = equipTemplate.byQuality;
				
				strGameObjName = string.Format("equipIcon{0}", (i+1));
				packedSprite = spriteLink.GetPackedSprite(strGameObjName);
				packedSprite.transform.localScale = Vector3.one;
				packedSprite.PlayAnim(0);
				packedSprite.PauseAnim();
				// Icon names are numeric strings holding a 1-based frame number. Icon "3" selects
				// frame 2 of animation 0, held still by PauseAnim. A non-numeric name makes
				// int.Parse throw.
				packedSprite.SetCurFrame(int.Parse(iconName) - 1);
				
				strGameObjName = string.Format("equipRank{0}", (i+1));
				packedSprite = spriteLink.GetPackedSprite(strGameObjName);
				packedSprite.transform.localScale = Vector3.one;
				packedSprite.PlayAnim(0);
				packedSprite.PauseAnim();
				packedSprite.SetCurFrame(quality - 1);
				
				strGameObjName = string.Format("itemName{0}", (i+1));
				textSprite = spriteLink.GetSpriteText(strGameObjName);
				textSprite.transform.localScale = Vector3.one;
		    	LanguageManager.Instance().SetSpriteTextWithStringId(textSprite, equipTemplate.strName);
		    	
				strGameObjName = string.Format("itemNum{0}", (i+1));
				textSprite = spriteLink.GetSpriteText(strGameObjName);
				textSprite.transform.localScale = Vector3.one;
		    	textSprite.Text = "" + awardItem.awardNum;
			}
			else
			{
				string iconName = itemTemplate.strIcon;
				
				strGameObjName = string.Format("equipRank{0}", (i+1));
				packedSprite = spriteLink.GetPackedSprite(strGameObjName);
				packedSprite.transform.localScale = Vector3.one;
				
				// Items use the itemIcon sprite and equips use equipIcon; both take the same
				// 1-based frame from the icon name.
				strGameObjName = string.Format("itemIcon{0}", (i+1));
				packedSprite = spriteLink.GetPackedSprite(strGameObjName);
				packedSprite.transform.localScale = Vector3.one;
				packedSprite.PlayAnim(0);
				packedSprite.PauseAnim();
				packedSprite.SetCurFrame(int.Parse(iconName) - 1);
				
				strGameObjName = string.Format("itemName{0}", (i+1));
				textSprite = spriteLink.GetSpriteText(strGameObjName);
				textSprite.transform.localScale = Vector3.one;
		    	LanguageManager.Instance().SetSpriteTextWithStringId(textSprite, itemTemplate.strName);
		    	
				strGameObjName = string.Format("itemNum{0}", (i+1));
				textSprite = spriteLink.GetSpriteText(strGameObjName);
				textSprite.transform.localScale = Vector3.one;
		    	textSprite.Text = "" + awardItem.awardNum;
			}
    	}
    }
}
