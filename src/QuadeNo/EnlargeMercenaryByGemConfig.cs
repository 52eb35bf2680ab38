/*
 * Loads gem prices keyed by the 扩充次数 column through FxConfig, storing one SEnlargeMercenaryByGem
 * per row. It mirrors EnlargeMercenaryConfig but reads the 宝石 column for the price. Lookups are by
 * count or through the whole Hashtable.
 */
using System.Collections;
using UnityEngine;

namespace QuadeNo
{
    /// <summary>
    /// 宝石扩充佣兵上限模板
    /// </summary>
    public class SEnlargeMercenaryByGem
    {
        public uint dwMerId;

        public uint dwPrice;
    }

    /// <summary>
    /// 扩充佣兵上限表(宝石)
    /// </summary>
    public class EnlargeMercenaryByGemConfig : QuadeNoConfigBase
    {

        private Hashtable enlargeMerByGem = new Hashtable();

        public EnlargeMercenaryByGemConfig()
        {
        }

        public Hashtable AllEnlargeMerByGem
        {
            get
            {
                return this.enlargeMerByGem;
            }
        }

        public override bool LoadConfigFromFile(string strFile)
        {
            this.LoadMerByConfig(strFile, 0);

            return true;
        }

        public override bool LoadConfigFromText(string text)
        {
            this.LoadMerByConfig(text, 1);

            return true;
        }

        public void LoadMerByConfig(string str, byte byType)
        {
            this.enlargeMerByGem.Clear();

            FxConfig zConfig = new FxConfig();
            if (byType == 0)
            {
                zConfig.LoadConfig(str);
            }
            else
            {
                zConfig.LoadConfigFromText(str);
            }

            // 扩充佣兵信息
            int nCount = zConfig.GetCount();
            for (int i = 0; i < nCount; i++)
            {
                SEnlargeMercenaryByGem zInfo = new SEnlargeMercenaryByGem();

                zInfo.dwMerId = zConfig.GetUInt(i, "扩充次数");

                zInfo.dwPrice = zConfig.GetUInt(i, "宝石");

                // Keys are boxed uint values. A repeated count makes Add throw, and GetMerById
                // must pass a uint.
                this.enlargeMerByGem.Add(zInfo.dwMerId, zInfo);
            }
        }

        /// <summary>
        /// 根据扩充次数取扩充信息
        /// </summary>
        /// <param name="dwMerId"></param>
        /// <returns></returns>
        public SEnlargeMercenaryByGem GetMerById(uint dwMerId)
        {
            // Returns null when the count has no row.
            return (SEnlargeMercenaryByGem)enlargeMerByGem[dwMerId];
        }
    }
}
