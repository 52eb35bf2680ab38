using System.Collections;

namespace QuadeNo
{
    public class SRankBonusTemplate
    {
        public uint itemId1;
        public uint itemNum1;
        public uint itemId2;
        public uint itemNum2;
    }

    /// <summary>
    /// Rank rewards keyed by the int one-based rank from "排名".
    /// </summary>
    public class RankBonusConfig : QuadeNoConfigBase
    {
        Hashtable m_bonus = new Hashtable();

        // The world boss and guild war tables share this shape; each builds its own template.
        protected virtual SRankBonusTemplate NewTemplate()
        {
            return new SRankBonusTemplate();
        }

        public override bool LoadConfigFromFile(string strFile)
        {
            LoadBonusByConfig(strFile, 0);
            return true;
        }

        public override bool LoadConfigFromText(string text)
        {
            LoadBonusByConfig(text, 1);
            return true;
        }

        public void LoadBonusByConfig(string str, byte byType)
        {
            this.m_bonus.Clear();

            FxConfig fxConfig = new FxConfig();
            if (0 == byType)
                fxConfig.LoadConfig(str);
            else
                fxConfig.LoadConfigFromText(str);
            int iCount = fxConfig.GetCount();

            for (int i = 0; i < iCount; ++i)
            {
                SRankBonusTemplate bonus = NewTemplate();
                bonus.itemId1 = fxConfig.GetUInt(i, "道具ID1");
                bonus.itemNum1 = fxConfig.GetUInt(i, "道具数量1");
                bonus.itemId2 = fxConfig.GetUInt(i, "道具ID2");
                bonus.itemNum2 = fxConfig.GetUInt(i, "道具数量2");

                this.m_bonus.Add(fxConfig.GetInt(i, "排名"), bonus);
            }
        }

        public SRankBonusTemplate GetRankBonusByRank(int rank)
        {
            // Returns null for a rank with no row.
            return (SRankBonusTemplate)this.m_bonus[rank];
        }
    }
}
