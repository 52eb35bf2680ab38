/*
 * Loads equipment rows through FxConfig into SEquipTemplate objects keyed by item id. In the same
 * pass it groups item ids into SForgeTemplate lists keyed by the 地图商店 column. GetStoreArmsById and
 * GetStoreArmorsById walk a store's id list and keep the ids whose template has the matching small
 * type. Both tables are cleared and rebuilt together on every load, so they always describe the
 * same source.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

namespace QuadeNo
{
    public class SEquipTemplate : SItemBaseTemplate
    {
        public byte byQuality;

        public uint dwAP;

        public uint dwDP;

        public byte byBaoJi;

        public byte byDodge;

        public uint dwRepair;

        public uint dwCombinRate;

        public uint dwCombinId;

        public uint dwCombinPrice;

        public uint dwForgePrice;

        /// <summary>
        /// Four build times, filled from columns 制作时间1 to 制作时间4 in order.
        /// </summary>
        public uint[] produceTime = new uint[4];
    }

    public class SForgeTemplate
    {
        public int nForgeId;

        /// <summary>
        /// Holds boxed uint item ids in table row order.
        /// </summary>
        public ArrayList arrEquipId = new ArrayList();
    }

    public class EquipConfig : QuadeNoConfigBase
    {
        private Hashtable m_forges = new Hashtable();

        private Hashtable m_equips = new Hashtable();

        public EquipConfig()
        {
        }

        override public bool LoadConfigFromFile(string strFile)
        {
            LoadEquipByConfig(strFile, 0);

            return true;
        }

        override public bool LoadConfigFromText(string text)
        {
            LoadEquipByConfig(text, 1);

            return true;
        }

        public void LoadEquipByConfig(string str, byte byType)
        {
            m_equips.Clear();
            // Both tables are cleared together, so no store list can refer to an item from an
            // earlier load.
            m_forges.Clear();

            FxConfig zConfig = new FxConfig();
            if( byType == 0 )
            {
                zConfig.LoadConfig(str);
            }
            else
            {
                zConfig.LoadConfigFromText(str);
            }
            

            // 装备信息
            int nCount = zConfig.GetCount();
            for (int i = 0; i < nCount; i++)
            {
                SEquipTemplate zInfo = new SEquipTemplate();

                zInfo.dwItemId = zConfig.GetUInt(i, "ID");

                zInfo.strName = zConfig.GetString(i, "名称");

                zInfo.strIcon = zConfig.GetString(i, "图标");

                zInfo.strDetail = zConfig.GetString(i, "描述");

                zInfo.byClass = zConfig.GetByte(i, "大类");

                zInfo.byType = zConfig.GetByte(i, "小类");

                zInfo.byIsShop = zConfig.GetByte(i, "商城");

                zInfo.dwBuyPrice = zConfig.GetUInt(i, "购买");

                zInfo.dwSellPrice = zConfig.GetUInt(i, "出售");

                zInfo.dwAP = zConfig.GetUInt(i, "攻");

                zInfo.dwDP = zConfig.GetUInt(i, "防");

                zInfo.byBaoJi = zConfig.GetByte(i, "暴击");

                zInfo.byDodge = zConfig.GetByte(i, "闪避");

                zInfo.byQuality = zConfig.GetByte(i, "品质");

                zInfo.dwRepair = zConfig.GetUInt(i, "维护费用");

                zInfo.produceTime[0] = zConfig.GetUInt(i, "制作时间1");

                zInfo.produceTime[1] = zConfig.GetUInt(i, "制作时间2");

                zInfo.produceTime[2] = zConfig.GetUInt(i, "制作时间3");

                zInfo.produceTime[3] = zConfig.GetUInt(i, "制作时间4");

                zInfo.wUnlockLevel = zConfig.GetUShort(i, "解锁等级");

                zInfo.byIsGiveable = zConfig.GetByte(i, "赠送");

                zInfo.dwCombinRate = zConfig.GetUInt(i, "合成概率");

                zInfo.dwCombinId = zConfig.GetUInt(i, "合成目标");

                zInfo.dwCombinPrice = zConfig.GetUInt(i, "合成价格");

                zInfo.dwForgePrice = zConfig.GetUInt(i, "打造价格");

                // Keys are boxed uint ids. A repeated id makes Add throw before the id reaches any
                // store list.
                m_equips.Add(zInfo.dwItemId, zInfo);

                // The byte column is widened to int, so store keys are boxed ints and GetForgeById
                // must pass an int.
                int forgeId = zConfig.GetByte(i, "地图商店");
                if (!m_forges.Contains(forgeId))
                {
                    SForgeTemplate zForgeInfo = new SForgeTemplate();

                    zForgeInfo.nForgeId = forgeId;

                    m_forges.Add(forgeId, zForgeInfo);
                }

                // The first row for a store creates its entry, and later rows append to it. Rows
                // with store ids 2, 2 and 5 give two stores, the first holding two items.
                SForgeTemplate pForgeInfo = (SForgeTemplate)m_forges[forgeId];

                pForgeInfo.arrEquipId.Add(zInfo.dwItemId);
            }
        }

        public ArrayList GetStoreArmsById(int storeId)
        {
            ArrayList arrEquips = new ArrayList();

            SForgeTemplate pForge = (SForgeTemplate)m_forges[storeId];
            // A missing store logs an error and returns null. A store with no item of the
            // requested type returns an empty list instead.
            if (pForge == null)
            {
                Debug.LogError("No arms in StoreId: " + storeId);
                return null;
            }
            ArrayList arrIds = pForge.arrEquipId;
            for (int i = 0; i < arrIds.Count; i++)
            {
                uint itemId = (uint)arrIds[i];
                // Each stored id was added to the equipment table earlier in the same load, so the
                // template is found.
                SEquipTemplate pEquip = GetEquipTemplate(itemId);
                if (pEquip.byType == (byte)SItemBaseTemplate.SMALLITEMTYPE.VALUE_ARMSID )
                {
                    arrEquips.Add(itemId);
                }
            }

            return arrEquips;
        }

        public ArrayList GetStoreArmorsById(int storeId)
        {
            ArrayList arrEquips = new ArrayList();

            SForgeTemplate pForge = (SForgeTemplate)m_forges[storeId];
            if (pForge == null)
            {
                Debug.LogError("No arms in StoreId: " + storeId);
                return null;
            }
            ArrayList arrIds = pForge.arrEquipId;
            for (int i = 0; i < arrIds.Count; i++)
            {
                uint itemId = (uint)arrIds[i];
                SEquipTemplate pEquip = GetEquipTemplate(itemId);
                // Same walk as GetStoreArmsById, keeping VALUE_ARMORID instead of VALUE_ARMSID.
                if (pEquip.byType == (byte)SItemBaseTemplate.SMALLITEMTYPE.VALUE_ARMORID)
                {
                    arrEquips.Add(itemId);
                }
            }

            return arrEquips;
        }



        public SEquipTemplate GetEquipTemplate(uint dwEquipId)
        {
            return (SEquipTemplate)m_equips[dwEquipId];
        }

        public SForgeTemplate GetForgeById(int forgeId)
        {
            // Returns null when no row used this store id.
            return (SForgeTemplate)m_forges[forgeId];
        }

        public Hashtable AllEquips
        {
            get
            {
                return m_equips;
            }
        }
    }
}
