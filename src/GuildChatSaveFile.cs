/*
 * Keeps a local XML copy of guild chat for each server and guild, and tracks how far that copy
 * reaches. One shared instance holds the messages read from the file and two watermarks: the
 * newest send time and the highest sequence number. Init loads the file once per guild, replays
 * each stored message to the notification manager, then sends both watermarks in a history
 * request. The two fwriteXml overloads append incoming messages that are newer than the watermarks
 * and trim the file so it holds at most 301 entries. A file that fails to parse is deleted and
 * rebuilt.
 */
using UnityEngine;
using System.Collections;

public class GuildChatSaveFile
{
    /// <summary>
    /// Created on the first Instance call; every caller then shares the same list, watermarks and
    /// init flag.
    /// </summary>
    static GuildChatSaveFile instance = null;

    public static GuildChatSaveFile Instance()
    {
        if (instance == null)
        {
            instance = new GuildChatSaveFile();
        }
        return instance;
    }

    private const string GUILD_CHATS_FILE = "GuildChats.xml";
    private const string GUILD_CHATS = "GuildChats/";

    private ArrayList guildChatList = new ArrayList();
    /// <summary>
    /// LoadGuildChat raises this and LastMsgTime separately to their maxima over the file, while
    /// fwriteXml moves them together as a time-then-sequence pair.
    /// </summary>
    public uint nowSeqNum = 0;
    public uint LastMsgTime = 0;

    private bool isInited = false;

    public void Init()
    {
        PacketBuilder builder = new PacketBuilder();
        // When a valid guild was already loaded, only the history request is re-sent with the
        // current watermarks; the file is not re-read and nothing is replayed.
        if (isInited == true
            && Hero.Instance().GuildId != Consts.INVALID_GUILDID
            && Hero.Instance().GuildId != 0)
        {
            GMNetManager.Instance().SendData(builder.CGGuildChatHistoryReq(Hero.Instance().GuildId, LastMsgTime, nowSeqNum), builder.GetPacket());
            return;
        }

        // This is set before loading, so a missing or unreadable file still counts as initialised;
        // it is set only once a guild id exists, so a later call with one still loads its file.
        isInited = Hero.Instance().GuildId != Consts.INVALID_GUILDID && Hero.Instance().GuildId != 0;

        // The path is data path, server id, "GuildChats/", guild id, then the file name, so each
        // guild on each server has its own history.
        string fileName = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/" + GUILD_CHATS + Hero.Instance().GuildId + "/" + GUILD_CHATS_FILE;
        if (System.IO.File.Exists(fileName))
        {
            // LoadGuildChat appends to guildChatList in place and moves the watermarks; with no
            // file both watermarks stay 0.
            LoadGuildChat(fileName);
        }

        // Only role id, send time and text are restored; a message counts as the hero's own when
        // its role id matches the hero's.
        for (int i = 0; i < guildChatList.Count; ++i)
        {
            ChatMsg msg = new ChatMsg();
            PlayerDisBaseInfo pinfo = new PlayerDisBaseInfo();
            pinfo.dwRoleId = (guildChatList[i] as GuildChat).roleId;
            msg.stBaseInfo = pinfo; 
            msg.dwSendTime = (guildChatList[i] as GuildChat).sendTime;
            msg.szMsg = Utility.StringToBytes((guildChatList[i] as GuildChat).msgInfo);
            bool isMe = false;
            if (msg.stBaseInfo.dwRoleId == Hero.Instance().m_Info.dwRoleId)
            {
                isMe = true;
            }

            NtfManager.Instance().AddGuildChat(msg, isMe);
        }

        // This is sent after the replay, so the server is asked only for messages past what the
        // file already held.
        GMNetManager.Instance().SendData(builder.CGGuildChatHistoryReq(Hero.Instance().GuildId, LastMsgTime, nowSeqNum), builder.GetPacket());
    }

    /// <summary>
    /// Reads the whole file and treats the first child of the document as the root, with one chat
    /// per child node.
    /// </summary>
    private ArrayList LoadGuildChat(string fileName)
    {
        System.IO.FileInfo fileInfo = null;
        System.IO.StreamReader stream = null;
        string line = string.Empty;
        fileInfo = new System.IO.FileInfo(fileName);
        if (fileInfo != null && fileInfo.Exists)
        {
            stream = fileInfo.OpenText();
        }
        if (stream == null)
        {
            return guildChatList;
        }
        try
        {
            line = stream.ReadToEnd();

            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            xmlDoc.LoadXml(line);
            System.Xml.XmlNode xmlNode = xmlDoc.FirstChild;
                
            System.Xml.XmlNodeList nodeList = xmlNode.ChildNodes;
            
            if (nodeList != null)
            {
                for (int mm = 0; mm < nodeList.Count; ++mm)
                {
                    GuildChat guildChat = new GuildChat();
                    // roleId, sendTime and seqNum must be present and numeric; otherwise the
                    // exception below deletes the file, but entries parsed before the bad one stay
                    // in the list and the watermarks.
                    guildChat.roleId = uint.Parse(nodeList[mm].Attributes["roleId"].Value);
                    // Compatible lower version
                    if (nodeList[mm].Attributes["msgInfo"] != null)
                    {
                        // An empty msgInfo attribute falls back to the inner text, which is where
                        // the writers below put the message as CDATA.
                        guildChat.msgInfo = nodeList[mm].Attributes["msgInfo"].Value;

                        if (string.IsNullOrEmpty(guildChat.msgInfo))
                        {
                            guildChat.msgInfo = nodeList[mm].InnerText;
                        }
                    }
                    else
                    {
                        guildChat.msgInfo = nodeList[mm].InnerText;
                    }

                    guildChat.sendTime = uint.Parse(nodeList[mm].Attributes["sendTime"].Value);

                    guildChat.seqNum = uint.Parse(nodeList[mm].Attributes["seqNum"].Value);

                    // Because each maximum is taken on its own, the highest sequence and the
                    // newest time can come from different entries.
                    if (nowSeqNum < guildChat.seqNum)
                    {
                        nowSeqNum = guildChat.seqNum;
                    }

                    if (LastMsgTime < guildChat.sendTime)
                    {
                        LastMsgTime = guildChat.sendTime;
                    }

                    guildChatList.Add(guildChat);
                }
            }
            else
            {
                Debug.LogError("Load error: " + fileName);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("Read guild chat exception: " + e);
            // The stream is closed before the delete so the file is not still open, and set to
            // null so the finally block does not close it a second time.
            stream.Close();
            stream = null;
            System.IO.File.Delete(fileName);
        }
        finally
        {
            if (stream != null)
            {
                stream.Close();
            }
        }

        // The sort also runs after a failed read, ordering whatever entries were loaded.
        System.Collections.IComparer compare = new GuildChatTimeComparer();
        guildChatList.Sort(compare);

        return guildChatList;
    }

    /// <summary>
    /// Returns the live list, not a copy; it holds only what LoadGuildChat read, because the
    /// writers below never add to it.
    /// </summary>
    public ArrayList allGuildChatList
    {
        get { return guildChatList; }
    }


    public void fwriteXml(uint msgCount, ChatMsg[] chatMsgs)
    {
        // Makes sure a file with an empty guildChats root exists so that the Load below has
        // something to parse. A corrupt file is rebuilt empty and reloaded.
        CreateXmlIfNotExists();
        string fileName = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/" + GUILD_CHATS + Hero.Instance().GuildId + "/" + GUILD_CHATS_FILE;
        System.Xml.XmlDocument xmlDoc = null;
        if (System.IO.File.Exists(fileName))
        {
            try
            {
                xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.Load(fileName);
            }
            catch (System.Exception e)
            {
                Debug.LogError("World chat file error: " + e);
                System.IO.File.Delete(fileName);
                CreateXmlIfNotExists();
                xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.Load(fileName);
            }
        }

        for (uint i = 0; i < msgCount; ++i)
        {
            uint roleId = chatMsgs[i].stBaseInfo.dwRoleId;
            string msgInfo = Utility.BytesToString(chatMsgs[i].szMsg);
            uint sendTime = chatMsgs[i].dwSendTime;
            uint seqNum = chatMsgs[i].dwSeq;

            // A message is kept only if it is newer than the watermark pair. Example with time 100
            // and seq 5: (100,6) is kept and seq becomes 6; a repeat of (100,6) is skipped;
            // (99,10) is skipped; (101,2) is kept and the pair becomes (101,2). Messages must
            // therefore arrive in time-then-sequence order, or the older ones are dropped.
            if (LastMsgTime < sendTime)
            {
                LastMsgTime = sendTime;
                nowSeqNum = seqNum;
            }
            else if (LastMsgTime == sendTime)
            {
                if (nowSeqNum < seqNum)
                {
                    nowSeqNum = seqNum;
                }
                else
                {
                    continue;
                }
            }
            else
            {
                continue;
            }

            System.Xml.XmlNode xmlNode = xmlDoc.SelectSingleNode("guildChats");
            // Trims before appending. Example: 305 children lose 5 and the new one makes 301; at
            // exactly 300 nothing is removed, so the count still reaches 301.
            if (xmlNode.ChildNodes.Count >= 300)
            {
                int k = xmlNode.ChildNodes.Count;
                for (int j = 0; j < k - 300; ++j)
                {
                    xmlNode.RemoveChild(xmlNode.FirstChild);
                }
            }
            System.Xml.XmlElement myElement = xmlDoc.CreateElement("chat");
            myElement.SetAttribute("roleId", roleId.ToString());
            // The text goes into a CDATA child rather than an attribute, and LoadGuildChat reads
            // it back through InnerText.
            myElement.AppendChild(xmlDoc.CreateCDataSection(msgInfo));
            myElement.SetAttribute("sendTime", sendTime.ToString());
            myElement.SetAttribute("seqNum", seqNum.ToString());
            xmlNode.AppendChild(myElement);
        }
        // The file is saved once after the loop, even when every message was skipped.
        xmlDoc.Save(fileName);
    }

    /// <summary>
    /// Uses the same watermark filter as the batch overload. The watermarks move before the write,
    /// so a failed write does not let the same message through again.
    /// </summary>
    public void fwriteXml(uint roleId, string msgInfo, uint time, uint seqNum)
    {
        if (LastMsgTime < time)
        {
            LastMsgTime = time;
            nowSeqNum = seqNum;
        }
        else if (LastMsgTime == time)
        {
            if (nowSeqNum < seqNum)
            {
                nowSeqNum = seqNum;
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

        string str_folder = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/" + GUILD_CHATS + Hero.Instance().GuildId;
        if (!System.IO.Directory.Exists(str_folder))
        {
            System.IO.Directory.CreateDirectory(str_folder);
        }
        string fileName = str_folder + "/" + GUILD_CHATS_FILE;
        
        if (System.IO.File.Exists(fileName))
        {
            // Any failure while loading, appending or saving deletes the file and replaces it with
            // one holding only this message.
            try
            {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.Load(fileName);
                
                System.Xml.XmlNode xmlNode = xmlDoc.SelectSingleNode("guildChats");
                if (xmlNode.ChildNodes.Count >= 300)
                {
                    int k = xmlNode.ChildNodes.Count;
                    for (int j = 0; j < k - 300; ++j)
                    {
                        xmlNode.RemoveChild(xmlNode.FirstChild);
                    }
                }
                System.Xml.XmlElement myElement = xmlDoc.CreateElement("chat");
                myElement.SetAttribute("roleId", roleId.ToString());
                myElement.AppendChild(xmlDoc.CreateCDataSection(msgInfo));
                myElement.SetAttribute("sendTime", time.ToString());
                myElement.SetAttribute("seqNum", seqNum.ToString());
                xmlNode.AppendChild(myElement);
                
                xmlDoc.Save(fileName);
            }
            catch (System.Exception e)
            {
                Debug.LogError("Guild chat error: " + e);
                System.IO.File.Delete(fileName);
                CreateXml(roleId, msgInfo, time, seqNum);
            }
        }
        else
        {
            CreateXml(roleId, msgInfo, time, seqNum);
        }
        
    }

    /// <summary>
    /// Creates the folder and, only when no file exists, a file with just an empty guildChats root.
    /// </summary>
    void CreateXmlIfNotExists()
    {
        string str_folder = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/" + GUILD_CHATS + Hero.Instance().GuildId;
        if (!System.IO.Directory.Exists(str_folder))
        {
            System.IO.Directory.CreateDirectory(str_folder);
        }
        string fileName = str_folder + "/" + GUILD_CHATS_FILE;
        if (!System.IO.File.Exists(fileName))
        {
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            System.Xml.XmlElement myElement = xmlDoc.CreateElement("guildChats");
            xmlDoc.AppendChild(myElement);
            xmlDoc.Save(fileName);
        }
    }

    /// <summary>
    /// Builds a new document with a single chat entry and saves it over anything already at the
    /// guild's path.
    /// </summary>
    void CreateXml(uint roleId, string msgInfo, uint time, uint seqNum)
    {
        System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
        System.Xml.XmlElement myElement = xmlDoc.CreateElement("guildChats");
        xmlDoc.AppendChild(myElement);

        System.Xml.XmlElement yourElement = xmlDoc.CreateElement("chat");
        yourElement.SetAttribute("roleId", roleId.ToString());
        yourElement.AppendChild(xmlDoc.CreateCDataSection(msgInfo));
        yourElement.SetAttribute("sendTime", time.ToString());
	    yourElement.SetAttribute("seqNum", seqNum.ToString());
        myElement.AppendChild(yourElement);

        string str_folder = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/" + GUILD_CHATS + Hero.Instance().GuildId;
        if (!System.IO.Directory.Exists(str_folder))
        {
            System.IO.Directory.CreateDirectory(str_folder);
        }
        string fileName = str_folder + "/" + GUILD_CHATS_FILE;

        xmlDoc.Save(fileName);
    }
}
