/*
 * Shows one friend notice. SetInfo stores the NTF_Friend payload and the send time. CreateShowObj
 * builds the row from a prefab, fills in the time and asks OtherPlayerBaseInfoMgr for the sender's
 * base info. When that info arrives, OnRecvPlayerBaseInfo fills the name, level, avatar and guild
 * (the guild name comes from a second lookup), wires the thumbnail and follow buttons, and then
 * calls Refersh to decide whether the follow button is shown. The callbacks write into the
 * SpriteLink stored by CreateShowObj, so SetInfo must run before CreateShowObj, and the row is
 * only complete once the lookups reply.
 */
using UnityEngine;
using QuadeNo;

public class MessageFriend : IMessage
{
    /// <summary>
    /// Assigned in OnRecvPlayerBaseInfo and read by Refersh, so Refersh depends on the player info
    /// callback having run first.
    /// </summary>
    private UIButton followBtn;

    private SpriteLink spriteLink;
    private SpriteText guildName;
    /// <summary>
    /// Starts as an empty NTF_Friend so byType and dwRoleId can be read before SetInfo replaces it.
    /// </summary>
    NTF_Friend info = new NTF_Friend();

    public MessageFriend()
    {
    }

    public override ENMessageType GetMsgType()
    {
        return ENMessageType.Message_Friend;
    }

    public override void SetInfo(uint sendTime, System.Object obj)
    {
        // The cast throws InvalidCastException if obj is not an NTF_Friend; the uint send time is
        // narrowed to int for the shared messageTime.
        info = (NTF_Friend)obj;
		messageTime = (int)sendTime;
    }

    public override GameObject CreateShowObj(string prefab)
    {
        // Create object;
        base.CreateShowObj(prefab);

        spriteLink = ShowObj.GetComponent<SpriteLink>();

        SpriteText tempText = spriteLink.GetSpriteText("time");
        tempText.Text = string.Empty + Utility.UTCToTimeString(messageTime, Consts.DATE_SECOND);

        PlayerBaseInfoRecvDelegate basInfoRecv = new PlayerBaseInfoRecvDelegate(OnRecvPlayerBaseInfo);
        // The sender's name, level, avatar and guild arrive later through OnRecvPlayerBaseInfo, so
        // this method returns the row with only the time filled.
        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(info.dwRoleId, basInfoRecv);

        return ShowObj;
    }

    public void OnRecvPlayerBaseInfo(SPlayerBaseInfo playerInfo, object obj)
    {
        if (spriteLink == null)
        {
            return;
        }

        guildName = spriteLink.GetSpriteText("guildName");

        // Both 0 and INVALID_GUILDID count as no guild and show the noGuild text; otherwise
        // OnGuildBaseInfoRecv fills the guild name later.
        if (playerInfo.stInfo.dwGuildId != 0 && playerInfo.stInfo.dwGuildId != Consts.INVALID_GUILDID)
        {
            GuildBaseInfoRecvDelegate guildInfoRecv = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(playerInfo.stInfo.dwGuildId, playerInfo.stInfo.dwRoleId, guildInfoRecv);
        }
        else
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(guildName, "static.noGuild");
        }

        SpriteText tempText = spriteLink.GetSpriteText("name");
        LanguageManager.Instance().SetSpriteText(tempText, Utility.BytesToString(playerInfo.stInfo.szName));

        tempText = spriteLink.GetSpriteText("level");
        tempText.Text = string.Empty + playerInfo.stInfo.wLevel;

        PackedSprite headIcon = spriteLink.GetPackedSprite("headIcon");
        // The avatar object is switched on for the frame and material setup and then put back to
        // its earlier state, so a hidden avatar stays hidden.
        bool oldState = headIcon.gameObject.active;
        if (!oldState)
        {
            headIcon.gameObject.SetActiveRecursively(true);
        }
        headIcon.PlayAnim(0);
        headIcon.PauseAnim();
        // The frame is chosen from gender and race; when OnHeadIconLoaded runs, it puts the
        // requested image's material on this sprite.
        headIcon.SetCurFrame(Consts.GetRoleAvatar(playerInfo.stInfo.byGender, playerInfo.stInfo.byRace));

        MaterialLoadedDelegate matLoaded = new MaterialLoadedDelegate(OnHeadIconLoaded);
        ImageManager.Instance().GetMaterial(Utility.BytesToString(playerInfo.stInfo.szImage), matLoaded, headIcon);

        if (!oldState)
        {
            headIcon.gameObject.SetActiveRecursively(false);
        }

        UIButton iconBtn = spriteLink.GetButton("iconBtn");
        EZValueChangedDelegate iconBtnValueChanged = new EZValueChangedDelegate(OnClickView);
        // The role id travels in the button's Data so OnClickView can read it back on click.
        iconBtn.Data = playerInfo.stInfo.dwRoleId;
        iconBtn.SetValueChangedDelegate(iconBtnValueChanged);

        byte type = info.byType;
        followBtn = spriteLink.GetButton("followBtn");

        // Type 3 shows an apply text with the player's name. If Hero's follow list does not yet
        // hold the sender, the follow button is shown at 1.25 scale and bound to OnClickFollow;
        // otherwise a different info text is used and the button is hidden by scaling it to zero.
        if (type == 3)
        {
            tempText = spriteLink.GetSpriteText("info");
            LanguageManager.Instance().SetSpriteText(tempText, string.Empty);
            
            string name = Utility.BytesToString(playerInfo.stInfo.szName);
            object[] parms = new object[] { name };

            if (!Hero.Instance().AllFollows.Contains(info.dwRoleId))
            {
                LanguageManager.Instance().SetSpriteTextWithStringId(tempText, "static.friendApplyMsg", parms);
                
                followBtn.transform.localScale = new Vector3(1.25f, 1.25f, 1.0f);
                iconBtnValueChanged = new EZValueChangedDelegate(OnClickFollow);
                followBtn.Data = playerInfo.stInfo.dwRoleId;
                followBtn.SetValueChangedDelegate(iconBtnValueChanged);
            }
            else
            {
                LanguageManager.Instance().SetSpriteTextWithStringId(tempText, "static.friendApplyInfo", parms);
                followBtn.transform.localScale = Vector3.zero;
            }
        }

        // Type 4 shows the removal text with the player's name and hides the follow button.
        if (type == 4)
        {
            tempText = spriteLink.GetSpriteText("info");
            string name = Utility.BytesToString(playerInfo.stInfo.szName);
            object[] parms = new object[] { name };
            LanguageManager.Instance().SetSpriteTextWithStringId(tempText, "static.friendRemoveInfo", parms);
            followBtn.transform.localScale = Vector3.zero;
        }

        // Runs for every type; a removal notice keeps its follow button hidden.
        Refersh();
    }

    private void OnHeadIconLoaded(Material material, object obj)
    {
        // obj is the headIcon sprite passed as the last argument of GetMaterial; anything that is
        // not a PackedSprite is ignored.
        if (obj == null)
        {
            return;
        }

        var tempHeadIcon = obj as PackedSprite;

        if (null != tempHeadIcon)
        {
            tempHeadIcon.SetMaterial(material);
            // The UV rectangle from 0 to 1 maps the whole loaded texture onto the sprite.
            tempHeadIcon.SetUVs(new Rect(0.0f, 0.0f, 1f, 1f));
        }
    }

    private void OnGuildBaseInfoRecv(SGuildDisplayInfo guildInfo, object obj)
    {
        // guildName is assigned in OnRecvPlayerBaseInfo before the guild lookup is requested.
        if (guildName == null)
        {
            return;
        }

        LanguageManager.Instance().SetSpriteText(guildName, Utility.BytesToString(guildInfo.szName));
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

    public void OnClickFollow(IUIObject sender)
    {
        // Data holds the role id set by OnRecvPlayerBaseInfo or Refersh.
        uint roleId = (uint)((IEZDragDrop)sender).Data;

        PacketBuilder packetBuilder = new PacketBuilder();
        GMNetManager.Instance().SendData(packetBuilder.CGFollowOpReq(roleId, 1), packetBuilder.GetPacket());

        UIButton btn = (sender as UIButton);
        // The button is disabled after sending, so a second click on it is not handled as enabled.
        btn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
    }

    public void Refersh()
    {
        // The button is hidden for type 4 or when Hero already follows the sender. Otherwise it is
        // shown and rebound with info.dwRoleId, so calling this again after the follow list
        // changes updates the button.
        if (info.byType == 4 || Hero.Instance().AllFollows.Contains(info.dwRoleId))
        {
            followBtn.transform.localScale = Vector3.zero;
        }
        else
        {
            followBtn.transform.localScale = new Vector3(1.25f, 1.25f, 1.0f);
            EZValueChangedDelegate iconBtnValueChanged = new EZValueChangedDelegate(OnClickFollow);
            followBtn.Data = info.dwRoleId;
            followBtn.SetValueChangedDelegate(iconBtnValueChanged);
        }
    }
}
