/*
 * Deposit tab: it shows the hero's gold with a calculator for choosing an amount, and the deposit
 * cap. When the cap is below the configured maximum, an add button opens a dialog to buy a higher
 * cap with gems. OK sends a bank request for the chosen amount after checking it against gold in
 * hand. Refresh redraws the cap after the server changes it, and removes the add button at the
 * maximum.
 */
using UnityEngine;

public class DepositContainer : IContainer
{
    static IContainer instance = null;

    private GameObject addDepositObj;
    private SpriteText maxDepositText;
    private UIButton addBtn;
    private Calculator calc;
	private UIButton gemRechargeBtn;

    void Awake()
    {
        instance = this;
    }

    public static IContainer Instance()
    {
        return instance;
    }

    void Start()
    {
        SpriteLink spriteLink = this.gameObject.GetComponent<SpriteLink>();

        SpriteText nowDepositText = spriteLink.GetSpriteText("depositNum");
		nowDepositText.Text = Utility.UlongToStringComma(Hero.Instance().Gold);

        Transform trans = spriteLink.GetTransform("depositCalculator");
        calc = trans.GetComponent<Calculator>();
        // The calculator edits the number shown in the gold label, and NowNum holds the amount
        // picked.
        calc.SetSpriteText(nowDepositText);

        maxDepositText = spriteLink.GetSpriteText("maximum");
		maxDepositText.Text = Utility.UlongToStringComma(Hero.Instance().m_Prop.qwMaxDeposit);
        addBtn = spriteLink.GetButton("addBtn");
        // At the configured maximum the add button is destroyed rather than hidden, so later
        // Refresh calls find it null and skip it.
        if (Hero.Instance().m_Prop.qwMaxDeposit >= ConfigInstance.Instance().GetConsts.MaxDeposit)
        {
            Destroy(addBtn.gameObject);
        }
        else
        {
            addBtn.gameObject.SetActiveRecursively(true);
            addBtn.scriptWithMethodToInvoke = this;
            addBtn.methodToInvoke = "OnAddDepositMax";
        }

		// The OK button lives on the calculator's own SpriteLink, not this panel's.
		SpriteLink eventsLink = calc.GetComponent<SpriteLink>();
        UIButton okButton = eventsLink.GetButton("okBtn");
        okButton.scriptWithMethodToInvoke = this;
        okButton.methodToInvoke= "OnDepositOKClick";
    }

    public override void ShowContent()
    {
        base.ShowContent();
    }

    public override void HideContent()
    {
        base.HideContent();

    }

    /// <summary>
    /// 增加存储上限
    /// </summary>
    private void OnAddDepositMax()
    {
        // Only one dialog instance exists at a time; Unity's bool test goes false once it is
        // destroyed.
        if (addDepositObj)
		{
			return;
		}
		
        if (addDepositObj == null)
        {
            addDepositObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_50AddDesposit)) as GameObject;
        }

        SpriteLink spriteLink = addDepositObj.GetComponent<SpriteLink>();

        SpriteText needGem = spriteLink.GetSpriteText("gem");
		needGem.Text = "" + ConfigInstance.Instance().GetConsts.AddDepositMaxCountPrice;
		
        SpriteText info = spriteLink.GetSpriteText("info");
		LanguageManager.Instance().SetSpriteText(info, "");
		int needGemValue = ConfigInstance.Instance().GetConsts.AddDepositMaxCountPrice;
		object[] argsnoGem = {needGemValue};
		// The price is passed as a format argument to the localized info text.
		LanguageManager.Instance().SetSpriteTextWithStringId(info, "static.addDepositInfo", argsnoGem);
		
        SpriteText notEnough = spriteLink.GetSpriteText("notEnough");
		notEnough.gameObject.SetActiveRecursively(false);
		
		UIButton buyBtn = spriteLink.GetButton("buyBtn");
        // Buying is disabled with a notice when the hero's gems (Money) are below the price;
        // otherwise the buy button calls OnClickBuyBtn.
        if (Hero.Instance().Money < needGemValue)
        {
            notEnough.gameObject.SetActiveRecursively(true);
			LanguageManager.Instance().SetSpriteTextWithStringId(notEnough, "static.noEnough");
            buyBtn.controlIsEnabled = false;
        }
		else
		{
			buyBtn.controlIsEnabled = true;
	        buyBtn.scriptWithMethodToInvoke = this;
	        buyBtn.methodToInvoke = "OnClickBuyBtn";
		}
		
		gemRechargeBtn = spriteLink.GetButton("rechargeBtn");
        gemRechargeBtn.scriptWithMethodToInvoke = this;
        gemRechargeBtn.methodToInvoke = "OnClickRechargeBtn";

        UIButton exitBtn = spriteLink.GetButton("exitBtn");
        ModuleDialogManager.Instance().ShowCustomModuleDialog(addDepositObj, exitBtn);
    }

    //充值元宝按钮
    public void OnClickRechargeBtn()
	{
		// Closes the upgrade dialog if it is open before the store is opened, then selects store
		// tab 1.
		if (addDepositObj)
		{
    	    ModuleDialogManager.Instance().CloseDialog();
		}

		GameObject prefab = Resources.Load(Consts.UIPrefabPath + Consts.UI_48Store) as GameObject;
		GameObject storeShow = MoveManager.Instance().PushShowObj(gemRechargeBtn, prefab);
        if (storeShow == null)
        {
            return;
        }
		RadioButtonTab radioButtonTap = storeShow.GetComponentInChildren<RadioButtonTab>();
		radioButtonTap.defaultSelect = 1;
		
	}


    public void OnClickBuyBtn()
	{
        // The dialog closes before the request is sent; the new cap comes back later through
        // Refresh.
        ModuleDialogManager.Instance().CloseDialog();

        PacketBuilder packetBuilder = new PacketBuilder();
        GMNetManager.Instance().SendData(packetBuilder.CGMaxDepositReq(), packetBuilder.GetPacket());
    }


    private void OnDepositOKClick()
    {
        // An amount larger than the gold in hand shows a tip and sends nothing.
        if (calc.NowNum > Hero.Instance().Gold)
        {
            ModuleDialogManager.Instance().ShowModuleDialog("static.depositTip", "static.depositTipInfo",
                                                                    ENModuleDialogType.ModuleDlg_OK);
            return;
        }

        PacketBuilder packetBuilder = new PacketBuilder();
        // Operation code 0 with the chosen amount; the calculator resets to 0 right after sending.
        GMNetManager.Instance().SendData(packetBuilder.CGBankOpReq(0, calc.NowNum), packetBuilder.GetPacket());
        calc.NowNum = 0;
    }
	
	/// <summary>
	/// Called with the new cap; each branch first checks that its widget still exists.
	/// </summary>
	public void Refresh(ulong qwMaxDeposit)
	{
		if(maxDepositText)
		{
			maxDepositText.Text = Utility.UlongToStringComma(qwMaxDeposit);
		}
		if(addBtn)
		{
	        if (qwMaxDeposit >= ConfigInstance.Instance().GetConsts.MaxDeposit)
	        {
	            Destroy(addBtn.gameObject);
	        }
	        else
	        {
	            addBtn.gameObject.SetActiveRecursively(true);
	            addBtn.scriptWithMethodToInvoke = this;
	            addBtn.methodToInvoke = "OnAddDepositMax";
	        }
		}	
	}
}
