/*
 * Loads the per-level table through FxConfig into SExpTemplate objects keyed by level. Each row
 * gives the experience needed, hire and wanted prices, level-up text, and item, equipment and gem
 * rewards. GetExpById returns one level's row.
 */
using System.Collections;
using System.Text;
using UnityEngine;

namespace QuadeNo
{
    public class SExpTemplate
    {
        public ushort wLevel;

        public uint dwNeedExp;

        public uint dwHirePrice;

        public uint dwWantedPrice;

        public string dwLevelUpInfo;

        // 奖励： 道具
        public uint dwItemId;

        public uint dwEquipId;

        public uint dwItemNum;

        public uint dwEquipNum;

        public uint dwGemNum;
    }

    public class ExpConfig : QuadeNoConfigBase 
    {
        private Hashtable m_exps = new Hashtable();

        public ExpConfig()
        {
        }

        override public bool LoadConfigFromFile(string strFile)
        {
            LoadExpByConfig(strFile, 0);

            return true;
        }

        override public bool LoadConfigFromText(string text)
        {
            LoadExpByConfig(text, 1);

            return true;
        }

        public void LoadExpByConfig(string str, byte byType)
        {
            m_exps.Clear();

            FxConfig zConfig = new FxConfig();
            if( byType == 0 )
            {
                zConfig.LoadConfig(str);
            }
            else
            {
                zConfig.LoadConfigFromText(str);
            }
            

            // 等级经验信息
            int nCount = zConfig.GetCount();
            for (int i = 0; i < nCount; i++)
            {
                SExpTemplate zInfo = new SExpTemplate();

                zInfo.wLevel = zConfig.GetUShort(i, "等级");

                zInfo.dwNeedExp = zConfig.GetUInt(i, "升级经验");

                zInfo.dwHirePrice = zConfig.GetUInt(i, "雇佣价格");

                zInfo.dwWantedPrice = zConfig.GetUInt(i, "通缉价格");

                // 奖励
                zInfo.dwItemId = zConfig.GetUInt(i, "奖励道具");
                zInfo.dwEquipId = zConfig.GetUInt(i, "奖励武器");
                zInfo.dwItemNum = zConfig.GetUInt(i, "道具数量");
                zInfo.dwEquipNum = zConfig.GetUInt(i, "武器数量");
                zInfo.dwGemNum = zConfig.GetUInt(i, "宝石数量");

                zInfo.dwLevelUpInfo = zConfig.GetString(i, "升级文字");

                // Keys are boxed ushort levels. A repeated level makes Add throw.
                m_exps.Add(zInfo.wLevel, zInfo);
            }
        }

        public SExpTemplate GetExpById(ushort wLevel)
        {
            // Must be called with a ushort, because a boxed int of the same level is a different
            // key. A level with no row returns null.
            return (SExpTemplate)m_exps[wLevel];
        }

    }
}
