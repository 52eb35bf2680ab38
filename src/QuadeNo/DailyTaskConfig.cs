/*
 * Loads daily task rows through FxConfig, from a file path or from text, into SDailyTaskTemplate
 * objects keyed by task id. Each row fills the inherited task fields (name, target, cost, rewards)
 * plus level bounds, a friend count, up to three equipment id and count pairs, an interval and a
 * per-day limit. Callers read single tasks by id or the whole Hashtable.
 */
using System.Collections;
using System.Text;
using UnityEngine;

namespace QuadeNo
{
    public class SDailyTaskTemplate : STaskBaseTemplate
    {
        public ushort wMinLevel;
        public ushort wMaxLevel;
        public ushort wFriends;

        /// <summary>
        /// Both arrays have three entries, filled index by index from the 武器1 to 武器3 columns, so
        /// wEquipId[k] pairs with wEquipNum[k].
        /// </summary>
        public ushort[] wEquipId = new ushort[3];
        public ushort[] wEquipNum = new ushort[3];

        public uint dwInterval;
        public ushort wTimesPerDay;
    }

    public class DailyTaskConfig : QuadeNoConfigBase 
    {
        private Hashtable m_dailyTasks = new Hashtable();

        public DailyTaskConfig()
        {
        }

        override public bool LoadConfigFromFile(string strFile)
        {
            LoadDailyTasksByConfig(strFile, 0);

            return true;
        }

        override public bool LoadConfigFromText(string text)
        {
            LoadDailyTasksByConfig(text, 1);

            return true;
        }

        public void LoadDailyTasksByConfig(string str, byte byType)
        {
            m_dailyTasks.Clear();

            FxConfig zConfig = new FxConfig();
            if( byType == 0 )
            {
                zConfig.LoadConfig(str);
            }
            else
            {
                zConfig.LoadConfigFromText(str);
            }
            
            // 任务信息
            int nCount = zConfig.GetCount();
            for (int i = 0; i < nCount; i++)
            {
                SDailyTaskTemplate zInfo = new SDailyTaskTemplate();

                zInfo.dwTaskId = zConfig.GetUInt(i, "任务ID");

                zInfo.strName = zConfig.GetString(i, "任务名字");

                zInfo.byTaskDestType = zConfig.GetByte(i, "任务目标类型");

                // The 能量 column is read with GetUShort and widened into dwCostEP, so values beyond
                // the ushort range cannot come from this column.
                zInfo.dwCostEP = zConfig.GetUShort(i, "能量");

                zInfo.dwTargetMonsterId = zConfig.GetUInt(i, "目标怪物ID");

                zInfo.strDesc = zConfig.GetString(i, "任务描述");

                zInfo.dwTaskCount = zConfig.GetUInt(i, "任务计数");

                // 奖励
                zInfo.dwAwardExp = zConfig.GetUInt(i, "经验奖励");

                zInfo.dwAwardGold = zConfig.GetUInt(i, "奖励金钱");

                zInfo.wItemProb = zConfig.GetUShort(i, "道具概率");

                zInfo.dwAwardItem = zConfig.GetUInt(i, "奖励道具");

                zInfo.dwSpeedUpPrice = zConfig.GetUInt(i, "任务价格");

                zInfo.dwAwardItemNum = zConfig.GetUInt(i, "道具数量");


                zInfo.wMinLevel = zConfig.GetUShort(i, "最低等级");

                zInfo.wMaxLevel = zConfig.GetUShort(i, "最高等级");

                zInfo.wFriends = zConfig.GetUShort(i, "好友数");

                zInfo.wEquipId[0] = zConfig.GetUShort(i, "武器1ID");

                zInfo.wEquipNum[0] = zConfig.GetUShort(i, "武器1数目");

                zInfo.wEquipId[1] = zConfig.GetUShort(i, "武器2ID");

                zInfo.wEquipNum[1] = zConfig.GetUShort(i, "武器2数目");

                zInfo.wEquipId[2] = zConfig.GetUShort(i, "武器3ID");

                zInfo.wEquipNum[2] = zConfig.GetUShort(i, "武器3数目");

                zInfo.dwInterval = zConfig.GetUInt(i, "间隔时间");

                zInfo.wTimesPerDay = zConfig.GetUShort(i, "每日次数");

                // Keys are boxed uint task ids. Add throws on a repeated id, which stops the load
                // at that row. Lookups must pass a uint.
                m_dailyTasks.Add(zInfo.dwTaskId, zInfo);
            }
        }

        public SDailyTaskTemplate GetDailyTaskById(uint dwTaskId)
        {
            // Returns null when no row has this id.
            return (SDailyTaskTemplate)m_dailyTasks[dwTaskId];
        }

        public Hashtable AllDailyTasks
        {
            get
            {
                return m_dailyTasks;
            }
        }
    }
}
