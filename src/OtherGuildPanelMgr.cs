using System.Collections;
using UnityEngine;

/// <summary>
/// The open panels of other guilds (UI_28ViewGuild) by guild id. Fresh guild info reaching
/// GuildBaseInfoMgr is shown in them.
/// </summary>
public class OtherGuildPanelMgr
{
    private static OtherGuildPanelMgr instance = null;

    /* guildId -> ArrayList of panel GameObjects */
    private Hashtable panels = new Hashtable();

    public static OtherGuildPanelMgr Instance()
    {
        if (instance == null)
        {
            instance = new OtherGuildPanelMgr();
        }
        return instance;
    }

    public void AddOtherPanel(uint guildId, GameObject panel)
    {
        ArrayList list = panels[guildId] as ArrayList;
        if (list == null)
        {
            list = new ArrayList();
            panels[guildId] = list;
        }
        list.Add(panel);
    }

    /// <summary>
    /// Shows the info in the open panels of its guild; closed (destroyed) panels are dropped.
    /// </summary>
    public void SetInfo(SGuildDisplayInfo info)
    {
        ArrayList list = panels[info.dwGuildId] as ArrayList;
        if (list == null)
        {
            return;
        }
        for (int i = list.Count - 1; i >= 0; i--)
        {
            GameObject panel = list[i] as GameObject;
            if (panel == null)
            {
                list.RemoveAt(i);
                continue;
            }
            panel.GetComponent<OtherGuildPanel>().SetInfo(info);
        }
    }
}
