// The main screen and the character, played through the program against the stand-in's
// veteran Hero ("vet" accounts: level 17, HP 80/100, EP 6/10, 3 points, 100 gems, potions, owner Ajax).
using Xunit;

public class MainScreenTests
{
    [Fact]
    public void HudShowsTheRoleTimersRatesCityHostHotKeysAndTickers()
    {
        // The wait 2 after login lets the once-a-second timers tick before the only show, and
        // every check reads the whole output.
        string o = GameRun.Play(GameRun.LoginClosingPopups("vetHud") + "wait 2\nshow\n");
        Assert.Contains("level: \"17\"", o);
        Assert.Contains("exp: \"300/692\"", o);
        Assert.Contains("leizhu: \"Champion\"", o);      // arena 2, of this city: Gaius
        Assert.Contains("playerName: \"Gaius\"", o);
        Assert.Contains("HPRate: \"( X2)\"", o);
        Assert.Contains("guildBtn: UIButton enabled", o);
        Assert.Contains("worldChats: \"Ajax: Selling healing potions cheap.\"", o);
        Assert.Contains("systemNotice: \"Double experience this weekend!\"", o);
        // The timers tick once a second, also while an exp end time runs at rate 1 (Hero.Update).
        Assert.Contains("HP: \"80/100\"", o);
        // Only the prefix is matched, because the seconds depend on how long the run took.
        Assert.Contains("HPTimer: \"00:01:", o);
        Assert.Contains("EP: \"6/10\"", o);
    }

    [Fact]
    public void RecoverHpWithAPotionAndEpForGems()
    {
        // The EP dialog is shown before it is confirmed, so its counters can be checked; freeOk
        // and okBtn then buy the refill.
        string o = GameRun.Play(GameRun.LoginClosingPopups("vetRecover") + "tap hpBtn\nwait 1\ntap itemBtn02\ntap itemBtn00\nwait 2\n"
            + "tap epBtn\nwait 1\nshow\ntap freeOk\nwait 1\ntap okBtn\nwait 2\nshow\n");
        Assert.Contains("freeRecoverInfo: \"Refills used today: 4\"", o);
        Assert.Contains("freeTip: \"Refill energy for 15 gems\"", o);
        // The output is cut at the last show, so HP, EP and gems are read after both recoveries.
        string after = o.Substring(o.LastIndexOf("> show"));
        Assert.Contains("HP: \"100/100\"", after);
        Assert.Contains("EP: \"10/10\"", after);
        // 100 gems less the 15 for the refill leaves 85.
        Assert.Contains("gem: \"85\"", after);
        // The EP dialog must be closed once the refill is bought.
        Assert.DoesNotContain("86RecoveryEP", after);
    }

    [Fact]
    public void EpDialogAtTheDailyCapSaysNoMoreRefills()
    {
        // An errand uses EP, the 5th refill of the day brings it back, a second errand uses it again.
        string o = GameRun.Play(GameRun.Login("epcap") + "tap exitBtn\nwait 1\ntap questBtn\nwait 2\ntap doBtn\nwait 2\ntap epBtn\nwait 1\n"
            + "tap freeOk\nwait 1\ntap okBtn\nwait 2\ntap doBtn\nwait 2\ntap epBtn\nwait 1\nshow\n");
        // The fifth refill of the day reaches the cap: the tip changes and freeOk is disabled.
        Assert.Contains("freeRecoverInfo: \"Refills used today: 5\"", o);
        Assert.Contains("freeTip: \"No more refills today.\"", o);
        Assert.Contains("freeOk: UIButton disabled", o);
    }

    [Fact]
    public void BuyGoldPricesTheNextPurchase()
    {
        string o = GameRun.Play(GameRun.LoginClosingPopups("vetGold") + "tap goldBtn\nwait 1\ntap buyBtn\nwait 1\ntap okBtn\nwait 2\n"
            + "tap goldBtn\nwait 1\nshow\n");
        // The first buy took 2 gems (100 to 98) and raised gold from 5000 to 6000; the dialog
        // opened again prices the second of five daily buys.
        Assert.Contains("info: \"1800 gold for 4 gems\"", o);
        Assert.Contains("todayTimes: \"1/5\"", o);
        Assert.Contains("gold: \"6000\"", o);
        Assert.Contains("gem: \"98\"", o);
    }

    [Fact]
    public void BuyAnAttributePointFromTheBag()
    {
        // Row 6 of the bag is item 18004, the attribute point.
        string o = GameRun.Play(GameRun.LoginClosingPopups("vetProperty") + "tap itemBtn\nwait 2\ntap 6\nwait 1\nshow\ntap buyBtn\nwait 2\nshow\n");
        // The dialog prices one point at 5 gems, and buying it takes gems from 100 to 95.
        Assert.Contains("info: \"Buy 1 attribute point(s) for 5 gems\"", o);
        Assert.Contains("content: \"Attribute point bought!\"", o);
        Assert.Contains("gem: \"95\"", o);
    }

    [Fact]
    public void StatusSheetShowsStatsBonusesOwnerAndOpensTheOwnersProfile()
    {
        // The first show is the status sheet with its help open; ownerBtn then opens Ajax's
        // profile for the second show.
        string o = GameRun.Play(GameRun.LoginClosingPopups("vetStatus") + "tap iconBtn\nwait 2\ntap statusHelp\nwait 1\nshow\ntap ownerBtn\nwait 2\nshow\n");
        Assert.Contains("uId: \"1001\"", o);
        Assert.Contains("allAP: \"208\"", o);
        Assert.Contains("attackBonusToOther: \"15\"", o);
        Assert.Contains("myOwner: \"Ajax\"", o);
        Assert.Contains("ownerLV: \"21\"", o);
        Assert.Contains("guildName: \"No guild\"", o);
        Assert.Contains("todayHonor: \"20/500\"", o);   // not the Crete owner (the Thebans are)
        Assert.Contains("intro: \"Your profile shows", o);
        // Only the last show has to hold the owner's profile.
        Assert.Contains("06RoleCompare(Clone)", o.Substring(o.LastIndexOf("> show")));
    }

    [Fact]
    public void SpendPointsUpdatesTheSheetAndTheHud()
    {
        string o = GameRun.Play(GameRun.LoginClosingPopups("vetPoints") + "tap iconBtn\nwait 2\ntap serPoint\nwait 1\n"
            + "tap addMaxHP\ntap addMaxHP\ntap addForce\ntap addMaxEP\ntap okBtn\nwait 2\nshow\n");
        // The Hero has 3 points: two addMaxHP taps and one addForce tap spend them all, so the
        // addMaxEP tap is refused.
        Assert.Contains("error: addMaxEP cannot tap", o);
        // Each addMaxHP adds 1 to the maximum (100 to 102) while current HP stays at 80, as the
        // HUD line below checks.
        Assert.Contains("HP: \"102\"", o);
        Assert.Contains("force: \"11\"", o);
        Assert.Contains("points: \"0\"", o);
        Assert.Contains("HP: \"80/102\"", o);
    }

    [Fact]
    public void ChangeAvatarHandsOffToThePlatformScreen()
    {
        // On this platform (91 Android) the portrait is changed on the platform's own screen.
        string o = GameRun.Play(GameRun.LoginClosingPopups("vetAvatar") + "tap iconBtn\nwait 2\ntap icon\nwait 2\nshow\n");
        // The status sheet stays open and no avatar panel is made.
        Assert.Contains("14RoleStatus(Clone)", o);
        Assert.DoesNotContain("69Head", o);
    }

    [Fact]
    public void OnlineExpGiftCountsDownAndGivesExp()
    {
        // The first show sees the gift ready; after the first tap the gift counts down, so the
        // second tap is refused.
        string o = GameRun.Play(GameRun.LoginClosingPopups("vetGift") + "wait 2\nshow\ntap giftBtn\nwait 2\ntap giftBtn\nshow\n");
        Assert.Contains("giftInfo: \"Free experience is ready!\"", o);
        string after = o.Substring(o.LastIndexOf("> show"));
        // In the last show, 450 exp were given and the next gift is about ten minutes away,
        // matched only to the tens of seconds.
        Assert.Contains("expGot: \"450\"", after);
        Assert.Contains("giftInfo: \"Next free experience in:\"", after);
        Assert.Contains("giftCountDown: \"00:09:5", after);
        Assert.Contains("error: giftBtn cannot tap", o);
    }

    [Fact]
    public void LevelUpShowsRewardsAndTheNewSkillValues()
    {
        string o = GameRun.Play(GameRun.LoginClosingPopups("vetLevel") + "wait 2\ntap giftBtn\nwait 2\nshow\n"
            + "tap 47FullScreenBtn(Clone)\nwait 1\ntap 47FullScreenBtn(Clone)\nwait 1\ntap iconBtn\nwait 2\nshow\n");
        // The gift's 450 exp on top of 300/692 makes 750, which passes 692, so the Hero goes from
        // level 17 to 18.
        Assert.Contains("levelNum: \"18\"", o);
        Assert.Contains("levelUpInfo: \"You grow stronger.", o);
        Assert.Contains("itemName1: \"Gems\"", o);
        Assert.Contains("itemName2: \"Healing Potion\"", o);
        Assert.Contains("itemNum3: \"1\"", o);
        string after = o.Substring(o.LastIndexOf("> show"));
        // After the two taps on 47FullScreenBtn(Clone), the level-up panel is gone from the last
        // show.
        Assert.DoesNotContain("21LevelUp", after);
        Assert.Contains("level: \"18\"", after);
        // Sync ids 210 and 211 are anti-AP and anti-DP.
        Assert.Contains("ignoreAttack: \"6%\"", after);
        Assert.Contains("ignoreDefence: \"4%\"", after);
    }

    [Fact]
    public void DailyRewardShowsTheCalendarToToday()
    {
        // Without closing the popups, the daily reward is open for the first show; okBtn closes it
        // before the second.
        string o = GameRun.Play(GameRun.Login("vetDaily") + "show\ntap okBtn\nwait 1\nshow\n");
        // Three reward slots are listed and no fourth, with two more days to go.
        Assert.Contains("intro: \"Log in 2 more day(s) in a row for the grand reward.\"", o);
        Assert.Contains("boundName1: \"Small Healing Potion\"", o);
        Assert.Contains("boundName3: \"Small Stamina Draught\"", o);
        Assert.DoesNotContain("boundName4", o);
        Assert.DoesNotContain("45DailyBouns", o.Substring(o.LastIndexOf("> show")));
    }
}
