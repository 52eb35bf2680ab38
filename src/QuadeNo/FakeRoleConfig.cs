/*
 * Reads fake player rows (name, avatar, gender, race, level, attack, defence, gold) into a table
 * keyed by the UID column, replacing any earlier load. File and text input share one loader. It
 * picks the FxConfig parse call from byType, then fills one SFakeRoleTemplate per row.
 */
using System.Collections;


namespace QuadeNo
{
    public class SFakeRoleTemplate
    {
        public uint dwRoleId;
        public string strName;
        public string strURL;
        /// <summary>
        /// These defaults hold only for templates built outside the loader, which overwrites both
        /// from the table.
        /// </summary>
        public byte byGender = (byte)Consts.PLAYER_GENDER.GENDER_MALE;
        public byte byRace = (byte)Consts.PLAYER_RACE.RACE_WARRIOR;
        public ushort wLevel;
        public uint dwAttack;
        public uint dwDefence;
        public ulong qwGold;
    }

    public class FakeRoleConfig : QuadeNoConfigBase
    {
        Hashtable m_allFakeRoles = new Hashtable();

        public override bool LoadConfigFromFile(string strFile)
        {
            LoadFakeRolesByConfig(strFile, 0);
            return true;
        }

        public override bool LoadConfigFromText(string text)
        {
            LoadFakeRolesByConfig(text, 1);
            return true;
        }

        /// <summary>
        /// A repeated UID makes Hashtable.Add throw partway through, leaving the earlier rows
        /// loaded.
        /// </summary>
        public void LoadFakeRolesByConfig(string str, byte byType)
        {
            // 清空前面的数据
            this.m_allFakeRoles.Clear();

            FxConfig fxConfig = new FxConfig();
            if (0 == byType)
                fxConfig.LoadConfig(str);
            else
                fxConfig.LoadConfigFromText(str);
            int iCount = fxConfig.GetCount();

            for (int i = 0; i < iCount; ++i)
            {
                SFakeRoleTemplate fakeRole = new SFakeRoleTemplate();

                fakeRole.dwRoleId = fxConfig.GetUInt(i, "UID");
                fakeRole.strName = fxConfig.GetString(i, "名称");
                fakeRole.strURL = fxConfig.GetString(i, "头像");
                fakeRole.byGender = fxConfig.GetByte(i, "性别");
                fakeRole.byRace = fxConfig.GetByte(i, "种族");
                fakeRole.wLevel = fxConfig.GetUShort(i, "等级");
                fakeRole.dwAttack = fxConfig.GetUInt(i, "攻击");
                fakeRole.dwDefence = fxConfig.GetUInt(i, "防御");
                // Gold is read as a uint and widened, so the stored value stays within uint range
                // even though the field is ulong.
                fakeRole.qwGold = fxConfig.GetUInt(i, "金钱");
                
                this.m_allFakeRoles.Add(fakeRole.dwRoleId, fakeRole);
            }
        }

        /// <summary>
        /// The key must be a uint to match the boxed keys; unknown IDs give null.
        /// </summary>
        public SFakeRoleTemplate GetFakeRoleById(uint dwRoleId)
        {
            return (SFakeRoleTemplate)this.m_allFakeRoles[dwRoleId];
        }
    }
}
