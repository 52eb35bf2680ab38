/*
 * Runs the guild detail panel: Start wires the close and help buttons and requests the guild's
 * display info, and Update repeats that request on a fixed interval. Each reply is handed to
 * OnRecvGuildInfo, which stores it in m_Info and rewrites the level, notice, name, resources,
 * counts and bonuses, then binds or hides buttons by the hero's guild position. The modify dialog,
 * opened only from the president's modify button, handles renaming, leadership transfer and
 * level-up through two-step flows that swap a button's methodToInvoke between an edit state and a
 * confirm state. Server acknowledgements are applied through RefreshName, RefreshLevel and
 * RefreshMemberCount, reached via the static instance that Awake sets.
 */
using QuadeNo;
using UnityEngine;

public class InGuildPanel : MonoBehaviour
{
    /// <summary>
    /// Compared against summed Time.deltaTime in Update, so one refresh request goes out about
    /// every 5 seconds of frame time while the component is enabled.
    /// </summary>
    private const float REFRESH_CHECK_TIME = 5f;//刷新间隔时间
    /// <summary>
    /// Holds whichever panel ran Awake last; Instance() returns null until one has.
    /// </summary>
    private static InGuildPanel instance;
    /// <summary>
    /// Template for the guild's current level, looked up on every reply; the upgrade costs shown
    /// and the amounts RefreshLevel subtracts both come from it, so it must be set by a reply with
    /// a known level first.
    /// </summary>
    private QuadeNo.SGuildTemplate guildConfig;
    private SpriteLink spriteLink;
    private UITextField noteField;
    /// <summary>
    /// The modify dialog instance; the rename and transfer handlers do nothing once it is gone,
    /// because Unity's null check treats a destroyed object as null.
    /// </summary>
    private GameObject upgradeObj;
    private SpriteLink upgradeSpriteLink;
    private UITextField changeGuildNameField;
    private SpriteText guildLevel;
    /// <summary>
    /// These three resource texts first point at the panel's own labels, are repointed to the
    /// modify dialog's cost labels when that dialog opens below max level, and are set back by the
    /// next reply; RefreshLevel and OnDestroy use whichever they hold at the time.
    /// </summary>
    private SpriteText woodText;
    private SpriteText stoneText;
    private SpriteText foodText;
    private SpriteText guildName;
    /// <summary>
    /// Set only when the modify dialog opens, and RefreshLevel dereferences it without a check, so
    /// a level-up acknowledgement expects that dialog to have been opened.
    /// </summary>
    private SpriteText maxLevel;
    private SpriteText memberCount;
    private UITextField changeGuildHeader;
    private SpriteText newGuildHeaderRoleId;
    private GameObject helpObj;

    /// <summary>
    /// Replaced as a whole on each reply; RefreshLevel edits its level and resources in place
    /// between replies.
    /// </summary>
    public SGuildDisplayInfo m_Info = new SGuildDisplayInfo();
    /// <summary>
    /// Counts replies: zero means the one-time wiring has not run yet, and a value above one is
    /// what lets a refresh recognise an open note edit.
    /// </summary>
    private int recvGuildInfoTimes = 0;

    private GameObject massNoteObj;
    private SpriteLink massNoteSpriteLink;
    private SpriteText messageText;

    /// <summary>
    /// Keeps the remainder past each interval rather than resetting, so timing does not drift.
    /// </summary>
    private float m_fRefreshElapse = 0f;//刷新计量

    void Awake()
    {
        instance = this;
    }

    public static InGuildPanel Instance()
    {
        return instance;
    }

    /// <summary>
    /// Comes from the last received reply, so every request that sends it uses the guild id the
    /// server last reported.
    /// </summary>
    public uint GuildId
    {
        get { return m_Info.dwGuildId; }
    }

    /// <summary>
    /// Recomputed on each read from GuildBaseInfoMgr for the hero's role id, so the button layout
    /// follows whatever position that manager holds when a reply arrives.
    /// </summary>
    public EGuildPosition Pos
    {
        get
        {
            return GuildBaseInfoMgr.Instance().GetGuildMemberPosition(GuildId, Hero.Instance().RoleId);
        }
    }

    // Use this for initialization
    void Start()
    {
        // The panel's named children are all looked up through this SpriteLink.
        spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;

        var closeBtn = spriteLink.GetButton("closeBtn");
        // MoveManager takes over the close button's behaviour.
        MoveManager.Instance().AddCloseBtn(closeBtn);
        UIButton helpBtn = spriteLink.GetButton("helpBtn");
        // The help button calls its handler by method name string, so renaming OnClickHelp would
        // silently stop the button working.
        helpBtn.scriptWithMethodToInvoke = this;
        helpBtn.methodToInvoke = "OnClickHelp";

        PacketBuilder packet = new PacketBuilder();
        // Nothing on the panel is filled in until a reply to this request reaches OnRecvGuildInfo.
        GMNetManager.Instance().SendData(packet.CGGuildDisplayInfoReq(Hero.Instance().GuildId, Hero.Instance().RoleId), packet.GetPacket());
    }

    public void OnClickHelp()
    {
        // While a help window from this panel still exists, further clicks are ignored; after it
        // is destroyed the next click creates a new one.
        if (helpObj)
            return;

        if (helpObj == null)
        {
            helpObj = Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_53TextHelp)) as GameObject;
        }

        var helpSpriteLink = helpObj.GetComponent<SpriteLink>();

        var text = helpSpriteLink.GetSpriteText("intro");
        // The intro text is set from a string id rather than literal text.
        LanguageManager.Instance().SetSpriteTextWithStringId(text, "static.guild.helpInfo", null);
    }

    void OnDestroy()
    {
        // These release whatever texts the three fields last pointed at, which may be the modify
        // dialog's cost labels.
        ColorManager.Instance().RemoveText(woodText);
        ColorManager.Instance().RemoveText(stoneText);
        ColorManager.Instance().RemoveText(foodText);
    }

    public void OnRecvGuildInfo(SGuildDisplayInfo info)
    {
        // The stored info is swapped before anything else, so GuildId and Pos below already read
        // the new reply.
        m_Info = info;

        // Only the first reply requests the creator's base info and binds the four navigation
        // buttons; later refreshes skip this, so the creator's details are fetched once per panel.
        if (recvGuildInfoTimes == 0)
        {
            var del = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(info.dwCreatorId, del, null);

            var button = spriteLink.GetButton("memberBtn");
            var del2 = new EZValueChangedDelegate(OnClickMemberBtn);
            button.SetValueChangedDelegate(del2);

            button = spriteLink.GetButton("guildQuestBtn");
            del2 = new EZValueChangedDelegate(OnClickGuildTaskBtn);
            button.SetValueChangedDelegate(del2);

            button = spriteLink.GetButton("warBtn");
            del2 = new EZValueChangedDelegate(OnClickWarBtn);
            button.SetValueChangedDelegate(del2);

            button = spriteLink.GetButton("rankBtn");
            del2 = new EZValueChangedDelegate(OnClickRankBtn);
            button.SetValueChangedDelegate(del2);
        }
        // Counted before the template lookup, so a reply for an unknown level still counts even
        // though it returns before touching the labels.
        recvGuildInfoTimes++;
        guildConfig = ConfigInstance.Instance().GetGuildTemplate(info.byLevel);
        // If no template exists for the level, none of the labels or role buttons are updated for
        // this reply.
        if (guildConfig == null)
            return;

        // A reply can arrive before Start has run, so the SpriteLink is fetched here when still
        // missing.
        if (null == spriteLink)
        {
            spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
        }

        //guildLevel
        guildLevel = spriteLink.GetSpriteText("guildLv");
        guildLevel.Text = "" + m_Info.byLevel;
        //note
        SpriteText note = spriteLink.GetSpriteText("guildPost");
        noteField = spriteLink.GetTextField("guildPostInput");
        // After the first reply the field is unlocked only while the note button has it open for
        // editing. A refresh then leaves the typed notice and the note button as they are.
        bool isEditingNote = noteField && noteField.controlIsEnabled && recvGuildInfoTimes > 1;
        // When not editing, the static notice label is cleared and the field shows the bulletin,
        // locked. On the first reply the counter is already 1, so the notice is filled and locked
        // even if the field starts enabled.
        if (noteField && !isEditingNote)
        {
            LanguageManager.Instance().SetSpriteText(note, "");      
            // The bulletin arrives as bytes and is turned into text by Utility.BytesToString.
            noteField.Text = Utility.BytesToString(m_Info.stBulletin.szBulletin);
            noteField.controlIsEnabled = false;
        }

        //guildName
        guildName = spriteLink.GetSpriteText("guildName");
        // Guild name goes through LanguageManager rather than a direct Text assignment.
        LanguageManager.Instance().SetSpriteText(guildName, Utility.BytesToString(m_Info.szName));

        //resource
        woodText = spriteLink.GetSpriteText("wood");
        // The resource fields are repointed to the panel's labels here, undoing any redirection
        // done by the modify dialog.
        woodText.Text = "" + m_Info.dwWood;

        stoneText = spriteLink.GetSpriteText("stone");
        stoneText.Text = "" + m_Info.dwStone;

        foodText = spriteLink.GetSpriteText("food");
        foodText.Text = "" + m_Info.dwFood;

        //membercount
        memberCount = spriteLink.GetSpriteText("membersNum");
        memberCount.Text = "" + m_Info.wMemberCount;

        //activerate
        note = spriteLink.GetSpriteText("activeRate");
        // The note variable is reused for the activity and integral labels.
        note.Text = "" + m_Info.dwActivity;

        note = spriteLink.GetSpriteText("intergral");
        note.Text = "" + m_Info.dwIntegral;

        //attack/defence/crit/miss
        SpriteText attack = spriteLink.GetSpriteText("attackBonus");
        SpriteText defence = spriteLink.GetSpriteText("defenceBonus");
        SpriteText crit = spriteLink.GetSpriteText("crit");
        SpriteText miss = spriteLink.GetSpriteText("dodge");
        
        // Bonuses show only when activity reaches Consts.MIN_ACTIVITY; below it all four read
        // "0%", so an attack rate of 5 with low activity still shows "0%".
        if (m_Info.dwActivity >= Consts.MIN_ACTIVITY)
        {
            attack.Text = "" + m_Info.wAPRate + "%";
            defence.Text = "" + m_Info.wDPRate + "%";

            crit.Text = "" + m_Info.wCritical + "%";
            miss.Text = "" + m_Info.wMiss + "%";
        }
        else
        {
            attack.Text = "0%";
            defence.Text = "0%";

            crit.Text = "0%";
            miss.Text = "0%";
        }

        //btn
        UIButton modifyBtn = spriteLink.GetButton("modifyBtn");
        UIButton noteBtn = spriteLink.GetButton("noteBtn");
        UIButton massNoteBtn = spriteLink.GetButton("massNoteBtn");
        UIButton leaveBtn = spriteLink.GetButton("leaveBtn");
        if (Pos == EGuildPosition.GuildPosition_President)
        {
            var del = new EZValueChangedDelegate(OnClickModifyBtn);
            modifyBtn.SetValueChangedDelegate(del);
            del = new EZValueChangedDelegate(OnClickNoteBtn);
            // While the notice is being edited the note button keeps its confirm handler instead
            // of being reset to start a new edit.
            if (!isEditingNote) noteBtn.SetValueChangedDelegate(del);
            del = new EZValueChangedDelegate(OnClickMassNoteBtn);
            massNoteBtn.SetValueChangedDelegate(del);
            leaveBtn.gameObject.SetActiveRecursively(false);
        }
        else if (Pos == EGuildPosition.GuildPosition_VicePresident)
        {
            var del = new EZValueChangedDelegate(OnClickLeaveBtn);
            leaveBtn.SetValueChangedDelegate(del);
            del = new EZValueChangedDelegate(OnClickNoteBtn);
            if (!isEditingNote) noteBtn.SetValueChangedDelegate(del);
            del = new EZValueChangedDelegate(OnClickMassNoteBtn);
            massNoteBtn.SetValueChangedDelegate(del);
            modifyBtn.gameObject.SetActiveRecursively(false);
        }
        else
        {
            var del = new EZValueChangedDelegate(OnClickLeaveBtn);
            leaveBtn.SetValueChangedDelegate(del);
            noteBtn.gameObject.SetActiveRecursively(false);
            massNoteBtn.gameObject.SetActiveRecursively(false);
            modifyBtn.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Fills the creator's level, name and avatar, and makes the avatar button open that player's
    /// comparison view.
    /// </summary>
    private void OnPlayerBaseInfoRecv(SPlayerBaseInfo playerInfo, System.Object obj)
    {
        // The callback may come after the panel has lost its SpriteLink, in which case it does
        // nothing.
        if (spriteLink == null)
            return;

        SpriteText text = spriteLink.GetSpriteText("guildMasterLv");
        text.Text = "" + playerInfo.stInfo.wLevel;

        text = spriteLink.GetSpriteText("createrName");
        LanguageManager.Instance().SetSpriteText(text, Utility.BytesToString(playerInfo.stInfo.szName));

        var anim = spriteLink.GetPackedSprite("guildMasterIcon");
        // The icon is activated for the frame setup and image request, then returned to its
        // earlier state afterwards.
        bool oriState = anim.gameObject.active;
        if (oriState == false)
            anim.gameObject.SetActiveRecursively(true);
        // Playing and then pausing holds a single still frame, picked from the creator's gender
        // and race.
        anim.PlayAnim(0);
        anim.PauseAnim();
        anim.SetCurFrame(Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));

        var URL = Utility.BytesToString(playerInfo.stInfo.szImage);
        MaterialLoadedDelegate param = new MaterialLoadedDelegate(OnHeadIconLoaded);

        // The sprite is passed as the context object so OnHeadIconLoaded knows which sprite to
        // apply the loaded material to.
        ImageManager.Instance().GetMaterial(URL, param, anim);

        if (oriState == false)
            anim.gameObject.SetActiveRecursively(false);

        UIButton button = spriteLink.GetButton("iconBtn");
        EZValueChangedDelegate del = new EZValueChangedDelegate(OnClickView);
        // The creator's role id travels in the button's Data and is read back in OnClickView.
        button.Data = playerInfo.stInfo.dwRoleId;
        button.SetValueChangedDelegate(del);
    }

    /// <summary>
    /// Applies a loaded portrait to the sprite passed as context; the unit rect makes the whole
    /// texture show instead of an atlas frame.
    /// </summary>
    private void OnHeadIconLoaded(Material material, System.Object obj)
    {
        if (obj == null)
            return;
        PackedSprite anim = obj as PackedSprite;
        if (null != anim)
        {
            anim.SetMaterial(material);
            anim.SetUVs(new Rect(0, 0, 1, 1));
        }
    }

    /// <summary>
    /// Opens the comparison panel for the role id stored in the clicked button and asks the server
    /// for that player's info.
    /// </summary>
    public void OnClickView(IUIObject sender)
    {
        UIButton button = sender as UIButton;
        uint roleId = (uint)button.Data;
        Utility.DebugStr("On thumbnail click, roleId: " + roleId);

        // Clicking your own avatar does nothing.
        if (roleId == Hero.Instance().m_Info.dwRoleId)
            return;

        // If MoveManager cannot push the comparison panel, an error is logged and no query is
        // sent.
        GameObject roleCompareNode = MoveManager.Instance().PushShowObj(button, OtherPlayerMgr.Instance().roleComparePrefab);
        if (roleCompareNode != null)
            OtherPlayerMgr.Instance().AddOtherPanel(roleId, roleCompareNode);
        else
        {
            Debug.LogError("What happened?");
            return;
        }

        PacketBuilder p = new PacketBuilder();
        GMNetManager.Instance().SendData(p.CGQueryPlayerInfoReq(roleId, 1), p.GetPacket());
    }

    /// <summary>
    /// Leaving is only requested after the player confirms the dialog.
    /// </summary>
    private void OnClickLeaveBtn(IUIObject sender)
    {
        ModuleDialogManager.OnClickOKDelegate okDel = new ModuleDialogManager.OnClickOKDelegate(OnConfirmLeaveGuild);
        ModuleDialogManager.Instance().ShowModuleDialog("static.title.leaveGuild",
            "static.tip.leaveGuild", ENModuleDialogType.ModuleDlg_Both, okDel, null, null);

    }

    private void OnConfirmLeaveGuild()
    {
        PacketBuilder packet = new PacketBuilder();
        // The leave request uses the guild id from the latest reply.
        GMNetManager.Instance().SendData(packet.CGGuildLeaveReq(GuildId), packet.GetPacket());
    }

    /// <summary>
    /// Unlocks and focuses the notice field. On a device, finishing input calls
    /// OnConfirmNoteOnCellPhone; in the editor, the note button turns into a confirm button bound
    /// to OnClickConfirmNoteBtn. A refresh reads this unlocked field as an edit in progress.
    /// </summary>
    private void OnClickNoteBtn(IUIObject sender)
    {
        if (noteField)
        {
            noteField.controlIsEnabled = true;

            UIManager.instance.FocusObject = noteField;

            if (!Application.isEditor)
            {
                noteField.scriptWithMethodToInvoke = this;
                noteField.methodToInvoke = "OnConfirmNoteOnCellPhone";
            }
            else
            {
                // The editor path needs the SpriteLink to relabel the button, and stops if it is
                // missing.
                if (null == spriteLink)
                {
                    return;
                }

                var spriteBtn = spriteLink.GetSpriteText("noteBtnText");
                LanguageManager.Instance().SetSpriteTextWithStringId(spriteBtn, "static.confirm", null);
                var noteBtn = spriteLink.GetButton("noteBtn");
                var del = new EZValueChangedDelegate(OnClickConfirmNoteBtn);
                noteBtn.SetValueChangedDelegate(del);
            }
        }
    }

    /// <summary>
    /// Each click creates a new message dialog showing the configured cost with an empty message.
    /// </summary>
    private void OnClickMassNoteBtn(IUIObject sender)
    {
        massNoteObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_91Messages)) as GameObject;

        massNoteSpriteLink = massNoteObj.GetComponent<SpriteLink>();

        //cost
        SpriteText cost = massNoteSpriteLink.GetSpriteText("cost");
        cost.Text = "" + ConfigInstance.Instance().GetConsts.MassNoteCost;

        //message
        messageText = massNoteSpriteLink.GetSpriteText("postMessage");
        LanguageManager.Instance().SetSpriteText(messageText, "");

        UIButton close = massNoteSpriteLink.GetButton("closeBtn");
        // The dialog manager shows the message window, with its close button passed along.
        ModuleDialogManager.Instance().ShowCustomModuleDialog(massNoteObj, close, null);

        UIButton ok = massNoteSpriteLink.GetButton("okBtn");
        ok.scriptWithMethodToInvoke = this;
        // The OK button calls its handler by method name string.
        ok.methodToInvoke = "OnClickMassNoteOk";
    }

    /// <summary>
    /// An empty message is ignored; otherwise a second confirmation shows the configured cost
    /// before anything is sent.
    /// </summary>
    private void OnClickMassNoteOk()
    {
        if ("" == messageText.Text)
            return;

        SecondModuleDialogManager.OnClickOKDelegate okDel = new SecondModuleDialogManager.OnClickOKDelegate(OnClickMassNoteByGemOk);

        object[] arg = new object[]{
            ConfigInstance.Instance().GetConsts.MassNoteCost
        };

        SecondModuleDialogManager.Instance().ShowModuleDialog("static.guild.message",
            "static.guild.messageCost", ENModuleDialogType.ModuleDlg_Both, okDel, null, arg);
    }

    /// <summary>
    /// Sends the message text as it stands when the cost confirmation is accepted.
    /// </summary>
    private void OnClickMassNoteByGemOk()
    {
        PacketBuilder packet = new PacketBuilder();
        GMNetManager.Instance().SendData(packet.CGGuildManagerNtfReq(GuildId, messageText.Text), packet.GetPacket());
    }

    /// <summary>
    /// Editor path of the notice edit: sends the field text, locks the field, and restores the note
    /// button's label and its edit handler so the next click starts a new edit.
    /// </summary>
    private void OnClickConfirmNoteBtn(IUIObject sender)
    {
        if (noteField)
        {
            //请求
            PacketBuilder packet = new PacketBuilder();
            GMNetManager.Instance().SendData(packet.CGGuildChangeNote(GuildId, noteField.Text), packet.GetPacket());

            //修改ui
            noteField.controlIsEnabled = false;

            var spriteBtn = spriteLink.GetSpriteText("noteBtnText");
            LanguageManager.Instance().SetSpriteTextWithStringId(spriteBtn, "static.guildNote", null);

            var noteBtn = spriteLink.GetButton("noteBtn");
            var del = new EZValueChangedDelegate(OnClickNoteBtn);
            noteBtn.SetValueChangedDelegate(del);
        }
    }

    //ios电话键盘无return输入法
    private void OnConfirmNoteOnCellPhone()
    {
        // Device path: sends and locks the field; the note button is left alone because this path
        // never rebound it.
        if (noteField)
        {
            //请求
            PacketBuilder packet = new PacketBuilder();
            GMNetManager.Instance().SendData(packet.CGGuildChangeNote(GuildId, noteField.Text), packet.GetPacket());

            //修改ui
            noteField.controlIsEnabled = false;
        }
    }

    /// <summary>
    /// Builds a new modify dialog on each click, with the name and leader fields filled and locked.
    /// At max level it shows the current level and disables upgrading; otherwise it shows the next
    /// level and the current template's costs, so a level 3 guild below max shows "4" with the
    /// level 3 template's costs.
    /// </summary>
    private void OnClickModifyBtn(IUIObject sender)
    {
        upgradeObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_31UpgradeGuild)) as GameObject;

        upgradeSpriteLink = upgradeObj.GetComponent<SpriteLink>();

        //changeName
        changeGuildNameField = upgradeSpriteLink.GetTextField("guildName");
        changeGuildNameField.controlIsEnabled = false;

        SpriteText nameShow = upgradeSpriteLink.GetSpriteText("guildName");
        LanguageManager.Instance().SetSpriteText(nameShow, "");

        changeGuildNameField.Text = Utility.BytesToString(m_Info.szName);

        //changeHeader
        changeGuildHeader = upgradeSpriteLink.GetTextField("guildHeader");
        changeGuildHeader.controlIsEnabled = false;

        newGuildHeaderRoleId = upgradeSpriteLink.GetSpriteText("roleId");
        LanguageManager.Instance().SetSpriteText(newGuildHeaderRoleId, "");

        SpriteText levelShow = upgradeSpriteLink.GetSpriteText("guildLevel");

        maxLevel = upgradeSpriteLink.GetSpriteText("maxLevel");
        LanguageManager.Instance().SetSpriteTextWithStringId(maxLevel, "static.maxGuildLevel", null);

        UIButton upgradeBtn = upgradeSpriteLink.GetButton("upgradeBtn");

        // The max level comes from ConfigInstance.
        if (m_Info.byLevel >= ConfigInstance.Instance().GetMaxGuildLevel())
        {
            levelShow.Text = "" + m_Info.byLevel;
            upgradeBtn.controlIsEnabled = false;
            maxLevel.gameObject.SetActiveRecursively(true);

        }
        else
        {
            maxLevel.gameObject.SetActiveRecursively(false);
            upgradeBtn.controlIsEnabled = true;
            upgradeBtn.scriptWithMethodToInvoke = this;
            upgradeBtn.methodToInvoke = "OnClickUpgradeBtn";
            levelShow.Text = "" + (m_Info.byLevel + 1);

            // From here the panel's resource fields point at this dialog's cost labels until the
            // next reply repoints them.
            woodText = upgradeSpriteLink.GetSpriteText("wood");
            woodText.Text = "" + guildConfig.dwLevelUpWood;

            stoneText = upgradeSpriteLink.GetSpriteText("stone");
            stoneText.Text = "" + guildConfig.dwLevelUpStone;

            foodText = upgradeSpriteLink.GetSpriteText("food");
            foodText.Text = "" + guildConfig.dwLevelUpFood;
        }

        //close
        UIButton close = upgradeSpriteLink.GetButton("closeBtn");
        // The dialog manager shows the modify dialog, with its close button passed along.
        ModuleDialogManager.Instance().ShowCustomModuleDialog(upgradeObj, close, null);

        //change name
        UIButton changeBtn = upgradeSpriteLink.GetButton("changeBtn");
        changeBtn.scriptWithMethodToInvoke = this;
        // These buttons call their handlers by method name string, and the handlers below rewrite
        // those strings to move between edit and confirm states.
        changeBtn.methodToInvoke = "OnClickChangeNameBtn";

        //change header
        UIButton changeHeaderBtn = upgradeSpriteLink.GetButton("changeHeaderBtn");
        changeHeaderBtn.scriptWithMethodToInvoke = this;
        changeHeaderBtn.methodToInvoke = "OnClickChangeHeaderBtn";
    }

    /// <summary>
    /// First click of a rename: unlocks and focuses the name field and makes the same button call
    /// OnClickConfirmNameBtn next.
    /// </summary>
    private void OnClickChangeNameBtn()
    {
        if (upgradeObj)
        {
            if (upgradeSpriteLink == null)
                upgradeSpriteLink = upgradeObj.GetComponent<SpriteLink>();

            changeGuildNameField.controlIsEnabled = true;

            UIManager.instance.FocusObject = changeGuildNameField;

            var spriteBtn = upgradeSpriteLink.GetSpriteText("changeBtnText");
            LanguageManager.Instance().SetSpriteTextWithStringId(spriteBtn, "static.confirm", null);

            var changeNameBtn = upgradeSpriteLink.GetButton("changeBtn");
            changeNameBtn.scriptWithMethodToInvoke = this;
            changeNameBtn.methodToInvoke = "OnClickConfirmNameBtn";
        }
    }

    /// <summary>
    /// Second click of a rename, checked in order: an empty name shows a tip, an unchanged name
    /// returns to the edit state without a request, and too little money shows a recharge prompt.
    /// Otherwise a cost confirmation opens, so with a price of 100 and 80 money the recharge prompt
    /// appears.
    /// </summary>
    private void OnClickConfirmNameBtn()
    {
        if (upgradeObj)
        {
            if (upgradeSpriteLink == null)
                upgradeSpriteLink = upgradeObj.GetComponent<SpriteLink>();

            SecondModuleDialogManager.OnClickOKDelegate okDel = new SecondModuleDialogManager.OnClickOKDelegate(OnConfirmChangeName);
            SecondModuleDialogManager.OnClickCancelDelegate cancelDel = new SecondModuleDialogManager.OnClickCancelDelegate(OnCancelChangeName);

            SpriteText spriteBtn = upgradeSpriteLink.GetSpriteText("changeBtnText");
            UIButton changeNameBtn = upgradeSpriteLink.GetButton("changeBtn");

            if (string.IsNullOrEmpty(changeGuildNameField.Text))
            {
                //弹出框--请填写公会名
                SecondModuleDialogManager.Instance().ShowModuleDialog(string.Empty,
                    "static.changeNameEmptyTip", ENModuleDialogType.ModuleDlg_OK, null, null, null);
                return;
            }

            if (changeGuildNameField.Text == Utility.BytesToString(m_Info.szName))
            {
                //不发送请求，变回可更名状态
                changeGuildNameField.controlIsEnabled = false;

                LanguageManager.Instance().SetSpriteTextWithStringId(spriteBtn, "static.change", null);

                changeNameBtn.scriptWithMethodToInvoke = this;
                changeNameBtn.methodToInvoke = "OnClickChangeNameBtn";

                return;
            }

            // Money is cast to int before it is compared with the price.
            if (ConfigInstance.Instance().GetConsts.GuildModNamePrice > (int)Hero.Instance().Money)
            {
                SecondModuleDialogManager.Instance().ShowModuleDialog(
                    "static.rechargeProTitle",
                    "static.rechargeProInfo",
                    ENModuleDialogType.ModuleDlg_OK, null, null, null);
                return ;
            }

            object[] arg = new object[]{
                ConfigInstance.Instance().GetConsts.GuildModNamePrice
            };

            //弹出框--显不显示钻石
            SecondModuleDialogManager.Instance().ShowModuleDialog("static.changeGuildName",
                "static.changeGuildNameNeedGem", ENModuleDialogType.ModuleDlg_Both,
                okDel, cancelDel, arg);

            // While the confirmation is open, pressing the dialog's change button again also sends
            // the rename.
            LanguageManager.Instance().SetSpriteTextWithStringId(spriteBtn, "static.confirm", null);

            changeNameBtn.scriptWithMethodToInvoke = this;
            changeNameBtn.methodToInvoke = "OnConfirmChangeName";
        }
    }

    /// <summary>
    /// Sends the rename with the typed name and returns the button to its edit state; the panel's
    /// name label changes only when RefreshName is called.
    /// </summary>
    private void OnConfirmChangeName()
    {
        if (null == changeGuildNameField)
            return;

        PacketBuilder packet = new PacketBuilder();
        GMNetManager.Instance().SendData(packet.CGGuildRenameReq(GuildId, changeGuildNameField.Text), packet.GetPacket());

        changeGuildNameField.controlIsEnabled = false;

        if (null == upgradeSpriteLink)
            return;

        SpriteText spriteBtn = upgradeSpriteLink.GetSpriteText("changeBtnText");
        LanguageManager.Instance().SetSpriteTextWithStringId(spriteBtn, "static.change", null);

        UIButton changeNameBtn = upgradeSpriteLink.GetButton("changeBtn");
        changeNameBtn.scriptWithMethodToInvoke = this;
        changeNameBtn.methodToInvoke = "OnClickChangeNameBtn";
    }

    private void OnCancelChangeName()
    {
        if (null == changeGuildNameField)
            return;

        // Cancelling puts the guild's current name back into the field.
        changeGuildNameField.Text = Utility.BytesToString(m_Info.szName);

        changeGuildNameField.controlIsEnabled = false;

        if (null == upgradeSpriteLink)
            return;

        SpriteText spriteBtn = upgradeSpriteLink.GetSpriteText("changeBtnText");
        LanguageManager.Instance().SetSpriteTextWithStringId(spriteBtn, "static.change", null);

        UIButton changeNameBtn = upgradeSpriteLink.GetButton("changeBtn");
        changeNameBtn.scriptWithMethodToInvoke = this;
        changeNameBtn.methodToInvoke = "OnClickChangeNameBtn";
    }

    /// <summary>
    /// First click of a leadership transfer: unlocks and focuses the leader field and makes the
    /// same button call OnClickConfirmHeaderBtn next.
    /// </summary>
    private void OnClickChangeHeaderBtn()
    {
        if (upgradeObj)
        {
            if (upgradeSpriteLink == null)
                upgradeSpriteLink = upgradeObj.GetComponent<SpriteLink>();

            changeGuildHeader.controlIsEnabled = true;

            UIManager.instance.FocusObject = changeGuildHeader;

            var spriteBtn = upgradeSpriteLink.GetSpriteText("changeHeaderBtnText");
            LanguageManager.Instance().SetSpriteTextWithStringId(spriteBtn, "static.confirm", null);

            var changeNameBtn = upgradeSpriteLink.GetButton("changeHeaderBtn");
            changeNameBtn.scriptWithMethodToInvoke = this;
            changeNameBtn.methodToInvoke = "OnClickConfirmHeaderBtn";
        }
    }

    private void OnClickConfirmHeaderBtn()
    {
        if (upgradeObj)
        {
            if (upgradeSpriteLink == null)
                upgradeSpriteLink = upgradeObj.GetComponent<SpriteLink>();

            SecondModuleDialogManager.OnClickOKDelegate okDel = new SecondModuleDialogManager.OnClickOKDelegate(OnConfirmChangeHeader);
            SecondModuleDialogManager.OnClickCancelDelegate cancelDel = new SecondModuleDialogManager.OnClickCancelDelegate(OnCancelChangeHeader);

            SpriteText spriteBtn = upgradeSpriteLink.GetSpriteText("changeHeaderBtnText");
            UIButton changeNameBtn = upgradeSpriteLink.GetButton("changeHeaderBtn");

            if (string.IsNullOrEmpty(changeGuildHeader.Text))
            {
                //弹出框--请填领袖ID
                SecondModuleDialogManager.Instance().ShowModuleDialog(string.Empty,
                    "static.changeHeaderEmptyTip", ENModuleDialogType.ModuleDlg_OK, null, null, null);
                return;
            }

            // uint.Parse throws on letters, a sign, a decimal point or values above 4294967295, so
            // "abc" or "-5" gets the must-be-UID tip, while "12345" goes on to the confirmation
            // showing 12345.
            try
            {
                uint.Parse(changeGuildHeader.Text);
            }
            catch (System.Exception)
            {
                //弹出框--请输入UID
                SecondModuleDialogManager.Instance().ShowModuleDialog(string.Empty,
                    "static.changeHeaderMustBeUID", ENModuleDialogType.ModuleDlg_OK, null, null, null);
                return;
            }

            object[] arg = new object[]{
                uint.Parse(changeGuildHeader.Text)
            };

            //弹出框--确定吗
            SecondModuleDialogManager.Instance().ShowModuleDialog("static.changeGuildHeader",
                "static.changeGuildHeaderInfo", ENModuleDialogType.ModuleDlg_Both,
                okDel, cancelDel, arg);

            // While the confirmation is open, pressing the leader button again also sends the
            // transfer.
            LanguageManager.Instance().SetSpriteTextWithStringId(spriteBtn, "static.confirm", null);

            changeNameBtn.scriptWithMethodToInvoke = this;
            changeNameBtn.methodToInvoke = "OnConfirmChangeHeader";
        }
    }

    private void OnConfirmChangeHeader()
    {
        if (null == changeGuildHeader)
            return;

        PacketBuilder packet = new PacketBuilder();
        // The transfer request carries the field's raw text, not the parsed number.
        GMNetManager.Instance().SendData(packet.CGGuildTransferReq(changeGuildHeader.Text), packet.GetPacket());

        changeGuildHeader.controlIsEnabled = false;

        if (null == upgradeSpriteLink)
            return;

        SpriteText spriteBtn = upgradeSpriteLink.GetSpriteText("changeHeaderBtnText");
        LanguageManager.Instance().SetSpriteTextWithStringId(spriteBtn, "static.changeHeader", null);

        UIButton changeHeaderBtn = upgradeSpriteLink.GetButton("changeHeaderBtn");
        changeHeaderBtn.scriptWithMethodToInvoke = this;
        changeHeaderBtn.methodToInvoke = "OnClickChangeHeaderBtn";
    }

    /// <summary>
    /// Unlike rename cancel, this keeps the typed id in the field and only locks it.
    /// </summary>
    private void OnCancelChangeHeader()
    {
        if (null == changeGuildHeader)
            return;

        changeGuildHeader.controlIsEnabled = false;

        if (null == upgradeSpriteLink)
            return;

        SpriteText spriteBtn = upgradeSpriteLink.GetSpriteText("changeHeaderBtnText");
        LanguageManager.Instance().SetSpriteTextWithStringId(spriteBtn, "static.changeHeader", null);

        UIButton changeHeaderBtn = upgradeSpriteLink.GetButton("changeHeaderBtn");
        changeHeaderBtn.scriptWithMethodToInvoke = this;
        changeHeaderBtn.methodToInvoke = "OnClickChangeHeaderBtn";
    }

    /// <summary>
    /// Checks wood, then stone, then food against the current template and reports only the first
    /// shortfall, so with both wood and stone short only the wood message appears. The request is
    /// sent only when all three suffice.
    /// </summary>
    private void OnClickUpgradeBtn()
    {
        //check
        if (m_Info.dwWood < guildConfig.dwLevelUpWood)
        {
            //弹出框--木材不足
            SecondModuleDialogManager.Instance().ShowModuleDialog("static.guildConditionInsufficient",
                "static.lackOfWoods", ENModuleDialogType.ModuleDlg_OK, null, null, null);
            return;
        }
        if (m_Info.dwStone < guildConfig.dwLevelUpStone)
        {
            //弹出框--石材不足
            SecondModuleDialogManager.Instance().ShowModuleDialog("static.guildConditionInsufficient",
                "static.lackOfStone", ENModuleDialogType.ModuleDlg_OK, null, null, null);
            return;
        }
        if (m_Info.dwFood < guildConfig.dwLevelUpFood)
        {
            //弹出框--口粮不足
            SecondModuleDialogManager.Instance().ShowModuleDialog("static.guildConditionInsufficient",
                "static.lackOfFood", ENModuleDialogType.ModuleDlg_OK, null, null, null);
            return;
        }


        PacketBuilder packet = new PacketBuilder();
        GMNetManager.Instance().SendData(packet.CGGuildLevelUpReq(GuildId), packet.GetPacket());
    }

    private void OnClickMemberBtn(IUIObject sender)
    {
        UIButton btn = sender as UIButton;

        // The prefab is loaded but not instantiated here; MoveManager receives the asset together
        // with the clicked button.
        GameObject guildMembers = Resources.Load(Consts.UIPrefabPath + Consts.UI_32GuildMembers) as GameObject;
        MoveManager.Instance().PushShowObj(btn, guildMembers);
    }

    private void OnClickGuildTaskBtn(IUIObject sender)
    {
        UIButton btn = sender as UIButton;

        GameObject guildTask = Resources.Load(Consts.UIPrefabPath + Consts.UI_34GuildQuest) as GameObject;
        MoveManager.Instance().PushShowObj(btn, guildTask);
    }

    private void OnClickWarBtn(IUIObject sender)
    {
        UIButton btn = sender as UIButton;

        GameObject guildWar = Resources.Load(Consts.UIPrefabPath + Consts.UI_35GuildWar) as GameObject;
        MoveManager.Instance().PushShowObj(btn, guildWar);
    }

    private void OnClickRankBtn(IUIObject sender)
    {
        UIButton btn = sender as UIButton;

        GameObject guildRank = Resources.Load(Consts.UIPrefabPath + Consts.UI_25GuildRankList) as GameObject;
        GameObject node = MoveManager.Instance().PushShowObj(btn, guildRank);
    }

    /// <summary>
    /// Only the label changes; m_Info keeps the old name until the next reply, so until then the
    /// rename check compares against the old name.
    /// </summary>
    public void RefreshName(GC_GUILD_RENAME_ACK Data)
    {
        //set guildname
        if (guildName)
        {
            guildName.Text = Utility.BytesToString(Data.szName);
        }
    }

    /// <summary>
    /// Applies a level-up locally: sets the level, then takes the costs of guildConfig, which still
    /// holds the template for the level before the upgrade, so 1000 wood with a cost of 600 leaves
    /// 400.
    /// </summary>
    public void RefreshLevel(GC_GUILD_LEVEL_UP_ACK Data)
    {
        //level
        if (guildLevel)
        {
            m_Info.byLevel = Data.byLevel;
            guildLevel.Text = "" + Data.byLevel;
        }

        //resource
        if (woodText)
        {
            m_Info.dwWood -= guildConfig.dwLevelUpWood;
            woodText.Text = "" + m_Info.dwWood;
        }

        if (stoneText)
        {
            m_Info.dwStone -= guildConfig.dwLevelUpStone;
            stoneText.Text = "" + m_Info.dwStone;
        }

        if (foodText)
        {
            m_Info.dwFood -= guildConfig.dwLevelUpFood;
            foodText.Text = "" + m_Info.dwFood;
        }

        // Shows the max-level marker once the new level reaches the configured maximum.
        if (Data.byLevel >= ConfigInstance.Instance().GetMaxGuildLevel())
        {
            maxLevel.gameObject.SetActiveRecursively(true);
        }
        else
        {
            maxLevel.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Only redisplays the stored count; whoever calls this must first update m_Info.wMemberCount.
    /// </summary>
    public void RefreshMemberCount()
    {
        if (memberCount)
        {
            memberCount.Text = "" + m_Info.wMemberCount;
        }
    }

    /// <summary>
    /// Closes every view that MoveManager tracks.
    /// </summary>
    public void DestroyThis()
    {
        MoveManager.Instance().CloseAll();
    }

    /// <summary>
    /// Polls the display info while enabled; the reply goes through OnRecvGuildInfo like the first
    /// one.
    /// </summary>
    private void Update()
    {
        m_fRefreshElapse += Time.deltaTime;
        if (m_fRefreshElapse >= REFRESH_CHECK_TIME)
        {
            PacketBuilder packet = new PacketBuilder();
            GMNetManager.Instance().SendData(packet.CGGuildDisplayInfoReq(Hero.Instance().GuildId, Hero.Instance().RoleId), packet.GetPacket());
            // Subtracting keeps the leftover, so 5.3 seconds sends one request and leaves 0.3. A
            // 12 second frame sends one request and leaves 7, and the next frame sends another.
            m_fRefreshElapse -= REFRESH_CHECK_TIME;
        }
    }
}
