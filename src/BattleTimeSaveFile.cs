/*
 * Records, for each other role id, the time of the last battle against it, both in memory and in
 * an XML file under a per-server, per-role folder, and uses this to enforce a battle cooldown.
 * Init loads the file once into BattleTimeList. isCdTimeOver reads only that table, and fwriteXml
 * updates the table first and then the file. When the file cannot be parsed, it is rebuilt.
 */
using System.Collections;
using System;
using System.IO;
using System.Xml;
using UnityEngine;

public class BattleTimeSaveFile
{
    public BattleTimeSaveFile() { }

    static BattleTimeSaveFile instance = null;
    public static BattleTimeSaveFile Instance()
    {
        if (instance == null)
            instance = new BattleTimeSaveFile();

        return instance;
    }

    bool isInited = false;

    /// <summary>
    /// Maps boxed uint role ids to uint times. Keys must stay uint: a key boxed as another integer
    /// type would not match Contains(roleId).
    /// </summary>
    Hashtable BattleTimeList = new Hashtable();

    private const string BATTLE_TIME_FILE = "BattleTimes.xml";

    public void Init()
    {
        if (isInited)
            return;
        // Set before loading, so the file is read at most once even if it is missing or corrupt.
        isInited = true;

        string fileName = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/" + Hero.Instance().m_Info.dwRoleId + "/" + BATTLE_TIME_FILE;
        if (File.Exists(fileName))
        {
            //读取文件
            LoadBattleTime(fileName);
        }
    }

    private void LoadBattleTime(string file)
    {
        FileInfo fileInfo = null;
        StreamReader streamReader = null;
        string strStream = string.Empty;
        fileInfo = new FileInfo(file);
        if (fileInfo != null && fileInfo.Exists)
            streamReader = fileInfo.OpenText();

        if (streamReader == null)
            return;

        try
        {
            strStream = streamReader.ReadToEnd();

            XmlDocument xmld = new XmlDocument();
            xmld.XmlResolver = null;
            xmld.LoadXml(strStream);

            XmlNode xmlmessage = xmld.FirstChild;
            XmlNodeList xmlmessageList = xmlmessage.ChildNodes;

            if (xmlmessageList != null)
            {
                int NodeCount = xmlmessageList.Count;
                //一级节点
                for (int i = 0; i < NodeCount; ++i)
                {
                    uint roleId = UInt32.Parse(xmlmessageList[i].Attributes["roleId"].Value);
                    uint battleTime = UInt32.Parse(xmlmessageList[i].Attributes["battleTime"].Value);
                    
                    // The indexer overwrites, so if a role id appears twice the later record wins.
                    BattleTimeList[roleId] = battleTime;
                }
            }
            else
            {
                Debug.LogError("Load error: " + file);
            }
            return;
        }
        catch (Exception err)
        {
            // A corrupt file is logged and deleted; records read before the error stay in the
            // table.
            Debug.LogError("Read battle time exception: " + err);
            streamReader.Close();
            streamReader = null;
            File.Delete(file);
            return;
        }
        finally
        {
            if (streamReader != null)
                streamReader.Close();
        }
    }

    /// <summary>
    /// Returns the live table rather than a copy, so changes made through it affect isCdTimeOver.
    /// </summary>
    public Hashtable AllBattleTime
    {
        get
        {
            return this.BattleTimeList;
        }
    }

    /// <summary>
    /// A role with no record counts as off cooldown. Otherwise the elapsed time is compared with
    /// BattleCDtime. For example, with now 1000, last 700 and cooldown 300: 300 &gt;= 300 gives
    /// true, but with now 999 it gives false.
    /// </summary>
    public bool isCdTimeOver(uint roleId)
    {
        if (BattleTimeList.Contains(roleId))
        {
            uint nowUnixTime = (uint)Utility.GetNowUTC();
            uint lastBattleTime = (uint)BattleTimeList[roleId];

            if ((nowUnixTime - lastBattleTime) >= ConfigInstance.Instance().GetConsts.BattleCDtime)
                return true;
            else
                return false;
        }
        else
            return true;
    }

    public void fwriteXml(uint roleId, uint battleTime)
    {
        // The table is updated before any file work, so the cooldown holds for this session even
        // if writing fails.
        BattleTimeList[roleId] = battleTime;
        string filePath = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/" + Hero.Instance().m_Info.dwRoleId;
        if (!Directory.Exists(filePath))
        {
            Directory.CreateDirectory(filePath);
        }
        string strXmlPath = filePath + "/" + BATTLE_TIME_FILE;
        if (!File.Exists(strXmlPath))
        {
            CreateXml();
        }

        if (File.Exists(strXmlPath))
        {
            XmlDocument xmlDoc = null;
            try
            {
                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(strXmlPath);
            }
            catch (Exception err)
            {
                // On a parse failure the file is deleted and recreated empty. Older records are
                // lost from disk, though the table still holds them.
                Debug.LogError("Write Battle time file error: " + err);
                File.Delete(strXmlPath);
                CreateXml();
                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(strXmlPath);
            }
            
            XmlNode xmlmessage = xmlDoc.SelectSingleNode("BattleTimes");
            XmlNodeList xmllist = xmlDoc.SelectSingleNode("BattleTimes").ChildNodes;
            // An existing record for the role is updated in place and saved, which keeps one
            // element per role id.
            foreach (XmlNode xn in xmllist)
            {
                XmlElement xe = (XmlElement)xn;
                //如果已经存在，则修改CD时间
                if (UInt32.Parse(xe.GetAttribute("roleId")) == roleId)
                {
                    xe.SetAttribute("battleTime", battleTime.ToString());
                    xmlDoc.Save(strXmlPath);
                    return;
                }
            }

            //如果不存在，则add新记录
            XmlElement ele = xmlDoc.CreateElement("battle");
            ele.SetAttribute("roleId", roleId.ToString());
            ele.SetAttribute("battleTime", battleTime.ToString());
            // New roles get a battle element appended under the BattleTimes root, which is the
            // name the loader's first-child lookup finds.
            xmlmessage.AppendChild(ele);
            xmlDoc.Save(strXmlPath);  
        }
        else
        {
            Debug.LogError("Battle time file still not exists??");
        }
    }

    /// <summary>
    /// Writes a file with an empty BattleTimes root at the path fwriteXml uses, relying on
    /// fwriteXml having already created the folder.
    /// </summary>
    private void CreateXml()
    {
        XmlDocument xmlDoc = new XmlDocument();
        XmlElement xmlmessage = xmlDoc.CreateElement("BattleTimes");
        xmlDoc.AppendChild(xmlmessage);

        XmlElement ele = xmlDoc.CreateElement("battle");
        string strXmlPath = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/" + Hero.Instance().m_Info.dwRoleId + "/" + BATTLE_TIME_FILE;
        xmlDoc.Save(strXmlPath);
    }
}
