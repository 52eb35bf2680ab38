/*
 * Shows a ranking of guilds by credit for the guild war. ShowContent sends a rank request, and
 * OnRecvGuildRank rebuilds the scroll list from the reply, sorted with the highest credit first.
 * Each row is then filled in stages through asynchronous lookups that carry the row index as user
 * data. Guild base info supplies the name, level, view button and background colour. The guild
 * creator's player info then supplies the avatar frame, and a loaded material completes the head
 * icon. The static hasEntered flag records whether the content is shown and is shared by every
 * instance.
 */
using UnityEngine;
using System.Collections;

//王国之战成绩表
public class GuildNewWarGuildCredit : IContainer
{
    //////////////////////////////////////////////////////////////////
    /// UI参数
    private UIScrollList scrollList;

    /// <summary>
    /// Static, so the flag is shared across instances; ShowContent sets it true, HideContent sets
    /// it false, and HasEntered reads or overwrites it.
    /// </summary>
    private static bool hasEntered=false;

    public class CreditComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            // Sorts by descending dwCredit because x is subtracted from y: for credits 50 and 80,
            // Compare(50, 80) is 30, so the entry with 80 sorts first.
            return (int)((y as GUILD_RANK_INFO).dwCredit - (x as GUILD_RANK_INFO).dwCredit);
        }
    }

    /// <summary>
    /// Set in Awake, so Instance returns the most recently awakened panel, or null before any has
    /// awoken.
    /// </summary>
    private static IContainer instance = null;

    void Awake()
    {
        instance = this;
    }

    public static IContainer Instance() { return instance; }

    public bool HasEntered
    {
        get
        {
            return hasEntered;
        }
        set
        {
            hasEntered = value;
        }
    }

    void Start()
    {
        SpriteLink Link = gameObject.GetComponent<SpriteLink>();

        // The list named guildNoteList holds one pooled row per ranked guild.
        scrollList = Link.GetScroll("guildNoteList");
    }

    void OnDestroy()
    {
        ReleaseObjs();
    }

    void ReleaseObjs()
    {
        // Skipped when Start never ran and scrollList is still null; otherwise every row goes back
        // to the PoolManager.
        if (scrollList == null)
            return;

        PoolManager.Instance().ClearScrollList(scrollList);
    }


    public void OnRecvGuildRank(GC_ACTIVITY_GUILD_RANK_ACK Data)
    {
        // Old rows are cleared first, so a repeated reply replaces the list rather than appending
        // to it.
        scrollList.ClearList(true);

        GameObject node = null;

        SpriteLink spriteLink = null;
        ArrayList toSortList = new ArrayList();

        // Only the dwPageGuildsNum entries of this page are read; dwTotalGuildsNum counts all pages.
        for (int i = 0; i < Data.dwPageGuildsNum; i++)
            toSortList.Add(Data.stPageGuildsData[i]);

        CreditComparer creditComp = new CreditComparer();

        toSortList.Sort(creditComp);

        for (int i = 0; i < toSortList.Count; ++i)
        {
            GUILD_RANK_INFO TopInfo = toSortList[i] as GUILD_RANK_INFO;

            node = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_72Wood_BattleReport);
            spriteLink = node.GetComponent<SpriteLink>();

            SpriteText spriteText = spriteLink.GetSpriteText("guildName");
            // The name stays blank until OnGuildBaseInfoRecv fills it for this row index.
            spriteText.Text = "";
            spriteText = spriteLink.GetSpriteText("credit");
            spriteText.Text = "" + TopInfo.dwCredit;
            spriteText = spriteLink.GetSpriteText("resource");
            spriteText.Text = "" + TopInfo.dwWood;
            spriteText = spriteLink.GetSpriteText("rank");

            PackedSprite top3Icon = spriteLink.GetPackedSprite("top3Icon");

            // The first three rows hide the numeric rank by scaling it to zero and show top3Icon
            // frozen on frame i; later rows show i + 1, so the fourth row (i = 3) reads 4.
            if (i >= 3)
            {
                spriteText.transform.localScale = Vector3.one;
                top3Icon.transform.localScale = Vector3.zero;

                spriteText.Text = "" + (i + 1);
            }
            else
            {
                spriteText.transform.localScale = Vector3.zero;
                top3Icon.transform.localScale = Vector3.one;

                top3Icon.PlayAnim(0);
                top3Icon.PauseAnim();
                top3Icon.SetCurFrame(i);
            }

            scrollList.AddItem(node);


            // The row index i is passed as user data so the callback can find this row again,
            // which relies on the list order staying as built here.
            GuildBaseInfoRecvDelegate OnRecvGuildBaseInfoDelegate = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);

            //请求对应的帮会信息回来，先不考虑执政官信息
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(TopInfo.dwGuildID, Consts.INVALID_ROLEID, OnRecvGuildBaseInfoDelegate, i);
        }

        // Scrolls back to the first, highest-credit row.
        scrollList.ScrollToItem(0, 0.5f);
    }


    void OnGuildBaseInfoRecv(SGuildDisplayInfo info, object obj)
    {
        // idx is the row index passed with the guild request in OnRecvGuildRank.
        int idx = (int)obj;

        if (null == scrollList)
            return;

        GameObject Item = scrollList.GetItem(idx).gameObject;

        if (Item == null)
            return;

        SpriteLink Link = Item.GetComponent<SpriteLink>();

        SpriteText spriteText = Link.GetSpriteText("guildName");
        LanguageManager.Instance().SetSpriteText(spriteText, Utility.BytesToString(info.szName));

        spriteText = Link.GetSpriteText("guildLevel");
        spriteText.Text = "" + info.byLevel;

        UIButton btnView = Link.GetButton("iconBtn");

        // 绑定查看帮会事件。	
        EZValueChangedDelegate del = new EZValueChangedDelegate(OnClickView);
        btnView.SetValueChangedDelegate(del);
        // The guild id stored on the button is read back by OnClickView.
        btnView.Data = info.dwGuildId;

        PackedSprite bg = Link.GetPackedSprite("BGColor");

        // Uses SELF_RANK_BG for the player's own guild and OTHER_RANK_BG for all others.
        if (info.dwGuildId == Hero.Instance().GuildId)
        {
            bg.Color = Consts.SELF_RANK_BG;
        }
        else
        {
            bg.Color = Consts.OTHER_RANK_BG;
        }


        PlayerBaseInfoRecvDelegate OnRecvPlayerInfoDelegate = new PlayerBaseInfoRecvDelegate(OnRecvPlayerBaseInfo);

        //等帮会信息都回来了，再请求对应的玩家信息
        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(info.dwCreatorId, OnRecvPlayerInfoDelegate, idx);
    }



    void OnRecvPlayerBaseInfo(SPlayerBaseInfo playerInfo, object data)
    {
        int idx = (int)data;

        if (scrollList == null)
            return;

        GameObject Item = scrollList.GetItem(idx).gameObject;

        if (Item == null)
            return;

        SpriteLink Link = Item.GetComponent<SpriteLink>();

        //拿到对应的头像   
        PackedSprite headIcon = Link.GetPackedSprite("headIcon");
        // An inactive icon is switched on for the frame and material setup and switched off
        // afterward, so its visibility is left as it was.
        bool b = headIcon.gameObject.active;

        if (!b)
            headIcon.gameObject.SetActiveRecursively(true);

        //播放头像
        headIcon.PlayAnim(0);
        headIcon.PauseAnim();

        // The frame index comes from gender and race through Consts.GetRoleAvatar.
        headIcon.SetCurFrame(Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));


        //找到对应头像图集
        MaterialLoadedDelegate del = new MaterialLoadedDelegate(OnHeadIconLoaded);
        // headIcon is passed as user data and receives the loaded material in OnHeadIconLoaded.
        ImageManager.Instance().GetMaterial(Utility.BytesToString(playerInfo.stInfo.szImage), del, headIcon);

        if (!b)
            headIcon.gameObject.SetActiveRecursively(false);
    }

    void OnHeadIconLoaded(Material material, object obj)
    {
        if (obj == null)
            return;

        PackedSprite headIcon = obj as PackedSprite;

        if (null != headIcon)
        {
            headIcon.SetMaterial(material);
            // The UV rect 0,0,1,1 maps the whole material onto the sprite.
            headIcon.SetUVs(new Rect(0, 0, 1, 1));
        }
    }


    //查看帮会资料按钮
    void OnClickView(IUIObject sender)
    {
        UIButton button = (UIButton)sender;
        uint guildId = (uint)button.Data;
        Utility.DebugStr("On thumbnail click, guildId: " + guildId);

        if (guildId == Hero.Instance().GuildId)//自己的帮会，不会给查看
            return;

        // The view panel is filled from the cached guild info and registered under the guild id
        // before the query is sent; if the push returns null, the error is logged and no query is
        // sent.
        GameObject newObj = MoveManager.Instance().PushShowObj(button, Resources.Load(Consts.UIPrefabPath + Consts.UI_28ViewGuild) as GameObject);

        if (newObj != null)
        {
            OtherGuildPanel panel = newObj.GetComponent<OtherGuildPanel>();
            panel.SetInfo(GuildBaseInfoMgr.Instance().GetGuildInfo(guildId));

            OtherGuildPanelMgr.Instance().AddOtherPanel(guildId, newObj);
        }
        else
        {
            Debug.LogError("What happened?");
            return;
        }

        // 发送查看帮会信息协议。
        PacketBuilder Builder = new PacketBuilder();
        GMNetManager.Instance().SendData(Builder.CGQueryGuildInfoReq(guildId), Builder.GetPacket());
    }

    public override void HideContent()
    {
        base.HideContent();
        hasEntered = false;
    }

    public override void ShowContent()
    {
        base.ShowContent();

        // 发送协议请求数据
        PacketBuilder Builder = new PacketBuilder();
        uint dwRankType = 1;

        uint nMiniRank = 1;

        GMNetManager.Instance().SendData(Builder.CGActivityPlayerRankReq(dwRankType, nMiniRank, 0), Builder.GetPacket());

        hasEntered = true;
    }
}
