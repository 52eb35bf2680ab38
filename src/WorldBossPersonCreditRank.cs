/*
 * Shows a paged world-boss credit ranking in a scroll list, along with the player's own rank and a
 * prize dialog. Server replies go through OnRecvListAck into OnRecvUsePage. It rebuilds the list
 * as a previous-page button, up to pageSize rank rows and a next-page button, dropping either
 * button on the first or last page. Each row then asks for player and guild details
 * asynchronously, tagging the request with its row index and listVersion. The page buttons, the
 * my-rank button and ShowContent all go through SendRequest with an offset, and nowCursor keeps
 * the offset of the page on screen.
 */
using UnityEngine;
using QuadeNo;

public class WorldBossPersonCreditRank: IContainer{
	
	/// <summary>
	/// Set in Awake, so Instance returns whichever copy woke last, or null before any has.
	/// </summary>
	static IContainer instance;
	
	private UIScrollList scrollList;
	private UIButton myRankBtn;
	private SpriteText myRankText;
	private UIButton prizeBtn = null;
	
	private bool hasEntered = false;
	/// <summary>
	/// Set by OnMyRankClick; the next page reply scrolls to the player's own row and clears it.
	/// </summary>
	private bool isSearchingMyRank = false;
	
	/// <summary>
	/// Setting the rank also refreshes myRankText when it exists; ushort.MaxValue means no rank and
	/// shows the noPost string instead of a number.
	/// </summary>
	private ushort MyRank{
		get{ return myRank; }
		set{ 
			myRank = value;
			if(myRankText){
				if(myRank == ushort.MaxValue)
					LanguageManager.Instance ().SetSpriteTextWithStringId (myRankText, "static.noPost");
				else
					myRankText.Text = "" + myRank ;
			}
		}
	}
	private ushort MyIndex;
	/// <summary>
	/// Starts as ushort.MaxValue, the no-rank value, so OnMyRankClick does nothing and the prize
	/// lookup uses that value until a reply sets a real rank.
	/// </summary>
	private ushort myRank = ushort.MaxValue;
	
	/// <summary>
	/// Rows per page; page offsets step by this amount, so with 20 the pages start at 0, 20, 40 and
	/// so on.
	/// </summary>
	private byte pageSize = 20;
	/// <summary>
	/// Row count of the latest page, taken from dwPagePlayerNum; it bounds the row loops.
	/// </summary>
	private ushort rankCount;
	/// <summary>
	/// Server offset of the page on screen; next and previous clicks move it by pageSize, and
	/// ShowContent requests it again.
	/// </summary>
	private ushort nowCursor;
	
	private GameObject awardObj;
	private SpriteLink showSpriteLink;
	
	private GameObject helpObj = null;
	
	/// <summary>
	/// Raised each time the list is rebuilt, so replies requested for an earlier list are dropped.
	/// </summary>
	private int listVersion = 0;

	void Awake(){
		instance = this;
	}
	
	public static IContainer Instance(){
		return instance;
	}
	
	// Use this for initialization
	void Start () {
		// Widgets are looked up by name in the SpriteLink, and the button callbacks are given as
		// strings, so those strings must match the method names below.
		SpriteLink infoSpriteLink = this.gameObject.GetComponent<SpriteLink>();
		scrollList = infoSpriteLink.GetScroll("personalScrollList");
		UIButton btn = infoSpriteLink.GetButton("rankHelpBtn");
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnClickHelp";
		
		// The my-rank button gets its callback in ShowContent rather than here.
		myRankBtn = infoSpriteLink.GetButton("myRankBtn");
		myRankText = infoSpriteLink.GetSpriteText("myRank");
		
		prizeBtn = infoSpriteLink.GetButton("prizeBtn");
		prizeBtn.scriptWithMethodToInvoke = this;
		prizeBtn.methodToInvoke = "OnClickPrize";
	}
	
	/// <summary>
	/// Opens the prize dialog for the player's rank. It refuses while the boss is active or cooling
	/// down, shows an info dialog when no bonus matches the rank, and does nothing while awardObj
	/// already exists.
	/// </summary>
	void OnClickPrize(){
		EN_WorldBoss_State bossState = (WorldBoss.Instance() as WorldBoss).State;
	if(bossState == EN_WorldBoss_State.WorldBossState_Active || 
		   bossState == EN_WorldBoss_State.WorldBossState_CD){
			SecondModuleDialogManager.Instance().ShowModuleDialog("static.worldboss.credit.notEnd", 
				                                                  "static.worldboss.credit.notEndInfo",
				                                                  ENModuleDialogType.ModuleDlg_OK);
			return;
		}
		SWorldBossBonusTemplate bonus = ConfigInstance.Instance().GetWorldBossBonusByRank(MyRank);
		if(bonus == null){
			SecondModuleDialogManager.Instance().ShowModuleDialog("static.worldboss.crete.awardTitle", 
				                                                  "static.worldboss.crete.awardInfoText",
				                                                  ENModuleDialogType.ModuleDlg_OK);
			return;
		}
		if(awardObj){
			return;
		}
		
		// The prize prefab is handed to ModuleDialogManager together with its own close button.
		awardObj = GameObject.Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_96WarPrize)) as GameObject;
		showSpriteLink = awardObj.GetComponent<SpriteLink>();
		
		
		UIButton closeBtn = showSpriteLink.GetButton("closeBtn");
		ModuleDialogManager.Instance().ShowCustomModuleDialog(awardObj, closeBtn);
		SpriteText title = showSpriteLink.GetSpriteText("title");
		object[] args = {MyRank};
		LanguageManager.Instance().SetSpriteTextWithStringId(title, "static.crete.awardInfo", args);
		
		SpriteText num1 = showSpriteLink.GetSpriteText("num1");
		num1.Text = "" + bonus.itemNum1;
		
		SpriteText num2 = showSpriteLink.GetSpriteText("num2");
		SpriteText itemName1 = showSpriteLink.GetSpriteText("name1");
		SpriteText itemName2 = showSpriteLink.GetSpriteText("name2");
		// A zero second amount blanks the second count and name; the name can still be filled
		// below if itemId2 is an equipment or item id.
		if(bonus.itemNum2 == 0){
			num2.Text = "";
			itemName2.Text = "";
		}else{
			num2.Text = "" + bonus.itemNum2;
		}
		
		// All icons start hidden at zero scale; only the ones matching each reward's kind are
		// scaled back to one.
		PackedSprite rankIcon1 = showSpriteLink.GetPackedSprite("rankIcon1");
		rankIcon1.transform.localScale = Vector3.zero;
		PackedSprite rankIcon2 = showSpriteLink.GetPackedSprite("rankIcon2");
		rankIcon2.transform.localScale = Vector3.zero;
		
		PackedSprite itemIcon1 = showSpriteLink.GetPackedSprite("itemIcon1");
		itemIcon1.transform.localScale = Vector3.zero;
		PackedSprite itemIcon2 = showSpriteLink.GetPackedSprite("itemIcon2");
		itemIcon2.transform.localScale = Vector3.zero;
		
		PackedSprite equipIcon1 = showSpriteLink.GetPackedSprite("equipIcon1");
		equipIcon1.transform.localScale = Vector3.zero;
		PackedSprite equipIcon2 = showSpriteLink.GetPackedSprite("equipIcon2");
		equipIcon2.transform.localScale = Vector3.zero;

		// Equipment shows a quality frame, where byQuality 1 gives frame 0, and an icon frame
		// parsed from strIcon and shifted to zero-based, so "5" gives frame 4. PlayAnim then
		// PauseAnim leaves each sprite on the chosen frame.
		if(Consts.IsEquip(bonus.itemId1)){
			rankIcon1.transform.localScale = Vector3.one;
			equipIcon1.transform.localScale = Vector3.one;
			SEquipTemplate equip = ConfigInstance.Instance().GetEquipTemplate(bonus.itemId1);
			LanguageManager.Instance().SetSpriteTextWithStringId(itemName1, equip.strName);
			rankIcon1.PlayAnim(0);
			rankIcon1.PauseAnim();
			rankIcon1.SetCurFrame(equip.byQuality - 1);
			
			equipIcon1.PlayAnim(0);
			equipIcon1.PauseAnim();
			equipIcon1.SetCurFrame(int.Parse(equip.strIcon) - 1);
		}else if(Consts.IsItem(bonus.itemId1)){
			rankIcon1.transform.localScale = Vector3.one;
			itemIcon1.transform.localScale = Vector3.one;
			SItemTemplate item = ConfigInstance.Instance().GetItemTemplate(bonus.itemId1);
			LanguageManager.Instance().SetSpriteTextWithStringId(itemName1, item.strName);
			itemIcon1.PlayAnim(0);
			itemIcon1.PauseAnim();
			itemIcon1.SetCurFrame(int.Parse(item.strIcon) - 1);
		}		
		// The second reward is handled the same way.
		if(Consts.IsEquip(bonus.itemId2)){
			rankIcon2.transform.localScale = Vector3.one;
			equipIcon2.transform.localScale = Vector3.one;
			SEquipTemplate equip = ConfigInstance.Instance().GetEquipTemplate(bonus.itemId2);
			LanguageManager.Instance().SetSpriteTextWithStringId(itemName2, equip.strName);
			rankIcon2.PlayAnim(0);
			rankIcon2.PauseAnim();
			rankIcon2.SetCurFrame(equip.byQuality - 1);
			equipIcon2.PlayAnim(0);
			equipIcon2.PauseAnim();
			equipIcon2.SetCurFrame(int.Parse(equip.strIcon) - 1);
		}else if(Consts.IsItem(bonus.itemId2)){
			rankIcon2.transform.localScale = Vector3.one;
			itemIcon2.transform.localScale = Vector3.one;
			SItemTemplate item = ConfigInstance.Instance().GetItemTemplate(bonus.itemId2);
			LanguageManager.Instance().SetSpriteTextWithStringId(itemName2, item.strName);
			itemIcon2.PlayAnim(0);
			itemIcon2.PauseAnim();
			itemIcon2.SetCurFrame(int.Parse(item.strIcon) - 1);
		}
		
		// The OK button sends the award request through OnClickConfirmPrize.
		UIButton okBtn  = showSpriteLink.GetButton("okBtn");
		okBtn.scriptWithMethodToInvoke = this;
		okBtn.methodToInvoke = "OnClickConfirmPrize";
	}
	
	/// <summary>
	/// Sends the award request with flag 1, then closes the top module dialog without waiting for a
	/// reply.
	/// </summary>
	void OnClickConfirmPrize(){
		PacketBuilder packetBuilder = new PacketBuilder();
		uint flag = 1;
		GMNetManager.Instance().SendData(packetBuilder.CGPlayerAwardReq(flag), packetBuilder.GetPacket());
		ModuleDialogManager.Instance().CloseDialog();
	}

	void OnDestroy(){
		ReleaseObjs();
	}
	
	/// <summary>
	/// Hands the list's items back to PoolManager; does nothing before Start has found the scroll
	/// list.
	/// </summary>
	void ReleaseObjs(){
		if(scrollList == null) return;
		PoolManager.Instance().ClearScrollList(scrollList);
	}
	
	/// <summary>
	/// Empties the list and refills it with only the previous-page and next-page buttons, at
	/// indices 0 and 1. Rows are later inserted between them. Bumping listVersion makes pending
	/// detail replies for the old rows fail their check.
	/// </summary>
	void RenewScrollList(){
		if(null == scrollList) return;
		
		ReleaseObjs();
		listVersion++;
		
		GameObject btn = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_39PageButton);
		SpriteLink link = btn.GetComponent<SpriteLink>();
		UIButton uiButton = link.GetButton("btn");
		uiButton.scriptWithMethodToInvoke = this;
		uiButton.methodToInvoke = "OnPrevPageClick";
		SpriteText btnText = link.GetSpriteText("text");
		LanguageManager.Instance().SetSpriteTextWithStringId(btnText, "static.prevPage");
		scrollList.AddItem(btn);
		
		btn = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_39PageButton);
		link = btn.GetComponent<SpriteLink>();
		uiButton = link.GetButton("btn");
		uiButton.scriptWithMethodToInvoke = this;
		uiButton.methodToInvoke = "OnNextPageClick";
		btnText = link.GetSpriteText("text");
		LanguageManager.Instance().SetSpriteTextWithStringId(btnText, "static.nextPage");
		scrollList.AddItem(btn);
	}
	
	/// <summary>
	/// Entry point for rank replies: the list is cleared before the page is drawn.
	/// </summary>
	public void OnRecvListAck(GC_WORLD_BOSS_RANK2_ACK Data)
	{
		scrollList.ClearList(true);
		OnRecvUsePage(Data);
	}
	
	/// <summary>
	/// Opens the help text once; while helpObj exists, further clicks do nothing.
	/// </summary>
	public void OnClickHelp()
	{
		if(helpObj)
			return;
		if(helpObj== null)
			helpObj = GameObject.Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_53TextHelp)) as GameObject;
		SpriteLink spriteLink = helpObj.GetComponent<SpriteLink>();
		SpriteText text = spriteLink.GetSpriteText("intro");
		LanguageManager.Instance().SetSpriteTextWithStringId(text, "static.worldboss.credit.helpInfo");
	}
	
	/// <summary>
	/// Draws a reply as a fresh page. Rows start at index 1, behind the previous-page button, or at
	/// 0 when that button is removed for the first page.
	/// </summary>
	void OnRecvUsePage(GC_WORLD_BOSS_RANK2_ACK Data)
	{
		MyIndex     = (ushort)Data.stBoard.dwMyIndex;
    	MyRank      = (ushort)Data.stBoard.dwMyRank;    	
		rankCount   = (ushort)Data.stBoard.dwPagePlayerNum;
		int startIndex = 1;
		
		RenewScrollList();
		
		//if scroll position rectify is 0, this is first page, clear prev page btn
		if(Data.stBoard.dwOffset == 0){
			PoolManager.Instance().RemoveItemFromScrollList(scrollList, 0);
			startIndex = 0;
		}
           	
        //if total count exceeded number of element on most recent arrived page, this is the last page   		
		if(Data.stBoard.dwOffset + pageSize >= Data.stBoard.dwTotlePlayerNum){
			PoolManager.Instance().RemoveItemFromScrollList(scrollList, scrollList.Count - 1);
		}
        GameObject go;
		int foundMe = 0;
		
		// With no players the buttons stay, no rows are drawn, and nowCursor keeps its old value.
		if (Data.stBoard.dwTotlePlayerNum <= 0)
		{
			return;
		}
		
		// Rows follow dwPagePlayerNum and index stPage directly, so stPage must hold at least that
		// many entries.
		for(int i=0; i<rankCount; i++)
        {            
            go = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_74WarRank);
            SpriteLink link = go.GetComponent<SpriteLink>();
            
            SpriteText credit = link.GetSpriteText("credit");
            credit.Text = "" + Data.stBoard.stPage[i].dwCredits;
 
            SpriteText rank = link.GetSpriteText("rank");
            PackedSprite top3 = link.GetPackedSprite("top3Icon");
            // Ranks 1 to 3 show a medal frame instead of the number, with rank 1 giving frame 0.
            if(Data.stBoard.stPage[i].dwRank > 3){
	            rank.transform.localScale = Vector3.one;
	            top3.transform.localScale = Vector3.zero;
            	rank.Text = "" + Data.stBoard.stPage[i].dwRank;
            }else{
            	rank.transform.localScale = Vector3.zero;
            	top3.transform.localScale = Vector3.one;
            	top3.PlayAnim(0);
            	top3.PauseAnim();
            	top3.SetCurFrame((int)Data.stBoard.stPage[i].dwRank-1);
            }
           	
            // Inserting at startIndex+i keeps the rows ahead of the next-page button.
            scrollList.InsertItem(go.GetComponent<UIListItemContainer>(), startIndex+i);
            scrollList.ScrollToItem(scrollList.Count-1, 0.5f);
           	// foundMe stays 0 unless the player's own role id is on this page.
           	if(Data.stBoard.stPage[i].dwRoleId == Hero.Instance().m_Info.dwRoleId)
            	foundMe = startIndex + i;
            PlayerBaseInfoRecvDelegate recv  = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
            // The list index travels with the request, so the async callback fills in the right
            // row. Replies for a list that has since been rebuilt are dropped.
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.stBoard.stPage[i].dwRoleId, recv, new int[]{startIndex + i, listVersion});
        }
        // The offset is kept so the page buttons can step from it.
        nowCursor = (ushort)Data.stBoard.dwOffset;
        // After a my-rank search the view lands on the player's own row; otherwise it lands on the
        // page's first row.
        if(isSearchingMyRank){
        	scrollList.ScrollToItem(foundMe, 0.5f);
        	isSearchingMyRank = false;
        }else{
        	scrollList.ScrollToItem(startIndex, 0.5f);
        }
	}
	
	/// <summary>
	/// Places a reply by comparing its offset with nowCursor. One page further appends before the
	/// last item, one page back inserts after the first item, and any other offset rebuilds the
	/// list. Example with nowCursor 20 and page size 20: offset 40 appends, offset 0 inserts at 1,
	/// offset 100 rebuilds.
	/// </summary>
	void OnRecvUseScroll(GC_WORLD_BOSS_RANK2_ACK Data)
	{
		MyIndex     = (ushort)Data.stBoard.dwMyIndex;
		MyRank      = (ushort)Data.stBoard.dwMyRank;    
		rankCount   = (ushort)Data.stBoard.dwPagePlayerNum;
		
		int startIndex = 0;
		//scroll down, append new records at the end of list
		if(Data.stBoard.dwOffset == nowCursor + pageSize){
			startIndex = scrollList.Count - 1;
		}
		//scroll up, insert new records at the start of list
		else if(Data.stBoard.dwOffset == nowCursor - pageSize){
			startIndex = 1;
		}
		//search, insert records and remove all previous records
		else{
			RenewScrollList();
			startIndex = 1;
		}
		//if scroll position rectify is 0, this is first page, clear prev page btn
		if(Data.stBoard.dwOffset == 0 && scrollList.Count > 0){
			PoolManager.Instance().RemoveItemFromScrollList(scrollList, 0);
			startIndex -= 1;
		}
           	
        //if total count exceeded number of element on most recent arrived page, this is the last page   		
		if(Data.stBoard.dwOffset + pageSize >= Data.stBoard.dwTotlePlayerNum){
			PoolManager.Instance().RemoveItemFromScrollList(scrollList, scrollList.Count - 1);
		}
		
        GameObject go;
		int foundMe = 0;
		
		// Returns before any rows when the page is empty, leaving nowCursor unchanged.
		if (Data.stBoard.dwPagePlayerNum <= 0)
		{
			return;
		}
		
		for(int i=0; i<rankCount; i++)
        {            
            go = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_74WarRank);
            SpriteLink link = go.GetComponent<SpriteLink>();
            
            SpriteText credit = link.GetSpriteText("credit");
            credit.Text = "" + Data.stBoard.stPage[i].dwCredits;
            
            
            SpriteText rank = link.GetSpriteText("rank");
            PackedSprite top3 = link.GetPackedSprite("top3Icon");
            if(Data.stBoard.stPage[i].dwRank > 3){
	            rank.transform.localScale = Vector3.one;
	            top3.transform.localScale = Vector3.zero;
            	rank.Text = "" + Data.stBoard.stPage[i].dwRank;
            }else{
            	rank.transform.localScale = Vector3.zero;
            	top3.transform.localScale = Vector3.one;
            	top3.PlayAnim(0);
            	top3.PauseAnim();
            	top3.SetCurFrame((int)Data.stBoard.stPage[i].dwRank-1);
            }
            
            scrollList.InsertItem(go.GetComponent<UIListItemContainer>(), startIndex+i);
            scrollList.ScrollToItem(scrollList.Count-1, 0.5f);
           	if(Data.stBoard.stPage[i].dwRoleId == Hero.Instance().m_Info.dwRoleId)
            	foundMe = startIndex + i;
            PlayerBaseInfoRecvDelegate recv  = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
            // The row index and list version travel with the request, as in OnRecvUsePage.
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.stBoard.stPage[i].dwRoleId, recv, new int[]{startIndex + i, listVersion});
        }
        nowCursor = (ushort)Data.stBoard.dwOffset;
        if(isSearchingMyRank){
        	scrollList.ScrollToItem(foundMe, 0.5f);
        	isSearchingMyRank = false;
        }else{
        	scrollList.ScrollToItem(startIndex, 0.5f);
        }
	}
	
	/// <summary>
	/// Fills a row once a player's details arrive. The tag must come from a request made for the
	/// current listVersion, and the row is found by the index stored in it.
	/// </summary>
	private void OnPlayerBaseInfoRecv(SPlayerBaseInfo playerInfo, object data){
		if(scrollList == null){
			return;
		}
		// data holds the list index and list version given when the request was made.
		int[] tag = (int[])data;
		if(tag[1] != listVersion){
			return;
		}
		int index = tag[0];
		GameObject go = scrollList.GetItem(index).gameObject;
		if(go == null){
			return;
		}
		SpriteLink link = go.GetComponent<SpriteLink>();
		SpriteText text = link.GetSpriteText("player");
		LanguageManager.Instance().SetSpriteText(text, Utility.BytesToString(playerInfo.stInfo.szName));
		text = link.GetSpriteText("level");
		text.Text = "" + playerInfo.stInfo.wLevel;
		
		PackedSprite head = link.GetPackedSprite("headIcon");
		// An inactive head sprite is activated while its frame is set and its image requested,
		// then made inactive again.
		bool active = head.gameObject.active;
		if(!active)
			head.gameObject.SetActiveRecursively(true);
		head.PlayAnim(0);
		head.PauseAnim();
		// The avatar frame chosen from gender and race shows until the requested image reaches
		// OnHeadIconLoaded.
		head.SetCurFrame(Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));
		MaterialLoadedDelegate func = new MaterialLoadedDelegate(OnHeadIconLoaded);
		ImageManager.Instance().GetMaterial(Utility.BytesToString(playerInfo.stInfo.szImage), func, head);
		if(!active)
			head.gameObject.SetActiveRecursively(false);
		
		text = link.GetSpriteText("guildName");
		// Zero and INVALID_GUILDID both count as no guild. Otherwise the same tag is passed on, so
		// the guild reply goes through the same version and index check.
		if(playerInfo.stInfo.dwGuildId == 0 || playerInfo.stInfo.dwGuildId == Consts.INVALID_GUILDID){
			LanguageManager.Instance().SetSpriteTextWithStringId(text, "static.noGuild");
		}else{
			GuildBaseInfoRecvDelegate guildFunc = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);
			GuildBaseInfoMgr.Instance().GetGuildBaseInfo(playerInfo.stInfo.dwGuildId, playerInfo.stInfo.dwRoleId, guildFunc, data);
		}
		
		UIButton thmbnail = link.GetButton("iconBtn");
		EZValueChangedDelegate func1 = new EZValueChangedDelegate(OnClickView);
		thmbnail.SetValueChangedDelegate(func1);
		// The role id stored here is read back by OnClickView.
		thmbnail.Data = playerInfo.stInfo.dwRoleId;
		
		PackedSprite bg = link.GetPackedSprite("BGColor");
		// The player's own row gets a different background colour.
		if(playerInfo.stInfo.dwRoleId == Hero.Instance().m_Info.dwRoleId)
			bg.Color = Consts.SELF_RANK_BG;
		else
			bg.Color = Consts.OTHER_RANK_BG;
	}
	
	/// <summary>
	/// Writes a guild name into the row named by the tag, with the same checks against stale
	/// replies as OnPlayerBaseInfoRecv.
	/// </summary>
	private void OnGuildBaseInfoRecv(SGuildDisplayInfo info, object data){
		if(scrollList == null){
			return;
		}
		int[] tag = (int[])data;
		if(tag[1] != listVersion){
			return;
		}
		int index = tag[0];
		GameObject go = scrollList.GetItem(index).gameObject;
		if(go == null){
			return;
		}
		SpriteLink link = go.GetComponent<SpriteLink>();
		SpriteText text = link.GetSpriteText("guildName");
		LanguageManager.Instance().SetSpriteText(text, Utility.BytesToString(info.szName));
	}
	
	/// <summary>
	/// Applies a loaded head image to the sprite passed as the request's data, using the whole
	/// texture as its UV rect.
	/// </summary>
	void OnHeadIconLoaded(Material material, object obj)
	{
		if (obj == null)
			return;
		PackedSprite sprite = obj as PackedSprite;
		if (null != sprite)
		{
			sprite.SetMaterial(material);
			sprite.SetUVs(new Rect(0, 0, 1f, 1f));
		}
	}
	
	/// <summary>
	/// Opens the compare panel for another player's row and asks the server for that player's info;
	/// clicks on the player's own row do nothing.
	/// </summary>
	private void OnClickView(IUIObject sender){
		UIButton btn = sender as UIButton;
		uint roleId = (uint)btn.Data;
		Utility.DebugStr("On thumbnail click, roleId: " + roleId);
		
		//do not render self.
		if(roleId == Hero.Instance().m_Info.dwRoleId)
			return;
		
		// The panel is registered under the role id before the query goes out; if no panel is
		// pushed, nothing is sent.
		GameObject subPanel = MoveManager.Instance().PushShowObj(btn, OtherPlayerMgr.Instance().roleComparePrefab);
		if(subPanel != null){
			OtherPlayerMgr.Instance().AddOtherPanel(roleId, subPanel);
		}else{
			Debug.LogError("What happened?");
			return;
		}
		PacketBuilder packetBuilder = new PacketBuilder();
		GMNetManager.Instance().SendData(packetBuilder.CGQueryPlayerInfoReq(roleId, 1), packetBuilder.GetPacket());
	}
	
	public override void HideContent()
	{
		base.HideContent();
	}
	
	/// <summary>
	/// Each showing re-requests the page at nowCursor, which is 0 the first time. Reassigning
	/// MyRank to itself runs its setter, which refreshes the rank text.
	/// </summary>
	public override void ShowContent()
	{
		base.ShowContent();
		SendRequest(nowCursor);
		
		if(myRankBtn){
			myRankBtn.scriptWithMethodToInvoke = this;
			myRankBtn.methodToInvoke = "OnMyRankClick";
		}
		MyRank = MyRank;
	}
	
	/// <summary>
	/// Sends a rank request for the given offset. A ushort above 32767 reads as negative when cast
	/// to short, as a value wrapped below zero does: 0 minus 20 becomes 65516, reads as -20, and
	/// the request goes out for offset 0.
	/// </summary>
	private void SendRequest(ushort cursor)
	{
		if((short)cursor < 0){
			Debug.LogWarning("Cursor is negative: " + (short)cursor);
			cursor = 0;
		}
		PacketBuilder packetBuilder = new PacketBuilder();
		GMNetManager.Instance().SendData(packetBuilder.CGWorldBossRank2Req(cursor), packetBuilder.GetPacket());
	}
	
	/// <summary>
	/// Requests the page that holds the player's own rank, but only once a rank is known.
	/// </summary>
	private void OnMyRankClick(){
		if(myRank != ushort.MaxValue)
		{
			// Rounds the player's (1-based) rank down to the start of its page. Example: rank 48
			// with page size 20 gives 40.
			SendRequest((ushort)((MyRank - 1)/pageSize * pageSize));
			isSearchingMyRank = true;
		}		
	}
	
	private void OnNextPageClick()
	{
		SendRequest((ushort)(nowCursor + pageSize));
		Debug.Log(nowCursor + pageSize);
	}
	
	private void OnPrevPageClick()
	{
		// Nothing happens on the first page; otherwise the request goes one page back.
		if(nowCursor <= 0)
			return;
		
		SendRequest((ushort)(nowCursor - pageSize));
	}
}
