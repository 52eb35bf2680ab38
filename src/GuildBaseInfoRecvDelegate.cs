/// <summary>
/// The callback of GuildBaseInfoMgr.GetGuildBaseInfo: the guild info and the caller's data, untouched.
/// </summary>
public delegate void GuildBaseInfoRecvDelegate(SGuildDisplayInfo info, object data);
