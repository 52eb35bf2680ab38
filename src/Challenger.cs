/*
 * Represents one entry in the challenge list, bound to a single role id. CreateChallenger makes a
 * bare GameObject carrying this component, and the caller then sets RoleId. CreateChallengerObj
 * fetches a pooled row, blanks its texts, sets the wanted and arena marks and requests the
 * player's base info, with SetInfo as the callback. SetInfo fills in name, avatar, level, guild,
 * gold, attack and defence, picks one of two attack buttons by guild, and starts asynchronous
 * loads of the head image and guild name. Update rechecks the fight cooldown once per second, and
 * Refresh reapplies cached gold and the marks.
 */
using UnityEngine;

public class Challenger : MonoBehaviour {
    /// <summary>
    /// Seconds between cooldown checks in Update.
    /// </summary>
    const float CHECK_TIME = 1.0f;
    private uint roleId;
    public SPlayerBaseInfo info;
    GameObject showObj = null;
    PackedSprite arenaMark = null;
    PackedSprite wantedMark = null;
    UIButton attackBtn = null;

    /// <summary>
    /// Frame time accumulated toward the next cooldown check.
    /// </summary>
    float m_fElapse;
    /// <summary>
    /// Assigned only in SetInfo. OnGuildBaseInfoRecv returns early while it is null.
    /// </summary>
    SpriteLink spriteLink = null;

    public uint RoleId {
        get {
            return roleId;
        }

        set {
            roleId = value;
        }
    }

    public GameObject ShowObj {
        get {
            return showObj;
        }
    }

    public void Update()
    {
        // No cooldown checks run until CreateChallengerObj has fetched a row.
        if(showObj != null)
        {
            m_fElapse += Time.deltaTime;
            if (m_fElapse >= CHECK_TIME)
            {
                // attackBtn stays null until SetInfo has chosen one of the two buttons.
                if (attackBtn)
                {
                    bool timeOver = BattleTimeSaveFile.Instance().isCdTimeOver(this.roleId);
                    if (timeOver)
                    {
                        // The handler is reassigned on every check that finds the cooldown over,
                        // not just once.
                        attackBtn.controlIsEnabled = true;
                        attackBtn.scriptWithMethodToInvoke = this;
                        attackBtn.methodToInvoke = "OnClickPK";
                    }
                    else
                    {
                        attackBtn.controlIsEnabled = false;
                    }
                    
                }
                // Subtracting 1, which equals CHECK_TIME, keeps the overshoot. For example, 1.03
                // leaves 0.03, so the next check comes about 0.97 s later.
                m_fElapse--;
            }
        }
    }

    public static Challenger CreateChallenger() {
        GameObject obj = new GameObject("Challenger");
        Challenger c = obj.AddComponent<Challenger>();
        return c;
    }

    /// <summary>
    /// 创建新的相应RoleId的挑战目标对象，即OtherPlayerTimeThumbnail插件
    /// </summary>
    public GameObject CreateChallengerObj() {
        // A row already fetched is reused, so repeated calls refill the same object.
        if (showObj == null) {
            showObj = PoolManager.Instance().FetchObj(
            Consts.ResPrefabPath + Consts.Res_04PlayerList);
        }
        // Challenger对象并不作用于OtherPlayerTimeThumbnail插件，控制这个神器的是showObj自带的SpriteLink容器
        SpriteLink spriteLink = showObj.GetComponent<SpriteLink>();

        UIButton thumbNail = spriteLink.GetButton("playerBtn");
        // 守护者标记对象
        arenaMark = spriteLink.GetPackedSprite("leizhu");
        // The marks are hidden by scaling them to zero, not by deactivating them.
        arenaMark.transform.localScale = Vector3.zero;
        wantedMark = spriteLink.GetPackedSprite("wanted");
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

        // A click on the thumbnail goes to OnClickView.
        thumbNail.SetValueChangedDelegate(OnClickView);

        SpriteText spriteText = spriteLink.GetSpriteText("name");
        // Blanks the texts so a reused pooled row doesn't show the previous player's values before
        // SetInfo runs.
        spriteText.Text = "";
        spriteText = spriteLink.GetSpriteText("level");
        spriteText.Text = "";
        spriteText = spriteLink.GetSpriteText("price");
        spriteText.Text = "";
        spriteText = spriteLink.GetSpriteText("attack");
        spriteText.Text = "";
        spriteText = spriteLink.GetSpriteText("defence");
        spriteText.Text = "";

        PlayerBaseInfoRecvDelegate callback=new PlayerBaseInfoRecvDelegate(SetInfo);
        // SetInfo may run later, when the info arrives; the user data passed is null.
        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(RoleId,callback,null);
        return showObj;
    }

    public void SetInfo(SPlayerBaseInfo playerInfo,object data)
    {
        // A reply that arrives while there is no row is ignored.
        if(showObj==null)
        {
            return;
        }
        info = playerInfo;
        // Challenger 直接调用OtherPlayerTimeThumbnail插件自带的SpriteLink容器
        // 调用精灵组件的SpriteLink组件
        spriteLink = showObj.GetComponent<SpriteLink>();

        SpriteText spriteText = spriteLink.GetSpriteText("name");
        // Below MAX_FAKE_ROLEID, the name bytes are treated as a string id and localized; for
        // other ids the name is shown as it is.
        if (RoleId < Consts.MAX_FAKE_ROLEID)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, Utility.BytesToString(info.stInfo.szName), null);
        }
        else
        {
            LanguageManager.Instance().SetSpriteText(spriteText, Utility.BytesToString(info.stInfo.szName));
        }
        PackedSprite head = spriteLink.GetPackedSprite("headIcon");
        // The sprite is temporarily activated for PlayAnim, PauseAnim and SetCurFrame, then
        // returned to its earlier active state.
        bool isVisible = head.gameObject.active;
        if (!isVisible)
        {
            head.gameObject.SetActiveRecursively(true);
        }
        head.PlayAnim(0);
        head.PauseAnim();
        // The frame index comes from the player's gender and race.
        head.SetCurFrame(Consts.GetRoleAvatar(info.stInfo.byGender, info.stInfo.byRace));
        if (!isVisible)
        {
            head.gameObject.SetActiveRecursively(false);
        }
        MaterialLoadedDelegate loadedDelegate = new MaterialLoadedDelegate(OnHeadIconLoaded);
        // head is passed as user data, and OnHeadIconLoaded puts the loaded material on it.
        ImageManager.Instance().GetMaterial(Utility.BytesToString(info.stInfo.szImage), loadedDelegate, head);

        PackedSprite bg = spriteLink.GetPackedSprite("bg");
        isVisible = bg.gameObject.active;
        if (!isVisible)
        {
            bg.gameObject.SetActiveRecursively(true);
        }
        bg.PlayAnim(0);
        bg.PauseAnim();
        // The background uses the same gender/race frame index as the head.
        bg.SetCurFrame(Consts.GetRoleAvatar(info.stInfo.byGender, info.stInfo.byRace));
        if (!isVisible)
        {
            bg.gameObject.SetActiveRecursively(false);
        }

        spriteText = spriteLink.GetSpriteText("level");
        spriteText.Text = "" + info.stInfo.wLevel;

        SpriteText guildNameText = spriteLink.GetSpriteText("guildName");
        // With no guild (0 or INVALID_GUILDID): use pkBtn, hide pk1Btn and show the localized
        // no-guild text. In the hero's guild: use pk1Btn and hide pkBtn. In another guild: use
        // pkBtn. For both guild cases the guild name is filled in asynchronously.
        if (info.stInfo.dwGuildId == 0 || info.stInfo.dwGuildId == Consts.INVALID_GUILDID)
        {
            attackBtn = spriteLink.GetButton("pkBtn");
            UIButton reviewFather = spriteLink.GetButton("pk1Btn");
            reviewFather.gameObject.transform.localScale = Vector3.zero;
            LanguageManager.Instance().SetSpriteTextWithStringId(guildNameText, "static.noGuild", null);
        }
        else
        {
            if (info.stInfo.dwGuildId == Hero.Instance().m_Info.dwGuildId)
            {
                attackBtn = spriteLink.GetButton("pk1Btn");
                UIButton reviewWar = spriteLink.GetButton("pkBtn");
                reviewWar.gameObject.transform.localScale = Vector3.zero;
            }
            else
            {
                attackBtn = spriteLink.GetButton("pkBtn");
                UIButton reviewFather = spriteLink.GetButton("pk1Btn");
                reviewFather.gameObject.transform.localScale = Vector3.zero;
            }
            GuildBaseInfoRecvDelegate callback = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(info.stInfo.dwGuildId, info.stInfo.dwRoleId, callback, null);
        }
        // Shows the chosen button; the other one remains at zero scale.
        attackBtn.gameObject.transform.localScale = Vector3.one;
        // Repeats the cooldown test from Update so the button state is correct at once rather than
        // up to a second later.
        bool isTime = BattleTimeSaveFile.Instance().isCdTimeOver(roleId);
        if (isTime)
        {
            attackBtn.controlIsEnabled = true;
            attackBtn.scriptWithMethodToInvoke = this;
            attackBtn.methodToInvoke = "OnClickPK";
        }
        else
        {
            attackBtn.controlIsEnabled = false;
        }
        

        spriteText = spriteLink.GetSpriteText("price");
        spriteText.Text = "" + info.qwGold;
        spriteText = spriteLink.GetSpriteText("attack");
        spriteText.Text = "" + info.dwAP;
        spriteText = spriteLink.GetSpriteText("defence");
        spriteText.Text = "" + info.dwDP;

      
    }
  
    void OnGuildBaseInfoRecv(SGuildDisplayInfo info, object data)
    {
        if (spriteLink == null)
        {
            return;
        }
        SpriteText guildNameText = spriteLink.GetSpriteText("guildName");
        LanguageManager.Instance().SetSpriteText(guildNameText, Utility.BytesToString(info.szName));
    }

    void OnHeadIconLoaded(Material material, object obj)
    {
        // obj is the head sprite passed at the GetMaterial call.
        if (obj == null)
        {
            return;
        }
        PackedSprite head = obj as PackedSprite;
        if (null != head)
        {
            head.SetMaterial(material);
            // Maps the whole loaded texture onto the sprite.
            head.SetUVs(new Rect(0, 0, 1F, 1F));
        }
    }
    
    // 刷新挑战对象信息
    public void Refresh()
    {
        // Looks up the cached info synchronously. When it is null nothing changes; otherwise
        // showObj must already exist.
        SPlayerBaseInfo tInfo = OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(RoleId);
        if (tInfo != null)
        {
            SpriteLink link = showObj.GetComponent<SpriteLink>();
            SpriteText priceText = link.GetSpriteText("price");
            priceText.Text = "" + tInfo.qwGold;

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

    private void OnClickView(IUIObject sender) {
        UIButton button = sender as UIButton;
        Utility.DebugStr("On thumbnail click, roleId: " + RoleId);

        // Clicks on the hero's own entry are ignored.
        if (RoleId == Hero.Instance().m_Info.dwRoleId) {
            return;
        }

        GameObject show = MoveManager.Instance().PushShowObj(
            button, OtherPlayerMgr.Instance().roleComparePrefab);
        // The comparison panel is registered under this RoleId, and the player-info query is sent
        // only if the push produced a panel.
        if (show != null) {
            OtherPlayerMgr.Instance().AddOtherPanel(RoleId, show);
        } else {
            UnityEngine.Debug.LogError("What happened?");
            return;
        }

        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(
            builder.CGQueryPlayerInfoReq(RoleId, 1),
            builder.GetPacket());
    }

    /// <summary>
    /// Although private, this is reached through the attack button's methodToInvoke string.
    /// </summary>
    private void OnClickPK() {
        Utility.DebugStr("On PK, roleId: " + RoleId);

        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(
            builder.CGFightReq(roleId, 1),
            builder.GetPacket());
    }
}
