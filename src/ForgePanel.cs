/*
 * Builds the forge screen. It shows arms and armor in use against dwForce, a level band, and the
 * equipment icons of the forge template chosen by hero level or scene, sorted by ForgingSort.
 * Start also creates one Forging per slot, stores it in forges keyed by slot index and feeds it
 * from Hero.Instance().Forgings. RefreshForgeInfo re-reads one slot's state, RefreshAllForgings
 * refreshes each Forging's time and Refresh updates the usage counts; all three rely on what Start
 * set up.
 */
using System.Collections;
using System.Collections.Generic;
using QuadeNo;
using UnityEngine;

/// <summary>
/// Holds one forge slot's widgets, looked up by indexed name in ForgePanel.Start and handed to
/// Forging.SetForgeSlotContent.
/// </summary>
public class ForgeSlotContent
{
    public UIButton btn;
    public PackedSprite bg;
    public SpriteText stateText;
    public SpriteText slotText;
}

/// <summary>
/// 锻造装备排序
/// </summary>
public class ForgingSort : IComparer
{
    /// <summary>
    /// Orders by wUnlockLevel ascending and, when the levels are equal, by higher dwAP first; two
    /// level-10 items with AP 30 and 50 sort as 50 then 30. Both arguments must be boxed uint
    /// equipment ids.
    /// </summary>
    int IComparer.Compare(object x, object y)
    {
        SEquipTemplate equipX = ConfigInstance.Instance().GetEquipTemplate((uint)x);
        SEquipTemplate equipY = ConfigInstance.Instance().GetEquipTemplate((uint)y);

        if (equipX.wUnlockLevel == equipY.wUnlockLevel)
            return (int)((equipY.dwAP) - (equipX.dwAP));

        return equipX.wUnlockLevel - equipY.wUnlockLevel;
    }
}


public class ForgePanel : IContainer
{
    /// <summary>
    /// Awake sets this, and Instance returns it; it is null until a ForgePanel has run Awake.
    /// </summary>
    private static IContainer instance = null;

    private void Awake()
    {
        instance = this;
    }

    public new static IContainer Instance()
    {
        return instance;
    }

    public override void ShowContent()
    {
        base.ShowContent();
    }

    public override void HideContent()
    {
        base.HideContent();
    }

    private SpriteLink spriteLink;
    private SpriteText apText;
    private SpriteText dpText;
    private SpriteText cityText;
    /// <summary>
    /// Maps a boxed int slot index to its Forging; Start fills indices 0 to MAX_EQUIP_FORGE_SLOT -
    /// 1.
    /// </summary>
    private Hashtable forges = new Hashtable();
    private GameObject helpObj;
    private void Start()
    {
        spriteLink = this.gameObject.GetComponent<SpriteLink>();
        UIButton closeBtn = spriteLink.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(closeBtn);
        
        UIButton helpBtn = spriteLink.GetButton("helpBtn");
        helpBtn.scriptWithMethodToInvoke = this;
        helpBtn.methodToInvoke = "OnClickHelp";

        apText = spriteLink.GetSpriteText("weapons");
        apText.Text = string.Empty + Hero.Instance().GetInUseArmsCount() + "/" + Hero.Instance().m_Prop.dwForce;
        dpText = spriteLink.GetSpriteText("armors");
        dpText.Text = string.Empty + Hero.Instance().GetInUseArmorsCount() + "/" + Hero.Instance().m_Prop.dwForce;
        cityText = spriteLink.GetSpriteText("cityName");
        // CityStr is indexed by scene id minus 1, so scene 1 reads entry 0.
        LanguageManager.Instance().SetSpriteTextWithStringId(cityText, Consts.CityStr[SceneLoader.Instance().NowSceneId - 1]);
        
    
        SpriteText forgingLevel = spriteLink.GetSpriteText("forgingLevel");
        int start = 0;
        int end = 0;
        int forgeId = 0;
        // At or above CHECK_FORGEID_LEVEL the band follows the hero level, so level 25 gives start
        // 21, end 30 and forgeId 3. Below that level the scene decides, so scene 2 gives 11, 20
        // and forgeId 2.
        if (Hero.Instance().Level >= Consts.CHECK_FORGEID_LEVEL)
        {
            start = Hero.Instance().Level / 10 * 10 + 1;
            end = (Hero.Instance().Level / 10 + 1) * 10;
            forgeId = (Hero.Instance().Level - 1) / 10 + 1;
        }
        else
        {
            start = (SceneLoader.Instance().NowSceneId - 1) * 10 + 1;
            end = SceneLoader.Instance().NowSceneId * 10;
            forgeId = SceneLoader.Instance().NowSceneId;

        }
        forgingLevel.Text = string.Empty + start + "~" + end;

        int idx = 0;
        SForgeTemplate forge = ConfigInstance.Instance().GetForgeTemplate(forgeId);

        // Without a template the method stops here, leaving the icons and slots unset and forges
        // empty.
        if (forge == null)
        {
            Debug.LogError("Forge not found, Id : " + forgeId);
            return;
        }

        //将的装备排好序
        ArrayList equipList = new ArrayList();
        for (idx = 0; idx < forge.arrEquipId.Count; idx++)
        {
            equipList.Add(forge.arrEquipId[idx]);
        }
        IComparer myComparer = new ForgingSort();
        equipList.Sort(myComparer);
        

        for (idx = 0; idx < equipList.Count; idx++)
        {
            string iconName = string.Format("equipIcon{0:00}", idx);
            PackedSprite iconSprite = spriteLink.GetPackedSprite(iconName);
            string qualityName = string.Format("equipQuality{0:00}", idx);
            PackedSprite qualitySprite = spriteLink.GetPackedSprite(qualityName);
            SEquipTemplate equip = ConfigInstance.Instance().GetEquipTemplate((uint)equipList[idx]);
            iconSprite.gameObject.transform.localScale = Vector3.one;
            iconSprite.PlayAnim(0);
            iconSprite.PauseAnim();
            iconSprite.SetCurFrame(int.Parse(equip.strIcon) - 1);
            qualitySprite.gameObject.transform.localScale = Vector3.one;
            qualitySprite.PlayAnim(0);
            qualitySprite.PauseAnim();
            qualitySprite.SetCurFrame(equip.byQuality - 1);
        }

        //没有装备的设为空
        for (; idx < Consts.MAX_EQUIP_ICON_IN_FORGE; idx++)
        {
            // idx carries on from the number of equipment icons filled, so only the remaining
            // positions up to MAX_EQUIP_ICON_IN_FORGE are hidden.
            string iconName = string.Format("equipIcon{0:00}", idx);
            PackedSprite iconSprite = spriteLink.GetPackedSprite(iconName);
            string qualityName = string.Format("equipQuality{0:00}", idx);
            PackedSprite qualitySprite = spriteLink.GetPackedSprite(qualityName);
            iconSprite.gameObject.transform.localScale = Vector3.zero;
            qualitySprite.gameObject.transform.localScale = Vector3.zero;
        }


        for (idx = 0; idx < Consts.MAX_EQUIP_FORGE_SLOT; idx++)
        {
            ForgeSlotContent slot = new ForgeSlotContent();

            string btnName = string.Format("slotBtn{0:00}", idx);
            slot.btn = spriteLink.GetButton(btnName);
            string bgName = string.Format("slotBg{0:00}",idx);
            slot.bg = spriteLink.GetPackedSprite(bgName);
            string stateTextName = string.Format("slotStateText{0:00}", idx);
            slot.stateText = spriteLink.GetSpriteText(stateTextName);
            string slotTextName = string.Format("SlotText{0:00}", idx);
            slot.slotText = spriteLink.GetSpriteText(slotTextName);

            Forging forging;
            
            forging = Forging.CreateNewForge();
            forging.transform.parent = this.transform;

            // Forgings is indexed by slot, so it must hold at least MAX_EQUIP_FORGE_SLOT entries.
            EquipBuildState equipBuildState = Hero.Instance().Forgings[idx];

            forging.SetInfo(idx, equipBuildState);
            forging.SetForgeSlotContent(slot);

            forges.Add(idx, forging);
        }
    }

    /// <summary>
    /// Returns early while the popup exists; the intro text is set only when a new popup is
    /// instantiated.
    /// </summary>
    public void OnClickHelp()
    {
        if (helpObj) return;
        if (helpObj == null)
        {
            helpObj = Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_53TextHelp)) as GameObject;
        }
        SpriteLink helpLink = helpObj.GetComponent<SpriteLink>();
        SpriteText helpIntro = helpLink.GetSpriteText("intro");
        LanguageManager.Instance().SetSpriteTextWithStringId(helpIntro, "static.forgeHelpInfo");
    }

    #region 请求 更新函数

    /// <summary>
    /// 刷新打造槽位
    /// </summary>
    /// <param name="idx"></param>
    public void RefreshForgeInfo(int idx)
    {
        // Re-reads the slot's state from Hero.Instance().Forgings; an index missing from forges
        // only logs an error.
        if (forges.Contains(idx))
        {
            Forging forge = forges[idx] as Forging;
            EquipBuildState equipBuildState = Hero.Instance().Forgings[idx];

            forge.SetInfo(idx, equipBuildState);
        }
        else
        {
            Debug.LogError("Forge index not found: " + idx);
        }
    }

    /// <summary>
    /// 刷新所有打造情况
    /// </summary>
    public void RefreshAllForgings()
    {
        // Calls RefreshTime on every Forging created in Start.
        foreach (Forging forge in forges.Values)
        {
            forge.RefreshTime();
        }
    }
    #endregion

    /// <summary>
    /// Rewrites only the in-use counts against dwForce; the slots and icons are left as they are.
    /// </summary>
    public void Refresh()
    {
         apText.Text = string.Empty + Hero.Instance().GetInUseArmsCount() + "/" + Hero.Instance().m_Prop.dwForce;
         dpText.Text = string.Empty + Hero.Instance().GetInUseArmorsCount() + "/" + Hero.Instance().m_Prop.dwForce;
    }

    class EquipIconContent
    {
        public PackedSprite icon;
        public PackedSprite quality;
    }

}
