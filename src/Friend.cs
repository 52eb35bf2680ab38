/*
 * Represents one followed player as a row in the follow list. CreateNewFriend places the component
 * on a new empty GameObject, the container then sets RoleId, and CreateFriendObj fetches the
 * pooled row prefab and requests the player's base info. When that info arrives, SetInfo fills
 * level, name, avatar, guild, price and gold, and wires the chat and view buttons. Guild names and
 * head images come later through their own callbacks. Refresh re-applies the wanted and arena
 * marks from Hero state without fetching data again.
 */
using UnityEngine;

public class Friend : MonoBehaviour
{

    /// <summary>
    /// 获取当前对象的角色基本数据
    /// </summary>
    public SPlayerBaseInfo info;

	/// <summary>
	/// Pooled row object created by CreateFriendObj. SetInfo does nothing while it is null.
	/// </summary>
	private GameObject showObj;
	
    private SpriteText guildName;
    private PackedSprite arenaMark;
    private PackedSprite wantedMark;
    private uint roleId;
	
	private SpriteLink spriteLink;
	
	public uint RoleId {
		get { return roleId; }
		set { roleId = value; }
	}
	
	public GameObject ShowObj {
		get { return showObj; }
	}

    /// <summary>
    /// The caller must set RoleId before calling CreateFriendObj, because both the marks and the
    /// info request use it.
    /// </summary>
    public static Friend CreateNewFriend()
    {
        GameObject go = new GameObject();
        Friend info = go.AddComponent<Friend>();

        return info;
    }

    /// <summary>
    /// 生成"关注"的实例
    /// </summary>
    public GameObject CreateFriendObj()
    {
        if (showObj == null)
        {
            // The row is fetched from the pool only once; later calls reuse it and re-evaluate the
            // marks.
            showObj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_19Friend);
        }
        
		SpriteLink followSlink = showObj.GetComponent<SpriteLink>();

        arenaMark = followSlink.GetPackedSprite("leizhu");
        // Marks are hidden by scale zero rather than by deactivation, and are shown at scale one
        // when Hero flags this role id.
        arenaMark.transform.localScale = Vector3.zero;

        wantedMark = followSlink.GetPackedSprite("wanted");
        wantedMark.transform.localScale = Vector3.zero;

        if (wantedMark != null)
        {
            if (Hero.Instance().IsWanted(RoleId))
            {
                wantedMark.transform.localScale = Vector3.one;
            }
            else
            {
                wantedMark.transform.localScale = Vector3.zero;
            }
        }

        if (arenaMark != null)
        {
            if (Hero.Instance().IsArena(RoleId))
            {
                arenaMark.transform.localScale = Vector3.one;
            }
            else
            {
                arenaMark.transform.localScale = Vector3.zero;
            }
        }

        PlayerBaseInfoRecvDelegate del = SetInfo;
        // The info request is asynchronous: SetInfo fills the row when the data arrives, and no
        // extra data is passed.
        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(RoleId, del, null);

		return showObj;
    }

    /// <summary>
    /// 更新这个玩家的显示信息
    /// </summary>
    /// <param name="playerInfo">需要更新的玩家信息</param>
    /// <param name="data">附加数据</param>
    public void SetInfo(SPlayerBaseInfo playerInfo, object data)
    {
        if (showObj == null)
        {
            return;
        }

        info = playerInfo;
		
        spriteLink = showObj.GetComponent<SpriteLink>();
		
        // 同步级别信息
        SpriteText spriteText = spriteLink.GetSpriteText("level");
        spriteText.Text = string.Empty + info.stInfo.wLevel;

        // 同步名称信息
        spriteText = spriteLink.GetSpriteText("name");
        // Role ids below MAX_FAKE_ROLEID have their name bytes used as a string id for
        // localization; other names are shown as they are.
        if (RoleId < Consts.MAX_FAKE_ROLEID)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, Utility.BytesToString(info.stInfo.szName), null);
        }
        else
        {
            LanguageManager.Instance().SetSpriteText(spriteText, Utility.BytesToString(info.stInfo.szName));
        }

        // 同步头像
        PackedSprite packedSprite = spriteLink.GetPackedSprite("headIcon");
        // An inactive sprite is switched on for the frame setup and switched back off afterwards,
        // so its visible state is left unchanged.
        bool isActive = packedSprite.gameObject.active;
        if (!isActive)
            packedSprite.gameObject.SetActiveRecursively(true);

        packedSprite.PlayAnim(0);
        packedSprite.PauseAnim();

        packedSprite.SetCurFrame(Consts.GetRoleAvatar(info.stInfo.byGender, info.stInfo.byRace));

        MaterialLoadedDelegate mdel = new MaterialLoadedDelegate(OnHeadIconLoaded);
        // The head image is loaded by name. The sprite is passed as callback data so that
        // OnHeadIconLoaded can apply the material to it.
        ImageManager.Instance().GetMaterial(Utility.BytesToString(info.stInfo.szImage), mdel, packedSprite);

        if (!isActive)
            packedSprite.gameObject.SetActiveRecursively(isActive);

        // 同步头像背景
        packedSprite = spriteLink.GetPackedSprite("bg");
        isActive = packedSprite.gameObject.active;
        if (!isActive)
            packedSprite.gameObject.SetActiveRecursively(true);

        packedSprite.PlayAnim(0);
        packedSprite.PauseAnim();

        packedSprite.SetCurFrame(Consts.GetRoleAvatar(info.stInfo.byGender, info.stInfo.byRace));

        if (!isActive)
            packedSprite.gameObject.SetActiveRecursively(isActive);


        // 同步公会信息

        guildName = spriteLink.GetSpriteText("guildName");

        UIButton chatBtn;
        UIButton chat1Btn;
        // Players without a guild use "chatBtn", hide "chat1Btn" and show the no-guild text.
        if (info.stInfo.dwGuildId == 0 || info.stInfo.dwGuildId == Consts.INVALID_GUILDID)
        {
            chatBtn = spriteLink.GetButton("chatBtn");
            chat1Btn = spriteLink.GetButton("chat1Btn");
            chat1Btn.gameObject.transform.localScale = Vector3.zero;

            LanguageManager.Instance().SetSpriteTextWithStringId(guildName, "static.noGuild", null);
        }
        else
        {
            // For a player in the hero's own guild the roles swap: "chat1Btn" becomes the visible
            // chat button and "chatBtn" is hidden.
            if (info.stInfo.dwGuildId == Hero.Instance().m_Info.dwGuildId)
            {
                chatBtn = spriteLink.GetButton("chat1Btn");
                chat1Btn = spriteLink.GetButton("chatBtn");
                chat1Btn.gameObject.transform.localScale = Vector3.zero;
            }
            else
            {
                chatBtn = spriteLink.GetButton("chatBtn");
                chat1Btn = spriteLink.GetButton("chat1Btn");
                chat1Btn.gameObject.transform.localScale = Vector3.zero;
            }

            GuildBaseInfoRecvDelegate guildDel = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);
            // The guild name arrives later through OnGuildBaseInfoRecv, which writes it into
            // guildName.
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(info.stInfo.dwGuildId, info.stInfo.dwRoleId, guildDel, null);
        }

        // Whichever button was chosen above is made visible and opens private chat.
        chatBtn.gameObject.transform.localScale = Vector3.one;

        EZValueChangedDelegate chatDel = new EZValueChangedDelegate(OnClickChat);
        chatBtn.SetValueChangedDelegate(chatDel);

        // 同步价格
        spriteText = spriteLink.GetSpriteText("price");
        spriteText.Text = string.Empty + info.qwPrice;

        // 同步金币数
        spriteText = spriteLink.GetSpriteText("goldNum");
        spriteText.Text = string.Empty + info.qwGold;

        UIButton headBtn = spriteLink.GetButton("playerBtn");
        EZValueChangedDelegate del = new EZValueChangedDelegate(OnClickView);
        headBtn.SetValueChangedDelegate(del);
    }

    private void OnGuildBaseInfoRecv(SGuildDisplayInfo info, object data)
    {
        // follow可能已经销毁
        if (guildName == null)
        {
            return;
        }
        LanguageManager.Instance().SetSpriteText(guildName, Utility.BytesToString(info.szName));
    }

    /// <summary>
    /// 头像材质载入时触发
    /// </summary>
    /// <param name="material"></param>
    /// <param name="obj"></param>
    private void OnHeadIconLoaded(Material material, object obj)
    {
        // obj is the sprite passed to GetMaterial in SetInfo.
        if (obj == null)
        {
            return;
        }

        PackedSprite packedSprite = obj as PackedSprite;

        if (null != packedSprite)
        {
            packedSprite.SetMaterial(material);
            // The UV rect 0 to 1 maps the whole loaded texture onto the sprite.
            packedSprite.SetUVs(new Rect(0.0f, 0.0f, 1.0f, 1.0f));
        }
    }

    /// <summary>
    /// 点击头像按钮后
    /// </summary>
    /// <param name="sender"></param>
    private void OnClickView(IUIObject sender)
    {
		UIButton btn = sender as UIButton;

        Utility.DebugStr("On thumbnail click, roleId: " + RoleId);
		
		// Clicking the hero's own row does nothing.
		if(RoleId == Hero.Instance().m_Info.dwRoleId){
			return;
		}

        GameObject go = MoveManager.Instance().PushShowObj(btn,
            OtherPlayerMgr.Instance().roleComparePrefab);

        if (go != null)
        {
            // The compare panel is registered under this role id before the query is sent.
            OtherPlayerMgr.Instance().AddOtherPanel(RoleId, go);
        }
        else
        {
            // If the panel could not be pushed, no query is sent.
            Debug.LogError("What happened?");

            return;
        }

        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(
            builder.CGQueryPlayerInfoReq(RoleId, 1),
            builder.GetPacket()
        );
    }

    /// <summary>
    /// 打开个人聊天界面
    /// </summary>
    /// <param name="sender"></param>
    private void OnClickChat(IUIObject sender)
    {
        UIButton btn = sender as UIButton;

        GameObject prefab =
            Resources.Load(Consts.UIPrefabPath + Consts.UI_22ChatUI) as GameObject;

        GameObject go = MoveManager.Instance().PushShowObj(btn,
            prefab);

        if (go == null)
        {
            return;
        }

        PrivateChatPanel panel = go.GetComponent<PrivateChatPanel>();
        // The chat panel gets the role id and is registered with PrivateChatManager under that id.
        panel.RoleId = RoleId;

        PrivateChatManager.Instance().AddPrivatePanel(RoleId, go);
    }

    public void Refresh()
    {
        // Marks are updated only after CreateFriendObj has found them, so Refresh has no effect on
        // an unbuilt row.
        if (wantedMark != null)
        {
            if (Hero.Instance().IsWanted(RoleId))
            {
                wantedMark.transform.localScale = Vector3.one;
            }
            else
            {
                wantedMark.transform.localScale = Vector3.zero;
            }
        }

        if (arenaMark != null)
        {
            if (Hero.Instance().IsArena(RoleId))
            {
                arenaMark.transform.localScale = Vector3.one;
            }
            else
            {
                arenaMark.transform.localScale = Vector3.zero;
            }
        }
    }
};
