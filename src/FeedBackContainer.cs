/*
 * Runs an in-game feedback form that posts to a URL read from StoredData under
 * Consts.Store_FeedbackUrl. Start fills in the player's name and id, clears the three inputs and
 * wires the close and OK buttons. OnClickOK checks the title and body, blocks input through
 * BlockManager and starts ReportFeedback. ReportFeedback signs the form fields with MakeKey, posts
 * them as JSON in an "api" form field and, when the server returns a nonzero fid, opens a second
 * dialog offering a screenshot upload. That dialog leads through OnClickUploadImage and the
 * OnScreenShotPick callback to ReportFeedbackImg, which sends the image tagged with the stored
 * fid.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class FeedBackContainer : IContainer
{
    const string SCREENSHOT_FILENAME = "screenshot.png";

    private SpriteLink spriteLink;
    private UITextField headerTextField;
    private UITextField contentTextField;
    private UITextField contactTextField;
    private UIButton uploadImageBtn;
    /// <summary>
    /// Count of makeKeyInner calls in the current MakeKey run; MakeKey resets it and the walk stops
    /// past 500.
    /// </summary>
    private int joins_counter = 0;
    /// <summary>
    /// Feedback id from the last successful ReportFeedback. ReportFeedbackImg sends it to tie the
    /// picture to that entry, and it stays 0 until one succeeds.
    /// </summary>
    private int fid = 0;
    private GameObject uploadImageGO;


    private static FeedBackContainer instance = null;
    public static FeedBackContainer Instance()
    {
        return instance;
    }

    void Awake()
    {
        // The last instance to wake is the one Instance returns.
        instance = this;
    }

    void Start ()
    {
        spriteLink = gameObject.GetComponent<SpriteLink>();

        SpriteText text = spriteLink.GetSpriteText("name");
        LanguageManager.Instance().SetSpriteText(text, Hero.Instance().Name);

        text = spriteLink.GetSpriteText("uid");
        text.Text = "" + Hero.Instance().RoleId;

        text = spriteLink.GetSpriteText("header");
        // The display text of the three input fields starts empty.
        LanguageManager.Instance().SetSpriteText(text, "");

        text = spriteLink.GetSpriteText("content");
        LanguageManager.Instance().SetSpriteText(text, "");

        text = spriteLink.GetSpriteText("contact");
        LanguageManager.Instance().SetSpriteText(text, "");

        // header field
        headerTextField = spriteLink.GetTextField("header");

        // content field
        contentTextField = spriteLink.GetTextField("content");

        // contact field
        contactTextField = spriteLink.GetTextField("contact");

        // Close btn
        UIButton closeBtn = spriteLink.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(closeBtn);

        // OK btn
        UIButton okBtn = spriteLink.GetButton("okBtn");
        okBtn.scriptWithMethodToInvoke = this;
        // The button invokes OnClickOK by name, so that method's name must stay in step with this
        // string.
        okBtn.methodToInvoke = "OnClickOK";
    }

    public override void HideContent()
    {
        base.HideContent();
    }

    public override void ShowContent()
    {
        base.ShowContent();
    }

    void OnClickOK()
    {
        if (headerTextField == null || contentTextField == null || contactTextField == null)
        {
            return;
        }

        // Title and body are required; the contact field may be empty.
        if (string.IsNullOrEmpty(headerTextField.Text))
        {
            return;
        }

        if (string.IsNullOrEmpty(contentTextField.Text))
        {
            return;
        }

        string url = StoredData.Instance().GetValueByKey(Consts.Store_FeedbackUrl);

        if (string.IsNullOrEmpty(url))
        {
            Debug.LogWarning("Feedback url is empty");
            return;
        }

        // Input stays blocked until ReportFeedback calls Unblock when the request ends.
        BlockManager.Instance().Block();
        StartCoroutine(ReportFeedback());

        RadioButtonTab tab = gameObject.GetComponentInChildren<RadioButtonTab>();
        tab.ShowWhichContainer(0, 1);
    }

    /// <summary>
    /// Builds the string that ReportFeedback signs, restarting the call counter each time. For a
    /// Hashtable it writes "B", then each key in sorted order as key=value. A string value becomes
    /// "BT" + mtKey + the string, and a bool or any other type becomes just "B". Example:
    /// {"ftype":"1","game":"g"} with mtKey "k" gives "Bftype=BTk1game=BTkg".
    /// </summary>
    public string MakeKey(object obj, string mtKey)
    {
        joins_counter = 0;
        return makeKeyInner(obj, mtKey);
    }

    private string makeKeyInner(object obj, string mtKey)
    {
        joins_counter++;

        // Once more than 500 calls have been made in one run, this level returns an empty string,
        // which its caller concatenates as usual.
        if (joins_counter > 500)
        {
            Debug.LogError("Makebe deep recursion attack!");
            return string.Empty;
        }

        string tbSigned = "B";
        Debug.Log("Type:" + obj.GetType());
        if (obj == null)
        {
        }
        else if (obj.GetType() == typeof(bool))
        {
        }
        else if (obj.GetType() == typeof(string))
        {
            tbSigned = tbSigned + "T" + mtKey + (string)obj;
        }
        else if (obj.GetType() == typeof(Hashtable))
        {
            ArrayList keys = new ArrayList(((Hashtable)obj).Keys);
            // Keys are sorted so the same fields always produce the same string, whatever the
            // Hashtable's internal order.
            keys.Sort();
            foreach (string key in keys)
            {
                tbSigned = tbSigned + key.ToString() + "=" + makeKeyInner(((Hashtable)obj)[key], mtKey);
            }
        }
        return tbSigned;
    }

    IEnumerator ReportFeedback()
    {
        if (headerTextField == null || contentTextField == null || contactTextField == null)
        {
            yield break;
        }

        // A fresh random mtKey is sent in the request and is also mixed into every string value of
        // the signed text.
        string mtKey = Utility.GetRandomStr();

        Hashtable jsonData = new Hashtable();
        jsonData["method"] = "Feedback.sendFeedback";
        jsonData["mid"] = "" + Hero.Instance().RoleId;
        jsonData["username"] = Hero.Instance().Name;
        jsonData["mtkey"] = mtKey;
        jsonData["time"] = "" + Utility.GetNowUTC();

        Hashtable param = new Hashtable();
        param["appid"] = "" + Consts.FeedbackGameId;
        param["fcontact"] = contactTextField.Text;
        param["ftype"] = "1";
        param["fwords"] = contentTextField.Text;
        param["game"] = Consts.FeedbackGameName;
        param["title"] = headerTextField.Text;
        jsonData["param"] = param;

        // Only param is signed; method, mid, username and time sit outside the signature.
        string tobeSigned = MakeKey(param, mtKey);
        Debug.Log("mtKey:" + mtKey + ", tobeSigned: " + tobeSigned);
        string sign = Utility.MD5Encrypt(tobeSigned);
        jsonData["sig"] = sign;

        WWWForm postForm = new WWWForm();
        // The whole request goes as one JSON string in the form field "api".
        postForm.AddField("api", MiniJSON.jsonEncode(jsonData));
        Debug.Log(MiniJSON.jsonEncode(jsonData));
        string feedbackUrl = StoredData.Instance().GetValueByKey(Consts.Store_FeedbackUrl);
        WWW upload = new WWW(feedbackUrl, postForm);

        // Waits for the POST to finish; the coroutine resumes in a later frame.
        yield return upload;

        if (upload.error == null)
        {
            // Each yield break below calls Unblock first, so an empty, unparsable or incomplete
            // reply still releases the block set by OnClickOK.
            if (string.IsNullOrEmpty(upload.text))
            {
                BlockManager.Instance().Unblock();
                yield break;
            }

            Debug.Log("Feedback return: " + upload.text);

            IDictionary res = null;
            try
            {
                res = (IDictionary)MiniJSON.jsonDecode(upload.text);
            }
            catch (Exception e)
            {
                Debug.LogError("Error return str: " + upload.text + ". Exception: " + e.ToString());

                BlockManager.Instance().Unblock();

                yield break;
            }

            if (res == null || !res.Contains("ret"))
            {
                BlockManager.Instance().Unblock();

                yield break;
            }

            IDictionary ret = (IDictionary)res["ret"];

            if (ret == null)
            {
                BlockManager.Instance().Unblock();

                yield break;
            }

            if (!ret.Contains("fid"))
            {
                BlockManager.Instance().Unblock();

                yield break;
            }

            // The fid is kept for ReportFeedbackImg; a value of 0 is only logged, and no upload
            // dialog opens.
            fid = int.Parse(ret["fid"].ToString());

            if (fid == 0)
            {
                Debug.Log("Feedback failed, fid is returned as 0");
            }
            else
            {
                // Show upload text image
                GameObject prefab = LanguageManager.Instance().ResourceLoad(Consts.UIPrefabPath + Consts.UI_90Feedback02) as GameObject;
                uploadImageGO = Instantiate(prefab) as GameObject;

                SpriteLink uploadImageSpriteLink = uploadImageGO.GetComponent<SpriteLink>();

                UIButton closeBtn = uploadImageSpriteLink.GetButton("closeBtn");

                // The upload offer opens as a modal dialog whose close button dismisses it. Its OK
                // button leads to OnClickUploadImage.
                ModuleDialogManager.Instance().ShowCustomModuleDialog(uploadImageGO, closeBtn);

                uploadImageBtn = uploadImageSpriteLink.GetButton("okBtn");
                uploadImageBtn.scriptWithMethodToInvoke = this;
                uploadImageBtn.methodToInvoke = "OnClickUploadImage";

                // Disable ok button
                UIButton okBtn = spriteLink.GetButton("okBtn");
                // The form's OK button is disabled after a successful send, so the same feedback
                // cannot be posted twice from this form.
                okBtn.controlIsEnabled = false;
            } // End of if (fid == 0)
        }
        else
        {
            Debug.Log("upload fail: " + upload.error);
        }

        BlockManager.Instance().Unblock();
    }

    void OnClickUploadImage()
    {
        string filePath = Utility.GetDataPath() + SCREENSHOT_FILENAME;

        Debug.Log("OnClickUploadImage filePath:" + filePath);

        // In the editor nothing happens, so the screenshot picker is only reached on a device.
        if (!Application.isEditor)
        {
            if (Consts.PLATFORM == EN_PLATFORM.Platform_UC_Android || Consts.PLATFORM == EN_PLATFORM.Platform_DJ_Android || Consts.PLATFORM == EN_PLATFORM.Platform_GFan)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                string PATH = Utility.GetDataPath();
                // The directory is passed without its last character, e.g. "abc/" becomes "abc",
                // with the file name as a separate argument.
                PATH = PATH.Substring(0, PATH.Length - 1);
                // The Java activity method is called by name; both Android branches make the same
                // call.
                jo.Call("OnClickSelectScreen", PATH, SCREENSHOT_FILENAME);
            }
            else if (Consts.PLATFORM == EN_PLATFORM.Platform_Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                string PATH = Utility.GetDataPath();
                PATH = PATH.Substring(0, PATH.Length - 1);
                jo.Call("OnClickSelectScreen", PATH, SCREENSHOT_FILENAME);
            }
            else
            {
                // Other platforms pass this object's name and the callback name so the pick result
                // can be routed back to OnScreenShotPick.
                NativeInterface.GetScreenShot_Wrapper(filePath, gameObject.name, "OnScreenShotPick");
            }
        }
    }

    /// <summary>
    /// Receives the pick result. "0" means no image; anything else starts the upload of the saved
    /// screenshot after the same URL check as OnClickOK.
    /// </summary>
    public void OnScreenShotPick(string msg)
    {
        if (msg == "0")
        {
            return;
        }

        string url = StoredData.Instance().GetValueByKey(Consts.Store_FeedbackUrl);

        if (string.IsNullOrEmpty(url))
        {
            Debug.LogWarning("Feedback url is empty");
            return;
        }

        BlockManager.Instance().Block();
        StartCoroutine(ReportFeedbackImg());
    }

    IEnumerator ReportFeedbackImg()
    {
        // Unlike ReportFeedback, this request carries no mtkey or signature, only the stored fid
        // to link the picture.
        Hashtable jsonData = new Hashtable();
        jsonData["method"] = "Feedback.sendFeedBackPicture";
        jsonData["mid"] = "" + Hero.Instance().RoleId;

        Hashtable param = new Hashtable();
        param["fid"] = "" + fid;
        param["appid"] = "" + Consts.FeedbackGameId;
        param["game"] = Consts.FeedbackGameName;


        string filePath = Utility.GetDataPath() + SCREENSHOT_FILENAME;

        // The screenshot is read from the same data path given to the picker and sent as Base64
        // text in pfile.
        byte[] bData = System.IO.File.ReadAllBytes(filePath);
        param["pfile"] = Convert.ToBase64String(bData);

        jsonData["param"] = param;

        WWWForm postForm = new WWWForm();
        postForm.AddField("api", MiniJSON.jsonEncode(jsonData));
        string feedbackUrl = StoredData.Instance().GetValueByKey(Consts.Store_FeedbackUrl);
        WWW upload = new WWW(feedbackUrl, postForm);

        yield return upload;

        if (upload.error == null)
        {
            if (string.IsNullOrEmpty(upload.text))
            {
                BlockManager.Instance().Unblock();
                yield break;
            }

            IDictionary res = (IDictionary)MiniJSON.jsonDecode(upload.text);

            if (res == null)
            {
                BlockManager.Instance().Unblock();
                yield break;
            }

            if (!res.Contains("ret"))
            {
                BlockManager.Instance().Unblock();
                yield break;
            }

            IDictionary ret = (IDictionary)res["ret"];

            if (!ret.Contains("isSave"))
            {
                BlockManager.Instance().Unblock();
                yield break;
            }

            int isSave = int.Parse(ret["isSave"].ToString());
            // An isSave of 0 is only logged and leaves the upload dialog open. Any other value
            // closes it and shows the success effect.
            if (isSave == 0)
            {
                Debug.Log("Feedback failed, fid is returned as 0");
            }
            else
            {
                // Close upload image notice and then show action success effect
                ModuleDialogManager.Instance().CloseDialog();

                UnityEngine.Object prefab = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_44ActionSucEffect);

                if (prefab != null)
                {
                    GameObject effectAnim = Instantiate(prefab) as GameObject;

                    // The effect is positioned at z -850, and its content text is set from the
                    // feedback.uploadScreenShot.success string id.
                    effectAnim.transform.localPosition = new Vector3(0f, 0f, -850f);

                    SpriteLink effectAnimSpriteLink = effectAnim.GetComponent<SpriteLink>();
                    SpriteText content = effectAnimSpriteLink.GetSpriteText("content");

                    LanguageManager.Instance().SetSpriteTextWithStringId(content, "feedback.uploadScreenShot.success");
                }
            }
        }
        else
        {
            Debug.Log("upload picture fail: " + upload.error);
        }

        BlockManager.Instance().Unblock();
    } // End of ReportFeedBackImg
}
