using UnityEngine;

/// <summary>
/// Another guild's info panel (UI_28ViewGuild). Callers fill it from GuildBaseInfoMgr's cache
/// right after pushing it (null when not cached yet); OtherGuildPanelMgr refills it when the
/// server's guild info arrives.
/// </summary>
public class OtherGuildPanel : MonoBehaviour
{
    private SpriteLink spriteLink;
    private uint creatorId;

    void Start()
    {
        MoveManager.Instance().AddCloseBtn(Link.GetButton("closeBtn"));
    }

    // SetInfo comes before Start.
    private SpriteLink Link
    {
        get
        {
            if (spriteLink == null)
            {
                spriteLink = gameObject.GetComponent<SpriteLink>();
            }
            return spriteLink;
        }
    }

    public void SetInfo(SGuildDisplayInfo info)
    {
        if (info == null)
        {
            return;
        }
        LanguageManager.Instance().SetSpriteText(Link.GetSpriteText("guildName"), Utility.BytesToString(info.szName));
        LanguageManager.Instance().SetSpriteText(Link.GetSpriteText("guildPost"), Utility.BytesToString(info.stBulletin.szBulletin));
        Link.GetSpriteText("guildLv").Text = "" + info.byLevel;
        Link.GetSpriteText("membersNum").Text = "" + info.wMemberCount;
        Link.GetSpriteText("activeRate").Text = "" + info.dwActivity;
        Link.GetSpriteText("intergral").Text = "" + info.dwIntegral;
        // Below the activity threshold every bonus counts as 0%, as in InGuildPanel.
        bool active = info.dwActivity >= Consts.MIN_ACTIVITY;
        Link.GetSpriteText("attackBonus").Text = (active ? info.wAPRate : 0) + "%";
        Link.GetSpriteText("defenceBonus").Text = (active ? info.wDPRate : 0) + "%";
        Link.GetSpriteText("crit").Text = (active ? info.wCritical : 0) + "%";
        Link.GetSpriteText("dodge").Text = (active ? info.wMiss : 0) + "%";

        if (creatorId != info.dwCreatorId)
        {
            creatorId = info.dwCreatorId;
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(creatorId, new PlayerBaseInfoRecvDelegate(OnCreatorInfoRecv), null);
        }
    }

    private void OnCreatorInfoRecv(SPlayerBaseInfo playerInfo, object obj)
    {
        if (this == null)
        {
            return;
        }
        Link.GetSpriteText("guildMasterLv").Text = "" + playerInfo.stInfo.wLevel;
        LanguageManager.Instance().SetSpriteText(Link.GetSpriteText("createrName"), Utility.BytesToString(playerInfo.stInfo.szName));
    }
}
