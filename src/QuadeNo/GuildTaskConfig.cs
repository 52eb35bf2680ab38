/*
 * Loads guild task rows into a table keyed by task ID. Each row sets the task's type and target
 * type, its guild level, position and sequence, and its timing, target monster and count. It also
 * sets energy cost, price, the AP, DP, miss and critical rates, and the rewards: experience, gold,
 * item and item rate, contribution, food, wood and stone. A load clears the table before adding
 * rows. Callers read either one task by ID or the whole live table.
 */
using System.Collections;

namespace QuadeNo
{
    /// <summary>
    /// One task row; the loader sets every field except dwRewardNum.
    /// </summary>
    public class SGuildTaskTemplate
    {
        public uint dwTaskId;
        public string strName;
        public byte byTaskType;
        public byte byTaskDestType;
        
        public ushort wGuildLevel;
        public ushort wTaskPos;
        public ushort wTaskSeq;
        public uint dwDuration;
        public uint dwInterval;
        public uint dwTargetMonsterId;
        public uint dwTaskCount;
        public uint dwCostEP;
        public uint dwRewardExp;
        /// <summary>
        /// Defaults to 1; the loader does not read it, so every loaded task keeps 1 here.
        /// </summary>
        public uint dwRewardNum = 1;
        public uint dwRewardGold;
        public ushort wItemRate;
        public uint dwItemId;
        public uint dwContribution;
        public uint dwTaskPrice;
        public uint dwRewardFood;
        public uint dwRewardWood;
        public uint dwRewardStone;

        public ushort wAPRate;
        public ushort wDPRate;
        public ushort wMissRate;
        public ushort wCriticalRate;

        // 任务类型: HeadProtoConst.GUILD_TASK_TYPE_*
        public enum EN_GuildTaskType
        {
            /// <summary>
            /// The member values come from HeadProtoConst constants, so they follow those constants
            /// rather than being fixed here.
            /// </summary>
            GuildTask_FreeBuilding = HeadProtoConst.GUILD_TASK_TYPE_NORMAL,
            GuildTask_FreeWar = HeadProtoConst.GUILD_TASK_TYPE_BOSS,
            GuildTask_DayBuilding = HeadProtoConst.GUILD_TASK_TYPE_BUY,
        }
    }

    public class GuildTaskConfig : QuadeNoConfigBase
    {
        Hashtable       m_guildTasks = new Hashtable();

        public override bool LoadConfigFromFile(string strFile)
        {
            LoadGuildTasksByConfig(strFile, 0);
            return true;
        }

        public override bool LoadConfigFromText(string text)
        {
            LoadGuildTasksByConfig(text, 1);
            return true;
        }

        /// <summary>
        /// byType 0 reads str as a file path, and other values parse it as text. A repeated task ID
        /// makes Hashtable.Add throw, which stops the load with the earlier rows kept.
        /// </summary>
        public void LoadGuildTasksByConfig(string str, byte byType)
        {
            this.m_guildTasks.Clear();

            FxConfig fxConfig = new FxConfig();
            if (0 == byType)
                fxConfig.LoadConfig(str);
            else
                fxConfig.LoadConfigFromText(str);
            int iCount = fxConfig.GetCount();

            for (int i = 0; i < iCount; ++i)
            {
                SGuildTaskTemplate guildTask = new SGuildTaskTemplate();

                guildTask.dwTaskId = fxConfig.GetUInt(i, "任务ID");
                guildTask.strName = fxConfig.GetString(i, "任务名字");
                guildTask.byTaskType = fxConfig.GetByte(i, "任务类型");
                guildTask.byTaskDestType = fxConfig.GetByte(i, "任务目标类型");
                guildTask.wGuildLevel = fxConfig.GetUShort(i, "公会等级");
                guildTask.wTaskPos = fxConfig.GetUShort(i, "任务位置");
                guildTask.wTaskSeq = fxConfig.GetUShort(i, "任务序列");
                guildTask.dwDuration = fxConfig.GetUInt(i, "持续时间");
                guildTask.dwInterval = fxConfig.GetUInt(i, "间隔时间");
                guildTask.dwTargetMonsterId = fxConfig.GetUInt(i, "目标怪物ID");
                guildTask.dwTaskCount = fxConfig.GetUInt(i, "任务计数");
                guildTask.dwCostEP = fxConfig.GetUInt(i, "能量消耗");
                guildTask.dwRewardExp = fxConfig.GetUInt(i, "经验基础值");
                guildTask.dwRewardGold = fxConfig.GetUInt(i, "金币基础值");
                guildTask.wItemRate = fxConfig.GetUShort(i, "道具概率");
                guildTask.dwItemId = fxConfig.GetUInt(i, "奖励道具");
                guildTask.dwContribution = fxConfig.GetUInt(i, "公会贡献");
                guildTask.dwTaskPrice = fxConfig.GetUInt(i, "任务价格");

                guildTask.dwRewardFood = fxConfig.GetUInt(i, "食物奖励");
                guildTask.dwRewardWood = fxConfig.GetUInt(i, "木头奖励");
                guildTask.dwRewardStone = fxConfig.GetUInt(i, "石头奖励");

                guildTask.wAPRate = fxConfig.GetUShort(i, "AP");
                guildTask.wDPRate = fxConfig.GetUShort(i, "DP");
                guildTask.wMissRate = fxConfig.GetUShort(i, "闪避");
                guildTask.wCriticalRate = fxConfig.GetUShort(i, "暴击");

                this.m_guildTasks.Add(guildTask.dwTaskId, guildTask);
            }
        }

        /// <summary>
        /// The key must be a uint; unknown IDs give null.
        /// </summary>
        public SGuildTaskTemplate GetGuildTaskById(uint dwTaskId)
        {
            return (SGuildTaskTemplate)this.m_guildTasks[dwTaskId];
        }

        /// <summary>
        /// Returns the live table of SGuildTaskTemplate values keyed by boxed uint IDs; enumeration
        /// order is not table order.
        /// </summary>
        public Hashtable AllGuildTasks
        {
            get { return m_guildTasks; }
        }
    }
}
