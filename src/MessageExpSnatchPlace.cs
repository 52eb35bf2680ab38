/*
 * Builds one list row for an NTF_ExpSnatchPlace notice with the same steps as the battle notice
 * rows. SetInfo stores the record, CreateShowObj fills the time and text and asks for the other
 * player's base info, and the callbacks fill name, level, guild and avatar later. The record's
 * byType picks the text and decides whether the battle button is shown at all: only type 25 shows
 * it, and it is enabled only once the per-opponent cooldown is over. Update repeats that choice
 * about once a second. Clicking the buttons opens the player's comparison panel or sends a fight
 * request.
 */
using UnityEngine;

public class MessageExpSnatchPlace : IMessage
{
	/// <summary>
	/// Seconds between the visibility and cooldown rechecks in Update.
	/// </summary>
	private const float CHECK_TIME = 1.0f;
	private NTF_ExpSnatchPlace info = new NTF_ExpSnatchPlace();
	private UIButton battleBtn;
	private SpriteLink spriteLink;
	/// <summary>
	/// Time gathered toward the next recheck; the part past CHECK_TIME is kept.
	/// </summary>
	private float m_fElapse;
	public MessageExpSnatchPlace()
	{
	}
	public override ENMessageType GetMsgType()
	{
		return ENMessageType.Message_Battle;
	}
	public override void SetInfo(uint sendTime, object obj)
	{
		// Must run before CreateShowObj; obj has to be an NTF_ExpSnatchPlace or null, or the cast
		// throws.
		info = (NTF_ExpSnatchPlace) obj;
		messageTime = (int) sendTime;
	}
	public override GameObject CreateShowObj(string prefab)
	{
		base.CreateShowObj(prefab);
		spriteLink = ShowObj.GetComponent<SpriteLink>();
		SpriteText spriteText = spriteLink.GetSpriteText("time");
		spriteText.Text = "" + Utility.UTCToTimeString(messageTime, Consts.DATE_SECOND);
		PackedSprite packedMaterial = spriteLink.GetPackedSprite("Sys");
		// Zero scale hides the "Sys" sprite without removing it.
		packedMaterial.gameObject.transform.localScale = Vector3.zero;
		Transform headObj = spriteLink.GetTransform("headObj");
		headObj.gameObject.transform.localScale = new Vector3(0.95f, 0.95f, 1.0f);
		spriteText = spriteLink.GetSpriteText("info");
		// Type 24 picks its text from byWin, and byWin values other than 0 or 1 leave the text
		// unset; type 25 uses its own text; any other type leaves the info text unchanged.
		if (info.byType == 24)
		{
			if (info.byWin == 0)
			{
				LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "message.expSnatch.attackedButWin", null);
			}
			else if (info.byWin == 1)
			{
				LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "message.expSnatch.attackedAndLost", null);
			}
		}
		else if (info.byType == 25)
		{
			LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "message.expSnatch.hpLow", null);
		}
		// These fields stay blank until OnRecvPlayerBaseInfo fills them.
		spriteText = spriteLink.GetSpriteText("name");
		spriteText.Text = "";
		spriteText = spriteLink.GetSpriteText("level");
		spriteText.Text = "";
		spriteText = spriteLink.GetSpriteText("guildName");
		spriteText.Text = "";
		battleBtn = spriteLink.GetButton("battleBtn");
		// Zero scale hides the button for every type except 25; for type 25 it is shown, and it
		// gets its handler and role id only once the cooldown for this role is over.
		if (info.byType != 25)
		{
			battleBtn.transform.localScale = Vector3.zero;
		}
		else
		{
			battleBtn.transform.localScale = Vector3.one;
			if (BattleTimeSaveFile.Instance().isCdTimeOver(info.dwRoleId))
			{
				battleBtn.controlIsEnabled = true;
				EZValueChangedDelegate eh = new EZValueChangedDelegate(OnClickBattle);
				battleBtn.Data = info.dwRoleId;
				battleBtn.SetValueChangedDelegate(eh);
			}
			else
			{
				battleBtn.controlIsEnabled = false;
			}
		}
		PlayerBaseInfoRecvDelegate pd = new PlayerBaseInfoRecvDelegate(OnRecvPlayerBaseInfo);
		// The row is filled later through OnRecvPlayerBaseInfo.
		OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(info.dwRoleId, pd, null);
		return ShowObj;
	}
	public void OnRecvPlayerBaseInfo(SPlayerBaseInfo playerInfo, object obj)
	{
		// Skips the callback when no row has been built.
		if (spriteLink == null)
		{
			return;
		}
		SpriteText spriteText = spriteLink.GetSpriteText("guildName");
		// 0 and Consts.INVALID_GUILDID both mean no guild; any other id starts a guild lookup that
		// OnGuildBaseInfoRecv answers.
		if (playerInfo.stInfo.dwGuildId != 0 && playerInfo.stInfo.dwGuildId != Consts.INVALID_GUILDID)
		{
			GuildBaseInfoRecvDelegate _del = OnGuildBaseInfoRecv;
			GuildBaseInfoMgr.Instance().GetGuildBaseInfo(playerInfo.stInfo.dwGuildId, playerInfo.stInfo.dwRoleId, _del, null);
		}
		else
		{
			LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "static.noGuild", null);
		}
		SpriteText nameText = spriteLink.GetSpriteText("name");
		LanguageManager.Instance().SetSpriteText(nameText, Utility.BytesToString(playerInfo.stInfo.szName));
		nameText = spriteLink.GetSpriteText("level");
		nameText.Text = "" + playerInfo.stInfo.wLevel;
		PackedSprite headSprite = spriteLink.GetPackedSprite("headIcon");
		// An inactive head sprite is switched on for the animation and material calls, then set
		// back to its earlier state.
		bool active = headSprite.gameObject.active;
		if (!active)
		{
			headSprite.gameObject.SetActiveRecursively(true);
		}
		headSprite.PlayAnim(0);
		headSprite.PauseAnim();
		headSprite.SetCurFrame(Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));
		MaterialLoadedDelegate callback = new MaterialLoadedDelegate(OnHeadIconLoaded);
		// Passing headSprite as state tells OnHeadIconLoaded which sprite gets the material.
		ImageManager.Instance().GetMaterial(Utility.BytesToString(playerInfo.stInfo.szImage), callback, headSprite);
		if (!active)
		{
			headSprite.gameObject.SetActiveRecursively(false);
		}
		UIButton iconBtn = spriteLink.GetButton("iconBtn");
		EZValueChangedDelegate eh = new EZValueChangedDelegate(OnClickView);
		iconBtn.Data = playerInfo.stInfo.dwRoleId;
		iconBtn.SetValueChangedDelegate(eh);
	}
	private void OnGuildBaseInfoRecv(SGuildDisplayInfo guildInfo, object obj)
	{
		if (spriteLink == null)
		{
			return;
		}
		SpriteText levelText = spriteLink.GetSpriteText("guildName");
		LanguageManager.Instance().SetSpriteText(levelText, Utility.BytesToString(guildInfo.szName));
	}
	private void OnHeadIconLoaded(Material material, object obj)
	{
		if (obj == null)
		{
			return;
		}
		PackedSprite pMaterial = obj as PackedSprite;
		if (null != pMaterial)
		{
			pMaterial.SetMaterial(material);
			// Full-texture UVs make the loaded image cover the sprite.
			pMaterial.SetUVs(new Rect(0f, 0f, 1f, 1f));
		}
	}
	public void Update()
	{
		if (ShowObj != null)
		{
			// Nothing runs until CreateShowObj has built the row and its button.
			if (battleBtn == null)
			{
				return;
			}
			m_fElapse += Time.deltaTime;
			// The remainder is kept: 1.2 s elapsed starts a recheck and leaves 0.2 s.
			if (m_fElapse >= CHECK_TIME)
			{
				// Repeats the visibility rule from CreateShowObj, so a type-25 row becomes
				// clickable once its cooldown ends.
				if (info.byType != 25)
				{
					battleBtn.transform.localScale = Vector3.zero;
				}
				else
				{
					battleBtn.transform.localScale = Vector3.one;
					bool enabled = BattleTimeSaveFile.Instance().isCdTimeOver(info.dwRoleId);
					if (enabled)
					{
						battleBtn.controlIsEnabled = true;
						EZValueChangedDelegate eh = new EZValueChangedDelegate(OnClickBattle);
						battleBtn.Data = info.dwRoleId;
						battleBtn.SetValueChangedDelegate(eh);
					}
					else
					{
						battleBtn.controlIsEnabled = false;
					}
				}
				m_fElapse -= CHECK_TIME;
			}
		}
	}
	public void OnClickView(IUIObject sender)
	{
		UIButton btn = sender as UIButton;
		// Data holds the role id as a uint, which this cast requires.
		uint id = (uint)btn.Data;
		Utility.DebugStr("On thumbnail click, roleId: " + id);
		// Clicks on the player's own avatar are ignored.
		if (id == Hero.Instance().m_Info.dwRoleId)
		{
			return;
		}
		// The info query goes out only after a comparison panel was created for this id.
		GameObject go = MoveManager.Instance().PushShowObj(btn, OtherPlayerMgr.Instance().roleComparePrefab);
		if (go != null)
		{
			OtherPlayerMgr.Instance().AddOtherPanel(id, go);
		}
		else
		{
			Debug.LogError("What happened?");
			return;
		}
		PacketBuilder builder = new PacketBuilder();
		GMNetManager.Instance().SendData(builder.CGQueryPlayerInfoReq(id, 1), builder.GetPacket());
	}
	public void OnClickBattle(IUIObject sender)
	{
		UIButton btn = sender as UIButton;
		// Role id that was put on the button as a uint when the button was bound.
		uint id = (uint)btn.Data;
		PacketBuilder builder = new PacketBuilder();
		GMNetManager.Instance().SendData(builder.CGFightReq(id, 1), builder.GetPacket());
	}
}
