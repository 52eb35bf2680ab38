/*
 * Loads monster templates from a tab-separated table through FxConfig into a table keyed by uint
 * id, and looks them up by id.
 */
using System.Collections;

namespace QuadeNo
{
    public class SMonsterTemplate
    {
        public uint dwMonsterId;
        /// <summary>
        /// String ids, resolved through LanguageManager.
        /// </summary>
        public string strName;
        /// <summary>
        /// Icon frame index as text.
        /// </summary>
        public string strIcon;
        public uint dwHP;
        public bool isBoss;
    }

    public class MonsterConfig : QuadeNoConfigBase
    {
        Hashtable m_monsters = new Hashtable();

        public override bool LoadConfigFromFile(string strFile)
        {
            // Always returns true: a missing file leaves the table empty, because FxConfig's false
            // result is ignored.
            LoadMonstersByConfig(strFile, 0);
            return true;
        }

        public override bool LoadConfigFromText(string text)
        {
            LoadMonstersByConfig(text, 1);
            return true;
        }

        public void LoadMonstersByConfig(string str, byte byType)
        {
            this.m_monsters.Clear();

            FxConfig fxConfig = new FxConfig();
            // 0 treats str as a file path; any other value treats it as the table text.
            if (0 == byType)
                fxConfig.LoadConfig(str);
            else
                fxConfig.LoadConfigFromText(str);
            int iCount = fxConfig.GetCount();

            for (int i = 0; i < iCount; ++i)
            {
                SMonsterTemplate monster = new SMonsterTemplate();
                // Header names must match exactly; if the ID column is missing, every row gets id
                // 0.
                monster.dwMonsterId = fxConfig.GetUInt(i, "ID");
                monster.strName = fxConfig.GetString(i, "名称");
                monster.strIcon = fxConfig.GetString(i, "图标");
                monster.dwHP = fxConfig.GetUInt(i, "HP");
                monster.isBoss = fxConfig.GetByte(i, "是否BOSS") != 0;

                // Hashtable.Add throws on a repeated id, and the rows loaded before it stay in the
                // table.
                this.m_monsters.Add(monster.dwMonsterId, monster);
            }
        }

        public SMonsterTemplate GetMonsterTemplate(uint monsterId)
        {
            // An unknown id gives null; the key must be a uint, because a boxed int does not
            // match.
            return (SMonsterTemplate)this.m_monsters[monsterId];
        }
    }
}
