/*
 * Routes decoded server messages to per-message handler delegates and sends outgoing packets
 * through the socket, with BlockManager told about both directions. Subclasses fill AllDealers
 * with message id to PacketDealer entries and implement the connect and disconnect callbacks.
 * DealPacket looks up the handler, notifies BlockManager, runs the handler, and then lets the help
 * system react to the received message.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// 网络管理基类。带有网络消息派发功能
/// </summary>
public abstract class INetManager : MonoBehaviour
{
    /// <summary>
    /// 派发消息的方法
    /// </summary>
    protected delegate void PacketDealer(object GotObj);

    /// <summary>
    /// 消息号->处理函数
    /// </summary>
    protected Hashtable AllDealers = new Hashtable();

    /// <summary>
    /// 断线重连成功
    /// </summary>
    public abstract void OnConnect();
    /// <summary>
    /// 接收到主机抛出的连接异常信息(断开)
    /// </summary>
    public abstract void OnDisconnect();

    /// <summary>
    /// 获取到网络上行数据包, 进行派发
    /// </summary>
    /// <param name="wMsgId">消息ID(服务器定义)</param>
    /// <param name="GotObj">解析协议后出来的数据结构,不包含协议头</param>
    public void DealPacket(ushort wMsgId, System.Object GotObj)
    {
        EN_CliProto_MessageId msgId = (EN_CliProto_MessageId)wMsgId;

        // Keys are stored boxed as int, so the ushort id must be cast to int before lookup; a
        // boxed ushort never equals a boxed int, and every message would be reported as not found.
        if (!AllDealers.Contains((int)wMsgId))
        {
            Debug.Log("MessageId not found: " + wMsgId);
            return;
        }

        //这里先调用block manager函数，block函数会设置一个阻塞时间，在阻塞期间禁止再发相同的包
        BlockManager.Instance().OnNetDataRecv(msgId);

        PacketDealer pd = (PacketDealer)AllDealers[(int)wMsgId];
        pd(GotObj);

        // The help check runs after the handler, so a tutorial step triggered by this message sees
        // the state the handler has already changed.
        if (HelpManager.Instance() && HelpManager.Instance().NeedTrigger())
        {
            HelpStepTriggerCondition cond = new HelpStepTriggerCondition();
            cond.condType = HelpStepTriggerConditionType.Cond_ProtoRecv;
            cond.condValue = (EN_CliProto_MessageId)wMsgId;
            HelpManager.Instance().OnStepTrigger(cond);
        }
    }

    /// <summary>
    /// 网络管理模块获取主机数据
    /// 由具体同类发送数据，目前调用处：客户端接口，设置登录信息后，通过该接口将数据带走发送。
    /// </summary>
    public bool SendData(int MsgId, System.Object Data)
    {
        //BlockManager检测发包是否过于频繁，决定是否阻塞该包
        BlockManager.Instance().BlockNetData((EN_CliProto_MessageId)MsgId);

        return CSocket.Instance().SendData(MsgId, Data);
    }
}
