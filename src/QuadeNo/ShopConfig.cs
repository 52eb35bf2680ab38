/*
 * Collects one uint item id per row into an ArrayList, reloading from a file or from text through
 * LoadShopByConfig, and exposes the list as it is.
 */
using System.Collections;

namespace QuadeNo
{
    /// <summary>
    /// Ids (uint) of the items on sale, in file order.
    /// </summary>
    public class ShopConfig : QuadeNoConfigBase
    {
        ArrayList m_shopItems = new ArrayList();

        public override bool LoadConfigFromFile(string strFile)
        {
            LoadShopByConfig(strFile, 0);
            return true;
        }

        public override bool LoadConfigFromText(string text)
        {
            LoadShopByConfig(text, 1);
            return true;
        }

        public void LoadShopByConfig(string str, byte byType)
        {
            this.m_shopItems.Clear();

            FxConfig fxConfig = new FxConfig();
            if (0 == byType)
                fxConfig.LoadConfig(str);
            else
                fxConfig.LoadConfigFromText(str);
            int iCount = fxConfig.GetCount();

            for (int i = 0; i < iCount; ++i)
            {
                // Values are stored boxed as uint, in row order. Repeated ids are kept, since an
                // ArrayList does not reject them the way the Hashtable tables do.
                this.m_shopItems.Add(fxConfig.GetUInt(i, "道具ID"));
            }
        }

        public ArrayList AllShopItems
        {
            get { return m_shopItems; }
        }
    }
}
