/*
 * Builds one pooled equipment row and the single buy/sell dialog that all rows share, then keeps
 * their counts current. First CreateNewEquip makes the component, and SetInfo loads the template.
 * Then CreateEquipObj or CreateHonorShopEquipObj fills the row through FillRow, which sets the row
 * button's Data to 0 or 1. A click reads that Data to choose the dialog variant and which buttons
 * to wire. The static dialog fields and buyDialogNowEquipId are shared by every row, so at most
 * one dialog is open, and the buy and sell handlers act on the equipment it shows.
 */
using System.Collections;
using UnityEngine;
using QuadeNo;

/// <summary>
/// One equipment row in the bag, the city shop or the honour shop, with its buy/sell dialog. Same
/// pattern as Item: CreateNewEquip, SetInfo, then CreateEquipObj or CreateHonorShopEquipObj.
/// </summary>
public class Equip : MonoBehaviour
{
    /// <summary>
    /// Filled by SetInfo; FillRow and OnEquipClick read it with no null check, so SetInfo must run
    /// before either of them.
    /// </summary>
    private SEquipTemplate equipConfig;
    /// <summary>
    /// Set only by CreateHonorShopEquipObj; OnEquipClick reads it only for Data 1 rows, which only
    /// that method creates.
    /// </summary>
    private SHonorShopInfo honorConfig;
    /// <summary>
    /// Fetched from the pool once and then reused, so building the row again refills the same
    /// object.
    /// </summary>
    private GameObject equipShowObj;
    private SpriteText showNumText;
    /// <summary>
    /// Left null for a row whose unlock level is above the hero's, so RefreshShowInfo leaves that
    /// cell blank.
    /// </summary>
    private SpriteText showInUseText;

    public EquipInfo info = new EquipInfo();

    /// <summary>
    /// Template id of the equipment whose dialog is open; the dialog is shared by every row.
    /// </summary>
    public static uint buyDialogNowEquipId = 0;
    /// <summary>
    /// While this is set, OnEquipClick on any row returns at once; ExitEquipDialog clears it.
    /// </summary>
    private static GameObject equipDialogObj;
    private static SpriteText dialogNumText;
    private static SpriteText dialogInUseText;
    private static SpriteText dialogLackText;
    /// <summary>
    /// Null for honour-shop dialogs, so RefreshShowInfo does not touch the hidden button.
    /// </summary>
    private static UIButton dialogSellBtn;

    public uint EquipId
    {
        get { return info.dwTemplateId; }
    }

    public uint EquipAmount
    {
        // Bound plus unbound copies; for example, 2 bound and 3 unbound give 5.
        get { return info.dwBindedAmount + info.dwUnbindedAmount; }
    }

    public SEquipTemplate EquipConfig
    {
        get { return equipConfig; }
    }

    public GameObject ShowObj
    {
        get { return equipShowObj; }
    }

    public static Equip CreateNewEquip()
    {
        GameObject obj = new GameObject("Equip");
        return obj.AddComponent<Equip>();
    }

    /// <summary>
    /// The info object is kept as given; a missing template is only logged.
    /// </summary>
    public void SetInfo(EquipInfo equipInfo)
    {
        info = equipInfo;
        equipConfig = ConfigInstance.Instance().GetEquipTemplate(EquipId);
        if (equipConfig == null)
        {
            Debug.LogError("Config not got: " + EquipId);
        }
    }

    /// <summary>
    /// 使用hero中的信息来更新自己身上的信息
    /// </summary>
    public void SetInfoWithHeroData()
    {
        // Builds a fresh info with the same template id from the Hero counts, so equipConfig still
        // matches; the row text changes only when RefreshShowInfo runs.
        EquipInfo info = new EquipInfo();
        info.dwTemplateId = EquipId;
        info.dwBindedAmount = Hero.Instance().GetEquipBindedAmountByID(EquipId);
        info.dwUnbindedAmount = Hero.Instance().GetEquipUnbindedAmountByID(EquipId);
        info.dwInuse = Hero.Instance().GetEquipInUseByID(EquipId);
        this.info = info;
    }

    /// <summary>
    /// 装备 (bag and city shop row)
    /// </summary>
    public GameObject CreateEquipObj()
    {
        if (equipShowObj == null)
        {
            equipShowObj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_03Equip);
        }
        SpriteLink link = FillRow((uint)0);

        SpriteText text = link.GetSpriteText("price");
        text.Text = "" + equipConfig.dwBuyPrice;

        // Above the hero's level the row says so instead of the count in use.
        SpriteText infoText = link.GetSpriteText("info");
        showInUseText = link.GetSpriteText("inuse");
        // For example, at hero level 9 and unlock level 10 the info cell reads the low-level
        // string in red and the in-use cell is emptied.
        if (Hero.Instance().m_Info.wLevel < equipConfig.wUnlockLevel)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(infoText, "static.levelIsLow");
            ColorManager.Instance().SetTextColor(infoText, Consts.CONDITION_RED);
            showInUseText.Text = "";
            // Dropping the reference keeps RefreshShowInfo from writing a count into a locked row.
            showInUseText = null;
        }
        else
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(infoText, "static.equiped");
            // The colour is reset because a pooled row may still be red from an earlier locked
            // use.
            ColorManager.Instance().ResetTextColor(infoText);
            showInUseText.Text = "" + info.dwInuse;
        }
        return equipShowObj;
    }

    /// <summary>
    /// 荣誉商店的装备
    /// </summary>
    public GameObject CreateHonorShopEquipObj()
    {
        // Looked up by the template id; its price replaces the gold price on this row and in the
        // dialog.
        honorConfig = ConfigInstance.Instance().GetHonorShopInfoById(EquipId);
        if (equipShowObj == null)
        {
            equipShowObj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_67Honor_Equip);
        }
        SpriteLink link = FillRow((uint)1);

        SpriteText text = link.GetSpriteText("price");
        text.Text = "" + honorConfig.dwPrice;
        return equipShowObj;
    }

    /// <summary>
    /// The parts both rows share. Data 0 marks a bag/shop row, 1 an honour shop row.
    /// </summary>
    private SpriteLink FillRow(uint btnState)
    {
        SpriteLink link = equipShowObj.GetComponent<SpriteLink>();

        UIButton btn = link.GetButton("btn");
        btn.Data = btnState;
        btn.SetValueChangedDelegate(new EZValueChangedDelegate(OnEquipClick));

        SpriteText text = link.GetSpriteText("name");
        text.Color = Consts.GetColorByQuality(equipConfig.byQuality);
        LanguageManager.Instance().SetSpriteTextWithStringId(text, equipConfig.strName);

        // strIcon holds a number and frames count from zero, so icon "5" shows frame 4 and quality
        // 1 shows frame 0.
        SetFrame(link.GetPackedSprite("icon"), int.Parse(equipConfig.strIcon) - 1);
        SetFrame(link.GetPackedSprite("quality"), equipConfig.byQuality - 1);

        text = link.GetSpriteText("attack");
        text.Text = "" + equipConfig.dwAP;
        text = link.GetSpriteText("defence");
        text.Text = "" + equipConfig.dwDP;

        // Kept so that RefreshShowInfo can redraw the owned count without rebuilding the row.
        showNumText = link.GetSpriteText("num");
        showNumText.Text = "" + EquipAmount;
        return link;
    }

    /// <summary>
    /// Equipment is sold by the store of the current scene (equip.txt, 地图商店), not by the item shop.
    /// </summary>
    private static bool SoldHere(uint id)
    {
        // The current scene id is used as the store id; a missing arms or armour list counts as
        // not sold.
        int store = SceneLoader.Instance().NowSceneId;
        ArrayList arms = ConfigInstance.Instance().GetStoreArmsById(store);
        ArrayList armors = ConfigInstance.Instance().GetStoreArmorsById(store);
        return (arms != null && arms.Contains(id)) || (armors != null && armors.Contains(id));
    }

    private static void SetFrame(PackedSprite sprite, int frame)
    {
        // Starting and then pausing the animation freezes the sprite, so SetCurFrame shows a fixed
        // frame.
        sprite.PlayAnim(0);
        sprite.PauseAnim();
        sprite.SetCurFrame(frame);
    }

    /// <summary>
    /// Opens the equipment dialog: firstSellBtn buys (with gold, or with honour from the honour
    /// shop), secondSellBtn sells one, thirdSellBtn opens production.
    /// </summary>
    public void OnEquipClick(IUIObject sender)
    {
        // An open dialog blocks every row, not only the row that opened it.
        if (equipDialogObj)
        {
            return;
        }
        // FillRow stored the Data as a boxed uint, which this unboxes.
        uint btnState = (uint)((IEZDragDrop)sender).Data;
        // Set before the dialog is built so that the buy and sell handlers and the final
        // RefreshShowInfo use this equipment.
        buyDialogNowEquipId = EquipId;

        string dialog = btnState == 0 ? Consts.UI_04BagEquipBuy : Consts.UI_84BagEquipBuy;
        equipDialogObj = Instantiate(Resources.Load(Consts.UIPrefabPath + dialog)) as GameObject;
        SpriteLink sl = equipDialogObj.GetComponent<SpriteLink>();

        SpriteText text = sl.GetSpriteText("name");
        text.Color = Consts.GetColorByQuality(equipConfig.byQuality);
        LanguageManager.Instance().SetSpriteTextWithStringId(text, equipConfig.strName);
        SetFrame(sl.GetPackedSprite("icon"), int.Parse(equipConfig.strIcon) - 1);
        SetFrame(sl.GetPackedSprite("quality"), equipConfig.byQuality - 1);

        text = sl.GetSpriteText("unlockLevel");
        text.Text = "" + equipConfig.wUnlockLevel;
        text = sl.GetSpriteText("attack");
        text.Text = "" + equipConfig.dwAP;
        text = sl.GetSpriteText("defence");
        text.Text = "" + equipConfig.dwDP;
        text = sl.GetSpriteText("buyPrice");
        // Data 0 shows the gold price and Data 1 the honour price; the sell price is always the
        // gold one.
        text.Text = "" + (btnState == 0 ? equipConfig.dwBuyPrice : honorConfig.dwPrice);
        text = sl.GetSpriteText("sellPrice");
        text.Text = "" + equipConfig.dwSellPrice;

        dialogNumText = sl.GetSpriteText("num");
        dialogInUseText = sl.GetSpriteText("inuse");
        dialogLackText = sl.GetSpriteText("lackForce");

        UIButton buyBtn = sl.GetButton("firstSellBtn");
        dialogSellBtn = sl.GetButton("secondSellBtn");
        UIButton forgeBtn = sl.GetButton("thirdSellBtn");
        // A bag or shop row hides the buy button when the current scene's store does not sell the
        // item; honour rows always get it.
        if (btnState == 0 && !SoldHere(EquipId))
        {
            buyBtn.gameObject.SetActiveRecursively(false);
        }
        else
        {
            buyBtn.scriptWithMethodToInvoke = this;
            // The button calls the method by name through reflection, so renaming these handlers
            // breaks the button.
            buyBtn.methodToInvoke = btnState == 0 ? "OnClickBuyEquip" : "OnClickBuyEquipByHonor";
        }
        if (btnState == 0)
        {
            dialogSellBtn.scriptWithMethodToInvoke = this;
            dialogSellBtn.methodToInvoke = "OnClickSellEquip";
            forgeBtn.SetValueChangedDelegate(new EZValueChangedDelegate(OnClickForgeEquip));
        }
        else
        {
            dialogSellBtn.gameObject.SetActiveRecursively(false);
            // Cleared so that the cooldown and amount logic in RefreshShowInfo skips the hidden
            // button.
            dialogSellBtn = null;
            forgeBtn.gameObject.SetActiveRecursively(false);
        }

        UIButton exitBtn = sl.GetButton("exitBtn");
        exitBtn.scriptWithMethodToInvoke = this;
        exitBtn.methodToInvoke = "ExitEquipDialog";
        // The module dialog's cancel path also goes through ExitEquipDialog, so the static fields
        // are cleared either way.
        ModuleDialogManager.Instance().ShowCustomModuleDialog(equipDialogObj, exitBtn,
            new ModuleDialogManager.OnClickCancelDelegate(ExitEquipDialog));
        // buyDialogNowEquipId now equals EquipId, so this fills the owned, in-use and lack cells
        // of the new dialog.
        RefreshShowInfo();
    }

    /// <summary>
    /// A new dialog is built on every click, so the references are dropped when it closes.
    /// </summary>
    public void ExitEquipDialog()
    {
        if (equipDialogObj)
        {
            // CloseDialog is called only while a dialog is recorded; the fields are cleared in
            // both cases so the next click can open a new dialog.
            ModuleDialogManager.Instance().CloseDialog();
        }
        equipDialogObj = null;
        dialogSellBtn = null;
    }

    public void OnClickBuyEquip()
    {
        PacketBuilder pb = new PacketBuilder();
        // Asks for one copy; nothing local changes until a later refresh.
        GMNetManager.Instance().SendData(pb.CGBuyItemReq(buyDialogNowEquipId, 1), pb.GetPacket());
    }

    public void OnClickBuyEquipByHonor()
    {
        PacketBuilder pb = new PacketBuilder();
        GMNetManager.Instance().SendData(pb.CGGloryBuyReq(buyDialogNowEquipId), pb.GetPacket());
    }

    public void OnClickSellEquip()
    {
        // With none owned, no sell request is sent.
        if (Hero.Instance().GetEquipAmountByID(buyDialogNowEquipId) == 0)
        {
            return;
        }
        PacketBuilder pb = new PacketBuilder();
        GMNetManager.Instance().SendData(pb.CGSellItemReq(buyDialogNowEquipId, 1), pb.GetPacket());
    }

    public void OnClickForgeEquip(IUIObject sender)
    {
        // The dialog is closed first, so the production panel opens with no equipment dialog
        // behind it.
        ExitEquipDialog();
        MoveManager.Instance().PushShowObj(sender as UIButton,
            Resources.Load(Consts.UIPrefabPath + Consts.UI_53Production) as GameObject);
    }

    /// <summary>
    /// Redraws the row counts, and the dialog when it shows this equipment.
    /// </summary>
    public void RefreshShowInfo()
    {
        // Unity's object test skips a row that was never built or a cell that was dropped.
        if (showNumText)
        {
            showNumText.Text = "" + EquipAmount;
        }
        if (showInUseText)
        {
            showInUseText.Text = "" + info.dwInuse;
        }
        // Every row can be refreshed safely, because only the row whose equipment the open dialog
        // shows redraws it.
        if (!equipDialogObj || buyDialogNowEquipId != EquipId)
        {
            return;
        }

        // The dialog reads the Hero's counts directly, so it can differ from the row until
        // SetInfoWithHeroData runs.
        uint amount = Hero.Instance().GetEquipAmountByID(EquipId);
        uint inUse = Hero.Instance().GetEquipInUseByID(EquipId);
        dialogNumText.Text = "" + amount;
        dialogInUseText.Text = "" + inUse;
        // Same rule as QuestTask: level too low, or more owned than force can carry.
        if (equipConfig.wUnlockLevel > Hero.Instance().m_Info.wLevel)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(dialogLackText, "static.lackLevel");
        }
        else if (amount > inUse)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(dialogLackText, "static.lackForce");
        }
        else
        {
            dialogLackText.Text = string.Empty;
        }
        if (dialogSellBtn)
        {
            // Selling is enabled only while at least one copy is owned.
            dialogSellBtn.controlIsEnabled = amount > 0;
        }
    }
}
