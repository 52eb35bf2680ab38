/*
 * Shows one giveable equipment stack in the gift panel and lets the player give copies of it.
 * SetInfo stores the stack and looks up its template, CreateEquipGiftObj builds or reuses the list
 * row, and the row's button calls OnEquipClick. That opens a give dialog that every equipment
 * entry shares through static fields. The dialog's OK button calls OnClickOKBtn, which parses the
 * typed count and sends a gift request for GiftPanel's current RoleId. Refresh later rewrites only
 * the owned-count label kept from row creation. SetInfo must run before CreateEquipGiftObj or
 * OnEquipClick, because both read equipConfig.
 */
using System;
using UnityEngine;

public class GiftEquip : MonoBehaviour
{
    public EquipInfo equipInfo = new EquipInfo();
    private static uint giveDialogEquipId = 0;
    /// <summary>
    /// Set in SetInfo and stays null if the template lookup fails. Row and dialog building read it
    /// directly, so they need a successful lookup first.
    /// </summary>
    private QuadeNo.SEquipTemplate equipConfig;
    private GameObject showObj;
    /// <summary>
    /// Assigned by CreateEquipGiftObj; until then Refresh has no label to update and does nothing.
    /// </summary>
    private SpriteText showAmountText;

    public uint EquipId
    {
        get
        {
            return equipInfo.dwTemplateId;
        }
    }

    public uint BindedAmount
    {
        get
        {
            return equipInfo.dwBindedAmount;
        }
    }

    public uint UnbindedAmount
    {
        get
        {
            return equipInfo.dwUnbindedAmount;
        }
    }

    public GameObject ShowObj
    {
        get
        {
            return showObj;
        }
    }

    /// <summary>
    /// Replaces the stack data and reloads the template. When no template exists for the id it only
    /// logs, leaving equipConfig null.
    /// </summary>
    public void SetInfo(EquipInfo inputEquipInfo)
    {
        equipInfo = inputEquipInfo;
        equipConfig = ConfigInstance.Instance().GetEquipTemplate(EquipId);
        if (equipConfig == null)
        {
            Debug.LogError("Config not got: " + EquipId);
            return;
        }
    }

    public static GiftEquip CreateNewEquip()
    {
        GameObject equipObj = new GameObject("GiftEquip");
        GiftEquip equip = equipObj.AddComponent<GiftEquip>();

        return equip;
    }

    /// <summary>
    /// The row prefab is instantiated once and then reused. A second call rewires the button and
    /// rewrites every label on the same object.
    /// </summary>
    public GameObject CreateEquipGiftObj()
    {
        if (showObj == null)
        {
            showObj = Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_33EquipGift)) as GameObject;
        }

        SpriteLink link = showObj.GetComponent<SpriteLink>();

        // register btn
        UIButton btn = link.GetButton("btn");
        // The button calls OnEquipClick on this component by name, so renaming that method stops
        // the click from reaching it.
        btn.scriptWithMethodToInvoke = this;
        btn.methodToInvoke = "OnEquipClick";

        // name
        SpriteText text = link.GetSpriteText("name");
        text.Color = Consts.GetColorByQuality(equipConfig.byQuality);
        LanguageManager.Instance().SetSpriteTextWithStringId(text, equipConfig.strName, null);


        // icon
        PackedSprite icon = link.GetPackedSprite("icon");
        icon.PlayAnim(0);
        icon.PauseAnim();
        // Template icon numbers are 1-based strings, so strIcon "5" shows frame 4. A non-numeric
        // value makes int.Parse throw.
        icon.SetCurFrame(int.Parse(equipConfig.strIcon) - 1);

        // quality        
        PackedSprite quality = link.GetPackedSprite("quality");
        quality.PlayAnim(0);
        quality.PauseAnim();
        // Quality is 1-based as well: quality 3 selects frame 2.
        quality.SetCurFrame(equipConfig.byQuality - 1);

        // Kept so Refresh can update the count. It shows the unbound amount, the same figure
        // GiftPanel uses to decide whether the row is listed.
        showAmountText = link.GetSpriteText("ownNum");
        showAmountText.Text = "" + UnbindedAmount;

        // att
        text = link.GetSpriteText("attack");
        text.Text = "" + equipConfig.dwAP;

        // def
        text = link.GetSpriteText("defence");
        text.Text = "" + equipConfig.dwDP;

        // price
        text = link.GetSpriteText("price");
        text.Text = "" + equipConfig.dwBuyPrice;


        return showObj;
    }

    // click here to give object
    private static GameObject equipGiveObj;
    private static SpriteText useDialogNumText;
    private static UIButton useDialogUseBtn;

    private void OnEquipClick()
    {
		// equipGiveObj is static and shared by every GiftEquip. While one give dialog exists,
		// clicks on any equipment row return here and do nothing.
		if(equipGiveObj)
		{
			return;
		}
        // Create message object		
        if (equipGiveObj == null)
        {
            // Uses the same dialog prefab as GiftItem. On this path the equipment icon and rank
            // stay visible and itemIcon is hidden.
            equipGiveObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_47AcceptGive)) as GameObject;
        }

        giveDialogEquipId = EquipId;

        SpriteLink sLink = equipGiveObj.GetComponent<SpriteLink>();
        // item icon
        {
            PackedSprite equipIcon = sLink.GetPackedSprite("equipIcon");
            PackedSprite qualityIcon = sLink.GetPackedSprite("rank");

            PackedSprite itemIconTemp = sLink.GetPackedSprite("itemIcon");
            itemIconTemp.gameObject.SetActiveRecursively(false);

            SpriteText equipName = sLink.GetSpriteText("name");
            SpriteText text = sLink.GetSpriteText("info");

            equipName.Color = Consts.GetColorByQuality(equipConfig.byQuality);
            LanguageManager.Instance().SetSpriteTextWithStringId(equipName, equipConfig.strName, null);

            // The recipient is the panel's RoleId, and that player's name fills the
            // static.giveToOther text.
            SPlayerBaseInfo playerInfo = OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(GiftPanel.Instance().RoleId);
            object[] words = { Utility.BytesToString(playerInfo.stInfo.szName) };
            LanguageManager.Instance().SetSpriteTextWithStringId(text, "static.giveToOther", words);

            //rawimage
            equipIcon.PlayAnim(0);
            equipIcon.PauseAnim();
            equipIcon.SetCurFrame(int.Parse(equipConfig.strIcon) - 1);

            qualityIcon.PlayAnim(0);
            qualityIcon.PauseAnim();
            qualityIcon.SetCurFrame(equipConfig.byQuality - 1);

            // show bind number
            SpriteText numText = sLink.GetSpriteText("bindNum");
            numText.text = "" + BindedAmount;
            // The bound count is written but its label is hidden, along with bindText, so the
            // dialog shows only the unbound count.
            numText.gameObject.SetActiveRecursively(false);
            numText = sLink.GetSpriteText("unbindNum");
            numText.text = "" + UnbindedAmount;
            SpriteText bindText = sLink.GetSpriteText("bindText");
            bindText.gameObject.SetActiveRecursively(false);
            // Stored on this instance so that OnClickOKBtn, invoked on this same component, can
            // read what the user typed. It is cleared each time the dialog opens.
            inputNum = sLink.GetTextField("inputNum");
			LanguageManager.Instance().SetSpriteText(inputNum.spriteText, "");
        }

        // ok button
        UIButton btn = sLink.GetButton("okBtn");
        btn.scriptWithMethodToInvoke = this;
        btn.methodToInvoke = "OnClickOKBtn";
        // cancel button
        btn = sLink.GetButton("closeBtn");
        // register close function
        ModuleDialogManager.Instance().ShowCustomModuleDialog(equipGiveObj, btn, null);
    }

    private UITextField inputNum;
    private void OnClickOKBtn()
    {
        uint num = 0;
        try
        {
            // uint.Parse throws on empty text, signs, non-digits or values above uint.MaxValue.
            // Each of these cases shows the input tip and keeps the dialog open.
            num = uint.Parse(inputNum.text);
        }
        catch (Exception)
        {
            SecondModuleDialogManager.Instance().ShowModuleDialog("static.gift.inputTip", "static.gift.inputTipInfo", ENModuleDialogType.ModuleDlg_OK, null, null, null);
            return;
        }

        // Because num is a uint, this only rejects 0.
        if (num <= 0)
        {
            SecondModuleDialogManager.Instance().ShowModuleDialog("static.gift.inputTip", "static.gift.inputTipInfo", ENModuleDialogType.ModuleDlg_OK, null, null, null);
            return;
        }

        PacketBuilder builder = new PacketBuilder();
        // The request carries the recipient RoleId, the template id and the count; typing 3 sends
        // 3 copies. The dialog closes right after sending.
        GMNetManager.Instance().SendData(builder.CGSendGiftReq(GiftPanel.Instance().RoleId, EquipId, num), builder.GetPacket());

        ModuleDialogManager.Instance().CloseDialog();
    }

    /// <summary>
    /// Called after the owned amount changes. It rewrites only the count label, using equipInfo as
    /// currently held.
    /// </summary>
    public void Refresh()
    {
        if (showAmountText)
        {
            showAmountText.Text = "" + UnbindedAmount;
        }
    }
}
