/*
 * Sets up the guild war panel: Awake records the instance and places it at depth 50, and Start
 * wires the help button by method name and registers the close button with MoveManager.
 */
using UnityEngine;

public class GuildNewWarPanel : MonoBehaviour
{
    private static GuildNewWarPanel instance;

    private GameObject helpObj;

    void Awake()
    {
        instance = this;
        this.transform.localPosition = new Vector3(0f, 0f, 50f);
    }

    public static GuildNewWarPanel Instance() { return instance; }

    void Start()
    {
        SpriteLink spriteLink = this.gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;

        UIButton helpBtn = spriteLink.GetButton("helpBtn");
        helpBtn.scriptWithMethodToInvoke = this;
        helpBtn.methodToInvoke = "OnClickHelpBtn";

        UIButton closeBtn = spriteLink.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(closeBtn);
    }

    void OnClickHelpBtn()
    {
        // Only one help window exists at a time. A destroyed one compares equal to null in Unity,
        // so a later click creates a new one.
        if (helpObj)
            return;

        if (helpObj == null)
            helpObj = GameObject.Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_53TextHelp)) as GameObject;

        SpriteLink spriteLink = helpObj.GetComponent<SpriteLink>();
        SpriteText spriteText = spriteLink.GetSpriteText("intro");
        LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "static.newGuildWar.helpInfo",null);
    }
}
