/*
 * Runs the startup chain that gates play on a maintenance flag, an app update check and a config
 * version check, then loads every game config table and opens the game socket, and afterwards
 * serves typed lookups into those tables. Each check sends one web request, tracked in wwwReq,
 * checkTimes, bIsChecking and pendingCheck, which Update watches to reissue stalled requests. A
 * clear maintenance flag leads, per platform, to the update check or straight to the version
 * check. The version check then downloads all tables or reads cached copies. A shared counter
 * tallies finished tables and triggers the connect once all are in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using UnityEngine;
using System.Xml;
using System.Text.RegularExpressions;
using QuadeNo;

/// <summary>
/// MonoBehaviour singleton: the first instance to wake is what Instance() returns, while the config
/// tables are static and so shared by every instance.
/// </summary>
public class ConfigInstance : MonoBehaviour
{
    /// <summary>
    /// One registered config table: the key it is stored under, the object that parses and holds
    /// its data, and its file name, which is used both after ClientConfigUrl for downloads and
    /// inside the server's local config folder.
    /// </summary>
    public class ConfigSet
    {
        public ConfigIndex idx;
        /// <summary>
        /// Parser and holder of the table's data; it is filled from downloaded text or from the
        /// cached file, and every accessor below reads through it.
        /// </summary>
        public QuadeNoConfigBase config;
        public string configFile = string.Empty;
    }

    #region singleton

    /// <summary>
    /// Set by the first Awake and never cleared afterwards; Instance() returns null until then.
    /// </summary>
    private static ConfigInstance instance = null;
    #endregion

    void Awake()
    {
        #region singleton protect
        // A later instance leaves the registered one in place and also skips the Android report
        // below.
        if (instance != null) return;
        instance = this;
        #endregion

        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the Unity player's current activity supplies a system info string, which
            // is logged and appended to the report address; the request is started but its result
            // is never read.
            AndroidJavaClass androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject curentActivity = androidClass.GetStatic<AndroidJavaObject>("currentActivity");
            string systemInfo = curentActivity.Call<string>("getSystemInfo");
            Debug.Log("displayInfo:" + systemInfo);
            WWW www = new WWW(Consts.REPORT_PHONESYSTEMINFO + systemInfo);
        }
    }

    // Use this for initialization
    void Start()
    {
        // Keeps this object across scene loads, so the request coroutines and the Update watchdog
        // keep running while scenes change.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Seconds the watchdog lets a pending request run before disposing it and reissuing the check.
    /// </summary>
    private const float CHECK_INTERVAL = 5f;
    /// <summary>
    /// Attempts allowed per check: with 3, the fourth call to a Check method gives up. Reissues
    /// after a network error or from the watchdog count toward it.
    /// </summary>
    private const int MAX_CHECK_TIMES = 3;
    /// <summary>
    /// Download address read from the url attribute of the update file's root; it stays empty when
    /// the attribute is absent and is handed to the platform update call in UpdateNew.
    /// </summary>
    private string updateUrl = string.Empty;
    /// <summary>
    /// Instantiated update dialog, created once and reused; it is cleared when the dialog is
    /// closed, which is how StartCheckVersion knows whether one is still open.
    /// </summary>
    private GameObject updateObj = null;

    /// <summary>
    /// Entry point of the startup chain, also named as the callback of the failure and maintenance
    /// dialogs. Resetting checkTimes gives each restart a fresh set of attempts.
    /// </summary>
    public void StartCheckServerFixing()
    {
        checkTimes = 0;
        CheckServerFixing();
    }

    /// <summary>
    /// Shown when attempts run out or the server answers with HTML; the dialog names
    /// StartCheckServerFixing as its callback method, so the chain can restart from the top.
    /// </summary>
    void CheckServerFixingFailed()
    {
        NativeInterface.PopupDialog_Wrapper(LanguageManager.Instance().GetTextById("static.netError"),
             LanguageManager.Instance().GetTextById("static.netErrorTip"),
             "ConfigManager", "StartCheckServerFixing", string.Empty);
    }

    /// <summary>
    /// Counts an attempt, then sends the maintenance flag request and registers itself as the check
    /// the watchdog should reissue.
    /// </summary>
    void CheckServerFixing()
    {
        checkTimes++;
        // Limit reached. Example: after a reset, calls one to three raise checkTimes to 3 and send
        // requests; the fourth raises it to 4, stops the watchdog, shows the failure dialog and
        // closes the blocker.
        if (checkTimes > MAX_CHECK_TIMES)
        {
            bIsChecking = false;
            CheckServerFixingFailed();
            BlockManager.Instance().CloseBlock();
            return;
        }

        // A timestamp query makes each URL distinct, so a cached response from an earlier attempt
        // is not reused.
        string url = ClientConfigUrl + Consts.FixingFile + "?p=" + Utility.GetNowUTC().ToString();
        // wwwReq is set before the coroutine runs so its response handler can tell this request
        // from one the watchdog replaced later.
        wwwReq = new WWW(url);
        StartCoroutine(WaitForRequestFixing(wwwReq));
        bIsChecking = true;
        // Lets Update reissue whichever check is pending without knowing which one it is.
        pendingCheck = CheckServerFixing;

        // The blocker is reset and then held with a loading text key while the request is
        // outstanding; the response handlers release it on a reply and the limit path closes it.
        BlockManager.Instance().Unblock();
        BlockManager.Instance().BlockForever();
        BlockManager.Instance().SetLoadingText("loading.checkFixing");
    }

    /// <summary>
    /// Waits for the maintenance response. A body that parses to a nonzero integer shows the
    /// maintenance dialog; zero, or a body that fails to parse, continues the chain according to
    /// the platform. A network error retries through CheckServerFixing, counting toward the limit.
    /// </summary>
    IEnumerator WaitForRequestFixing(WWW www)
    {
        yield return www;

        // A request the watchdog has replaced is left to the newer one.
        if (www != wwwReq)
            yield break;

        if (www.error == null)
        {
            bIsChecking = false;
            // An HTML body is treated as a server error page; unlike the update and version
            // checks, this check shows the failure dialog at once rather than retrying.
            if (www.text.IndexOf("<html>") != -1)
            {
                Debug.LogWarning("Recv html. WWW Text: " + www.text + ". File: " + Consts.FixingFile);
                CheckServerFixingFailed();
            }
            else
            {
                BlockManager.Instance().Unblock();
                // Stays 0 if parsing throws, so an unreadable flag is handled the same as no
                // maintenance.
                int isFixing = 0;
                try
                {
                    // Whitespace, including a trailing newline, is trimmed before parsing, so a
                    // body such as "1\n" reads as 1.
                    isFixing = int.Parse(www.text.Trim());
                }
                catch (Exception e)
                {
                    Debug.LogError("Check fixing exception: " + e);
                }
                Debug.Log("Fixing server: " + www.text);
                if (isFixing != 0)
                {
                    // The maintenance dialog also names StartCheckServerFixing as its callback, so
                    // the flag can be checked again from a fresh attempt count.
                    NativeInterface.PopupDialog_Wrapper(LanguageManager.Instance().GetTextById("static.serverFixing"),
                         LanguageManager.Instance().GetTextById("static.serverFixingTip"),
                         "ConfigManager", "StartCheckServerFixing", string.Empty);
                }
                else
                {
                    // Platforms sent to StartCheckVersion skip the update file and go straight to
                    // the config version check; the others first compare the installed version
                    // with the update list. A platform not listed logs an error and the chain goes
                    // no further.
                    if (Consts.PLATFORM == EN_PLATFORM.Platform_91)
                    {
                        StartCheckVersion();
                    }
                    else if (Consts.PLATFORM == EN_PLATFORM.Platform_91_Test)
                    {
                        StartCheckVersion();
                    }
                    else if (Consts.PLATFORM == EN_PLATFORM.Platform_Mobage)
                    {
                        StartCheckVersion();
                    }
                    else if (Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_TW)
                    {
                        StartCheckUpdate();
                    }
                    else if (Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_GJ)
                    {
                        StartCheckUpdate();
                    }
                    else if (Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_CH)
                    {
                        StartCheckUpdate();
                    }
                    else if (Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_EN)
                    {
                        StartCheckUpdate();
                    }
                    else if (Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_TW_GM)
                    {
                        StartCheckUpdate();
                    }
                    else if (Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_GJ_GM)
                    {
                        StartCheckUpdate();
                    }
                    else if (Consts.PLATFORM == EN_PLATFORM.Platform_25PP)
                    {
                        StartCheckUpdate();
                    }
                    else if (Consts.PLATFORM == EN_PLATFORM.Platform_25PP_GM)
                    {
                        StartCheckUpdate();
                    }
                    else if (Consts.PLATFORM == EN_PLATFORM.Platform_91Android)
                    {
                        StartCheckVersion();
                    }
                    else if (Consts.PLATFORM == EN_PLATFORM.Platform_GFan)
                    {
                        StartCheckUpdate();
                    }
                    else if (Consts.PLATFORM == EN_PLATFORM.Platform_UC_Android)
                    {
                        StartCheckUpdate();
                    }
                    else if (Consts.PLATFORM == EN_PLATFORM.Platform_DJ_Android)
                    {
                        StartCheckUpdate();
                    }
                    else if (Consts.PLATFORM == EN_PLATFORM.Platform_25PP_New)
                    {
                        StartCheckUpdate();
                    }
                    else if (Consts.PLATFORM == EN_PLATFORM.Platform_Joytouch_Android)
                    {
                        StartCheckUpdate();
                    }
                    else if (Consts.PLATFORM == EN_PLATFORM.Platform_360_Android)
                    {
                        StartCheckVersion();
                    }
                    else if (Consts.PLATFORM == EN_PLATFORM.Platform_ND_Android)
                    {
                        StartCheckVersion();
                    }
                    else
                    {
                        Debug.LogError("Not fixing. but PLATFORM incorrect: " + Consts.PLATFORM);
                    }
                }
            }
        }
        else
        {
            if (www != null)
            {
                Debug.LogWarning("WWW url: " + www.url + ". error: " + www.error);
                // Network error: the blocker is released and the check reissued, which counts as
                // another attempt toward MAX_CHECK_TIMES.
                BlockManager.Instance().Unblock();
                CheckServerFixing();
            }
        }
    }

    /// <summary>
    /// Starts the update check with a fresh attempt count; also named as the callback of its own
    /// failure dialog.
    /// </summary>
    void StartCheckUpdate()
    {
        checkTimes = 0;
        CheckUpdate();
    }

    /// <summary>
    /// Same send-and-retry pattern as CheckServerFixing, applied to the update file, except that in
    /// the editor no failure dialog is shown when attempts run out.
    /// </summary>
    void CheckUpdate()
    {
        checkTimes++;
        if (checkTimes > MAX_CHECK_TIMES)
        {
            bIsChecking = false;
            if (!Application.isEditor)
            {
                NativeInterface.PopupDialog_Wrapper(LanguageManager.Instance().GetTextById("static.netError"),
                    LanguageManager.Instance().GetTextById("static.netErrorTip"),
                    "ConfigManager", "StartCheckUpdate", string.Empty);
            }
            BlockManager.Instance().CloseBlock();
            return;
        }

        string url = ClientConfigUrl + Consts.UpdateFile + "?p=" + Utility.GetNowUTC().ToString();
        wwwReq = new WWW(url);
        StartCoroutine(WaitForRequestUpdate(wwwReq));
        bIsChecking = true;
        pendingCheck = CheckUpdate;

        BlockManager.Instance().Unblock();
        BlockManager.Instance().BlockForever();
        BlockManager.Instance().SetLoadingText("loading.loadingUpdateFiles");
    }

    /// <summary>
    /// Waits for the update file. An HTML body or a network error reissues CheckUpdate, counting
    /// toward the limit; a good body is parsed, which decides between the update dialog and the
    /// version check.
    /// </summary>
    IEnumerator WaitForRequestUpdate(WWW www)
    {
        yield return www;

        // A request the watchdog has replaced is left to the newer one.
        if (www != wwwReq)
            yield break;

        if (www.error == null)
        {
            bIsChecking = false;
            if (www.text.IndexOf("<html>") != -1)
            {
                Debug.LogWarning("Recv html. WWW Text: " + www.text + ". File: " + Consts.UpdateFile);
                CheckUpdate();
            }
            else
            {
                BlockManager.Instance().Unblock();
                ParseUpdateFile(www.text);
            }
        }
        else
        {
            if (www != null)
            {
                Debug.LogWarning("WWW url: " + www.url + ". error: " + www.error);
                BlockManager.Instance().Unblock();
                CheckUpdate();
            }
        }
    }

    /// <summary>
    /// One entry of the update file: its three-part version string, whether it is mandatory (force
    /// nonzero) and the text lines listing what it brings.
    /// </summary>
    public class UpdateContent
    {
        public int force = 0;
        public string version = string.Empty;
        public ArrayList newFeatures = new ArrayList();
    }

    /// <summary>
    /// Parses the update XML, reads the installed version and compares each listed version with it.
    /// If any listed version is newer, a dialog shows the change lines of the highest listed
    /// version and is mandatory when any newer entry has force set; otherwise the chain moves to
    /// the version check. A malformed installed or listed version logs an error and returns,
    /// leaving the chain stopped.
    /// </summary>
    void ParseUpdateFile(string updateFileText)
    {
        ArrayList listUpdateContent = new ArrayList();
        XmlDocument xmlDoc = new XmlDocument();
        // Clearing the resolver keeps LoadXml from fetching any external DTD or entity named in
        // the downloaded text.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(updateFileText);
        // The root element must be named update; its optional url attribute becomes updateUrl.
        if (xmlDoc.SelectSingleNode("update").Attributes["url"] != null)
            updateUrl = xmlDoc.SelectSingleNode("update").Attributes["url"].Value;

        // Entries are read from the document's first child, which is expected to be that update
        // root.
        XmlNode Features = xmlDoc.FirstChild;

        if (Features.HasChildNodes)
        {
            for (int i = 0; i < Features.ChildNodes.Count; i++)
            {
                XmlNode el = Features.ChildNodes.Item(i);
                XmlNodeList xml_childs = el.ChildNodes;
                // Comment nodes are skipped; every other child must carry both a value and a force
                // attribute.
                if (el.NodeType == XmlNodeType.Comment)
                    continue;

                UpdateContent updateC = new UpdateContent();
                updateC.version = el.Attributes["value"].Value;
                string strForce = el.Attributes["force"].Value;
                // A force value that does not parse counts as 0, so that entry is not mandatory.
                try
                {
                    updateC.force = int.Parse(strForce);
                }
                catch
                {
                    updateC.force = 0;
                }

                // The inner text of each child node becomes one change line, kept in document
                // order.
                if (xml_childs != null)
                    foreach (XmlNode fe in xml_childs)
                        updateC.newFeatures.Add(fe.InnerText);

                listUpdateContent.Add(updateC);
            }
        }

        string curVersion = string.Empty;
        // The installed version comes from the constant in the editor, from the activity's
        // GetNowVersion on the four listed Android platforms, and from the native wrapper on every
        // other platform.
        if (Application.isEditor)
        {
            curVersion = Consts.CURRENT_VERSION;
        }
        else if (Consts.PLATFORM == EN_PLATFORM.Platform_DJ_Android ||
            Consts.PLATFORM == EN_PLATFORM.Platform_UC_Android ||
            Consts.PLATFORM == EN_PLATFORM.Platform_Joytouch_Android ||
            Consts.PLATFORM == EN_PLATFORM.Platform_GFan)
        {
            AndroidJavaClass androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject curentActivity = androidClass.GetStatic<AndroidJavaObject>("currentActivity");
            curVersion = curentActivity.Call<string>("GetNowVersion");
        }
        else
        {
            curVersion = NativeInterface.GetNowVersion_Wrapper();
        }

        int[] nowVersion = { 0, 0, 0 };
        // Takes the first digits-dot-digits-dot-digits run from strings such as a prefixed version
        // name: for v1.2.3 group 1 is 1.2.3. The dots in the pattern match any character, so the
        // split below is what enforces three dot-separated parts.
        Regex reg = new Regex(@"\w*(\d+.\d+.\d+)");
        if (reg.IsMatch(curVersion))
        {
            Match m = reg.Match(curVersion);
            if (m.Groups.Count != 2)
            {
                Debug.LogError("Version Error: " + curVersion);
                return;
            }
            else
            {
                curVersion = m.Groups[1].Value;
            }
            Debug.Log("Now version:" + curVersion);
        }
        else
        {
            Debug.LogError("Version Error: " + curVersion);
            return;
        }

        // The installed version must split into exactly three parts; anything else logs and
        // returns without showing a dialog.
        string[] versionInfo = curVersion.Split('.');
        if (versionInfo.Length != 3)
        {
            Debug.LogError("Version incorrect:" + curVersion);
            return;
        }
        for (int i = 0; i < versionInfo.Length; i++)
        {
            nowVersion[i] = int.Parse(versionInfo[i]);
        }

        // updateVersion is reused for each entry; maxUpdateVer tracks the highest listed version
        // and nMaxUpdateIdx its entry, starting from 0.0.0 and index 0.
        int[] updateVersion = { 0, 0, 0 };
        int[] maxUpdateVer = { 0, 0, 0 };

        bool bIsForceUpdate = false;
        bool bIsUpdate = false;
        int nMaxUpdateIdx = 0;
        for (int i = 0; i < listUpdateContent.Count; i++)
        {
            UpdateContent nowUpdateContent = listUpdateContent[i] as UpdateContent;
            versionInfo = nowUpdateContent.version.Split('.');
            // One malformed listed version logs and stops the whole check, even when the other
            // entries are valid.
            if (versionInfo.Length != 3)
            {
                Debug.LogError("update.xml Version incorrect: " + nowUpdateContent.version);
                return;
            }
            int j = 0;
            for (j = 0; j < versionInfo.Length; j++)
            {
                updateVersion[j] = int.Parse(versionInfo[j]);
            }

            bool isThisUpdate = false;
            // Compares major, minor and patch in turn, and the first differing part decides.
            // Example: installed 1.2.3 against entry 1.3.0 ties on 1, then 2 < 3 marks the entry
            // newer; against 1.2.3 no part differs, so it is not newer.
            for (j = 0; j < nowVersion.Length; j++)
            {
                if (nowVersion[j] < updateVersion[j])
                {
                    isThisUpdate = true;
                    bIsUpdate = true;
                    break;
                }
                else if (nowVersion[j] > updateVersion[j])
                {
                    break;
                }
            }

            // Same comparison against the running maximum; only a strictly higher version replaces
            // it, so among equal versions the first entry is kept.
            for (j = 0; j < maxUpdateVer.Length; j++)
            {
                if (maxUpdateVer[j] < updateVersion[j])
                {
                    for (int k = 0; k < updateVersion.Length; k++)
                        maxUpdateVer[k] = updateVersion[k];
                    nMaxUpdateIdx = i;
                    break;
                }
                else if (maxUpdateVer[j] > updateVersion[j])
                {
                    break;
                }
            }

            // Once any newer entry is mandatory the flag stays set; entries older than or equal to
            // the installed version never set it, even with force set.
            if (isThisUpdate && !bIsForceUpdate)
            {
                bIsForceUpdate = nowUpdateContent.force == 0 ? false : true;
            }
        }

        if (bIsUpdate)
        {
            // The text shown is that of the highest listed version, which is newer than the
            // installed one whenever bIsUpdate is true, since it is at least as high as the newer
            // entry.
            UpdateContent updateC = listUpdateContent[nMaxUpdateIdx] as UpdateContent;
            Debug.Log("Force update: " + bIsForceUpdate + ". Version: " + updateC.version);
            string strInfo = string.Empty;
            foreach (string strUpdate in updateC.newFeatures)
            {
                strInfo += strUpdate + "\n";
            }

            // A mandatory update adds a localized notice after the change lines.
            if (bIsForceUpdate)
                strInfo += LanguageManager.Instance().GetTextById("update.forceUpdate");

            // The dialog prefab is loaded only once; later calls reuse the instance as long as
            // updateObj is set.
            if (updateObj == null)
            {
                updateObj = Instantiate(Resources.Load(Consts.LoginPrefabPath + Consts.LG_03Update)) as GameObject;
            }
            SpriteLink link = updateObj.GetComponent<SpriteLink>();
            SpriteText info = link.GetSpriteText("info");
            LanguageManager.Instance().SetSpriteText(info, strInfo);

            // The update button calls UpdateNew on this component by method name.
            UIButton btnUpdateNew = link.GetButton("updateBtn");
            btnUpdateNew.scriptWithMethodToInvoke = this;
            btnUpdateNew.methodToInvoke = "UpdateNew";
            btnUpdateNew.gameObject.transform.localScale = Vector3.one;
            UIButton btnNoUpdate = link.GetButton("noUpdateBtn");
            // Declining a mandatory update quits the app; declining an optional one continues to
            // StartCheckVersion, which also closes this dialog.
            if (bIsForceUpdate)
            {
                ModuleDialogManager.OnClickCancelDelegate del = new ModuleDialogManager.OnClickCancelDelegate(ExitProgram);
                ModuleDialogManager.Instance().ShowCustomModuleDialog(updateObj, btnNoUpdate, del);
            }
            else
            {
                ModuleDialogManager.OnClickCancelDelegate del = new ModuleDialogManager.OnClickCancelDelegate(StartCheckVersion);
                ModuleDialogManager.Instance().ShowCustomModuleDialog(updateObj, btnNoUpdate, del);
            }
        }
        else
        {
            StartCheckVersion();
        }
    }

    /// <summary>
    /// Handles the update button. On the three Android platforms that hand the update to the
    /// activity the dialog stays open; elsewhere it is closed and updateObj cleared. Depending on
    /// runtime and platform it opens a store link, opens a download page built from updateUrl and
    /// quits, or calls the activity's updateNewVersion with updateUrl; other combinations only
    /// close the dialog.
    /// </summary>
    void UpdateNew()
    {
        if (Consts.PLATFORM == EN_PLATFORM.Platform_DJ_Android ||
            Consts.PLATFORM == EN_PLATFORM.Platform_UC_Android ||
            Consts.PLATFORM == EN_PLATFORM.Platform_GFan)
        {
        }
        else
        {
            if (updateObj != null)
            {
                ModuleDialogManager.Instance().CloseDialog();
                updateObj = null;
            }
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // The app id from the native wrapper fills the store address template, which is then
            // opened through the itms-apps scheme on the four listed platforms.
            string appStoreUpdateUrl = string.Format(Consts.APPSTORE_UPDATE_URL, NativeInterface.GetAppID_Wrapper());
            if (Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_TW
                || Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_GJ
                || Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_EN
                 || Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_CH)
            {
                NativeInterface.OpenURL_Wrapper(string.Format("itms-apps://{0}", appStoreUpdateUrl));
            }
            else if (Consts.PLATFORM == EN_PLATFORM.Platform_25PP
                || Consts.PLATFORM == EN_PLATFORM.Platform_25PP_New)
            {
                string url = string.Format(Consts.PP_UPDATE_URL, updateUrl);
                NativeInterface.OpenURL_Wrapper(url);
                Application.Quit();
            }
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            if (Consts.PLATFORM == EN_PLATFORM.Platform_DJ_Android ||
                Consts.PLATFORM == EN_PLATFORM.Platform_UC_Android ||
                Consts.PLATFORM == EN_PLATFORM.Platform_GFan)
            {
                AndroidJavaClass androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject curentActivity = androidClass.GetStatic<AndroidJavaObject>("currentActivity");
                curentActivity.Call("updateNewVersion", updateUrl);
            }
        }
    }

    /// <summary>
    /// Closes any open update dialog before the version check so it is not left behind the blocker,
    /// and resets the attempt count. Also named as a failure dialog callback and used as the
    /// optional dialog's cancel action.
    /// </summary>
    void StartCheckVersion()
    {
        if (updateObj != null)
        {
            ModuleDialogManager.Instance().CloseDialog();
            updateObj = null;
        }

        checkTimes = 0;
        CheckVersion();
    }

    /// <summary>
    /// Cancel action of the mandatory update dialog, so declining it ends the app.
    /// </summary>
    void ExitProgram()
    {
        Application.Quit();
    }

    /// <summary>
    /// Seconds accumulated by the watchdog while a check is pending.
    /// </summary>
    private float m_Elapse = 0;
    void Update()
    {
        // Watchdog for a request that never finishes. Every CHECK_INTERVAL seconds (5) of waiting,
        // the pending request is disposed and the check that sent it is issued again. Subtracting
        // the interval keeps the leftover time: at 5.3 s, 0.3 s carries over.
        if (bIsChecking)
        {
            m_Elapse += Time.deltaTime;
            if (m_Elapse > CHECK_INTERVAL)
            {
                m_Elapse -= CHECK_INTERVAL;
                if (wwwReq != null)
                {
                    // The stalled request is disposed before the reissue; its coroutine, if it
                    // resumes, finds wwwReq replaced and exits.
                    wwwReq.Dispose();
                    // pendingCheck counts the reissue as an attempt, so a server that never
                    // answers reaches the failure path after MAX_CHECK_TIMES reissues.
                    pendingCheck();
                }
            }
        }
    }

    /// <summary>
    /// Attempts made by the current check; each Start method resets it to 0 before the first send.
    /// </summary>
    private int checkTimes = 0;
    /// <summary>
    /// True while a check request is outstanding; response handlers clear it on any reply and the
    /// limit path clears it on giving up, which stops the watchdog.
    /// </summary>
    private bool bIsChecking = false;
    /// <summary>
    /// The newest request sent by a check; the response coroutines compare against it to drop
    /// replaced requests.
    /// </summary>
    private WWW wwwReq = null;
    // The maintenance, update or version check whose request wwwReq is.
    private System.Action pendingCheck = null;
    /// <summary>
    /// Writes text to the current server's config folder, creating the server and config folders
    /// first. FileMode.Create truncates an existing file, so the seek to the end lands at position
    /// 0 and the file ends up holding exactly the text plus a newline.
    /// </summary>
    static public void WriteTxtFromText(string text, string file)
    {
        // Each server id gets its own folder under the data path, so cached tables and the stored
        // version are kept apart per server.
        string dir = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/";
        if (!Directory.Exists(dir))
            Directory.CreateDirectory(dir);

        string folder = dir + Consts.ConfigPath;
        if (!Directory.Exists(folder))
            Directory.CreateDirectory(folder);

        FileStream fs = new FileStream(folder + @file, FileMode.Create);
        StreamWriter sw = new StreamWriter(fs);

        sw.BaseStream.Seek(0, SeekOrigin.End);
        sw.WriteLine(text);

        sw.Close();
        fs.Close();
    }

    /// <summary>
    /// Reads the stored version number from the local version file for CheckVersion.
    /// </summary>
    static private QuadeNo.VersionConfig versionConfig = new QuadeNo.VersionConfig();
    /// <summary>
    /// Prefix of every request URL built here; file names are appended to it directly, so it must
    /// hold the base address before any check runs.
    /// </summary>
    static public string ClientConfigUrl = string.Empty;

    /// <summary>
    /// Address and port used for the socket connect once every table has loaded.
    /// </summary>
    static public string serverIP = string.Empty;
    static public int serverPort = 0;

    /// <summary>
    /// Reads the stored version before counting the attempt, so every retry compares against the
    /// same local value, then sends the version request like the other checks. With no local
    /// version file the stored value is -1.
    /// </summary>
    public void CheckVersion()
    {
        // The server and config folders are created here so the later cache writes have somewhere
        // to go.
        string dir = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/";
        if (!Directory.Exists(dir))
            Directory.CreateDirectory(dir);
        string folder = dir + Consts.ConfigPath;
        if (!Directory.Exists(folder))
            Directory.CreateDirectory(folder);
        string path = folder + Consts.VersionFile;
        int storedVersion = -1;
        if (File.Exists(path))
            storedVersion = versionConfig.LoadversionConfig(path);

        checkTimes++;
        if (checkTimes > MAX_CHECK_TIMES)
        {
            bIsChecking = false;
            NativeInterface.PopupDialog_Wrapper(LanguageManager.Instance().GetTextById("static.netError"),
                 LanguageManager.Instance().GetTextById("static.netErrorTip"),
                 "ConfigManager", "StartCheckVersion", string.Empty);
            BlockManager.Instance().CloseBlock();
            return;
        }

        string url = ClientConfigUrl + Consts.VersionFile + "?p=" + Utility.GetNowUTC().ToString();
        wwwReq = new WWW(url);
        // The stored version is passed into the coroutine, which compares it with the number the
        // server returns.
        StartCoroutine(WaitForRequestVersion(wwwReq, storedVersion));
        bIsChecking = true;
        pendingCheck = CheckVersion;

        BlockManager.Instance().Unblock();
        BlockManager.Instance().BlockForever();
        BlockManager.Instance().SetLoadingText("loading.loadingConfigFiles");
    }

    /// <summary>
    /// Text of the version just downloaded; empty means the tables came from local files and
    /// nothing is written. ConfigLoaded writes it only after every table has loaded, so an
    /// interrupted download leaves the old stored version and the next run downloads again.
    /// </summary>
    static string versionText = string.Empty;

    /// <summary>
    /// Picks the table source from the stored and received versions. Example: stored 12 and
    /// received 13 downloads all tables; received 12 or 11 loads local copies; received 0 always
    /// downloads; stored -1 downloads for any positive number.
    /// </summary>
    IEnumerator WaitForRequestVersion(WWW www, int versionNum)
    {
        yield return www;

        // A request the watchdog has replaced is left to the newer one.
        if (www != wwwReq)
            yield break;
        if (www.error == null)
        {
            bIsChecking = false;
            Debug.Log("Stored version: " + versionNum + ". Got version: " + www.text.Trim());

            // HTML, or a body that is not a number, counts as a failed attempt and retries through
            // CheckVersion, which counts against MAX_CHECK_TIMES.
            int gotVersion;
            if (www.text.IndexOf("<html>") != -1 || !int.TryParse(www.text.Trim(), out gotVersion))
            {
                Debug.LogWarning("Recv html. WWW Text: " + www.text + ". File: " + Consts.VersionFile);
                CheckVersion();
            }
            else if (versionNum < gotVersion || gotVersion == 0)
            {
                // Kept for ConfigLoaded, which writes it to the version file once every table has
                // arrived.
                versionText = www.text;
                LoadConfigFromUrl();
            }
            else
            {
                // A version downloaded for another server in this session is not written here.
                versionText = string.Empty;
                LoadConfigFromLocal();
            }
            Utility.DebugStr("Receive web file: " + Consts.VersionFile);
            yield break;
        }
        else
        {
            if (www != null)
            {
                Debug.LogWarning("WWW url: " + www.url + ". error: " + www.error);
                CheckVersion();
            }
        }
    }
    /// <summary>
    /// Each accessor below looks up its registered ConfigSet by index and casts the config to the
    /// expected type; results reflect whatever the last load pass put into that table.
    /// </summary>
    public System.Collections.Hashtable AllItems
    {
        get
        {
            ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Item] as ConfigSet;
            ItemConfig cfg = cfgSet.config as ItemConfig;
            return cfg.AllItems;
        }
    }

    public QuadeNo.SItemTemplate GetItemTemplate(uint dwItemId)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Item] as ConfigSet;
        ItemConfig cfg = cfgSet.config as ItemConfig;
        return cfg.GetItemTemplate(dwItemId);
    }
    public System.Collections.ArrayList AllCombinWhite
    {
        get
        {
            ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Item] as ConfigSet;
            ItemConfig cfg = cfgSet.config as ItemConfig;
            return cfg.AllCombinWhite;
        }
    }
    public System.Collections.ArrayList AllCombinGreen
    {
        get
        {
            ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Item] as ConfigSet;
            ItemConfig cfg = cfgSet.config as ItemConfig;
            return cfg.AllCombinGreen;
        }
    }
    public System.Collections.ArrayList AllCombinBlue
    {
        get
        {
            ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Item] as ConfigSet;
            ItemConfig cfg = cfgSet.config as ItemConfig;
            return cfg.AllCombinBlue;
        }
    }
    public System.Collections.ArrayList AllCombinPurpose
    {
        get
        {
            ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Item] as ConfigSet;
            ItemConfig cfg = cfgSet.config as ItemConfig;
            return cfg.AllCombinPurpose;
        }
    }

    public System.Collections.Hashtable AllGems
    {
        get
        {
            ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Gem] as ConfigSet;
            GemConfig cfg = cfgSet.config as GemConfig;
            return cfg.AllGems;
        }
    }

    public QuadeNo.SGemInfo GetGemTemplate(uint dwGemId)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Gem] as ConfigSet;
        GemConfig cfg = cfgSet.config as GemConfig;
        return cfg.GetGemTemplate(dwGemId);
    }

    public QuadeNo.SGemInfo GetGemTemplateByAppleIAPId(string appleIAPID)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Gem] as ConfigSet;
        GemConfig cfg = cfgSet.config as GemConfig;
        return cfg.GetGemTemplateByAppleID(appleIAPID);
    }

    public QuadeNo.SGemInfo GetGemTemplateByElvevexId(uint dwElvevexId)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Gem] as ConfigSet;
        GemConfig cfg = cfgSet.config as GemConfig;
        return cfg.GetGemTemplateByElvevexID(dwElvevexId);
    }

    public QuadeNo.SSkillTemplate GetSkillById(uint dwTemplateId)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Skill] as ConfigSet;
        SkillConfig cfg = cfgSet.config as SkillConfig;
        return cfg.GetTemplateById(dwTemplateId);
    }

    public QuadeNo.SSkillLevelInfo GetSkillLevel(uint dwTemplateId, uint dwLayer)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Skill] as ConfigSet;
        SkillConfig cfg = cfgSet.config as SkillConfig;
        return cfg.GetSkillLevel(dwTemplateId, dwLayer);
    }

    public System.Collections.Hashtable AllSkills
    {
        get
        {
            ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Skill] as ConfigSet;
            SkillConfig cfg = cfgSet.config as SkillConfig;
            return cfg.AllSkills;
        }
    }

    public QuadeNo.SQuestTaskTemplate GetQuestTaskById(uint dwTaskId)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_QuestTask] as ConfigSet;
        QuestTaskConfig cfg = cfgSet.config as QuestTaskConfig;
        return cfg.GetQuestTaskById((uint)dwTaskId);
    }

    public System.Collections.Hashtable AllQuestTasks
    {
        get
        {
            ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_QuestTask] as ConfigSet;
            QuestTaskConfig cfg = cfgSet.config as QuestTaskConfig;
            return cfg.AllQuestTasks;
        }
    }

    public QuadeNo.SDailyTaskTemplate GetDailyTaskById(uint dwTaskId)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_DailyTask] as ConfigSet;
        DailyTaskConfig cfg = cfgSet.config as DailyTaskConfig;
        return cfg.GetDailyTaskById(dwTaskId);
    }

    public QuadeNo.SExpTemplate GetExpById(ushort wLevel)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Exp] as ConfigSet;
        ExpConfig cfg = cfgSet.config as ExpConfig;
        return cfg.GetExpById(wLevel);
    }

    /// <summary>
    /// Sums the experience needed for levels 0 to wLevel - 1, skipping levels with no template.
    /// Example: wLevel 3 adds the dwNeedExp of levels 0, 1 and 2; wLevel 0 returns 0.
    /// </summary>
    public ulong GetTotalExpById(ushort wLevel)
    {
        QuadeNo.SExpTemplate temp;
        ulong totaltemp = 0;
        for (ushort i = 0; i < wLevel; i++)
        {
            temp = this.GetExpById(i);
            if (temp == null)
            {
                totaltemp = totaltemp;
            }
            else
            {
                totaltemp += temp.dwNeedExp;
            }
        }

        return totaltemp;
    }

    public System.Collections.Hashtable AllEquips
    {
        get
        {
            ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Equip] as ConfigSet;
            EquipConfig cfg = cfgSet.config as EquipConfig;
            return cfg.AllEquips;
        }
    }

    public QuadeNo.SEquipTemplate GetEquipTemplate(uint dwEquipId)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Equip] as ConfigSet;
        EquipConfig cfg = cfgSet.config as EquipConfig;
        return cfg.GetEquipTemplate(dwEquipId);
    }

    public System.Collections.ArrayList GetStoreArmsById(int storeId)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Equip] as ConfigSet;
        EquipConfig cfg = cfgSet.config as EquipConfig;
        return cfg.GetStoreArmsById(storeId);
    }

    public System.Collections.ArrayList GetStoreArmorsById(int storeId)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Equip] as ConfigSet;
        EquipConfig cfg = cfgSet.config as EquipConfig;
        return cfg.GetStoreArmorsById(storeId);
    }

    public QuadeNo.SMonsterTemplate GetMonsterById(uint monsterId)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Monster] as ConfigSet;
        MonsterConfig cfg = cfgSet.config as MonsterConfig;

        return cfg.GetMonsterTemplate(monsterId);
    }

    public System.Collections.ArrayList AllShopItems
    {
        get
        {
            ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Shops] as ConfigSet;
            ShopConfig cfg = cfgSet.config as ShopConfig;
            return cfg.AllShopItems;
        }
    }

    /// <summary>
    /// Linear scan of the shop list; each element is unboxed as uint, so the list must hold uint
    /// values.
    /// </summary>
    public bool HaveThisShopItem(uint itemId)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Shops] as ConfigSet;
        ShopConfig cfg = cfgSet.config as ShopConfig;
        foreach (uint ItemID in cfg.AllShopItems)
        {
            if (itemId == ItemID)
            {
                return true;
            }
        }

        return false;
    }

    public QuadeNo.ErrorsInfo GetErrorByserialNumber(uint serialNumber)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Errors] as ConfigSet;
        ErrorsConfig cfg = cfgSet.config as ErrorsConfig;
        return cfg.GetInfoByserialNumber(serialNumber);
    }

    public System.Collections.Hashtable AAllDailyRewards
    {
        get
        {
            ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Dailyrewards] as ConfigSet;
            DailyRewardsConfig cfg = cfgSet.config as DailyRewardsConfig;
            return cfg.AllDailyRewards;
        }
    }

    public QuadeNo.SDailyRewardTemplate GetDailyRewardTemplate(byte byDays)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Dailyrewards] as ConfigSet;
        DailyRewardsConfig cfg = cfgSet.config as DailyRewardsConfig;
        return cfg.GetDailyRewardTemplate(byDays);
    }

    public QuadeNo.SFakeRoleTemplate GetFakeRoleTemplate(uint roleId)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_FakeRole] as ConfigSet;
        FakeRoleConfig cfg = cfgSet.config as FakeRoleConfig;
        return cfg.GetFakeRoleById(roleId);
    }

    public QuadeNo.SGuildTemplate GetGuildTemplate(ushort level)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Guild] as ConfigSet;
        GuildConfig cfg = cfgSet.config as GuildConfig;
        return cfg.GetGuildByLevel(level);
    }

    public ushort GetMaxGuildLevel()
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Guild] as ConfigSet;
        GuildConfig cfg = cfgSet.config as GuildConfig;
        return cfg.maxGuildLevel;
    }

    public System.Collections.Hashtable AllGuildTasks
    {
        get
        {
            ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_GuildTask] as ConfigSet;
            GuildTaskConfig cfg = cfgSet.config as GuildTaskConfig;
            return cfg.AllGuildTasks;
        }
    }

    public QuadeNo.SGuildTaskTemplate GetGuildTaskTemplate(uint taskId)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_GuildTask] as ConfigSet;
        GuildTaskConfig cfg = cfgSet.config as GuildTaskConfig;
        return cfg.GetGuildTaskById(taskId);
    }

    /// <summary>
    /// Forge templates are read from the equip table, not from a table of their own.
    /// </summary>
    public QuadeNo.SForgeTemplate GetForgeTemplate(int forgeId)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Equip] as ConfigSet;
        EquipConfig cfg = cfgSet.config as EquipConfig;
        return cfg.GetForgeById(forgeId);
    }

    /// <summary>
    /// Returns the const table object itself, so callers read whichever values they need from it.
    /// </summary>
    public ConstConfig GetConsts
    {
        get
        {
            ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Const] as ConfigSet;
            ConstConfig cfg = cfgSet.config as ConstConfig;
            return cfg;
        }
    }

    public System.Collections.Hashtable AllMer
    {
        get
        {
            ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_EnlargeMercenary] as ConfigSet;
            EnlargeMercenaryConfig cfg = cfgSet.config as EnlargeMercenaryConfig;
            return cfg.AllEnlargeMer;
        }
    }

    public QuadeNo.SEnlargeMercenary GetMerTemplate(uint merId)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_EnlargeMercenary] as ConfigSet;
        EnlargeMercenaryConfig cfg = cfgSet.config as EnlargeMercenaryConfig;
        return cfg.GetMerById(merId);
    }

    public System.Collections.Hashtable AllMerByGem
    {
        get
        {
            ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_EnlargeMercenaryByGem] as ConfigSet;
            QuadeNo.EnlargeMercenaryByGemConfig cfg = cfgSet.config as QuadeNo.EnlargeMercenaryByGemConfig;
            return cfg.AllEnlargeMerByGem;
        }
    }

    public QuadeNo.SEnlargeMercenaryByGem GetMerByGemTemplate(uint merId)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_EnlargeMercenaryByGem] as ConfigSet;
        QuadeNo.EnlargeMercenaryByGemConfig cfg = cfgSet.config as QuadeNo.EnlargeMercenaryByGemConfig;
        return cfg.GetMerById(merId);
    }

    public int GetRandomInstanceMonsterNameIndex()
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_InstanceMonsterName] as ConfigSet;
        FBMonsterNameConfig cfg = cfgSet.config as FBMonsterNameConfig;
        return cfg.GetRandomMonsterNameTemplateIndex();
    }

    public QuadeNo.SFBMonsterNameTemplate GetInstanceMonsterNameTemplateByIndex(int index)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_InstanceMonsterName] as ConfigSet;
        FBMonsterNameConfig cfg = cfgSet.config as FBMonsterNameConfig;
        return cfg.GetInstanceMonsterNameTemplate(index);
    }

    public QuadeNo.SFBMonsterTemplate GetFBMonsterById(uint fbMonsterId)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_InstanceMonster] as ConfigSet;
        FBMonsterConfig cfg = cfgSet.config as FBMonsterConfig;

        return cfg.GetFBMonsterTemplate(fbMonsterId);
    }

    public System.Collections.Hashtable AllHonorShop
    {
        get
        {
            ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_HonorShop] as ConfigSet;
            HonorConfig cfg = cfgSet.config as HonorConfig;
            return cfg.AllHonorShop;
        }
    }

    public ArrayList AllHonorShopArrayList
    {
        get
        {
            ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_HonorShop] as ConfigSet;
            HonorConfig cfg = cfgSet.config as HonorConfig;
            return cfg.AllHonorShopArrayList;
        }
    }

    public QuadeNo.SHonorShopInfo GetHonorShopInfoById(uint itemId)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_HonorShop] as ConfigSet;
        HonorConfig cfg = cfgSet.config as HonorConfig;
        return cfg.GetHonorShopInfoById(itemId);
    }

    public System.Collections.Hashtable AllTargetInfo
    {
        get
        {
            ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_DailyTarget] as ConfigSet;
            TargetConfig cfg = cfgSet.config as TargetConfig;
            return cfg.AllTargetInfo;
        }
    }

    public QuadeNo.STargetInfo GetTarGetInfoById(uint targetId)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_DailyTarget] as ConfigSet;
        TargetConfig cfg = cfgSet.config as TargetConfig;
        return cfg.GetTargetInfoById(targetId);
    }

    public System.Collections.Hashtable AllActivities
    {
        get
        {
            ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_ActivitiesInfo] as ConfigSet;
            ActivitiesConfig cfg = cfgSet.config as ActivitiesConfig;
            return cfg.ActivityInfo;
        }
    }

    public int GetEPRecoveryGemByTimes(int times)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_EPRecovery] as ConfigSet;
        EPRecoveryConfig cfg = cfgSet.config as EPRecoveryConfig;
        return cfg.GetEPRecoveryById(times);
    }

    public int TodayMaxEPRecoverTimes()
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_EPRecovery] as ConfigSet;
        EPRecoveryConfig cfg = cfgSet.config as EPRecoveryConfig;
        return cfg.TodayMaxTimes;
    }

    public QuadeNo.SGoldChargeTemplate GetGoldChargeByTimes(int times)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_GoldCharge] as ConfigSet;
        GoldChargeConfig cfg = cfgSet.config as GoldChargeConfig;
        return cfg.GetGoldChargeByTimes(times);
    }
    public QuadeNo.SPropertyTemplate GetPropertyByTimes(int times)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Property] as ConfigSet;
        PropertyConfig cfg = cfgSet.config as PropertyConfig;
        return cfg.GetPropertyByTimes(times);
    }
    public int TodayMaxGoldChargeTimes()
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_GoldCharge] as ConfigSet;
        GoldChargeConfig cfg = cfgSet.config as GoldChargeConfig;
        return cfg.TodayMaxTimes;
    }

    public QuadeNo.SRankBonusTemplate GetRankBonusByRank(int rank)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_RankBonus] as ConfigSet;
        RankBonusConfig cfg = cfgSet.config as RankBonusConfig;
        return cfg.GetRankBonusByRank(rank);
    }

    public QuadeNo.SWorldBossBonusTemplate GetWorldBossBonusByRank(int rank)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_WorldBossRankBonus] as ConfigSet;
        WorldBossBonusConfig cfg = cfgSet.config as WorldBossBonusConfig;
        return cfg.GetWorldBossBonusByRank(rank);
    }

    public QuadeNo.SWorldMonsterTemplate GetWorldMonsterById(uint id)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_WorldMonster] as ConfigSet;
        WorldMonsterConfig cfg = cfgSet.config as WorldMonsterConfig;
        return cfg.GetWorldMonsterTemplate(id);
    }

    /// <summary>
    /// Hands the caller's list to the gambling icon table by reference.
    /// </summary>
    public void GetAllGamblingIcons(ref List<uint> allIcons)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_GamblingIcon] as ConfigSet;
        GamblingIconConfig cfg = cfgSet.config as GamblingIconConfig;
        cfg.GetAllGamblingIconIds(ref allIcons);
    }

    public QuadeNo.SGamblingIconTemplate GetGamblingIconById(uint id)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_GamblingIcon] as ConfigSet;
        GamblingIconConfig cfg = cfgSet.config as GamblingIconConfig;
        return cfg.GetGamblingIconTemplateById(id);
    }

    public bool GetGamblingIconIdsByTimes(uint times, ref List<uint> allIcons)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_GamblingIcon] as ConfigSet;
        GamblingIconConfig cfg = cfgSet.config as GamblingIconConfig;
        return cfg.GetGamblingIconIdsByTimes(times, ref allIcons);
    }

    public QuadeNo.SGamblingTemplate GetGamblingById(uint id)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_Gambling] as ConfigSet;
        GamblingConfig cfg = cfgSet.config as GamblingConfig;
        return cfg.GetGamblingTemplateById(id);
    }

    public QuadeNo.SHighGamblingTemplate GetHighGamblingById(uint id)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_HighGambling] as ConfigSet;
        HighGamblingConfig cfg = cfgSet.config as HighGamblingConfig;
        return cfg.GetHighGamblingTemplateById(id);
    }

    public System.Collections.ArrayList AllFilterItems
    {
        get
        {
            ConfigSet cfgSet = configSetHashtable[ConfigIndex.CongigIdx_Filter] as ConfigSet;
            FilterConfig cfg = cfgSet.config as FilterConfig;
            return cfg.AllFilterItems;
        }
    }

    public QuadeNo.SNewGuildWarBonusTemplate GetNewGuildWarBonusByRank(int rank)
    {
        ConfigSet cfgSet = configSetHashtable[ConfigIndex.ConfigIdx_NewGuildWarRankBonus] as ConfigSet;
        NewGuildWarBonusConfig cfg = cfgSet.config as NewGuildWarBonusConfig;
        return cfg.GetNewGuildWarBonusByRank(rank);
    }
    /// <summary>
    /// Keys of configSetHashtable; the static constructor registers exactly one ConfigSet for each
    /// of these 33 values, and that total is how many finished tables ConfigLoaded waits for.
    /// </summary>
    public enum ConfigIndex
    {
        ConfigIdx_Item,
        ConfigIdx_Equip,
        ConfigIdx_Skill,
        ConfigIdx_QuestTask,
        ConfigIdx_DailyTask,
        ConfigIdx_Exp,
        ConfigIdx_Monster,
        ConfigIdx_Shops,
        ConfigIdx_Errors,
        ConfigIdx_Dailyrewards,
        ConfigIdx_FakeRole,
        ConfigIdx_Gem,
        ConfigIdx_Guild,
        ConfigIdx_GuildTask,
        ConfigIdx_Const,
        ConfigIdx_EnlargeMercenary,
        ConfigIdx_InstanceMonster,
        ConfigIdx_InstanceMonsterName,
        ConfigIdx_HonorShop,
        ConfigIdx_DailyTarget,
        ConfigIdx_ActivitiesInfo,
        ConfigIdx_EPRecovery,
        ConfigIdx_GoldCharge,
        ConfigIdx_RankBonus,
        ConfigIdx_WorldMonster,
        ConfigIdx_Property,
        ConfigIdx_EnlargeMercenaryByGem,
        ConfigIdx_GamblingIcon,
        ConfigIdx_Gambling,
        CongigIdx_Filter,
        ConfigIdx_HighGambling,
        ConfigIdx_WorldBossRankBonus,
        ConfigIdx_NewGuildWarRankBonus,
    }

    /// <summary>
    /// Static, so the tables are registered once per process and shared by every instance.
    /// </summary>
    static Hashtable configSetHashtable = new Hashtable();

    /// <summary>
    /// Runs before the class is first used and registers every table with its parser object and
    /// file name. A new table needs an enum value, a block here and its accessors; ConfigLoaded's
    /// target follows the table count by itself.
    /// </summary>
    static ConfigInstance()
    {
        ConfigSet cfgSet = null;

        //item config
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_Item;
        cfgSet.config = new ItemConfig();
        cfgSet.configFile = "item.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //equip
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_Equip;
        cfgSet.config = new EquipConfig();
        cfgSet.configFile = "equip.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //skill
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_Skill;
        cfgSet.config = new SkillConfig();
        cfgSet.configFile = "skill.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //questtask
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_QuestTask;
        cfgSet.config = new QuestTaskConfig();
        cfgSet.configFile = "questtask.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //dailytask
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_DailyTask;
        cfgSet.config = new DailyTaskConfig();
        cfgSet.configFile = "dailytask.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_Exp;
        cfgSet.config = new ExpConfig();
        cfgSet.configFile = "exp.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_Monster;
        cfgSet.config = new MonsterConfig();
        cfgSet.configFile = "monster.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //shops
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_Shops;
        cfgSet.config = new ShopConfig();
        cfgSet.configFile = "shops.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //errors
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_Errors;
        cfgSet.config = new ErrorsConfig();
        cfgSet.configFile = "errors.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //dailyrewards
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_Dailyrewards;
        cfgSet.config = new DailyRewardsConfig();
        cfgSet.configFile = "dailyrewards.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //fakeRole
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_FakeRole;
        cfgSet.config = new FakeRoleConfig();
        cfgSet.configFile = "fakerole.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //Gem
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_Gem;
        cfgSet.config = new GemConfig();
        cfgSet.configFile = "gem.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //guild
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_Guild;
        cfgSet.config = new GuildConfig();
        cfgSet.configFile = "guild.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //guildtask
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_GuildTask;
        cfgSet.config = new GuildTaskConfig();
        cfgSet.configFile = "guildtask.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //ConstConfig
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_Const;
        cfgSet.config = new ConstConfig();
        cfgSet.configFile = "const.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //EnlargeMercenary
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_EnlargeMercenary;
        cfgSet.config = new EnlargeMercenaryConfig();
        cfgSet.configFile = "enlargemecenary.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //FBMonsterConfig
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_InstanceMonster;
        cfgSet.config = new FBMonsterConfig();
        cfgSet.configFile = "instancemonster.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //FBMonsterName
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_InstanceMonsterName;
        cfgSet.config = new FBMonsterNameConfig();
        cfgSet.configFile = "instancemonstername.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //HonorShop
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_HonorShop;
        cfgSet.config = new HonorConfig();
        cfgSet.configFile = "honorshops.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_DailyTarget;
        cfgSet.config = new TargetConfig();
        cfgSet.configFile = "dailytargetname.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;
        //Activities
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_ActivitiesInfo;
        cfgSet.config = new ActivitiesConfig();
        // The only table with an .xml file name; its config object is still fed the file text or
        // path through the same calls as the others.
        cfgSet.configFile = "activity.xml";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //EpRecover
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_EPRecovery;
        cfgSet.config = new EPRecoveryConfig();
        cfgSet.configFile = "eprecover.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //GoldCharge
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_GoldCharge;
        cfgSet.config = new GoldChargeConfig();
        cfgSet.configFile = "goldcharge.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //RankBonus
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_RankBonus;
        cfgSet.config = new RankBonusConfig();
        cfgSet.configFile = "Rankbonus.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //WorldMonster
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_WorldMonster;
        cfgSet.config = new WorldMonsterConfig();
        cfgSet.configFile = "worldmonster.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //Property
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_Property;
        cfgSet.config = new PropertyConfig();
        cfgSet.configFile = "buypoints.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //EnlargeMercenaryByGem
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_EnlargeMercenaryByGem;
        cfgSet.config = new QuadeNo.EnlargeMercenaryByGemConfig();
        cfgSet.configFile = "gemenlargemecenary.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //GamblingIcon
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_GamblingIcon;
        cfgSet.config = new GamblingIconConfig();
        cfgSet.configFile = "gumblingicon.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //Gambling
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_Gambling;
        cfgSet.config = new GamblingConfig();
        cfgSet.configFile = "gumbling.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //Filter
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.CongigIdx_Filter;
        cfgSet.config = new FilterConfig();
        cfgSet.configFile = "filter.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //HighGambling
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_HighGambling;
        cfgSet.config = new HighGamblingConfig();
        cfgSet.configFile = "highGumbling.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //WorldBossRankBonus
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_WorldBossRankBonus;
        cfgSet.config = new WorldBossBonusConfig();
        cfgSet.configFile = "WorldBossRankbonus.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;

        //NewGuildWarRankBonus
        cfgSet = new ConfigSet();
        cfgSet.idx = ConfigIndex.ConfigIdx_NewGuildWarRankBonus;
        cfgSet.config = new NewGuildWarBonusConfig();
        cfgSet.configFile = "guildrankbonus.txt";
        configSetHashtable[cfgSet.idx] = cfgSet;
    }

    /// <summary>
    /// Signature that matches WaitForRequestConfig.
    /// </summary>
    public delegate IEnumerator ConfigRequst(WWW req, string fileName, QuadeNo.QuadeNoConfigBase config);
    /// <summary>
    /// Tables finished in the current load pass; each load method resets it at the start of its
    /// pass.
    /// </summary>
    private static int configLoaded = 0;
    /// <summary>
    /// Called once per finished table. When the count reaches the number of registered tables, the
    /// blocker is released, the version text is written if one was downloaded, and the socket
    /// connects to serverIP:serverPort. Example: with 33 tables the 33rd call does this; a table
    /// that never finishes keeps it from running.
    /// </summary>
    private static void ConfigLoaded()
    {
        configLoaded++;
        if (configLoaded >= configSetHashtable.Count)
        {
            BlockManager.Instance().Unblock();
            if (versionText != string.Empty)
            {
                string versionFile = Consts.VersionFile;
                ConfigInstance.WriteTxtFromText(versionText, versionFile);
            }
            Debug.Log(serverIP + ":" + serverPort);
            CSocket.Instance().Connect(serverIP, serverPort);
        }
    }

    /// <summary>
    /// Starts one download per registered table at once; the order in which they finish does not
    /// matter because ConfigLoaded only counts them.
    /// </summary>
    public void LoadConfigFromUrl()
    {
        configLoaded = 0;

        foreach (ConfigSet cfgSet in configSetHashtable.Values)
        {
            // The timestamp query keeps each table request distinct from earlier ones.
            string url = ClientConfigUrl + cfgSet.configFile + "?p=" + Utility.GetNowUTC().ToString();
            Debug.Log("from url:" + url);
            WWW www = new WWW(url);
            StartCoroutine(WaitForRequestConfig(www, cfgSet.configFile, cfgSet.config));
        }
    }

    /// <summary>
    /// Handles one table download. A good body is cached to the server's config folder and then
    /// parsed; a parse failure is logged but still counts as finished. An HTML body or a network
    /// error starts a fresh request for the same file, with no attempt limit and no watchdog.
    /// </summary>
    IEnumerator WaitForRequestConfig(WWW www, string fileName, QuadeNo.QuadeNoConfigBase config)
    {
        yield return www;
        // Rebuilt here with a new timestamp, for use by the retry request.
        string url = ClientConfigUrl + fileName + "?p=" + Utility.GetNowUTC().ToString();
        if (www.error == null)
        {
            if (www.text.IndexOf("<html>") != -1)
            {
                Debug.LogWarning("Recv html. WWW Text: " + www.text + ". File: " + fileName);
                WWW request = new WWW(url); //重新获取
                StartCoroutine(WaitForRequestConfig(request, fileName, config));
            }
            else
            {
                // Caching before parsing means the local copy is written even when its parsing
                // fails.
                WriteTxtFromText(www.text, fileName);

                if (!config.LoadConfigFromText(www.text))
                {
                    Debug.LogError("Load failed: " + fileName);
                }
                Utility.DebugStr("Receive web file: " + fileName);
                ConfigLoaded();
            }
        }
        else
        {
            Debug.LogWarning("Get file: " + url + ". WWW Error: " + www.error);
            WWW request = new WWW(url); //重新获取
            StartCoroutine(WaitForRequestConfig(request, fileName, config));
        }
    }

    /// <summary>
    /// Loads each table from the server's cached file; a missing file, or one whose load throws, is
    /// downloaded instead, so each table reaches ConfigLoaded by one path or the other.
    /// </summary>
    public void LoadConfigFromLocal()
    {
        configLoaded = 0;
        string dir = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/";
        string folder = dir + Consts.ConfigPath;
        Debug.Log("Local directory: " + folder);

        foreach (ConfigSet cfgSet in configSetHashtable.Values)
        {
            // The URL is built up front for the download fallback.
            string url = ClientConfigUrl + cfgSet.configFile + "?p=" + Utility.GetNowUTC().ToString();
            Debug.Log("from local. url:" + url);
            string path = folder + cfgSet.configFile;
            if (File.Exists(path))
            {
                try
                {
                    cfgSet.config.LoadConfigFromFile(path);
                    ConfigLoaded();
                }
                catch (Exception e)
                {
                    Debug.LogError("Load local file exception: " + e.ToString());
                    WWW www = new WWW(url);
                    StartCoroutine(WaitForRequestConfig(www, cfgSet.configFile, cfgSet.config));
                }
            }
            else
            {
                WWW www = new WWW(url);
                StartCoroutine(WaitForRequestConfig(www, cfgSet.configFile, cfgSet.config));
            }
        }
    }

    /// <summary>
    /// Returns the instance registered by the first Awake, or null before any Awake has run.
    /// </summary>
    public static ConfigInstance Instance()
    {
        return instance;
    }
}
