using UnityEngine;

/// <summary>
/// Chat and notices panel (UI_37ChatPanel). Its tabs (private 1, world 2, guild 3 and the notices
/// tab) tell it which one is shown; the others show a badge with the count of unread messages.
/// </summary>
public class MessagePanel : MonoBehaviour
{
    private const int MSG_TAB = 0;
    // Badge text per channel: notices, private, world, guild.
    private static readonly string[] numNames = { "msgNum", "privateNum", "worldNum", "guildNum" };

    private static MessagePanel instance;
    private SpriteLink link;
    private int nowChannel = -1;

    void Awake()
    {
        instance = this;
    }

    public static MessagePanel Instance()
    {
        return instance;
    }

    void Start()
    {
        MoveManager.Instance().AddCloseBtn(Link.GetButton("closeBtn"));
        int[] counts = { Hero.Instance().OldAllTypeMsgNum, Hero.Instance().OldPrivateChatNum,
                         Hero.Instance().OldWorldChatNum, Hero.Instance().OldGuildChatNum };
        for (int i = 0; i < counts.Length; ++i)
        {
            ShowNum(i, i == nowChannel ? 0 : counts[i]);
        }
    }

    // A tab's ShowContent can run before Start, so the link is fetched on first use.
    private SpriteLink Link
    {
        get
        {
            if (link == null)
            {
                link = gameObject.GetComponent<SpriteLink>();
            }
            return link;
        }
    }

    private void ShowNum(int channel, int count)
    {
        SpriteText num = Link.GetSpriteText(numNames[channel]);
        num.Text = "" + count;
        num.gameObject.SetActiveRecursively(count > 0);
    }

    /// <summary>
    /// False when the channel is the one being viewed: the message is read at once.
    /// </summary>
    public bool ReceiveNewMessage(int count, int channel)
    {
        if (channel == nowChannel)
        {
            return false;
        }
        ShowNum(channel, count);
        return true;
    }

    public bool ReceiveNewAllTypeMsg(int count)
    {
        return ReceiveNewMessage(count, MSG_TAB);
    }

    public void HideChatNum(int channel)
    {
        ShowNum(channel, 0);
    }

    public void HideMsgNum()
    {
        ShowNum(MSG_TAB, 0);
    }

    public void OnClickAllTypeMsg()
    {
        nowChannel = MSG_TAB;
        Hero.Instance().ClearAllTypeDisplayNum(0);
        CheckAllRead();
    }

    public void OnClickPrivateChat()
    {
        nowChannel = 1;
        Hero.Instance().ClearPrivateDisplayNum(0);
        CheckAllRead();
    }

    public void OnClickWorldChat()
    {
        nowChannel = 2;
        Hero.Instance().ClearWorldDisplayNum(0);
        CheckAllRead();
    }

    public void OnClickGuildChat()
    {
        nowChannel = 3;
        Hero.Instance().ClearGuildDisplayNum(0);
        CheckAllRead();
    }

    // The main screen's new-message icon goes off once nothing is left unread.
    private void CheckAllRead()
    {
        Hero hero = Hero.Instance();
        if (hero.OldAllTypeMsgNum + hero.OldPrivateChatNum + hero.OldWorldChatNum + hero.OldGuildChatNum <= 0)
        {
            hero.CheckFinished();
        }
    }
}
