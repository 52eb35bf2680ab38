/*
 * Loads honor shop rows (item ID and price) into a table keyed by item ID, plus a list of the same
 * IDs in table order. The list is there because Hashtable enumeration order is not row order. Both
 * are cleared together on each load.
 */
using System.Collections;

namespace QuadeNo
{
    public class SHonorShopInfo
    {
        public uint dwItemId;
        public uint dwPrice;
    }

    public class HonorConfig : QuadeNoConfigBase
    {
        Hashtable m_honorShop = new Hashtable();
        ArrayList m_honorShopArray = new ArrayList();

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
            this.m_honorShop.Clear();
            this.m_honorShopArray.Clear();

            FxConfig fxConfig = new FxConfig();
            if (0 == byType)
                fxConfig.LoadConfig(str);
            else
                fxConfig.LoadConfigFromText(str);
            int iCount = fxConfig.GetCount();

            for (int i = 0; i < iCount; ++i)
            {
                SHonorShopInfo HonorShopInfo = new SHonorShopInfo();
                HonorShopInfo.dwItemId = fxConfig.GetUInt(i, "道具ID");
                HonorShopInfo.dwPrice = fxConfig.GetUInt(i, "价格");

                // Add throws on a repeated item ID before the list is updated, so the two stay
                // matched for the rows already read.
                this.m_honorShop.Add(HonorShopInfo.dwItemId, HonorShopInfo);
                this.m_honorShopArray.Add(HonorShopInfo.dwItemId);
            }
        }

        public SHonorShopInfo GetHonorShopInfoById(uint itemId)
        {
            return m_honorShop[itemId] as SHonorShopInfo;
        }

        public Hashtable AllHonorShop
        {
            get { return m_honorShop; }
        }

       /// <summary>
       /// Returns the live list of item IDs; look each one up with GetHonorShopInfoById for its
       /// price.
       /// </summary>
       public ArrayList AllHonorShopArrayList
        {
            get { return m_honorShopArray; }
        }
    }
}
