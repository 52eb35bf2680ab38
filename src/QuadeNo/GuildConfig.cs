/*
 * Loads per-level guild rows into a table keyed by level. Each row holds wMaxPeople, wMaxCircle,
 * dwMaxActivity, the four rate caps, and the food, wood and stone needed to level up. The loader
 * also records the highest level seen in maxGuildLevel. Both load entry points share
 * LoadGuildByConfig, which clears the table before reading rows.
 */
using System.Collections;


namespace QuadeNo
{
    public class SGuildTemplate
    {
        public ushort wLevel;
        public ushort wMaxPeople;
        public ushort wMaxCircle;
        public uint   dwMaxActivity;
        public ushort wMaxAttackRate;
        public ushort wMaxDefenceRate;
        public ushort wMaxCriticalRate;
        public ushort wMaxMissRate;
        public uint   dwLevelUpFood;
        public uint dwLevelUpWood;
        public uint dwLevelUpStone;
    }

    public class GuildConfig : QuadeNoConfigBase
    {
        /// <summary>
        /// The loader only ever raises this value. On a fresh instance, rows for levels 1 to 5 in
        /// any order take it from 0 to 5.
        /// </summary>
        public ushort maxGuildLevel;
        
        Hashtable       m_guilds = new Hashtable();

        public override bool LoadConfigFromFile(string strFile)
        {
            LoadGuildByConfig(strFile, 0);
            return true;
        }

        public override bool LoadConfigFromText(string text)
        {
            LoadGuildByConfig(text, 1);
            return true;
        }

        public void LoadGuildByConfig(string str, byte byType)
        {
            this.m_guilds.Clear();

            FxConfig fxConfig = new FxConfig();
            if (0 == byType)
                fxConfig.LoadConfig(str);
            else
                fxConfig.LoadConfigFromText(str);
            int iCount = fxConfig.GetCount();

            for (int i = 0; i < iCount; ++i)
            {
                SGuildTemplate guild = new SGuildTemplate();
                guild.wLevel = fxConfig.GetUShort(i, "等级");
                guild.wMaxPeople = fxConfig.GetUShort(i, "人数上限");
                guild.wMaxCircle = fxConfig.GetUShort(i, "跑环上限");
                guild.dwMaxActivity = fxConfig.GetUInt(i, "活跃度上限");
                guild.wMaxAttackRate = fxConfig.GetUShort(i, "攻击加成上限");
                guild.wMaxDefenceRate = fxConfig.GetUShort(i, "防御加成上限");
                guild.wMaxCriticalRate = fxConfig.GetUShort(i, "暴击加成上限");
                guild.wMaxMissRate = fxConfig.GetUShort(i, "闪避加成上限");
                guild.dwLevelUpFood = fxConfig.GetUInt(i, "升级食物数");
                guild.dwLevelUpWood = fxConfig.GetUInt(i, "升级木头数");
                guild.dwLevelUpStone = fxConfig.GetUInt(i, "升级石头数");

                if (maxGuildLevel < guild.wLevel)
                {
                    maxGuildLevel = guild.wLevel;
                }

                // Keys are boxed ushort, so GetGuildByLevel must pass a ushort; a repeated level
                // makes Add throw.
                this.m_guilds.Add(guild.wLevel, guild);
            }
        }

        /// <summary>
        /// Returns null for a level with no row, such as one above maxGuildLevel.
        /// </summary>
        public SGuildTemplate GetGuildByLevel(ushort wLevel)
        {
            return (SGuildTemplate)this.m_guilds[wLevel];
        }
    }
}
