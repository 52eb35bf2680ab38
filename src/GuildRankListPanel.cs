/*
 * Shows a ranked list of guilds in a scroll list and fills each row in stages as data comes back.
 * Start shows the player's own guild resources and sends a guild list request. OnRecvRankList
 * sorts the received entries, inserts one pooled row per guild and asks for each guild's base
 * info, passing the row index along as callback data. That callback fills the guild fields and
 * asks for the creator's player info, whose callback fills the creator fields and requests a head
 * image. Clicking a row's icon opens a panel for another guild, and the rows are cleared through
 * PoolManager on destroy.
 */
using System.Collections;
using UnityEngine;

public class GuildRankListPanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so Instance() returns the most recently awakened panel, or null before any
    /// Awake.
    /// </summary>
    private static GuildRankListPanel instance;
    private SpriteLink spriteLink;
    private UIScrollList scrollList;

    private void Awake()
    {
        instance = this;
    }

    /**
     * get static instance.
     */
    public static GuildRankListPanel Instance()
    {
        return instance;
    }
    // Use this for initialization
    private void Start()
    {
        spriteLink = gameObject.GetComponent<SpriteLink>();
        UIButton closeBtn = spriteLink.GetButton("closeBtn");
        // Registers the close button with MoveManager.
        MoveManager.Instance().AddCloseBtn(closeBtn);

        scrollList = spriteLink.GetScroll("guildList");
        SpriteText wood = spriteLink.GetSpriteText("wood");
        // The resource totals are read from InGuildPanel, so that panel's instance and its m_Info
        // must exist before Start runs; the one variable is reused for the stone and food labels.
        wood.Text = string.Empty + InGuildPanel.Instance().m_Info.dwWood;
        wood = spriteLink.GetSpriteText("stone");
        wood.Text = string.Empty + InGuildPanel.Instance().m_Info.dwStone;
        wood = spriteLink.GetSpriteText("food");
        wood.Text = string.Empty + InGuildPanel.Instance().m_Info.dwFood;
        PacketBuilder builder = new PacketBuilder();
        // OnRecvRankList fetches spriteLink and scrollList itself when they are null, so it still
        // works if it is called before Start has run.
        GMNetManager.Instance().SendData(builder.CGGuildListReq(), builder.GetPacket());
    }

    private void OnDestroy()
    {
        ReleaseObjs();
    }

    private void ReleaseObjs()
    {
        // scrollList stays null if neither Start nor OnRecvRankList ran, so there is nothing to
        // return to the pool.
        if (null == scrollList)
        {
            return;
        }

        PoolManager.Instance().ClearScrollList(scrollList);
    }

    /**
     * recv GuildRankList info from server.
     */
    public void OnRecvRankList(GC_GUILD_LIST_ACK Data)
    {
        if (null == spriteLink)
        {
            spriteLink = gameObject.GetComponent<SpriteLink>();
        }

        if (null == scrollList)
        {
            scrollList = spriteLink.GetScroll("guildList");
        }
        
        ArrayList list = new ArrayList();
        int i = 0;
        // Copies the first wCount entries, so stGuildList must hold at least wCount elements.
        for (i = 0; i < Data.wCount; i++)
        {
            list.Add(Data.stGuildList[i]);
        }
        GuildRankComparer comparer = new GuildRankComparer();
        // The display order is whatever GuildRankComparer defines, and a row's index i is its
        // position after sorting.
        list.Sort(comparer);
        for (i = 0; i < list.Count; i++)
        {
            GameObject listItem;
            SGuildListInfo info = list[i] as SGuildListInfo;
            listItem = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_21GuildRankList);
            SpriteLink link = listItem.GetComponent<SpriteLink>();
            // Each row is inserted at position i, and the same i is passed as callback data below
            // so the async callback finds this exact row.
            scrollList.InsertItem(listItem.GetComponent<UIListItemContainer>(), i);
            GuildBaseInfoRecvDelegate reciver = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(info.dwGuildId, Consts.INVALID_ROLEID, reciver, i);
        }

        //second: scroll to the first item in limited time.
        scrollList.ScrollToItem(0, 0.5f);
    }

    /**
     * recv guild's base info.
     */
    private void OnGuildBaseInfoRecv(SGuildDisplayInfo info, object data)
    {
        // data is the boxed row index given in OnRecvRankList; the cast fails for any other type.
        int index = (int)data;
        if (null == scrollList)
        {
            return;
        }
        GameObject obj = scrollList.GetItem(index).gameObject;
        if (null == obj)
        {
            return;
        }

        SpriteLink link = obj.GetComponent<SpriteLink>();
        SpriteText text = link.GetSpriteText("guildName");
        LanguageManager.Instance().SetSpriteText(text, Utility.BytesToString(info.szName));
        
        text = link.GetSpriteText("guildLevel");
        text.Text = string.Empty + info.byLevel;

        text = link.GetSpriteText("members");
        text.Text = string.Empty + info.wMemberCount;

        text = link.GetSpriteText("intergral");
        text.Text = string.Empty + info.dwIntegral;

        text = link.GetSpriteText("activeRate");
        text.Text = string.Empty + info.dwActivity;

        text = link.GetSpriteText("attack");
        // Attack and defence rates are shown only when activity reaches MIN_ACTIVITY; below it
        // both read "0%" whatever wAPRate or wDPRate hold.
        if (info.dwActivity >= Consts.MIN_ACTIVITY)
        {
            text.Text = string.Empty + info.wAPRate + "%";
        }
        else
        {
            text.Text = "0%";
        }

        text = link.GetSpriteText("denfence");
        if (info.dwActivity >= Consts.MIN_ACTIVITY)
        {
            text.Text = string.Empty + info.wDPRate + "%";
        }
        else
        {
            text.Text = "0%";
        }

        UIButton btn = link.GetButton("iconBtn");
        EZValueChangedDelegate valueChangeClick = new EZValueChangedDelegate(OnClickView);
        btn.SetValueChangedDelegate(valueChangeClick);
        // OnClickView unboxes this value as uint, so what is stored here must be a uint.
        btn.Data = info.dwGuildId;

        PackedSprite background = link.GetPackedSprite("BGColor");
        // The player's own guild gets the SELF_RANK_BG row colour.
        if (info.dwGuildId == Hero.Instance().GuildId)
        {
            background.Color = Consts.SELF_RANK_BG;
        }
        else
        {
            background.Color = Consts.OTHER_RANK_BG;
        }

        PlayerBaseInfoRecvDelegate PlayerInfoReciver = new PlayerBaseInfoRecvDelegate(OnRecvPlayerBaseInfo);
        // Forwards the same row index so the creator's details land on this guild's row.
        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(info.dwCreatorId, PlayerInfoReciver, index);
    }

    /**
     * recv player's base info.
     */
    private void OnRecvPlayerBaseInfo(SPlayerBaseInfo playerInfo, object data)
    {
        int index = (int)data;
        if (null == scrollList)
        {
            return;
        }
        GameObject obj = scrollList.GetItem(index).gameObject;
        if (null == obj)
        {
            return;
        }

        SpriteLink link = obj.GetComponent<SpriteLink>();
        SpriteText text = link.GetSpriteText("level");
        text.Text = string.Empty + playerInfo.stInfo.wLevel;

        text = link.GetSpriteText("createrName");
        LanguageManager.Instance().SetSpriteText(text, Utility.BytesToString(playerInfo.stInfo.szName));

        PackedSprite head = link.GetPackedSprite("headIcon");
        // The head object is switched on for the frame setup below and put back to its earlier
        // state at the end.
        bool active = head.gameObject.active;
        if (!active)
        {
            head.gameObject.SetActiveRecursively(true);
        }
        head.PlayAnim(0);
        head.PauseAnim();
        // Shows a default avatar frame picked from gender and race until the custom image material
        // arrives.
        head.SetCurFrame(Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));
        MaterialLoadedDelegate imageLoaded = new MaterialLoadedDelegate(OnHeadIconLoaded);
        // The head sprite is passed as callback data so OnHeadIconLoaded knows which sprite gets
        // the material.
        ImageManager.Instance().GetMaterial(Utility.BytesToString(playerInfo.stInfo.szImage), imageLoaded, head);

        //last: set active to false if needed.
        if (!active)
        {
            head.gameObject.SetActiveRecursively(false);
        }
    }

    private void OnHeadIconLoaded(Material material, object obj)
    {
        if (null == obj)
        {
            return;
        }
        PackedSprite sprite = obj as PackedSprite;
        if (null != sprite)
        {
            sprite.SetMaterial(material);
            // UVs are set to span the whole 0 to 1 range of the loaded material.
            sprite.SetUVs(new Rect(0f, 0f, 1f, 1f));
        }
    }

    private void OnClickView(IUIObject sender)
    {
        UIButton btn = sender as UIButton;
        uint guildId = (uint)btn.Data;

        Utility.DebugStr("On thumbnail click, guildId: " + guildId);
        // Clicking the player's own guild does nothing.
        if (guildId == Hero.Instance().GuildId)
        {
            return;
        }

        // If no panel object comes back, an error is logged and no guild query is sent.
        GameObject obj = MoveManager.Instance().PushShowObj(btn, Resources.Load(Consts.UIPrefabPath + Consts.UI_28ViewGuild) as GameObject);
        if (null != obj)
        {
            OtherGuildPanel panel = obj.GetComponent<OtherGuildPanel>();
            panel.SetInfo(GuildBaseInfoMgr.Instance().GetGuildInfo(guildId));
            OtherGuildPanelMgr.Instance().AddOtherPanel(guildId, obj);
        }
        else
        {
            Debug.LogError("What happened?");
            return;
        }

        PacketBuilder builder = new PacketBuilder();
        // The query goes out only after the new panel is registered with OtherGuildPanelMgr under
        // this guildId.
        GMNetManager.Instance().SendData(builder.CGQueryGuildInfoReq(guildId), builder.GetPacket());
    }
}
