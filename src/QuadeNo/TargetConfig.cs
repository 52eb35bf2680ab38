/*
 * Loads STargetInfo rows, each a name and an icon, into a Hashtable through LoadTargetsByConfig.
 * Both overrides call that method, which empties the table before refilling it. Lookups go by id.
 */
using System.Collections;

namespace QuadeNo
{
    public class STargetInfo
    {
        public string targetName;
        public uint dwIcon;
    }

    /// <summary>
    /// Daily target names and icons keyed by the uint from "ID".
    /// </summary>
    public class TargetConfig : QuadeNoConfigBase
    {
        Hashtable m_targets = new Hashtable();

        public override bool LoadConfigFromFile(string strFile)
        {
            LoadTargetsByConfig(strFile, 0);
            return true;
        }

        public override bool LoadConfigFromText(string text)
        {
            LoadTargetsByConfig(text, 1);
            return true;
        }

        public void LoadTargetsByConfig(string str, byte byType)
        {
            this.m_targets.Clear();

            FxConfig fxConfig = new FxConfig();
            if (0 == byType)
                fxConfig.LoadConfig(str);
            else
                fxConfig.LoadConfigFromText(str);
            int iCount = fxConfig.GetCount();

            for (int i = 0; i < iCount; ++i)
            {
                STargetInfo target = new STargetInfo();
                target.targetName = fxConfig.GetString(i, "名称");
                target.dwIcon = fxConfig.GetUInt(i, "图标");

                // The id is read separately and the stored object keeps no copy of it. Keys are
                // boxed uint, so GetTargetInfoById must be given a uint, and a repeated id makes
                // Add throw.
                this.m_targets.Add(fxConfig.GetUInt(i, "ID"), target);
            }
        }

        public STargetInfo GetTargetInfoById(uint targetId)
        {
            // Null when no row has this id.
            return (STargetInfo)this.m_targets[targetId];
        }

        public Hashtable AllTargetInfo
        {
            get { return m_targets; }
        }
    }
}
