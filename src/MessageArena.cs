/*
 * Shows one arena notification as a pooled UI row. SetInfo must come first, storing the payload
 * and the time. CreateShowObj then picks a layout by byType: type 11 is filled at once, and other
 * types wait for OnRecvPlayerBaseInfo, which may chain guild and icon loads. Update rechecks the
 * battle cooldown each second, and the click handlers send requests.
 */
using UnityEngine;

public class MessageArena : IMessage
{
	/// <summary>
	/// Holds an empty payload until SetInfo replaces it with the received notification.
	/// </summary>
	private NTF_Arena info = new NTF_Arena();
	private SpriteLink spriteLink;
	
	/// <summary>
	/// Set only in OnRecvPlayerBaseInfo, so type 11 rows never get one.
	/// </summary>
	private UIButton battleBtn;
	
	public override ENMessageType GetMsgType()
	{
		return ENMessageType.Message_Battle;
	}
	
	public override void SetInfo( uint sendTime, object obj )
	{
		// An obj that is not an NTF_Arena makes the cast throw. sendTime is narrowed to int, so
		// values above int.MaxValue wrap negative in unchecked code.
		info = (NTF_Arena)obj;
		messageTime = (int)sendTime;
	}
	
	private const float CHECK_TIME = 1f;
	private float m_fElapse;
	
	/// <summary>
    /// 获得这个类型的消息信息
    /// </summary>
	public override GameObject CreateShowObj( string prefab )
	{
		base.CreateShowObj(prefab);
		
		spriteLink = ShowObj.GetComponent<SpriteLink>();
		//设置时间
        SpriteText time = spriteLink.GetSpriteText( "time" );
        time.Text = "" + Utility.UTCToTimeString(messageTime, Consts.DATE_SECOND);
		
		PackedSprite systemHead = spriteLink.GetPackedSprite( "Sys" );
		
		SpriteText guildName = spriteLink.GetSpriteText( "guildName" );
		SpriteText name = spriteLink.GetSpriteText( "name" );
		SpriteText infor = spriteLink.GetSpriteText( "info" );
		
		Transform headIconObj = spriteLink.GetTransform( "headObj" );
		
		SpriteText textTag = spriteLink.GetSpriteText( "text" );
		UIButton battleButton = spriteLink.GetButton( "battleBtn" );
		
		// Parts are hidden by scaling them to zero. Type 11 shows the system head and the
		// keep-success text with qwGold; other types show the player layout and wait for the
		// player lookup.
		if( info.byType == 11 )
		{
			textTag.gameObject.transform.localScale = Vector3.zero;
			
			systemHead.gameObject.transform.localScale = Vector3.one;
			
			guildName.gameObject.transform.localScale = Vector3.zero;
			
			headIconObj.gameObject.transform.localScale = Vector3.zero;
			
			battleButton.gameObject.transform.localScale = Vector3.zero;
			
			
			LanguageManager.Instance().SetSpriteTextWithStringId( name, "static.systemInfo" );
			
			object[] param = { info.qwGold };
			LanguageManager.Instance().SetSpriteTextWithStringId( infor, "static.arenaKeepSuc", param );
		}
		else
		{
			
			battleButton.gameObject.transform.localScale = Vector3.one;
			textTag.gameObject.transform.localScale = Vector3.one;
			
			systemHead.gameObject.transform.localScale = Vector3.zero;
			
			guildName.gameObject.transform.localScale = Vector3.one;
			
			headIconObj.gameObject.transform.localScale = new Vector3( 0.95f, 0.95f, 1f );
			
			PlayerBaseInfoRecvDelegate OnRecv = new PlayerBaseInfoRecvDelegate( OnRecvPlayerBaseInfo );
			OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo( info.stBaseInfo.dwRoleId, OnRecv );
		}
		return ShowObj;
	}
	
	public void OnRecvPlayerBaseInfo(SPlayerBaseInfo playerInfo, object obj)
	{
		if( spriteLink == null )
		{
			return;
		}
		
		SpriteText guildName = spriteLink.GetSpriteText( "guildName" );
		// A guild id of 0 or Consts.INVALID_GUILDID shows the no-guild text at once; any other id
		// starts a second async lookup, answered by OnGuildBaseInfoRecv.
		if( playerInfo.stInfo.dwGuildId != 0 && playerInfo.stInfo.dwGuildId != Consts.INVALID_GUILDID )
		{
			GuildBaseInfoRecvDelegate callback = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);
			GuildBaseInfoMgr.Instance().GetGuildBaseInfo( playerInfo.stInfo.dwGuildId, playerInfo.stInfo.dwRoleId, callback );
		}
		else
		{
			LanguageManager.Instance().SetSpriteTextWithStringId( guildName, "static.noGuild" );
		}
		
		SpriteText name = spriteLink.GetSpriteText( "name" );
		LanguageManager.Instance().SetSpriteText( name, Utility.BytesToString( playerInfo.stInfo.szName ) );
		
		name = spriteLink.GetSpriteText( "level" );
		name.Text = "" + playerInfo.stInfo.wLevel;
		
		name = spriteLink.GetSpriteText( "info" );
		string roleName = Utility.BytesToString( playerInfo.stInfo.szName );
		// Type 12 uses dwWins and qwGold, and type 10 uses the player's name and qwGold; other
		// types leave the info label as it was.
		if( info.byType == 12 )
		{
			object[] param = { info.dwWins, info.qwGold };
			LanguageManager.Instance().SetSpriteTextWithStringId( name, "static.arenaLost", param );
		}
		else if( info.byType == 10 )
		{
			object[] param = { roleName, info.qwGold };
			LanguageManager.Instance().SetSpriteTextWithStringId( name, "static.arenaWin", param );
		}

		PackedSprite roleIcon = spriteLink.GetPackedSprite("headIcon");
		// disabled is true when the icon is active. An inactive icon is switched on for the setup
		// below and switched off again afterwards, so its visible state stays the same.
		bool disabled = roleIcon.gameObject.active;

		if( !disabled )
		{
			roleIcon.gameObject.SetActiveRecursively(true);
		}

		// Animation 0 is started and paused, then SetCurFrame picks an avatar frame from gender
		// and race; the szImage material requested next replaces it in OnHeadIconLoaded.
		roleIcon.PlayAnim(0);
		roleIcon.PauseAnim();
						
		roleIcon.SetCurFrame( Consts.GetRoleAvatar( playerInfo.stInfo.byGender, playerInfo.stInfo.byRace ) );
		MaterialLoadedDelegate func = new MaterialLoadedDelegate(OnHeadIconLoaded);
		ImageManager.Instance().GetMaterial( Utility.BytesToString(playerInfo.stInfo.szImage), func, roleIcon );

		if( !disabled )
		{
			roleIcon.gameObject.SetActiveRecursively(false);
		}

		UIButton thumbnailBtn = spriteLink.GetButton("iconBtn");
		EZValueChangedDelegate del = new EZValueChangedDelegate( OnClickView );
		// Both click handlers unbox Data with a uint cast, so the role id must stay a uint here.
		thumbnailBtn.Data = info.stBaseInfo.dwRoleId;
		thumbnailBtn.SetValueChangedDelegate( del );
		
		battleBtn = spriteLink.GetButton( "battleBtn" );
		
		// This sets only the initial state; Update rechecks the cooldown, so the button re-enables
		// once the cooldown ends.
		if( BattleTimeSaveFile.Instance().isCdTimeOver( info.stBaseInfo.dwRoleId ) )
		{
			battleBtn.controlIsEnabled = true;
			EZValueChangedDelegate battleDel = new EZValueChangedDelegate( OnClickBattle );
			battleBtn.Data = info.stBaseInfo.dwRoleId;
			battleBtn.SetValueChangedDelegate( battleDel );
		}
		else
		{
			battleBtn.controlIsEnabled = false;
		}
	}
	
	private void OnGuildBaseInfoRecv( SGuildDisplayInfo guildInfo, object obj )
	{
		if( spriteLink == null )
		{
			return;
		}
		SpriteText guildName = spriteLink.GetSpriteText( "guildName" );
		LanguageManager.Instance().SetSpriteText( guildName, Utility.BytesToString( guildInfo.szName ) );
	}
	
	private void OnHeadIconLoaded( Material material, object obj )
	{
		// obj is the roleIcon passed to GetMaterial; the material is applied with UVs spanning the
		// whole texture.
		if( obj == null )
		{
			return;
		}
		
		PackedSprite icon = obj as PackedSprite;
		if( null != icon )
		{
			icon.SetMaterial( material );
			icon.SetUVs( new Rect(0, 0, 1, 1 ) );
		}	
	}
	
	public void Update()
	{		
		if ( ShowObj != null )
		{
			if( battleBtn == null )
				return;
			
			// Leftover time carries over: with 0.4 s frames the check fires at 1.2 s and keeps 0.2
			// s toward the next check.
			m_fElapse += Time.deltaTime;		
			if ( m_fElapse >= CHECK_TIME )
			{
				bool isCdTimeOver = BattleTimeSaveFile.Instance().isCdTimeOver( info.stBaseInfo.dwRoleId );
				if( isCdTimeOver )
				{
					battleBtn.controlIsEnabled = true;
					EZValueChangedDelegate battleDel = new EZValueChangedDelegate( OnClickBattle );
					battleBtn.Data = info.stBaseInfo.dwRoleId;
					battleBtn.SetValueChangedDelegate( battleDel );					
				}
				else
				{
					battleBtn.controlIsEnabled = false;
				}
					
				m_fElapse -= 1;
			}
		}	
	}
	
	public void OnClickView( IUIObject sender )
	{		
		UIButton thumbnailBtn = sender as UIButton;
		
		uint roleId = (uint)thumbnailBtn.Data;
		
		Utility.DebugStr( "On thumbnail click, roleId: " + roleId );
		
		//不是自己
		if( roleId == Hero.Instance().m_Info.dwRoleId )
		{
			// A click on the local hero's own row opens nothing and sends nothing.
			return;
		}
		
		// A null panel logs an error and returns before the detail request, so no query is sent
		// without a panel.
		GameObject chatRoleObj = MoveManager.Instance().PushShowObj( thumbnailBtn, OtherPlayerMgr.Instance().roleComparePrefab );
		//另开多一个窗口，显示人物缩略实体
		if( chatRoleObj != null )
		{
			OtherPlayerMgr.Instance().AddOtherPanel( roleId, chatRoleObj );	
		}
		else
		{
			Debug.LogError( "What happened?" );
			return;
		}

		//发消息请求人物详细信息
		PacketBuilder builder = new PacketBuilder();

		// Arguments evaluate left to right, so CGQueryPlayerInfoReq fills the builder before
		// GetPacket reads it.
		GMNetManager.Instance().SendData( builder.CGQueryPlayerInfoReq( roleId, 1 ), builder.GetPacket() );
	}
	
	public void OnClickBattle( IUIObject sender )
	{		
		UIButton thumbnailBtn = sender as UIButton;
		
		uint roleId = (uint)thumbnailBtn.Data;
		
		PacketBuilder builder = new PacketBuilder();

		// The same order applies: CGFightReq runs before GetPacket.
		GMNetManager.Instance().SendData( builder.CGFightReq( roleId, 1 ), builder.GetPacket() );
	}
}
