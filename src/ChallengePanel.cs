/*
 * Drives the challenge window. Start looks up two texts and fills them with the hero's attack and
 * defence, each the sum of the base (prop) value and the equipment value. It also registers the
 * close button with MoveManager and links the rank-list and help buttons to methods that are
 * invoked by name. Refresh rewrites the two stat texts later. The help popup is kept in helpObj so
 * only one copy exists at a time, and the rank list is pushed through MoveManager with its tab
 * preset.
 */
using UnityEngine;

public class ChallengePanel : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so Instance returns null until a panel has awakened and afterwards
    /// returns the one that awoke last.
    /// </summary>
    static ChallengePanel instance = null;
    /// <summary>用于显示和等级无关的属性数值的文本</summary>
    SpriteText attackText = null;
    /// <summary>用于显示和等级无关的属性数值的文本</summary>
    SpriteText defenceText = null;
    UIButton rankListBtn = null;

    GameObject rankList = null;

    RadioButtonTab radioButtonTap = null;
    GameObject helpObj = null;

    void Awake()
    {
        instance = this;
    }

    public static ChallengePanel Instance()
    {
        return instance;
    }

    // Use this for initialization
    public void Start()
    {
        // 将spriteLink作用于整个插件的神器
        SpriteLink spriteLink = gameObject.GetComponent<SpriteLink>();
        // 获取用于显示主角属性的文本
        attackText = spriteLink.GetSpriteText("attack");
        defenceText = spriteLink.GetSpriteText("defence");

        // Each shown value is a sum; for example dwPropAP 120 and dwEquipAP 35 display "155".
        attackText.Text = (Hero.Instance().m_Info.dwPropAP+Hero.Instance().m_Info.dwEquipAP).ToString();
        defenceText.Text = (Hero.Instance().m_Info.dwPropDP + Hero.Instance().m_Info.dwEquipDP).ToString();

        // 关闭按钮
        UIButton closeBtn = spriteLink.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(closeBtn);

        // 查看排行榜
        rankListBtn = spriteLink.GetButton("rankBtn");
        // The button finds OnClickRankList by its name string on this component, so renaming the
        // method silently breaks the button.
        rankListBtn.scriptWithMethodToInvoke = this;
        rankListBtn.methodToInvoke = "OnClickRankList";

        UIButton helpBtn = spriteLink.GetButton("helpBtn");
        helpBtn.scriptWithMethodToInvoke = this;
        helpBtn.methodToInvoke = "OnClickHelp";
    }

    public void OnClickHelp()
    {
        // While the earlier popup still exists, a click does nothing. Once it is destroyed,
        // Unity's null comparison lets the next click create a new one.
        if (helpObj)
        {
            return;
        }
        // 帮助按钮
        if (helpObj == null)
        {
            helpObj = Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_53TextHelp)) as GameObject;
            helpObj.transform.position = new Vector3(0.0f,0.0f,-920);
            SpriteLink link = helpObj.GetComponent<SpriteLink>();
            SpriteText helpText = link.GetSpriteText("intro");
            LanguageManager.Instance().SetSpriteTextWithStringId(helpText,"static.challengeHelpInfo1", null);
        }
    }

    public void OnClickRankList()
    {
        GameObject rankListPrefab = Resources.Load(Consts.UIPrefabPath +Consts.UI_49RankList) as GameObject;
        rankList = MoveManager.Instance().PushShowObj(rankListBtn,rankListPrefab);
        // PushShowObj can return null; then radioButtonTap keeps whatever value it had before.
        if(rankList ==null)
        {
            return;
        }
        radioButtonTap = rankList.GetComponentInChildren<RadioButtonTab>();
        // Preselects tab index 2 of the radio tabs in the pushed rank list.
        radioButtonTap.defaultSelect = 2;
    }

    // 刷新挑战窗口
    public void Refresh()
    {
        // Guarded because Refresh may be called before Start has assigned the texts.
        if (attackText)
        {
            attackText.Text = (Hero.Instance().m_Info.dwPropAP + Hero.Instance().m_Info.dwEquipAP).ToString();
        }
        if(defenceText)
        {
            defenceText.Text = (Hero.Instance().m_Info.dwPropDP + Hero.Instance().m_Info.dwEquipDP).ToString();
        }
    }
}
