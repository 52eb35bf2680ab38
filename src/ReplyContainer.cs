/*
 * Fetches feedback replies and shows them in a scroll list the first time the panel is shown.
 * ShowContent blocks input and starts a coroutine that posts a signed JSON request to the stored
 * feedback URL. For each reply entry it fills a pooled prefab's title, time and info texts and
 * adds it to the list. Every exit of the coroutine unblocks input, and OnDestroy returns the list
 * items to the pool.
 */
using UnityEngine;
using System.Collections;

public class ReplyContainer : IContainer {
	private UIScrollList scrollList;
	
	private bool hasEntered = false;
	
	/// <summary>
	/// Assigned in Awake, so it is null until this component has woken, and a later ReplyContainer
	/// replaces it.
	/// </summary>
	private static ReplyContainer instance = null;
	public static ReplyContainer Instance() {
		return instance;
	}
		
	// Use this for initialization
	void Awake() {
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		SpriteLink spriteLink = this.gameObject.GetComponent<SpriteLink>();
		scrollList = spriteLink.GetScroll("scrollList");		
	}

	public override void ShowContent() {
		base.ShowContent();
		string feedbackUrl = StoredData.Instance().GetValueByKey(Consts.Store_FeedbackUrl);
		// Returning before hasEntered is set means a later show checks the URL again.
		if (string.IsNullOrEmpty(feedbackUrl)) {
			Debug.LogWarning("Feedback url is empty");
			return;			
		}
		
		// The request runs once per instance; it is not repeated even if it failed.
		if (!hasEntered) {
			BlockManager.Instance().Block();
	        StartCoroutine(GetFeedbackReply());
			hasEntered = true;
		}
	}
	
	void OnDestroy() {
		ReleaseObjs();		
	}
	
	/// <summary>
	/// scrollList stays null if Start never ran, so there is nothing to clear.
	/// </summary>
	void ReleaseObjs() {
		if (scrollList == null) {
			return;	
		}
        	
		PoolManager.Instance().ClearScrollList(scrollList);
	}
	
	private IEnumerator GetFeedbackReply() {
		string mtKey = Utility.GetRandomStr();
		Hashtable jsonData = new Hashtable();
		jsonData["method"] = "Feedback.mGetFeedback";
		jsonData["mid"] = string.Empty + Hero.Instance().RoleId;
		jsonData["mtkey"] = mtKey;
		jsonData["time"] = string.Empty + Utility.GetNowUTC();
		Hashtable param = new Hashtable();
		param["appid"] = string.Empty + Consts.FeedbackGameId;
		param["game"] = Consts.FeedbackGameName;
		jsonData["param"] = param;

		// The signature is the MD5 of the string FeedBackContainer builds from param and the
		// random mtKey, so that instance must exist here.
		string tobeSigned = FeedBackContainer.Instance().MakeKey(param, mtKey);
		Debug.Log("mtKey:" + mtKey);
		string sign = Utility.MD5Encrypt(tobeSigned);
		jsonData["sig"] = sign;
		
		WWWForm postForm = new WWWForm();
        postForm.AddField("api", MiniJSON.jsonEncode(jsonData));

		Debug.Log(MiniJSON.jsonEncode(jsonData));
		string feedbackUrl = StoredData.Instance().GetValueByKey(Consts.Store_FeedbackUrl);
		WWW upload = new WWW(feedbackUrl, postForm);
        yield return upload;
        // Each early exit below unblocks, because ShowContent blocked input before starting this
        // coroutine.
        if (upload.error == null) {
			if (string.IsNullOrEmpty(upload.text)) {
				BlockManager.Instance().Unblock();
				yield break;	
			}
            Debug.Log("Feedback return: " + upload.text);
			System.Collections.IDictionary res = null;
			try {
				res = (System.Collections.IDictionary)MiniJSON.jsonDecode(upload.text);
			}
			catch(System.Exception e) {
				Debug.LogError("Error return str: " + upload.text + ". Exception: " + e.ToString());
				BlockManager.Instance().Unblock();
				yield break;
			}
			if (res == null || !res.Contains("ret")) {
				BlockManager.Instance().Unblock();
				yield break;
			}
			ArrayList ret = (ArrayList)res["ret"];
			if (ret == null) {
				BlockManager.Instance().Unblock();
				yield break;
			}

			// Each entry needs msgtitle, an integer msgtime in seconds, and rptitle.
			foreach (System.Collections.IDictionary dic in ret) {
				GameObject newShowObj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_73SystemResponse);
				SpriteLink showObjSpriteLink = newShowObj.GetComponent<SpriteLink>();
				
				SpriteText text = showObjSpriteLink.GetSpriteText("title");
				LanguageManager.Instance().SetSpriteText(text, Utility.GetStringFromUnicode(dic["msgtitle"].ToString()));
				text = showObjSpriteLink.GetSpriteText("time");
				text.Text = Utility.UTCToTimeString(int.Parse(dic["msgtime"].ToString()), Consts.DATE_SECOND);
				
				text = showObjSpriteLink.GetSpriteText("info");
				string str = dic["rptitle"].ToString();
				LanguageManager.Instance().SetSpriteText(text, Utility.GetStringFromUnicode(str));

				scrollList.AddItem(newShowObj);
			}
        }
        else {
            // On failure, control falls through to the final Unblock.
            Debug.Log("upload fail: " + upload.error);
        }

		BlockManager.Instance().Unblock();
	}
	
	
	public override void HideContent() {
		base.HideContent();
	}
}
