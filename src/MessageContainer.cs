/*
 * Shows notification messages in a scrolling list filtered by tab, with at most eight rows built
 * at once as a sliding window. The tab buttons call OnSwitchShowType, which clears the rows and
 * rebuilds the window from the newest entries of that tab's NtfManager list; AddNewInfo rebuilds
 * the same way for the current tab. InsertNewInfo turns each notification into the matching
 * message component and prefab row. allMsgGO keeps those components' GameObjects in the same order
 * as the scroll list items, so RemoveMessage can drop both by one index. OnScrollPositionChange
 * slides the window one entry forward or back when the list is dragged past either end.
 */
using System;
using System.Collections;
using UnityEngine;

public class SMessage
{
	public uint messageId;
	public ENMessageType type;
	public SMessage()
	{
	}
}
public class MessageContainer : IContainer
{
	/// <summary>
	/// Window size: the number of rows built at once.
	/// </summary>
	private const int CONST_MAX_MESSAGE_INDEX = 8;
	/// <summary>
	/// Entries added and removed on each window shift.
	/// </summary>
	private const int CONST_INSERT_UNIT = 1;
	/// <summary>
	/// Scroll position, before the list's start, that the list must be dragged below to load an
	/// earlier entry.
	/// </summary>
	private const float BACK_TRACE_RATIO = -0.15f;
	/// <summary>
	/// Set in Awake; Instance() returns null until a container has woken.
	/// </summary>
	private static IContainer instance = null;
	/// <summary>
	/// Index, in the current tab's list, of the first entry shown; the window covers nowFirstItem
	/// up to nowFirstItem + 7.
	/// </summary>
	private int nowFirstItem = 0;
	/// <summary>
	/// Message_None until the first tab switch, so GetMsgArray logs an error and returns an empty
	/// list if it is called before then.
	/// </summary>
	private ENMessageType nowShowMsgType = ENMessageType.Message_None;
	/// <summary>
	/// Message GameObjects in display order, each at the same index as its scroll list item.
	/// </summary>
	private ArrayList allMsgGO = new ArrayList();
	private UIRadioBtn allBtn;
	private UIRadioBtn friendBtn;
	private UIRadioBtn battleBtn;
	private UIRadioBtn giftBtn;
	private UIRadioBtn guildBtn;
	private UIRadioBtn systemBtn;
	private UIScrollList scrollList;
	/// <summary>
	/// Set after the first ShowContent call so the All tab is loaded only once.
	/// </summary>
	private bool mark = false;
	private SpriteLink spriteLink;
	public MessageContainer()
	{
	}
	private void Awake()
	{
		instance = this;
	}
	public static IContainer Instance()
	{
		return instance;
	}
	public ENMessageType NowShowMsgType
	{
		get
		{
			return nowShowMsgType;
		}
	}
	private void Start()
	{
		// Each tab button's Data holds its ENMessageType, which OnSwitchShowType reads back.
		spriteLink = this.gameObject.GetComponent<SpriteLink>();
		scrollList = spriteLink.GetScroll("allInfoList");
		EZValueChangedDelegate eh = new EZValueChangedDelegate(OnScrollPositionChange);
		scrollList.SetScrollPositionDelegate(eh);
		allBtn = spriteLink.GetRadioBtn("allBtn");
		eh = new EZValueChangedDelegate(OnSwitchShowType);
		allBtn.Data = ENMessageType.Message_All;
		allBtn.SetValueChangedDelegate(eh);
		eh = new EZValueChangedDelegate(OnSwitchShowType);
		friendBtn = spriteLink.GetRadioBtn("friendBtn");
		friendBtn.Data = ENMessageType.Message_Friend;
		friendBtn.SetValueChangedDelegate(eh);
		eh = new EZValueChangedDelegate(OnSwitchShowType);
		battleBtn = spriteLink.GetRadioBtn("battleBtn");
		battleBtn.Data = ENMessageType.Message_Battle;
		battleBtn.SetValueChangedDelegate(eh);
		eh = new EZValueChangedDelegate(OnSwitchShowType);
		giftBtn = spriteLink.GetRadioBtn("giftBtn");
		giftBtn.Data = ENMessageType.Message_Gift;
		giftBtn.SetValueChangedDelegate(eh);
		eh = new EZValueChangedDelegate(OnSwitchShowType);
		guildBtn = spriteLink.GetRadioBtn("guildBtn");
		guildBtn.Data = ENMessageType.Message_Guild;
		guildBtn.SetValueChangedDelegate(eh);
		eh = new EZValueChangedDelegate(OnSwitchShowType);
		systemBtn = spriteLink.GetRadioBtn("systemBtn");
		systemBtn.Data = ENMessageType.Message_System;
		systemBtn.SetValueChangedDelegate(eh);
	}
	private void OnDestroy()
	{
		ReleaseObjs();
	}
	private void ReleaseObjs()
	{
		// Returns early if the scroll list has not been looked up yet; otherwise clears the pooled
		// items and destroys every message GameObject, leaving allMsgGO empty.
		if (scrollList == null)
		{
			return;
		}
		PoolManager.Instance().ClearScrollList(scrollList);
		foreach (GameObject g in allMsgGO)
		{
			GameObject.Destroy(g);
		}
		allMsgGO.Clear();
	}
	private void OnSwitchShowType(IUIObject sender)
	{
		// Handles a switch that comes before Start has run by looking up the link and the scroll
		// list here.
		if (spriteLink == null || scrollList == null)
		{
			spriteLink = this.gameObject.GetComponent<SpriteLink>();
			scrollList = spriteLink.GetScroll("allInfoList");
		}
		ReleaseObjs();
		// Unboxes the ENMessageType stored in the radio button's Data through its int value.
		ENMessageType newShowType = (ENMessageType)((int)((IEZDragDrop)sender).Data);
		if (newShowType != nowShowMsgType)
		{
			nowShowMsgType = newShowType;
			ArrayList allMsg = GetMsgArray();
			// Example: 20 entries give nowFirstItem 12 and rows 12 to 19; 5 entries give -3,
			// clamped to 0, and rows 0 to 4.
			nowFirstItem = allMsg.Count - CONST_MAX_MESSAGE_INDEX;
			nowFirstItem = nowFirstItem < 0 ? 0 : nowFirstItem;
			for (int i = nowFirstItem; i < allMsg.Count && i < nowFirstItem + CONST_MAX_MESSAGE_INDEX; i++)
			{
				NtfContent ntf = allMsg[i] as NtfContent;
				InsertNewInfo(ntf, false);
			}
			// Scrolls to the newest row, which is the last one appended.
			scrollList.ScrollToItem(scrollList.Count - 1, 0.5f);
		}
	}
	private ArrayList GetMsgArray()
	{
		// Returns the NtfManager list that matches the current tab.
		ArrayList retVal = new ArrayList();
		switch (nowShowMsgType)
		{
			case ENMessageType.Message_All:
				retVal = NtfManager.Instance().AllMessages;
				break;
			case ENMessageType.Message_Battle:
				retVal = NtfManager.Instance().AllBattleMessages;
				break;
			case ENMessageType.Message_Friend:
				retVal = NtfManager.Instance().AllFriendMessages;
				break;
			case ENMessageType.Message_Gift:
				retVal = NtfManager.Instance().AllGiftMessages;
				break;
			case ENMessageType.Message_Guild:
				retVal = NtfManager.Instance().AllGuildMessages;
				break;
			case ENMessageType.Message_System:
				retVal = NtfManager.Instance().AllSystemMessages;
				break;
			// Unmatched types, including Message_None, log an error and fall back to the empty
			// list created above.
			default:
				Debug.LogError("Not recognized ntf type: " + nowShowMsgType);
				break;
		}
		return retVal;
	}
	/// <summary>
	/// When begin is true the row goes in at index 0 of both allMsgGO and the scroll list; when
	/// false it is appended to both, so the two stay aligned.
	/// </summary>
	private void InsertNewInfo(NtfContent ntf, bool begin)
	{
		IMessage newMsg = null;
		string prefabName = null;
		// Each notification type maps to one message component and prefab, and its row is built
		// only while its own tab or Message_All is shown. Battle tab: NTF_FIGHT, NTF_WANTED_FIGHT,
		// NTF_ARENA_FIGHT, NTF_EXP_SNATCH_PLACE. Friend tab: NTF_BOSS_ROB_SUCCESS,
		// NTF_MERCENARY_FIGHT, NTF_SEAL_AS_RECOMMEND. Gift tab: NTF_GIFT_INFO,
		// NTF_RECOMMENDER_AWARD. Guild tab: NTF_GUILD_INFO. System tab: NTF_ARENA_AGAINST_SUCC and
		// NTF_ARENA_AGAINST_FAIL.
		switch ((ENTF)ntf.ntfType)
		{
			case ENTF.NTF_FIGHT:
				if (nowShowMsgType != ENMessageType.Message_All && nowShowMsgType != ENMessageType.Message_Battle)
				{
					return;
				}
				newMsg = IMessage.CreateNewMsg<MessageBattle>();
				prefabName = Consts.ResPrefabPath + Consts.Res_10InfoList_Attack;
				break;
			case ENTF.NTF_BOSS_ROB_SUCCESS:
				if (nowShowMsgType != ENMessageType.Message_All && nowShowMsgType != ENMessageType.Message_Friend)
				{
					return;
				}
				newMsg = IMessage.CreateNewMsg<MessageFriend>();
				prefabName = Consts.ResPrefabPath + Consts.Res_11InfoList_Friend;
				break;
			case ENTF.NTF_MERCENARY_FIGHT:
				if (nowShowMsgType != ENMessageType.Message_All && nowShowMsgType != ENMessageType.Message_Friend)
				{
					return;
				}
				newMsg = IMessage.CreateNewMsg<MessageMercenary>();
				prefabName = Consts.ResPrefabPath + Consts.Res_13InfoList_Hire;
				break;
			case ENTF.NTF_WANTED_FIGHT:
				if (nowShowMsgType != ENMessageType.Message_All && nowShowMsgType != ENMessageType.Message_Battle)
				{
					return;
				}
				newMsg = IMessage.CreateNewMsg<MessageWanted>();
				prefabName = Consts.ResPrefabPath + Consts.Res_14InfoList_Wanted;
				break;
			case ENTF.NTF_GIFT_INFO:
				if (nowShowMsgType != ENMessageType.Message_All && nowShowMsgType != ENMessageType.Message_Gift)
				{
					return;
				}
				newMsg = IMessage.CreateNewMsg<MessageGift>();
				prefabName = Consts.ResPrefabPath + Consts.Res_12InfoList_Gift;
				break;
			case ENTF.NTF_ARENA_FIGHT:
				if (nowShowMsgType != ENMessageType.Message_All && nowShowMsgType != ENMessageType.Message_Battle)
				{
					return;
				}
				newMsg = IMessage.CreateNewMsg<MessageArena>();
				prefabName = Consts.ResPrefabPath + Consts.Res_10InfoList_Attack;
				break;
			case ENTF.NTF_GUILD_INFO:
				if (nowShowMsgType != ENMessageType.Message_All && nowShowMsgType != ENMessageType.Message_Guild)
				{
					return;
				}
				newMsg = IMessage.CreateNewMsg<MessageGuild>();
				prefabName = Consts.ResPrefabPath + Consts.Res_56GuildNews;
				break;
			case ENTF.NTF_EXP_SNATCH_PLACE:
				if (nowShowMsgType != ENMessageType.Message_All && nowShowMsgType != ENMessageType.Message_Battle)
				{
					return;
				}
				newMsg = IMessage.CreateNewMsg<MessageExpSnatchPlace>();
				prefabName = Consts.ResPrefabPath + Consts.Res_10InfoList_Attack;
				break;
			case ENTF.NTF_SEAL_AS_RECOMMEND:
				if (nowShowMsgType != ENMessageType.Message_All && nowShowMsgType != ENMessageType.Message_Friend)
				{
					return;
				}
				newMsg = IMessage.CreateNewMsg<MessageSetAsRecommender>();
				prefabName = Consts.ResPrefabPath + Consts.Res_11InfoList_Friend;
				break;
			case ENTF.NTF_RECOMMENDER_AWARD:
				if (nowShowMsgType != ENMessageType.Message_All && nowShowMsgType != ENMessageType.Message_Gift)
				{
					return;
				}
				newMsg = IMessage.CreateNewMsg<MessageRecommenderAward>();
				prefabName = Consts.ResPrefabPath + Consts.Res_12InfoList_Gift;
				break;
			case ENTF.NTF_ARENA_AGAINST_SUCC:
				if (nowShowMsgType != ENMessageType.Message_All && nowShowMsgType != ENMessageType.Message_System)
				{
					return;
				}
				newMsg = IMessage.CreateNewMsg<MessageSys>();
				prefabName = Consts.ResPrefabPath + Consts.Res_48InfoList_Arena;
				break;
			case ENTF.NTF_ARENA_AGAINST_FAIL:
				if (nowShowMsgType != ENMessageType.Message_All && nowShowMsgType != ENMessageType.Message_System)
				{
					return;
				}
				newMsg = IMessage.CreateNewMsg<MessageSys>();
				prefabName = Consts.ResPrefabPath + Consts.Res_48InfoList_Arena;
				break;
			// Unknown types log an error and add no row.
			default:
				Debug.LogError("Not recognized ntf type: " + ntf.ntfType);
				return;
		}
		newMsg.transform.parent = this.transform;
		// SetInfo has to come before CreateShowObj, which reads the stored info to fill the row.
		newMsg.SetInfo(ntf.sendTime, ntf.obj);
		if (begin)
		{
			allMsgGO.Insert(0, newMsg.gameObject);
			GameObject go = newMsg.CreateShowObj(prefabName);
			scrollList.InsertItem(go.GetComponent<UIListItemContainer>() as IUIListObject, 0);
		}
		else
		{
			allMsgGO.Add(newMsg.gameObject);
			GameObject go = newMsg.CreateShowObj(prefabName);
			scrollList.InsertItem(go.GetComponent<UIListItemContainer>() as IUIListObject, scrollList.Count);
		}
	}
	/// <summary>
	/// Relies on allMsgGO and the scroll list sharing indices: removes the pooled list item and
	/// destroys the matching message object.
	/// </summary>
	private void RemoveMessage(int index)
	{
		PoolManager.Instance().RemoveItemFromScrollList(scrollList, index);
		GameObject.Destroy(allMsgGO[index] as GameObject);
		allMsgGO.RemoveAt(index);
	}
	/// <summary>
	/// Rebuilds the current tab's window from its newest entries, in the same way as a tab switch,
	/// and scrolls to the last row.
	/// </summary>
	public void AddNewInfo(NtfContent ntf)
	{
		ReleaseObjs();
		ArrayList allMsg = GetMsgArray();
		nowFirstItem = allMsg.Count - CONST_MAX_MESSAGE_INDEX;
		nowFirstItem = nowFirstItem < 0 ? 0 : nowFirstItem;
		for (int i = nowFirstItem; i < allMsg.Count && i < nowFirstItem + CONST_MAX_MESSAGE_INDEX; i++)
		{
			NtfContent lNtf = allMsg[i] as NtfContent;
			InsertNewInfo(lNtf, false);
		}
		scrollList.ScrollToItem(scrollList.Count - 1, 0.5f);
	}
	private void OnScrollPositionChange(IUIObject sender)
	{
		UIScrollList list = sender as UIScrollList;
		bool replace = false;
		bool begin = false;
		ArrayList insertMsg = new ArrayList();
		// Dragged past the end: if entries lie beyond the window, takes the next one and moves
		// nowFirstItem forward; the same number of rows is then dropped from the front.
		if (list.ScrollPosition > 1.0f)
		{
			ArrayList allMsg = GetMsgArray();
			if (nowFirstItem + CONST_MAX_MESSAGE_INDEX < allMsg.Count)
			{
				replace = true;
				for (int i = nowFirstItem + CONST_MAX_MESSAGE_INDEX; i < nowFirstItem + CONST_INSERT_UNIT + CONST_MAX_MESSAGE_INDEX && i < allMsg.Count; i++)
				{
					insertMsg.Add(allMsg[i]);
				}
				nowFirstItem += insertMsg.Count;
				begin = false;
			}
		}
		else if (list.ScrollPosition < BACK_TRACE_RATIO && nowFirstItem > 0)
		{
			// Dragged before the start with earlier entries left: takes the entry just before the
			// window and drops a row from the end. For example, nowFirstItem 12 adds entry 11 and
			// sets nowFirstItem to 11.
			ArrayList allMsg = GetMsgArray();
			replace = true;
			// The clamp keeps the start index from going below 0.
			int backTraceIndex = Mathf.Clamp(nowFirstItem - CONST_INSERT_UNIT, 0, allMsg.Count);
			for (int i = backTraceIndex; i < nowFirstItem && i < allMsg.Count; i++)
			{
				insertMsg.Add(allMsg[i]);
			}
			nowFirstItem = backTraceIndex;
			begin = true;
		}
		if (replace)
		{
			// Rows are removed before the new ones are inserted, so the window never holds more
			// than eight rows; removal comes from the end that leaves view.
			for (int i = 0; i < insertMsg.Count; i++)
			{
				if (begin)
				{
					RemoveMessage(scrollList.Count - 1);
				}
				else
				{
					RemoveMessage(0);
				}
			}
			foreach (NtfContent ntf in insertMsg)
			{
				InsertNewInfo(ntf, begin);
			}
		}
	}
	public override void ShowContent()
	{
		// Only the first call loads the All tab, first wiring the scroll list and the All button
		// if Start has not done so yet; every call then notifies MessagePanel.
		base.ShowContent();
		if (!mark)
		{
			if (spriteLink == null || allBtn == null)
			{
				spriteLink = this.gameObject.GetComponent<SpriteLink>();
				scrollList = spriteLink.GetScroll("allInfoList");
				EZValueChangedDelegate eh = new EZValueChangedDelegate(OnScrollPositionChange);
				scrollList.SetScrollPositionDelegate(eh);
				allBtn = spriteLink.GetRadioBtn("allBtn");
				eh = new EZValueChangedDelegate(OnSwitchShowType);
				allBtn.Data = ENMessageType.Message_All;
				allBtn.SetValueChangedDelegate(eh);
			}
			OnSwitchShowType(allBtn);
			mark = true;
		}
		MessagePanel.Instance().OnClickAllTypeMsg();
	}
	public override void HideContent()
	{
		base.HideContent();
	}
}
