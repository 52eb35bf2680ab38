/*
 * Runs the high slot machine panel and its three spinning reels. HighSlotMachine binds the panel
 * buttons and keeps the latest server state. It also turns each roll reply into three target
 * icons. Each OneSlot reel then scrolls a pooled icon list one step at a time until its middle
 * icon equals its target. A roll goes like this: the pull sends a request, the roll reply starts
 * all reels, each reel reports through the static instance when it stops, and after the third
 * report the stop delegate plays the award animation and shows the prize dialog. Buttons stay
 * disabled from the pull until new state arrives through OnRecvState, and Refresh then re-enables
 * them or shows the cooldown.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

// 高级老虎机
public class HighSlotMachine : IContainer
{
    const uint OTHER_ICON = 0;
    /// <summary>
    /// Reel count. It caps how many distinct ids the random draws take, and OnRollFinish waits for
    /// this many reel stops before firing the stop delegate.
    /// </summary>
    const uint SLOT_NUM = 3;
    const uint DEFAULT_GAMBLING_ID = 1;

    /// <summary>
    /// Full turns each reel makes before landing. Giving the reels 3, 4 and 5 turns makes them stop
    /// one after another from left to right, because each later reel has a longer step list to
    /// play.
    /// </summary>
    const uint SLOT1_ROLL_ROUND = 3;
    const uint SLOT2_ROLL_ROUND = 4;
    const uint SLOT3_ROLL_ROUND = 5;

    /// <summary>
    /// Value of state.dwCanClearCD that disables the confirm button in the clear-cooldown dialog;
    /// any other value enables it.
    /// </summary>
    const uint CAN_NOT_CLEARCD = 0;

    public AudioSource gamblingStopAudio;

    /// <summary>
    /// Set in Awake and read by OneSlot reels, which report their stop through this static
    /// reference. The most recently awakened instance is the one they reach.
    /// </summary>
    private static IContainer instance;

    private SpriteLink spriteLink;

    public delegate void HighSlotMachineStopDelegate();

    /// <summary>
    /// Set from Start to OnHighSlotMachineStop and invoked once every reel has stopped.
    /// </summary>
    HighSlotMachineStopDelegate stopDel;

    /// <summary>
    /// Count of reels that have finished the current roll. It is reset to zero when a roll starts
    /// and after the stop delegate runs.
    /// </summary>
    int nowStopSlot = 0;

    // 拉霸按钮
    UIButton pullBtn;

    // 加速按钮
    UIButton accelerateBtn;
    
    // 剩余次数
    SpriteText leftTimes;

    // 倒数计时
    SpriteText timer;
    
    // 倍数按钮
    UIButton timesBtn;

    // 复位按钮
    UIButton resetBtn;

    /// <summary>
    /// Parent for the award animation created when a roll ends with a prize.
    /// </summary>
    Transform awardAnimAnchor;

    /// <summary>
    /// Component looked up on this panel's GameObject in Start. Roll replies start the reels
    /// through it, and its stop delegate is bound to this panel's handler.
    /// </summary>
    HighSlotMachine highSlotMachine;

    // 押注
    SpriteText bet;

    /// <summary>
    /// Bet shown on the panel, kept equal to nowTimes times the configured initial value. For
    /// example, a multiplier of 3 with an initial value of 100 shows 300.
    /// </summary>
    int nowMoney;

    // 点击多少次
    int clickTimes;

    /*************** 通讯数据 ***************/

    GameObject helpObj;

    /// <summary>
    /// Latest state from the server. OnRecvState replaces it whole, while a roll reply overwrites
    /// only dwStatus so the stop handlers can look up that roll's template.
    /// </summary>
    GC_GUMBLING_ADVANCED_STATE_ACK state = new GC_GUMBLING_ADVANCED_STATE_ACK();

    /// <summary>
    /// Makes Refresh show a result dialog for the first state received only; nothing here sets it
    /// back to true.
    /// </summary>
    bool isFirstTime = true;

    /// <summary>
    /// The three reels and the icon id each one starts on or rolls to.
    /// </summary>
    HighSlotIconGroup slotGroup = new HighSlotIconGroup();

    // 当前倍数
    int nowTimes = 1;

    /// <summary>
    /// Remaining cooldown in seconds, stored in state. The setter rewrites the timer label on every
    /// assignment. When the value drops from positive to zero, it asks the server for fresh state
    /// so the pull button can return.
    /// </summary>
    private uint LeftCDTime
    {
        get
        {
            return state.dwLeftCDTime;
        }
        set
        {
            uint old = state.dwLeftCDTime;
            state.dwLeftCDTime = value;
           
            //倒计时为0，刷新界面
            if (old > 0 && state.dwLeftCDTime == 0)
            {
                // Only the positive-to-zero transition triggers this. The self-assignment in
                // Refresh has old equal to new, so it never sends a request.
                SendHighGumblingStateReq();
            }
            string curTime = Utility.IntToTime((int)state.dwLeftCDTime);
            object[] p = { curTime };
            LanguageManager.Instance().SetSpriteTextWithStringId(timer, "gambling.cdTime", p);
        }
    }

    void Awake()
    {
        instance = this;
    }

    public static IContainer Instance()
    {
        return instance;
    }

    // Use this for initialization
    void Start()
    {
        spriteLink = gameObject.GetComponent<SpriteLink>();
        highSlotMachine = gameObject.GetComponent<HighSlotMachine>();
        // Hooks the reels' all-stopped event to OnHighSlotMachineStop, which decides whether a
        // prize animation and dialog follow.
        highSlotMachine.SetSlotMachineStopDelegate(OnHighSlotMachineStop);
    }

    /// <summary>
    /// Each time the panel opens, this resets the multiplier to 1, rebuilds the reels for that icon
    /// set, binds every button to its handler by method name and asks the server for state. Whether
    /// the buttons are enabled is settled only when that state arrives in Refresh.
    /// </summary>
    public override void ShowContent()
    {
        base.ShowContent();
        
        clickTimes = 0;
        nowTimes = 1;
        SetIconRankList();
        
        nowMoney = ConfigInstance.Instance().GetConsts.HighGamblingInitialValue;        

        spriteLink = gameObject.GetComponent<SpriteLink>();
        UIButton closeButton = spriteLink.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(closeButton);

        UIButton helpButton = spriteLink.GetButton("otherHelp");
        helpButton.scriptWithMethodToInvoke = this;
        helpButton.methodToInvoke = "OnClickHighSlotMachineHelp";

        pullBtn = spriteLink.GetButton("otherPull");
        pullBtn.scriptWithMethodToInvoke = this;
        pullBtn.methodToInvoke = "OnClickPull";

        accelerateBtn = spriteLink.GetButton("otherAccelerate");
        accelerateBtn.scriptWithMethodToInvoke = this;
        accelerateBtn.methodToInvoke = "OnClickClearCD";

        //剩余次数
        leftTimes = spriteLink.GetSpriteText("otherLeftTimes");

        //倒计时
        timer = spriteLink.GetSpriteText("otherTimer");
        // Stays empty until Refresh shows a cooldown.
        timer.Text = string.Empty;

        //押注
        bet = spriteLink.GetSpriteText("bet");
        bet.Text = string.Empty + nowMoney;

        // 多倍押注
        timesBtn = spriteLink.GetButton("times");
        timesBtn.scriptWithMethodToInvoke = this;
        timesBtn.methodToInvoke = "OnClickTimesBtn";

        // 复位
        resetBtn = spriteLink.GetButton("reset");
        resetBtn.scriptWithMethodToInvoke = this;
        resetBtn.methodToInvoke = "OnClickResetBtn";

        awardAnimAnchor = spriteLink.GetTransform("otherAwardAnimAnchor");

        // The reply arrives in OnRecvState, which calls Refresh.
        SendHighGumblingStateReq();
    }

    /// <summary>
    /// Rebuilds all three reels for the current multiplier. It picks starting icons from gambling
    /// template 1, clears each column and creates a fresh OneSlot whose middle icon is the picked
    /// one. It runs on open and whenever the multiplier changes, because the icon set depends on
    /// the multiplier.
    /// </summary>
    void SetIconRankList()
    {
        // 获得图标转轴转动结果
        GetRandomGroupByGamblingId(DEFAULT_GAMBLING_ID);

        // 根据倍数获得哪些icon
        UIScrollList column1Scroll = spriteLink.GetScroll("otherColumn1");
        column1Scroll.ClearList(true);
        slotGroup.slot1 = OneSlot.CreateNewSlotObj(column1Scroll, SLOT1_ROLL_ROUND, slotGroup.icon1, (uint)nowTimes);
        slotGroup.slot1.transform.parent = transform;
        UIScrollList column2Scroll = spriteLink.GetScroll("otherColumn2");
        column2Scroll.ClearList(true);
        slotGroup.slot2 = OneSlot.CreateNewSlotObj(column2Scroll, SLOT2_ROLL_ROUND, slotGroup.icon2, (uint)nowTimes);
        slotGroup.slot2.transform.parent = transform;
        UIScrollList column3Scroll = spriteLink.GetScroll("otherColumn3");
        column3Scroll.ClearList(true);
        slotGroup.slot3 = OneSlot.CreateNewSlotObj(column3Scroll, SLOT3_ROLL_ROUND, slotGroup.icon3, (uint)nowTimes);
        slotGroup.slot3.transform.parent = transform;
    }

    /// <summary>
    /// Each click raises the multiplier by the configured step, computed from the click total
    /// rather than the current value: with a step of 2 the values go 2, 4, 6. Past the configured
    /// maximum the multiplier clamps and a tip is shown. clickTimes keeps growing, so every further
    /// click clamps again and repeats the tip. Bet and reels are then rebuilt for the new
    /// multiplier.
    /// </summary>
    void OnClickTimesBtn()
    {	
		clickTimes++;
		nowTimes = clickTimes * ConfigInstance.Instance().GetConsts.HighGamblingTime;

        if (nowTimes > ConfigInstance.Instance().GetConsts.HighGamblingMaxTimes)
        {
            nowTimes = ConfigInstance.Instance().GetConsts.HighGamblingMaxTimes;
            
            //提示用户最大倍数为阈值
            ModuleDialogManager.Instance().ShowModuleDialog(
            "static.highSlot.maxTimesTip",
            "static.highSlot.maxTimesInfo",
            ENModuleDialogType.ModuleDlg_OK,
            null,
            null,
            null
            );
        }
        
        nowMoney = nowTimes * ConfigInstance.Instance().GetConsts.HighGamblingInitialValue;
        
        bet.Text = string.Empty + nowMoney;
        SetIconRankList();
    }

    /// <summary>
    /// Puts the multiplier, click count and bet back to their base values and rebuilds the reels
    /// for the base icon set.
    /// </summary>
    void OnClickResetBtn()
    {
        nowTimes = 1;
        clickTimes = 0;
        nowMoney = nowTimes * ConfigInstance.Instance().GetConsts.HighGamblingInitialValue;
        bet.Text = string.Empty + nowMoney;
        SetIconRankList();
    }

    public void OneRollOverToReset()
    {        
    }
    
    public override void HideContent()
    {
        base.HideContent();
    }

    public void SetSlotMachineStopDelegate(HighSlotMachineStopDelegate del)
    {
        stopDel = del;
    }

    /// <summary>
    /// Picks the three landing icons for the given template id and starts each reel toward its own
    /// icon. If the template is missing, it logs and returns without moving any reel.
    /// </summary>
    public void StartRollToResult(uint result)
    {
        if (!GetRandomGroupByGamblingId(result))
        {
            Debug.LogError("Random icon group failed!");
            return;
        }

        slotGroup.slot1.StartRoll(slotGroup.icon1);
        slotGroup.slot2.StartRoll(slotGroup.icon2);
        slotGroup.slot3.StartRoll(slotGroup.icon3);

        // Resetting after the calls above is still in time, because reels finish only in later
        // LateUpdate frames and never inside StartRoll.
        nowStopSlot = 0;
    }

    /// <summary>
    /// Fills slotGroup's three icon ids from the template's icon pattern, drawing from the ids
    /// configured for the current multiplier. A zero first icon means three distinct random ids.
    /// icon1 equal to icon2 with a zero third means a pair plus one different id, in shuffled
    /// order. Three equal ids are used as given, and any other pattern is logged and handled like
    /// the first case. Returns false only for an unknown template id.
    /// </summary>
    bool GetRandomGroupByGamblingId(uint id)
    {
        QuadeNo.SHighGamblingTemplate gambling = ConfigInstance.Instance().GetHighGamblingById(id);
        if (null == gambling)
        {
            Debug.LogError("highGambling id not found: " + id);
            return false;
        }
        
        System.Random rand = new System.Random();

        // 结果为随机或者部分随机
        if (0 == gambling.icon1)
        {
            List<uint> allIconIds = new List<uint>();

            ConfigInstance.Instance().GetGamblingIconIdsByTimes((uint)nowTimes, ref allIconIds);
            List<uint> tempIcon = new List<uint>(); 

            int listCount = allIconIds.Count;

            // Draws without replacement so the three reels differ. The loop stops early on a
            // shorter list, but the indexing below assumes at least three ids were drawn.
            for (int count = 0; count < listCount && count < SLOT_NUM; count++ )
            {            
                int randIndex = rand.Next(0, allIconIds.Count);
                tempIcon.Add(allIconIds[randIndex]);
                allIconIds.RemoveAt(randIndex);
            }

            slotGroup.icon1 = tempIcon[0];
            slotGroup.icon2 = tempIcon[1];
            slotGroup.icon3 = tempIcon[2];

            Debug.Log("Icon1: " + slotGroup.icon1 + ", Icon2: " + slotGroup.icon2 + ", Icon3: " + slotGroup.icon3);
        }
        // 跑1次， 第一个icon都是跑出第二个icon
        else if (gambling.icon1 == gambling.icon2 && 0 == gambling.icon3)
        {
            List<uint> tempIconList = new List<uint>();
            tempIconList.Add(gambling.icon1);
            tempIconList.Add(gambling.icon2);
                        
            List<uint> allIconIds = new List<uint>();
            ConfigInstance.Instance().GetGamblingIconIdsByTimes((uint)nowTimes, ref allIconIds);
            // Removes one copy of the paired id so the third reel cannot complete a triple. For
            // example, a 5,5,0 template gives 5, 5 and some other id, which the loop below
            // shuffles into an order such as 5, 7, 5.
            allIconIds.Remove(gambling.icon1);
            tempIconList.Add(allIconIds[rand.Next(0, allIconIds.Count)]);
            
            List<uint> retIcons = new List<uint>();
            int listCount = tempIconList.Count;
            for (int count = 0; count < listCount; count++)
            {
                int randIndex = rand.Next(0, tempIconList.Count);
                retIcons.Add(tempIconList[randIndex]);
                tempIconList.RemoveAt(randIndex);
            }

            slotGroup.icon1 = retIcons[0];
            slotGroup.icon2 = retIcons[1];
            slotGroup.icon3 = retIcons[2];
        }
        // 跑2次或3次， 前两个icon都和第一个icon相同
        else if (gambling.icon1 == gambling.icon2 && gambling.icon2 == gambling.icon3)
        {
            slotGroup.icon1 = gambling.icon1;
            slotGroup.icon2 = gambling.icon2;
            slotGroup.icon3 = gambling.icon3;
        }
        else
        {
            Debug.LogError("gambling icon error! icon1: " + gambling.icon1 + "icon2:" + gambling.icon2 + "icon3: " + gambling.icon3);

            List<uint> allIconIds = new List<uint>();
            ConfigInstance.Instance().GetGamblingIconIdsByTimes((uint)nowTimes, ref allIconIds);

            List<uint> tempIcon = new List<uint>();

            int listCount = allIconIds.Count;

            for (int count = 0; count < listCount && count < SLOT_NUM; count++)
            {
                int randIndex = rand.Next(0, allIconIds.Count);
                tempIcon.Add(allIconIds[randIndex]);
                allIconIds.RemoveAt(randIndex);
            }

            slotGroup.icon1 = tempIcon[0];
            slotGroup.icon2 = tempIcon[1];
            slotGroup.icon3 = tempIcon[2];
        }

        return true;
    }

    /// <summary>
    /// Runs once per stopping reel. It plays the stop sound and counts the reel; after the third it
    /// fires the stop delegate and clears the counter for the next roll.
    /// </summary>
    public void OnRollFinish()
    {
        if (null != gamblingStopAudio)
        {
            SoundManager.Instance().PlayButtonSound(gamblingStopAudio.clip);
        }

        ++nowStopSlot;
        if (SLOT_NUM == nowStopSlot && null != stopDel)
        {
            stopDel();
            nowStopSlot = 0;

            OneRollOverToReset();
        }
    }

    /// <summary>
    /// Asks the server for the machine state; the reply comes back through OnRecvState.
    /// </summary>
    public void SendHighGumblingStateReq()
    {
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGGumblingAdvancedStateReq(), builder.GetPacket());
    }

    /// <summary>
    /// Keeps at most one help box open. helpObj tests false once its object has been destroyed, so
    /// after that a click creates a new box.
    /// </summary>
    public void OnClickHighSlotMachineHelp()
    {
        // 单击帮助时，如果正在打开帮助。则将其防止弹出多个帮助框
        if (helpObj)
        {
            return;
        }

        if (helpObj == null)
        {
            helpObj = Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_53TextHelp)) as GameObject;
        }

        SpriteLink sprLink = helpObj.GetComponent<SpriteLink>();

        // 这里通过代码来指定string.
        SpriteText infoText = sprLink.GetSpriteText("intro");
        LanguageManager.Instance().SetSpriteTextWithStringId(infoText, "static.highGambling.helpInfo", null);
    }

    /// <summary>
    /// Locks pull, multiplier and reset until the server answers. They come back through Refresh on
    /// the next state, or through OnRecvHighGamblingError. The multiplier is sent with the request
    /// because it decided the icon set the reels show.
    /// </summary>
    public void OnClickPull()
    {
        pullBtn.controlIsEnabled = false;
        timesBtn.controlIsEnabled = false;
        resetBtn.controlIsEnabled = false;

        PacketBuilder builder = new PacketBuilder();
        int times = nowTimes;
		GMNetManager.Instance().SendData(builder.CGGumblingAdvancedRollReq(times), builder.GetPacket());
    }

    /// <summary>
    /// Builds the clear-cooldown dialog. When dwCanClearCD holds the blocked value it shows a
    /// notice and disables confirm; otherwise it shows the clear count and gem price from state.
    /// Confirm leads to a second confirmation in OnClickClearCDOK.
    /// </summary>
    public void OnClickClearCD()
    {
        GameObject dialogobj = Instantiate(LanguageManager.Instance().ResourceLoad(Consts.UIPrefabPath + Consts.UI_103SlotMachinesCleanCD)) as GameObject;
        SpriteLink link = dialogobj.GetComponent<SpriteLink>();

        SpriteText text1 = link.GetSpriteText("accelerateTimes");
        SpriteText text2 = link.GetSpriteText("accelerateGems");
        UIButton exitBtn = link.GetButton("exitBtn");
        UIButton okBtn = link.GetButton("okBtn");
        okBtn.scriptWithMethodToInvoke = this;
        okBtn.methodToInvoke = "OnClickClearCDOK";

        if (state.dwCanClearCD == CAN_NOT_CLEARCD)//不能清除
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(text1, "gambling.canNotClearCD", null);

            text2.Text = string.Empty;

            okBtn.controlIsEnabled = false;
        }
        else//能清除
        {
            object[] p = { state.dwClearCDTimes };
            LanguageManager.Instance().SetSpriteTextWithStringId(text1, "gambling.clearCDTimes", p);

            object[] pa = { state.dwClearCDPrice };
            LanguageManager.Instance().SetSpriteTextWithStringId(text2, "gambling.clearCDGems", pa);

            okBtn.controlIsEnabled = true;
        }

        ModuleDialogManager.Instance().ShowCustomModuleDialog(dialogobj, exitBtn, null);


    }

    /// <summary>
    /// Second step of clearing: a confirmation dialog that shows the price, where only OK sends the
    /// clear request.
    /// </summary>
    private void OnClickClearCDOK()
    {
        object[] p = { state.dwClearCDPrice };
        SecondModuleDialogManager.OnClickOKDelegate del = OnConfirmClearCD;

        SecondModuleDialogManager.Instance().ShowModuleDialog(
                    "static.gambling.clearCD.title",
                    "static.gambling.clearCD.tip",
                    ENModuleDialogType.ModuleDlg_Both,
                    del,
                    null,
                    p);
    }

    //购买清除高额老虎机CD
    private void OnConfirmClearCD()
    {
        // The reply, OnRecvHighGamblingClearCDAck, closes both dialogs.
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGGumblingAdvancedClearCD(), builder.GetPacket());
    }

    /// <summary>
    /// Replaces the whole state, including any dwStatus set by a roll reply, and then redraws.
    /// </summary>
    public void OnRecvState(GC_GUMBLING_ADVANCED_STATE_ACK Data)
    {
        state = Data;
        Refresh();
    }

    /// <summary>
    /// Stores the result so that OnHighSlotMachineStop and ShowResultDialog read the same template
    /// after the reels stop.
    /// </summary>
    public void OnRecvRollAck(uint result)
    {
        state.dwStatus = result;

        highSlotMachine.StartRollToResult(result);
    }

    /// <summary>
    /// Runs after all three reels stop. An unknown status, or a template with resultType 0, only
    /// requests fresh state so Refresh can settle the buttons. A prize plays the award animation
    /// under the anchor, and ShowResultDialog runs when that animation's object reports its
    /// destruction.
    /// </summary>
    private void OnHighSlotMachineStop()
    {
        QuadeNo.SHighGamblingTemplate gamblingTemplate =
            ConfigInstance.Instance().GetHighGamblingById(state.dwStatus);

        if (null == gamblingTemplate)
        {
            Debug.LogWarning("Got state is incorrect: " + state.dwStatus);
            SendHighGumblingStateReq();
            return;
        }

        if (0 == gamblingTemplate.resultType)
        {
            SendHighGumblingStateReq();
            return;
        }

        GameObject animObj = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Anim_57SlotMachines_Ani)) as GameObject;
        animObj.transform.parent = awardAnimAnchor;
        animObj.transform.localPosition = Vector3.zero;
        HideDestroyGameObject hideObj = animObj.GetComponent<HideDestroyGameObject>();
        HideDestroyGameObject.OnGODestroyedDelegate del = ShowResultDialog;
        hideObj.SetGODestroyedDelegate(del);
    }
    
    /// <summary>
    /// Builds the prize dialog for the template in state.dwStatus, taking the prize from the
    /// template's first icon. resultType 1 offers a monster fight, 2 shows a count, and 3 claims an
    /// item at once and shows it. Refresh also calls this for the first state when its status is
    /// nonzero.
    /// </summary>
    private void ShowResultDialog()
    {
        // service will send new state, after the state coming, 
        // the bar will be enabled after refreshing state.
        SendHighGumblingStateReq();
        
        QuadeNo.SHighGamblingTemplate gamblingTemplate =
            ConfigInstance.Instance().GetHighGamblingById(state.dwStatus);

        if (null == gamblingTemplate)
        {
            Debug.LogWarning("Got state is incorrect: " + state.dwStatus);
            return;
        }

        if (0 == gamblingTemplate.resultType)
        {
            return;
        }

        // The monster or item id and the sprite frame for the dialog come from this icon template.
        QuadeNo.SGamblingIconTemplate iconTemplate = ConfigInstance.Instance().GetGamblingIconById(gamblingTemplate.icon1);
        
        GameObject tempObj = null;
        SpriteLink sprtLink = null;
        switch (gamblingTemplate.resultType)
        {
            case 1:		// monster
                tempObj = Instantiate(LanguageManager.Instance().ResourceLoad(Consts.UIPrefabPath + Consts.UI_102SlotMachinesGotMonster)) as GameObject;
                sprtLink = tempObj.GetComponent<SpriteLink>();

                SpriteText title = sprtLink.GetSpriteText("title");
                LanguageManager.Instance().SetSpriteTextWithStringId(title, "gambling.gotMonster", null);

                SpriteText titleInfo = sprtLink.GetSpriteText("titleInfo");
                SpriteText monsterName = sprtLink.GetSpriteText("monsterName");

                uint monsterId = iconTemplate.monsterOrItemId;
                QuadeNo.SMonsterTemplate monsterTemplate = ConfigInstance.Instance().GetMonsterById(monsterId);

                PackedSprite monsterSprite = sprtLink.GetPackedSprite("monster");
                // Playing, setting the frame and pausing shows one fixed frame of the sprite sheet
                // as a still picture.
                monsterSprite.PlayAnim(0);
                monsterSprite.SetCurFrame((int)iconTemplate.iconIndex);
                monsterSprite.PauseAnim();

                string localName = LanguageManager.Instance().GetTextByIdWithArgs(monsterTemplate.strName, null);
                string whichMonster = string.Empty;
                // param 0 selects the ordinary-monster text; any other value selects the elite
                // text.
                if (0 == gamblingTemplate.param)
                {
                    whichMonster = "gambling.ordinaryMonster";
                }
                else
                {
                    whichMonster = "gambling.juniorEliteMonster";
                }

                object[] p = { localName };

                LanguageManager.Instance().SetSpriteTextWithStringId(titleInfo, "gambling.gotMonster.info", p);
                LanguageManager.Instance().SetSpriteTextWithStringId(monsterName, whichMonster, p);

                UIButton cancelBtn1 = sprtLink.GetButton("cancelBtn");
                UIButton okBtn1 = sprtLink.GetButton("okBtn");
                okBtn1.scriptWithMethodToInvoke = this;
                // OK sends the fight request, and cancel is handed to the dialog manager as its
                // close button.
                okBtn1.methodToInvoke = "OnClickFightMonster";

                ModuleDialogManager.Instance().ShowCustomModuleDialog(tempObj, cancelBtn1, null);
                break;

            case 2:		// num
                tempObj = Instantiate(LanguageManager.Instance().ResourceLoad(Consts.UIPrefabPath + Consts.UI_102SlotMachinesGotMonster)) as GameObject;
                sprtLink = tempObj.GetComponent<SpriteLink>();

                SpriteText title1 = sprtLink.GetSpriteText("title");
                LanguageManager.Instance().SetSpriteTextWithStringId(title1, "gambling.gotTimes", null);

                SpriteText titleInfo1 = sprtLink.GetSpriteText("titleInfo");
                SpriteText monsterName1 = sprtLink.GetSpriteText("monsterName");

                PackedSprite monsterSprite1 = sprtLink.GetPackedSprite("monster");
                monsterSprite1.PlayAnim(0);
                monsterSprite1.SetCurFrame((int)iconTemplate.iconIndex);
                monsterSprite1.PauseAnim();

                object[] p1 = { gamblingTemplate.num };

                LanguageManager.Instance().SetSpriteTextWithStringId(titleInfo1, "gambling.gotTimes.info", p1);
                LanguageManager.Instance().SetSpriteTextWithStringId(monsterName1, "gambling.gotTimes.desc", p1);

                UIButton cancelBtn2 = sprtLink.GetButton("cancelBtn");
                // Zero scale hides cancel and OK is passed as the close button, so the count
                // dialog has a single button that just closes it.
                cancelBtn2.transform.localScale = Vector3.zero;
                UIButton okBtn2 = sprtLink.GetButton("okBtn");

                ModuleDialogManager.Instance().ShowCustomModuleDialog(tempObj, okBtn2, null);
                break;

            case 3:		// item
                // The claim request goes out before the dialog is built, so items get no
                // confirmation step.
                PacketBuilder builder = new PacketBuilder();
                GMNetManager.Instance().SendData(builder.CGGumblingAdvancedGetItemReq(), builder.GetPacket());

                tempObj = Instantiate(LanguageManager.Instance().ResourceLoad(Consts.UIPrefabPath + Consts.UI_101SlotMachinesGotItem)) as GameObject;
                // 分别是通用界面、图标、数量、货币和消息按钮
                sprtLink = tempObj.GetComponent<SpriteLink>();

                SpriteText itemName = sprtLink.GetSpriteText("itemName");
                SpriteText itemNum = sprtLink.GetSpriteText("itemNum");
                PackedSprite itemIcon = sprtLink.GetPackedSprite("itemIcon");
                PackedSprite equipIcon = sprtLink.GetPackedSprite("equipIcon");
                // Both icon slots start hidden, and only the one matching the id's kind is shown.
                itemIcon.transform.localScale = Vector3.zero;
                equipIcon.transform.localScale = Vector3.zero;

                PackedSprite qualitySprite = sprtLink.GetPackedSprite("quality");
                uint itemId = iconTemplate.monsterOrItemId;
                if (Consts.IsItem(itemId))
                {
                    itemIcon.transform.localScale = Vector3.one;

                    QuadeNo.SItemTemplate itemTemplate = ConfigInstance.Instance().GetItemTemplate(itemId);
                    itemIcon.PlayAnim(0);
                    // strIcon holds a 1-based number while frames count from 0, so icon 1 maps to
                    // frame 0. Quality uses the same shift.
                    itemIcon.SetCurFrame(int.Parse(itemTemplate.strIcon) - 1);
                    itemIcon.PauseAnim();
                    LanguageManager.Instance().SetSpriteTextWithStringId(itemName, itemTemplate.strName, null);
                }
                else
                {
                    equipIcon.transform.localScale = Vector3.one;

                    QuadeNo.SEquipTemplate itemTemplate = ConfigInstance.Instance().GetEquipTemplate(itemId);
                    equipIcon.PlayAnim(0);
                    equipIcon.SetCurFrame(int.Parse(itemTemplate.strIcon) - 1);
                    equipIcon.PauseAnim();
                    qualitySprite.PlayAnim(0);
                    qualitySprite.SetCurFrame(itemTemplate.byQuality - 1);
                    qualitySprite.PauseAnim();
                    LanguageManager.Instance().SetSpriteTextWithStringId(itemName, itemTemplate.strName, null);
                }
                itemNum.Text = string.Empty + gamblingTemplate.num;
                // Places the dialog at z -850; unlike the other cases, it is not passed to the
                // dialog manager.
                tempObj.transform.localPosition = new Vector3(0f, 0f, -850f);
                break;

            default:
                Debug.LogError("The type of result is wrong, status: " + state.dwStatus + ", type: " + gamblingTemplate.resultType);
                break;
        }
    }

    // The monster dialog's OK: the fight request is the one both machines share.
    private void OnClickFightMonster()
    {
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGGumblingFightReq(), builder.GetPacket());
    }

    /// <summary>
    /// Closes the module dialog once the fight reply arrives.
    /// </summary>
    public void OnRecvHighGamblingFightAck()
    {
        ModuleDialogManager.Instance().CloseDialog();
    }

    public void OnRecvHighGamblingGetItemAck()
    {
        ModuleDialogManager.Instance().CloseDialog();
    }

    /// <summary>
    /// Closes the confirmation first, then the clear-cooldown dialog beneath it.
    /// </summary>
    public void OnRecvHighGamblingClearCDAck()
    {
        SecondModuleDialogManager.Instance().CloseDialog();

        ModuleDialogManager.Instance().CloseDialog();
    }

    // 当开奖时发生错误，恢复拉杆和倍数按钮
    public void OnRecvHighGamblingError()
    {
        pullBtn.controlIsEnabled = true;
        timesBtn.controlIsEnabled = true;
        resetBtn.controlIsEnabled = true;
    }

    /// <summary>
    /// Redraws from state. With pulls left, the buttons are enabled and the timer and accelerate
    /// button are hidden. With none left, the buttons are disabled, the accelerate button is shown,
    /// and the timer is shown only while cooldown remains. Zero scale is how elements are hidden
    /// throughout.
    /// </summary>
    public void Refresh()
    {
        leftTimes.Text = string.Empty + state.dwLeftCount;

        if (state.dwLeftCount > 0)
        {
            timer.transform.localScale = Vector3.zero;
            pullBtn.controlIsEnabled = true;
            timesBtn.controlIsEnabled = true;
            resetBtn.controlIsEnabled = true;

            accelerateBtn.transform.localScale = Vector3.zero;
        }
        else
        {
            pullBtn.controlIsEnabled = false;
            timesBtn.controlIsEnabled = false;
            resetBtn.controlIsEnabled = false;

            accelerateBtn.transform.localScale = Vector3.one;

            // Assigning the property to itself only runs the setter, which formats the remaining
            // time into the label.
            if (state.dwLeftCDTime > 0)
            {
                timer.transform.localScale = Vector3.one;

                //计算当前显示时常,设置当前时长
                LeftCDTime = LeftCDTime;
            }
        }

        if (isFirstTime)
        {
            // A nonzero status in the first state shows that status's result dialog without a
            // roll.
            if (0 != state.dwStatus)
            {
                ShowResultDialog();
            }
            isFirstTime = false;
        }
    }

    //每秒减少1
    private const int CHECK_TIME               = 1;

    /// <summary>
    /// Fraction of a second accumulated toward the next cooldown tick.
    /// </summary>
    float elapse = 0;

	/// <summary>
	/// Counts the cooldown down by one per whole second while the timer exists. Subtracting 1
	/// instead of zeroing keeps the leftover fraction: deltas of 0.6 and 0.6 reach 1.2, tick once
	/// and carry 0.2. The setter refreshes the label on each tick and requests state on reaching
	/// zero, which also ends the ticking.
	/// </summary>
	public void Update()
    {
        if (timer && LeftCDTime > 0)
        {
            elapse += Time.deltaTime;
            if (elapse >= 1)
            {
                elapse--;
                LeftCDTime--;
            }
        }
    }

    /// <summary>
    /// Pairs each reel with the icon id it starts on or rolls to.
    /// </summary>
    private class HighSlotIconGroup
    {
        public OneSlot slot1;
        public uint icon1;

        public OneSlot slot2;
        public uint icon2;

        public OneSlot slot3;
        public uint icon3;
    }
}

// 一列老虎机
public class OneSlot : MonoBehaviour
{
    /// <summary>
    /// Icons a reel's list holds between steps: the one before the middle, the middle one and the
    /// one after.
    /// </summary>
    const uint EXISTS_ICON_NUM = 3;

    /// <summary>
    /// Shared by all reels and set to the multiplier of the latest CreateNewSlotObj call. It also
    /// picks whose OnRollFinish a stopped reel calls: SlotMachine for 0, HighSlotMachine otherwise.
    /// </summary>
    static uint typeOfSlot = 0;


    const float SHOULD_ADDITEM_SCROLL_POS = 0.0f;
    /// <summary>
    /// Each step scrolls from START_SCROLL_POS to LIST_SCROLL_POS, 0.125 of the list's scroll
    /// range, and then RemoveIcon snaps back to the start.
    /// </summary>
    const float START_SCROLL_POS          = 0.5f;
    const float LIST_SCROLL_POS           = 0.625f;
    /// <summary>
    /// Shortest step duration, reached in the middle of a roll.
    /// </summary>
    const float MIN_T                     = 0.05f;
    const float TIME_RANGE                = 3.0f;
    
    UIScrollList slotScrollList;

    /// <summary>
    /// Id of the icon in the middle slot, which is the one a roll lands on.
    /// </summary>
    uint nowIconId;

    /// <summary>
    /// First and last entries of the icon list. Ids step by one and wrap from max to min, so the
    /// ids between them are taken as consecutive.
    /// </summary>
    uint minIconId;
    uint maxIconId;

    // 记录当前滑动的时间
    float nowScrollTime;
    // 当前滑动的距离
    float nowScrollDistance;
    // 当前滑动的速度
    float nowScrollSpeed;

    float nowScrollDest;
    
    // 将要添加的图标滚到表格的位置
    float nowDeltaPos;

    List<uint> allIconIds = new List<uint>();

    // 需要滚动的次数
    uint rollRounds = 3;

    /// <summary>
    /// Durations of the steps still to play; a non-empty list means a roll is in progress.
    /// </summary>
    List<float> rollTimes = new List<float>();

    /// <summary>
    /// Drives scrolling in LateUpdate; it is cleared one frame after the last step ends.
    /// </summary>
    bool scrolling;

    /// <summary>
    /// Creates a reel on a new GameObject and sets typeOfSlot from times for every reel before Init
    /// runs.
    /// </summary>
    static public OneSlot CreateNewSlotObj(UIScrollList scrollList, uint rollRoundInput, uint defaultIconId, uint times)
    {
        typeOfSlot = times;

        GameObject obj = new GameObject("OneSlot");
        OneSlot slot = obj.AddComponent<OneSlot>();
        slot.Init(scrollList, rollRoundInput, defaultIconId, times);
        return slot;
    }

    /// <summary>
    /// Loads the icon ids for the multiplier and fills the list with the icons before, at and after
    /// defaultIconId, wrapping at the ends. With ids 1 to 8 and a default of 1, the list is 8, 1,
    /// 2.
    /// </summary>
    public void Init(UIScrollList scrollList, uint rollRoundInput, uint defaultIconId, uint times)
    {
        slotScrollList      = scrollList;
        rollRounds          = rollRoundInput;

        // 获得当前icon id 的集合

        ConfigInstance.Instance().GetGamblingIconIdsByTimes(times, ref allIconIds);
        minIconId = allIconIds[0];
        maxIconId = allIconIds[allIconIds.Count - 1];        

        // 放入之前icon(defaultIconDes)，当前icon(defaultIconId)，之后icon(defaultIconStr)，默认第二个icon为当前拉杆显示的icon
        uint defaultIconDes = defaultIconId - 1 < minIconId ? maxIconId : defaultIconId - 1;
        uint defaultIconStr = defaultIconId + 1 > maxIconId ? minIconId : defaultIconId + 1;
        InsertIcon(defaultIconDes);
        InsertIcon(defaultIconId);
        InsertIcon(defaultIconStr);

        // 紧贴着第一个
        slotScrollList.ScrollListTo(START_SCROLL_POS, 0.5f);

        nowIconId = defaultIconId;
    }

    /// <summary>
    /// Takes a pooled icon object and shows only the sub-sprite for the template's type. Monster
    /// and count icons share the monster sprite, while items pick item or equipment art. Returns
    /// null when the template is missing or its type is unknown.
    /// </summary>
    GameObject CreateNewIcon(uint id)
    {
        QuadeNo.SGamblingIconTemplate gamblingIcon = ConfigInstance.Instance().GetGamblingIconById(id);
        if (null == gamblingIcon)
        {
            Debug.LogError("Icon template not found, id: " + id);
            return null;
        }

        GameObject iconObj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_75SlotMachines_Res);
        SpriteLink spriteLink = iconObj.GetComponent<SpriteLink>();

        Transform itemTransform = spriteLink.GetTransform("item");
        Transform equipTransform = spriteLink.GetTransform("equip");
        Transform monsterTransform = spriteLink.GetTransform("monster");
        itemTransform.localScale = Vector3.zero;
        equipTransform.localScale = Vector3.zero;
        monsterTransform.localScale = Vector3.zero;                        

        switch (gamblingIcon.iconType)
        {
            case 1:             // monster
                monsterTransform.localScale = Vector3.one;
                PackedSprite monsterSpr = spriteLink.GetPackedSprite("monster");                
                monsterSpr.PlayAnim(0);
                monsterSpr.SetCurFrame((int)gamblingIcon.iconIndex);
                monsterSpr.PauseAnim();
                break;

            case 2:             // num
                monsterTransform.localScale = Vector3.one;
                PackedSprite numSpr = spriteLink.GetPackedSprite("monster");                
                numSpr.PlayAnim(0);
                numSpr.SetCurFrame((int)gamblingIcon.iconIndex);
                numSpr.PauseAnim();
                break;

            case 3:             // item
                if (Consts.IsItem(gamblingIcon.monsterOrItemId))
                {
                    itemTransform.localScale = Vector3.one;
                    PackedSprite itemSpr = spriteLink.GetPackedSprite("item");

                    QuadeNo.SItemTemplate itemTemplate = ConfigInstance.Instance().GetItemTemplate(gamblingIcon.monsterOrItemId);
                    itemSpr.PlayAnim(0);
                    itemSpr.SetCurFrame(int.Parse(itemTemplate.strIcon) - 1);
                    itemSpr.PauseAnim();
                }
                else
                {
                    equipTransform.localScale = Vector3.one;
                    PackedSprite itemSpr = spriteLink.GetPackedSprite("equip");
                    PackedSprite qualitySpr = spriteLink.GetPackedSprite("quality");

                    QuadeNo.SEquipTemplate itemTemplate = ConfigInstance.Instance().GetEquipTemplate(gamblingIcon.monsterOrItemId);
                    itemSpr.PlayAnim(0);
                    itemSpr.SetCurFrame(int.Parse(itemTemplate.strIcon) - 1);
                    itemSpr.PauseAnim();
                    qualitySpr.PlayAnim(0);
                    qualitySpr.SetCurFrame(itemTemplate.byQuality - 1);
                    qualitySpr.PauseAnim();
                }
                break;

            default:
                Debug.LogError("The type of icon is wrong, id: " + id + ", type: " + gamblingIcon.iconType);
                return null;
        }

        return iconObj;
    }

    // 被调用的函数
    public void StartRoll(uint rollToIconId)
    {
        // Plans a roll as a list of one-icon steps and starts the first one. The step count is the
        // full turns plus the forward distance to the target, so the middle icon ends on
        // rollToIconId: with 8 icons, 3 turns, current 2 and target 5, that is 24 + 3 = 27 steps.
        // A call made while steps remain is ignored.
        if (rollTimes.Count > 0)
        {
            Debug.LogWarning("Slot machine is rolling!!!");
            return;
        }

        // For a target below the current id, the uint difference wraps and the int cast turns it
        // back negative. Current 5 and target 2 give 24 - 3 = 21 steps, which still lands on 2.
        long loopCount = rollRounds * allIconIds.Count + (int)(rollToIconId - nowIconId);

        // y = 0.1 * (4 / n/ n) * (x - n/2 / n/2) + 0.05 (x - 1,2,3,...n)
        float aMaxValue = 0.1f * (4f / loopCount / loopCount);

        rollTimes.Clear();
        for (int i = 0; i < loopCount; ++ i)
        {
            // Step times follow a parabola over the roll. With a = 0.4 / n², step 0 takes a·n²/4 +
            // 0.05 = 0.15 s, the middle step takes 0.05 s and the last about 0.15 s, so the reel
            // speeds up and then slows down.
            float time = aMaxValue * (i - loopCount / 2f) * (i - loopCount / 2f) + MIN_T;
            rollTimes.Add(time);
        }

        scrolling = true;

        RollOneIcon(rollTimes[0]);
    }

    // 相对于某个中心点，得到下一个要加的item的index
    uint GetNextAddIconId()
    {
        // Id two past the middle, wrapped: with ids 1 to 8, middle 7 gives 1 and middle 8 gives 2.
        // Appending it makes the list before, middle, after, new, ready to shift by one place.
        uint nextAddIconId =
            (nowIconId + EXISTS_ICON_NUM - 1 > maxIconId ?
            nowIconId + EXISTS_ICON_NUM - 1 - maxIconId - 1 + minIconId 
            : nowIconId + EXISTS_ICON_NUM - 1);

        return nextAddIconId;
    }

    // 通过这一次的时间，判断最大滑动速度
    void RollOneIcon(float time)
    {
        // 表格中加入一个icon
        InsertIcon(GetNextAddIconId());

        // Starts one step: the next icon has just been appended, and the speed set below covers
        // the distance from the current scroll position to LIST_SCROLL_POS in the given time,
        // which LateUpdate then applies.
        nowDeltaPos = 0;
        nowScrollTime = time;

        // 计算这次要滑动的距离
        nowScrollDistance = LIST_SCROLL_POS - slotScrollList.ScrollPosition;

        nowScrollSpeed = nowScrollDistance / nowScrollTime;
        nowScrollDest = LIST_SCROLL_POS;
    }
    
    /// <summary>
    /// Ends one step by dropping the head icon, advancing the middle id with wraparound and
    /// starting the next step. After the last step nothing restarts, but scrolling stays on, so the
    /// next LateUpdate calls this again with an empty list. That call snaps the list to the start,
    /// stops the reel and reports the stop to the machine chosen by typeOfSlot.
    /// </summary>
    void OnScrollReachDest()
    {
        // 当第一个icon送到尽头了，表格往回一格，将第一个icon删掉
        if (rollTimes.Count > 0)
        {            
            RemoveIcon(0);
            rollTimes.RemoveAt(0);
                       
            nowIconId = (nowIconId + 1 > maxIconId) ? minIconId : nowIconId + 1;
            if (rollTimes.Count > 0)
            {
                RollOneIcon(rollTimes[0]);
            }
        }
        else
        {
            slotScrollList.ScrollListTo(START_SCROLL_POS);
            
            scrolling = false;

            if (typeOfSlot == 0)
            {
                if (SlotMachine.Instance() as SlotMachine)
                {
                    (SlotMachine.Instance() as SlotMachine).OnRollFinish();
                }
            }
            else
            {
                if (HighSlotMachine.Instance() as HighSlotMachine)
                {
                    (HighSlotMachine.Instance() as HighSlotMachine).OnRollFinish();
                }
            }
        }
    }

    /// <summary>
    /// After the head is removed and the list jumps back to START_SCROLL_POS, the removed object
    /// returns to the pool, where CreateNewIcon can fetch it again.
    /// </summary>
    void RemoveIcon(int index)
    {
        IUIListObject oldHead = slotScrollList.GetItem(index);
        slotScrollList.RemoveItem(oldHead, false);
        slotScrollList.ScrollListTo(START_SCROLL_POS);
        PoolManager.Instance().ReleaseObj(oldHead.gameObject);
    }

    /// <summary>
    /// Appends at the end of the list, which keeps icons in roll order with the head first.
    /// </summary>
    void InsertIcon(uint id)
    {
        GameObject item = CreateNewIcon(id);
        UIListItemContainer itemLink = item.GetComponent<UIListItemContainer>();

		slotScrollList.InsertItem(itemLink, slotScrollList.Count);
    }

    /// <summary>
    /// Moves the list by speed times frame time and ends the step once the total movement reaches
    /// the step distance. Any overshoot in the final frame is discarded, because RemoveIcon snaps
    /// back to START_SCROLL_POS.
    /// </summary>
    void LateUpdate()
    {
        // 当前一个item滑到尽头了
        if (scrolling && null != slotScrollList)
        {
            // velocity
            float deltaPos = Time.deltaTime * nowScrollSpeed;
            slotScrollList.ScrollListTo(slotScrollList.ScrollPosition + deltaPos);
           
            nowDeltaPos += deltaPos;
            if (Mathf.Abs(nowDeltaPos) >= Mathf.Abs(nowScrollDistance))
            {
                OnScrollReachDest();
            }
            return;
        }        
    }
}
