/// <summary>
/// The callback of OtherPlayerBaseInfoMgr.GetPlayerBaseInfo: the info and the caller's data, untouched.
/// </summary>
public delegate void PlayerBaseInfoRecvDelegate(SPlayerBaseInfo info, object data);
