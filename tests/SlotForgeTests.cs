// The slot machines, the forge and fusion, and the mercenaries, driven through the program
// against the game server stand-in. The smith Hero (rules.txt, rules/11-slots.txt): level 15 in
// Argos, 5000 gold, 100 gems, 3 mercenaries of 5; the welcome dialog is closed first.
using Xunit;

public class SlotForgeTests
{
    /// <summary>
    /// Each navigation prefix starts by tapping exitBtn and ends with a wait, so the scripted steps
    /// that follow always begin on a settled screen.
    /// </summary>
    const string Slots = "tap exitBtn\ntap mapBtn\nwait 1\ntap creteIsland\nwait 2\ntap gamblingBtn\nwait 2\n";
    /// <summary>
    /// Row "1" of the shop opens the forge through its third sell button.
    /// </summary>
    const string Forge = "tap exitBtn\ntap shopBtn\nwait 1\ntap 1\nwait 1\ntap thirdSellBtn\nwait 1\n";
    const string Hire = "tap exitBtn\ntap hireBtn\nwait 1\n";


    [Fact]
    public void SlotMachineSpinsToAMonsterFightAPrizeAndACooldownSkippedForGems()
    {
        // Shows happen in order: after the first spin (1), after the fight (2), after the second
        // spin (3) and at the end (4). The pullBtn tap right after the fourth spin is refused, and
        // accelerateBtn then skips the cooldown for gems.
        string output = GameRun.Play(GameRun.Login("smith1") + Slots
            + "tap pullBtn\nwait 4\nshow\ntap 102SlotMachines_03(Clone)/okBtn\nwait 3\nshow\ntap 47FullScreenBtn(Clone)\n"
            + "tap pullBtn\nwait 4\nshow\ntap 47FullScreenBtn(Clone)\ntap pullBtn\nwait 4\ntap 102SlotMachines_03(Clone)/okBtn\n"
            + "tap pullBtn\nwait 4\ntap pullBtn\ntap accelerateBtn\nwait 1\ntap 103SlotMachines_04(Clone)/okBtn\nwait 1\n"
            + "tap 00ModalDialog(Clone)/okBtn\nwait 2\nshow\n");
        Assert.Contains("titleInfo: \"Harpy blocks your way. Defeat it to win a prize!\"", GameRun.Screen(output, 1));
        // One spin has been used at this point, leaving 2.
        Assert.Contains("leftTimes: \"2\"", GameRun.Screen(output, 1));
        string fight = GameRun.Screen(output, 2);
        Assert.Contains("55SlotMachines_Battle_win(Clone)", fight);
        Assert.Contains("otherName: \"Harpy\"", fight);
        // The fight screen must be the win variant and report the exact HP lost.
        Assert.Contains("selfHPLost: \"-12\"", fight);
        Assert.Contains("itemName: \"Small Healing Potion\"", GameRun.Screen(output, 3));
        Assert.DoesNotContain("55SlotMachines_Battle_win", GameRun.Screen(output, 3));   // the tap closed the fight
        Assert.Contains("error: pullBtn cannot tap", output);           // no spins left
        string after = GameRun.Screen(output, 4);
        // Skipping the cooldown refills the spins to 3. The gems drop from 100 to 95, so the skip
        // cost 5.
        Assert.Contains("leftTimes: \"3\"", after);
        Assert.Contains("gem: \"95\"", after);
    }

    [Fact]
    public void AdvancedSlotMachineCapsTheMultiplierResetsItAndFightsItsMonster()
    {
        // x2 then a second press (the cap is 2); leaving the tab and coming back puts the bet and the
        // multiplier back to 1, so the spin is an x1 one: the elite monster, fought through OK and
        // looked up in the advanced table (its status 3 is no monster in the normal one).
        string output = GameRun.Play(GameRun.Login("smith2") + Slots + "tap highTab\nwait 1\ntap times\ntap times\nwait 1\nshow\n"
            + "tap 00ModalDialog(Clone)/okBtn\nwait 1\ntap normalTab\ntap highTab\nwait 1\ntap otherPull\nwait 4\nshow\n"
            + "tap 102SlotMachines_03(Clone)/okBtn\nwait 3\nshow\n");
        // A base bet of 1000 times the capped multiplier 2 gives 2000. The second press on times
        // raises the "Highest stakes" dialog instead of going higher.
        string capped = GameRun.Screen(output, 1);
        Assert.Contains("title: \"Highest stakes\"", capped);
        Assert.Contains("bet: \"2000\"", capped);
        string spun = GameRun.Screen(output, 2);
        // Switching to the normal tab and back reset the bet to 1000, so this spin ran at x1.
        Assert.Contains("bet: \"1000\"", spun);
        Assert.Contains("monsterName: \"Elite Harpy\"", spun);
        // The fight names the plain Harpy even though the spin showed the Elite Harpy.
        Assert.Contains("otherName: \"Harpy\"", GameRun.Screen(output, 3));
    }

    [Fact]
    public void ForgeSpeedsUpCollectsAndForgesButCannotUnlockWithoutGems()
    {
        // Shows happen at the forge start (1), after the speed-up, collect and unlock attempts
        // (2), and after forging in slot 00 (3).
        string output = GameRun.Play(GameRun.Login("smith3") + Forge + "show\ntap slotBtn03\nwait 1\ntap speedUpBtn\nwait 1\n"
            + "tap slotBtn01\nwait 1\ntap slotBtn02\nwait 1\nshow\ntap exitBtn\nwait 1\ntap slotBtn00\nwait 1\ntap produce1\nwait 1\nshow\n");
        string start = GameRun.Screen(output, 1);
        Assert.Contains("forgingLevel: \"1~10\"", start);
        Assert.Contains("slotStateText01: \"Done! Tap to collect\"", start);
        Assert.Contains("slotStateText02: \"Tap to unlock\"", start);
        // Only hours and minutes are fixed, so the seconds may tick while the script runs.
        Assert.Contains("leftTime: \"01:39:", start);
        string unlock = GameRun.Screen(output, 2);
        Assert.Contains("notEnough: \"Not enough gems\"", unlock);
        Assert.Contains("unlockBtn: UIButton disabled", unlock);
        Assert.Contains("slotStateText01: \"Idle\"", unlock);
        Assert.Contains("slotStateText03: \"Done! Tap to collect\"", unlock);
        // With gems at 0 the unlock button is disabled and the shortage text is shown.
        Assert.Contains("gem: \"0\"", unlock);
        string forged = GameRun.Screen(output, 3);
        Assert.Contains("slotStateText00: \"Forging...\"", forged);
        Assert.Contains("equipName: \"Bronze Shield\"", forged);
        // 4250 is 750 below the 5000 the smith starts with.
        Assert.Contains("gold: \"4250\"", forged);
    }

    [Fact]
    public void FusionOfFiveBronzeSpearsWithALuckStoneMakesABronzeSword()
    {
        string output = GameRun.Play(GameRun.Login("smith4") + Forge + "tap combineTab\nwait 1\ntap combinBtn\ntap initialEquipBtn\nwait 1\n"
            + "tap 03Equip(Clone)\nwait 1\ntap combinGemBtn\nwait 1\ntap 63Synthesis(Clone)/okBtn\nwait 1\nshow\ntap combinBtn\nwait 1\nshow\n");
        // Tapping combinBtn before anything is chosen is refused, and the run goes on.
        Assert.Contains("error: combinBtn cannot tap", output);         // nothing chosen yet
        string chosen = GameRun.Screen(output, 1);
        Assert.Contains("finalEquipName: \"Bronze Sword\"", chosen);
        Assert.Contains("combinGemName: \"White Luck Stone\"", chosen);
        // Six spears are held before fusion; five are used, leaving the 1 seen afterwards.
        Assert.Contains("equipOwnNum: \"6\"", chosen);
        string fused = GameRun.Screen(output, 2);
        Assert.Contains("title: \"Fusion succeeded!\"", fused);
        Assert.Contains("equipOwnNum: \"1\"", fused);
        // After the fusion the selection is spent, so the button is disabled again.
        Assert.Contains("combinBtn: UIButton disabled", fused);
    }

    [Fact]
    public void FusionUsesNoStoneWhenThePickerIsClosedWithoutOk()
    {
        // The luck stone picked in the picker is not taken when the picker is closed; without a
        // stone the fusion fails.
        string output = GameRun.Play(GameRun.Login("smith4close") + Forge + "tap combineTab\nwait 1\ntap initialEquipBtn\nwait 1\n"
            + "tap 03Equip(Clone)\nwait 1\ntap combinGemBtn\nwait 1\ntap gemBtn01\ntap 63Synthesis(Clone)/closeBtn\nwait 1\ntap combinBtn\nwait 1\nshow\n");
        // Only the failure title is checked, on the screen after the fusion.
        Assert.Contains("title: \"The fusion failed. The gear was lost.\"", GameRun.After(output, "show"));
    }

    [Fact]
    public void HireListLeavesOutSelfAndOwnMercenariesAndHiringMovesOneOver()
    {
        string output = GameRun.Play(GameRun.Login("smith5") + Hire + "tap hireMorebtn\nwait 1\nshow\ntap 4/hireBtn\nwait 1\n"
            + "tap reloadBtn\nwait 1\nshow\n");
        string list = GameRun.Screen(output, 1);
        // Four rows are shown, and the player's own mercenary Cassandra is not among them.
        Assert.Contains("hireMore: UIScrollList 4 items", list);
        Assert.Contains("name: \"Helen\"", list);
        Assert.DoesNotContain("name: \"Cassandra\"", list);
        string hired = GameRun.Screen(output, 2);
        // Hiring row 4 raises the count from 3 to 4 of 5 and costs 1800 gold, from 5000 to 3200.
        Assert.Contains("hireNum: \"4/5\"", hired);
        Assert.Contains("APAdd: \"78\"", hired);
        Assert.Contains("gold: \"3200\"", hired);
        Assert.Contains("name: \"Iphis\"", hired);                      // the next, cheaper page
        Assert.DoesNotContain("name: \"Helen\"", hired);
    }

    [Fact]
    public void PriceSearchRefusesALowestAboveTheHighestThenFindsTheRange()
    {
        string output = GameRun.Play(GameRun.Login("smith6") + Hire + "tap hireMorebtn\nwait 1\ntap searchBtn\nwait 1\n"
            + "tap minPriceBtn\ntap clearBtn\ntap btn6\ntap btn0\ntap btn00\ntap okBtn\nwait 1\nshow\n"
            + "tap 00ModalDialog(Clone)/okBtn\nwait 1\ntap clearBtn\ntap btn3\ntap btn0\ntap btn00\n"
            + "tap 12Calculator(Clone)/okBtn\nwait 1\nshow\n");
        Assert.Contains("info: \"The lowest price cannot be higher than the highest price.\"", GameRun.Screen(output, 1));
        string found = GameRun.Screen(output, 2);
        // A successful search closes the calculator and narrows the list to 2 rows.
        Assert.DoesNotContain("12Calculator", found);
        Assert.Contains("hireMore: UIScrollList 2 items", found);
        Assert.Contains("name: \"Achilles\"", found);
    }

    [Fact]
    public void OwnMercenaryIsDismissedOnlyAfterConfirming()
    {
        string output = GameRun.Play(GameRun.Login("smith7") + Hire + "show\ntap 2/dropBtn\nwait 1\ntap cancelBtn\nwait 1\nshow\n"
            + "tap 2/dropBtn\nwait 1\ntap 00ModalDialog(Clone)/okBtn\nwait 1\nshow\n");
        string mine = GameRun.Screen(output, 1);
        Assert.Contains("hireNum: \"3/5\"", mine);
        Assert.Contains("name: \"Nestor\"", mine);
        // After cancelling, Nestor is still listed.
        Assert.Contains("name: \"Nestor\"", GameRun.Screen(output, 2));
        string after = GameRun.Screen(output, 3);
        // Confirming drops Nestor and lowers the count from 3 to 2. Cassandra, another own
        // mercenary, stays.
        Assert.Contains("hireNum: \"2/5\"", after);
        Assert.DoesNotContain("name: \"Nestor\"", after);
        Assert.Contains("name: \"Cassandra\"", after);
    }

    [Fact]
    public void MercenarySlotsAreBoughtForGemsAtARisingPriceUntilTheGemsRunShort()
    {
        string output = GameRun.Play(GameRun.Login("smith8") + Hire + "tap addBtn\nwait 1\nshow\ntap buyBtn\nwait 1\n"
            + "tap addBtn\nwait 1\nshow\ntap buyBtn\nwait 1\n"
            + "tap addBtn\nwait 1\ntap buyBtn\nwait 1\ntap addBtn\nwait 1\nshow\n");
        // The first slot costs 10 gems and the second 20.
        Assert.Contains("info: \"Add 1 mercenary slot(s) for 10 gems?\"", GameRun.Screen(output, 1));
        string second = GameRun.Screen(output, 2);
        Assert.Contains("hireNum: \"3/6\"", second);
        Assert.Contains("info: \"Add 1 mercenary slot(s) for 20 gems?\"", second);
        string few = GameRun.Screen(output, 3);
        // Three buys take the limit from 5 to 8. The fourth offer, at 50 gems, cannot be afforded,
        // so buyBtn is disabled.
        Assert.Contains("hireNum: \"3/8\"", few);
        Assert.Contains("info: \"Add 1 mercenary slot(s) for 50 gems?\"", few);
        Assert.Contains("notEnough: \"Not enough gems\"", few);
        Assert.Contains("buyBtn: UIButton disabled", few);
    }

    [Fact]
    public void AnotherPlayersMercenariesFollowTheStricterHireRules()
    {
        // Helen's profile from the hire list, then her mercenaries: Ariadne is a stand-in hero, so
        // she cannot be hired; Hector can, and leaves both lists.
        string output = GameRun.Play(GameRun.Login("smith9") + Hire + "tap hireMorebtn\nwait 1\ntap 4/playerBtn\nwait 2\n"
            + "tap playerMercsBtn\nwait 2\nshow\ntap otherMercs/8/hireBtn\nwait 1\nshow\n");
        string theirs = GameRun.Screen(output, 1);
        Assert.Contains("otherMercsTitle: \"Helen's mercenaries\"", theirs);
        Assert.Contains("name: \"Ariadne\"", theirs);
        // [^>]* cannot cross a "> " command echo, so the disabled button must come after Ariadne
        // within the same shown screen.
        Assert.Matches("name: \"Ariadne\"[^>]*hireBtn: UIButton disabled", theirs);
        string hired = GameRun.Screen(output, 2);
        // Hiring Hector takes him out of Helen's list and out of the hire list, and raises the
        // count to 4 of 5.
        Assert.Contains("otherMercs: UIScrollList 2 items", hired);
        Assert.Contains("hireMore: UIScrollList 3 items", hired);
        Assert.Contains("hireNum: \"4/5\"", hired);
    }

    [Fact]
    public void ProfileHiresAndAfterConfirmingDismissesThePlayer()
    {
        string output = GameRun.Play(GameRun.Login("smith10") + Hire + "tap hireMorebtn\nwait 1\ntap 4/playerBtn\nwait 2\n"
            + "tap actions/hireBtn\nwait 1\nshow\ntap actions/hireBtn\nwait 1\ntap 00ModalDialog(Clone)/okBtn\nwait 1\nshow\n");
        // Once hired, the profile's button turns into Dismiss.
        string hired = GameRun.Screen(output, 1);
        Assert.Contains("hireBtnText: \"Dismiss\"", hired);
        Assert.Contains("hireNum: \"4/5\"", hired);
        string dismissed = GameRun.Screen(output, 2);
        // Confirming the dismissal turns the button back to Hire and the count back to 3 of 5.
        Assert.Contains("hireBtnText: \"Hire\"", dismissed);
        Assert.Contains("hireNum: \"3/5\"", dismissed);
    }
}
