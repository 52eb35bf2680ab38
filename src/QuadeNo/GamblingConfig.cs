/*
 * Loads gambling result rows into a table keyed by ID. Each row has a result type, parameter,
 * amount, probability and three icon IDs. Loading from a file or from text both clear the table
 * first, then add one SGamblingTemplate per row. Later lookups go through the same table.
 */
using System.Collections;

namespace QuadeNo
{
    /// <summary>
    /// Plain row data; every value arrives from the table as a uint.
    /// </summary>
    public class SGamblingTemplate
    {
        public uint id;
        public uint resultType;
        public uint param;
        public uint num;
        public uint probability;
        public uint icon1;
        public uint icon2;
        public uint icon3;
    }

    public class GamblingConfig : QuadeNoConfigBase
    {
        Hashtable m_gamblingTemplates = new Hashtable();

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

        /// <summary>
        /// Row IDs must be unique: Hashtable.Add throws on a repeat, which stops the load and keeps
        /// only the earlier rows.
        /// </summary>
        public void LoadByConfig(string str, byte byType)
        {
            this.m_gamblingTemplates.Clear();

            FxConfig fxConfig = new FxConfig();
            if (0 == byType)
                fxConfig.LoadConfig(str);
            else
                fxConfig.LoadConfigFromText(str);
            int iCount = fxConfig.GetCount();

            for (int i = 0; i < iCount; ++i)
            {
                SGamblingTemplate gamblingTemplate = new SGamblingTemplate();

                gamblingTemplate.id = fxConfig.GetUInt(i, "ID");
                gamblingTemplate.resultType = fxConfig.GetUInt(i, "枚举");
                gamblingTemplate.param = fxConfig.GetUInt(i, "参数");
                gamblingTemplate.num = fxConfig.GetUInt(i, "数量");
                gamblingTemplate.probability = fxConfig.GetUInt(i, "概率");
                gamblingTemplate.icon1 = fxConfig.GetUInt(i, "图标1");
                gamblingTemplate.icon2 = fxConfig.GetUInt(i, "图标2");
                gamblingTemplate.icon3 = fxConfig.GetUInt(i, "图标3");

                this.m_gamblingTemplates.Add(gamblingTemplate.id, gamblingTemplate);
            }
        }

        /// <summary>
        /// The as cast turns a missing ID into null rather than an exception; the key must be a
        /// uint.
        /// </summary>
        public SGamblingTemplate GetGamblingTemplateById(uint id)
        {
            return m_gamblingTemplates[id] as SGamblingTemplate;
        }
    }
}
