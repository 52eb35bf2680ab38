/// <summary>
/// Defines the client protocol's shared integer constants: field length limits, packet and protocol
/// sizes, the protocol version, and small code sets for follow operations, quick refills, fight
/// types and adversaries, player queries, instance actions and gem purchase results. C# copies each
/// const value into the code that uses it at compile time.
/// </summary>
public class CliProtoConst
{
	  

	public const int CSPROTO_BEGIN = 1000;

	// C0, C2
	public const int MAX_ACCOUNT_LEN = 100;
	public const int MAX_PASSWORD_LEN = 100;
	public const int PLATFORM_ID_LEN = 100;
	
	// S7
	public const int MAX_CLIPACKET_SIZE = 81920;
	public const int PROTO_VERSION = 3;		// 版本号，v3
	public const int CSPROTO_SIZE = 5000;
	
	public const int FOLLOW_OP_ADD = 1;
	public const int FOLLOW_OP_REMOVE = 2;
	
	// C0, C13
	public const int QUICK_REFILL_HP = 1;
	public const int QUICK_REFILL_SP = 2;
	public const int QUICK_REFILL_EP = 3;
	
	// C1, C19, 战斗类型
	public const int FIGHT_TYPE_NORMAL = 1;
	public const int    FIGHT_TYPE_WANTED = 2;
	public const int FIGHT_TYPE_ARENA = 3;
	
	// 战斗类型
	public const int	FIGHT_ADVERSARY_DB = 1;	
	/// <summary>
	/// These adversary codes reuse the values 1 to 3 that the fight type codes also use, so a bare
	/// number does not show which set it belongs to.
	/// </summary>
	public const int	FIGHT_ADVERSARY_OTHERGS = 2;	
	public const int	FIGHT_ADVERSARY_SAMEGS = 3;
	
	// C9, 查询类型
	public const int QUERY_PLAYER_INFOTYPE_NORMAL = 1;
	public const int    QUERY_PLAYER_INFOTYPE_MY_MERCENARY = 2;
	
	// C42，开始副本
	public const int	FB_DO_ACK_TYPE_NEW	= 1;		// 新战斗
	public const int	FB_DO_ACK_TYPE_ATTACK	= 2;	// 攻击当前怪物
	public const int	FB_DO_ACK_TYPE_FLEE		= 3;	// 逃离
	public const int	FB_DO_ACK_TYPE_DIE		= 4;	// 死亡离开


	// 元宝购买结果
	public const int CHECK_PURCHASE_GEM_RESULT_OK = 1;
	/// <summary>
	/// The purchase result codes are not in order of outcome: error is 0, success is 1 and
	/// already-purchased is 2, so compare against the names rather than by size.
	/// </summary>
	public const int CHECK_PURCHASE_GEM_RESULT_ERR = 0;
	public const int CHECK_PURCHASE_GEM_RESULT_ALREADY = 2;

	public const int MAX_TREASURE_CHEST_ITEM_COUNT = 50;
}
