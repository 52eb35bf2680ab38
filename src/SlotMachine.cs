/*
 * Runs a three-column slot machine panel whose outcome comes from the server. ShowContent builds
 * the columns, wires the buttons and requests the gambling state. Each state reply replaces the
 * cached state, and Refresh redraws the pulls left, the buttons and the cooldown that Update
 * counts down each second. A pull sends a roll request; the reply stores the result id in
 * state.dwStatus and spins each column onto icons picked for that id. After the third column
 * stops, the stop delegate plays an award animation and then a reward dialog, or just re-requests
 * state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuadeNo;

public class SlotMachine : IContainer
{
    /// <summary>
    /// Signature of the callback run once all three columns have stopped; ShowContent registers
    /// OnSlotMachineStop here.
    /// </summary>
    public delegate void SlotMachineStopDelegate();

    /// <summary>
    /// Pairs each column with the icon id it is to land on, filled by GetRandomGroupByGamblingId
    /// before the columns are created or spun.
    /// </summary>
    private class SlotIconGroup
    {
        public OneSlot slot1;
        public uint icon1;

        public OneSlot slot2;
        public uint icon2;

        public OneSlot slot3;
        public uint icon3;
    }

    /// <summary>
    /// Key passed to GetGamblingIconIdsByTimes to get the pool that random, non-forced icons are
    /// drawn from.
    /// </summary>
    private const uint OTHER_ICON = 0;

    private const uint SLOT_NUM = 3;
    private const uint DEFAULT_TIMES = 0;
    private const uint DEFAULT_GAMBLING_ID = 1;
    /// <summary>
    /// Each column gets a different round count (3, 4, 5) when it is created in SetIconRankList.
    /// </summary>
    private const uint SLOT1_ROLL_ROUND = 3;
    private const uint SLOT2_ROLL_ROUND = 4;
    private const uint SLOT3_ROLL_ROUND = 5;

    /// <summary>
    /// Value of state.dwCanClearCD that disables the OK button in the clear-cooldown dialog.
    /// </summary>
    private const uint CAN_NOT_CLEARCD = 0;

    /// <summary>
    /// Seconds of real time per one-unit decrement of the cooldown in Update.
    /// </summary>
    private const int CHECK_TIME = 1;

    public AudioSource gamblingStopAudio;

    /// <summary>
    /// Set in Awake, so Instance returns null until that has run.
    /// </summary>
    private static IContainer instance;

    private SpriteLink spriteLink;

    private SlotIconGroup slotGroup;

    private SlotMachineStopDelegate stopDel;
    /// <summary>
    /// Counts the columns that have reported a stop in the current roll; reset to 0 when a roll
    /// starts and after the third stop.
    /// </summary>
    private int nowStopSlot;

    private UIButton pullBtn;
    private UIButton accelerateBtn;
    private SpriteText leftTimes;
    private SpriteText timer;

    private Transform awardAnimAnchor;

    /// <summary>
    /// Resolved in ShowContent with GetComponent, and used both to register the stop delegate and
    /// to start rolls.
    /// </summary>
    private SlotMachine slotMachine;

    private GameObject helpObj;

    /// <summary>
    /// Created up front so LeftCDTime, Update and the button handlers can read fields before the
    /// first state reply arrives.
    /// </summary>
    private GC_GUMBLING_STATE_ACK state = new GC_GUMBLING_STATE_ACK();

    /// <summary>
    /// Carries the leftover fraction of a second between frames, so the countdown does not drift
    /// when frame times do not divide evenly.
    /// </summary>
    private float elapse = 0f;

    /// <summary>
    /// Lets Refresh show a pending result dialog only for the first state received after
    /// ShowContent.
    /// </summary>
    private bool isFirstTime = true;

    private void Awake()
    {
        instance = this;
    }

    public static IContainer Instance()
    {
        return instance;
    }

    /// <summary>
    /// Reading returns the cached cooldown; writing also rewrites the timer text. When the value
    /// drops from above zero to exactly zero, a fresh state is requested, so the server can report
    /// the refilled pulls. Writing the same value, as Refresh does, only redraws the text.
    /// </summary>
    private uint LeftCDTime
    {
        get
        {
            return state.dwLeftCDTime;
        }
        set
        {
            uint prevData = state.dwLeftCDTime;
            state.dwLeftCDTime = value;
            if (prevData > 0 && state.dwLeftCDTime == 0)
            {
                SendGumblingStateReq();
            }

            string strCDTime = Utility.IntToTime((int)state.dwLeftCDTime);

            object[] args = new object[] { strCDTime };
            LanguageManager.Instance().SetSpriteTextWithStringId(timer, "gambling.cdTime", args);
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// The stop delegate is registered before the columns are built, and the state request is sent
    /// last, once leftTimes and timer exist for Refresh to write to.
    /// </summary>
    public override void ShowContent()
    {
        spriteLink = gameObject.GetComponent<SpriteLink>();

        slotMachine = gameObject.GetComponent<SlotMachine>();

        slotMachine.SetSlotMachineStopDelegate(OnSlotMachineStop);

        base.ShowContent();

        slotGroup = new SlotIconGroup();

        // Needs slotGroup to be created first, because the initial icons are written into it.
        SetIconRankList();

        UIButton closeBtn = spriteLink.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(closeBtn);

        UIButton helpBtn = spriteLink.GetButton("helpBtn");
        helpBtn.scriptWithMethodToInvoke = this;
        helpBtn.methodToInvoke = "OnClickSlotMachineHelp";

        pullBtn = spriteLink.GetButton("pullBtn");
        pullBtn.scriptWithMethodToInvoke = this;
        pullBtn.methodToInvoke = "OnClickPull";

        accelerateBtn = spriteLink.GetButton("accelerateBtn");
        accelerateBtn.scriptWithMethodToInvoke = this;
        accelerateBtn.methodToInvoke = "OnClickClearCD";

        leftTimes = spriteLink.GetSpriteText("leftTimes");
        
        timer = spriteLink.GetSpriteText("timer");
        // Cleared until a state reply with a cooldown fills it in through LeftCDTime.
        timer.Text = string.Empty;

        awardAnimAnchor = spriteLink.GetTransform("awardAnimAnchor");

        SendGumblingStateReq();
    }

    /// <summary>
    /// Rebuilds all three columns, showing the icons picked for DEFAULT_GAMBLING_ID. Each scroll
    /// list is cleared first, so calling this again replaces the columns instead of adding to them.
    /// </summary>
    public void SetIconRankList()
    {
        GetRandomGroupByGamblingId(DEFAULT_GAMBLING_ID);

        UIScrollList column1 = spriteLink.GetScroll("column1");
        column1.ClearList(true);
        slotGroup.slot1 = OneSlot.CreateNewSlotObj(column1, SLOT1_ROLL_ROUND, slotGroup.icon1, DEFAULT_TIMES);
        slotGroup.slot1.transform.parent = transform;

        UIScrollList column2 = spriteLink.GetScroll("column2");
        column2.ClearList(true);
        slotGroup.slot2 = OneSlot.CreateNewSlotObj(column2, SLOT2_ROLL_ROUND, slotGroup.icon2, DEFAULT_TIMES);
        slotGroup.slot2.transform.parent = transform;

        UIScrollList column3 = spriteLink.GetScroll("column3");
        column3.ClearList(true);
        slotGroup.slot3 = OneSlot.CreateNewSlotObj(column3, SLOT3_ROLL_ROUND, slotGroup.icon3, DEFAULT_TIMES);
        slotGroup.slot3.transform.parent = transform;
    }


    public override void HideContent()
    {
        base.HideContent();
    }

    public void SetSlotMachineStopDelegate(SlotMachineStopDelegate del)
    {
        stopDel = del;
    }

    /// <summary>
    /// Picks icons for the result id and spins each column toward its icon. If the id has no
    /// template, it logs an error and nothing spins, so OnRollFinish is never reached and the pull
    /// button stays disabled.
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

        nowStopSlot = 0;
    }

    /// <summary>
    /// Writes three icon ids into slotGroup, based on the template's icons. Returns false only when
    /// the id has no template.
    /// </summary>
    private bool GetRandomGroupByGamblingId(uint id)
    {
        SGamblingTemplate gambling = ConfigInstance.Instance().GetGamblingById(id);
        if (null == gambling)
        {
            Debug.LogError("gambling id not found: " + id);
            return false;
        }

        System.Random rand = new System.Random();

        // Template with no icons, a losing result: three distinct icons are drawn without
        // replacement from the pool, so no two columns match.
        if (0 == gambling.icon1)
        {
            List<uint> iconIds = new List<uint>();
            ConfigInstance.Instance().GetGamblingIconIdsByTimes(OTHER_ICON, ref iconIds);

            List<uint> ranIconIds = new List<uint>();

            int size = iconIds.Count;
            // Each pass removes the picked icon, so with a pool of [a, b, c, d] three passes might
            // yield [c, a, d].
            for (int i = 0; i < size && i < SLOT_NUM; i++)
            {
                int index = rand.Next(0, iconIds.Count);
                ranIconIds.Add(iconIds[index]);
                iconIds.RemoveAt(index);
            }

            slotGroup.icon1 = ranIconIds[0];
            slotGroup.icon2 = ranIconIds[1];
            slotGroup.icon3 = ranIconIds[2];

            Debug.Log("Icon1: " + slotGroup.icon1 + ", Icon2: " + slotGroup.icon2 + ", Icon3: " + slotGroup.icon3);

        }
        else if (gambling.icon1 == gambling.icon2
            && 0 == gambling.icon3)
        {
            List<uint> allIconIds = new List<uint>();
            allIconIds.Add(gambling.icon1);
            allIconIds.Add(gambling.icon2);

            List<uint> iconIds = new List<uint>();
            ConfigInstance.Instance().GetGamblingIconIdsByTimes(OTHER_ICON, ref iconIds);

            // Taking icon1 out of the pool keeps the third icon from turning the pair into a
            // triple.
            iconIds.Remove(gambling.icon1);

            allIconIds.Add(iconIds[rand.Next(0, iconIds.Count)]);

            List<uint> ranIconIds = new List<uint>();

            int size = allIconIds.Count;
            // Shuffles the three entries, so the pair can land in any two columns; for icon1 = 7,
            // [7, 7, x] may become [x, 7, 7].
            for (int i = 0; i < size; i++)
            {
                int index = rand.Next(0, allIconIds.Count);
                ranIconIds.Add(allIconIds[index]);
                allIconIds.RemoveAt(index);
            }

            slotGroup.icon1 = ranIconIds[0];
            slotGroup.icon2 = ranIconIds[1];
            slotGroup.icon3 = ranIconIds[2];
        }
        else if (gambling.icon1 == gambling.icon2
            && gambling.icon2 == gambling.icon3)
        {
            slotGroup.icon1 = gambling.icon1;
            slotGroup.icon2 = gambling.icon2;
            slotGroup.icon3 = gambling.icon3;
            
        }
        else
        {
            Debug.LogError("gambling icon error! icon1: " + gambling.icon1 + "icon2:" + gambling.icon2 + "icon3: " + gambling.icon3);

            List<uint> iconIds = new List<uint>();
            ConfigInstance.Instance().GetGamblingIconIdsByTimes(OTHER_ICON, ref iconIds);

            List<uint> ranIconIds = new List<uint>();

            int size = iconIds.Count;
            for (int i = 0; i < size && i < SLOT_NUM; i++)
            {
                int index = rand.Next(0, iconIds.Count);
                ranIconIds.Add(iconIds[index]);
                iconIds.RemoveAt(index);
            }

            slotGroup.icon1 = ranIconIds[0];
            slotGroup.icon2 = ranIconIds[1];
            slotGroup.icon3 = ranIconIds[2];
        }

        return true;
    }

    /// <summary>
    /// Runs once per column stop and plays the stop sound each time. On the third stop it calls the
    /// stop delegate and resets the counter for the next roll.
    /// </summary>
    public void OnRollFinish()
    {
        if (null != gamblingStopAudio)
        {
            SoundManager.Instance().PlayButtonSound(gamblingStopAudio.clip);
        }

        nowStopSlot++;
        if (SLOT_NUM == nowStopSlot
            && null != stopDel)
        {
            stopDel();
            nowStopSlot = 0;
        }
    }

    public void SendGumblingStateReq()
    {
        PacketBuilder packetBulider = new PacketBuilder();
        GMNetManager.Instance().SendData(packetBulider.CGGumblingStateReq(), packetBulider.GetPacket());
    }

    /// <summary>
    /// helpObj tests false once the help window has been destroyed, so only one help window is open
    /// at a time and a new one can open after it closes.
    /// </summary>
    public void OnClickSlotMachineHelp()
    {
        if (helpObj)
        {
            return;
        }

        if (null == helpObj)
        {
            helpObj =
                Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_53TextHelp)) as GameObject;
        }

        SpriteLink oLink = helpObj.GetComponent<SpriteLink>();

        SpriteText info = oLink.GetSpriteText("intro");
        LanguageManager.Instance().SetSpriteTextWithStringId(info, "static.gambling.helpInfo", null);
    }

    public void OnClickPull()
    {
		// Disabled right away to block repeat pulls; only a later Refresh with pulls left turns it
		// back on.
		pullBtn.controlIsEnabled = false;
        PacketBuilder packetBulider = new PacketBuilder();
        GMNetManager.Instance().SendData(packetBulider.CGGumblingRollReq(), packetBulider.GetPacket());
    }

    /// <summary>
    /// Opens the clear-cooldown dialog. When clearing is not allowed, the OK button is disabled and
    /// only a message is shown. Otherwise it shows how many clears are left and their gem price,
    /// and OK leads to a second confirmation.
    /// </summary>
    public void OnClickClearCD()
    {
        GameObject clearCDObj =
            Instantiate(LanguageManager.Instance().ResourceLoad(Consts.UIPrefabPath + Consts.UI_103SlotMachinesCleanCD)) as GameObject;
        SpriteLink cLink = clearCDObj.GetComponent<SpriteLink>();

        SpriteText accelerateTimes = cLink.GetSpriteText("accelerateTimes");
        SpriteText accelerateGems = cLink.GetSpriteText("accelerateGems");

        UIButton exit = cLink.GetButton("exitBtn");
        UIButton ok = cLink.GetButton("okBtn");
        ok.scriptWithMethodToInvoke = this;
        ok.methodToInvoke = "OnClickClearCDOK";

        if (CAN_NOT_CLEARCD == state.dwCanClearCD)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(accelerateTimes, "gambling.canNotClearCD", null);
            accelerateGems.Text = string.Empty;

            ok.controlIsEnabled = false;
        }
        else
        {
            object[] args = new object[] { state.dwClearCDTimes };
            LanguageManager.Instance().SetSpriteTextWithStringId(accelerateTimes, "gambling.clearCDTimes", args);

            object[] args2 = new object[] { state.dwClearCDPrice };
            LanguageManager.Instance().SetSpriteTextWithStringId(accelerateGems, "gambling.clearCDGems", args2);

            ok.controlIsEnabled = true;
        }

        ModuleDialogManager.Instance().ShowCustomModuleDialog(clearCDObj, exit, null);
    }

    /// <summary>
    /// Shows the price again in a second confirmation dialog; only its OK sends the clear request
    /// through OnConfirmClearCD.
    /// </summary>
    private void OnClickClearCDOK()
    {
        object[] args = new object[] { state.dwClearCDPrice };

        SecondModuleDialogManager.OnClickOKDelegate okDel = OnConfirmClearCD;
        SecondModuleDialogManager.Instance().ShowModuleDialog("static.gambling.clearCD.title", "static.gambling.clearCD.tip", ENModuleDialogType.ModuleDlg_Both, okDel, null, args);
    }

    private void OnConfirmClearCD()
    {
        PacketBuilder packetBulider = new PacketBuilder();
        GMNetManager.Instance().SendData(packetBulider.CGGumbingClearCD(), packetBulider.GetPacket());
    }

    /// <summary>
    /// Replaces the whole cached state with the server's reply before redrawing.
    /// </summary>
    public void OnRecvState(GC_GUMBLING_STATE_ACK Data)
    {
        state = Data;

        Refresh();
    }

    /// <summary>
    /// Stores the result id in dwStatus first, since OnSlotMachineStop and ShowResultDialog look up
    /// the template from dwStatus after the columns stop.
    /// </summary>
    public void OnRecvRollAck(uint result)
    {
        state.dwStatus = result;

        slotMachine.StartRollToResult(result);
    }

    /// <summary>
    /// A result type of 0 means no reward, so only the state is requested again. Any other type
    /// plays the award animation under awardAnimAnchor. ShowResultDialog runs when that object is
    /// destroyed. An unknown result id also triggers a state request, so the panel can recover.
    /// </summary>
    private void OnSlotMachineStop()
    {
        SGamblingTemplate gambling = ConfigInstance.Instance().GetGamblingById(state.dwStatus);
        
        if (null == gambling)
        {
            Debug.LogWarning("Got state is incorrect: " + state.dwStatus);
            SendGumblingStateReq();
            return;
        }

        if (0 != gambling.resultType)
        {
            GameObject secSlotMachineObj =
                 Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Anim_57SlotMachines_Ani)) as GameObject;
            secSlotMachineObj.transform.parent = awardAnimAnchor;
            secSlotMachineObj.transform.localPosition = Vector3.zero;

            HideDestroyGameObject hideObj = secSlotMachineObj.GetComponent<HideDestroyGameObject>();
            HideDestroyGameObject.OnGODestroyedDelegate getDel = ShowResultDialog;
            hideObj.SetGODestroyedDelegate(getDel);
        }
        else
        {
            SendGumblingStateReq();
        }
    }

    /// <summary>
    /// Looks up the stored result and builds the reward dialog for its result type. Type 1 offers a
    /// monster fight, type 2 reports extra pulls, and type 3 claims an item or equipment. It
    /// returns early on an unknown id or a result type of 0.
    /// </summary>
    private void ShowResultDialog()
    {
        //之前OnSlotMachineStop发送的协议如果在动画未播放完成的时候就有包回来
        //就没Ｏnccslotmachine的包，所以这里再发一次协议重新刷新次数
        SendGumblingStateReq();

        SGamblingTemplate gambling = ConfigInstance.Instance().GetGamblingById(state.dwStatus);
        
        if (null == gambling)
        {
            Debug.LogWarning("Got state is incorrect: " + state.dwStatus);
            return;
        }

        if (0 == gambling.resultType)
        {
            return;
        }
            
        // Each reward type reads its monster, item or frame from the template's first icon.
        SGamblingIconTemplate gamblingIcon = ConfigInstance.Instance().GetGamblingIconById(gambling.icon1);

        GameObject showResultObj = null;
        SpriteLink oLink = null;

        switch (gambling.resultType)
        {
            case 1:
            {
                showResultObj =
                    Instantiate(LanguageManager.Instance().ResourceLoad(Consts.UIPrefabPath + Consts.UI_102SlotMachinesGotMonster)) as GameObject;
                oLink = showResultObj.GetComponent<SpriteLink>();

                SpriteText title = oLink.GetSpriteText("title");
                LanguageManager.Instance().SetSpriteTextWithStringId(title, "gambling.gotMonster", null);

                SpriteText titleInfo = oLink.GetSpriteText("titleInfo");
                SpriteText monsterName = oLink.GetSpriteText("monsterName");

                uint monsterId = gamblingIcon.monsterOrItemId;
                SMonsterTemplate monster = ConfigInstance.Instance().GetMonsterById(monsterId);

                PackedSprite monsterIcon = oLink.GetPackedSprite("monster");
                monsterIcon.PlayAnim(0);
                monsterIcon.SetCurFrame((int)gamblingIcon.iconIndex);
                monsterIcon.PauseAnim();

                string monsterNameStr = LanguageManager.Instance().GetTextByIdWithArgs(monster.strName, null);
                string titleIdSameMonsterName = string.Empty;
                // A param of 0 labels the monster ordinary; any other value labels it elite.
                if (0 == gambling.param)
                {
                    titleIdSameMonsterName = "gambling.ordinaryMonster";
                }
                else
                {
                    titleIdSameMonsterName = "gambling.juniorEliteMonster";
                }

                object[] args = new object[] { monsterNameStr };
                LanguageManager.Instance().SetSpriteTextWithStringId(titleInfo, "gambling.gotMonster.info", args);
                LanguageManager.Instance().SetSpriteTextWithStringId(monsterName, titleIdSameMonsterName, args);

                UIButton closeBtn = oLink.GetButton("cancelBtn");
                UIButton ok = oLink.GetButton("okBtn");
                ok.scriptWithMethodToInvoke = this;
                ok.methodToInvoke = "OnClickFightMonster";

                ModuleDialogManager.Instance().ShowCustomModuleDialog(showResultObj, closeBtn, null);

                break;
            }
            case 2:
            {
                showResultObj =
                    Instantiate(LanguageManager.Instance().ResourceLoad(Consts.UIPrefabPath + Consts.UI_102SlotMachinesGotMonster)) as GameObject;
                oLink = showResultObj.GetComponent<SpriteLink>();

                SpriteText title = oLink.GetSpriteText("title");
                LanguageManager.Instance().SetSpriteTextWithStringId(title, "gambling.gotTimes", null);

                SpriteText titleInfo = oLink.GetSpriteText("titleInfo");
                SpriteText monsterName = oLink.GetSpriteText("monsterName");

                PackedSprite monsterIcon = oLink.GetPackedSprite("monster");
                monsterIcon.PlayAnim(0);
                monsterIcon.SetCurFrame((int)gamblingIcon.iconIndex);
                monsterIcon.PauseAnim();

                object[] args = new object[] { gambling.num };

                LanguageManager.Instance().SetSpriteTextWithStringId(titleInfo, "gambling.gotTimes.info", args);
                LanguageManager.Instance().SetSpriteTextWithStringId(monsterName, "gambling.gotTimes.desc", args);

                UIButton closeBtn = oLink.GetButton("cancelBtn");
                // Scaling the cancel button to zero hides it, and passing OK as the dialog's close
                // button makes OK simply dismiss the dialog.
                closeBtn.transform.localScale = Vector3.zero; 

                UIButton ok = oLink.GetButton("okBtn");

                ModuleDialogManager.Instance().ShowCustomModuleDialog(showResultObj, ok, null);
                
                break;
            }
           case 3:
            {
                // Request to get the itmes
                PacketBuilder packetBulider = new PacketBuilder();
                // The claim request is sent as soon as the dialog is built, without waiting for
                // any button press.
                GMNetManager.Instance().SendData(packetBulider.CGGumblingGetItemReq(), packetBulider.GetPacket());

                // Update GUI
                showResultObj =
                    Instantiate(LanguageManager.Instance().ResourceLoad(Consts.UIPrefabPath + Consts.UI_101SlotMachinesGotItem)) as GameObject;
                oLink = showResultObj.GetComponent<SpriteLink>();

                SpriteText itemName = oLink.GetSpriteText("itemName");
                SpriteText itemNum = oLink.GetSpriteText("itemNum");

                PackedSprite itemIcon = oLink.GetPackedSprite("itemIcon");
                PackedSprite equipIcon = oLink.GetPackedSprite("equipIcon");
                // Both icons are hidden first, and then only the one matching the reward kind is
                // scaled back up.
                itemIcon.transform.localScale = Vector3.zero;
                equipIcon.transform.localScale = Vector3.zero;

                PackedSprite equipQuality = oLink.GetPackedSprite("quality");

                uint itemId = gamblingIcon.monsterOrItemId;
                
                if (Consts.IsItem(itemId))
                {
                    itemIcon.transform.localScale = Vector3.one;

                    SItemTemplate item = ConfigInstance.Instance().GetItemTemplate(itemId);

                    itemIcon.PlayAnim(0);
                    // Icon strings are 1-based frame numbers, so "5" selects frame 4.
                    itemIcon.SetCurFrame(int.Parse(item.strIcon) - 1);
                    itemIcon.PauseAnim();

                    LanguageManager.Instance().SetSpriteTextWithStringId(itemName, item.strName, null);
                }
                else
                {
                    equipIcon.transform.localScale = Vector3.one;

                    SEquipTemplate equip = ConfigInstance.Instance().GetEquipTemplate(itemId);

                    equipIcon.PlayAnim(0);
                    equipIcon.SetCurFrame(int.Parse(equip.strIcon) - 1);
                    equipIcon.PauseAnim();

                    equipQuality.PlayAnim(0);
                    // Quality is 1-based as well; a byQuality of 3 shows frame 2.
                    equipQuality.SetCurFrame(equip.byQuality - 1);
                    equipQuality.PauseAnim();

					LanguageManager.Instance().SetSpriteTextWithStringId(itemName, equip.strName, null);
				}

                itemNum.Text = string.Empty + gambling.num;

                // This dialog is not passed to ModuleDialogManager; it is only placed at a fixed
                // depth.
                showResultObj.transform.localPosition = new Vector3(0, 0, -850f);

                break;
			}
			default:
			{
				Debug.LogError("The type of result is wrong, status: " + state.dwStatus + ", type: " + gambling.resultType);
			}
				break;
        }
    }

    private void OnClickFightMonster()
    {
        PacketBuilder packetBulider = new PacketBuilder();
        GMNetManager.Instance().SendData(packetBulider.CGGumblingFightReq(), packetBulider.GetPacket());
    }

    public void OnRecvGamblingFightAck()
    {
        // Closes the reward dialog once the server acknowledges the fight request.
        ModuleDialogManager.Instance().CloseDialog();
    }

    public void OnRecvGamblingGetItemAck()
    {
        ModuleDialogManager.Instance().CloseDialog();
    }

    public void OnRecvGamblingClearCDAck()
    {
        // Closes the confirmation dialog first and then the clear-cooldown dialog under it.
        SecondModuleDialogManager.Instance().CloseDialog();
        ModuleDialogManager.Instance().CloseDialog();
    }

    /// <summary>
    /// With pulls left, the pull button is enabled and the timer and clear button are hidden. With
    /// none left, pull is disabled, the clear button is shown, and the timer is shown and redrawn
    /// if a cooldown is running. On the first state only, a nonzero status replays its result
    /// dialog with no roll.
    /// </summary>
    public void Refresh()
    {
        leftTimes.Text = string.Empty + state.dwLeftCount;

        if (state.dwLeftCount > 0)
        {
            timer.transform.localScale = Vector3.zero;

            pullBtn.controlIsEnabled = true;

            accelerateBtn.transform.localScale = Vector3.zero;
        }
        else
        {
            pullBtn.controlIsEnabled = false;

            accelerateBtn.transform.localScale = Vector3.one;

            if (state.dwLeftCDTime > 0)
            {
                timer.transform.localScale = Vector3.one;

                // Assigning the property to itself only rewrites the timer text, because the value
                // does not change from above zero to zero.
                LeftCDTime = LeftCDTime;
            }
        }

        if (isFirstTime)
        {
            if (0 != state.dwStatus)
            {
                ShowResultDialog();
            }

            isFirstTime = false;
        }
    }

    /// <summary>
    /// Runs only while the timer exists and a cooldown is left. With frames of 0.4 seconds, elapse
    /// goes 0.4, 0.8, 1.2, then the cooldown drops by one and 0.2 carries over. Reaching zero
    /// triggers the state request in the LeftCDTime setter.
    /// </summary>
    public void Update()
    {
        if (timer && LeftCDTime > 0)
        {
            elapse += Time.deltaTime;

            if (elapse >= CHECK_TIME)
            {
                elapse -= CHECK_TIME;

                LeftCDTime--;
            }
        }
    }
}
