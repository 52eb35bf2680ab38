/*
 * Shows the hero's guild member count against the maximum for the guild's level, and hides the
 * application list for lower positions. MemberContainer calls Refresh after a new member list
 * arrives.
 */
using UnityEngine;

public class MemberPanel : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake; callers test it before use because no panel may be open.
	/// </summary>
	private static MemberPanel instance;

	private SpriteText members;

	public static MemberPanel Instance()
	{
		return instance;
	}
	
	void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		SpriteLink spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;

		UIButton closeButton = spriteLink.GetButton("closeBtn");
		// Closing is left to MoveManager, which gets the close button.
		MoveManager.Instance().AddCloseBtn(closeButton);

		members = spriteLink.GetSpriteText("members");

		// Example: 12 members in a guild whose level template allows 30 shows "12/30".
		members.Text = GuildBaseInfoMgr.Instance().GetGuildInfo(Hero.Instance().GuildId).wMemberCount + "/" + 
			ConfigInstance.Instance().GetGuildTemplate(GuildBaseInfoMgr.Instance().GetGuildInfo(Hero.Instance().GuildId).byLevel).wMaxPeople;
		
		// The apply tab and list are hidden for any position whose enum value is below Vice.
		if ((int)InGuildPanel.Instance().Pos < (int)EGuildPosition.GuildPosition_Vice)
		{
			UIRadioBtn applyRadioBtn = spriteLink.GetRadioBtn("applyListBtn");
			applyRadioBtn.gameObject.SetActiveRecursively(false);
			UIScrollList applyScroll = spriteLink.GetScroll("applyList");
			applyScroll.gameObject.SetActiveRecursively(false);
		}
	}

	public void Refresh()
	{
		// members is null until Start has run, and the guild info may be missing, so either case
		// leaves the text unchanged.
		if (members != null)
		{
			SGuildDisplayInfo info = GuildBaseInfoMgr.Instance().GetGuildInfo(Hero.Instance().GuildId);				// hero's guild info
			if (info == null)
			{
				return;
			}
			members.Text = info.wMemberCount + "/" + ConfigInstance.Instance().GetGuildTemplate(info.byLevel).wMaxPeople;
		}
	}
}
