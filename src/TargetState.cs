using UnityEngine;

/// <summary>
/// 某一目标的当前状态
/// </summary>
public class TargetState
{
	/// <summary>
	/// Progress record for one goal, where dwDoCount counts toward dwMaxCount.
	/// </summary>
	public uint dwTargetId;			//本状态对应的目标ID
    public uint dwDoCount;            //本状态已完成的目标数目
    public uint dwMaxCount;         //本状态目标最大数目
    public bool isGetReward;            //本状态目标是否已领取奖励
}
