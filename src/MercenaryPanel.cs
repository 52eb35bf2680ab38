/*
 * Drives the mercenary panel. It shows the hero's hired count against the hire limit, along with
 * the mercenary attack and defence bonuses, and opens a dialog for buying a larger hire limit. The
 * dialog prices the next purchase from a config template chosen by how many purchases the current
 * limit implies, paying in gems or gold according to a config switch. Buying only sends a request
 * to the server, and RefreshShowInfo rewrites the count text on demand.
 */
using UnityEngine;

public class MercenaryPanel : MonoBehaviour
{
    //雇佣兵个数
    private SpriteText hireNum;
    //攻击加成
    private SpriteText APAdd;
    //防御加成
    private SpriteText DPAdd;

    private SpriteLink spriteLink;

    /// <summary>
    /// Set by every Awake, so the most recently woken panel is the one Instance() returns.
    /// </summary>
    static MercenaryPanel instance;

    //添加雇佣窗口
    private GameObject addMercenaryObj;

    void Awake()
    {
        instance = this;
    }

    public static MercenaryPanel Instance()
    {
        return instance;
    }

    // Use this for initialization
    void Start()
    {
        spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
        // Refresh runs before the buttons are wired. Buttons invoke handlers by method name
        // string, so renaming OnAddMercClick would leave the add button calling nothing.
        Refresh();

        UIButton btn = spriteLink.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(btn);

        btn = spriteLink.GetButton("addBtn");
        btn.scriptWithMethodToInvoke = this;
        btn.methodToInvoke = "OnAddMercClick";
    }

    public void Refresh()
    {
        // Refresh may be called through Instance() before Start has cached the SpriteLink, so it
        // fetches the link itself when missing.
        if (spriteLink == null)
        {
            spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
        }

        hireNum = spriteLink.GetSpriteText("hireNum");
        // Shows hired over limit; for example, 3 hired with a limit of 10 reads "3/10".
        hireNum.Text = "" + Hero.Instance().Mercenaries.Count + "/" + Hero.Instance().m_Prop.wMaxHireCnt;
        APAdd = spriteLink.GetSpriteText("APAdd");
        APAdd.Text = "" + Hero.Instance().m_Prop.dwMercenaryAP;
        DPAdd = spriteLink.GetSpriteText("DPAdd");
        DPAdd.Text = "" + Hero.Instance().m_Prop.dwMercenaryDP;
    }

    /// <summary>
    /// 添加雇佣按钮
    /// </summary>
    public void OnAddMercClick()
    {
        // Unity's bool conversion of the object is false once it is destroyed. An open dialog
        // therefore blocks a second one, while a closed and destroyed one is rebuilt below.
        if ((bool)addMercenaryObj)
            return;

        if (addMercenaryObj == null)
        {
            addMercenaryObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_44AddMercenary)) as GameObject;
        }

        SpriteLink compLink = addMercenaryObj.GetComponent<SpriteLink>();

        // Index of the next limit purchase, counting from 1. For example, with a limit of 15, an
        // initial count of 10 and 5 added per purchase, (15 - 10) / 5 + 1 = 2. Integer division
        // drops any remainder.
        uint buyIdx = (uint)((Hero.Instance().m_Prop.wMaxHireCnt - ConfigInstance.Instance().GetConsts.InitHireCount)/Consts.ADD_MERCS_NUM + 1);

        // Defaults before pricing: zero price, empty info, hidden shortage text and a disabled buy
        // button. The no-template branches keep these except for the info text.
        SpriteText gem = compLink.GetSpriteText("gem");
        gem.Text = "0";
        SpriteText info = compLink.GetSpriteText("info");
        LanguageManager.Instance().SetSpriteText(info, "");
        SpriteText notEnough = compLink.GetSpriteText("notEnough");
        notEnough.gameObject.SetActiveRecursively(false);

        UIButton buyBtn = compLink.GetButton("buyBtn");
        buyBtn.controlIsEnabled = false;

        PackedSprite gemIcon = compLink.GetPackedSprite("gemIcon");
        PackedSprite goldIcon = compLink.GetPackedSprite("goldIcon");

        // A value of 1 prices in gems against Money; any other value prices in gold against Gold.
        // The "gem" text holds the price in both cases, and only the matching currency icon is
        // scaled to one.
        if (ConfigInstance.Instance().GetConsts.EnlargeMercByGem == 1)
        {
            goldIcon.gameObject.transform.localScale = Vector3.zero;
            gemIcon.gameObject.transform.localScale = Vector3.one;


            QuadeNo.SEnlargeMercenaryByGem pMer = ConfigInstance.Instance().GetMerByGemTemplate(buyIdx);
            // A missing template for buyIdx means no further purchase is defined, so the max-limit
            // tip is shown and buying stays disabled.
            if (pMer != null)
            {
                uint price = ConfigInstance.Instance().GetMerByGemTemplate(buyIdx).dwPrice;
                gem.Text = "" + price;
                object[] param = { Consts.ADD_MERCS_NUM, price };

                LanguageManager.Instance().SetSpriteTextWithStringId(info, "static.addMercenaryByGemInfo", param);

                // Buying is allowed when the balance equals the price, and only the enabled path
                // binds OnClickBuyMercenary.
                if (Hero.Instance().Money < price)
                {
                    notEnough.gameObject.SetActiveRecursively(true);
                    LanguageManager.Instance().SetSpriteTextWithStringId(notEnough, "static.noEnough");
                    buyBtn.controlIsEnabled = false;
                }
                else
                {
                    buyBtn.controlIsEnabled = true;
                    buyBtn.scriptWithMethodToInvoke = this;
                    buyBtn.methodToInvoke = "OnClickBuyMercenary";
                }
            }
            else
            {
                LanguageManager.Instance().SetSpriteTextWithStringId(info, "static.maxMercenaryTip");
                buyBtn.controlIsEnabled = false;
            }
        }
        else
        {
            goldIcon.gameObject.transform.localScale = Vector3.one;
            gemIcon.gameObject.transform.localScale = Vector3.zero;
            
            QuadeNo.SEnlargeMercenary pMer = ConfigInstance.Instance().GetMerTemplate(buyIdx);
            if (pMer != null)
            {
                uint price = ConfigInstance.Instance().GetMerTemplate(buyIdx).dwPrice;
                gem.Text = "" + price;
                object[] param = { Consts.ADD_MERCS_NUM, price };
                LanguageManager.Instance().SetSpriteTextWithStringId(info, "static.addMercenaryByGoldInfo", param);

                if (Hero.Instance().Gold < price)
                {
                    notEnough.gameObject.SetActiveRecursively(true);
                    LanguageManager.Instance().SetSpriteTextWithStringId(notEnough, "static.goldNoEnough");
                    buyBtn.controlIsEnabled = false;
                }
                else
                {
                    buyBtn.controlIsEnabled = true;
                    buyBtn.scriptWithMethodToInvoke = this;
                    buyBtn.methodToInvoke = "OnClickBuyMercenary";
                }
            }
            else
            {
                LanguageManager.Instance().SetSpriteTextWithStringId(info, "static.maxMercenaryTip");
                buyBtn.controlIsEnabled = false;
            }
        }

        UIButton exitBtn = compLink.GetButton("exitBtn");

        ModuleDialogManager.Instance().ShowCustomModuleDialog(addMercenaryObj
            , exitBtn);
    }

    /// <summary>
    /// 点击购买雇佣
    /// </summary>
    public void OnClickBuyMercenary()
    {
        // Closes the dialog before sending. The limit shown on the panel is not changed locally
        // here.
        ModuleDialogManager.Instance().CloseDialog();

        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGAddMaxMercenaryReq(), builder.GetPacket());

        return;
    }

    /// <summary>
    /// 刷新显示信息
    /// </summary>
    public void RefreshShowInfo()
    {
        // Skips until Refresh has fetched hireNum, and also when that text object has been
        // destroyed.
        if ((bool)hireNum)
        {
            hireNum.Text = "" + Hero.Instance().Mercenaries.Count + "/" + Hero.Instance().m_Prop.wMaxHireCnt;
        }
    }
}
