/*
 * Builds a Hashtable of SSkillTemplate rows keyed by skill id from a file or from text, and serves
 * them by id or as the whole table. GetSkillLevel answers every call with null.
 */
using System.Collections;

namespace QuadeNo
{
    public class SSkillTemplate
    {
        public uint dwSkillId;
        public byte byJob;
        public string strSelfAnim;
        public string strOtherAnim;
    }

    public class SSkillLevelInfo
    {
    }

    /// <summary>
    /// Skills keyed by the uint from "ID"; each load clears the old table first.
    /// </summary>
    public class SkillConfig : QuadeNoConfigBase
    {
        Hashtable m_skills = new Hashtable();

        public override bool LoadConfigFromFile(string strFile)
        {
            LoadSkillsByConfig(strFile, 0);
            return true;
        }

        public override bool LoadConfigFromText(string text)
        {
            LoadSkillsByConfig(text, 1);
            return true;
        }

        public void LoadSkillsByConfig(string str, byte byType)
        {
            this.m_skills.Clear();

            FxConfig fxConfig = new FxConfig();
            if (0 == byType)
                fxConfig.LoadConfig(str);
            else
                fxConfig.LoadConfigFromText(str);
            int iCount = fxConfig.GetCount();

            for (int i = 0; i < iCount; ++i)
            {
                SSkillTemplate skill = new SSkillTemplate();
                skill.dwSkillId = fxConfig.GetUInt(i, "ID");
                skill.byJob = fxConfig.GetByte(i, "职业");
                skill.strSelfAnim = fxConfig.GetString(i, "自身动画");
                skill.strOtherAnim = fxConfig.GetString(i, "对方动画");

                // The key is the row's own dwSkillId as a uint, so GetTemplateById finds it only
                // with a uint. A second row with the same id makes Hashtable.Add throw, leaving
                // the earlier rows loaded.
                this.m_skills.Add(skill.dwSkillId, skill);
            }
        }

        public SSkillTemplate GetTemplateById(uint dwTemplateId)
        {
            // A Hashtable indexer gives null for an unknown id, so this returns null rather than
            // throwing.
            return (SSkillTemplate)this.m_skills[dwTemplateId];
        }

        /// <summary>
        /// The table has one row per skill and no per-layer rows, so there is no layer info.
        /// </summary>
        public SSkillLevelInfo GetSkillLevel(uint dwTemplateId, uint dwLayer)
        {
            return null;
        }

        public Hashtable AllSkills
        {
            // Hands out the live table, not a copy. The next load clears and refills this same
            // object.
            get { return m_skills; }
        }
    }
}
