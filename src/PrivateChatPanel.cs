/*
 * Shows a private chat with one other role as a scrolling list of at most 8 messages, taken from
 * the conversation list NtfManager keeps for roleId, plus that role's name, level and avatar.
 * RoleId must be set before Start runs, because Start uses it to request player info, load the
 * latest history and tag the player button. Scrolling past either end, or a new message arriving
 * through AddChatContent, slides the 8-row window by one entry: OnScrollPosition drops a row at
 * one end and InsertNewInfo adds the next stored message at the other, while nowFirstItem tracks
 * where the window starts. Unsent input is kept in StoredData between openings, and pooled rows
 * are handed back on destroy.
 */
using System.Collections;
using UnityEngine;

public class PrivateChatPanel : MonoBehaviour 
{

	/// <summary>
	/// Assigned in Start; OnPlayerInfoRecved checks it before touching any child.
	/// </summary>
	private SpriteLink spriteLink;

    private UIScrollList scrollList;
	private SpriteText roleNameText;
	private SpriteText guildNameText;
	private UITextField inputText;
    /// <summary>
    /// Role on the other side of the conversation; stays 0 until RoleId is set.
    /// </summary>
    private uint roleId = 0;
    //current begining index
    private int nowFirstItem = 0;


	void Start() 
	{
        spriteLink = gameObject.GetComponent<SpriteLink>();

        scrollList = spriteLink.GetScroll("chatList");
        EZValueChangedDelegate dele = OnScrollPositionChange;
        // Every scroll movement goes through OnScrollPosition, which decides whether the window
        // slides.
        scrollList.SetScrollPositionDelegate(dele);

        inputText = spriteLink.GetTextField("input");
        SpriteText inputSprtxt = spriteLink.GetSpriteText("input");
        LanguageManager.Instance().SetSpriteText(inputSprtxt, string.Empty);
        string chatCache = StoredData.Instance().GetValueByKey(Consts.Store_PrivateChat);
        // Restores the draft that OnDestroy saved when the panel was last closed.
        inputText.Text = chatCache;

        UIButton sendBtn = spriteLink.GetButton("sendBtn");
        sendBtn.scriptWithMethodToInvoke = this;
        sendBtn.methodToInvoke = "OnSendChat";

		UIButton playerBtn = spriteLink.GetButton("playerBtn");
		dele = OnClickView;
		playerBtn.SetValueChangedDelegate(dele);
		// The id is copied once here, so changing RoleId after Start does not reach the button.
		playerBtn.data = RoleId;

		UIButton closeBtn = spriteLink.GetButton("closeBtn");
		MoveManager.Instance().AddCloseBtn(closeBtn);

		PlayerBaseInfoRecvDelegate recv = this.OnPlayerInfoRecved;
		OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(roleId, recv, null);

		PrivateChatNtf nfy = NtfManager.Instance().GetSingleRolePrivateChat(roleId);
		if(null != nfy) {
			ArrayList arr = nfy.arr;
			// Starts the window at the last 8 stored messages: with 20 stored, rows 12 to 19 are
			// shown; with 5, the start clamps to 0 and rows 0 to 4 are shown.
			nowFirstItem = arr.Count - 8;
            nowFirstItem = nowFirstItem < 0 ? 0 : nowFirstItem;
			for(int i = nowFirstItem; i < arr.Count && i < nowFirstItem + 8; i++) {
				SinglePrivateChat chat = arr[i] as SinglePrivateChat;
				InsertNewInfo(chat.isSelf, chat.msg, false);
			}
			scrollList.ScrollToItem(scrollList.Count - 1, 0.5f);
		}
	}

	void OnDestroy() 
	{
        // Keeps unsent text so the next Start can put it back.
        StoredData.Instance().StoreKeyValue(Consts.Store_PrivateChat, inputText.Text);
		ReleaseObjs();
	}

	void ReleaseObjs() 
	{
        // Start may never have run, leaving no list to clear.
        if (scrollList == null)
        {
            return;
        }

		PoolManager.Instance().ClearScrollList(scrollList);
	}

	public uint RoleId
	{
		get
		{
			return roleId;
		}
		set
		{
			roleId = value;
		}
	}

	void OnScrollPositionChange(IUIObject sender)
	{
        UIScrollList curScrollList = sender as UIScrollList;
        OnScrollPosition(curScrollList.ScrollPosition);
	}

	void OnScrollPosition(float pos)
	{
        bool needUpdate = false;
		bool removeFromBegin = false;
		ArrayList attaches = new ArrayList();
		// A position above 1 means the list was pulled past its newest end; a row is added only if
		// stored messages lie after the window.
		if (pos > 1.0f)
        {
            PrivateChatNtf nfy = NtfManager.Instance().GetSingleRolePrivateChat(roleId);
            if (null != nfy)
            {
                ArrayList arr = nfy.arr;
                if (nowFirstItem + 8 < arr.Count)
                {
                    needUpdate = true;
                    // The bound nowFirstItem + 1 + 8 lets the loop take a single message, so the
                    // window moves one entry per call.
                    for (int i = nowFirstItem + 8; i < nowFirstItem + 1 + 8 && i < arr.Count; ++i)
                    {
                        attaches.Add(arr[i]);
                    }
                    nowFirstItem += attaches.Count;
					removeFromBegin = false;
                }
            }
        }
        else if (pos < -0.15f && nowFirstItem > 0)
        {
            PrivateChatNtf nfy = NtfManager.Instance().GetSingleRolePrivateChat(roleId);
            if (null != nfy)
            {
                ArrayList arr = nfy.arr;
                needUpdate = true;
                // Moves the window start back one: with nowFirstItem 12, arr[11] is taken and the
                // start becomes 11.
                int newNowFirstItem = Mathf.Clamp(nowFirstItem - 1, 0, arr.Count);
                for (int i = newNowFirstItem; i < nowFirstItem && i < arr.Count; ++i)
                {
                    attaches.Add(arr[i]);
                }
                nowFirstItem = newNowFirstItem;
				removeFromBegin = true;
            }
        }

		if (needUpdate)
		{
			// One row is removed for each row added, keeping the list at its current length;
			// sliding back drops the newest row, sliding forward drops the oldest.
			for (int ii = 0; ii < attaches.Count; ++ii)
			{
				if (removeFromBegin)
				{
					RemoveMessage(scrollList.Count - 1);
				}
				else
				{
					RemoveMessage(0);
				}
			}
			foreach (SinglePrivateChat chat in attaches)
			{
				// With removeFromBegin set, the older message goes to the top of the list;
				// otherwise it is appended at the bottom.
				InsertNewInfo(chat.isSelf, chat.msg, removeFromBegin);
			}
		}
	}

	void RemoveMessage(int index)
	{
		PoolManager.Instance().RemoveItemFromScrollList(scrollList, index);
	}

	void InsertNewInfo(bool isSelf, object chatNtf, bool begin)
	{
		NTF_Chat ntf = chatNtf as NTF_Chat;
		SpriteLink res;
		GameObject go = null;

		// Own and other messages use different pooled prefabs but fill the same time and info
		// children.
		if (isSelf) {
			go = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_18ChatList_Whisper_Me);
			res = go.GetComponent<SpriteLink>();
			//set time
			SpriteText timesprtxt = res.GetSpriteText("time");
			timesprtxt.Text = string.Empty + Utility.UTCToTimeString((int)ntf.stMSg.dwSendTime, Consts.DATE_SECOND);
			//set content
			SpriteText sprtxt = res.GetSpriteText("info");
            LanguageManager.Instance().SetSpriteText(sprtxt, Utility.BytesToString(ntf.stMSg.szMsg));
		}
		else {
			go = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_17ChatList_Whisper_Other);
			res = go.GetComponent<SpriteLink>();
			//set time
			SpriteText timesprtxt = res.GetSpriteText("time");
			timesprtxt.Text = string.Empty + Utility.UTCToTimeString((int)ntf.stMSg.dwSendTime, Consts.DATE_SECOND);
			//set content
			SpriteText sprtxt = res.GetSpriteText("info");
			LanguageManager.Instance().SetSpriteText(sprtxt, Utility.BytesToString(ntf.stMSg.szMsg));			
		}

		// begin puts the row above all others, used when sliding back to older messages.
		if (begin)
		{
			scrollList.InsertItem(go.GetComponent<UIListItemContainer>(), 0);
		}
		else
		{
			scrollList.InsertItem(go.GetComponent<UIListItemContainer>(), scrollList.Count);
		}
	}

    public void AddChatContent(bool isSelf, object chatNtf, bool isFirstTimeReachMax)
	{
		// Expects the newly arrived message to already be the last entry of the stored list for
		// roleId.
		PrivateChatNtf nfy = NtfManager.Instance().GetSingleRolePrivateChat(roleId);
		ArrayList arr = nfy.arr;
        // New messages are not shown while the window is away from the newest end. With 30 stored,
        // anything below 21 returns here, though the start follows a dropped oldest entry.
        if (nowFirstItem < arr.Count - 8 - 1)
        {
            if (!isFirstTimeReachMax && arr.Count >= NtfManager.MAX_SAVE_PRIVATE_CHAT && nowFirstItem > 0)
            {
                nowFirstItem--;
            }
            return;
        }

        // Once the store is full, each new message pushes out the oldest, so every stored index
        // shifts down by one and the window start follows.
        if (!isFirstTimeReachMax && arr.Count >= NtfManager.MAX_SAVE_PRIVATE_CHAT)
        {
            nowFirstItem--;
            if (nowFirstItem < 0)
            {
                nowFirstItem = 0;
            }
        }

        // While the whole conversation still fits in 8 rows, the newest message is just appended.
        if (nowFirstItem == 0 && arr.Count <= 8)
        {
            SinglePrivateChat chat = arr[arr.Count - 1] as SinglePrivateChat;
            InsertNewInfo(chat.isSelf, chat.msg, false);
        }
        else
        {
            // Otherwise a scroll past the newest end is simulated: with 9 stored and a start of 0,
            // arr[8] is appended, row 0 is removed and the start becomes 1.
            OnScrollPosition(1.1f);
        }

		scrollList.ScrollToItem(scrollList.Count - 1, 0.5f);
	}

	void OnPlayerInfoRecved(SPlayerBaseInfo info, object data)
	{		
		// A reply may come after the panel is destroyed, when Unity's null comparison on the
		// component returns true.
		if (spriteLink == null)
		{
			return;
		}

		PackedSprite playerIcon = spriteLink.GetPackedSprite("playerIcon");
		// A hidden icon is shown for the frame and material setup, then hidden again below so its
		// visible state is unchanged.
		bool active = playerIcon.gameObject.active;
		if (!active)
		{
			playerIcon.gameObject.SetActiveRecursively(true);
		}
		
		playerIcon.PlayAnim(0);
		playerIcon.PauseAnim();
		// Shows an avatar frame chosen from gender and race until the player's own image material
		// loads.
		playerIcon.SetCurFrame(Consts.GetRoleAvatar(info.stInfo.byGender, info.stInfo.byRace));
		
		MaterialLoadedDelegate dele = this.OnHeadIconLoaded;
		// The icon is passed along so OnHeadIconLoaded knows which sprite gets the material.
		ImageManager.Instance().GetMaterial(Utility.BytesToString(info.stInfo.szImage), dele, playerIcon);

		if (!active)
		{
			playerIcon.gameObject.SetActiveRecursively(false);
		}


		//level
		SpriteText spt = spriteLink.GetSpriteText("level");
		spt.Text = string.Empty + info.stInfo.wLevel;
		
		//roleName
		spt = spriteLink.GetSpriteText("roleName");
		// Role ids up to MAX_FAKE_ROLEID carry a name that is looked up as a string id; other
		// names are shown as written.
		if (info.stInfo.dwRoleId <= Consts.MAX_FAKE_ROLEID)
		{
			LanguageManager.Instance().SetSpriteTextWithStringId(spt, Utility.BytesToString(info.stInfo.szName), null);	
		}
		else
		{
			LanguageManager.Instance().SetSpriteText(spt, Utility.BytesToString(info.stInfo.szName));
		}
		
		
	}

    void OnHeadIconLoaded(Material material, object obj)
    {
        if (obj == null)
        {
            return;
        }
        PackedSprite bg = obj as PackedSprite;
        if (null != bg)
        {
            bg.SetMaterial(material);
            // The loaded image fills the whole sprite, replacing the atlas frame set earlier.
            bg.SetUVs(new Rect(0, 0, 1, 1));
        }
	}

	void OnSendChat()
	{
        ArrayList filterItems = ConfigInstance.Instance().AllFilterItems;
        string chat = inputText.Text;
        // Each filtered word is replaced by "**" whatever its length.
        foreach (object obj in filterItems)
        {
            string str = obj.ToString();
            if (chat.IndexOf(str) > -1)
            {
                chat = chat.Replace(str, "**");
            }
        }

        // Text that is empty is not sent or stored.
        if (chat != string.Empty)
        {
            // send server msg
            PacketBuilder packet = new PacketBuilder();
            GMNetManager.Instance().SendData(packet.CGChatSend(1, roleId, chat), packet.GetPacket());
            // A local copy of the sent message is built with the current time and the hero's own
            // info, so it can be shown and saved like a received message.
            NTF_Chat ntf = new NTF_Chat();
            ntf.stMSg = new ChatMsg();
            ntf.stMSg.dwSendTime = (uint)Utility.GetNowUTC();
            ntf.stMSg.szMsg = Utility.StringToBytes(chat);
            ntf.stMSg.stBaseInfo = new PlayerDisBaseInfo();
            ntf.stMSg.stBaseInfo.byGender = Hero.Instance().m_Info.byGender;
            ntf.stMSg.stBaseInfo.wLevel = Hero.Instance().m_Info.wLevel;
            ntf.stMSg.stBaseInfo.dwRoleId = Hero.Instance().m_Info.dwRoleId;
            ntf.stMSg.stBaseInfo.szName = Hero.Instance().m_Info.szName;
            ChatSaveFile.Instance().CreateDirectMessageXml(roleId, chat, ntf.stMSg.dwSendTime, 1u);
            NtfManager.Instance().AddPrivateChat(roleId, ntf, true);
            // The input is cleared only after a send, so an empty field leaves nothing to restore.
            inputText.Text = string.Empty;
        }
	}

	void  OnClickView( IUIObject sender )
	{
        UIButton playerButton = sender as UIButton;
        // Reads the id stored on the button in Start; this local hides the field of the same name.
        uint roleId = (uint)playerButton.Data;
		Utility.DebugStr ("On thumbnail click, roleId: " + roleId);
        // Clicking one's own avatar opens nothing.
        if (roleId == Hero.Instance().m_Info.dwRoleId)
        {
            return;
        }

        // When no panel comes back, an error is logged and no player query is sent.
        GameObject target = MoveManager.Instance().PushShowObj(playerButton, OtherPlayerMgr.Instance().roleComparePrefab);
		if (null != target) {
            OtherPlayerMgr.Instance().AddOtherPanel(roleId, target);
		} else {
			Debug.LogError("What happened?");
			return;
		}
		//Request player baseInfo from other player
		PacketBuilder packet = new PacketBuilder();
        // The opened panel is registered under roleId first, so the reply to this query can be
        // matched to it.
        GMNetManager.Instance().SendData(packet.CGQueryPlayerInfoReq(roleId, 1), packet.GetPacket());
	}
}
