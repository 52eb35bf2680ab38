/*
 * Builds a lookup of monster templates keyed by the ID column of one FxConfig table, read from a
 * file or from raw text. Both entry points go to the same loader. It clears earlier rows first, so
 * a reload replaces the table rather than merging into it.
 */
using System.Collections;

namespace QuadeNo
{
    public class FBMonsterConfig : QuadeNoConfigBase
    {
        Hashtable m_fbMonsters = new Hashtable();

        public override bool LoadConfigFromFile(string strFile)
        {
            LoadFBMonstersByConfig(strFile, 0);
            return true;
        }

        public override bool LoadConfigFromText(string text)
        {
            LoadFBMonstersByConfig(text, 1);
            return true;
        }

        /// <summary>
        /// byType 0 passes str to FxConfig.LoadConfig as a file name; any other value parses it as
        /// text. A repeated ID makes Hashtable.Add throw, and only the rows read before it stay
        /// loaded.
        /// </summary>
        public void LoadFBMonstersByConfig(string str, byte byType)
        {
            // 清空前面的数据
            this.m_fbMonsters.Clear();

            FxConfig fxConfig = new FxConfig();
            if (0 == byType)
                fxConfig.LoadConfig(str);
            else
                fxConfig.LoadConfigFromText(str);
            int iCount = fxConfig.GetCount();

            for (int i = 0; i < iCount; ++i)
            {
                SFBMonsterTemplate fb = new SFBMonsterTemplate();
                fb.dwMonsterId = fxConfig.GetUInt(i, "ID");
                fb.byMonsterType = fxConfig.GetByte(i, "怪物类型");
                fb.dwLevel = fxConfig.GetUInt(i, "等级");
                fb.dwHP = fxConfig.GetUInt(i, "HP");
                fb.dwAP = fxConfig.GetUInt(i, "AP");
                fb.dwDP = fxConfig.GetUInt(i, "DP");
                fb.dwAntiAttackProb = fxConfig.GetUInt(i, "反击概率");

                this.m_fbMonsters.Add(fb.dwMonsterId, fb);
            }
        }

        /// <summary>
        /// Keys are boxed uint, so the lookup must pass a uint; a missing ID gives null.
        /// </summary>
        public SFBMonsterTemplate GetFBMonsterTemplate(uint dwMonsterId)
        {
            return (SFBMonsterTemplate)this.m_fbMonsters[dwMonsterId];
        }
    }
}
