/*
 * Shows the hero's glory count on the honor panel and opens a help popup when asked. Awake
 * publishes the component through the static Instance accessor. Start wires the close and help
 * buttons and writes dwGlory into the count text, and Refresh later rewrites that text from the
 * same field.
 */
using UnityEngine;
using QuadeNo;

/// <summary>
/// 荣誉商店
/// </summary>
public class HonorPanel : MonoBehaviour
{
    private static HonorPanel instance;         // 单例

    private SpriteText honorNum;            // Honor的数量
    private GameObject helpObj;             // 帮助obj

    void Awake()
    {
        instance = this;
    }
	
    public static HonorPanel Instance()
    {
        return instance;
    }

	void Start () 
    {
        SpriteLink objUpdatePanelLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;

        UIButton close = objUpdatePanelLink.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(close);

        // Honor的数量
        honorNum = objUpdatePanelLink.GetSpriteText("honorNum");
        honorNum.Text = "" + Hero.Instance().m_Prop.dwGlory;

        UIButton help = objUpdatePanelLink.GetButton("helpBtn");
        // The help handler is bound by method name, so renaming OnClickHelp silently disconnects
        // this button.
        help.scriptWithMethodToInvoke = this;
        help.methodToInvoke = "OnClickHelp";
    }

    /// <summary>
    /// 点击帮助按钮
    /// </summary>
    public void OnClickHelp()
    {
        if (helpObj)
            return;

        if (helpObj == null)
        {
            helpObj = Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_53TextHelp)) as GameObject;
            helpObj.transform.position = new Vector3(0, 0, -920);
        }

        // 赋值
        SpriteLink help2 = helpObj.GetComponent<SpriteLink>();
        SpriteText intro = help2.GetSpriteText("intro");
        LanguageManager.Instance().SetSpriteTextWithStringId(intro, "static.honorShop.helpInfo");
    }

    public void Refresh()
    {
        // Needs Start to have run first, because honorNum is null until then; call it after the
        // hero's glory changes.
        honorNum.Text = "" + Hero.Instance().m_Prop.dwGlory;
    }
}
