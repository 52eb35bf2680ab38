/*
 * Handles the recharge button. On the Android platform constant, a click takes a gem id from the
 * first AllGems entry and sends a GET request to the stored order URL with that id and the hero's
 * role id. A coroutine blocks input through BlockManager while it waits, then parses the JSON
 * reply. When RET is 0 on an Android device, it passes the returned ORDER and the role id to the
 * current activity's buyCommodity method.
 */
using System;
using System.Collections;
using UnityEngine;

public class Recharge_DJ : IContainer
{
    private SpriteLink spriteLink;
    private UIButton rechargeBtn;
    /// <summary>
    /// Holds the id from the latest click, and stays 0 if AllGems is empty.
    /// </summary>
    private uint gemId = 0;
    private static IContainer instance;

    private void Awake()
    {
        instance = this;
    }

    public static IContainer Instance()
    {
        return instance;
    }

    private void Start()
    {
        spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
        rechargeBtn = spriteLink.GetButton("rechargeBtn");
        rechargeBtn.scriptWithMethodToInvoke = this;
        rechargeBtn.methodToInvoke = "OnClickRechargeBtn";
    }

    public override void ShowContent()
    {
        base.ShowContent();
    }

    public override void HideContent()
    {
        base.HideContent();
    }

    // 点击充值按钮后
    void OnClickRechargeBtn()
    {
        Hashtable abilities = ConfigInstance.Instance().AllGems;
        // Hashtable enumeration order is unspecified, so "first" is whichever entry comes out
        // first. The break keeps only that entry.
        foreach (DictionaryEntry item in abilities)
        {
            // If the value is not an SGemInfo, the as cast yields null and this line throws.
            gemId = (item.Value as QuadeNo.SGemInfo).dwElvevexId;
            break;
        }
        Debug.Log("gemId:" + gemId);

        int loginType = int.Parse(StoredData.Instance().GetValueByKey(Consts.Store_LoginType));

        string urlStr = StoredData.Instance().GetValueByKey(Consts.Store_CreateOrderUrl);

        if (Consts.PLATFORM == EN_PLATFORM.Platform_DJ_Android)
        {
            string getStr = string.Empty;
            // The query is appended straight to urlStr with no separator, so the stored URL must
            // already end in "?". For example, "...?" with id 5 and role 42 gives
            // "...?id=5&sitemid=42".
            getStr += "id=" + gemId;
            getStr += "&sitemid=" + Hero.Instance().RoleId;

            Debug.Log("Create order, getStr: " + urlStr + getStr);
            WWW www = new WWW(urlStr + getStr);
            // The request runs asynchronously, so the click handler returns at once.
            StartCoroutine(WaitForRequest(www));
        }
    }

    private IEnumerator WaitForRequest(WWW www)
    {
        // Input stays blocked until the reply is handled. Each yield break below unblocks first.
        BlockManager.Instance().Block();

        // Yielding the WWW resumes the coroutine after the download finishes.
        yield return www;

        if (www.error == null)
        {
            if (string.IsNullOrEmpty(www.text))
            {
                Debug.LogError("Elvevex returns nothing.");
                BlockManager.Instance().Unblock();
                yield break;
            }
            Utility.DebugStr("[Gem generate order return] Converting to json: " + www.text);

            IDictionary res = null;

            try
            {
                // The reply must decode to a JSON object, because any other decode result makes
                // this cast throw into the catch.
                res = (IDictionary)MiniJSON.jsonDecode(www.text);
            }
            catch (Exception e)
            {
                Debug.LogError("Return some terrible." + e.ToString());
                BlockManager.Instance().Unblock();
                yield break;
            }

            // RET is converted to text and then parsed, so a numeric 0 and the string "0" both
            // count as success.
            int ret = int.Parse(res["RET"].ToString());

            if (ret != 0)
            {
                string msg = res["MSG"].ToString();
                Debug.LogWarning("Elvevex returns error: " + ret + ". Error msg: " + msg);
                BlockManager.Instance().Unblock();
                yield break;
            }
            // Unblocks before the native purchase call, which happens only on an Android device
            // built with the Android platform constant.
            BlockManager.Instance().Unblock();
            int loginType = int.Parse(StoredData.Instance().GetValueByKey(Consts.Store_LoginType));
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Consts.PLATFORM == EN_PLATFORM.Platform_DJ_Android)
                {
                    // 获得data返回值
                    string order = res["ORDER"].ToString();
                    string roleId = Hero.Instance().RoleId.ToString();
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

                    // Hands the server's order and the role id, both as strings, to the Java
                    // method buyCommodity on the current activity.
                    jo.Call("buyCommodity", order, roleId);
                }

            }
        }
        else
        {
            Debug.LogWarning("WWW Error: " + www.error);
            BlockManager.Instance().Unblock();
        }
    }
}
