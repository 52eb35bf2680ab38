/*
 * Runs a settings panel whose buttons are found by name through a SpriteLink in Start. The music
 * and sound toggles flip SystemConfig flags and turn SoundManager output on or off, and SetInfo
 * copies those flags back onto the toggles. The help button downloads an XML FAQ while input is
 * blocked, removes a leading byte-order mark and fills an FAQ dialog. That dialog's own help
 * button closes it, pops the panel and opens the help menu. The feedback button calls a native FAQ
 * on some device platforms and otherwise pushes a feedback prefab through MoveManager.
 */
using System;
using System.IO;
using System.Xml;
using UnityEngine;
using System.Collections;

public class SystemPanel : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, and every button field below is read through it, so SetInfo and the click
    /// handlers need Start to have run first.
    /// </summary>
    SpriteLink spriteLink;
    UIStateToggleBtn musicBtn;
    UIStateToggleBtn soundBtn;
    UIStateToggleBtn animationBtn;
    UIButton feedbackBtn;

    GameObject faqObj;
    string faqText;

    GameObject helpObj;

    /// <summary>
    /// Set in Awake, and the last panel to wake overwrites it; stays null until one has woken.
    /// </summary>
    static SystemPanel instance = null;
    public static SystemPanel Instance() { return instance; }

    void Awake()
    {
        instance = this;

        this.transform.localPosition = new Vector3(0, 0, -400);
    }

    void Start()
    {
        spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;

        musicBtn = spriteLink.GetStateToggleBtn("musicBtn");
        musicBtn.scriptWithMethodToInvoke = this;
        musicBtn.methodToInvoke = "onClickMusicBtn";
        soundBtn = spriteLink.GetStateToggleBtn("soundBtn");
        soundBtn.scriptWithMethodToInvoke = this;
        soundBtn.methodToInvoke = "onClickSoundBtn";

        animationBtn = spriteLink.GetStateToggleBtn("animationBtn");
        // Hidden together with its children.
        animationBtn.gameObject.SetActiveRecursively(false);

        UIButton closeBtn = spriteLink.GetButton("closeBtn");
        // The close button goes to MoveManager instead of a handler in this class.
        MoveManager.Instance().AddCloseBtn(closeBtn);

        UIButton helpBtn = spriteLink.GetButton("helpBtn");
        helpBtn.scriptWithMethodToInvoke = this;
        helpBtn.methodToInvoke = "OnClickFaqAndHelp";
        feedbackBtn = spriteLink.GetButton("faqBtn");
        // Unlike the string-invoked buttons, this one uses a delegate that passes the sender,
        // which OnClickFaq casts back to UIButton.
        EZValueChangedDelegate del = OnClickFaq;
        feedbackBtn.SetValueChangedDelegate(del);

        SetInfo();
    }

    public void SetInfo()
    {
        // State 0 means on and 1 means off, so music on gives state 0.
        musicBtn.SetToggleState(SystemConfig.Instance().IsMusicOn ? 0 : 1);
        soundBtn.SetToggleState(SystemConfig.Instance().IsSoundOn ? 0 : 1);
    }

    public void onClickMusicBtn()
    {
        // The flag is flipped and then read again to choose the call, so true becomes false and
        // TurnOffMusic runs.
        bool oldValue = SystemConfig.Instance().IsMusicOn;
        SystemConfig.Instance().IsMusicOn = !oldValue;
        if (SystemConfig.Instance().IsMusicOn) { SoundManager.Instance().TurnOnMusic(); }
        else { SoundManager.Instance().TurnOffMusic(); }
    }

    public void onClickSoundBtn()
    {
        bool oldValue = SystemConfig.Instance().IsSoundOn;
        SystemConfig.Instance().IsSoundOn = !oldValue;
        if (SystemConfig.Instance().IsSoundOn) { SoundManager.Instance().TurnOnSound(); }
        else { SoundManager.Instance().TurnOffSound(); }
    }

    /// <summary>
    /// Only the config flag changes here; no sound call follows.
    /// </summary>
    public void onClickAnimationBtn()
    {
        bool oldValue = SystemConfig.Instance().IsAnimOn;
        SystemConfig.Instance().IsAnimOn = !oldValue;
    }

    #region faq
    public void OnClickFaqAndHelp()
    {
        // A non-null faqObj means the dialog was already built, so the download starts only while
        // it is still null.
        if (faqObj)
        {
            return;
        }

        if (faqObj == null)
        {
            LoadXmlForFilling();
        }
    }

    void LoadXmlForFilling()
    {
        string randomGetFromUrl = StoredData.Instance().GetValueByKey(Consts.Store_ClientConfigUrl);
        // The current UTC time in the query makes the URL different on each call.
        string fullUrl = randomGetFromUrl + Consts.FaqFile + "?p=" + Utility.GetNowUTC().ToString();

        WWW www = new WWW(fullUrl);
        StartCoroutine(WaitForRequestFaq(www));
        // Input stays blocked until WaitForRequestFaq unblocks it, and each of its branches calls
        // Unblock.
        BlockManager.Instance().Block();
    }

    IEnumerator WaitForRequestFaq(WWW www)
    {
        yield return www;
        if (www.error == null)
        {
            // A body containing "<html>" is only logged and is never parsed as XML.
            if (www.text.IndexOf("<html>") != -1)
            {
                Debug.LogWarning("Recv html. WWW Text: " + www.text + ". File: " + Consts.FaqFile);
                BlockManager.Instance().Unblock();
            }
            else
            {
                BlockManager.Instance().Unblock();

                string fileText = www.text;

                //解码服务器上乱码的faq.xml文件 
                //当把文件utf-8编码的文件转换成ansi格式后，再utf-8编码是不会乱码的，所以可以尝试现次方法
                byte[] bytes = Utility.StringToBytes(fileText);
                // The copy starts at source index 3, so a 10-byte body gives 7 bytes with Bytes[0]
                // = bytes[3]; fileText is replaced only when the first three bytes match.
                byte[] Bytes = new byte[bytes.Length - 3];//去掉bom头
                if (bytes[0] == 239 && bytes[1] == 187 && bytes[2] == 191)//判断是否是utf-8的bom头编码。
                {
                    for (int i = 0; i < bytes.Length - 3; i++)
                    {
                        Bytes[i] = bytes[i + 3];//把有用的字符幅值给新的字符数组。 
                    }
                    fileText = Utility.BytesToString(Bytes);//将Bytes字符数组转换为String字符串。 
                }

                ParseFaqFile(fileText);
            }
        }
        else
        {
            if (www != null)
            {
                Debug.LogWarning("WWW url: " + www.url + ". error: " + www.error);                
                BlockManager.Instance().Unblock();
            }            
        }
    }

    void ParseFaqFile(string fileText)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(fileText);

        // Only the text of the first /faq/info node is used.
        XmlNode info = doc.SelectSingleNode("/faq/info");
        faqText = info.InnerText;

        if (faqObj == null)
        {
            // Built once, and later parses reuse the same object.
            faqObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_100Faq)) as GameObject;
        }

        SpriteLink spriteLink = faqObj.GetComponent<SpriteLink>();

        // Without a SpriteLink the dialog is neither filled nor shown.
        if (spriteLink == null)
        {
            return;
        }

        SpriteText infoText = spriteLink.GetSpriteText("info");
        LanguageManager.Instance().SetSpriteText(infoText, faqText);

        UIScrollList scroll = spriteLink.GetScroll("faq");
        UIListItemContainer item = spriteLink.GetTransform("container").GetComponent<UIListItemContainer>();
        // The container scans its children before it is added to the scroll list, which then
        // scrolls to item 0.
        item.ScanChildren();
        scroll.AddItem(item);
        scroll.ScrollToItem(0, 0.5f);

        UIButton exitBtn = spriteLink.GetButton("exitBtn");
        // The dialog manager takes the exit button, and the dialog's help button is then rewired
        // to OnClickHelp.
        SecondModuleDialogManager.Instance().ShowCustomModuleDialog(faqObj, exitBtn, null);

        UIButton helpBtn = spriteLink.GetButton("helpBtn");
        helpBtn.scriptWithMethodToInvoke = this;
        helpBtn.methodToInvoke = "OnClickHelp";
    }

    public void OnClickHelp()
    {
        SecondModuleDialogManager.Instance().CloseDialog();
        // Popped through MoveManager so its stack keeps no dead entry; the panel goes when the slide
        // ends, after the help menu below is created.
        MoveManager.Instance().PopShowObj();

        // The help menu is created once; later clicks only close the dialog and pop the panel.
        if (helpObj)
        {
            return;
        }

        if (helpObj == null)
        {
            helpObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_62HelpMainMenu)) as GameObject;
            helpObj.transform.position = new Vector3(0, 0, -920);
        }
    }
    #endregion

    public void OnClickFaq(IUIObject sender)
    {
        UIButton faqButton = sender as UIButton;

        #region Call native method
        // The native path is used only on device builds whose Consts.PLATFORM is one of the listed
        // values, and each branch returns before the feedback prefab.
        if (!Application.isEditor)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (Consts.PLATFORM == EN_PLATFORM.Platform_91 || Consts.PLATFORM == EN_PLATFORM.Platform_91_Test)
                {
                    NativeInterface.Faq91_Wrapper();
                    return;
                }
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                if (Consts.PLATFORM == EN_PLATFORM.Platform_91Android || Consts.PLATFORM == EN_PLATFORM.Platform_360_Android || Consts.PLATFORM == EN_PLATFORM.Platform_ND_Android)
                {
                    // Gets the current Android activity through UnityPlayer and calls its faq91
                    // method.
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    jo.Call("faq91");
                    return;
                }
            }
        }
        #endregion

        // The fallback loads the feedback prefab through LanguageManager and lets MoveManager push
        // it for the button that was clicked.
        GameObject prefab = LanguageManager.Instance().ResourceLoad(Consts.UIPrefabPath + Consts.UI_89Feedback) as GameObject;
        GameObject obj = MoveManager.Instance().PushShowObj(faqButton, prefab);
    }
}
