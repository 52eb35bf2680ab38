using System.IO;

namespace QuadeNo
{
    /// <summary>
    /// The cached version.txt: one integer. -1 when the file is missing or holds no integer.
    /// </summary>
    public class VersionConfig : QuadeNoConfigBase
    {
        int m_version = -1;

        public int LoadversionConfig(string path)
        {
            LoadConfigFromFile(path);
            return m_version;
        }

        public override bool LoadConfigFromFile(string strFile)
        {
            m_version = -1;
            if (!File.Exists(strFile))
                return false;
            return LoadConfigFromText(File.ReadAllText(strFile));
        }

        public override bool LoadConfigFromText(string text)
        {
            if (!int.TryParse(text.Trim(), out m_version))
                m_version = -1;
            return m_version != -1;
        }
    }
}
