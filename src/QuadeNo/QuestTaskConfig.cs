/*
 * Reads quest task rows into SQuestTaskTemplate objects held in one Hashtable keyed by task id.
 * The file and text loaders both go through LoadQuestTasksByConfig, which empties the table and
 * refills it row by row. GetQuestTaskById and AllQuestTasks then read that same table. Both
 * loaders return true once the fill finishes.
 */
using System.Collections;

namespace QuadeNo
{
    /// <summary>
    /// Fields shared by quest and daily task rows.
    /// </summary>
    public class STaskBaseTemplate
    {
        public uint dwTaskId;
        public string strName;
        /// <summary>
        /// 1 = kill, 2 = submit (QuestTaskDestType).
        /// </summary>
        public byte byTaskDestType;
        public uint dwCostEP;
        public uint dwTargetMonsterId;
        public string strDesc;
        public uint dwTaskCount;
        public uint dwAwardExp;
        public uint dwAwardGold;
        public ushort wItemProb;
        public uint dwAwardItem;
        public uint dwSpeedUpPrice;
        public uint dwAwardItemNum;
    }

    public class SQuestTaskTemplate : STaskBaseTemplate
    {
        public ushort wUnlockLevel;
        public ushort wFriends;
        /// <summary>
        /// Three required equipment ids (0 = none), with counts at the same index in wEquipNum.
        /// </summary>
        public ushort[] wEquipId = new ushort[3];
        /// <summary>
        /// The loader's inner loop fills this in step with wEquipId for three slots, so both arrays
        /// must keep length 3 to match it.
        /// </summary>
        public ushort[] wEquipNum = new ushort[3];
    }

    public class QuestTaskConfig : QuadeNoConfigBase
    {
        private Hashtable m_questTasks = new Hashtable();

        override public bool LoadConfigFromFile(string strFile)
        {
            LoadQuestTasksByConfig(strFile, 0);

            return true;
        }

        override public bool LoadConfigFromText(string text)
        {
            LoadQuestTasksByConfig(text, 1);

            return true;
        }

        public void LoadQuestTasksByConfig(string str, byte byType)
        {
            // Clearing first means a reload replaces every row instead of merging. The Hashtable
            // object itself is kept, so callers holding AllQuestTasks see the new rows.
            m_questTasks.Clear();

            FxConfig zConfig = new FxConfig();
            // 0 is what LoadConfigFromFile passes, and it routes str to FxConfig.LoadConfig. Any
            // other value hands str to LoadConfigFromText as the table's contents.
            if( byType == 0 )
            {
                zConfig.LoadConfig(str);
            }
            else
            {
                zConfig.LoadConfigFromText(str);
            }

            int nCount = zConfig.GetCount();
            for (int i = 0; i < nCount; i++)
            {
                SQuestTaskTemplate zInfo = new SQuestTaskTemplate();

                zInfo.dwTaskId = zConfig.GetUInt(i, "任务ID");
                zInfo.strName = zConfig.GetString(i, "任务名字");
                zInfo.byTaskDestType = zConfig.GetByte(i, "任务目标类型");
                zInfo.dwCostEP = zConfig.GetUInt(i, "能量");
                zInfo.dwTargetMonsterId = zConfig.GetUInt(i, "目标怪物ID");
                zInfo.strDesc = zConfig.GetString(i, "任务描述");
                zInfo.dwTaskCount = zConfig.GetUInt(i, "任务计数");
                zInfo.dwAwardExp = zConfig.GetUInt(i, "经验奖励");
                zInfo.dwAwardGold = zConfig.GetUInt(i, "奖励金钱");
                zInfo.dwAwardItem = zConfig.GetUInt(i, "奖励道具");
                zInfo.dwAwardItemNum = zConfig.GetUInt(i, "道具数量");
                zInfo.wUnlockLevel = zConfig.GetUShort(i, "解锁等级");
                zInfo.wFriends = zConfig.GetUShort(i, "好友数");
                // Column names are built per slot: j = 0 reads "武器1ID" and "武器1数目", and j = 2
                // reads "武器3ID" and "武器3数目".
                for (int j = 0; j < 3; j++)
                {
                    zInfo.wEquipId[j] = zConfig.GetUShort(i, "武器" + (j + 1) + "ID");
                    zInfo.wEquipNum[j] = zConfig.GetUShort(i, "武器" + (j + 1) + "数目");
                }

                // The key is the uint task id, so GetQuestTaskById only finds it through a uint. A
                // repeated id makes Hashtable.Add throw and stops the load partway.
                m_questTasks.Add(zInfo.dwTaskId, zInfo);
            }
        }

        public SQuestTaskTemplate GetQuestTaskById(uint dwTaskId)
        {
            return (SQuestTaskTemplate)m_questTasks[dwTaskId];
        }

        public Hashtable AllQuestTasks
        {
            get
            {
                // Hands out the live table, not a copy, so changes made through it change what
                // GetQuestTaskById returns.
                return m_questTasks;
            }
        }
    }
}
