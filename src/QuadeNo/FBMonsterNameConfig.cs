/*
 * Loads monster name and icon rows into a list in table order and hands them out by position,
 * including a random pick. GetRandomMonsterNameTemplateIndex gives an index for
 * GetInstanceMonsterNameTemplate, and both read the same list. A reload between the two calls can
 * change what that index refers to.
 */
using System;
using System.Collections;

namespace QuadeNo
{
    public class SFBMonsterNameTemplate
    {
        public uint dwMonsterNameId;
        public string strName;
        public string strIcon;
    }

    public class FBMonsterNameConfig : QuadeNoConfigBase
    {
        ArrayList m_fbMonsterNames = new ArrayList();

        public override bool LoadConfigFromFile(string strFile)
        {
            LoadInstanceMonsterNameByConfig(strFile, 0);
            return true;
        }

        public override bool LoadConfigFromText(string text)
        {
            LoadInstanceMonsterNameByConfig(text, 1);
            return true;
        }

        /// <summary>
        /// Clears the list first; rows keep table order and duplicate IDs are kept, since nothing
        /// here is keyed.
        /// </summary>
        public void LoadInstanceMonsterNameByConfig(string str, byte byType)
        {
            m_fbMonsterNames.Clear();

            FxConfig fxConfig = new FxConfig();
            if (0 == byType)
                fxConfig.LoadConfig(str);
            else
                fxConfig.LoadConfigFromText(str);
            int iCount = fxConfig.GetCount();

            for (int i = 0; i < iCount; ++i)
            {
                SFBMonsterNameTemplate fbMonsterName = new SFBMonsterNameTemplate();
                fbMonsterName.dwMonsterNameId = fxConfig.GetUInt(i, "ID");
                fbMonsterName.strIcon = fxConfig.GetString(i, "ICON");
                fbMonsterName.strName = fxConfig.GetString(i, "名字");

                m_fbMonsterNames.Add(fbMonsterName);
            }
        }


        /// <summary>
        /// An index outside 0 to Count-1 makes the ArrayList indexer throw.
        /// </summary>
        public SFBMonsterNameTemplate GetInstanceMonsterNameTemplate(int index)
        {
            return (SFBMonsterNameTemplate)this.m_fbMonsterNames[index];
        }

        // 随机某一个名称
        public int GetRandomMonsterNameTemplateIndex()
        {
            // The int overload excludes max, so with 3 names the result is 0, 1 or 2.
            return UnityEngine.Random.Range(0, m_fbMonsterNames.Count);
        }
    }
}
