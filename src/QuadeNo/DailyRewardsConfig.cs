/*
 * Loads a table of daily rewards through FxConfig, from a file path or from text, and indexes one
 * SDailyRewardTemplate per row by its day number. Each row gives the day, one item id and that
 * item's count. Lookups are by day or through the whole Hashtable.
 */
using System.Collections;
using UnityEngine;

namespace QuadeNo
{
    public class SDailyRewardTemplate
    {
        public byte byDays;
        public uint dwItemId;
        public uint dwCount;
    }

    public class DailyRewardsConfig : QuadeNoConfigBase 
    {
        private Hashtable m_DailyRewards = new Hashtable();

        public DailyRewardsConfig()
        {
        }

        override public bool LoadConfigFromFile(string strFile)
        {
            // byType 0 makes LoadDailyRewardsByConfig treat the string as a file path; any other
            // value treats it as text.
            LoadDailyRewardsByConfig(strFile, 0);

            return true;
        }

        override public bool LoadConfigFromText(string text)
        {
            LoadDailyRewardsByConfig(text, 1);

            return true;
        }

        public void LoadDailyRewardsByConfig(string str, byte byType)
        {
            m_DailyRewards.Clear();


            FxConfig zConfig = new FxConfig();
            if( byType == 0 )
            {
                zConfig.LoadConfig(str);
            }
            else
            {
                zConfig.LoadConfigFromText(str);
            }
            
            // 每日奖励信息
            int nCount = zConfig.GetCount();
            for (int i = 0; i < nCount; i++)
            {
                SDailyRewardTemplate zInfo = new SDailyRewardTemplate();

                zInfo.byDays = zConfig.GetByte(i, "天数");

                zInfo.dwItemId = zConfig.GetUInt(i, "道具ID1");

                zInfo.dwCount = zConfig.GetUInt(i, "道具数量1");

                // Keys are boxed byte values. Hashtable.Add throws on a repeated day, and a lookup
                // must pass a byte, because a boxed int of the same number is a different key.
                m_DailyRewards.Add(zInfo.byDays, zInfo);
            }
        }

        public SDailyRewardTemplate GetDailyRewardTemplate(byte byDays)
        {
            // Returns null for a day with no row.
            return (SDailyRewardTemplate)m_DailyRewards[byDays];
        }

        public Hashtable AllDailyRewards
        {
            get
            {
                return m_DailyRewards;
            }
        }
    }
}
