/*
 * Checks the example end to end through the same entry points a user reaches. Each test resets the
 * engine through Program.Start, feeds command lines to Program.Command and compares the state
 * lines that Show prints on the redirected console. Type captures what was written after a mark in
 * the StringWriter, Screen narrows that to the last state line, and StartRace sets the money
 * before clicking into a race. Money is written straight into PlayerPrefs between commands, and
 * the scripts' results are read back from there and from the printed texts.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test is a fresh run of the example, driven by the commands that a user types. The engine's
/// state is static, so xunit runs these one at a time (one class).
/// </summary>
public class JobTests
{
    /// <summary>
    /// Collects everything printed during the test: the state lines, and also the stubs' ad, share
    /// and open-URL lines.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        // Output is redirected before Start so the first main-menu line is captured too. Start
        // also clears PlayerPrefs and the objects, so each test begins with zero money.
        Console.SetOut(output);
        Program.Start();
    }

    /// <summary>Types the lines and returns what the program printed for them.</summary>
    string Type(params string[] lines)
    {
        // Marks the current end of the buffer so only what these lines print is returned, not the
        // start-up line or earlier calls.
        int from = output.GetStringBuilder().Length;
        foreach (string line in lines)
            Program.Command(line);
        return output.ToString().Substring(from);
    }

    /// <summary>The state line printed after the last of the lines.</summary>
    string Screen(params string[] lines)
    {
        // Each Command ends with a Show line, so the last non-empty line is the state after the
        // final command. Trim drops the carriage return that a CRLF newline leaves after splitting
        // on '\n'.
        return Type(lines).TrimEnd().Split('\n').Last().Trim();
    }

    string StartRace(string button, int money)
    {
        // Written after Start has cleared PlayerPrefs, so it is the only money the race button
        // sees.
        PlayerPrefs.SetInt("money", money);
        return Screen("click playbtnfunction", "click " + button);
    }

    static int Count(string text, string part)
    {
        // Splitting gives one more piece than there are matches: "x ad y ad" split on "ad" gives 3
        // pieces, so 2.
        return text.Split(part).Length - 1;
    }

    [Theory]
    [InlineData("mainmenu")]
    [InlineData("mapselection")]
    public void KitShopSellsAKitFor50(string scene)
    {
        // Reaching map selection takes one click from the main menu; the kit shop is checked in
        // both scenes.
        if (scene == "mapselection")
            Type("click playbtnfunction");
        PlayerPrefs.SetInt("money", 120);
        // 120 less the kit's price of 50 leaves 70, and the bought panel opens.
        Assert.Equal($"[{scene}] pointtext=70 kittext=1 | shown: boughtPanel", Screen("click buykit"));
        Assert.Equal($"[{scene}] pointtext=70 kittext=1 | shown:", Screen("click okbtn"));
        PlayerPrefs.SetInt("money", 20);
        // 20 is below the price, so the money and kit count stay as they were and only the
        // no-money panel opens.
        Assert.Equal($"[{scene}] pointtext=20 kittext=1 | shown: noMoneyPanel", Screen("click buykit"));
        Assert.EndsWith("shown:", Screen("click okbtn"));
    }

    [Fact]
    public void MainMenuOpensButtonsAndGoesToMapSelectionAndBack()
    {
        Assert.EndsWith("shown: btnpanel", Screen("click startbtnfunction"));
        Assert.StartsWith("[mapselection]", Screen("click playbtnfunction"));
        Assert.StartsWith("[mainmenu]", Screen("click back"));
    }

    [Fact]
    public void BackButtonAsksBeforeQuittingAndYesEndsTheRun()
    {
        // If it ran, the fourth line would open the button panel. The expected output ends with
        // the line for yes, so Main must stop once yes sets Engine.quit.
        Console.SetIn(new StringReader("key Escape\nclick no\nclick yes\nclick startbtnfunction\n"));
        Program.Main();
        // Lines are trimmed so a CR from a CRLF newline does not spoil the comparison.
        string[] lines = output.ToString().TrimEnd().Split('\n').Select(l => l.Trim()).ToArray();
        Assert.Equal(new[] { "ad: StartApp", "[mainmenu] pointtext=0 kittext=0 | shown: quitpanel",
            "[mainmenu] pointtext=0 kittext=0 | shown:", "[mainmenu] pointtext=0 kittext=0 | shown:" }, lines.Skip(lines.Length - 4));
    }

    [Fact]
    public void LinksShareAndOpenTheirOwnAddresses()
    {
        // Each link's expected text is this common prefix plus its own app id.
        string store = "https://play.google.com/store/apps/details?id=com.veldetra.";
        Assert.Contains("share: \"Lets Play Ultimate Car Drift Racing \" " + store + "ultimate.car.drift.racing.free\n", Type("click share"));
        Assert.Contains("open URL: " + store + "ultimate.car.drift.racing.free\n", Type("click rate"));
        Assert.Contains("open URL: https://play.google.com/store/apps/developer?id=Veldetra\n", Type("click more"));
        Assert.Contains("open URL: " + store + "crazy.roof.car.jump.free\n", Type("click ad1"));
        Assert.Contains("open URL: " + store + "dune.bashing.desert.racing.multiplayer\n", Type("click ad2"));
    }

    [Fact]
    public void OneMusicObjectOutlivesSceneLoads()
    {
        // Single fails if a second music object is found. Destroyed objects are dropped from
        // Engine.objects, so only live ones count.
        UnityEngine.Object first = UnityEngine.Object.FindObjectsOfType(typeof(bgmusicrepeat)).Single();
        // Coming back builds the main menu again, and that adds another music object; the
        // assertion below expects the first one to be the one that remains.
        Type("click playbtnfunction", "click back");
        Assert.Same(first, UnityEngine.Object.FindObjectsOfType(typeof(bgmusicrepeat)).Single());
    }

    [Fact]
    public void EachRaceButtonShowsOnlyItsOwnPanel()
    {
        Type("click playbtnfunction");
        string[] races = { "first", "second", "third", "fourth", "fifth", "sixth" };
        foreach (string race in races)
        {
            // The fourth button is spelled raceforth, unlike its panel.
            string button = race == "fourth" ? "raceforth" : "race" + race;
            Assert.EndsWith($"shown: race{race}SelectPanel", Screen("click " + button));
        }
    }

    /// <summary>
    /// Each row gives the button, the money before, the expected scene and the money after. For
    /// example, startbtnlvl6 with 2100 leaves 100, while with 1999 it stays in map selection with
    /// the money untouched.
    /// </summary>
    [Theory]
    [InlineData("startbtnlvl1", 0, "my Third", 0)]
    [InlineData("startbtnlvl4", 0, "my Third 1", 0)]
    [InlineData("startbtnlvl2", 2500, "my Second", 1500)]
    [InlineData("startbtnlvl5", 1000, "my Second 1", 0)]
    [InlineData("startbtnlvl3", 2000, "my first", 0)]
    [InlineData("startbtnlvl6", 2100, "my first 1", 100)]
    [InlineData("startbtnlvl2", 999, "mapselection", 999)]
    [InlineData("startbtnlvl6", 1999, "mapselection", 1999)]
    public void StartButtonsChargeAndLoadTheirRace(string button, int money, string scene, int left)
    {
        string screen = StartRace(button, money);
        Assert.StartsWith($"[{scene}]", screen);
        Assert.Equal(left, PlayerPrefs.GetInt("money"));
        // The no-money panel shows exactly when the race did not load.
        Assert.Equal(scene == "mapselection", screen.EndsWith("shown: noMoneyPanel"));
    }

    [Theory]
    [InlineData("startbtnlvl3", 2000, 1000, 1)]
    [InlineData("startbtnlvl2", 1000, 2000, 0)]
    [InlineData("startbtnlvl1", 0, 5000, 1)]
    public void ThreeLapsInOrderWinTheRace(string button, int money, int prize, int winAds)
    {
        StartRace(button, money);
        string printed = "";
        // A lap is entering and leaving A, B, C and D in order; entering A shows the lap number.
        for (int lap = 1; lap <= 3; lap++)
        {
            Assert.Contains($"laptext={lap} ", Screen("enter A 0"));
            printed = Type("exit", "enter B 0", "exit", "enter C 0", "exit", "enter D 0", "exit");
            Assert.Contains($"laptext={lap} ", printed);
        }
        Assert.EndsWith("shown: winpanel", printed.Trim());
        // The money starts at exactly the race's price, so what is left after the win is the prize
        // alone, for example 2000 paid and 1000 won.
        Assert.Equal(prize, PlayerPrefs.GetInt("money"));
        // Five more seconds leave the finished screen exactly as it was.
        Assert.Equal(printed.Trim().Split('\n').Last(), Screen("wait 5"));
        // Ads are counted over the whole test output, so winAds is the number of win ads for that
        // button's race.
        Assert.Equal(winAds, Count(output.ToString(), "ad: Heyzapp"));
    }

    /// <summary>
    /// tag is a checkpoint taken out of order after A; inside and outside are car z positions, one
    /// inside the warning window and one outside it.
    /// </summary>
    [Theory]
    [InlineData("startbtnlvl3", 2000, "C", "170", "150")]
    [InlineData("startbtnlvl2", 1000, "D", "81", "83")]
    [InlineData("startbtnlvl1", 0, "C", "8815", "8805")]
    public void WrongCheckpointWarnsOnlyInsideItsWindowAndDoesNotCount(string button, int money, string tag, string inside, string outside)
    {
        StartRace(button, money);
        Type("enter A 0");
        Assert.EndsWith("shown:", Screen($"enter {tag} {inside}"));
        Assert.EndsWith("shown:", Screen("exit", $"enter {tag} {outside}", "exit"));
        // Only entering inside the window brings up the warning panel, and only after the wait.
        Assert.EndsWith("shown: wrongtextpanel", Screen($"enter {tag} {inside}", "exit", "wait 1.9"));
        // The warning is still shown after five seconds paused.
        Assert.EndsWith("shown: pausepanel wrongtextpanel", Screen("click pause", "wait 5"));
        Assert.EndsWith("shown:", Screen("click resume", "wait 0.1"));
        // The wrong entries did not count: lap 2 starts only after B, C and D are passed in order.
        Assert.Contains("laptext=1 ", Screen("enter B 0", "exit", "enter C 0", "exit", "enter D 0", "exit"));
        Assert.Contains("laptext=2 ", Screen("enter A 0"));
    }

    [Theory]
    [InlineData("startbtnlvl3", 2000)]
    [InlineData("startbtnlvl2", 1000)]
    [InlineData("startbtnlvl1", 0)]
    public void TimerCountsDownAndEndsTheRaceOnce(string button, int cost)
    {
        PlayerPrefs.SetInt("money", 50);
        Type("click buykit");
        // Right after loading, the lap text is empty, the bought kit shows, and the 120-second
        // timer reads 119.
        Assert.EndsWith("laptext= kittext=1 timetext=119 | shown:", StartRace(button, cost));
        Assert.Contains("timetext=1 ", Screen("wait 118"));
        Assert.EndsWith("timetext=0 | shown:", Screen("wait 1"));
        // The time panel appears a second after the text reaches 0.
        string timeUp = Screen("wait 1");
        Assert.EndsWith("timetext=0 | shown: timepanel", timeUp);
        // Nothing changes afterwards, and the interstitial is printed just once over the whole
        // test.
        Assert.Equal(timeUp, Screen("wait 5"));
        Assert.Equal(1, Count(output.ToString(), "ad: Interstitial"));
    }

    [Fact]
    public void PauseHoldsTheTimerAndRestartAndHomeRunTimeAgain()
    {
        StartRace("startbtnlvl1", 0);
        Assert.Contains("ad: Unityadd", Type("click pause"));
        // Three seconds paused leave the timer at 119.
        Assert.Equal("[my Third] laptext= kittext=0 timetext=119 | shown: pausepanel", Screen("wait 3"));
        Assert.Contains("timetext=118 ", Screen("click resume", "wait 1"));
        Type("enter A 0", "exit", "enter B 0", "exit", "enter C 0", "exit", "enter D 0", "exit", "click pause");
        // After restart the lap text is empty again, and one second in the timer reads 118.
        Assert.Equal("[my Third] laptext= kittext=0 timetext=118 | shown:", Screen("click restart", "wait 1"));
        Assert.Contains("laptext=1 ", Screen("enter A 0"));
        Assert.StartsWith("[mainmenu]", Screen("click pause", "click home"));
        // Going home from the pause menu leaves the time scale back at 1.
        Assert.Equal(1, Time.timeScale);
    }
}
