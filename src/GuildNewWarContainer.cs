using UnityEngine;

/// <summary>
/// Main tab of the new guild war (activity type 1): the war's state and time left, the boss's HP,
/// the attack and bless buttons with the attack cooldown, the hero's guild rank and the latest
/// war event. Entering sends the enter and state requests; the replies come through GMNetManager.
/// </summary>
public class GuildNewWarContainer : IContainer
{
    private const uint ACTIVITY_TYPE = HeadProtoConst.ACTIVITY_TYPE_SECOND_GUILD_WAR;
    private const float CHECK_TIME = 1f;

    private static IContainer instance;
    private SpriteLink spriteLink;
    private bool hasEnter = false;
    private EN_NewGuildWar_State state;
    private uint leftTime;
    private uint attackCD;
    private bool attacking = false;
    private float m_fElapse;

    void Awake()
    {
        instance = this;
    }

    public static IContainer Instance()
    {
        return instance;
    }

    public bool HasEnter
    {
        get { return hasEnter; }
    }

    /// <summary>
    /// dwIsStart of the last state reply: Active, CD, or 0 when the war is not on.
    /// </summary>
    public EN_NewGuildWar_State State
    {
        get { return state; }
    }

    // The replies can come before Start.
    private SpriteLink Link
    {
        get
        {
            if (spriteLink == null)
            {
                spriteLink = gameObject.GetComponent<SpriteLink>();
                UIButton btn = spriteLink.GetButton("attackBtn");
                btn.scriptWithMethodToInvoke = this;
                btn.methodToInvoke = "OnClickAttack";
                btn = spriteLink.GetButton("blessBtn");
                btn.scriptWithMethodToInvoke = this;
                btn.methodToInvoke = "OnClickBless";
            }
            return spriteLink;
        }
    }

    public override void ShowContent()
    {
        base.ShowContent();
        hasEnter = true;
        PacketBuilder pb = new PacketBuilder();
        GMNetManager.Instance().SendData(pb.CGActivityPlayerEnterReq(ACTIVITY_TYPE), pb.GetPacket());
        GMNetManager.Instance().SendData(pb.CGActivityStateReq(ACTIVITY_TYPE), pb.GetPacket());
        GMNetManager.Instance().SendData(pb.CGActivityPlayerRankReq(ACTIVITY_TYPE, HeadProtoConst.ACTIVITY_RANK_TYPE_GUILD, 0), pb.GetPacket());
    }

    public override void HideContent()
    {
        hasEnter = false;
        base.HideContent();
    }

    public void OnRecvNewGuildState(GC_ACTIVITY_STATE_ACK data)
    {
        state = (EN_NewGuildWar_State)data.dwIsStart;
        leftTime = data.dwLeftTime;
        attackCD = data.dwAttackCooldown;
        ShowBossHP(data.dwBossHP, data.dwBossMaxHP);
        Redraw();
    }

    /// <summary>
    /// Shows the hero's guild's place and credit among the ranked guilds (none when unranked).
    /// </summary>
    public void OnRecvGuildRank(GC_ACTIVITY_GUILD_RANK_ACK data)
    {
        string rank = "-";
        string credit = "0";
        for (int i = 0; i < data.dwPageGuildsNum && i < data.stPageGuildsData.Length; i++)
        {
            GUILD_RANK_INFO info = data.stPageGuildsData[i];
            if (info.dwGuildID == Hero.Instance().GuildId)
            {
                rank = "" + (data.dwPageIndex * data.stPageGuildsData.Length + i + 1);
                credit = "" + info.dwCredit;
                Link.GetSpriteText("blessLevel").Text = "" + info.dwBlessingLevel;
            }
        }
        Link.GetSpriteText("guildRank").Text = rank;
        Link.GetSpriteText("guildCredit").Text = credit;
    }

    public void OnRecvBless(GC_ACTIVITY_PLAYER_BLESSING_ACK data)
    {
        Link.GetSpriteText("blessLevel").Text = "" + data.dwBlessingLevel;
    }

    public void OnRecvAttackError()
    {
        attacking = false;
        Redraw();
    }

    public void OnRecvAttackAck(GC_ACTIVITY_PLAYER_ATTACK_ACK data)
    {
        attacking = false;
        attackCD = data.dwCooldown;
        ShowBossHP(data.dwTargetHP, data.dwTargetMaxHP);
        Link.GetSpriteText("hurt").Text = "-" + data.nTargetHurt;
        Hero.Instance().SP = data.dwSelfSP;
        if (data.dwDropItemNum > 0)
        {
            Hero.Instance().AddRewardItemOrEquip(data.dwDropItemID, data.dwDropItemNum);
        }
        Redraw();
    }

    public void OnRecvSelfHp(GC_ACTIVITY_TARGET_ATTACK_NTF data)
    {
        Hero.Instance().HP = data.dwSelfHP;
        Link.GetSpriteText("selfHurt").Text = "-" + data.nSelfHurt;
    }

    /// <summary>
    /// Live events of the war (the log tab takes action type 0): the newest one is shown.
    /// </summary>
    public void OnRecvLogInfo(GC_GUILD_WAR_LOG_ACK data)
    {
        if (data.dwLogCount == 0)
        {
            return;
        }
        GUILD_WAR_LOG_INFO log = data.stGuildWarLogs[Mathf.Min((int)data.dwLogCount, data.stGuildWarLogs.Length) - 1];
        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(log.dwRoleID, new PlayerBaseInfoRecvDelegate(OnLogRoleInfoRecv), log);
    }

    private void OnLogRoleInfoRecv(SPlayerBaseInfo info, object obj)
    {
        GUILD_WAR_LOG_INFO log = obj as GUILD_WAR_LOG_INFO;
        string textId = log.dwActionType == (uint)NEWGUILDWAR_TIMER_TYPE.GUILD_WAR_BLESS_TIMER ?
            "static.newGuildWar.blessLogText" : "static.newGuildWar.attackLogInfo";
        SGuildDisplayInfo guild = GuildBaseInfoMgr.Instance().GetGuildInfo(log.dwGuildID);
        object[] param = { Utility.BytesToString(info.stInfo.szName), guild == null ? "" : Utility.BytesToString(guild.szName), log.dwValue };
        LanguageManager.Instance().SetSpriteTextWithStringId(Link.GetSpriteText("lastLog"), textId, param);
    }

    private void OnClickAttack()
    {
        attacking = true;
        Redraw();
        PacketBuilder pb = new PacketBuilder();
        GMNetManager.Instance().SendData(pb.CGActivityPlayerActionReq(HeadProtoConst.ACTION_TYPE_ATTACK, ACTIVITY_TYPE), pb.GetPacket());
    }

    private void OnClickBless()
    {
        PacketBuilder pb = new PacketBuilder();
        GMNetManager.Instance().SendData(pb.CGActivityPlayerActionReq(HeadProtoConst.ACTION_TYPE_BLESSING, ACTIVITY_TYPE), pb.GetPacket());
    }

    private void ShowBossHP(uint hp, uint maxHP)
    {
        Link.GetSpriteText("bossHP").Text = hp + "/" + maxHP;
        float percent = maxHP == 0 ? 0f : (float)hp / maxHP;
        Link.GetPackedSprite("bossHPBar").transform.localScale = new Vector3(percent, 1f, 1f);
    }

    /// <summary>
    /// Attacks are open while the war is active, no attack is on its way and the cooldown is over.
    /// </summary>
    private void Redraw()
    {
        string stateId = state == EN_NewGuildWar_State.NewGuildWarState_Active ? "static.newGuildWar.active" :
            state == EN_NewGuildWar_State.NewGuildWarState_CD ? "static.newGuildWar.cd" : "static.newGuildWar.notStart";
        LanguageManager.Instance().SetSpriteTextWithStringId(Link.GetSpriteText("state"), stateId);
        Link.GetSpriteText("leftTime").Text = Utility.IntToTime((int)leftTime);
        Link.GetSpriteText("attackCD").Text = attackCD > 0 ? Utility.IntToTime((int)attackCD) : string.Empty;
        bool active = state == EN_NewGuildWar_State.NewGuildWarState_Active;
        Link.GetButton("attackBtn").controlIsEnabled = active && !attacking && attackCD == 0;
        Link.GetButton("blessBtn").controlIsEnabled = active;
    }

    /// <summary>
    /// Counts the time left and the cooldown down once a second; at the end the state is asked for.
    /// </summary>
    void Update()
    {
        if (!hasEnter || (leftTime == 0 && attackCD == 0))
        {
            return;
        }
        m_fElapse += Time.deltaTime;
        if (m_fElapse < CHECK_TIME)
        {
            return;
        }
        m_fElapse -= CHECK_TIME;
        if (attackCD > 0)
        {
            attackCD--;
        }
        if (leftTime > 0 && --leftTime == 0)
        {
            PacketBuilder pb = new PacketBuilder();
            GMNetManager.Instance().SendData(pb.CGActivityStateReq(ACTIVITY_TYPE), pb.GetPacket());
        }
        Redraw();
    }
}
