/*
 * Shows the hero's attack and defence on the wanted panel, registers its close button, and opens
 * the rank list from its rank button. OnClickRankList loads the rank list prefab, pushes it
 * through MoveManager and sets its tab group's default selection. Refresh rewrites the two stats.
 */
using UnityEngine;

public class WantedPanel : MonoBehaviour
{
    private static WantedPanel instance;
	private SpriteText attackText;
	private SpriteText defenceText;

    private UIButton rankListBtn;

    private GameObject rankList;
    private RadioButtonTab radioButtonTap;
    public WantedPanel()
    {}
    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    public static WantedPanel Instance()
    {
        return instance;
    }
    
    void Start()
	{
        instance = this;
		SpriteLink spriteLink = gameObject.GetComponent<SpriteLink>();
		attackText = spriteLink.GetSpriteText("attack");
		defenceText = spriteLink.GetSpriteText("defence");


        attackText.Text = "" + (Hero.Instance().m_Info.dwPropAP + Hero.Instance().m_Info.dwEquipAP);
        defenceText.Text = "" + (Hero.Instance().m_Info.dwPropDP + Hero.Instance().m_Info.dwEquipDP);

        UIButton btnClose = spriteLink.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(btnClose);
        rankListBtn = spriteLink.GetButton("rankBtn");
        // The button calls OnClickRankList on this component by name, so renaming that method
        // breaks the button.
        rankListBtn.scriptWithMethodToInvoke = this;
        rankListBtn.methodToInvoke = "OnClickRankList";
	}

    public void OnClickRankList()
    {
        GameObject perfab = Resources.Load(Consts.UIPrefabPath + Consts.UI_49RankList) as GameObject;
        rankList = MoveManager.Instance().PushShowObj(rankListBtn,perfab);
        // If MoveManager returns no object, the tab setup is skipped.
        if (rankList == null)
            return;

        radioButtonTap = rankList.GetComponentInChildren<RadioButtonTab>();
        radioButtonTap.defaultSelect = 4;

    }
    public void Refresh()
    {
        // These checks let Refresh run before Start has cached the texts without failing.
        if(attackText)
            attackText.Text = "" + (Hero.Instance().m_Info.dwPropAP + Hero.Instance().m_Info.dwEquipAP);
        if(defenceText)
            defenceText.Text = "" + (Hero.Instance().m_Info.dwPropDP + Hero.Instance().m_Info.dwEquipDP);
    }
}
