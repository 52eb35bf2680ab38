/*
 * Drives the island screen's panel. Start wires each activity button to open its sub-panel through
 * MoveManager, blanks the occupying-guild display and asks the server for the winning guild. The
 * reply reaches OnRecvCreteOwnerState through the static Instance(). That handler starts a chain
 * of callbacks: the guild's base info, then its creator's player info, then the creator's portrait
 * material. Each step fills more of the same widgets. Every handler in the chain checks spriteLink
 * first, so a reply that arrives before Start has run changes nothing.
 */
using System;
using UnityEngine;


public class CreteIsland : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently woken panel wins. Instance() returns null until some
    /// Awake has run.
    /// </summary>
    private static CreteIsland instance = null;
    /// <summary>
    /// Assigned in Start. The reply handlers return early while it is still null.
    /// </summary>
    private SpriteLink spriteLink = null;
    /// <summary>
    /// The help window this panel opened. OnClickHelp uses it to keep only one help window open at
    /// a time.
    /// </summary>
    private GameObject helpObj = null;

    private void Awake()
    {
        instance = this;
    }

    public static CreteIsland Instance()
    {
        return instance;
    }

    private void Start()
    {
        spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;

        // Registering the close button with MoveManager lets that manager handle closing this
        // panel.
        UIButton closeBtn = spriteLink.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(closeBtn);

        Transform info = spriteLink.GetTransform("guildInfo");

        // Zero scale hides the owner block until OnRecvCreteOwnerState finds a valid owning guild.
        info.localScale = Vector3.zero;

        SpriteText guildName = spriteLink.GetSpriteText("guildName");

        guildName.Text = string.Empty;

        // The three countdown labels are reset to IntToTime(0) and then deactivated together with
        // their children.
        SpriteText countDown = spriteLink.GetSpriteText("time1");
        countDown.Text = Utility.IntToTime(0);
        countDown.gameObject.SetActiveRecursively(false);
        countDown = spriteLink.GetSpriteText("time2");
        countDown.Text = Utility.IntToTime(0);
        countDown.gameObject.SetActiveRecursively(false);
        countDown = spriteLink.GetSpriteText("time3");
        countDown.Text = Utility.IntToTime(0);
        countDown.gameObject.SetActiveRecursively(false);

        SpriteText occupyGuild = spriteLink.GetSpriteText("occupyGuild");

        occupyGuild.Text = string.Empty;

        SpriteText occupyInfo = spriteLink.GetSpriteText("occupyInfo");

        occupyInfo.Text = string.Empty;

        EZValueChangedDelegate onClick = null;

        UIButton btn = spriteLink.GetButton("creditBtn");
        onClick = new EZValueChangedDelegate(OnClickCreditBtn);
        btn.SetValueChangedDelegate(onClick);

        btn = spriteLink.GetButton("gamblingBtn");
        onClick = new EZValueChangedDelegate(OnClickGamblingBtn);
        btn.SetValueChangedDelegate(onClick);
        // When the config flag is 0, the gambling button is hidden by zero scale. Its click
        // handler stays attached.
        if (ConfigInstance.Instance().GetConsts.IsGamblingOpen == 0)
        {
            btn.transform.localScale = Vector3.zero;
        }

        btn = spriteLink.GetButton("epicWarBtn");
        onClick = new EZValueChangedDelegate(OnClickEpicWar);
        btn.SetValueChangedDelegate(onClick);

        btn = spriteLink.GetButton("resourceWarBtn");
        onClick = new EZValueChangedDelegate(OnClickResourceWar);
        btn.SetValueChangedDelegate(onClick);

        btn = spriteLink.GetButton("worldBossBtn");
        onClick = new EZValueChangedDelegate(OnClickWorldBoss);
        btn.SetValueChangedDelegate(onClick);     
        
        btn = spriteLink.GetButton("mineralWarBtn");
        onClick = new EZValueChangedDelegate(OnClickMineralWar);
        btn.SetValueChangedDelegate(onClick);

        PacketBuilder pkBuilder = new PacketBuilder();
        // Sent only after every button is wired. The winner-guild reply is handled by
        // OnRecvCreteOwnerState.
        GMNetManager.Instance().SendData(pkBuilder.CGGuildFightBattleGetWinnerGuildReq(), pkBuilder.GetPacket());

        // All four activity info sections start deactivated.
        Transform epicInfo = spriteLink.GetTransform("epic");
        epicInfo.gameObject.SetActiveRecursively(false);

        Transform resourceInfo = spriteLink.GetTransform("resource");
        resourceInfo.gameObject.SetActiveRecursively(false);

        Transform mineralInfo = spriteLink.GetTransform("mineral");
        mineralInfo.gameObject.SetActiveRecursively(false);

        Transform worldInfo = spriteLink.GetTransform("worldWar");
        worldInfo.gameObject.SetActiveRecursively(false);

        UIButton helpBtn = spriteLink.GetButton("helpBtn");
        // The button invokes the handler by its method name string, so renaming OnClickHelp breaks
        // this link.
        helpBtn.scriptWithMethodToInvoke = this;
        helpBtn.methodToInvoke = "OnClickHelp";
    }

    /// <summary>
    /// Returns at once while a help window is still alive. Unity's bool conversion is false for a
    /// destroyed object, so after the window is closed a new one is instantiated from the text-help
    /// prefab.
    /// </summary>
    public void OnClickHelp()
    {
        //判断是否打开界面
        if (helpObj)
        {
            return;
        }

        if (helpObj == null)
        {
            helpObj = (GameObject)Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_53TextHelp));
        }

        SpriteLink spLink = helpObj.GetComponent(typeof(SpriteLink)) as SpriteLink;

        SpriteText intro = spLink.GetSpriteText("intro");
        // Fills the shared text-help prefab's intro label with this screen's help string.
        LanguageManager.Instance().SetSpriteTextWithStringId(intro, "static.creteIsland.helpInfo", null);
    }

    /// <summary>
    /// The credit and gambling buttons open their panels without any guild check.
    /// </summary>
    private void OnClickCreditBtn(IUIObject sender)
    {
        UIButton uiButton = (UIButton)sender;

        MoveManager.Instance().PushShowObj(uiButton, (GameObject)Resources.Load(Consts.UIPrefabPath + Consts.UI_78War_BattleReport));
    }
    private void OnClickGamblingBtn(IUIObject sender)
    {
        UIButton uiButton = (UIButton)sender;

        MoveManager.Instance().PushShowObj(uiButton, (GameObject)Resources.Load(Consts.UIPrefabPath + Consts.UI_100SlotMachines));
    }

    private void OnClickEpicWar(IUIObject sender)
    //点击进入战场
    {
        // A guild id equal to INVALID_GUILDID or 0 means the hero has no guild. An OK-only dialog
        // is shown and the war panel is not opened.
        if (Hero.Instance().GuildId == Consts.INVALID_GUILDID ||
            Hero.Instance().GuildId == 0)
        {
            ModuleDialogManager.Instance().ShowModuleDialog("static.crete.notInGuild.title",
                "static.crete.notInGuild.epicWar", ENModuleDialogType.ModuleDlg_OK,
                null, null, null);
            return;
        }

        UIButton uiButton = (UIButton)sender;

        // PushShowObj receives the pressed button along with the loaded prefab.
        MoveManager.Instance().PushShowObj(uiButton, (GameObject)Resources.Load(Consts.UIPrefabPath + Consts.UI_35GuildWar));
    }
    private void OnClickResourceWar(IUIObject sender)
    //资源战：生物资源BOSS战
    {
        // Uses the same guild check as the epic war, with its own message key.
        if (Hero.Instance().GuildId == Consts.INVALID_GUILDID ||
            Hero.Instance().GuildId == 0)
        {
            ModuleDialogManager.Instance().ShowModuleDialog("static.crete.notInGuild.title",
                "static.crete.notInGuild.bossWar", ENModuleDialogType.ModuleDlg_OK,
                null, null, null);
            return;
        }

        UIButton uiButton = (UIButton)sender;

        MoveManager.Instance().PushShowObj(uiButton, (GameObject)Resources.Load(Consts.UIPrefabPath + Consts.UI_34GuildQuest));
    }

    /// <summary>
    /// The world boss, like credit and gambling, is open to players without a guild.
    /// </summary>
    private void OnClickWorldBoss(IUIObject sender)
    {
        UIButton uiButton = (UIButton)sender;

        MoveManager.Instance().PushShowObj(uiButton, (GameObject)Resources.Load(Consts.UIPrefabPath + Consts.UI_99Boss));
    }

    private void OnClickMineralWar(IUIObject sender)
    //矿产占领战
    {
        // Uses the same guild check again, with the resourceWar message key even though this
        // handler opens the mineral war panel.
        if (Hero.Instance().GuildId == Consts.INVALID_GUILDID ||
            Hero.Instance().GuildId == 0)
        {
            ModuleDialogManager.Instance().ShowModuleDialog("static.crete.notInGuild.title",
                "static.crete.notInGuild.resourceWar", ENModuleDialogType.ModuleDlg_OK,
                null, null, null);
            return;
        }

        UIButton uiButton = (UIButton)sender;

        MoveManager.Instance().PushShowObj(uiButton, (GameObject)Resources.Load(Consts.UIPrefabPath + Consts.UI_104GuildWar));

    }


    /// <summary>
    /// Bound to the owner icon in OnGuildBaseInfoRecv. That method stores the guild id in the
    /// button's Data, which is unboxed here as uint.
    /// </summary>
    private void OnClickView(IUIObject sender)
    {
        UIButton btn = (UIButton)sender;

        uint guildId = (uint)((AutoSpriteControlBase)sender).Data;

        Utility.DebugStr("On thumbnail click, guildId: " + guildId);

        // Clicking the hero's own guild does nothing.
        if (guildId == Hero.Instance().GuildId)
        {
            return;
        }

        // Opens the view-guild panel. If PushShowObj returns null, an error is logged and no query
        // is sent.
        GameObject obj = MoveManager.Instance().PushShowObj(btn, (GameObject)Resources.Load(Consts.UIPrefabPath + Consts.UI_28ViewGuild));
        PacketBuilder pkBuilder;

        if (obj != null)
        {
            OtherGuildPanel otherPanel = obj.GetComponent(typeof(OtherGuildPanel)) as OtherGuildPanel;

            // The panel is first filled from the cached guild info and registered under the guild
            // id. The query sent below then fetches fresh details for that id.
            otherPanel.SetInfo(GuildBaseInfoMgr.Instance().GetGuildInfo(guildId));

            OtherGuildPanelMgr.Instance().AddOtherPanel(guildId, obj);
        }
        else
        {
            Debug.LogError("What happened?");

            return;
        }

        pkBuilder = new PacketBuilder();
        GMNetManager.Instance().SendData(pkBuilder.CGQueryGuildInfoReq(guildId), pkBuilder.GetPacket());
    }

    /// <summary>
    /// Handles the winner-guild reply that Start requested. It shows how many calendar days the
    /// guild has held the island and then asks for the guild's base info.
    /// </summary>
    public void OnRecvCreteOwnerState(GC_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_ACK Data)
    {
        UInt32 guildId = Data.dwGuildId;
        UInt32 winTime = Data.dwBeginTimeStamp;
        UInt32 nowTime = Data.dwNowTimeStamp;

        if (null == spriteLink)
        {
            return;
        }

        Transform info = spriteLink.GetTransform("guildInfo");

        // Hidden again first, so a reply with no valid owner leaves the block hidden.
        info.localScale = Vector3.zero;

        SpriteText desc = spriteLink.GetSpriteText("occupyInfo");

        // 0 and INVALID_GUILDID both mean no owner.
        if (guildId != Consts.INVALID_GUILDID && guildId!= 0 )
        {
            //要把时间戳改为C#可用的
            long Ticks = winTime * 10000000L;
            long nowTicks = nowTime * 10000000L;
            // Both timestamps are seconds since 1970. Multiplying by 10,000,000 turns them into
            // ticks, which are added to the 1970 epoch converted to local time.
            DateTime dt1970 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            TimeSpan toNow = new TimeSpan(Ticks);
            DateTime startTime = dt1970.Add(toNow);
            TimeSpan toNow1 = new TimeSpan(nowTicks);
            DateTime nowDateTime = dt1970.Add(toNow1);
            // Only the date parts are compared, so the count is in whole calendar days. For
            // example, a start at 23:00 on one day and a current time of 01:00 the next day give
            // 1. The +1 below then shows day 2.
            long time = (nowDateTime.Date.Ticks - startTime.Date.Ticks) / 10000000 / 3600 / 24;
            // The +1 makes the first day of ownership display as 1 instead of 0.
            object[] parm = new object[]{time+1};
        
            LanguageManager.Instance().SetSpriteTextWithStringId(desc, "static.crete.occuppied", parm);

            info.localScale = Vector3.one;

            GuildBaseInfoRecvDelegate onRecvInfo = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);
            // The reply arrives in OnGuildBaseInfoRecv. INVALID_ROLEID is passed as the role
            // argument.
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(guildId, Consts.INVALID_ROLEID, onRecvInfo, null);
        }

    }

    /// <summary>
    /// Second step of the chain. It shows the owner guild's name and binds the icon to that guild,
    /// then requests the guild creator's player info.
    /// </summary>
    private void OnGuildBaseInfoRecv(SGuildDisplayInfo info, System.Object obj)
    {
        if (null == spriteLink)
        {
            return;
        }

        SpriteText guildName = spriteLink.GetSpriteText("guildName");

        LanguageManager.Instance().SetSpriteText(guildName, Utility.BytesToString(info.szName));
        object[] guildNameObj = { Utility.BytesToString(info.szName) };
        // This formatted owner string replaces the plain name set just above. guildName ends up
        // showing the formatted text.
        LanguageManager.Instance().SetSpriteTextWithStringId(guildName, "static.crete.creteIslandOwner", guildNameObj);

        SpriteText occupyGuild = spriteLink.GetSpriteText("occupyGuild");

        LanguageManager.Instance().SetSpriteText(occupyGuild, Utility.BytesToString(info.szName));

        UIButton thumbBtn = spriteLink.GetButton("iconBtn");

        EZValueChangedDelegate onClick = new EZValueChangedDelegate(OnClickView);

        thumbBtn.SetValueChangedDelegate(onClick);
        // OnClickView reads this id back from the button's Data.
        thumbBtn.Data = info.dwGuildId;

        PlayerBaseInfoRecvDelegate onRecvPlayerInfo = new PlayerBaseInfoRecvDelegate(OnRecvPlayerBaseInfo);

        // The reply arrives in OnRecvPlayerBaseInfo, the third step.
        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(info.dwCreatorId, onRecvPlayerInfo, null);
    }

    /// <summary>
    /// Third step. It shows the creator's avatar: first a built-in frame chosen by gender and race,
    /// then the custom image once ImageManager loads it.
    /// </summary>
    private void OnRecvPlayerBaseInfo(SPlayerBaseInfo playerInfo, System.Object data)
    {
        if (null == spriteLink)
        {
            return;
        }

        PackedSprite picture = spriteLink.GetPackedSprite("icon");

        // The icon's active state is saved so it can be restored after the frame and material
        // request are set up.
        bool isActive = picture.gameObject.active;

        if (!isActive)
        {
            picture.gameObject.SetActiveRecursively(true); // workaround for wrong offset and width problem
        }

        picture.PlayAnim(0);
        picture.PauseAnim();
        // The built-in frame picked by gender and race stays visible until OnHeadIconLoaded swaps
        // in the loaded material.
        picture.SetCurFrame(Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));

        MaterialLoadedDelegate onLoaded = new MaterialLoadedDelegate(OnHeadIconLoaded);

        // The sprite itself is passed as the callback context, so OnHeadIconLoaded knows which
        // sprite to update.
        ImageManager.Instance().GetMaterial(Utility.BytesToString(playerInfo.stInfo.szImage), onLoaded, picture);

        if (!isActive)
        {
            picture.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Last step of the chain. The context object must be the PackedSprite passed in
    /// OnRecvPlayerBaseInfo; any other object is ignored.
    /// </summary>
    private void OnHeadIconLoaded(Material material, System.Object obj)
    {
        if (obj == null)
        {
            return;
        }

        PackedSprite pks = obj as PackedSprite;

        if (null != pks)
        {
            pks.SetMaterial(material);
            // A UV rect from 0 to 1 maps the whole loaded texture onto the sprite.
            pks.SetUVs(new Rect(0f, 0f, 1f, 1f));
        }
    }

    public void OnRecvEpicWarState()//已经有史诗战的信息了,可以监听了
    {



    }

    public void OnRecvResourceWarState()//已经有资源战的信息了,可以监听了
    {



    }

}
