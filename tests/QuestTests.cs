// Quests, daily quests, activities, daily targets, temple and experience seats and the personal
// instance, played through the program against the stand-in (rules/10-quest.txt). Plain
// accounts: Hero at level 5 on quest task 1 of Argos; "vet" accounts: level 17 in Corinth.
using Xunit;

public class QuestTests
{
    [Fact]
    public void QuestMapFinishesTheErrandsAndRefusesATaskWithoutItsSword()
    {
        string o = GameRun.Play(GameRun.Login("quest10a") + "tap questBtn\nwait 2\ntap doBtn\nwait 1\ntap doBtn\nwait 1\n"
            + "tap doBtn\nwait 2\nshow\ntap questBtn03\nwait 1\ntap doBtn\nwait 1\nshow\n");
        // Contains on o only proves a text appeared somewhere in the run. Slicing with After ties
        // the last two checks to what followed a show.
        string done = GameRun.After(o, "show");
        // The newline and indentation in the expected text tie the "Done" label to questBtn01
        // itself rather than to any other button.
        Assert.Contains("questBtn01: UIRadioBtn enabled off\n          01Text: \"Done\"", o);
        Assert.Contains("questName: \"Boar Hunt\"", o);
        Assert.Contains("monsterPercent: \"30/30\"", o);
        Assert.Contains("title: \"Mission complete!\"", o);
        Assert.Contains("gold: \"5150\"", o);
        Assert.Contains("exp: \"15/92\"", o);
        Assert.Contains("title: \"Missing equipment\"", done);
        // The third quest's name is still shown after the refusal, so the refused task did not
        // move the map away from it.
        Assert.Contains("questName: \"Guard the Well\"", done);
    }

    [Fact]
    public void DailyQuestGoesThenSkipsItsWaitThenRaisesTheDayMaximumWithoutDoublingRows()
    {
        // Row 4 is Water the Fields; after the raise the list comes again and replaces the rows.
        string o = GameRun.Play(GameRun.LoginClosingPopups("vet10b") + "tap dailyQuestBtn\nwait 2\ntap 4/taskBtn\nwait 1\ntap startBtn\nwait 1\nshow\n"
            + "tap closeBtn\ntap UpBtn\nwait 1\ntap okBtn\nwait 1\ntap startBtn\nwait 1\nshow\ntap okBtn\nwait 1\nshow\n");
        Assert.Contains("info: \"Loot: Small Healing Potion x1\"", o);
        // Only the prefix is fixed, so any second from 50 to 59 matches and the waits in the
        // script do not make the countdown check flaky.
        Assert.Contains("leftTimePanel: \"00:09:5", o);
        // This dialog comes from the second startBtn tap, after the raise dialog has been
        // confirmed.
        Assert.Contains("title: \"Daily quests used up\"", o);
        string raised = GameRun.After(o, "show");
        Assert.Contains("dailyCount: \"Daily quests today: 10/15\"", raised);
        // If the reloaded rows were appended instead of replacing the old ones, this count would
        // be higher than 4.
        Assert.Contains("questScrollList: UIScrollList 4 items", raised);
    }

    [Fact]
    public void ActivityListSaysWhyNotAndJoinsTheTemple()
    {
        string o = GameRun.Play(GameRun.LoginClosingPopups("vet10c") + "tap activityBtn\nwait 2\nshow\ntap btn#4\nwait 2\nshow\n");
        // Matching name and level across a newline checks that both belong to the same list row.
        Assert.Contains("name: \"Trial of Heroes\"\n          level: \"Level 8+\"", o);
        Assert.Contains("num: \"3 per day\"", o);
        Assert.Contains("tip: \"Guild members only\"", o);
        Assert.Contains("tip: \"Your level is too low\"", o);
        // Slicing after the btn#4 tap keeps the temple title from matching anything shown earlier.
        Assert.Contains("title: \"Temple of Athena\"", GameRun.After(o, "tap btn#4"));
    }

    [Fact]
    public void TargetTabFlashesAndClaimsAFinishedTarget()
    {
        string o = GameRun.Play(GameRun.LoginClosingPopups("vet10d") + "tap activityBtn\nwait 2\ntap target\nwait 1\nshow\ntap 5/getBtn\nwait 1\nshow\n");
        // The flash clone is printed directly above the target tab, so this checks that the flash
        // sits on that tab.
        Assert.Contains("05BtnFlash(Clone)\n        target: UIRadioBtn", o);
        // An unfinished target at 1 of 3 has its claim button disabled.
        Assert.Contains("name: \"Win 3 challenges\"\n          num: \"(1/3)\"\n          getBtn: UIButton disabled", o);
        string claimed = GameRun.After(o, "tap 5/getBtn");
        Assert.Contains("awardName: \"Bronze Spear\"", claimed);
        // After claiming, the finished row keeps a disabled button and shows "Claimed", so it
        // cannot be claimed twice.
        Assert.Contains("name: \"Spin the slot machine\"\n          num: \"(1/1)\"\n          getBtn: UIButton disabled\n"
            + "            getReward: \"Claimed\"", claimed);
    }

    [Fact]
    public void TempleSeatIsSeizedOnlyInItsLastFifteenSeconds()
    {
        // Helena's seat (the last) has 20 s left: the first tap is too early.
        string o = GameRun.Play(GameRun.LoginClosingPopups("vet10e") + "tap faneBtn\nwait 2\ntap faneBtn\nwait 1\nshow\nwait 5\ntap faneBtn\nwait 2\nshow\n");
        // The output echoes each command after "> ", so cutting at the last "> wait 5" keeps only
        // what was shown before the wait.
        string early = o.Substring(0, o.LastIndexOf("> wait 5"));
        Assert.Contains("playerName: \"Helena\"", early);
        Assert.DoesNotContain("The seat is yours!", early);
        string late = GameRun.After(o, "show");
        // The wait of 5 s after the refused tap brings the seat into its last fifteen seconds. The
        // timer prefix accepts any second from 50 to 59.
        Assert.Contains("playerName: \"Hero\"\n        buffType: \"Energy recovery\"\n        buffParam: \"x2\"\n        timeTable: \"00:29:5", late);
        Assert.Contains("title: \"The seat is yours!\"", late);
    }

    [Fact]
    public void ExpSeatEarnsWhileSatThenIsWonBackFromFelix()
    {
        // The Sacred Fire is the first activity row; the hero sits on the last seat, stands up,
        // Felix takes it, the hero beats him for it.
        string o = GameRun.Play(GameRun.LoginClosingPopups("vet10f") + "tap activityBtn\nwait 2\ntap btn#1\nwait 2\ntap handleBtn\nwait 3\nshow\n"
            + "tap handleBtn\nwait 6\ntap handleBtn\nwait 2\nshow\ntap 47FullScreenBtn(Clone)\nwait 1\nshow\n");
        Assert.Contains("awardPerSec: \"5 EXP per second\"", o);
        Assert.Contains("getExpState: \"Gaining experience\"", o);
        // At 5 EXP per second, the 3 s wait gives 15. The pattern also accepts 10 or 20 to allow
        // one second of timing slack either way.
        Assert.Matches("expGot: \"(1[05]|20)\"", o);
        // The seat taken shows its holder's icon button again.
        Assert.Contains("iconBtn: UIButton enabled\n        playerInfo\n          playerName: \"Hero\"", GameRun.Screen(o, 1));
        Assert.Contains("title: \"Victory!\"", o);
        Assert.Contains("otherName: \"Felix\"", o);
        // Slicing after show keeps the holder and the Leave button tied to the end of the run,
        // after the fight with Felix.
        string won = GameRun.After(o, "show");
        Assert.Contains("playerName: \"Hero\"", won);
        Assert.Contains("btnName: \"Leave\"", won);
    }

    [Fact]
    public void PersonalInstanceKillsAMonsterThenOneFleesUntilTimeIsUp()
    {
        string o = GameRun.Play(GameRun.LoginClosingPopups("vet10g") + "tap activityBtn\nwait 2\ntap btn\nwait 2\ntap startBtn\nwait 2\ntap attackBtn\nwait 4\n"
            + "show\ntap 47FullScreenBtn(Clone)\nwait 2\ntap attackBtn\nwait 3\nshow\nwait 12\nshow\n");
        // The monster bar must read 20/100 after the first attack and the wait of 4 s.
        Assert.Contains("percent: \"20/100\"", o);
        Assert.Contains("itemName2: \"Gems\"\n    itemNum2: \"2\"", o);
        Assert.Contains("itemName3: \"Gold\"\n    itemNum3: \"200\"", o);
        Assert.Contains("killCount: \"1\"", o);
        // The flight happens in the second fight, started after the reward screen is closed.
        Assert.Contains("title: \"The monster fled!\"", o);
        string end = GameRun.After(o, "show");
        Assert.Contains("title: \"Time is up!\"", end);
        // After the wait of 12 s, the end screen counts 2 of 3 entries.
        Assert.Contains("count: \"2/3\"", end);
    }
}
