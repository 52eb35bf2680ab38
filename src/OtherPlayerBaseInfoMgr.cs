using System.Collections;

/// <summary>
/// Cache of other players' base info by role id. A miss sends CG_QUERY_PLAYER_BASE_INFO_REQ once
/// and keeps the callers' delegates until GMNetManager hands the reply to OnRecvPlayerBaseInfo.
/// </summary>
public class OtherPlayerBaseInfoMgr
{
    private class Waiter
    {
        public PlayerBaseInfoRecvDelegate del;
        public object data;
    }

    private static OtherPlayerBaseInfoMgr instance = null;

    /* roleId -> SPlayerBaseInfo */
    private Hashtable infos = new Hashtable();
    /* roleId -> ArrayList of Waiter */
    private Hashtable waiters = new Hashtable();

    public static OtherPlayerBaseInfoMgr Instance()
    {
        if (instance == null)
        {
            instance = new OtherPlayerBaseInfoMgr();
        }
        return instance;
    }

    /// <summary>
    /// The cached info, or null; sends nothing. Ids below Consts.MAX_FAKE_ROLEID are the game's own
    /// roles (fakerole.txt): their info is built from the template, which the server does not know.
    /// </summary>
    public SPlayerBaseInfo GetPlayerBaseInfo(uint roleId)
    {
        if (roleId < Consts.MAX_FAKE_ROLEID && !infos.Contains(roleId))
        {
            QuadeNo.SFakeRoleTemplate fakeRole = ConfigInstance.Instance().GetFakeRoleTemplate(roleId);
            if (fakeRole != null)
            {
                SPlayerBaseInfo info = new SPlayerBaseInfo();
                info.stInfo = new PlayerDisBaseInfo();
                info.stInfo.dwRoleId = roleId;
                info.stInfo.szName = Utility.StringToBytes(fakeRole.strName);
                info.stInfo.szImage = Utility.StringToBytes(fakeRole.strURL);
                info.stInfo.byGender = fakeRole.byGender;
                info.stInfo.byRace = fakeRole.byRace;
                info.stInfo.wLevel = fakeRole.wLevel;
                info.dwAP = fakeRole.dwAttack;
                info.dwDP = fakeRole.dwDefence;
                // The table's one sum of money is both the gold a challenge shows and the hire price.
                info.qwGold = fakeRole.qwGold;
                info.qwPrice = fakeRole.qwGold;
                infos[roleId] = info;
            }
        }
        return infos[roleId] as SPlayerBaseInfo;
    }

    /// <summary>
    /// Calls del with the info now when cached, else when the reply arrives.
    /// </summary>
    public void GetPlayerBaseInfo(uint roleId, PlayerBaseInfoRecvDelegate del, object data = null)
    {
        SPlayerBaseInfo info = GetPlayerBaseInfo(roleId);
        if (info != null)
        {
            del(info, data);
            return;
        }

        ArrayList list = waiters[roleId] as ArrayList;
        if (list == null)
        {
            list = new ArrayList();
            waiters[roleId] = list;
            PacketBuilder builder = new PacketBuilder();
            GMNetManager.Instance().SendData(builder.CGQueryPlayerBaseInfoReq(roleId), builder.GetPacket());
        }
        Waiter waiter = new Waiter();
        waiter.del = del;
        waiter.data = data;
        list.Add(waiter);
    }

    public void OnRecvPlayerBaseInfo(SPlayerBaseInfo info)
    {
        uint roleId = info.stInfo.dwRoleId;
        infos[roleId] = info;

        ArrayList list = waiters[roleId] as ArrayList;
        waiters.Remove(roleId);
        if (list == null)
        {
            return;
        }
        foreach (Waiter waiter in list)
        {
            waiter.del(info, waiter.data);
        }
    }

    public void ChangeOtherPlayerGold(uint roleId, ulong gold)
    {
        SPlayerBaseInfo info = GetPlayerBaseInfo(roleId);
        if (info != null)
        {
            info.qwGold = gold;
        }
    }

    public void AddOtherPlayerGold(uint roleId, ulong gold)
    {
        SPlayerBaseInfo info = GetPlayerBaseInfo(roleId);
        if (info != null)
        {
            info.qwGold += gold;
        }
    }
}
