/*
 * Shows the guild's wood, stone and food counts. Start binds the three labels, initializes the log
 * save file when one exists, and asks for the guild's base info. The callback then calls Refresh,
 * which reads the cached guild info and writes each count.
 */
using UnityEngine;

public class GuildMineralWarPanel : MonoBehaviour
{
    private static GuildMineralWarPanel instance = null;
    SpriteLink spriteLink;
    SpriteText woodText, stoneText, foodText;

    void Awake()
    {
        instance = this; 
    }

    /// <summary>
    /// Returns the last awakened panel, or null before any Awake.
    /// </summary>
    public static GuildMineralWarPanel Instance()
    {
        return instance;
    }

    void Start()
    {
        SpriteLink spriteLink = gameObject.GetComponent<SpriteLink>();

        UIButton closeBtn = spriteLink.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(closeBtn);

        woodText = spriteLink.GetSpriteText("wood");
        stoneText = spriteLink.GetSpriteText("stone");
        foodText = spriteLink.GetSpriteText("food");

        if (GuildMineralWarLogSaveFile.Instance() != null)
        {
            GuildMineralWarLogSaveFile.Instance().Init();
        }

        GuildBaseInfoRecvDelegate cb = new GuildBaseInfoRecvDelegate(OnRecvGuildDisplayInfo);
        GuildBaseInfoMgr.Instance().GetGuildBaseInfo(Hero.Instance().GuildId, Hero.Instance().RoleId, cb, null);
    }
    void OnRecvGuildDisplayInfo(SGuildDisplayInfo info, object obj)
    {
        Refresh();
    }
    /// <summary>
    /// Can be called at any time to repaint from the cache. Nothing changes when no info is cached
    /// for the hero's guild, and each unbound label is skipped.
    /// </summary>
    public void Refresh()
    {
        SGuildDisplayInfo info = GuildBaseInfoMgr.Instance().GetGuildInfo(Hero.Instance().GuildId);
        if (info != null)
        {
            if (woodText)
                
                woodText.Text = string.Empty + info.dwWood;
            if (stoneText)
            
                stoneText.Text = string.Empty + info.dwStone;
            if (foodText)
             
                foodText.Text = string.Empty + info.dwFood;
        }
    }

}
