/*
 * Holds one item's bound and unbound counts and builds its list row and popup dialogs. A container
 * creates it with CreateNewItem, passes counts with SetInfo, then asks for either a regular row
 * (CreateItemObj) or an honor-shop row (CreateHonorShopItemObj). The row's button stores which
 * kind it is, and OnItemClick uses that to open a buy or honor-buy dialog, with a separate box
 * dialog for ids 20001 to 20500. The dialogs and their widgets are static, so all Item instances
 * share one open dialog, and useDialogItemId records which item it belongs to. Buttons send
 * network requests, and updated counts arrive through SetInfoWithHeroData and RefreshShowInfo.
 */
using UnityEngine;
using QuadeNo;

public class Item : MonoBehaviour
{
    /// <summary>
    /// Looked up by SetInfo; every row and dialog builder reads it, so SetInfo must run first.
    /// </summary>
    private SItemTemplate itemConfig;
    /// <summary>
    /// Filled only by CreateHonorShopItemObj; the honor branch of OnItemClick reads its price, so
    /// it relies on that call having happened.
    /// </summary>
    private SHonorShopInfo honorConfig;
    /// <summary>
    /// Fetched once per Item and reused by later builder calls, which rebind all of its widgets.
    /// </summary>
    private GameObject itemShowObj;
    /// <summary>
    /// The count text on the row, updated again by RefreshShowInfo.
    /// </summary>
    private SpriteText showNumText;

    public ItemInfo info = new ItemInfo();

    public uint ItemId
    {
        get { return info.dwItemId; }
        set { info.dwItemId = value; }
    }

    public uint BindedAmount
    {
        get { return info.dwBindedAmount; }
        set { info.dwBindedAmount = value; }
    }

    public uint UnbindedAmount
    {
        get { return info.dwUnbindedAmount; }
        set { info.dwUnbindedAmount = value; }
    }

    public uint ItemAmount
    {
        // The two counts are added as uint; for example, 2 bound plus 3 unbound shows 5.
        get { return info.dwBindedAmount + info.dwUnbindedAmount; }
    }

    public GameObject ShowObj
    {
        get { return itemShowObj; }
    }

    public void SetInfo(ItemInfo itemInfo)
    {
        info = itemInfo;

        itemConfig = ConfigInstance.Instance().GetItemTemplate(ItemId);
        // A missing template is only logged and the method returns normally, which leaves
        // itemConfig null for the builders.
        if (itemConfig == null)
        {
            Debug.LogError("Config not got: " + ItemId);
        }
    }

    /// <summary>
    /// 使用hero中的信息来更新自己身上的信息
    /// </summary>
    public void SetInfoWithHeroData()
    {
        // A new object replaces info, so the object passed to SetInfo is no longer shared with
        // this item.
        ItemInfo info = new ItemInfo();
        info.dwItemId = ItemId;
        info.dwBindedAmount = Hero.Instance().GetItemBindedAmountByID(ItemId);
        info.dwUnbindedAmount = Hero.Instance().GetItemUnbindedAmountByID(ItemId);
        this.info = info;
    }

    public static Item CreateNewItem()
    {
        // The component lives on its own new GameObject named Item; containers then reparent it
        // under themselves.
        GameObject obj = new GameObject("Item");
        Item item = obj.AddComponent<Item>();
        return item;
    }

    /// <summary>
    /// 道具
    /// </summary>
    public GameObject CreateItemObj()
    {
        // The display object is fetched on the first call only; later calls reuse it and rebind
        // every widget.
        if (itemShowObj == null)
        {
            itemShowObj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_01Item);
        }

        SpriteLink link = itemShowObj.GetComponent<SpriteLink>();

        // 购买按钮
        UIButton btn = link.GetButton("btn");
        EZValueChangedDelegate showInfo = new EZValueChangedDelegate(OnItemClick);
        // Data 0 marks a regular row; OnItemClick reads it to open the buy dialog priced with
        // dwBuyPrice and bound to OnClickBuyItem.
        btn.Data = (uint)0;
        btn.SetValueChangedDelegate(showInfo);

        // name
        SpriteText textName = link.GetSpriteText("name");
        textName.Color = Consts.GetColorByQuality(itemConfig.byQuality);
        LanguageManager.Instance().SetSpriteTextWithStringId(textName, itemConfig.strName);

        textName = link.GetSpriteText("price");
        PackedSprite buyType = link.GetPackedSprite("gem");
        showNumText = link.GetSpriteText("num");
        // 属性点道具时隐藏价格
        if (info.dwItemId == 18004)
        {
            showNumText.gameObject.transform.localScale = Vector3.zero;
            buyType.gameObject.transform.localScale = Vector3.zero;
            textName.gameObject.transform.localScale = Vector3.zero;
        }
        else
        {
            // Scales are set in both branches, so the fetched object shows or hides these widgets
            // whatever scale it had before.
            showNumText.gameObject.transform.localScale = Vector3.one;
            buyType.gameObject.transform.localScale = Vector3.one;
            textName.gameObject.transform.localScale = Vector3.one;
            textName.Text = "" + itemConfig.dwBuyPrice;
            showNumText.Text = "" + ItemAmount;
        }

        // icon
        PackedSprite icon = link.GetPackedSprite("icon");
        icon.PlayAnim(0);
        icon.PauseAnim();
        // strIcon holds a 1-based frame number as text, so "5" selects frame 4; text that is not
        // an integer makes int.Parse throw.
        icon.SetCurFrame(int.Parse(itemConfig.strIcon) - 1);

        // quality
        PackedSprite quality = link.GetPackedSprite("quality");
        quality.PlayAnim(0);
        quality.PauseAnim();
        // Quality is 1-based in the same way, so quality 3 shows frame 2.
        quality.SetCurFrame(itemConfig.byQuality - 1);

        // desc
        textName = link.GetSpriteText("desc");
        // dwValue is the only argument passed to the localized description string.
        object[] objs = { itemConfig.dwValue };
        LanguageManager.Instance().SetSpriteTextWithStringId(textName, itemConfig.strDetail, objs);

        return itemShowObj;
    }

    /// <summary>
    /// 道具
    /// </summary>
    public GameObject CreateHonorShopItemObj()
    {
        // The honor price comes from a separate table keyed by item id and is kept for the honor
        // dialog in OnItemClick.
        honorConfig = ConfigInstance.Instance().GetHonorShopInfoById(itemConfig.dwItemId);
        if (itemShowObj == null)
        {
            itemShowObj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_68Honor_Item);
        }

        SpriteLink link = itemShowObj.GetComponent<SpriteLink>();

        // 购买按钮
        UIButton btn = link.GetButton("btn");
        EZValueChangedDelegate showInfo = new EZValueChangedDelegate(OnItemClick);
        // Data 1 marks an honor-shop row, which routes clicks to the honor-price dialog and
        // OnClickBuyItemByHonor.
        btn.Data = (uint)1;
        btn.SetValueChangedDelegate(showInfo);

        // name
        SpriteText textName = link.GetSpriteText("name");
        textName.Color = Consts.GetColorByQuality(itemConfig.byQuality);
        LanguageManager.Instance().SetSpriteTextWithStringId(textName, itemConfig.strName);

        textName = link.GetSpriteText("price");
        textName.Text = "" + honorConfig.dwPrice;

        // icon
        PackedSprite icon = link.GetPackedSprite("icon");
        icon.PlayAnim(0);
        icon.PauseAnim();
        icon.SetCurFrame(int.Parse(itemConfig.strIcon) - 1);

        // quality
        PackedSprite quality = link.GetPackedSprite("quality");
        quality.PlayAnim(0);
        quality.PauseAnim();
        quality.SetCurFrame(itemConfig.byQuality - 1);

        // 当前拥有数量
        showNumText = link.GetSpriteText("num");
        showNumText.Text = "" + ItemAmount;

        // desc
        textName = link.GetSpriteText("desc");
        object[] objs = { itemConfig.dwValue };
        LanguageManager.Instance().SetSpriteTextWithStringId(textName, itemConfig.strDetail, objs);

        return itemShowObj;
    }

    public void OnItemClick(IUIObject sender)
    {
        // Reads back the value stored by the row builders; 0 takes the regular branch, and any
        // other value takes the honor branch.
        uint btnState = (uint)((IEZDragDrop)sender).Data;

        // Only one dialog may be open across all items, because both dialog objects are static.
        if (boxOpenObj || itemUseObj)
            return;

        // Recorded before the dialog is built, so RefreshShowInfo and OnClickOpenBox act on the
        // item that opened it.
        useDialogItemId = ItemId;
        SpriteLink use;

        // 各种宝箱
        if ((20001 <= ItemId) && (ItemId <= 20500))
        {
            // Regular rows get the UI_59Box dialog with the shop price; honor rows get UI_85Box,
            // priced from honorConfig.
            if (btnState == 0)
            {
                if (boxOpenObj == null)
                {
                    boxOpenObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_59Box)) as GameObject;
                }

                use = boxOpenObj.GetComponent<SpriteLink>();

                SpriteText buyPrice = use.GetSpriteText("boxPrice");
                buyPrice.Text = "" + itemConfig.dwBuyPrice;

                UIButton buyBtn = use.GetButton("buyBtn");

                // A regular purchase is offered only for ids in the regular shop config; for other
                // ids the buy button is hidden by zero scale.
                if (!ConfigInstance.Instance().HaveThisShopItem(ItemId))
                {
                    buyBtn.gameObject.transform.localScale = Vector3.zero;
                }
                else
                {
                    buyBtn.scriptWithMethodToInvoke = this;
                    buyBtn.methodToInvoke = "OnClickBuyItem";
                }
            }
            else // BtnState_Item_Details
            {
                if (boxOpenObj == null)
                {
                    boxOpenObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_85Box)) as GameObject;
                }

                use = boxOpenObj.GetComponent<SpriteLink>();

                SpriteText buyPrice = use.GetSpriteText("boxPrice");
                buyPrice.Text = "" + honorConfig.dwPrice;

                UIButton buyBtn = use.GetButton("buyBtn");
                buyBtn.scriptWithMethodToInvoke = this;
                buyBtn.methodToInvoke = "OnClickBuyItemByHonor";
            }

            SpriteText boxName = use.GetSpriteText("boxName");
            LanguageManager.Instance().SetSpriteTextWithStringId(boxName, itemConfig.strName);

            SpriteText textInfo = use.GetSpriteText("info");
            object[] objs = { itemConfig.dwValue };
            LanguageManager.Instance().SetSpriteTextWithStringId(textInfo, itemConfig.strDetail, objs);

            useDialogNumText = use.GetSpriteText("boxNum");
            Debug.Log("num:" + ItemAmount);
            useDialogNumText.Text = "" + ItemAmount;

            PackedSprite bgIcon = use.GetPackedSprite("boxIcon");
            bgIcon.PlayAnim(0);
            bgIcon.PauseAnim();
            bgIcon.SetCurFrame(int.Parse(itemConfig.strIcon) - 1);

            UIButton exitBtn = use.GetButton("closeBtn");
            exitBtn.scriptWithMethodToInvoke = this;
            exitBtn.methodToInvoke = "ExitUseDialog";

            openBoxBtn = use.GetButton("openBtn");
            // With a count of zero, opening is disabled; otherwise OnClickOpenBox is bound by name
            // on this instance.
            if (ItemAmount == 0)
            {
                openBoxBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            }
            else
            {
                openBoxBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
                openBoxBtn.scriptWithMethodToInvoke = this;
                openBoxBtn.methodToInvoke = "OnClickOpenBox";
            }

            ModuleDialogManager.OnClickCancelDelegate moveMenuOut = new ModuleDialogManager.OnClickCancelDelegate(ExitUseDialog);
            // The close button and the manager's cancel callback both lead to ExitUseDialog.
            ModuleDialogManager.Instance().ShowCustomModuleDialog(boxOpenObj, exitBtn, moveMenuOut);
        }
        else
        {
            if (btnState == 0)
            {
                // Id 18004 skips the dialog completely and hands the click to
                // Hero.OnClickBuyProperty.
                if (ItemId == 18004)
                {
                    // 属性点
                    Hero.Instance().OnClickBuyProperty();
                    return;
                }
                
                if (itemUseObj == null)
                {
                    itemUseObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_03BagItemBuy)) as GameObject;
                }

                use = itemUseObj.GetComponent<SpriteLink>();

                SpriteText price = use.GetSpriteText("price");
                price.Text = "" + itemConfig.dwBuyPrice;

                UIButton buyBtn = use.GetButton("buyBtn");

                if (!ConfigInstance.Instance().HaveThisShopItem(ItemId))
                {
                    buyBtn.gameObject.transform.localScale = Vector3.zero;
                }
                else
                {
                    buyBtn.scriptWithMethodToInvoke = this;
                    buyBtn.methodToInvoke = "OnClickBuyItem";
                }
                
            }
            else // BtnState_Item_Details
            {
                if (itemUseObj == null)
                {
                    itemUseObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_83BagItemBuy)) as GameObject;
                }

                use = itemUseObj.GetComponent<SpriteLink>();

                SpriteText price = use.GetSpriteText("price");
                price.Text = "" + honorConfig.dwPrice;

                UIButton buyBtn = use.GetButton("buyBtn");
                buyBtn.scriptWithMethodToInvoke = this;
                buyBtn.methodToInvoke = "OnClickBuyItemByHonor";
            }

            SpriteText name = use.GetSpriteText("name");
            LanguageManager.Instance().SetSpriteTextWithStringId(name, itemConfig.strName);

            PackedSprite icon = use.GetPackedSprite("icon");
            icon.PlayAnim(0);
            icon.PauseAnim();
            icon.SetCurFrame(int.Parse(itemConfig.strIcon) - 1);

            PackedSprite quality = use.GetPackedSprite("quality");
            quality.PlayAnim(0);
            quality.PauseAnim();
            quality.SetCurFrame(itemConfig.byQuality - 1);

            SpriteText textInfo = use.GetSpriteText("info");
            object[] objs = { itemConfig.dwValue };
            LanguageManager.Instance().SetSpriteTextWithStringId(textInfo, itemConfig.strDetail, objs);

            SpriteText desc = use.GetSpriteText("desc");
            // The desc widget is hidden; the description text goes into info instead.
            desc.gameObject.transform.localScale = Vector3.zero;

            useDialogNum = use.GetSpriteText("num");
            useDialogNum.Text = "" + ItemAmount;

            UIButton exitBtn = use.GetButton("exitBtn");
            exitBtn.scriptWithMethodToInvoke = this;
            exitBtn.methodToInvoke = "ExitUseDialog";

            useDialogUseBtn = use.GetButton("useBtn");
            // The two constant ids and every id from 20501 to 21000 never show the use button;
            // other items enable it only when the count is non-zero.
            if (ItemId == Consts.WANTED_ITEMID || ItemId == Consts.HORN_ITEMID ||
                (20501 <= ItemId && ItemId <= 21000))
            {
                // 悬赏令/喇叭/随机传送卷轴/已经装备过,不显示使用按钮
                useDialogUseBtn.gameObject.transform.localScale = Vector3.zero;
            }
            else if (ItemAmount == 0)
            {
                useDialogUseBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            }
            else
            {
                useDialogUseBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
                useDialogUseBtn.scriptWithMethodToInvoke = this;
                useDialogUseBtn.methodToInvoke = "OnClickUseItem";
            }

            ModuleDialogManager.OnClickCancelDelegate moveMenuOut = new ModuleDialogManager.OnClickCancelDelegate(ExitUseDialog);
            ModuleDialogManager.Instance().ShowCustomModuleDialog(itemUseObj, exitBtn, moveMenuOut);
        }
    }

    /// <summary>
    /// Static fields, so at most one item dialog and one box dialog exist for all Item instances.
    /// </summary>
    private static GameObject itemUseObj;
    private static GameObject boxOpenObj;

    /// <summary>
    /// Count text in the box dialog; RefreshShowInfo writes here for ids 20001 to 20500.
    /// </summary>
    static SpriteText useDialogNumText;     // 改变时相应改变
    /// <summary>
    /// Count text in the item dialog; RefreshShowInfo writes here for every other id.
    /// </summary>
    static SpriteText useDialogNum;         // 改变时相应改变
    /// <summary>
    /// RefreshShowInfo toggles this button and binds OnClickUseItem to it as the count changes.
    /// </summary>
    private static UIButton useDialogUseBtn;       // 当数量为0时使用禁止按钮
    private static UIButton openBoxBtn;   // 开箱子按钮
    /// <summary>
    /// Stays 0 until the first click, then holds the id of the item whose dialog was opened last.
    /// </summary>
    private static uint useDialogItemId = 0;       // 使用的道具id

    public void ExitUseDialog()
    {
        if (itemUseObj)
        {
            ModuleDialogManager.Instance().CloseDialog();

            // 每次使用道具时都重新创建弹出框,否则在使用多个道具后点击第一个会弹出错误的内容,
            // 只使用一次后点击也会没有反应.
            itemUseObj = null;
        }
    }

    /// <summary>
    /// 点击开宝箱
    /// </summary>
    public void OnClickOpenBox()
    {
        // The count checked here belongs to this instance, while the request carries
        // useDialogItemId from the click that opened the box dialog.
        if (ItemAmount <= 0)
            return;

        PacketBuilder pb = new PacketBuilder();
        // C# evaluates arguments left to right, so the request method fills pb before GetPacket
        // reads it; the same order holds in every send below.
        GMNetManager.Instance().SendData(pb.CGOpenTreasureChestReq(useDialogItemId), pb.GetPacket());
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    public void OnClickUseItem()
    {
        Utility.DebugStr("Use Item: " + info.dwItemId);
        if (ItemAmount <= 0)
            return;

        // Ids 17501 to 18000 ask for confirmation when Hero reports ExpRate of at least 1 and a
        // positive ExpEndTimeStamp; OK then sends the same request through OnClickExpOK.
        if ((17501 <= ItemId && ItemId <= 18000))
        {
            if (Hero.Instance().ExpRate >= 1 && Hero.Instance().ExpEndTimeStamp > 0)
            {
                SecondModuleDialogManager.OnClickOKDelegate ok = new SecondModuleDialogManager.OnClickOKDelegate(OnClickExpOK);
                SecondModuleDialogManager.Instance().ShowModuleDialog("static.expTip", "static.expTipInfo", ENModuleDialogType.ModuleDlg_Both, ok, null, null);
            }
            else
            {
                PacketBuilder pb = new PacketBuilder();
                GMNetManager.Instance().SendData(pb.CGItemUseReq(info.dwItemId), pb.GetPacket());
            }
        }
        else
        {
            PacketBuilder pb = new PacketBuilder();
            GMNetManager.Instance().SendData(pb.CGItemUseReq(info.dwItemId), pb.GetPacket());
        }
    }

    /// <summary>
    /// 继续使用经验钱币
    /// </summary>
    public void OnClickExpOK()
    {
        // Reached from the confirmation dialog; the count was already checked in OnClickUseItem
        // before the prompt was shown.
        PacketBuilder pb = new PacketBuilder();
        GMNetManager.Instance().SendData(pb.CGItemUseReq(info.dwItemId), pb.GetPacket());
    }

    /// <summary>
    /// 购买特殊道具
    /// </summary>
    public void OnClickBuyItemByHonor()
    {
        Utility.DebugStr("Buy Item: " + info.dwItemId);

        PacketBuilder pb = new PacketBuilder();
        // The honor purchase request carries only the id, with no quantity.
        GMNetManager.Instance().SendData(pb.CGGloryBuyReq(info.dwItemId), pb.GetPacket());
    }

    public void OnClickBuyItem()
    {
        Utility.DebugStr("Buy Item: " + info.dwItemId);

        PacketBuilder pb = new PacketBuilder();
        // The regular purchase request always asks for a quantity of 1.
        GMNetManager.Instance().SendData(pb.CGBuyItemReq(info.dwItemId, 1), pb.GetPacket());
    }

    /// <summary>
    /// 刷新界面上显示的物品数量
    /// </summary>
    public void RefreshShowInfo()
    {
        // 右边显示当前数量
        if (showNumText)
        {
            // Uses this instance's info, so callers refresh info with SetInfoWithHeroData before
            // calling this.
            showNumText.Text = "" + ItemAmount;
        }

        // The dialog shows useDialogItemId; another row's refresh leaves it alone.
        if (ItemId != useDialogItemId)
            return;

        // 弹出框中的数量
        if (info.dwItemId >= 20001 && info.dwItemId <= 20500)
        {
            // Box ids update the box dialog's count text, and every other id updates the item
            // dialog's.
            if (useDialogNumText)
            {
                useDialogNumText.Text = "" + ItemAmount;
            }
        }
        else if(useDialogNum)
        {
            useDialogNum.Text = "" + ItemAmount;
        }

        // 判断使用按钮是否禁用
        if (useDialogUseBtn)
        {
            // Button state reads the count from Hero directly rather than from info.
            uint count = Hero.Instance().GetItemAmountByID(useDialogItemId);
            if (count == 0)
            {
                useDialogUseBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            }
            else
            {
                useDialogUseBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
                useDialogUseBtn.scriptWithMethodToInvoke = this;
                useDialogUseBtn.methodToInvoke = "OnClickUseItem";
            }
        }

        if (openBoxBtn)
        {
            uint count = Hero.Instance().GetItemAmountByID(useDialogItemId);
            if (count == 0)
            {
                openBoxBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            }
            else
            {
                // Rebinds OnClickOpenBox to this instance, which is the one whose ItemId matched
                // useDialogItemId.
                openBoxBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
                openBoxBtn.scriptWithMethodToInvoke = this;
                openBoxBtn.methodToInvoke = "OnClickOpenBox";
            }
        }
    }
}
