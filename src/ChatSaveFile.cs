/*
 * Keeps the local player's private chat history as XML files under the data path, in a folder per
 * server id and own role id, and replays it into NtfManager at startup. An index file lists each
 * chat partner in a chat element with a roleId attribute. Each partner's messages live in
 * PrivateChats/<roleId>.xml as mes elements under a messages root. Init reads the index, loads
 * every listed partner file into an in-memory table, then builds NTF_Chat notifications from it.
 * CreateDirectMessageXml appends one message and creates the partner file plus index entry when
 * needed; deleteOnePrivateChat removes both on disk.
 */
using System.Collections;
using System;
using System.Xml;
using UnityEngine;
using System.IO;

public class ChatSaveFile
{
    /// <summary>
    /// Name of the index file, stored directly in the per-server, per-role folder.
    /// </summary>
    private const string PRIVATE_CHATS_FILE = "PrivateChats.xml";
    /// <summary>
    /// Subfolder holding one message file per chat partner, named by the partner's role id.
    /// </summary>
    private const string PRIVATE_CHAT_FOLDER = "PrivateChats/";

    /// <summary>
    /// Makes Init a one-time load per instance, so repeated calls do not feed the same history to
    /// NtfManager twice.
    /// </summary>
    private bool isInited = false;
    /// <summary>
    /// Lazily created by Instance(); the null check has no locking around it.
    /// </summary>
    private static ChatSaveFile instance = null;
    /// <summary>
    /// Maps a partner role id, boxed as uint, to an ArrayList of PrivateChat entries in file order.
    /// </summary>
    private Hashtable privateChatList = new Hashtable();

    public static ChatSaveFile Instance()
    {
        if(instance == null)
        {
            instance = new ChatSaveFile();
        }

        return instance;
    }

    public void Init()
    {
        // The flag is set before loading, so Init is not retried even if loading throws.
        if (isInited)
            return;
        isInited = true;

        string xmlPath = Utility.GetDataPath()+StoredData.Instance().NowServerId+"/"+Hero.Instance().m_Info.dwRoleId+"/"+PRIVATE_CHATS_FILE;
        // Without an index file the table stays empty and the loop below does nothing.
        if (File.Exists(xmlPath))
        {
            LoadPrivateChat(xmlPath);
        }

        foreach(DictionaryEntry roleChats in privateChatList)
        {
            ArrayList chats = roleChats.Value as ArrayList;

            for(int i=0;i<chats.Count;i++)
            {
                NTF_Chat tObj = new NTF_Chat();
                tObj.stMSg = new ChatMsg();
                PlayerDisBaseInfo tPlayerDisBaseInfo = new PlayerDisBaseInfo();
                // The unboxing casts work because LoadPrivateChat stores the keys as uint.
                tPlayerDisBaseInfo.dwRoleId = (UInt32)roleChats.Key;
                tObj.stMSg.stBaseInfo = tPlayerDisBaseInfo;
                 
                tObj.stMSg.dwSendTime = (chats[i] as PrivateChat).sendTime;
                // Stored text is converted back to bytes because ChatMsg carries the message as
                // szMsg bytes.
                tObj.stMSg.szMsg = Utility.StringToBytes((chats[i] as PrivateChat).msgInfo);

                bool isSelf = (chats[i] as PrivateChat).isSelf;

                NtfManager.Instance().AddPrivateChat((uint)roleChats.Key,tObj,isSelf);
            }
        }

    }

    private void LoadPrivateChat(string fileName)
    {
        FileInfo t = null;
        StreamReader reader = null;
        string text = string.Empty;

        t = new FileInfo(fileName);

        if (t != null && t.Exists)
            reader = t.OpenText();
        else
            return;

        text = reader.ReadToEnd();
        reader.Close();

        XmlDocument xmldoc = new XmlDocument();
        xmldoc.XmlResolver = null;
        // No try block here, so malformed XML or a bad roleId throws out to Init.
        xmldoc.LoadXml(text);

        // Entries are taken as the children of the document's first node, the privateChats element
        // written by CreateXml.
        XmlNode xn = xmldoc.FirstChild;
        XmlNodeList list = xn.ChildNodes;

        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // create items from xml
                uint roleId = uint.Parse(list[i].Attributes["roleId"].Value);

                // The partner file name is rebuilt as roleId + ".xml" rather than read from the
                // directMessageXml attribute. If a role is listed twice, the later load replaces
                // the earlier one under the same key.
                privateChatList[roleId] = LoadPrivateChatXmlByRoleId(roleId + ".xml");
            }
        }
        else
            Debug.LogError("Load error: " + fileName);
    }

    public ArrayList LoadPrivateChatXmlByRoleId(string file)
    {
        string fileName = Utility.GetDataPath()+StoredData.Instance().NowServerId+"/"+ Hero.Instance().m_Info.dwRoleId + "/" + PRIVATE_CHAT_FOLDER + file;
        FileInfo t = null;
        StreamReader reader = null;
        string text = string.Empty;

        ArrayList retList = new ArrayList();

        t = new FileInfo(fileName);

        if(t != null&&t.Exists)
        {           
            reader = t.OpenText();
        }
        else
        {
            Debug.LogWarning("file not exist: " + fileName);
            // A listed partner with no file still gets an empty list in the table.
            return retList; 
        }
            
        if (reader == null)
            return retList;
		try{
	        text = reader.ReadToEnd();

	        XmlDocument xmldoc = new XmlDocument();
	        xmldoc.XmlResolver = null;
	        xmldoc.LoadXml(text);

	        XmlNode xn = xmldoc.FirstChild;
	        XmlNodeList list = xn.ChildNodes;

	        if (list != null)
	        {
	            for (int i = 0; i < list.Count; i++)
	            {
	                PrivateChat pChat = new PrivateChat();
                           
                    // read xml elements
                    int tSelf = int.Parse(list[i].Attributes["isSelf"].Value);
                    // Any nonzero isSelf value counts as a message sent by the local player;
                    // CreateDirectMessageXml defaults it to 0.
                    if (tSelf == 0)
                        pChat.isSelf = false;
                    else
                        pChat.isSelf = true;

                    // CreateMessageXml writes the text as a CDATA child, not as an attribute, so
                    // InnerText is the usual source; a non-empty msgInfo attribute takes
                    // precedence when present.
                    if (list[i].Attributes["msgInfo"] != null)
                    {
                        pChat.msgInfo = list[i].Attributes["msgInfo"].Value;
                        if (string.IsNullOrEmpty(pChat.msgInfo))
                            pChat.msgInfo = list[i].InnerText;
                    }
                    else
                        pChat.msgInfo = list[i].InnerText;
                    // A missing attribute or non-numeric value here throws and triggers the catch
                    // below.
                    pChat.sendTime = uint.Parse(list[i].Attributes["sendTime"].Value);
                    retList.Add(pChat);
	            }
	        }
	        else
	            Debug.LogError("Load error: " + fileName);
			
		} catch(Exception e) {
			// On any failure the file is deleted, and the entries parsed before the failing one
			// are still returned. For example, if the third mes lacks sendTime, two entries come
			// back and the file is gone.
			Debug.LogError("Read private chat exception: " + e);
			reader.Close();
			// Nulling the reader stops the finally block from closing it a second time.
			reader = null;
			File.Delete(fileName);
		} finally {
			if(reader != null) {
				reader.Close();
			}
		}
		
        return retList;
    }

    public ArrayList GetDirectMessageByRoleId(uint roleId)
    {
        if(privateChatList.Contains(roleId))
        {
            return privateChatList[roleId] as ArrayList;
        }
        else
        {
            Debug.LogWarning("Load privateChat by roleId failed: " + roleId);
            // Callers must handle null for a partner that was never loaded.
            return null;
        }
    }

    public void CreateDirectMessageXml(uint roleId, string msgInfo, uint time, uint isSelf = 0)
    {
        string messagesDir = Utility.GetDataPath()+StoredData.Instance().NowServerId+"/"+ Hero.Instance().m_Info.dwRoleId + "/" + PRIVATE_CHAT_FOLDER;
        // The folder is created here because CreateMessageXml saves into it without checking.
        if (!Directory.Exists(messagesDir))
        {
            Directory.CreateDirectory(messagesDir);
        }
        string fileName = messagesDir + roleId + ".xml";
        if (File.Exists(fileName))
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(fileName);
               
                XmlNode messages = xmlDoc.SelectSingleNode("messages");

                XmlElement messagesElement = (XmlElement)messages;

                //如果大于300条记录，删除第一条记录 
                int count = messages.ChildNodes.Count;
                // The trim removes count - 300 oldest nodes before appending. For example, 305
                // existing messages lose the first 5, leaving 300, and the new one makes 301.
                if (count >= 300)
                {
                    for (int i = count, j = 0; j < i - 300; j++)
                    {
                        messages.RemoveChild(messages.FirstChild);
                    }

                }

                // The text is written as CDATA, which LoadPrivateChatXmlByRoleId reads back
                // through InnerText.
                XmlElement message = xmlDoc.CreateElement("mes");
                message.AppendChild(xmlDoc.CreateCDataSection(msgInfo));
                message.SetAttribute("sendTime", time.ToString());
                message.SetAttribute("isSelf", isSelf.ToString());
                messages.AppendChild(message);
                // Appending to an existing file leaves the index untouched, since the partner
                // should already be listed there.
                xmlDoc.Save(fileName);
            }
            catch (Exception e)
            {
                Debug.LogError("private chat error: " + e);
                File.Delete(fileName);
                // A file that fails to load or update is discarded and replaced by one holding
                // only this message, which also adds another index entry.
                CreateMessageXml(roleId, msgInfo, time, isSelf);
            }
        }
        else
        {
            CreateMessageXml(roleId, msgInfo, time, isSelf);
        }
    }

    private void CreateMessageXml(uint roleId, string msgInfo, uint time, uint isSelf)
    {
        XmlDocument xmlDoc = new XmlDocument();
        XmlElement messages = xmlDoc.CreateElement("messages");
        xmlDoc.AppendChild(messages);
        XmlElement message = xmlDoc.CreateElement("mes");
        message.AppendChild(xmlDoc.CreateCDataSection(msgInfo));
        message.SetAttribute("sendTime", time.ToString());
        message.SetAttribute("isSelf", isSelf.ToString());
        messages.AppendChild(message);
        string fileName = Utility.GetDataPath()+StoredData.Instance().NowServerId+"/"+ Hero.Instance().m_Info.dwRoleId + "/"  +PRIVATE_CHAT_FOLDER +roleId + ".xml";
        // Saving overwrites any existing file with a single-message history.
        xmlDoc.Save(fileName);
        string fileNameExceptPath = roleId + ".xml";
        // The partner is registered in the index every time a new message file is created.
        fwriteXml(roleId, fileNameExceptPath);
    }


    /// <summary>
    ///客户端与某个玩家的私聊记录的xml文件名。
    /// </summary>
    /// <param name="roleId">与你聊天玩家的id</param>
    /// <param name="directMessageXml">聊天记录的xml文件名 文件名格式【roleId.xml】</param>
    private void fwriteXml(uint roleId, string directMessageXml)
    {
        // The index path matches the one Init reads.
        string PrivateChatXml = Utility.GetDataPath()+StoredData.Instance().NowServerId+"/"+ Hero.Instance().m_Info.dwRoleId + "/" + PRIVATE_CHATS_FILE;
        if (File.Exists(PrivateChatXml))
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(PrivateChatXml);
                XmlNode privateChats = xmlDoc.SelectSingleNode("privateChats");

                XmlElement chat = xmlDoc.CreateElement("chat");
                chat.SetAttribute("roleId", roleId.ToString());
                chat.SetAttribute("directMessageXml", directMessageXml);
                // No check is made for an existing entry with this roleId, so duplicates can
                // accumulate.
                privateChats.AppendChild(chat);
                xmlDoc.Save(PrivateChatXml);
            }
            catch (Exception e)
            {
                Debug.LogError("private chat error: " + e);
                // After a failure the rebuilt index lists only this partner; other partners'
                // message files remain on disk but are no longer referenced.
                File.Delete(PrivateChatXml);
                CreateXml(roleId, directMessageXml);
            }

        }
        else
        {
            CreateXml(roleId, directMessageXml);
        }
    }

    /// <summary>
    /// 创建xmlPirv
    /// </summary>
    /// <param name="roleId"></param>
    /// <param name="directMessageXml">聊天记录的xml文件名 文件名格式【roleId.xml】</param>
    private void CreateXml(uint roleId, string directMessageXml)
    {
        XmlDocument xmlDoc = new XmlDocument();
        XmlElement privateChats = xmlDoc.CreateElement("privateChats");
        xmlDoc.AppendChild(privateChats);
        XmlElement chat = xmlDoc.CreateElement("chat");
        chat.SetAttribute("roleId", roleId.ToString());
        chat.SetAttribute("directMessageXml", directMessageXml);
        privateChats.AppendChild(chat);
        string fileName = Utility.GetDataPath()+StoredData.Instance().NowServerId+"/"+ Hero.Instance().m_Info.dwRoleId + "/"  + PRIVATE_CHATS_FILE;
        // Replaces the index with a single chat entry.
        xmlDoc.Save(fileName);

    }

    public void deleteOnePrivateChat(uint roleId)
    {
        // If the index file does not exist, nothing is deleted, not even the partner's message
        // file.
        string PrivateChatXml = Utility.GetDataPath()+StoredData.Instance().NowServerId+"/"+ Hero.Instance().m_Info.dwRoleId + "/" + PRIVATE_CHATS_FILE;
        if (File.Exists(PrivateChatXml))
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(PrivateChatXml);
                XmlNode privateChats = xmlDoc.SelectSingleNode("privateChats");
                XmlNodeList chat = privateChats.ChildNodes;
                foreach (XmlNode item in chat)
                {
                    XmlElement chatElement = (XmlElement)item;
                    // Role ids are compared as decimal strings, which matches how fwriteXml and
                    // CreateXml write them.
                    if (chatElement.GetAttribute("roleId") == roleId.ToString())
                    {
                        item.ParentNode.RemoveChild(item);
                        // Only the first matching entry is removed, and breaking out right away
                        // avoids changing the node list while iterating over it.
                        break;
                    }
                }
                xmlDoc.Save(PrivateChatXml);
                string pXml = Utility.GetDataPath()+StoredData.Instance().NowServerId+"/"+ Hero.Instance().m_Info.dwRoleId + "/" + PRIVATE_CHAT_FOLDER + roleId + ".xml";
                // The in-memory privateChatList is not updated, so GetDirectMessageByRoleId can
                // still return this partner's history until the table is reloaded.
                File.Delete(pXml);
            }
            catch (Exception e)
            {
                // Errors are only logged, so a failure partway through can leave the index saved
                // while the message file remains.
                Debug.LogError("private chat error: " + e);
            }
        }
    }

}
