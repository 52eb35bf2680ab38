/*
 * Keeps one saved login (roleId, password, remember flag) in LoginInfo.xml under the data path as
 * <loginInfo><log roleId password remember/></loginInfo>. Init creates a default file if none
 * exists and loads it into savedLoginInfo, so Init must run before that property is read. The
 * fwriteXml methods rewrite the file's single log element but not the loaded LoginInfo, so
 * savedLoginInfo keeps the values from the last load.
 */
using UnityEngine;
using System.IO;
using System.Xml;

public class LoginInfo
{
    public LoginInfo()
    {
    }
    public string roleId;
    public string password;
    /// <summary>
    /// Parsed as an integer from the "remember" attribute; a new file stores "0".
    /// </summary>
    public int remember;
}


public class LoginSaveFile
{
    private const string LOGIN_INFO_FILE = "LoginInfo.xml";
    private static LoginSaveFile instance = null;
    private LoginInfo loginInfo;
	public LoginSaveFile()
	{
	}
    public static LoginSaveFile Instance()
    {
        // Creates the instance lazily on first access.
        if (instance == null)
            instance = new LoginSaveFile();

        return instance;
    }

    public void Init()
    {
        string fileName = Utility.GetDataPath() + "/" + LOGIN_INFO_FILE;
        if (!File.Exists(fileName))
        {
            CreateFileForLogin();
        }
        LoadLoginInfo(fileName);
    }

    /// <summary>
    /// Creates the data folder if needed and writes one log element with an empty roleId and
    /// password and remember "0".
    /// </summary>
    public void CreateFileForLogin()
    {
        string path = Utility.GetDataPath();
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        string fileName = path + "/" + LOGIN_INFO_FILE;

        XmlDocument xmlDoc = new XmlDocument();
        XmlElement loginInfoRoot = xmlDoc.CreateElement("loginInfo");
        xmlDoc.AppendChild(loginInfoRoot);

        XmlElement log = xmlDoc.CreateElement("log");
        log.SetAttribute("roleId", string.Empty);
        log.SetAttribute("password", string.Empty);
        log.SetAttribute("remember", "0");
        loginInfoRoot.AppendChild(log);

        xmlDoc.Save(fileName);
    }

    public void LoadLoginInfo(string file)
    {
        FileInfo theSourceFile = null;
        StreamReader reader = null;
        string text = string.Empty;
        theSourceFile = new FileInfo(file);
        if (theSourceFile != null && theSourceFile.Exists)
        {
            reader = theSourceFile.OpenText();
        }
        if (reader == null)
        {
            return;
        }

        text = reader.ReadToEnd();
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        xml.LoadXml(text);
        // Only the first child of the root and the first log under it are read.
        XmlNode root = xml.FirstChild;
        XmlNodeList login = root.ChildNodes;
        if (login != null)
        {
            this.loginInfo = new LoginInfo();
            this.loginInfo.roleId = login[0].Attributes["roleId"].Value;
            this.loginInfo.password = login[0].Attributes[ "password" ].Value;
            // If the file is missing, loginInfo is left unassigned and savedLoginInfo returns it
            // unchanged.
            this.loginInfo.remember = int.Parse(login[0].Attributes["remember"].Value);
        }
        else
        {
            Debug.LogError("Load error: " + file);
        }
        reader.Close();
    }

    public LoginInfo savedLoginInfo
    {
        get { return this.loginInfo; }
    }

    public void fwriteXml(string roleId, string password, int remember)
    {
        string fileName = Utility.GetDataPath() + "/" + LOGIN_INFO_FILE;
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(fileName);
        // Selects the first log element under the loginInfo root and overwrites its three
        // attributes in place.
        XmlNode root = xmlDoc.SelectSingleNode("loginInfo/log");
        XmlElement log = (root as XmlElement);
        log.SetAttribute("roleId", roleId);
        log.SetAttribute("password", password);
        log.SetAttribute("remember", remember.ToString());
        xmlDoc.Save(fileName);
    }
    /// <summary>
    /// Clears the stored roleId and password but still records the remember flag.
    /// </summary>
    public void fwriteXmlWithNothing(int remember)
    {
        string fileName = Utility.GetDataPath() + "/" + LOGIN_INFO_FILE;
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(fileName);
        XmlNode root = xmlDoc.SelectSingleNode("loginInfo/log");
        XmlElement log = (root as XmlElement);
        log.SetAttribute("roleId", string.Empty);
        log.SetAttribute("password", string.Empty);
        log.SetAttribute("remember", remember.ToString());
        xmlDoc.Save(fileName);
    }

}
