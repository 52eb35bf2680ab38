/*
 * Loads gambling icon rows and keeps three views of them in step. The views are templates keyed by
 * icon ID, every icon ID in table order, and icon IDs grouped by their times value. LoadByConfig
 * clears and rebuilds all three on each load. The two Get...Ids methods copy out of these views
 * into a list the caller supplies, so callers never hold the internal lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace QuadeNo
{
    public class SGamblingIconTemplate
    {
        public uint iconId;
        public uint iconType;
        public uint iconIndex;
        public uint monsterOrItemId;
        public uint times;
    }

    public class GamblingIconConfig : QuadeNoConfigBase
    {
        Hashtable m_gamblingIconTemplates = new Hashtable();
        List<uint> m_allGamblingIconId = new List<uint>();
        /// <summary>
        /// Maps a times value to a List&lt;uint&gt; of the icon IDs with that value, in table
        /// order.
        /// </summary>
        Hashtable m_GamblingIconsByTimes = new Hashtable();

        public override bool LoadConfigFromFile(string strFile)
        {
            LoadByConfig(strFile, 0);
            return true;
        }

        public override bool LoadConfigFromText(string text)
        {
            LoadByConfig(text, 1);
            return true;
        }

        public void LoadByConfig(string str, byte byType)
        {
            this.m_gamblingIconTemplates.Clear();
            this.m_allGamblingIconId.Clear();
            this.m_GamblingIconsByTimes.Clear();

            FxConfig fxConfig = new FxConfig();
            if (0 == byType)
                fxConfig.LoadConfig(str);
            else
                fxConfig.LoadConfigFromText(str);
            int iCount = fxConfig.GetCount();

            for (int i = 0; i < iCount; ++i)
            {
                SGamblingIconTemplate gamblingIconTemplate = new SGamblingIconTemplate();

                gamblingIconTemplate.iconId = fxConfig.GetUInt(i, "枚举");
                gamblingIconTemplate.iconType = fxConfig.GetUInt(i, "类型");
                gamblingIconTemplate.iconIndex = fxConfig.GetUInt(i, "index");
                gamblingIconTemplate.monsterOrItemId = fxConfig.GetUInt(i, "怪物形象或物品ID");
                gamblingIconTemplate.times = fxConfig.GetUInt(i, "倍数");

                // A repeated icon ID throws here, before the ID list and the group are updated, so
                // the three views stay matched for the rows already read.
                this.m_gamblingIconTemplates.Add(gamblingIconTemplate.iconId, gamblingIconTemplate);
                this.m_allGamblingIconId.Add(gamblingIconTemplate.iconId);

                // Example: icons 1 and 2 with times 2 and icon 3 with times 5 give {2: [1, 2], 5:
                // [3]}.
                List<uint> allIconIdsByTimes = null;
                if (this.m_GamblingIconsByTimes.Contains(gamblingIconTemplate.times))
                {
                    allIconIdsByTimes = this.m_GamblingIconsByTimes[gamblingIconTemplate.times] as List<uint>;
                }
                else
                {
                    allIconIdsByTimes = new List<uint>();
                    this.m_GamblingIconsByTimes[gamblingIconTemplate.times] = allIconIdsByTimes;
                }
                allIconIdsByTimes.Add(gamblingIconTemplate.iconId);
            }
        }

        public SGamblingIconTemplate GetGamblingIconTemplateById(uint id)
        {
            return m_gamblingIconTemplates[id] as SGamblingIconTemplate;
        }

        /// <summary>
        /// Reuses the caller's list if one is given, otherwise creates one. Either way it is
        /// cleared first and then gets the IDs in table order.
        /// </summary>
        public void GetAllGamblingIconIds(ref List<uint> allIcons)
        {
            if (allIcons == null)
            {
                allIcons = new List<uint>();
            }

            allIcons.Clear();
            for (int i = 0; i < this.m_allGamblingIconId.Count; ++i)
            {
                allIcons.Add(this.m_allGamblingIconId[i]);
            }
        }

        /// <summary>
        /// Returns false and leaves allIcons untouched if no icon has this times value; otherwise
        /// fills it the same way GetAllGamblingIconIds does.
        /// </summary>
        public bool GetGamblingIconIdsByTimes(uint times, ref List<uint> allIcons)
        {
            if (false == this.m_GamblingIconsByTimes.Contains(times))
            {
                return false;
            }

            if (allIcons == null)
            {
                allIcons = new List<uint>();
            }

            allIcons.Clear();
            List<uint> iconsIdsByTimes = this.m_GamblingIconsByTimes[times] as List<uint>;

            for (int i = 0; i < iconsIdsByTimes.Count; ++i)
            {
                allIcons.Add(iconsIdsByTimes[i]);
            }

            return true;
        }
    }
}
