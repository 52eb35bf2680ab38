/*
 * Represents one purchasable gem pack in the shop and drives its purchase. Setting GemId loads the
 * pack's config template. CreateGemObj fills a pooled prefab with the pack's name, amount, price
 * and currency unit for the build's Consts.PLATFORM, and wires its button to OnGemClick.
 * OnGemClick sends an order-creation GET request to a stored URL. WaitForRequest blocks input
 * while it waits, parses the JSON reply, and on RET 0 passes the order to the native payment call
 * for the runtime OS and build platform. GemId must be set before CreateGemObj or OnGemClick,
 * because both read gemConfig.
 */
using UnityEngine;
using System.Collections;

public class Gem : MonoBehaviour
{
	uint dwGemId = default(uint);
	public uint GemId {
		get {
			return dwGemId;
		}
		set {
			dwGemId = value;
			// Each assignment reloads the template. If none is found, an error is logged but the
			// id is still stored, and gemConfig stays null for later calls.
			gemConfig = ConfigInstance.Instance().GetGemTemplate(dwGemId);
			if (gemConfig == null) {
				Debug.LogError("Config not got: " + dwGemId);
			}
		}
	}

	/// <summary>
	/// Template for the current GemId. It is null until GemId is set, or after a failed lookup.
	/// </summary>
	QuadeNo.SGemInfo gemConfig;

	GameObject gemShowObj;
	public GameObject ShowObj {
		get {
			return gemShowObj;
		}
	}
	GameObject gemBuyObj;

	/// <summary>
	/// The new component has GemId 0 and no template, so GemId must be assigned before the gem is
	/// shown or clicked.
	/// </summary>
	public static Gem CreateNewGem ()
	{
		GameObject go = new GameObject ("Gem");
		Gem gem = go.AddComponent<Gem> ();
		return gem;
	}

	public GameObject CreateGemObj ()
	{
		// The show object is fetched from the pool only on the first call. Later calls refill the
		// labels of the same object.
		if (gemShowObj == null) {
			gemShowObj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_40Gem);
		}

		SpriteLink spLink = gemShowObj.GetComponent<SpriteLink> ();

		UIButton button = spLink.GetButton ("btn");
		// The button finds its handler by method name on this component, so renaming OnGemClick
		// breaks the click without a compile error.
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "OnGemClick";

		SpriteText gemNameST = spLink.GetSpriteText ("name");
		LanguageManager.Instance ().SetSpriteTextWithStringId (gemNameST, gemConfig.strName, null);

		SpriteText gemNumber = spLink.GetSpriteText ("num");
		gemNumber.Text = "" + gemConfig.dwAmount;

		SpriteText price = spLink.GetSpriteText ("price");
		// The stored flag may be absent, and null counts as false. A stored value that is not a
		// bool would make the unboxing cast throw.
		object objValue = StoredData.Instance ().GetObjValueByKey (Consts.Store_GotProductInfo);
		bool gotInfo = objValue == null ? false : (bool)objValue;
		// Only the four App Store platforms, and only once product info has been fetched, show the
		// native localized price. Every other case shows the config fPrice through default
		// float-to-string conversion.
		if (Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_CH || Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_EN || Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_TW || Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_GJ) {
			if (gotInfo) {
				LanguageManager.Instance ().SetSpriteText (price, NativeInterface.GetPriceLocale_Wrapper (gemConfig.strAppleIAPID));	
			} else {
				price.Text = "" + gemConfig.fPrice;
			}
		} else {
			price.Text = "" + gemConfig.fPrice;
		}

		//货币单位
		SpriteText unit = spLink.GetSpriteText ("unit");
		// Each platform sets a localized currency string id. App Store builds hide the label by
		// scaling it to zero. Any platform not listed leaves whatever text the label already
		// holds.
		if (Consts.PLATFORM == EN_PLATFORM.Platform_25PP) {
			LanguageManager.Instance ().SetSpriteTextWithStringId (unit, "static.RMB");
		} else if (Consts.PLATFORM == EN_PLATFORM.Platform_91 || 
			     Consts.PLATFORM == EN_PLATFORM.Platform_91Android || 
				 Consts.PLATFORM == EN_PLATFORM.Platform_360_Android || 
				 Consts.PLATFORM == EN_PLATFORM.Platform_ND_Android) {
			LanguageManager.Instance ().SetSpriteTextWithStringId (unit, "static.91Coin");
		} else if (Consts.PLATFORM == EN_PLATFORM.Platform_25PP_New) {
			LanguageManager.Instance ().SetSpriteTextWithStringId (unit, "static.ppCoin");
		} else if (Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_CH) {
			unit.transform.localScale = Vector3.zero;
		} else if (Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_EN) {
			unit.transform.localScale = Vector3.zero;
		} else if (Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_TW) {
			unit.transform.localScale = Vector3.zero;
		} else if (Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_GJ) {
			unit.transform.localScale = Vector3.zero;
		} else if (Consts.PLATFORM == EN_PLATFORM.Platform_GFan) {
			LanguageManager.Instance ().SetSpriteTextWithStringId (unit, "static.gfanCoin");
		} else if (Consts.PLATFORM == EN_PLATFORM.Platform_UC_Android) {
			LanguageManager.Instance ().SetSpriteTextWithStringId (unit, "static.RMB");
		} else if (Consts.PLATFORM == EN_PLATFORM.Platform_Joytouch_Android) {
			LanguageManager.Instance ().SetSpriteTextWithStringId (unit, "static.RMB");
		}
		 

		return gemShowObj;
	}

	public void OnGemClick ()
	{
		// Int32.Parse throws if the stored login type is missing or not numeric, which ends the
		// click before any request is sent.
		int loginType = System.Int32.Parse(StoredData.Instance().GetValueByKey(Consts.Store_LoginType));
		string getUrl = StoredData.Instance().GetValueByKey(Consts.Store_CreateOrderUrl);
 
		// Dispatch goes by runtime OS first, then by Consts.PLATFORM. Any pair not listed sends
		// nothing and never blocks input. In the editor the last branch always sends a request,
		// whatever the build platform.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			switch (Consts.PLATFORM)
			{
			case EN_PLATFORM.Platform_91:
				// Platform_91 and Platform_91_Test create an order only when loginType is 2.
				// Otherwise they log an error and stop.
				if(loginType == 2)
				{
					// The query is appended directly to the stored URL. For example, elvevex id 5
					// and role 1001 give getUrl + "id=5&sitemid=1001".
					string str = string.Empty;
					str += "id="+gemConfig.dwElvevexId;
					str += "&sitemid="+Hero.Instance().RoleId;
					
					Debug.Log("Create order, getStr: " + getUrl + str);
					WWW www91 = new WWW(getUrl + str);
					// WWW starts the request when it is constructed. The coroutine only waits for
					// it and handles the reply.
					StartCoroutine(WaitForRequest(www91));
				}
				else 
				{
					Debug.LogError("Wrong login type! Should be 91");
				}
			break;
			case EN_PLATFORM.Platform_91_Test:
				if(loginType == 2)
				{
					string str = string.Empty;
					str += "id="+gemConfig.dwElvevexId;
					str += "&sitemid="+Hero.Instance().RoleId;
					
					Debug.Log("Create order, getStr: " + getUrl + str);
					WWW www91 = new WWW(getUrl + str);
					StartCoroutine(WaitForRequest(www91));
				}
				else 
				{
					Debug.LogError("Wrong login type! Should be FAST");
				}
				break;
			case EN_PLATFORM.Platform_25PP:
			case EN_PLATFORM.Platform_25PP_GM:
				{
				string str = string.Empty;
				str += "id="+gemConfig.dwElvevexId;
				str += "&sitemid="+Hero.Instance().RoleId;
				
				Debug.Log("Create order, getStr: " + getUrl + str);
				WWW wwwPP = new WWW(getUrl + str);
				StartCoroutine(WaitForRequest(wwwPP));
				}
			break;
			case EN_PLATFORM.Platform_25PP_New:
				{
					// If the native balance is below the price, only a recharge for the shortfall
					// is started and no order is created. For example, price 6 and balance 2.5
					// give a recharge of 3.5.
					double rmbAmount = NativeInterface.GetPPCoin_Wrapper();
					if(gemConfig.fPrice > rmbAmount)
					{
						NativeInterface.PPRecharge_Wrapper( (gemConfig.fPrice - (float)rmbAmount) );
					}
					else 
					{
						string str = string.Empty;
						str += "id="+gemConfig.dwElvevexId;
						str += "&sitemid="+Hero.Instance().RoleId;
						
						Debug.Log("Create order, getStr: " + getUrl + str);
						WWW wwwPP = new WWW(getUrl + str);
						StartCoroutine(WaitForRequest(wwwPP));
					}
				}
			break;
			case EN_PLATFORM.Platform_AppStore_TW:
			case EN_PLATFORM.Platform_AppStore_CH:
			case EN_PLATFORM.Platform_AppStore_EN:
			case EN_PLATFORM.Platform_AppStore_GJ:
			{	
				string str = string.Empty;
				str += "id="+gemConfig.dwElvevexId;
				str += "&sitemid="+Hero.Instance().RoleId;
				
				Debug.Log("Create order, getStr: " + getUrl + str);
				WWW appStorePP = new WWW(getUrl + str);
				StartCoroutine(WaitForRequest(appStorePP));
			}
			break;
			default:
			break;
			}
		}  
		else if (Application.platform == RuntimePlatform.Android)
		{
			switch (Consts.PLATFORM) 
			{
			case EN_PLATFORM.Platform_91Android:
			{
				string str = string.Empty;
				str += "id="+gemConfig.dwElvevexId;
				str += "&sitemid="+Hero.Instance().RoleId;
				
				Debug.Log("Create order, getStr: " + getUrl + str);
				WWW www91 = new WWW(getUrl + str);
				StartCoroutine(WaitForRequest(www91));
			}
			break;
			case EN_PLATFORM.Platform_360_Android:
			{
				string str = string.Empty;
				str += "id="+gemConfig.dwElvevexId;
				str += "&sitemid="+Hero.Instance().RoleId;
				
				Debug.Log("Create order, getStr: " + getUrl + str);
				WWW www360 = new WWW(getUrl + str);
				StartCoroutine(WaitForRequest(www360));
			}
			break;
			case EN_PLATFORM.Platform_ND_Android:
			{
				string str = string.Empty;
				str += "id="+gemConfig.dwElvevexId;
				str += "&sitemid="+Hero.Instance().RoleId;
				
				Debug.Log("Create order, getStr: " + getUrl + str);
				WWW wwwND = new WWW(getUrl + str);
				StartCoroutine(WaitForRequest(wwwND));
			}
			break;
			case EN_PLATFORM.Platform_GFan:
			{
				string str = string.Empty;
				str += "id="+gemConfig.dwElvevexId;
				str += "&sitemid="+Hero.Instance().RoleId;
				
				Debug.Log("Create order, getStr: " + getUrl + str);
				WWW wwwND = new WWW(getUrl + str);
				StartCoroutine(WaitForRequest(wwwND));
			}
			break;
			case EN_PLATFORM.Platform_UC_Android:
			{
				string str = string.Empty;
				str += "id="+gemConfig.dwElvevexId;
				str += "&sitemid="+Hero.Instance().RoleId;
				
				Debug.Log("Create order, getStr: " + getUrl + str);
				WWW wwwND = new WWW(getUrl + str);
				StartCoroutine(WaitForRequest(wwwND));
			}
			break;
			case EN_PLATFORM.Platform_Joytouch_Android:
			{
				string str = string.Empty;
				str += "id="+gemConfig.dwElvevexId;
				str += "&sitemid="+Hero.Instance().RoleId;
				
				Debug.Log("Create order, getStr: " + getUrl + str);
				WWW wwwND = new WWW(getUrl + str);
				StartCoroutine(WaitForRequest(wwwND));
			}
			break;
			default:
			break;
			}
		}
		else if (Application.isEditor) 
		{
			string str = string.Empty;
			str += "id="+gemConfig.dwElvevexId;
			str += "&sitemid="+Hero.Instance().RoleId;
			
			Debug.Log("Create order, getStr: " + getUrl + str);
			WWW wwwND = new WWW(getUrl + str);
			StartCoroutine(WaitForRequest(wwwND));
		}
	}

	/// <summary>
	/// Input is blocked before the wait. The transport-error, empty-reply, parse-failure,
	/// non-zero-RET and success paths each call Unblock.
	/// </summary>
	IEnumerator WaitForRequest (WWW www)
	{
		BlockManager.Instance().Block();
		yield return www;

		if (www.error == null) {
			if (string.IsNullOrEmpty(www.text)) {
				Debug.LogError ("Elvevex returns nothing.");
				BlockManager.Instance().Unblock();
				yield break;
			}
			Utility.DebugStr("[Gem generate order return] Converting to json: " + www.text);
			System.Collections.IDictionary res = null;
			try {
				// MiniJSON yields a plain object. Both a decode exception and a failed cast to
				// IDictionary land in the catch.
				res = (System.Collections.IDictionary)MiniJSON.jsonDecode(www.text);
			} catch (System.Exception e) {
				Debug.LogError("Return some terrible." + e.ToString());
				BlockManager.Instance().Unblock();
				yield break;
			}
			
			// RET goes through its string form, so a number decoded as 0 or the string "0" both
			// parse to 0.
			int ret = int.Parse(res["RET"].ToString());
			if(ret == 0) 
			{
				// Input is released before the native payment call, not after that payment
				// completes.
				BlockManager.Instance ().Unblock ();
				
				// Login type is read from storage again here, not carried over from the click.
				int loginType = int.Parse(StoredData.Instance().GetValueByKey(Consts.Store_LoginType));
				
				if (Application.platform == RuntimePlatform.IPhonePlayer) 
				{
					switch (Consts.PLATFORM) 
					{
					case EN_PLATFORM.Platform_91:
						if(loginType == 2)
						{
							// The quantity comes from the reply's PNUM, while both price arguments
							// come from this gem's config.
							string order = res["ORDER"].ToString();
							float pamount = float.Parse(res["PAMOUNT"].ToString());
							int pnum = int.Parse(res["PNUM"].ToString());
						
							string strName = LanguageManager.Instance().GetTextById(gemConfig.strName);
							NativeInterface.BuyAsync_Wrapper(order, gemConfig.dwElvevexId.ToString(), strName, gemConfig.fPrice, gemConfig.fPrice, pnum);
						}
						else 
						{
							Debug.LogError("Wrong login type! Should be 91");
						}
						break;
					case EN_PLATFORM.Platform_91_Test:
						if(loginType == 2)
						{
							string order = res["ORDER"].ToString();
							string strName = LanguageManager.Instance().GetTextById(gemConfig.strName);
							// This variant needs only ORDER from the reply and always passes a
							// quantity of 1.
							NativeInterface.BuyAsync_Wrapper(order, gemConfig.dwElvevexId.ToString(), strName, gemConfig.fPrice, gemConfig.fPrice, 1);
						}
						else 
						{
							Debug.LogError("Wrong login type! Should be 91");
						}
						break;
					case EN_PLATFORM.Platform_25PP:
					case EN_PLATFORM.Platform_25PP_GM:
					case EN_PLATFORM.Platform_25PP_New:
					{
						// The template is looked up by the PAYCONFID the server returns, not by
						// this gem's id, so the charged price is that template's fPrice. The order
						// is then handed to OrderManager for a check request.
						string order = res["ORDER"].ToString();
						string payConfId = res["PAYCONFID"].ToString();
						uint elvevexId = uint.Parse(payConfId);
						
						QuadeNo.SGemInfo gemInfo = ConfigInstance.Instance().GetGemTemplateByElvevexId(elvevexId);
						{
							string appleIAPId = gemInfo.strAppleIAPID;
						}
						NativeInterface.Charge_25PP_Wrapper("11", "" + Hero.Instance().RoleId, order, gemInfo.fPrice.ToString());
						OrderManager.Instance().SendPPCheckReq(order);
					}
					break;
					case EN_PLATFORM.Platform_AppStore_TW:
					case EN_PLATFORM.Platform_AppStore_CH:
					case EN_PLATFORM.Platform_AppStore_EN:
					case EN_PLATFORM.Platform_AppStore_GJ:
					{
						// The App Store product id comes from the template matching PAYCONFID and
						// is sent together with the server's order id.
						string order = res["ORDER"].ToString();
						string payConfId = res["PAYCONFID"].ToString();
						uint elvevexId = uint.Parse(payConfId);
						
						QuadeNo.SGemInfo gemInfo = ConfigInstance.Instance().GetGemTemplateByElvevexId(elvevexId);
						{
							string appleIAPId = gemInfo.strAppleIAPID;
							NativeInterface.AppStoreBuy_Wrapper(appleIAPId, order);
						}
					}
					break;
					default:
					break;
					}
				}
				else if (Application.platform == RuntimePlatform.Android)
				{
					switch (Consts.PLATFORM) 
					{
					case EN_PLATFORM.Platform_360_Android:
					case EN_PLATFORM.Platform_ND_Android:
					case EN_PLATFORM.Platform_91Android:
					{
						string order = res["ORDER"].ToString();
						
						string strName = LanguageManager.Instance().GetTextById(gemConfig.strName);
						{
							// The call goes through UnityPlayer.currentActivity. The Java method
							// name and argument types (five strings and an int quantity of 1) must
							// match the activity's method, or the call fails at runtime.
							AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
							{
								AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
								
								object[] args = new object[]{order, gemConfig.dwElvevexId.ToString(), strName, gemConfig.fPrice.ToString(), gemConfig.fPrice.ToString(), 1};
								jo.Call("buyCommodity", order, gemConfig.dwElvevexId.ToString(), strName, gemConfig.fPrice.ToString(), gemConfig.fPrice.ToString(), 1);
							}
						}
					}
					break;
					case EN_PLATFORM.Platform_GFan:
					{
						string order = res["ORDER"].ToString();
						
						string strName = LanguageManager.Instance().GetTextById(gemConfig.strName);
						{
							AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
							{
								AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
								// Same argument shape as the buyCommodity branch, but the activity
								// method is "buy".
								jo.Call("buy", order,  gemConfig.dwElvevexId.ToString(), strName, gemConfig.fPrice.ToString(), gemConfig.fPrice.ToString(), 1);
							}
						}
					}
					break;
					case EN_PLATFORM.Platform_UC_Android:
					{
						string order = res["ORDER"].ToString();
						string nowServerId = "";
						string oldServerId = StoredData.Instance().NowServerId;
						for(int i = 0; i < oldServerId.Length; i++)
						{
							if(oldServerId[i] == '-')
							{
								nowServerId += "0";
							}else{
								nowServerId += oldServerId[i];
							}
						}
						int serverId = 1373;
						
						string roleId = Hero.Instance().RoleId.ToString();
						string roleName = Hero.Instance().Name;
						string grade = Hero.Instance().Level.ToString();
						float amount = gemConfig.fPrice;
						AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
						
						Debug.Log("jc:" + jc);
						{
							AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
							
							Debug.Log("jo:" + jo);
							Debug.Log("buyCommodity:order=" + order + "serverId=" + serverId + "roleId=" + roleId + "roleName=" + roleName + "grade=" + grade + "amount=" + amount);
							// This overload passes an int server id, role id, name and level as
							// strings, and a float amount. The Java signature must match these
							// types.
							jo.Call("buyCommodity", order, serverId, roleId, roleName, grade, amount);
						}
					}
					break;
					case EN_PLATFORM.Platform_Joytouch_Android:
					{
						string order = res["ORDER"].ToString();
						
						string strName = LanguageManager.Instance().GetTextById(gemConfig.strName);
						{
							AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
							{
								AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
								jo.Call("buy", order,  gemConfig.dwElvevexId.ToString(), strName, gemConfig.fPrice.ToString(), gemConfig.fPrice.ToString(), 1);
							}
						}
					}
					break;
					default:
					break;
					}
				}
			}
			else 
			{
				// A non-zero RET logs the server's MSG, releases input and starts no payment.
				Debug.LogWarning("Elvevex returns error: " + ret + ". Error msg: " + res["MSG"].ToString());
				BlockManager.Instance().Unblock();
			}
		} else {
			// A transport error skips parsing and only releases input.
			Debug.LogWarning ("WWW Error: " + www.error);
			BlockManager.Instance().Unblock();
		}
	}
}
