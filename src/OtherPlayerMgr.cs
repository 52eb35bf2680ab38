using System.Collections;
using UnityEngine;

/// <summary>
/// The open profile panels of other players (roleComparePrefab, with OtherPlayer) by role id:
/// routes the GC_QUERY_PLAYER_INFO_ACK and later changes to them.
/// </summary>
public class OtherPlayerMgr : MonoBehaviour
{
    public GameObject roleComparePrefab;

    private static OtherPlayerMgr instance = null;

    /* roleId -> ArrayList of panel GameObjects */
    private Hashtable panels = new Hashtable();

    /// <summary>
    /// The scene's OtherPlayerMgr, or a new one.
    /// </summary>
    public static OtherPlayerMgr Instance()
    {
        if (instance == null)
        {
            new GameObject("OtherPlayerMgr").AddComponent<OtherPlayerMgr>();
        }
        return instance;
    }

    void Awake()
    {
        instance = this;
        if (roleComparePrefab == null)
        {
            roleComparePrefab = Resources.Load(Consts.UIPrefabPath + Consts.UI_06RoleCompare) as GameObject;
        }
    }

    /// <summary>
    /// Registers a pushed panel for roleId before its query is sent, so the reply reaches it.
    /// </summary>
    public void AddOtherPanel(uint roleId, GameObject panel)
    {
        ArrayList list = panels[roleId] as ArrayList;
        if (list == null)
        {
            list = new ArrayList();
            panels[roleId] = list;
        }
        list.Add(panel);
        panel.GetComponent<OtherPlayer>().RoleId = roleId;
    }

    /// <summary>
    /// A copy of the list of open panels of roleId (empty when none).
    /// </summary>
    public ArrayList GetOtherPlayer(uint roleId)
    {
        ArrayList list = panels[roleId] as ArrayList;
        return list == null ? new ArrayList() : new ArrayList(list);
    }

    public void RemoveOtherPlayer(uint roleId)
    {
        panels.Remove(roleId);
    }

    private ArrayList PlayersOf(uint roleId)
    {
        ArrayList players = new ArrayList();
        foreach (GameObject panel in GetOtherPlayer(roleId))
        {
            if (panel != null)
            {
                players.Add(panel.GetComponent<OtherPlayer>());
            }
        }
        return players;
    }

    public void SetInfo(GC_QUERY_PLAYER_INFO_ACK data)
    {
        foreach (OtherPlayer player in PlayersOf(data.stInfo.dwRoleId))
        {
            player.SetInfo(data);
        }
    }

    public void Refresh()
    {
        foreach (uint roleId in new ArrayList(panels.Keys))
        {
            RefreshSingleRole(roleId);
        }
    }

    public void RefreshSingleRole(uint roleId)
    {
        foreach (OtherPlayer player in PlayersOf(roleId))
        {
            player.Refresh();
        }
    }

    public void ChangeOtherPlayerGold(uint roleId, ulong gold)
    {
        foreach (OtherPlayer player in PlayersOf(roleId))
        {
            player.m_Info.qwGold = gold;
        }
    }

    public void AddOtherPlayerGold(uint roleId, ulong gold)
    {
        foreach (OtherPlayer player in PlayersOf(roleId))
        {
            player.m_Info.qwGold += gold;
        }
    }
}
