/*
 * Asks the server for the epic-war credit billboard when the tab is shown, and rebuilds the list
 * from the reply. The reply handler returns old rows to the pool, sorts the entries by credit, and
 * fills pooled rows with rank, credit and stones. Guild names arrive later through
 * GuildBaseInfoMgr, with each row passed as the callback's data so the name lands in that row.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Credit ranking of the guilds in the epic guild war (a tab of the war panel): guilds by credit,
/// highest first, with the stones they won; the top three show a medal. The sibling of
/// GuildNewWarGuildCredit.
/// </summary>
public class GuildEpicWarCreditRank : IContainer
{
    /// <summary>
    /// Awake sets this, so it refers to the most recently awakened instance.
    /// </summary>
    private static IContainer instance;
    private UIScrollList scrollList;

    private class CreditComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            // Comparing y to x gives highest first; for example, credits 500 and 300 put 500
            // first, and uint CompareTo cannot overflow as a subtraction would.
            return (y as SGuildFightBattleCredit).dwCredit.CompareTo((x as SGuildFightBattleCredit).dwCredit);
        }
    }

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
            // Returns the pooled rows before the panel goes away.
            PoolManager.Instance().ClearScrollList(scrollList);
        }
    }

    public override void ShowContent()
    {
        base.ShowContent();
        PacketBuilder pb = new PacketBuilder();
        GMNetManager.Instance().SendData(pb.CGGuildFightBattleCreditBillboardReq(), pb.GetPacket());
    }

    public void OnRecvGuildFightBattleCreditBillBoardAck(GC_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_ACK data)
    {
        if (scrollList == null)
        {
            // Looked up on the first reply rather than in Start.
            scrollList = gameObject.GetComponent<SpriteLink>().GetScroll("creditList");
        }
        PoolManager.Instance().ClearScrollList(scrollList);

        ArrayList list = new ArrayList();
        // Bounded by both the stated count and the array length, so a count larger than the array
        // reads no further than the array.
        for (int i = 0; i < data.stList.dwCount && i < data.stList.stList.Length; i++)
        {
            list.Add(data.stList.stList[i]);
        }
        list.Sort(new CreditComparer());

        for (int i = 0; i < list.Count; i++)
        {
            SGuildFightBattleCredit credit = list[i] as SGuildFightBattleCredit;
            GameObject row = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_65WarBattleReport);
            SpriteLink link = row.GetComponent<SpriteLink>();
            // Blanked because a pooled row may still carry a previous guild's name until the
            // lookup answers.
            link.GetSpriteText("guildName").Text = string.Empty;
            link.GetSpriteText("credit").Text = "" + credit.dwCredit;
            link.GetSpriteText("resource").Text = "" + credit.dwStonesGot;
            SpriteText rank = link.GetSpriteText("rank");
            PackedSprite top3Icon = link.GetPackedSprite("top3Icon");
            rank.Text = "" + (i + 1);
            // The first three rows (i from 0 to 2) hide the number by zero scale and show medal
            // frame i; later rows show the number, so i 4 shows "5".
            rank.transform.localScale = i >= 3 ? Vector3.one : Vector3.zero;
            top3Icon.transform.localScale = i >= 3 ? Vector3.zero : Vector3.one;
            top3Icon.PlayAnim(0);
            top3Icon.PauseAnim();
            top3Icon.SetCurFrame(i < 3 ? i : 0);
            link.GetPackedSprite("BGColor").Color = credit.dwGuildId == Hero.Instance().GuildId ? Consts.SELF_RANK_BG : Consts.OTHER_RANK_BG;
            scrollList.AddItem(row);
            // The row goes in as callback data; when the guild is cached, the name is written at
            // once, otherwise when the reply arrives.
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(credit.dwGuildId, Consts.INVALID_ROLEID,
                new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv), row);
        }
        // Scrolls back to the top entry after the refill.
        scrollList.ScrollToItem(0, 0.5f);
    }

    private void OnGuildBaseInfoRecv(SGuildDisplayInfo info, object obj)
    {
        GameObject row = obj as GameObject;
        // Unity's equality treats a destroyed GameObject as null, so a row destroyed before the
        // reply is skipped.
        if (row == null)
        {
            return;
        }
        SpriteText name = row.GetComponent<SpriteLink>().GetSpriteText("guildName");
        LanguageManager.Instance().SetSpriteText(name, Utility.BytesToString(info.szName));
    }
}
