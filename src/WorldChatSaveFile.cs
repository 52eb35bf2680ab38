/*
 * Caches world chat messages for the current server and role in an XML file, replays them into the
 * chat display at start-up and asks the server for history newer than what is stored. Init loads
 * the file once into worldChatList, tracking the newest send time in LastMsgTime and the largest
 * sequence number in seq, then sends a history request with that pair; later Init calls only
 * resend the request. The two fwriteXml overloads append incoming messages only when they advance
 * that (time, seq) watermark, and they trim the file to about 300 entries. A file that fails to
 * load is deleted and started again.
 */
using System.Collections;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// One stored message as LoadWorldChat reads it from a chat element.
/// </summary>
public class WorldChat {
    public uint roleId;
    public string msgInfo;
    public uint sendTime;
    public uint seqNum;
}

/// <summary>
/// Plain lazily created singleton, not a MonoBehaviour; nothing in it resets the loaded list or the
/// watermark.
/// </summary>
public class WorldChatSaveFile {
    private const string WORLD_CHATS_FILE = "WorldChats.xml";

    private static WorldChatSaveFile instance = null;

    /// <summary>
    /// Holds WorldChat objects; only LoadWorldChat adds to it, and the file writes below do not
    /// update it.
    /// </summary>
    ArrayList worldChatList = new ArrayList();

    /// <summary>
    /// Highest known sequence number; with LastMsgTime it forms the watermark sent in history
    /// requests and used to drop stale messages.
    /// </summary>
    private uint seq;

    private bool isInited = false;

    public static WorldChatSaveFile Instance() {
        if (instance == null) {
            instance = new WorldChatSaveFile();
        }
        return instance;
    }

    /**
     * 最后一条消息的时间
     */

    public uint LastMsgTime {
        get;
        set;
    }

    public void Init() {
        PacketBuilder outPacket = new PacketBuilder();
        // Repeat calls skip loading and replay and only ask the server for messages after the
        // current watermark.
        if (isInited) {
            GMNetManager.Instance().SendData(outPacket.CGWorldChatHistoryReq(LastMsgTime, nowSeqNum), outPacket.GetPacket());
            return;
        }
        isInited = true;

        //初始化worldChatList
        string fileName = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/" + Hero.Instance().RoleId + "/WorldChats.xml";
        if (File.Exists(fileName)) {
            LoadWorldChat(fileName);
        }

        // Each cached entry becomes a ChatMsg with only role id, send time and text set. It is
        // flagged as the player's own when the role id matches the hero's, and the last entry of
        // the sorted list is also passed to DisplayWorldChat.
        for (int i = 0; i < worldChatList.Count; ++i) {
            ChatMsg msg = new ChatMsg();
            PlayerDisBaseInfo info = new PlayerDisBaseInfo();
            info.dwRoleId = (worldChatList[i] as WorldChat).roleId;
            msg.stBaseInfo = info;
            msg.dwSendTime = (worldChatList[i] as WorldChat).sendTime;
            msg.szMsg = Utility.StringToBytes((worldChatList[i] as WorldChat).msgInfo);

            bool isSender = false;
            if (msg.stBaseInfo.dwRoleId == Hero.Instance().m_Info.dwRoleId) {
                isSender = true;
            }

            NtfManager.Instance().AddWorldChat(msg, isSender);
            if (i >= worldChatList.Count - 1) {
                Hero.Instance().DisplayWorldChat(msg);
            }
        }

        // 发送世界消息历史请求
        GMNetManager.Instance().SendData(outPacket.CGWorldChatHistoryReq(LastMsgTime, nowSeqNum), outPacket.GetPacket());
    }

    /// <summary>
    /// Returns the shared list rather than a new one; Init ignores the return value.
    /// </summary>
    private ArrayList LoadWorldChat(string fileName) {
        FileInfo fileInfo = null;
        StreamReader streamReader = null;
        string dataString = string.Empty;

        fileInfo = new FileInfo(fileName);
        if (fileInfo != null && fileInfo.Exists) {
            streamReader = fileInfo.OpenText();
        }

        if (streamReader == null) {
            return worldChatList;
        }

        // Any parse error, such as a missing roleId, sendTime or seqNum attribute or a non-numeric
        // value, lands in the catch, which deletes the file. Entries added before the error stay
        // in the list, and the watermark keeps what they raised.
        try {
            dataString = streamReader.ReadToEnd();

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(dataString);

            XmlNode worldChats = doc.FirstChild;
            XmlNodeList chats = worldChats.ChildNodes;

            if (chats != null) {
                for (int i = 0; i < chats.Count; ++i) {
                    WorldChat worldChat = new WorldChat();
                    worldChat.roleId = uint.Parse(chats[i].Attributes["roleId"].Value);

                    // Text comes from a non-empty msgInfo attribute, else from the element's inner
                    // text, which holds the CDATA section the writers add.
                    if (chats[i].Attributes["msgInfo"] != null) {
                        worldChat.msgInfo = chats[i].Attributes["msgInfo"].Value;
                        if (string.IsNullOrEmpty(worldChat.msgInfo)) {
                            worldChat.msgInfo = chats[i].InnerText;
                        }
                    }
                    else {
                        worldChat.msgInfo = chats[i].InnerText;
                    }
                    worldChat.sendTime = uint.Parse(chats[i].Attributes["sendTime"].Value);
                    worldChat.seqNum = uint.Parse(chats[i].Attributes["seqNum"].Value);

                    // Here the two maxima are taken independently, so the resulting time and seq
                    // may come from different entries.
                    if (seq < worldChat.seqNum) {
                        seq = worldChat.seqNum;
                    }

                    if (LastMsgTime < worldChat.sendTime) {
                        LastMsgTime = worldChat.sendTime;
                    }

                    worldChatList.Add(worldChat);
                }
            }
            else {
                Debug.LogError("Load error: " + fileName);
            }

            IComparer timeCompare = new WorldChatTimeComparer();
            worldChatList.Sort(timeCompare);
        }
        catch (System.Exception err) {
            Debug.LogError("Read world chat exception: " + err);
            // The reader is closed and nulled before the delete, so the file is no longer open
            // when removed and the finally block does not close it again.
            streamReader.Close();
            streamReader = null;
            // 删除错误的xml
            File.Delete(fileName);
        }
        finally {
            if (streamReader != null) {
                streamReader.Close();
            }
        }

        return worldChatList;
    }

    public uint nowSeqNum {
        get {
            return seq;
        }
    }

    /// <summary>
    /// Callers receive the list object itself, so their changes show up here.
    /// </summary>
    public ArrayList allWorldChatList {
        get {
            return worldChatList;
        }
    }

    /**
     * @brief 将大于用户拥有的最大seq的多条消息保存起来
     */
    public void fwriteXml(uint msgCount, ChatMsg[] chatMsgs) {
        // Ensures the directory and a file with an empty worldChats root exist before loading.
        CreateXmlIfNotExists();

        string file = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/" + Hero.Instance().RoleId + "/WorldChats.xml";
        XmlDocument doc = null;

        if (File.Exists(file)) {
            try {
                doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(file);
            } catch (System.Exception err) {
                Debug.LogError("World chat file error: " + err);
                File.Delete(file);
                CreateXmlIfNotExists();
                doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(file);
            }
        }

        for (int i = 0; i < msgCount; ++i) {
            uint roleId = chatMsgs[i].stBaseInfo.dwRoleId;
            string msgInfo = Utility.BytesToString(chatMsgs[i].szMsg);
            uint sendTime = chatMsgs[i].dwSendTime;
            uint seqNum = chatMsgs[i].dwSeq;

            //取得lastTime
            if (LastMsgTime < sendTime) {
                LastMsgTime = sendTime;
                seq = seqNum;
            }
            else if (LastMsgTime == sendTime) {   //判断seqNum
                if (seq < seqNum) {
                    seq = seqNum;
                }
                else {
                    continue;
                }
            }
            else {
                continue;
            }

            XmlNode root = doc.SelectSingleNode("worldChats");
            // Trimming runs before each append. With 300 entries, remove is 0 and the file grows
            // to 301. On the next message, 301 gives remove 1, leaving 300 before the append.
            if (root.ChildNodes.Count >= 300) {    //限制文件最多为300条记录
                int remove = root.ChildNodes.Count - 300;
                for (int j = 0; j < remove; j++) {
                    root.RemoveChild(root.FirstChild);
                }
            }

            XmlElement element = doc.CreateElement("chat");
            element.SetAttribute("roleId", roleId.ToString());
            // Text is stored as CDATA only, and LoadWorldChat reads it back through InnerText.
            element.AppendChild(doc.CreateCDataSection(msgInfo));
            element.SetAttribute("sendTime", sendTime.ToString());
            element.SetAttribute("seqNum", seqNum.ToString());

            root.AppendChild(element);
        }
        // Saved once after the loop, even when every message was skipped.
        doc.Save(file);
    }

    /**
     *  把推送过来的消息存在xml中
     */

    public void fwriteXml(uint roleId, string msgInfo, uint time, uint seqNum) {
        // Applies the same watermark rule as the batch overload. The watermark is updated before
        // the file is touched, so an accepted message stays counted even if writing ends in the
        // catch.
        if (LastMsgTime < time) {
            LastMsgTime = time;
            seq = seqNum;
        }
        else if (LastMsgTime == time) {
            if (seq < seqNum) {
                seq = seqNum;
            }
            else {
                return;
            }
        }
        else {  //版本回退处理
            return;
        }

        string file = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/" + Hero.Instance().RoleId + "/WorldChats.xml";

        if (File.Exists(file)) {
            try {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(file);

                XmlNode root = doc.SelectSingleNode("worldChats");
                if (root.ChildNodes.Count >= 300) {    //限制文件最多为300条记录
                    int remove = root.ChildNodes.Count - 300;
                    for (int i = 0; i < remove; i++) {
                        root.RemoveChild(root.FirstChild);
                    }
                }

                XmlElement element = doc.CreateElement("chat");
                element.SetAttribute("roleId", roleId.ToString());
                element.AppendChild(doc.CreateCDataSection(msgInfo));
                element.SetAttribute("sendTime", time.ToString());
                element.SetAttribute("seqNum", seqNum.ToString());

                root.AppendChild(element);
                doc.Save(file);
            }
            catch (System.Exception err) {
                // Any load or write error deletes the file and starts a new one holding just this
                // message, which discards the earlier history.
                Debug.LogError("World chat file error: " + err);
                File.Delete(file);
                CreateXml(roleId, msgInfo, time, seqNum);
            }
        }
        else {
            CreateXml(roleId, msgInfo, time, seqNum);
        }
    }

    /// <summary>
    /// Builds the directory from Hero.Instance().m_Info.dwRoleId, while the readers and writers use
    /// Hero.Instance().RoleId. Both must name the same role for this file to be the one they open.
    /// </summary>
    private void CreateXmlIfNotExists() {
        string dir = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/" + Hero.Instance().m_Info.dwRoleId;
        if (Directory.Exists(dir) == false) {
            Directory.CreateDirectory(dir);
        }
        string file = dir + "/" + WORLD_CHATS_FILE;
        if (!File.Exists(file)) {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("worldChats");
            doc.AppendChild(root);

            doc.Save(file);
        }
    }

    /// <summary>
    /// Overwrites any existing file with a one-entry document. Unlike the append paths, it writes
    /// the text both as a msgInfo attribute and as CDATA, and LoadWorldChat prefers the attribute.
    /// </summary>
    private void CreateXml(uint roleId, string msgInfo, uint time, uint seqNum) {
        XmlDocument doc = new XmlDocument();
        XmlElement root = doc.CreateElement("worldChats");
        doc.AppendChild(root);

        XmlElement element = doc.CreateElement("chat");
        element.SetAttribute("roleId", roleId.ToString());
        element.SetAttribute("msgInfo", msgInfo);
        element.AppendChild(doc.CreateCDataSection(msgInfo));
        element.SetAttribute("sendTime", time.ToString());
        element.SetAttribute("seqNum", seqNum.ToString());

        root.AppendChild(element);

        string dir = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/" + Hero.Instance().m_Info.dwRoleId;
        if (Directory.Exists(dir) == false) {
            Directory.CreateDirectory(dir);
        }

        string file = dir + "/" + WORLD_CHATS_FILE;

        doc.Save(file);
    }
}
