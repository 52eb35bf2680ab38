/*
 * Runs a login screen that downloads a server list as XML, parses it into districts and their
 * servers, and builds the buttons used to connect to one. GetServerList starts a request whose
 * coroutine saves the reply to a local cache file and parses it. On a network error it loads that
 * cache instead, and on an exception it retries, with the third attempt showing a quit dialog.
 * Parsed districts live in districtList, and each district's position there is the Data value of
 * its buttons, which ConnectOneServer uses to look it up again. Separately, SwitchState plays one
 * of four iTween moves whose completion callback, OnChangeStateEnd, commits the new panel state;
 * moveState blocks overlapping moves.
 */
using UnityEngine;
using System.Xml;
using System.Collections;
using System.IO;

public class ServerManager:MonoBehaviour
{
	private UIScrollList2D scrollList = null;
	private SpriteLink spriteLink = null;
	/// <summary>
	/// Set true when a request starts, so repeated calls while it is pending do nothing; reset to
	/// false on a network error or a parse exception so GetServerList may request again.
	/// </summary>
	private bool gotServerList = false;
	/// <summary>
	/// Counts GetServerList calls made while no list is held; it is never reset here, so the limit
	/// of three applies across this object's lifetime.
	/// </summary>
	private int getServerListTimes = 0;
	
	/// <summary>
	/// Which of the two panel positions is shown; it changes only in OnChangeStateEnd, after a move
	/// animation has finished.
	/// </summary>
	private ELoginPanelState nowState = ELoginPanelState.LoginPanel_Start;
	private enum ELoginPanelMoveState{
		LoginPanel_None,
		LoginPanel_MovingUp,
		LoginPanel_MovingLeft,
		LoginPanel_MovingRight,
		LoginPanel_MovingDown,
	}
	/// <summary>
	/// Anything but LoginPanel_None means a move is playing; SwitchState ignores requests until
	/// OnChangeStateEnd sets it back.
	/// </summary>
	private ELoginPanelMoveState moveState = ELoginPanelMoveState.LoginPanel_None;
	private iTweenEvent upAnim 		= null;
	private iTweenEvent downAnim 	= null;
	private iTweenEvent leftAnim 	= null;
	private iTweenEvent rightAnim 	= null;
	
	/// <summary>
	/// DistrictSetting objects in XML order; a district's position here equals its index field and
	/// its buttons' Data.
	/// </summary>
	private ArrayList districtList = new ArrayList();
	private string nowServerId = null;
	private static ServerManager 	instance = null;
	public static ServerManager Instance () {
		return instance;
	}
	public static void Dereference() {
		instance = null;
	}
	/// <summary>
	/// The first instance registers itself; later ones stay alive but Instance() keeps returning
	/// the first until Dereference clears it.
	/// </summary>
	void Awake(){
		if (instance != null) {
			return;
		}
		instance = this;
    }
	
	void Start () 
	{
		spriteLink = gameObject.GetComponent<SpriteLink>();
		scrollList = spriteLink.GetScroll("serverList") as UIScrollList2D;
		
		Transform allTransform = spriteLink.GetTransform("loginAll");
		// Each of the four moves calls OnChangeStateEnd on this object when it completes, so the
		// panel state is committed only after the tween ends.
		upAnim = iTweenEvent.GetEvent(allTransform.gameObject, "MoveUp");
		upAnim.Values.Add("oncomplete", "OnChangeStateEnd");
		upAnim.Values.Add("oncompletetarget", gameObject);
		
		downAnim = iTweenEvent.GetEvent(allTransform.gameObject, "MoveDown");
		downAnim.Values.Add("oncomplete", "OnChangeStateEnd");
		downAnim.Values.Add("oncompletetarget", gameObject);
		
		rightAnim = iTweenEvent.GetEvent(allTransform.gameObject, "MoveRight");
		rightAnim.Values.Add("oncomplete", "OnChangeStateEnd");
		rightAnim.Values.Add("oncompletetarget", gameObject);
		
		leftAnim = iTweenEvent.GetEvent(allTransform.gameObject, "MoveLeft");
		leftAnim.Values.Add("oncomplete", "OnChangeStateEnd");
		leftAnim.Values.Add("oncompletetarget", gameObject);
		
		//版本号
		SpriteText versionNumSpriteText = spriteLink.GetSpriteText("versionNum");
		// The editor uses the built-in constant, iOS asks native code and Android calls
		// GetNowVersion on the current activity; any other platform shows an empty version.
		string nowVersion = string.Empty;
		if (Application.isEditor){
			nowVersion = Consts.CURRENT_VERSION;
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			nowVersion = NativeInterface.GetNowVersion_Wrapper();
		} else if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic <AndroidJavaObject> ("currentActivity");
			nowVersion = jo.Call <string> ("GetNowVersion");
		}
		object[] param = { nowVersion };
		LanguageManager.Instance().SetSpriteTextWithStringId(versionNumSpriteText, "static.versionNum", param);
		GetServerList();
	}
	
	/// <summary>
	/// Worked trace: call 1 counts 1 and requests; after a failure resets the flag, call 2 counts 2
	/// and requests; call 3 counts 3 and shows the dialog, whose callback AbortGame quits.
	/// </summary>
	public void GetServerList()
	{	
		if (!gotServerList){
			++getServerListTimes;
			if (getServerListTimes >= 3) {
				NativeInterface.PopupDialog_Wrapper(
					LanguageManager.Instance().GetTextById("static.serverListError"),
					LanguageManager.Instance().GetTextById("static.serverListErrorTip"),
					gameObject.name,"AbortGame",string.Empty);
				return;
			}
			gotServerList = true;
			// The UTC value in the query makes every request URL differ, so an earlier reply is
			// not reused.
			string serverListUrl = Consts.SeverUrl + Consts.ServerFile + "?p=" + Utility.GetNowUTC();
			WWW www = new WWW (serverListUrl);
			string localFile = Utility.GetDataPath() + Consts.ConfigPath + Consts.ServerFile;
			StartCoroutine(WaitForRequestServerList(www, localFile));
			// Input stays blocked until the coroutine receives the reply and unblocks.
			BlockManager.Instance().BlockForever();
		}		
	}
	
	void AbortGame()
	{
		Application.Quit();
	}
	
	IEnumerator WaitForRequestServerList(WWW www, string file)
	{
		yield return www;
		// Unblocks whatever the outcome, before any parsing.
		BlockManager.Instance().Unblock();
		try{
			if (www.error == null){
				// The cache is written before parsing, so an exception from either step lands in
				// the catch below.
				WriteTxtFromText(www.text, file);
				LoadServerFromText(www.text);
			}
			else{
				Debug.LogError("Get server list failed. " + www.error);
				gotServerList = false;
				if (File.Exists(file)){
					LoadServerXml(file);
				}
			}
		}catch(System.Exception e){
			Debug.LogError("Load serverlist error: " + e.ToString());
			gotServerList = false;
			GetServerList();
		}
	}
	
	/// <summary>
	/// Creates the config folder if needed; FileMode.Create truncates the file, so the seek to its
	/// end stays at zero and the text replaces the old content, plus a line break.
	/// </summary>
	public void WriteTxtFromText(string text, string file)
    {
        if (!Directory.Exists(Utility.GetDataPath() + Consts.ConfigPath))
        {
            Directory.CreateDirectory(Utility.GetDataPath() + Consts.ConfigPath);
        }
        FileStream fs = new FileStream(file, FileMode.Create);
        StreamWriter sw = new StreamWriter(fs);
        sw.BaseStream.Seek(0, SeekOrigin.End);
        sw.WriteLine(text);
        //清空缓冲区
        sw.Flush();
        //关闭流
        sw.Close();
		fs.Close();
    }
	
	/// <summary>
	/// Only Start to Login and Login to Start are acted on; any other request, or one made while a
	/// move is playing, is ignored. Each platform group slides one way to log in and the opposite
	/// way back.
	/// </summary>
	public void SwitchState(ELoginPanelState state)
	{
		if (moveState != ELoginPanelMoveState.LoginPanel_None){
			return;
		}
		switch (nowState){
		case ELoginPanelState.LoginPanel_Start:
				if (state == ELoginPanelState.LoginPanel_Login){
                    switch (Consts.PLATFORM)
                    {
                        case EN_PLATFORM.Platform_Test:
                        case EN_PLATFORM.Platform_91:
                        case EN_PLATFORM.Platform_91_Test:
                        case EN_PLATFORM.Platform_91Android:
        				case EN_PLATFORM.Platform_AppStore_TW_GM:
        				case EN_PLATFORM.Platform_25PP_GM:
        				case EN_PLATFORM.Platform_UC_Android:
        				case EN_PLATFORM.Platform_DJ_Android:
        				case EN_PLATFORM.Platform_GFan:
        				case EN_PLATFORM.Platform_25PP_New:
        				case EN_PLATFORM.Platform_360_Android:
        				case EN_PLATFORM.Platform_ND_Android:
                        case EN_PLATFORM.Platform_AppStore_GJ_GM:
        					// moveState is set before Play so OnChangeStateEnd can tell which move
        					// finished.
        					moveState = ELoginPanelMoveState.LoginPanel_MovingRight;
        					rightAnim.Play();
                            break;
        				case EN_PLATFORM.Platform_AppStore_TW:
        				case EN_PLATFORM.Platform_AppStore_EN:
                        case EN_PLATFORM.Platform_AppStore_GJ:
			                 moveState = ELoginPanelMoveState.LoginPanel_MovingUp;
		                     upAnim.Play();
		                    break;
        				case EN_PLATFORM.Platform_AppStore_CH:
        				case EN_PLATFORM.Platform_25PP:
        				case EN_PLATFORM.Platform_Elvato_Android:
        					moveState = ELoginPanelMoveState.LoginPanel_MovingDown;
        					downAnim.Play();
                            break;
        				default:
        					// On an unknown platform moveState stays None, so the state never
        					// changes.
        					Debug.LogError("PLATFORM error!");
        					break;
                    }
				}
				break;
		case ELoginPanelState.LoginPanel_Login:
				if (state == ELoginPanelState.LoginPanel_Start){
                    switch (Consts.PLATFORM)
                    {
                        case EN_PLATFORM.Platform_Test:
                        case EN_PLATFORM.Platform_91:
                        case EN_PLATFORM.Platform_91_Test:
                        case EN_PLATFORM.Platform_91Android:
		                case EN_PLATFORM.Platform_AppStore_TW_GM:
		                case EN_PLATFORM.Platform_25PP_GM:
		                case EN_PLATFORM.Platform_UC_Android:
		                case EN_PLATFORM.Platform_DJ_Android:
		                case EN_PLATFORM.Platform_GFan:
		                case EN_PLATFORM.Platform_25PP_New:
		                case EN_PLATFORM.Platform_360_Android:
		                case EN_PLATFORM.Platform_ND_Android:
                        case EN_PLATFORM.Platform_AppStore_GJ_GM:
							moveState = ELoginPanelMoveState.LoginPanel_MovingLeft;
							leftAnim.Play();
		                    break;
		                case EN_PLATFORM.Platform_AppStore_TW:
				        case EN_PLATFORM.Platform_AppStore_EN:
                        case EN_PLATFORM.Platform_AppStore_GJ:
					        moveState = ELoginPanelMoveState.LoginPanel_MovingDown;
					        downAnim.Play();
		                    break;
		                case EN_PLATFORM.Platform_AppStore_CH:
		                case EN_PLATFORM.Platform_25PP:
		                case EN_PLATFORM.Platform_Elvato_Android:
							moveState = ELoginPanelMoveState.LoginPanel_MovingUp;
							upAnim.Play();
		                    break;
		                default:
		                    Debug.LogError("PLATFORM error!");
		                    break;
                    }
				}
				break;
		default:
			break;
      }
  }

	/// <summary>
	/// Turns the finished move into the new state. Up means Start to Login for the TW, EN and GJ
	/// App Store platforms and Login to Start otherwise; Down means Start to Login for CH, 25PP and
	/// Elvato. Left and right do not check the platform.
	/// </summary>
	public void OnChangeStateEnd()
	{
		switch (moveState){
		case ELoginPanelMoveState.LoginPanel_MovingUp:
				if (Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_TW 
					|| Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_EN 
                    || Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_GJ)
				{
					if (nowState == ELoginPanelState.LoginPanel_Start){
						nowState = ELoginPanelState.LoginPanel_Login;
					} else {
						Debug.LogError("Error movement! platform: " + Consts.PLATFORM + ", state: " + nowState 
							+ ", movement: " + moveState);
					}
				}
				else
				{
					if (nowState == ELoginPanelState.LoginPanel_Login){
						nowState = ELoginPanelState.LoginPanel_Start;
					} else {
						Debug.LogError("Error movement! platform: " + Consts.PLATFORM + ", state: " + nowState 
							+ ", movement: " + moveState);
					}
				}
				break;
		case ELoginPanelMoveState.LoginPanel_MovingLeft:
				if (nowState == ELoginPanelState.LoginPanel_Login){
					nowState = ELoginPanelState.LoginPanel_Start;
				}
				break;
		case ELoginPanelMoveState.LoginPanel_MovingRight:
				if (nowState == ELoginPanelState.LoginPanel_Start){
					nowState = ELoginPanelState.LoginPanel_Login;
				}
				break;
		case ELoginPanelMoveState.LoginPanel_MovingDown:
				if (Consts.PLATFORM == EN_PLATFORM.Platform_25PP || Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_CH
					|| Consts.PLATFORM == EN_PLATFORM.Platform_Elvato_Android)
				{
					if (nowState == ELoginPanelState.LoginPanel_Start){
						nowState = ELoginPanelState.LoginPanel_Login;
					} else {
						Debug.LogError("Error movement! platform: " + Consts.PLATFORM + ", state: " + nowState 
							+ ", movement: " + moveState);
					}
				}
				else
				{
					if (nowState == ELoginPanelState.LoginPanel_Login){
						nowState = ELoginPanelState.LoginPanel_Start;
					} else {
						Debug.LogError("Error movement! platform: " + Consts.PLATFORM + ", state: " + nowState 
							+ ", movement: " + moveState);
					}
				}
				break;
		default:
			break;
		}
		// Always cleared, even after a logged mismatch, so the next SwitchState is accepted.
		moveState = ELoginPanelMoveState.LoginPanel_None;
	}
	
	
	
	/// <summary>
	/// Type 0 tells LoadServerByConfig the string is a file path.
	/// </summary>
	public void LoadServerXml(string file)
	{
		LoadServerByConfig(file,0);
	}
	
	/// <summary>
	/// Type 1 tells LoadServerByConfig the string is the XML itself.
	/// </summary>
	public void LoadServerFromText(string text)
	{
		LoadServerByConfig(text,1);
	}
	
	/// <summary>
	/// Returns the whole file as text, or null when the file does not exist.
	/// </summary>
	public string LoadFileToString(string fileName)
	{
		FileInfo t = null; 
		StreamReader sr = null; 
		string str=string.Empty; 
		t = new FileInfo(fileName); 
		if (t != null && t.Exists) {
			sr = t.OpenText(); 
		}
		
		if (sr == null) 
		{
			return null; 
		}
	
		str = sr.ReadToEnd();
		return str;
	}
	
	public void LoadServerByConfig(string str,byte byType)
	{
		XmlDocument doc = new XmlDocument();
		// With no resolver, external resources such as DTDs are not fetched while loading.
		doc.XmlResolver = null;
		if (byType == 0){
			string xmlString = LoadFileToString(str);
			doc.LoadXml(xmlString);
		}else{
			doc.LoadXml(str);
		}
		
		// The root element must be the document's first node; a leading XML declaration or comment
		// would be taken instead, and having no children, it leads to the error branch.
		XmlNode xn = doc.FirstChild; 
        if (xn.HasChildNodes)
        {
			XmlNode xnd;
			// Cleared only once the root has children, so a config with an empty root keeps the
			// previous list.
			districtList.Clear();
			for(int i=0;i<xn.ChildNodes.Count;++i)
			{
				xnd = xn.ChildNodes.Item(i); 
				XmlNodeList xnl = xnd.ChildNodes;
				DistrictSetting district = new DistrictSetting();
				district.index = i;
				district.serverName = xnd.Attributes["name"].Value;
				district.clientConfigUrl = xnd.Attributes["clientConfigUrl"].Value;
				district.webAuthenUrl = xnd.Attributes["webAuthenUrl"].Value;
				district.uploadImageUrl = xnd.Attributes["uploadImageUrl"].Value;
				district.createOrderUrl = xnd.Attributes["createOrderUrl"].Value;
				district.payOrderUrl = xnd.Attributes["payOrderUrl"].Value;
				district.feedbackUrl = xnd.Attributes["feedbackUrl"].Value;
				// serverType is an integer cast to the enum; recommended is true for any nonzero
				// value.
				district.serverType = (ServerType)(int.Parse(xnd.Attributes["serverType"].Value));
				district.recommended = int.Parse(xnd.Attributes["recommended"].Value) == 0 ? false : true;
				if (xnl != null)
				{
					for (int j = 0; j < xnl.Count; j++)
					{
						ServerSetting server = new ServerSetting();
						server.serverIp = xnl[j].Attributes["serverIp"].Value;
						server.serverPort = int.Parse(xnl[j].Attributes["serverPort"].Value);
						server.serverId = xnl[j].Attributes["serverID"].Value;
						// Cuts the id at the first '-' found from position 2 onward: "12-34-5"
						// gives "12", while "1-2-3" gives "1-2" because the dash at position 1 is
						// skipped. An id with no such dash makes Substring throw.
						int index = server.serverId.IndexOf('-', 2);
						server.serverId = server.serverId.Substring(0, index);
						district.allServers.Add(server);
					}
				}
				districtList.Add(district);
			}
			// Buttons are built only after every district has been parsed.
			CreateServerList();
			BlockManager.Instance().Unblock();
		}
		else
		{
			Debug.LogError("Config error: ");
		}
	}
	
	/// <summary>
	/// Picks a random server in the district. Example: with 3 servers and Next() returning 10, 10 %
	/// 3 selects server 1. Next() is never negative, so the remainder is always a valid position.
	/// </summary>
	public ServerSetting GetServerSetting(int index)
	{
		if (index >= districtList.Count) {
			Debug.LogError("Error district index: " + index);
			return null;
		}
		DistrictSetting district = districtList[index] as DistrictSetting;
		if (district.allServers.Count <= 0) {
			Debug.LogError("No server in district index: " + index + ". Name: " + district.serverName);
			return null;
		}
		System.Random rand = new System.Random();
		int serverIndex = rand.Next() % district.allServers.Count;
		return district.allServers[serverIndex] as ServerSetting;
	}
	
	//获取上次登录的服务器设置信息
	public DistrictSetting GetDistrictSettingById(string Id)
	{
		// Returns the first district whose first server's truncated id matches exactly, case
		// included; districts without servers are skipped.
		if (string.IsNullOrEmpty(Id)) {
			return null;
		}
		foreach (DistrictSetting district in districtList)
		{
			if (district.allServers.Count > 0 && string.Compare((district.allServers[0] as ServerSetting).serverId, Id) == 0)
			{
				return district;
			}
		}
		return null;
	}
	
	//获取推荐服务器设置信息
	public DistrictSetting GetRecommendedDistrictSetting()
	{
		// Returns the first recommended district in list order, or null.
		foreach (DistrictSetting district in districtList)
		{
			if (district.recommended)
			{
				return district;
			}
		}
		return null;
	}
	
	//创建服务器列表
	public void CreateServerList()
	{
		// One scroll-list button per district; each button's Data is its position in districtList.
		for (int i = 0; i < districtList.Count; i++)
		{
			CreateServerBtnObj(i);
		}
		scrollList.ScrollToItem(0,0.5f);
		
		//创建上次登陆和推荐登陆按钮
		DistrictSetting district = GetDistrictSettingById(ServerIDSaveFile.Instance().LoadLastServerID());
		EZValueChangedDelegate onSubmit=null;
		
		//设置开始游戏按钮默认选中的服务器(有上次登陆从上次登陆，没有就用推荐服务器)
		UIButton startButton = spriteLink.GetButton("startBtn");
		
		SpriteText lastLoginText = spriteLink.GetSpriteText("lastLogin");
		// The start button connects to the last-login district, or else to the recommended one; if
		// neither exists, it and the label are left unchanged.
		if (district != null)
		{	
			object[] param = { district.serverName };
			LanguageManager.Instance().SetSpriteTextWithStringId(lastLoginText, "static.login.lastLogin", param);
			onSubmit = new EZValueChangedDelegate(ConnectOneServer );
			startButton.SetValueChangedDelegate(onSubmit);
			startButton.Data = district.index;
		}
		else 
		{
			district = GetRecommendedDistrictSetting();
			if (district != null)
			{
				object[] param = { district.serverName };
				LanguageManager.Instance().SetSpriteTextWithStringId(lastLoginText, "static.login.defaultLogin", param);
				
				onSubmit = new EZValueChangedDelegate(ConnectOneServer );
				startButton.SetValueChangedDelegate(onSubmit);
				startButton.Data = district.index;
			}
		}
		
		//创建开服公告
		SpriteText newServerTipText = spriteLink.GetSpriteText("newServerTip");
		// The notice is the localized heading followed by the name of each new-type district, one
		// per line.
		string serverNames = LanguageManager.Instance().GetTextByIdWithArgs("static.login.newServerTip");
		serverNames += "\n";
		foreach (DistrictSetting ds in districtList){
			// 开新服显示
			if (ds.serverType == ServerType.ServerType_New){
				serverNames = serverNames + ds.serverName + "\n";
			}
		}
		LanguageManager.Instance().SetSpriteText(newServerTipText, serverNames);
		
		//默认服务器按钮
		UIButton changeSvrBtn = spriteLink.GetButton("changeSvrBtn");
		// The button calls OnClickSvrListBtn by name on this script.
		changeSvrBtn.scriptWithMethodToInvoke = this;
		changeSvrBtn.methodToInvoke = "OnClickSvrListBtn";
		
		//上次登陆
		district = GetDistrictSettingById(ServerIDSaveFile.Instance().LoadLastServerID());
		if (district != null){
			GameObject serverObj = UnityEngine.Object.Instantiate( Resources.Load(Consts.LoginPrefabPath + Consts.Res_30ServerBtn) ) as GameObject;
		    SpriteLink serverLink = serverObj.GetComponent( typeof(SpriteLink)) as SpriteLink;
			
			UIButton btn = serverLink.GetButton("btn");
			onSubmit = new EZValueChangedDelegate(ConnectOneServer );
			btn.SetValueChangedDelegate(onSubmit);
			string serverName = district.serverName;
			btn.Data = district.index;
			
			SpriteText cingjianServer = serverLink.GetSpriteText("serverName");
			LanguageManager.Instance().SetSpriteText(cingjianServer, serverName);
			// The same variable now holds the tag label; a Normal district hides its tag by
			// scaling it to zero.
			cingjianServer = serverLink.GetSpriteText("serverTag");
			
			Transform cingjianTag = serverLink.GetTransform("tag");
			switch (district.serverType){
			case ServerType.ServerType_Normal:
				cingjianTag.localScale = Vector3.zero;
				break;
			case ServerType.ServerType_New:
				cingjianTag.localScale = Vector3.one;
				LanguageManager.Instance().SetSpriteTextWithStringId(cingjianServer, "tag.server.new");
				break;
			case ServerType.ServerType_Combine:
				cingjianTag.localScale = Vector3.one;
				LanguageManager.Instance().SetSpriteTextWithStringId(cingjianServer, "tag.server.combine");
				break;
			}
			
			Transform lastLoginAnchor = spriteLink.GetTransform("lastLoginAnchor");
			serverObj.transform.parent = lastLoginAnchor;
			serverObj.transform.localPosition = new Vector3(0.0f,0.0f, -5f);
		}
		
		//推荐服务器
		district = GetRecommendedDistrictSetting();
		if (district != null){
			GameObject serverObj = UnityEngine.Object.Instantiate( Resources.Load(Consts.LoginPrefabPath + Consts.Res_30ServerBtn) ) as GameObject;
		    SpriteLink serverLink = serverObj.GetComponent( typeof(SpriteLink)) as SpriteLink;
			
			UIButton btn = serverLink.GetButton("btn");
			onSubmit = new EZValueChangedDelegate(ConnectOneServer );
			btn.SetValueChangedDelegate(onSubmit);
			string serverName = district.serverName;
			btn.Data = district.index;
			
			SpriteText lastLoginServer = serverLink.GetSpriteText("serverName");
			LanguageManager.Instance().SetSpriteText(lastLoginServer, serverName);
			lastLoginServer = serverLink.GetSpriteText("serverTag");
			
			Transform lastLoginTag = serverLink.GetTransform("tag");
			switch (district.serverType){
			case ServerType.ServerType_Normal:
				lastLoginTag.localScale = Vector3.zero;
				break;
			case ServerType.ServerType_New:
				lastLoginTag.localScale = Vector3.one;
				LanguageManager.Instance().SetSpriteTextWithStringId(lastLoginServer, "tag.server.new");
				break;
			case ServerType.ServerType_Combine:
				lastLoginTag.localScale = Vector3.one;
				LanguageManager.Instance().SetSpriteTextWithStringId(lastLoginServer, "tag.server.combine");
				break;
			}
			
			Transform recommendedAnchor = spriteLink.GetTransform("recommendedAnchor");
			serverObj.transform.parent = recommendedAnchor;
			serverObj.transform.localPosition = new Vector3(0.0f,0.0f, -5f);
		}
	}
	
	/// <summary>
	/// Blocks input while the server list slides, and unblocks in OnSvrListMoveEnd. The callback is
	/// set by assignment, so repeated clicks replace it.
	/// </summary>
	private void OnClickSvrListBtn()
	{
		Transform obj = spriteLink.GetTransform("serverList");
		iTweenEvent iteven = obj.GetComponent<iTweenEvent>();
		iteven.Values["oncompletetarget"] = gameObject;
		iteven.Values["oncomplete"] = "OnSvrListMoveEnd";
		iteven.Play();
		BlockManager.Instance().Block();
	}
	
	private void OnSvrListMoveEnd()
	{
		BlockManager.Instance().Unblock();
	}
	
	
	
	/// <summary>
	/// Builds one list button for the district at this position; its Data records that position so
	/// ConnectOneServer can find the district again.
	/// </summary>
	public void CreateServerBtnObj(int index) 
	{
		GameObject serverObj = UnityEngine.Object.Instantiate( Resources.Load(Consts.LoginPrefabPath + Consts.Res_30ServerBtn) ) as GameObject;
		
	    SpriteLink serverLink = serverObj.GetComponent( typeof(SpriteLink)) as SpriteLink;
		
		UIButton btn = serverLink.GetButton("btn");
		EZValueChangedDelegate onSubmit = new EZValueChangedDelegate(ConnectOneServer );
		btn.SetValueChangedDelegate(onSubmit);
		string serverName = (districtList[index] as DistrictSetting).serverName;
		btn.Data = index;
		
		SpriteText spriteText = serverLink.GetSpriteText("serverName");
		LanguageManager.Instance().SetSpriteText(spriteText, serverName);
		
		//DistrictType
		DistrictSetting district = districtList[index] as DistrictSetting;
		spriteText = serverLink.GetSpriteText("serverTag");
		Transform tagTransform = serverLink.GetTransform("tag");
		switch (district.serverType){
		case ServerType.ServerType_Normal:
			tagTransform.localScale = Vector3.zero;
			break;
		case ServerType.ServerType_New:
			tagTransform.localScale = Vector3.one;
			LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "tag.server.new");
			break;
		case ServerType.ServerType_Combine:
			tagTransform.localScale = Vector3.one;
			LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "tag.server.combine");
			break;
		}
		
		scrollList.AddItem(serverObj);
	}
	
	public string NowServerId{
		get{ return nowServerId; }
	}
	
	public void ConnectOneServer(IUIObject sender){
		// Data holds the district position set when the button was built.
		int index = (int)sender.Data;
		
		ServerSetting server = GetServerSetting(index);
		if (server == null) {
			Debug.LogError("Wrong district index: " + (int)sender.Data);
			return;
		}
		DistrictSetting district = districtList[index] as DistrictSetting;
		
		
		// The district's URLs are stored, and the chosen server's address and port are set before
		// the check below starts.
		StoredData.Instance().NowServerId = server.serverId;
		StoredData.Instance().StoreKeyValue(Consts.Store_ClientConfigUrl, district.clientConfigUrl);
		StoredData.Instance().StoreKeyValue(Consts.Store_WebAuthenUrl, district.webAuthenUrl);
		StoredData.Instance().StoreKeyValue(Consts.Store_UploadImageUrl, district.uploadImageUrl);
		StoredData.Instance().StoreKeyValue(Consts.Store_CreateOrderUrl, district.createOrderUrl);
		StoredData.Instance().StoreKeyValue(Consts.Store_PayOrderUrl, district.payOrderUrl);
		StoredData.Instance().StoreKeyValue(Consts.Store_FeedbackUrl, district.feedbackUrl);
		
		ConfigInstance.ClientConfigUrl = district.clientConfigUrl;
		ConfigInstance.serverIP = server.serverIp;
		ConfigInstance.serverPort = server.serverPort;		
		//点击服务器按钮加载一次配置文件，并开启检测服务器维护计时器
		ConfigInstance.Instance().StartCheckServerFixing();
		
		// The saved id is read by GetDistrictSettingById on the next list build, which compares it
		// with the district's first server, so it matches only when the chosen server's truncated
		// id equals that one's.
		nowServerId = server.serverId;
		ServerIDSaveFile.Instance().fwriteTxt(server.serverId);
	}
}
