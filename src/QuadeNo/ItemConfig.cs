/*
 * Loads item rows into a table keyed by item ID. It also sorts the IDs of four combine subtypes
 * (white, green, blue, purple) into their own lists in table order. Every load clears the table
 * and all four lists before reading, so after a full load they describe the same rows. Callers get
 * items by ID through GetItemTemplate, or take the live collections from the All... properties.
 */
using System.Collections;

namespace QuadeNo
{
    public class SItemBaseTemplate
    {
        public uint   dwItemId;
        public string strName;
        public string strIcon;
        public string strDetail;
        public byte   byClass;
        public byte   byType;
        public byte   byIsShop;
        public ushort wUnlockLevel;
        public uint   dwBuyPrice;
        public uint   dwSellPrice;
        /// <summary>
        /// The loader does not set dwNameStrId or dwDescStrId, so loaded items keep 0 in both.
        /// </summary>
        public uint   dwNameStrId;
        public uint   dwDescStrId;
        public byte byIsGiveable;

        // 装备小类 (= EquipType)
        public enum SMALLITEMTYPE
        {
            VALUE_ARMSID = 1,
            VALUE_ARMORID = 2,
        }
    }

    public class SItemTemplate : SItemBaseTemplate
    {
        /// <summary>
        /// The loader leaves byQuality at 0; dwDuration and dwValue come from the table.
        /// </summary>
        public byte   byQuality;
        public uint   dwDuration;
        public uint  dwValue;
    }

    public class ItemConfig : QuadeNoConfigBase
    {
        ArrayList   m_combinWhite = new ArrayList();
        ArrayList   m_combinGreen = new ArrayList();
        ArrayList   m_combinBlue = new ArrayList();
        ArrayList   m_combinPurpose = new ArrayList();
        Hashtable       m_items = new Hashtable();

        public override bool LoadConfigFromFile(string strFile)
        {
            LoadItemByConfig(strFile, 0);
            return true;
        }

        public override bool LoadConfigFromText(string text)
        {
            LoadItemByConfig(text, 1);
            return true;
        }

        /// <summary>
        /// Here byType is the load mode: 0 reads str as a file path, and other values parse it as
        /// text. It is unrelated to SItemBaseTemplate.byType.
        /// </summary>
        public void LoadItemByConfig(string str, byte byType)
        {
            // 清空前面的数据
            this.m_items.Clear();
            this.m_combinBlue.Clear();
            this.m_combinGreen.Clear();
            this.m_combinPurpose.Clear();
            this.m_combinWhite.Clear();

            FxConfig fxConfig = new FxConfig();
            if (0 == byType)
                fxConfig.LoadConfig(str);
            else
                fxConfig.LoadConfigFromText(str);
            int iCount = fxConfig.GetCount();

            for (int i = 0; i < iCount; ++i)
            {
                SItemTemplate item = new SItemTemplate();
                item.dwItemId = fxConfig.GetUInt(i, "ID");
                item.strName = fxConfig.GetString(i, "名称");
                item.wUnlockLevel = fxConfig.GetUShort(i, "解锁等级");
                item.strIcon = fxConfig.GetString(i, "图标");
                item.strDetail = fxConfig.GetString(i, "描述");
                item.byClass = fxConfig.GetByte(i, "大类");
                item.byType = fxConfig.GetByte(i, "小类");
                item.byIsShop = fxConfig.GetByte(i, "商城道具");
                item.dwBuyPrice = fxConfig.GetUInt(i, "买入价格");
                item.dwSellPrice = fxConfig.GetUInt(i, "卖出价格");
                item.byIsGiveable = fxConfig.GetByte(i, "是否可赠送");
                item.dwDuration = fxConfig.GetUInt(i, "持续时间");
                item.dwValue = fxConfig.GetUInt(i, "参数");
 
                // The item is added before the subtype checks, so a repeated ID throws here and
                // never reaches the lists.
                this.m_items.Add(item.dwItemId, item);

                // The four checks are separate ifs on the same byType, and an item matching none
                // of them is only in m_items. Example: rows 10 (white), 11 (other) and 12 (white)
                // leave AllCombinWhite as [10, 12].
                if (item.byType == (byte)Consts.EN_ITEM_SUBTYPE.ITEM_SUBTYPE_COMBIN_WHITE)
                {
                    this.m_combinWhite.Add(item.dwItemId);
                }
                if (item.byType == (byte)Consts.EN_ITEM_SUBTYPE.ITEM_SUBTYPE_COMBIN_GREEN)
                {
                    this.m_combinGreen.Add(item.dwItemId);
                }
                if (item.byType == (byte)Consts.EN_ITEM_SUBTYPE.ITEM_SUBTYPE_COMBIN_BLUE)
                {
                    this.m_combinBlue.Add(item.dwItemId);
                }
                if (item.byType == (byte)Consts.EN_ITEM_SUBTYPE.ITEM_SUBTYPE_COMBIN_PURPLE)
                {
                    this.m_combinPurpose.Add(item.dwItemId);
                }
            }
        }

        public Hashtable AllItems
        {
            get { return m_items; }
        }

        public ArrayList AllCombinWhite
        {
            get { return m_combinWhite; }
        }

        public ArrayList AllCombinGreen
        {
            get { return m_combinGreen; }
        }

        public ArrayList AllCombinBlue
        {
            get { return m_combinBlue; }
        }

        /// <summary>
        /// Holds the IDs of the ITEM_SUBTYPE_COMBIN_PURPLE items.
        /// </summary>
        public ArrayList AllCombinPurpose
        {
            get { return m_combinPurpose; }
        }

        // 根据道具的ID获取道具属性
        public SItemTemplate GetItemTemplate(uint dwItemId)
        {
            // The key must be a uint; a missing ID gives null.
            return (SItemTemplate)this.m_items[dwItemId];
        }
    }
}
