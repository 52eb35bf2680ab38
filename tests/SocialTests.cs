// Friends, chat, notices, gifts and feedback (issue 12), driven through the program against the game
// server stand-in. The social Hero ("soc" accounts, stubs/GameServer/rules/12-social.txt): friends
// Brutus and Darius, follows Cassia, Electra and Ajax, 9 fans; in Darius's guild; 7 private
// conversations and a notice of each kind at login. Each test has its own account.
using Xunit;

public class SocialTests
{
    static string Start(string account)
    {
        return GameRun.Login(account) + "tap exitBtn\nwait 1\n";
    }

    // The part of the output from the n-th `show` (0 = first) to the next one.
    static string Show(string output, int n)
    {
        int at = -1;
        for (int i = 0; i <= n; i++)
        {
            at = output.IndexOf("> show", at + 1);
        }
        int next = output.IndexOf("> show", at + 1);
        return next < 0 ? output.Substring(at) : output.Substring(at, next - at);
    }

    [Fact]
    public void FriendPanelListsFriendsFollowsAndFansEightAtATime()
    {
        string output = GameRun.Play(Start("socfriends") + "tap friendBtn\nwait 2\nshow\ntap fansTab\nwait 1\nshow\n"
            + "scroll fans 1.2\nwait 1\nshow\n");
        string friends = Show(output, 0);
        Assert.Contains("friendNum: \"2\"", friends);
        Assert.Contains("followNum: \"3\"", friends);
        Assert.Contains("fansNum: \"9\"", friends);
        Assert.Contains("name: \"Brutus\"", friends);
        Assert.Contains("guildName: \"Spartans\"", friends);
        string fans = Show(output, 1);
        Assert.Contains("fans: UIScrollList 8 items at 0", fans);
        Assert.Contains("name: \"Felix\"", fans);
        Assert.DoesNotContain("name: \"Gaius\"", fans);
        string moved = Show(output, 2);
        Assert.Contains("fans: UIScrollList 8 items", moved);
        Assert.DoesNotContain("name: \"Felix\"", moved);
        Assert.Contains("name: \"Gaius\"", moved);
    }

    [Fact]
    public void SearchShowsFollowedPlayersAsFriendsAndFollowingOneKeepsTheFollowTab()
    {
        // Following a fan from the results, with the follows tab open, makes a friend, not a follow.
        string output = GameRun.Play(Start("socsearch") + "tap friendBtn\nwait 2\ntap followTab\nwait 1\n"
            + "type searchInput le\ntap searchBtn\nwait 2\nshow\ntap followBtn\nwait 2\ntap 42SearchFriend(Clone)/closeBtn\nwait 2\nshow\n"
            + "type searchInput zz\ntap searchBtn\nwait 2\nshow\n");
        string results = Show(output, 0);
        Assert.Contains("title: \"\"le\"\"", results);
        Assert.Contains("people: UIScrollList 3 items", results);
        Assert.Matches("name: \"Electra\"(.|\n)*chatBtn(.|\n)*name: \"Helena\"(.|\n)*followBtn", results.Substring(results.IndexOf("42SearchFriend")));
        string follows = Show(output, 1);
        Assert.Contains("friendNum: \"3\"", follows);
        Assert.Contains("follow: UIScrollList 3 items", follows);
        Assert.DoesNotContain("Helena", follows);
        Assert.Contains("No heroes match your search.", Show(output, 2));
    }

    [Fact]
    public void UnfollowingAFriendAndFollowingAFanMoveThemBetweenTheTabs()
    {
        // Brutus (row 1) is unfollowed from his profile after its confirmation; then the last fan of
        // the window (Iris) is followed back and the window takes in the next fan (Helena).
        string output = GameRun.Play(Start("socfollow") + "tap friendBtn\nwait 2\ntap 1/playerBtn\nwait 2\ntap actions/followBtn\nwait 1\nshow\n"
            + "tap 00ModalDialog(Clone)/okBtn\nwait 2\nshow\ntap 06RoleCompare(Clone)/closeBtn\nwait 2\ntap fansTab\nwait 1\n"
            + "tap followBtn\nwait 2\nshow\n");
        Assert.Contains("title: \"Unfollow\"", Show(output, 0));
        string unfollowed = Show(output, 1);
        Assert.Contains("friendNum: \"1\"", unfollowed);
        Assert.Contains("fansNum: \"10\"", unfollowed);
        Assert.Contains("followBtnText: \"Follow\"", unfollowed);
        string followed = Show(output, 2);
        Assert.Contains("friendNum: \"2\"", followed);
        Assert.Contains("fansNum: \"9\"", followed);
        Assert.Contains("fans: UIScrollList 8 items", followed);
        Assert.Contains("name: \"Brutus\"", followed);
        Assert.DoesNotContain("Iris", followed);
        Assert.Contains("name: \"Helena\"", followed);
    }

    [Fact]
    public void GivingLowersTheCountThenDropsTheRow()
    {
        // Darius's profile: giveable items and equipment of quality 2 (the quality-1 sword and the
        // bound potion are left out); a count of 0 is refused.
        string output = GameRun.Play(Start("socgift") + "tap friendBtn\nwait 2\ntap playerBtn\nwait 2\ntap giftBtn\nwait 2\nshow\n"
            + "tap btn\nwait 1\ntype inputNum 0\ntap okBtn\nwait 1\nshow\ntap 00ModalDialog(Clone)/okBtn\nwait 1\n"
            + "type inputNum 1\ntap 47AcceptGive(Clone)/okBtn\nwait 2\nshow\ntap btn\nwait 1\ntype inputNum 1\ntap okBtn\nwait 2\nshow\n");
        string list = Show(output, 0);
        Assert.Contains("giveList: UIScrollList2D 4 items", list);
        Assert.Contains("name: \"Small Healing Potion\"", list);
        Assert.Contains("name: \"Bronze Shield\"", list);
        Assert.Contains("info: \"Give to Darius\"", Show(output, 1));
        Assert.Contains("Please enter a number greater than 0.", Show(output, 1));
        Assert.Matches("name: \"Bronze Sword\"\\s*ownNum: \"1\"", Show(output, 2));
        string dropped = Show(output, 3);
        Assert.Contains("giveList: UIScrollList2D 3 items", dropped);
        Assert.DoesNotContain("Bronze Sword", dropped);
    }

    [Fact]
    public void PrivateChatShowsTheLastLinesKeepsTheDraftAndStarsBannedWords()
    {
        string output = GameRun.Play(Start("socprivate") + "tap friendBtn\nwait 2\ntap 1/chatBtn\nwait 2\ntype input see you damn\n"
            + "tap 22ChatUI(Clone)/closeBtn\nwait 2\ntap 1/chatBtn\nwait 2\nshow\ntap sendBtn\nwait 2\nshow\n");
        string opened = Show(output, 0);
        Assert.Contains("roleName: \"Brutus\"", opened);
        Assert.Contains("info: \"I saved you a seat.\"", opened);
        Assert.Contains("input: UITextField enabled \"see you damn\"", opened);
        string sent = Show(output, 1);
        Assert.Matches("info: \"see you \\*\\*\"(.|\n)*info: \"Got it, see you there.\"", sent);
        Assert.Contains("input: UITextField enabled \"\"", sent);
    }

    [Fact]
    public void ConversationsListOneRowPerPartnerUpToTheEighth()
    {
        // The 8th partner (Darius, after a guild line) gets a row too; a row can be deleted and opened.
        string output = GameRun.Play(Start("socconv") + "tap infoBtn\nwait 2\ntap privateTab\nwait 1\nshow\ntap guildTab\nwait 1\n"
            + "type guildChatInput Who comes?\ntap guildChatBtn\nwait 2\ntap privateTab\nwait 1\nshow\n"
            + "tap delBtn\nwait 1\nshow\ntap chatBtn\nwait 2\nshow\n");
        string seven = Show(output, 0);
        Assert.Contains("chatList: UIScrollList 7 items", seven);
        Assert.Contains("info: \"I saved you a seat.\"", seven);
        Assert.Contains("info: \"Meet me at the gate.\"", Show(output, 1));
        Assert.Contains("chatList: UIScrollList 8 items", Show(output, 1));
        string deleted = Show(output, 2);
        Assert.Contains("chatList: UIScrollList 7 items", deleted);
        Assert.DoesNotContain("Meet me at the gate.", deleted);
        string chat = Show(output, 3);
        Assert.Contains("22ChatUI(Clone)", chat);
        Assert.Contains("roleName: \"Brutus\"", chat);
    }

    [Fact]
    public void GuildChatShowsTheHistoryAndSendsALine()
    {
        string output = GameRun.Play(Start("socguild") + "tap infoBtn\nwait 2\ntap guildTab\nwait 1\nshow\n"
            + "type guildChatInput Bring wood, damn it\ntap guildChatBtn\nwait 2\nshow\n");
        string history = Show(output, 0);
        Assert.Contains("guildTab: UIRadioBtn enabled on", history);
        Assert.Contains("info: \"Guild quest at eight.\"", history);
        Assert.Contains("info: \"I will bring wood.\"", history);
        Assert.Matches("info: \"Bring wood, \\*\\* it\"(.|\n)*info: \"On my way.\"", Show(output, 1));
    }

    [Fact]
    public void WorldChatNeedsAHornThenTheLineGoesOut()
    {
        // No horn: sending opens the horn dialog; after buying one the line goes out and uses it up.
        string output = GameRun.Play(Start("socworld") + "tap worldChatBtn\nwait 2\nshow\ntype worldChatInput Arena tonight\n"
            + "tap worldPage/worldChatBtn\nwait 1\nshow\ntap buyBtn\nwait 2\ntap exitBtn\nwait 1\nshow\ntap worldPage/worldChatBtn\nwait 2\nshow\n");
        string history = Show(output, 0);
        Assert.Contains("worldTab: UIRadioBtn enabled on", history);
        Assert.Contains("info: \"Arena at nine, who is in?\"", history);
        Assert.Contains("info: \"The guild war starts on Friday.\"", history);
        Assert.Contains("name: \"Shepherd's Horn\"", Show(output, 1));
        Assert.Contains("hornNum: \"1\"", Show(output, 2));
        string sent = Show(output, 3);
        Assert.Matches("name: \"Hero\"(.|\n)*info: \"Arena tonight\"(.|\n)*info: \"Count me in!\"", sent);
        Assert.Contains("hornNum: \"0\"", sent);
    }

    [Fact]
    public void HornTooDearOffersARecharge()
    {
        // The poor Hero has 1 gem; the horn costs 2.
        string output = GameRun.Play(Start("socpoorhorn") + "tap worldChatBtn\nwait 2\ntap hornBtn\nwait 1\ntap buyBtn\nwait 1\nshow\n");
        Assert.Contains("title: \"Not enough gems\"", Show(output, 0));
        Assert.Contains("hornNum: \"0\"", Show(output, 0));
    }

    [Fact]
    public void NoticesAreSortedIntoTheirTabsOnceEach()
    {
        string output = GameRun.Play(Start("socnotice") + "tap infoBtn\nwait 2\nshow\ntap msgPage/friendBtn\nwait 1\nshow\n"
            + "tap msgPage/battleBtn\nwait 1\nshow\ntap msgPage/giftBtn\nwait 1\nshow\ntap msgPage/systemBtn\nwait 1\nshow\n"
            + "tap msgPage/guildBtn\nwait 1\nshow\n");
        string all = Show(output, 0);
        Assert.Contains("msgTab: UIRadioBtn enabled on", all);
        Assert.Contains("privateNum: \"8\"", all);
        Assert.Contains("allInfoList: UIScrollList 8 items", all);
        string friend = Show(output, 1);
        Assert.Contains("allInfoList: UIScrollList 4 items", friend);
        Assert.Contains("info: \"Felix wants to be your friend.\"", friend);
        Assert.Contains("info: \"Electra stopped following you.\"", friend);
        Assert.Contains("info: \"Electra hired you for 1500 gold; you earned 300 gold.\"", friend);
        Assert.Contains("info: \"Iris chose you as their recommender.\"", friend);
        string battle = Show(output, 2);
        Assert.Contains("allInfoList: UIScrollList 3 items", battle);
        Assert.Contains("A bounty of 500 gold has been put on your head!", battle);
        Assert.Contains("info: \"You were driven from your seat.\"", battle);
        string gift = Show(output, 3);
        Assert.Contains("allInfoList: UIScrollList 3 items", gift);
        Assert.Contains("info: \"Cassia sent you 2 x Healing Potion.\"", gift);
        Assert.Contains("Helena reached level 10.", gift);
        Assert.Contains("info: \"Server maintenance on Sunday at 02:00.\"", Show(output, 4));
        Assert.Contains("info: \"Darius accepted you into Spartans.\"", Show(output, 5));
    }

    [Fact]
    public void GiftNoticeShowsTheEquipmentReadOnly()
    {
        // Rows of the gift tab: Cassia's potion (9), Brutus's sword (10), Helena's award (11).
        string output = GameRun.Play(Start("socgiftnote") + "tap infoBtn\nwait 2\ntap msgPage/giftBtn\nwait 1\ntap 10/giftBtn\nwait 1\nshow\n");
        string dialog = Show(output, 0);
        Assert.Contains("04BagEquipBuy(Clone)", dialog);
        Assert.Contains("name: \"Bronze Sword\"", dialog);
        Assert.Contains("attack: \"6\"", dialog);
        Assert.DoesNotContain("firstSellBtn", dialog);
        Assert.DoesNotContain("secondSellBtn", dialog);
    }

    [Fact]
    public void FeedbackNeedsATitleAndIsPostedToTheFeedbackService()
    {
        string output = GameRun.Play(Start("socfeedback") + "tap sysBtn\nwait 2\ntap faqBtn\nwait 2\nshow\n"
            + "type content The arena timer is wrong\ntap okBtn\nwait 2\nshow\ntype header Arena timer\ntap okBtn\nwait 3\nshow\n");
        string form = Show(output, 0);
        Assert.Contains("name: \"Hero\"", form);
        Assert.Contains("uid: \"1001\"", form);
        string untitled = Show(output, 1);
        Assert.Contains("reportTab: UIRadioBtn enabled on", untitled);
        Assert.DoesNotContain("90Feedback02", untitled);
        string posted = Show(output, 2);
        Assert.Contains("90Feedback02(Clone)", posted);
        Assert.Contains("replyTab: UIRadioBtn enabled on", posted);
    }

    [Fact]
    public void FeedbackRepliesAreListedOnTheSecondTab()
    {
        string output = GameRun.Play(Start("socreply") + "tap sysBtn\nwait 2\ntap faqBtn\nwait 2\ntype header Arena timer\n"
            + "type content The arena timer is wrong\ntap okBtn\nwait 3\ntap 90Feedback02(Clone)/closeBtn\nwait 1\n"
            + "tap 89Feedback(Clone)/closeBtn\nwait 2\ntap faqBtn\nwait 2\ntap replyTab\nwait 2\nshow\n");
        string replies = Show(output, 0);
        Assert.Contains("scrollList: UIScrollList 1 items", replies);
        Assert.Contains("title: \"Arena timer\"", replies);
        Assert.Contains("info: \"Thank you, we are looking into it.\"", replies);
    }

    [Fact]
    public void GuildChatWithoutAGuildSaysSo()
    {
        // The plain Hero (rules.txt) has no guild.
        string output = GameRun.Play(Start("plainguild") + "tap infoBtn\nwait 2\ntap guildTab\nwait 1\n"
            + "type guildChatInput Anyone?\ntap guildChatBtn\nwait 1\nshow\n");
        string screen = Show(output, 0);
        Assert.Contains("You are not in a guild yet.", screen);
        Assert.Contains("guildChatInput: UITextField enabled \"Anyone?\"", screen);
    }
}
