// The guild jobs, run as a user runs them: the veteran Hero of a "vetg" account is president of the
// Olympians (stubs/GameServer/rules/13-guild.txt), "vetgm" a plain member, "vetgk" kicked out while
// looking at the members; other "vet" accounts have no guild.
using System;
using Xunit;

public class GuildTests
{
    // Logs in, closes the login dialogs, taps the guild button and runs the commands; returns each
    // screen shown ("show"), the last one last.
    static string[] Guild(string account, string commands)
    {
        // Every call starts a fresh game process. The closing show makes sure the final screen is
        // captured.
        string shown = GameRun.Play(GameRun.LoginClosingPopups(account) + "tap guildBtn\nwait 2\n" + commands + "show\n");
        // Splitting on the echoed show leaves the output before the first show in element 0, which
        // is dropped, so screens[0] is the first show's screen.
        string[] screens = shown.Split(new string[] { "> show" }, StringSplitOptions.None);
        string[] after = new string[screens.Length - 1];
        Array.Copy(screens, 1, after, 0, after.Length);
        return after;
    }

    static string Last(string[] screens) { return screens[screens.Length - 1]; }

    [Fact]
    public void OpenGuildShowsItsInfoAndThePresidentsButtons()
    {
        // With no extra commands, the only screen is the guild's own view just after it opens.
        string shown = Last(Guild("vetgopen", ""));
        Assert.Contains("guildName: \"Olympians\"", shown);
        Assert.Contains("wood: \"1500\"", shown);
        Assert.Contains("attackBonus: \"8%\"", shown);
        Assert.Contains("createrName: \"Hero\"", shown);
        Assert.Contains("modifyBtn: UIButton enabled", shown);
        // The president gets the modify button and no leave button.
        Assert.DoesNotContain("leaveBtn", shown);
    }

    [Fact]
    public void WithoutGuildTheGuildsAreListedAndOneIsFounded()
    {
        // The guild list is shown first. The taken name Spartans is then refused, and Argonauts is
        // founded; the last screen is the new guild with its founder as its only member.
        string[] shown = Guild("vetloner", "tap joinBtn\nshow\ntap createBtn\nwait 1\ntap okBtn\ntype guildName Spartans\ntap okBtn\nwait 1\nshow\n"
            + "tap okBtn\ntype guildName Argonauts\ntap okBtn\nwait 3\n");
        Assert.Contains("guildName: \"Corinthians\"", shown[0]);
        Assert.Contains("joinBtn: UIButton disabled", shown[0]);
        Assert.Contains("That name is already taken.", shown[1]);
        Assert.Contains("guildName: \"Argonauts\"", shown[2]);
        Assert.Contains("membersNum: \"1\"", shown[2]);
    }

    [Fact]
    public void MemberLeavesAfterConfirmation()
    {
        string[] shown = Guild("vetgmleave", "show\ntap leaveBtn\nwait 1\ntap okBtn\nwait 2\ntap guildBtn\nwait 2\n");
        // A plain member sees no modify button.
        Assert.DoesNotContain("modifyBtn", shown[0]);
        // After leaving, the guild button opens the no-guild ranking instead of the guild window.
        Assert.Contains("26GuildRank_NoGuild(Clone)", shown[1]);
        Assert.DoesNotContain("20Guild(Clone)", shown[1]);
    }

    [Fact]
    public void KickedMemberIsTold()
    {
        // The kick shows up when the member list is asked for: the message appears and the member
        // window does not open.
        string shown = Last(Guild("vetgkicked", "tap memberBtn\nwait 2\n"));
        Assert.Contains("You have been removed from your guild.", shown);
        Assert.DoesNotContain("32GuildMembers", shown);
    }

    [Fact]
    public void PresidentEditsTheNoticeAndSendsAPaidMessage()
    {
        // The refresh every 5 s leaves the notice being typed as it is.
        string[] shown = Guild("vetgnote", "tap noteBtn\ntype notice Wood first.\nwait 6\nshow\ntap noteBtn\nwait 6\ntap massNoteBtn\nwait 1\n"
            + "tap okBtn\ntype message Meet at the gate\ntap okBtn\nwait 1\nshow\ntap okBtn\nwait 1\n");
        // While the notice is still being typed, it keeps its text across a refresh.
        Assert.Contains("notice: UITextField enabled \"Wood first.\"", shown[0]);
        Assert.Contains("notice: UITextField disabled \"Wood first.\"", shown[1]);
        // The mass message warns of its gem cost before it is sent.
        Assert.Contains("costs 20 gems", shown[1]);
        Assert.Contains("Message sent to all guild members.", shown[2]);
    }

    [Fact]
    public void RenameRefusesATakenNameThenRenames()
    {
        string[] shown = Guild("vetgrename", "tap modifyBtn\nwait 1\ntap changeBtn\ntype guildName Spartans\ntap changeBtn\nwait 1\ntap okBtn\nwait 1\nshow\n"
            + "tap okBtn\nwait 1\ntap changeBtn\ntype guildName Titans\ntap changeBtn\nwait 1\ntap okBtn\nwait 2\n");
        // The taken name is refused and the old name stays. The second try renames the guild to
        // Titans, seen on the last screen.
        Assert.Contains("That name is already taken.", shown[0]);
        Assert.Contains("guildName: \"Olympians\"", shown[0]);
        Assert.Contains("guildName: \"Titans\"", shown[1]);
    }

    [Fact]
    public void LeadershipGoesToATypedRoleIdOnly()
    {
        string[] shown = Guild("vetgheader", "tap modifyBtn\nwait 1\ntap changeHeaderBtn\ntype guildHeader Lysander\ntap changeHeaderBtn\nwait 1\nshow\n"
            + "tap okBtn\nwait 1\ntype guildHeader 3001\ntap changeHeaderBtn\nwait 1\ntap okBtn\nwait 2\nshow\ntap 47FullScreenBtn(Clone)\ntap guildBtn\nwait 2\n");
        // A name is refused as the new leader. The numeric id 3001 then hands leadership over, and
        // the hero becomes a plain member with a leave button.
        Assert.Contains("The leader must be given as a numeric player ID.", shown[0]);
        Assert.Contains("Leadership handed over.", shown[1]);
        Assert.Contains("leaveBtn: UIButton enabled", shown[2]);
        Assert.DoesNotContain("modifyBtn", shown[2]);
    }

    [Fact]
    public void UpgradeSpendsResourcesAndTheNextLevelWantsMore()
    {
        string[] shown = Guild("vetgup", "tap modifyBtn\nwait 1\ntap upgradeBtn\nwait 2\nshow\ntap closeBtn\nwait 5\ntap modifyBtn\nwait 1\ntap upgradeBtn\nwait 1\n");
        // The first upgrade leaves 300 wood, which is too little for the next level, so the second
        // try is refused.
        Assert.Contains("guildLv: \"3\"", shown[0]);
        Assert.Contains("wood: \"300\"", shown[0]);
        Assert.Contains("guildLevel: \"4\"", shown[1]);
        Assert.Contains("The guild needs more wood to level up.", shown[1]);
    }

    [Fact]
    public void RankingSortsByLevelThenActivityAndOpensAnotherGuild()
    {
        string[] shown = Guild("vetgrank", "tap rankBtn\nwait 2\nshow\ntap 3/iconBtn\nwait 2\n");
        // The list is cut at the ranking window before positions are compared, so names elsewhere
        // on the screen do not count.
        string list = shown[0].Substring(shown[0].IndexOf("25GuildRankList"));
        Assert.True(list.IndexOf("Spartans") < list.IndexOf("Olympians"));
        Assert.True(list.IndexOf("Olympians") < list.IndexOf("Thebans"));
        Assert.True(list.IndexOf("Thebans") < list.IndexOf("Corinthians"));
        // The tapped row opens another guild's view, with its own post and founder.
        string other = shown[1].Substring(shown[1].IndexOf("28ViewGuild"));
        Assert.Contains("guildPost: \"Seven gates, one guild.\"", other);
        Assert.Contains("createrName: \"Kleon\"", other);
    }

    [Fact]
    public void MembersAreSortedByTitleThenTheChosenOrderAndALeaderWithMembersCannotDisband()
    {
        string[] shown = Guild("vetgsort", "tap memberBtn\nwait 2\nshow\ntap 1/kickBtn\nwait 1\nshow\ntap okBtn\nwait 1\ntap lastLoginBtn\nwait 1\n");
        string byContribution = shown[0].Substring(shown[0].IndexOf("32GuildMembers"));
        // The guild has six members out of a room of 25.
        Assert.Contains("members: \"6/25\"", byContribution);
        // Titles come first: the president, then the vice leader, then the rest in the chosen
        // order (contribution at first).
        Assert.True(byContribution.IndexOf("Hero") < byContribution.IndexOf("Lysander"));
        Assert.True(byContribution.IndexOf("Lysander") < byContribution.IndexOf("Nikias"));
        Assert.True(byContribution.IndexOf("Nikias") < byContribution.IndexOf("Thalia"));
        Assert.Contains("position: \"Vice Leader\"", byContribution);
        // The kick button on the first row means disbanding, which is refused while other members
        // remain.
        Assert.Contains("The guild can only be disbanded when you are its last member.", shown[1]);
        string byLogin = shown[2].Substring(shown[2].IndexOf("32GuildMembers"));
        // Tapping lastLoginBtn re-sorts the plain members by their last login.
        Assert.True(byLogin.IndexOf("Orion") < byLogin.IndexOf("Nikias"));
        Assert.True(byLogin.IndexOf("Nikias") < byLogin.IndexOf("Phoebe"));
    }

    [Fact]
    public void ApplicationsAreApprovedOrDenied()
    {
        string[] shown = Guild("vetgapply", "tap memberBtn\nwait 2\ntap applyListBtn\nwait 2\nshow\ntap approveBtn\nwait 1\ntap denyBtn\nwait 1\nshow\ntap membersBtn\nwait 1\n");
        Assert.Contains("name: \"Zeno\"", shown[0]);
        Assert.Contains("name: \"Daphne\"", shown[0]);
        // One approval and one denial empty the application list.
        Assert.Contains("applyList: UIScrollList 0 items", shown[1]);
        // Approving Daphne takes the guild from 6 to 7 members; Zeno, who was denied, is not
        // added.
        Assert.Contains("members: \"7/25\"", shown[2]);
        Assert.Contains("name: \"Daphne\"", shown[2]);
        Assert.DoesNotContain("Zeno", shown[2]);
    }

    [Fact]
    public void PresidentPromotesAndKicksMembers()
    {
        string[] shown = Guild("vetgpromote", "tap memberBtn\nwait 2\ntap promoteBtn\nwait 1\nshow\ntap kickBtn\nwait 1\ntap okBtn\nwait 1\n");
        string promoted = shown[0].Substring(shown[0].IndexOf("32GuildMembers"));
        // Thalia (least contribution, the last row) is now vice president, listed right after Lysander.
        Assert.True(promoted.IndexOf("Thalia") < promoted.IndexOf("Nikias"));
        Assert.Contains("promoteText: \"Demote\"", promoted.Substring(promoted.IndexOf("Thalia")));
        // The kick takes the guild from 6 members to 5.
        Assert.Contains("members: \"5/25\"", shown[1]);
    }

    [Fact]
    public void PresidentAloneDissolvesTheGuild()
    {
        // In a guild the hero has just founded alone, his kick button dissolves it. The guild
        // button then opens the no-guild screen.
        string shown = Last(Guild("vetdissolve", "tap createBtn\nwait 1\ntype guildName Argonauts\ntap okBtn\nwait 3\ntap memberBtn\nwait 2\n"
            + "tap kickBtn\nwait 1\ntap okBtn\nwait 2\ntap guildBtn\nwait 2\n"));
        Assert.Contains("26GuildRank_NoGuild(Clone)", shown);
    }

    [Fact]
    public void QuestBoardShowsTheQuestsTheBossAndTheLogAndAQuestIsDone()
    {
        string[] shown = Guild("vetgquest", "tap guildQuestBtn\nwait 4\nshow\ntap startBtn\nwait 2\nshow\ntap 47FullScreenBtn(Clone)\n"
            + "tap guildTaskBtn04\nwait 1\ntap startBtn\nwait 1\n");
        Assert.Contains("percent: \"4/10\"", shown[0]);
        Assert.Contains("blessingText: \"+20%\"", shown[0]);
        Assert.Contains("bossBeginOrEnd: \"The boss leaves in\"", shown[0]);
        Assert.Contains("log: \"Nikias attacked Minotaur for 40 damage.\"", shown[0]);
        // Finishing the quest pays 3400 gold and a potion and moves progress from 4/10 to 5/10.
        Assert.Contains("money: \"+3400\"", shown[1]);
        Assert.Contains("precent: \"5/10\"", shown[1]);
        Assert.Contains("itemName: \"Small Healing Potion\"", shown[1]);
        // Task 04 needs more hp than the hero has, so the restore window opens at 140/200.
        Assert.Contains("86RecoveryEP(Clone)", shown[2]);
        Assert.Contains("bloodPrecent: \"140/200\"", shown[2]);
    }

    [Fact]
    public void DayBuildingQuestIsBoughtAndTheBossBlessed()
    {
        string[] shown = Guild("vetgbuy", "tap guildQuestBtn\nwait 2\ntap guildTaskBtn03\nwait 1\nshow\ntap buyBtn\nwait 1\ntap buyBtn\nwait 2\nshow\n"
            + "tap blessingBtn\nwait 1\ntap buyBtn\nwait 2\n");
        // Task 03 can be bought for 20.
        Assert.Contains("price: \"20\"", shown[0]);
        Assert.Contains("taskInfo", shown[1]);
        // Once bought, the task's start button is on.
        Assert.Contains("startBtn: UIButton enabled", shown[1].Substring(shown[1].IndexOf("taskInfo")));
        // The blessing raises the boss bonus from +20% to +30%.
        Assert.Contains("blessingText: \"+30%\"", shown[2]);
    }
}
