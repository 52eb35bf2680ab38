/*
 * Turns a table of rows into SPropertyTemplate objects in a Hashtable and answers lookups by
 * count. Both LoadConfigFrom methods go through LoadPropertyByConfig, which empties the table and
 * rebuilds it on each call.
 */
using System.Collections;

namespace QuadeNo
{
    public class SPropertyTemplate
    {
        public uint points;
        public uint prices;
    }

    /// <summary>
    /// Attribute point purchases keyed by the int purchase count from "次数".
    /// </summary>
    public class PropertyConfig : QuadeNoConfigBase
    {
        /// <summary>
        /// Keys are boxed int values, so a lookup must pass an int. A uint holding the same number
        /// is a different key and finds nothing.
        /// </summary>
        Hashtable m_property = new Hashtable();

        public override bool LoadConfigFromFile(string strFile)
        {
            LoadPropertyByConfig(strFile, 0);
            return true;
        }

        public override bool LoadConfigFromText(string text)
        {
            LoadPropertyByConfig(text, 1);
            return true;
        }

        public void LoadPropertyByConfig(string str, byte byType)
        {
            this.m_property.Clear();

            FxConfig fxConfig = new FxConfig();
            if (0 == byType)
                fxConfig.LoadConfig(str);
            else
                fxConfig.LoadConfigFromText(str);
            int iCount = fxConfig.GetCount();

            for (int i = 0; i < iCount; ++i)
            {
                SPropertyTemplate property = new SPropertyTemplate();
                property.points = fxConfig.GetUInt(i, "点数");
                property.prices = fxConfig.GetUInt(i, "价格");

                // Hashtable.Add throws on a repeated count. The rows read so far stay in the table
                // and the exception escapes the load.
                this.m_property.Add(fxConfig.GetInt(i, "次数"), property);
            }
        }

        public SPropertyTemplate GetPropertyByTimes(int times)
        {
            // Returns null for a count with no row.
            return (SPropertyTemplate)this.m_property[times];
        }
    }
}
