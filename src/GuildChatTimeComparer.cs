/*
 * Orders GuildChat entries by sendTime, and by seqNum when two entries have the same send time.
 */
using System.Collections;

public class GuildChatTimeComparer : IComparer
{
    int IComparer.Compare(object x, object y)
    {
        GuildChat c1 = x as GuildChat;
        GuildChat c2 = y as GuildChat;
        if (c1.sendTime == c2.sendTime)
        {
            return (int)(c1.seqNum - c2.seqNum);
        }
        else
        {
            return (int)(c1.sendTime - c2.sendTime);
        }
    }
}
