/*
 * Builds the display rows for four kinds of inbox message, each an IMessage subclass: a
 * recommender award, being set as recommender, a system notice and a wanted notice. The caller
 * stores the notification and send time with SetInfo, then calls CreateShowObj. CreateShowObj
 * instantiates the prefab through the base class, fills the timestamp and static parts, and starts
 * asynchronous player-info lookups. Their callbacks fill name, level, guild, avatar and the
 * localized summary line, and can chain further lookups for a guild name, an avatar material or a
 * second player. Click handlers read a target id from the button's Data and open a detail dialog,
 * open another player's panel, or send a fight request.
 */
using System.Text;
using QuadeNo;
using UnityEngine;

/// <summary>
/// Gift-type message for a recommender reward: shows the reward's icon and the recommender's
/// profile, and lets the player open a view-only detail dialog for the reward.
/// </summary>
public class MessageRecommenderAward : IMessage
{
	
	#region custom_define_var
	
	/// <summary>
	/// Cached from ShowObj in CreateShowObj; the player-info callback returns early while it is
	/// null, so it also marks whether the row was built.
	/// </summary>
	private SpriteLink	spriteLink;
	/// <summary>
	/// Assigned before the guild lookup is sent so OnGuildBaseInfoRecv has a label to write into;
	/// that callback does nothing while it is null.
	/// </summary>
	private SpriteText	guildName;
	/// <summary>
	/// The item detail dialog that is currently open; while it is alive, further clicks on the gift
	/// icon are ignored.
	/// </summary>
	private GameObject	itemGiftObj;
	/// <summary>
	/// Same role as itemGiftObj for the equipment detail dialog.
	/// </summary>
	private GameObject	equipGiftObj;
	
	#endregion
	
	/// <summary>
	/// Default instance until SetInfo stores the real notification; CreateShowObj reads its item
	/// and role ids, so SetInfo must be called first.
	/// </summary>
	private NTF_RecommandAward info = new NTF_RecommandAward();
	
	public MessageRecommenderAward() {}
	
	public override ENMessageType GetMsgType() { return ENMessageType.Message_Gift; }
	
	public override void SetInfo(uint sendTime,object obj)
	{
		// obj must be an NTF_RecommandAward; any other type throws on this cast.
		info = (NTF_RecommandAward)obj;
		// sendTime is narrowed to int for messageTime, which the time label formats with
		// UTCToTimeString.
		messageTime = (int)sendTime;
	}	
	
	public override GameObject CreateShowObj(string prefab)
	{
		// The base call creates the row object exposed as ShowObj; everything below finds its
		// children by name through the row's SpriteLink.
		base.CreateShowObj(prefab);
		spriteLink = ShowObj.GetComponent<SpriteLink>();
		SpriteText timeText = spriteLink.GetSpriteText("time");
		timeText.Text = "" + Utility.UTCToTimeString(messageTime,Consts.DATE_SECOND);
		// Of the three reward sprites, the equip branch shows "giftEquip" with the icon and
		// "giftRank" with the quality frame, and hides "giftItem"; the item branch shows
		// "giftItem" and hides "giftEquip". Hiding is done by zero scale, not by deactivation.
		PackedSprite headImgBG = spriteLink.GetPackedSprite("giftItem");
		PackedSprite equipBG = spriteLink.GetPackedSprite("giftRank");
		PackedSprite itemImgBG = spriteLink.GetPackedSprite("giftEquip");
		UIButton iconButton = spriteLink.GetButton("giftBtn");
		// The award id decides which template table applies; an id that is neither equipment nor
		// item leaves the sprites and button untouched but still loads the recommender's info.
		if(Consts.IsEquip(info.dwAwardItemId))
		{
			// A missing template returns null before the player-info request, so the row's name,
			// level and summary text are never filled.
			if(ConfigInstance.Instance().GetEquipTemplate(info.dwAwardItemId) == null) 
				return null;
			// The template is looked up once per field; icon and quality come from the same
			// equipment record.
			string icon = ConfigInstance.Instance().GetEquipTemplate(info.dwAwardItemId).strIcon;
			byte quality = ConfigInstance.Instance().GetEquipTemplate(info.dwAwardItemId).byQuality;
			headImgBG.gameObject.transform.localScale = Vector3.zero;
			itemImgBG.gameObject.transform.localScale = Vector3.one;
			// Starting animation 0 and pausing it lets SetCurFrame pick a fixed frame; the icon
			// string holds a 1-based frame number, so "12" selects frame 11.
			itemImgBG.PlayAnim(0);
			itemImgBG.PauseAnim();
			itemImgBG.SetCurFrame(int.Parse(icon)-1);
			equipBG.gameObject.transform.localScale = new Vector3(0.6f,0.6f,1);
			equipBG.PlayAnim(0);
			equipBG.PauseAnim();
			// Quality is also 1-based: byQuality 3 shows frame 2.
			equipBG.SetCurFrame(quality-1);
			EZValueChangedDelegate clickEvent = new EZValueChangedDelegate(OnClickEquipGift);
			// The award id is stored in the button's Data; OnClickEquipGift reads it back as a
			// uint to look the template up again.
			iconButton.Data = info.dwAwardItemId;
			iconButton.SetValueChangedDelegate(clickEvent);
		}
		else if(Consts.IsItem(info.dwAwardItemId))
		{
			if(ConfigInstance.Instance().GetItemTemplate(info.dwAwardItemId) == null)
				return null;
			string icon = ConfigInstance.Instance().GetItemTemplate(info.dwAwardItemId).strIcon;
			itemImgBG.gameObject.transform.localScale = Vector3.zero;
			equipBG.gameObject.transform.localScale = new Vector3(0.6f,0.6f,1);
			headImgBG.gameObject.transform.localScale = Vector3.one;
			headImgBG.PlayAnim(0);
			headImgBG.PauseAnim();
			headImgBG.SetCurFrame(int.Parse(icon)-1);
			EZValueChangedDelegate clickEvent = new EZValueChangedDelegate(OnClickItemGift);
			iconButton.Data = info.dwAwardItemId;
			iconButton.SetValueChangedDelegate(clickEvent);
		}
		
        // Runs for both branches and for unmatched ids; OnPlayerBaseInfoRecv may run after this
        // method has already returned ShowObj.
        PlayerBaseInfoRecvDelegate playerInfoDelegate = new PlayerBaseInfoRecvDelegate(this.OnPlayerBaseInfoRecv);
        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(info.dwRoleId, playerInfoDelegate, null);
		
		return ShowObj;
	}
	
	/// <summary>
	/// Fills the recommender's profile: guild (directly or through a second lookup), name, level,
	/// avatar, a clickable avatar button and the localized award sentence.
	/// </summary>
	private void OnPlayerBaseInfoRecv(SPlayerBaseInfo playerInfo, object obj)
	{
		// Without a built row there are no child sprites to fill.
		if(null == spriteLink) return;
		
		// Fetched before the guild request so OnGuildBaseInfoRecv finds the field set.
		guildName = spriteLink.GetSpriteText("guildName");
        // Both 0 and INVALID_GUILDID count as no guild; only another id starts the asynchronous
        // guild-name lookup.
        if ((0 != playerInfo.stInfo.dwGuildId) && (Consts.INVALID_GUILDID != playerInfo.stInfo.dwGuildId))
		{
            GuildBaseInfoRecvDelegate guildInfoDelegate = new GuildBaseInfoRecvDelegate(this.OnGuildBaseInfoRecv);
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(playerInfo.stInfo.dwGuildId, playerInfo.stInfo.dwRoleId, guildInfoDelegate, null);
        }
        else
        {
			LanguageManager.Instance().SetSpriteTextWithStringId(guildName, "static.noGuild");     // 未加入工会
        }

		
		SpriteText nameText = spriteLink.GetSpriteText("name");
        LanguageManager.Instance().SetSpriteText(nameText, Utility.BytesToString(playerInfo.stInfo.szName));
		
        SpriteText levelText = spriteLink.GetSpriteText("level");
        levelText.Text = "" + playerInfo.stInfo.wLevel;
		
		// headicon
        PackedSprite headIcon = spriteLink.GetPackedSprite("headIcon");
        // An inactive avatar is switched on for the frame and material calls and switched back off
        // afterwards, so its visibility ends as it started.
        bool bShowIcon = headIcon.gameObject.active;
        if (bShowIcon == false)// hide, show
        {
            headIcon.gameObject.SetActiveRecursively(true);
        }
        headIcon.PlayAnim(0);
        headIcon.PauseAnim();
        // The avatar frame chosen by gender and race is set first; if the image named by szImage
        // loads, OnHeadIconLoaded replaces the sprite's material.
        headIcon.SetCurFrame(Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));
        MaterialLoadedDelegate headIconMaterialDelegate = new MaterialLoadedDelegate(this.OnHeadIconLoaded);
        // headIcon is passed as the callback state so OnHeadIconLoaded knows which sprite to
        // update.
        ImageManager.Instance().GetMaterial(Utility.BytesToString(playerInfo.stInfo.szImage), headIconMaterialDelegate, headIcon);
		if (bShowIcon == false)// show, hide
        {
            headIcon.gameObject.SetActiveRecursively(false);
        }
		UIButton iconButton = spriteLink.GetButton("iconBtn");
        EZValueChangedDelegate viewClickEvent = new EZValueChangedDelegate(OnClickView);
        // The recommender's role id is stored in Data for OnClickView to read.
        iconButton.Data = playerInfo.stInfo.dwRoleId;
        iconButton.SetValueChangedDelegate(viewClickEvent);
		
		nameText = spriteLink.GetSpriteText("info");
		string name = Utility.BytesToString(playerInfo.stInfo.szName);
		// Parameters for "message.recommenderAward", in order: recommender name, info.dwLevel,
		// reward count.
		object[] parameters = new object[]{name,info.dwLevel,info.dwAwardItemCount};
		LanguageManager.Instance().SetSpriteTextWithStringId(nameText,"message.recommenderAward",parameters);
	}
	
	/// <summary>
	/// Writes the guild name into the label that OnPlayerBaseInfoRecv fetched before sending the
	/// request.
	/// </summary>
	private void OnGuildBaseInfoRecv(SGuildDisplayInfo guildInfo, object obj)
	{
		if(null == guildName) return;
		
        LanguageManager.Instance().SetSpriteText(guildName, Utility.BytesToString(guildInfo.szName));
	}
	
    /// <summary>
    /// Swaps in the loaded material and sets UVs to the full 0..1 rect so the whole texture shows
    /// instead of the packed frame chosen earlier; obj must be the PackedSprite passed to
    /// GetMaterial, anything else is ignored.
    /// </summary>
    private void OnHeadIconLoaded(Material material, object obj)
    {
        if (null == obj)
        {
            return;
        }

        PackedSprite headIcon = obj as PackedSprite;
        if (null != headIcon)
        {
            headIcon.SetMaterial(material);
            headIcon.SetUVs(new Rect(0.0f, 0.0f, 1.0f, 1.0f));
        }
    }
	
	/// <summary>
	/// Opens the item detail dialog for the id stored in the clicked button's Data, reusing the bag
	/// buy prefab with quantity, description, use and buy hidden.
	/// </summary>
	public void OnClickItemGift(IUIObject sender)
	{
		// UnityEngine.Object's bool conversion is false once the dialog is destroyed, so an open
		// dialog blocks repeat clicks and a closed one lets the next click build a new one.
		if(itemGiftObj)
			return;
		
		if(itemGiftObj == null)
            itemGiftObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_03BagItemBuy)) as GameObject;
		// Data holds the award id stored by CreateShowObj and is unboxed as uint here.
		uint id = (uint)((IEZDragDrop)sender).Data;
		SItemTemplate template = ConfigInstance.Instance().GetItemTemplate(id);
				
		SpriteLink spriteLink = itemGiftObj.GetComponent<SpriteLink>();
			
		SpriteText textName = spriteLink.GetSpriteText("name");
		LanguageManager.Instance().SetSpriteTextWithStringId(textName, template.strName);
			
		PackedSprite imgIcon = spriteLink.GetPackedSprite("icon");
		imgIcon.PlayAnim(0);
		imgIcon.PauseAnim();
		imgIcon.SetCurFrame(int.Parse(template.strIcon) - 1);
			
		PackedSprite imgQuality = spriteLink.GetPackedSprite("quality");
		imgQuality.PlayAnim(0);
		imgQuality.PauseAnim();
		imgQuality.SetCurFrame(template.byQuality-1);

		textName = spriteLink.GetSpriteText("info");
		// The template's detail string id is formatted with dwValue as its only parameter.
		object[] parameters = new object[] { template.dwValue };
		LanguageManager.Instance().SetSpriteTextWithStringId(textName, template.strDetail, parameters); 		
		
		textName = spriteLink.GetSpriteText("desc");     // 物品描述
		// The description is hidden by zero scale; quantity and the use and buy buttons below are
		// deactivated instead.
		textName.transform.localScale = Vector3.zero;
			
		textName = spriteLink.GetSpriteText("num");     // 物品数量
		textName.gameObject.SetActiveRecursively(false);
		
		textName = spriteLink.GetSpriteText("price");        // 价格
		textName.Text = "" + template.dwBuyPrice;	
		UIButton exitBtn = spriteLink.GetButton("exitBtn");        // 退出按钮
			
		UIButton useBtn = spriteLink.GetButton("useBtn");       // 使用按钮
		useBtn.gameObject.SetActiveRecursively(false);
			
		UIButton buyBtn = spriteLink.GetButton("buyBtn");       // 购买按钮
		buyBtn.gameObject.SetActiveRecursively(false); 
        // Hands the filled dialog and its exit button to ModuleDialogManager for display.
        ModuleDialogManager.Instance().ShowCustomModuleDialog(itemGiftObj, exitBtn, null);
	}
	
	/// <summary>
	/// Equipment version of the gift dialog, built from the bag equipment prefab: fills name, icon,
	/// quality, unlock level, attack, defence, sell price and in-use info, and hides buy price,
	/// quantity, lack-of-force text and all three sell buttons so it is view only.
	/// </summary>
	public void OnClickEquipGift(IUIObject sender)
	{
		// Same open-dialog guard as OnClickItemGift; here the dialog is instantiated only after
		// the template lookup.
		if(equipGiftObj)
			return;
		
		uint id = (uint)((IEZDragDrop)sender).Data;
		SEquipTemplate template = ConfigInstance.Instance().GetEquipTemplate(id);
			
		equipGiftObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_04BagEquipBuy)) as GameObject; 
			
		SpriteLink spriteLink = equipGiftObj.GetComponent<SpriteLink>();
			
		SpriteText textName = spriteLink.GetSpriteText("name");
        // Name colour follows quality through Consts.GetColorByQuality.
        textName.Color = Consts.GetColorByQuality(template.byQuality);
		LanguageManager.Instance().SetSpriteTextWithStringId(textName, template.strName);
			
		PackedSprite imgIcon = spriteLink.GetPackedSprite("icon");
		imgIcon.PlayAnim(0);
		imgIcon.PauseAnim();
		imgIcon.SetCurFrame(int.Parse(template.strIcon) - 1);
			
		PackedSprite imgQuality = spriteLink.GetPackedSprite("quality");
		imgQuality.PlayAnim(0);
		imgQuality.PauseAnim();
		imgQuality.SetCurFrame(template.byQuality - 1);
			
			
		textName = spriteLink.GetSpriteText("num");
		textName.gameObject.SetActiveRecursively(false);
			
			
		textName = spriteLink.GetSpriteText("unlockLevel");
		textName.Text = "" + template.wUnlockLevel;
			
		textName = spriteLink.GetSpriteText("attack");
		textName.Text = "" + template.dwAP;
			
		textName = spriteLink.GetSpriteText("defence");
		textName.Text = "" + template.dwDP;
			
		textName = spriteLink.GetSpriteText("buyPrice");
		// Buy price and its icon are both switched off; only the sell price is filled below.
		textName.gameObject.SetActiveRecursively(false);
		PackedSprite buyIcon = spriteLink.GetPackedSprite("buy");
		buyIcon.gameObject.SetActiveRecursively(false);
		
		textName = spriteLink.GetSpriteText("sellPrice");
		textName.Text = "" + template.dwSellPrice;
			
		textName = spriteLink.GetSpriteText("inuse");
		// Filled from Hero's in-use lookup for this equipment id, converted to text.
		textName.Text = "" + Hero.Instance().GetEquipInUseByID(template.dwItemId);
			
		textName = spriteLink.GetSpriteText("lackForce");
		textName.gameObject.SetActiveRecursively(false);
			
			
		UIButton exitBtn = spriteLink.GetButton("exitBtn");
			
		UIButton firstBtn = spriteLink.GetButton("firstSellBtn");
			
		UIButton secondBtn = spriteLink.GetButton("secondSellBtn");
			
		UIButton thirdBtn = spriteLink.GetButton("thirdSellBtn");


		// With all three sell buttons deactivated, exitBtn is the dialog's only control.
		thirdBtn.gameObject.SetActiveRecursively(false);
		secondBtn.gameObject.SetActiveRecursively(false);
		firstBtn.gameObject.SetActiveRecursively(false);
		ModuleDialogManager.Instance().ShowCustomModuleDialog(equipGiftObj, exitBtn, null);
	}
	
    /// <summary>
    /// Opens the comparison panel for the player whose role id is in the button's Data, then asks
    /// the server for that player's info.
    /// </summary>
    public void OnClickView(IUIObject sender)
    {
        UIButton button = sender as UIButton;
        uint roleId = (uint)button.Data;

        Utility.DebugStr("On thumbnail click, roleId: " + roleId);

        if (roleId == Hero.Instance().m_Info.dwRoleId) // not for self, intercept
        {
            return;
        }
        // PushShowObj builds the panel from roleComparePrefab; a null result means nothing was
        // pushed and no request is sent.
        GameObject newObj = MoveManager.Instance().PushShowObj(button, OtherPlayerMgr.Instance().roleComparePrefab);
        if (null != newObj)
        {
            OtherPlayerMgr.Instance().AddOtherPanel(roleId, newObj);  // 必需先加入，因为发包也需要用
        }
        else
        {
            Debug.LogError("What happened?");
            return;
        }
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGQueryPlayerInfoReq(roleId, 1), builder.GetPacket());
    }
}

/// <summary>
/// Friend-type message about a player set as recommender, shown with that player's profile; the
/// flow matches MessageRecommenderAward without the reward part.
/// </summary>
public class MessageSetAsRecommender : IMessage
{
	
	#region custom_define_var
	
	/// <summary>
	/// Hidden by zero scale once player info arrives; nothing else in this class uses it.
	/// </summary>
	private UIButton	followBtn;
	private SpriteLink	spriteLink;
	private SpriteText	guildName;
	
	#endregion
	
    /// <summary>
    /// Must be set by SetInfo before CreateShowObj reads dwRoleId.
    /// </summary>
    private NTF_SetAsRecommander info = new NTF_SetAsRecommander();
	
	public MessageSetAsRecommender() {}
	
	public override ENMessageType GetMsgType() { return ENMessageType.Message_Friend; }
	
	public override void SetInfo(uint sendTime,object obj)
	{
		info = (NTF_SetAsRecommander)obj;
		messageTime = (int)sendTime;
	}	
	
	public override GameObject CreateShowObj(string prefab)
	{
		base.CreateShowObj(prefab);
		spriteLink = ShowObj.GetComponent<SpriteLink>();
		SpriteText timeText = spriteLink.GetSpriteText("time");
		timeText.Text = "" + Utility.UTCToTimeString(messageTime,Consts.DATE_SECOND);
		
		PlayerBaseInfoRecvDelegate playerInfoDelegate = new PlayerBaseInfoRecvDelegate(this.OnRecvPlayerBaseInfo);
        // The only request this row makes; every field except the time is filled in
        // OnRecvPlayerBaseInfo.
        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(info.dwRoleId, playerInfoDelegate, null); // 读基本信息
		return ShowObj;
	}
	
	/// <summary>
	/// Same profile fill as the award message, including the temporary avatar activation; the
	/// summary line takes only the player's name.
	/// </summary>
	public void OnRecvPlayerBaseInfo(SPlayerBaseInfo playerInfo, object obj)
	{
		if(null == spriteLink) return;
		
		// Fetched before the guild request so OnGuildBaseInfoRecv can write the guild name into
		// it.
		guildName = spriteLink.GetSpriteText("guildName");
        if ((0 != playerInfo.stInfo.dwGuildId) && (Consts.INVALID_GUILDID != playerInfo.stInfo.dwGuildId))
		{
            GuildBaseInfoRecvDelegate guildInfoDelegate = new GuildBaseInfoRecvDelegate(this.OnGuildBaseInfoRecv);
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(playerInfo.stInfo.dwGuildId, playerInfo.stInfo.dwRoleId, guildInfoDelegate, null);
        }
        else
        {
			LanguageManager.Instance().SetSpriteTextWithStringId(guildName, "static.noGuild");     // 未加入工会
        }
		
		SpriteText nameText = spriteLink.GetSpriteText("name");
        LanguageManager.Instance().SetSpriteText(nameText, Utility.BytesToString(playerInfo.stInfo.szName));
		
        SpriteText levelText = spriteLink.GetSpriteText("level");
        levelText.Text = "" + playerInfo.stInfo.wLevel;
		
		// headicon
        PackedSprite headIcon = spriteLink.GetPackedSprite("headIcon");
        bool bShowIcon = headIcon.gameObject.active;
        if (bShowIcon == false)// hide, show
        {
            headIcon.gameObject.SetActiveRecursively(true);
        }
        headIcon.PlayAnim(0);
        headIcon.PauseAnim();
        headIcon.SetCurFrame(Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));
        MaterialLoadedDelegate headIconMaterialDelegate = new MaterialLoadedDelegate(this.OnHeadIconLoaded);
        ImageManager.Instance().GetMaterial(Utility.BytesToString(playerInfo.stInfo.szImage), headIconMaterialDelegate, headIcon);
		if (bShowIcon == false)// show, hide
        {
            headIcon.gameObject.SetActiveRecursively(false);
        }
		UIButton iconButton = spriteLink.GetButton("iconBtn");
        EZValueChangedDelegate viewClickEvent = new EZValueChangedDelegate(OnClickView);
        iconButton.Data = playerInfo.stInfo.dwRoleId;
        iconButton.SetValueChangedDelegate(viewClickEvent);
		
        followBtn = spriteLink.GetButton("followBtn");
		// The follow button is hidden by zero scale rather than deactivated.
		followBtn.transform.localScale = Vector3.zero;
		
		nameText = spriteLink.GetSpriteText("info");
		string name = Utility.BytesToString(playerInfo.stInfo.szName);
		object[] parameters = new object[]{name};
		LanguageManager.Instance().SetSpriteTextWithStringId(nameText,"message.setAsRecommender",parameters);
	}
	
    /// <summary>
    /// Same material swap as the award message: full-texture UVs, ignored unless obj is a
    /// PackedSprite.
    /// </summary>
    private void OnHeadIconLoaded(Material material, object obj)
    {
        if (null == obj)
        {
            return;
        }

        PackedSprite headIcon = obj as PackedSprite;
        if (null != headIcon)
        {
            headIcon.SetMaterial(material);
            headIcon.SetUVs(new Rect(0.0f, 0.0f, 1.0f, 1.0f));
        }
    }
	
	private void OnGuildBaseInfoRecv(SGuildDisplayInfo guildInfo, object obj)
	{
		if(null == guildName) return;
		
        LanguageManager.Instance().SetSpriteText(guildName, Utility.BytesToString(guildInfo.szName));
	}
	
    /// <summary>
    /// Same handler as the award message: skips the hero's own id, registers the panel, then sends
    /// the query.
    /// </summary>
    public void OnClickView(IUIObject sender)
    {
        UIButton button = sender as UIButton;
        uint roleId = (uint)button.Data;

        Utility.DebugStr("On thumbnail click, roleId: " + roleId);

        if (roleId == Hero.Instance().m_Info.dwRoleId) // not for self, intercept
        {
            return;
        }
        GameObject newObj = MoveManager.Instance().PushShowObj(button, OtherPlayerMgr.Instance().roleComparePrefab);
        if (null != newObj)
        {
            OtherPlayerMgr.Instance().AddOtherPanel(roleId, newObj);  // 必需先加入，因为发包也需要用
        }
        else
        {
            Debug.LogError("What happened?");
            return;
        }
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGQueryPlayerInfoReq(roleId, 1), builder.GetPacket());
    }
}

/// <summary>
/// System-type message: only a timestamp and server-supplied text, with no callbacks.
/// </summary>
public class MessageSys : IMessage
{
	
	#region custom_define_var
	
	private SpriteLink	spriteLink;
	
	#endregion
	
    private NTF_System info = new NTF_System();
	
	public MessageSys() {}
	
	public override ENMessageType GetMsgType() { return ENMessageType.Message_System; }
	
	public override void SetInfo(uint sendTime,object obj)
	{
		info = (NTF_System)obj;
		messageTime = (int)sendTime;
	}	
	
	public override GameObject CreateShowObj(string prefab)
	{
		base.CreateShowObj(prefab);
		spriteLink = ShowObj.GetComponent<SpriteLink>();
		SpriteText timeText = spriteLink.GetSpriteText("time");
		timeText.Text = "" + Utility.UTCToTimeString(messageTime,Consts.DATE_SECOND);
		SpriteText sysInfo = spriteLink.GetSpriteText("info");
		// szMsg bytes are converted to a string and shown as text, not looked up as a string id.
		LanguageManager.Instance().SetSpriteText(sysInfo,Utility.BytesToString(info.szMsg));
		return ShowObj;
	}
}

/// <summary>
/// Battle-type message for a wanted notification; info.byType picks the layout, with type 14 and
/// type 13 handled specially and other types showing only the profile.
/// </summary>
public class MessageWanted : IMessage
{
	
	#region custom_define_var
	
	/// <summary>
	/// Hidden at creation and shown at 1.25 scale only for type 14, or for type 13 when the hero is
	/// the wanted player; Update keeps its enabled state in step with the fight cooldown.
	/// </summary>
	private UIButton		battleBtn;
	private SpriteLink		spriteLink;
	/// <summary>
	/// Set only in the no-guild branch; OnGuildBaseInfoRecv fetches the label itself.
	/// </summary>
	private SpriteText		guildName;
	
    /// <summary>
    /// Update re-checks the cooldown once per accumulated CHECK_TIME seconds, tracked in m_fElapse,
    /// rather than on every call.
    /// </summary>
    private const float CHECK_TIME = 1f;
    private float m_fElapse = 0;
	#endregion
	
    private NTF_Wanted info = new NTF_Wanted();
	
	
	public MessageWanted() {}
	
	public override ENMessageType GetMsgType() { return ENMessageType.Message_Battle; }
	
	public override void SetInfo(uint sendTime,object obj)
	{
		info = (NTF_Wanted)obj;
		messageTime = (int)sendTime;
	}	
	
	public override GameObject CreateShowObj(string prefab)
	{
		base.CreateShowObj(prefab);
		spriteLink = ShowObj.GetComponent<SpriteLink>();
		SpriteText timeText = spriteLink.GetSpriteText("time");
		timeText.Text = "" + Utility.UTCToTimeString(messageTime,Consts.DATE_SECOND);
		// Type 14 loads the issuer's profile; every other type, 13 included, loads the killer's.
		byte type = info.byType;
		PlayerBaseInfoRecvDelegate playerInfoDelegate = new PlayerBaseInfoRecvDelegate(this.OnRecvPlayerBaseInfo);
		battleBtn = spriteLink.GetButton("battleBtn");
		// Stays hidden until OnRecvPlayerBaseInfo decides the type needs it.
		battleBtn.transform.localScale = Vector3.zero;
		if(type == 14){
			OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(info.dwIssuerId, playerInfoDelegate, null);
		}else if(type == 13){
			OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(info.dwKillerId, playerInfoDelegate, null);
		}else{
			OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(info.dwKillerId, playerInfoDelegate, null);
		}
		
		return ShowObj;
	}
	
	/// <summary>
	/// Fills the profile of whichever player CreateShowObj requested, then sets the summary line
	/// and battle button by type; in type 13 with someone else wanted, a second lookup for the
	/// wanted player writes the line.
	/// </summary>
	private void OnRecvPlayerBaseInfo(SPlayerBaseInfo playerInfo, object obj)
	{
		if(null == spriteLink) return;
		
        // Unlike the other messages, guildName is only fetched in the else branch.
        if ((0 != playerInfo.stInfo.dwGuildId) && (Consts.INVALID_GUILDID != playerInfo.stInfo.dwGuildId))
		{
            GuildBaseInfoRecvDelegate guildInfoDelegate = new GuildBaseInfoRecvDelegate(this.OnGuildBaseInfoRecv);
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(playerInfo.stInfo.dwGuildId, playerInfo.stInfo.dwRoleId, guildInfoDelegate, null);
        }
        else
        {
			guildName = spriteLink.GetSpriteText("guildName");
			LanguageManager.Instance().SetSpriteTextWithStringId(guildName, "static.noGuild");     // 未加入工会
        }

		
		SpriteText nameText = spriteLink.GetSpriteText("name");
        LanguageManager.Instance().SetSpriteText(nameText, Utility.BytesToString(playerInfo.stInfo.szName));
		
        SpriteText levelText = spriteLink.GetSpriteText("level");
        levelText.Text = "" + playerInfo.stInfo.wLevel;
		
		// headicon
        PackedSprite headIcon = spriteLink.GetPackedSprite("headIcon");
        bool bShowIcon = headIcon.gameObject.active;
        if (bShowIcon == false)// hide, show
        {
            headIcon.gameObject.SetActiveRecursively(true);
        }
        headIcon.PlayAnim(0);
        headIcon.PauseAnim();
        headIcon.SetCurFrame(Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));
        MaterialLoadedDelegate headIconMaterialDelegate = new MaterialLoadedDelegate(this.OnHeadIconLoaded);
        ImageManager.Instance().GetMaterial(Utility.BytesToString(playerInfo.stInfo.szImage), headIconMaterialDelegate, headIcon);
		if (bShowIcon == false)// show, hide
        {
            headIcon.gameObject.SetActiveRecursively(false);
        }
		UIButton iconButton = spriteLink.GetButton("iconBtn");
        EZValueChangedDelegate viewClickEvent = new EZValueChangedDelegate(OnClickView);
        iconButton.Data = playerInfo.stInfo.dwRoleId;
        iconButton.SetValueChangedDelegate(viewClickEvent);
		
		byte type = info.byType;
		
		// Fetched again and hidden again; types other than 13 and 14 leave it at zero scale.
		battleBtn = spriteLink.GetButton("battleBtn");
		battleBtn.transform.localScale = Vector3.zero;
		
		
		
		// For type 14 the summary uses qwAward as its only parameter, and the button targets the
		// loaded player, who is the issuer.
		if(type == 14)
		{
		
			nameText = spriteLink.GetSpriteText("info");
			object[] parameters = new object[]{info.qwAward};
			LanguageManager.Instance().SetSpriteTextWithStringId(nameText,"static.beWantedInfo",parameters);
			battleBtn.transform.localScale = new Vector3(1.25f,1.25f,1f);
				 // The cooldown check for the target decides the enabled state; only when it
				 // passes does Data get the role id and the click handler get attached, and Update
				 // attaches them later once the cooldown ends.
				 if(BattleTimeSaveFile.Instance().isCdTimeOver(playerInfo.stInfo.dwRoleId))
				{
				battleBtn.controlIsEnabled = true;
				EZValueChangedDelegate battleClickEvent = new EZValueChangedDelegate(OnClickBattle);
				battleBtn.Data = playerInfo.stInfo.dwRoleId;
				battleBtn.SetValueChangedDelegate(battleClickEvent);
				}
				else
				{
				battleBtn.controlIsEnabled = false;
				}	
		}
		if(type == 13)
		{
			// The hero is the wanted player, so the loaded player is the killer and the button
			// targets the killer.
			if(info.dwWantedId == Hero.Instance().m_Info.dwRoleId)      // 被通缉的人是自己
			{
				battleBtn.transform.localScale = new Vector3(1.25f,1.25f,1f);
				nameText = spriteLink.GetSpriteText("info");
				object[] parameters = new object[]{info.qwAward};
				LanguageManager.Instance().SetSpriteTextWithStringId(nameText,"static.beKillInfo");
					if(BattleTimeSaveFile.Instance().isCdTimeOver(playerInfo.stInfo.dwRoleId))
					{
					battleBtn.controlIsEnabled = true;
					EZValueChangedDelegate battleClickEvent = new EZValueChangedDelegate(OnClickBattle);
					battleBtn.Data = playerInfo.stInfo.dwRoleId;
					battleBtn.SetValueChangedDelegate(battleClickEvent);
					}
					else
					{
					battleBtn.controlIsEnabled = false;
					}
			}
		    else// 被通缉的人不是自己，按杀了通缉的某人处理
			{
				string name = Utility.BytesToString(playerInfo.stInfo.szName);
				// The killer's name is passed as state; OnRecvPlayerBaseInfoToo combines it with
				// the wanted player's name.
				PlayerBaseInfoRecvDelegate playerInfoDelegate2 = new PlayerBaseInfoRecvDelegate(this.OnRecvPlayerBaseInfoToo);
				OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(info.dwWantedId,playerInfoDelegate2,name);
			}
		}
	}
	
	/// <summary>
	/// Second-stage callback for type 13: sets the summary line with the wanted player's name first
	/// and the killer's name second, and returns early if the name state is missing or the row is
	/// gone.
	/// </summary>
	private void OnRecvPlayerBaseInfoToo(SPlayerBaseInfo playInfo, object obj)
	{
		if(null == obj || null == ShowObj) return;
		
		// Re-reads SpriteLink from ShowObj and overwrites the cached field.
		spriteLink = ShowObj.GetComponent<SpriteLink>();
		SpriteText nameText = spriteLink.GetSpriteText("info");
		string name = (string)obj;
		string name1 = Utility.BytesToString(playInfo.stInfo.szName);
		object[] parameters = new object[]{name1,name};
		LanguageManager.Instance().SetSpriteTextWithStringId(nameText,"static.otherBeKillInfo",parameters);
	}
	
    /// <summary>
    /// Each call adds the frame time; once at least CHECK_TIME has built up, it re-checks the
    /// cooldown for the same target CreateShowObj requested, dwIssuerId for type 14 or dwKillerId
    /// when the hero is wanted in type 13, and re-enables the button with its handler once that
    /// cooldown is over.
    /// </summary>
    public  void Update()
    {
        if (null != ShowObj)
        {
            m_fElapse += Time.deltaTime;
            if (m_fElapse >= CHECK_TIME)
            {
                if(info.byType == 14)
                {
                        if(BattleTimeSaveFile.Instance().isCdTimeOver(info.dwIssuerId))
                        {
                        battleBtn.controlIsEnabled = true;
                        EZValueChangedDelegate battleClickEvent = new EZValueChangedDelegate(OnClickBattle);
                        battleBtn.Data = info.dwIssuerId;
                        battleBtn.SetValueChangedDelegate(battleClickEvent);
                        }
                        else
                        {
                        battleBtn.controlIsEnabled = false;
                        }
                }
                else if(info.byType == 13 && info.dwWantedId == Hero.Instance().m_Info.dwRoleId)
                {
                    if(BattleTimeSaveFile.Instance().isCdTimeOver(info.dwKillerId))
                    {
                    battleBtn.controlIsEnabled = true;
                    EZValueChangedDelegate battleClickEvent = new EZValueChangedDelegate(OnClickBattle);
                    battleBtn.Data = info.dwKillerId;
                    battleBtn.SetValueChangedDelegate(battleClickEvent);
                    }
                    else
                    {
                    battleBtn.controlIsEnabled = false;
                    }
                }

                // Subtracting 1 equals CHECK_TIME, so leftover time carries over: 1.03 becomes
                // 0.03 and the next check comes about a second later; after a frame longer than
                // two seconds the total stays at or above 1 and the next call checks again.
                m_fElapse--;
            }
        }
    }
	
    /// <summary>
    /// Looks up the guild label itself, since OnRecvPlayerBaseInfo only sets guildName when the
    /// player has no guild.
    /// </summary>
    private void OnGuildBaseInfoRecv(SGuildDisplayInfo guildInfo, object obj)
	{
		if(null == spriteLink) return;
		
		guildName = spriteLink.GetSpriteText("guildName");
        LanguageManager.Instance().SetSpriteText(guildName, Utility.BytesToString(guildInfo.szName));
	}
	
    private void OnHeadIconLoaded(Material material, object obj)
    {
        if (null == obj)
        {
            return;
        }

        PackedSprite headIcon = obj as PackedSprite;
        if (null != headIcon)
        {
            headIcon.SetMaterial(material);
            headIcon.SetUVs(new Rect(0.0f, 0.0f, 1.0f, 1.0f));
        }
    }
	
    public void OnClickView(IUIObject sender)
    {
        UIButton button = sender as UIButton;
        uint roleId = (uint)button.Data;

        Utility.DebugStr("On thumbnail click, roleId: " + roleId);

        if (roleId == Hero.Instance().m_Info.dwRoleId) // not for self, intercept
        {
            return;
        }
        GameObject newObj = MoveManager.Instance().PushShowObj(button, OtherPlayerMgr.Instance().roleComparePrefab);
        if (null != newObj)
        {
            OtherPlayerMgr.Instance().AddOtherPanel(roleId, newObj);  // 必需先加入，因为发包也需要用
        }
        else
        {
            Debug.LogError("What happened?");
            return;
        }
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGQueryPlayerInfoReq(roleId, 1), builder.GetPacket());
    }
	
    /// <summary>
    /// Sends a fight request for the role id stored in Data while the button was enabled.
    /// </summary>
    public void OnClickBattle(IUIObject sender)
    {
		UIButton btn = sender as UIButton;
		uint roleId = (uint)btn.Data;
		
		PacketBuilder builder = new PacketBuilder();
		GMNetManager.Instance().SendData(builder.CGFightReq(roleId, 1), builder.GetPacket());
    }
}
