/*
 * Lists the guild's pending join applications and lets the player approve or deny them.
 * ShowContent asks the server for the hero's guild list, OnRecvApplicationList stores the reply in
 * applies, and Refersh rebuilds one pooled row per stored entry. Each row's buttons carry the
 * applicant's role id. Names and levels arrive later through OtherPlayerBaseInfoMgr, which is
 * handed the row itself so the callback knows which row to fill.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The guild's join applications (tab of the members panel, shown to the president and vice
/// presidents): one row per applicant with approve and deny buttons.
/// </summary>
public class ApplicationContainer : IContainer
{
    private static IContainer instance;
    private SpriteLink spriteLink;
    private UIScrollList scrollList;
    private ArrayList applies = new ArrayList();	// SGuildJoinApply in the server's order

    void Awake()
    {
        instance = this;
    }

    public static IContainer Instance()
    {
        return instance;
    }

    void OnDestroy()
    {
        if (scrollList != null)
        {
            PoolManager.Instance().ClearScrollList(scrollList);
        }
    }

    public override void ShowContent()
    {
        base.ShowContent();
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGGuildJoinListReq(Hero.Instance().GuildId), builder.GetPacket());
    }

    public void OnRecvApplicationList(GC_GUILD_JOIN_LIST_ACK data)
    {
        applies.Clear();
        // Both bounds are checked, so a count larger than the array cannot index past it: wCount 5
        // with 3 entries stores 3.
        for (int i = 0; i < data.wCount && i < data.stApplies.Length; i++)
        {
            applies.Add(data.stApplies[i]);
        }
        Refersh();
    }

    public void RemoveOne(uint roleId)
    {
        // Walking backwards keeps RemoveAt from skipping the element that slides into the freed
        // index, so every entry with this role id is removed.
        for (int i = applies.Count - 1; i >= 0; i--)
        {
            if ((applies[i] as SGuildJoinApply).dwRoleId == roleId)
            {
                applies.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Rebuilds the rows from the applications kept; names come from OtherPlayerBaseInfoMgr.
    /// </summary>
    public void Refersh()
    {
        if (spriteLink == null)
        {
            spriteLink = gameObject.GetComponent<SpriteLink>();
            scrollList = spriteLink.GetScroll("applyList");
        }
        // The rows are rebuilt from scratch each time, so the old rows go back to the pool first.
        PoolManager.Instance().ClearScrollList(scrollList);
        for (int i = 0; i < applies.Count; i++)
        {
            SGuildJoinApply apply = applies[i] as SGuildJoinApply;
            GameObject row = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_41GuildApplyList);
            SpriteLink link = row.GetComponent<SpriteLink>();
            // A pooled row can still show a previous applicant's name and level, so they are
            // cleared until the lookup answers.
            link.GetSpriteText("name").Text = string.Empty;
            link.GetSpriteText("level").Text = string.Empty;
            link.GetSpriteText("applyTime").Text = Utility.UTCToTimeString((int)apply.dwApplyTime, Consts.DATE_MINUTE);
            UIButton btn = link.GetButton("approveBtn");
            // The role id is stored on the button and cast back to uint by the click handlers.
            btn.Data = apply.dwRoleId;
            btn.SetValueChangedDelegate(new EZValueChangedDelegate(OnClickApprove));
            btn = link.GetButton("denyBtn");
            btn.Data = apply.dwRoleId;
            btn.SetValueChangedDelegate(new EZValueChangedDelegate(OnClickDeny));
            scrollList.InsertItem(row.GetComponent<UIListItemContainer>(), i);
            // The row is passed as the callback's data, so each reply fills only the row it was
            // asked for.
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(apply.dwRoleId, new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv), row);
        }
    }

    private void OnPlayerBaseInfoRecv(SPlayerBaseInfo playerInfo, object data)
    {
        GameObject row = data as GameObject;
        // Without a row there is nothing to fill, so the reply is dropped.
        if (row == null)
        {
            return;
        }
        SpriteLink link = row.GetComponent<SpriteLink>();
        LanguageManager.Instance().SetSpriteText(link.GetSpriteText("name"), Utility.BytesToString(playerInfo.stInfo.szName));
        link.GetSpriteText("level").Text = "" + playerInfo.stInfo.wLevel;
    }

    /// <summary>
    /// GMNetManager removes the applicant when the approve ack comes.
    /// </summary>
    private void OnClickApprove(IUIObject sender)
    {
        (sender as UIButton).controlIsEnabled = false;
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGGuildJoinApprove(Hero.Instance().GuildId, (uint)((IEZDragDrop)sender).Data), builder.GetPacket());
    }

    /// <summary>
    /// A denial has no reply, so the applicant goes at once.
    /// </summary>
    private void OnClickDeny(IUIObject sender)
    {
        uint roleId = (uint)((IEZDragDrop)sender).Data;
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGGuildJoinDeny(Hero.Instance().GuildId, roleId), builder.GetPacket());
        RemoveOne(roleId);
        Refersh();
    }
}
