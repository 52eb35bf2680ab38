/*
 * Tracks purchase order ids that are not yet confirmed, per server and role, and stores them as
 * comma-terminated text files. Every CHECK_TIME seconds Update resends each id in savedOrders to
 * the game server until OnRecvOrderAck removes it. Update also polls a pay-order URL for each id
 * in savedPPOrders and moves successful ones into savedOrders. Init must run after
 * StoredData.NowServerId and the hero's role id are set, because the file paths are built from
 * them; Update does nothing before Init. Every add or remove rewrites the whole file for its set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class OrderManager : MonoBehaviour
{
    private const string ORDER_SAVE_FILE = "order.txt";

    private const string PP_ORDER_SAVE_FILE = "pp_order.txt";

    private static OrderManager instance = null;

    private const float CHECK_TIME = 5.0f;
    /// <summary>
    /// Seconds since the last retry pass; Update subtracts CHECK_TIME so any remainder carries
    /// over.
    /// </summary>
    private float m_Elapse = 0.0f;

    private HashSet<string> savedOrders = new HashSet<string>();

    private HashSet<string> savedPPOrders = new HashSet<string>();

    /// <summary>
    /// Set once by Init; it gates Update and makes later Init calls do nothing.
    /// </summary>
    bool isInited = false;

    void Awake()
    {
        if (instance != null)
        {
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public static OrderManager Instance()
    {
        return instance;
    }

    void Start()
    {
     }

    public void Init()
    {
        if (isInited)
            return;

        isInited = true;
        // Builds GetDataPath() + serverId + "/" + roleId, e.g. server 3 and role 1001 give
        // ".../3/1001/order.txt".
        string folderName = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/"
               + Hero.Instance().m_Info.dwRoleId;
            string fileName = folderName + "/" + ORDER_SAVE_FILE;
            if (File.Exists(fileName))
            {
                LoadOrder(fileName);
            }

        if (Consts.PLATFORM == EN_PLATFORM.Platform_25PP)
        {
            folderName = Utility.GetDataPath() + StoredData.Instance().NowServerId + "/"
               + Hero.Instance().m_Info.dwRoleId;
            fileName = folderName + "/" + PP_ORDER_SAVE_FILE;
            if (File.Exists(fileName))
            {
                PP_LoadOrder(fileName);
            }
        }
    }

    /// <summary>
    /// Text "a, b," splits into "a", " b" and "". Pieces are trimmed and blanks skipped, so the set
    /// gets "a" and "b". Duplicates collapse in the HashSet.
    /// </summary>
    private void LoadOrder(string fileName)
    {
        FileInfo theSourceFile = null;
        StreamReader reader = null;
        string text = string.Empty;

        theSourceFile = new FileInfo(fileName);
        if (theSourceFile != null && theSourceFile.Exists)
        {
            reader = theSourceFile.OpenText();
        }

        if (reader == null)
        {
            Debug.LogError("Reader is null!");
        }
        else
        {
            text = reader.ReadToEnd();
            Debug.Log("Load order file : " + text);
            char[] spliter = { ',' };
            string[] binfo = text.Split(spliter);
            for (int i = 0; i < binfo.Length; i++)
            {
                binfo[i] = binfo[i].Trim();
                if (binfo[i] != System.String.Empty)
                {
                    savedOrders.Add(binfo[i]);
                }
            }
            reader.Close();
        }
    }

    /// <summary>
    /// Creates the server and role folders if missing, then rewrites the file from scratch. Each id
    /// is written followed by a comma, the form LoadOrder reads back.
    /// </summary>
    private void WriteFile()
    {
        string folderName = Utility.GetDataPath() + StoredData.Instance().NowServerId;
        if (!Directory.Exists(folderName))
        {
            Directory.CreateDirectory(folderName);
        }
        string roleFolderName = folderName + "/" + Hero.Instance().m_Info.dwRoleId;
        if (!Directory.Exists(roleFolderName))
        {
            Directory.CreateDirectory(roleFolderName);
        }
        string fileName = folderName + "/" + Hero.Instance().m_Info.dwRoleId + "/" + ORDER_SAVE_FILE;
        Debug.Log("file:" + fileName);
        StreamWriter sw = File.CreateText(fileName);
        foreach (string order in savedOrders)
        {
            sw.Write(order + ",");
        }
        sw.Close();
    }

    /// <summary>
    /// The file is written only when the set actually changes.
    /// </summary>
    private void AddOrder(string orderId)
    {
        if (!savedOrders.Contains(orderId))
        {
            savedOrders.Add(orderId);
            WriteFile();
        }
    }

    private void RemoveOrder(string orderId)
    {
        if (savedOrders.Contains(orderId))
        {
            savedOrders.Remove(orderId);
            WriteFile();
        }
    }

    /// <summary>
    /// The id is recorded before the request goes out, so it is kept on disk across restarts and
    /// resent each pass until acknowledged.
    /// </summary>
    public void SendOrderReq(string orderId)
    {
        AddOrder(orderId);
        PacketBuilder opb = new PacketBuilder();
        GMNetManager.Instance().SendData(opb.CGCheckPurchaseOrderReq(orderId),
            opb.GetPacket());
    }

    public void OnRecvOrderAck(string orderId)
    {
        RemoveOrder(orderId);
    }

    public HashSet<string> PPOrders
    {
        get { return this.savedPPOrders; }
    }

    private void PP_LoadOrder(string fileName)
    {
        FileInfo theSourceFile = null;
        StreamReader reader = null;
        string text = string.Empty;

        theSourceFile = new FileInfo(fileName);
        if (theSourceFile != null && theSourceFile.Exists)
        {
            reader = theSourceFile.OpenText();
        }

        if (reader == null)
        {
            Debug.LogError("Reader is null!");
        }
        else
        {
            text = reader.ReadToEnd();
            Debug.Log("Load pp order file : " + text);
            char[] spliter = { ',' };
            string[] binfo = text.Split(spliter);
            for (int i = 0; i < binfo.Length; i++)
            {
                binfo[i] = binfo[i].Trim();
                if (binfo[i] != System.String.Empty)
                {
                    savedPPOrders.Add(binfo[i]);
                }
            }
            reader.Close();
        }
    }

    private void PP_WriteOrderFile()
    {
        string folderName = Utility.GetDataPath() + StoredData.Instance().NowServerId;
        if (!Directory.Exists(folderName))
        {
            Directory.CreateDirectory(folderName);
        }
        string roleFolderName = folderName + "/" + Hero.Instance().m_Info.dwRoleId;
        if (!Directory.Exists(roleFolderName))
        {
            Directory.CreateDirectory(roleFolderName);
        }
        string fileName = folderName + "/" + Hero.Instance().m_Info.dwRoleId + "/" + PP_ORDER_SAVE_FILE;
        StreamWriter sw = File.CreateText(fileName);
        foreach (string order in savedPPOrders)
        {
            sw.Write(order + ",");
        }
        sw.Close();
    }

    public void PP_AddOrder(string orderId)
    {
        if (!savedPPOrders.Contains(orderId))
        {
            savedPPOrders.Add(orderId);
            PP_WriteOrderFile();
        }
    }

    public void PP_RemoveOrder(string orderId)
    {
        if (savedPPOrders.Contains(orderId))
        {
            savedPPOrders.Remove(orderId);
            PP_WriteOrderFile();
        }
    }

    /// <summary>
    /// Only records the id. The status check happens in Update through SendPaymentCompleteToElvato.
    /// </summary>
    public void SendPPCheckReq(string orderId)
    {
        PP_AddOrder(orderId);
    }

    /// <summary>
    /// Values expected in the "Status" field of the pay-order reply.
    /// </summary>
    public enum PP_Client_Status
    {
        Init_State = 0,
        Success_State = 1,
        Fail_State = 101,
    }

    /// <summary>
    /// Sends one GET per id to the stored base + "billno=" + id. Each coroutine runs only up to its
    /// first yield here, and the set changes after the reply arrives, so this loop does not see
    /// removals.
    /// </summary>
    private void SendPaymentCompleteToElvato()
    {
        foreach (string order in PPOrders)
        {
            if (!string.IsNullOrEmpty(order))
            {
				string elvatoUrl = StoredData.Instance().GetValueByKey(Consts.Store_PayOrderUrl);
                WWW www = new WWW(elvatoUrl + "billno=" + order);
                Debug.Log("Send billno to elvato client notify: " + order);
                StartCoroutine(WaitForRequest_Elvato(www, order));
            }
            else
            {
                Debug.LogError("This shouldn't happen.");
            }
        }
    }

    private IEnumerator WaitForRequest_Elvato(WWW www, string orderId)
    {
        yield return www;

        if (www.error == null)
        {
            Utility.DebugStr("[On Send Elvato return] Converting to json: " + www.text);
            if (string.IsNullOrEmpty(www.text))
            {
                yield break;
            }
            IDictionary res = MiniJSON.jsonDecode(www.text) as IDictionary;
			// With ErrCode 1, Status 0 leaves the id for the next poll, 1 moves it to savedOrders,
			// 101 drops it, and any other value keeps it. Any other ErrCode drops the id. A
			// missing ErrCode, an empty body or a network error keeps it for the next pass.
			if (res["ErrCode"] != null)
            {
                int errorCode = int.Parse(res["ErrCode"].ToString());
				if (errorCode == 1)
                {
					if (res["Status"] == null)
					{
						Utility.DebugStr("[On Send Elvato return] : Status is null.");
						yield break;
					}
					int status = int.Parse(res["Status"].ToString());
                    switch(status) 
                    {
						case (int)PP_Client_Status.Init_State:
							break;
						case (int)PP_Client_Status.Success_State:
							{
								Instance().PP_RemoveOrder(orderId);
								Instance().SendOrderReq(orderId);
								break;
							}
						case (int)PP_Client_Status.Fail_State:
							{
								Instance().PP_RemoveOrder(orderId);
								Debug.LogWarning("PP Order Status is fail!");
								break;
							}
                    }
                }
                else
                {
                    Debug.LogWarning("[KOM Warn] notify to server error: " + errorCode);
                    Instance().PP_RemoveOrder(orderId);
                }
            }
        }
        else
        {
            Debug.LogWarning("WWW Error: " + www.error);
        }
    }

    void Update()
    {
        if (!isInited)
            return;

        m_Elapse += Time.deltaTime;
        if (m_Elapse > CHECK_TIME)
        {
            // For example, 5.3 accumulated seconds trigger a pass and leave 0.3.
            m_Elapse -= CHECK_TIME;
            if (this.savedOrders.Count > 0)
            {
                // SendOrderReq calls AddOrder, which does not change the set for an id already
                // present, so enumerating it here is not disturbed.
                foreach (string order in savedOrders)
                {
                    SendOrderReq(order);
                }
            }
            if (this.savedPPOrders.Count > 0)
            {
                SendPaymentCompleteToElvato();
            }
        }
    }
}
