/*
 * Loads gold prices keyed by the 扩充次数 column through FxConfig, storing one SEnlargeMercenary per
 * row. It has the same shape as the gem table, with the price taken from the 金币 column. Lookups
 * are by count or through the whole Hashtable.
 */
using System.Collections;
using UnityEngine;

namespace QuadeNo
{
    /// <summary>
    /// 扩充佣兵上限模板
    /// </summary>
    public class SEnlargeMercenary
    {
        public uint dwMerId;

        public uint dwPrice;
    }

    /// <summary>
    /// 扩充佣兵上限表(金币)
    /// </summary>
    public class EnlargeMercenaryConfig : QuadeNoConfigBase
    {

        private Hashtable enlargeMer = new Hashtable();

        public EnlargeMercenaryConfig()
        {
        }

        public Hashtable AllEnlargeMer
        {
            get
            {
                return this.enlargeMer;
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
            this.enlargeMer.Clear();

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
                SEnlargeMercenary zInfo = new SEnlargeMercenary();

                zInfo.dwMerId = zConfig.GetUInt(i, "扩充次数");

                zInfo.dwPrice = zConfig.GetUInt(i, "金币");

                // Keys are boxed uint values, and Hashtable.Add throws if two rows share a count.
                this.enlargeMer.Add(zInfo.dwMerId, zInfo);                
            }
        }

        /// <summary>
        /// 根据扩充次数取扩充信息
        /// </summary>
        /// <param name="dwMerId"></param>
        /// <returns></returns>
        public SEnlargeMercenary GetMerById(uint dwMerId)
        {
            // Returns null for a count with no row, so callers must check before reading dwPrice.
            return (SEnlargeMercenary)enlargeMer[dwMerId];
        }
    }
}
