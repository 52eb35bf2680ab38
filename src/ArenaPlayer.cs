/*
 * Component for one arena winner card: CreateNewArenaPlayer attaches it to a new empty object, and
 * CreateArenaPlayerObj instantiates the card prefab, binds its labels and fills them through the
 * property setters. The player's base info is then fetched by RoleId, and SetInfo fills the name,
 * level and guild and wires the battle and portrait buttons. Set RoleId before calling
 * CreateArenaPlayerObj, because the lookup uses it.
 */
using UnityEngine;

public class ArenaPlayer : MonoBehaviour{

	public SPlayerBaseInfo info;
	private GameObject showObj;
	private uint roleId;
	private int holdTime;
	private SpriteText holdTimeText;
	private uint winNum;
	private SpriteText winNumText;
	private ulong bonus;
	private SpriteText bonusText;
	private ulong entryFee;
	private SpriteText entryFeeText;

	public uint RoleId
    {
		get { return roleId; } 
		set { roleId = value; }
    }
	public GameObject ShowObj
    {
        get { return showObj; }
    }
     public int HoldTime
    {
		get { return holdTime; } 
		// The setter writes the stored seconds to the label as a time string, but only once a
		// label is bound.
		set 
		{
			holdTime = value;
			if (holdTimeText != null)
			{
				holdTimeText.Text = ""+ Utility.IntToTime(holdTime);
			}
		} 
    }
    public uint WinNum
    {
		get { return winNum; } 
		set
		{
			winNum = value;
			if (winNumText != null)
			{
				winNumText.Text = "" + winNum;
			}
		}
    }
    public ulong Bonus
    {
		get { return bonus; } 
		set 
		{
			bonus = value;
			if (bonusText != null)
			{
				bonusText.Text = "" + bonus;
			}
		}
    }
    public ulong EntryFee
    {
		get { return entryFee; } 
		set
		{
			entryFee =value;
			if (entryFeeText != null)
			{
				entryFeeText.Text = "" + entryFee;
			}
		}
    }
	
	public static ArenaPlayer CreateNewArenaPlayer()
	{
		// The new GameObject is otherwise empty; the card itself is instantiated later by
		// CreateArenaPlayerObj.
		GameObject go = new GameObject();
		ArenaPlayer arenaPlayer = go.AddComponent<ArenaPlayer>();	
		return arenaPlayer;
	}
	
	public GameObject CreateArenaPlayerObj(uint inputWinNum, int inputTime, ulong inputBonus, ulong inputEntryFee)
	{
		// Reuses the card on repeat calls and only re-binds and refreshes its labels.
		if (showObj == null)
		{
			showObj = Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_06ArenaWinner)) as GameObject;
		}
		
		SpriteLink	spriteLink = showObj.GetComponent<SpriteLink>();

		// Each label is bound before its property is assigned so that the setter can write the new
		// value into it.
		winNumText = spriteLink.GetSpriteText("winNum");
		WinNum = inputWinNum;

		holdTimeText = spriteLink.GetSpriteText("time");
		HoldTime = inputTime;		

		bonusText = spriteLink.GetSpriteText("gold");
		Bonus = inputBonus;

		entryFeeText = spriteLink.GetSpriteText("price");
		EntryFee = inputEntryFee;
		
		PlayerBaseInfoRecvDelegate playerInfoDelegate = new PlayerBaseInfoRecvDelegate(SetInfo);
		OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(RoleId, playerInfoDelegate);
		
		return showObj;
	}

	public void SetInfo(SPlayerBaseInfo playerInfo, System.Object data)
	{
		// The lookup may return after the card is gone; then nothing is updated.
		if (showObj == null)
		{
			return;
		}
		
		info = playerInfo;
		
		SpriteLink	spriteLink = showObj.GetComponent<SpriteLink>();

		SpriteText	playerName = spriteLink.GetSpriteText("name"); 
		LanguageManager.Instance().SetSpriteText(playerName, "" + Utility.BytesToString(playerInfo.stInfo.szName));
		
		SpriteText	level = spriteLink.GetSpriteText("level");
		level.Text = "" + playerInfo.stInfo.wLevel;
		
		SpriteText	guildName = spriteLink.GetSpriteText("guildName"); 
		LanguageManager.Instance().SetSpriteText(guildName, "" + Utility.BytesToString(playerInfo.stInfo.szGuildName));
		
		UIButton battleBtn = spriteLink.GetButton("battleBtn");
		EZValueChangedDelegate battleDelegate = new EZValueChangedDelegate(this.OnClickBattle);
		battleBtn.SetValueChangedDelegate(battleDelegate);
		
		UIButton iconBtn = spriteLink.GetButton("iconBtn");
		EZValueChangedDelegate viewDlgt = new EZValueChangedDelegate(this.OnClickView);
		iconBtn.SetValueChangedDelegate(viewDlgt);
		// OnClickView reads this role id back with a uint cast.
		iconBtn.Data = playerInfo.stInfo.dwRoleId;
	}

    void OnClickView(IUIObject sender)
    {
        UIButton button = sender as UIButton;
        // Data is a uint role id set in SetInfo; clicking yourself does nothing, otherwise a
        // comparison panel opens and the player query is sent.
        uint roleId = (uint)button.Data;
        Utility.DebugStr("On thumbnail click, roleId: " + roleId);
        if (roleId == Hero.Instance().m_Info.dwRoleId)
        {//主角
            return;
        }

        GameObject showObj = MoveManager.Instance().PushShowObj(button, OtherPlayerMgr.Instance().roleComparePrefab);
        if (showObj != null)
        {
            OtherPlayerMgr.Instance().AddOtherPanel(roleId, showObj);
        }
        else
		{
            Debug.LogError("What happened?");
            return;
        }

		PacketBuilder packetBuilder = new PacketBuilder();
		GMNetManager.Instance().SendData(packetBuilder.CGQueryPlayerInfoReq(roleId, 1), packetBuilder.GetPacket());
    }
	
	private void OnClickBattle(IUIObject sender)
	{	
		PacketBuilder packetBuilder = new PacketBuilder();
		// Sends a fight request against this card's RoleId with mode value 3.
		GMNetManager.Instance().SendData(packetBuilder.CGFightReq(RoleId, 3), packetBuilder.GetPacket());
	}
}
