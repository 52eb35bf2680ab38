/*
 * Builds one row of a list of other players offered as mercenaries. CreateNewMercenary makes a
 * bare GameObject carrying this component; CreateMercenaryObj then fetches the row prefab from the
 * pool, sets the wanted and arena marks from Hero state, and asks OtherPlayerBaseInfoMgr for the
 * player's base info with SetInfo as the callback. SetInfo fills in name, avatar, level, guild,
 * price, attack, defence and the hire button, and starts two further callbacks that fill in the
 * guild name and the head image. Refresh sets the two marks again, and the view and hire buttons
 * send server requests for RoleId.
 */
using UnityEngine;

public class OtherMercenary : MonoBehaviour
{
    /// <summary>
    /// Pooled row prefab; fetched on the first CreateMercenaryObj and reused on later calls.
    /// </summary>
    GameObject showObj;
    PackedSprite arenaMark;
    PackedSprite wantedMark;
    GameObject myMercClone;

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

    public GameObject ShowObj
    {
        get { return showObj; }
    }

    /// <summary>
    /// Set by CreateMercenaryObj and SetInfo; OnGuildBaseInfoRecv does nothing while it is null.
    /// </summary>
    SpriteLink spriteLink;

    static public OtherMercenary CreateNewMercenary()
    {
        GameObject newOne = new GameObject("Mercenary");
        OtherMercenary mercenary = newOne.
            AddComponent<OtherMercenary>();

        return mercenary;
    }

    public GameObject CreateMercenaryObj()
    {
        // Only the first call takes an object from the pool; repeat calls rebuild the same row.
        if (null == showObj)
        {
            showObj = PoolManager.Instance().FetchObj(
                Consts.ResPrefabPath + Consts.Res_09MoreMercenary);
        }

        spriteLink = showObj.GetComponent<SpriteLink>();

        arenaMark = spriteLink.GetPackedSprite("leizhu");
        // Marks are hidden by scaling to zero rather than deactivating, and Refresh switches them
        // between zero and one.
        arenaMark.transform.localScale = Vector3.zero;
        wantedMark = spriteLink.GetPackedSprite("wanted");
        wantedMark.transform.localScale = Vector3.zero;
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

    public void SetInfo(SPlayerBaseInfo mercenaryInfo, object data)
    {
        // A callback for an entry whose row was never fetched changes nothing.
        if (null == showObj)
        {
            return;
        }
        spriteLink = showObj.GetComponent<SpriteLink>();
        SpriteText nickText = spriteLink.GetSpriteText("name");
        // Below MAX_FAKE_ROLEID the name bytes are passed on as a localization string ID;
        // otherwise they are shown as the literal name.
        if (RoleId < Consts.MAX_FAKE_ROLEID)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(
                nickText, Utility.BytesToString(mercenaryInfo.stInfo.szName),
                null);
        }
        else
        {
            LanguageManager.Instance().SetSpriteText(
                nickText, Utility.BytesToString(mercenaryInfo.stInfo.szName));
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
        // The default frame is chosen from gender and race; OnHeadIconLoaded later puts the loaded
        // image material on the same sprite, which is passed as the callback data.
        headIcon.SetCurFrame(Consts.GetRoleAvatar(
            mercenaryInfo.stInfo.byGender, mercenaryInfo.stInfo.byRace));
        MaterialLoadedDelegate del = OnHeadIconLoaded;
        ImageManager.Instance().GetMaterial(
            Utility.BytesToString(mercenaryInfo.stInfo.szImage), del, headIcon);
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
        bg.SetCurFrame(Consts.GetRoleAvatar(mercenaryInfo.stInfo.byGender,
            mercenaryInfo.stInfo.byRace));
        if (!isOn)
        {
            bg.gameObject.SetActiveRecursively(false);
        }

        nickText = spriteLink.GetSpriteText("level");
        nickText.Text = string.Empty + mercenaryInfo.stInfo.wLevel;

        SpriteText guildName = spriteLink.GetSpriteText("guildName");
        UIButton btn;
        UIButton alreadyHire;
        // A guild ID of 0 or INVALID_GUILDID counts as no guild. In the hero's own guild the
        // hire1Btn is used and hireBtn is hidden; in any other case it is the reverse.
        if (mercenaryInfo.stInfo.dwGuildId != 0
            && mercenaryInfo.stInfo.dwGuildId != Consts.INVALID_GUILDID)
        {
            if (mercenaryInfo.stInfo.dwGuildId ==
                Hero.Instance().m_Info.dwGuildId)
            {
                btn = spriteLink.GetButton("hire1Btn");
                alreadyHire = spriteLink.GetButton("hireBtn");
                alreadyHire.gameObject.transform.localScale = Vector3.zero;
            }
            else
            {
                btn = spriteLink.GetButton("hireBtn");
                alreadyHire = spriteLink.GetButton("hire1Btn");
                alreadyHire.gameObject.transform.localScale = Vector3.zero;
            }
            GuildBaseInfoRecvDelegate guildDel = OnGuildBaseInfoRecv;
            // The guild name label is written later by OnGuildBaseInfoRecv.
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(
                mercenaryInfo.stInfo.dwGuildId,
                mercenaryInfo.stInfo.dwRoleId,
                guildDel, null);
        }
        else
        {
            btn = spriteLink.GetButton("hireBtn");
            alreadyHire = spriteLink.GetButton("hire1Btn");
            alreadyHire.gameObject.transform.localScale = Vector3.zero;
            LanguageManager.Instance().SetSpriteTextWithStringId(guildName,
                "static.noGuild", null);
        }
        // The chosen button is always shown; it stays disabled when the hero already has this
        // mercenary or the entry is the hero, and is wired to OnClickHire otherwise.
        btn.gameObject.transform.localScale = Vector3.one;
        if (Hero.Instance().HasThisMercenary(RoleId))
        {
            btn.controlIsEnabled = false;
        }
        else if (RoleId == Hero.Instance().RoleId)
        {
            btn.controlIsEnabled = false;
        }
        else
        {
            btn.controlIsEnabled = true;
            EZValueChangedDelegate del2 = OnClickHire;
            btn.SetValueChangedDelegate(del2);
        }

        nickText = spriteLink.GetSpriteText("price");
        nickText.Text = string.Empty + mercenaryInfo.qwPrice;
        nickText = spriteLink.GetSpriteText("attack");
        // Attack and defence are scaled by MersBonus and the product is cast to uint; with
        // MersBonus 1.5, a dwAP of 100 shows as 150.
        nickText.Text = string.Empty + (uint)(mercenaryInfo.dwAP
            * ConfigInstance.Instance().GetConsts.MersBonus);
        nickText = spriteLink.GetSpriteText("defence");
        nickText.Text = string.Empty + (uint)(mercenaryInfo.dwDP
            * ConfigInstance.Instance().GetConsts.MersBonus);

        nickText = spriteLink.GetSpriteText("time");
        // This row uses the shared prefab but hides its hire-time text and icon.
        nickText.gameObject.transform.localScale = Vector3.zero;
        PackedSprite icon = spriteLink.GetPackedSprite("hireTime");
        icon.gameObject.transform.localScale = Vector3.zero;

        btn = spriteLink.GetButton("playerBtn");
        EZValueChangedDelegate del3 = OnClickView;
        btn.SetValueChangedDelegate(del3);
    }

    void OnGuildBaseInfoRecv(SGuildDisplayInfo guildInfo, object obj)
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
        if (null == obj)
        {
            return;
        }
        // The data object is the head sprite handed to GetMaterial; its UVs are set to cover the
        // whole loaded texture.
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
