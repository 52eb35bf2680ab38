/*
 * Displays the hero's total attack, defence and force on the store panel and registers its close
 * button with MoveManager. Refresh rewrites the three texts from current hero data.
 */
using UnityEngine;

public class StorePanel : MonoBehaviour
{
    private static StorePanel instance;
	private SpriteText attackText;
	private SpriteText defenceText;
    private SpriteText forceText;

    public StorePanel()
	{}
	
    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    public static StorePanel Instance()
    {
        return instance;
    }
    
    void Start()
	{
		SpriteLink spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
		attackText = spriteLink.GetSpriteText("attack");
		// Attack is shown as base plus equipment AP, so 120 and 35 display as 155. Defence sums DP
		// the same way.
		attackText.Text = "" + (Hero.Instance().m_Info.dwPropAP + Hero.Instance().m_Info.dwEquipAP);
		defenceText = spriteLink.GetSpriteText("defence");
		defenceText.Text = "" + (Hero.Instance().m_Info.dwPropDP + Hero.Instance().m_Info.dwEquipDP);
		forceText = spriteLink.GetSpriteText("force");
		forceText.Text = "" + Hero.Instance().m_Prop.dwForce;
        UIButton btnClose = spriteLink.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(btnClose);
	}

	/// <summary>
	/// Uses the texts cached in Start, so it should only be called after Start has run.
	/// </summary>
	public void Refresh()
	{
		attackText.Text = "" + (Hero.Instance().m_Info.dwPropAP + Hero.Instance().m_Info.dwEquipAP);
		defenceText.Text = "" + (Hero.Instance().m_Info.dwPropDP + Hero.Instance().m_Info.dwEquipDP);
		forceText.Text = "" + Hero.Instance().m_Prop.dwForce;
	}
}
