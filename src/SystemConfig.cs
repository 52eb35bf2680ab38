/*
 * Keeps three on/off settings (animation, background music, sound effects) in a Unity component
 * and mirrors them to an XML file in the data folder. The first instance to wake becomes the
 * static instance, survives scene loads, and in Init creates the file with all three attributes
 * set to 1 if it is absent, then reads the values back. Each property setter rewrites all three
 * attributes to the file at once. The setters therefore rely on the file already holding a
 * systemConfig/system element.
 */
using System.IO;
using System.Xml;
using UnityEngine;

public class SystemConfig : MonoBehaviour {
    private const string SYSTEM_CONFIGURATION_FILE = "SystemConfiguration.xml";

    // 是否开启动画
    private bool isAnimOn;

    // 是否开启背景音乐
    private bool isMusicOn;

    // 是否开启音效
    private bool isSoundOn;

    private static SystemConfig instance = null;

    public bool IsAnimOn {
        set {
            isAnimOn = value;
            WriteXml();
        }
        get {
            return isAnimOn;
        }
    }

    public bool IsMusicOn {
        set {
            isMusicOn = value;
            WriteXml();
        }
        get {
            return isMusicOn;
        }
    }

    public bool IsSoundOn {
        set {
            isSoundOn = value;
            WriteXml();
        }
        get {
            return isSoundOn;
        }
    }

    /// <summary>
    /// Returns null until the first SystemConfig has run Awake.
    /// </summary>
    public static SystemConfig Instance() {
        return instance;
    }

    /// <summary>
    /// Later copies leave the static instance as it is and skip Init, so only the first component
    /// reads the file.
    /// </summary>
    void Awake() {
        if (instance == null) {
            instance = this;
            Init();
            DontDestroyOnLoad(gameObject);
        }
    }

    public void Init() {
        string systemFile = Utility.GetDataPath() + "/" + SYSTEM_CONFIGURATION_FILE;
        if (!File.Exists(systemFile)) {
            CreateFileForSystem();
        }

        // Loading runs after creation, so a fresh install reads back the written defaults and all
        // three flags start true.
        LoadSystemConfiguration(systemFile);
    }

    /**
     *  保存系统设置文件
     */

    public void CreateFileForSystem() {
        string dir = Utility.GetDataPath();
        if (!Directory.Exists(dir)) {
            Directory.CreateDirectory(dir);
        }

        string fileName = dir + "/" + SYSTEM_CONFIGURATION_FILE;

        XmlDocument myDoc = new XmlDocument();
        XmlElement root = myDoc.CreateElement("systemConfig");
        myDoc.AppendChild(root);
        XmlElement sys = myDoc.CreateElement("system");
        sys.SetAttribute("isAnimOn", "1");
        sys.SetAttribute("isMusicOn", "1");
        sys.SetAttribute("isSoundOn", "1");
        root.AppendChild(sys);

        myDoc.Save(fileName);
    }

    /// <summary>
    /// Reads only the first child of the document's first node, which is the systemConfig root as
    /// CreateFileForSystem writes it. Each attribute is parsed as an integer where 0 means false
    /// and any other number true, so "2" gives true. A missing attribute or non-numeric text throws
    /// from the lookup or int.Parse.
    /// </summary>
    public void LoadSystemConfiguration(string file) {
        FileInfo fileInfo = null;
        StreamReader streamReader = null;
        string dataString = string.Empty;

        fileInfo = new FileInfo(file);
        if (fileInfo != null && fileInfo.Exists) {
            streamReader = fileInfo.OpenText();
        }
        if (streamReader == null) {
            return;
        }

        dataString = streamReader.ReadToEnd();

        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(dataString);

        XmlNode systemConfig = doc.FirstChild;
        XmlNodeList systemData = systemConfig.ChildNodes;

        if (systemData != null) {
            isAnimOn = (int.Parse(systemData[0].Attributes["isAnimOn"].Value) == 0) ? false : true;
            isMusicOn = (int.Parse(systemData[0].Attributes["isMusicOn"].Value) == 0) ? false : true;
            isSoundOn = (int.Parse(systemData[0].Attributes["isSoundOn"].Value) == 0) ? false : true;
        }
        else {
            Debug.LogError("Load error: " + file);
        }

        streamReader.Close();
    }

    // System设置写入到Xml
    private void WriteXml() {
        // The file is loaded fresh on each call and all three flags are written as 1 or 0, so one
        // setter call also persists the current values of the other two.
        string systemFile = Utility.GetDataPath() + "/" + SYSTEM_CONFIGURATION_FILE;

        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load(systemFile);

        XmlNode node = doc.SelectSingleNode("systemConfig/system");

        XmlElement element = (XmlElement)node;

        element.SetAttribute("isAnimOn", isAnimOn ? "1" : "0");
        element.SetAttribute("isMusicOn", isMusicOn ? "1" : "0");
        element.SetAttribute("isSoundOn", isSoundOn ? "1" : "0");

        doc.Save(systemFile);
    }
}
