/*
 * Sets up the recharge screen in Start. The gold button is shown, and its clicks are routed to
 * OnClickGoldBtn on Hero.Instance(), only when the OpenGoldBuying constant is non-zero. On the one
 * platform value checked, the screen shows a coin balance read from NativeInterface and wires a
 * recharge button to it. On other platforms that sub-panel is deactivated. Refresh rereads the
 * balance on request.
 */
using UnityEngine;

/// <summary>
/// 充值界面
/// </summary>
public class RechargePanel : MonoBehaviour
{
    private static RechargePanel instance;
    private SpriteText ppCoinNum;

    private void Awake()
    {
        instance = this;
    }

    public static RechargePanel Instance()
    {
        return instance;
    }

    private void Start()
    {
        SpriteLink gameObjectSpriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
        UIButton goldBtn = gameObjectSpriteLink.GetButton("goldBtn");
        if (ConfigInstance.Instance().GetConsts.OpenGoldBuying != 0)
        {
            goldBtn.transform.localScale = Vector3.one;
            goldBtn.scriptWithMethodToInvoke = Hero.Instance();
            goldBtn.methodToInvoke = "OnClickGoldBtn";
        }
        else
        {
            // A zero scale hides the button and leaves its object active.
            goldBtn.transform.localScale = Vector3.zero;
        }

        Transform ppPanelObj = gameObjectSpriteLink.GetTransform("ppRecharge");
        ppCoinNum = gameObjectSpriteLink.GetSpriteText("ppCoin");
        UIButton ppRechargeBtn = gameObjectSpriteLink.GetButton("ppRechargeBtn");
        // Without this button neither branch runs, so the sub-panel keeps whatever active state it
        // already had.
        if (ppRechargeBtn != null)
        {
            if (Consts.PLATFORM == EN_PLATFORM.Platform_25PP_New)
            {
                ppCoinNum.Text = "" + NativeInterface.GetPPCoin_Wrapper();
                ppRechargeBtn.scriptWithMethodToInvoke = this;
                ppRechargeBtn.methodToInvoke = "OnClickPPRecharge";
            }
            else {
                ppPanelObj.gameObject.SetActiveRecursively(false);
            }
        }
        UIButton closeBtn = gameObjectSpriteLink.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(closeBtn);

    }

    private void OnClickPPRecharge()
    {
        // Requests a recharge with the fixed amount 10.0. The balance label changes only when
        // Refresh is called afterward.
        NativeInterface.PPRecharge_Wrapper(10.0f);
        return;
    }

    /// <summary>
    /// Update ppCoin number
    /// </summary>
    public void Refresh()
    {
        // Unity's bool conversion is false for a missing or destroyed label, so a call made before
        // Start sets it does nothing.
        if (ppCoinNum)
        {
            ppCoinNum.Text = "" + NativeInterface.GetPPCoin_Wrapper();
        }
    }
}
