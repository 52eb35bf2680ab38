/*
 * Drives a world boss screen: it polls the server for boss state, ranking and fight logs, shows
 * the boss or monster sprite with an HP bar, and sends free or paid attack requests. ShowContent
 * looks up the widgets through SpriteLink, wires the buttons and sends the first requests. Update
 * then polls again every five seconds and counts the cooldown and event timers down once a second.
 * The shared bossState backs the CDTime and CountDown properties, whose setters clamp at zero and
 * switch the State property, which toggles visibility and buttons. Fight logs wait in a queue
 * until each player's name arrives, then go to a LogController in arrival order.
 */
using System;
using System.Collections;
using QuadeNo;
using UnityEngine;

public class WorldBoss : IContainer
{
    /// <summary>
    /// Also fixes how many rank rows ShowContent looks up and hides, named num01 to num05 and so
    /// on.
    /// </summary>
    private const int MAX_COUNT = 5;        // 最多5个玩家入榜

    // -- Components --
    private SpriteLink spriteLink;

    private UIButton startBtn;
    private UIButton superAttackBtn;
    private SpriteText cdTimeText;
    private SpriteText countDownText;
    private SpriteText beginOrEndText;
    private SpriteText bossHPText;
    private SpriteText healText;

    private PackedSprite bossSprite;
    private PackedSprite monsterSprite;
    private PackedSprite hpBar;

    private Transform bossGO;
    private Transform monsterGO;
    private Transform equipGO;
    private Transform itemGO;
    private Transform hpGO;
    private Transform notStartIntroGO;

    private Transform resultUI;

    private Transform lootGO;
    private Transform noLootGO;
    private SpriteText expText;
    private SpriteText hpText;
    private SpriteText spText;
    private SpriteText itemName;
    private SpriteText itemNum;
    private SpriteText equipNum;
    private PackedSprite itemIcon;
    private PackedSprite equipIcon;
    private PackedSprite equipRank;

    private iTweenEvent resultAnim;

    // -- Flags --
    private EN_WorldBoss_State state = EN_WorldBoss_State.WorldBossState_NotActive;
    /// <summary>
    /// Latest server state; its dwCD and dwLeftTime fields are also counted down locally through
    /// CDTime and CountDown between polls.
    /// </summary>
    private GC_WORLD_BOSS_STATE_ACK bossState = new GC_WORLD_BOSS_STATE_ACK();

    /// <summary>
    /// Shows resolved fight log lines in the two text slots log1 and log2 that ShowContent
    /// registers.
    /// </summary>
    private LogController logController = new LogController();

    /// <summary>
    /// Non-autoplay iTween events under the boss and monster objects, gathered in ShowContent and
    /// played on every fight reply.
    /// </summary>
    private ArrayList bossActions = new ArrayList();
    private ArrayList monsterActions = new ArrayList();

    /// <summary>
    /// Set by RefreshWithState from the boss stage; the State setter needs it to find
    /// monsterTemplate.
    /// </summary>
    private QuadeNo.SWorldMonsterTemplate worldMonsterTemplate;
    private QuadeNo.SMonsterTemplate monsterTemplate;

    /// <summary>
    /// Super attack dialog; while it exists, OnClickSuperAttack does not open another one.
    /// </summary>
    private GameObject superObj;
    private UIButton gemRechargeBtn;
    private UIButton buyBtn;

    private GameObject helpObj;

    public WorldBoss()
    {
    }

    // ------------------------------------------
    // Public properties
    // ------------------------------------------
    public static IContainer Instance()
    {
        // Holds null until Awake has run.
        return instance;
    }
    void Awake()
    {
        instance = this;
    }
    public uint CDTime
    {
        get
        {
            return bossState.dwCD;
        }
        set
        {
            // The old value is kept so that reaching zero counts as a transition only when the
            // timer was running before.
            uint originTime = bossState.dwCD;
            bossState.dwCD = value;
            // The cast catches unsigned wrap-around: Update's CDTime-- on 0 gives 4294967295,
            // which casts to -1 and is clamped back to 0.
            if ((int)bossState.dwCD <= 0)
                bossState.dwCD = 0;

            if ((int)bossState.dwCD > 0)
            {
                if (cdTimeText)
                    cdTimeText.transform.localScale = Vector3.one;
            }
            else
            {
                if (cdTimeText && State == EN_WorldBoss_State.WorldBossState_Active)
                {
                    cdTimeText.transform.localScale = Vector3.zero;
                }
                else if (State == EN_WorldBoss_State.WorldBossState_NotActive)
                {
                    cdTimeText.transform.localScale = Vector3.zero;
                }

                // A cooldown that just ran out (for example 1 to 0) makes the boss attackable
                // again; setting 0 over 0 changes nothing.
                if (originTime != 0)
                    State = EN_WorldBoss_State.WorldBossState_Active;
            }

            if (cdTimeText)
                cdTimeText.Text = Utility.IntToTime((int)bossState.dwCD);
        }
    }
    public uint CountDown
    {
        get
        {
            return bossState.dwLeftTime;
        }
        set
        {
            // Same pattern as CDTime: the request pair is sent only when the count moves from
            // nonzero to zero, not on every tick at zero.
            uint originCountDown = bossState.dwLeftTime;
            bossState.dwLeftTime = value;
            if ((int)bossState.dwLeftTime <= 0)
                bossState.dwLeftTime = 0;

            // Event time ran out, so fresh state and ranking are fetched right away instead of
            // waiting for the five-second poll.
            if ((int)bossState.dwLeftTime <= 0)
            {
                if (originCountDown != 0)
                {
                    SendBossStateReq();
                    SendBossRankReq();
                }
            }

            if (countDownText)
                countDownText.Text = Utility.IntToTime((int)bossState.dwLeftTime);
        }
    }
    public EN_WorldBoss_State State
    {
        get
        {
            return state;
        }
        set
        {
            // Stored before the widget check so that a state set before ShowContent still reads
            // back through the getter.
            state = value;               // 先暂存状态数据
            if (bossGO == null || monsterGO == null)
                return;
            if (state == EN_WorldBoss_State.WorldBossState_Active || state == EN_WorldBoss_State.WorldBossState_CD)
            {
                // Both Active and CD show the creature, so its template is loaded here from
                // worldMonsterTemplate, which RefreshWithState sets first.
                monsterTemplate = ConfigInstance.Instance().GetMonsterById(worldMonsterTemplate.dwMonsterId);
                if (monsterTemplate == null)
                    return;

                hpGO.localScale = Vector3.one;
                notStartIntroGO.localScale = Vector3.zero;
                // isBoss picks which of the two sprites is shown; the other is hidden with scale
                // zero, as this class hides widgets throughout.
                if (monsterTemplate.isBoss == true)
                {
                    bossGO.localScale = Vector3.one;
                    monsterGO.localScale = Vector3.zero;

                    // strIcon is parsed as a frame index; playing anim 0, jumping to that frame
                    // and pausing shows a still picture.
                    bossSprite.PlayAnim(0);
                    bossSprite.SetCurFrame(int.Parse(monsterTemplate.strIcon));
                    bossSprite.PauseAnim();
                }
                else
                {
                    bossGO.localScale = Vector3.zero;
                    monsterGO.localScale = Vector3.one;

                    monsterSprite.PlayAnim(0);
                    monsterSprite.SetCurFrame(int.Parse(monsterTemplate.strIcon));
                    monsterSprite.PauseAnim();
                }

                // Active enables both attacks; CD disables only the free start button, so a paid
                // super attack stays possible during cooldown.
                if (state == EN_WorldBoss_State.WorldBossState_Active)
                {
                    if (superAttackBtn != null)
                        superAttackBtn.controlIsEnabled = true;
                    if (startBtn != null)
                        startBtn.controlIsEnabled = true;
                }
                else if (state == EN_WorldBoss_State.WorldBossState_CD)
                {
                    if (startBtn != null)
                        startBtn.controlIsEnabled = false;
                }
            }
            else if (state == EN_WorldBoss_State.WorldBossState_NotActive)
            {
                bossGO.localScale = Vector3.zero;
                monsterGO.localScale = Vector3.zero;
                hpGO.localScale = Vector3.zero;

                // Result panel is collapsed on x only, the same value ShowContent and
                // OnClickBattle use.
                resultUI.localScale = new Vector3(0, 1, 1);
                notStartIntroGO.localScale = Vector3.one;

                if (superAttackBtn != null)
                    superAttackBtn.controlIsEnabled = false;
                if (startBtn != null)
                    startBtn.controlIsEnabled = false;
            }
        }
    }

    // ------------------------------------------
    // Unity events
    // ------------------------------------------
    void Start()
    {
        // ShowContent fetches the component again, since HideContent clears it.
        spriteLink = base.gameObject.GetComponent<SpriteLink>();
    }
    public override void ShowContent()
    {
        base.ShowContent();
        spriteLink = base.gameObject.GetComponent<SpriteLink>();

        // -- 初始化记录 --
        SpriteText text = null;
        ArrayList texts = new ArrayList();
        text = spriteLink.GetSpriteText("log1");
        text.Text = string.Empty;
        texts.Add(text);
        text = spriteLink.GetSpriteText("log2");
        text.Text = string.Empty;
        texts.Add(text);
        logController.Init(texts, 1.0f);

        // -- 获得各个对象 --
        cdTimeText = spriteLink.GetSpriteText("cdTime");
        countDownText = spriteLink.GetSpriteText("bossTime");
        beginOrEndText = spriteLink.GetSpriteText("bossBeginOrEnd");

        bossSprite = spriteLink.GetPackedSprite("boss");
        monsterSprite = spriteLink.GetPackedSprite("monster");
        hpBar = spriteLink.GetPackedSprite("bossHP");
        bossHPText = spriteLink.GetSpriteText("bossHP");
        healText = spriteLink.GetSpriteText("heal");
        healText.gameObject.transform.localScale = Vector3.zero;

        resultUI = spriteLink.GetTransform("result");
        if (resultUI)
            resultUI.localScale = new Vector3(0, 1, 1);

        bossGO = spriteLink.GetTransform("boss");
        monsterGO = spriteLink.GetTransform("monster");
        equipGO = spriteLink.GetTransform("equip");
        itemGO = spriteLink.GetTransform("item");
        hpGO = spriteLink.GetTransform("hp");
        notStartIntroGO = spriteLink.GetTransform("notStartIntro");

        // Only events with playAutomatically off are kept; OnWorldBossFightAck plays them after
        // each fight.
        iTweenEvent[] events = bossGO.GetComponentsInChildren<iTweenEvent>();
        foreach (iTweenEvent evt in events)
            if (evt.playAutomatically == false)
                bossActions.Add(evt);

        events = monsterGO.GetComponentsInChildren<iTweenEvent>();
        foreach (iTweenEvent evt in events)
            if (evt.playAutomatically == false)
                monsterActions.Add(evt);

        resultUI = spriteLink.GetTransform("result");
        resultAnim = iTweenEvent.GetEvent(resultUI.gameObject, "anim");
        lootGO = spriteLink.GetTransform("loot");
        noLootGO = spriteLink.GetTransform("noLoot");
        expText = spriteLink.GetSpriteText("exp");
        hpText = spriteLink.GetSpriteText("hp");
        spText = spriteLink.GetSpriteText("sp");
        itemName = spriteLink.GetSpriteText("itemName");
        itemNum = spriteLink.GetSpriteText("itemNum");
        equipNum = spriteLink.GetSpriteText("equipNum");
        itemIcon = spriteLink.GetPackedSprite("itemIcon");
        equipIcon = spriteLink.GetPackedSprite("equipIcon");
        equipRank = spriteLink.GetPackedSprite("equipRank");

        // -- 设置按钮 --
        startBtn = spriteLink.GetButton("startBtn");
        startBtn.scriptWithMethodToInvoke = this;
        startBtn.methodToInvoke = "OnClickBattle";

        superAttackBtn = spriteLink.GetButton("superAttack");
        superAttackBtn.scriptWithMethodToInvoke = this;
        superAttackBtn.methodToInvoke = "OnClickSuperAttack";

        UIButton helpBtn = spriteLink.GetButton("helpBtn");
        helpBtn.scriptWithMethodToInvoke = this;
        helpBtn.methodToInvoke = "OnClickHelp";

        UIButton closeBtn = spriteLink.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(closeBtn);

        // Every rank row starts hidden; OnRecvWorldBossRank shows only the rows the board fills.
        for (int i = 0; i < MAX_COUNT; ++i)
        {
            string numStr = string.Empty;
            string nameStr = string.Empty;
            string creditStr = string.Empty;
            SpriteText numText = null;
            SpriteText nameText = null;
            SpriteText creditText = null;
            numStr = string.Format("num{0:00}", i + 1);
            numText = spriteLink.GetSpriteText(numStr);
            numText.transform.localScale = Vector3.zero;
            nameStr = string.Format("playerName{0:00}", i + 1);
            nameText = spriteLink.GetSpriteText(nameStr);
            nameText.transform.localScale = Vector3.zero;
            creditStr = string.Format("playerCredits{0:00}", i + 1);
            creditText = spriteLink.GetSpriteText(creditStr);
            creditText.transform.localScale = Vector3.zero;
        }

        // byValid 0 makes RefreshWithState show the not-active layout until the first state reply
        // arrives.
        bossState.byValid = 0;
        RefreshWithState();

        CDTime = 0;
        CountDown = 0;

        // Initial requests; Update repeats all three every five seconds while the screen is shown.
        SendBossStateReq();
        SendBossRankReq();

        SendWorldBossLogReq();
    }

    public override void HideContent()
    {
        base.HideContent();
        // A null spriteLink stops Update, RefreshWithState and both rank handlers while the screen
        // is hidden.
        spriteLink = null;
    }

    public void OnClickSuperAttack()
    {
        if (superAttackBtn != null)
            superAttackBtn.controlIsEnabled = false;            // 防止弹出多次对话框的可能性

        if (superObj)
            return;

        if (superObj == null)
            superObj = (GameObject)Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_99Boss_Res));

        // Price text and damage range come from the config constants, and the info string is
        // filled with min damage, max damage and price.
        SpriteLink link = superObj.GetComponent<SpriteLink>();
        SpriteText gemText = link.GetSpriteText("gemNum");
        gemText.text = string.Empty + ConfigInstance.Instance().GetConsts.WorldBossSuperAttackPrice;

        SpriteText infoText = link.GetSpriteText("info");
        object[] args = new object[] { ConfigInstance.Instance().GetConsts.WorldBossSuperMinDamage, ConfigInstance.Instance().GetConsts.WorldBossSuperMaxDamage, ConfigInstance.Instance().GetConsts.WorldBossSuperAttackPrice };
        LanguageManager.Instance().SetSpriteTextWithStringId(infoText, "worldBoss.superAttack.info", args);

        SpriteText notEnoughText = link.GetSpriteText("notEnough");
        notEnoughText.gameObject.SetActiveRecursively(false);

        buyBtn = link.GetButton("buyBtn");
        // With too little money the notice is shown and the buy button stays disabled without a
        // handler; recharge and exit stay usable.
        if (Hero.Instance().Money < ConfigInstance.Instance().GetConsts.WorldBossSuperAttackPrice)
        {
            notEnoughText.gameObject.SetActiveRecursively(true);
            LanguageManager.Instance().SetSpriteTextWithStringId(notEnoughText, "static.noEnough");
            buyBtn.controlIsEnabled = false;
        }
        else
        {
            buyBtn.controlIsEnabled = true;
            buyBtn.scriptWithMethodToInvoke = this;
            buyBtn.methodToInvoke = "OnClickBuySuperAttack";
        }

        gemRechargeBtn = link.GetButton("rechargeBtn");
        gemRechargeBtn.scriptWithMethodToInvoke = this;
        gemRechargeBtn.methodToInvoke = "OnClickRechargeBtn";

        UIButton closeBtn = link.GetButton("exitBtn");
        // Closing the dialog re-enables the super attack button that was disabled on entry.
        ModuleDialogManager.OnClickCancelDelegate callback = OnClickExitBtn;
        ModuleDialogManager.Instance().ShowCustomModuleDialog(superObj, closeBtn, callback);
    }

    void OnClickExitBtn()
    {
        if (superAttackBtn)
            superAttackBtn.controlIsEnabled = true;
    }
    void OnClickBuySuperAttack()
    {
        // Argument 1 marks the paid attack, where OnClickBattle sends 0; the reply's dwUseMoney
        // then decides in OnWorldBossFightAck whether a cooldown starts.
        ModuleDialogManager.Instance().CloseDialog();

        PacketBuilder packet = new PacketBuilder();
        UInt32 data = 1;
        GMNetManager.Instance().SendData(packet.CGWorldBossFightReq(data), packet.GetPacket());
    }
    void OnClickRechargeBtn()
    {
        if (superAttackBtn)
            superAttackBtn.controlIsEnabled = true;
        if (superObj)
            ModuleDialogManager.Instance().CloseDialog();

        // Opens the store through MoveManager and pre-selects tab index 1 of its RadioButtonTab.
        GameObject shopPrefab = Resources.Load(Consts.UIPrefabPath + Consts.UI_48Store) as GameObject;
        GameObject shopObj = MoveManager.Instance().PushShowObj(gemRechargeBtn, shopPrefab);
        if (shopObj == null) return;
        RadioButtonTab tab = shopObj.GetComponentInChildren<RadioButtonTab>();
        tab.defaultSelect = 1;
    }

    public void OnClickHelp()
    {
        // The help object is created once; while it still exists, later clicks do nothing.
        if (helpObj)
            return;

        if (helpObj == null)
            helpObj = (GameObject)Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_53TextHelp));

        SpriteLink link = helpObj.GetComponent<SpriteLink>();
        SpriteText infoText = link.GetSpriteText("intro");
        LanguageManager.Instance().SetSpriteTextWithStringId(infoText, "worldBoss.help");
    }

    // ------------------------------------------
    // Network
    // ------------------------------------------
    void SendBossStateReq()
    {
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGWorldBossStateReq(), builder.GetPacket());
    }

    void SendBossRankReq()
    {
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGWorldBossRankReq(), builder.GetPacket());
    }

    // ------------------------------------------
    // Application logic
    // ------------------------------------------
    public void OnRecvWorldBossState(GC_WORLD_BOSS_STATE_ACK Data)
    {
        // The whole state is replaced, then CDTime and CountDown are assigned through their
        // setters so that the clamping and timer text apply.
        bossState = Data;
        CDTime = bossState.dwCD;
        CountDown = bossState.dwLeftTime;

        // Resets the poll timer so the next periodic request comes five seconds after this reply.
        refreshElapse = 0.0f;

        RefreshWithState();
    }

    public void OnRecvWorldBossRank(GC_WORLD_BOSS_RANK_ACK Data)
    {
        // The board is stored even while hidden, but rows are drawn only when widgets exist.
        bossRank = Data.stBoard;
        if (!spriteLink)
            return;
        // Shows one row per entry; it stops at the first row whose text is missing, so entries
        // past the five slots are not drawn.
        for (int i = 0; i < bossRank.wCount; ++i)
        {
            string numKey = string.Empty;
            string nameKey = string.Empty;
            string creditKey = string.Empty;
            SpriteText numText = null;
            SpriteText nameText = null;
            SpriteText creditText = null;
            numKey = string.Format("num{0:00}", i + 1);
            numText = spriteLink.GetSpriteText(numKey);
            if (numText == null)
                return;
            numText.transform.localScale = Vector3.one;

            nameKey = string.Format("playerName{0:00}", i + 1);
            nameText = spriteLink.GetSpriteText(nameKey);
            if (nameText == null)
                return;
            nameText.transform.localScale = Vector3.one;
            // Names arrive later; the row index goes along as the context object so
            // OnRecvPlayerBaseInfo can find the right text.
            PlayerBaseInfoRecvDelegate baseInfoDelegate = OnRecvPlayerBaseInfo;
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(
                bossRank.stBoard[i].dwRoleId,
                baseInfoDelegate,
                i);

            creditKey = string.Format("playerCredits{0:00}", i + 1);
            creditText = spriteLink.GetSpriteText(creditKey);
            if (creditText == null)
                return;
            creditText.transform.localScale = Vector3.one;
            // The credits column shows the entry's dwBossHP value.
            creditText.Text = string.Empty + bossRank.stBoard[i].dwBossHP;
        }
    }
    private void OnRecvPlayerBaseInfo(SPlayerBaseInfo playerInfo, System.Object data)
    {
        if (!spriteLink)
            return;
        // Context is the row index boxed by OnRecvWorldBossRank; it is dropped if the screen was
        // hidden in the meantime.
        int i = (int)data;
        SpriteText nameText = spriteLink.GetSpriteText(string.Format("playerName{0:00}", i + 1));
        if (nameText == null)
            return;
        LanguageManager.Instance().SetSpriteText(nameText, Utility.BytesToString(playerInfo.stInfo.szName));
    }

    public void RefreshWithState()
    {
        if (spriteLink)
        {
            SpriteText bossNameText = spriteLink.GetSpriteText("bossName");
            SpriteText bossStage = spriteLink.GetSpriteText("bossRank");
            // byValid 1 means an event is running; dwStage selects the world monster template for
            // this stage.
            if (bossState.byValid == 1)
            {
                worldMonsterTemplate = ConfigInstance.Instance().GetWorldMonsterById(bossState.dwStage);
                if (worldMonsterTemplate == null)
                {
                    Debug.LogError("World Monster template not found");
                    return;
                }

                // dwCD is unsigned, so this is a zero test: zero is Active, anything else is CD,
                // and its timer text is refreshed.
                if (bossState.dwCD <= 0)
                    State = EN_WorldBoss_State.WorldBossState_Active;
                else
                {
                    State = EN_WorldBoss_State.WorldBossState_CD;
                    CDTime = bossState.dwCD;
                }
                LanguageManager.Instance().SetSpriteTextWithStringId(beginOrEndText, "static.bossEnd");

                // monsterTemplate is loaded by the State setter above, so this check comes after
                // the state change.
                if (monsterTemplate == null)
                {
                    Debug.LogError("Monster template not found");
                    return;
                }

                // Example: 250 of 1000 HP scales the bar to 0.25 and reads "250/1000[25%]"; 1 of
                // 1000 rounds up to 1%.
                float hpPerc = (float)bossState.dwLeftHP / (float)monsterTemplate.dwHP;
                if (hpBar)
                {
                    hpBar.transform.localScale = new Vector3(hpPerc, 1, 1);
                    int perc = Mathf.CeilToInt(bossState.dwLeftHP * 100.0f / monsterTemplate.dwHP);
                    bossHPText.Text = string.Empty + bossState.dwLeftHP + "/" + monsterTemplate.dwHP + "[" + perc + "%]";
                }

                // Shows the heal marker when the recovery buff flag is 1.
                if (bossState.dwRecoverBuff == 1)
                {
                    healText.gameObject.transform.localScale = Vector3.one;
                }

                LanguageManager.Instance().SetSpriteTextWithStringId(bossNameText, monsterTemplate.strName);

                object[] args = new object[] { bossState.dwStage };
                LanguageManager.Instance().SetSpriteTextWithStringId(bossStage, "worldBoss.stage", args);
            }
            else
            {
                State = EN_WorldBoss_State.WorldBossState_NotActive;
                LanguageManager.Instance().SetSpriteTextWithStringId(beginOrEndText, "static.bossBegin");
                bossNameText.Text = string.Empty;
                bossStage.Text = string.Empty;
            }
        }
    }

    void OnClickBattle()
    {
        PacketBuilder builder = new PacketBuilder();
        UInt32 cost = 0;
        // Cost 0 requests the free attack; the previous result panel is collapsed before the reply
        // comes.
        GMNetManager.Instance().SendData(builder.CGWorldBossFightReq(cost), builder.GetPacket());

        if (resultUI)
            resultUI.localScale = new Vector3(0, 1, 1);
    }

    public void OnRecvWorldBossError()
    {
        // Buttons are re-enabled on a fight error only while the boss is attackable.
        if (state == EN_WorldBoss_State.WorldBossState_Active)
        {
            startBtn.controlIsEnabled = true;
            superAttackBtn.controlIsEnabled = true;
        }
    }

    public void OnWorldBossFightAck(GC_WORLD_BOSS_FIGHT_ACK Data)
    {
        if (superAttackBtn)
            superAttackBtn.controlIsEnabled = true;

        if (worldMonsterTemplate == null)
            return;
        if (monsterTemplate == null)
            return;

        // -- init cd time --
        if (Data.dwUseMoney <= 0)
            CDTime = worldMonsterTemplate.dwCDTime;

        // -- Change Boss Hp Num --
        bossState.dwLeftHP = Data.dwBossHP;

        float hpPerc = (float)bossState.dwLeftHP / (float)monsterTemplate.dwHP;
        if (hpBar)
        {
            hpBar.transform.localScale = new Vector3(hpPerc, 1, 1);
            int percHp = Mathf.CeilToInt(bossState.dwLeftHP * 100.0f / monsterTemplate.dwHP);
            bossHPText.Text = string.Empty + bossState.dwLeftHP + "/" + monsterTemplate.dwHP + "[" + percHp + "%]";
        }

        // -- Show Boss Recover State --
        if (bossState.dwRecoverBuff == 1)
        {
            healText.gameObject.transform.localScale = Vector3.one;
        }

        // -- Open Battle Module --
        BattleModule.Instance().OnBattleResult((uint)monsterTemplate.dwMonsterId, 1, Data, EN_FightType.Fight_WorldBoss);

        // -- Boss Action --
        if (state == EN_WorldBoss_State.WorldBossState_Active || state == EN_WorldBoss_State.WorldBossState_CD)
        {
            // Plays the hit animations of whichever sprite the State setter made visible.
            if (monsterTemplate.isBoss)
            {
                foreach (iTweenEvent evt in bossActions)
                    evt.Play();
            }
            else
            {
                foreach (iTweenEvent evt in monsterActions)
                    evt.Play();
            }
        }

        // -- Effect --
        GameObject effectObj = (GameObject)Instantiate(Resources.Load(Consts.EffectPrefabPath + Consts.Effect_45BossHP));
        effectObj.transform.parent = base.transform;
        effectObj.transform.localPosition = new Vector3(0, 0, -30);
        SpriteLink link = effectObj.GetComponent<SpriteLink>();
        SpriteText damageText = link.GetSpriteText("num");
        damageText.Text = "-" + Data.dwBossHurt;        // 因为怪物血量现在是直接根据本地获得的 实际血量改变与否 在这里不做更改

        // bossState now carries the new cooldown, so a free fight switches to CD and disables the
        // start button.
        RefreshWithState();
    }

    /// <summary>
    /// Last ranking board received.
    /// </summary>
    SWorldBossBoard bossRank;

    /// <summary>
    /// Seconds since the last poll; OnRecvWorldBossState resets it.
    /// </summary>
    float refreshElapse = 0.0f;
    /// <summary>
    /// Largest dwTime among received logs, sent with each log request.
    /// </summary>
    uint lastLogTime = 0;
    void SendWorldBossLogReq()
    {
        PacketBuilder packet = new PacketBuilder();
        GMNetManager.Instance().SendData(packet.CGWorldBossLogReq(lastLogTime), packet.GetPacket());
    }
    public void OnWorldBossLogAck(GC_WORLD_BOSS_LOG_ACK Data)
    {
        // Each log is queued unresolved and its player's info is requested with the log object as
        // context.
        for (int i = 0; i < Data.dwCount; ++i)
        {
            WorldBossFightLog log = new WorldBossFightLog();
            log.log = Data.stLogs[i];
            log.gotName = false;
            fightLogs.Add(log);

            PlayerBaseInfoRecvDelegate baseInfoDelegate = OnRecvOtherPlayerInfo;
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(
                log.log.dwRoleId,
                baseInfoDelegate,
                log);

            if (lastLogTime < log.log.dwTime)
                lastLogTime = log.log.dwTime;
        }
    }
    private void OnRecvOtherPlayerInfo(SPlayerBaseInfo info, System.Object obj)
    {
        // Logs resolve only once monsterTemplate is loaded, since the line includes the monster's
        // name.
        if (obj == null)
            return;
        if (monsterTemplate == null)
            return;
        WorldBossFightLog log = (WorldBossFightLog)obj;
        if (log == null)
            return;
        if (log.log == null)
            return;

        string guildName = string.Empty;
        // A real guild id uses the cached guild name, or stays empty if the cache has none; an
        // invalid or zero id shows the no-guild text.
        if (info.stInfo.dwGuildId != Consts.INVALID_GUILDID &&
            info.stInfo.dwGuildId != (uint)0)
        {
            SGuildDisplayInfo guildInfo = GuildBaseInfoMgr.Instance().GetGuildInfo(info.stInfo.dwGuildId);
            if (guildInfo != null)
            {
                guildName = Utility.BytesToString(guildInfo.szName);
            }
        }
        else
        {
            guildName = LanguageManager.Instance().GetTextById("static.noGuild");
        }

        object[] logArgs = new object[] { Utility.BytesToString(info.stInfo.szName), guildName, LanguageManager.Instance().GetTextById(monsterTemplate.strName), log.log.dwDamage };
        log.logString = LanguageManager.Instance().GetTextByIdWithArgs("worldBoss.logInfo", logArgs);
        log.gotName = true;
        // Resolving one log may free a run of earlier-queued logs, so DriveLog runs after each
        // one.
        DriveLog();
    }
    private void DriveLog()
    {
        // -- 最多保留10条，只有在到10条后才会留有缓存。--
        int deleteCount = 0;
        // Example: with 12 queued logs, the oldest 2 are dropped before any output.
        if (fightLogs.Count >= 10)
        {
            fightLogs.RemoveRange(0, fightLogs.Count - 10);
        }
        // Pushes from the front and stops at the first log still waiting for a name, so output
        // keeps arrival order: with [ready, waiting, ready] only the first is pushed and removed.
        for (deleteCount = 0; deleteCount < fightLogs.Count; ++deleteCount)
        {
            WorldBossFightLog log = fightLogs[deleteCount] as WorldBossFightLog;
            if (log.gotName)
            {
                logController.PushContent(log.logString);
            }
            else
            {
                break;
            }
        }
        if (deleteCount > 0)
            fightLogs.RemoveRange(0, deleteCount);
    }
    // -- Local Variables --
    public class WorldBossFightLog
    {
        public SWorldBossLog log;
        /// <summary>
        /// DriveLog stops at the first log whose flag is still false.
        /// </summary>
        public bool gotName = false;
        public string logString = string.Empty;
    }
    /// <summary>
    /// Logs waiting to be shown, oldest first.
    /// </summary>
    ArrayList fightLogs = new ArrayList();

    void Update()
    {
        if (spriteLink)
        {
            refreshElapse += Time.deltaTime;
            if (refreshElapse >= 5.0f)
            {
                // Subtracting instead of zeroing keeps the leftover time, so the five-second
                // period does not drift.
                refreshElapse -= 5.0f;
                SendBossStateReq();
                SendBossRankReq();
                SendWorldBossLogReq();
            }

            bossCheckElapse += Time.deltaTime;
            if (bossCheckElapse >= 1.0f)
            {
                bossCheckElapse -= 1.0f;
                // Both setters clamp the unsigned wrap at zero and run their transition logic when
                // a count reaches zero.
                CDTime--;
                CountDown--;
            }

            logController.Drive(Time.deltaTime);
        }
    }


    /// <summary>
    /// Accumulated seconds for the one-second countdown tick in Update.
    /// </summary>
    float bossCheckElapse = 0.0f;
    const float LOG_MIN_TIME = 1.0f;
    const float REFRESH_CHECK_TIME = 5.0f;
    const float CHECK_TIME = 1.0f;

    /// <summary>
    /// Set in Awake and returned by Instance.
    /// </summary>
    private static IContainer instance;
}
