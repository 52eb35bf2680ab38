/*
 * Shows the list of wanted players. Start fills in the hero's attack and defence and sends a
 * wanted-list request. When OnRecvWantedPlayerInfo gets the reply, it creates a WantedPlayer per
 * entry, records it by role id and adds its display object to the scroll list. RemoveWantedPlayer
 * and RefreshSinglePlayer act on single entries through that map. OnDestroy hands the list items
 * back to the pool.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class WantedContainer : IContainer
{
	private UIScrollList scrollList;

	/// <summary>
	/// WantedPlayer handlers keyed by role id, so one entry can be removed or refreshed without
	/// rebuilding the list.
	/// </summary>
	Hashtable allWantedPlayers = new Hashtable();

    SpriteLink spriteLink;

    private static IContainer instance = null;
	
    void Awake()
    {
        instance = this;
    }

    public static IContainer Instance()
    {
        return instance;
    }

	void Start ()
	{
        SpriteLink spriteLink = gameObject.GetComponent<SpriteLink>();
		scrollList = spriteLink.GetScroll("wantedList");
		if (scrollList == null)
		{
            Utility.ErrorStr("Scroll list not found on this game object!");
		}
		
        SpriteText attackText = spriteLink.GetSpriteText("attack");
		attackText.Text = "" + (Hero.Instance().m_Info.dwPropAP + Hero.Instance().m_Info.dwEquipAP);
        SpriteText defenceText = spriteLink.GetSpriteText("defence");
		defenceText.Text = "" + (Hero.Instance().m_Info.dwPropDP + Hero.Instance().m_Info.dwEquipDP);


        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGWantedListReq(), builder.GetPacket());
	}
	
    void OnDestroy()
    {
        ReleaseObjs();
    }
	
    void ReleaseObjs()
    {
        if (scrollList == null)
        {
            return;
        }
		PoolManager.Instance().ClearScrollList(scrollList);
    }
    public void OnRecvWantedPlayerInfo(GC_WANTED_LIST_ACK Data)
    {
		Utility.DebugStr("Recv wanted list ack, role count: "+ Data.wCount); 
		
        // Only the first wCount entries of stWanted are read; a count of zero adds nothing and
        // just scrolls to the top.
        for (int i = 0; i < Data.wCount; i++)
        {
            WantedPlayer player = WantedPlayer.CreateNewWantedPlayer();
            player.transform.parent = this.transform;
            player.RoleId = Data.stWanted[i].stWantedInfo.dwRoleId;
            allWantedPlayers[player.RoleId] = player;
            scrollList.AddItem(player.CreateWantedPlayerObj(Data.stWanted[i].qwPrice, Data.stWanted[i].dwIssueId));
        }

        scrollList.ScrollToItem(0, 0.5f);
    }

    public void RemoveWantedPlayer(uint roleId)
    {
        if(allWantedPlayers.Contains(roleId))
        {
            WantedPlayer wanted = allWantedPlayers[roleId] as WantedPlayer;
			// The list item is removed through the pool, then the handler is dropped from the map
			// and its GameObject destroyed. Unknown role ids are ignored.
			PoolManager.Instance().RemoveItemFromScrollList(scrollList, wanted.ShowObj.GetComponent<UIListItemContainer>());
            allWantedPlayers.Remove(roleId);
            GameObject.Destroy(wanted.gameObject);
        }
    }

	public void RefreshSinglePlayer(uint roleId)
	{
		if(allWantedPlayers.Contains(roleId))
        {
            WantedPlayer wanted = allWantedPlayers[roleId] as WantedPlayer;
            wanted.Refresh();
        }
	}
}
