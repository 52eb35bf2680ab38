// Fights, the arena, bounties, rankings and other players' profiles, driven through the
// program against the game server stand-in (rules/09-fight.txt) with the veteran Hero (level 17, city 2).
using Xunit;

public class FightTests
{
    // The lines of a list row from its name to the line of its last part.
    static string Row(string screen, string name, string last)
    {
        // The row is found by its quoted name field. If the name is absent, IndexOf gives -1 and
        // the next line throws, so a missing row fails the test.
        int at = screen.IndexOf("name: \"" + name + "\"");
        // The row ends at the first line break after the first match of last from the row's start.
        // So last must be a field of that same row, and a line break must follow it on the screen.
        return screen.Substring(at, screen.IndexOf("\n", screen.IndexOf(last, at)) - at);
    }

    [Fact]
    public void ChallengeListsRivalsWithinFiveLevelsAndAWinTakesATenthOfTheirGold()
    {
        // There are three shows: the rival list, the fight result after a fight button is tapped,
        // and the list again once the result is closed with the full-screen button.
        string output = GameRun.Play(GameRun.LoginClosingPopups("vetfight9a") + "tap challengeBtn\nwait 2\nshow\ntap pkBtn\nwait 2\nshow\n"
            + "tap 47FullScreenBtn(Clone)\nwait 2\nshow\n");
        string list = GameRun.Screen(output, 1);
        // The hero is level 17, so only rivals within five levels of him are listed.
        Assert.Contains("UIScrollList 3 items", list);
        Assert.Contains("name: \"Cassia\"", list);
        Assert.DoesNotContain("Electra", list);   // level 30
        string fight = GameRun.Screen(output, 2);
        Assert.Contains("title: \"Victory!\"", fight);
        Assert.Contains("otherName: \"Brutus\"", fight);
        // A win takes a tenth of Brutus's gold: 320 of 3200, leaving the 2880 checked below.
        Assert.Contains("gold: \"+320\"", fight);
        string after = GameRun.Screen(output, 3);
        // Closing the result removes the battle-win window.
        Assert.DoesNotContain("03Battle_win", after);
        Assert.Contains("price: \"2880\"", Row(after, "Brutus", "pkBtn"));
        // Brutus's fight button stays off after the fight, so he cannot be fought again at once.
        Assert.Contains("pkBtn: UIButton disabled", Row(after, "Brutus", "pkBtn"));
    }

    [Fact]
    public void ArenaShowsTheChampionAndTheNewsAndAWinMakesTheHeroChampion()
    {
        string output = GameRun.Play(GameRun.LoginClosingPopups("vetfight9b") + "tap arenaBtn\nwait 6\nshow\ntap attackBtn\nwait 2\nshow\n");
        string arena = GameRun.Screen(output, 1);
        // The hero's level 17 falls in the 11~20 bracket.
        Assert.Contains("levelRange: \"11~20\"", arena);
        Assert.Contains("winnerName: \"Gaius\"", arena);
        Assert.Contains("arenaInfo: \"Victory! Gaius is now champion of Corinth arena. Reward: 3000\"", arena);
        Assert.Contains("attackBtn: UIButton enabled", arena);
        string won = GameRun.Screen(output, 2);
        Assert.Contains("title: \"You are the new champion!\"", won);
        // The win pays the 3000 reward named in the arena news.
        Assert.Contains("gold: \"+3000\"", won);
        Assert.Contains("winnerName: \"Hero\"", won);
        Assert.Contains("attackBtn: UIButton disabled", won);   // the champion cannot challenge himself
    }

    [Fact]
    public void BountyBoardHuntsAWantedPlayerWhoThenLeavesTheList()
    {
        string output = GameRun.Play(GameRun.LoginClosingPopups("vetfight9c") + "tap wantedBtn\nwait 2\nshow\ntap wantedBtn\nwait 2\nshow\n");
        string board = GameRun.Screen(output, 1);
        // There are four wanted players, the hero among them. A row can only be hunted if it is
        // neither the hero nor a bounty the hero posted.
        Assert.Contains("UIScrollList 4 items", board);
        Assert.Contains("wantedBtn: UIButton disabled", Row(board, "Hero", "wantedBtn"));     // the hero himself
        Assert.Contains("wantedBtn: UIButton disabled", Row(board, "Darius", "wantedBtn"));   // posted by the hero
        Assert.Contains("wantedBtn: UIButton enabled", Row(board, "Felix", "wantedBtn"));
        string hunted = GameRun.Screen(output, 2);
        Assert.Contains("title: \"Bounty claimed!\"", hunted);
        Assert.Contains("gold: \"+1500\"", hunted);
        // Claiming the bounty pays 1500 and drops Felix, so the list goes from 4 to 3.
        Assert.Contains("UIScrollList 3 items", hunted);
        Assert.DoesNotContain("name: \"Felix\"", hunted);
    }

    [Fact]
    public void LeaderboardsPageBackAndForthAndFindTheRolesPage()
    {
        // The two taps on btn page forward and back, and myRankBtn then jumps to the page holding
        // the hero.
        string output = GameRun.Play(GameRun.LoginClosingPopups("vetfight9d") + "tap rankBtn\nwait 2\nshow\ntap btn\nwait 2\ntap btn\nwait 2\n"
            + "tap myRankBtn\nwait 2\nshow\ntap wantedTab\nwait 2\nshow\n");
        string first = GameRun.Screen(output, 1);
        // The level tab is the one chosen when the leaderboards open.
        Assert.Contains("levelTab: UIRadioBtn enabled on", first);
        Assert.Contains("text: \"Next\"", first);
        Assert.DoesNotContain("Previous", first);
        Assert.Contains("exp: \"20168\"", Row(first, "Electra", "exp"));   // levels 1-29 and 100
        string mine = GameRun.Screen(output, 2);
        // The hero's page is the last one, so it offers Previous and no Next.
        Assert.Contains("rank: \"6\"", mine);
        Assert.Contains("exp: \"4300\"", Row(mine, "Hero", "exp"));        // levels 1-16 and 300
        Assert.Contains("text: \"Previous\"", mine);
        Assert.DoesNotContain("Next", mine);
        string wanted = GameRun.Screen(output, 3);
        Assert.Contains("wantedTab: UIRadioBtn enabled on", wanted);
        // The wanted tab lists each player's wanted count.
        Assert.Contains("wantedCount: \"7\"", Row(wanted, "Felix", "wantedCount"));
    }

    [Fact]
    public void ProfileShowsThePlayerBesideTheHero()
    {
        string output = GameRun.Play(GameRun.LoginClosingPopups("vetfight9e") + "tap wantedBtn\nwait 2\ntap playerBtn\nwait 2\nshow\n");
        // The profile sets the other player (player fields) beside the hero (self fields).
        string profile = GameRun.Screen(output, 1);
        Assert.Contains("playerShowName: \"Felix\"", profile);
        Assert.Contains("playerShowRace: \"Athenian\"", profile);
        Assert.Contains("playerAttack: \"90\"", profile);
        Assert.Contains("playerLose: \"11\"", profile);
        Assert.Contains("selfAttack: \"150\"", profile);
        Assert.Contains("selfOwner: \"Ajax\"", profile);
        Assert.Contains("attackBtn: UIButton enabled", profile);
        Assert.Contains("wantBtn: UIButton disabled", profile);   // level 12, bounties from level 15
    }

    [Fact]
    public void AttackFromAProfileShowsTheFightAndStartsTheCooldown()
    {
        string output = GameRun.Play(GameRun.LoginClosingPopups("vetfight9f") + "tap challengeBtn\nwait 2\ntap playerBtn\nwait 2\ntap attackBtn\nwait 2\nshow\n"
            + "tap 47FullScreenBtn(Clone)\nwait 2\nshow\n");
        // This fight starts from a profile, not from the list's own fight button.
        string fight = GameRun.Screen(output, 1);
        Assert.Contains("title: \"Victory!\"", fight);
        Assert.Contains("otherHPLost: \"-18\"", fight);
        string after = GameRun.Screen(output, 2);
        // The gold left is the same 2880 that a win leaves in the challenge list.
        Assert.Contains("playerShowGold: \"2880\"", after);
        // The attack button stays off while the cooldown runs.
        Assert.Contains("attackBtn: UIButton disabled", after);
    }

    [Fact]
    public void BountyGoesForTheShownPriceAndTooManyOpenTheTicketBounty()
    {
        // The first bounty is posted at the price shown. The second dialog's slider is moved
        // halfway before OK, and that attempt is one too many for the day.
        string output = GameRun.Play(GameRun.LoginClosingPopups("vetfight9g") + "tap challengeBtn\nwait 2\ntap playerBtn\nwait 2\ntap wantBtn\nwait 1\nshow\n"
            + "tap okBtn\nwait 2\nshow\ntap 47FullScreenBtn(Clone)\ntap wantBtn\nwait 1\nslide goldSlideBar 0.5\nshow\ntap okBtn\nwait 2\nshow\n");
        string dialog = GameRun.Screen(output, 1);
        Assert.Contains("wantedPrice: \"3600\"", dialog);   // level 18
        // None of the three daily bounties has been used yet.
        Assert.Contains("wantedTimes: \"0/3\"", dialog);
        // OK without moving the slider posts the shown price (a bounty of 0 is refused).
        Assert.Contains("WANTED! The bounty is posted.", GameRun.Screen(output, 2));
        // Halfway from the 3600 minimum to 5000 gold gives 3600 + (5000 - 3600) × 0.5 = 4300.
        Assert.Contains("wantedPrice: \"4300\"", GameRun.Screen(output, 3));   // halfway to all 5000 gold
        string ticket = GameRun.Screen(output, 4);
        // Going over the daily limit opens the ticket bounty window.
        Assert.Contains("68Wanted(Clone)", ticket);
        Assert.Contains("tipInfo: \"You have posted too many bounties today.\"", ticket);
    }

    [Fact]
    public void RefreshedRivalsAllShowAndALostFightLeavesTooLittleHp()
    {
        // Brutus's info is cached from the first list and comes back before Felix's.
        string output = GameRun.Play(GameRun.LoginClosingPopups("vetfight9h") + "tap challengeBtn\nwait 2\ntap refreshBtn\nwait 2\nshow\ntap pkBtn\nwait 2\nshow\n"
            + "tap 47FullScreenBtn(Clone)\nwait 1\ntap refreshBtn\nwait 2\ntap pkBtn\nwait 2\nshow\n");
        string list = GameRun.Screen(output, 1);
        // After the refresh, both rivals are listed, Felix included.
        Assert.Contains("UIScrollList 2 items", list);
        Assert.Contains("name: \"Felix\"", list);
        string lost = GameRun.Screen(output, 2);
        Assert.Contains("title: \"Defeat\"", lost);
        // A defeat costs 100 gold.
        Assert.Contains("gold: \"-100\"", lost);
        string tired = GameRun.Screen(output, 3);
        // With too little hp left after the loss, the fight button opens the hp-restore window and
        // no battle starts.
        Assert.Contains("86RecoveryEP(Clone)", tired);
        Assert.Contains("title: \"Restore HP\"", tired);
        Assert.DoesNotContain("Battle_", tired);
    }
}
