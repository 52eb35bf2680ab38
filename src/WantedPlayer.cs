/*
 * Represents one row of the wanted list. CreateNewWantedPlayer makes a holder GameObject.
 * CreateWantedPlayerObj fetches a pooled row, fills in the bounty and the wanted and arena marks,
 * and asks OtherPlayerBaseInfoMgr for the player's base info. SetInfo, called back with that info,
 * fills in name, level, guild, stats and avatar and wires up the fight and view buttons. The guild
 * name and head image arrive later through their own callbacks, and Refresh redoes the two marks
 * from hero data.
 */
using UnityEngine;

public class WantedPlayer : MonoBehaviour
{
    public SPlayerBaseInfo info;

    private GameObject showObj = null;
    private SpriteText guildName;
    private PackedSprite arenaMark;
    private PackedSprite wantedMark;
    private uint roleId;
    public uint RoleId
    {
        get { return roleId; }
        set { roleId = value; }
    }
    /// <summary>
    /// Role id of whoever issued the bounty; fighting is disabled when it matches the hero.
    /// </summary>
    private uint IssueId;
    
    public GameObject ShowObj
    {
        get
        {
            return showObj;
        }
    }
    private SpriteLink spriteLink;
    public static WantedPlayer CreateNewWantedPlayer()
    {
        GameObject obj = new GameObject();
        WantedPlayer handle = obj.AddComponent<WantedPlayer>();

        return handle;
    }
    
    public GameObject CreateWantedPlayerObj(ulong wantedPrice, uint issueId)
    {
        IssueId = issueId;
        // The pooled row is fetched only once per handler, so calling this again reuses and
        // refills the same object.
        if (showObj == null)
        {
            showObj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_05WantedPlayer);
        }
        spriteLink = showObj.GetComponent<SpriteLink>();
        SpriteText wantedPriceText = spriteLink.GetSpriteText("wantedPrice");
        wantedPriceText.Text = "" + wantedPrice;
        
        arenaMark = spriteLink.GetPackedSprite("leizhu");
        arenaMark.transform.localScale = Vector3.zero;
        wantedMark = spriteLink.GetPackedSprite("wanted");
        wantedMark.transform.localScale = Vector3.zero;
        // Each mark is shown at full scale when hero data flags this role, and collapsed to zero
        // scale otherwise.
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
        // The row is returned before the base info arrives; SetInfo fills in the rest when
        // OtherPlayerBaseInfoMgr calls back.
        PlayerBaseInfoRecvDelegate dlg = new PlayerBaseInfoRecvDelegate(SetInfo);
        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(RoleId, dlg, null);
        return showObj;
        
    }


    public void SetInfo(SPlayerBaseInfo playerInfo, object data)
    {
        // Info that arrives before a row has been fetched is dropped.
        if (showObj == null)
            return;
        info = playerInfo;
        spriteLink = showObj.GetComponent<SpriteLink>();
        SpriteText nameText = spriteLink.GetSpriteText("name");
        LanguageManager.Instance().SetSpriteText(nameText, Utility.BytesToString(playerInfo.stInfo.szName));
        SpriteText levelText = spriteLink.GetSpriteText("level");
        levelText.Text = "" + playerInfo.stInfo.wLevel;

        guildName = spriteLink.GetSpriteText("guildName");

        UIButton btn1;
        UIButton btn2;
        // btn1 is the fight button kept visible and btn2 is the one hidden. A player in the hero's
        // guild uses "wanted1Btn", and any other player, guildless included, uses "wantedBtn". A
        // guild id of zero or INVALID_GUILDID means no guild, so the no-guild text is shown and no
        // name is requested.
        if (playerInfo.stInfo.dwGuildId == 0 || playerInfo.stInfo.dwGuildId == Consts.INVALID_GUILDID)
        {
            btn1 = spriteLink.GetButton("wantedBtn");
            btn2 = spriteLink.GetButton("wanted1Btn");
            btn2.gameObject.transform.localScale = Vector3.zero;

            LanguageManager.Instance().SetSpriteTextWithStringId(guildName, "static.noGuild", null);
            
        }
        else
        {
            if (playerInfo.stInfo.dwGuildId == Hero.Instance().m_Info.dwGuildId)
            {
                btn1 = spriteLink.GetButton("wanted1Btn");
                btn2 = spriteLink.GetButton("wantedBtn");
                btn2.gameObject.transform.localScale = Vector3.zero;
            }
            else
            {
                btn1 = spriteLink.GetButton("wantedBtn");
                btn2 = spriteLink.GetButton("wanted1Btn");
                btn2.gameObject.transform.localScale = Vector3.zero;
            }

            // The guild name text is filled in later by OnGuildBaseInfoRecv.
            GuildBaseInfoRecvDelegate dlg = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(playerInfo.stInfo.dwGuildId, playerInfo.stInfo.dwRoleId, dlg, null);
        }

        SpriteText attackText = spriteLink.GetSpriteText("attack");
        attackText.Text = "" + playerInfo.dwAP;
        SpriteText defenceText = spriteLink.GetSpriteText("defence");
        defenceText.Text = "" + playerInfo.dwDP;
        PackedSprite headIcon = spriteLink.GetPackedSprite("headIcon");
        // An inactive head icon is switched on only for the frame setup and then put back to
        // inactive; the background below is handled the same way.
        bool headIconStatusActive = headIcon.gameObject.active;
        if (!headIconStatusActive)
        {
            headIcon.gameObject.SetActiveRecursively(true);
        }
        headIcon.PlayAnim(0);
        headIcon.PauseAnim();
        // The frame chosen from gender and race stays in place until OnHeadIconLoaded applies the
        // player's own image material.
        headIcon.SetCurFrame((int)Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));

        MaterialLoadedDelegate dlgMtlLoaded = new MaterialLoadedDelegate(OnHeadIconLoaded);
        ImageManager.Instance().GetMaterial(Utility.BytesToString(playerInfo.stInfo.szImage), dlgMtlLoaded, headIcon);

        if (!headIconStatusActive)
        {
            headIcon.gameObject.SetActiveRecursively(false);
        }

        PackedSprite bg = spriteLink.GetPackedSprite("bg");
        bool bgStatusActive = bg.gameObject.active;
        if (!bgStatusActive)
        {
            bg.gameObject.SetActiveRecursively(true);
        }
        bg.PlayAnim(0);
        bg.PauseAnim();
        bg.SetCurFrame((int)Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));
        if (!bgStatusActive)
        {
            bg.gameObject.SetActiveRecursively(false);
        }
        btn1.gameObject.transform.localScale = Vector3.one;

        // Fighting is disabled on the hero's own row and on bounties the hero issued. Otherwise
        // the button is enabled and sends a fight request when clicked.
        if (RoleId == Hero.Instance().m_Info.dwRoleId
            || IssueId == Hero.Instance().RoleId)
        {
            btn1.controlIsEnabled = false;
        }
        else
        {
            btn1.controlIsEnabled = true;
            EZValueChangedDelegate wantedBtnClickHandle = new EZValueChangedDelegate(OnClickBattle);
            btn1.SetValueChangedDelegate(wantedBtnClickHandle);
        }
        // btn2 is reused here for the view button, which every row gets.
        btn2 = spriteLink.GetButton("playerBtn");
        EZValueChangedDelegate viewBtnClickHandle = new EZValueChangedDelegate(OnClickView);
        btn2.SetValueChangedDelegate(viewBtnClickHandle);
        
        
    }

    private void OnGuildBaseInfoRecv(SGuildDisplayInfo info, object data)
    {
        // Does nothing until SetInfo has cached the sprite link and guild name text.
        if (spriteLink == null)
            return;
        
        if (guildName == null)
            return;

        LanguageManager.Instance().SetSpriteText(guildName, Utility.BytesToString(info.szName));
    }

    private void OnHeadIconLoaded(Material material, object obj)
    {
        if (obj == null)
            return;
        PackedSprite headIcon = obj as PackedSprite;
        if (null != headIcon)
        {
			headIcon.SetMaterial(material);
            // UVs are reset to the full 0..1 range so the whole loaded image is shown.
            headIcon.SetUVs(new Rect(0, 0, 1, 1));
        }
    }

    private void OnClickView(IUIObject sender)
    {
        UIButton btn = sender as UIButton;
        Utility.DebugStr("On thumbnail click, roleId: " + RoleId);

        // Clicking the view button on the hero's own row does nothing.
        if (RoleId == Hero.Instance().m_Info.dwRoleId)
        {
            return;
        }

        // The compare panel is registered with OtherPlayerMgr under this role before the player
        // info request is sent.
        GameObject panel = MoveManager.Instance().PushShowObj(btn,OtherPlayerMgr.Instance().roleComparePrefab);
        if (panel != null)
            OtherPlayerMgr.Instance().AddOtherPanel(RoleId,panel);
        else
        {
            Debug.LogError("What happened?");
            return;
        }
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGQueryPlayerInfoReq(this.RoleId,1),builder.GetPacket());

    }
    
    private void OnClickBattle(IUIObject sender)
    {
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGFightReq(RoleId, 2), builder.GetPacket());
    }

    /// <summary>
    /// Repeats the mark logic of CreateWantedPlayerObj, so the marks follow hero data changes
    /// without rebuilding the row.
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
