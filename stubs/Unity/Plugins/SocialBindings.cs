// Stand-ins for the iOS social sign-in plugin bindings (Facebook, Twitter, Tencent QQ) and their
// event manager component. No native SDK exists here: nobody is ever logged in and no login is reported.
using UnityEngine;

public class FacebookBinding
{
    public static void init(string appId) { }
    public static bool isLoggedIn() { return false; }
    public static void login() { Debug.Log("FacebookBinding.login: no Facebook sign-in in this stand-in"); }
    public static void logout() { }
}

public class TwitterBinding
{
    public static void init(string consumerKey, string consumerSecret) { }
    public static bool isLoggedIn() { return false; }
}

public class TencentQQBinding
{
    public static void init() { }
    public static bool isLoggedIn() { return false; }
    public static void login() { Debug.Log("TencentQQBinding.login: no QQ sign-in in this stand-in"); }
}

/// <summary>The plugin's event receiver; with no SDK behind it a reported login leads nowhere.</summary>
public class SocialNetworkingManager : MonoBehaviour
{
    public void facebookLoginSucceeded(string empty) { }
    public void tencentQQLoginSucceeded(string empty) { }
}
