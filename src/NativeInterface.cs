/*
 * Gives the game one static entry point for native platform features: the 91 and PP account and
 * payment calls, App Store purchases, device and app queries, dialogs, local notifications, URL
 * opening, photo and camera pickers and screenshots. The extern declarations bind to native
 * functions linked into the iOS player, and each wrapper checks Application.platform before
 * calling them. On iPhone a wrapper forwards its arguments to the matching extern. On Android a
 * few wrappers call a Java method on the current activity by name, and the rest do nothing.
 * Anywhere else they return 0 or an empty string. No state is kept between calls.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class NativeInterface  {
	#region 91SDK
	/// <summary>
	/// "__Internal" makes the runtime look the symbol up in the app's own binary, where iOS links
	/// native plugins statically. Calling an extern directly on any other platform fails when the
	/// symbol is resolved, so game code should use the _Wrapper methods instead.
	/// </summary>
	[DllImport ("__Internal")]
	public static extern void GetPortrait(string uin, string checkSum);

	
	[DllImport ("__Internal")]
	public static extern int Login91();
	
	[DllImport ("__Internal")]
	public static extern int SwitchAccount91();

	[DllImport ("__Internal")]
	public static extern void Open91();
	
	[DllImport ("__Internal")]
	public static extern void Faq91();

	[DllImport ("__Internal")]
	public static extern int BuyAsync(string orderId, string productId,
		string productName, float productPrice, float productOriginalPrice, int count);

	/// <summary>
	/// Every argument, the amount included, is marshalled as a string, so any number formatting
	/// happens in the caller.
	/// </summary>
	[DllImport ("__Internal")]
	public static extern void Charge_25PP(string chargeType, string account, string orderId, string amount);
	
	[DllImport ("__Internal")]
	public static extern int ExitProgram();
	#endregion
	#region sys
	/// <summary>
	/// For string returns, the marshaller builds a managed string from the native string the
	/// function hands back.
	/// </summary>
	[DllImport ("__Internal")]
	public static extern string GetLang();
	
	[DllImport ("__Internal")]
	public static extern string GetDeviceUDID();
	
	[DllImport ("__Internal")]
	public static extern string GetDeviceOwnerName();
	
	[DllImport ("__Internal")]
	public static extern string GetMacAddr();
	
	[DllImport ("__Internal")]
	public static extern string GetAppID();
	#endregion

	/// <summary>
	/// sendObj, sendMethod and sendMsg are plain strings handed to the native side. The Android
	/// path of PopupDialog_Wrapper passes the same five values in the same order.
	/// </summary>
	[DllImport ("__Internal")]
	public static extern void PopupDialog(string title, string tip, string sendObj, string sendMethod, string sendMsg);

	//本地推送
	[DllImport ("__Internal")]
	public static extern void LaunchLocalPush(int tag, int afterTime, string alertMessage);
	/// <summary>
	/// Takes only the int tag, which is the same kind of value LaunchLocalPush receives as its
	/// first argument.
	/// </summary>
	[DllImport ("__Internal")]
	public static extern void CancelLocalPush(int tag);

	[DllImport ("__Internal")]
	public static extern string GetNowVersion();
	
	[DllImport ("__Internal")]
	public static extern void OpenURL(string url);

	[DllImport ("__Internal")]
	public static extern void OpenPhotoPickerView(string path,string obj, string method);
	
	[DllImport ("__Internal")]
	public static extern void OpenCameraPickerView(string path,string obj, string method);	
	
	[DllImport ("__Internal")]
	public static extern void GetScreenShot(string path,string obj, string method);

	/*
	 * 苹果付费SDK调用
	 * */
	[DllImport ("__Internal")]
	public static extern void AppStoreBuy(string appleIAPId,string orderId);
	
	[DllImport ("__Internal")]
	public static extern void InsertIAPId(string iapId);

	[DllImport ("__Internal")]
	public static extern void FetchProductInfo();

	[DllImport ("__Internal")]
	public static extern string GetPriceLocale(string iapId);

	//**** PP助手 ****/
	[DllImport ("__Internal")]
	public static extern void LoginPP();

	[DllImport ("__Internal")]
	public static extern void LogoutPP();

	[DllImport ("__Internal")]
	public static extern void PPRecharge(float money);

	/// <summary>
	/// This is the one extern returning a double. GetPPCoin_Wrapper returns 0 where it is not
	/// called.
	/// </summary>
	[DllImport ("__Internal")]
	public static extern double GetPPCoin();

	[DllImport ("__Internal")]
	public static extern void ChangePasswdPP();

	[DllImport ("__Internal")]
	public static extern void PasswdSecurePP();

	[DllImport ("__Internal")]
	public static extern void ViewBillRecordPP();

	//以下是接口的简单封装
	#region simple interface
	public static void GetPortrait_Wrapper(string uin, string checkSum){
		// This is the shape every wrapper below follows. An empty Android branch falls through, so
		// on Android and in the editor the call is silently a no-op.
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			GetPortrait(uin, checkSum);
		}else if(Application.platform == RuntimePlatform.Android)
		{
		}
	}

	public static int Login91_Wrapper(){
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return Login91();
		}else if(Application.platform == RuntimePlatform.Android)
		{
		}
		// Off iPhone the result is 0, so callers cannot tell a skipped call from a native call
		// that returned 0.
		return 0;
	}

	public static int SwitchAccount91_Wrapper(){
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return SwitchAccount91();
		}else if(Application.platform == RuntimePlatform.Android)
		{
		}
		return 0;
	}

	public static void Open91_Wrapper(){
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Open91();
		}else if(Application.platform == RuntimePlatform.Android)
		{
		}
	}

	public static void Faq91_Wrapper(){
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Faq91();
		}else if(Application.platform == RuntimePlatform.Android)
		{
		}
	}

	public static int BuyAsync_Wrapper(string orderId, string productId,
	                                   string productName, float productPrice, float productOriginalPrice, int count){
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return BuyAsync(orderId, productId, productName, productPrice, productOriginalPrice, count);
		}else if(Application.platform == RuntimePlatform.Android)
		{
		}
		return 0;
	}

	public static void Charge_25PP_Wrapper(string chargeType, string account, string orderId, string amount){
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Charge_25PP(chargeType, account, orderId, amount);
		}else if(Application.platform == RuntimePlatform.Android)
		{
		}
	}

	public static int ExitProgram_Wrapper(){
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return ExitProgram();
		}else if(Application.platform == RuntimePlatform.Android)
		{
		}
		return 0;
	}

	public static string GetLang_Wrapper(){
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return GetLang();
		}else if(Application.platform == RuntimePlatform.Android)
		{
		}
		// Off iPhone the result is string.Empty rather than null, so callers can compare or
		// concatenate it without a null check.
		return string.Empty;
	}

	/// <summary>
	/// The iPhone branch is empty, so on iOS this returns string.Empty without calling
	/// GetDeviceUDID. Only Android performs a real query.
	/// </summary>
	public static string GetDeviceUDID_Wrapper(){
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}else if(Application.platform == RuntimePlatform.Android)
		{
				// UnityPlayer's static currentActivity field yields the running Android activity.
				// Call<string> then invokes a Java method by name, so that activity class must
				// define a parameterless GetDeviceId returning a string, or an
				// AndroidJavaException is thrown here.
				AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject obj = jo.GetStatic<AndroidJavaObject>("currentActivity");
				return obj.Call<string>("GetDeviceId");
		}
		return string.Empty;
	}

	/// <summary>
	/// Both branches are empty, so the result is string.Empty on every platform.
	/// </summary>
	public static string GetDeviceOwnerName_Wrapper(){
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}else if(Application.platform == RuntimePlatform.Android)
		{
		}
		return string.Empty;
	}

	public static string GetMacAddr_Wrapper(){
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}else if(Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject obj = jo.GetStatic<AndroidJavaObject>("currentActivity");
			// The same activity lookup as GetDeviceUDID_Wrapper, but it calls a Java method named
			// GetMacAddr. That method must exist on the activity with no parameters.
			return obj.Call<string>("GetMacAddr");
		}
		return string.Empty;
	}

	public static string GetAppID_Wrapper(){
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return GetAppID();
		}else if(Application.platform == RuntimePlatform.Android)
		{
		}
		return string.Empty;
	}
	/// <summary>
	/// This is the one wrapper with a working path on both mobile platforms.
	/// </summary>
	public static void PopupDialog_Wrapper(string title, string tip, string sendObj, string sendMethod, string sendMsg){
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			PopupDialog(title, tip, sendObj, sendMethod, sendMsg);
		}else if(Application.platform == RuntimePlatform.Android)
		{
			Debug.Log("showDialog on Android...");
			AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject obj = jo.GetStatic<AndroidJavaObject>("currentActivity");
			// The array is expanded into the Java call's arguments in this order. The activity's
			// showDialog must therefore take five strings in the same sequence, or the method
			// lookup fails at runtime.
			object[] param=new object[]{
				title,
				tip,
				sendObj,
				sendMethod,
				sendMsg
			};
			obj.Call("showDialog",param);
		}
	}

	public static void LaunchLocalPush_Wrapper(int tag, int afterTime, string alertMessage){
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			LaunchLocalPush(tag, afterTime, alertMessage);
		}else if(Application.platform == RuntimePlatform.Android)
		{
			// The explicit return behaves the same as the empty Android branches above, so the
			// notification is not scheduled on Android.
			return;
		}
	}
	
	public static void CancelLocalPush_Wrapper(int tag)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			CancelLocalPush(tag);
		}else if(Application.platform == RuntimePlatform.Android)
		{
			// On Android nothing is cancelled, which matches LaunchLocalPush_Wrapper never
			// scheduling anything there.
			return;
		}
	}
	
	public static string GetNowVersion_Wrapper()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return GetNowVersion();
		}else if(Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject obj = jo.GetStatic<AndroidJavaObject>("currentActivity");				
			// The version string comes from a GetNowVersion method on the Android activity rather
			// than from the iOS extern. The two platforms can therefore format it differently.
			string ret = obj.Call<string>("GetNowVersion");
			
			return ret;
		}
		// Only platforms other than iPhone and Android reach this line.
		return string.Empty;
	}
	
	public static void OpenURL_Wrapper(string url)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			OpenURL(url);
		}else if(Application.platform == RuntimePlatform.Android)
		{
			// OpenURL_Wrapper does nothing on Android.
			return;
		}
	}

	public static void OpenPhotoPickerView_Wrapper(string path,string obj, string method)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			OpenPhotoPickerView(path, obj, method);
		}else if(Application.platform == RuntimePlatform.Android)
		{
			// Neither the path nor the callback object and method names are used on Android, so no
			// picker opens there.
			return;
		}
	}
	
	public static void OpenCameraPickerView_Wrapper(string path,string obj, string method)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			OpenCameraPickerView(path, obj, method);
		}else if(Application.platform == RuntimePlatform.Android)
		{
			return;
		}
	}
	
	public static void GetScreenShot_Wrapper(string path,string obj, string method)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			GetScreenShot(path, obj, method);
		}else if(Application.platform == RuntimePlatform.Android)
		{
			// GetScreenShot_Wrapper does nothing on Android, so its path and callback names go
			// unused there.
			return;
		}
	}

	//AppStore支付
	public static void AppStoreBuy_Wrapper(string appleIAPId,string orderId)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// The IAP identifier and order id are forwarded unchanged.
			AppStoreBuy(appleIAPId, orderId);
		}else if(Application.platform == RuntimePlatform.Android)
		{
			return;
		}
	}
	
	public static void InsertIAPId_Wrapper(string iapId)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// The ids are handed one at a time to the native side, and FetchProductInfo_Wrapper
			// takes no arguments. The managed code sets no order between them.
			InsertIAPId(iapId);
		}else if(Application.platform == RuntimePlatform.Android)
		{
			return;
		}
	}

	public static void FetchProductInfo_Wrapper()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			FetchProductInfo();
		}else if(Application.platform == RuntimePlatform.Android)
		{
			return;
		}
	}

	public static string GetPriceLocale_Wrapper(string iapId)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return GetPriceLocale(iapId);
		}else if(Application.platform == RuntimePlatform.Android)
		{
			// This matches the fallback below, so every non-iPhone platform gets string.Empty.
			return string.Empty;
		}
		return string.Empty;
	}
//***** PP助手 ********/
	public static void LoginPP_Wrapper()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// The PP wrappers below all forward only on iPhone and return immediately on Android.
			LoginPP();
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			return;
		}
	}

	public static void LogoutPP_Wrapper()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			LogoutPP();
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			return;
		}
	}

	public static void PPRecharge_Wrapper(float money)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// The amount is passed as a float. Any rounding of decimal money values happens before
			// this call.
			PPRecharge(money);
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			return;
		}
	}

	public static double GetPPCoin_Wrapper()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return GetPPCoin();
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			// Returning 0 here and at the end means a balance of 0 is also what every non-iPhone
			// platform reports.
			return 0;
		}
		return 0;
	}

	public static void ChangePasswdPP_Wrapper()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			ChangePasswdPP();
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			return;
		}
	}

	public static void PasswdSecurePP_Wrapper()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			PasswdSecurePP();
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			return;
		}
	}

	public static void ViewBillRecordPP_Wrapper()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// This is the last PP call, and it has no result that can be checked on the managed
			// side.
			ViewBillRecordPP();
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			return;
		}
	}

	#endregion
}
