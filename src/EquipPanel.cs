using UnityEngine;

/// <summary>
/// Equipment panel (weapons and armour tabs): the hero's total attack, defence and force, the
/// item panel's twin.
/// </summary>
public class EquipPanel : MonoBehaviour
{
    private static EquipPanel instance;
    private SpriteText attackText;
    private SpriteText defenceText;
    private SpriteText forceText;

    void Awake()
    {
        instance = this;
    }

    public static EquipPanel Instance()
    {
        return instance;
    }

    void Start()
    {
        SpriteLink spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
        attackText = spriteLink.GetSpriteText("attack");
        defenceText = spriteLink.GetSpriteText("defence");
        forceText = spriteLink.GetSpriteText("force");
        UIButton btnClose = spriteLink.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(btnClose);
        Refresh();
    }

    /// <summary>
    /// Attack and defence are the base values plus what the equipment in use adds.
    /// </summary>
    public void Refresh()
    {
        if (attackText == null)
        {
            return;
        }
        attackText.Text = "" + (Hero.Instance().m_Info.dwPropAP + Hero.Instance().m_Info.dwEquipAP);
        defenceText.Text = "" + (Hero.Instance().m_Info.dwPropDP + Hero.Instance().m_Info.dwEquipDP);
        forceText.Text = "" + Hero.Instance().m_Prop.dwForce;
    }
}
