/*
 * Reads stage rows, each with a monster id and a cooldown, into a Hashtable keyed by stage.
 * Loading from a file or from text both rebuild the table through LoadWorldMonstersByConfig, and
 * GetWorldMonsterTemplate reads it back.
 */
using System.Collections;

namespace QuadeNo
{
    public class SWorldMonsterTemplate
    {
        public uint dwMonsterId;
        public uint dwCDTime;
    }

    /// <summary>
    /// World boss stages keyed by the uint from "阶段"; each names its monster and its cooldown.
    /// </summary>
    public class WorldMonsterConfig : QuadeNoConfigBase
    {
        Hashtable m_worldMonsters = new Hashtable();

        public override bool LoadConfigFromFile(string strFile)
        {
            LoadWorldMonstersByConfig(strFile, 0);
            return true;
        }

        public override bool LoadConfigFromText(string text)
        {
            LoadWorldMonstersByConfig(text, 1);
            return true;
        }

        public void LoadWorldMonstersByConfig(string str, byte byType)
        {
            // Emptied first so that a reload drops any stages the new table no longer lists.
            this.m_worldMonsters.Clear();

            FxConfig fxConfig = new FxConfig();
            if (0 == byType)
                fxConfig.LoadConfig(str);
            else
                fxConfig.LoadConfigFromText(str);
            int iCount = fxConfig.GetCount();

            for (int i = 0; i < iCount; ++i)
            {
                SWorldMonsterTemplate worldMonster = new SWorldMonsterTemplate();
                worldMonster.dwMonsterId = fxConfig.GetUInt(i, "怪物ID");
                worldMonster.dwCDTime = fxConfig.GetUInt(i, "冷却时间");

                // The stage value is the key but is not kept in the template. A stage appearing
                // twice makes Hashtable.Add throw midway through the load.
                this.m_worldMonsters.Add(fxConfig.GetUInt(i, "阶段"), worldMonster);
            }
        }

        public SWorldMonsterTemplate GetWorldMonsterTemplate(uint id)
        {
            // Takes a uint, matching the boxed uint keys, and gives null for a stage with no row.
            return (SWorldMonsterTemplate)this.m_worldMonsters[id];
        }
    }
}
