/*
 * Reads a key=value text, given either as a file path or as the text itself, and turns it into the
 * game constants held in this class's public fields. Both Load overrides go through InnerLoader,
 * which clears the string table, gets the content, drops a leading UTF-8 byte order mark, splits
 * it into lines, keeps the first run of digits of each value, and then parses the known keys into
 * int, ulong or float fields. Keys read without a ContainsKey check become 0 when missing, while
 * guarded keys keep the field's initializer. Some ratio values are scaled, so a MersBonus of 15 is
 * stored as 0.15f. The equipment slot unlock levels and prices are also copied into static arrays
 * on Consts.
 */
using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;


namespace QuadeNo
{
    /// <summary>
    /// Each public field keeps its initializer only until InnerLoader runs. After a load, an
    /// unguarded field whose key is missing is 0; for example, GuildCreatePrice drops from 200 to
    /// 0. A guarded field such as MinHireLevel keeps 11.
    /// </summary>
    public class ConstConfig : QuadeNoConfigBase
    {

        /// <summary>
        /// This field and every field down to GuildModNamePrice is overwritten on each load from
        /// the key of the same name, or set to 0 when that key is absent. The exceptions are the
        /// three per-gem fields.
        /// </summary>
        public int HPRecoveryPoints = 0;

        public int SPRecoveryPoints = 0;

        public int EPRecoveryPoints = 0;

        public int HPRecoveryTime = 0;

        public int SPRecoveryTime = 0;

        public int EPRecoveryTime = 0;

        public int MinPointsForSP = 0;

        public int SPPerMinPointsUnit = 0;

        public int MinPointsForEP = 0;

        public int EPPerMinPointsUnit = 0;

        public int MinPointsForHP = 0;

        public int HPPerMinPointsUnit = 0;

        public int MinPointsForForce = 0;

        public int ForcePerMinPointsUnit = 0;

        /// <summary>
        /// Loaded from key RefillHPGem, not HPPerGem. EPPerGem and SPPerGem likewise come from
        /// RefillEPGem and RefillSPGem.
        /// </summary>
        public int HPPerGem = 0;

        public int EPPerGem = 0;

        public int SPPerGem = 0;

        /// <summary>
        /// The 200 here lasts only until the first load, because InnerLoader reads this key without
        /// a ContainsKey check.
        /// </summary>
        public int GuildCreatePrice = 200;

        public int GuildModNamePrice = 50;

        public int MercenaryHireLimit = 25;

        public int AddMercenaryCount = 1;

        public int InitHireCount = 5;

        /// <summary>
        /// The three unlock levels and the three unlock prices are also written into
        /// Consts.ForgeUnlockLevel and Consts.ForgeUnlockPrice. Slot N goes to index N-1, so
        /// indexes 1 to 3 are filled and index 0 is not touched here.
        /// </summary>
        public int EquipSlot2UnlockLevel = 0;

        public int EquipSlot3UnlockLevel = 0;

        public int EquipSlot4UnlockLevel = 0;

        public int EquipSlot2UnlockPrice = 0;

        public int EquipSlot3UnlockPrice = 0;

        public int EquipSlot4UnlockPrice = 0;

        public int EquipSlotTimePerGem = 0;

        public int AddMercenaryLimitPrice = 0;

        // 仓库扩充价格
        public int AddDepositMaxCountPrice = 0;

        // 仓库最大金额上限
        public ulong MaxDeposit = 0;

        /// <summary>
        /// Read from key BattleCDTime, with a capital T, and set to 600 when that key is absent.
        /// </summary>
        public int BattleCDtime = 0;

        // 工会创建等级限制
        public int PlayerGuildCreateLevelLimit = 30;

        // 工会加入等级限制
        public int PlayerGuildJoinLevelLimit = 14;

        // 属性点最高限制
        public int MaxAdditionalPoints = 9999;

        // 最大战力
        public int MAXForce = 9999;

        // 不能战斗血量
        public int NotFightHP = 20;

        // 佣兵战斗加成
        public float MersBonus = 0.1f;

        // 领主祝福增加的攻击力
        public int BossBlessingAttackAdd = 10;

        // 领主祝福价格
        public int BossBlessingPrice = 30;

        // 最大领悟领主祝福的倍率
        public int MaxBossBoostRate = 100;

        // 非拿土地获取荣誉上限
        public int DailyMaxHonor = 500;

        // 拿土地获取荣誉上限
        public int DailyMaxHonorCreteOwner = 1000;

        // 每日最大可免费充值体力次数
        public int DailyMaxFreeRecoverEp = 5;

        // 抽取乐透时最大选择装备个数
        public int SelectEquipNum = 5;

        // 广播所需费用
        public int MassNoteCost = 20;

        // 修改头像所需费用
        public int ChangeIconPrice = 10;

        // 此等级之前不新建工会
        public int NewBeeLevel = 10;

        // 雇佣兵的最低等级
        public int MinHireLevel = 11;

        // 可通缉的最低等级
        public int MinWantedLevel = 20;

        // 通缉最大数量
        public int MaxWantedNum = 3;

        // 使用1点宝石扩大1人雇佣上限
        public int EnlargeMercByGem = 1;

        // 世界Boss最大免费攻击价格
        public int WorldBossSuperAttackPrice = 30;

        // 世界Boss免费攻击对应的攻击力
        public int WorldBossSuperMinDamage = 2;

        // 世界Boss免费攻击对应的攻击力
        public int WorldBossSuperMaxDamage = 9;

        // 高级赌博的初始金额
        public int HighGamblingInitialValue = 1000;

        // 高级赌博的最大次数
        public int HighGamblingMaxTimes = 10;

        // 高级赌博倍率
        public int HighGamblingTime = 2;

        // 新版本VGD最大可购买祝福的价格
        public int NewGuildWarBlessPrice = 30;

        // 新版本城主决战
        public int IsGamblingOpen = 0;

        // 存储从const中读取的常量
        private Hashtable allConsts = new Hashtable();

        // 新手礼包功能开关
        public int OpenGift = 0;

        //是否开启充值界面
        public int OpenGoldBuying;

        /// <summary>
        /// Only clears the table. The fields hold their initializers until one of the Load methods
        /// is called.
        /// </summary>
        public ConstConfig()
        {
            Reset();
        }

        /// <summary>
        /// Empties the parsed key table so that a reload never mixes in keys from an earlier
        /// source. Public fields are not touched.
        /// </summary>
        private void Reset()
        {
            allConsts.Clear();
        }

        /// <summary>
        ///  从cavfile读取
        /// </summary>
        /// <param name="strFile"></param>
        /// <returns></returns>
        override public bool LoadConfigFromFile(string strFile)
        {
            // Returns true in every case, including when InnerLoader logs a missing file and
            // returns early.
            InnerLoader(strFile, ConfigLoadType.TYPE_FILE);
            return true;
        }

        /// <summary>
        ///  从text读取
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        override public bool LoadConfigFromText(string text)
        {
            InnerLoader(text, ConfigLoadType.TYPE_TEXT);
            return true;
        }

        /// <summary>
        ///  从文件或上下文(text)
        /// </summary>
        /// <param name="str">str:文件名,如果loadType=FILE; str:文本内容,如果loadType=TEXT</param>
        /// <param name="loadType">load text or file </param>
        public void InnerLoader(string str, ConfigLoadType loadType)
        {
            // The table is cleared before the file check. On a missing file the method returns
            // with an empty table and leaves every public field as it was before the call.
            Reset();
            string strContent = string.Empty;
            if (loadType == ConfigLoadType.TYPE_FILE)
            {
                if (File.Exists(str))
                {
                    FileInfo zConstFile = null;

                    StreamReader reader = null;
                    zConstFile = new FileInfo(str);
                    if (null != zConstFile && zConstFile.Exists)
                    {
                        reader = zConstFile.OpenText();
                    }

                    if (reader == null)
                    {
                        Debug.LogError("Reader is null!");
                        return;
                    }

                    // Reads the whole file into one string before any parsing; the reader is
                    // closed right after.
                    strContent = reader.ReadToEnd();
                    reader.Close();
                }
                else
                {
                    Debug.LogError("File not found: " + str);
                    return;
                }
            }
            else
            {
                strContent = str;
            }

            byte[] UTF8byte = Utility.StringToBytes(strContent);

            // The size is length minus 3, floored at 0 by Math.Max, so content shorter than three
            // bytes does not produce a negative array size.
            byte[] beUsedBytes = new byte[Math.Max(UTF8byte.Length - 3, 0)];

            // EF BB BF is the UTF-8 byte order mark. When the bytes start with it, the remaining
            // bytes are shifted down by three and converted back into strContent. Otherwise
            // strContent is left as it was.
            if(UTF8byte.Length >= 3 && UTF8byte[0] == 0xEF && UTF8byte[1] == 0xBB && UTF8byte[2] == 0xBF)  
            {
                for (int zIndex = 0; zIndex < UTF8byte.Length - 3; ++zIndex)
                {
                    beUsedBytes[zIndex] = UTF8byte[zIndex + 3];
                }
                strContent = Utility.BytesToString(beUsedBytes);
            }

            /// 分割 行
            string[] strSep = new string[1];
            // Picks a single separator for the whole text. It tests "\r\n" before "\r", because
            // splitting such text on "\r" alone would leave a "\n" at the start of every later
            // line. RemoveEmptyEntries then drops blank lines.
            if (strContent.IndexOf("\r\n") != -1)
            {
                strSep[0] = "\r\n";
            }
            else if (strContent.IndexOf('\r') != -1)
            {
                strSep[0] = "\r";
            }
            else
            {
                strSep[0] = "\n";
            }
            string[] strLines = strContent.Split(strSep, System.StringSplitOptions.RemoveEmptyEntries);

            /// 分割 变量=值
            for (int i = 0; i < strLines.Length; i++)
            {
                strLines[i].Trim();
                // The split has already removed blank lines, so this catches only empty strings. A
                // line holding only spaces passes here and is skipped by the two-part check below.
                if (strLines[i] == string.Empty)
                {
                    continue;
                }
                string[] xchar = strLines[i].Split('=');
                // Only lines with exactly one '=' are kept. "A=5" gives two parts, while "A" and
                // "A=5=6" are skipped.
                if (xchar.Length != 2)
                {
                    continue;
                }
                // Key and value are trimmed, so "HPRecoveryTime = 60" stores key "HPRecoveryTime"
                // with value "60".
                string sKey = xchar[0].Trim();
                string sValue = xchar[1].Trim();

                /// 解析值里面的#define常量
                Regex reg = new Regex("\\d+");
                // Keeps only the first run of digits, so "120 # seconds" becomes "120". A value
                // with no digits is stored unchanged, and a later Int32.Parse of it throws
                // FormatException, which stops the load partway through.
                if (reg.IsMatch(sValue))
                {
                    Match m = reg.Match(sValue);

                    sValue = m.Groups[0].ToString();
                }
                // Uses indexer assignment rather than Add, so a repeated key is not an error and
                // the last line with that key wins.
                allConsts[sKey] = sValue;
            }

            // Each value from here on passes through GetValueByName, which returns "0" for a
            // missing key. Int32.Parse still throws when a stored value has no digits or is too
            // large for an int.
            HPRecoveryPoints = Int32.Parse(GetValueByName("HPRecoveryPoints"));

            SPRecoveryPoints = Int32.Parse(GetValueByName("SPRecoveryPoints"));

            EPRecoveryPoints = Int32.Parse(GetValueByName("EPRecoveryPoints"));

            HPRecoveryTime = Int32.Parse(GetValueByName("HPRecoveryTime"));

            SPRecoveryTime = Int32.Parse(GetValueByName("SPRecoveryTime"));

            EPRecoveryTime = Int32.Parse(GetValueByName("EPRecoveryTime"));

            MinPointsForSP = Int32.Parse(GetValueByName("MinPointsForSP"));

            SPPerMinPointsUnit = Int32.Parse(GetValueByName("SPPerMinPointsUnit"));

            MinPointsForEP = Int32.Parse(GetValueByName("MinPointsForEP"));

            EPPerMinPointsUnit = Int32.Parse(GetValueByName("EPPerMinPointsUnit"));

            MinPointsForHP = Int32.Parse(GetValueByName("MinPointsForHP"));

            HPPerMinPointsUnit = Int32.Parse(GetValueByName("HPPerMinPointsUnit"));

            MinPointsForForce = Int32.Parse(GetValueByName("MinPointsForForce"));

            ForcePerMinPointsUnit = Int32.Parse(GetValueByName("ForcePerMinPointsUnit"));

            HPPerGem = Int32.Parse(GetValueByName("RefillHPGem"));

            EPPerGem = Int32.Parse(GetValueByName("RefillEPGem"));

            SPPerGem = Int32.Parse(GetValueByName("RefillSPGem"));

            GuildCreatePrice = Int32.Parse(GetValueByName("GuildCreatePrice"));

            GuildModNamePrice = Int32.Parse(GetValueByName("GuildModNamePrice"));

            EquipSlot2UnlockLevel = Int32.Parse(GetValueByName("EquipSlot2UnlockLevel"));

            EquipSlot3UnlockLevel = Int32.Parse(GetValueByName("EquipSlot3UnlockLevel"));

            EquipSlot4UnlockLevel = Int32.Parse(GetValueByName("EquipSlot4UnlockLevel"));

            // Writes into static arrays on Consts, which outlive this instance. Indexes 1 to 3
            // receive slots 2 to 4.
            Consts.ForgeUnlockLevel[1] = EquipSlot2UnlockLevel;

            Consts.ForgeUnlockLevel[2] = EquipSlot3UnlockLevel;

            Consts.ForgeUnlockLevel[3] = EquipSlot4UnlockLevel;

            EquipSlot2UnlockPrice = Int32.Parse(GetValueByName("EquipSlot2UnlockPrice"));

            EquipSlot3UnlockPrice = Int32.Parse(GetValueByName("EquipSlot3UnlockPrice"));

            EquipSlot4UnlockPrice = Int32.Parse(GetValueByName("EquipSlot4UnlockPrice"));

            Consts.ForgeUnlockPrice[1] = EquipSlot2UnlockPrice;

            Consts.ForgeUnlockPrice[2] = EquipSlot3UnlockPrice;

            Consts.ForgeUnlockPrice[3] = EquipSlot4UnlockPrice;

            EquipSlotTimePerGem = Int32.Parse(GetValueByName("EquipSlotTimePerGem"));

            MercenaryHireLimit = Int32.Parse(GetValueByName("MercenaryHireLimit"));

            AddMercenaryCount = Int32.Parse(GetValueByName("AddMercenaryCount"));

            PlayerGuildCreateLevelLimit = Int32.Parse(GetValueByName("PlayerGuildCreateLevelLimit"));

            PlayerGuildJoinLevelLimit = Int32.Parse(GetValueByName("PlayerGuildJoinLevelLimit"));

            MaxAdditionalPoints = Int32.Parse(GetValueByName("MaxAdditionalPoints"));

            // 仓库扩充最大金额上限变量赋值
            AddDepositMaxCountPrice = Int32.Parse(GetValueByName("AddDepositMaxCountPrice"));

            // 仓库扩充最大金额上限变量赋值
            MaxDeposit = UInt64.Parse(GetValueByName("MaxDeposit"));

            MAXForce = Int32.Parse(GetValueByName("MAXForce"));

            NotFightHP = Int32.Parse(GetValueByName("NotFightHP"));

            // Parses "0" when the key is absent; the check below then replaces that 0 with 600.
            BattleCDtime = Int32.Parse(GetValueByName("BattleCDTime"));

            if (!ContainsKey("BattleCDTime"))
            {
                BattleCDtime = 600;
            }

            // 佣兵战斗加成总值
            MersBonus = Int32.Parse(GetValueByName("MersBonus")) / 100.0f;

            /// 取非拥有者荣誉上限
            DailyMaxHonor = Int32.Parse(GetValueByName("DailyGloryLimit0"));

            /// 取拥有者荣誉上限
            DailyMaxHonorCreteOwner = Int32.Parse(GetValueByName("DailyGloryLimit1"));

            // 领主祝福吧
            BossBlessingAttackAdd = Int32.Parse(GetValueByName("BossBlessingAttackAdd"));

            // 领主祝福吧
            BossBlessingPrice = Int32.Parse(GetValueByName("BossBlessingPrice"));

            // 最大领悟领主祝福的倍率
            MaxBossBoostRate = Int32.Parse(GetValueByName("MaxBossBoostRate"));

            // 每天免费回复活力最大值
            DailyMaxFreeRecoverEp = Int32.Parse(GetValueByName("DailyFreeEPRefillCount"));

            // 广播需要的元宝价格
            MassNoteCost = Int32.Parse(GetValueByName("MassNoteCost"));

            // 购买元宝功能开关
            OpenGoldBuying = Int32.Parse(GetValueByName("OpenGoldBuying"));

            // 新手礼包功能开关
            OpenGift = Int32.Parse(GetValueByName("OpenGift"));

            // 修改头像所需宝石数量
            ChangeIconPrice = Int32.Parse(GetValueByName("ChangeIconPrice"));

            // 雇佣兵的最低等级
            if (ContainsKey("MinHireLevel"))
            {
                // Guarded by ContainsKey, so a missing key leaves the initializer of 11 instead of
                // 0. Every guarded read below works the same way.
                MinHireLevel = Int32.Parse(GetValueByName("MinHireLevel"));
            }

            // 可通缉的最低等级
            if (ContainsKey("MinWantedLevel"))
            {
                MinWantedLevel = Int32.Parse(GetValueByName("MinWantedLevel"));
            }

            // 小于等于此等不能新建工会
            if (ContainsKey("NewBeeLevel"))
            {
                NewBeeLevel = Int32.Parse(GetValueByName("NewBeeLevel"));
            }

            // 使用宝石扩大佣兵上限
            if (ContainsKey("EnlargeMercByGem"))
            {
                EnlargeMercByGem = Int32.Parse(GetValueByName("EnlargeMercByGem"));
            }

            // 通缉最大数量
            if (ContainsKey("MaxWantedNum"))
            {
                MaxWantedNum = Int32.Parse(GetValueByName("MaxWantedNum"));
            }

            if (ContainsKey("IsGamblingOpen"))
            {
                // When the key is absent, the field keeps its initializer of 0.
                IsGamblingOpen = Int32.Parse(GetValueByName("IsGamblingOpen"));
            }

            // 世界Boss最大免费攻击价格
            if (ContainsKey("WorldBossSuperAttackPrice"))
            {
                WorldBossSuperAttackPrice = Int32.Parse(GetValueByName("WorldBossSuperAttackPrice"));
            }

            // 世界Boss免费攻击对应的最低攻击力
            if (ContainsKey("WorldBossSuperMinDamage"))
            {
                WorldBossSuperMinDamage = Int32.Parse(GetValueByName("WorldBossSuperMinDamage"));
            }

            //世界Boss免费攻击对应的最高攻击力
            if (ContainsKey("WorldBossSuperMaxDamage"))
            {
                WorldBossSuperMaxDamage = Int32.Parse(GetValueByName("WorldBossSuperMaxDamage"));
            }

            // 高级赌博初始金额
            if (ContainsKey("HighGamblingInitialValue"))
            {
                HighGamblingInitialValue = Int32.Parse(GetValueByName("HighGamblingInitialValue"));
            }

            // 高级赌博获取的最大倍率
            if (ContainsKey("HighGamblingMaxTimes"))
            {
                HighGamblingMaxTimes = Int32.Parse(GetValueByName("HighGamblingMaxTimes"));
            }

            // 高级赌博倍率
            if (ContainsKey("HighGamblingTime"))
            {
                HighGamblingTime = Int32.Parse(GetValueByName("HighGamblingTime"));
            }

            // 新版本VGD攻击力祝福价格
            if (ContainsKey("NewGuildWarBlessPrice"))
            {
                NewGuildWarBlessPrice = Int32.Parse(GetValueByName("NewGuildWarBlessPrice"));
            }
        }

        /// <summary>
        /// Looks only at the last parsed source, so it is true for any key present there, even one
        /// whose value had no digits.
        /// </summary>
        private bool ContainsKey(string name)
        {
            if (!this.allConsts.Contains(name))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 根据变量名取value字符串，如果没有记录返回"0"
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private string GetValueByName(string name)
        {
            // The "0" fallback lets the unguarded Int32.Parse and UInt64.Parse calls succeed for
            // absent keys. Stored values are always strings, so the cast below holds.
            if (!this.allConsts.Contains(name))
            {
                return "0";
            }
            else
            {
                return (string)allConsts[name];
            }
        }
    }
}
