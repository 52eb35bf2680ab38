/// <summary>
/// Holds one player's base info together with hire price, carried gold and combat stats, with every
/// numeric field starting at zero.
/// </summary>
public class OsPlayerInfo
{
    public PlayerDisBaseInfo stBaseInfo;//静态信息
    public ulong              qwHirePrice = 0; //雇佣靶子价格
    public ulong              qwGold      = 0; //身上携带金币
    public uint               dwAP        = 0; //攻击力
    public uint               dwDP        = 0; //防御力
    public uint               dwHP =       0;   //能量值
}
