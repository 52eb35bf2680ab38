/*
 * Drives the equipment-combining panel. Start looks up every widget by name and puts the panel in
 * an empty state. OnClickSelectEquip opens the equipment chooser, and SelectEquipOk fills the
 * source equipment, its cost, base rate and result item from the equipment template.
 * OnClickCombinGemBtn builds a dialog that lists the gems for the equipment's quality;
 * SelectOneRadioBtn and SelectCombinGemOk pick one of them. OnClickCombinBtn sends the compose
 * request, and Refresh re-checks the owned counts. These steps share initialEquipId, combinGemId,
 * defaultItemId, pendingGemId and isDefault, and Start has to run before any of them because it
 * assigns every widget field.
 */
using System.Collections;
using UnityEngine;
using QuadeNo;

public class Combining : IContainer 
{
    /// <summary>
    /// Awake sets this to the most recently awakened Combining, and Instance returns it, so
    /// Instance gives null until some Combining has run Awake.
    /// </summary>
    private static IContainer instance = null;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Declared with new, so it hides the base Instance; callers reach this panel only when they
    /// call it through the Combining type.
    /// </summary>
    public new static IContainer Instance()
    {
        return instance;
    }

    /// <summary>
    /// ShowContent and HideContent only forward to the base class and add no behaviour of their
    /// own.
    /// </summary>
    public override void ShowContent()
    {
        base.ShowContent();
    }

    public override void HideContent()
    {
        base.HideContent();
    }

    /// <summary>
    /// Start fetches every widget field below from this lookup by name, so each of them stays null
    /// until Start has run.
    /// </summary>
    private SpriteLink spriteLink;
    private UIButton initialEquipBtn;
    private SpriteText initialEquipName;
    private SpriteText initialEquipAP;
    private SpriteText initialEquipDP;
    /// <summary>
    /// Shows the required count, ConfigInstance's SelectEquipNum, next to the owned count in
    /// equipownNum.
    /// </summary>
    private SpriteText initialEquipNum;
    /// <summary>
    /// Shows the bound plus unbound copies the hero owns of the selected equipment; it turns red
    /// when that total is below SelectEquipNum.
    /// </summary>
    private SpriteText equipownNum;

    private PackedSprite initialEquipIcon;
    private PackedSprite initialEquipQuality;

    //附魂石
    private UIButton combinGemBtn;
    private SpriteText combinGemName;
    private PackedSprite combinGemIcon;
    private PackedSprite combinGemQuality;
    /// <summary>
    /// Both this text and addRate show the selected gem's dwValue bonus, and both are cleared
    /// together whenever the gem choice is dropped.
    /// </summary>
    private SpriteText addSuccessRate;

    private UIButton combinBtn;
    private SpriteText combinMoney;

    //最终产物
    private SpriteText finalEquipName;
    private SpriteText fianlEquipAP;
    private SpriteText fianlEquipDP;
    private PackedSprite fianlEquipIcon;
    private PackedSprite fianlEquipQuality;
    /// <summary>
    /// Shows the source template's dwCombinRate, the base rate before any gem bonus.
    /// </summary>
    private SpriteText successRate;
    private SpriteText addRate;
    /// <summary>
    /// Holds the help popup that OnClickHelp instantiated, so that only one copy is opened at a
    /// time.
    /// </summary>
    private GameObject helpObj;

    /// <summary>
    /// Resets the panel: texts become empty or zero, icons and quality frames are hidden by zero
    /// scale, and both the gem and the combine buttons stay disabled until SelectEquipOk runs.
    /// </summary>
    private void Start()
    {
        spriteLink = this.gameObject.GetComponent<SpriteLink>();
        UIButton helpBtn = spriteLink.GetButton("help");
        // The button calls its handler by method-name string, so renaming OnClickHelp silently
        // breaks the click; the same applies to OnClickCombinBtn, SelectCombinGemOk and
        // OnClickCancel.
        helpBtn.scriptWithMethodToInvoke = this;
        helpBtn.methodToInvoke = "OnClickHelp";

        initialEquipBtn = spriteLink.GetButton("initialEquipBtn");
        EZValueChangedDelegate selectBtnDel = new EZValueChangedDelegate(OnClickSelectEquip);
        initialEquipBtn.SetValueChangedDelegate(selectBtnDel);
        initialEquipName = spriteLink.GetSpriteText("initialEquipName");
        LanguageManager.Instance().SetSpriteText(initialEquipName, string.Empty);
        initialEquipAP = spriteLink.GetSpriteText("initialEquipAP");
        initialEquipAP.Text = "0";
        initialEquipDP = spriteLink.GetSpriteText("initialEquipDP");
        initialEquipDP.Text = "0";
        initialEquipNum = spriteLink.GetSpriteText("initialEquipNum");
        initialEquipNum.Text ="0";
        equipownNum = spriteLink.GetSpriteText("equipOwnNum");
        // Scaling to zero hides a widget while keeping it active; SelectEquipOk and
        // SelectCombinGemOk show it again with Vector3.one.
        equipownNum.gameObject.transform.localScale = Vector3.zero;

        initialEquipIcon = spriteLink.GetPackedSprite("initialEquipIcon");
        initialEquipIcon.gameObject.transform.localScale = Vector3.zero;
        initialEquipQuality = spriteLink.GetPackedSprite("initialEquipQuality");
        initialEquipQuality.gameObject.transform.localScale = Vector3.zero;

        ///附魂石
        combinGemBtn = spriteLink.GetButton("combinGemBtn");
        // Stays disabled until SelectEquipOk gives it a delegate and stores the equipment quality
        // in its Data.
        combinGemBtn.controlIsEnabled = false;
        combinGemName = spriteLink.GetSpriteText("combinGemName");
        LanguageManager.Instance().SetSpriteText(combinGemName, string.Empty);
        combinGemIcon = spriteLink.GetPackedSprite("combinGemIcon");
        combinGemIcon.gameObject.transform.localScale = Vector3.zero;
        combinGemQuality = spriteLink.GetPackedSprite("combinGemQuality");
        combinGemQuality.gameObject.transform.localScale = Vector3.zero;
        
        combinBtn = spriteLink.GetButton("combinBtn");
        combinBtn.controlIsEnabled = false;
        combinMoney = spriteLink.GetSpriteText("combinMoney");
        combinMoney.Text = "0";
        addSuccessRate = spriteLink.GetSpriteText("addSuccessRate");
        addSuccessRate.Text = "0%";

        finalEquipName = spriteLink.GetSpriteText("finalEquipName"); 
        LanguageManager.Instance().SetSpriteText(finalEquipName,string.Empty);
        fianlEquipAP = spriteLink.GetSpriteText("fianlEquipAP");
        fianlEquipAP.Text = "0";
        fianlEquipDP = spriteLink.GetSpriteText("fianlEquipDP");
        fianlEquipDP.Text = "0";
        fianlEquipIcon = spriteLink.GetPackedSprite("fianlEquipIcon");
        fianlEquipIcon.gameObject.transform.localScale = Vector3.zero;
        fianlEquipQuality = spriteLink.GetPackedSprite("fianlEquipQuality");
        fianlEquipQuality.gameObject.transform.localScale = Vector3.zero;

        successRate = spriteLink.GetSpriteText("successRate");
        successRate.Text = "0%";
        addRate = spriteLink.GetSpriteText("addRate");
        addRate.Text = string.Empty;
    }

    /// <summary>
    /// While the instantiated popup exists, further clicks return early; once it is destroyed,
    /// Unity's overloaded null check treats helpObj as false and the next click creates a new one.
    /// </summary>
    public void OnClickHelp()
    {
        if (helpObj) return;
        if (helpObj == null)
        {
            helpObj = Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_53TextHelp)) as GameObject;
            SpriteLink helpLink = helpObj.GetComponent<SpriteLink>();
            SpriteText helpIntro = helpLink.GetSpriteText("intro");
            LanguageManager.Instance().SetSpriteTextWithStringId(helpIntro, "static.compHelpInfo");
        }
    }

    /// <summary>
    /// Loads the choose-equipment prefab and passes it, together with the pressed button, to
    /// MoveManager.PushShowObj.
    /// </summary>
    public void OnClickSelectEquip(IUIObject sender)
    {
        UIButton selectBtn = sender as UIButton;
        GameObject chooseEquipObj = Resources.Load(Consts.UIPrefabPath + Consts.UI_64ChooseEquipment) as GameObject;
        GameObject chooseEquip = MoveManager.Instance().PushShowObj(selectBtn, chooseEquipObj);
    }

    /// <summary>
    /// Id of the source equipment, 0 until SelectEquipOk accepts one; it is sent as the first
    /// argument of the compose request and read again by Refresh through OnClickCancel.
    /// </summary>
    uint initialEquipId = 0;
    /// <summary>
    /// Taken from the source template's dwCombinId; the result widgets are filled only when
    /// Consts.IsEquip accepts it.
    /// </summary>
    uint finalEquipId = 0;
    /// <summary>
    /// Ids that Consts.IsEquip rejects return at once and leave the whole panel as it was.
    /// Otherwise the method fills the source, cost, count and rate widgets, enables the gem button
    /// and clears any gem chosen earlier.
    /// </summary>
    public void SelectEquipOk(uint equipId)
    {
        if (!Consts.IsEquip(equipId)) return;
        initialEquipId = equipId;
        SEquipTemplate initialEquipTemple = ConfigInstance.Instance().GetEquipTemplate(equipId);
        initialEquipName.Color = Consts.GetColorByQuality(initialEquipTemple.byQuality);
        LanguageManager.Instance().SetSpriteTextWithStringId(initialEquipName, initialEquipTemple.strName); 
        initialEquipAP.Text = string.Empty + initialEquipTemple.dwAP;
        initialEquipDP.Text = string.Empty + initialEquipTemple.dwDP;
        combinMoney.Text = string.Empty + initialEquipTemple.dwCombinPrice;
        initialEquipIcon.gameObject.transform.localScale = Vector3.one;
        // PlayAnim(0) followed by PauseAnim selects animation 0 and freezes it, so SetCurFrame
        // then shows a single static frame.
        initialEquipIcon.PlayAnim(0);
        initialEquipIcon.PauseAnim();
        // strIcon holds a 1-based frame number as text, so "12" selects frame 11; int.Parse throws
        // if the text is not numeric.
        initialEquipIcon.SetCurFrame(int.Parse(initialEquipTemple.strIcon) - 1);
        initialEquipQuality.gameObject.transform.localScale = Vector3.one;
        initialEquipQuality.PlayAnim(0);
        initialEquipQuality.PauseAnim();
        // byQuality is 1-based as well, so quality 1 shows frame 0.
        initialEquipQuality.SetCurFrame(initialEquipTemple.byQuality - 1);

        // Worked example: 1 bound plus 2 unbound copies owned gives 3. With SelectEquipNum at 3
        // the combine button is enabled; with SelectEquipNum at 4 the button is disabled and the
        // count turns red.
        uint bindedNum = Hero.Instance().GetEquipBindedAmountByID(equipId);
        uint unBindedNum = Hero.Instance().GetEquipUnbindedAmountByID(equipId);
        equipownNum.gameObject.transform.localScale = Vector3.one;
        equipownNum.Text = string.Empty + (bindedNum + unBindedNum);
        initialEquipNum.Text = string.Empty + ConfigInstance.Instance().GetConsts.SelectEquipNum;
        if (bindedNum + unBindedNum < ConfigInstance.Instance().GetConsts.SelectEquipNum)
        {
            ColorManager.Instance().SetTextColor(equipownNum, Consts.CONDITION_RED);
            combinBtn.controlIsEnabled = false;
        }
        else
        {
            ColorManager.Instance().ResetTextColor(equipownNum);
            combinBtn.controlIsEnabled = true;
            combinBtn.scriptWithMethodToInvoke = this;
            combinBtn.methodToInvoke = "OnClickCombinBtn";
        }

        combinGemBtn.controlIsEnabled = true;
        EZValueChangedDelegate combinGem = new EZValueChangedDelegate(OnClickCombinGemBtn);
        combinGemBtn.SetValueChangedDelegate(combinGem);
        // OnClickCombinGemBtn reads this quality back from Data to choose which gem list to show.
        combinGemBtn.Data = initialEquipTemple.byQuality;

        successRate.Text = string.Empty + initialEquipTemple.dwCombinRate + "%";

        ///最终产物
        finalEquipId = initialEquipTemple.dwCombinId;
        // When the result id is not an equipment, the result widgets keep whatever an earlier
        // selection wrote into them.
        if (Consts.IsEquip(finalEquipId))
        {
            SEquipTemplate finalEquipTemple = ConfigInstance.Instance().GetEquipTemplate(finalEquipId);
            finalEquipName.Color = Consts.GetColorByQuality(finalEquipTemple.byQuality);
            LanguageManager.Instance().SetSpriteTextWithStringId(finalEquipName, finalEquipTemple.strName); 
            fianlEquipAP.Text = string.Empty + finalEquipTemple.dwAP;
            fianlEquipDP.Text = string.Empty + finalEquipTemple.dwDP;
            fianlEquipIcon.gameObject.transform.localScale = Vector3.one;
            fianlEquipIcon.PlayAnim(0);
            fianlEquipIcon.PauseAnim();
            fianlEquipIcon.SetCurFrame(int.Parse(finalEquipTemple.strIcon) - 1);
            fianlEquipQuality.gameObject.transform.localScale = Vector3.one;
            fianlEquipQuality.PlayAnim(0);
            fianlEquipQuality.PauseAnim();
            fianlEquipQuality.SetCurFrame(finalEquipTemple.byQuality - 1);
        }
        // Drops the gem chosen for the previous equipment so its bonus does not carry over; with
        // combinGemId at 0, OnClickCombinBtn sends INVALID_ITEMID as the gem.
        LanguageManager.Instance().SetSpriteText(combinGemName, string.Empty);
        combinGemIcon.gameObject.transform.localScale = Vector3.zero;
        combinGemQuality.gameObject.transform.localScale = Vector3.zero;
        addSuccessRate.Text = "0%";
        addRate.Text = string.Empty;
        combinGemId = 0;

    }
    /// <summary>
    /// The open gem dialog. While it is non-null a second dialog cannot be built, and
    /// ExitSelectDialog sets it back to null.
    /// </summary>
    GameObject selectCombinGem;
    /// <summary>
    /// The first owned gem found while the dialog is built; it is pre-pressed and used if the user
    /// never clicks another gem.
    /// </summary>
    uint defaultItemId = 0;
    /// <summary>
    /// True while the pre-pressed default is still the choice; SelectOneRadioBtn clears it, and
    /// SelectCombinGemOk reads it to choose between defaultItemId and pendingGemId.
    /// </summary>
    bool isDefault = false;
    /// <summary>
    /// Builds the gem dialog. Quality 1, 2, 3 and 4 read the AllCombinWhite, AllCombinGreen,
    /// AllCombinBlue and AllCombinPurpose lists; any other value fills no rows and leaves OK
    /// disabled. List entry i fills the widgets named with its two-digit index, so i = 3 uses
    /// gemIcon03, gemName03, ownNum03, rate03 and gemBtn03. The prefab therefore needs at least as
    /// many rows as the longest list.
    /// </summary>
    public void OnClickCombinGemBtn(IUIObject sender)
    {
        // Cleared so that the first owned gem found in this pass becomes the default.
        defaultItemId = 0;
        UIButton combinGemBtn = sender as UIButton;
        // The cast unboxes Data, so it succeeds only when the value stored in SelectEquipOk is a
        // byte.
        byte quality = (byte)combinGemBtn.Data;
        if (selectCombinGem) return;
        if (selectCombinGem == null)
        {
            selectCombinGem = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_63Synthesis)) as GameObject;
        }
        SpriteLink selectCombinLink = selectCombinGem.GetComponent<SpriteLink>();
        // The list entries are item ids stored as boxed uint values and are cast back for
        // GetItemAmountByID lookups.
        ArrayList whiteItemList = ConfigInstance.Instance().AllCombinWhite;
        ArrayList greenItemList = ConfigInstance.Instance().AllCombinGreen;
        ArrayList blueItemList = ConfigInstance.Instance().AllCombinBlue;
        ArrayList purposeItemList = ConfigInstance.Instance().AllCombinPurpose;

        if (quality == 1)
        {
            for (int i = 0; i < whiteItemList.Count; i++)
            {
                string iconName = string.Format("gemIcon{0:00}", i);
                PackedSprite icon = selectCombinLink.GetPackedSprite(iconName);
                string nameName = string.Format("gemName{0:00}", i);
                SpriteText name = selectCombinLink.GetSpriteText(nameName);
                string ownName = string.Format("ownNum{0:00}", i);
                SpriteText own = selectCombinLink.GetSpriteText(ownName);
                string rateName = string.Format("rate{0:00}", i);
                SpriteText rate = selectCombinLink.GetSpriteText(rateName);
                SItemTemplate itemTemple = ConfigInstance.Instance().GetItemTemplate((uint)whiteItemList[i]);
                string btnName = string.Format("gemBtn{0:00}", i);
                UIRadioBtn btn = selectCombinLink.GetRadioBtn(btnName);

                //设置图标
                icon.PlayAnim(0);
                icon.PauseAnim();
                icon.SetCurFrame(int.Parse(itemTemple.strIcon) - 1);

                //设置名称
                LanguageManager.Instance().SetSpriteTextWithStringId(name, itemTemple.strName); 

                //设置介绍
                rate.Text = "+" + itemTemple.dwValue + "%";

                //设置拥有数目
                own.Text = string.Empty + Hero.Instance().GetItemAmountByID(itemTemple.dwItemId);
                // A gem the hero owns none of stays visible but disabled. The first owned gem is
                // pressed with SetState(0) and marked as the default. Each owned gem also stores
                // its item id in Data for SelectOneRadioBtn.
                if (Hero.Instance().GetItemAmountByID(itemTemple.dwItemId) == (uint)0)
                {
                    btn.controlIsEnabled = false;
                }
                else
                {
                    btn.controlIsEnabled = true;
                    if (defaultItemId == (uint)0)
                    {
                        defaultItemId = itemTemple.dwItemId;
                        btn.SetState(0);
                        isDefault = true;
                    }
                    EZValueChangedDelegate selectDel = new EZValueChangedDelegate(SelectOneRadioBtn);
                    btn.SetValueChangedDelegate(selectDel);
                    btn.Data = itemTemple.dwItemId;
                }

            }
        }

        // The green list gets the same row setup as quality 1.
        if (quality == 2)
        {
            for (int i = 0; i < greenItemList.Count; i++)
            {
                string iconName = string.Format("gemIcon{0:00}", i);
                PackedSprite icon = selectCombinLink.GetPackedSprite(iconName);
                string nameName = string.Format("gemName{0:00}", i);
                SpriteText name = selectCombinLink.GetSpriteText(nameName);
                string ownName = string.Format("ownNum{0:00}", i);
                SpriteText own = selectCombinLink.GetSpriteText(ownName);
                string rateName = string.Format("rate{0:00}", i);
                SpriteText rate = selectCombinLink.GetSpriteText(rateName);
                SItemTemplate itemTemple = ConfigInstance.Instance().GetItemTemplate((uint)greenItemList[i]);
                string btnName = string.Format("gemBtn{0:00}", i);
                UIRadioBtn btn = selectCombinLink.GetRadioBtn(btnName);

                //设置图标
                icon.PlayAnim(0);
                icon.PauseAnim();
                icon.SetCurFrame(int.Parse(itemTemple.strIcon) - 1);
                //设置名称
                LanguageManager.Instance().SetSpriteTextWithStringId(name, itemTemple.strName); 

                rate.Text = "+" + itemTemple.dwValue + "%";
                own.Text = string.Empty + Hero.Instance().GetItemAmountByID(itemTemple.dwItemId);
                if (Hero.Instance().GetItemAmountByID(itemTemple.dwItemId) == (uint)0)
                {
                    btn.controlIsEnabled = false;
                }
                else
                {
                    btn.controlIsEnabled = true;
                    if (defaultItemId == (uint)0)
                    {
                        defaultItemId = itemTemple.dwItemId;
                        isDefault = true;
                        btn.SetState(0);
                    }
                    EZValueChangedDelegate selectDel = new EZValueChangedDelegate(SelectOneRadioBtn);
                    btn.SetValueChangedDelegate(selectDel);
                    btn.Data = itemTemple.dwItemId;
                }

            }
        }

        // The blue list gets the same row setup as quality 1.
        if (quality == 3)
        {
            for (int i = 0; i < blueItemList.Count; i++)
            {
                string iconName = string.Format("gemIcon{0:00}", i);
                PackedSprite icon = selectCombinLink.GetPackedSprite(iconName);
                string nameName = string.Format("gemName{0:00}", i);
                SpriteText name = selectCombinLink.GetSpriteText(nameName);
                string ownName = string.Format("ownNum{0:00}", i);
                SpriteText own = selectCombinLink.GetSpriteText(ownName);
                string rateName = string.Format("rate{0:00}", i);
                SpriteText rate = selectCombinLink.GetSpriteText(rateName);
                SItemTemplate itemTemple = ConfigInstance.Instance().GetItemTemplate((uint)blueItemList[i]);
                string btnName = string.Format("gemBtn{0:00}", i);
                UIRadioBtn btn = selectCombinLink.GetRadioBtn(btnName);

                //设置图标
                icon.PlayAnim(0);
                icon.PauseAnim();
                icon.SetCurFrame(int.Parse(itemTemple.strIcon) - 1);

                //设置名称
                LanguageManager.Instance().SetSpriteTextWithStringId(name, itemTemple.strName);

                rate.Text = "+" + itemTemple.dwValue + "%";
                own.Text = string.Empty + Hero.Instance().GetItemAmountByID(itemTemple.dwItemId);
                if (Hero.Instance().GetItemAmountByID(itemTemple.dwItemId) == (uint)0)
                {
                    btn.controlIsEnabled = false;
                }
                else
                {
                    btn.controlIsEnabled = true;
                    if (defaultItemId == (uint)0)
                    {
                        defaultItemId = itemTemple.dwItemId;
                        btn.SetState(0);
                        isDefault = true;
                    }
                    EZValueChangedDelegate selectDel = new EZValueChangedDelegate(SelectOneRadioBtn);
                    btn.SetValueChangedDelegate(selectDel);
                    btn.Data = itemTemple.dwItemId;
                }
            }
        }

        // The purpose list gets the same row setup as quality 1.
        if (quality == 4)
        {
            for (int i = 0; i < purposeItemList.Count; i++)
            {
                string iconName = string.Format("gemIcon{0:00}", i);
                PackedSprite icon = selectCombinLink.GetPackedSprite(iconName);
                string nameName = string.Format("gemName{0:00}", i);
                SpriteText name = selectCombinLink.GetSpriteText(nameName);
                string ownName = string.Format("ownNum{0:00}", i);
                SpriteText own = selectCombinLink.GetSpriteText(ownName);
                string rateName = string.Format("rate{0:00}", i);
                SpriteText rate = selectCombinLink.GetSpriteText(rateName);
                SItemTemplate itemTemple = ConfigInstance.Instance().GetItemTemplate((uint)purposeItemList[i]);
                string btnName = string.Format("gemBtn{0:00}", i);
                UIRadioBtn btn = selectCombinLink.GetRadioBtn(btnName);

                //设置图标
                icon.PlayAnim(0);
                icon.PauseAnim();
                icon.SetCurFrame(int.Parse(itemTemple.strIcon) - 1);
                
                //设置名称
                LanguageManager.Instance().SetSpriteTextWithStringId(name, itemTemple.strName);

                rate.Text = "+" + itemTemple.dwValue + "%";
                own.Text = string.Empty + Hero.Instance().GetItemAmountByID(itemTemple.dwItemId);
                if (Hero.Instance().GetItemAmountByID(itemTemple.dwItemId) == (uint)0)
                {
                    btn.controlIsEnabled = false;
                }
                else
                {
                    btn.controlIsEnabled = true;
                    if (defaultItemId == (uint)0)
                    {
                        defaultItemId = itemTemple.dwItemId;
                        isDefault = true;
                        btn.SetState(0);
                    }
                    EZValueChangedDelegate selectDel = new EZValueChangedDelegate(SelectOneRadioBtn);
                    btn.SetValueChangedDelegate(selectDel);
                    btn.Data = itemTemple.dwItemId;
                }

            }
        }

        UIButton okBtn = selectCombinLink.GetButton("okBtn");
        // OK stays disabled unless at least one listed gem is owned, because defaultItemId is
        // still 0 only when no owned gem was found.
        if (defaultItemId == (uint)0)
        {
            okBtn.controlIsEnabled = false;
        }
        else
        {
            okBtn.controlIsEnabled = true;
            okBtn.scriptWithMethodToInvoke = this;
            okBtn.methodToInvoke = "SelectCombinGemOk";
        }

        UIButton cancelBtn = selectCombinLink.GetButton("cancelBtn");
        cancelBtn.scriptWithMethodToInvoke = this;
        cancelBtn.methodToInvoke = "OnClickCancel";

        UIButton closeBtn = selectCombinLink.GetButton("closeBtn");
        ModuleDialogManager.OnClickCancelDelegate onclickDel = new ModuleDialogManager.OnClickCancelDelegate(ExitSelectDialog);
        // Presents the instantiated dialog and passes closeBtn with ExitSelectDialog as its cancel
        // delegate.
        ModuleDialogManager.Instance().ShowCustomModuleDialog(selectCombinGem, closeBtn, onclickDel);

    }

    /// <summary>
    /// Only drops the reference so the next gem-button click can build a new dialog; it does not
    /// close or destroy the dialog itself.
    /// </summary>
    public void ExitSelectDialog()
    {
        if (selectCombinGem != null)
        {
            selectCombinGem = null;
        }
    }

    /// <summary>
    /// Closes the dialog, clears the chosen gem and lets Refresh recompute the counts and the
    /// combine button for the current source equipment.
    /// </summary>
    void OnClickCancel()
    {
        ModuleDialogManager.Instance().CloseDialog();
        combinGemId = 0;
        Refresh(initialEquipId);
    }

    /// <summary>
    /// Stores the clicked gem's id from its Data and clears isDefault, so that SelectCombinGemOk
    /// takes this id instead of the default.
    /// </summary>
    public void SelectOneRadioBtn(IUIObject sender)
    {
        isDefault = false;
        uint itemId = (uint)((sender as UIRadioBtn).Data);
        pendingGemId = itemId;
    }

    /// <summary>
    /// The last gem id clicked in the dialog; it is used only when isDefault is false.
    /// </summary>
    uint pendingGemId = 0;

    /// <summary>
    /// 确定选择某个合成石
    /// </summary>
    uint combinGemId = 0;
    /// <summary>
    /// Closes the dialog and takes the default gem if no radio button was clicked, otherwise the
    /// last clicked one. combinGemId is assigned before the range check, so it holds the id either
    /// way. Only ids from 20501 to 21000 inclusive update the gem display and re-check the owned
    /// equipment count.
    /// </summary>
    public void SelectCombinGemOk()
    {
        ModuleDialogManager.Instance().CloseDialog();
        combinGemId = isDefault ? defaultItemId : pendingGemId;
        if (combinGemId >= 20501u && combinGemId <= 21000u)
        {
            SItemTemplate template = ConfigInstance.Instance().GetItemTemplate(combinGemId);
            LanguageManager.Instance().SetSpriteTextWithStringId(combinGemName, template.strName);
            combinGemIcon.gameObject.transform.localScale = Vector3.one;
            combinGemIcon.PlayAnim(0);
            combinGemIcon.PauseAnim();
            combinGemIcon.SetCurFrame(int.Parse(template.strIcon) - 1);
            combinGemQuality.gameObject.transform.localScale = Vector3.one;
            // The same bonus goes into both the gem-slot text and the result-rate text.
            addSuccessRate.Text = "+" + template.dwValue + "%";
            addRate.Text = "+" + template.dwValue + "%";

            // Repeats the owned-count check from SelectEquipOk, so the combine button reflects the
            // current inventory after the dialog closes.
            uint bindedNum = Hero.Instance().GetEquipBindedAmountByID(initialEquipId);
            uint unBindedNum = Hero.Instance().GetEquipUnbindedAmountByID(initialEquipId);
            if (bindedNum + unBindedNum < ConfigInstance.Instance().GetConsts.SelectEquipNum)
            {
                ColorManager.Instance().SetTextColor(equipownNum, Consts.CONDITION_RED);
                combinBtn.controlIsEnabled = false;
            }
            else
            {
                ColorManager.Instance().ResetTextColor(equipownNum);
                combinBtn.controlIsEnabled = true;
                combinBtn.scriptWithMethodToInvoke = this;
                combinBtn.methodToInvoke = "OnClickCombinBtn";
            }

        }
    }

    /// <summary>
    /// Sends one compose request per click for initialEquipId, with Consts.INVALID_ITEMID as the
    /// gem when none is chosen. It does not update the panel; the panel changes only when Refresh
    /// is called.
    /// </summary>
    public void OnClickCombinBtn()
    {
        if (combinGemId == 0)
        {
            PacketBuilder pb = new PacketBuilder();
            GMNetManager.Instance().SendData(pb.CGComposeEquipReq(initialEquipId, Consts.INVALID_ITEMID), pb.GetPacket());
        }
        else
        {
            PacketBuilder pb = new PacketBuilder();
            GMNetManager.Instance().SendData(pb.CGComposeEquipReq(initialEquipId, combinGemId), pb.GetPacket());
        }
    }

    /// <summary>
    /// Resyncs the panel after an inventory change. If GetItemAmountByID reports 0 for combinGemId,
    /// the gem choice and its display are cleared. The owned and required counts and the combine
    /// button are then recomputed for dwEquipId, using the same rule as SelectEquipOk.
    /// </summary>
    public void Refresh(uint dwEquipId)
    {
        if (Hero.Instance().GetItemAmountByID(combinGemId) == 0)
        {
            combinGemId = 0;
            defaultItemId = 0;
            LanguageManager.Instance().SetSpriteText(combinGemName, string.Empty);
            combinGemIcon.gameObject.transform.localScale = Vector3.zero;
            combinGemQuality.gameObject.transform.localScale = Vector3.zero;
            addSuccessRate.Text = "0%";
            addRate.Text = string.Empty;
        }
        uint bindedNum = Hero.Instance().GetEquipBindedAmountByID(dwEquipId);
        uint unBindedNum = Hero.Instance().GetEquipUnbindedAmountByID(dwEquipId);
        equipownNum.Text = string.Empty + (bindedNum + unBindedNum);
        initialEquipNum.Text = string.Empty + ConfigInstance.Instance().GetConsts.SelectEquipNum;
        if (bindedNum + unBindedNum < ConfigInstance.Instance().GetConsts.SelectEquipNum)
        {
            ColorManager.Instance().SetTextColor(equipownNum, Consts.CONDITION_RED);
            combinBtn.controlIsEnabled = false;
        }
        else
        {
            ColorManager.Instance().ResetTextColor(equipownNum);
            combinBtn.controlIsEnabled = true;
            combinBtn.scriptWithMethodToInvoke = this;
            combinBtn.methodToInvoke = "OnClickCombinBtn";
        }
    }

}
