/*
 * Saves the last chosen server id as plain text in ServerID.txt under the data path and reads it
 * back. LoadLastServerID returns an empty string when the file is missing or empty.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Timers;

public class ServerIDSaveFile
{
    public ServerIDSaveFile()
    {
    }

    private static ServerIDSaveFile instance = null;

    public static ServerIDSaveFile Instance()
    {
        if (instance == null)
            instance = new ServerIDSaveFile();

        return instance;
    }

    private const string SERVER_ID_FILE = "ServerID.txt";

    public string LoadLastServerID()
    {
        string fileName = Utility.GetDataPath() + SERVER_ID_FILE;
        FileInfo theSourceFile = null;
        StreamReader reader = null;
        string text = string.Empty;

        theSourceFile = new FileInfo(fileName);
        // Without an existing file no reader is opened and the method returns an empty string.
        if (theSourceFile != null && theSourceFile.Exists)
        {
            reader = theSourceFile.OpenText();
        }
        if (reader == null)
        {
            return string.Empty;
        }

        text = reader.ReadToEnd();

        reader.Close();
        if (text == string.Empty)
        {
            return string.Empty;
        }
        return text;
    }

    public void fwriteTxt(string serverId)
    {
        string fileName = Utility.GetDataPath() + SERVER_ID_FILE;
        // FileMode.Create truncates any existing file, so only the latest id is kept. It is
        // written with Encoding.Default.
        FileStream fs = new FileStream(fileName, FileMode.Create);
        StreamWriter sw = new StreamWriter(fs, Encoding.Default);
        sw.Write(serverId);
        sw.Close();
        fs.Close();
    }
}
