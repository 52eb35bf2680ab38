/*
 * Builds one row in a list of mercenaries belonging to another player, whose ID is kept in
 * BelongToRoleId. CreateNewMercenary makes a bare GameObject carrying this component;
 * CreateMercenaryObj fetches the pooled row prefab, hides the hire-time parts, sets the wanted and
 * arena marks, and requests the player's base info with SetInfo as the callback. SetInfo stores
 * the info in the public field, fills in name, avatar, level, guild, price, attack and defence,
 * wires the view button, and enables hiring only when every level and ownership check passes.
 * Refresh sets the marks again, and the view and hire buttons send server requests for RoleId.
 */
using UnityEngine;

public class SomebodyMercenary : MonoBehaviour
{
    GameObject showObj;
    PackedSprite arenaMark;
    PackedSprite wantedMark;
    PackedSprite hireTime;
    SpriteText time;

    uint roleId;
    public uint RoleId
    {
        set
        {
            roleId = value;
        }
        get
        {
            return roleId;
        }
    }

    /// <summary>
    /// Owner of this mercenary; when it equals the hero's role ID, the hire button stays disabled.
    /// </summary>
    public uint BelongToRoleId
    {
        set;
        get;
    }

    public GameObject ShowObj
    {
        get { return showObj; }
    }

    /// <summary>
    /// Last base info received in SetInfo; it keeps its default value until that callback has run.
    /// </summary>
    public SPlayerBaseInfo info;

    /// <summary>
    /// Set in SetInfo; OnGuildBaseInfoRecv does nothing while it is null.
    /// </summary>
    SpriteLink spriteLink;

    static public SomebodyMercenary CreateNewMercenary()
    {
        GameObject newOne = new GameObject("SomebodyMercenary");
        SomebodyMercenary mercenary = newOne.
            AddComponent<SomebodyMercenary>();

        return mercenary;
    }

    public GameObject CreateMercenaryObj()
    {
        if (null == showObj)
        {
            // Only the first call takes an object from the pool; later calls rebuild the same row.
            showObj = PoolManager.Instance().FetchObj(
                Consts.ResPrefabPath + Consts.Res_09MoreMercenary);
        }
        SpriteLink sl = showObj.GetComponent<SpriteLink>();
        time = sl.GetSpriteText("time");
        // This row hides the prefab's hire-time text and icon.
        time.transform.localScale = Vector3.zero;
        hireTime = sl.GetPackedSprite("hireTime");
        hireTime.transform.localScale = Vector3.zero;

        arenaMark = sl.GetPackedSprite("leizhu");
        // Marks are hidden by zero scale, then set to one scale below when the hero reports the
        // role as wanted or in the arena.
        if (null != arenaMark) arenaMark.transform.localScale = Vector3.zero;
        wantedMark = sl.GetPackedSprite("wanted");
        if (null != wantedMark) wantedMark.transform.localScale = Vector3.zero;
        if (null != wantedMark)
        {
            if (Hero.Instance().IsWanted(RoleId))
            {
                wantedMark.transform.localScale = Vector3.one;
            }
            else
            {
                wantedMark.transform.localScale = Vector3.zero;
            }
        }
        if (null != arenaMark)
        {
            if (Hero.Instance().IsArena(RoleId))
            {
                arenaMark.transform.localScale = Vector3.one;
            }
            else
            {
                arenaMark.transform.localScale = Vector3.zero;
            }
        }


        PlayerBaseInfoRecvDelegate del = SetInfo;
        // The row is returned before the player info arrives; SetInfo fills it in whenever the
        // manager calls back.
        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(RoleId, del, null);
        return showObj;
    }

    public void SetInfo(SPlayerBaseInfo playerInfo, object data)
    {
        if (null == showObj)
        {
            return;
        }
        // Stored before the row is filled, so info holds the latest data even if a later step here
        // throws.
        info = playerInfo;

        spriteLink = showObj.GetComponent<SpriteLink>();
        SpriteText nickText = spriteLink.GetSpriteText("name");
        // Below MAX_FAKE_ROLEID the name bytes are passed on as a localization string ID;
        // otherwise they are shown as the literal name.
        if (RoleId < Consts.MAX_FAKE_ROLEID)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(
                nickText, Utility.BytesToString(info.stInfo.szName),
                null);
        }
        else
        {
            LanguageManager.Instance().SetSpriteText(
                nickText, Utility.BytesToString(info.stInfo.szName));
        }

        PackedSprite headIcon = spriteLink.GetPackedSprite("headIcon");
        // An inactive sprite is switched on only for the frame setup below and then put back to
        // its earlier state.
        bool isOn = headIcon.gameObject.active;
        if (!isOn)
        {
            headIcon.gameObject.SetActiveRecursively(true);
        }
        headIcon.PlayAnim(0);
        headIcon.PauseAnim();
        // Default frame from gender and race; OnHeadIconLoaded later puts the loaded image on the
        // same sprite, which is passed as the callback data.
        headIcon.SetCurFrame(Consts.GetRoleAvatar(
            info.stInfo.byGender, info.stInfo.byRace));
        MaterialLoadedDelegate del = OnHeadIconLoaded;
        ImageManager.Instance().GetMaterial(
            Utility.BytesToString(info.stInfo.szImage), del, headIcon);
        if (!isOn)
        {
            headIcon.gameObject.SetActiveRecursively(false);
        }

        PackedSprite bg = spriteLink.GetPackedSprite("bg");
        isOn = bg.gameObject.active;
        if (!isOn)
        {
            bg.gameObject.SetActiveRecursively(true);
        }
        bg.PlayAnim(0);
        bg.PauseAnim();
        bg.SetCurFrame(Consts.GetRoleAvatar(info.stInfo.byGender,
            info.stInfo.byRace));
        if (!isOn)
        {
            bg.gameObject.SetActiveRecursively(false);
        }

        nickText = spriteLink.GetSpriteText("level");
        nickText.Text = string.Empty + info.stInfo.wLevel;

        SpriteText guildName = spriteLink.GetSpriteText("guildName");
        UIButton btn;
        UIButton alreadyHireBtn;
        // A guild ID of 0 or INVALID_GUILDID counts as no guild and shows the localized no-guild
        // text. In the hero's guild hire1Btn is used and hireBtn hidden; in any other guild it is
        // the reverse, and the name is requested.
        if (info.stInfo.dwGuildId == 0
            || info.stInfo.dwGuildId == Consts.INVALID_GUILDID)
        {
            btn = spriteLink.GetButton("hireBtn");
            alreadyHireBtn = spriteLink.GetButton("hire1Btn");
            alreadyHireBtn.gameObject.transform.localScale = Vector3.zero;
            LanguageManager.Instance().SetSpriteTextWithStringId(guildName,
                "static.noGuild", null);
        }
        else
        {
            if (info.stInfo.dwGuildId ==
                Hero.Instance().m_Info.dwGuildId)
            {
                btn = spriteLink.GetButton("hire1Btn");
                alreadyHireBtn = spriteLink.GetButton("hireBtn");
                alreadyHireBtn.gameObject.transform.localScale = Vector3.zero;
            }
            else
            {
                btn = spriteLink.GetButton("hireBtn");
                alreadyHireBtn = spriteLink.GetButton("hire1Btn");
                alreadyHireBtn.gameObject.transform.localScale = Vector3.zero;
            }
            GuildBaseInfoRecvDelegate guildDel = OnGuildBaseInfoRecv;
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(
                info.stInfo.dwGuildId,
                info.stInfo.dwRoleId,
                guildDel, null);
        }

        nickText = spriteLink.GetSpriteText("price");
        nickText.Text = string.Empty + info.qwPrice;
        nickText = spriteLink.GetSpriteText("attack");
        // Attack and defence are scaled by MersBonus and the product is cast to uint; with
        // MersBonus 1.5, a dwAP of 100 shows as 150.
        nickText.Text = string.Empty + (uint)(info.dwAP
            * ConfigInstance.Instance().GetConsts.MersBonus);
        nickText = spriteLink.GetSpriteText("defence");
        nickText.Text = string.Empty + (uint)(info.dwDP
            * ConfigInstance.Instance().GetConsts.MersBonus);

        // The view button is wired for every row, whatever the hire checks below decide.
        UIButton button = spriteLink.GetButton("playerBtn");

        EZValueChangedDelegate del3 = OnClickView;
        button.SetValueChangedDelegate(del3);
        btn.gameObject.transform.localScale = Vector3.one;
        // Ownership is checked with the ID inside the received info, while the later checks use
        // RoleId.
        if (Hero.Instance().HasThisMercenary(info.stInfo.dwRoleId))
        {
            btn.controlIsEnabled = false;
        }
        else if (info.stInfo.wLevel <
            ConfigInstance.Instance().GetConsts.MinHireLevel
            || RoleId == Hero.Instance().RoleId
            || BelongToRoleId == Hero.Instance().RoleId
            || Hero.Instance().Level <
            ConfigInstance.Instance().GetConsts.MinHireLevel
            || RoleId < Consts.MAX_FAKE_ROLEID
            || info.dwMasterId == Hero.Instance().RoleId)
        {
            btn.controlIsEnabled = false;
        }
        else
        {
            btn.controlIsEnabled = true;
            EZValueChangedDelegate del2 = OnClickHire;
            btn.SetValueChangedDelegate(del2);
        }
    }

    void OnGuildBaseInfoRecv(SGuildDisplayInfo guildInfo, object data)
    {
        if (null == spriteLink)
        {
            return;
        }
        SpriteText guildName = spriteLink.GetSpriteText("guildName");
        LanguageManager.Instance().SetSpriteText(
            guildName, Utility.BytesToString(guildInfo.szName));
    }

    void OnHeadIconLoaded(Material material, object obj)
    {
        // The data object is the head sprite handed to GetMaterial; its UVs are set to cover the
        // whole loaded texture.
        if (null == obj)
        {
            return;
        }
        PackedSprite headIcon = (obj as PackedSprite);
        if (null != headIcon)
        {
            headIcon.SetMaterial(material);
            headIcon.SetUVs(new Rect(0, 0, 1, 1));
        }
    }

    void OnClickView(IUIObject sender)
    {
        UIButton btn = sender as UIButton;
        Utility.DebugStr("On thumbnail click, roleId: " + RoleId);
        // Clicking the hero's own entry does nothing.
        if (RoleId == Hero.Instance().m_Info.dwRoleId)
        {
            return;
        }
        GameObject showObj2 = MoveManager.Instance().PushShowObj(btn,
            OtherPlayerMgr.Instance().roleComparePrefab);

        // If PushShowObj returns null an error is logged and no query is sent.
        if (null != showObj2)
        {
            OtherPlayerMgr.Instance().AddOtherPanel(RoleId, showObj2);
        }
        else
        {
            Debug.LogError("What happened?");
            return;
        }

        PacketBuilder builder = new PacketBuilder();
        // Asks the server for the player's details with RoleId and a second argument of 1.
        GMNetManager.Instance().SendData(
            builder.CGQueryPlayerInfoReq(RoleId, 1),
            builder.GetPacket());
    }

    void OnClickHire(IUIObject sender)
    {
        Utility.DebugStr("On hire mercenary, roleId: " + RoleId);
        PacketBuilder builder = new PacketBuilder();
        // Sends a hire request for this RoleId; the button is wired to this only when SetInfo
        // enabled it.
        GMNetManager.Instance().SendData(
            builder.CGMercenaryHireReq(RoleId),
            builder.GetPacket());
    }

    public void Refresh()
    {
        // Same show/hide rules for the marks as in CreateMercenaryObj, applied to the cached
        // sprites so marks can change without rebuilding the row.
        if (null != wantedMark)
        {
            if (Hero.Instance().IsWanted(RoleId))
            {
                wantedMark.transform.localScale = Vector3.one;
            }
            else
            {
                wantedMark.transform.localScale = Vector3.zero;
            }
        }
        if (null != arenaMark)
        {
            if (Hero.Instance().IsArena(RoleId))
            {
                arenaMark.transform.localScale = Vector3.one;
            }
            else
            {
                arenaMark.transform.localScale = Vector3.zero;
            }
        }
    }
}
