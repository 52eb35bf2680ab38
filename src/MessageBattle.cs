/*
 * Builds one battle-notice row in the message list from an NTF_Fight record and keeps its battle
 * button in step with a per-opponent cooldown. The owning container calls SetInfo first and then
 * CreateShowObj, which fills the fixed text, asks for the opponent's base info and enables the
 * button if the cooldown is over. OnRecvPlayerBaseInfo and OnGuildBaseInfoRecv fill in name,
 * level, guild and avatar later, when those lookups answer. Update rechecks the cooldown about
 * once a second. Clicking the buttons opens the opponent's comparison panel or sends a fight
 * request for the stored role id.
 */
using UnityEngine;

public class MessageBattle : IMessage
{
	/// <summary>
	/// Seconds between cooldown rechecks in Update.
	/// </summary>
	private const float CHECK_TIME = 1.0f;
	private NTF_Fight info = new NTF_Fight();
	private UIButton battleBtn;
	private SpriteLink spriteLink;
	/// <summary>
	/// Seconds gathered since the last cooldown recheck; the part past CHECK_TIME carries over to
	/// the next recheck.
	/// </summary>
	private float m_fElapse;
	public MessageBattle()
	{
	}
	public override ENMessageType GetMsgType()
	{
		return ENMessageType.Message_Battle;
	}
	/// <summary>
	/// Must run before CreateShowObj, which reads both info and messageTime; a non-null obj of any
	/// type other than NTF_Fight makes the cast throw.
	/// </summary>
	public override void SetInfo(uint sendTime, object obj)
	{
		info = (NTF_Fight) obj;
		messageTime = (int) sendTime;
	}
	public override GameObject CreateShowObj(string prefab)
	{
		base.CreateShowObj(prefab);
		// The async callbacks test spriteLink, which is set here, before they touch the UI.
		spriteLink = ShowObj.GetComponent<SpriteLink>();
		SpriteText spriteText = spriteLink.GetSpriteText("time");
		spriteText.Text = "" + Utility.UTCToTimeString(messageTime, Consts.DATE_SECOND);
		PackedSprite packedMaterial = spriteLink.GetPackedSprite("Sys");
		// Zero scale hides the "Sys" sprite but leaves it in the prefab.
		packedMaterial.gameObject.transform.localScale = Vector3.zero;
		Transform headObj = spriteLink.GetTransform("headObj");
		headObj.gameObject.transform.localScale = new Vector3(0.95f, 0.95f, 1.0f);
		spriteText = spriteLink.GetSpriteText("info");
		// Net HP change shown in the text. For example, feedback 30 and hurt 50 give -20, shown as
		// "-20"; 50 and 30 give "+20"; equal values give "0" with no sign.
		int _deltaHp = (int) (info.dwHPFeedBack - info.dwHPHurt);
		string _hpString;
		if (_deltaHp > 0)
		{
			_hpString = "+" + _deltaHp;
		}
		else
		{
			_hpString = "" + _deltaHp;
		}
		int _gold = (int) info.qwGold;
		// byWin 0 selects the win text and 1 the loss text; any other value leaves the info text
		// as the prefab had it.
		if (info.byWin == 0)
		{
			LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "static.fightInfoWin", _gold, _hpString);
		}
		else if (info.byWin == 1)
		{
			LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "static.fightInfoLost", _gold, _hpString);
		}
		// Name, level and guild stay blank until OnRecvPlayerBaseInfo fills them.
		spriteText = spriteLink.GetSpriteText("name");
		spriteText.Text = "";
		spriteText = spriteLink.GetSpriteText("level");
		spriteText.Text = "";
		spriteText = spriteLink.GetSpriteText("guildName");
		spriteText.Text = "";
		battleBtn = spriteLink.GetButton("battleBtn");
		// The button gets its click handler and role id only when the cooldown for this opponent
		// is over; a row built during the cooldown is bound later by Update.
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
		PlayerBaseInfoRecvDelegate pd = new PlayerBaseInfoRecvDelegate(OnRecvPlayerBaseInfo);
		// The reply comes through OnRecvPlayerBaseInfo; CreateShowObj returns without waiting for
		// it.
		OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(info.dwRoleId, pd, null);
		return ShowObj;
	}
	public void OnRecvPlayerBaseInfo(SPlayerBaseInfo playerInfo, object obj)
	{
		// Skips the callback when no display row has been built for this message.
		if (spriteLink == null)
		{
			return;
		}
		SpriteText spriteText = spriteLink.GetSpriteText("guildName");
		// Both 0 and Consts.INVALID_GUILDID count as no guild; any other id starts a guild lookup,
		// and OnGuildBaseInfoRecv writes the name into the same text.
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
		// An inactive head sprite is switched on only for the frame and material calls below, then
		// set back to its earlier state.
		bool active = headSprite.gameObject.active;
		if (!active)
		{
			headSprite.gameObject.SetActiveRecursively(true);
		}
		headSprite.PlayAnim(0);
		headSprite.PauseAnim();
		// Shows the frame chosen from gender and race; OnHeadIconLoaded swaps in the loaded
		// material later.
		headSprite.SetCurFrame(Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));
		MaterialLoadedDelegate callback = new MaterialLoadedDelegate(OnHeadIconLoaded);
		// headSprite is passed as the callback's object so OnHeadIconLoaded knows which sprite to
		// update.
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
			// Full-texture UVs make the loaded image cover the sprite.
			pMaterial.SetMaterial(material);
			pMaterial.SetUVs(new Rect(0f, 0f, 1f, 1f));
		}
	}
	public void Update()
	{
		// Does nothing until CreateShowObj has built the row and its button.
		if (ShowObj != null)
		{
			if (battleBtn == null)
			{
				return;
			}
			m_fElapse += Time.deltaTime;
			// Example: 0.98 s plus a 0.05 s frame gives 1.03, which starts a recheck and leaves
			// 0.03 toward the next one.
			if (m_fElapse >= CHECK_TIME)
			{
				bool enabled = BattleTimeSaveFile.Instance().isCdTimeOver(info.dwRoleId);
				// Binding here lets a row built during the cooldown become clickable once the
				// cooldown ends.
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
				m_fElapse -= CHECK_TIME;
			}
		}
	}
	public void OnClickView(IUIObject sender)
	{
		UIButton btn = sender as UIButton;
		// Data holds the role id stored as a uint; this unboxing cast needs that exact type.
		uint id = (uint)btn.Data;
		Utility.DebugStr("On thumbnail click, roleId: " + id);
		// Clicking the player's own avatar does nothing.
		if (id == Hero.Instance().m_Info.dwRoleId)
		{
			return;
		}
		// The query goes out only when a comparison panel was created and registered for this id.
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
		// Role id that CreateShowObj or Update put on the button.
		uint id = (uint)btn.Data;
		PacketBuilder builder = new PacketBuilder();
		GMNetManager.Instance().SendData(builder.CGFightReq(id, 1), builder.GetPacket());
	}
}
