using System.Collections;
using UnityEngine;

/// <summary>
/// Guild screen of a hero without a guild (UI_26GuildRank_NoGuild): the guilds to apply to, and a
/// dialog to found one. The twin of InGuildPanel.
/// </summary>
public class NotInGuildPanel : MonoBehaviour
{
    private static NotInGuildPanel instance;
    private SpriteLink spriteLink;
    private UIScrollList scrollList;
    private GameObject createObj;
    private UITextField guildNameField;

    void Awake()
    {
        instance = this;
    }

    public static NotInGuildPanel Instance()
    {
        return instance;
    }

    void Start()
    {
        FetchLinks();
        MoveManager.Instance().AddCloseBtn(spriteLink.GetButton("closeBtn"));
        UIButton createBtn = spriteLink.GetButton("createBtn");
        createBtn.scriptWithMethodToInvoke = this;
        createBtn.methodToInvoke = "OnClickCreate";

        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGGuildListReq(), builder.GetPacket());
    }

    // The list reply can come before Start.
    private void FetchLinks()
    {
        if (spriteLink == null)
        {
            spriteLink = gameObject.GetComponent<SpriteLink>();
            scrollList = spriteLink.GetScroll("guildList");
        }
    }

    void OnDestroy()
    {
        if (scrollList != null)
        {
            PoolManager.Instance().ClearScrollList(scrollList);
        }
    }

    /// <summary>
    /// One row per guild, in the server's order; names and creators come from GuildBaseInfoMgr.
    /// </summary>
    public void OnRecvGuildList(GC_GUILD_LIST_ACK data)
    {
        FetchLinks();
        PoolManager.Instance().ClearScrollList(scrollList);
        for (int i = 0; i < data.wCount; i++)
        {
            SGuildListInfo info = data.stGuildList[i];
            GameObject row = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_22GuildList_join);
            SpriteLink link = row.GetComponent<SpriteLink>();
            link.GetSpriteText("guildLevel").Text = "" + info.byLevel;
            link.GetSpriteText("members").Text = "" + info.wMemberSum;
            link.GetSpriteText("guildName").Text = string.Empty;
            UIButton joinBtn = link.GetButton("joinBtn");
            joinBtn.Data = info.dwGuildId;
            joinBtn.controlIsEnabled = true;
            joinBtn.SetValueChangedDelegate(new EZValueChangedDelegate(OnClickJoin));
            scrollList.InsertItem(row.GetComponent<UIListItemContainer>(), i);
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(info.dwGuildId, Consts.INVALID_ROLEID,
                new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv), row);
        }
        scrollList.ScrollToItem(0, 0.5f);
    }

    private void OnGuildBaseInfoRecv(SGuildDisplayInfo info, object data)
    {
        GameObject row = data as GameObject;
        if (row == null)
        {
            return;
        }
        SpriteText text = row.GetComponent<SpriteLink>().GetSpriteText("guildName");
        LanguageManager.Instance().SetSpriteText(text, Utility.BytesToString(info.szName));
    }

    /// <summary>
    /// The server sends no reply to an application; the button stays off so it is sent once.
    /// </summary>
    private void OnClickJoin(IUIObject sender)
    {
        UIButton btn = sender as UIButton;
        btn.controlIsEnabled = false;
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGGuildJoinApply((uint)btn.Data), builder.GetPacket());
        UnityEngine.Object obj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_35ApplySucceed);
        if (obj != null)
        {
            GameObject effect = Instantiate(obj) as GameObject;
            effect.transform.localPosition = new Vector3(0, 0, -850);
        }
    }

    private void OnClickCreate()
    {
        if (createObj)
        {
            return;
        }
        createObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_27CreateGuild)) as GameObject;
        SpriteLink link = createObj.GetComponent<SpriteLink>();
        guildNameField = link.GetTextField("guildName");
        UIButton okBtn = link.GetButton("okBtn");
        okBtn.scriptWithMethodToInvoke = this;
        okBtn.methodToInvoke = "OnClickCreateOK";
        ModuleDialogManager.Instance().ShowCustomModuleDialog(createObj, link.GetButton("closeBtn"));
    }

    private void OnClickCreateOK()
    {
        if (guildNameField == null || guildNameField.Text == string.Empty)
        {
            return;
        }
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGCreateGuildReq(guildNameField.Text), builder.GetPacket());
    }

    /// <summary>
    /// GMNetManager has shown the error or the founding effect; on success the panels close and
    /// the new guild id is asked for, which opens the guild screen.
    /// </summary>
    public void OnRecvCreateAck(GC_CREATE_GUILD_ACK data)
    {
        if (data.dwErrCode != 0)
        {
            return;
        }
        ModuleDialogManager.Instance().CloseDialog();
        MoveManager.Instance().CloseAll();
        // The panel goes at the end of the frame; the id's reply may come first and must open the guild.
        instance = null;
        Hero.Instance().SendGuildIdReq();
    }
}
