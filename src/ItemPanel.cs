/*
 * Backpack panel that offers a gift-code dialog. Start wires the close button and shows the gift
 * button only when the OpenGift setting is 1. Clicking the gift button creates the dialog once,
 * and OK sends the typed code. The dialog and its SpriteLink are static so that the static server
 * callbacks can re-enable OK after a failure or close the dialog after a success.
 */
using UnityEngine;

/// <summary>
/// 背包面板
/// </summary>
public class ItemPanel : MonoBehaviour
{
    private SpriteText bagId;
    private UITextField bagIdText;
    private static SpriteLink showSpriteLink;

    /// <summary>
    /// Static so the server callbacks can tell whether the dialog exists.
    /// </summary>
    static GameObject newPlayerObj = null;

    void Start() 
    {
        SpriteLink updatePanelLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;

        UIButton close = updatePanelLink.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(close);

        UIButton gift = updatePanelLink.GetButton("giftBtn");
        gift.scriptWithMethodToInvoke = this;
        gift.methodToInvoke = "OnClickNewPlayerBtn";

        // Hiding uses zero scale, so the button stays wired but cannot be seen.
        if (ConfigInstance.Instance().GetConsts.OpenGift == 1)
            gift.transform.localScale = Vector3.one;
        else
            gift.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// 点击礼物按钮
    /// </summary>
    public void OnClickNewPlayerBtn()
    {
        // While the dialog object exists, further clicks do nothing.
        if (newPlayerObj)
            return;

        newPlayerObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_97LiBao)) as GameObject;
        showSpriteLink = newPlayerObj.GetComponent<SpriteLink>();

        bagId = showSpriteLink.GetSpriteText("bagId");
        LanguageManager.Instance().SetSpriteText(bagId, "");

        bagIdText = showSpriteLink.GetTextField("idText");

        UIButton okBtn = showSpriteLink.GetButton("okBtn");
        okBtn.scriptWithMethodToInvoke = this;
        // The handler is resolved by name, so the private OnClickOkBtn must keep exactly this
        // name.
        okBtn.methodToInvoke = "OnClickOkBtn";

        UIButton closeBtn = showSpriteLink.GetButton("closeBtn");

        ModuleDialogManager.Instance().ShowCustomModuleDialog(newPlayerObj, closeBtn, null);
	}

    /// <summary>
    /// 请求领取礼包
    /// </summary>
    void OnClickOkBtn()
    {
        if (null != bagIdText)
        {
            UIButton okBtn = showSpriteLink.GetButton("okBtn");
            // OK stays disabled until the server replies, which stops a second request for the
            // same code.
            okBtn.controlIsEnabled = false;

            PacketBuilder pb = new PacketBuilder();
            GMNetManager.Instance().SendData(pb.CGGiftCodeAwardReq(bagIdText.Text), pb.GetPacket());
        }
    }

    /// <summary>
    /// 领取礼包失败
    /// </summary>
    public static void RecvErrorToGetAward()
    {
        if (newPlayerObj)
        {
            UIButton okBtn = showSpriteLink.GetButton("okBtn");
            okBtn.controlIsEnabled = true;
            // Re-enables and rebinds OK after the server rejects the code, so the user can try
            // again.
            okBtn.methodToInvoke = "OnClickOkBtn";
        }
    }

    /// <summary>
    /// 领取礼包成功
    /// </summary>
    public static void RecvGiftCodeAwardAck()
    {
        if (newPlayerObj)
        {
            // On success the dialog is closed through the manager.
            ModuleDialogManager.Instance().CloseDialog();
        }
    }
}
