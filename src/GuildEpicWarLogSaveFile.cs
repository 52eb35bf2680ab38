/*
 * Keeps a history of guild fight battle log records for each server and guild, in memory and in an
 * XML file under the app data path, and sends the server the newest timestamp and sequence it
 * holds. Init reads the file once a guild id exists. That read raises LastWarLogTime and
 * nowSeqNum. Init then sends both values in a log request. PushLog adds each incoming record to
 * the list and hands it to fwriteXml, which appends it to the file only when it is newer than
 * those two values. A file that fails to load or update is deleted, and is replaced by one that
 * holds only the record being written.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using UnityEngine;

public class GuildEpicWarLogSaveFile
{
    /// <summary>
    /// With server 5 and guild 1200, the full path is data path +
    /// "5/GuildWarLog/1200/GuildWarLog.xml".
    /// </summary>
    const string GUILD_WAR_LOG_FILE = "GuildWarLog.xml";
    const string GUILD_WAR_LOG = "GuildWarLog/";
    /// <summary>
    /// The same cap governs trimming of both the in-memory list and the file's child elements.
    /// </summary>
    const int GUILD_WAR_LOG_MAX_COUNT = 300;
    /// <summary>
    /// nowSeqNum and LastWarLogTime are kept as separate maxima, so they can come from different
    /// records: records (time 100, seq 7) and (time 120, seq 3) leave 120 and 7.
    /// </summary>
    public uint nowSeqNum = 0;
    public uint LastWarLogTime = 0;
    /// <summary>
    /// 登陆的时候是否已经加载
    /// </summary>
    private bool isInited = false;
    /// <summary>
    /// Holds SGuildFightBattleLog objects, which the comparer casts back from object.
    /// </summary>
    private ArrayList guildWarLogList = new ArrayList();

    public GuildEpicWarLogSaveFile()
    {
    }

    private static GuildEpicWarLogSaveFile instance = null;

    /// <summary>
    /// Lazily creates the single shared instance; the list, both maxima and isInited all live on
    /// it.
    /// </summary>
    public static GuildEpicWarLogSaveFile Instance()
    {
        if (instance == null)
        {
            instance = new GuildEpicWarLogSaveFile();
        }
        return instance;
    }
    /// <summary>
    /// 登陆的时候初始化
    /// </summary>
    public void Init()
    {
        // Once a load has happened and the guild id is still valid, a repeat call only resends the
        // request, so the file is not read twice and the list is not filled twice.
        PacketBuilder packetBuilder = new PacketBuilder();
        //如果没有选择角色 或者 没有帮会Id 则等位置消息再来
        if (isInited && Hero.Instance().GuildId != Consts.INVALID_GUILDID && Hero.Instance().GuildId != 0)
        {
            GMNetManager.Instance().SendData(packetBuilder.CGGuildFightBattleLogReq(LastWarLogTime,nowSeqNum), packetBuilder.GetPacket());
            return;
        }
        // Set only once a clan id exists, so a call made before then loads nothing and a later
        // call still takes the load path under the real GuildId.
        bool hasGuild = Hero.Instance().GuildId != Consts.INVALID_GUILDID && Hero.Instance().GuildId != 0;
        isInited = hasGuild;
        string filename = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/" + GUILD_WAR_LOG + Hero.Instance().GuildId + "/" + GUILD_WAR_LOG_FILE;
        // The request below is sent even when there is no guild or no file, carrying whatever
        // values the two fields hold at that point.
        if (hasGuild && File.Exists(filename))
        {
            LoadGuildWarLog(filename);
        }
        //跟服务器请求得到最新的帮会战斗日志
        GMNetManager.Instance().SendData(packetBuilder.CGGuildFightBattleLogReq(LastWarLogTime,nowSeqNum), packetBuilder.GetPacket());
    }
    /// <summary>
    /// 获取帮会战日志记录
    /// </summary>
    /// <returns></returns>
    private ArrayList LoadGuildWarLog(string fileName)
    {
        // Appends to the existing list rather than replacing it, raises the two maxima as it goes,
        // and returns that same list.
        FileInfo f = null;
        StreamReader sr = null;
        string allText = string.Empty;
        f = new FileInfo(fileName);
        if (f != null && f.Exists)
        {
            sr = f.OpenText();
        }
        if (sr == null)
            return guildWarLogList;
        try
        {
            allText = sr.ReadToEnd();
            XmlDocument xmlDocumnt = new XmlDocument();
            // A null resolver stops the parser from fetching external entities or DTDs.
            xmlDocumnt.XmlResolver = null;
            xmlDocumnt.LoadXml(allText);
            // The first node is taken as the list root, and each of its children must carry all
            // nine attributes; a missing one or a bad number throws, which the catch below
            // handles.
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
                    if (nowSeqNum < log.dwSeq)
                    {
                        nowSeqNum = log.dwSeq;
                    }
                    if (LastWarLogTime < log.dwTimeStamp)
                    {
                        LastWarLogTime = log.dwTimeStamp;
                    }
                    guildWarLogList.Add(log);
                }
            }
            else
            {
                Debug.LogError("Load error: " + fileName);
            }
        }
        catch (Exception e)
        {
            // The reader is closed and nulled so finally does not close it again, and the file is
            // deleted; records parsed before the failure stay in the list, along with the maxima
            // they raised.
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
        // Leaves the list oldest first, so the front entries are the ones PushLog trims.
        guildWarLogList.Sort(comparer);

        return guildWarLogList;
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
        /// Orders by timestamp ascending, then by sequence: (100, seq 7) against (100, seq 3) gives
        /// 4, so the seq 3 record sorts first.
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

    /// <summary>
    /// 获得帮会战日志
    /// </summary>
    public System.Collections.ArrayList AllGuildWarLogList
    {
        // Returns the live list the class keeps changing, not a copy.
        get { return guildWarLogList; }
    }
    /// <summary>
    /// 将新的日志写入文件，更新内存
    /// </summary>
    /// <param name="warLog"></param>
    public void PushLog(SGuildFightBattleLog warLog)
    {
        // Removes count minus the cap from the front, e.g. 305 entries gives 5 removals; the new
        // record is then appended at the end without re-sorting.
        if (guildWarLogList.Count >= GUILD_WAR_LOG_MAX_COUNT)
        {
            int count = guildWarLogList.Count;
            for (int i = 0; i < (count - GUILD_WAR_LOG_MAX_COUNT); ++i)
            {
                guildWarLogList.RemoveAt(0);
            }
        }
        guildWarLogList.Add(warLog);

        // The record is already in memory at this point whether or not fwriteXml goes on to write
        // it.
        fwriteXml(warLog);
    }

    public void fwriteXml(SGuildFightBattleLog warLog)
    {
        // Gates the write on the stored maxima. With LastWarLogTime 120 and nowSeqNum 7, a record
        // (120, 8) is written and sets the sequence to 8, while (120, 5) and (119, any) return
        // unwritten. A newer time updates only LastWarLogTime.
        if (LastWarLogTime < warLog.dwTimeStamp)
        {
            LastWarLogTime = warLog.dwTimeStamp;
        }
        else if (LastWarLogTime == warLog.dwTimeStamp)
        {
            if (nowSeqNum < warLog.dwSeq)
            {
                nowSeqNum = warLog.dwSeq;
            }
            else
            {
                return;
            }
        }
        else
        {
            return;
        }

        // The guild folder is created on demand, so the first write for a new guild or server
        // succeeds.
        string dirPath = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/" + GUILD_WAR_LOG + Hero.Instance().GuildId;
        if (!Directory.Exists(dirPath))
        {
            Directory.CreateDirectory(dirPath);
        }

        string filename = dirPath + "/" + GUILD_WAR_LOG_FILE;
        if (File.Exists(filename))
        {
            try
            {
                // Load XML File
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(filename);
                // The root is looked up by name; if it is absent, the null result throws below and
                // the catch rebuilds the file.
                XmlNode oldLogs = xmlDoc.SelectSingleNode("guildWarLogs");
                //如果消息数大于了
                if (oldLogs.ChildNodes.Count >= GUILD_WAR_LOG_MAX_COUNT)
                {
                    // Drops the oldest elements from the front, e.g. 302 children gives 2 removals
                    // before the new log is appended.
                    int count = oldLogs.ChildNodes.Count;
                    for (int i = 0; i < (count - GUILD_WAR_LOG_MAX_COUNT); ++i)
                    {
                        oldLogs.RemoveChild(oldLogs.FirstChild);
                    }
                }
                XmlElement newLog = xmlDoc.CreateElement("log");
                newLog.SetAttribute("type", warLog.byType.ToString());
                newLog.SetAttribute("roleId", warLog.dwRoleId.ToString());
                newLog.SetAttribute("killerId", warLog.dwKiller.ToString());
                newLog.SetAttribute("killerGuild", warLog.dwKillerGuild.ToString());
                newLog.SetAttribute("victim", warLog.dwVictorm.ToString());
                newLog.SetAttribute("victimGuild", warLog.dwVictormGuild.ToString());
                newLog.SetAttribute("wins", warLog.dwWins.ToString());
                newLog.SetAttribute("timeStamp", warLog.dwTimeStamp.ToString());
                newLog.SetAttribute("seq", warLog.dwSeq.ToString());
                oldLogs.AppendChild(newLog);
                xmlDoc.Save(filename);
            }
            catch (Exception e)
            {
                // After deletion, CreateXml writes a fresh file, so the file then holds only this
                // one record.
                Debug.LogError("Guild chat error: " + e);
                File.Delete(filename);
                CreateXml(warLog);
            }
        }
        else
        {
            CreateXml(warLog);
        }
    }

    /// <summary>
    /// Builds a new document with the root and a single log element and saves it over any existing
    /// file at the guild path.
    /// </summary>
    private void CreateXml(SGuildFightBattleLog warLog)
    {
        XmlDocument xmlDoc = new XmlDocument();
        XmlElement root = xmlDoc.CreateElement("guildWarLogs");
        xmlDoc.AppendChild(root);
        XmlElement newLog = xmlDoc.CreateElement("log");
        newLog.SetAttribute("type", warLog.byType.ToString());
        newLog.SetAttribute("roleId", warLog.dwRoleId.ToString());
        newLog.SetAttribute("killerId", warLog.dwKiller.ToString());
        newLog.SetAttribute("killerGuild", warLog.dwKillerGuild.ToString());
        newLog.SetAttribute("victim", warLog.dwVictorm.ToString());
        newLog.SetAttribute("victimGuild", warLog.dwVictormGuild.ToString());
        newLog.SetAttribute("wins", warLog.dwWins.ToString());
        newLog.SetAttribute("timeStamp", warLog.dwTimeStamp.ToString());
        newLog.SetAttribute("seq", warLog.dwSeq.ToString());
        root.AppendChild(newLog);

        string dirPath = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/" + GUILD_WAR_LOG + Hero.Instance().GuildId;
        if (!Directory.Exists(dirPath))
        {
            Directory.CreateDirectory(dirPath);
        }

        string filename = dirPath + "/" + GUILD_WAR_LOG_FILE;
        xmlDoc.Save(filename);
    }

}
