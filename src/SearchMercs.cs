/*
 * Drives a price-range dialog for a mercenary search. Start fills the minimum with half the hero's
 * gold and the maximum with all of it, and two radio buttons pick which of the two labels the
 * Calculator edits. While the maximum is being edited, each change also rewrites the minimum as
 * half the new value. OnOKClick parses both labels, rejects a minimum above the maximum with a
 * dialog, and otherwise sends the search request and closes the dialog.
 */
using UnityEngine;

public class SearchMercs : MonoBehaviour
{
    Calculator calc;
    SpriteText fromText;
    SpriteText toText;
    void Start()
    {
        calc = gameObject.GetComponent<Calculator>();
        SpriteLink link = gameObject.GetComponent<SpriteLink>();
        fromText = link.GetSpriteText("minPrice");
        fromText.Text = Utility.UlongToStringComma(
            Hero.Instance().Gold / 2);
        toText = link.GetSpriteText("maxPrice");
        toText.Text = Utility.UlongToStringComma(Hero.Instance().Gold);
        calc.SetSpriteText(fromText);
        // The second call leaves toText as the target, matching maxPriceBtn being the selected
        // radio below.
        calc.SetSpriteText(toText);

        UIRadioBtn radio = link.GetRadioBtn("minPriceBtn");
        EZValueChangedDelegate del = OnSwitchText;
        radio.SetValueChangedDelegate(del);
        // Data 0 or 1 tells OnSwitchText which label this radio stands for.
        radio.Data = 0;
        radio.Value = false;

        radio = link.GetRadioBtn("maxPriceBtn");
        del = OnSwitchText;
        radio.SetValueChangedDelegate(del);
        radio.Data = 1;
        radio.Value = true;

        CalculatorValueChangeDelegate delC = OnToValueChange;
        calc.SetValueChangeDelegate(delC);

        UIButton btn = link.GetButton("okBtn");
        btn.scriptWithMethodToInvoke = this;
        btn.methodToInvoke = "OnOKClick";
    }

    void OnSwitchText(IUIObject sender)
    {
        if (null == calc)
        {
            return;
        }
        UIRadioBtn radio = sender as UIRadioBtn;
        // Only the radio being turned on acts; the one being turned off is ignored.
        if (radio.Value)
        {
            if ((int)radio.Data == 0)
            {
                calc.SetSpriteText(fromText);
                // While the minimum is edited the link is removed, so typing in it is not
                // overwritten from the maximum.
                calc.SetValueChangeDelegate(null);
            }
            else
            {
                calc.SetSpriteText(toText);
                CalculatorValueChangeDelegate del = OnToValueChange;
                calc.SetValueChangeDelegate(del);
            }
        }
    }

    void OnToValueChange(ulong nowValue)
    {
        if (fromText)
        {
            // Integer division: a maximum of 1,001 sets the minimum to 500.
            fromText.Text = Utility.UlongToStringComma(nowValue / 2);
        }
    }

    void OnOKClick()
    {
        // Both values are read back from the comma-formatted label text.
        ulong minPrice = Utility.StringCommaToUlong(fromText.Text);
        ulong maxPrice = Utility.StringCommaToUlong(toText.Text);
        // Equal values are accepted; only a minimum above the maximum is refused.
        if (minPrice > maxPrice)
        {
            SecondModuleDialogManager.Instance().ShowModuleDialog(
                "static.searchTip", "static.searchInfo",
                ENModuleDialogType.ModuleDlg_OK,
                null, null, null);
            return;
        }
        PacketBuilder packetBuilder = new PacketBuilder();
        GMNetManager.Instance().SendData(
            packetBuilder.CGMercenaryListReq(
            minPrice, maxPrice),
            packetBuilder.GetPacket());
        ModuleDialogManager.Instance().CloseDialog();
    }
}
