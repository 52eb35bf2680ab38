// Friends, chat, notices, gifts and feedback, driven through the program against the game
// server stand-in. The social Hero ("soc" accounts, stubs/GameServer/rules/12-social.txt): friends
// Brutus and Darius, follows Cassia, Electra and Ajax, 9 fans; in Darius's guild; 7 private
// conversations and a notice of each kind at login. Each test has its own account.
using Xunit;

/// <summary>
/// Each test types a script through GameRun.Play and reads back only parts of its output. The Show
/// helper picks the n-th show and, inside it, the block of one named object with the lines indented
/// under it. This way a check on one panel cannot be met by text from another panel or another
/// show. Start logs in and taps exitBtn once before each script. Several tests count rows in scroll
/// lists that show eight at a time. They also follow how the friend, follow and fan counts move as
/// players are followed or unfollowed.
/// </summary>
public class SocialTests
{
    /// <summary>
    /// Logs in and taps exitBtn once; unlike LoginClosingPopups, it taps no okBtn first.
    /// </summary>
    static string Start(string account)
    {
        return GameRun.Login(account) + "tap exitBtn\nwait 0.5\n";
    }

    // The n-th `show` (0 = first) of the output, from the line naming the object to its next sibling
    // (all of it when name is null).
    static string Show(string output, int n, string name)
    {
        // Starting at -1 and searching from at + 1, the loop lands on the (n+1)-th show, so an n
        // of 0 gives the first.
        int at = -1;
        for (int i = 0; i <= n; i++)
        {
            at = output.IndexOf("> show", at + 1);
        }
        // The show runs to the start of the next show or to the end, so it also holds the commands
        // typed after it and whatever they printed.
        int next = output.IndexOf("> show", at + 1);
        string show = next < 0 ? output.Substring(at) : output.Substring(at, next - at);
        if (name == null)
        {
            return show;
        }
        // The first match wins, so a name that also occurs earlier in the show, even inside
        // another line, picks that place.
        int start = show.IndexOf(name);
        // Fails the test with the name instead of returning an empty or wrong block.
        Assert.True(start >= 0, name + " not shown");
        // Backs up to the start of the line holding the name, so the block begins with that line's
        // indentation.
        start = show.LastIndexOf('\n', start) + 1;
        // The count of leading spaces on the named line decides where its children end.
        int indent = 0;
        while (show[start + indent] == ' ') indent++;
        // Each turn moves end to the next newline, and the loop goes on while the line after it
        // has a space in the column just past the named line's indent. For example, if the named
        // line has 2 spaces, a child line with 4 spaces continues the block, and a sibling with 2
        // spaces and then a letter stops it. The length check keeps the index in range when the
        // last line is short.
        int end = start;
        do
        {
            end = show.IndexOf('\n', end + 1);
        }
        while (end >= 0 && end + 1 + indent < show.Length && show[end + 1 + indent] == ' ');
        // The block leaves out the newline that ended it; with no such newline it runs to the end
        // of the show.
        return end < 0 ? show.Substring(start) : show.Substring(start, end - start);
    }

    [Fact]
    public void FriendPanelListsFriendsFollowsAndFansEightAtATime()
    {
        // Three shows: the friends tab, the fans tab, and the fans tab after scrolling by 1.2.
        string output = GameRun.Play(Start("socfriends") + "tap friendBtn\nwait 0.5\nshow\ntap fansTab\nwait 0.5\nshow\n"
            + "scroll fans 1.2\nwait 0.5\nshow\n");
        // The counts are 2 friends, 3 follows and 9 fans.
        string friends = Show(output, 0, "19Friend(Clone)");
        Assert.Contains("friendNum: \"2\"", friends);
        Assert.Contains("followNum: \"3\"", friends);
        Assert.Contains("fansNum: \"9\"", friends);
        Assert.Contains("name: \"Brutus\"", friends);
        Assert.Contains("guildName: \"Spartans\"", friends);
        string fans = Show(output, 1, "19Friend(Clone)");
        // There are 9 fans but only 8 rows at offset 0: Felix is in this first window and Gaius is
        // not.
        Assert.Contains("fans: UIScrollList 8 items at 0", fans);
        Assert.Contains("name: \"Felix\"", fans);
        Assert.DoesNotContain("Gaius", fans);
        // After the scroll the list still holds 8 rows, but Felix has left the window and Gaius
        // has come in.
        string moved = Show(output, 2, "19Friend(Clone)");
        Assert.Contains("fans: UIScrollList 8 items", moved);
        Assert.DoesNotContain("Felix", moved);
        Assert.Contains("name: \"Gaius\"", moved);
    }

    [Fact]
    public void SearchShowsFollowedPlayersAsFriendsAndFollowingOneKeepsTheFollowTab()
    {
        // Following a fan from the results, with the follows tab open, makes a friend, not a follow.
        string output = GameRun.Play(Start("socsearch") + "tap friendBtn\nwait 0.5\ntap followTab\nwait 0.5\n"
            + "type searchInput le\ntap searchBtn\nwait 0.5\nshow\ntap followBtn\nwait 0.5\ntap 42SearchFriend(Clone)/closeBtn\nwait 0.5\nshow\n"
            + "type searchInput zz\ntap searchBtn\nwait 0.5\nshow\n");
        // The title quotes the search text. Of the three matches, Electra, who is already
        // followed, shows chatBtn, and Helena shows followBtn.
        string results = Show(output, 0, "42SearchFriend(Clone)");
        Assert.Contains("title: \"\"le\"\"", results);
        Assert.Contains("people: UIScrollList 3 items", results);
        Assert.Matches("name: \"Electra\"(.|\n)*chatBtn(.|\n)*name: \"Helena\"(.|\n)*followBtn", results);
        // After Helena is followed, friends go from 2 to 3, while the follows tab still holds 3
        // rows without her.
        string follows = Show(output, 1, "19Friend(Clone)");
        Assert.Contains("friendNum: \"3\"", follows);
        Assert.Contains("follow: UIScrollList 3 items", follows);
        Assert.DoesNotContain("Helena", follows);
        // The third show is the search for "zz", which matches nobody.
        Assert.Contains("No heroes match your search.", Show(output, 2, null));
    }

    [Fact]
    public void UnfollowingAFriendAndFollowingAFanMoveThemBetweenTheTabs()
    {
        // Brutus (row 1) is unfollowed from his profile after its confirmation; then the last fan of
        // the window (Iris) is followed back and the window takes in the next fan (Helena).
        string output = GameRun.Play(Start("socfollow") + "tap friendBtn\nwait 0.5\ntap 1/playerBtn\nwait 0.5\ntap actions/followBtn\nwait 0.5\nshow\n"
            + "tap 00ModalDialog(Clone)/okBtn\nwait 0.5\nshow\ntap 06RoleCompare(Clone)/closeBtn\nwait 0.5\ntap fansTab\nwait 0.5\n"
            + "tap followBtn\nwait 0.5\nshow\n");
        // Tapping followBtn on Brutus's profile first asks for confirmation in a dialog titled
        // Unfollow.
        Assert.Contains("title: \"Unfollow\"", Show(output, 0, null));
        Assert.Contains("followBtnText: \"Follow\"", Show(output, 1, "06RoleCompare(Clone)"));
        // Unfollowing Brutus takes friends from 2 to 1 and fans from 9 to 10, since he still
        // follows the Hero.
        string unfollowed = Show(output, 1, "19Friend(Clone)");
        Assert.Contains("friendNum: \"1\"", unfollowed);
        Assert.Contains("fansNum: \"10\"", unfollowed);
        // Following Iris back takes friends from 1 to 2 and fans from 10 to 9. The window still
        // shows 8 rows, now with Brutus in, Iris out and Helena moved in.
        string followed = Show(output, 2, "19Friend(Clone)");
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
        string output = GameRun.Play(Start("socgift") + "tap friendBtn\nwait 0.5\ntap playerBtn\nwait 0.5\ntap giftBtn\nwait 0.5\nshow\n"
            + "tap btn\nwait 0.5\ntype inputNum 0\ntap okBtn\nwait 0.5\nshow\ntap 00ModalDialog(Clone)/okBtn\nwait 0.5\n"
            + "type inputNum 1\ntap 47AcceptGive(Clone)/okBtn\nwait 0.5\nshow\ntap btn\nwait 0.5\ntype inputNum 1\ntap okBtn\nwait 0.5\nshow\n");
        // Four rows can be given to Darius, among them the potion and the shield.
        string list = Show(output, 0, "46Give(Clone)");
        Assert.Contains("giveList: UIScrollList2D 4 items", list);
        Assert.Contains("name: \"Small Healing Potion\"", list);
        Assert.Contains("name: \"Bronze Shield\"", list);
        // Entering 0 keeps the give dialog open and shows the warning in a modal dialog over it.
        Assert.Contains("info: \"Give to Darius\"", Show(output, 1, "47AcceptGive(Clone)"));
        Assert.Contains("Please enter a number greater than 0.", Show(output, 1, null));
        // Giving 1 Bronze Sword leaves 1 owned, and its row stays.
        Assert.Matches("name: \"Bronze Sword\"\\s*ownNum: \"1\"", Show(output, 2, "46Give(Clone)"));
        // Giving the last one takes the count to 0 and removes the row, so 4 rows become 3.
        string dropped = Show(output, 3, "46Give(Clone)");
        Assert.Contains("giveList: UIScrollList2D 3 items", dropped);
        Assert.DoesNotContain("Bronze Sword", dropped);
    }

    [Fact]
    public void PrivateChatShowsTheLastLinesKeepsTheDraftAndStarsBannedWords()
    {
        // The draft is typed, then the chat is closed and reopened before the first show, so that
        // show proves the draft was kept.
        string output = GameRun.Play(Start("socprivate") + "tap friendBtn\nwait 0.5\ntap 1/chatBtn\nwait 0.5\ntype input see you damn\n"
            + "tap 22ChatUI(Clone)/closeBtn\nwait 0.5\ntap 1/chatBtn\nwait 0.5\nshow\ntap sendBtn\nwait 0.5\nshow\n");
        // The reopened chat shows Brutus's last line and the kept draft.
        string opened = Show(output, 0, "22ChatUI(Clone)");
        Assert.Contains("roleName: \"Brutus\"", opened);
        Assert.Contains("info: \"I saved you a seat.\"", opened);
        Assert.Contains("input: UITextField enabled \"see you damn\"", opened);
        // The banned word is starred in the sent line, Brutus's reply follows it, and the input is
        // emptied.
        string sent = Show(output, 1, "22ChatUI(Clone)");
        Assert.Matches("info: \"see you \\*\\*\"(.|\n)*info: \"Got it, see you there.\"", sent);
        Assert.Contains("input: UITextField enabled \"\"", sent);
    }

    [Fact]
    public void GuildChatAndConversationsShowTheLinesAndOneRowPerPartner()
    {
        // A guild line is answered in the guild and privately by Darius, the 8th partner, who gets a
        // conversation row too; a row can be deleted and opened.
        string output = GameRun.Play(Start("socconv") + "tap infoBtn\nwait 0.5\ntap privateTab\nwait 0.5\nshow\ntap guildTab\nwait 0.5\n"
            + "type guildChatInput Bring wood, damn it\ntap guildChatBtn\nwait 0.5\nshow\ntap privateTab\nwait 0.5\nshow\n"
            + "tap delBtn\nwait 0.5\nshow\ntap chatBtn\nwait 0.5\nshow\n");
        // There are seven conversation rows before the guild line is sent.
        string seven = Show(output, 0, "privatePage");
        Assert.Contains("chatList: UIScrollList 7 items", seven);
        Assert.Contains("info: \"I saved you a seat.\"", seven);
        // The sent guild line is starred and sits between the earlier guild line and Darius's
        // answer.
        Assert.Matches("info: \"Guild quest at eight.\"(.|\n)*info: \"Bring wood, \\*\\* it\"(.|\n)*info: \"On my way.\"", Show(output, 1, "guildPage"));
        // Darius's private answer adds an eighth row.
        string eight = Show(output, 2, "privatePage");
        Assert.Contains("chatList: UIScrollList 8 items", eight);
        Assert.Contains("info: \"Meet me at the gate.\"", eight);
        // The first delBtn removed Darius's row, leaving 7.
        string deleted = Show(output, 3, "privatePage");
        Assert.Contains("chatList: UIScrollList 7 items", deleted);
        Assert.DoesNotContain("Meet me at the gate.", deleted);
        // After the deletion, the first chatBtn opens the chat with Brutus.
        Assert.Contains("roleName: \"Brutus\"", Show(output, 4, "22ChatUI(Clone)"));
    }

    [Fact]
    public void DeletingAConversationBringsTheNextOneIntoTheWindow()
    {
        // Nine partners (Darius from the guild line, Iris from her profile); the window is moved back
        // by one, then its first row is deleted: Darius's row moves up into the window.
        string output = GameRun.Play(Start("socdelete") + "tap infoBtn\nwait 0.5\ntap guildTab\nwait 0.5\ntype guildChatInput Bring wood\n"
            + "tap guildChatBtn\nwait 0.5\ntap 37ChatPanel(Clone)/closeBtn\nwait 0.5\ntap friendBtn\nwait 0.5\ntap fansTab\nwait 0.5\n"
            + "tap playerBtn#7\nwait 1\ntap chatBtn\nwait 0.5\ntype input hello\ntap sendBtn\nwait 0.5\ntap 22ChatUI(Clone)/closeBtn\nwait 0.5\n"
            + "tap 06RoleCompare(Clone)/closeBtn\nwait 0.5\ntap 19Friend(Clone)/closeBtn\nwait 0.5\ntap infoBtn\nwait 0.5\ntap privateTab\nwait 0.5\n"
            + "scroll chatList -0.2\nwait 0.5\ntap delBtn\nwait 0.5\nshow\n");
        // There are nine partners and 8 rows shown. After the window moves back by one and its
        // first row is deleted, 8 rows remain, because Darius's row moves in. The deleted line is
        // gone.
        string deleted = Show(output, 0, "privatePage");
        Assert.Contains("chatList: UIScrollList 8 items", deleted);
        Assert.DoesNotContain("Thanks for the follow.", deleted);
        Assert.Contains("info: \"Meet me at the gate.\"", deleted);
    }

    [Fact]
    public void WorldChatNeedsAHornThenTheLineGoesOut()
    {
        // No horn: sending opens the horn dialog; after buying one the line goes out and uses it up.
        string output = GameRun.Play(Start("socworld") + "tap worldChatBtn\nwait 0.5\nshow\ntype worldChatInput Arena tonight\n"
            + "tap worldPage/worldChatBtn\nwait 0.5\nshow\ntap buyBtn\nwait 0.5\ntap exitBtn\nwait 0.5\nshow\ntap worldPage/worldChatBtn\nwait 0.5\nshow\n");
        // worldChatBtn opens the chat panel on the world tab with its history.
        string history = Show(output, 0, "37ChatPanel(Clone)");
        Assert.Contains("worldTab: UIRadioBtn enabled on", history);
        Assert.Contains("info: \"Arena at nine, who is in?\"", history);
        Assert.Contains("info: \"The guild war starts on Friday.\"", history);
        // Sending without a horn opens the buy dialog for the horn.
        Assert.Contains("name: \"Shepherd's Horn\"", Show(output, 1, "03BagItemBuy(Clone)"));
        // After buying, the panel counts 1 horn.
        Assert.Contains("hornNum: \"1\"", Show(output, 2, "37ChatPanel(Clone)"));
        // The line goes out under the Hero's name and is answered, and the horn count drops from 1
        // to 0.
        string sent = Show(output, 3, "37ChatPanel(Clone)");
        Assert.Matches("name: \"Hero\"(.|\n)*info: \"Arena tonight\"(.|\n)*info: \"Count me in!\"", sent);
        Assert.Contains("hornNum: \"0\"", sent);
    }

    [Fact]
    public void HornTooDearOffersARecharge()
    {
        // The poor Hero has 1 gem; the horn costs 2.
        string output = GameRun.Play(Start("socpoorhorn") + "tap worldChatBtn\nwait 0.5\ntap hornBtn\nwait 0.5\ntap buyBtn\nwait 0.5\nshow\n");
        // With 1 gem against a price of 2, buying ends in the not-enough-gems dialog and the horn
        // count stays at 0.
        Assert.Contains("title: \"Not enough gems\"", Show(output, 0, null));
        Assert.Contains("hornNum: \"0\"", Show(output, 0, "37ChatPanel(Clone)"));
    }

    [Fact]
    public void NoticesAreSortedIntoTheirTabsOnceEachAndAGiftShowsItsItem()
    {
        // Rows are named in the order made: all 1-8, friend 9-12, battle 13-15, gift 16-18 (the
        // sword from Brutus is 17).
        string output = GameRun.Play(Start("socnotice") + "tap infoBtn\nwait 0.5\nshow\ntap msgPage/friendBtn\nwait 0.5\nshow\n"
            + "tap msgPage/battleBtn\nwait 0.5\nshow\ntap msgPage/giftBtn\nwait 0.5\nshow\ntap 17/giftBtn\nwait 0.5\nshow\ntap exitBtn\nwait 0.5\n"
            + "tap msgPage/systemBtn\nwait 0.5\nshow\ntap msgPage/guildBtn\nwait 0.5\nshow\n");
        // The info panel opens on the message tab, with 8 private conversations and 8 notices in
        // all.
        string all = Show(output, 0, "37ChatPanel(Clone)");
        Assert.Contains("msgTab: UIRadioBtn enabled on", all);
        Assert.Contains("privateNum: \"8\"", all);
        Assert.Contains("allInfoList: UIScrollList 8 items", all);
        // Each kind's tab lists only its own notices: 4 friend, 3 battle and 3 gift, matching the
        // row numbers above.
        string friend = Show(output, 1, "msgPage");
        Assert.Contains("allInfoList: UIScrollList 4 items", friend);
        Assert.Contains("info: \"Felix wants to be your friend.\"", friend);
        Assert.Contains("info: \"Electra stopped following you.\"", friend);
        Assert.Contains("info: \"Electra hired you for 1500 gold; you earned 300 gold.\"", friend);
        Assert.Contains("info: \"Iris chose you as their recommender.\"", friend);
        string battle = Show(output, 2, "msgPage");
        Assert.Contains("allInfoList: UIScrollList 3 items", battle);
        Assert.Contains("A bounty of 500 gold has been put on your head!", battle);
        Assert.Contains("info: \"You were driven from your seat.\"", battle);
        string gift = Show(output, 3, "msgPage");
        Assert.Contains("allInfoList: UIScrollList 3 items", gift);
        Assert.Contains("info: \"Cassia sent you 2 x Healing Potion.\"", gift);
        Assert.Contains("Helena reached level 10.", gift);
        // Tapping the gift in row 17 opens its item card, which has no sell button.
        string item = Show(output, 4, "04BagEquipBuy(Clone)");
        Assert.Contains("name: \"Bronze Sword\"", item);
        Assert.Contains("attack: \"6\"", item);
        Assert.DoesNotContain("SellBtn", item);
        // The system and guild tabs are checked last, after exitBtn has closed the item card.
        Assert.Contains("info: \"Server maintenance on Sunday at 02:00.\"", Show(output, 5, "msgPage"));
        Assert.Contains("info: \"Darius accepted you into Spartans.\"", Show(output, 6, "msgPage"));
    }

    [Fact]
    public void FeedbackNeedsATitleIsPostedAndItsReplyListed()
    {
        // Without a title nothing is sent; a sent report offers a screenshot (a device's picker) and
        // switches to the replies, which the next time the panel opens list the stand-in's answer.
        string output = GameRun.Play(Start("socfeedback") + "tap sysBtn\nwait 0.5\ntap faqBtn\nwait 0.5\nshow\n"
            + "type content The arena timer is wrong\ntap okBtn\nwait 0.5\nshow\ntype header Arena timer\ntap okBtn\nwait 2\nshow\n"
            + "tap 90Feedback02(Clone)/closeBtn\nwait 0.5\ntap 89Feedback(Clone)/closeBtn\nwait 0.5\ntap faqBtn\nwait 0.5\ntap replyTab\nwait 2\nshow\n");
        // The form fills in the Hero's name and id.
        string form = Show(output, 0, "89Feedback(Clone)");
        Assert.Contains("name: \"Hero\"", form);
        Assert.Contains("uid: \"1001\"", form);
        // With content but no title, the form stays on the report tab and the follow-up panel is
        // not opened.
        Assert.Contains("reportTab: UIRadioBtn enabled on", Show(output, 1, "89Feedback(Clone)"));
        Assert.DoesNotContain("90Feedback02", Show(output, 1, null));
        // With a title the report is sent: the follow-up panel opens with its okBtn and the form
        // moves to the replies tab.
        Assert.Contains("okBtn", Show(output, 2, "90Feedback02(Clone)"));
        Assert.Contains("replyTab: UIRadioBtn enabled on", Show(output, 2, "89Feedback(Clone)"));
        string replies = Show(output, 3, "89Feedback(Clone)");
        Assert.Contains("scrollList: UIScrollList 1 items", replies);
        Assert.Contains("title: \"Arena timer\"", replies);
        Assert.Contains("info: \"Thank you, we are looking into it.\"", replies);
    }

    [Fact]
    public void GuildChatWithoutAGuildSaysSo()
    {
        // The plain Hero (rules.txt) has no guild.
        string output = GameRun.Play(Start("plainguild") + "tap infoBtn\nwait 0.5\ntap guildTab\nwait 0.5\n"
            + "type guildChatInput Anyone?\ntap guildChatBtn\nwait 0.5\nshow\n");
        // The refusal is shown and the typed line stays in the input.
        Assert.Contains("You are not in a guild yet.", Show(output, 0, null));
        Assert.Contains("guildChatInput: UITextField enabled \"Anyone?\"", Show(output, 0, "guildPage"));
    }
}
