/*
 * Fills the five-day login reward panel from the server's daily award. SetInfo turns the
 * zero-based byDays into the current day, writes the intro text with the days left, and credits
 * the award to the hero. A first pass hides every per-day widget and lights only the current day's
 * background. A second pass shows, for each day up to today, the reward's icon, rank frame, count
 * and name, looked up in the day's reward template, except day 5, which shows the item from the
 * server. Widgets are found by name plus the day number through SpriteLink.
 */
using UnityEngine;

public class DailyRewardsContainer : MonoBehaviour
{
    /// <summary>
    /// Days in the reward cycle; widget names carry the suffixes 1 to 5.
    /// </summary>
    private const byte		MAX_DAYS_FOR_REWARDS = 5;
    private SpriteLink		spriteLink;
    private static DailyRewardsContainer	instance;
    
    void Awake()
    {
        // Only the first instance registers. A later one keeps spriteLink null, so its SetInfo
        // returns at once.
        if (instance != null)
        {
            return;
        }
        instance = this;
        spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
    }

    public static DailyRewardsContainer Instance()
    {
        return instance;
    }
    
    public void SetInfo(GC_DAILY_AWARD Data)
    {
        if (spriteLink == null)
        {
            return;
        }
        
        // byDays counts from 0, so passDays is today's day number. byDays 2 gives day 3 and
        // leftDays 2, shown with the days-left text. byDays 4 gives day 5 and leftDays 0, which
        // selects the five-day text.
        byte passDays = (byte)(Data.byDays + 1);
        SpriteText tip = spriteLink.GetSpriteText("intro");
        byte leftDays = (byte)(MAX_DAYS_FOR_REWARDS - passDays);
        if (0 == leftDays)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(tip, "static.rewardInfoForFive");
        }
        else
        {
            object[] parms = new object[]{leftDays};
            LanguageManager.Instance().SetSpriteTextWithStringId(tip, "static.dailyRewardsInfo", parms);
        }

        // Today's award is credited to the hero here, while the panel is being filled.
        Hero.Instance().AddRewardItemOrEquip(Data.dwItemId, Data.dwCount);

        // Every per-day widget on all five days is hidden first, so nothing from an earlier call
        // stays visible.
        for (byte i = 1; i <= MAX_DAYS_FOR_REWARDS; ++i)
        {
            string name3 = "dayBG" + i;
            string name4 = "boundName" + i;
            string name5 = "equipNum" + i;
            string name6 = "equipIcon" + i;
            string name7 = "itemNum" + i;
            string name8 = "itemIcon" + i;
            string name9 = "equipRank" + i;
            string name10 = "itemRank" + i;
            
            PackedSprite eachEquipIcon = spriteLink.GetPackedSprite(name6);
            eachEquipIcon.gameObject.SetActiveRecursively(false);
            PackedSprite eachItemIcon = spriteLink.GetPackedSprite(name8);
            eachItemIcon.gameObject.SetActiveRecursively(false);
            SpriteText eachEquipNum = spriteLink.GetSpriteText(name5);
            eachEquipNum.gameObject.SetActiveRecursively(false);
            SpriteText eachItemNum = spriteLink.GetSpriteText(name7);
            eachItemNum.gameObject.SetActiveRecursively(false);
            PackedSprite eachEquipRank = spriteLink.GetPackedSprite(name9);
            eachEquipRank.gameObject.SetActiveRecursively(false);
            PackedSprite eachItemRank = spriteLink.GetPackedSprite(name10);
            eachItemRank.gameObject.SetActiveRecursively(false);
            SpriteText eachBoundName = spriteLink.GetSpriteText(name4);
            eachBoundName.gameObject.SetActiveRecursively(false);
            
            if (i == passDays)
            {
                PackedSprite dayBG = spriteLink.GetPackedSprite(name3);
                dayBG.gameObject.SetActiveRecursively(true);
            }
            else
            {
                PackedSprite dayBG = spriteLink.GetPackedSprite(name3);
                dayBG.gameObject.SetActiveRecursively(false);
            }
        }

        // Days 1 through today each get their reward shown.
        for (byte i = 1; i <= passDays; ++i)
        {
            string name5 = "equipNum" + i;
            string name6 = "equipIcon" + i;
            string name7 = "itemNum" + i;
            string name8 = "itemIcon" + i;
            string name9 = "equipRank" + i;
            string name10 = "itemRank" + i;
            string name4 = "boundName" + i;

            uint dwItemId = 0;
            uint dwCount  = 0;
            // Day 5 shows the item sent by the server; the other days come from that day's reward
            // template.
            if (i == 5)
            {
                dwItemId = Data.dwItemId;
                dwCount  = Data.dwCount;
            }
            else
            {
                dwItemId = ConfigInstance.Instance().GetDailyRewardTemplate(i).dwItemId;
                dwCount  = ConfigInstance.Instance().GetDailyRewardTemplate(i).dwCount;
            }

            // Equips and items use separate count, icon and rank widgets but share the name label.
            // An id that is neither leaves the day blank.
            if (Consts.IsEquip(dwItemId))
            {
                string sName = ConfigInstance.Instance().GetEquipTemplate(dwItemId).strIcon;
                byte colorQuality = ConfigInstance.Instance().GetEquipTemplate(dwItemId).byQuality;
                
                SpriteText eachEquipNum = spriteLink.GetSpriteText(name5);
                eachEquipNum.gameObject.SetActiveRecursively(true);
                eachEquipNum.Text = string.Empty + dwCount;
                
                SpriteText eachBoundName = spriteLink.GetSpriteText(name4);
                eachBoundName.gameObject.SetActiveRecursively(true);
                string name = ConfigInstance.Instance().GetEquipTemplate(dwItemId).strName;
                LanguageManager.Instance().SetSpriteTextWithStringId(eachBoundName, name);
                
                PackedSprite eachEquipIcon = spriteLink.GetPackedSprite(name6);
                eachEquipIcon.gameObject.SetActiveRecursively(true);
                eachEquipIcon.PlayAnim(0);
                eachEquipIcon.PauseAnim();
                // strIcon holds a number counted from 1, so "12" selects frame 11. int.Parse
                // throws if the text is not numeric.
                eachEquipIcon.SetCurFrame(int.Parse(sName) - 1);
                
                PackedSprite eachEquipRank = spriteLink.GetPackedSprite(name9);
                eachEquipRank.gameObject.SetActiveRecursively(true);
                eachEquipRank.PlayAnim(0);
                eachEquipRank.PauseAnim();
                // Quality is counted from 1 as well, so quality 3 selects rank frame 2.
                eachEquipRank.SetCurFrame(colorQuality - 1);
            }
            else if (Consts.IsItem(dwItemId))
            {
                string sName = ConfigInstance.Instance().GetItemTemplate(dwItemId).strIcon;
                byte colorQuality = ConfigInstance.Instance().GetItemTemplate(dwItemId).byQuality;
                
                SpriteText eachItemNum = spriteLink.GetSpriteText(name7);
                eachItemNum.gameObject.SetActiveRecursively(true);
                eachItemNum.Text = string.Empty + dwCount;
                
                SpriteText eachBoundName = spriteLink.GetSpriteText(name4);
                eachBoundName.gameObject.SetActiveRecursively(true);
                string name = ConfigInstance.Instance().GetItemTemplate(dwItemId).strName;
                LanguageManager.Instance().SetSpriteTextWithStringId(eachBoundName, name);
                
                // The item icon and item rank widgets are driven here, whatever the local names
                // say.
                PackedSprite eachEquipIcon = spriteLink.GetPackedSprite(name8);
                eachEquipIcon.gameObject.SetActiveRecursively(true);
                eachEquipIcon.PlayAnim(0);
                eachEquipIcon.PauseAnim();
                eachEquipIcon.SetCurFrame(int.Parse(sName) - 1);
                
                PackedSprite eachEquipRank = spriteLink.GetPackedSprite(name10);
                eachEquipRank.gameObject.SetActiveRecursively(true);
                eachEquipRank.PlayAnim(0);
                eachEquipRank.PauseAnim();
                eachEquipRank.SetCurFrame(colorQuality - 1);
            }
        }
    }
}
