using UnityEngine;

/// <summary>
/// Attribute-point dialog (UI_36SetPoint), opened from the status sheet: each add button puts one
/// of the hero's free points on HP max, SP max, EP max or force; OK sends them with CGSetPointReq.
/// The server's GC_SETPOINT_ACK sets the new values and calls ResetPoints.
/// </summary>
public class SetPointPanel : MonoBehaviour
{
    private static readonly string[] addBtnNames = { "addMaxHP", "addMaxSP", "addMaxEP", "addForce" };
    private static readonly string[] valueNames = { "hpMax", "spMax", "epMax", "force" };

    private static SetPointPanel instance;
    private SpriteLink link;
    private uint[] added = new uint[4];

    void Awake()
    {
        instance = this;
    }

    public static SetPointPanel Instance()
    {
        return instance;
    }

    void Start()
    {
        link = gameObject.GetComponent<SpriteLink>();
        for (int i = 0; i < addBtnNames.Length; ++i)
        {
            UIButton btn = link.GetButton(addBtnNames[i]);
            btn.Data = i;
            btn.SetValueChangedDelegate(new EZValueChangedDelegate(OnClickAdd));
        }
        UIButton okBtn = link.GetButton("okBtn");
        okBtn.scriptWithMethodToInvoke = this;
        okBtn.methodToInvoke = "OnClickOK";
        ResetPoints();
    }

    /// <summary>
    /// Drops the points not yet sent and redraws from the hero's current values.
    /// </summary>
    public void ResetPoints()
    {
        added = new uint[4];
        Redraw();
    }

    private uint LeftPoints
    {
        get { return Hero.Instance().m_Prop.dwPoints - added[0] - added[1] - added[2] - added[3]; }
    }

    private void OnClickAdd(IUIObject sender)
    {
        if (LeftPoints == 0)
        {
            return;
        }
        added[(int)((IEZDragDrop)sender).Data]++;
        Redraw();
    }

    private void OnClickOK()
    {
        if (added[0] + added[1] + added[2] + added[3] == 0)
        {
            return;
        }
        PacketBuilder pb = new PacketBuilder();
        GMNetManager.Instance().SendData(pb.CGSetPointReq(added[0], added[1], added[2], added[3]), pb.GetPacket());
    }

    private void Redraw()
    {
        if (link == null)
        {
            return;
        }
        uint[] now = { Hero.Instance().HPMax, Hero.Instance().SPMax, Hero.Instance().EPMax, Hero.Instance().m_Prop.dwForce };
        for (int i = 0; i < valueNames.Length; ++i)
        {
            link.GetSpriteText(valueNames[i]).Text = "" + now[i] + (added[i] > 0 ? " +" + added[i] : "");
            link.GetButton(addBtnNames[i]).controlIsEnabled = LeftPoints > 0;
        }
        link.GetSpriteText("points").Text = "" + LeftPoints;
    }
}
