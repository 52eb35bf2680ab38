/*
 * Shows one giveable item stack in the gift panel and opens a dialog for giving copies of it.
 * SetInfo stores the ItemInfo and its template, and CreateGiftItemObj builds the list row whose
 * button calls OnItemClick. That opens the give dialog, whose OK button calls OnClickOKBtn to send
 * a gift request to GiftPanel's RoleId. The dialog object is held in a static field shared by all
 * GiftItem instances, separate from the equipment one. Refresh updates the owned-count label kept
 * from row creation.
 */
using System;
using UnityEngine;

public class GiftItem : MonoBehaviour
{
    public ItemInfo itemInfo = new ItemInfo();
    private static uint giveDialogItemId = 0;
    /// <summary>
    /// Null if SetInfo's lookup fails; row building reads it directly, so SetInfo must succeed
    /// first.
    /// </summary>
    private QuadeNo.SItemTemplate itemConfig;
    private GameObject showObj;
    private SpriteText showNumText;

    public uint ItemId
    {
        get
        {
            return itemInfo.dwItemId;
        }
    }

    public uint BindedAmount
    {
        get
        {
            return itemInfo.dwBindedAmount;
        }
    }

    public uint UnbindedAmount
    {
        get
        {
            return itemInfo.dwUnbindedAmount;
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
    /// Logs and continues when no template exists for the id.
    /// </summary>
    public void SetInfo(ItemInfo inputItemInfo)
    {
        itemInfo = inputItemInfo;
        itemConfig = ConfigInstance.Instance().GetItemTemplate(ItemId);
        if (itemConfig == null)
        {
            Debug.LogError("Config not got: " + ItemId);
            return;
        }
    }

    public static GiftItem CreateNewItem()
    {
        GameObject itemObj = new GameObject("GiftItem");
        GiftItem item = itemObj.AddComponent<GiftItem>();

        return item;
    }

    /// <summary>
    /// Reuses showObj after the first call. Each call re-registers the button and rewrites every
    /// label.
    /// </summary>
    public GameObject CreateGiftItemObj()
    {
        if (showObj == null)
        {
            showObj = Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_32ItemGift)) as GameObject;
        }

        SpriteLink link = showObj.GetComponent<SpriteLink>();

        // register btn
        UIButton btn = link.GetButton("btn");
        btn.scriptWithMethodToInvoke = this;
        // OnItemClick is invoked by name on this component.
        btn.methodToInvoke = "OnItemClick";

        // name
        SpriteText text = link.GetSpriteText("name");
        text.Color = Consts.GetColorByQuality(itemConfig.byQuality);
        LanguageManager.Instance().SetSpriteTextWithStringId(text, itemConfig.strName, null);


        // icon
        PackedSprite icon = link.GetPackedSprite("icon");
        icon.PlayAnim(0);
        icon.PauseAnim();
        // strIcon holds a 1-based number as text, so "12" selects frame 11.
        icon.SetCurFrame(int.Parse(itemConfig.strIcon) - 1);

        // quality        
        PackedSprite quality = link.GetPackedSprite("quality");
        quality.PlayAnim(0);
        quality.PauseAnim();
        // byQuality 2 selects frame 1.
        quality.SetCurFrame(itemConfig.byQuality - 1);

        showNumText = link.GetSpriteText("ownNum");
        showNumText.Text = "" + UnbindedAmount;

        // desc
        text = link.GetSpriteText("desc");
        // The template's dwValue fills the placeholder in the detail text.
        object[] words = { itemConfig.dwValue };
        LanguageManager.Instance().SetSpriteTextWithStringId(text, itemConfig.strDetail, words);

        return showObj;
    }

    // click here to give object
    private static GameObject itemGiveObj;

    private void OnItemClick()
    {
		// itemGiveObj is static, so once a dialog exists, clicks on any item row do nothing.
		if(itemGiveObj)
		{
			return;
		}	
        // Create message object		
        if (itemGiveObj == null)
        {
            itemGiveObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_47AcceptGive)) as GameObject;
        }

        giveDialogItemId = ItemId;

        SpriteLink sLink = itemGiveObj.GetComponent<SpriteLink>();
        // item icon
        {
            // hide equip
            PackedSprite equipIcon = sLink.GetPackedSprite("equipIcon");
            // Uses the same dialog prefab as equipment. For items the equipment icon is hidden and
            // itemIcon is shown instead.
            equipIcon.gameObject.SetActiveRecursively(false);
            PackedSprite qualityIcon = sLink.GetPackedSprite("rank");

            PackedSprite itemIcon = sLink.GetPackedSprite("itemIcon");
            SpriteText itemName = sLink.GetSpriteText("name");
            SpriteText text = sLink.GetSpriteText("info");


            SPlayerBaseInfo playerInfo = OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(GiftPanel.Instance().RoleId);
            // This local lookup shadows the itemConfig field; both come from the same ItemId.
            QuadeNo.SItemTemplate itemConfig = ConfigInstance.Instance().GetItemTemplate(ItemId);

            LanguageManager.Instance().SetSpriteTextWithStringId(itemName, itemConfig.strName, null);
            object[] words = { Utility.BytesToString(playerInfo.stInfo.szName) };
            LanguageManager.Instance().SetSpriteTextWithStringId(text, "static.giveToOther", words);

            //rawimage
            itemIcon.PlayAnim(0);
            itemIcon.PauseAnim();
            itemIcon.SetCurFrame(int.Parse(itemConfig.strIcon) - 1);

            // show bind number
            SpriteText numText = sLink.GetSpriteText("bindNum");

            numText.text = "" + BindedAmount;
            // The bound count is hidden along with its label, leaving the unbound count, which is
            // the figure the panel filters on.
            numText.gameObject.SetActiveRecursively(false);
            numText = sLink.GetSpriteText("unbindNum");
            numText.text = "" + UnbindedAmount;

            SpriteText bindText = sLink.GetSpriteText("bindText");
            bindText.gameObject.SetActiveRecursively(false);

            // Stored per instance so the OK handler on this component reads the typed count. It is
            // cleared on each open.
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
        ModuleDialogManager.Instance().ShowCustomModuleDialog(itemGiveObj, btn, null);
    }

    private UITextField inputNum;
    private void OnClickOKBtn()
    {
        uint num = 0;
        try
        {
            // Empty, negative, non-numeric or out-of-range text throws. The catch shows the input
            // tip and leaves the dialog open.
            num = uint.Parse(inputNum.text);
        }
        catch (Exception)
        {
            SecondModuleDialogManager.Instance().ShowModuleDialog("static.gift.inputTip", "static.gift.inputTipInfo", ENModuleDialogType.ModuleDlg_OK, null, null, null);
            return;
        }

        // As a uint, only 0 reaches this branch.
        if (num <= 0)
        {
            SecondModuleDialogManager.Instance().ShowModuleDialog("static.gift.inputTip", "static.gift.inputTipInfo", ENModuleDialogType.ModuleDlg_OK, null, null, null);
            return;
        }

        PacketBuilder builder = new PacketBuilder();
        // Sends the recipient, item id and count in one request, then closes the dialog
        // immediately.
        GMNetManager.Instance().SendData(builder.CGSendGiftReq(GiftPanel.Instance().RoleId, ItemId, num), builder.GetPacket());

        ModuleDialogManager.Instance().CloseDialog();
    }

    /// <summary>
    /// Only the label is touched here. Whether the row stays in the list is decided by
    /// GiftPanel.Refresh.
    /// </summary>
    public void Refresh()
    {
        if (showNumText)
        {
            showNumText.Text = "" + UnbindedAmount;
        }
    }
}
