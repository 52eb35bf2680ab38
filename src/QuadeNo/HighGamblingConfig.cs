/*
 * Loads rows keyed by ID with result type, times, parameter, amount, probability and three icon
 * IDs. These are the same columns as GamblingConfig's rows plus a times value. Each load clears
 * the table first, and file and text input share LoadByConfig.
 */
using System.Collections;

namespace QuadeNo
{
    public class SHighGamblingTemplate
    {
        public uint id;
        public uint times;
        public uint resultType;
        public uint param;
        public uint num;
        public uint probability;
        public uint icon1;
        public uint icon2;
        public uint icon3;
    }

    public class HighGamblingConfig : QuadeNoConfigBase
    {
        Hashtable m_highGamblingTemplates = new Hashtable();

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
        /// byType 0 hands str to FxConfig.LoadConfig as a file path; other values parse it as text.
        /// Row IDs must be unique, since Hashtable.Add throws on a repeat and the load stops there.
        /// </summary>
        public void LoadByConfig(string str, byte byType)
        {
            this.m_highGamblingTemplates.Clear();

            FxConfig fxConfig = new FxConfig();
            if (0 == byType)
                fxConfig.LoadConfig(str);
            else
                fxConfig.LoadConfigFromText(str);
            int iCount = fxConfig.GetCount();

            for (int i = 0; i < iCount; ++i)
            {
                SHighGamblingTemplate highGamblingTemplate = new SHighGamblingTemplate();

                highGamblingTemplate.id = fxConfig.GetUInt(i, "ID");
                highGamblingTemplate.resultType = fxConfig.GetUInt(i, "枚举");
                highGamblingTemplate.times = fxConfig.GetUInt(i, "倍数");
                highGamblingTemplate.param = fxConfig.GetUInt(i, "参数");
                highGamblingTemplate.num = fxConfig.GetUInt(i, "数量");
                highGamblingTemplate.probability = fxConfig.GetUInt(i, "概率");
                highGamblingTemplate.icon1 = fxConfig.GetUInt(i, "图标1");
                highGamblingTemplate.icon2 = fxConfig.GetUInt(i, "图标2");
                highGamblingTemplate.icon3 = fxConfig.GetUInt(i, "图标3");

                this.m_highGamblingTemplates.Add(highGamblingTemplate.id, highGamblingTemplate);
            }
        }

        /// <summary>
        /// The as cast yields null for a missing ID; the key must be a uint to match the boxed
        /// keys.
        /// </summary>
        public SHighGamblingTemplate GetHighGamblingTemplateById(uint id)
        {
            return m_highGamblingTemplates[id] as SHighGamblingTemplate;
        }
    }
}
