/*
 * Keeps a lazily created singleton registry of open private chat panel objects keyed by role id.
 * It looks up a panel or its PrivateChatPanel component, returning null when none is registered.
 */
using System.Collections;
using System;
using UnityEngine;

public class PrivateChatManager
{
	private static PrivateChatManager instance;
	
	// Hashtable roleId -> panel object
	private Hashtable allOpenPrivatePanels = new Hashtable();
	
	public PrivateChatManager()
	{
		
	}
	
	public static PrivateChatManager Instance()
	{
		if(instance == null)
		{
			instance = new PrivateChatManager();
		}
		return instance;
	}
	
	public void AddPrivatePanel(UInt32 roleId, GameObject go)
	{
		// Assigning through the indexer replaces any entry already stored for the same role id
		// instead of throwing.
		allOpenPrivatePanels[roleId] = go;
	}
	
	public GameObject GetPanel(UInt32 roleId)
	{
		if(allOpenPrivatePanels.Contains(roleId))
		{
			return allOpenPrivatePanels[roleId] as GameObject;
		}
		return null;
	}
	
	public PrivateChatPanel GetPanelModule(UInt32 roleId)
	{
		GameObject go = GetPanel(roleId);
		if(go == null)
		{
			return null;
		}
		return go.GetComponent<PrivateChatPanel>();
	}
}
