/*
 * Loads a gem price per refill count through FxConfig and keeps both a count-to-price table and
 * the largest count seen. GetEPRecoveryById gives the gem price for a count, and TodayMaxTimes
 * gives the highest count in the table. Both depend on LoadEPRecoveryByConfig having run, since it
 * resets and rebuilds them together.
 */
using System;
using System.Collections;
using UnityEngine;

namespace QuadeNo
{
    /// <summary>
    /// 体力回复模板
    /// </summary>
    public class SEPRecoveryTemplate
    {
        public Int32 times; //次数

        public Int32 needGem; //价格
    }

    /// <summary>
    /// 体力恢复表
    /// </summary>
    public class EPRecoveryConfig : QuadeNoConfigBase 
    {
        // 最大次数
        private Int32 m_todayMaxTimes;

        private Hashtable m_epRecovery = new Hashtable();
        
        public EPRecoveryConfig()
        {
        }

        override public bool LoadConfigFromFile(string strFile)
        {
            LoadEPRecoveryByConfig(strFile, 0);

            return true;
        }

        override public bool LoadConfigFromText(string text)
        {
            LoadEPRecoveryByConfig(text, 1);

            return true;
        }

        public void LoadEPRecoveryByConfig(string str, byte byType)
        {
            m_epRecovery.Clear();

            FxConfig zConfig = new FxConfig();
            if( byType == 0 )
            {
                zConfig.LoadConfig(str);
            }
            else
            {
                zConfig.LoadConfigFromText(str);
            }

            // 体力回复信息
            m_todayMaxTimes = 0;
            int nCount = zConfig.GetCount();
            for (int i = 0; i < nCount; i++)
            {
                SEPRecoveryTemplate zInfo = new SEPRecoveryTemplate();

                zInfo.times = zConfig.GetInt(i, "次数");

                zInfo.needGem = zConfig.GetInt(i, "价格");

                // Keys are boxed Int32 counts, and a repeated count makes Add throw.
                m_epRecovery.Add(zInfo.times, zInfo);

                // Tracks the largest 次数 value; rows with counts 1, 2 and 3 give 3. Because the
                // maximum starts at 0, an empty table also gives 0.
                if (m_todayMaxTimes < zInfo.times)
                {
                    m_todayMaxTimes = zInfo.times;
                }
            }
        }

        /// <summary>
        /// 根据次数获取体力回复的费用
        /// </summary>
        /// <param name="times"></param>
        /// <returns></returns>
        public int GetEPRecoveryById(int times)
        {
            if (m_epRecovery.Contains(times))
            {
                SEPRecoveryTemplate pInfo = (SEPRecoveryTemplate)m_epRecovery[times];
                return pInfo.needGem;
            }

            // A count with no row yields 0 gems, the same result a row priced at 0 would give.
            return 0;
        }

        /// <summary>
        /// 取今日能量回复的最大次数
        /// </summary>
        public Int32 TodayMaxTimes
        {
            get
            {
                return m_todayMaxTimes;
            }
        }
    }
}
