// The start path, run as a user runs it: the server list, log in, create or choose a role, the main menu.
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewAccountCreatesARoleAndReachesTheMainMenu()
    {
        // A new account gets the create-role screen: a name, a role and startBtn. Then
        // 47FullScreenBtn(Clone) is closed before the main menu is shown.
        string shown = GameRun.Play(GameRun.Login("newcomer") + "type name Aria\ntap role4Btn\ntap startBtn\nwait 3\n"
            + "tap 47FullScreenBtn(Clone)\nwait 2\nshow\n");
        Assert.Contains("0MainMenu_91(Clone)", shown);
        Assert.Contains("level: \"1\"", shown);
        Assert.Contains("gold: \"5000\"", shown);
        Assert.Contains("HP: \"100/100\"", shown);
        Assert.Contains("cityName: \"Argos Village\"", shown);
    }

    [Fact]
    public void TwoRolesAreListedAndTheChosenOneIsPlayed()
    {
        // The first show is the role list; tap btn picks a row and startBtn plays that role.
        string shown = GameRun.Play(GameRun.Login("twofold") + "show\ntap btn\ntap startBtn\nwait 3\nshow\n");
        Assert.Contains("92LandingChoice(Clone)", shown);
        Assert.Contains("\"Ajax\"", shown);
        // Only the last show, the chosen role's main menu, must show level 3.
        Assert.Contains("level: \"3\"", shown.Substring(shown.LastIndexOf("> show")));
    }

    [Fact]
    public void AnEmptyPasswordDoesNotLogIn()
    {
        // No password is typed, so the login button stays and no main menu appears.
        string shown = GameRun.Play("wait 2\ntap startBtn\ntype account player\ntap 91LoginBtn\nwait 3\nshow\n");
        Assert.Contains("91LoginBtn: UIButton enabled", shown);
        Assert.DoesNotContain("0MainMenu_91", shown);
    }

    [Fact]
    public void AVersionThatIsNoNumberIsAskedForThreeTimesThenTheLoadingBlockCloses()
    {
        List<string> asked = new List<string>();
        // The answer "v2" is not a number, so the game asks for version.txt three times and then
        // closes the loading block.
        string server = GameRun.Front(name => name == "version.txt" ? "v2" : null, asked);
        string shown = GameRun.Play(GameRun.Login("player") + "show\n", null, server);
        Assert.Equal(3, asked.FindAll(name => name == "version.txt").Count);
        Assert.DoesNotContain("13Loading(Clone)", shown);
    }

    [Fact]
    public void AMaintenanceCheckThatTakesTooLongIsAskedAgainBeforeTheVersion()
    {
        // The first answer comes after 6 s; the second, at once, says the server is under maintenance.
        List<string> asked = new List<string>();
        string server = GameRun.Front(delegate (string name)
        {
            if (name != "fixing.txt") return null;
            bool first;
            // Front adds the name to asked before calling this, so a count of 1 marks the first
            // request. The lock matches Front's lock, whose handlers run on pool threads.
            lock (asked) first = asked.FindAll(n => n == name).Count == 1;
            if (first) Thread.Sleep(6000);
            return "1";
        }, asked);
        // The wait 8 keeps the game running past the 6 s delay and the second request.
        GameRun.Play(GameRun.Login("player") + "wait 8\n", null, server);
        Assert.Equal(2, asked.FindAll(name => name == "fixing.txt").Count);
        // A maintenance answer stops the start before version.txt is asked for.
        Assert.DoesNotContain("version.txt", asked);
    }

    [Fact]
    public void ServerIdIsCutAtItsDashAndTablesAreCachedUntilTheVersionChanges()
    {
        string data = GameRun.NewDataFolder();
        GameRun.Play(GameRun.Login("player"), data);
        // The server id is saved as s1, and it also names the folder of cached tables.
        Assert.Equal("s1", File.ReadAllText(Path.Combine(data, "ServerID.txt")).Trim());
        string table = Path.Combine(data, "s1", "Config", "filter.txt");
        string version = Path.Combine(data, "s1", "Config", "version.txt");
        Assert.True(File.Exists(table));

        // Same version: the cached table is used as it stands.
        File.AppendAllText(table, "cachedmark\n");
        // Running again with the same data folder and version leaves the appended mark in place.
        GameRun.Play(GameRun.Login("player"), data);
        Assert.Contains("cachedmark", File.ReadAllText(table));

        // An older cached version: every table is downloaded again.
        File.WriteAllText(version, "0");
        // With version 0 cached, the tables are downloaded again, which overwrites the mark.
        GameRun.Play(GameRun.Login("player"), data);
        Assert.DoesNotContain("cachedmark", File.ReadAllText(table));
    }
}
