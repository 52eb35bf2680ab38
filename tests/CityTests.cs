// The city, the world map, settings, help, the tutorial, welcome and reconnect, driven
// through the program against the game server stand-in.
using System.IO;
using Xunit;

public class CityTests
{
    [Fact]
    public void CityShowsTheBuildingsOfTheRolesLevelAndQuestTask()
    {
        // Hero: level 5, quest task 1 (rules.txt).
        string screen = GameRun.After(GameRun.Play(GameRun.Login("city7") + "show\n"), "show");
        Assert.Contains("Zone01(Clone)", screen);
        Assert.Contains("cityName: \"Argos Village\"", screen);
        Assert.Contains("questBtn: UIButton enabled", screen);
        Assert.Contains("challengeBtn: UIButton enabled", screen);
        Assert.DoesNotContain("shopBtn", screen);       // from level 13
        Assert.DoesNotContain("wantedBtn", screen);     // from level 10
        Assert.DoesNotContain("dailyQuestBtn", screen); // from quest task 14
        Assert.DoesNotContain("arenaBtn", screen);      // from quest task 18
    }

    [Fact]
    public void WorldMapOpensTheReachedCitiesAndTravels()
    {
        // The veteran Hero: level 17, quest task 18, so in city 2 (Zone07) with cities 1 and 2 open.
        string output = GameRun.Play(GameRun.Login("vetcity7") + "tap mapBtn\nwait 1\nshow\ntap city03\ntap city01\nwait 1\nshow\n");
        string map = output.Substring(output.IndexOf("> show"));
        Assert.Contains("city01: UIRadioBtn enabled off", map);
        Assert.Contains("city02: UIRadioBtn enabled on", map);
        Assert.Contains("city03: UIRadioBtn disabled off", map);
        Assert.Contains("error: city03 cannot tap", output);
        string screen = GameRun.After(output, "show");
        Assert.DoesNotContain("WorldMap(Clone)", screen);
        Assert.Contains("Zone01(Clone)", screen);
        Assert.Contains("cityName: \"Argos Village\"", screen);
        Assert.Contains("shopBtn: UIButton enabled", screen);
    }

    [Fact]
    public void ShortcutBarToggleSlidesTheHotKeysInAndOut()
    {
        string output = GameRun.Play(GameRun.Login("keys7") + "tap hotKeySwitch\nwait 1\nshow\ntap hotKeySwitch\nwait 1\nshow\n");
        string shown = output.Substring(output.IndexOf("> show"));
        Assert.Contains("hotKeySwitch: UIStateToggleBtn enabled state 0", shown.Substring(0, shown.LastIndexOf("> show")));
        Assert.Contains("hotKeySwitch: UIStateToggleBtn enabled state 1", GameRun.After(output, "show"));
    }

    [Fact]
    public void CityHelpButtonShowsTheFaqAndItsHelpMenu()
    {
        // A second tap while the FAQ is open fetches nothing more.
        string output = GameRun.Play(GameRun.Login("faq7") + "tap exitBtn\nwait 1\ntap Zone01(Clone)/near/helpBtn\nwait 1\n"
            + "tap Zone01(Clone)/near/helpBtn\nwait 1\nshow\ntap 100Faq(Clone)/helpBtn\nwait 1\nshow\n");
        string faq = output.Substring(output.IndexOf("> show"));
        faq = faq.Substring(0, faq.IndexOf("> tap"));
        Assert.Contains("info: \"Q: How do I get gold?", faq);
        Assert.Equal(faq.IndexOf("100Faq(Clone)"), faq.LastIndexOf("100Faq(Clone)"));
        string screen = GameRun.After(output, "show");
        Assert.DoesNotContain("100Faq(Clone)", screen);
        Assert.Contains("62HelpMainMenu(Clone)", screen);
    }

    [Fact]
    public void SoundAndMusicSwitchesAreKeptAcrossStarts()
    {
        string data = GameRun.NewDataFolder();
        string first = GameRun.After(GameRun.Play(GameRun.Login("sound7") + "tap sysBtn\nwait 1\ntap musicBtn\ntap soundBtn\nshow\n", data), "show");
        Assert.Contains("musicBtn: UIStateToggleBtn enabled state 1", first);
        string saved = File.ReadAllText(Path.Combine(data, "SystemConfiguration.xml"));
        Assert.Contains("isMusicOn=\"0\"", saved);
        Assert.Contains("isSoundOn=\"0\"", saved);
        string again = GameRun.After(GameRun.Play(GameRun.Login("sound7") + "tap sysBtn\nwait 1\nshow\n", data), "show");
        Assert.Contains("musicBtn: UIStateToggleBtn enabled state 1", again);
        Assert.Contains("soundBtn: UIStateToggleBtn enabled state 1", again);
    }

    [Fact]
    public void SystemPanelOpensAgainAfterItsHelpMenu()
    {
        // The help menu replaces the system panel; the panel must leave MoveManager's stack with it,
        // so that the next tap of sysBtn opens the panel again.
        string screen = GameRun.After(GameRun.Play(GameRun.Login("syshelp7") + "tap exitBtn\nwait 1\ntap sysBtn\nwait 1\n"
            + "tap 24Sys(Clone)/helpBtn\nwait 1\ntap 100Faq(Clone)/helpBtn\nwait 1\ntap 47FullScreenBtn(Clone)\nwait 1\n"
            + "tap sysBtn\nwait 1\nshow\n"), "show");
        Assert.DoesNotContain("62HelpMainMenu(Clone)", screen);
        Assert.Contains("24Sys(Clone)", screen);
    }

    [Fact]
    public void NewRoleWalksTheFirstTutorialModule()
    {
        string output = GameRun.Play(GameRun.Login("newcity7") + "type name Ares\ntap role2Btn\ntap startBtn\nwait 3\nshow\n"
            + "tap 47FullScreenBtn(Clone)\nwait 1\nshow\ntap screenBtn\nwait 1\ntap screenBtn\nwait 2\nshow\n"
            + "tap screenBtn\nwait 1\ntap questBtn\nwait 2\ntap doBtn\nwait 2\nshow\n");
        string cg = output.Substring(output.IndexOf("> show"));
        cg = cg.Substring(0, cg.IndexOf("> tap"));
        Assert.Contains("15OpeningCG(Clone)", cg);
        Assert.DoesNotContain("0MainMenu_91(Clone)", cg);
        Assert.Contains("intro: \"Monsters roam the fields", output);
        Assert.Contains("intro: \"The quest board lists the work that needs doing.", output);
        // The module ends with the reply to the first quest step: the tap catcher is gone.
        string screen = GameRun.After(output, "show");
        Assert.Contains("02QuestMap(Clone)", screen);
        Assert.DoesNotContain("screenBtn", screen);
    }

    [Fact]
    public void NewRoleFightsTheTutorialsOwnRivalInTheSecondModule()
    {
        // Quest task 2 opens module 10: the challenge list leads with the tutorial's rival 104 (fakerole.txt,
        // no server request); after the fight's result the next step shows.
        string output = GameRun.Play(GameRun.Login("newcity17") + "type name Ares\ntap role2Btn\ntap startBtn\nwait 3\n"
            + "tap 47FullScreenBtn(Clone)\nwait 1\ntap screenBtn\nwait 1\ntap screenBtn\nwait 2\ntap screenBtn\nwait 1\ntap questBtn\nwait 2\n"
            + "tap doBtn\nwait 2\ntap doBtn\nwait 2\ntap doBtn\nwait 3\ntap 47FullScreenBtn(Clone)\nwait 2\ntap screenBtn\nwait 1\n"
            + "tap closeBtn\nwait 3\ntap screenBtn\nwait 1\ntap challengeBtn\nwait 3\ntap screenBtn\nwait 1\ntap pkBtn\nwait 3\nshow\n"
            + "tap 47FullScreenBtn(Clone)\nwait 2\nshow\n");
        string fight = GameRun.Screen(output, 1);
        Assert.Contains("name: \"Training Dummy\"\n        level: \"2\"", fight);
        Assert.Contains("attack: \"5\"\n        defence: \"4\"", fight);
        Assert.Contains("otherName: \"Training Dummy\"", fight);
        Assert.Contains("intro: \"A win brings gold and honour.", GameRun.After(output, "show"));
    }

    [Fact]
    public void HireLessonListsAndHiresTheTutorialsOwnMercenary()
    {
        // An errand of quest task 9 takes the "hire" Hero to level 9, which opens module 5: the hire list
        // leads with the tutorial's mercenary 121 at its fakerole.txt price; hired, it is in the hero's list.
        string output = GameRun.Play(GameRun.Login("hire17") + "tap exitBtn\nwait 1\ntap questBtn\nwait 2\ntap doBtn\nwait 3\n"
            + "tap 47FullScreenBtn(Clone)\nwait 2\ntap screenBtn\nwait 1\ntap hireBtn\nwait 2\ntap screenBtn\nwait 1\n"
            + "tap hireMorebtn\nwait 2\nshow\ntap screenBtn\nwait 1\ntap screenBtn\nwait 1\ntap hireBtn\nwait 2\n"
            + "tap screenBtn\nwait 1\ntap myHireBtn\nwait 2\nshow\n");
        Assert.Contains("name: \"Lola's Guard\"\n          level: \"6\"\n          guildName: \"No guild\"\n"
            + "          price: \"3000\"", GameRun.Screen(output, 1));
        string mine = GameRun.After(output, "show");
        Assert.Contains("myHire: UIScrollList 1 items", mine);
        Assert.Contains("intro: \"These warriors work for you now.", mine);
    }

    [Fact]
    public void WelcomeBillboardShowsAfterLoginAndAgainFromItsButton()
    {
        string output = GameRun.Play(GameRun.Login("welcome7") + "show\ntap exitBtn\nwait 1\nshow\ntap welcomeBtn\nwait 1\nshow\n");
        string first = output.Substring(output.IndexOf("> show"));
        Assert.Contains("info: \"Welcome to the local server.", first);
        Assert.Contains("info: \"Double experience every weekend.\"", first);
        string closed = first.Substring(first.IndexOf("> tap exitBtn"), first.LastIndexOf("> show") - first.IndexOf("> tap exitBtn"));
        Assert.DoesNotContain("76Welcome(Clone)", closed);
        string again = GameRun.After(output, "show");
        Assert.Contains("76Welcome(Clone)", again);
        Assert.Contains("info: \"The arena season starts on Monday.\"", again);
    }

    [Fact]
    public void PlatformCommunityButtonHandsNothingOffOnThisPlatform()
    {
        string screen = GameRun.After(GameRun.Play(GameRun.Login("com7") + "tap exitBtn\nwait 1\ntap 91Btn\nwait 1\nshow\n"), "show");
        Assert.Contains("91Btn: UIButton enabled", screen);
        Assert.Contains("Zone01(Clone)", screen);
    }

    [Fact]
    public void DroppedConnectionLogsInAgainAndTheRoleDataComesAgain()
    {
        // The stand-in drops a "drop" account's connection once after login; the role has gone up to
        // level 6 meanwhile, which the role data after the relogin shows.
        string screen = GameRun.After(GameRun.Play(GameRun.Login("dropcity7") + "wait 2\ntap mapBtn\nwait 1\nshow\n"), "show");
        Assert.Contains("level: \"6\"", screen);
        Assert.DoesNotContain("Reconnecting", screen);
        Assert.Contains("WorldMap(Clone)", screen);
    }
}
