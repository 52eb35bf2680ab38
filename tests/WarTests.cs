// Crete Island, the guild wars and the world boss, driven through the program against the
// game server stand-in (rules/14-wars.txt): "vetg" accounts are in the Olympians, "vetgd" fell in the
// epic war, "vetgz" find the wars over and rank second.
using System.IO;
using Xunit;

public class WarTests
{
    /// <summary>
    /// Opening the map, tapping creteIsland and waiting is the shared prefix for every test here
    /// that reaches the island's war screens; the epic-war test with the fallen hero uses EpicWar
    /// instead.
    /// </summary>
    const string Crete = "tap mapBtn\nwait 1\ntap creteIsland\nwait 2\n";
    /// <summary>
    /// Reaches the epic war through the guild screen rather than the island, so these steps follow
    /// LoginClosingPopups directly with no Crete prefix.
    /// </summary>
    const string EpicWar = "tap guildBtn\nwait 2\ntap warBtn\nwait 2\n";
    /// <summary>
    /// Builds on Crete, so a NewWar script always passes through the island first, then waits 3
    /// after the new war button before its first show.
    /// </summary>
    const string NewWar = Crete + "tap newGuildWarBtn\nwait 3\n";

    [Fact]
    public void CreteIslandShowsItsOwnerAndSendsTheGuildlessAway()
    {
        // The script has two shows, so Screen 1 is the island view and Screen 2 is the view after
        // tapping epicWarBtn; the account name has no "vetg" prefix, which is why the second
        // screen carries the join-a-guild message.
        string output = GameRun.Play(GameRun.LoginClosingPopups("vet14crete") + Crete + "show\ntap epicWarBtn\nwait 1\nshow\n");
        string island = GameRun.Screen(output, 1);
        Assert.Contains("guildName: \"Held by Thebans\"", island);
        Assert.Contains("occupyInfo: \"Held for 3 day(s)\"", island);
        Assert.Contains("gamblingBtn: UIButton enabled", island);
        Assert.Contains("info: \"Join a guild to take part in the epic war.\"", GameRun.Screen(output, 2));
    }

    [Fact]
    public void EpicWarRevivesTheFallenHeroWhoFightsAgain()
    {
        // Screen 1 is taken right after entering the war, Screen 2 after a further wait 4 with no
        // taps, and Screen 3 after fighting; the only change between 1 and 2 is time passing,
        // which is what turns startBtn from disabled to enabled.
        string output = GameRun.Play(GameRun.LoginClosingPopups("vetgd14") + EpicWar + "show\nwait 4\nshow\ntap startBtn\nwait 4\nshow\n");
        string dead = GameRun.Screen(output, 1);
        Assert.Contains("selfHP: \"0/300\"", dead);
        Assert.Contains("deadText: \"Fallen: wait to be revived\"", dead);
        Assert.Contains("startBtn: UIButton disabled", dead);
        string revived = GameRun.Screen(output, 2);
        Assert.Contains("startBtn: UIButton enabled", revived);
        Assert.Contains("startBtnText: \"Fight again\"", revived);
        string fought = GameRun.Screen(output, 3);
        Assert.Contains("otherName: \"Kleon\"", fought);
        Assert.Contains("title: \"Victory!\"", fought);
        Assert.Contains("selfFightLog: \"Melita attacked you and lost. You lost 40 HP, they lost 250 HP.\"", fought);
        // After the fight HP reads 200/300, not 0/300 as on Screen 1.
        Assert.Contains("selfHP: \"200/300\"", fought);
        Assert.Contains("log2: \"Phoebe was revived.\"", fought);
    }

    [Fact]
    public void EpicWarEncouragementCostsGemsOnceADay()
    {
        // The encourage button is tapped twice with a show after each, so Screen 2 holds the
        // result of the first tap and Screen 3 the refusal of the second on the same day.
        string output = GameRun.Play(GameRun.LoginClosingPopups("vetg14enc") + EpicWar + "tap startBtn\nwait 3\nshow\ntap encourageBtn\nwait 1\n"
            + "show\ntap encourageBtn\nwait 1\nshow\n");
        Assert.Contains("encourageBtn: UIButton enabled", GameRun.Screen(output, 1));
        Assert.Contains("gem: \"80\"", GameRun.Screen(output, 2));
        Assert.Contains("info: \"You have reached today's limit.\"", GameRun.Screen(output, 3));
    }

    [Fact]
    public void EpicWarReportShowsTheSavedLogsAndSavesTheNewOnes()
    {
        // The seeded log goes into a fresh data folder that is passed to Play, so the run reads it
        // at startup and the file can be read back after the run.
        string data = GameRun.NewDataFolder();
        // The path nests the XML under s1, GuildWarLog and 601; the run must read and write this
        // exact location for the assertions on the saved file to hold.
        string file = Path.Combine(data, "s1", "GuildWarLog", "601", "GuildWarLog.xml");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        // A single type 1 entry for role 3005 with zero killer, victim and wins fields, stamped
        // 1700134000.
        File.WriteAllText(file, "<guildWarLogs><log type=\"1\" roleId=\"3005\" killerId=\"0\" killerGuild=\"0\" victim=\"0\""
            + " victimGuild=\"0\" wins=\"0\" timeStamp=\"1700134000\" seq=\"0\" /></guildWarLogs>");
        string report = GameRun.Screen(GameRun.Play(GameRun.LoginClosingPopups("vetg14note") + EpicWar + "tap noteTab\nwait 1\nshow\n", data), 1);
        Assert.Contains("guildNoteList: UIScrollList 5 items", report);
        Assert.Contains("info: \"Nikias signed up for the war.\"", report);
        Assert.Contains("info: \"Phoebe was revived.\"", report);
        // The file is read after Play returns, so it reflects what the run wrote back.
        string saved = File.ReadAllText(file);
        Assert.Contains("roleId=\"3005\"", saved);
        // The seeded roleId must still be present and a timestamp 1300 greater than the seeded one
        // must appear, so the run appends to the existing log rather than replacing it.
        Assert.Contains("timeStamp=\"1700135300\"", saved);
    }

    [Fact]
    public void EpicWarRankingGivesTheSecondItsPrizeAndListsTheGuilds()
    {
        // okBtn dismisses the prize dialog before guildTab is tapped, yet Screen 2 still carries
        // the "Reward collected!" content alongside the guild list.
        string output = GameRun.Play(GameRun.LoginClosingPopups("vetgz14epic") + Crete + "tap creditBtn\nwait 2\ntap prizeBtn\nwait 1\nshow\n"
            + "tap okBtn\nwait 1\ntap guildTab\nwait 2\nshow\n");
        string prize = GameRun.Screen(output, 1);
        Assert.Contains("myRank: \"2\"", prize);
        Assert.Contains("title: \"Your rank: 2\"", prize);
        Assert.Contains("name1: \"Iron Spear\"", prize);
        // num2 and name1 are fields of the prize dialog for rank 2.
        Assert.Contains("num2: \"3\"", prize);
        string guilds = GameRun.Screen(output, 2);
        Assert.Contains("content: \"Reward collected!\"", guilds);
        Assert.Contains("guildName: \"Thebans\"", guilds);
        Assert.Contains("credit: \"1500\"", guilds);
        // The asserted rank 4 on the guild list refers to a listed guild.
        Assert.Contains("rank: \"4\"", guilds);
    }

    [Fact]
    public void RankingsJumpToTheHerosOwnPageAndRefuseMissingOrEarlyPrizes()
    {
        // One script visits two rankings: myRankBtn then prizeBtn on the epic war credit ranking,
        // then closeBtn, the world boss and its rank tab, where myRankBtn and prizeBtn are pressed
        // again; each visit ends in a show.
        string output = GameRun.Play(GameRun.LoginClosingPopups("vetg14jump") + Crete + "tap creditBtn\nwait 2\ntap myRankBtn\nwait 2\n"
            + "tap prizeBtn\nwait 1\nshow\ntap okBtn\nwait 1\ntap closeBtn\nwait 2\ntap worldBossBtn\nwait 3\n"
            + "tap rankTab\nwait 2\ntap myRankBtn\nwait 2\ntap prizeBtn\nwait 1\nshow\n");
        string epic = GameRun.Screen(output, 1);
        Assert.Contains("rank: \"24\"", epic);
        Assert.Contains("player: \"Hero\"", epic);
        // Kleon must not be on the epic war page, which shows that myRankBtn moved the list to the
        // hero's own page at rank 24.
        Assert.DoesNotContain("player: \"Kleon\"", epic);
        Assert.Contains("info: \"Rewards are handed out by your rank once the war is over.\"", epic);
        string boss = GameRun.Screen(output, 2);
        Assert.Contains("rank: \"23\"", boss);
        Assert.Contains("player: \"Hero\"", boss);
        // On the world boss ranking, unlike the epic one, Ajax shares the page with the hero at
        // rank 23.
        Assert.Contains("player: \"Ajax\"", boss);
        Assert.Contains("info: \"Rewards can be collected once the titan has fallen.\"", boss);
    }

    [Fact]
    public void MineralWarTakesChallengesForAndLeavesCampsWhileTheWoodGrows()
    {
        // handleBtn#2 and handleBtn#1 address the second and first camp rows;
        // 47FullScreenBtn(Clone) is tapped to get past the fight result before handleBtn#2 is
        // pressed a second time.
        string output = GameRun.Play(GameRun.LoginClosingPopups("vetg14wood") + Crete + "tap mineralWarBtn\nwait 2\nshow\ntap handleBtn#2\nwait 3\n"
            + "show\ntap handleBtn#1\nwait 1\nshow\ntap 47FullScreenBtn(Clone)\nwait 2\ntap handleBtn#2\nwait 2\nshow\n");
        string camps = GameRun.Screen(output, 1);
        Assert.Contains("getWoodState: \"No camp held\"", camps);
        Assert.Contains("playerName: \"Kleon\"", camps);
        string held = GameRun.Screen(output, 2);
        Assert.Contains("getWoodState: \"Gathering wood\"", held);
        Assert.Contains("btnName: \"Leave\"", held);
        // After wait 3 the wood count must no longer read 0, so the gathered amount grows while
        // the camp is held.
        Assert.DoesNotContain("woodGot: \"0\"", held);
        Assert.Contains("otherName: \"Kleon\"", GameRun.Screen(output, 3));
        string left = GameRun.Screen(output, 4);
        // Screen 4 follows the second tap on handleBtn#2; it still shows Leave and wood being
        // gathered, while Kleon is gone from the camp list.
        Assert.DoesNotContain("playerName: \"Kleon\"", left);
        Assert.Contains("btnName: \"Leave\"", left);
        Assert.Contains("getWoodState: \"Gathering wood\"", left);
    }

    [Fact]
    public void NewGuildWarAttacksBlessesAndKeepsThePrizeUntilTheEnd()
    {
        // attackBtn and blessBtn are tapped back to back with one show after both, so Screen 2
        // checks the outcome of the attack and the blessing together.
        string output = GameRun.Play(GameRun.LoginClosingPopups("vetg14new") + NewWar + "show\ntap attackBtn\nwait 1\ntap blessBtn\nwait 1\nshow\n"
            + "tap playersTab\nwait 2\ntap prizeBtn\nwait 1\nshow\n");
        string war = GameRun.Screen(output, 1);
        Assert.Contains("state: \"The war is on! Ends in:\"", war);
        Assert.Contains("bossHP: \"64000/100000\"", war);
        Assert.Contains("guildRank: \"2\"", war);
        string hit = GameRun.Screen(output, 2);
        // The attack lowers bossHP from 64000 to 62500, a drop of 1500.
        Assert.Contains("bossHP: \"62500/100000\"", hit);
        Assert.Contains("selfHurt: \"-12\"", hit);
        Assert.Contains("attackBtn: UIButton disabled", hit);
        // Only the prefix "Hero (" is matched, so the rest of the log line is left unchecked.
        Assert.Contains("lastLog: \"Hero (", hit);
        Assert.Contains("blessLevel: \"2\"", hit);
        Assert.Contains("gem: \"90\"", hit);
        string players = GameRun.Screen(output, 3);
        Assert.Contains("myRank: \"2\"", players);
        Assert.Contains("info: \"Rewards can be collected once the war is over.\"", players);
    }

    [Fact]
    public void NewGuildWarLogShowsBlessingValuesAndTheRankingReadsOnePage()
    {
        string output = GameRun.Play(GameRun.LoginClosingPopups("vetg14newlog") + NewWar + "tap logTab\nwait 2\nshow\ntap guildsTab\nwait 2\nshow\n");
        string log = GameRun.Screen(output, 1);
        Assert.Contains("info: \"Kleon (Thebans) dealt 2000 damage.\"", log);
        Assert.Contains("info: \"Kleon (Thebans) blessed the guild: +50 credit.\"", log);
        string guilds = GameRun.Screen(output, 2);
        // The guild tab lists 4 items after one guildsTab tap with no scrolling.
        Assert.Contains("guildNoteList: UIScrollList 4 items", guilds);
        Assert.Contains("credit: \"2400\"", guilds);
    }

    [Fact]
    public void NewGuildWarPrizeIsGivenOnceTheWarIsOver()
    {
        string output = GameRun.Play(GameRun.LoginClosingPopups("vetgz14new") + NewWar + "tap playersTab\nwait 2\ntap prizeBtn\nwait 1\nshow\n"
            + "tap okBtn\nwait 1\nshow\n");
        string prize = GameRun.Screen(output, 1);
        Assert.Contains("title: \"Your rank: 2\"", prize);
        // Rank 2 again, but here the dialog's first prize count is 5 rather than an Iron Spear as
        // in the epic war and world boss prizes.
        Assert.Contains("num1: \"5\"", prize);
        Assert.Contains("content: \"Reward collected!\"", GameRun.Screen(output, 2));
    }

    [Fact]
    public void WorldBossShowsTheTitanTopFiveAndLogAndTakesANormalBlow()
    {
        string output = GameRun.Play(GameRun.LoginClosingPopups("vet14boss") + Crete + "tap worldBossBtn\nwait 3\nshow\ntap startBtn\nwait 2\nshow\n");
        string boss = GameRun.Screen(output, 1);
        Assert.Contains("bossName: \"Nemean Lion\"", boss);
        // 30000 of 50000 is exactly 60 percent; after the 1200 hit, 28800 of 50000 is 57.6 percent
        // and the screen shows 58.
        Assert.Contains("bossHP: \"30000/50000[60%]\"", boss);
        Assert.Contains("playerName03: \"Hero\"", boss);
        Assert.Contains("hit Nemean Lion for 1200 damage.", boss);
        string hit = GameRun.Screen(output, 2);
        Assert.Contains("bossHP: \"28800/50000[58%]\"", hit);
        Assert.Contains("num: \"-1200\"", hit);
        // After one normal blow startBtn is disabled, so a second tap in the same script would not
        // attack again.
        Assert.Contains("startBtn: UIButton disabled", hit);
        Assert.Contains("itemName: \"Small Healing Potion\"", hit);
    }

    [Fact]
    public void WorldBossSuperAttackShowsItsPriceAndSpendsGems()
    {
        string output = GameRun.Play(GameRun.LoginClosingPopups("vet14super") + Crete + "tap worldBossBtn\nwait 3\ntap superAttack\nwait 1\nshow\n"
            + "tap buyBtn\nwait 2\nshow\n");
        string offer = GameRun.Screen(output, 1);
        Assert.Contains("gemNum: \"30\"", offer);
        Assert.Contains("info: \"Deal between 2 and 9 times your attack in one blow, for 30 gems.\"", offer);
        Assert.Contains("buyBtn: UIButton enabled", offer);
        string hit = GameRun.Screen(output, 2);
        // 25800 is 4200 below the 30000 seen before the normal blow, and 25800 of 50000 is 51.6
        // percent, shown as 52.
        Assert.Contains("bossHP: \"25800/50000[52%]\"", hit);
        Assert.Contains("gem: \"70\"", hit);
    }

    [Fact]
    public void WorldBossPrizeIsGivenOnceTheTitanHasFallen()
    {
        string output = GameRun.Play(GameRun.LoginClosingPopups("vetgz14boss") + Crete + "tap worldBossBtn\nwait 3\nshow\ntap rankTab\nwait 2\n"
            + "tap prizeBtn\nwait 1\nshow\ntap okBtn\nwait 1\nshow\n");
        // Screen 1 is the boss view for a "vetgz" account, where startBtn is disabled.
        Assert.Contains("startBtn: UIButton disabled", GameRun.Screen(output, 1));
        string prize = GameRun.Screen(output, 2);
        Assert.Contains("title: \"Your rank: 2\"", prize);
        Assert.Contains("name1: \"Iron Spear\"", prize);
        Assert.Contains("content: \"Reward collected!\"", GameRun.Screen(output, 3));
    }
}
