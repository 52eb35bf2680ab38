/*
 * Drives the login screen. It builds the login UI from a prefab, binds its buttons to methods on
 * this component by name, and starts one of several login routes: web account and password
 * authentication, device quick login, or native and third-party SDK logins. Web and quick login
 * both end by sending a CGNewLoginReq packet through SendData. The server's GC_LOGIN_ACK comes
 * back through the dealer table filled in Awake to _ProcessLoginAck, which stores the session,
 * saves or clears remembered credentials and loads the main scene. CSocket reports connection
 * events to OnConnect and OnDisconnect, which pick the next panel or SDK login for each platform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 登录界面专用的网络管理模块
/// </summary>
public class LGNetManager : INetManager
{
	/// <summary>
	/// Singleton field.
	/// </summary>
    private static LGNetManager instance = null;
	
	/// <summary>
	/// If login with HTTP or with network.
	/// </summary>
	bool loginWithoutNetwork = false;
	
	/// <summary>
	/// Root of the instantiated login prefab; EnterGameScene destroys it before the main level
	/// loads.
	/// </summary>
	GameObject loginGO;
	/// <summary>
	/// Lookup component on loginGO for named buttons, fields and anchors; it is null until Start
	/// runs, which is why several callbacks return early when it is missing.
	/// </summary>
	SpriteLink spriteLink;
	
	UIStateToggleBtn remember91Btn;
	UIStateToggleBtn open91Btn;
	
	/// <summary>
	/// 1 when credentials should be saved after login, 0 otherwise; the remember button always
	/// shows the opposite value (flag 1 shows state 0).
	/// </summary>
	int rememberTestAccount;

	
	UITextField testAccount;

	UITextField testPassword;
	
	
	/// <summary>
	/// Copies of the field text taken when the web request is sent, so the values saved after a
	/// successful login are the ones actually submitted.
	/// </summary>
	string testAccountString;
	string testPasswordString;
	
	
	/// <summary>
	/// Show and hide tweens for the other-login panel; only the show tween gets an oncomplete
	/// callback, added in Start.
	/// </summary>
	iTweenEvent openOtherLoginAnim;
	iTweenEvent closeOtherLoginAnim;
    
    #region MonoBehaviour
    /// <summary>
    /// Only the first instance registers itself; a later one returns before touching the dealer
    /// table or the socket handler, so the earlier instance keeps receiving packets.
    /// </summary>
    public void Awake()
	{
		// Instance
		if(instance!= null){
			return;
		}
		instance = this;
		
		// Init local login info
		LoginSaveFile.Instance().Init();
		
		
		// Hashtable.Add throws on a duplicate key, so this registration must happen once per
		// instance, which the check above ensures.
		PacketDealer pd = _ProcessLoginAck;
		AllDealers.Add((int)EN_MsgId.GC_LOGIN_ACK, pd);
		
		// Set network callback
		CSocket.Instance().SetNetHandler(this);
	}
	
	// Use this for initialization
	void Start ()
	{
		Debug.Log("Start login scence.");
		
		// Start runs after Awake, so the dealer table and socket handler are already in place
		// before any UI exists.
		loginGO = Instantiate(Resources.Load(Consts.LoginPrefabPath + Consts.LG_01Login)) as GameObject;
		loginGO.transform.localPosition = Vector3.zero;
		
		spriteLink = loginGO.GetComponent<SpriteLink>();
		
		//load logo
		Transform anchor_tran = spriteLink.GetTransform("logo");
		// The logo goes through LanguageManager instead of Resources.Load, is parented under the
		// logo anchor and offset by -1 on z.
		GameObject logoGo = LanguageManager.Instance().ResourceLoad(Consts.LoginPrefabPath + Consts.LG_04yongbinglogo) as GameObject;
		GameObject logo = Instantiate(logoGo) as GameObject;
		logo.transform.parent = anchor_tran;
		logo.transform.localPosition = new Vector3(0, 0, -1);
		
		
		remember91Btn = spriteLink.GetStateToggleBtn("rememberBtn");
		open91Btn = spriteLink.GetStateToggleBtn("open91Btn");
		
		testAccount = spriteLink.GetTextField("account");
		testPassword = spriteLink.GetTextField("password");
		// A saved remember flag of 0 leaves the fields empty; otherwise the saved roleId and
		// password are put back into the fields.
		if(LoginSaveFile.Instance().savedLoginInfo.remember == 0)
		{
			remember91Btn.SetState(1);
			rememberTestAccount = 0;
		}
		else
		{
			remember91Btn.SetState(0);
			rememberTestAccount = 1;
			testAccount.Text = LoginSaveFile.Instance().savedLoginInfo.roleId;
			testPassword.Text = LoginSaveFile.Instance().savedLoginInfo.password;
		}
		
		
		
		// The layout follows the current platform, and the toggle shows state 0 only when the
		// platform is Platform_91.
		SetDisplay_91Login(Consts.PLATFORM == EN_PLATFORM.Platform_91);
		if(Consts.PLATFORM != EN_PLATFORM.Platform_91)
		{
			open91Btn.SetToggleState(1);
		}
		else
		{
			open91Btn.SetToggleState(0);
		}
		
		// Buttons call their handlers by method name string, so renaming any handler below breaks
		// its binding.
		remember91Btn.scriptWithMethodToInvoke = this;
		remember91Btn.methodToInvoke = "OnClickRem91Btn";
		
		open91Btn.scriptWithMethodToInvoke = this;
		open91Btn.methodToInvoke = "OnClickOpen91Btn";
		
		UIButton btn = spriteLink.GetButton("91LoginBtn");
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnClick91Login";
		
		btn = spriteLink.GetButton("91SwitchAccountBtn");
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnClick91SwitchAccount";
		
		btn = spriteLink.GetButton("91ServerListBtn");
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnClick91SelectServer";
		
		Transform anim = spriteLink.GetTransform("appOtherLogin");
		// The show tween calls OnOpenOtherLoginAnimEnd on this object when it finishes.
		openOtherLoginAnim = iTweenEvent.GetEvent(anim.gameObject, "show");
		openOtherLoginAnim.Values.Add("oncomplete", "OnOpenOtherLoginAnimEnd");
		openOtherLoginAnim.Values.Add("oncompletetarget", this.gameObject);
		closeOtherLoginAnim = iTweenEvent.GetEvent(anim.gameObject, "hide");
		
		btn = spriteLink.GetButton("appQuickLogin");
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnClickAppQuickLogin";
		
		btn = spriteLink.GetButton("appOtherLogin");
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnClickAppOtherLogin";
		// A local scale of zero hides this button while it stays active and bound.
		btn.transform.localScale = Vector3.zero;
		
		btn = spriteLink.GetButton("appFbLoginBtn");
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnClickAppFbLogin";
		
		btn = spriteLink.GetButton("appFbLogoutBtn");
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnClickAppFbLogout";
		
		btn = spriteLink.GetButton("appTweeterLoginBtn");
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnClickAppTwitterLogin";
		// Hidden by zero scale as well.
		btn.transform.localScale = Vector3.zero;
		
		btn = spriteLink.GetButton("appInnerQuickLoginBtn");
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnClickAppQuickLogin";
		
		btn = spriteLink.GetButton("appServerListBtn");
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnClickAppServerList";
		
		btn = spriteLink.GetButton("appChQuickLoginBtn");
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnClickAppQuickLogin";
		
		btn = spriteLink.GetButton("appChOtherLoginBtn");
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnClickAppChOtherLogin";
		btn.transform.localScale = Vector3.zero;
		
		btn = spriteLink.GetButton("appChQQLoginBtn");
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnClickAppChQQLogin";
		
		btn = spriteLink.GetButton("appChQQLogoutBtn");
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnClickAppChQQLogout";
		btn.transform.localScale = Vector3.zero;
		
		btn = spriteLink.GetButton("appChServerListBtn");
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnClickAppServerList";
	}
	#endregion
	
	
	#region instance
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <returns>
	/// The login net manager.
	/// </returns>
	public static LGNetManager Instance()
	{
		// Null before Awake and again after DestroyAndDereference.
		return instance;
	}
	
	/// <summary>
	/// Destroys and dereference.
	/// </summary>
	public void DestroyAndDereference()
	{
		// Clearing the static reference first lets the Awake of a later login scene register
		// itself again.
		instance = null;
		Destroy (this.gameObject);
	}
	#endregion
	
	#region GUI response
	
	
	/// <summary>
	/// Flips rememberTestAccount between 0 and 1 and sets the button to the opposite value; the
	/// flag is read only when a login ack arrives.
	/// </summary>
	public void OnClickRem91Btn()
	{
		if(rememberTestAccount == 0)
		{
			remember91Btn.SetState(0);
			rememberTestAccount = 1;
		}
		else
		{
			remember91Btn.SetState(1);
			rememberTestAccount = 0;
		}
	}
	
	public void OnClickOpen91Btn()
	{
		// Toggles only between Platform_91 and Platform_Test; any other platform is left as is,
		// though the display is still refreshed.
		if(Consts.PLATFORM == EN_PLATFORM.Platform_91)
		{
			Consts.PLATFORM = EN_PLATFORM.Platform_Test;
		}
		else if(Consts.PLATFORM == EN_PLATFORM.Platform_Test)
		{
			Consts.PLATFORM = EN_PLATFORM.Platform_91;
		}
		
		SetDisplay_91Login(Consts.PLATFORM == EN_PLATFORM.Platform_91);
	}
	
	/// <summary>
	/// Turns every login control on first, then hides by mode: with state false only the
	/// switch-account button is hidden; with state true the input fields and the remember button
	/// are hidden.
	/// </summary>
	void SetDisplay_91Login(bool state)
	{
		if(null == spriteLink)
		{
			return;
		}
		Transform anchor_input = spriteLink.GetTransform("input");
		anchor_input.gameObject.SetActiveRecursively(true);
		
		UIButton btn1 = spriteLink.GetButton("91LoginBtn");
		btn1.gameObject.SetActiveRecursively(true);
		UIButton btn2 = spriteLink.GetButton("91SwitchAccountBtn");
		btn2.gameObject.SetActiveRecursively(true);
		UIButton btn3 = spriteLink.GetButton("91ServerListBtn");
		btn3.gameObject.SetActiveRecursively(true);
		
		UIStateToggleBtn btn4 = spriteLink.GetStateToggleBtn("rememberBtn");
		btn4.gameObject.SetActiveRecursively(true);
		
		UIStateToggleBtn btn5 = spriteLink.GetStateToggleBtn("open91Btn");
		btn5.gameObject.SetActiveRecursively(true);
		if(!state)
		{
			// 91 - Turn off
			btn2.gameObject.SetActiveRecursively(false);
		}
		else
		{
			// 91 - Turn on
			anchor_input.gameObject.SetActiveRecursively(false);
			btn4.gameObject.SetActiveRecursively(false);
		}
		
		
	}
	
	
	/// <summary>
	/// Three paths: with loginWithoutNetwork set it goes straight to the main scene; on a device
	/// with Platform_91 it records the login type and hands off to native login; otherwise it runs
	/// web authentication with the typed account and password.
	/// </summary>
	public void OnClick91Login()
	{
		if(loginWithoutNetwork)
		{	
			EnterGameScene();
			return;
		}
		
		if(Consts.PLATFORM == EN_PLATFORM.Platform_91
			&& Application.platform != RuntimePlatform.OSXEditor
			&& Application.platform != RuntimePlatform.WindowsEditor)
		{
			Debug.Log("Login 91...");
			
			StoredData.Instance().StoreKeyValue(Consts.Store_LoginType, ""+(int)LoginType.EN_91_WAP);
			
			NativeInterface.Login91_Wrapper();
		}
		else
		{
			// An empty account or password makes the click do nothing.
			if(testAccount.Text == string.Empty || testPassword.Text == string.Empty)
			{
				return;
			}
			
			testAccountString = testAccount.Text;
			testPasswordString = testPassword.Text;
			
			string webAuthenUrl = StoredData.Instance().GetValueByKey(Consts.Store_WebAuthenUrl);
			// The current UTC time is appended as p, so each request URL differs; WaitForRequest
			// handles the reply asynchronously.
			string url = webAuthenUrl +  string.Format(Consts.webAuthorize, testAccount.Text, testPassword.Text) + "&p=" + Utility.GetNowUTC().ToString();
			WWW	www = new WWW(url);
			
			StartCoroutine(WaitForRequest(www));
		}
	}
	
	/// <summary>
	/// Does nothing in the editor or on any platform other than Platform_91.
	/// </summary>
	public void OnClick91SwitchAccount()
	{
		if(Consts.PLATFORM == EN_PLATFORM.Platform_91
			&& Application.platform != RuntimePlatform.OSXEditor
			&& Application.platform != RuntimePlatform.WindowsEditor)
		{
			Debug.Log("Switch account...");
			
			NativeInterface.SwitchAccount91_Wrapper();
		}
	}
	
	/// <summary>
	/// Goes back to the start panel and closes the socket.
	/// </summary>
	public void OnClick91SelectServer()
	{
		ServerManager.Instance().SwitchState(ELoginPanelState.LoginPanel_Start);
        CSocket.Instance().Close();
	}
    #endregion // GUI Response
	
	#region Callbacks
	
	//web request
	IEnumerator WaitForRequest(WWW www)
	{
		 // Suspends until the request finishes; errors are only logged, so a failed request leaves
		 // the screen as it was.
		 yield return www;
		
		// check for errors
		if (www.error == null)
		{
			Utility.DebugStr(www.text);
			DealWithWWWRes(www.text);
		}
		else
		{
			Debug.LogWarning("WWW Error: "+ www.error);
		}
 	}
	
	
	/// <summary>
	/// Expects a JSON object whose ErrorCode of 1 means success; any other code, an empty body or
	/// unparsable JSON ends here without sending anything.
	/// </summary>
	void DealWithWWWRes(string wwwStr)
	{
		Debug.Log("[Login web return] Converting to json: " + wwwStr);
		
		if(string.IsNullOrEmpty(wwwStr)){
			return;
		}
		
		IDictionary jsonRes = MiniJSON.jsonDecode(wwwStr) as IDictionary;
		
		if(jsonRes == null){
			Debug.LogWarning ("Authen failed. Json data returns null. Maybe format error.");
			return;
		}
		
		// A missing ErrorCode key throws on ToString, and a non-numeric one throws in int.Parse.
		int errorCode = int.Parse(jsonRes["ErrorCode"].ToString());
		string sessionId = string.Empty;
		if(errorCode != 1)
		{
			Debug.LogWarning ("Authen failed. Error code: " + errorCode);
			return;
		}
		
		sessionId = jsonRes["SessionId"].ToString();
		Debug.Log("Errcode: " +errorCode +", sessionId: " + sessionId);
		
		// The login request body is JSON with Platform, Id, Session and ClientType as strings; for
		// web login Id is the account and Session the id returned by the web server.
		System.Collections.Hashtable ht = new System.Collections.Hashtable();
		ht["Platform"] = "" + (int)LoginType.EN_WEB;
		ht["Id"] = testAccount.Text;
		ht["Session"] = sessionId;
		ht["ClientType"] = "" + (int)Consts.PLATFORM;
		string builder = MiniJSON.jsonEncode(ht);
		Debug.Log("Json: " + builder);
		
		//Http请求成功,保存登录类型
		StoredData.Instance().StoreKeyValue(Consts.Store_LoginType, ""+(int)LoginType.EN_WEB);
		
		PacketBuilder pb = new PacketBuilder();
		// Arguments are evaluated left to right, so CGNewLoginReq(3, builder) runs before
		// GetPacket reads pb, and its return value is used as the message id.
		SendData(pb.CGNewLoginReq(3, builder), pb.GetPacket());
	}
	
	/// <summary>
	/// The full-screen button is bound to close the panel only after the show tween ends, so taps
	/// during the opening animation do not reach the close handler.
	/// </summary>
	void OnOpenOtherLoginAnimEnd()
	{
		if(null == spriteLink)
		{
			return;
		}
		UIButton fsbtn = spriteLink.GetButton("appFullScreenBtn");
		fsbtn.scriptWithMethodToInvoke = this;
		fsbtn.methodToInvoke = "OnClickCloseOtherLogin";
	}
	
	/// <summary>
	/// Unbinds the full-screen button before playing the hide tween, so repeated taps cannot replay
	/// it; OnDisconnect also calls this.
	/// </summary>
	void OnClickCloseOtherLogin()
	{
		if(null == spriteLink)
		{
			return;
		}
		UIButton fsbtn = spriteLink.GetButton("appFullScreenBtn");
		fsbtn.scriptWithMethodToInvoke = null;
		fsbtn.methodToInvoke = string.Empty;
		
		if(closeOtherLoginAnim)
		{
			closeOtherLoginAnim.Play();
		}
	}
	
	/// <summary>
	/// On a device the id is the device UDID, which is also stored locally, and magic is the MAC
	/// address with a constant appended, passed through Utility.MD5Encrypt; in the editor a fixed
	/// test id is sent with no magic.
	/// </summary>
	void OnClickAppQuickLogin()
	{
		System.Collections.Hashtable ht = new System.Collections.Hashtable();
		ht["Platform"] = "" + (int)LoginType.EN_FAST;
		
#region building json string
		//send json string to login server
        if (Application.isEditor == false)
        {
            ht["Id"] = NativeInterface.GetDeviceUDID_Wrapper();
			
			string macAddr = NativeInterface.GetMacAddr_Wrapper();
			macAddr += Consts.FAST_LOGIN_MAGIC_APPEND;
			string md5MacAddr = Utility.MD5Encrypt(macAddr);
			ht["magic"] = md5MacAddr;
			
            ht["Session"] = string.Empty;
            //save gameUdid between local machine
            StoredData.Instance().StoreKeyValue(Consts.Store_Quick_DeviceUDID, ht["Id"] as string);
        }
        else
        {
            ht["Id"] = "test_token";
            ht["Session"] = string.Empty;
        }
        ht["ClientType"] = "" + (int)Consts.PLATFORM;
		string builder = MiniJSON.jsonEncode(ht);
		Debug.Log("Json: " + builder);
#endregion // building json string
		//Fast login
		
		//save login type to local
		StoredData.Instance().StoreKeyValue(Consts.Store_LoginType, ""+(int)LoginType.EN_FAST);
		// The device owner name is stored as the nickname in the editor as well.
		StoredData.Instance().StoreKeyValue(Consts.Store_NickName, NativeInterface.GetDeviceOwnerName_Wrapper());
		
		// Sent the same way as web login, after the login type has been saved as EN_FAST.
		PacketBuilder pb = new PacketBuilder();
		SendData(pb.CGNewLoginReq(3, builder), pb.GetPacket());
	}
	
	
	/// <summary>
	/// Only plays the show tween; OnOpenOtherLoginAnimEnd adds the close binding when the tween
	/// ends.
	/// </summary>
	void OnClickAppOtherLogin()
	{
		if(openOtherLoginAnim)
		{
			openOtherLoginAnim.Play();
		}
	}
	
	/// <summary>
	/// If not logged in, starts the SDK login; otherwise reports success straight to the
	/// SocialNetworkingManager object, passing an empty string.
	/// </summary>
	void OnClickAppFbLogin()
	{
		
		if(!FacebookBinding.isLoggedIn())
		{
			FacebookBinding.init(Consts.FACEBOOK_APPID);
			FacebookBinding.login();
		}
		else // already loggedIn, use cached userId
		{
			GameObject gameObject = GameObject.Find("SocialNetworkingManager");
	        
	        if( gameObject == null )
	        {
	            Debug.LogError( "SocialNetworkingManager not found! What happened??" );
	            return;
	        }
			SocialNetworkingManager sMgr = gameObject.GetComponent<SocialNetworkingManager>();
			sMgr.facebookLoginSucceeded(string.Empty);
		}
		
	}
	
	/// <summary>
	/// Logs out and at once starts a fresh login, so this works as an account switch.
	/// </summary>
	void OnClickAppFbLogout()
	{
		
		FacebookBinding.logout();
		FacebookBinding.init(Consts.FACEBOOK_APPID);
		FacebookBinding.login();
	}
	
	void OnClickAppTwitterLogin()
	{
		// init Twitter
		if(!TwitterBinding.isLoggedIn())
		{
			TwitterBinding.init(Consts.TWITTER_CONSUMER_KEY, Consts.TWITTER_CONSUMER_SECRET);
		}
	}
	
	void OnClickAppServerList(){
		ServerManager.Instance().SwitchState(ELoginPanelState.LoginPanel_Start);
		CSocket.Instance().Close();
	}
	
	void OnClickAppChOtherLogin(){
	}
	
	/// <summary>
	/// On iPhone it follows the same pattern as OnClickAppFbLogin; on Android it calls the login
	/// method of the current Java activity; on other platforms it does nothing.
	/// </summary>
	void OnClickAppChQQLogin(){
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(!TencentQQBinding.isLoggedIn())
			{
				TencentQQBinding.init();
				TencentQQBinding.login();
			}
			else // already loggedIn, use cached userId
			{
				GameObject gameObject = GameObject.Find("SocialNetworkingManager");
		        
		        if( gameObject == null )
		        {
		            Debug.LogError( "SocialNetworkingManager not found! What happened??" );
		            return;
		        }
				SocialNetworkingManager sMgr = gameObject.GetComponent<SocialNetworkingManager>();
				sMgr.tencentQQLoginSucceeded(string.Empty);
			}
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("login");
		}
	}
	
	void OnClickAppChQQLogout(){
		
	}
	
	//delegate
	void _ProcessLoginAck(System.Object GotObj)
	{
        GC_LOGIN_ACK pktLogin = (GC_LOGIN_ACK)GotObj;
        // Any nonzero error code shows the error dialog, returns to the start panel and closes the
        // socket, so a retry has to connect again.
        if (pktLogin.dwErrCode > 0)
        {
			Debug.Log("Login Failed, ErrorCode: " + pktLogin.dwErrCode);
            ErrorDialogManager.Instance().ShowErrorDialog(pktLogin.dwErrCode, null);
			ServerManager.Instance().SwitchState(ELoginPanelState.LoginPanel_Start);
			CSocket.Instance().Close();
            return;
        }
		
		Debug.Log("Default RoleId: " + pktLogin.dwRoleId + ". ReLoginSessonId: " + Utility.BytesToString(pktLogin.szReLoginSession));
		// The relogin session bytes are turned into a string and stored in StoredData together
		// with the role id.
		StoredData.Instance().SessionId = Utility.BytesToString(pktLogin.szReLoginSession);
		StoredData.Instance().RoleId = pktLogin.dwRoleId;
		Debug.Log("Login Successfully:" + pktLogin.dwRoleId);
		
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            
          	string deviceId=jo.Call<string>("GetDeviceId");
			// On Android, sends the device id and role id to the report URL; the request is
			// started and never awaited.
			string info="do=uid&udid="+deviceId+"&uid="+pktLogin.dwRoleId;
			Debug.Log("displayUUidInfo:" + info);
			WWW www = new WWW(Consts.REPORT_PHONESYSTEMINFO+info);
        }
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Roll-back all offline push setting.
			int notSetFlag = 0;
			// On iPhone each offline push id is (PUSH_TAG_OFFLINE << 8) ^ day; with tag 1 and day
			// 3 that gives 256 ^ 3 = 259. Each id is cancelled and then scheduled again with
			// Utility.GetNextDaysTime(day, 12).
			for(int ii=0; ii<Consts.PUSH_SUBTAG_OFFLINE_DAYS.Length;++ii)
			{
			  notSetFlag = (Consts.PUSH_TAG_OFFLINE << 8) ^ Consts.PUSH_SUBTAG_OFFLINE_DAYS[ii];
			  NativeInterface.CancelLocalPush_Wrapper(notSetFlag);
			  NativeInterface.LaunchLocalPush_Wrapper(notSetFlag, (int)Utility.GetNextDaysTime(Consts.PUSH_SUBTAG_OFFLINE_DAYS[ii],12), LanguageManager.Instance().GetTextById("push.alert.offline"));
			}
		}
		// Save login info
		if(rememberTestAccount == 0)
		{
			// Not remembering clears the saved info; remembering writes only when
			// testAccountString is non-empty, and only the web login path sets it.
			LoginSaveFile.Instance().fwriteXmlWithNothing(rememberTestAccount);
		}
		else if(!string.IsNullOrEmpty(testAccountString))
		{
			LoginSaveFile.Instance().fwriteXml(testAccountString, testPasswordString, rememberTestAccount);
		}
		
		EnterGameScene();
	}
	
	/// <summary>
	/// Order matters: ServerManager and this singleton are dereferenced and the login UI destroyed
	/// before unused assets are unloaded and the GC runs, so their resources can be freed before
	/// the main level loads.
	/// </summary>
	public void EnterGameScene()
	{
		ServerManager.Dereference();
        DestroyImmediate(loginGO);
        DestroyAndDereference();
		
        Resources.UnloadUnusedAssets();
		System.GC.Collect();
        Application.LoadLevel((int)ELevel.Main);
	}
    #endregion // Callbacks
    
	#region Network event delegate
	
	/// <summary>
	/// Chosen by runtime, then by platform constant. On iPhone, the 91 variants and 25PP_New start
	/// native login, the other listed platforms show the login panel, and unknown ones are logged
	/// as errors. On Android, SDK platforms record a login type and call the activity's login, a
	/// few show the panel, and unlisted ones do nothing. Every other runtime, including the editor,
	/// shows the login panel.
	/// </summary>
	public override void OnConnect()
	{
		Debug.Log("OnConnect....");
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Consts.PLATFORM == EN_PLATFORM.Platform_91)
            {
                Debug.Log("Login 91...Platform: " + Consts.PLATFORM);

                NativeInterface.Login91_Wrapper();
            }
            else if (Consts.PLATFORM == EN_PLATFORM.Platform_91_Test)
            {
                Debug.Log("Login 91...Platform: " + Consts.PLATFORM);

                NativeInterface.Login91_Wrapper();
            }
            else if (Consts.PLATFORM == EN_PLATFORM.Platform_25PP)
			{
				ServerManager.Instance().SwitchState(ELoginPanelState.LoginPanel_Login);
			}
			else if(Consts.PLATFORM == EN_PLATFORM.Platform_25PP_GM)
			{
				ServerManager.Instance().SwitchState(ELoginPanelState.LoginPanel_Login);
			}
            else if (Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_TW)
            {
                ServerManager.Instance().SwitchState(ELoginPanelState.LoginPanel_Login);
            }
            else if (Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_GJ)
            {
                ServerManager.Instance().SwitchState(ELoginPanelState.LoginPanel_Login);
            }
            else if (Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_EN)
            {
                ServerManager.Instance().SwitchState(ELoginPanelState.LoginPanel_Login);
            }
			else if (Consts.PLATFORM == EN_PLATFORM.Platform_Test)
            {
                ServerManager.Instance().SwitchState(ELoginPanelState.LoginPanel_Login);
            }
            else if (Consts.PLATFORM == EN_PLATFORM.Platform_25PP_New)
			{
				Debug.Log("Login PP...Platform: " + Consts.PLATFORM);
				
				NativeInterface.LoginPP_Wrapper();
			}
			else if (Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_CH)
            {
                ServerManager.Instance().SwitchState(ELoginPanelState.LoginPanel_Login);
            }
            else
            {
                Debug.LogError ("Platform not implemented: " + Consts.PLATFORM);
            }

        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            if (Consts.PLATFORM == EN_PLATFORM.Platform_91Android ||
                Consts.PLATFORM == EN_PLATFORM.Platform_360_Android ||
				Consts.PLATFORM == EN_PLATFORM.Platform_ND_Android)
            {
                Debug.Log("Login 91...Platform: " + Consts.PLATFORM);

                StoredData.Instance().StoreKeyValue(Consts.Store_LoginType, ""+(int)LoginType.EN_91_WAP);
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("login");
            }
            else if (Consts.PLATFORM == EN_PLATFORM.Platform_DJ_Android)
            {
                Debug.Log("Login DJ...Platform: " + Consts.PLATFORM);

                StoredData.Instance().StoreKeyValue(Consts.Store_LoginType, "" + (int)LoginType.EN_DJ_WAP);
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("login");
            }
            else if (Consts.PLATFORM == EN_PLATFORM.Platform_GFan)
            {
                Debug.Log("Login GFan...Platform: " + Consts.PLATFORM);

                StoredData.Instance().StoreKeyValue(Consts.Store_LoginType, "" + (int)LoginType.EN_GFAN_WAP);
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("login");
            }
            else if (Consts.PLATFORM == EN_PLATFORM.Platform_UC_Android)
            {
                Debug.Log("Login UC...Platform: " + Consts.PLATFORM);

                StoredData.Instance().StoreKeyValue(Consts.Store_LoginType, "" + (int)LoginType.EN_UC_WAP);
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("login");
            }
			else if (Consts.PLATFORM == EN_PLATFORM.Platform_GFan_GM){
				ServerManager.Instance().SwitchState(ELoginPanelState.LoginPanel_Login);
			}
            else if (Consts.PLATFORM == EN_PLATFORM.Platform_Joytouch_Android)
            {
                ServerManager.Instance().SwitchState(ELoginPanelState.LoginPanel_Login);
            }
			else if (Consts.PLATFORM == EN_PLATFORM.Platform_Test)
            {
                ServerManager.Instance().SwitchState(ELoginPanelState.LoginPanel_Login);
            }
        }
        else
        {
            ServerManager.Instance().SwitchState(ELoginPanelState.LoginPanel_Login);
        }
	}
	
	
	/// <summary>
	/// Closes the other-login panel before returning to the start panel, so it is not left open for
	/// the next connection.
	/// </summary>
	public override void OnDisconnect()
	{
		OnClickCloseOtherLogin();
		ServerManager.Instance().SwitchState (ELoginPanelState.LoginPanel_Start);
	}
	
	#endregion // Network event delegate
}
