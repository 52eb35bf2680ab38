/*
 * Bank screen root: it registers the close button and shows the hero's deposit on start. Refresh
 * updates the shown amount once Start has bound the label.
 */
using UnityEngine;

/// <summary>
/// 银行界面，根节点
/// </summary>
public class BankPanel : MonoBehaviour{
    static BankPanel instance = null;
    
	private SpriteText goldText;

    void Awake()
    {
        instance = this;
    }

    public static BankPanel Instance()
    { 
        return instance;
    } 
 
    // Use this for initialization
    void Start ()
    {
        SpriteLink spriteLink = this.gameObject.GetComponent<SpriteLink>();
        UIButton closeBtn = spriteLink.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(closeBtn);

        goldText = spriteLink.GetSpriteText("bankGoldNum");
		goldText.Text = "" + Hero.Instance().m_Prop.qwDeposit;
    }
	
	public void Refresh()
	{
		// goldText is unset before Start, so calls before then are ignored.
		if(goldText)
		{
            goldText.Text = "" + Hero.Instance().m_Prop.qwDeposit;
		}
	}
}
