/*
 * Loads a table of error entries through FxConfig, keyed by their serial number, each holding a
 * type byte and the text from the StringId column. GetInfoByserialNumber is the only lookup and
 * logs a warning when the number is unknown.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

namespace QuadeNo
{
    public class ErrorsInfo
    {
        public uint serialNumber;
        public byte type;
        public string informationText;
    }
    public class ErrorsConfig : QuadeNoConfigBase
    {
        private Hashtable m_errors = new Hashtable();

        public ErrorsConfig()
        {

        }

        override public bool LoadConfigFromFile(string strFile)
        {
            LoadErrorsByConfig(strFile, 0);

            return true;
        }

        override public bool LoadConfigFromText(string text)
        {
            LoadErrorsByConfig(text, 1);

            return true;
        }

        public void LoadErrorsByConfig(string str, byte byType)
        {
            m_errors.Clear();

            FxConfig zConfig = new FxConfig();
            // Compares against the enum cast to byte, so callers must pass the byte value of
            // ConfigLoadType.TYPE_FILE for file loads. The Load overrides pass 0 for that case.
            if (byType == (byte)ConfigLoadType.TYPE_FILE)
            {
                zConfig.LoadConfig(str);
            }
            else
            {
                zConfig.LoadConfigFromText(str);
            }


            // 错误信息
            int nCount = zConfig.GetCount();
            for (int i = 0; i < nCount; i++)
            {
                ErrorsInfo zInfo = new ErrorsInfo();

                zInfo.serialNumber = zConfig.GetUInt(i, "编号");

                zInfo.type = zConfig.GetByte(i, "类型");

                zInfo.informationText = zConfig.GetString(i, "StringId");

                // Keys are boxed uint values, and a repeated serial number makes Add throw.
                m_errors.Add(zInfo.serialNumber, zInfo);
            }
        }
        public ErrorsInfo GetInfoByserialNumber(uint serialNumber)
        {
            // Unknown numbers log a warning and return null, so callers must check the result.
            if (!m_errors.Contains(serialNumber))
            {
                Debug.LogWarning("not contains serialNumber:" + serialNumber);
                return null;
            }

            return this.m_errors[serialNumber] as ErrorsInfo;
        }       
    }
}
