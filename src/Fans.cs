/*
 * Builds and fills one pooled UI card for a player identified by RoleId. CreateFansObj fetches the
 * card once, sets the wanted and arena marks from Hero, then asks OtherPlayerBaseInfoMgr for the
 * player's base info with SetInfo as the callback. SetInfo writes the level, name, avatar, price
 * and gold, and picks which follow button to show from the guild ids. It also starts two further
 * async loads that land in OnHeadIconLoaded and OnGuildBaseInfoRecv. Refresh re-reads the marks
 * later, and the two click handlers query or follow the player over the network.
 */
using UnityEngine;

public class Fans : MonoBehaviour
{
    /// <summary>
    /// Last base info delivered to SetInfo; stays null until that callback runs.
    /// </summary>
    public SPlayerBaseInfo info;

    private GameObject showObj = null;
    private SpriteText guildName = null;
    private PackedSprite arenaMark = null;
    private PackedSprite wantedMark = null;
    /// <summary>
    /// Must be set before CreateFansObj, since every query and packet in this class uses it.
    /// </summary>
    private uint roleId = 0;
    private SpriteLink spriteLink = null;

    public uint RoleId
    {
        get { return roleId; }
        set { roleId = value; }
    }

    public GameObject ShowObj
    {
        get { return showObj; }
    }

    /// <summary>
    /// Creates a bare GameObject carrying a Fans component; the caller still sets RoleId and calls
    /// CreateFansObj.
    /// </summary>
    public static Fans CreateNewFans()
    {
        GameObject go = new GameObject();
        Fans tmp = go.AddComponent<Fans>();
        return tmp;
    }

    public GameObject CreateFansObj()
    {
        // The pooled card is fetched only once; later calls reuse it and just redo the marks and
        // the info request.
        if (showObj == null)
        {
            showObj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_20Fans);
        }

        SpriteLink tmpObjSpritLink = showObj.GetComponent<SpriteLink>();

        arenaMark = tmpObjSpritLink.GetPackedSprite("leizhu");
        // Both marks start hidden by zero scale and are shown below only when Hero reports the
        // matching state for this role.
        arenaMark.transform.localScale = Vector3.zero;
        wantedMark = tmpObjSpritLink.GetPackedSprite("wanted");
        wantedMark.transform.localScale = Vector3.zero;

        if (wantedMark != null)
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
        if (arenaMark != null)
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

        PlayerBaseInfoRecvDelegate d = SetInfo;

        // The info arrives through the SetInfo delegate, so the card returned here may not be
        // filled in yet.
        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(RoleId, d);

        return showObj;
    }

    public void SetInfo(SPlayerBaseInfo playerInfo, object data)
    {
        // Without a card there is nothing to fill, so the info is dropped and the info field keeps
        // its old value.
        if (showObj == null)
        {
            return;
        }

        info = playerInfo;

        spriteLink = showObj.GetComponent<SpriteLink>();

        SpriteText Uname = spriteLink.GetSpriteText("level");
        Uname.Text = "" + info.stInfo.wLevel;
        Uname = spriteLink.GetSpriteText("name");
        LanguageManager.Instance().SetSpriteText(Uname, Utility.BytesToString(info.stInfo.szName));

        PackedSprite headicon = spriteLink.GetPackedSprite("headIcon");

        // PlayAnim and SetCurFrame are applied with the icon forced active, then its former
        // inactive state is restored; the background below repeats the same pattern.
        bool tmpIsActive = headicon.gameObject.active;

        if (!tmpIsActive)
        {
            headicon.gameObject.SetActiveRecursively(true);
        }

        headicon.PlayAnim(0);
        headicon.PauseAnim();
        // A placeholder avatar frame chosen from gender and race is shown until the material from
        // ImageManager arrives in OnHeadIconLoaded, which gets headicon back as its data argument.
        headicon.SetCurFrame(Consts.GetRoleAvatar(info.stInfo.byGender, info.stInfo.byRace));

        MaterialLoadedDelegate charHeadIconDelegate = OnHeadIconLoaded;
        ImageManager.Instance().GetMaterial(Utility.BytesToString(info.stInfo.szImage), charHeadIconDelegate, headicon);

        if (!tmpIsActive)
        {
            headicon.gameObject.SetActiveRecursively(tmpIsActive);
        }

        PackedSprite BGImage = spriteLink.GetPackedSprite("bg");
        tmpIsActive = BGImage.gameObject.active;

        if (!tmpIsActive)
        {
            BGImage.gameObject.SetActiveRecursively(true);
        }

        BGImage.PlayAnim(0);
        BGImage.PauseAnim();
        BGImage.SetCurFrame(Consts.GetRoleAvatar(info.stInfo.byGender, info.stInfo.byRace));

        if (!tmpIsActive)
        {
            BGImage.gameObject.SetActiveRecursively(tmpIsActive);
        }

        guildName = spriteLink.GetSpriteText("guildName");

        UIButton tmpButton;
        UIButton tmp1;

        // Guild id 0 or INVALID_GUILDID means no guild: followBtn is kept and the guild text shows
        // the static.noGuild string. A player in the hero's own guild gets follow1Btn instead, and
        // any other guild gets followBtn. The unused button is hidden by zero scale.
        if (info.stInfo.dwGuildId == 0 || info.stInfo.dwGuildId == Consts.INVALID_GUILDID)
        {
            tmp1 = spriteLink.GetButton("followBtn");
            tmpButton = spriteLink.GetButton("follow1Btn");
            tmpButton.gameObject.transform.localScale = Vector3.zero;
            LanguageManager.Instance().SetSpriteTextWithStringId(guildName, "static.noGuild");
        }
        else
        {
            if (info.stInfo.dwGuildId == Hero.Instance().m_Info.dwGuildId)
            {
                tmp1 = spriteLink.GetButton("follow1Btn");
                tmpButton = spriteLink.GetButton("followBtn");
                tmpButton.gameObject.transform.localScale = Vector3.zero;
            }
            else
            {
                tmp1 = spriteLink.GetButton("followBtn");
                tmpButton = spriteLink.GetButton("follow1Btn");
                tmpButton.gameObject.transform.localScale = Vector3.zero;
            }

            GuildBaseInfoRecvDelegate tmpDelegate = OnGuildBaseInfoRecv;
            // The guild name text is filled in later by OnGuildBaseInfoRecv.
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(info.stInfo.dwGuildId, info.stInfo.dwRoleId, tmpDelegate, null);
        }

        tmp1.gameObject.transform.localScale = Vector3.one;
        tmp1.scriptWithMethodToInvoke = this;
        // The button calls this method by name, so renaming OnClickFollow breaks the link.
        tmp1.methodToInvoke = "OnClickFollow";

        Uname = spriteLink.GetSpriteText("price");
        Uname.Text = "" + info.qwPrice;
        Uname = spriteLink.GetSpriteText("goldNum");
        Uname.Text = "" + info.qwGold;

        tmpButton = spriteLink.GetButton("playerBtn");
        EZValueChangedDelegate tmp = this.OnClickView;
        tmpButton.SetValueChangedDelegate(tmp);
    }

    /// <summary>
    /// Relies on SetInfo having set spriteLink and guildName. The info parameter here is the guild
    /// record, not the player field of the same name.
    /// </summary>
    private void OnGuildBaseInfoRecv(SGuildDisplayInfo info, object data)
    {
        if (spriteLink == null)
        {
            return;
        }

        if (guildName == null)
        {
            return;
        }

        LanguageManager.Instance().SetSpriteText(guildName, Utility.BytesToString(info.szName));
    }

    private void OnHeadIconLoaded(Material material, object obj)
    {
        if (obj == null)
        {
            return;
        }

        PackedSprite item = obj as PackedSprite;

        if (null != item)
        {
            item.SetMaterial(material);
            // The loaded material replaces the atlas frame, so the UVs are reset to cover the
            // whole texture.
            item.SetUVs(new Rect(0, 0, 1, 1));
        }
    }

    private void OnClickView(IUIObject sender)
    {
        UIButton iconbt = sender as UIButton;
        Utility.DebugStr("On thumbnail click, roleId: " + RoleId);
        // Clicks on the hero's own card do nothing.
        if (roleId == Hero.Instance().m_Info.dwRoleId)
        {
            return;
        }
        // The player query is sent only when a comparison panel could be pushed and registered for
        // this role.
        GameObject pushObj = MoveManager.Instance().PushShowObj(iconbt, OtherPlayerMgr.Instance().roleComparePrefab);
        if (pushObj != null)
        {
            OtherPlayerMgr.Instance().AddOtherPanel(RoleId, pushObj);
        }
        else
        {
            Debug.LogError("What happened?");
            return;
        }

        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGQueryPlayerInfoReq(RoleId, 1), builder.GetPacket());
    }

    private void OnClickFollow()
    {
        PacketBuilder builder = new PacketBuilder();

        GMNetManager.Instance().SendData(builder.CGFollowOpReq(RoleId, 1), builder.GetPacket());
    }

    /// <summary>
    /// Re-applies the wanted and arena marks from Hero's current state without fetching info again.
    /// Marks not yet set by CreateFansObj are skipped.
    /// </summary>
    public void Refresh()
    {
        if (wantedMark != null)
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
        if (arenaMark != null)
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
