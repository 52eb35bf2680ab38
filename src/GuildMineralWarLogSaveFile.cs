/*
 * Loads an XML history of guild mineral war log records for each server and guild into an
 * in-memory list sorted by time, then by sequence. The file sits in the same guild folder as the
 * guild war log but has its own name, and is parsed with the same attribute names. Init reads the
 * file at most once, after a guild id exists, and the load records the highest timestamp and
 * sequence it finds. After that load, calls made with a valid guild id send those two values in a
 * battle log request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using UnityEngine;

public class GuildMineralWarLogSaveFile
{
    /// <summary>
    /// With server 5 and guild 1200, the path is data path +
    /// "5/GuildWarLog/1200/GuildMineralWarLog.xml".
    /// </summary>
    const string GUILD_MINERAL_WAR_LOG_FILE = "GuildMineralWarLog.xml";
    const string GUILD_WAR_LOG = "GuildWarLog/";
    const int GUILD_MINERAL_WAR_LOG_MAX_COUNT = 300;
    /// <summary>
    /// Here both maxima are raised only by loading the file.
    /// </summary>
    public uint nowSeqNum = 0;
    public uint LastWarLogTime = 0;
    /// <summary>
    /// 登陆的时候是否已经加载
    /// </summary>
    private bool isInited = false;
    private ArrayList guildMineralWarLogList = new ArrayList();

    public GuildMineralWarLogSaveFile()
    {
    }
    private static GuildMineralWarLogSaveFile instance = null;
    public static GuildMineralWarLogSaveFile Instance()
    {
        if (instance == null)
        {
            instance = new GuildMineralWarLogSaveFile();
        }
        return instance;
    }
    /// <summary>
    /// 登陆的时候初始化
    /// </summary>
    public void Init()
    {
        // Unlike the guild war log, the first load sends no request. With no guild id, Init
        // returns before isInited is set, so a later call can still load.
        PacketBuilder packetBuilder = new PacketBuilder();
        //如果没有选择角色 或者 没有帮会Id 则等位置消息再来
        if (isInited && Hero.Instance().GuildId != Consts.INVALID_GUILDID && Hero.Instance().GuildId != 0)
        {
            GMNetManager.Instance().SendData(packetBuilder.CGGuildFightBattleLogReq(LastWarLogTime, nowSeqNum), packetBuilder.GetPacket());
            return;
        }
        if (Hero.Instance().GuildId == Consts.INVALID_GUILDID || Hero.Instance().GuildId == 0)
        {
            return;
        }
        // Set before the existence check, so a missing file still counts as loaded and later calls
        // only send the request.
        isInited = true;
        string filename = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/" + GUILD_WAR_LOG + Hero.Instance().GuildId + "/" + GUILD_MINERAL_WAR_LOG_FILE;
        if (File.Exists(filename))
        {
            LoadGuildMineralWarLog(filename);
        }
    }
    /// <summary>
    /// 获取帮会矿战日志记录
    /// </summary>
    /// <returns></returns>
    private ArrayList LoadGuildMineralWarLog(string fileName)
    {
        // Appends parsed records to the current list; any parse failure logs, closes the reader
        // and deletes the file, keeping records read up to that point.
        FileInfo f = null;
        StreamReader sr = null;
        string allText = string.Empty;
        f = new FileInfo(fileName);
        if (f != null && f.Exists)
        {
            sr = f.OpenText();
        }
        if (sr == null)
            return guildMineralWarLogList;
        try
        {
            allText = sr.ReadToEnd();
            XmlDocument xmlDocumnt = new XmlDocument();
            // Stops the parser from resolving external entities or DTDs.
            xmlDocumnt.XmlResolver = null;
            xmlDocumnt.LoadXml(allText);
            XmlNode xn = xmlDocumnt.FirstChild;
            XmlNodeList xnList = xn.ChildNodes;
            if (xnList != null)
            {
                for (int i = 0; i < xnList.Count; i++)
                {
                    SGuildFightBattleLog log = new SGuildFightBattleLog();
                    log.byType = byte.Parse(xnList[i].Attributes["type"].Value);
                    log.dwRoleId = uint.Parse(xnList[i].Attributes["roleId"].Value);
                    log.dwKiller = uint.Parse(xnList[i].Attributes["killerId"].Value);
                    log.dwKillerGuild = uint.Parse(xnList[i].Attributes["killerGuild"].Value);
                    log.dwVictorm = uint.Parse(xnList[i].Attributes["victim"].Value);
                    log.dwVictormGuild = uint.Parse(xnList[i].Attributes["victimGuild"].Value);
                    log.dwWins = uint.Parse(xnList[i].Attributes["wins"].Value);
                    log.dwTimeStamp = uint.Parse(xnList[i].Attributes["timeStamp"].Value);
                    log.dwSeq = uint.Parse(xnList[i].Attributes["seq"].Value);
                    // The two maxima are tracked independently, so they can come from different
                    // records.
                    if (nowSeqNum < log.dwSeq)
                    {
                        nowSeqNum = log.dwSeq;
                    }
                    if (LastWarLogTime < log.dwTimeStamp)
                    {
                        LastWarLogTime = log.dwTimeStamp;
                    }
                    guildMineralWarLogList.Add(log);
                }
            }
            else
            {
                Debug.LogError("Load error: " + fileName);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Read guild chat exception: " + e);
            sr.Close();
            sr = null;
            File.Delete(fileName);
        }
        finally
        {
            if (sr != null)
            {
                sr.Close();
            }
        }

        //排序。
        IComparer comparer = new GuildWarLogTimeComparer();
        // Sorts oldest first using this class's own nested comparer.
        guildMineralWarLogList.Sort(comparer);

        return guildMineralWarLogList;
    }
    /// <summary>
    /// 时间排序
    /// </summary>
    public class GuildWarLogTimeComparer : IComparer
    {
        public GuildWarLogTimeComparer()
        {
        }
        /// <summary>
        /// Orders by timestamp, then by sequence, as the guild war log comparer does.
        /// </summary>
        int IComparer.Compare(object x, object y)
        {
            SGuildFightBattleLog xobj = x as SGuildFightBattleLog;
            SGuildFightBattleLog yobj = y as SGuildFightBattleLog;
            if (xobj.dwTimeStamp == yobj.dwTimeStamp)
            {
                return (int)(xobj.dwSeq - yobj.dwSeq);
            }
            return (int)(xobj.dwTimeStamp - yobj.dwTimeStamp);
        }
    }
}
