/*
 * Stores notification messages of several packet types in an XML file under a per-server, per-role
 * folder, and replays them into NtfManager at start-up. Init builds the path from the data path,
 * the current server id and a role id, and loads the file once through LoadAllTypesMessage into
 * typesMessageList. It then pushes each entry to NtfManager in file order. fwriteXml adds one
 * message per call, creating the file through CreateMessageXml when it is absent, and loads and
 * saves the whole document each time. Reading and writing use the same attribute names for each
 * type, so a field added on one side must also be added on the other.
 */
using System.Collections;
using System;
using System.IO;
using System.Xml;
using System.Text;
using UnityEngine;

public class AllTypesMessageSaveFile
{
    public AllTypesMessageSaveFile() { }

    static AllTypesMessageSaveFile instance = null;
    /// <summary>
    /// Created on the first call and shared after that, so every caller sees the same isInited flag
    /// and the same message list.
    /// </summary>
    public static AllTypesMessageSaveFile Instance()
    {
        if(instance == null)
            instance = new AllTypesMessageSaveFile();

        return instance;
    }

    /// <summary>
    /// Set before any file work, so Init loads and pushes only once for the shared instance, even
    /// when the file is missing or the load fails.
    /// </summary>
    bool isInited = false;

    /// <summary>
    /// Holds AllMessage entries parsed from the file, oldest first. Only LoadAllTypesMessage adds
    /// to it; fwriteXml writes straight to disk and leaves it untouched.
    /// </summary>
    ArrayList typesMessageList = new ArrayList();

    /// <summary>
    /// Same file name for reading and writing, so both sides reach one file per server and role
    /// folder.
    /// </summary>
    private const string ALL_TYPES_MES = "AllTypesMes.xml";
    public void Init()
    {
        if (isInited)
            return;

        isInited = true;

        // Path is data path + server id + "/" + role id + "/" + file name; when no file exists the
        // list stays empty and the loop below pushes nothing.
        string fileName = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/" + Hero.Instance().RoleId + "/" + ALL_TYPES_MES;
        if (File.Exists(fileName))
        {
            //读取文件
            LoadAllTypesMessage(fileName);
        }

        // Entries reach NtfManager in file order, which is the order fwriteXml appended them.
        for (int i = 0; i < typesMessageList.Count; ++i)
        {
            //推送到NtfManager
            ushort type = (typesMessageList[i] as AllMessage).type;
            uint sendTime = (typesMessageList[i] as AllMessage).sendTime;
            System.Object obj = (typesMessageList[i] as AllMessage).obj;
            NtfManager.Instance().AddNtf(type, sendTime, obj);
        }
    }

    /// <summary>
    /// Turns every child of the root into an AllMessage with a payload object chosen by its type
    /// attribute, and appends it to typesMessageList. Any exception ends the load: a missing
    /// attribute (null from the indexer) or a number Parse rejects, for example. The exception is
    /// logged, the reader is closed and the file is deleted. Entries parsed before the failure stay
    /// in the list, and Init still pushes them.
    /// </summary>
    private void LoadAllTypesMessage(string fileName)
    {
        FileInfo fileInfo = null;
        StreamReader streamReader = null;
        string strStream = string.Empty;
        fileInfo = new FileInfo(fileName);
        // Existence is checked again here; if no reader can be opened, the method returns with the
        // list unchanged.
        if (fileInfo != null && fileInfo.Exists)
            streamReader = fileInfo.OpenText();

        if (streamReader == null)
            return;

        try
        {
            strStream = streamReader.ReadToEnd();

            XmlDocument xmld = new XmlDocument();
            // With no resolver, external DTDs or entities named in the file are not fetched during
            // parsing.
            xmld.XmlResolver = null;
            xmld.LoadXml(strStream);

            // The document's first child is taken as the root; CreateMessageXml writes a document
            // whose only child is the message element.
            XmlNode xmlmessage = xmld.FirstChild;
            XmlNodeList xmlmessageList = xmlmessage.ChildNodes;

            if (xmlmessageList != null)
            {
                int NodeCount = xmlmessageList.Count;
                //一级节点
                for (int i = 0; i < NodeCount; ++i)
                {
                    AllMessage am = new AllMessage();

                    // Every entry needs type and sendTime. type chooses which payload attributes
                    // the switch reads, and it must hold the numeric value that fwriteXml wrote.
                    am.type = UInt16.Parse(xmlmessageList[i].Attributes["type"].Value);
                    am.sendTime = UInt32.Parse(xmlmessageList[i].Attributes["sendTime"].Value);

                    switch (am.type)
                    {
                        // Each value must fit its target type (byte, UInt32 or UInt64), otherwise
                        // Parse throws and the whole load drops to the catch block.
                        case (ushort)PacketDefine.Msg_NTF_Fight:
                            {
                                NTF_Fight ntffight = new NTF_Fight();
                                ntffight.byType = byte.Parse(xmlmessageList[i].Attributes["fightType"].Value);
                                ntffight.byWin = byte.Parse(xmlmessageList[i].Attributes["win"].Value);
                                ntffight.dwRoleId = UInt32.Parse(xmlmessageList[i].Attributes["roleId"].Value);
                                ntffight.dwHPHurt = UInt32.Parse(xmlmessageList[i].Attributes["HPHurt"].Value);
                                ntffight.dwExp = UInt32.Parse(xmlmessageList[i].Attributes["exp"].Value);
                                ntffight.qwGold = UInt64.Parse(xmlmessageList[i].Attributes["gold"].Value);
                                ntffight.dwHPFeedBack = UInt32.Parse(xmlmessageList[i].Attributes["HPFeedBack"].Value);
                                am.obj = ntffight;
                                break;
                            }
                        case (ushort)PacketDefine.Msg_NTF_Friend:
                            {
                                NTF_Friend ntffriend = new NTF_Friend();
                                ntffriend.byType = byte.Parse(xmlmessageList[i].Attributes["friendType"].Value);
                                ntffriend.dwRoleId = UInt32.Parse(xmlmessageList[i].Attributes["roleId"].Value);
                                am.obj = ntffriend;
                                break;
                            }
                        case (ushort)PacketDefine.Msg_NTF_Gift:
                            {
                                NTF_Gift ntfgift = new NTF_Gift();
                                ntfgift.byType = byte.Parse(xmlmessageList[i].Attributes["giftType"].Value);
                                // The giver id is read from the shared roleId attribute name,
                                // which is where fwriteXml stores it for gifts.
                                ntfgift.dwGiverId = UInt32.Parse(xmlmessageList[i].Attributes["roleId"].Value);
                                ntfgift.dwItemId = UInt32.Parse(xmlmessageList[i].Attributes["itemId"].Value);
                                ntfgift.dwCount = UInt32.Parse(xmlmessageList[i].Attributes["count"].Value);
                                am.obj = ntfgift;
                                break;
                            }
                        case (ushort)PacketDefine.Msg_NTF_Merc:
                            {
                                NTF_Mercenary ntfmerc = new NTF_Mercenary();
                                ntfmerc.byType = byte.Parse(xmlmessageList[i].Attributes["mercenaryType"].Value);
                                ntfmerc.dwMercenaryId = UInt32.Parse(xmlmessageList[i].Attributes["mercRoleId"].Value);
                                ntfmerc.dwOwnerId = UInt32.Parse(xmlmessageList[i].Attributes["ownerRoleId"].Value);
                                ntfmerc.qwGold = UInt64.Parse(xmlmessageList[i].Attributes["gold"].Value);
                                ntfmerc.qwPrice = UInt64.Parse(xmlmessageList[i].Attributes["price"].Value);
                                am.obj = ntfmerc;
                                break;
                            }
                        case (ushort)PacketDefine.Msg_NTF_Wanted:
                            {
                                NTF_Wanted ntfwanted = new NTF_Wanted();
                                ntfwanted.byType = byte.Parse(xmlmessageList[i].Attributes["wantedType"].Value);
                                ntfwanted.dwIssuerId = UInt32.Parse(xmlmessageList[i].Attributes["issuerRoleId"].Value);
                                ntfwanted.dwWantedId = UInt32.Parse(xmlmessageList[i].Attributes["wantedRoleId"].Value);
                                ntfwanted.dwKillerId = UInt32.Parse(xmlmessageList[i].Attributes["killerRoleId"].Value);
                                ntfwanted.qwAward = UInt32.Parse(xmlmessageList[i].Attributes["award"].Value);
                                am.obj = ntfwanted;
                                break;
                            }
                        case (ushort)PacketDefine.Msg_NTF_Guild:
                            {
                                NTF_Guild ntfguild = new NTF_Guild();
                                ntfguild.byType = byte.Parse(xmlmessageList[i].Attributes["guildType"].Value);
                                ntfguild.dwRoleId = UInt32.Parse(xmlmessageList[i].Attributes["roleId"].Value);
                                ntfguild.dwGuildId = UInt32.Parse(xmlmessageList[i].Attributes["guildId"].Value);
                                ntfguild.dwTaskId = UInt32.Parse(xmlmessageList[i].Attributes["taskId"].Value);
                                am.obj = ntfguild;
                                break;
                            }
                        case (ushort)PacketDefine.Msg_NTF_Arena:
                            {
                                NTF_Arena ntfarena = new NTF_Arena();
                                ntfarena.byType = byte.Parse(xmlmessageList[i].Attributes["arenaType"].Value);
                                ntfarena.qwGold = UInt32.Parse(xmlmessageList[i].Attributes["gold"].Value);
                                // Only the role id of the base info is stored, so every other
                                // field of the rebuilt PlayerDisBaseInfo keeps its default.
                                PlayerDisBaseInfo baseInfo = new PlayerDisBaseInfo();
                                baseInfo.dwRoleId = UInt32.Parse(xmlmessageList[i].Attributes["roleId"].Value);
                                ntfarena.stBaseInfo = baseInfo;
                                ntfarena.dwWins = UInt32.Parse(xmlmessageList[i].Attributes["wins"].Value);
                                am.obj = ntfarena;
                                break;
                            }
                        case (ushort)PacketDefine.Msg_NTF_ExpSnatchPlace:
                            {
                                NTF_ExpSnatchPlace ntfexpsnatchplace = new NTF_ExpSnatchPlace();
                                ntfexpsnatchplace.byType = byte.Parse(xmlmessageList[i].Attributes["expSnatchType"].Value);
                                ntfexpsnatchplace.dwRoleId = UInt32.Parse(xmlmessageList[i].Attributes["roleId"].Value);
                                ntfexpsnatchplace.byWin = byte.Parse(xmlmessageList[i].Attributes["win"].Value);
                                am.obj = ntfexpsnatchplace;
                                break;
                            }
                        case (ushort)PacketDefine.Msg_NTF_SetAsRecommander:
                            {
                                NTF_SetAsRecommander ntfrecom = new NTF_SetAsRecommander();
                                ntfrecom.dwRoleId = UInt32.Parse(xmlmessageList[i].Attributes["roleId"].Value);
                                am.obj = ntfrecom;
                                break;

                            }
                        case (ushort)PacketDefine.Msg_NTF_RecommandAward:
                            {
                                NTF_RecommandAward ntfaw = new NTF_RecommandAward();
                                ntfaw.dwRoleId = UInt32.Parse(xmlmessageList[i].Attributes["roleId"].Value);
                                ntfaw.dwLevel = UInt32.Parse(xmlmessageList[i].Attributes["level"].Value); ;
                                ntfaw.dwAwardItemId = UInt32.Parse(xmlmessageList[i].Attributes["awardId"].Value);
                                ntfaw.dwAwardItemCount = UInt32.Parse(xmlmessageList[i].Attributes["awardCount"].Value);
                                am.obj = ntfaw;
                                break;
                            }
                        case (ushort)PacketDefine.Msg_NTF_SysChatRT:
                            {
                                string info = xmlmessageList[i].Attributes["info"].Value;
                                NTF_System ntfSs = new NTF_System();
                                // The stored text is turned back into UTF-8 bytes for szMsg, the
                                // reverse of the GetString call in fwriteXml.
                                ntfSs.szMsg = Encoding.UTF8.GetBytes(info);
                                am.obj = ntfSs;
                                break;
                            }
                        case (ushort)PacketDefine.Msg_NTF_SysChatDelay:
                            {
                                // Delayed system chat uses the same info attribute and NTF_System
                                // payload as the real-time case; only the stored type differs.
                                string info = xmlmessageList[i].Attributes["info"].Value;
                                NTF_System ntfSs = new NTF_System();
                                ntfSs.szMsg = Encoding.UTF8.GetBytes(info);
                                am.obj = ntfSs;
                                break;
                            }
                        default:
                            {
                                Debug.LogError("Not recognized ntf type: " + am.type);
                                // This continue applies to the enclosing for loop. An unknown type
                                // is logged and skipped without being added, and later entries
                                // still load.
                                continue;
                            }
                    }

                    // Reached only by recognised types, each with am.obj set to its parsed
                    // payload.
                    typesMessageList.Add(am);

                }

                //只需要1000条消息
                if (typesMessageList.Count > 1000)
                    typesMessageList.RemoveRange(0, (typesMessageList.Count - 1000) - 1);
            }
            else
            {
                Debug.LogError("Load error: " + fileName);
            }
        }
        catch (Exception err)
        {
            Debug.LogError("Read Alltypemessage file exception: " + err);
            // The reader is closed and set to null before the delete, which releases the file
            // handle and keeps the finally block from closing it again. Deleting the file lets the
            // next fwriteXml start a fresh one.
            streamReader.Close();
            streamReader = null;
            File.Delete(fileName);
            return;
        }
        finally
        {
            // On the normal path and on the early-exit paths, the reader is closed here.
            if (streamReader != null)
                streamReader.Close();
        }
    }

    /// <summary>
    /// Appends one message to the role's XML file and creates the folder and file when needed. type
    /// decides which fields of obj are written, so obj must be the payload class that matches type.
    /// Unknown types are logged and return before saving, which leaves the file as it was. Every
    /// call loads and saves the whole document, so the cost grows with the number of stored
    /// messages.
    /// </summary>
    public void fwriteXml(ushort type, uint sendTime, System.Object obj)
    {
        //文件保存路径
        string filePath = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/" + Hero.Instance().m_Info.dwRoleId;
        if (!Directory.Exists(filePath))
        {
            Directory.CreateDirectory(filePath);
        }
        //创建xml
        string strXmlPath = filePath + "/" + ALL_TYPES_MES;
        // CreateMessageXml builds this same path itself; the check that follows confirms that it
        // produced the file.
        if (!File.Exists(strXmlPath))
        {
            CreateMessageXml();
        }
        //保存到xml   
        if (File.Exists(strXmlPath))
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(strXmlPath);
            // The root is found by the name message, the element CreateMessageXml creates. The
            // reading side takes the first child instead.
            XmlNode xmlmessage = xmlDoc.SelectSingleNode("message");
            XmlElement xmlmessageElement = (XmlElement)xmlmessage;

            //只需要1000条消息
            int ChildNodeCount = xmlmessage.ChildNodes.Count;
            // Old entries are removed from the front, because new ones are always appended at the
            // end.
            if (ChildNodeCount >= 1000)
            {
                for (int i = 0; i < (ChildNodeCount - 1000); ++i)
                {
                    //从头部删除(老的信息)
                    xmlmessage.RemoveChild(xmlmessage.FirstChild);
                }
            }

            // Each message becomes a msg element. The type and sendTime attributes are common to
            // all types, and the switch adds the rest.
            XmlElement msgElement = xmlDoc.CreateElement("msg");
            msgElement.SetAttribute("type", type.ToString());
            msgElement.SetAttribute("sendTime", sendTime.ToString());

            switch (type) 
            {
                // Attribute names here must match those LoadAllTypesMessage reads. Their order
                // does not matter, since they are read by name.
                case (ushort)PacketDefine.Msg_NTF_Fight:
                    {
                        NTF_Fight ntffight = obj as NTF_Fight;
                        msgElement.SetAttribute("fightType", ntffight.byType.ToString());
                        msgElement.SetAttribute("win", ntffight.byWin.ToString());
                        msgElement.SetAttribute("roleId", ntffight.dwRoleId.ToString());
                        msgElement.SetAttribute("HPHurt", ntffight.dwHPHurt.ToString());
                        msgElement.SetAttribute("HPFeedBack", ntffight.dwHPFeedBack.ToString());
                        msgElement.SetAttribute("exp", ntffight.dwExp.ToString());
                        msgElement.SetAttribute("gold", ntffight.qwGold.ToString());
                        break;
                    }
                case (ushort)PacketDefine.Msg_NTF_Friend:
                    {
                        NTF_Friend ntffriend = obj as NTF_Friend;
                        msgElement.SetAttribute("friendType", ntffriend.byType.ToString());
                        msgElement.SetAttribute("roleId", ntffriend.dwRoleId.ToString());
                        break;
                    }
                case (ushort)PacketDefine.Msg_NTF_Gift:
                    {
                        NTF_Gift ntfgift = obj as NTF_Gift;
                        msgElement.SetAttribute("giftType", ntfgift.byType.ToString());
                        // The giver id goes into the shared roleId attribute, which is the name
                        // the loader reads it back from.
                        msgElement.SetAttribute("roleId", ntfgift.dwGiverId.ToString());
                        msgElement.SetAttribute("itemId", ntfgift.dwItemId.ToString());
                        msgElement.SetAttribute("count", ntfgift.dwCount.ToString());
                        break;
                    }
                case (ushort)PacketDefine.Msg_NTF_Merc:
                    {
                        NTF_Mercenary ntfmerc = obj as NTF_Mercenary;
                        msgElement.SetAttribute("mercenaryType", ntfmerc.byType.ToString());
                        msgElement.SetAttribute("mercRoleId", ntfmerc.dwMercenaryId.ToString());
                        msgElement.SetAttribute("ownerRoleId", ntfmerc.dwOwnerId.ToString());
                        msgElement.SetAttribute("gold", ntfmerc.qwGold.ToString());
                        msgElement.SetAttribute("price", ntfmerc.qwPrice.ToString());
                        break;
                    }
                case (ushort)PacketDefine.Msg_NTF_Wanted:
                    {
                        NTF_Wanted ntfwanted = obj as NTF_Wanted;
                        msgElement.SetAttribute("wantedType", ntfwanted.byType.ToString());
                        msgElement.SetAttribute("issuerRoleId", ntfwanted.dwIssuerId.ToString());
                        msgElement.SetAttribute("wantedRoleId", ntfwanted.dwWantedId.ToString());
                        msgElement.SetAttribute("killerRoleId", ntfwanted.dwKillerId.ToString());
                        msgElement.SetAttribute("award", ntfwanted.qwAward.ToString());
                        break;
                    }
                case (ushort)PacketDefine.Msg_NTF_Guild:
                    {
                        NTF_Guild ntfguild = obj as NTF_Guild;
                        msgElement.SetAttribute("guildType", ntfguild.byType.ToString());
                        msgElement.SetAttribute("roleId", ntfguild.dwRoleId.ToString());
                        msgElement.SetAttribute("guildId", ntfguild.dwGuildId.ToString());
                        msgElement.SetAttribute("taskId", ntfguild.dwTaskId.ToString());
                        break;
                    }
                case (ushort)PacketDefine.Msg_NTF_Arena:
                    {
                        NTF_Arena ntfarena = obj as NTF_Arena;
                        msgElement.SetAttribute("arenaType", ntfarena.byType.ToString());
                        msgElement.SetAttribute("gold", ntfarena.qwGold.ToString());
                        // Arena messages keep only the role id from the base info, so that is all
                        // the loader can restore.
                        msgElement.SetAttribute("roleId", ntfarena.stBaseInfo.dwRoleId.ToString());
                        msgElement.SetAttribute("wins", ntfarena.dwWins.ToString());
                        break;
                    }
                case (ushort)PacketDefine.Msg_NTF_ExpSnatchPlace:
                    {
                        NTF_ExpSnatchPlace ntfexpsnatchplace = obj as NTF_ExpSnatchPlace;
                        msgElement.SetAttribute("expSnatchType", ntfexpsnatchplace.byType.ToString());
                        msgElement.SetAttribute("roleId", ntfexpsnatchplace.dwRoleId.ToString());
                        msgElement.SetAttribute("win", ntfexpsnatchplace.byWin.ToString());
                        break;
                    }
                case (ushort)PacketDefine.Msg_NTF_SetAsRecommander:
                    {
                        NTF_SetAsRecommander ntfrecom = obj as NTF_SetAsRecommander;
                        msgElement.SetAttribute("roleId", ntfrecom.dwRoleId.ToString());
                        break;
                    }
                case (ushort)PacketDefine.Msg_NTF_RecommandAward:
                    {
                        NTF_RecommandAward ntfaw = obj as NTF_RecommandAward;
                        msgElement.SetAttribute("roleId", ntfaw.dwRoleId.ToString());
                        msgElement.SetAttribute("level", ntfaw.dwLevel.ToString());
                        msgElement.SetAttribute("awardId", ntfaw.dwAwardItemId.ToString());
                        msgElement.SetAttribute("awardCount", ntfaw.dwAwardItemCount.ToString());
                        break;
                    }
                case (ushort)PacketDefine.Msg_NTF_SysChatRT:
                    {
                        NTF_System ntfSs = obj as NTF_System;
                        // The byte buffer is decoded as UTF-8 into the info attribute; invalid
                        // byte sequences become replacement characters.
                        msgElement.SetAttribute("info", Encoding.UTF8.GetString(ntfSs.szMsg));
                        break;
                    }
                case (ushort)PacketDefine.Msg_NTF_SysChatDelay:
                    {
                        NTF_System ntfSs = obj as NTF_System;
                        msgElement.SetAttribute("info", Encoding.UTF8.GetString(ntfSs.szMsg));
                        break;
                    }
                default:
                    {
                        Debug.LogError("Not recognized ntf type: " +type);
                        // Returning here skips AppendChild and Save, so nothing is written for an
                        // unrecognised type.
                        return;
                    }
            };
            // Appending at the end keeps the file in arrival order, which Init later replays as
            // is.
            xmlmessage.AppendChild(msgElement);
            xmlDoc.Save(strXmlPath);
        }
    }

    /// <summary>
    /// Writes a document holding only an empty message root, creating the folder if needed.
    /// fwriteXml calls it only when the file is absent, so existing messages are never overwritten
    /// by it.
    /// </summary>
    private void CreateMessageXml()
    {
        XmlDocument xmlDoc = new XmlDocument();
        XmlElement xmlmessage = xmlDoc.CreateElement("message");
        xmlDoc.AppendChild(xmlmessage);
        string filePath = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/" +Hero.Instance().m_Info.dwRoleId;
        if (!Directory.Exists(filePath))
        {
            Directory.CreateDirectory(filePath);
        }
        string strXmlPath = filePath + "/" + ALL_TYPES_MES;
        xmlDoc.Save(strXmlPath);
    }
}
