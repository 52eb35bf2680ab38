using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Xml;
using QuadeNo;

/// <summary>
/// Net manager built on INetManager; it calls Instantiate, Destroy and StartCoroutine directly, so
/// it runs as a Unity component. The instance stored by Awake is the one that every send through
/// Instance() and every registered handler uses.
/// </summary>
public class GMNetManager : INetManager {

    /// <summary>
    /// Seconds of disconnected time that Update lets pass between reconnect attempts. With 3,
    /// retries fire about every three seconds after the first attempt, which OnDisconnect makes at
    /// once.
    /// </summary>
    private const float CHECK_TIME               = 3f;
    
    /// <summary>
    /// Retry cap for Reconnect: attempts run while reconnectCount is 0 through 10, so the eleventh
    /// attempt is the last and the next call shows the failure dialog. SendCreateRole also uses
    /// this value as the maximum nickname length.
    /// </summary>
    private const int MAX_RECONNECT_TIMES        = 10;

    /// <summary>
    /// Gender of the role being created, as an int. ShowCreateRole sets it to 0, OnSelectRole
    /// overwrites it from the chosen radio button, and SendCreateRole sends it.
    /// </summary>
    public int gender;

    /// <summary>
    /// Profession of the role being created, kept alongside gender. ShowCreateRole starts it at 1,
    /// and OnSelectRole both overwrites it and compares it with EN_Job values to pick the tip text.
    /// </summary>
    public int profession;

    /// <summary>
    /// Create-role screen instance. SendCreateRole returns false while it is null, and
    /// DestroyCreateRole removes it after a successful create ack or before a new screen is built.
    /// </summary>
    GameObject createRoleClone;

    /// <summary>
    /// Set when the server asks for a new role to be created; nothing in this class clears it
    /// again.
    /// </summary>
    public bool isFirstPlay;
    
    /// <summary>
    /// Tip label on the create-role screen, captured by ShowCreateRole and rewritten by
    /// OnSelectRole whenever the chosen profession changes.
    /// </summary>
    SpriteText roleTip;
    
    /// <summary>
    /// Gender and job pair stored in each create-role radio button's Data. OnSelectRole unboxes it,
    /// so the Data of those buttons must hold exactly this struct type.
    /// </summary>
    public struct NewRoleInfo {
        public EN_Gender gender;
        public EN_Job profession;

        public NewRoleInfo(EN_Gender Gender, EN_Job Profession) {
            gender = Gender;
            profession = Profession;
        }
    }

    /// <summary>
    /// One promotional entry read from the welcome file: the text comes from the entry's first
    /// child element and the url from its second.
    /// </summary>
    public class PopularizeContent {
        public string contentText;
        public string contentUrl;

        public PopularizeContent() {

        }
    }

    /// <summary>
    /// Set only in Awake. Instance() returns null until then, so any send through Instance() before
    /// Awake has run cannot reach a manager.
    /// </summary>
    private static GMNetManager m_Instance;

    public static GMNetManager Instance() {
        return m_Instance;
    }    

    /// <summary>
    /// PopularizeContent entries appended by ParseWelcomeFile and read by ShowWelcomeInfo; this
    /// class never clears the list.
    /// </summary>
    ArrayList PopularizeArray = new ArrayList();

    /// <summary>
    /// Seconds accumulated by Update while disconnected; Reconnect resets it to 0 on every call.
    /// </summary>
    float m_Elapse = 0;
    /// <summary>
    /// Attempts made since the last OnDisconnect, which resets it to 0; Reconnect increments it
    /// after every attempt that passes the cap check.
    /// </summary>
    int reconnectCount = 0;
    /// <summary>
    /// True while a reconnect cycle is running. Update only counts time while it is set; OnConnect
    /// and Reconnect clear it in the lobby, and the relogin ack clears it after a successful
    /// relogin.
    /// </summary>
    bool isDisconnect = false;

    /// <summary>
    /// Makes LoadXmlForFilling request the welcome file only once. A failed download resets it, so
    /// a later role-data ack can request the file again.
    /// </summary>
    bool gotContent = false;

    /// <summary>
    /// Welcome dialog instance, created on the first parse and reused afterwards; welcomeText holds
    /// the billboard text that ShowWelcomeInfo puts into it.
    /// </summary>
    GameObject welcomeObj;
    string welcomeText;    

    /// <summary>
    /// Role-select screen instance. It also tells OnConnect, Reconnect and OnDisconnect whether the
    /// client is still in the lobby: while it compares non-null, a reconnect only unblocks instead
    /// of sending a relogin. Unity compares a destroyed object equal to null, so after
    /// DestroySelectRole the field reads as null.
    /// </summary>
    GameObject selectRoleClone;
    /// <summary>
    /// Start button of the role-select screen. Its Data holds the boxed role id of the highlighted
    /// role, which OnSelectRoleClickStart unboxes and sends.
    /// </summary>
    UIButton selectRoleStartPlayBtn;

    // login
    ArrayList allRoleButtons = new ArrayList();
 
    /// <summary>
    /// Treasure-chest reward panel. While it exists, further chest acks are dropped by
    /// _ProcessOpenTreasureChestAck.
    /// </summary>
    GameObject boxObj;

    /// <summary>
    /// Read by OnClickRechargeBtn together with spRecoverObj to decide whether the current module
    /// dialog must be closed first.
    /// </summary>
    GameObject hpRecoverObj;

    /// <summary>
    /// Button handed to MoveManager.PushShowObj when the store is opened from a recharge click.
    /// </summary>
    UIButton rechargeBtn;

    GameObject spRecoverObj;

    GameObject epRecoverObj;

    /// <summary>
    /// Daily-target reward panel. While it exists, further award acks are dropped, mirroring boxObj
    /// for chests.
    /// </summary>
    GameObject getRewardObj;

    //----------------------------------------------------------------------------------

    /// <summary>
    ///     Awake 是 unity 的一个特性，在此设置网络消息的处理回调
    /// </summary>
    public void Awake() {    
        // One local is reused for every registration. Each PacketDealer is a new object wrapping
        // one handler, and AllDealers maps the numeric packet id to it, so each id below must
        // match the id of the packet that handler casts to.
        PacketDealer pd;

        // login
        pd = new PacketDealer(_ProcessCreateAck);  
        // The login handlers are registered before SendRoleListReq runs at the end of Awake, so
        // the role-list reply and the choose or create replies that follow have a dealer.
        AllDealers.Add(1009, pd);

        pd = new PacketDealer(_ProcessLoginAck);  
        // This ack's failure path shows the reconnect-failed dialog and its success path ends the
        // reconnect cycle, so it is the step that completes a relogin.
        AllDealers.Add(1002, pd);

        pd = new PacketDealer(_ProcessGetRoleListAck);
        AllDealers.Add(1020, pd);

        pd = new PacketDealer(_ProcessLoginChooseRoleAck);
        AllDealers.Add(1018, pd);

        pd = new PacketDealer(_ProcessNeedCreateNtf);
        AllDealers.Add(1007, pd);

        // role
        pd = new PacketDealer(_ProcessRoleDataAck);
        // Role data arriving on this id is what moves login forward after choose or create; the
        // other role ids fill Hero with lists and sync updates.
        AllDealers.Add(1101, pd);

        pd = new PacketDealer(_ProcessMercenariesMyListAck);
        AllDealers.Add(1507, pd);

        pd = new PacketDealer(_ProcessFollowsInit);
        AllDealers.Add(1105, pd);

        pd = new PacketDealer(_ProcessFollowersInit);
        AllDealers.Add(1106, pd);        

        pd = new PacketDealer(_ProcessEquipsAck);
        AllDealers.Add(1102, pd);

        pd = new PacketDealer(_ProcessSkillsAck);
        AllDealers.Add(1103, pd);

        pd = new PacketDealer(_ProcessItemsAck);
        AllDealers.Add(1104, pd);

        pd = new PacketDealer(_ProcessRoleDataSync);
        AllDealers.Add(1123, pd);

        pd = new PacketDealer(_ProcessRoleQWDataSync);
        AllDealers.Add(1124, pd);

        pd = new PacketDealer(_ProcessChangeNameImageAck);
        AllDealers.Add(1221, pd);

        pd = new PacketDealer(_ProcessLevelUpNtf);
        AllDealers.Add(1122, pd);

        pd = new PacketDealer(_ProcessSetPointAck);
        AllDealers.Add(1121, pd);

        pd = new PacketDealer(_ProcessQueryPlayerInfoAck);
        AllDealers.Add(1305, pd);

        pd = new PacketDealer(_ProcessQueryPlayerBaseInfoAck);
        AllDealers.Add(1307, pd);

        pd = new PacketDealer(_ProcessArenaIdentityPlayerListAck);
        AllDealers.Add(1994, pd);
 
        pd = new PacketDealer(_ProcessWantedIdentityPlayerListAck);
        AllDealers.Add(1993, pd);

        pd = new PacketDealer(_ProcessPlayerArenaIdentityNotify);
        AllDealers.Add(1990, pd);

        pd = new PacketDealer(_ProcessPlayerWantedIdentityNotify);
        AllDealers.Add(1991, pd);
        
        // shop
        pd = new PacketDealer(_ProcessBuyItemAck);
        // Shop and item replies set inventory counts from the totals that the server sends back.
        AllDealers.Add(1201, pd);

        pd = new PacketDealer(_ProcessSellItemAck);
        AllDealers.Add(1204, pd); 

        pd = new PacketDealer(_ProcessItemUseAck);
        AllDealers.Add(1206, pd);       

        pd = new PacketDealer(_ProcessOpenTreasureChestAck);
        AllDealers.Add(1581, pd);

        pd = new PacketDealer(_ProcessComposeEquipAck);
        AllDealers.Add(1997, pd);

        pd = new PacketDealer(_ProcessSkillStudyAck);
        AllDealers.Add(1208, pd);

        // fight
        pd = new PacketDealer(_ProcessQuestTaskAck);
        // Fight, wanted and arena replies; the fight results end in BattleModule.OnBattleResult.
        AllDealers.Add(1213, pd);

        pd = new PacketDealer(_ProcessFightPlayerListAck);
        AllDealers.Add(1301, pd);

        pd = new PacketDealer(_ProcessFightAck);
        AllDealers.Add(1303, pd);

        pd = new PacketDealer(_ProcessIssueWantedAck);
        AllDealers.Add(1401, pd);

        pd = new PacketDealer(_ProcessWantedListAck);
        AllDealers.Add(1403, pd);

        pd = new PacketDealer(_ProcessKillWantedAck);
        AllDealers.Add(1404, pd);

        pd = new PacketDealer(_ProcessArenaInfoAck);
        AllDealers.Add(1413, pd);

        pd = new PacketDealer(_ProcessArenaChallengeAck);
        AllDealers.Add(1411, pd);

        pd = new PacketDealer(_ProcessArenaLogAck);
        AllDealers.Add(1416, pd);
        
        // Mercenary
        pd = new PacketDealer(_ProcessMercenaryListAck);
        // Mercenary replies update Hero and the mercenary panels.
        AllDealers.Add(1501, pd);

        pd = new PacketDealer(_ProcessAddMaxMercenaryAck);
        AllDealers.Add(1951, pd);
        
        pd = new PacketDealer(_ProcessMercenaryHireAck);
        AllDealers.Add(1503, pd);

        pd = new PacketDealer(_ProcessMercenaryFireAck);
        AllDealers.Add(1505, pd);

        // daily task

        pd = new PacketDealer(_ProcessDailyTaskListAck);
        // Daily task replies update Hero and the task container.
        AllDealers.Add(1218, pd);

        pd = new PacketDealer(_ProcessDailyTaskAck);
        AllDealers.Add(1214, pd);

        pd = new PacketDealer(_ProcessDailyTaskBuyAck);
        AllDealers.Add(1803, pd);

        pd = new PacketDealer(_ProcessAddDailyMaxTaskCountAck);
        AllDealers.Add(1801, pd);

        // chat
        pd = new PacketDealer(_ProcessChatNtf);
        // Chat arrives in batches and is filtered against the chat save files before being
        // counted.
        AllDealers.Add(1126, pd);

        // ntf
        pd = new PacketDealer(_ProcessNtf);
        // Generic notices arrive wrapped; _ProcessNtf decodes the inner packet using the notice's
        // own id.
        AllDealers.Add(1010, pd);

        // friend
        pd = new PacketDealer(_ProcessFollowOpAck);
        // Follow and fan changes update Hero and refresh the friend panel.
        AllDealers.Add(1108, pd);

        pd = new PacketDealer(_ProcessFollowerOpNtf);
        AllDealers.Add(1109, pd);

        pd = new PacketDealer(_ProcessPlayerSearchAck);
        AllDealers.Add(1921, pd);

        pd = new PacketDealer(_ProcessDailyRewardsAck);
        AllDealers.Add(1930, pd);

        // bank
        pd = new PacketDealer(_ProcessBankOpAck);
        // Bank replies update the deposit and the bank views.
        AllDealers.Add(1901, pd);

        pd = new PacketDealer(_processIncMaxDepositAck);
        AllDealers.Add(1903, pd);

        // packet Gift
        pd = new PacketDealer(_ProcessSendGiftAck);
        AllDealers.Add(1911, pd);

        pd = new PacketDealer(_ProcessIncomingGift);
        AllDealers.Add(1912, pd);

        //ranklist
        pd = new PacketDealer(_ProcessLevelRankAck);
        // Each rank id feeds one rank container, and only while that container is open.
        AllDealers.Add(1941, pd);

        pd = new PacketDealer(_ProcessGoldRankAck);
        AllDealers.Add(1943, pd);

        pd = new PacketDealer(_ProcessToughRankAck);
        AllDealers.Add(1947, pd);

        pd = new PacketDealer(_ProcessHeroRankAck);
        AllDealers.Add(1945, pd);

        pd = new PacketDealer(_ProcessApDpRankAck);
        AllDealers.Add(1953, pd);

        pd = new PacketDealer(_ProcessCriminalAck);
        AllDealers.Add(1949, pd);

        // Forge
        pd = new PacketDealer(_ProcessEquipSlotUnlock);
        // Forge slot replies change entries of Hero.Forgings indexed by slot position.
        AllDealers.Add(1971, pd);

        pd = new PacketDealer(_ProcessEquipSlotBuildEquipAck);
        AllDealers.Add(1973, pd);

        pd = new PacketDealer(_ProcessEquipSlotBuildAccelerateAck);
        AllDealers.Add(1975, pd);

        pd = new PacketDealer(_ProcessEquipSlotGatherAck);
        AllDealers.Add(1977, pd);

        // order
        pd = new PacketDealer(_ProcessCheckPurchaseOrderAck);
        // Purchase order checks report to OrderManager.
        AllDealers.Add(1981, pd);

        // Guild
        pd = new PacketDealer(_ProcessCreateGuildAck);
        // Guild replies update GuildBaseInfoMgr and whichever guild panels are open.
        AllDealers.Add(1511, pd);

        pd = new PacketDealer(_ProcessGuildJoinListAck);
        AllDealers.Add(1514, pd);

        pd = new PacketDealer(_ProcessGuildJoinApproveAck);
        AllDealers.Add(1516, pd);

        pd = new PacketDealer(_ProcessGuildKickMemAck);
        AllDealers.Add(1519, pd);

        pd = new PacketDealer(_ProcessGuildMemberAck);
        AllDealers.Add(1521, pd);

        pd = new PacketDealer(_ProcessGuildModMemTitleAck);
        AllDealers.Add(1523, pd);

        pd = new PacketDealer(_ProcessGuildRenameAck);
        AllDealers.Add(1525, pd);

        pd = new PacketDealer(_ProcessGuildTransferAck);
        AllDealers.Add(2043, pd);

        pd = new PacketDealer(_ProcessGuildModBulletinAck);
        AllDealers.Add(1529, pd);

        pd = new PacketDealer(_ProcessGuildDisplayInfoAck);
        AllDealers.Add(1531, pd);

        pd = new PacketDealer(_ProcessGuildListAck);
        AllDealers.Add(1551, pd);

        pd = new PacketDealer(_ProcessGuildTaskListAck);
        AllDealers.Add(1553, pd);

        pd = new PacketDealer(_ProcessGuildBuyTaskAck);
        AllDealers.Add(1555, pd);

        pd = new PacketDealer(_ProcessGuildDoTaskAck);
        AllDealers.Add(1557, pd);

        pd = new PacketDealer(_ProcessGuildLevelUpAck);
        AllDealers.Add(1571, pd);

        pd = new PacketDealer(_ProcessGuildLeaveAck);
        AllDealers.Add(1559, pd);

        pd = new PacketDealer(_ProcessGuildDesposeAck);
        AllDealers.Add(1561, pd);

        pd = new PacketDealer(_ProcessGuildLogAck);
        AllDealers.Add(1573, pd);

        pd = new PacketDealer(_ProcessSelfGuildIdAck);
        AllDealers.Add(1999, pd);

        pd = new PacketDealer(_ProcessGuildKickNtf);
        AllDealers.Add(1582, pd);

        pd = new PacketDealer(_ProcessGuildBossBoostAck);
        AllDealers.Add(1584, pd);

        pd = new PacketDealer(_ProcessGuildBossBoostRateSyn);
        AllDealers.Add(1587, pd);

        pd = new PacketDealer(_ProcessGuildGetBossBoostRateAck);
        AllDealers.Add(1586, pd);

        // Guild Fight
        pd = new PacketDealer(_ProcessGuildFightBattleStateAck);
        // Guild fight battle replies go to GuildWarContainer and related views.
        AllDealers.Add(1751, pd);

        pd = new PacketDealer(_ProcessGuildFightBattleRegisterAck);
        AllDealers.Add(1753, pd);

        pd = new PacketDealer(_ProcessGuildFightBattleAction);
        AllDealers.Add(1754, pd);

        pd = new PacketDealer(_ProcessGuildFightBattleLogAck);
        AllDealers.Add(1756, pd);

        pd = new PacketDealer(_ProcessGuildFightBattleCreditBillboardAck);
        AllDealers.Add(1758, pd);

        pd = new PacketDealer(_ProcessGuildFightBattleAddBuffAck);
        AllDealers.Add(1760, pd);

        pd = new PacketDealer(_ProcessGuildFightBattleGetWinnerGuildAck);
        AllDealers.Add(1762, pd);

        pd = new PacketDealer(_ProcessGuildManagerNtfAck);
        AllDealers.Add(2023, pd);

        pd = new PacketDealer(_ProcessGetGuildFightBattlePlayerRankAck);
        AllDealers.Add(2031, pd);

        pd = new PacketDealer(_processGetGuildFightBattlePlayerAwardAck);
        AllDealers.Add(2033, pd);

        pd = new PacketDealer(_ProcessSnatchPlaceListAck);
        AllDealers.Add(1591, pd);

        pd = new PacketDealer(_ProcessSnatchPlaceClickAck);
        AllDealers.Add(1593, pd);

        pd = new PacketDealer(_ProcessSnatchPlacePKAck);
        AllDealers.Add(1595, pd);

        pd = new PacketDealer(_ProcessSnatchPlaceLeaveAck);
        AllDealers.Add(1597, pd);

        pd = new PacketDealer(_ProcessQueryFBStateAck);
        AllDealers.Add(1601, pd);

        pd = new PacketDealer(_ProcessDoFBAck);
        AllDealers.Add(1603, pd);

        pd = new PacketDealer(_ProcessGloryBuyAck);
        AllDealers.Add(2001, pd);

        // daily target
        pd = new PacketDealer(_ProcessGetDailyTargetAwardAck);
        // Daily target replies go to the Target panel when it is open, otherwise to Hero.
        AllDealers.Add(2003, pd);

        pd = new PacketDealer(_ProcessGetDailyTargetListAck);
        AllDealers.Add(2005, pd);

        pd = new PacketDealer(_ProcessDailyTargetAchievedNtf);
        AllDealers.Add(2006, pd);
        
        // sys
        pd = new PacketDealer(_ProcessFreeEPRefillAck);
        // System purchases, gift codes, online exp, referrer and account binding.
        AllDealers.Add(2011, pd);

        pd = new PacketDealer(_ProcessBuyGoldAck);
        AllDealers.Add(2025, pd);

        pd = new PacketDealer(_ProcessBuyPointsAck);
        AllDealers.Add(2045, pd);

        pd = new PacketDealer(_ProcessGiftCodeAwardAck);
        AllDealers.Add(2041, pd);

        pd = new PacketDealer(_ProcessGetOnlineExpAck);
        AllDealers.Add(2013, pd);

        pd = new PacketDealer(_ProcessSetRecommenderAck);
        AllDealers.Add(2015, pd);

        pd = new PacketDealer(_ProcessBindAccountAck);
        AllDealers.Add(1014, pd);

        // world boss
        pd = new PacketDealer(_ProcessWorldBossStateAck);
        // World boss replies go to the WorldBoss panel.
        AllDealers.Add(2051, pd);

        pd = new PacketDealer(_ProcessWorldBossRankAck);
        AllDealers.Add(2057, pd);

        pd = new PacketDealer(_ProcessWorldBossFightAck);
        AllDealers.Add(2053, pd);

        pd = new PacketDealer(_ProcessWorldBossLogAck);
        AllDealers.Add(2055, pd);

        pd = new PacketDealer(_ProcessWorldBossRank2Ack);
        AllDealers.Add(2059, pd);

        // Award
        pd = new PacketDealer(_ProcessPlayerAwardAck);
        // Award replies refresh the counts of the awarded items.
        AllDealers.Add(2151, pd);

        // 新军团战
        pd = new PacketDealer(_ProcessActivityStateAck);
        // The new guild war handlers only act on activity type 1.
        AllDealers.Add(2094, pd);

        pd = new PacketDealer(_ProcessActivityGuildRankAck);
        AllDealers.Add(2103, pd);

        pd = new PacketDealer(_ProcessActivityPlayerRankAck);
        AllDealers.Add(2104, pd);

        pd = new PacketDealer(_ProcessActivityPlayerBlessAck);
        AllDealers.Add(2091, pd);

        pd = new PacketDealer(_ProcessActivityPlayerAttackAck);
        AllDealers.Add(2089, pd);

        pd = new PacketDealer(_ProcessActivityTargetAttackNtf);
        AllDealers.Add(2090, pd);

        pd = new PacketDealer(_ProcessGuildWarLogAck);
        AllDealers.Add(2107, pd);

        // gambling
        pd = new PacketDealer(_ProcessGumblingStateAck);
        // Each gambling action has a plain id and an advanced id; the advanced ones are routed to
        // HighSlotMachine and the plain ones to SlotMachine.
        AllDealers.Add(2067, pd);

        pd = new PacketDealer(_ProcessGumblingAdvancedStateAck);
        AllDealers.Add(2075, pd);

        pd = new PacketDealer(_ProcessGumblingRollAck);
        AllDealers.Add(2061, pd);

        pd = new PacketDealer(_ProcessGumblingAdvancedRollAck);
        AllDealers.Add(2071, pd);

        pd = new PacketDealer(_ProcessGumblingGetItemAck);
        AllDealers.Add(2065, pd);

        pd = new PacketDealer(_ProcessGumblingAdvancedGetItemAck);
        AllDealers.Add(2073, pd);

        pd = new PacketDealer(_ProcessGumblingFightAck);
        AllDealers.Add(2063, pd);

        pd = new PacketDealer(_ProcessGumbingClearCDAck);
        AllDealers.Add(2069, pd);

        pd = new PacketDealer(_ProcessGumbingAdvancedClearCDAck);
        AllDealers.Add(2077, pd);

        // record "this", the class instance
        CSocket.Instance().SetNetHandler(this);
        // m_Instance must be set before SendRoleListReq below, which sends through Instance();
        // swapping these two lines makes that send go to a null instance.
        m_Instance = this;

        // Starts login; the reply is handled by _ProcessGetRoleListAck.
        SendRoleListReq();        
    }

    /// <summary>
    /// Retry timer. Only while isDisconnect is set, frame time accumulates, and once it passes
    /// CHECK_TIME Reconnect runs. Example: with 0.5 s frames m_Elapse reaches 3.0 after six frames,
    /// which is not above 3, and 3.5 after seven, so Reconnect fires then and sets m_Elapse back to
    /// 0.
    /// </summary>
    private void Update() {
        if (isDisconnect) {
            m_Elapse += Time.deltaTime;
            if (m_Elapse > CHECK_TIME) {
                m_Elapse -= CHECK_TIME;
                Reconnect();
            }
        }
    }
    //----------------------------------------------------------------------------------

    /// <summary>
    ///     网络连接活动回调
    /// </summary>
    public override void OnConnect() {
        // In the lobby the block is just lifted and the retry cycle ends. Anywhere else a relogin
        // request is sent; _ProcessLoginAck then clears isDisconnect when it succeeds.
        if (selectRoleClone != null) {
            isDisconnect = false;
            BlockManager.Instance().Unblock();
        }
        else {
            PacketBuilder packetBuilder = new PacketBuilder();
            SendData(packetBuilder.CGReLoginReq(), packetBuilder.GetPacket());
        }
    }

    //----------------------------------------------------------------------------------

    /// <summary>
    ///     网络断开的回调
    /// </summary>
    public override void OnDisconnect() {

        // Re-entry guard: if a warning dialog is already open, a repeated disconnect callback is
        // logged and ignored, so the running cycle is not restarted and reconnectCount is not
        // reset.
        if (WarningDialogManager.Instance().NowDialog != null) {
            Debug.LogWarning("OnDisconnect is invoked again...Please check!");
            return;
        }

        // 如果在“大厅界面”，出现断线
        if (selectRoleClone != null) {
            // In the lobby there is no retry. The player gets the reconnect-failed dialog, and its
            // OK button quits the application through OnClickAbort.
            ModuleDialogManager.OnClickOKDelegate okDel = OnClickAbort;
            ModuleDialogManager.Instance().ShowModuleDialog("static.reconnectFailed", "static.reconnectFailedTip",
                ENModuleDialogType.ModuleDlg_OK, okDel, null);
            BlockManager.Instance().CloseBlock();
            return;
        }

        // A fresh disconnect counts retries from zero and tries once at once; Update repeats
        // Reconnect every CHECK_TIME seconds after that.
        reconnectCount = 0;
        Reconnect();

        // Any existing block is lifted first, then the indefinite block with the reconnecting text
        // is put up until a later Unblock from OnConnect, Reconnect or the relogin ack.
        BlockManager.Instance().Unblock();
        BlockManager.Instance().BlockForever();

        BlockManager.Instance().SetLoadingText("loading.reconnecting");
		
		// Hero data is cleared while offline; the relogin ack requests role data again, which
		// refills it.
		Hero.Instance().ClearData();
    }

    //----------------------------------------------------------------------------------
    /// <summary>
    ///     重新连线
    /// </summary>
    private void Reconnect() {             
        // Marks the cycle active and restarts the timer before anything else, so Update keeps
        // scheduling attempts even when this one returns early.
        isDisconnect = true;
        m_Elapse = 0;

        // 超过重连次数，提示
        if (reconnectCount > MAX_RECONNECT_TIMES) {
            ModuleDialogManager.OnClickOKDelegate okDel = OnClickAbort;
            ModuleDialogManager.Instance().ShowModuleDialog("static.reconnectFailed", "static.reconnectFailedTip", 
                ENModuleDialogType.ModuleDlg_OK, okDel, null);
            BlockManager.Instance().CloseBlock();
            return;
        }

        // 再次检查连线状态
        if (CSocket.Instance().IsConnect()) {
            if (selectRoleClone != null) {
                isDisconnect = false;
                BlockManager.Instance().Unblock();
            }
            else {
                PacketBuilder packetBuilder = new PacketBuilder();
                SendData(packetBuilder.CGReLoginReq(), packetBuilder.GetPacket());
            }
        }
        else {
            // 尝试重新连接            
            CSocket.Instance().Reconnect();
        }

        // Counted on every path past the cap check, including the one where the socket was already
        // connected.
        reconnectCount++;
    }

    /// <summary>
    /// Sends through Instance(), so Awake must have stored m_Instance first.
    /// </summary>
    public void SendRoleListReq() {
        PacketBuilder packetBuilder = new PacketBuilder();
        Instance().SendData(packetBuilder.CGGetRoleListReq(), packetBuilder.GetPacket());
    }

    /// <summary>
    /// The chosen role id is stored before the request goes out, so it is already recorded when the
    /// choose ack arrives.
    /// </summary>
    public void SendChooseReq(uint roleId) {
        StoredData.Instance().RoleId = roleId;
        PacketBuilder packetBuilder = new PacketBuilder();
        Instance().SendData(packetBuilder.CGLoginChooseRoleReq(roleId), packetBuilder.GetPacket());
    }    

    /// <summary>
    /// Returns whatever SendData reports for the role-data request; the callers in this class
    /// ignore the result.
    /// </summary>
    public bool SendRoleDataReq() {
        PacketBuilder packetBuilder = new PacketBuilder();
        return SendData(packetBuilder.CGRoleDataReq(), packetBuilder.GetPacket());
    }

    /// <summary>
    /// Target of the create-role start button. It builds the nickname and a JSON head-image
    /// descriptor from the platform and the stored login type, then sends the create request with
    /// gender and profession. It returns false without sending when no create screen exists or a
    /// required name is empty; the reply goes to _ProcessCreateAck.
    /// </summary>
    public bool SendCreateRole() {
        PacketBuilder packetBuilder = new PacketBuilder();

        if (createRoleClone == null)
            return false;

        SpriteLink link = createRoleClone.GetComponent<SpriteLink>();

        string nickName = string.Empty;
        string headerImg = string.Empty;
        string headerImgExt = string.Empty;
        // Key/value pairs encoded by MiniJSON into headerImgExt; which keys are filled depends on
        // the login type.
        Hashtable argJon = new Hashtable();

        // 通过SotreData构造角色创建名字
        nickName = StoredData.Instance().GetValueByKey(Consts.Store_NickName);
        // The stored login type must parse as an int, since int.Parse throws otherwise; its value
        // picks the switch case below.
        int loginType = int.Parse(StoredData.Instance().GetValueByKey(Consts.Store_LoginType));
        string imageUrl = StoredData.Instance().GetValueByKey(Consts.Store_UploadImageUrl);
        // On iPhone the login type picks the name source: case 0 reads the typed name from the
        // screen, the social logins keep the stored name, and types that are not listed send an
        // empty headerImgExt.
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            switch (loginType) {
                case 0:
                    SpriteText nickText = link.GetSpriteText("name");
                    nickName = nickText.Text;
                    if (string.IsNullOrEmpty(nickName)) {
                        ModuleDialogManager.Instance().ShowModuleDialog("static.nameIsNullTip", "static.nameIsNullInfo", ENModuleDialogType.ModuleDlg_OK);
                        return false;
                    }
                    // Remote image descriptor: type is the enum's int value written as a string,
                    // and url is the stored upload base followed by the default icon name.
                    argJon["type"] = string.Empty + (int)Consts.ImageType.RemoteImage;
                    argJon["url"] = string.Empty + imageUrl + Consts.DefaultIcon;
                    headerImgExt = MiniJSON.jsonEncode(argJon);
                    break;
                // An empty stored name is replaced by a fixed placeholder name, so creation goes
                // ahead without a dialog.
                case 3: //新浪微博
                    if (string.IsNullOrEmpty(nickName)) {
                        nickName = "KOMPlayer";
                    }
                    argJon["type"] = string.Empty + (int)Consts.ImageType.RemoteImage;
                    argJon["url"] = string.Empty + imageUrl + Consts.DefaultIcon;
                    headerImgExt = MiniJSON.jsonEncode(argJon);
                    break;
                case 6: //facebook
                    if (string.IsNullOrEmpty(nickName)) {
                        nickName = "KOMPlayer";
                    }
                    argJon["type"] = string.Empty + (int)Consts.ImageType.RemoteImage;
                    argJon["url"] = string.Empty + imageUrl + Consts.DefaultIcon;
                    headerImgExt = MiniJSON.jsonEncode(argJon);
                    break;
                // This case performs no name check; the stored name is sent as it is.
                case 4: //QQ微博
                    argJon["type"] = string.Empty + (int)Consts.ImageType.RemoteImage;
                    argJon["url"] = string.Empty + imageUrl + Consts.DefaultIcon;
                    headerImgExt = MiniJSON.jsonEncode(argJon);
                    break;
                // This login type sends its stored uin and checksum with the online-image type
                // instead of a url, and the name check here only rejects a name equal to the empty
                // string.
                case 2://91
                    if (nickName == string.Empty) {
                        ModuleDialogManager.Instance().ShowModuleDialog("static.nameIsNullTip", "static.nameIsNullInfo", ENModuleDialogType.ModuleDlg_OK);
                        return false;
                    }
                    string uin91 = StoredData.Instance().GetValueByKey(Consts.Store_91_Uin);
                    string checkSum91 = StoredData.Instance().GetValueByKey(Consts.Store_91_CheckSum);
                    argJon["type"] = string.Empty + (int)Consts.ImageType.OnlineImage;
                    argJon["uin"] = string.Empty + uin91;
                    argJon["checkSum"] = string.Empty + checkSum91;
                    headerImgExt = MiniJSON.jsonEncode(argJon);
                    break;
                case 10: //guest
                    argJon["type"] = string.Empty + (int)Consts.ImageType.RemoteImage;
                    argJon["url"] = string.Empty + imageUrl + Consts.DefaultIcon;
                    headerImgExt = MiniJSON.jsonEncode(argJon);
                    break;
            }
        }
        else if (Application.platform == RuntimePlatform.Android) {
            switch (loginType) {
                case 2://91
                    if (nickName == string.Empty) {
                        ModuleDialogManager.Instance().ShowModuleDialog("static.nameIsNullTip", "static.nameIsNullInfo", ENModuleDialogType.ModuleDlg_OK);
                        return false;
                    }
                    string uin91 = StoredData.Instance().GetValueByKey(Consts.Store_91_Uin);
                    string checkSum91 = StoredData.Instance().GetValueByKey(Consts.Store_91_CheckSum);
                    argJon["type"] = string.Empty + (int)Consts.ImageType.OnlineImage;
                    argJon["uin"] = string.Empty + uin91;
                    argJon["checkSum"] = string.Empty + checkSum91;
                    headerImgExt = MiniJSON.jsonEncode(argJon);
                    break;
                case 7://sina
                case 8://qq
                case 9://felink
                    argJon["type"] = string.Empty + (int)Consts.ImageType.RemoteImage;
                    argJon["url"] = string.Empty + imageUrl + Consts.DefaultIcon;
                    headerImgExt = MiniJSON.jsonEncode(argJon);
                    break;
            }
        }
        else {
            // Other platforms only build an image descriptor in the editor, where the typed name
            // is used; outside the editor the stored name is sent with an empty headerImgExt.
            if (Application.isEditor) {
                SpriteText nickText = link.GetSpriteText("name");
                nickName = nickText.Text;
                if (string.IsNullOrEmpty(nickName)) {
                    ModuleDialogManager.Instance().ShowModuleDialog("static.nameIsNullTip", "static.nameIsNullInfo", ENModuleDialogType.ModuleDlg_OK);
                    return false;
                }
                argJon["type"] = string.Empty + (int)Consts.ImageType.RemoteImage;
                argJon["url"] = string.Empty + imageUrl + Consts.DefaultIcon;
                headerImgExt = MiniJSON.jsonEncode(argJon);
            }
        }        
        
        // Names longer than MAX_RECONNECT_TIMES characters are cut to that length: with 10, a
        // 14-character name keeps its first 10.
        if (nickName.Length > MAX_RECONNECT_TIMES) {
            nickName = nickName.Substring(0, MAX_RECONNECT_TIMES);
        }
        // The request carries the int gender and profession last set by ShowCreateRole or
        // OnSelectRole.
        SendData(packetBuilder.CGCreateReq(nickName, gender, profession, headerImgExt), packetBuilder.GetPacket());
        return true;
    }

    /// <summary>
    /// On success the create screen is removed and role data requested, continuing login the same
    /// way as the choose path; on error the screen stays up after the dialog.
    /// </summary>
    private void _ProcessCreateAck(object GotObj) {
        GC_CREATE_ACK data = (GC_CREATE_ACK)GotObj;

        if (data.dwErrCode != 0) {
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            Utility.DebugStr("Create Failed, ErrorCode: " + data.dwErrCode);
            return;
        }

        DestroyCreateRole();
        SendRoleDataReq();
    }

    /// <summary>
    /// On failure it shows the reconnect-failed dialog whose OK quits. On success it stores the new
    /// session and role id, lifts the block and requests role data again, then closes every open
    /// panel, dialog, task animation, personal instance and help module so that no UI from before
    /// the disconnect stays open.
    /// </summary>
    private void _ProcessLoginAck(object GotObj) {
        GC_LOGIN_ACK data = (GC_LOGIN_ACK)GotObj;

        if (data.dwErrCode != 0) {
            Utility.DebugStr("Relogin Failed, ErrorCode: " + data.dwErrCode);

            ModuleDialogManager.OnClickOKDelegate okDel = OnClickAbort;
            ModuleDialogManager.Instance().ShowModuleDialog("static.reconnectFailed", "static.reconnectFailedTip", ENModuleDialogType.ModuleDlg_OK, okDel, null);
            BlockManager.Instance().CloseBlock();
            return;
        }
        Debug.Log("RoleId: " + data.dwRoleId + ". ReLogin session received.");
        // The session arrives as bytes and is kept in StoredData as a string.
        StoredData.Instance().SessionId = Utility.BytesToString(data.szReLoginSession);
        StoredData.Instance().RoleId = data.dwRoleId;        

        Debug.Log("ReLogin Successfully!");
        BlockManager.Instance().Unblock();        
        SendRoleDataReq();

        //drop foucsobject
        UIManager.instance.FocusObject = null;
        MoveManager.Instance().CloseAll();
        ModuleDialogManager.Instance().CloseDialog();
        SecondModuleDialogManager.Instance().CloseDialog();
        QuestTask.DestroyAnimStatic();
        GuildTask.DestroyAnimStatic();

        if (PersonalInstance.Instance()) {
            PersonalInstance.Instance().OnClickClose(null);
        }

        HelpManager.Instance().FinishHelpModule();
        // Ends the reconnect cycle, so Update stops calling Reconnect.
        isDisconnect = false;
    }

    /// <summary>
    /// Exactly one role is chosen at once without showing a list; more than one opens the
    /// role-select screen; zero roles is only logged and login stops here.
    /// </summary>
    private void _ProcessGetRoleListAck(object GotObj) {
        GC_GET_ROLE_LIST_ACK data = (GC_GET_ROLE_LIST_ACK)GotObj;
        if (data.dwErrCode != 0) {            
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        if (data.dwCount == 1) {
            SendChooseReq(data.stRoleList[0].dwRoleId);
        }
        else if (data.dwCount > 1) {
            ShowRoleSelect(data);
        }
        else {
            Debug.LogError("Terrible, no roleId?");
        }
    }

    /// <summary>
    /// Removes the role-select screen and requests role data. Once the screen is destroyed
    /// selectRoleClone compares null, so later disconnects take the relogin path.
    /// </summary>
    private void _ProcessLoginChooseRoleAck(object GotObj) {
        GC_LOGIN_CHOOSE_ROLE_ACK data = (GC_LOGIN_CHOOSE_ROLE_ACK)GotObj;

        if (data.dwErrCode != 0) {            
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        DestroySelectRole();
        SendRoleDataReq();
    }

    /// <summary>
    /// Requests the welcome file only while gotContent is unset. The URL is the stored config base,
    /// the file name and a ?p= query holding the current UTC time, so every request uses a
    /// different URL. The block taken here is lifted by WaitForRequestWelcome on each of its paths.
    /// </summary>
    private void LoadXmlForFilling() {
        if (!gotContent) {
            gotContent = true;
            //clear welcome info infinite empty problem
            string configPath = StoredData.Instance().GetValueByKey(Consts.Store_ClientConfigUrl);
            string fileName = configPath + Consts.WelcomeFile
                + "?p=" + Utility.GetNowUTC().ToString();

            WWW getter = new WWW(fileName);
            StartCoroutine(WaitForRequestWelcome(getter));
            BlockManager.Instance().Block();
        }
    }

    /// <summary>
    /// Coroutine that waits for the download, then parses it. A body containing &lt;html&gt; is
    /// logged and skipped while gotContent stays set, so it is not requested again; a failed
    /// request clears gotContent so the next role-data ack tries again.
    /// </summary>
    IEnumerator WaitForRequestWelcome(WWW www) {
        yield return www;

        // check for errors
        if (www.error == null) {
            if (www.text.IndexOf("<html>") != -1) {
                // The block taken in LoadXmlForFilling is lifted on this path too.
                BlockManager.Instance().Unblock();
                Debug.LogWarning("Recv html. WWW Text: " + www.text + ". File: " + Consts.WelcomeFile);
            }
            else {
                BlockManager.Instance().Unblock();
                string fileText = www.text;
                // A leading UTF-8 byte order mark is removed before parsing: every byte after the
                // first three moves down three places and the shorter array is turned back into
                // text.
                byte[] bytes = Utility.StringToBytes(fileText);
                byte[] Bytes = new byte[bytes.Length - 3];
                if (bytes[0] == 0xef && bytes[1] == 0xbb && bytes[2] == 0xbf) {
                    for (int i = 0; i < bytes.Length - 3; i++) {
                        Bytes[i] = bytes[i + 3];
                    }
                    fileText = Utility.BytesToString(Bytes);
                }
                ParseWelcomeFile(fileText);
            }
        }
        else {
            gotContent = false;
            if (www != null) {
                Debug.LogWarning("WWW url: " + www.url + ". error: " + www.error);
                BlockManager.Instance().Unblock();
            }
        }
    }

    /// <summary>
    /// Expects a welcome root with a billboard element, whose text becomes welcomeText, and a
    /// popularize element whose children each hold a text in their first child and a url in their
    /// second. XmlResolver is null, so the document cannot pull in external resources. The dialog
    /// is then shown and ShowWelcomeInfo registered as its position callback, which fills it.
    /// </summary>
    void ParseWelcomeFile(string fileText) {

        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(fileText);
        XmlNode nodeBillBoard = doc.SelectSingleNode("/welcome/billboard");
        welcomeText = nodeBillBoard.InnerText;

        XmlNode nodePopUlarize = doc.SelectSingleNode("/welcome/popularize");
        XmlNodeList contentList = nodePopUlarize.ChildNodes;
        if (contentList != null) {
            foreach (XmlNode content in contentList) {
                XmlNodeList contentProperty = content.ChildNodes;
                PopularizeContent info = new PopularizeContent();
                info.contentText = contentProperty.Item(0).InnerText;
                info.contentUrl = contentProperty.Item(1).InnerText;
                PopularizeArray.Add(info);
            }
        }

        // The welcome prefab is instantiated once and reused on later parses.
        if (welcomeObj == null) {
            welcomeObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_76Welcome)) as GameObject;
        }
        SpriteLink link = welcomeObj.GetComponent<SpriteLink>();
        UIButton closeBtn = link.GetButton("exitBtn"); 
        SecondModuleDialogManager.Instance().ShowCustomModuleDialog(welcomeObj, closeBtn);
        SecondModuleDialogManager.OnPositionDelegate pd = ShowWelcomeInfo;
        SecondModuleDialogManager.Instance().SetOnPositionDelegate(pd);
    }

    /// <summary>
    /// Fills the welcome dialog: the billboard text goes into the info label, the container into
    /// the welcome scroll, and one item per PopularizeArray entry into the pop scroll, each
    /// parented under welcomeObj. Only each entry's text is shown; the item's button is hidden by
    /// scaling it to zero. It relies on welcomeObj having been set by ParseWelcomeFile.
    /// </summary>
    public void ShowWelcomeInfo() {
        SpriteLink link = welcomeObj.GetComponent<SpriteLink>();
        SpriteText txtLabel = link.GetSpriteText("info");
        LanguageManager.Instance().SetSpriteText(txtLabel, welcomeText);
        UIScrollList scroll = link.GetScroll("welcome");
        UIListItemContainer listItemContainer = link.GetTransform("container").GetComponent<UIListItemContainer>();

        // The container scans its children before it is added, so the scroll receives it with its
        // child controls already collected.
        listItemContainer.ScanChildren();

        scroll.AddItem(listItemContainer);
        scroll.ScrollToItem(0,0.5f);

        UIScrollList popScroll = link.GetScroll("pop");
        for (int i = 0; i < PopularizeArray.Count; i++) {
            GameObject requestItem = Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_64Welcome_Res)) as GameObject;
            SpriteLink requestLink = requestItem.GetComponent<SpriteLink>();
            SpriteText txtLabel2 = requestLink.GetSpriteText("info");
            LanguageManager.Instance().SetSpriteText(txtLabel2, (PopularizeArray[i] as PopularizeContent).contentText);
            UIButton btn = requestLink.GetButton("btn");
            btn.gameObject.transform.localScale = Vector3.zero;
            requestItem.transform.parent = welcomeObj.transform;
            popScroll.AddItem(requestItem);
        }

        popScroll.ScrollToItem(0,0.5f);

 
    }

    void OnClickCheckOnePop(IUIObject sender) {

        UIButton b = sender as UIButton;
     }

    /// <summary>
    /// OK handler of every reconnect-failed dialog in this class: it quits the application.
    /// </summary>
    void OnClickAbort() {
        Application.Quit();
    }

	/// <summary>
	/// The server asks for a new role: any previous create screen is removed first so only one
	/// exists, then a new one is shown and isFirstPlay is set.
	/// </summary>
	private void _ProcessNeedCreateNtf(object GotObj) {
        Utility.DebugStr("Create NTF");
        BlockManager.Instance().Unblock();

        DestroyCreateRole();

        ShowCreateRole();
        isFirstPlay = true;
	}

    /// <summary>
    /// Builds the create-role screen: tip, stored nickname, start button and six radio buttons
    /// covering both genders of the three jobs, each carrying its NewRoleInfo.
    /// </summary>
    void ShowCreateRole() {
        createRoleClone = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_01CreateCharactor)) as GameObject;
        createRoleClone.transform.localPosition = new Vector3(0, 0, -200);

        SpriteLink link = createRoleClone.GetComponent<SpriteLink>();
  
        roleTip = link.GetSpriteText("tip");
        LanguageManager.Instance().SetSpriteTextWithStringId(roleTip, "static.warriorTip");

        SpriteText nickText = link.GetSpriteText("name");       

        LanguageManager.Instance().SetSpriteText(nickText, StoredData.Instance().GetValueByKey(Consts.Store_NickName));

        // The nickName transform is active only while the name label is empty.
        Transform emptyTransform = link.GetTransform("nickName");

        if (string.IsNullOrEmpty(nickText.Text)) {
            emptyTransform.gameObject.SetActiveRecursively(true);
        }
        else {
            emptyTransform.gameObject.SetActiveRecursively(false);
        }


        // The start button calls SendCreateRole by its string name on this object, so renaming
        // that method needs this string changed as well.
        UIButton startBtn = link.GetButton("startBtn");
        startBtn.scriptWithMethodToInvoke = this;
        startBtn.methodToInvoke = "SendCreateRole";

        EZValueChangedDelegate del = null;
        UIRadioBtn roleBtn = link.GetRadioBtn("role1Btn");
        del = OnSelectRole;
        roleBtn.SetValueChangedDelegate(del);
        // This first button is the default selection, so gender and profession are set directly to
        // 0 and 1 here; OnSelectRole replaces them from a button's NewRoleInfo once a selection
        // changes.
        roleBtn.Data = new NewRoleInfo(EN_Gender.GENDER_MALE, EN_Job.Job_Spartian);
        roleBtn.defaultValue = true;
        gender = 0;
        profession = 1;

        roleBtn = link.GetRadioBtn("role2Btn");
        del = OnSelectRole;
        roleBtn.SetValueChangedDelegate(del);
        roleBtn.Data = new NewRoleInfo(EN_Gender.GENDER_FEMALE, EN_Job.Job_Spartian);

        roleBtn = link.GetRadioBtn("role3Btn");
        del = OnSelectRole;
        roleBtn.SetValueChangedDelegate(del);
        roleBtn.Data = new NewRoleInfo(EN_Gender.GENDER_MALE, EN_Job.Job_Athenian);

        roleBtn = link.GetRadioBtn("role4Btn");
        del = OnSelectRole;
        roleBtn.SetValueChangedDelegate(del);
        roleBtn.Data = new NewRoleInfo(EN_Gender.GENDER_FEMALE, EN_Job.Job_Athenian);

        roleBtn = link.GetRadioBtn("role5Btn");
        del = OnSelectRole;
        roleBtn.SetValueChangedDelegate(del);
        roleBtn.Data = new NewRoleInfo(EN_Gender.GENDER_MALE, EN_Job.Job_Persian);

        roleBtn = link.GetRadioBtn("role6Btn");
        del = OnSelectRole;
        roleBtn.SetValueChangedDelegate(del);
        roleBtn.Data = new NewRoleInfo(EN_Gender.GENDER_FEMALE, EN_Job.Job_Persian);
    }

    /// <summary>
    /// Removes the create screen when one exists. The field is not reset; Unity's equality makes a
    /// destroyed object compare null afterwards.
    /// </summary>
    void DestroyCreateRole() {
        if (createRoleClone != null) {
            Destroy(createRoleClone.gameObject);
        }
    }

    /// <summary>
    /// Unboxes the NewRoleInfo stored in the clicked radio button, copies its gender and job into
    /// the fields that SendCreateRole sends, and rewrites the tip for that job.
    /// </summary>
    void OnSelectRole(IUIObject sender) {
        NewRoleInfo roleInfo = (NewRoleInfo)((UIRadioBtn)sender).Data;
        gender = (int)roleInfo.gender;
        profession = (int)roleInfo.profession;

        if (profession == (int)EN_Job.Job_Spartian) {
            LanguageManager.Instance().SetSpriteTextWithStringId(roleTip, "static.warriorTip");
        }

        if (profession == (int)EN_Job.Job_Persian) {
            LanguageManager.Instance().SetSpriteTextWithStringId(roleTip, "static.archerTip");
        }

        if (profession == (int)EN_Job.Job_Athenian) {
            LanguageManager.Instance().SetSpriteTextWithStringId(roleTip, "static.sorceressTip");
        }
    }

    /// <summary>
    /// Builds one list item per role in the ack. Each item starts with all three race tips scaled
    /// to zero, then shows the one matching byRace; roles not yet created show a placeholder name
    /// and no avatar. The first item is highlighted and its role id put in the start button's Data,
    /// so pressing start without a click chooses the first role.
    /// </summary>
    void ShowRoleSelect(GC_GET_ROLE_LIST_ACK Data) {
        selectRoleClone = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_92RoleList)) as GameObject;
        selectRoleClone.transform.localPosition = new Vector3(0, 0, -200);

        SpriteLink link = selectRoleClone.GetComponent<SpriteLink>();

        SpriteText tipText = link.GetSpriteText("tip");

        selectRoleStartPlayBtn = link.GetButton("startBtn");
        EZValueChangedDelegate del = null;
        del = OnSelectRoleClickStart;
        selectRoleStartPlayBtn.SetValueChangedDelegate(del);
        UIScrollList scroll = link.GetScroll("scrollList");

        // dwCount is the loop bound, so stRoleList must hold at least that many entries.
        for (int i = 0; i < Data.dwCount; i++) {
            LOGIN_ROLE_INFO roleData = Data.stRoleList[i];
            GameObject roleItemClone = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_93RoleListRes)) as GameObject;
            SpriteLink roleItemLink = roleItemClone.GetComponent<SpriteLink>();

            SpriteText athenianTipText = roleItemLink.GetSpriteText("athenian");
            athenianTipText.transform.localScale = Vector3.zero;
            SpriteText spartanTipText = roleItemLink.GetSpriteText("spartan");
            spartanTipText.transform.localScale = Vector3.zero;
            SpriteText persianTipText = roleItemLink.GetSpriteText("persian");
            persianTipText.transform.localScale = Vector3.zero;
            SpriteText gemText = roleItemLink.GetSpriteText("gem");
            gemText.Text = string.Empty + roleData.dwGem;
            SpriteText levelText = roleItemLink.GetSpriteText("level");
            levelText.Text = string.Empty + roleData.wLevel;
            SpriteText nameText = roleItemLink.GetSpriteText("name");

            if (roleData.byCreated == (byte)EN_Created.NotCreated) {
                LanguageManager.Instance().SetSpriteTextWithStringId(nameText, "static.chooseChar.notCreated");
            }
            else {
                LanguageManager.Instance().SetSpriteText(nameText, Utility.BytesToString(roleData.szName));
                PackedSprite picHole = roleItemLink.GetPackedSprite("icon");
                // The avatar is a paused packed-sprite animation whose frame is picked from the
                // role's gender and race.
                picHole.PlayAnim(0);
                picHole.PauseAnim();
                picHole.SetCurFrame(Consts.GetRoleAvatar(roleData.byGender, roleData.byRace));

                if (roleData.byRace == (byte)EN_Job.Job_Spartian) {
                    spartanTipText.transform.localScale = Vector3.one;
                }
                if (roleData.byRace == (byte)EN_Job.Job_Persian) {
                    persianTipText.transform.localScale = Vector3.one;
                }
                if (roleData.byRace == (byte)EN_Job.Job_Athenian) {
                    athenianTipText.transform.localScale = Vector3.one;
                }
            }

            UIButton roleBtn = roleItemLink.GetButton("btn");

            // The whole role info is stored on the button, so OnRoleSelectClick can read race and
            // id back from it.
            roleBtn.Data = roleData;

            del = OnRoleSelectClick;
            roleBtn.SetValueChangedDelegate(del);
            // Every created button is kept so that a later click can set all the others back to
            // normal.
            allRoleButtons.Add(roleBtn);
            if (i == 0) {
                roleBtn.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
                selectRoleStartPlayBtn.Data = roleData.dwRoleId;
                if (roleData.byRace == (byte)EN_Job.Job_Spartian) {
                    LanguageManager.Instance().SetSpriteTextWithStringId(tipText, "static.warriorTip");
                }
                if (roleData.byRace == (byte)EN_Job.Job_Persian) {
                    LanguageManager.Instance().SetSpriteTextWithStringId(tipText, "static.archerTip");
                }
                if (roleData.byRace == (byte)EN_Job.Job_Athenian) {
                    LanguageManager.Instance().SetSpriteTextWithStringId(tipText, "static.sorceressTip");
                }
            }
            scroll.AddItem(roleItemClone);
        }
    }

    void DestroySelectRole() {
        if (selectRoleClone != null) {
            Destroy(selectRoleClone.gameObject);
        }
    }

    /// <summary>
    /// Reads the LOGIN_ROLE_INFO from the clicked button, updates the tip for its race, moves its
    /// role id into the start button's Data, and sets the clicked button active and every other
    /// button normal, leaving one highlighted role.
    /// </summary>
    void OnRoleSelectClick(IUIObject sender) {
        UIButton at = sender as UIButton;
        LOGIN_ROLE_INFO roleData = (sender as IEZDragDrop).Data as LOGIN_ROLE_INFO;
        // Clicks that arrive after the screen is gone do nothing further.
        if (selectRoleClone == null) return;
        SpriteLink link = selectRoleClone.GetComponent<SpriteLink>();
        SpriteText tipText = link.GetSpriteText("tip");
        if (roleData.byRace == (byte)EN_Job.Job_Spartian) {
            LanguageManager.Instance().SetSpriteTextWithStringId(tipText, "static.warriorTip");
        }
        if (roleData.byRace == (byte)EN_Job.Job_Persian) {
            LanguageManager.Instance().SetSpriteTextWithStringId(tipText, "static.archerTip");
        }
        if (roleData.byRace == (byte)EN_Job.Job_Athenian) {
            LanguageManager.Instance().SetSpriteTextWithStringId(tipText, "static.sorceressTip");
        }

        if (selectRoleStartPlayBtn) {
            selectRoleStartPlayBtn.Data = roleData.dwRoleId;
        }

        foreach (UIButton btn in allRoleButtons) {
            if (at == btn) {
                at.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
            }
            else {
                btn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
            }
        }
    }

    /// <summary>
    /// Data must hold a boxed uint, which ShowRoleSelect and OnRoleSelectClick store from dwRoleId;
    /// any other boxed type makes this unbox throw.
    /// </summary>
    void OnSelectRoleClickStart(IUIObject sender) {
        uint roleId = (uint)((IEZDragDrop)sender).Data;
        SendChooseReq(roleId);
    }

    /// <summary>
    /// Login step after choose or create: stores role info and props on Hero, then on iPhone
    /// registers the device token, queries the personal instance state, and loads the welcome file
    /// unless the help flow is running.
    /// </summary>
    private void _ProcessRoleDataAck(object GotObj) {
        GC_ROLEDATA_ACK data = (GC_ROLEDATA_ACK)GotObj;
        Hero.Instance().SetRoleInfo(data.stRoleInfo, data.stRoleProp);
        
        Utility.DebugStr("RoleData got, role name: " + Hero.Instance().Name);
        PacketBuilder packetBuilder = new PacketBuilder();
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            string CanPush = StoredData.Instance().GetValueByKey(Consts.Store_CanPush);
            // Push counts as enabled only when the stored flag is set and parses to nonzero;
            // otherwise an empty token is registered. A non-numeric flag makes int.Parse throw.
            if (!string.IsNullOrEmpty(CanPush) && int.Parse(CanPush) != 0) {
                string devicetoken = StoredData.Instance().GetValueByKey(Consts.Store_DeviceToken);
                Instance().SendData(packetBuilder.CGRegDeviceToken(devicetoken), packetBuilder.GetPacket());
            }
            else {
                Instance().SendData(packetBuilder.CGRegDeviceToken(string.Empty), packetBuilder.GetPacket());
            }
        }

        Instance().SendData(packetBuilder.CGQueryFBStateReq(), packetBuilder.GetPacket());

        Debug.Log("Here Show Welcome Interface...");

        // While help is running the welcome file is not fetched, and gotContent stays unset, so a
        // later role-data ack can still fetch it.
        if (!HelpManager.Instance().IsInHelp()) {
            LoadXmlForFilling();
        }
    }

    /// <summary>
    /// Initial lists sent after login go straight into Hero; these packets carry no error code to
    /// check.
    /// </summary>
    private void _ProcessFollowsInit(object GotObj) {
        GC_FOLLOWS_INIT data = (GC_FOLLOWS_INIT)GotObj;
        Hero.Instance().SetFollows(data);
        Utility.DebugStr("Follows got!");
    }

    private void _ProcessFollowersInit(object GotObj) {
        GC_FOLLOWERS_INIT data = (GC_FOLLOWERS_INIT)GotObj;
        Hero.Instance().SetFans(data);
        Utility.DebugStr("Followers got!");
    }
    
    private void _ProcessEquipsAck(object GotObj) {
        GC_EQUIPS_ACK data = (GC_EQUIPS_ACK)GotObj;
        Hero.Instance().SetEquip(data);
        Utility.DebugStr("Equips got!");
    }

    private void _ProcessSkillsAck(object GotObj) {
        GC_SKILLS_ACK data = (GC_SKILLS_ACK)GotObj;
        Hero.Instance().SetSkills(data);
        Utility.DebugStr("Skills got!");
    }

    private void _ProcessItemsAck(object GotObj) {
        GC_ITEMS_ACK data = (GC_ITEMS_ACK)GotObj;
        Hero.Instance().SetItem(data);
        Utility.DebugStr("Items got!");
    }

    /// <summary>
    /// Incremental role updates are applied by Hero without any UI work here.
    /// </summary>
    private void _ProcessRoleDataSync(object GotObj) {
        GC_ROLEDATA_SYNC data = (GC_ROLEDATA_SYNC)GotObj;
        Hero.Instance().SyncRoleData(data);
    }

    private void _ProcessRoleQWDataSync(object GotObj) {
        GC_ROLEQWDATA_SYNC data = (GC_ROLEQWDATA_SYNC)GotObj;
        Hero.Instance().SyncRoleQWData(data);
    }

    /// <summary>
    /// On success it updates Hero's name and image from the ack's byte fields, shows the shared
    /// success prompt, then lets AccountManager and Hero react when they exist.
    /// </summary>
    private void _ProcessChangeNameImageAck(object GotObj) {
        GC_CHANGE_NAME_IMAGE_ACK data = (GC_CHANGE_NAME_IMAGE_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }
        Hero.Instance().OnChangeNameImage(Utility.BytesToString(data.szNick), Utility.BytesToString(data.szImage));
        GameObject effObj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_44ActionSucEffect) as GameObject;
        GameObject eat = Instantiate(effObj) as GameObject;
        SpriteLink link = eat.GetComponent<SpriteLink>();
        SpriteText providerText = link.GetSpriteText("content");
        LanguageManager.Instance().SetSpriteTextWithStringId(providerText, "feedback.changeNameImage.success");
        if (AccountManager.Instance()) {
            AccountManager.Instance().OnChangeNameAck();
        }
        if (Hero.Instance()) {
            Hero.Instance().OnChangeImageSuccess();
        }
    }

    /// <summary>
    /// Plays the level-up animation, queues a help trigger for the new level and fills the rewards
    /// container if one is open. Levels listed in LevelUpSysInfo also produce a local system notice
    /// with id 32 and the current UTC time, which is counted and saved only when NtfManager accepts
    /// it.
    /// </summary>
    void _ProcessLevelUpNtf(object GotObj) {
        GC_LEVELUP_NTF data = (GC_LEVELUP_NTF)GotObj;
        GameObject LevelUpClone = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Level_UP)) as GameObject;
        LevelUpClone.transform.localPosition = new Vector3(0, 0, -1200);
        HelpModuleTriggerCondition cond = new HelpModuleTriggerCondition();
        cond.condType = HelpModuleTriggerConditionType.Cond_Level;
        cond.condValue = (int)data.wLevel;

        HitDestroyWhenAnimEnd.PushLevelAndTaskHelpModuleTrigger(cond);

        if (LevelUpRewardsContainer.Instance() != null) {
            LevelUpRewardsContainer.Instance().SetInfo(data);
        }

        // LevelUpSysInfo is keyed by the level as a string, so wLevel is converted both for the
        // lookup and for reading the text id.
        if (Consts.LevelUpSysInfo.Contains(data.wLevel.ToString())) {
            int ID = 32;
            uint timestamp = (uint)Utility.GetNowUTC();
            string LevelID = Consts.LevelUpSysInfo[data.wLevel.ToString()].ToString();
            string levelid = LanguageManager.Instance().GetTextById(LevelID);
            object InfoNtfObj = new object();
            InfoNtfObj = new NTF_System() { szMsg = System.Text.Encoding.UTF8.GetBytes(levelid) };
            bool notice = NtfManager.Instance().AddNtf((ushort)ID, timestamp, InfoNtfObj);

            if (notice) {
                Hero.Instance().CountNowAllTypeMsg(1);
                AllTypesMessageSaveFile.Instance().fwriteXml((ushort)ID, timestamp, InfoNtfObj);
            }

        }
    }

    /// <summary>
    /// Copies the new maximums, force and remaining points into Hero, then refreshes open panels
    /// and all equipment so displayed values match the server.
    /// </summary>
    private void _ProcessSetPointAck(object GotObj) {
        GC_SETPOINT_ACK data = (GC_SETPOINT_ACK)GotObj;
        Hero.Instance().HPMax = data.dwHPMax;
        Hero.Instance().SPMax = data.dwSPMax;
        Hero.Instance().EPMax = data.dwEPMax;

        Hero.Instance().m_Prop.dwForce = data.dwForce;
        Hero.Instance().m_Prop.dwPoints = data.dwLeftPoints;

        if (SetPointPanel.Instance() != null) {
            SetPointPanel.Instance().ResetPoints();
        }
        if (StatusPanel.Instance() != null) {
            StatusPanel.Instance().Refresh();
        }

        Hero.Instance().RefreshAllEquips();

        UnityEngine.Object obj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_16AddPoint);
        if (obj != null) {
            GameObject addPointObj = Instantiate(obj) as GameObject;
            addPointObj.transform.localPosition = new Vector3(0, 0, -850);
        }
    }

    /// <summary>
    /// The buy effect plays only for items whose new total exceeds what the hero holds now.
    /// Example: holding 2, an ack with 1 bound and 3 unbound gives 4, so the effect plays; gold and
    /// counts are then overwritten with the server's values.
    /// </summary>
    private void _ProcessBuyItemAck(object GotObj) {
        GC_BUY_ITEM_ACK data = (GC_BUY_ITEM_ACK)GotObj;
        Utility.DebugStr("Buy item: " + data.dwTemplateId + " error code: " + data.dwErrCode + " Item count: " + (data.dwBindedCount + data.dwUnbindedCount));

        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }
        // This comparison runs before RefreshItem below; moving the refresh above it would make
        // both totals equal and the effect would never play.
        if (Consts.IsItem(data.dwTemplateId) && (Hero.Instance().GetItemAmountByID(data.dwTemplateId) < data.dwBindedCount + data.dwUnbindedCount)) {
            UnityEngine.Object obj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_30Buy);
            if (obj != null) {
                GameObject BuyobyObj = Instantiate(obj) as GameObject;
                BuyobyObj.transform.localPosition = new Vector3(0, 0, -850);
            }
        }
        Hero.Instance().Gold = data.dwGold;
        Hero.Instance().RefreshItem(data.dwTemplateId, data.dwBindedCount, data.dwUnbindedCount);
    }

    /// <summary>
    /// Same refresh as buying but without an effect; gold and counts both come from the server.
    /// </summary>
    private void _ProcessSellItemAck(object GotObj) {
        GC_SELL_ITEM_ACK data = (GC_SELL_ITEM_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        Utility.DebugStr("Buy item: " + data.dwTemplateId + " error code: " + data.dwErrCode);

        Hero.Instance().Gold = data.dwGold;
        Hero.Instance().RefreshItem(data.dwTemplateId, data.dwBindedCount, data.dwUnbindedCount);

    }

    /// <summary>
    /// Only ordinary items get the use effect; counts are set from the ack in either case.
    /// </summary>
    private void _ProcessItemUseAck(object GotObj) {
        GC_ITEM_USE_ACK data = (GC_ITEM_USE_ACK)GotObj;

        Utility.DebugStr("Use item: " + data.dwTemplateId + " error code: " + data.dwErrCode);

        if (data.dwErrCode != 0) {
            Utility.DebugStr("Use item failed, errorcode: " + data.dwErrCode);
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }
        if (Consts.IsOrdinaryItem(data.dwTemplateId)) {
            GameObject useClone = Instantiate(Resources.Load(Consts.EffectPrefabPath + Consts.Effect_43Use)) as GameObject;
            if (useClone) {
                useClone.transform.localPosition = new Vector3(0, 0, -850);
            }
        }
        Hero.Instance().RefreshItem(data.dwTemplateId, data.dwBindedCount, data.dwUnbindedCount);
    }   

    /// <summary>
    /// While the chest panel from an earlier ack is still open, a new ack is dropped entirely,
    /// including its count refresh. Otherwise the panel shows gold, the gained item or equip and
    /// its icon, and the chest and reward counts are then both set from the ack.
    /// </summary>
    private void _ProcessOpenTreasureChestAck(object GotObj) {
        if (boxObj) {
            return;
        }
        GC_OPEN_TREASURE_CHEST_ACK data = (GC_OPEN_TREASURE_CHEST_ACK)GotObj;
        if (data.dwErrCode != 0) {
            Utility.DebugStr("Use item failed, errorcode: " + data.dwErrCode);
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }
        if (boxObj == null) {
            boxObj = Instantiate(Resources.Load(Consts.EffectPrefabPath + Consts.Effect_21Box)) as GameObject;
        }
        boxObj.transform.localPosition = new Vector3(0, 0, -850);
 
        SpriteLink link = boxObj.GetComponent<SpriteLink>();

        SpriteText goldText = link.GetSpriteText("gold");

        goldText.Text = string.Empty + data.dwGold;

        SpriteText itemNumText = link.GetSpriteText("awarditemNum");
        uint bindNum = Hero.Instance().GetItemOrEquipBindedCountById(data.dwAwardItemId);
        uint unbindNum = Hero.Instance().GetItemOrEquipUnbindedCountById(data.dwAwardItemId);
        // Gained amount is the ack's new total minus the counts held now, so this must run before
        // the RefreshItem calls at the end. Example: holding 1 bound and 2 unbound, an ack with 2
        // and 4 shows 3.
        itemNumText.Text = string.Empty + (data.dwBindedItemCount + data.dwUnbindedItemCount - bindNum - unbindNum);

        SpriteText rewardName = link.GetSpriteText("awardName");

        PackedSprite icon = link.GetPackedSprite("itemIcon");

        // All three icons start hidden; only those for the reward's kind are shown again below.
        icon.gameObject.SetActiveRecursively(false);

        PackedSprite equipicon = link.GetPackedSprite("equipIcon");

        equipicon.gameObject.SetActiveRecursively(false);

        PackedSprite iconrank = link.GetPackedSprite("itemRank");

        iconrank.gameObject.SetActiveRecursively(false);

        if (Consts.IsItem(data.dwAwardItemId)) {

            iconrank.gameObject.SetActiveRecursively(true);
            icon.gameObject.SetActiveRecursively(true);

            SItemTemplate itemData = ConfigInstance.Instance().GetItemTemplate(data.dwAwardItemId);
            if (itemData == null) {
                Debug.LogError("Item config not got:" + data.dwAwardItemId);
                // A missing template returns here, before the count refresh at the end of the
                // method.
                return;
            }
            icon.PlayAnim(0);
            icon.PauseAnim();
            // Icon ids in the config count from 1 while sprite frames count from 0, so "5" selects
            // frame 4; quality frames use the same offset.
            icon.SetCurFrame(int.Parse(itemData.strIcon) - 1);
            LanguageManager.Instance().SetSpriteTextWithStringId(rewardName, itemData.strName);
        }
        else if (Consts.IsEquip(data.dwAwardItemId)) {

            iconrank.gameObject.SetActiveRecursively(true);
            equipicon.gameObject.SetActiveRecursively(true);

            SEquipTemplate equipData = ConfigInstance.Instance().GetEquipTemplate(data.dwAwardItemId);
            if (equipData == null) {
                Debug.LogError("Equip config not got:" + data.dwAwardItemId);
                return;
            }
            equipicon.PlayAnim(0);
            equipicon.PauseAnim();
            equipicon.SetCurFrame(int.Parse(equipData.strIcon) - 1);
            iconrank.PlayAnim(0);
            iconrank.PauseAnim();
            iconrank.SetCurFrame(equipData.byQuality - 1);

            rewardName.Color = Consts.GetColorByQuality(equipData.byQuality);
            LanguageManager.Instance().SetSpriteTextWithStringId(rewardName, equipData.strName);
        }
       
        Hero.Instance().RefreshItem(data.dwChestId, data.dwBindedCount, data.dwUnbindedCount);
        Hero.Instance().RefreshItem(data.dwAwardItemId, data.dwBindedItemCount, data.dwUnbindedItemCount);        
    }

    /// <summary>
    /// Always plays the compose animation. A valid new equip id shows the success panel with name,
    /// AP, DP, icon and rank and refreshes its count; INVALID_ITEMID shows the failure effect
    /// instead. The source equip's count and the Combining panel are refreshed in both cases.
    /// </summary>
    private void _ProcessComposeEquipAck(object GotObj) {
        GC_COMPOSE_EQUIP_ACK data = (GC_COMPOSE_EQUIP_ACK)GotObj;
        Utility.DebugStr("compose equip ack. Id: " + data.dwEquipId);

        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        GameObject analyzeClone = Instantiate(Resources.Load(Consts.EffectPrefabPath + Consts.Effect_32SynthesisAni02)) as GameObject;

        if (analyzeClone) {
            analyzeClone.transform.localPosition = new Vector3(0, 0, -850);
        }
        if (data.dwEquipId != Consts.INVALID_ITEMID) {  
            GameObject obj = Instantiate(Resources.Load(Consts.EffectPrefabPath + Consts.Effect_33SynthesisSuccess)) as GameObject;
            obj.transform.localPosition = new Vector3(0, 0, -850);
            SpriteLink link = obj.GetComponent<SpriteLink>();
            SEquipTemplate template = ConfigInstance.Instance().GetEquipTemplate(data.dwEquipId);

            SpriteText nameText = link.GetSpriteText("name");
            nameText.Color = Consts.GetColorByQuality((int)template.byQuality);

            LanguageManager.Instance().SetSpriteTextWithStringId(nameText, template.strName);
            SpriteText APText = link.GetSpriteText("AP");
            APText.Text = string.Empty + template.dwAP;

            SpriteText DPText = link.GetSpriteText("DP");
            DPText.Text = string.Empty + template.dwDP;

            PackedSprite sprite = link.GetPackedSprite("icon");
            sprite.gameObject.transform.localScale = Vector3.one;
            sprite.PlayAnim(0);
            sprite.PauseAnim();

            sprite.SetCurFrame(int.Parse(template.strIcon) - 1);

            PackedSprite ranksprite = link.GetPackedSprite("rank");
            ranksprite.gameObject.transform.localScale = Vector3.one;
            ranksprite.PlayAnim(0);
            ranksprite.PauseAnim();

            ranksprite.SetCurFrame(template.byQuality - 1);

            Hero.Instance().RefreshItem(data.dwEquipId, data.dwEquipBindedCount, data.dwEquipUnbindedCount);
        }
        else {
            UnityEngine.Object obj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_34SynthesisFail);
            if (obj != null) {
                GameObject synthesisFail = Instantiate(obj) as GameObject;
                synthesisFail.transform.localPosition = new Vector3(0, 0, -850);
            }
        }

        Hero.Instance().RefreshItem(data.dwOrgEquipId, data.dwOrgEquipBindedCount, data.dwOrgEquipUnbindedCount);
        if (Combining.Instance() != null) {
            (Combining.Instance() as Combining).Refresh(data.dwOrgEquipId);
        }
    }

    /// <summary>
    /// On success gold and the skill's layer and count are set from the ack.
    /// </summary>
    private void _ProcessSkillStudyAck(object GotObj) {
        GC_SKILL_STUDY_ACK data = (GC_SKILL_STUDY_ACK)GotObj;
        Utility.DebugStr("Skill study ack. Id: " + data.dwSkillId + " Count: " + data.dwCount);

        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        Hero.Instance().Gold = data.dwGold;

        Hero.Instance().RefreshSkill(data.dwSkillId, data.wCurLayer, data.dwCount);
    }

    /// <summary>
    /// Three shortage errors get their own UI, the EP recover prompt or a friend or equip dialog,
    /// before the generic error dialog is considered; success goes to the quest panel when it is
    /// open.
    /// </summary>
    private void _ProcessQuestTaskAck(object GotObj) {
        GC_QUEST_TASK_DO_ACK data = (GC_QUEST_TASK_DO_ACK)GotObj;
        Utility.DebugStr("Do task ack. Id: " + data.dwTaskId + " Count: " + data.dwTaskParm + " ErrCode: " + data.dwErrCode);

        if (data.dwErrCode == (uint)EErrorCode.ERR_EP_NOT_ENOUGH) {
            Hero.Instance().ShowEpRecoverObj();
            return;
        }

        else if (data.dwErrCode == (uint)EErrorCode.ERR_FRIEND_NOT_ENOUGH) {
            ModuleDialogManager.Instance().ShowModuleDialog("static.friendNotEnoughTip", "static.friendNotEnough", ENModuleDialogType.ModuleDlg_OK);
            return;
        }

        else if (data.dwErrCode == (uint)EErrorCode.ERR_ITEM_NOT_ENOUGH) {
            ModuleDialogManager.Instance().ShowModuleDialog("static.equipNotEnoughTip", "static.equipNotEnoughInfo", ENModuleDialogType.ModuleDlg_OK);
            return;
        }

        else if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        if (NewQuestPanel.Instance() != null) {
            NewQuestPanel.Instance().DealQuestTaskAck(data);
        }
    }

    /// <summary>
    /// The fight target list goes to the challenges container only while it exists.
    /// </summary>
    private void _ProcessFightPlayerListAck(object GotObj) {
        GC_FIGHT_PLAYER_LIST_ACK data = (GC_FIGHT_PLAYER_LIST_ACK)GotObj;
        ChallengesContainer li = ChallengesContainer.Instance() as ChallengesContainer;
        if (li != null) {
            li.OnRecvFightPlayerList(data);
        }
    }

    /// <summary>
    /// Media queries are ignored. Mercenary queries update OtherPlayerMgr and also build an
    /// SPlayerBaseInfo so the base-info cache holds this player; AP and DP there are property plus
    /// equipment values, so 30 and 12 give 42.
    /// </summary>
    private void _ProcessQueryPlayerInfoAck(object GotObj) {
        GC_QUERY_PLAYER_INFO_ACK data = (GC_QUERY_PLAYER_INFO_ACK)GotObj;

        if (data.byType == (byte)EN_QueryType.Query_Media) {
            // skip
            return;
        }

        if (data.byType ==(byte)EN_QueryType.Query_OtherPlayerInfoMercenary) {
            OtherPlayerMgr.Instance().SetInfo(data);

            SPlayerBaseInfo baseInfo = new SPlayerBaseInfo();
            baseInfo.dwAP = data.stInfo.dwPropAP + data.stInfo.dwEquipAP;
            baseInfo.dwDP = data.stInfo.dwPropDP + data.stInfo.dwEquipDP;
            baseInfo.dwMasterId = data.stInfo.dwMasterId;
            baseInfo.qwGold = data.stInfo.qwGold;
            baseInfo.qwPrice = data.stInfo.qwHirePrice;

            baseInfo.stInfo = new PlayerDisBaseInfo();
            baseInfo.stInfo.byGender = data.stInfo.byGender;
            baseInfo.stInfo.byRace = data.stInfo.byRace;
            baseInfo.stInfo.dwGuildId = data.stInfo.dwGuildId;
            baseInfo.stInfo.dwRoleId = data.stInfo.dwRoleId;
            baseInfo.stInfo.szImage = data.stInfo.szImage;
            baseInfo.stInfo.szName = data.stInfo.szName;
            baseInfo.stInfo.wLevel = data.stInfo.wLevel;

            OtherPlayerBaseInfoMgr.Instance().OnRecvPlayerBaseInfo(baseInfo);
        }
    }

    /// <summary>
    /// Base info replies go straight into the base-info cache.
    /// </summary>
    private void _ProcessQueryPlayerBaseInfoAck(object GotObj) {
        GC_QUERY_PLAYER_BASE_INFO_ACK data = (GC_QUERY_PLAYER_BASE_INFO_ACK)GotObj;
        OtherPlayerBaseInfoMgr.Instance().OnRecvPlayerBaseInfo(data.stInfo);
    }

    /// <summary>
    /// Arena and wanted identity lists and notices are all stored by Hero.
    /// </summary>
    private void _ProcessArenaIdentityPlayerListAck(object GotObj) {
        GC_ARENA_IDENTITY_PLAYER_LIST_ACK data = (GC_ARENA_IDENTITY_PLAYER_LIST_ACK)GotObj;
        Hero.Instance().RecvArenaIdentityPlayerList(data);
    }

    private void _ProcessWantedIdentityPlayerListAck(object GotObj) {
        GC_WANTED_IDENTITY_PLAYER_LIST_ACK data = (GC_WANTED_IDENTITY_PLAYER_LIST_ACK)GotObj;
        Hero.Instance().RecvWantedIdentityPlayerList(data);
    }

    private void _ProcessPlayerArenaIdentityNotify(object GotObj) {
        GC_PLAYER_ARENA_IDENTITY_NOTIFY data = (GC_PLAYER_ARENA_IDENTITY_NOTIFY)GotObj;
        Hero.Instance().RecvPlayerArenaIdentityNotify(data);
    }

    private void _ProcessPlayerWantedIdentityNotify(object GotObj) {
        GC_PLAYER_WANTED_IDENTITY_NOTIFY data = (GC_PLAYER_WANTED_IDENTITY_NOTIFY)GotObj;
        Hero.Instance().RecvPlayerWantedDentityNotify(data);
    }

    /// <summary>
    /// HP and SP shortages open recover prompts; other errors show the dialog. On a win the
    /// target's gold is changed to nine times qwGold through ChangeOtherPlayerGold; on a loss
    /// qwGold is added through AddOtherPlayerGold. Both managers and the challenges list refresh,
    /// the battle time is saved for the target, then BattleModule shows the result.
    /// </summary>
    private void _ProcessFightAck(object GotObj) {
        GC_FIGHT_ACK data = (GC_FIGHT_ACK)GotObj;
        if (data.dwErrCode == (uint)EErrorCode.ERR_HP_NOT_ENOUGH) {
            Hero.Instance().ShowHpRecoverObj();
            return;
        }

        if (data.dwErrCode == (uint)EErrorCode.ERR_SP_NOT_ENOUGH) {
            Hero.Instance().ShowSpRecoverObj();
            return;
        }

        if (data.dwErrCode != 0) {
            Debug.Log(data.dwErrCode);
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        uint now = (uint)Utility.GetNowUTC();

        if (data.byWin != 0) {
            OtherPlayerBaseInfoMgr.Instance().ChangeOtherPlayerGold(data.dwTargetId, data.qwGold * 9);
            if (ChallengesContainer.Instance()) {
                (ChallengesContainer.Instance() as ChallengesContainer).Refresh(data.dwTargetId);
            }
            OtherPlayerMgr.Instance().ChangeOtherPlayerGold(data.dwTargetId, data.qwGold * 9);
            OtherPlayerMgr.Instance().Refresh();            
        }
        else {
            OtherPlayerBaseInfoMgr.Instance().AddOtherPlayerGold(data.dwTargetId, data.qwGold);
            if (ChallengesContainer.Instance()) {
                (ChallengesContainer.Instance() as ChallengesContainer).Refresh(data.dwTargetId);
            }
            OtherPlayerMgr.Instance().AddOtherPlayerGold(data.dwTargetId, data.qwGold);
            OtherPlayerMgr.Instance().Refresh();            
        }
        BattleTimeSaveFile.Instance().fwriteXml(data.dwTargetId, now);
        BattleModule.Instance().OnBattleResult(data.dwTargetId, data.byWin, data, EN_FightType.Fight_Normal);
    }

    /// <summary>
    /// Recover dialog button: Data must be a boxed uint template id. The use request is sent only
    /// while the hero holds at least one bound or unbound copy; both counts are uint, so the check
    /// stops only a sum of 0.
    /// </summary>
    public void OnClickUseItemRecover(IUIObject sender) {
        ModuleDialogManager.Instance().CloseDialog();
        uint iTemplateId = (uint)((IEZDragDrop)sender).Data;

        uint bindNum = Hero.Instance().GetItemBindedAmountByID(iTemplateId);
        uint unbindNum = Hero.Instance().GetItemUnbindedAmountByID(iTemplateId);
        if (bindNum + unbindNum <= 0) {
            return;
        }

        PacketBuilder packetBuilder = new PacketBuilder();
        Instance().SendData(packetBuilder.CGItemUseReq(iTemplateId), packetBuilder.GetPacket());
    }

    /// <summary>
    /// Shows the confirm dialog with the HP name and the buy price of the HP recover item's
    /// template as arguments; OK goes to OnClickBuyHPOK. The SP and EP pairs below follow the same
    /// pattern with their own item ids.
    /// </summary>
    public void OnClickBuyHP() {
        SecondModuleDialogManager.OnClickOKDelegate okDel = OnClickBuyHPOK;
        string propertyName = LanguageManager.Instance().GetTextById("static.HP");
        uint itemId = Consts.HPRECOVER_ITEMID;
        SItemTemplate template = ConfigInstance.Instance().GetItemTemplate(itemId);        
        uint Money =template.dwBuyPrice;
        object[] args = new object[] {propertyName, Money};
        SecondModuleDialogManager.Instance().ShowModuleDialog("static.recoverTip", "static.recoverInfo", ENModuleDialogType.ModuleDlg_Both, okDel, null, args);
    }

    /// <summary>
    /// Closes both dialog layers, then sends the HP quick refill only if the hero's Money is at
    /// least HPPerGem from the config constants; otherwise it returns without sending.
    /// </summary>
    public void OnClickBuyHPOK() {

        SecondModuleDialogManager.Instance().CloseDialog();
        ModuleDialogManager.Instance().CloseDialog();
        if (ConfigInstance.Instance().GetConsts.HPPerGem > Hero.Instance().Money) {
            return;
        }

        byte cardinalPoint = (byte)SE_RecoveryProp.RecoveryProp_HP;

        PacketBuilder packetBuilder = new PacketBuilder();
        Instance().SendData(packetBuilder.CGQuickRefillReq(cardinalPoint), packetBuilder.GetPacket());
    }

    public void OnClickBuySP() {

        SecondModuleDialogManager.OnClickOKDelegate okDel = OnClickBuySPOK;

        string propertyName = LanguageManager.Instance().GetTextById("static.SP");

        uint itemId = Consts.SPRECOVER_ITEMID;
        SItemTemplate template = ConfigInstance.Instance().GetItemTemplate(itemId);        
        uint Money =template.dwBuyPrice;
        object[] args = new object[] {propertyName, Money};
        SecondModuleDialogManager.Instance().ShowModuleDialog("static.recoverTip", "static.recoverInfo", ENModuleDialogType.ModuleDlg_Both, okDel, null, args);
    }

    /// <summary>
    /// Same as the HP confirm, checked against SPPerGem and sending the SP refill type.
    /// </summary>
    public void OnClickBuySPOK() {

        SecondModuleDialogManager.Instance().CloseDialog();
        ModuleDialogManager.Instance().CloseDialog();
        if (ConfigInstance.Instance().GetConsts.SPPerGem > Hero.Instance().Money) {
            return;
        }

        byte cardinalPoint = (byte)SE_RecoveryProp.RecoveryProp_SP;

        PacketBuilder packetBuilder = new PacketBuilder();
        Instance().SendData(packetBuilder.CGQuickRefillReq(cardinalPoint), packetBuilder.GetPacket());
    }

    public void OnClickBuyEP() {

        SecondModuleDialogManager.OnClickOKDelegate okDel = OnClickBuyEPOK;

        string propertyName = LanguageManager.Instance().GetTextById("static.EP");
        uint itemId = Consts.EPRECOVER_ITEMID;
        SItemTemplate template = ConfigInstance.Instance().GetItemTemplate(itemId);        
        uint Money =template.dwBuyPrice;
        object[] args = new object[] {propertyName, Money};
        SecondModuleDialogManager.Instance().ShowModuleDialog("static.recoverTip", "static.recoverInfo", ENModuleDialogType.ModuleDlg_Both, okDel, null, args);

    }

    /// <summary>
    /// Same as the HP confirm, checked against EPPerGem and sending the EP refill type.
    /// </summary>
    public void OnClickBuyEPOK() {
        SecondModuleDialogManager.Instance().CloseDialog();
        ModuleDialogManager.Instance().CloseDialog();
        if (ConfigInstance.Instance().GetConsts.EPPerGem > Hero.Instance().Money) {
            return;
        }

        byte cardinalPoint = (byte)SE_RecoveryProp.RecoveryProp_EP;

        PacketBuilder packetBuilder = new PacketBuilder();
        Instance().SendData(packetBuilder.CGQuickRefillReq(cardinalPoint), packetBuilder.GetPacket());
    }

    /// <summary>
    /// Closes the module dialog when a recover prompt is up, then pushes the store panel and
    /// selects its tab at index 1. When PushShowObj returns null nothing else happens.
    /// </summary>
    public void OnClickRechargeBtn() {
        if (hpRecoverObj || spRecoverObj) {
            ModuleDialogManager.Instance().CloseDialog();
        }
        GameObject panelPerfab = Resources.Load(Consts.UIPrefabPath + Consts.UI_48Store) as GameObject;
        GameObject scObj = MoveManager.Instance().PushShowObj(rechargeBtn, panelPerfab);
        if (scObj == null) return;
        RadioButtonTab aTab = scObj.GetComponentInChildren<RadioButtonTab>();
        aTab.defaultSelect = 1;
    }

    /// <summary>
    /// Finds this role's scene objects and gives the result to the first one that carries an
    /// OtherPlayer component, then returns, so at most one object is told. Null objects and objects
    /// without the component are skipped.
    /// </summary>
    private void _ProcessIssueWantedAck(object GotObj) {
        GC_ISSUE_WANTED_ACK data = (GC_ISSUE_WANTED_ACK)GotObj;

        ArrayList list = OtherPlayerMgr.Instance().GetOtherPlayer(data.dwWantedRoleId);
        foreach (GameObject obj in list) {
            if (obj == null) {
                continue;
            }
            OtherPlayer player = obj.GetComponent<OtherPlayer>();
            if (null == player) {
                Debug.LogError("OtherPlayer cs not found.");
                continue;
            }

            if (data.dwErrCode != 0) {
                player.WantErrorCode(data.dwErrCode);
            }
            else {
                player.OnRecvWantedConfirm(data.dwErrCode);
            }
            return;
        }
    }

    /// <summary>
    /// The wanted list goes to the wanted container when it is open.
    /// </summary>
    private void _ProcessWantedListAck(object GotObj) {
        GC_WANTED_LIST_ACK data = (GC_WANTED_LIST_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }
        WantedContainer li = WantedContainer.Instance() as WantedContainer;
        if (li != null) {
            li.OnRecvWantedPlayerInfo(data);
        }
    }

    /// <summary>
    /// Unblocks on every outcome, before the code is checked. On success a killed target is removed
    /// from the wanted list, and BattleModule shows the fight with its reward whether or not the
    /// target was killed.
    /// </summary>
    private void _ProcessKillWantedAck(object GotObj) {
        GC_KILL_WANTED_ACK data = (GC_KILL_WANTED_ACK)GotObj;
        Utility.DebugStr("Error code: " + data.dwErrCode + ". Gold got: " + data.qwReward);

        BlockManager.Instance().Unblock();

        if (data.dwErrCode == (uint)EErrorCode.ERR_SUCCESS) {
            if (data.byKilled != 0) {
                WantedContainer li = WantedContainer.Instance() as WantedContainer;
                if (li != null) {
                    li.RemoveWantedPlayer(data.dwWantedRoleId);
                }
                Utility.DebugStr("Kill wanted: " + data.dwWantedRoleId);
            }
            BattleModule.Instance().OnBattleResult(data.dwWantedRoleId, data.byKilled, data, EN_FightType.Fight_Wanted, data.qwReward);
        }
        else {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
        }
    }

    /// <summary>
    /// Arena info, challenge and log acks all check the error code first and then go to the arena
    /// container when it exists.
    /// </summary>
    private void _ProcessArenaInfoAck(object GotObj) {
        GC_ARENA_INFO_ACK data = (GC_ARENA_INFO_ACK)GotObj;
        if (data.dwErrCode != 0) {
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        if (ArenaContainer.Instance()) {
            (ArenaContainer.Instance() as ArenaContainer).OnRecvArenaInfo(data);
        }
    }

    private void _ProcessArenaChallengeAck(object GotObj) {
        GC_ARENA_CHALLENGE_ACK data = (GC_ARENA_CHALLENGE_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        if (ArenaContainer.Instance()) {
            (ArenaContainer.Instance() as ArenaContainer).OnArenaChallengeAck(data);
        }

        // The challenge result is shown against the previous winner's id with the award, even when
        // no arena container is open.
        BattleModule.Instance().OnBattleResult(data.dwOldWinnerId, data.byWin, data, EN_FightType.Fight_Arena, data.qwAward);
    }

    private void _ProcessArenaLogAck(object GotObj) {
        GC_ARENA_LOG_ACK data = (GC_ARENA_LOG_ACK)GotObj;

        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        if (ArenaContainer.Instance()) {
            (ArenaContainer.Instance() as ArenaContainer).OnRecvArenaLog(data);
        }
    }

    private void _ProcessBeWantedNtf(object GotObj) {
    }
    
    private void _ProcessMercenariesMyListAck(object GotObj) {
        GC_MERCENARYS_MY_LIST_ACK data = (GC_MERCENARYS_MY_LIST_ACK)GotObj;
        Hero.Instance().SetMercenaries(data);
        Utility.DebugStr("Mercenarys got!");
    }

    /// <summary>
    /// The hire list goes to the more-mercenaries container when it is open.
    /// </summary>
    private void _ProcessMercenaryListAck(object GotObj) {
        GC_MERCENARY_LIST_ACK data = (GC_MERCENARY_LIST_ACK)GotObj;
        MoreMercenaryContainer li = MoreMercenaryContainer.Instance() as MoreMercenaryContainer;
        if (li != null) {
            li.OnRecvMercenaries(data);
        }
    }
    
    /// <summary>
    /// On success Hero raises its mercenary limit from the ack.
    /// </summary>
    private void _ProcessAddMaxMercenaryAck(object GotObj) {
        GC_ADD_MAX_MERCENARY_ACK data = (GC_ADD_MAX_MERCENARY_ACK)GotObj;
    
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }
        Hero.Instance().AddMaxMercenary(data);
    }
    
    /// <summary>
    /// On success the mercenary is added to Hero, removed from the hire list and from every
    /// SomebodyMercenaryContainer, the status, other-player and mercenary panels refresh, and the
    /// hire effect plays.
    /// </summary>
    private void _ProcessMercenaryHireAck(object GotObj) {
        GC_MERCENARY_HIRE_ACK data = (GC_MERCENARY_HIRE_ACK)GotObj;
    
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }
        Hero.Instance().AddMercenary(data.stBaseInfo.dwRoleId, data.dwHireTime);
        MoreMercenaryContainer li = MoreMercenaryContainer.Instance() as MoreMercenaryContainer;
        if (li != null) {
            li.RemoveMercenary(data.stBaseInfo.dwRoleId);
        }

        ArrayList others = SomebodyMercenaryContainer.AllSomebodyMercContainers();
        foreach (SomebodyMercenaryContainer container in others) {
            if (container != null) {
                container.RemoveSinglePlayer(data.stBaseInfo.dwRoleId);
            }
        }
        
        if (StatusPanel.Instance() != null) {
            StatusPanel.Instance().Refresh();
        } 
        OtherPlayerMgr.Instance().Refresh();
        
        if (MercenaryPanel.Instance() != null) {
            MercenaryPanel.Instance().Refresh();
        }
        UnityEngine.Object obj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_14Hire);
        if (obj != null) {
            GameObject mercenaryObj = Instantiate(obj) as GameObject;
            mercenaryObj.transform.localPosition = new Vector3(0, 0, -850);
        }
    }

    /// <summary>
    /// Counterpart of hiring: removes the mercenary from Hero, refreshes the same panels and plays
    /// the fire effect.
    /// </summary>
    private void _ProcessMercenaryFireAck(object GotObj) {
        GC_MERCENARY_FIRE_ACK data = (GC_MERCENARY_FIRE_ACK)GotObj;

        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            Utility.DebugStr("Fire mercenary " + data.dwRoleId + "failed. ErrCode: " + data.dwErrCode);
            return;
        }
        Hero.Instance().RemoveMercenary(data.dwRoleId);
        if (StatusPanel.Instance() != null) {
            StatusPanel.Instance().Refresh();
        }
        OtherPlayerMgr.Instance().Refresh();
        
        if (MercenaryPanel.Instance() != null) {
            MercenaryPanel.Instance().Refresh();
        }
        UnityEngine.Object obj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_15Fire);
        if (obj != null) {
            GameObject fireObj = Instantiate(obj) as GameObject;
            fireObj.transform.localPosition = new Vector3(0, 0, -850);
        }
    }

    #region daily task

    /// <summary>
    /// Stores the task list on Hero, then redraws the task container when it exists.
    /// </summary>
    private void _ProcessDailyTaskListAck(object GotObj) {
        GC_DAILY_TASK_LIST_ACK data = (GC_DAILY_TASK_LIST_ACK)GotObj;
        Hero.Instance().SetDailyTasks(data);
        Utility.DebugStr("Daily Tasks got");
        if (DailyTaskContainer.Instance() != null) {
            (DailyTaskContainer.Instance() as DailyTaskContainer).ShowAllDailyTasks();
        }
    }

    /// <summary>
    /// As with quest tasks, EP and friend shortages get their own prompt before the generic dialog.
    /// </summary>
    private void _ProcessDailyTaskAck(object GotObj) {
        GC_DAILY_TASK_DO_ACK data = (GC_DAILY_TASK_DO_ACK)GotObj;

        if (data.dwErrCode == (uint)EErrorCode.ERR_EP_NOT_ENOUGH) {
            Hero.Instance().ShowEpRecoverObj();
            return;
        }

        else if (data.dwErrCode == (uint)EErrorCode.ERR_FRIEND_NOT_ENOUGH) {
            ModuleDialogManager.Instance().ShowModuleDialog("static.friendNotEnoughTip", "static.friendNotEnough", ENModuleDialogType.ModuleDlg_OK);
            return;
        }

        else if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        Hero.Instance().RefreshDailyTask(data);
    }
    
    /// <summary>
    /// On success Hero updates the task cooldown from the ack.
    /// </summary>
    private void _ProcessDailyTaskBuyAck(object GotObj) {
        GC_DAILY_TASK_BUY_ACK data = (GC_DAILY_TASK_BUY_ACK)GotObj;

        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        Hero.Instance().RefreshDailyTaskCDTime(data);
    }

    /// <summary>
    /// On success the daily maximum task count is set on Hero and the task container refreshes.
    /// </summary>
    private void _ProcessAddDailyMaxTaskCountAck(object GotObj) {
        GC_ADD_DAILY_MAX_TASK_COUNT_ACK data = (GC_ADD_DAILY_MAX_TASK_COUNT_ACK)GotObj;
        if (data.dwErrCode != 0) {
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        Hero.Instance().DailyMaxTaskTimes = data.wDailyMaxTaskCount;
        if (DailyTaskContainer.Instance() != null) {
            (DailyTaskContainer.Instance() as DailyTaskContainer).Refresh();
        }
    }

    #endregion

    /// <summary>
    /// Chat messages arrive in batches of byCount. World and system batches are filtered against
    /// WorldChatSaveFile's last saved send time and sequence, guild batches against
    /// GuildChatSaveFile. Each batch is then passed whole to its save file.
    /// </summary>
    private void _ProcessChatNtf(object GotObj) {
        GC_CHAT_NTF data = (GC_CHAT_NTF)GotObj;
        if (data.byCount == 0) {
            return;
        }

        switch (data.byType) {
            case (byte)EN_ChatType.Chat_World:
            {
                for (int i = 0; i < data.byCount; i++) {
                    uint roleid = data.stMsg[i].stBaseInfo.dwRoleId;
                    string msgInfo = Utility.BytesToString(data.stMsg[i].szMsg);
                    uint sendtime = data.stMsg[i].dwSendTime;
                    uint msgseq = data.stMsg[i].dwSeq;

                    // Dedup rule: older send times are skipped, and at the saved time only
                    // sequences above the saved one pass. Example: saved time 100 and sequence 7
                    // drop (99, 9) and (100, 7) but keep (100, 8) and (101, 1).
                    if (sendtime < WorldChatSaveFile.Instance().LastMsgTime) {
                        continue; 
                    }
                    else if (sendtime == WorldChatSaveFile.Instance().LastMsgTime) {
                        if (msgseq <= WorldChatSaveFile.Instance().nowSeqNum) {
                            continue; 
                        }
                    }
                    
                    // The hero's own messages are not counted as unread or added to notices, but
                    // they are still displayed below.
                    if (roleid != Hero.Instance().RoleId) {
                        Hero.Instance().CountNowWorldMsg(1);
                        NtfManager.Instance().AddWorldChat(data.stMsg[i], false);
                    }
                    
                    // Entries with INVALID_ROLEID are not displayed in world chat.
                    if (roleid != Consts.INVALID_ROLEID) {
                        Hero.Instance().DisplayWorldChat(data.stMsg[i]);
                    }
                }
            }
            
            // The whole batch, skipped entries included, is given to the save file.
            WorldChatSaveFile.Instance().fwriteXml(data.byCount, data.stMsg);

            break;
            case (byte)EN_ChatType.Chat_Guild:
            {
                for (int i = 0; i < data.byCount; i++) {
                    uint roleid = data.stMsg[i].stBaseInfo.dwRoleId;
                    string msgInfo = Utility.BytesToString(data.stMsg[i].szMsg);
                    uint sendtime = data.stMsg[i].dwSendTime;
                    uint msgseq = data.stMsg[i].dwSeq;

                    if (sendtime < GuildChatSaveFile.Instance().LastMsgTime) {
                        continue; 
                    }
                    else if (sendtime == GuildChatSaveFile.Instance().LastMsgTime) {
                        if (msgseq <= GuildChatSaveFile.Instance().nowSeqNum) {
                            continue; 
                        }
                    }
                    

                    // Guild chat counts and adds other players' messages but does not call
                    // DisplayWorldChat.
                    if (roleid != Hero.Instance().RoleId) {
                        Hero.Instance().CountNowGuildMsg(1);
                        NtfManager.Instance().AddGuildChat(data.stMsg[i], false);
                    }
                }
            }
            GuildChatSaveFile.Instance().fwriteXml(data.byCount, data.stMsg);

            break;
            case (byte)EN_ChatType.Chat_System:
            {
                // System batches count every message as unread before filtering, then add each new
                // one to the world notices and to the hero's system notices.
                Hero.Instance().CountNowWorldMsg(data.byCount);
                for (int i = 0; i < data.byCount; i++) {
                    uint roleid = Consts.INVALID_ROLEID;
                    string msgInfo = Utility.BytesToString(data.stMsg[i].szMsg);
                    uint sendtime = data.stMsg[i].dwSendTime;
                    uint msgseq = data.stMsg[i].dwSeq;

                    if (sendtime < WorldChatSaveFile.Instance().LastMsgTime) {
                        continue; 
                    }
                    else if (sendtime == WorldChatSaveFile.Instance().LastMsgTime) {
                        if (msgseq <= WorldChatSaveFile.Instance().nowSeqNum) {
                            continue; 
                        }
                    }
                    
                    NtfManager.Instance().AddWorldChat(data.stMsg[i], false);
                    Hero.Instance().AddSystemNotices(msgInfo);
                }
            }        
            WorldChatSaveFile.Instance().fwriteXml(data.byCount, data.stMsg);

            break;
        }
    }
    /// <summary>
    /// Unwraps a generic notice: id and send time arrive in network byte order and are turned to
    /// host order, then the head protocol decodes byData into the packet type for that id.
    /// </summary>
    private void _ProcessNtf(object GotObj) {
        GC_NTF_PACKET data = (GC_NTF_PACKET)GotObj;
        if (data.stntf.wCount == 0) {
            return;
        }
        // NetworkToHostOrder reverses the bytes on a little-endian host, so a field read as
        // 0x01000000 becomes 1. The uint send time goes through int and back, keeping all 32 bits.
        int id = IPAddress.NetworkToHostOrder((int)data.stntf.dwNtfId);
        uint sendTime = (uint)IPAddress.NetworkToHostOrder((int)data.stntf.dwSendTime);

        object ntfInfo = new object();

        int decodeRes = PacketBuilder.GetHeadProto().Decode(id, ref ntfInfo, data.stntf.byData);

        // A result of -1 means decoding failed, and the notice is dropped.
        if (decodeRes == -1) {
            Debug.LogError("Ntf packet decode fail.");
            return;
        }

        // Gift-code awards become a text notice: the header text, then each award's exp, glory and
        // item parts, with awards separated by commas. ntfInfo is then replaced by an NTF_System
        // holding the UTF-8 text, so it is stored like any system notice.
        if (id == (int)EIDNTF.EIDNTF_GIFTCODE_AWARD) {
            NTF_GiftCodeAward giftInfo = ntfInfo as NTF_GiftCodeAward;
            string noticeStr = LanguageManager.Instance().GetTextById("static.libao.text");
            for (int i = 0; i < giftInfo.dwCount; i++) {
                if (giftInfo.stAwards[i].dwExp != 0) {
                    object[] args = new object[] {giftInfo.stAwards[i].dwExp};
                    string libaoExp = LanguageManager.Instance().GetTextByIdWithArgs("static.libao.awardExp", args);
                    noticeStr += libaoExp;
                }

                if (giftInfo.stAwards[i].dwGlory != 0) {
                    object[] args = new object[] {giftInfo.stAwards[i].dwGlory};
                    string libaoExp = LanguageManager.Instance().GetTextByIdWithArgs("static.libao.awardGlory", args);
                    noticeStr += libaoExp;
                }

                if (giftInfo.stAwards[i].dwItemNum > 0) {
                    string name = string.Empty;
                    // The item name comes from the equip or item template; an id that is neither
                    // leaves the name empty.
                    if (Consts.IsEquip(giftInfo.stAwards[i].dwItemId)) {
                        SEquipTemplate itemTemplate = ConfigInstance.Instance().GetEquipTemplate(giftInfo.stAwards[i].dwItemId);
                        name = LanguageManager.Instance().GetTextById(itemTemplate.strName);
                    }
                    else if (Consts.IsItem(giftInfo.stAwards[i].dwItemId)) {
                        SItemTemplate itemTemplate = ConfigInstance.Instance().GetItemTemplate(giftInfo.stAwards[i].dwItemId);
                        name = LanguageManager.Instance().GetTextById(itemTemplate.strName);
                    }
                    object[] args = new object[] {name, giftInfo.stAwards[i].dwItemNum};
                    string libaoItem = LanguageManager.Instance().GetTextByIdWithArgs("static.libao.awardItem", args);
                    noticeStr += libaoItem;
                }
                
                // No comma follows the last award; with dwCount 0 the loop does not run at all.
                if (i != giftInfo.dwCount - 1) {
                    noticeStr += ",";
                }
            }

         
            ntfInfo = new NTF_System() { szMsg = System.Text.Encoding.UTF8.GetBytes(noticeStr) };

        }

        // Chat notices whose sender, receiver and hero are the same role are dropped. Others are
        // added and, if NtfManager accepts them, counted as private messages; they are not written
        // to AllTypesMessageSaveFile.
        if (id == (int)EIDNTF.EIDNTF_CHAT_MSG) {
            NTF_Chat chatInfo = (NTF_Chat)ntfInfo;
            if (chatInfo.stMSg.stBaseInfo.dwRoleId == chatInfo.stMSg.dwRecvId && chatInfo.stMSg.stBaseInfo.dwRoleId == Hero.Instance().RoleId) {
                // self chat
                return;
            }
            bool privatenotice = NtfManager.Instance().AddNtf((ushort)id, sendTime, ntfInfo);

            if (privatenotice) {
                Hero.Instance().CountNowPrivateMsg(1);

            }
        }
        else {
            // add ntf to list
      

            bool notice = NtfManager.Instance().AddNtf((ushort)id, sendTime, ntfInfo);

            if (notice) {
                Hero.Instance().CountNowAllTypeMsg(1);

                AllTypesMessageSaveFile.Instance().fwriteXml((ushort)id, sendTime, ntfInfo);

            }
        }
    }

    /// <summary>
    /// byOp 1 adds a follow with the add-friend effect; any other value removes it with the delete
    /// effect. The friend panel and other players refresh either way.
    /// </summary>
    private void _ProcessFollowOpAck(object GotObj) {
        GC_FOLLOW_OP_ACK data = (GC_FOLLOW_OP_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog

            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            Debug.LogError("Follow op error: " + data.dwErrCode);
            return;
        }
        Utility.DebugStr("Follow op success. op: " + data.byOp + ". RoleId: " + data.dwRoleId);

        SPlayerBaseInfo playerDisBaseInfo = OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(data.dwRoleId);
        object[] memberParam = new object[] { Utility.BytesToString(playerDisBaseInfo.stInfo.szName) };
        if (data.byOp == 1) {
            Hero.Instance().AddFollow(data.dwRoleId);
            UnityEngine.Object obj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_12AddFriend);
            if (obj != null) {
                GameObject followObj = Instantiate(obj) as GameObject;
                followObj.transform.localPosition = new Vector3(0, 0, -850);
            }
        }
        else {
            Hero.Instance().RemoveFollow(data.dwRoleId);
            UnityEngine.Object obj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_13DelFriend);
            if (obj != null) {
                GameObject followObj = Instantiate(obj) as GameObject;
                followObj.transform.localPosition = new Vector3(0, 0, -850);
            }
        }

        if (FriendPanel.Instance() != null) {
            FriendPanel.Instance().Refresh();
        }

        OtherPlayerMgr.Instance().Refresh();
    }
    /// <summary>
    /// Same op convention as follows, applied to the hero's fans.
    /// </summary>
    private void _ProcessFollowerOpNtf(object GotObj) {
        GC_FOLLOWER_OP_NTF data = (GC_FOLLOWER_OP_NTF)GotObj;
        Utility.DebugStr("Fans op ntf. op: " + data.byOp + ". RoleId: " + data.dwRoleId);
        if (data.byOp == 1) {
            Hero.Instance().AddFans(data.dwRoleId);
        }
        else {
            Hero.Instance().RemoveFans(data.dwRoleId);
        }
        if (FriendPanel.Instance() != null) {
            FriendPanel.Instance().Refresh();
        }
        OtherPlayerMgr.Instance().Refresh();
    }

    private void _ProcessPlayerSearchAck(object GotObj) {
        GC_PLAYER_SEARCH_ACK data = (GC_PLAYER_SEARCH_ACK)GotObj;

        if (SearchResultContainer.Instance() != null) {
            SearchResultContainer.Instance().OnRecvSearchResult(data);
        }
    }

    /// <summary>
    /// Shows the daily bonus dialog. On iPhone the daily-reward local push, tagged with
    /// PUSH_TAG_DAILY_REWARD shifted left 8 bits, is cancelled and then launched again for the time
    /// that GetNextDaysTime(1, 18) returns.
    /// </summary>
    private void _ProcessDailyRewardsAck(object GotObj) {
        GC_DAILY_AWARD data = (GC_DAILY_AWARD)GotObj;
        GameObject dailyBounsClone = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_45DailyBouns)) as GameObject;
        SpriteLink link = dailyBounsClone.GetComponent(typeof(SpriteLink)) as SpriteLink;

        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            int tag = Consts.PUSH_TAG_DAILY_REWARD << 8;
            NativeInterface.CancelLocalPush_Wrapper(tag);
            NativeInterface.LaunchLocalPush_Wrapper(tag, (int)Utility.GetNextDaysTime(1, 18), LanguageManager.Instance().GetTextById("push.alert.dailyReward"));
        }

        UIButton okBtn = link.GetButton("okBtn");
        ModuleDialogManager.Instance().ShowCustomModuleDialog(dailyBounsClone, okBtn);

        if (DailyRewardsContainer.Instance() != null) {
            DailyRewardsContainer.Instance().SetInfo(data);
        }
    }

    /// <summary>
    /// Stores the new deposit. byOpMod 1 also refreshes the withdraw container, 0 refreshes nothing
    /// extra, and the bank panel refreshes for every value.
    /// </summary>
    private void _ProcessBankOpAck(object GotObj) {
        GC_BANK_OP_ACK data = (GC_BANK_OP_ACK)GotObj;

        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }
        Hero.Instance().m_Prop.qwDeposit = data.qwDeposit;

        if (data.byOpMod == 0) {
            // move to deposit
        }
        else if (data.byOpMod == 1) {
            if (WithDrawContainer.Instance()) {
                (WithDrawContainer.Instance() as WithDrawContainer).Refresh();
            }
        }

        if (BankPanel.Instance()) {
            BankPanel.Instance().Refresh();
        }
    }

    /// <summary>
    /// This ack reports failure in dwError rather than dwErrCode; on success the deposit container
    /// is refreshed with the new maximum.
    /// </summary>
    private void _processIncMaxDepositAck(object GotObj) {
        GC_INC_MAX_DEPOSIT_ACK data = (GC_INC_MAX_DEPOSIT_ACK)GotObj;
        if (data.dwError != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwError);
            return;
        }

        (DepositContainer.Instance() as DepositContainer).Refresh(data.qwMaxDeposit);
    }

    /// <summary>
    /// Sent gifts come out of unbound stock: the bound count stays and the unbound count drops by
    /// dwCount, so 5 unbound less 2 sent leaves 3. Ids that are neither item nor equip start from 0
    /// and 0.
    /// </summary>
    private void _ProcessSendGiftAck(object GotObj) {
        GC_SEND_GIFT_ACK data = (GC_SEND_GIFT_ACK)GotObj;

        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }
        uint binded = 0, unbinded = 0;
        if (Consts.IsItem(data.dwItemId)) {
            binded = Hero.Instance().GetItemBindedAmountByID(data.dwItemId);
            unbinded = Hero.Instance().GetItemUnbindedAmountByID(data.dwItemId);
        }
        else if (Consts.IsEquip(data.dwItemId)) {
            binded = Hero.Instance().GetEquipBindedAmountByID(data.dwItemId);
            unbinded = Hero.Instance().GetEquipUnbindedAmountByID(data.dwItemId);
        }

        Hero.Instance().RefreshItem(data.dwItemId, binded, unbinded - data.dwCount);

        if (GiftPanel.Instance()) {
            GiftPanel.Instance().Refresh(data.dwItemId);
        }
    }

    /// <summary>
    /// Received gifts are added on top of the current counts rather than replacing them.
    /// </summary>
    private void _ProcessIncomingGift(object GotObj) {
        GC_INCOMING_GIFT data = (GC_INCOMING_GIFT)GotObj;

        Hero.Instance().AddRewardItemOrEquip(data.dwItemId, data.dwCount);
    }

    /// <summary>
    /// Each rank list goes to its container only while that container is open.
    /// </summary>
    private void _ProcessLevelRankAck(object GotObj) {
        GC_LEVEL_RANK_ACK data = (GC_LEVEL_RANK_ACK)GotObj;
        if (LevelRankContainer.Instance()) {
            (LevelRankContainer.Instance() as LevelRankContainer).OnRecvListAck(data);
        }
    }

    private void _ProcessGoldRankAck(object GotObj) {
        GC_GOLD_RANK_ACK data = (GC_GOLD_RANK_ACK)GotObj;
        if (RichRankContainer.Instance()) {
            (RichRankContainer.Instance() as RichRankContainer).OnRecvListAck(data);
        }
    }

    private void _ProcessToughRankAck(object GotObj) {
        GC_TOUGH_RANK_ACK data = (GC_TOUGH_RANK_ACK)GotObj;
        if (FightRankContainer.Instance()) {
            (FightRankContainer.Instance() as FightRankContainer).OnRecvListAck(data);
        }
    }

    private void _ProcessHeroRankAck(object GotObj) {
    }

    private void _ProcessApDpRankAck(object GotObj) {
        GC_APDP_RANK_ACK data = (GC_APDP_RANK_ACK)GotObj;
        if (AttackAndDefenseRankContainer.Instance()) {
            (AttackAndDefenseRankContainer.Instance() as AttackAndDefenseRankContainer).OnRecvListAck(data);
        }
    }

    private void _ProcessCriminalAck(object GotObj) {
        GC_CRIMINAL_RANK_ACK data = (GC_CRIMINAL_RANK_ACK)GotObj;
        if (WantedRankContainer.Instance()) {
            (WantedRankContainer.Instance() as WantedRankContainer).OnRecvListAck(data);
        }
    }

    /// <summary>
    /// Marks the slot at byPosition as unlocked; byPosition indexes Hero.Forgings directly.
    /// </summary>
    private void _ProcessEquipSlotUnlock(object GotObj) {
        GC_EQUIP_SLOT_UNLOCK data = (GC_EQUIP_SLOT_UNLOCK)GotObj;

        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        Hero.Instance().Forgings[data.byPosition].byUnlocked = 1;

        if (ForgePanel.Instance()) {
            (ForgePanel.Instance() as ForgePanel).RefreshForgeInfo(data.byPosition);
        }
    }

    /// <summary>
    /// Puts the slot into state 2 with the equip, count and end time from the ack. On iPhone a
    /// local push is scheduled with a tag built from PUSH_TAG_FORGE and the slot position, so each
    /// slot has its own tag.
    /// </summary>
    private void _ProcessEquipSlotBuildEquipAck(object GotObj) {
        GC_EQUIP_SLOT_BUILD_EQUIP_ACK data = (GC_EQUIP_SLOT_BUILD_EQUIP_ACK)GotObj;

        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }
        Hero.Instance().Forgings[data.byPosition].byState = 2;
        Hero.Instance().Forgings[data.byPosition].dwEquipId = data.dwEquipId;
        Hero.Instance().Forgings[data.byPosition].byNum = (byte)data.dwNum;
        Hero.Instance().Forgings[data.byPosition].dwEndTime = data.dwNeedTime;

        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            SEquipTemplate equipData = ConfigInstance.Instance().GetEquipTemplate(data.dwEquipId);
            object[] argv = new object[] {
                                LanguageManager.Instance().GetTextById(equipData.strName)
                            };
            string stringInArgv = LanguageManager.Instance().GetTextByIdWithArgs("push.alert.forge", argv);
            // Shift binds tighter than XOR, and the shifted value has a zero low byte, so the
            // position fills that byte. Example: a base tag of 2 gives 512, and slot 3 gives 515.
            int tag = Consts.PUSH_TAG_FORGE << 8 ^ data.byPosition;
            NativeInterface.LaunchLocalPush_Wrapper(tag, (int)data.dwNeedTime, stringInArgv);
        }

        if (ForgePanel.Instance()) {
            (ForgePanel.Instance() as ForgePanel).RefreshForgeInfo(data.byPosition);
        }
    }

    /// <summary>
    /// Acceleration is only valid for a slot in state 2; it keeps state 2, zeroes the end time and
    /// cancels that slot's pending forge push on iPhone.
    /// </summary>
    private void _ProcessEquipSlotBuildAccelerateAck(object GotObj) {
        GC_EQUIP_SLOT_BUILD_ACCELERATE_ACK data = (GC_EQUIP_SLOT_BUILD_ACCELERATE_ACK)GotObj;

        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        if (Hero.Instance().Forgings[data.byPosition].byState != 2) {
            Debug.LogError("State error! How could this happen??");
            return;
        }

        Hero.Instance().Forgings[data.byPosition].byState = 2;
        Hero.Instance().Forgings[data.byPosition].dwEndTime = 0;

        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            int tag = Consts.PUSH_TAG_FORGE << 8 ^ data.byPosition;
            NativeInterface.CancelLocalPush_Wrapper(tag);
        }

        if (ForgePanel.Instance()) {
            (ForgePanel.Instance() as ForgePanel).RefreshForgeInfo(data.byPosition);
        }
    }

    /// <summary>
    /// Collecting requires state 2. The forged count is added to unbound stock, so 1 unbound plus
    /// byNum 3 gives 4, then the slot returns to state 1 with equip, count and end time zeroed. The
    /// equip id is read before those fields are cleared.
    /// </summary>
    private void _ProcessEquipSlotGatherAck(object GotObj) {
        GC_EQUIP_SLOT_GATHER_ACK data = (GC_EQUIP_SLOT_GATHER_ACK)GotObj;

        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }
        if (Hero.Instance().Forgings[data.byPosition].byState != 2) {
            Debug.LogError("State error! How could this happen??");
            return;
        }

        uint unbindNum = Hero.Instance().GetEquipUnbindedAmountByID(Hero.Instance().Forgings[data.byPosition].dwEquipId);

        uint bindNum = Hero.Instance().GetEquipBindedAmountByID(Hero.Instance().Forgings[data.byPosition].dwEquipId);
        Hero.Instance().RefreshItem(Hero.Instance().Forgings[data.byPosition].dwEquipId, bindNum, Hero.Instance().Forgings[data.byPosition].byNum + unbindNum);

        Hero.Instance().Forgings[data.byPosition].byState = 1;
        Hero.Instance().Forgings[data.byPosition].dwEquipId = 0;
        Hero.Instance().Forgings[data.byPosition].byNum = 0;
        Hero.Instance().Forgings[data.byPosition].dwEndTime = 0;


        if (ForgePanel.Instance()) {
            (ForgePanel.Instance() as ForgePanel).RefreshForgeInfo(data.byPosition);
        }

        UnityEngine.Object obj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_10Forge);
        if (obj != null) {
            GameObject gatherObj = Instantiate(obj) as GameObject;
            gatherObj.transform.localPosition = new Vector3(0, 0, -850);
        }
    }

    /// <summary>
    /// Order results: success tells OrderManager and shows the charge prompt, failure is only
    /// logged, and already-checked tells OrderManager without a prompt.
    /// </summary>
    private void _ProcessCheckPurchaseOrderAck(object GotObj) {
        GC_CHECK_PURCHASE_ORDER_ACK data = (GC_CHECK_PURCHASE_ORDER_ACK)GotObj;
        string szOrderSeq = Utility.BytesToString(data.szOrderSeq);
        if (data.byResult == (byte)EE_OrderResult.EE_OrderResult_Succ) {
            OrderManager.Instance().OnRecvOrderAck(szOrderSeq);
            GameObject promptEffObj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_44ActionSucEffect) as GameObject;
            GameObject promptObj = Instantiate(promptEffObj) as GameObject;
            SpriteLink link = promptObj.GetComponent<SpriteLink>();
            SpriteText contentText = link.GetSpriteText("content");
            LanguageManager.Instance().SetSpriteTextWithStringId(contentText, "feedback.charge.success");
        }
        else if (data.byResult == (byte)EE_OrderResult.EE_OrderResult_Fail) {
            Debug.LogWarning("Check order failed.");
        }
        else if (data.byResult == (byte)EE_OrderResult.EE_OrderResult_AlreadyCheck) {
            Debug.LogWarning("Order recved." + szOrderSeq);
            OrderManager.Instance().OnRecvOrderAck(szOrderSeq);
        }
    }

    /// <summary>
    /// On success it plays the create effect, then passes the ack to the not-in-guild panel if that
    /// is open.
    /// </summary>
    private void _ProcessCreateGuildAck(object GotObj) {
        GC_CREATE_GUILD_ACK data = (GC_CREATE_GUILD_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        UnityEngine.Object obj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_36Create);
        if (obj != null) {
            GameObject createObj = Instantiate(obj) as GameObject;
            createObj.transform.localPosition = new Vector3(0, 0, -850);
        }

        // Guild
        if (NotInGuildPanel.Instance()) {
            NotInGuildPanel.Instance().OnRecvCreateAck((GC_CREATE_GUILD_ACK)GotObj);
        }
    }

    /// <summary>
    /// The join application list goes to the application container when it is open.
    /// </summary>
    private void _ProcessGuildJoinListAck(object GotObj) {
        GC_GUILD_JOIN_LIST_ACK data = (GC_GUILD_JOIN_LIST_ACK)GotObj;
        if (ApplicationContainer.Instance()) {         
            (ApplicationContainer.Instance() as ApplicationContainer).OnRecvApplicationList(data);
        }
    }

    /// <summary>
    /// On error the applicant is still removed from the application list, except for
    /// ERR_GUILD_MEMBER_ENOUGH, where the applicant stays listed. On success the member is added to
    /// the guild cache and the member views, and the member count refreshes.
    /// </summary>
    private void _ProcessGuildJoinApproveAck(object GotObj) {
        GC_GUILD_JOIN_APPROVE_ACK data = (GC_GUILD_JOIN_APPROVE_ACK)GotObj;
        if (data.dwErrCode != 0) {
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            if (ApplicationContainer.Instance() && data.dwErrCode != (uint)EErrorCode.ERR_GUILD_MEMBER_ENOUGH) {
                (ApplicationContainer.Instance() as ApplicationContainer).RemoveOne(data.dwRoleId);
                (ApplicationContainer.Instance() as ApplicationContainer).Refersh();
            }
            return;
        }

        GuildBaseInfoMgr.Instance().AddMember(data.dwGuildId, data.dwRoleId);
        if (ApplicationContainer.Instance()) {
            (ApplicationContainer.Instance() as ApplicationContainer).RemoveOne(data.dwRoleId);
            (ApplicationContainer.Instance() as ApplicationContainer).Refersh();
        }

        if (MemberContainer.Instance()) {
            (MemberContainer.Instance() as MemberContainer).AddMember(data);
        }

        if (MemberPanel.Instance()) {
            MemberPanel.Instance().Refresh();
        }

        if (InGuildPanel.Instance()) {
            InGuildPanel.Instance().RefreshMemberCount();
        }
    }

    /// <summary>
    /// On success the member leaves the guild cache and the member views, and the member count
    /// refreshes.
    /// </summary>
    private void _ProcessGuildKickMemAck(object GotObj) {
        GC_GUILD_KICK_MEM_ACK data = (GC_GUILD_KICK_MEM_ACK)GotObj;
        if (data.dwErrCode != 0) {
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        GuildBaseInfoMgr.Instance().RemoveMember(data.dwGuildId, data.dwRoleId);
        if (MemberContainer.Instance()) {
            (MemberContainer.Instance() as MemberContainer).RemoveMember(data.dwRoleId);
        }

        if (MemberPanel.Instance()) {
            MemberPanel.Instance().Refresh();
        }

        if (InGuildPanel.Instance()) {
            InGuildPanel.Instance().RefreshMemberCount();
        }
    }

    private void _ProcessGuildMemberAck(object GotObj) {
        GC_GUILD_MEMBER_ACK data = (GC_GUILD_MEMBER_ACK)GotObj;
        if (MemberContainer.Instance()) {
            (MemberContainer.Instance() as MemberContainer).OnRecvGuildMember(data);            
        }
    }

    /// <summary>
    /// Guild lists go to both the join panel and the guild rank panel, whichever of them are open.
    /// </summary>
    private void _ProcessGuildListAck(object GotObj) {
        GC_GUILD_LIST_ACK data = (GC_GUILD_LIST_ACK)GotObj;
        if (NotInGuildPanel.Instance()) {
            NotInGuildPanel.Instance().OnRecvGuildList(data);
        }
        if (GuildRankListPanel.Instance()) {
            GuildRankListPanel.Instance().OnRecvRankList(data);
        }
    }

    /// <summary>
    /// On success the member container updates the member's title.
    /// </summary>
    private void _ProcessGuildModMemTitleAck(object GotObj) {
        GC_GUILD_MOD_MEM_TITLE_ACK data = (GC_GUILD_MOD_MEM_TITLE_ACK)GotObj;
        if (data.dwErrCode != 0) {
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        if (MemberContainer.Instance()) {
            (MemberContainer.Instance() as MemberContainer).ChangePos(data.dwRoleId, data.byTitle);
        }
    }

    /// <summary>
    /// On success the cached guild name and the in-guild panel are updated.
    /// </summary>
    private void _ProcessGuildRenameAck(object GotObj) {
        GC_GUILD_RENAME_ACK data = (GC_GUILD_RENAME_ACK)GotObj;
        if (data.dwErrCode != 0) {
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        GuildBaseInfoMgr.Instance().ChangeGuildName(data.dwGuildId, data.szName);

        if (InGuildPanel.Instance()) {
            InGuildPanel.Instance().RefreshName(data);
        }
    }

    /// <summary>
    /// A successful transfer closes every panel and both dialog layers before showing the success
    /// prompt.
    /// </summary>
    void _ProcessGuildTransferAck(object GotObj) {
        GC_GUILD_TRANSFER_ACK data = (GC_GUILD_TRANSFER_ACK)GotObj;
        if (data.dwErrCode != 0) {
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }
        MoveManager.Instance().CloseAll();
        ModuleDialogManager.Instance().CloseDialog();
        SecondModuleDialogManager.Instance().CloseDialog();

        GameObject promptEffObj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_44ActionSucEffect) as GameObject;
        GameObject promptObj = Instantiate(promptEffObj) as GameObject;
        SpriteLink link = promptObj.GetComponent<SpriteLink>();
        SpriteText contentText = link.GetSpriteText("content");
        LanguageManager.Instance().SetSpriteTextWithStringId(contentText, "static.changeGuildHeaderSuccess");
    }

    private void _ProcessGuildModBulletinAck(object GotObj) {
        GC_GUILD_MOD_BULLETIN_ACK data = (GC_GUILD_MOD_BULLETIN_ACK)GotObj;
        if (data.dwErrCode != 0) {
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }
    }

    /// <summary>
    /// Errors are ignored without a dialog. Guild info is always cached; the in-guild and guild
    /// task panels refresh only for the hero's own guild.
    /// </summary>
    private void _ProcessGuildDisplayInfoAck(object GotObj) {
        GC_GUILD_DISPLAYINFO_ACK data = (GC_GUILD_DISPLAYINFO_ACK)GotObj;
        if (data.dwErrCode != 0) {
            return;
        }
        GuildBaseInfoMgr.Instance().OnRecvGuildBaseInfo(data.stInfo);
        if (data.stInfo.dwGuildId  == Hero.Instance().GuildId) {
            if (InGuildPanel.Instance()) {
                InGuildPanel.Instance().OnRecvGuildInfo(data.stInfo);
            }
            if (GuildTaskPanel.Instance()) {
                GuildTaskPanel.Instance().Refresh();
            }
        }
    }

    private void _ProcessGuildTaskListAck(object GotObj) {
        GC_GUILD_TASK_LIST_ACK data = (GC_GUILD_TASK_LIST_ACK)GotObj;
        if (GuildTaskPanel.Instance()) {
            GuildTaskPanel.Instance().OnRecvGuildTaskList(data);
        }
    }

    /// <summary>
    /// On success the buy effect plays and the guild task panel receives the ack.
    /// </summary>
    private void _ProcessGuildBuyTaskAck(object GotObj) {
        GC_GUILD_BUY_TASK_ACK data = (GC_GUILD_BUY_TASK_ACK)GotObj;
        if (data.dwErrCode != 0) {
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }
        UnityEngine.Object obj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_30Buy);
        if (obj != null) {
            GameObject BuyobyObj = Instantiate(obj) as GameObject;
            BuyobyObj.transform.localPosition = new Vector3(0, 0, -850);
        }
        if (GuildTaskPanel.Instance()) {
            GuildTaskPanel.Instance().OnRecvBuyGuildTaskAck(data);
        }
    }

    /// <summary>
    /// Guild HP and EP shortages open the hero's HP and EP recover prompts; other errors show the
    /// dialog.
    /// </summary>
    private void _ProcessGuildDoTaskAck(object GotObj) {
        GC_GUILD_QUEST_TASK_DO_ACK data = (GC_GUILD_QUEST_TASK_DO_ACK)GotObj;

        if (data.dwErrCode == (uint)EErrorCode.ERR_GUILD_HP_NOT_ENOUGH) {
            Hero.Instance().ShowHpRecoverObj();
            return;
        }
        else if (data.dwErrCode == (uint)EErrorCode.ERR_GUILD_EP_NOT_ENOUGH) {
            Hero.Instance().ShowEpRecoverObj();
            return;
        }
        else if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        if (GuildTaskPanel.Instance() != null) {
            GuildTaskPanel.Instance().DealGuildTaskAck(data);
        }
    }

    /// <summary>
    /// After a guild level-up the in-guild panel refreshes and the daily task container requests
    /// its tasks again.
    /// </summary>
    private void _ProcessGuildLevelUpAck(object GotObj) {
        GC_GUILD_LEVEL_UP_ACK data = (GC_GUILD_LEVEL_UP_ACK)GotObj;
        if (data.dwErrCode != 0) {
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        if (InGuildPanel.Instance() != null) {
            InGuildPanel.Instance().RefreshLevel(data);
        }

        if (DailyTaskContainer.Instance() != null) {
            (DailyTaskContainer.Instance() as DailyTaskContainer).RequestDailyTask();
        }
    }

    /// <summary>
    /// Leaving closes the in-guild panel; the hero's guild id is not changed here.
    /// </summary>
    private void _ProcessGuildLeaveAck(object GotObj) {
        GC_GUILD_LEAVE_ACK data = (GC_GUILD_LEAVE_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        if (InGuildPanel.Instance() != null) {
            InGuildPanel.Instance().DestroyThis();
        }
    }

    /// <summary>
    /// Disbanding closes the member and in-guild views and sets the hero's guild id to 0.
    /// </summary>
    private void _ProcessGuildDesposeAck(object GotObj) {
        GC_GUILD_DESPOSE_ACK data = (GC_GUILD_DESPOSE_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        if (MemberContainer.Instance()) {
            (MemberContainer.Instance() as MemberContainer).DestroyThis();
        }

        if (InGuildPanel.Instance()) {
            InGuildPanel.Instance().DestroyThis();
        }

        Hero.Instance().GuildId = 0;
    }

    /// <summary>
    /// On success the guild log goes to the guild task panel.
    /// </summary>
    private void _ProcessGuildLogAck(object GotObj) {
        GC_GUILD_LOG_ACK data = (GC_GUILD_LOG_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        if (GuildTaskPanel.Instance()) {
            GuildTaskPanel.Instance().OnRecvGuildLogAck(data);
        }
    }

    private void _ProcessSelfGuildIdAck(object GotObj) {
        GC_SELF_GUILDID_ACK data = (GC_SELF_GUILDID_ACK)GotObj;
        Hero.Instance().OnRecvGuildId(data.dwGuildId);
    }

    /// <summary>
    /// Being kicked sets the guild id to INVALID_GUILDID, removes the hero from that guild's cached
    /// members and shows a dialog; all moved panels close only if the in-guild panel is open.
    /// </summary>
    private void _ProcessGuildKickNtf(object GotObj) {
        GC_GUILD_KICK_NTF data = (GC_GUILD_KICK_NTF)GotObj;
        Hero.Instance().GuildId = Consts.INVALID_GUILDID;
        GuildBaseInfoMgr.Instance().RemoveMember(data.dwGuildId, Hero.Instance().RoleId);
        ModuleDialogManager.Instance().ShowModuleDialog("static.title.kickedOutOfGuild", "static.tip.kickedOutOfGuild", ENModuleDialogType.ModuleDlg_OK);
        if (InGuildPanel.Instance()) {
            MoveManager.Instance().CloseAll();
        }
    }

    /// <summary>
    /// On success the blessing effect plays and the guild task panel receives the boost ack.
    /// </summary>
    private void _ProcessGuildBossBoostAck(object GotObj) {
        GC_GUILD_BOSS_BOOST_ACK data = (GC_GUILD_BOSS_BOOST_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }
        UnityEngine.Object obj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_39Blessing);
        if (obj != null) {
            GameObject blessingObj = Instantiate(obj) as GameObject;
            blessingObj.transform.localPosition = new Vector3(0, 0, -850);
        }
        if (GuildTaskPanel.Instance()) {
            GuildTaskPanel.Instance().OnRecvGuildBossBoostAck(data);
        }
    }

    private void _ProcessGuildBossBoostRateSyn(object GotObj) {
        GC_GUILD_BOSS_BOOST_RATE_SYN data = (GC_GUILD_BOSS_BOOST_RATE_SYN)GotObj;
        if (GuildTaskPanel.Instance()) {
            GuildTaskPanel.Instance().OnRecvGuildBossBoostRateSyn(data);
        }
    }
    /// <summary>
    /// 获取当前帮会公会战boss加成倍率
    /// </summary>
    private void _ProcessGuildGetBossBoostRateAck(object GotObj) {
        GC_GUILD_GET_BOSS_BOOST_RATE_ACK data = (GC_GUILD_GET_BOSS_BOOST_RATE_ACK)GotObj;
        if (GuildTaskPanel.Instance()) {
            GuildTaskPanel.Instance().OnRecvGuildGetBossBoostRateAck(data);
        }
    }

    /// <summary>
    /// Battle state goes to GuildWarContainer while it exists.
    /// </summary>
    private void _ProcessGuildFightBattleStateAck(object GotObj) {
        GC_GUILD_FIGHT_BATTLE_STATE_ACK data = (GC_GUILD_FIGHT_BATTLE_STATE_ACK)GotObj;
        if (GuildWarContainer.Instance()) {
            (GuildWarContainer.Instance() as GuildWarContainer).OnRecvFightBattleStateAck(data);
        }
    }

    /// <summary>
    /// On success registration goes to GuildWarContainer while it exists.
    /// </summary>
    private void _ProcessGuildFightBattleRegisterAck(object GotObj) {
        GC_GUILD_FIGHT_BATTLE_REGISTER_ACK data = (GC_GUILD_FIGHT_BATTLE_REGISTER_ACK)GotObj;
        if (data.dwErrCode != 0) {
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        if (GuildWarContainer.Instance()) {
            (GuildWarContainer.Instance() as GuildWarContainer).OnRecvFightBattleRegisterAck(data);
        }
    }

    private void _ProcessGuildFightBattleAction(object GotObj) {
        GC_GUILD_FIGHT_BATTLE_ACTION data = (GC_GUILD_FIGHT_BATTLE_ACTION)GotObj;
        if (GuildWarContainer.Instance()) {
            (GuildWarContainer.Instance() as GuildWarContainer).OnRecvFightBattleAction(data);
        }
    }

    /// <summary>
    /// The battle log goes to both the war container and the war note container, whichever exist.
    /// </summary>
    private void _ProcessGuildFightBattleLogAck(object GotObj) {
        GC_GUILD_FIGHT_BATTLE_LOG_ACK data = (GC_GUILD_FIGHT_BATTLE_LOG_ACK)GotObj;
        if (GuildWarContainer.Instance()) {
            (GuildWarContainer.Instance() as GuildWarContainer).OnRecvFightBattleLogAck(data);
        }

        if (GuildWarNoteContainer.Instance()) {
            (GuildWarNoteContainer.Instance() as GuildWarNoteContainer).OnRecvFightBattleLogAck(data);
        }
    }

    private void _ProcessGuildFightBattleCreditBillboardAck(object GotObj) {
        GC_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_ACK data = (GC_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_ACK)GotObj;

        if (GuildEpicWarCreditRank.Instance()) {
            (GuildEpicWarCreditRank.Instance() as GuildEpicWarCreditRank).OnRecvGuildFightBattleCreditBillBoardAck(data);
        }
    }

    private void _ProcessGuildFightBattleAddBuffAck(object GotObj) {
        GC_GUILD_FIGHT_BATTLE_ADD_BUFF_ACK data = (GC_GUILD_FIGHT_BATTLE_ADD_BUFF_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        if (GuildWarContainer.Instance()) {
            (GuildWarContainer.Instance() as GuildWarContainer).OnRecvFightBattleAddBuffAck(data);
        }

    }

    /// <summary>
    /// Updates the island view, then marks the hero as owner only when the hero is in a guild and
    /// that guild is the winner; every other case clears the flag.
    /// </summary>
    private void _ProcessGuildFightBattleGetWinnerGuildAck(object GotObj) {
        GC_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_ACK data = (GC_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_ACK)GotObj;
        if (CreteIsland.Instance()) {
            CreteIsland.Instance().OnRecvCreteOwnerState(data);
        }

        if (Hero.Instance()) {
            if (Hero.Instance().GuildId != Consts.INVALID_GUILDID && data.dwGuildId == Hero.Instance().GuildId) {
                Hero.Instance().isCreteOwner = true;
            }
            else {
                Hero.Instance().isCreteOwner = false;
            }
        }
    }

    /// <summary>
    /// On success the mass-note prompt is shown at the same depth used for the other effects.
    /// </summary>
    private void _ProcessGuildManagerNtfAck(object GotObj) {
        GC_GUILD_MANAGER_NTF_ACK data = (GC_GUILD_MANAGER_NTF_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        GameObject promptEffObj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_44ActionSucEffect) as GameObject;
        GameObject promptObj = Instantiate(promptEffObj) as GameObject;
        if (promptObj) {
            promptObj.transform.localPosition = new Vector3(0, 0, -850);
            SpriteLink link = promptObj.GetComponent<SpriteLink>();
            SpriteText contentText = link.GetSpriteText("content");
            LanguageManager.Instance().SetSpriteTextWithStringId(contentText, "static.guild.massNoteSuccess");
        }
    }
    /// <summary>
    /// 获取公会战玩家积分排名
    /// </summary>
    private void _ProcessGetGuildFightBattlePlayerRankAck(object GotObj) {
        // For this ack the error code sits inside stPage.
        GC_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_ACK data = (GC_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_ACK)GotObj;
        if (data.stPage.dwErrCode != 0) {
            ErrorDialogManager.Instance().ShowErrorDialog(data.stPage.dwErrCode);
            return;
        }

        if (PersonalCreditRank.Instance()) {
            (PersonalCreditRank.Instance() as PersonalCreditRank).OnRecvListAck((GC_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_ACK)GotObj);
        }
    }
    
    /// <summary>
    /// Shows the award prompt, then calls RefreshItem for both award ids with the bound and unbound
    /// counts the hero already holds.
    /// </summary>
    private void _processGetGuildFightBattlePlayerAwardAck(object GotObj) {
        GC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK data = (GC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK)GotObj;
        if (data.dwErrCode != 0) {
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        GameObject promptEffObj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_44ActionSucEffect) as GameObject;
        GameObject promptObj = Instantiate(promptEffObj) as GameObject;
        SpriteLink link = promptObj.GetComponent<SpriteLink>();
        SpriteText contentText = link.GetSpriteText("content");
        LanguageManager.Instance().SetSpriteTextWithStringId(contentText, "static.crete.awardSuccess");

        uint unbindCountItemId1 = Hero.Instance().GetItemOrEquipUnbindedCountById(data.dwItemId1);
        uint bindCountItemId1 = Hero.Instance().GetItemOrEquipBindedCountById(data.dwItemId1);
        Hero.Instance().RefreshItem(data.dwItemId1, bindCountItemId1, unbindCountItemId1);

        uint unbindCountItemId2 = Hero.Instance().GetItemOrEquipUnbindedCountById(data.dwItemId2);
        uint bindCountItemId2 = Hero.Instance().GetItemOrEquipBindedCountById(data.dwItemId2);
        Hero.Instance().RefreshItem(data.dwItemId2, bindCountItemId2, unbindCountItemId2);
    }
    
    /// <summary>
    /// The list's buff type picks the panel: the two notice buffs go to FanePanel, the third to
    /// ExpPanel and GuildMineral to the mineral war container; other types are dropped.
    /// </summary>
    private void _ProcessSnatchPlaceListAck(object GotObj) {
        GC_SNATCH_PLACE_LIST_ACK data = (GC_SNATCH_PLACE_LIST_ACK)GotObj;
        if (data.dwErrCode != 0) {
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        if (data.dwBuffType == (uint)EN_SE_Buff.PlaceNoticeBuff1 || data.dwBuffType == (uint)EN_SE_Buff.PlaceNoticeBuff2) {
            //fane
            if (FanePanel.Instance() != null) {
                (FanePanel.Instance() as FanePanel).OnRecvSnatchPlaceList(data);
            }
        }
        else if (data.dwBuffType == (uint)EN_SE_Buff.PlaceNoticeBuff3) {
            //exp occupy
            if (ExpPanel.Instance() != null) {
                ExpPanel.Instance().OnRecvOccupyExpList(data);
            }
        }
        else if (data.dwBuffType == (uint)EN_SE_Buff.GuildMineral) {
            if (GuildMineralWarContainer.Instance() != null) {
                GuildMineralWarContainer.Instance().OnRecvOccupySlotList(data);
            }
        }
    }

    /// <summary>
    /// 占据提示地格
    /// </summary>
    /// <param name="GotObj">Got object.</param>
    private void _ProcessSnatchPlaceClickAck(object GotObj) {
        // ERR_SNATCH_PLACE_OCCUPIED is not treated as a failure here: it still reaches the panel,
        // but only code 0 plays the rob-success effect.
        GC_SNATCH_PLACE_CLICK_ACK data = (GC_SNATCH_PLACE_CLICK_ACK)GotObj;
        if (data.dwErrCode != 0 && data.dwErrCode != (uint)EErrorCode.ERR_SNATCH_PLACE_OCCUPIED) {
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }
        if (data.stPlaceInfo.dwBuffType == (uint)EN_SE_Buff.PlaceNoticeBuff1 || data.stPlaceInfo.dwBuffType == (uint)EN_SE_Buff.PlaceNoticeBuff2) {
            //fane
            if (FanePanel.Instance() != null) {
                (FanePanel.Instance() as FanePanel).OnSnatchOnePosAckSuccess(data);
                if (data.dwErrCode == 0) {
                    UnityEngine.Object obj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_37RobSucceed);
                    if (obj != null) {
                        GameObject robObj = Instantiate(obj) as GameObject;
                        robObj.transform.localPosition = new Vector3(0, 0, -850);
                    }
                }
            }
        }
        else if (data.stPlaceInfo.dwBuffType == (uint)EN_SE_Buff.PlaceNoticeBuff3) {
            //exp occupy
            if (ExpPanel.Instance() != null) {
                ExpPanel.Instance().OnSnatchPlaceClickAck(data);
                if (data.dwErrCode == 0) {
                    UnityEngine.Object obj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_37RobSucceed);
                    if (obj != null) {
                        GameObject robObj = Instantiate(obj) as GameObject;
                        robObj.transform.localPosition = new Vector3(0, 0, -850);
                    }
                }
            }
        }
        else if (data.stPlaceInfo.dwBuffType == (uint)EN_SE_Buff.GuildMineral) {
            if (GuildMineralWarContainer.Instance() != null) {
                GuildMineralWarContainer.Instance().OnSnatchPlaceClickAck(data);
                if (data.dwErrCode == 0) {
                    UnityEngine.Object obj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_37RobSucceed);
                    if (obj != null) {
                        GameObject robObj = Instantiate(obj) as GameObject;
                        robObj.transform.localPosition = new Vector3(0, 0, -850);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same occupied exception as the click ack; PK acks only have the exp and mineral branches,
    /// with no fane branch.
    /// </summary>
    private void _ProcessSnatchPlacePKAck(object GotObj) {            
        GC_SNATCH_PLACE_PK_ACK data = (GC_SNATCH_PLACE_PK_ACK)GotObj;
        if (data.dwErrCode != 0 && data.dwErrCode != (uint)EErrorCode.ERR_SNATCH_PLACE_OCCUPIED) {
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        if (data.stPlaceInfo.dwBuffType == (uint)EN_SE_Buff.PlaceNoticeBuff3) {
            //exp occupy
            if (ExpPanel.Instance() != null) {
                ExpPanel.Instance().OnSnatchPlacePKAck(data);                    
            }
        }
        else if (data.stPlaceInfo.dwBuffType == (uint)EN_SE_Buff.GuildMineral) {
            if (GuildMineralWarContainer.Instance() != null) {
                GuildMineralWarContainer.Instance().OnSnatchPlacePKAck(data);
            }
        }
    }

    /// <summary>
    /// 放弃占据反馈
    /// </summary>
    /// <param name="GotObj">GotObj.</param>
    private void _ProcessSnatchPlaceLeaveAck(object GotObj) {
        // On success the leave ack goes to the exp panel or the mineral war container by buff
        // type.
        GC_SNATCH_PLACE_LEAVE_ACK data = (GC_SNATCH_PLACE_LEAVE_ACK)GotObj;
        if (data.dwErrCode != 0) {
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        if (data.stPlaceInfo.dwBuffType == (uint)EN_SE_Buff.PlaceNoticeBuff3) {
            //exp occupy
            if (ExpPanel.Instance() != null) {
                ExpPanel.Instance().OnSnatchPlaceLeaveAck(data);
            }
        }
        else if (data.stPlaceInfo.dwBuffType == (uint)EN_SE_Buff.GuildMineral) {
            if (GuildMineralWarContainer.Instance() != null) {
                GuildMineralWarContainer.Instance().OnSnatchPlaceLeaveAck(data);
            }
        }
    }

    /// <summary>
    /// Hero stores the state; a monster id of 0 also returns an open personal instance panel to its
    /// not-started state.
    /// </summary>
    private void _ProcessQueryFBStateAck(object GotObj) {
        GC_QUERY_FB_STATE_ACK data = (GC_QUERY_FB_STATE_ACK)GotObj;
        
        if (Hero.Instance()) {
            Hero.Instance().OnRecvFBState(data);
        }

        if (PersonalInstance.Instance() != null && data.dwMonsterId == 0) {
            PersonalInstance.Instance().SwitchState(PersonalInstance.ENFBState.ENState_NotStart);
        }
    }

    /// <summary>
    /// On success the personal instance panel receives the result when it exists.
    /// </summary>
    private void _ProcessDoFBAck(object GotObj) {
        GC_DO_FB_ACK data = (GC_DO_FB_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        if (PersonalInstance.Instance() != null) {
            PersonalInstance.Instance().OnRecvDoFBAck(data);
        }
    }

    /// <summary>
    /// Same rule as buying items: the effect plays only when the new total exceeds the held total,
    /// checked before the counts are set.
    /// </summary>
    private void _ProcessGloryBuyAck(object GotObj) {
        GC_GLORY_BUY_ACK data = (GC_GLORY_BUY_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        uint unbindCount = Hero.Instance().GetItemOrEquipUnbindedCountById(data.dwItemId);
        uint bindCount = Hero.Instance().GetItemOrEquipBindedCountById(data.dwItemId);

        if ((unbindCount + bindCount) < (data.dwBindedCount + data.dwUnbindedCount)) {
            UnityEngine.Object obj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_30Buy);
            if (obj != null) {
                GameObject buyObj = Instantiate(obj) as GameObject;
                buyObj.transform.localPosition = new Vector3(0, 0, -850);
            }
        }

        Hero.Instance().RefreshItem(data.dwItemId, data.dwBindedCount, data.dwUnbindedCount);
    }

    /// <summary>
    /// Works like the chest ack: it is dropped while the reward panel is open, and icons are picked
    /// by item or equip kind. Here the shown count is the ack's dwCount, which is added to current
    /// stock rather than set, then the target entry changes state.
    /// </summary>
    private void _ProcessGetDailyTargetAwardAck(object GotObj) {
        if (getRewardObj) {
            return;
        }
        GC_GET_DAILY_TARGET_AWARD_ACK data = (GC_GET_DAILY_TARGET_AWARD_ACK)GotObj;
        if (data.dwErrCode != 0) {
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        if (null == getRewardObj) {
            getRewardObj = Instantiate(Resources.Load(Consts.EffectPrefabPath + Consts.Effect_41Box)) as GameObject;
        }

        getRewardObj.transform.localPosition = new Vector3(0, 0, -850);

        SpriteLink link = getRewardObj.GetComponent<SpriteLink>();

        SpriteText itemNumText = link.GetSpriteText("awarditemNum");
        itemNumText.Text = string.Empty + data.dwCount;

        SpriteText rewardName = link.GetSpriteText("awardName");

        PackedSprite icon = link.GetPackedSprite("itemIcon");

        icon.gameObject.SetActiveRecursively(false);

        PackedSprite equipicon = link.GetPackedSprite("equipIcon");

        equipicon.gameObject.SetActiveRecursively(false);

        PackedSprite iconrank = link.GetPackedSprite("itemRank");

        iconrank.gameObject.SetActiveRecursively(false);

        if (Consts.IsItem(data.dwItemId)) {

            iconrank.gameObject.SetActiveRecursively(true);
            icon.gameObject.SetActiveRecursively(true);

            SItemTemplate itemData = ConfigInstance.Instance().GetItemTemplate(data.dwItemId);
            if (itemData == null) {
                Debug.LogError("Item config not got:" + data.dwItemId);
                return;
            }
            icon.PlayAnim(0);
            icon.PauseAnim();
            icon.SetCurFrame(int.Parse(itemData.strIcon) - 1);
            LanguageManager.Instance().SetSpriteTextWithStringId(rewardName, itemData.strName);
        }
        else if (Consts.IsEquip(data.dwItemId)) {

            iconrank.gameObject.SetActiveRecursively(true);
            equipicon.gameObject.SetActiveRecursively(true);

            SEquipTemplate equipData = ConfigInstance.Instance().GetEquipTemplate(data.dwItemId);
            if (equipData == null) {
                Debug.LogError("Equip config not got:" + data.dwItemId);
                return;
            }
            equipicon.PlayAnim(0);
            equipicon.PauseAnim();
            equipicon.SetCurFrame(int.Parse(equipData.strIcon) - 1);
            iconrank.PlayAnim(0);
            iconrank.PauseAnim();
            iconrank.SetCurFrame(equipData.byQuality - 1);

            rewardName.Color = Consts.GetColorByQuality(equipData.byQuality);
            LanguageManager.Instance().SetSpriteTextWithStringId(rewardName, equipData.strName);
        }

        Hero.Instance().AddRewardItemOrEquip(data.dwItemId, data.dwCount);
        //refresh uilist
        if (Target.Instance() as Target) {
            (Target.Instance() as Target).ChangeStateByTargetId(data.dwTargetId);
        }
    }

    /// <summary>
    /// With the target panel open the list goes to it; otherwise Hero stores it.
    /// </summary>
    private void _ProcessGetDailyTargetListAck(object GotObj) {
        GC_GET_DAILY_TARGET_LIST_ACK data = (GC_GET_DAILY_TARGET_LIST_ACK)GotObj;
        if (Target.Instance() as Target) {
            (Target.Instance() as Target).OnRecvTargetList(data);
        }
        else {
            Hero.Instance().OnRecvTargetList(data);
        }
    }

    /// <summary>
    /// Achievement notices only change the target's state on Hero.
    /// </summary>
    private void _ProcessDailyTargetAchievedNtf(object GotObj) {
        GC_DAILY_TARGET_ACHIEVED_NTF data = (GC_DAILY_TARGET_ACHIEVED_NTF)GotObj;
        Hero.Instance().ChangeTargetState(data.dwTargetId);
    }

    /// <summary>
    /// Free EP refill and gold purchase results go to Hero after the error check.
    /// </summary>
    private void _ProcessFreeEPRefillAck(object GotObj) {
        GC_FREE_EP_REFILL_ACK data = (GC_FREE_EP_REFILL_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }
        Hero.Instance().RecvRecoverEPFree();
    }

    private void _ProcessBuyGoldAck(object GotObj) {
        GC_BUY_GOLD_ACK data = (GC_BUY_GOLD_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }
        Hero.Instance().RecvBuyGoldAck();
    }

    /// <summary>
    /// Point purchase shows the success prompt before Hero handles the ack.
    /// </summary>
    private void _ProcessBuyPointsAck(object GotObj) {
        GC_BUY_POINTS_ACK data = (GC_BUY_POINTS_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        GameObject promptEffObj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_44ActionSucEffect) as GameObject;
        GameObject promptObj = Instantiate(promptEffObj) as GameObject;
        SpriteLink link = promptObj.GetComponent<SpriteLink>();
        SpriteText contentText = link.GetSpriteText("content");
        LanguageManager.Instance().SetSpriteTextWithStringId(contentText, "static.buyProperty.success");

        Hero.Instance().RecvBuyPropertyAck();
    }

    /// <summary>
    /// On error ItemPanel is told as well. On success each award with a positive item count is
    /// added to stock after the prompt and the ItemPanel notice.
    /// </summary>
    private void _ProcessGiftCodeAwardAck(object GotObj) {
        GC_GIFT_CODE_AWARD_ACK data = (GC_GIFT_CODE_AWARD_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            ItemPanel.RecvErrorToGetAward();
            return;
        }

        GameObject promptEffObj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_44ActionSucEffect) as GameObject;
        GameObject promptObj = Instantiate(promptEffObj) as GameObject;
        SpriteLink link = promptObj.GetComponent<SpriteLink>();
        SpriteText contentText = link.GetSpriteText("content");
        LanguageManager.Instance().SetSpriteTextWithStringId(contentText, "static.newPlayerBag.awardSuccess");

        ItemPanel.RecvGiftCodeAwardAck();

        for (int i = 0; i < data.dwCount; i++) {
            if (data.stAwards[i].dwItemNum > 0)
                Hero.Instance().AddRewardItemOrEquip(data.stAwards[i].dwItemId, data.stAwards[i].dwItemNum);
        }
    }

    /// <summary>
    /// On success Hero receives the online gift data.
    /// </summary>
    private void _ProcessGetOnlineExpAck(object GotObj) {
        GC_GET_ONLINE_EXP_ACK data = (GC_GET_ONLINE_EXP_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        Hero.Instance().OnRecvGetOnlineGiftAck(data);
    }

    /// <summary>
    /// On success AccountManager is told first, then the success prompt is shown.
    /// </summary>
    private void _ProcessSetRecommenderAck(object GotObj) {
        GC_SET_RECOMMANDER_ACK data = (GC_SET_RECOMMANDER_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }
        if (AccountManager.Instance()) {
            AccountManager.Instance().OnRecvSetReferrerAck();
        }

        GameObject promptEffObj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_44ActionSucEffect) as GameObject;
        GameObject promptObj = Instantiate(promptEffObj) as GameObject;
        SpriteLink link = promptObj.GetComponent<SpriteLink>();
        SpriteText contentText = link.GetSpriteText("content");
        LanguageManager.Instance().SetSpriteTextWithStringId(contentText, "feedback.setRecommender.success");
    }

    /// <summary>
    /// On success AccountManager receives the bind result when it exists.
    /// </summary>
    private void _ProcessBindAccountAck(object GotObj) {
        GC_BIND_ACCOUNT_ACK data = (GC_BIND_ACCOUNT_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            return;
        }

        if (AccountManager.Instance()) {
            AccountManager.Instance().OnAccountBindSuccess(data);
        }
    }

    /// <summary>
    /// World boss state, rank and log replies go to the WorldBoss panel while it exists.
    /// </summary>
    private void _ProcessWorldBossStateAck(object GotObj) {
        GC_WORLD_BOSS_STATE_ACK data = (GC_WORLD_BOSS_STATE_ACK)GotObj;
        if (WorldBoss.Instance() as WorldBoss != null) {
            (WorldBoss.Instance() as WorldBoss).OnRecvWorldBossState(data);
        }
    }

    private void _ProcessWorldBossRankAck(object GotObj) {
        GC_WORLD_BOSS_RANK_ACK data = (GC_WORLD_BOSS_RANK_ACK)GotObj;
        if (WorldBoss.Instance() as WorldBoss != null) {
            (WorldBoss.Instance() as WorldBoss).OnRecvWorldBossRank(data);
        }
    }
    
    /// <summary>
    /// On error the world boss panel is told before the dialog is shown.
    /// </summary>
    private void _ProcessWorldBossFightAck(object GotObj) {
        GC_WORLD_BOSS_FIGHT_ACK data = (GC_WORLD_BOSS_FIGHT_ACK)GotObj;
        if (data.dwErrCode != 0) {
            (WorldBoss.Instance() as WorldBoss).OnRecvWorldBossError();
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            Utility.DebugStr("World boss fight failed, ErrorCode: " + data.dwErrCode);
            return;
        }

        if (WorldBoss.Instance() as WorldBoss != null) {
            (WorldBoss.Instance() as WorldBoss).OnWorldBossFightAck(data);
        }
    }

    private void _ProcessWorldBossLogAck(object GotObj) {
        GC_WORLD_BOSS_LOG_ACK data = (GC_WORLD_BOSS_LOG_ACK)GotObj;

        if (WorldBoss.Instance() as WorldBoss != null) {
            (WorldBoss.Instance() as WorldBoss).OnWorldBossLogAck(data);
        }
    }

    /// <summary>
    /// For this ack the error code sits inside stBoard.
    /// </summary>
    private void _ProcessWorldBossRank2Ack(object GotObj) {
        GC_WORLD_BOSS_RANK2_ACK data = (GC_WORLD_BOSS_RANK2_ACK)GotObj;
        if (data.stBoard.dwErrCode != 0) {
            ErrorDialogManager.Instance().ShowErrorDialog(data.stBoard.dwErrCode);
            return;
        }

        if (WorldBossPersonCreditRank.Instance() as WorldBossPersonCreditRank) {
            (WorldBossPersonCreditRank.Instance() as WorldBossPersonCreditRank).OnRecvListAck((GC_WORLD_BOSS_RANK2_ACK)GotObj);
        }
    }
    
    /// <summary>
    /// Award types 1 and 2 differ only in the prompt text; both then refresh both item ids with the
    /// counts already held. Other types do nothing.
    /// </summary>
    private void _ProcessPlayerAwardAck(object GotObj) {
        GC_PLAYER_AWARD_ACK data = (GC_PLAYER_AWARD_ACK)GotObj;
        if (data.dwErrorCode != 0) {
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrorCode);
            return;
        }

        if (data.dwAwardType == 1) {
            GameObject promptEffObj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_44ActionSucEffect) as GameObject;
            GameObject promptObj = Instantiate(promptEffObj) as GameObject;
            SpriteLink link = promptObj.GetComponent<SpriteLink>();
            SpriteText contentText = link.GetSpriteText("content");
            LanguageManager.Instance().SetSpriteTextWithStringId(contentText, "static.worldboss.crete.awardSuccess");

            uint unbindCountItemId1 = Hero.Instance().GetItemOrEquipUnbindedCountById(data.dwItemId1);
            uint bindCountItemId1 = Hero.Instance().GetItemOrEquipBindedCountById(data.dwItemId1);
            Hero.Instance().RefreshItem(data.dwItemId1, bindCountItemId1, unbindCountItemId1);

            uint unbindCountItemId2 = Hero.Instance().GetItemOrEquipUnbindedCountById(data.dwItemId2);
            uint bindCountItemId2 = Hero.Instance().GetItemOrEquipBindedCountById(data.dwItemId2);
            Hero.Instance().RefreshItem(data.dwItemId2, bindCountItemId2, unbindCountItemId2);
        }
        else if (data.dwAwardType == 2) {
            GameObject promptEffObj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_44ActionSucEffect) as GameObject;
            GameObject promptObj = Instantiate(promptEffObj) as GameObject;
            SpriteLink link = promptObj.GetComponent<SpriteLink>();
            SpriteText contentText = link.GetSpriteText("content");
            LanguageManager.Instance().SetSpriteTextWithStringId(contentText, "static.newGuildWar.awardSuccess");

            uint unbindCountItemId1 = Hero.Instance().GetItemOrEquipUnbindedCountById(data.dwItemId1);
            uint bindCountItemId1 = Hero.Instance().GetItemOrEquipBindedCountById(data.dwItemId1);
            Hero.Instance().RefreshItem(data.dwItemId1, bindCountItemId1, unbindCountItemId1);

            uint unbindCountItemId2 = Hero.Instance().GetItemOrEquipUnbindedCountById(data.dwItemId2);
            uint bindCountItemId2 = Hero.Instance().GetItemOrEquipBindedCountById(data.dwItemId2);
            Hero.Instance().RefreshItem(data.dwItemId2, bindCountItemId2, unbindCountItemId2);
        }
    }

    /// <summary>
    /// Only activity type 1 is passed on, and only while the new guild war container exists.
    /// </summary>
    private void _ProcessActivityStateAck(object GotObj) {
        GC_ACTIVITY_STATE_ACK data = (GC_ACTIVITY_STATE_ACK)GotObj;
        if (data.dwActivityType == 1 && GuildNewWarContainer.Instance() as GuildNewWarContainer != null) {
            (GuildNewWarContainer.Instance() as GuildNewWarContainer).OnRecvNewGuildState(data);
        }
    }

    /// <summary>
    /// Rank data goes only to views that report they have been entered, through HasEnter and
    /// HasEntered.
    /// </summary>
    private void _ProcessActivityGuildRankAck(object GotObj) {
        GC_ACTIVITY_GUILD_RANK_ACK data = (GC_ACTIVITY_GUILD_RANK_ACK)GotObj;
        if (data.dwActivityType == 1) {
            if (GuildNewWarContainer.Instance() as GuildNewWarContainer != null && (GuildNewWarContainer.Instance() as GuildNewWarContainer).HasEnter == true) {
                (GuildNewWarContainer.Instance() as GuildNewWarContainer).OnRecvGuildRank(data);
            }
            if (GuildNewWarGuildCredit.Instance() as GuildNewWarGuildCredit != null && (GuildNewWarGuildCredit.Instance() as GuildNewWarGuildCredit).HasEntered == true) {
                (GuildNewWarGuildCredit.Instance() as GuildNewWarGuildCredit).OnRecvGuildRank(data);
            }
        }
    }

    private void _ProcessActivityPlayerRankAck(object GotObj) {
        GC_ACTIVITY_PLAYER_RANK_ACK data = (GC_ACTIVITY_PLAYER_RANK_ACK)GotObj;
        if (data.dwActivityType == 1 && GuildNewWarPersonalCredit.Instance() as GuildNewWarPersonalCredit  != null) {
            (GuildNewWarPersonalCredit.Instance() as GuildNewWarPersonalCredit).OnRecvListAck(data);
        }
    }

    /// <summary>
    /// On success the blessing effect plays for any activity type; only type 1 reaches the war
    /// container.
    /// </summary>
    private void _ProcessActivityPlayerBlessAck(object GotObj) {
        GC_ACTIVITY_PLAYER_BLESSING_ACK data = (GC_ACTIVITY_PLAYER_BLESSING_ACK)GotObj;
        if (data.dwErrorCode != 0) {
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrorCode);
            return;
        }

        UnityEngine.Object obj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_39Blessing);
        if (obj != null) {
            GameObject blessingObj = Instantiate(obj) as GameObject;
            blessingObj.transform.localPosition = new Vector3(0, 0, -850);
        }

        if (data.dwActivityType == 1 && GuildNewWarContainer.Instance() as GuildNewWarContainer != null) {
            (GuildNewWarContainer.Instance() as GuildNewWarContainer).OnRecvBless(data);
        }
    }

    /// <summary>
    /// An attack error also calls OnRecvAttackError on the type-1 war container before returning.
    /// </summary>
    private void _ProcessActivityPlayerAttackAck(object GotObj) {
        GC_ACTIVITY_PLAYER_ATTACK_ACK data = (GC_ACTIVITY_PLAYER_ATTACK_ACK)GotObj;
        if (data.dwErrorCode != 0) {
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrorCode);
            if (data.dwActivityType == 1 && GuildNewWarContainer.Instance() as GuildNewWarContainer != null) {
                (GuildNewWarContainer.Instance() as GuildNewWarContainer).OnRecvAttackError();
            }
            return;
        }

        if (data.dwActivityType == 1 && GuildNewWarContainer.Instance() as GuildNewWarContainer != null) {
            (GuildNewWarContainer.Instance() as GuildNewWarContainer).OnRecvAttackAck(data);
        }
    }

    private void _ProcessActivityTargetAttackNtf(object GotObj) {
        GC_ACTIVITY_TARGET_ATTACK_NTF data = (GC_ACTIVITY_TARGET_ATTACK_NTF)GotObj;
        if (data.dwActivityType == 1 && GuildNewWarContainer.Instance() as GuildNewWarContainer != null) {
            (GuildNewWarContainer.Instance() as GuildNewWarContainer).OnRecvSelfHp(data);
        }
    }

    /// <summary>
    /// Action type 0 goes to the war log view; any other value goes to the war container.
    /// </summary>
    private void _ProcessGuildWarLogAck(object GotObj) {
        GC_GUILD_WAR_LOG_ACK data = (GC_GUILD_WAR_LOG_ACK)GotObj;

        if (data.dwActionType == 0) {
            if (GuildNewWarLog.Instance() as GuildNewWarLog != null) {
                (GuildNewWarLog.Instance() as GuildNewWarLog).OnRecvNewGuildWarLogAck(data);
            }
        }
        else {
            if (GuildNewWarContainer.Instance() as GuildNewWarContainer != null) {
                (GuildNewWarContainer.Instance() as GuildNewWarContainer).OnRecvLogInfo(data);
            }
        }
    }

    /// <summary>
    /// Each gambling reply has a plain form for SlotMachine and an advanced form for
    /// HighSlotMachine.
    /// </summary>
    private void _ProcessGumblingStateAck(object GotObj) {
        GC_GUMBLING_STATE_ACK data = (GC_GUMBLING_STATE_ACK)GotObj;
        if (SlotMachine.Instance() as SlotMachine) {
            (SlotMachine.Instance() as SlotMachine).OnRecvState(data);
        }
    }

    private void _ProcessGumblingAdvancedStateAck(object GotObj) {
        GC_GUMBLING_ADVANCED_STATE_ACK data = (GC_GUMBLING_ADVANCED_STATE_ACK)GotObj;
        if (HighSlotMachine.Instance() as HighSlotMachine) {
            (HighSlotMachine.Instance() as HighSlotMachine).OnRecvState(data);
        }
    }

    /// <summary>
    /// On success the roll result goes to SlotMachine while it exists.
    /// </summary>
    private void _ProcessGumblingRollAck(object GotObj) {
        GC_GUMBLING_ROLL_ACK data = (GC_GUMBLING_ROLL_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            Utility.DebugStr("Roll failed! ErrorCode: " + (EErrorCode)data.dwErrCode);
            return;
        }

        if (SlotMachine.Instance() as SlotMachine) {
            (SlotMachine.Instance() as SlotMachine).OnRecvRollAck(data.dwResult);
        }
    }

    /// <summary>
    /// An advanced roll error notifies HighSlotMachine before the dialog; plain roll errors only
    /// show the dialog.
    /// </summary>
    private void _ProcessGumblingAdvancedRollAck(object GotObj) {
        GC_GUMBLING_ADVANCED_ROLL_ACK data = (GC_GUMBLING_ADVANCED_ROLL_ACK)GotObj;
        if (data.dwErrCode != 0) {
            if (HighSlotMachine.Instance() as HighSlotMachine) {
                (HighSlotMachine.Instance() as HighSlotMachine).OnRecvHighGamblingError();
            }

            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            Utility.DebugStr("Roll failed! ErrorCode: " + (EErrorCode)data.dwErrCode);
            return;
        }

        if (HighSlotMachine.Instance() as HighSlotMachine) {
            (HighSlotMachine.Instance() as HighSlotMachine).OnRecvRollAck(data.dwResult);
        }
    }

    /// <summary>
    /// Item gains from gambling set counts from the ack before the machine is told.
    /// </summary>
    private void _ProcessGumblingGetItemAck(object GotObj) {
        GC_GUMBLING_GET_ITEM_ACK data = (GC_GUMBLING_GET_ITEM_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            Utility.DebugStr("Gambling get item failed! ErrorCode: " + (EErrorCode)data.dwErrCode);
            return;
        }

        Hero.Instance().RefreshItem(data.dwItemId, data.dwBindedCount, data.dwUnbindedCount);

        if (SlotMachine.Instance() as SlotMachine) {
            (SlotMachine.Instance() as SlotMachine).OnRecvGamblingGetItemAck();
        }
    }

    private void _ProcessGumblingAdvancedGetItemAck(object GotObj) {
        GC_GUMBLING_ADVANCED_GET_ITEM_ACK data = (GC_GUMBLING_ADVANCED_GET_ITEM_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            Utility.DebugStr("Gambling get item failed! ErrorCode: " + (EErrorCode)data.dwErrCode);
            return;
        }

        Hero.Instance().RefreshItem(data.dwItemId, data.dwBindedCount, data.dwUnbindedCount);

        if (HighSlotMachine.Instance() as HighSlotMachine) {
            (HighSlotMachine.Instance() as HighSlotMachine).OnRecvHighGamblingGetItemAck();
        }
    }

    private void _ProcessGumblingFightAck(object GotObj) {
        GC_GUMBLING_FIGHT_ACK data = (GC_GUMBLING_FIGHT_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            Utility.DebugStr("Gambling fight monster failed! ErrorCode: " + (EErrorCode)data.dwErrCode);
            return;
        }

        // Both machines send the same fight request: the reply goes to the one whose tab is open, and
        // its status is looked up in that machine's table.
        HighSlotMachine highSlotMachine = HighSlotMachine.Instance() as HighSlotMachine;
        // Uses the GameObject active flag: only an active high machine container takes the ack;
        // otherwise the plain machine path below runs.
        if (highSlotMachine && highSlotMachine.ContainerObj.active) {
            highSlotMachine.OnRecvHighGamblingFightAck();

            // The status must map to a high gambling template with result type 1; its icon1 names
            // the monster passed to BattleModule with a reward of 0.
            SHighGamblingTemplate highGamblingData = ConfigInstance.Instance().GetHighGamblingById(data.dwStatus);
            if (highGamblingData == null || highGamblingData.resultType != 1) {
                Utility.DebugStr("Wrong status or result type: " + data.dwStatus);
                return;
            }

            SGamblingIconTemplate highMonsterData = ConfigInstance.Instance().GetGamblingIconById(highGamblingData.icon1);
            BattleModule.Instance().OnBattleResult(highMonsterData.monsterOrItemId, data.byWin, data, EN_FightType.Fight_Gambling_Monster, 0);
            return;
        }

        if (SlotMachine.Instance() as SlotMachine) {
            (SlotMachine.Instance() as SlotMachine).OnRecvGamblingFightAck();
        }

        // Plain path: the status must map to a gambling template with result type 1, and the icon
        // template named by its icon1 gives the monster id shown in the battle result.
        SGamblingTemplate gamblingData = ConfigInstance.Instance().GetGamblingById(data.dwStatus);

        if (gamblingData == null) {
            Utility.DebugStr("Wrong status: " + data.dwStatus);
            return;
        }

        if (gamblingData.resultType != 1) {
            Utility.DebugStr("Wrong result type of status: " + data.dwStatus);
            return;
        }

        SGamblingIconTemplate monsterData = ConfigInstance.Instance().GetGamblingIconById(gamblingData.icon1);

        BattleModule.Instance().OnBattleResult(monsterData.monsterOrItemId, data.byWin, data, EN_FightType.Fight_Gambling_Monster, 0);
    }

    /// <summary>
    /// Clearing the cooldown of the plain machine; the advanced variant below reports to
    /// HighSlotMachine.
    /// </summary>
    private void _ProcessGumbingClearCDAck(object GotObj) {
        GC_GUMBLING_CLEAR_CD_ACK data = (GC_GUMBLING_CLEAR_CD_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            Utility.DebugStr("Clear CD failed! ErrorCode: " + (EErrorCode)data.dwErrCode);
            return;
        }

        if (SlotMachine.Instance() as SlotMachine) {
            (SlotMachine.Instance() as SlotMachine).OnRecvGamblingClearCDAck();
        }
    }

    private void _ProcessGumbingAdvancedClearCDAck(object GotObj) {
        GC_GUMBLING_ADVANCED_CLEAR_CD_ACK data = (GC_GUMBLING_ADVANCED_CLEAR_CD_ACK)GotObj;
        if (data.dwErrCode != 0) {
            // error dialog
            ErrorDialogManager.Instance().ShowErrorDialog(data.dwErrCode);
            Utility.DebugStr("Clear CD failed! ErrorCode: " + (EErrorCode)data.dwErrCode);
            return;
        }

        if (HighSlotMachine.Instance() as HighSlotMachine) {
            (HighSlotMachine.Instance() as HighSlotMachine).OnRecvHighGamblingClearCDAck();
        }
    }

}
