/*
 * Keeps the guild's war log in memory and in an XML file per server and guild. Init loads the file
 * once a guild id exists, then asks the server only for entries newer than LastWarLogTime. PushLog
 * adds an entry to the list and appends it to the file. Both the list and the file are trimmed
 * from the front toward GUILD_WAR_LOG_MAX_COUNT entries. LastWarLogTime, the newest time seen, is
 * shared by loading, writing and the server request.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml;
using System;

using QuadeNo;

public class NewGuildWarLogSaveFile
{
    /// <summary>
    /// Created lazily on the first Instance call, with no locking.
    /// </summary>
    private static NewGuildWarLogSaveFile instance = null;
    private bool isInited = false;
    public static NewGuildWarLogSaveFile Instance()
    {
        if (instance == null)
        {
            instance = new NewGuildWarLogSaveFile();
        }
        return instance;
    }
    private const string GUILD_WAR_LOG_FILE = "NewGuildWarLog.xml"; //帮派战记录文件
    private const string GUILD_WAR_LOG = "GuildWarLog/";
    private const int GUILD_WAR_LOG_MAX_COUNT = 300;

    /// <summary>
    /// Newest dwLogTime loaded or written. It is sent with the log request so the server can limit
    /// its reply, and fwriteXml skips writing entries older than it.
    /// </summary>
    public uint LastWarLogTime = 0;
    private ArrayList newGuildWarLogList = new ArrayList();
    /// <summary>
    /// After the first call with a valid guild, a later call only re-sends the request and never
    /// rereads the file, even if the guild id has changed.
    /// </summary>
    public void Init()
    {
        PacketBuilder pb = new PacketBuilder();
        uint cmd = 0;
        uint position = 0;
        if (isInited && Hero.Instance().GuildId != Consts.INVALID_GUILDID && Hero.Instance().GuildId != 0)
        {
            cmd = 1;
            position = 0;
            GMNetManager.Instance().SendData(pb.CGActivityLogReq(cmd, position, LastWarLogTime), pb.GetPacket());
            return;
        }
        // Set only once a guild id exists, so a later call with one still loads its file.
        isInited = Hero.Instance().GuildId != Consts.INVALID_GUILDID && Hero.Instance().GuildId != 0;
        // The file lives at data path / server id / GuildWarLog/ / guild id / NewGuildWarLog.xml,
        // the same place fwriteXml and CreateXml write to.
        string pathFileName = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/" + NewGuildWarLogSaveFile.GUILD_WAR_LOG + Hero.Instance().GuildId + "/" + GUILD_WAR_LOG_FILE;
        if (File.Exists(pathFileName))
        {
            LoadGuildWarLog(pathFileName);
        }

        cmd = 1;
        position = 0;
        GMNetManager.Instance().SendData(pb.CGActivityLogReq(cmd, position, LastWarLogTime), pb.GetPacket());
    }

    /// <summary>
    /// 返回本帮所有的帮战"log"记录
    /// </summary>
    ArrayList LoadGuildWarLog(string fileName)
    {
        // Adds the file's entries to the existing list, raises LastWarLogTime to the newest entry
        // and sorts the list oldest first. A missing file returns the list unchanged.
        FileInfo fileInfoGuildWarLog = null;
        StreamReader streamReaderGuildWarLog = null;
        String contents = String.Empty;
        fileInfoGuildWarLog = new FileInfo(fileName);
        if (fileInfoGuildWarLog != null && fileInfoGuildWarLog.Exists)
        { //如果文件存在进行读取
            streamReaderGuildWarLog = fileInfoGuildWarLog.OpenText();
        }
        if (streamReaderGuildWarLog != null)
        {
            try
            {
                contents = streamReaderGuildWarLog.ReadToEnd();
                XmlDocument xmlDoc = new XmlDocument();
                // With a null resolver, no external DTDs or entities are fetched while parsing.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(contents);

                // The document's first child is taken as the root, and each of its children as one
                // log element with the five attributes below.
                XmlNode rootXmlNode = xmlDoc.FirstChild;
                XmlNodeList fnodeList = rootXmlNode.ChildNodes;
                if (fnodeList != null)
                {
                    for (int i = 0; i < fnodeList.Count; i++)
                    {
                        GUILD_WAR_LOG_INFO xmlLog = new GUILD_WAR_LOG_INFO();
                        // A missing attribute or a non-numeric value throws, which sends control
                        // to the catch block.
                        xmlLog.dwActionType = Byte.Parse(fnodeList[i].Attributes["type"].Value);
                        xmlLog.dwRoleID = UInt32.Parse(fnodeList[i].Attributes["roleId"].Value);
                        xmlLog.dwGuildID = UInt32.Parse(fnodeList[i].Attributes["guildId"].Value);
                        xmlLog.dwValue = UInt32.Parse(fnodeList[i].Attributes["value"].Value);
                        xmlLog.dwLogTime = UInt32.Parse(fnodeList[i].Attributes["time"].Value);

                        if (LastWarLogTime < (xmlLog.dwLogTime))
                        {
                            LastWarLogTime = xmlLog.dwLogTime;
                        }
                        newGuildWarLogList.Add(xmlLog);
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
                // The reader is closed and nulled so the finally block does not close it again.
                // The unreadable file is then deleted, and entries parsed before the error stay in
                // the list.
                streamReaderGuildWarLog.Close();
                streamReaderGuildWarLog = null;
                File.Delete(fileName);
            }
            finally
            {
                if (null != streamReaderGuildWarLog)
                {
                    streamReaderGuildWarLog.Close();
                }
            }
        }
        else
        {
            return newGuildWarLogList;
        }
        // Sorts by time, oldest first, so the front of the list holds the oldest entries.
        IComparer myComparer = new NewGuildWarLogTimeComparer();
        newGuildWarLogList.Sort(myComparer);
        return newGuildWarLogList;
    }

    public ArrayList AllNewGuildWarLogList
    {
        get { return newGuildWarLogList; }
    }

    /// <summary>
    /// Removes entries from the front of the list when the limit is reached, then appends the new
    /// one. It also persists the entry through fwriteXml, which may skip writing it.
    /// </summary>
    public void PushLog(GUILD_WAR_LOG_INFO warLog)
    {
        if (newGuildWarLogList.Count >= GUILD_WAR_LOG_MAX_COUNT)
        {
            for (int count = newGuildWarLogList.Count, removed = 0; removed < count - GUILD_WAR_LOG_MAX_COUNT; removed++)
            {
                newGuildWarLogList.RemoveAt(0);
            }
        }
        newGuildWarLogList.Add(warLog);
        fwriteXml(warLog);
    }

    /// <summary>
    /// 编辑保存xml记录
    /// </summary>
    public void fwriteXml(GUILD_WAR_LOG_INFO warLog)
    {
        // An entry with the same time as LastWarLogTime is still written; an older one is not
        // saved to the file, although PushLog has already added it to the list.
        if (LastWarLogTime <= warLog.dwLogTime)
        {
            LastWarLogTime = warLog.dwLogTime;
        }
        else
        {
            return;
        }

        string fileName = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/GuildWarLog/" + Hero.Instance().GuildId;
        if (!Directory.Exists(fileName))
        {
            Directory.CreateDirectory(fileName);
        }
        string pathFileName = fileName + "/" + GUILD_WAR_LOG_FILE;
        if (File.Exists(pathFileName))
        { //已有文件，在后面添加
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                // Appends to the existing file: trims the first children of the newGuildWarLogs
                // node, adds one log element and saves the whole document again.
                xmlDoc.Load(pathFileName);
                XmlNode xmlNode = xmlDoc.SelectSingleNode("newGuildWarLogs");
                if (xmlNode.ChildNodes.Count >= GUILD_WAR_LOG_MAX_COUNT)
                {
                    for (int i = xmlNode.ChildNodes.Count, ii = 0; ii < i - GUILD_WAR_LOG_MAX_COUNT; ii++)
                    {
                        xmlNode.RemoveChild(xmlNode.FirstChild);
                    }
                }

                XmlElement log = xmlDoc.CreateElement("log");
                log.SetAttribute("type", warLog.dwActionType.ToString());
                log.SetAttribute("roleId", warLog.dwRoleID.ToString());
                log.SetAttribute("guildId", warLog.dwGuildID.ToString());
                log.SetAttribute("value", warLog.dwValue.ToString());
                log.SetAttribute("time", warLog.dwLogTime.ToString());
                xmlNode.AppendChild(log);
                xmlDoc.Save(pathFileName);
            }
            catch (Exception e)
            {
                // If the file cannot be read or updated, it is deleted and replaced by a new file
                // holding only this entry.
                Debug.LogError("Guild chat error: " + e);
                File.Delete(pathFileName);
                CreateXml(warLog);
            }
        }
        else
        {
            CreateXml(warLog);
        }
    }

    /// <summary>
    /// Writes a new document whose newGuildWarLogs root holds just this one entry; Save replaces
    /// any file already at the path.
    /// </summary>
    void CreateXml(GUILD_WAR_LOG_INFO warLog)
    {
        XmlDocument xmlDoc = new XmlDocument();
        XmlElement bookStore = xmlDoc.CreateElement("newGuildWarLogs");
        xmlDoc.AppendChild(bookStore);
        XmlElement log = xmlDoc.CreateElement("log");
        log.SetAttribute("type", warLog.dwActionType.ToString());
        log.SetAttribute("roleId", warLog.dwRoleID.ToString());
        log.SetAttribute("guildId", warLog.dwGuildID.ToString());
        log.SetAttribute("value", warLog.dwValue.ToString());
        log.SetAttribute("time", warLog.dwLogTime.ToString());
        bookStore.AppendChild(log);
        string fileName = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/GuildWarLog/" + Hero.Instance().GuildId;
        if (!Directory.Exists(fileName))
        {
            Directory.CreateDirectory(fileName);
        }
        string pathFileName = fileName + "/" + GUILD_WAR_LOG_FILE;
        xmlDoc.Save(pathFileName);
    }

    /// <summary>
    /// Orders log entries by dwLogTime, oldest first. The difference is computed on the fields and
    /// then cast to int.
    /// </summary>
    public class NewGuildWarLogTimeComparer : IComparer
    {
        int IComparer.Compare(object x, object y)
        {
            GUILD_WAR_LOG_INFO a = x as GUILD_WAR_LOG_INFO;
            GUILD_WAR_LOG_INFO b = y as GUILD_WAR_LOG_INFO;
            return (int)(a.dwLogTime - b.dwLogTime);
        }
    }

}
