/*
 * Builds one mercenary notice row. SetInfo stores the notice and its time. CreateShowObj fills in
 * the time and asks OtherPlayerBaseInfoMgr for the other player's base info, passing
 * OnRecvPlayerBaseInfo as the callback. That callback then fills in the name, level, head icon and
 * the event sentence. SetInfo must run before CreateShowObj, because the other player's id is read
 * from info.
 */
using UnityEngine;

/// <summary>
/// Notice row of a mercenary event (Res_13InfoList_Hire): byType 5 fired, 6 hired, 7 bought by a
/// new owner. The other player is the owner, or the mercenary when the hero is the owner.
/// </summary>
public class MessageMercenary : IMessage
{
	private NTF_Mercenary info = new NTF_Mercenary();
	private SpriteLink spriteLink;

	public override ENMessageType GetMsgType()
	{
		return ENMessageType.Message_Friend;
	}

	public override void SetInfo(uint sendTime, object obj)
	{
		info = (NTF_Mercenary)obj;
		messageTime = (int)sendTime;
	}

	public override GameObject CreateShowObj(string prefab)
	{
		base.CreateShowObj(prefab);
		spriteLink = ShowObj.GetComponent<SpriteLink>();
		spriteLink.GetSpriteText("time").Text = Utility.UTCToTimeString(messageTime, Consts.DATE_SECOND);

		// The hero's own id is never looked up: if the hero is not the owner, the owner is shown;
		// if the hero is the owner, the mercenary is shown. For example, with owner 12 and hero 7
		// the id looked up is 12.
		uint otherId = info.dwOwnerId != Hero.Instance().RoleId ? info.dwOwnerId : info.dwMercenaryId;
		OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(otherId, new PlayerBaseInfoRecvDelegate(OnRecvPlayerBaseInfo));
		return ShowObj;
	}

	public void OnRecvPlayerBaseInfo(SPlayerBaseInfo playerInfo, object obj)
	{
		if (spriteLink == null)
		{
			return;
		}
		string name = Utility.BytesToString(playerInfo.stInfo.szName);
		LanguageManager.Instance().SetSpriteText(spriteLink.GetSpriteText("name"), name);
		spriteLink.GetSpriteText("level").Text = "" + playerInfo.stInfo.wLevel;

		PackedSprite headIcon = spriteLink.GetPackedSprite("headIcon");
		// Animation 0 is started and paused, so SetCurFrame holds the icon on the one frame picked
		// by gender and race.
		headIcon.PlayAnim(0);
		headIcon.PauseAnim();
		headIcon.SetCurFrame(Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));

		string textId;
		switch (info.byType)
		{
			case (byte)ENMercenaryNtfType.ENMercenaryNtf_RequestAdd:
				textId = "static.mercenaryFired";
				break;
			case (byte)ENMercenaryNtfType.ENMercenaryNtf_AddingSucceeded:
				textId = "static.mercenaryHired";
				break;
			// Any byType other than the two cases above takes the bought text, not only 7.
			default:
				textId = "static.mercenaryBought";
				break;
		}
		// These fill {0}, {1} and {2} of the chosen text, in this order: name, price, gold.
		object[] param = { name, info.qwPrice, info.qwGold };
		LanguageManager.Instance().SetSpriteTextWithStringId(spriteLink.GetSpriteText("info"), textId, param);
	}
}
