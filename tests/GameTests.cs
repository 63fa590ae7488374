/*
 * Builds each scene with Scene.Load, drives it by sending messages and frames directly, and checks
 * GameState, PlayerPrefs, which objects are active, Text contents and console output. PlayerPrefs,
 * SceneManager.asked, GameState's statics and Console.Out are all shared static state, so the
 * constructor resets them before every test and the assembly attribute stops tests from running in
 * parallel. load sends Start without a frame, and press sends one message followed by one frame,
 * which matches a single typed line in the host. Sounds and exceptions printed by SendMessage end
 * up in the captured writer, where the tests can assert on them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of the game through its scene as the start builds it, then the rules the jobs rest on.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets a fresh writer and none sees
    /// another's output.
    /// </summary>
    StringWriter console = new StringWriter();

    public GameTests()
    {
        // This clears only the in-memory dictionary, which also drops anything read from
        // PlayerPrefs.json when PlayerPrefs was first used.
        PlayerPrefs.DeleteAll();
        // LoadScene only records the name, so clearing it lets a test tell whether its own presses
        // asked for a scene.
        SceneManager.asked = null;
        // The tests compare against these starting values, e.g. AbsentSaveKeysKeepTheDefaults
        // expects this gun name and a timerRate of 20.
        GameState.Player = new GameState.Hero();
        GameState.myGun = new GameState.Gun("Помповый дробовик", 5, 2, 0, 0);
        GameState.myBag = new GameState.Bag("Потёртая сумка", 2, 0);
        GameState.myArm = new GameState.Outfit("Комбез", 0, 0, 0);
        GameState.timerRate = 20f;
        GameState.haveAds = "Yes";
        GameState.lang = "eng";
        Console.SetOut(console);
    }

    static Scene load(string name)
    {
        Scene scene = Scene.Load(name);
        // Unlike the host, no frame follows Start, so assertions see the state exactly as Start
        // left it.
        scene.Send("Start");
        return scene;
    }

    static GameObject find(Scene scene, string name)
    {
        // First throws if no object has the name, so a misspelt name fails the test instead of
        // passing vacuously.
        return scene.objects.First(o => o.name == name);
    }

    static string text(Scene scene, string name)
    {
        return find(scene, name).GetComponent<Text>().text;
    }

    static bool[] shown(Scene scene, string prefix)
    {
        // Objects come back in creation order, so the prefix page yields page0 to page3 in that
        // order.
        return scene.objects.Where(o => o.name.StartsWith(prefix)).Select(o => o.activeSelf).ToArray();
    }

    static void press(Scene scene, string button)
    {
        scene.Send(button);
        scene.Frame();
    }

    [Fact]
    public void LanguagePickerSendsNewPlayerToTutorialAndReturningOneToMain()
    {
        Screen.currentResolution = new Resolution { width = 800, height = 600 };
        Scene scene = load("Loading");
        Assert.Equal("800x600", text(scene, "res"));
        press(scene, "rus");
        Assert.Equal("rus", GameState.lang);
        // Nothing loads the asked scene here, so the test reads which scene the button requested.
        Assert.Equal("StartScene", SceneManager.asked);

        // With this key set, the same picker sends the player to Main instead of the tutorial.
        PlayerPrefs.SetString("start", "Уже играл");
        press(load("Loading"), "eng");
        Assert.Equal("eng", GameState.lang);
        Assert.Equal("Main", SceneManager.asked);
    }

    [Fact]
    public void TutorialShowsEachPageThenLoadsMainAndMarksPlayerReturning()
    {
        Scene scene = load("StartScene");
        press(scene, "dalee");
        Assert.Equal(new[] { false, true, false, false }, shown(scene, "page"));
        press(scene, "dalee");
        // After two presses no scene has been asked for and the key is still empty; only the third
        // press on the last page does both.
        Assert.Null(SceneManager.asked);
        Assert.Equal("", PlayerPrefs.GetString("start"));
        press(scene, "dalee");
        Assert.True(find(scene, "page3").activeSelf);
        // Loading the asked name proves it names a scene Scene.Load can build.
        Assert.Equal("Main", Scene.Load(SceneManager.asked).name);
        Assert.Equal("Уже играл", PlayerPrefs.GetString("start"));
    }

    [Fact]
    public void SavesWhileAliveAndRestoresThemAtStart()
    {
        Scene scene = load("Main");
        scene.Frame();
        // With the fresh Hero from the constructor, a frame writes no iSave; after the changes
        // below, the next frame does.
        Assert.Equal("", PlayerPrefs.GetString("iSave"));

        GameState.Player.Health = 10;
        GameState.Player.Level = 5;
        GameState.myGun = new GameState.Gun("Обрез", 7, 3, 10, 2);
        GameState.myBag = new GameState.Bag("Рюкзак", 6, 1);
        GameState.myArm = new GameState.Outfit("Броня", 2, 1, 30);
        GameState.timerRate = 5;
        GameState.haveAds = "No";
        scene.Frame();

        // Wiping the in-memory state means the values asserted after load can only come from
        // PlayerPrefs.
        GameState.Player = new GameState.Hero();
        GameState.myGun = null;
        GameState.myBag = null;
        GameState.myArm = null;
        GameState.timerRate = 20;
        load("Main");
        Assert.Equal(5, GameState.Player.Level);
        Assert.Equal(10, GameState.Player.Health);
        Assert.Equal(("Обрез", 7, 2), (GameState.myGun.name, GameState.myGun.damage, GameState.myGun.num));
        Assert.Equal(("Рюкзак", 6), (GameState.myBag.name, GameState.myBag.slots));
        Assert.Equal(("Броня", 2, 30), (GameState.myArm.name, GameState.myArm.n, GameState.myArm.armor));
        Assert.Equal(5, GameState.timerRate);
        Assert.Equal("No", GameState.haveAds);
    }

    [Fact]
    public void AbsentSaveKeysKeepTheDefaults()
    {
        load("Main");
        Assert.Equal(1, GameState.Player.Level);
        Assert.Equal("Помповый дробовик", GameState.myGun.name);
        Assert.Equal(20, GameState.timerRate);
        Assert.Equal("Yes", GameState.haveAds);
    }

    static void leftAgo(double seconds)
    {
        // The date is written as the local DateTime's string and wrapped as JSON, so starting Main
        // sees the game as closed that many seconds ago.
        dateSaver.dateSave old = new dateSaver.dateSave { data = DateTime.Now.AddSeconds(-seconds) + string.Empty };
        PlayerPrefs.SetString("dateSave", JsonUtility.ToJson(old));
    }

    [Fact]
    public void OfflineTimeComesOffTheRewardTimer()
    {
        leftAgo(100);
        load("Main");
        // A timer of 600 less the 100 s away gives 500; the one-second window allows for the clock
        // moving between leftAgo and Start.
        Assert.InRange(GameState.Player.Timer, 499, 500);
        Assert.NotEqual("", PlayerPrefs.GetString("dateSave"));
    }

    [Fact]
    public void OfflineTimeStopsAtZeroAndFirstLaunchHasNone()
    {
        // 25 hours away is more than the timer holds, so it stops at 0 rather than going negative.
        leftAgo(86400 + 3600);
        load("Main");
        Assert.Equal(0, GameState.Player.Timer);

        PlayerPrefs.DeleteAll();
        GameState.Player.Timer = 600;
        load("Main");
        Assert.Equal(600, GameState.Player.Timer);
        // SendMessage prints any exception a script throws, so an empty console shows that a
        // missing dateSave was handled without one.
        Assert.Equal("", console.ToString());
    }

    [Fact]
    public void ItemsApplyTheirEffectsTakeOneAndPlayTheirSound()
    {
        Scene scene = load("Main");
        GameState.Hero p = GameState.Player;
        p.canned = p.meat = p.water = p.Medkits = p.cola = p.beer = 2;
        p.MaxHealth = 200;
        p.Health = 50;
        p.hung = p.thirst = 50;
        p.Radiation = 50;
        p.Intellect = 3;

        press(scene, "UseCanned");
        // Worked from 50s: canned gives hung +15, Health +8, thirst −5; meat hung +10, Radiation
        // +5; water Health +5, Radiation −5, thirst +15.
        Assert.Equal((65, 58f, 45), (p.hung, p.Health, p.thirst));
        press(scene, "UseMeat");
        Assert.Equal((75, 55), (p.hung, p.Radiation));
        press(scene, "UseWater");
        Assert.Equal((63f, 50, 60), (p.Health, p.Radiation, p.thirst));
        press(scene, "UseMedkit");
        // Medkit gives hung −15, thirst −10, Health +41, Radiation −8; cola gives MaxHealth +2,
        // hung +5, thirst +5, Radiation −5; beer gives thirst +5 and 15 to 19 exp.
        Assert.Equal((60, 50, 104f, 42), (p.hung, p.thirst, p.Health, p.Radiation));
        press(scene, "UseNukaCola");
        Assert.Equal((202f, 65, 55, 47), (p.MaxHealth, p.hung, p.thirst, p.Radiation));
        press(scene, "UseBeer");
        Assert.Equal(60, p.thirst);
        Assert.InRange(p.exp, 15, 19);

        Assert.Equal(new[] { "x1", "x1", "x1", "x1", "x1", "x1" },
            new[] { "canned", "meat", "water", "medkits", "cola", "beer" }.Select(n => text(scene, n)));
        // Each line is trimmed so a carriage return from the platform's newline does not break the
        // comparison.
        Assert.Equal("sound: canned,sound: meat,sound: water,sound: medkit,sound: cola,sound: beer",
            string.Join(",", console.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim())));
    }

    [Fact]
    public void ItemWithNoneLeftPlaysFailureSoundAndChangesNothing()
    {
        Scene scene = load("Main");
        GameState.Player.hung = 40;
        string before = JsonUtility.ToJson(GameState.Player);
        foreach (string use in new[] { "UseCanned", "UseMeat", "UseWater", "UseMedkit", "UseNukaCola", "UseBeer" })
            press(scene, use);
        // The presses' frames count the timer down, so it is set back to the snapshot's 600 before
        // the two JSON strings are compared.
        GameState.Player.Timer = 600;
        Assert.Equal(before, JsonUtility.ToJson(GameState.Player));
        Assert.Equal(6, console.ToString().Split('\n').Count(l => l.Trim() == "sound: no"));
    }

    [Fact]
    public void EachStepKeepsStatsInBounds()
    {
        Scene scene = load("Main");
        GameState.Hero p = GameState.Player;
        (p.MaxHealth, p.Health, p.hung, p.thirst, p.Radiation) = (40, 90, 130, -5, -7);
        scene.Frame();
        // Health 90 is cut to MaxHealth 40, hung 130 to 100, and thirst −5 and Radiation −7 are
        // raised to 0.
        Assert.Equal((40f, 100, 0, 0), (p.Health, p.hung, p.thirst, p.Radiation));
        (p.hung, p.thirst) = (-3, 140);
        scene.Frame();
        Assert.Equal((0, 100), (p.hung, p.thirst));
    }

    [Fact]
    public void BeerPastTheThresholdLevelsUpAndShowsThePanels()
    {
        Scene scene = load("Main");
        GameState.Hero p = GameState.Player;
        (p.beer, p.exp, p.MaxHealth, p.Health) = (1, 600, 40, 10);
        press(scene, "UseBeer");
        // From 600 exp, beer's 15 or more crosses the threshold: level 2, exp back to 0, all
        // becomes 9 and Health is filled to MaxHealth 40.
        Assert.Equal((2, 0, 9, 40f), (p.Level, p.exp, p.all, p.Health));
        Assert.True(find(scene, "levelUpPanel").activeSelf);
        Assert.Equal("2", text(scene, "levelUpText"));
        Assert.True(find(scene, "messagePanel").activeSelf);
        Assert.Equal("Получен новый уровень", text(scene, "messageText"));
    }

    [Fact]
    public void NoLevelUpBelowTheThresholdOrAtLevel38()
    {
        Scene scene = load("Main");
        GameState.Hero p = GameState.Player;
        (p.beer, p.exp, p.Level) = (2, 580, 1);
        press(scene, "UseBeer");
        Assert.Equal(1, p.Level);
        // 580 plus beer's 15 to 19 reaches at most 599, so the level stays; the next case shows
        // that level 38 blocks a level-up even with 100000 exp.
        Assert.InRange(p.exp, 595, 599);
        (p.exp, p.Level) = (100000, 38);
        press(scene, "UseBeer");
        Assert.Equal(38, p.Level);
        Assert.False(find(scene, "levelUpPanel").activeSelf);
    }

    static int[] reputations()
    {
        return new[] { GameState.Player.NcrReputation, GameState.Player.BosReputation, GameState.Player.ReyReputation };
    }

    [Fact]
    public void FactionEventYesRaisesThatFactionAndLowersTheOthers()
    {
        GameState.lang = "rus";
        Scene scene = load("Main");
        GameState.Player.NcrReputation = GameState.Player.BosReputation = GameState.Player.ReyReputation = 50;
        press(scene, "fractionEvent");
        Assert.True(find(scene, "fractionPanel").activeSelf);
        // Opening the panel hides the hero; answering brings it back.
        Assert.False(find(scene, "hero").activeSelf);
        Assert.Contains("Одобрить", text(scene, "desc"));

        press(scene, "Yes");
        int[] r = reputations();
        // Exactly one faction gains 1 to 3 and the other two each lose 1 to 3; which faction is
        // chosen varies, so the assertions count matches instead of checking positions.
        Assert.Single(r, v => v >= 51 && v <= 53);
        Assert.Equal(2, r.Count(v => v >= 47 && v <= 49));
        Assert.False(find(scene, "fractionPanel").activeSelf);
        Assert.True(find(scene, "hero").activeSelf);
        Assert.Equal("НКР: " + r[0], text(scene, "ncr"));
        // bosSlider2 is the last of the three BoS sliders, and the Yes frame has already set it to
        // the new reputation.
        Assert.Equal(r[1], find(scene, "bosSlider2").GetComponent<Slider>().value);
    }

    [Fact]
    public void FactionEventNoLowersOnlyThatFactionInEnglish()
    {
        Scene scene = load("Main");
        GameState.Player.NcrReputation = GameState.Player.BosReputation = GameState.Player.ReyReputation = 50;
        press(scene, "fractionEvent");
        Assert.Contains("Would you", text(scene, "desc"));
        press(scene, "No");
        int[] r = reputations();
        // No lowers only the chosen faction, by 1 or 2, and leaves the other two at 50.
        Assert.Single(r, v => v == 48 || v == 49);
        Assert.Equal(2, r.Count(v => v == 50));
        Assert.True(find(scene, "hero").activeSelf);
        Assert.False(find(scene, "fractionPanel").activeSelf);
    }

    [Fact]
    public void StandingShowsLeaderClampsReputationsAndCountsDownToReward()
    {
        GameState.Player.Timer = 65.4f;
        Scene scene = load("Main");
        Assert.Equal("Every 10 minutes I will receive:", text(scene, "translate0"));
        scene.Frame();
        // 65.4 less one 0.02 s frame is 65.38, which shows as 1 minute and 5 whole seconds.
        Assert.Equal("Remained before the award: 1:05", text(scene, "timer"));
        Assert.Equal("My fraction: НКР", text(scene, "myFraction"));
        Assert.True(find(scene, "ncrEmblem").activeSelf);

        (GameState.Player.NcrReputation, GameState.Player.BosReputation, GameState.Player.ReyReputation) = (-4, 130, 20);
        scene.Frame();
        // Out-of-range reputations are clamped to 0..100 within one frame, and the emblem follows
        // the new leader.
        Assert.Equal(new[] { 0, 100, 20 }, reputations());
        Assert.Equal("Brotherhood: 100", text(scene, "bos"));
        Assert.Equal(new[] { false, true, false }, new[] { "ncrEmblem", "bosEmblem", "reyEmblem" }.Select(n => find(scene, n).activeSelf));

        GameState.Player.Timer = 0.01f;
        Assert.False(find(scene, "rewardButton").activeSelf);
        // 0.01 less 0.02 goes below zero, which shows the reward button, while the label reads
        // 0:00 instead of a negative time.
        scene.Frame();
        Assert.True(find(scene, "rewardButton").activeSelf);
        Assert.Equal("Remained before the award: 0:00", text(scene, "timer"));
    }

    [Fact]
    public void TiedReputationsGoToNcrInRussianLabels()
    {
        GameState.lang = "rus";
        // All three tied at 40 shows NCR as the faction; 600 less one frame, 599.98, reads 9:59.
        GameState.Player.NcrReputation = GameState.Player.BosReputation = GameState.Player.ReyReputation = 40;
        Scene scene = load("Main");
        scene.Frame();
        Assert.Equal("Моя фракция: НКР", text(scene, "myFraction"));
        Assert.True(find(scene, "ncrEmblem").activeSelf);
        Assert.Equal("Осталось до награды: 9:59", text(scene, "timer"));
    }

    [Theory]
    [InlineData(29, 0, 0, 200, 0, 0, 0, 0, 0)]
    [InlineData(30, 0, 0, 200, 0, 2, 0, 0, 0)]
    [InlineData(80, 0, 0, 200, 400, 2, 0, 0, 0)]
    [InlineData(0, 29, 0, 50, 0, 0, 0, 0, 0)]
    [InlineData(0, 30, 0, 50, 0, 0, 0, 3, 0)]
    [InlineData(0, 80, 0, 50, 0, 0, 3, 3, 0)]
    [InlineData(0, 0, 29, 300, 0, 0, 0, 0, 0)]
    [InlineData(0, 0, 30, 300, 0, 0, 0, 0, 4)]
    [InlineData(0, 0, 80, 500, 0, 0, 0, 0, 4)]
    public void RewardPaysByLeadingFactionAndTierThenRestartsCountdown(int ncr, int bos, int rey,
        int cups, int ammo, int water, int canned, int cola, int beer)
    {
        // In each row, a leader at 29 gets cups only, 30 adds the first goods and 80 the second
        // tier, e.g. Rey goes from 300 cups and 4 beer at 30 to 500 cups at 80.
        Scene scene = load("Main");
        GameState.Hero p = GameState.Player;
        (p.NcrReputation, p.BosReputation, p.ReyReputation, p.Timer) = (ncr, bos, rey, -0.01f);
        scene.Frame();
        press(scene, "getReward");
        Assert.Equal((cups, ammo, water, canned, cola, beer), (p.cups, p.ammo, p.water, p.canned, p.cola, p.beer));
        // getReward sets the timer back to 600 and press's frame then takes 0.02 off it, leaving
        // 599.98.
        Assert.InRange(p.Timer, 599.9f, 600);
        Assert.False(find(scene, "rewardButton").activeSelf);
    }

    [Fact]
    public void DeathResetsTheRunDeletesSavesAndRestartLoadsTheStartScene()
    {
        Scene scene = load("Main");
        GameState.Player.Health = 30;
        GameState.Player.Level = 7;
        GameState.myArm = new GameState.Outfit("Броня", 2, 1, 30);
        // The frame runs while Health is 30, so saves exist that ResetProgress must then delete.
        scene.Frame();
        press(scene, "ResetProgress");
        Assert.False(find(scene, "hero").activeSelf);
        Assert.True(find(scene, "diePanel").activeSelf);
        Assert.Equal((1, 0f), (GameState.Player.Level, GameState.Player.Health));
        Assert.Equal(("Комбез", 0), (GameState.myArm.name, GameState.myArm.n));
        Assert.Equal("Помповый дробовик", GameState.myGun.name);
        Assert.Equal("Потёртая сумка", GameState.myBag.name);
        foreach (string key in new[] { "iSave", "gunSave", "bagSave", "armSave" })
            Assert.Equal("", PlayerPrefs.GetString(key));
        // GetFloat returns 0 for a missing key, so −2 shows that timerRate was written again and
        // not deleted.
        Assert.Equal(-2, PlayerPrefs.GetFloat("timerRate"));

        press(scene, "restart");
        Assert.Equal("StartScene", Scene.Load(SceneManager.asked).name);
    }

    [Fact]
    public void OnlyTheWornOutfitIsShown()
    {
        // Outfit index 2 selects outfit2, and the checkArm press re-reads the index after it
        // changes.
        GameState.myArm.n = 2;
        Scene scene = load("Main");
        Assert.Equal(new[] { false, false, true }, shown(scene, "outfit"));
        GameState.myArm.n = 1;
        press(scene, "checkArm");
        Assert.Equal(new[] { false, true, false }, shown(scene, "outfit"));
    }

    [Fact]
    public void OnlyTheCurrentLocationIsShown()
    {
        GameState.Player.Location = 1;
        Scene scene = load("Main");
        Assert.Equal(new[] { false, true, false }, shown(scene, "location"));
        GameState.Player.Location = 2;
        press(scene, "changeLoc");
        Assert.Equal(new[] { false, false, true }, shown(scene, "location"));
    }
}
