using System.Collections;

/// <summary>
/// Cache of guilds' display info by guild id, and of members' positions and contributions. The
/// info handed to a delegate is the one asked for: bySelfTitle and dwSelfContribution are those of
/// the given role. A miss sends CG_GUILD_DISPLAYINFO_REQ once per guild and role and keeps the
/// delegates until GMNetManager hands the reply to OnRecvGuildBaseInfo.
/// </summary>
public class GuildBaseInfoMgr
{
    private class Member
    {
        public EGuildPosition position = EGuildPosition.GuildPosition_Member;
        public uint contribution = 0;
    }

    private class Waiter
    {
        public GuildBaseInfoRecvDelegate del;
        public object data;
    }

    private static GuildBaseInfoMgr instance = null;

    /* guildId -> SGuildDisplayInfo */
    private Hashtable guilds = new Hashtable();
    /* guildId -> Hashtable (roleId -> Member) */
    private Hashtable members = new Hashtable();
    /* Key(guildId, roleId) -> ArrayList of Waiter */
    private Hashtable waiters = new Hashtable();

    public static GuildBaseInfoMgr Instance()
    {
        if (instance == null)
        {
            instance = new GuildBaseInfoMgr();
        }
        return instance;
    }

    private static ulong Key(uint guildId, uint roleId)
    {
        return ((ulong)guildId << 32) | roleId;
    }

    private Member GetMember(uint guildId, uint roleId, bool create)
    {
        Hashtable table = members[guildId] as Hashtable;
        if (table == null)
        {
            if (!create)
            {
                return null;
            }
            table = new Hashtable();
            members[guildId] = table;
        }
        Member member = table[roleId] as Member;
        if (member == null && create)
        {
            member = new Member();
            table[roleId] = member;
        }
        return member;
    }

    /// <summary>
    /// Calls del with the guild info for roleId now when cached, else when the reply arrives.
    /// </summary>
    public void GetGuildBaseInfo(uint guildId, uint roleId, GuildBaseInfoRecvDelegate del, object data = null)
    {
        SGuildDisplayInfo info = GetGuildInfo(guildId);
        Member member = GetMember(guildId, roleId, false);
        if (info != null && member != null)
        {
            info.dwRoleId = roleId;
            info.bySelfTitle = (byte)member.position;
            info.dwSelfContribution = member.contribution;
            del(info, data);
            return;
        }

        ulong key = Key(guildId, roleId);
        ArrayList list = waiters[key] as ArrayList;
        if (list == null)
        {
            list = new ArrayList();
            waiters[key] = list;
            PacketBuilder builder = new PacketBuilder();
            GMNetManager.Instance().SendData(builder.CGGuildDisplayInfoReq(guildId, roleId), builder.GetPacket());
        }
        Waiter waiter = new Waiter();
        waiter.del = del;
        waiter.data = data;
        list.Add(waiter);
    }

    /// <summary>
    /// The cached info of the guild, or null.
    /// </summary>
    public SGuildDisplayInfo GetGuildInfo(uint guildId)
    {
        return guilds[guildId] as SGuildDisplayInfo;
    }

    /// <summary>
    /// Stores a GC_GUILD_DISPLAYINFO_ACK. With a role id, the self fields are that member's; the
    /// delegates waiting for that guild and role are called, and open guild panels refreshed.
    /// </summary>
    public void OnRecvGuildBaseInfo(SGuildDisplayInfo info)
    {
        guilds[info.dwGuildId] = info;
        if (info.dwRoleId != 0)
        {
            Member member = GetMember(info.dwGuildId, info.dwRoleId, true);
            member.position = (EGuildPosition)info.bySelfTitle;
            member.contribution = info.dwSelfContribution;
        }
        OtherGuildPanelMgr.Instance().SetInfo(info);

        ulong key = Key(info.dwGuildId, info.dwRoleId);
        ArrayList list = waiters[key] as ArrayList;
        waiters.Remove(key);
        if (list == null)
        {
            return;
        }
        foreach (Waiter waiter in list)
        {
            waiter.del(info, waiter.data);
        }
    }

    public void AddMember(uint guildId, uint roleId)
    {
        GetMember(guildId, roleId, true);
        SGuildDisplayInfo info = GetGuildInfo(guildId);
        if (info != null)
        {
            info.wMemberCount++;
        }
    }

    public void RemoveMember(uint guildId, uint roleId)
    {
        Hashtable table = members[guildId] as Hashtable;
        if (table == null || !table.Contains(roleId))
        {
            return;
        }
        table.Remove(roleId);
        SGuildDisplayInfo info = GetGuildInfo(guildId);
        if (info != null && info.wMemberCount > 0)
        {
            info.wMemberCount--;
        }
    }

    public void ChangeGuildName(uint guildId, byte[] name)
    {
        SGuildDisplayInfo info = GetGuildInfo(guildId);
        if (info != null)
        {
            info.szName = name;
        }
    }

    /// <summary>
    /// A member's position; GuildPosition_Member when the member is not known.
    /// </summary>
    public EGuildPosition GetGuildMemberPosition(uint guildId, uint roleId)
    {
        Member member = GetMember(guildId, roleId, false);
        return member != null ? member.position : EGuildPosition.GuildPosition_Member;
    }

    public void ChangeGuildMemberPosition(uint guildId, uint roleId, EGuildPosition pos)
    {
        GetMember(guildId, roleId, true).position = pos;
    }

    public void ChangeGuildMemberContribution(uint guildId, uint roleId, uint contribution)
    {
        GetMember(guildId, roleId, true).contribution = contribution;
    }

    public void SetGuildMemberCount(uint guildId, ushort count)
    {
        SGuildDisplayInfo info = GetGuildInfo(guildId);
        if (info != null)
        {
            info.wMemberCount = count;
        }
    }
}
