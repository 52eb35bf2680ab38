/*
 * Shows one gift notice. SetInfo stores the NTF_Gift payload and the send time. CreateShowObj
 * builds the row and shows the gift's icon as equipment or as an item, depending on Consts.IsEquip
 * and IsItem, and then requests the giver's base info. OnPlayerBaseInfoRecv fills in the giver's
 * name, level, avatar and guild, and writes the gift text from the giver's name, the count and the
 * item name. The gift button carries the item id; clicking it opens a detail dialog built from the
 * template, with buy, use and sell controls switched off. Each dialog object is kept in a field,
 * so a message has at most one live dialog of each kind.
 */
using UnityEngine;
using QuadeNo;

public class MessageGift : IMessage 
{
    private SpriteLink spriteLink;
    private SpriteText guildName;
    /// <summary>
    /// Holds the item detail dialog; while it still exists, further clicks on the gift button are
    /// ignored.
    /// </summary>
    private GameObject itemGiftObj;
    /// <summary>
    /// Holds the equipment detail dialog with the same single-instance guard as itemGiftObj.
    /// </summary>
    private GameObject equipGiftObj;
    /// <summary>
    /// Starts as an empty NTF_Gift so its fields can be read before SetInfo replaces it.
    /// </summary>
    NTF_Gift info = new NTF_Gift();

    public MessageGift()
    {
        
    }
    
    public override ENMessageType GetMsgType()
    {
        return ENMessageType.Message_Gift;
    }
    
    public override void SetInfo(uint sendTime, System.Object obj)
    {
        // The cast throws InvalidCastException if obj is not an NTF_Gift; the uint send time is
        // narrowed to int for the shared messageTime.
        info = (NTF_Gift)obj;
		messageTime = (int)sendTime;
    }
    
    public override GameObject CreateShowObj(string prefab)
    {
        // Create object;
        base.CreateShowObj(prefab);

        spriteLink = ShowObj.GetComponent<SpriteLink>();

        SpriteText tempText = spriteLink.GetSpriteText("time");
        tempText.Text = string.Empty + Utility.UTCToTimeString(messageTime, Consts.DATE_SECOND);

        PackedSprite giftItemIcon = spriteLink.GetPackedSprite("giftItem");
        PackedSprite giftRank = spriteLink.GetPackedSprite("giftRank");
        PackedSprite giftEquipIcon = spriteLink.GetPackedSprite("giftEquip");
        UIButton giftBtn = spriteLink.GetButton("giftBtn");

        // Equipment is checked first. An id that neither IsEquip nor IsItem accepts gets no icon
        // or click handler, but it still triggers the giver lookup.
        if (Consts.IsEquip(info.dwItemId))
        {
            if (ConfigInstance.Instance().GetEquipTemplate(info.dwItemId) == null)
            {
                // A missing template returns null after base.CreateShowObj has already built
                // ShowObj, and no giver lookup is requested.
                return null;
            }
            string frame = ConfigInstance.Instance().GetEquipTemplate(info.dwItemId).strIcon;
            byte iconRank = ConfigInstance.Instance().GetEquipTemplate(info.dwItemId).byQuality;
            // The unused icon is hidden by scaling it to zero rather than by deactivating it.
            giftItemIcon.gameObject.transform.localScale = Vector3.zero;
            giftEquipIcon.gameObject.transform.localScale = Vector3.one;
            giftEquipIcon.PlayAnim(0);
            giftEquipIcon.PauseAnim();
            // strIcon is parsed as a number and lowered by one to give the frame, so "12" shows
            // frame 11; a non-numeric string makes int.Parse throw FormatException.
            giftEquipIcon.SetCurFrame(int.Parse(frame)-1);
            giftRank.gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 1.0f);
            giftRank.PlayAnim(0);
            giftRank.PauseAnim();
            // A byQuality of 3 selects frame 2 of the rank sprite.
            giftRank.SetCurFrame(iconRank - 1);
            EZValueChangedDelegate giftBtnValueChanged = new EZValueChangedDelegate(OnClickEquipGift);
            // The item id travels in the button's Data for OnClickEquipGift to read back.
            giftBtn.Data = info.dwItemId;
            giftBtn.SetValueChangedDelegate(giftBtnValueChanged);
        }
        else if (Consts.IsItem(info.dwItemId))
        {
            if (ConfigInstance.Instance().GetItemTemplate(info.dwItemId) == null)
            {
                return null;
            }
            string frame = ConfigInstance.Instance().GetItemTemplate(info.dwItemId).strIcon;
            giftEquipIcon.gameObject.transform.localScale = Vector3.zero;
            // The rank sprite is shown at the same 0.6 scale as in the equipment branch.
            giftRank.gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 1.0f);
            giftItemIcon.gameObject.transform.localScale = Vector3.one;
            giftItemIcon.PlayAnim(0);
            giftItemIcon.PauseAnim();
            giftItemIcon.SetCurFrame(int.Parse(frame)-1);
            EZValueChangedDelegate giftBtnValueChanged = new EZValueChangedDelegate(OnClickItemGift);
            // The item id travels in the button's Data for OnClickItemGift to read back.
            giftBtn.Data = info.dwItemId;
            giftBtn.SetValueChangedDelegate(giftBtnValueChanged);
        }

        PlayerBaseInfoRecvDelegate basInfoRecv = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
        // The giver's details are filled in later by OnPlayerBaseInfoRecv.
        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(info.dwGiverId, basInfoRecv);

        return ShowObj;
    }

    private void OnPlayerBaseInfoRecv(SPlayerBaseInfo playerInfo, object obj)
    {
        // Returns without changes when CreateShowObj stored no SpriteLink.
        if (null == spriteLink)
        {
            return;
        }

        guildName = spriteLink.GetSpriteText("guildName");

        // Both 0 and INVALID_GUILDID count as no guild; otherwise OnGuildBaseInfoRecv fills the
        // guild name later.
        if (playerInfo.stInfo.dwGuildId != 0 && playerInfo.stInfo.dwGuildId != Consts.INVALID_GUILDID)
        {
            GuildBaseInfoRecvDelegate guildInfoRecv = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(playerInfo.stInfo.dwGuildId, playerInfo.stInfo.dwRoleId, guildInfoRecv);
        }
        else
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(guildName, "static.noGuild");
        }

        SpriteText tempText = spriteLink.GetSpriteText("name");
        LanguageManager.Instance().SetSpriteText(tempText, Utility.BytesToString(playerInfo.stInfo.szName));

        tempText = spriteLink.GetSpriteText("level");
        tempText.Text = string.Empty + playerInfo.stInfo.wLevel;

        PackedSprite headIcon = spriteLink.GetPackedSprite("headIcon");
        // The avatar object is switched on for the setup and then restored, so a hidden avatar
        // stays hidden.
        bool oldState = headIcon.gameObject.active;
        if (!oldState)
        {
            headIcon.gameObject.SetActiveRecursively(true);
        }
        headIcon.PlayAnim(0);
        headIcon.PauseAnim();
        headIcon.SetCurFrame(Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));

        MaterialLoadedDelegate matLoaded = new MaterialLoadedDelegate(OnHeadIconLoaded);
        ImageManager.Instance().GetMaterial(Utility.BytesToString(playerInfo.stInfo.szImage), matLoaded, headIcon);

        if (!oldState)
        {
            headIcon.gameObject.SetActiveRecursively(false);
        }

        UIButton iconBtn = spriteLink.GetButton("iconBtn");
        EZValueChangedDelegate iconBtnValueChanged = new EZValueChangedDelegate(OnClickView);
        // The giver's role id travels in Data for OnClickView.
        iconBtn.Data = playerInfo.stInfo.dwRoleId;
        iconBtn.SetValueChangedDelegate(iconBtnValueChanged);

        tempText = spriteLink.GetSpriteText("info");
        string name = Utility.BytesToString(playerInfo.stInfo.szName);
        string itemName = string.Empty;

        // CreateShowObj only requests this callback after it has found the matching template, so
        // these lookups repeat ones already checked for null; for an id of neither kind, itemName
        // stays empty.
        if (Consts.IsEquip(info.dwItemId))
        {
            itemName = LanguageManager.Instance().GetTextById(ConfigInstance.Instance().GetEquipTemplate(info.dwItemId).strName);
        }
        else if (Consts.IsItem(info.dwItemId))
        {
            itemName = LanguageManager.Instance().GetTextById(ConfigInstance.Instance().GetItemTemplate(info.dwItemId).strName);
        }

        // The gift text takes the giver's name, the count and the item name in that order; five of
        // one item gives the parameters {name, 5, itemName}.
        object[] parms = new object[] { name, info.dwCount, itemName };
        LanguageManager.Instance().SetSpriteTextWithStringId(tempText, "static.giftInfo", parms);
    }

    private void OnGuildBaseInfoRecv(SGuildDisplayInfo guildInfo, object obj)
    {
        // guildName is assigned in OnPlayerBaseInfoRecv before the guild lookup is requested.
        if (guildName == null)
        {
            return;
        }

        LanguageManager.Instance().SetSpriteText(guildName, Utility.BytesToString(guildInfo.szName));
    }

    private void OnHeadIconLoaded(Material material, object obj)
    {
        if (obj == null)
        {
            return;
        }

        // obj is the headIcon sprite passed to GetMaterial; anything that is not a PackedSprite is
        // ignored.
        var tempHeadIcon = obj as PackedSprite;

        if (null != tempHeadIcon)
        {
            tempHeadIcon.SetMaterial(material);
            // The UV rectangle from 0 to 1 maps the whole loaded texture onto the sprite.
            tempHeadIcon.SetUVs(new Rect(0.0f, 0.0f, 1f, 1f));
        }
    }

    public void OnClickItemGift(IUIObject sender)
    {
        // A UnityEngine.Object tests true only while it exists and has not been destroyed, so
        // clicks are ignored while the dialog is alive; once its object is destroyed, a new one is
        // built.
        if (itemGiftObj)
        {
            return;
        }

        if (itemGiftObj == null)
        {
            // Loads the item detail prefab from Resources by path and instantiates it.
            itemGiftObj = Object.Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_03BagItemBuy)) as GameObject;
        }
        
        // Data holds the item id set on the gift button in CreateShowObj.
        uint roleId = (uint)((IEZDragDrop)sender).Data;
        QuadeNo.SItemTemplate itemTemp = ConfigInstance.Instance().GetItemTemplate(roleId);

        SpriteLink link = itemGiftObj.GetComponent<SpriteLink>();

        SpriteText name = link.GetSpriteText("name");
        // The template's strName is a string id that LanguageManager resolves.
        LanguageManager.Instance().SetSpriteTextWithStringId(name, itemTemp.strName);

        PackedSprite icon = link.GetPackedSprite("icon");
        icon.PlayAnim(0);
        icon.PauseAnim();
        // Same frame rule as the row icon: the parsed strIcon minus one.
        icon.SetCurFrame(int.Parse(itemTemp.strIcon) - 1);

        PackedSprite quality = link.GetPackedSprite("quality");
        quality.PlayAnim(0);
        quality.PauseAnim();
        quality.SetCurFrame(itemTemp.byQuality - 1);

        name = link.GetSpriteText("info");
        object[] parms = new object[] { itemTemp.dwValue };
        // strDetail is a string id whose text is formatted with the item's dwValue.
        LanguageManager.Instance().SetSpriteTextWithStringId(name, itemTemp.strDetail, parms);
        
        name = link.GetSpriteText("desc");
        // desc is hidden by scaling it to zero, while num is deactivated.
        name.gameObject.transform.localScale = Vector3.zero;

        name = link.GetSpriteText("num");
        name.gameObject.SetActiveRecursively(false);

        name = link.GetSpriteText("price");
        name.Text = string.Empty + itemTemp.dwBuyPrice;
        
        UIButton exitBtn = link.GetButton("exitBtn");
        UIButton useBtn = link.GetButton("useBtn");
        // Use and buy are deactivated, which leaves exit as the button handed to the dialog
        // manager.
        useBtn.gameObject.SetActiveRecursively(false);
        UIButton buyBtn = link.GetButton("buyBtn");
        buyBtn.gameObject.SetActiveRecursively(false);

        ModuleDialogManager.Instance().ShowCustomModuleDialog(itemGiftObj, exitBtn, null);
    }

    public void OnClickEquipGift(IUIObject sender)
    {
        // Ignores the click while an earlier equipment dialog still exists.
        if (equipGiftObj)
        {
            return;
        }

        uint roleId = (uint)((IEZDragDrop)sender).Data;
        // Data holds the item id set on the gift button in CreateShowObj.
        QuadeNo.SEquipTemplate equipTemp = ConfigInstance.Instance().GetEquipTemplate(roleId);

        // The equipment dialog is instantiated right after the guard, from the equipment prefab
        // path.
        equipGiftObj = Object.Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_04BagEquipBuy)) as GameObject;
        SpriteLink link = equipGiftObj.GetComponent<SpriteLink>();

        SpriteText name = link.GetSpriteText("name");
        // The name colour follows the equipment quality.
        name.Color = Consts.GetColorByQuality(equipTemp.byQuality);
        LanguageManager.Instance().SetSpriteTextWithStringId(name, equipTemp.strName);

        PackedSprite icon = link.GetPackedSprite("icon");
        icon.PlayAnim(0);
        icon.PauseAnim();
        icon.SetCurFrame(int.Parse(equipTemp.strIcon) - 1);

        PackedSprite quality = link.GetPackedSprite("quality");
        quality.PlayAnim(0);
        quality.PauseAnim();
        quality.SetCurFrame(equipTemp.byQuality - 1);

        name = link.GetSpriteText("num");
        name.gameObject.SetActiveRecursively(false);

        name = link.GetSpriteText("unlockLevel");
        // Unlock level, attack, defence and sell price are shown straight from the template.
        name.Text = string.Empty + equipTemp.wUnlockLevel;

        name = link.GetSpriteText("attack");
        name.Text = string.Empty + equipTemp.dwAP;

        name = link.GetSpriteText("defence");
        name.Text = string.Empty + equipTemp.dwDP;

        // Buy price, buy sprite, lackForce text and all three sell buttons are deactivated, so the
        // dialog only shows information.
        name = link.GetSpriteText("buyPrice");
        name.gameObject.SetActiveRecursively(false);

        PackedSprite buy = link.GetPackedSprite("buy");
        buy.gameObject.SetActiveRecursively(false);

        name = link.GetSpriteText("sellPrice");
        name.Text = string.Empty + equipTemp.dwSellPrice;

        name = link.GetSpriteText("inuse");
        // Shows what Hero.GetEquipInUseByID returns for this template's item id.
        name.Text = string.Empty + Hero.Instance().GetEquipInUseByID(equipTemp.dwItemId);

        name = link.GetSpriteText("lackForce");
        name.gameObject.SetActiveRecursively(false);

        UIButton exitBtn = link.GetButton("exitBtn");
        UIButton firstSellBtn = link.GetButton("firstSellBtn");
        UIButton secondSellBtn = link.GetButton("secondSellBtn");
        UIButton thirdSellBtn = link.GetButton("thirdSellBtn");

        thirdSellBtn.gameObject.SetActiveRecursively(false);
        secondSellBtn.gameObject.SetActiveRecursively(false);
        firstSellBtn.gameObject.SetActiveRecursively(false);

        // The exit button is handed to the dialog manager along with the dialog object.
        ModuleDialogManager.Instance().ShowCustomModuleDialog(equipGiftObj, exitBtn, null);
    }

    public void OnClickView(IUIObject sender)
    {
        UIButton btn = (sender as UIButton);
        uint roleId = (uint)btn.Data;

        Utility.DebugStr("On thumbnail click, roleId: " + roleId);
        // Clicking one's own thumbnail does nothing.
        if (roleId == Hero.Instance().m_Info.dwRoleId)
        {
            return;
        }

        GameObject box = MoveManager.Instance().PushShowObj(btn, OtherPlayerMgr.Instance().roleComparePrefab);

        // If no panel is returned, the error is logged and no query is sent.
        if (box != null)
        {
            OtherPlayerMgr.Instance().AddOtherPanel(roleId, box);
        }
        else
        {
            Debug.LogError("What happened?");
            return;
        }

        PacketBuilder packetBuilder = new PacketBuilder();
        // Requests the player's info for the panel just registered under roleId.
        GMNetManager.Instance().SendData(packetBuilder.CGQueryPlayerInfoReq(roleId, 1), packetBuilder.GetPacket());
    }
}
