/*
 * Represents one hired mercenary in the hero's list. CreateNewMercenary makes a bare holder
 * object; CreateMercenaryObj takes a pooled display row, sets its wanted and arena marks, then
 * asks for the player's base info with SetInfo as the callback. SetInfo fills name, portrait,
 * level, price, bonus-scaled attack and defence, hire date and guild, wires the view and fire
 * buttons, and requests the guild name, which arrives in OnGuildBaseInfoRecv. RoleId and HireTime
 * must be set before CreateMercenaryObj, since the marks, lookups and date all read them.
 */
using System;
using UnityEngine;

public class MyMercenary : MonoBehaviour
{
    public SPlayerBaseInfo info;

    SpriteLink spriteLink;

    //擂主标记
    PackedSprite arenaMark;
    //悬赏标记
    PackedSprite wantedMark;

    //显示对象
    private GameObject showObj;

    //雇佣兵id
    UInt32 roleId;
    public uint RoleId
    {
        get { return roleId; }
        set { roleId = value; }
    }

    UInt32 hireTime;
    public uint HireTime
    {
        get { return hireTime; }
        set { hireTime = value; }
    }

    public GameObject ShowObj
    {
        get { return showObj; }
    }

    public static MyMercenary CreateNewMercenary()
    {
        GameObject go = new GameObject("MyMercenary");
        MyMercenary merc = go.AddComponent<MyMercenary>();

        return merc;
    }

    public GameObject CreateMercenaryObj()
    {
        // The pooled row is fetched once and reused by later calls, but its marks are reset and
        // the info request is sent again each time.
        if (showObj == null)
        {
            showObj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_08MyMercenary);
        }

        SpriteLink link = showObj.GetComponent<SpriteLink>();

        arenaMark = link.GetPackedSprite("leizhu");
        arenaMark.transform.localScale = Vector3.zero;
        wantedMark = link.GetPackedSprite("wanted");
        wantedMark.transform.localScale = Vector3.zero;
        if (wantedMark != null)
        {
            if (Hero.Instance().IsWanted(RoleId))
                wantedMark.transform.localScale = Vector3.one;
            else
                wantedMark.transform.localScale = Vector3.zero;
        }
        if (arenaMark != null)
        {
            if (Hero.Instance().IsArena(RoleId))
                arenaMark.transform.localScale = Vector3.one;
            else
                arenaMark.transform.localScale = Vector3.zero;
        }

        // SetInfo writes into showObj, so the request is made only after the row exists.
        PlayerBaseInfoRecvDelegate del = SetInfo;
        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(RoleId, del);

        return showObj;
    }

    /// <summary>
    /// 设置显示信息
    /// </summary>
    /// <param name="playerInfo"></param>
    public void SetInfo(SPlayerBaseInfo playerInfo, System.Object data)
    {
        // Guards calls that arrive before CreateMercenaryObj has made the row. The spriteLink
        // cached below is also what OnGuildBaseInfoRecv needs.
        if (showObj == null)
            return;

        info = playerInfo;

        spriteLink = showObj.GetComponent<SpriteLink>();

        // Role ids below MAX_FAKE_ROLEID keep a string id in their name field, which is localized;
        // other names are shown as received.
        SpriteText name = spriteLink.GetSpriteText("name");
        // 特殊处理id处理助战，
        // id在范围内的名字按字符串id显示
        if (RoleId < Consts.MAX_FAKE_ROLEID)
            LanguageManager.Instance().SetSpriteTextWithStringId(name, Utility.BytesToString(info.stInfo.szName));
        else
            LanguageManager.Instance().SetSpriteText(name, Utility.BytesToString(info.stInfo.szName));

        PackedSprite pic = spriteLink.GetPackedSprite("headIcon");
        // hide is true when the sprite is already active. An inactive sprite is activated only
        // around the frame and material calls and then deactivated, so its visibility ends as it
        // started.
        bool hide = pic.gameObject.active;
        if (!hide)
            pic.gameObject.SetActiveRecursively(true);

        pic.PlayAnim(0);
        pic.PauseAnim();
        // The frame comes from gender and race. The player's image material, once loaded, is
        // applied to this same sprite through OnHeadIconLoaded, which receives the sprite as its
        // data.
        pic.SetCurFrame(Consts.GetRoleAvatar(info.stInfo.byGender, info.stInfo.byRace));

        //加载纹理
        MaterialLoadedDelegate matLoadedDelegate = OnHeadIconLoaded;
        ImageManager.Instance().GetMaterial(Utility.BytesToString(info.stInfo.szImage), matLoadedDelegate, pic);

        if (!hide)
            pic.gameObject.SetActiveRecursively(false);

        pic = spriteLink.GetPackedSprite("bg");

        hide = pic.gameObject.active;
        if (!hide)
            pic.gameObject.SetActiveRecursively(true);

        pic.PlayAnim(0);
        pic.PauseAnim();
        // The background uses the same gender-and-race frame as the head icon.
        pic.SetCurFrame(Consts.GetRoleAvatar(info.stInfo.byGender, info.stInfo.byRace));

        if (!hide)
            pic.gameObject.SetActiveRecursively(false);

        name = spriteLink.GetSpriteText("level");
        name.Text = "" + info.stInfo.wLevel;
        name = spriteLink.GetSpriteText("price");
        name.Text = "" + info.qwPrice;
        name = spriteLink.GetSpriteText("attack");
        // Attack and defence are scaled by MersBonus and truncated; for example, AP 250 with a
        // bonus of 0.5 shows 125.
        name.Text = "" + (uint)((float)info.dwAP * ConfigInstance.Instance().GetConsts.MersBonus);
        name = spriteLink.GetSpriteText("defence");
        name.Text = "" + (uint)((float)info.dwDP * ConfigInstance.Instance().GetConsts.MersBonus);
        name = spriteLink.GetSpriteText("time");
        // HireTime is read as a UTC time and formatted to day precision.
        name.Text = "" + Utility.UTCToTimeString((Int32)HireTime, Consts.DATE_DAY);

        UIButton button = spriteLink.GetButton("playerBtn");

        EZValueChangedDelegate viewDel = OnClickView;
        button.SetValueChangedDelegate(viewDel);

        //军团
        SpriteText guild = spriteLink.GetSpriteText("guildName");
        // A guild id of 0 or INVALID_GUILDID counts as no guild. drop1Btn is used when the guild
        // matches the hero's, and dropBtn for any other guild or for no guild; the unused one is
        // scaled to zero.
        UIButton dropBtn;
        //如果雇佣兵有军团的话
        if (playerInfo.stInfo.dwGuildId != 0 && playerInfo.stInfo.dwGuildId != Consts.INVALID_GUILDID)
        {
            if (playerInfo.stInfo.dwGuildId == Hero.Instance().m_Info.dwGuildId)
            {//自己的军团不可以解雇
                dropBtn = spriteLink.GetButton("drop1Btn");
                button = spriteLink.GetButton("dropBtn");
                button.gameObject.transform.localScale = Vector3.zero;
            }
            else
            {
                dropBtn = spriteLink.GetButton("dropBtn");
                button = spriteLink.GetButton("drop1Btn");
                button.gameObject.transform.localScale = Vector3.zero;
            }

            GuildBaseInfoRecvDelegate guildBaseDel = OnGuildBaseInfoRecv;
            // The guild name is filled in later by OnGuildBaseInfoRecv. Without a guild, the text
            // is set to the no-guild string at once.
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(playerInfo.stInfo.dwGuildId, playerInfo.stInfo.dwRoleId, guildBaseDel);
        }
        else
        {
            dropBtn = spriteLink.GetButton("dropBtn");
            button = spriteLink.GetButton("drop1Btn");
            button.gameObject.transform.localScale = Vector3.zero;
            LanguageManager.Instance().SetSpriteTextWithStringId(guild, "static.noGuild");
        }

        // Whichever button was chosen is shown and gets OnClickDrop.
        dropBtn.gameObject.transform.localScale = Vector3.one;

        //设置解雇响应
        EZValueChangedDelegate dropDel = OnClickDrop;
        dropBtn.SetValueChangedDelegate(dropDel);
    }

    private void OnGuildBaseInfoRecv(SGuildDisplayInfo guildInfo, System.Object obj)
    {
        // spriteLink is set only by SetInfo, so a guild reply that arrives before it is ignored.
        if (spriteLink == null)
            return;

        SpriteText guild = spriteLink.GetSpriteText("guildName");
        LanguageManager.Instance().SetSpriteText(guild, Utility.BytesToString(guildInfo.szName));
    }

    /// <summary>
    /// 头像贴图加载完毕
    /// </summary>
    /// <param name="material"></param>
    /// <param name="obj"></param>
    private void OnHeadIconLoaded(Material material, System.Object obj)
    {
        if (obj == null)
            return;

        PackedSprite sprite = obj as PackedSprite;

        if (null != sprite)
        {
            sprite.SetMaterial(material);
            // The full 0..1 UV rect maps the whole loaded texture onto the sprite instead of a
            // packed frame.
            sprite.SetUVs(new Rect(0, 0, 1, 1));
        }
    }

    /// <summary>
    /// 查看这个雇佣兵
    /// </summary>
    void OnClickView(IUIObject sender)
    {
        UIButton but = sender as UIButton;
        Utility.DebugStr("On thumbnail click, roleId: " + RoleId);

        //是自己的话,目前查不到自己,但是以后可能可以了
        if (RoleId == Hero.Instance().m_Info.dwRoleId)
            return;

        // The compare panel is pushed from the clicked button and registered with OtherPlayerMgr
        // under RoleId before the info query is sent. If no panel was created, the query is not
        // sent.
        GameObject compInfoObj = MoveManager.Instance().PushShowObj(but, OtherPlayerMgr.Instance().roleComparePrefab);

        if (compInfoObj != null)
        {
            OtherPlayerMgr.Instance().AddOtherPanel(RoleId, compInfoObj);
        }
        else
        {
            Debug.LogError("What happened?");
            return;
        }

        PacketBuilder builder = new PacketBuilder();

        //发出通讯
        GMNetManager.Instance().SendData(builder.CGQueryPlayerInfoReq(RoleId, 1), builder.GetPacket());
    }

    /// <summary>
    /// 点击解雇佣兵
    /// </summary>
    void OnClickDrop(IUIObject obj)
    {
        ModuleDialogManager.OnClickOKDelegate callBack = OnClickFireOK;
        // Firing needs confirmation: the dialog shows both buttons, and only its OK calls
        // OnClickFireOK.
        ModuleDialogManager.Instance().ShowModuleDialog("static.fireProm",
            "static.fireTipInfo",
            ENModuleDialogType.ModuleDlg_Both,
            callBack, null, null);
    }

    /// <summary>
    /// 确定解雇佣兵
    /// </summary>
    public void OnClickFireOK()
    {
        Utility.DebugStr("On drop mercenary, roleId: " + RoleId);

        PacketBuilder builder = new PacketBuilder();

        // Sends the fire request only; this row is not removed here.
        GMNetManager.Instance().SendData(builder.CGMercenaryFireReq(RoleId), builder.GetPacket());
    }

    public void Refresh()
    {
        // Re-evaluates both marks from the hero's current wanted and arena state, skipping any
        // mark that was never fetched.
        if (wantedMark != null)
        {
            if (Hero.Instance().IsWanted(RoleId))
                wantedMark.transform.localScale = Vector3.one;
            else
                wantedMark.transform.localScale = Vector3.zero;
        }
        if (arenaMark != null)
        {
            if (Hero.Instance().IsArena(RoleId))
                arenaMark.transform.localScale = Vector3.one;
            else
                arenaMark.transform.localScale = Vector3.zero;
        }
    }
}
