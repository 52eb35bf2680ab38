using UnityEngine;
using System.Collections;

namespace QuadeNo
{
    public class SGemInfo
    {
        public uint dwGemId;
        public string strName;
        public uint dwAmount;
        public float fPrice;
        public uint dwElvevexId;
        public string strAppleIAPID = string.Empty;
    }

    public class GemConfig : QuadeNoConfigBase
    {
        Hashtable m_gems = new Hashtable();
        Hashtable m_appleId2Gems = new Hashtable();
        Hashtable m_elvevexId2Gems = new Hashtable();

        public override bool LoadConfigFromFile(string strFile)
        {
            LoadGemsByConfig(strFile, 0);
            return true;
        }

        public override bool LoadConfigFromText(string text)
        {
            LoadGemsByConfig(text, 1);
            return true;
        }

        public void LoadGemsByConfig(string str, byte byType)
        {
            this.m_gems.Clear();
            this.m_appleId2Gems.Clear();
            this.m_elvevexId2Gems.Clear();

            FxConfig fxConfig = new FxConfig();
            if (0 == byType)
                fxConfig.LoadConfig(str);
            else
                fxConfig.LoadConfigFromText(str);
            int iCount = fxConfig.GetCount();

            for (int i = 0; i < iCount; ++i)
            {
                SGemInfo gemInfo = new SGemInfo();
                gemInfo.dwGemId = fxConfig.GetUInt(i, "宝石ID");
                gemInfo.strName = fxConfig.GetString(i, "宝石包");
                gemInfo.dwAmount = fxConfig.GetUInt(i, "宝石数目");
                gemInfo.fPrice = fxConfig.GetFloat(i, "宝石价格");
                gemInfo.dwElvevexId = fxConfig.GetUInt(i, "支付中心商品ID");
                gemInfo.strAppleIAPID = fxConfig.GetString(i, "AppleIAPID");

                this.m_gems.Add(gemInfo.dwGemId, gemInfo);
                this.m_appleId2Gems[gemInfo.strAppleIAPID] = gemInfo;
                this.m_elvevexId2Gems[gemInfo.dwElvevexId] = gemInfo;

#if UNITY_IPHONE
                if (Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_TW
                    || Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_CH
                    || Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_EN
                    || Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_GJ)
                {
                    if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        NativeInterface.InsertIAPId_Wrapper(gemInfo.strAppleIAPID);
                    }
                }
#endif
            }

            // IOS 下获取所有商品的价格信息
#if UNITY_IPHONE
            if (Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_TW
                || Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_CH
                || Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_EN
                || Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_GJ)
            {
                StoredData.Instance().StoreKeyObjValue(Consts.Store_GotProductInfo, false);
                NativeInterface.FetchProductInfo_Wrapper();
            }
#endif
        }

        public Hashtable AllGems
        {
            get { return m_gems; }
        }

        // 根据道具的ID获取道具属性
        public SGemInfo GetGemTemplate(uint dwGemId)
        {
            return (SGemInfo)this.m_gems[dwGemId];
        }

        public SGemInfo GetGemTemplateByAppleID(string iapAppleId)
        {
            return (SGemInfo)this.m_appleId2Gems[iapAppleId];
        }

        public SGemInfo GetGemTemplateByElvevexID(uint elvevexId)
        {
            return (SGemInfo)this.m_elvevexId2Gems[elvevexId];
        }
    }
}
