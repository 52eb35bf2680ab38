/*
 * Collects every text cell of a filter table into a list, in row order with duplicates kept,
 * replacing any earlier load.
 */
using System.Collections;

namespace QuadeNo
{
    public class FilterConfig : QuadeNoConfigBase
    {
        ArrayList m_filterItems = new ArrayList();

        public override bool LoadConfigFromFile(string strFile)
        {
            LoadFilterByConfig(strFile, 0);
            return true;
        }

        public override bool LoadConfigFromText(string text)
        {
            LoadFilterByConfig(text, 1);
            return true;
        }

        /// <summary>
        /// byType 0 treats str as a file path for FxConfig.LoadConfig; other values parse it as
        /// text.
        /// </summary>
        public void LoadFilterByConfig(string str, byte byType)
        {
            this.m_filterItems.Clear();

            FxConfig fxConfig = new FxConfig();
            if (0 == byType)
                fxConfig.LoadConfig(str);
            else
                fxConfig.LoadConfigFromText(str);
            int iCount = fxConfig.GetCount();

            for (int i = 0; i < iCount; ++i)
            {
                string strItem = fxConfig.GetString(i, "文本");

                m_filterItems.Add(strItem);
            }
        }

        /// <summary>
        /// Returns the live list, so callers that change it change the loaded filter set.
        /// </summary>
        public ArrayList AllFilterItems
        {
            get { return m_filterItems; }
        }
    }
}
