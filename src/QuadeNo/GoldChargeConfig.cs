/*
 * Loads gold purchase rows keyed by purchase count (times), each with its gem cost and gold
 * amount. It tracks the highest count as TodayMaxTimes. Each load clears the table and resets the
 * maximum before reading rows.
 */
using System;
using System.Collections;

namespace QuadeNo
{
    public class SGoldChargeTemplate
    {
        public int times;
        public uint needGem;
        public uint chargeGold;
    }

    public class GoldChargeConfig : QuadeNoConfigBase
    {
        int m_todayMaxTimes = 0;
        Hashtable m_goldCharge = new Hashtable();

        public override bool LoadConfigFromFile(string strFile)
        {
            LoadGoldChargeByConfig(strFile, 0);
            return true;
        }

        public override bool LoadConfigFromText(string text)
        {
            LoadGoldChargeByConfig(text, 1);
            return true;
        }

        public void LoadGoldChargeByConfig(string str, byte byType)
        {
            this.m_goldCharge.Clear();

            FxConfig fxConfig = new FxConfig();
            if (0 == byType)
                fxConfig.LoadConfig(str);
            else
                fxConfig.LoadConfigFromText(str);
            int iCount = fxConfig.GetCount();

            // The reset lets a reload with fewer rows lower the maximum; with no rows it stays 0.
            m_todayMaxTimes = 0;

            for (int i = 0; i < iCount; ++i)
            {
                SGoldChargeTemplate goldCharge = new SGoldChargeTemplate();
                goldCharge.times = fxConfig.GetInt(i, "次数");
                goldCharge.needGem = fxConfig.GetUInt(i, "价格");
                goldCharge.chargeGold = fxConfig.GetUInt(i, "数量");

                // Keys are boxed int, matching GetGoldChargeByTimes; a repeated count makes Add
                // throw.
                this.m_goldCharge.Add(goldCharge.times, goldCharge);

                // Example: rows with times 1, 2 and 3 leave m_todayMaxTimes at 3, whatever order
                // they come in.
                if (this.m_todayMaxTimes < goldCharge.times)
                {
                    this.m_todayMaxTimes = goldCharge.times;
                }
            }
        }

        /// <summary>
        /// Returns null for a count with no row, such as any count above TodayMaxTimes.
        /// </summary>
        public SGoldChargeTemplate GetGoldChargeByTimes(int times)
        {
            if (this.m_goldCharge.Contains(times))
            {
                SGoldChargeTemplate charge = (SGoldChargeTemplate)this.m_goldCharge[times];
                return charge;
            }

            return null;
        }

        public int TodayMaxTimes
        {
            get { return m_todayMaxTimes; }
        }
    }
}
