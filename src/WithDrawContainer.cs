/*
 * Withdraws money from the hero's deposit. Start binds a Calculator to the withdrawNum text, caps
 * its amount at qwDeposit and links the calculator's OK button to a handler that sends a bank
 * request. ShowContent and Refresh re-read the deposit so the cap follows the current balance.
 */
using UnityEngine;

public class WithDrawContainer : IContainer {
    static IContainer instance = null;

    Calculator calc = null;

    void Awake() {
        instance = this;
    }

    public static IContainer Instance() {
        return instance;
    }

    void Start() {
        SpriteLink spriteLink = gameObject.GetComponent<SpriteLink>();
        SpriteText sprite = spriteLink.GetSpriteText("withdrawNum");
        sprite.Text = "0";
        calc = spriteLink.GetTransform("withdrawCalculator").GetComponent<Calculator>();
        calc.SetSpriteText(sprite);
        calc.MaxNum = Hero.Instance().m_Prop.qwDeposit;

        SpriteLink link = calc.GetComponent<SpriteLink>();
        UIButton okBtn = link.GetButton("okBtn");
        okBtn.scriptWithMethodToInvoke = this;
        okBtn.methodToInvoke = "OnWithdrawOKClick";
    }

    public override void ShowContent() {
        base.ShowContent();
        // calc is null until Start has run.
        if (calc) {
            calc.MaxNum = Hero.Instance().m_Prop.qwDeposit;
        }
    }

    public override void HideContent() {
        base.HideContent();
    }

    /// <summary>发送取钱包消息</summary>
    void OnWithdrawOKClick() {
        PacketBuilder builder = new PacketBuilder();
        // Sends the entered amount and resets the calculator to 0 straight away, without waiting
        // for the reply.
        GMNetManager.Instance().SendData(builder.CGBankOpReq(1, calc.NowNum), builder.GetPacket());
        calc.NowNum = 0;
    }

    /// <summary>刷新钱包容器</summary>
    public void Refresh() {
        if (calc) {
            calc.MaxNum = Hero.Instance().m_Prop.qwDeposit;
        }
    }
}
