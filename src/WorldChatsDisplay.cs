using UnityEngine;

/// <summary>
/// Plain record for one displayed world chat line, with no behaviour.
/// </summary>
public class WorldChatsDisplay
{
	public uint roleId;      //发送者的ID，系统信息为0
	public string speakerName;   //发送者的名称
	public string speakInfo;     //发送信息
	public bool	isSystem;    //是否为系统通告
	public bool hasSetRoleName;    //是否设置过角色名称
}
