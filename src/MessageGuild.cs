/*
 * Shows one guild notice. SetInfo stores the NTF_Guild payload and the send time. CreateShowObj
 * builds the row with the time plus blank name, level, info and guild texts, then requests the
 * acting player's base info. OnPlayerBaseInfoRecv fills the avatar, name and level, writes the
 * info text for types 15, 18, 19, 21, 22 and 23, and asks for the guild's display info when the
 * notice carries a guild id. OnGuildBaseInfoRecv writes the info text for types 16, 17 and 20,
 * which also need the guild name; any other type keeps the blank text set in CreateShowObj.
 */
using System;
using UnityEngine;
using QuadeNo;

public class MessageGuild : IMessage 
{
    private SpriteLink spriteLink;
    /// <summary>
    /// Starts as an empty NTF_Guild so byType and the ids can be read before SetInfo replaces it.
    /// </summary>
    NTF_Guild info = new NTF_Guild();

    public MessageGuild()
    {
        
    }

    public override ENMessageType GetMsgType()
    {
        return ENMessageType.Message_Guild;
    }
    
    public override void SetInfo(uint sendTime, System.Object obj)
    {
        // The cast throws InvalidCastException if obj is not an NTF_Guild; the uint send time is
        // narrowed to int for the shared messageTime.
        info = (NTF_Guild)obj;
		messageTime = (int)sendTime;
    }
    
    public override GameObject CreateShowObj(string prefab)
    {
        // Create object;
        base.CreateShowObj(prefab);

        spriteLink = ShowObj.GetComponent<SpriteLink>();

        SpriteText tempText = spriteLink.GetSpriteText("time");
        tempText.Text = string.Empty + Utility.UTCToTimeString(messageTime, Consts.DATE_SECOND);
        tempText = spriteLink.GetSpriteText("info");
        // Placeholders fill the row until the player lookup answers: an empty info text, an empty
        // name and level 0.
        LanguageManager.Instance().SetSpriteText(tempText, string.Empty);
        tempText = spriteLink.GetSpriteText("name");
        tempText.Text = string.Empty;
        tempText = spriteLink.GetSpriteText("level");
        tempText.Text = "0";

        PlayerBaseInfoRecvDelegate basInfoRecv = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
        // Avatar, name, level and info text are filled later by OnPlayerBaseInfoRecv.
        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(info.dwRoleId, basInfoRecv);

        tempText = spriteLink.GetSpriteText("guildName");

        // The guildName text is cleared here, and nothing in this class fills it later.
        tempText.Text = string.Empty;

        return ShowObj;
    }

    private void OnPlayerBaseInfoRecv(SPlayerBaseInfo playerInfo, System.Object obj)
    {
        // Returns without changes when CreateShowObj stored no SpriteLink.
        if (null == spriteLink)
        {
            return;
        }

        PackedSprite headIcon = spriteLink.GetPackedSprite("headIcon");
        // The avatar object is switched on for the frame and material setup and then restored, so
        // a hidden avatar stays hidden.
        bool oldState = headIcon.gameObject.active;
        if (!oldState)
        {
            headIcon.gameObject.SetActiveRecursively(true);
        }
        headIcon.PlayAnim(0);
        headIcon.PauseAnim();
        headIcon.SetCurFrame(Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));
        
        MaterialLoadedDelegate matLoaded = new MaterialLoadedDelegate(OnHeadIconLoaded);
        // OnHeadIconLoaded receives headIcon back as obj and applies the loaded material to it.
        ImageManager.Instance().GetMaterial(Utility.BytesToString(playerInfo.stInfo.szImage), matLoaded, headIcon);

        if (!oldState)
        {
            headIcon.gameObject.SetActiveRecursively(false);
        }

        SpriteText tempText = spriteLink.GetSpriteText("name");
        string name = Utility.BytesToString(playerInfo.stInfo.szName);
        LanguageManager.Instance().SetSpriteText(tempText, name);

        tempText = spriteLink.GetSpriteText("level");
        tempText.Text = string.Empty + playerInfo.stInfo.wLevel;

        // The guild id comes from the notice, not from the player's info. A value of 0 or
        // INVALID_GUILDID skips the lookup, which leaves types 16, 17 and 20 with blank text. The
        // player's name is passed as the extra argument, and OnGuildBaseInfoRecv reads obj as a
        // string.
        if (info.dwGuildId != Consts.INVALID_GUILDID && info.dwGuildId != 0)
        {
            GuildBaseInfoRecvDelegate guildInfoRecv = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(info.dwGuildId, info.dwRoleId, guildInfoRecv, name);
        }

        tempText = spriteLink.GetSpriteText("info");

        // Each of these types picks one string id and formats it with the player's name alone.
        if (info.byType == 15)
        {
            object[] parms = new object[] { name };
            LanguageManager.Instance().SetSpriteTextWithStringId(tempText, "static.guildApply", parms);
        }
        else if (info.byType == 19)
        {
            object[] parms = new object[] { name };
            LanguageManager.Instance().SetSpriteTextWithStringId(tempText, "static.guildDemote", parms);
        }
        else if (info.byType == 18)
        {
            object[] parms = new object[] { name };
            LanguageManager.Instance().SetSpriteTextWithStringId(tempText, "static.guildPromote", parms);
        }
        else if (info.byType == 21)
        {
            object[] parms = new object[] { name };
            LanguageManager.Instance().SetSpriteTextWithStringId(tempText, "static.guildTask", parms);
        }
        else if (info.byType == 22)
        {
            object[] parms = new object[] { name };
            LanguageManager.Instance().SetSpriteTextWithStringId(tempText, "static.guildLeave", parms);
        }
        else if (info.byType == 23)
        {
            object[] parms = new object[] { name };
            LanguageManager.Instance().SetSpriteTextWithStringId(tempText, "static.bossBoost", parms);
        }

        UIButton iconBtn = spriteLink.GetButton("iconBtn");
        EZValueChangedDelegate iconBtnValueChanged = new EZValueChangedDelegate(OnClickView);
        // The role id travels in the button's Data for OnClickView.
        iconBtn.Data = playerInfo.stInfo.dwRoleId;
        iconBtn.SetValueChangedDelegate(iconBtnValueChanged);
    }
    
    private void OnHeadIconLoaded(Material material, System.Object obj)
    {
        if (obj == null)
        {
            return;
        }
        var tempHeadIcon = obj as PackedSprite;

        // Anything that is not a PackedSprite is ignored; otherwise the whole loaded texture is
        // mapped onto the sprite.
        if (null != tempHeadIcon)
        {
            tempHeadIcon.SetMaterial(material);
			tempHeadIcon.SetUVs(new Rect (0.0f, 0.0f, 1f, 1f));
        }
    }


    public void OnClickView(IUIObject sender)
    {
        UIButton btn = (sender as UIButton);
        uint roleId = (uint)btn.Data;
        
        Utility.DebugStr("On thumbnail click, roleId: " + roleId);

        // Clicking one's own thumbnail does nothing.
        if (roleId == Hero.Instance().m_Info.dwRoleId)
        {
            return;
        }

        GameObject box = MoveManager.Instance().PushShowObj(btn, OtherPlayerMgr.Instance().roleComparePrefab);
        
        // If no panel is returned, the error is logged and no query is sent.
        if (box != null)
        {
            OtherPlayerMgr.Instance().AddOtherPanel(roleId, box);
        }
        else
        {
            Debug.LogError("What happened?");

            return;
        }
        
        PacketBuilder packetBuilder = new PacketBuilder();
        // Requests the player's info for the panel just registered under roleId.
        GMNetManager.Instance().SendData(packetBuilder.CGQueryPlayerInfoReq(roleId, 1), packetBuilder.GetPacket());
    }

    private void OnGuildBaseInfoRecv(SGuildDisplayInfo guildInfo, System.Object obj)
    {
        // Returns without changes when CreateShowObj stored no SpriteLink.
        if (spriteLink == null)
        {
            return;
        }

        string name = Utility.BytesToString(guildInfo.szName);
        // The as-cast yields null when obj is not a string; as requested in OnPlayerBaseInfoRecv,
        // it holds the player's name.
        String guildname = obj as String;

        SpriteText tempText = spriteLink.GetSpriteText("info");

        // Types 16 and 20 pass guildname first and then the guild's name; type 17 passes them the
        // other way round, as {name, guildname}.
        if (info.byType == 16)
        {
            object[] parms = new object[] {guildname, name};
            LanguageManager.Instance().SetSpriteTextWithStringId(tempText, "static.guildApprove", parms);
        }
        else if (info.byType == 17)
        {
            object[] parms = new object[] { name, guildname };
            LanguageManager.Instance().SetSpriteTextWithStringId(tempText, "static.guildDeny", parms);
        }
        else if (info.byType == 20)
        {
            object[] parms = new object[] {guildname, name};
            LanguageManager.Instance().SetSpriteTextWithStringId(tempText, "static.guildKick", parms);
        }
    }
}
