using UnityEngine;

/// <summary>
/// The account panel (rename, referrer, account binding), when one is open: GMNetManager hands it
/// the replies. Instance() is null while no panel is open.
/// </summary>
public class AccountManager : MonoBehaviour
{
    private static AccountManager instance = null;

    public static AccountManager Instance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void OnChangeNameAck()
    {
        Utility.DebugStr("Account: name changed.");
    }

    public void OnRecvSetReferrerAck()
    {
        Utility.DebugStr("Account: referrer set.");
    }

    public void OnAccountBindSuccess(GC_BIND_ACCOUNT_ACK data)
    {
        Utility.DebugStr("Account bound, platform: " + data.byPlatform + ", id: " + Utility.BytesToString(data.szPlatformId));
    }
}
