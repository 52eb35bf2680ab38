// The store, the bag, the shops, gems and the bank, played through the program against the
// stand-in's veteran Hero ("vet" accounts: 5000 gold, 100 gems, 150 honour, 2000 gold banked of
// 10000, potions, two Wooden Chests, spears, a sword, a cuirass and a shield). List rows are named
// by the pool in the order they were made.
using System.IO;
using Xunit;

public class StoreTests
{
    [Fact]
    public void StoreSellsAPotionAndRefusesAPosterAboveTheLevel()
    {
        // Row 1 is the Small Healing Potion (2 held), row 6 the Wanted Poster (level 20).
        string o = GameRun.Play(GameRun.LoginClosingPopups("vetStore") + "tap storeBtn\nwait 1\ntap 1\nwait 1\ntap buyBtn\nwait 1\nshow\n"
            + "tap exitBtn\nwait 1\ntap 6\nwait 1\ntap buyBtn\nwait 1\nshow\n");
        string bought = GameRun.After(o, "tap exitBtn");
        Assert.Contains("shopTab: UIRadioBtn enabled on", o);
        Assert.Contains("name: \"Small Healing Potion\"\n      info: \"Restores 20 HP.\"\n      num: \"3\"", o);
        Assert.Contains("gold: \"4998\"", o);
        Assert.Contains("info: \"Your level is too low.\"", bought);
    }

    [Fact]
    public void BagUsesAPotionAndOpensAChest()
    {
        // Row 3 is the Small Healing Potion, row 1 the Wooden Chest; the chest gives two Silver Chests.
        string o = GameRun.Play(GameRun.LoginClosingPopups("vetBag") + "tap itemBtn\nwait 1\ntap 3\nwait 1\ntap useBtn\nwait 1\ntap exitBtn\nwait 1\n"
            + "tap 1\nwait 1\ntap openBtn\nwait 1\nshow\n");
        string shown = GameRun.After(o, "show");
        Assert.Contains("name: \"Small Healing Potion\"\n        price: \"2\"\n        num: \"1\"", shown);
        Assert.Contains("awardName: \"Silver Chest\"\n  awarditemNum: \"2\"", shown);
        // The open dialog keeps counting the Wooden Chests, not the Silver ones that came out.
        Assert.Contains("boxName: \"Wooden Chest\"\n      info: \"Open it for 1 random reward.\"\n      boxNum: \"1\"", shown);
        Assert.Contains("name: \"Silver Chest\"", shown);
    }

    [Fact]
    public void GiftCodeRefusedThenRedeemed()
    {
        string o = GameRun.Play(GameRun.LoginClosingPopups("vetGift") + "tap itemBtn\nwait 1\ntap giftBtn\nwait 1\ntype idText NOPE\ntap okBtn\nwait 1\nshow\n"
            + "tap 00ModalDialog(Clone)/okBtn\nwait 1\ntype idText WELCOME\ntap okBtn\nwait 2\nshow\n");
        string refused = o.Substring(0, o.LastIndexOf("> show"));
        Assert.Contains("info: \"That gift code is not valid or has already been used.\"", refused);
        Assert.Contains("okBtn: UIButton enabled\n      closeBtn", refused);
        string redeemed = GameRun.After(o, "show");
        Assert.Contains("content: \"Starter pack collected!\"", redeemed);
        Assert.Contains("name: \"Stamina Draught\"", redeemed);
        Assert.DoesNotContain("97LiBao", redeemed);
    }

    [Fact]
    public void HonourShopSellsAPotionForHonourAndRefusesAStoneAboveIt()
    {
        // Reached through the world map's Crete Island; row 1 is the Great Healing Potion (50 honour),
        // row 4 the Purple Fusion Stone (200, more than the 150 held).
        string o = GameRun.Play(GameRun.LoginClosingPopups("vetHonour") + "tap mapBtn\nwait 1\ntap creteIsland\nwait 2\ntap honorShopBtn\nwait 2\n"
            + "tap 1\nwait 1\ntap buyBtn\nwait 1\nshow\ntap exitBtn\nwait 1\ntap 4\nwait 1\ntap buyBtn\nwait 1\nshow\n");
        string bought = o.Substring(0, o.LastIndexOf("> show"));
        Assert.Contains("honorNum: \"100\"", bought);
        Assert.Contains("name: \"Great Healing Potion\"\n        price: \"50\"\n        num: \"1\"", bought);
        Assert.Contains("info: \"Not enough honour.\"", GameRun.After(o, "show"));
    }

    [Fact]
    public void CityShopSellsAKopisAndMarksTheXiphosTooHigh()
    {
        // Corinth's store: row 2 is the Kopis (level 15), row 3 the Spartan Xiphos (level 20).
        string o = GameRun.Play(GameRun.LoginClosingPopups("vetCity") + "tap shopBtn\nwait 1\ntap 2\nwait 1\ntap firstSellBtn\nwait 1\nshow\n");
        Assert.Contains("name: \"Spartan Xiphos\"\n          attack: \"20\"\n          defence: \"3\"\n          num: \"0\"\n          price: \"2500\"\n          info: \"Level too low\"", o);
        Assert.Contains("name: \"Kopis\"\n      unlockLevel: \"15\"", o);
        Assert.Contains("num: \"1\"\n      inuse: \"1\"", o);
        Assert.Contains("gold: \"3800\"", o);
    }

    [Fact]
    public void EquipmentTabsListStrongestFirstWithTheCountInUse()
    {
        string o = GameRun.Play(GameRun.LoginClosingPopups("vetEquip") + "tap equipBtn\nwait 1\nshow\ntap armorTab\nwait 1\nshow\n");
        string weapons = o.Substring(0, o.LastIndexOf("> tap armorTab"));
        Assert.True(weapons.IndexOf("Iron Spear") < weapons.IndexOf("Bronze Sword") && weapons.IndexOf("Bronze Sword") < weapons.IndexOf("Bronze Spear"));
        Assert.Contains("name: \"Bronze Spear\"\n          attack: \"3\"\n          defence: \"0\"\n          num: \"2\"\n          price: \"100\"\n          info: \"Equipped\"\n          inuse: \"2\"", weapons);
        Assert.Contains("armEquiped: \"4\"", weapons);
        string armour = GameRun.After(o, "show");
        Assert.Contains("name: \"Bronze Shield\"", armour);
        Assert.Contains("armorEquiped: \"2\"", armour);
    }

    [Fact]
    public void GemPacksAskTheOrderServiceAndAPaidOrderIsCheckedOnce()
    {
        // An order kept from an earlier session (the app store paid it); the stand-in knows it paid.
        string data = GameRun.NewDataFolder();
        Directory.CreateDirectory(Path.Combine(data, "s1", "1001"));
        File.WriteAllText(Path.Combine(data, "s1", "1001", "order.txt"), "8paid,8open,");
        GameRun.StartServer();
        GameServer.SetOrderPaid("8paid");
        string o = GameRun.Play(GameRun.LoginClosingPopups("vetGems") + "tap gemBtn\nwait 1\ntap 3\nwait 6\nshow\n", data);
        Assert.Contains("rechargeTab: UIRadioBtn enabled on", o);
        Assert.Contains("name: \"Sack of Gems\"\n          num: \"700\"\n          price: \"9.99\"", o);
        Assert.Contains("content: \"Purchase complete. Your gems have arrived!\"", o);
        // The paid order is done; the unpaid one stays to be checked again.
        Assert.Equal("8open,", File.ReadAllText(Path.Combine(data, "s1", "1001", "order.txt")));
    }

    [Fact]
    public void BankRefusesMoreThanCarriedThenDepositsAndWithdrawsTheMax()
    {
        // The keypad starts at the 5000 carried; 6,00,00 makes it larger.
        string o = GameRun.Play(GameRun.LoginClosingPopups("vetBank") + "tap bankBtn\nwait 1\ntap btn6\ntap btn00\ntap okBtn\nwait 1\nshow\n"
            + "tap 00ModalDialog(Clone)/okBtn\nwait 1\ntap clearBtn\ntap btn1\ntap btn00\ntap btn0\ntap okBtn\nwait 1\nshow\n"
            + "tap withdrawTab\nwait 1\ntap maxBtn\nshow\ntap okBtn\nwait 1\nshow\n");
        Assert.Contains("info: \"You cannot deposit more gold than you carry.\"", o);
        string deposited = o.Substring(o.IndexOf("> tap clearBtn"), o.IndexOf("> tap withdrawTab") - o.IndexOf("> tap clearBtn"));
        Assert.Contains("bankGoldNum: \"3000\"", deposited);
        Assert.Contains("gold: \"4000\"", deposited);
        Assert.Contains("withdrawNum: \"3,000\"", o);
        string withdrawn = GameRun.After(o, "show");
        Assert.Contains("bankGoldNum: \"0\"", withdrawn);
        Assert.Contains("gold: \"7000\"", withdrawn);
    }

    [Fact]
    public void BankLimitRaisedForGems()
    {
        string o = GameRun.Play(GameRun.LoginClosingPopups("vetLimit") + "tap bankBtn\nwait 1\ntap addBtn\nwait 1\nshow\ntap buyBtn\nwait 1\nshow\n");
        Assert.Contains("info: \"Raise your bank limit for 20 gems?\"", o);
        string after = GameRun.After(o, "show");
        Assert.Contains("maximum: \"20,000\"", after);
        Assert.Contains("gem: \"80\"", after);
    }
}
