/*
 * Drives the game's own scenes through text commands (load, wait, stick, keys, spawn, touch,
 * enter, click) and checks the resulting scene objects, saved PlayerPrefs values, Time.timeScale
 * and reported achievements. Every test starts from the constructor's reset, because PlayerPrefs,
 * input axes, time scale, the reported-achievement table and the live scene are all static and
 * carry over between tests. The helpers find objects in Engine.scene by name or tag, so a test
 * reaches its objects the same way whatever scene is loaded. Later assertions often depend on
 * earlier commands in the same test, so a test's command order is part of what it checks.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the start's own scenes and plays them through its commands, as a player types them.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Runs before every test method, and xUnit creates a fresh instance per test. Test
    /// parallelization is turned off because this reset and the commands share static state.
    /// </summary>
    public GameTests()
    {
        // Clears saved progress, reported achievements and held axes first and puts time back to
        // normal, so no test inherits another's purchases, selections or half-applied boosts;
        // registration then runs on that clean state.
        PlayerPrefs.DeleteAll();
        Local.reported.Clear();
        Input.axes.Clear();
        Time.timeScale = 1;
        Program.Register();
    }

    /// <summary>
    /// Feeds each command to Program.Run in the given order, so a later line sees every effect of
    /// the earlier ones, such as objects spawned or the scene reloaded.
    /// </summary>
    static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(line);
        }
    }

    /// <summary>
    /// First throws if no object has the name, so a missing object fails the test right there; with
    /// duplicate names the earliest object in the scene wins.
    /// </summary>
    static GameObject Obj(string name) => Engine.scene.First(go => go.name == name);
    static T Get<T>(string name) => Obj(name).GetComponent<T>();
    static string Text(string name) => Get<TextMeshProUGUI>(name).text;
    static GameObject Tagged(string tag) => Engine.scene.First(go => go.tag == tag);

    [Fact]
    public void RunStartsClearedAtFullSpeedWithItsLookTrailAndFirstDestroyObject()
    {
        // Class selection 2 is not owned here, so the look falls back to class0, while the owned
        // streak selects trail2.
        PlayerPrefs.SetInt("SelectNumberStreak", 2);
        PlayerPrefs.SetInt("Blue Fire", 1);
        // Starting frozen proves that loading a run itself restores the time scale to 1.
        Time.timeScale = 0;
        Run("load 1", "wait 0.5");
        Assert.Equal("0", Text("TrophyText"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("class0", Get<Renderer>("Player").material.name);
        Assert.Equal("trail2", Get<TrailRenderer>("Player").colorGradient.name);
        Assert.Single(Engine.scene, go => go.tag == "Destro");
        Assert.True(Get<Image>("StringTime").fillAmount > 0);
    }

    [Fact]
    public void JoystickMovesThePlayerAtFullSpeedAndNotWithoutDeflection()
    {
        // The stick reads (0.2, 0), since Drag only shrinks offsets longer than 1; after one
        // second the player is expected at x 5.9.
        Run("load 1", "stick 0.2 0", "wait 1");
        Assert.Equal(5.9, Obj("Player").transform.position.x, 2);
        // The 0.1 s wait lets the player come to rest before the position is sampled, so the
        // following one-second wait must leave it unchanged.
        Run("stick 0 0", "wait 0.1");
        Vector3 stopped = Obj("Player").transform.position;
        Run("wait 1");
        Assert.Equal(stopped, Obj("Player").transform.position);
    }

    [Fact]
    public void TimeBarFillsInTenSecondsThenDropsANewDestroyObject()
    {
        // At 9.9 s the bar is nearly full and no second object has dropped yet; by 10.1 s the bar
        // has restarted (0.1 s of 10 s is about 0.01, under 0.02) and a second Destro object
        // exists.
        Run("load 1", "wait 9.9");
        Assert.True(Get<Image>("StringTime").fillAmount > 0.98f);
        Assert.Single(Engine.scene, go => go.tag == "Destro");
        Run("wait 0.2");
        Assert.Equal(2, Engine.scene.Count(go => go.tag == "Destro"));
        Assert.True(Get<Image>("StringTime").fillAmount < 0.02f);
    }

    [Fact]
    public void PickupsCountOnTheHudAndAnEnemyCostsHealth()
    {
        Run("load 1");
        // Fly is picked up twice, so its counter reads 2 and its boost button and panel are shown.
        foreach (string pickup in new[] { "Gem", "Coin", "Fly", "Fly", "PlusTrophy" })
        {
            Run("spawn " + pickup, "touch Player " + pickup + "(Clone)");
        }
        Run("spawn Enemy", "touch Player Enemy", "enter Player Respawn");
        Assert.Equal("1", Text("GemText"));
        Assert.Equal("1", Text("CoinText"));
        Assert.True(Obj("PanelBoost").activeSelf && Obj("FlyBoost").activeSelf);
        Assert.Equal("2", Text("FlyBoostText"));
        // Only a range is checked for the trophies shown after the run ends.
        Assert.InRange(int.Parse(Text("TrophyTextAfter")), 0, 4);
        // Touched pickups must not stay in the scene as untagged clones.
        Assert.DoesNotContain(Engine.scene, go => go.name.EndsWith("(Clone)") && go.tag == "Untagged");
        // One enemy hit takes the health bar from 1 to 0.9.
        Assert.Equal(0.9f, Get<Image>("HealthProgress").fillAmount, 3);
    }

    [Fact]
    public void ADestroObjectScoresOnceAndSpeedsUpAndTheFloorEndsTheRun()
    {
        Run("load 1");
        GameObject destroy = Tagged("Destro");
        // Entering the object retags it from Destro to Destroy, so the second enter with the new
        // tag must not score again: trophies stay at 1 and the speed rises once by the 0.05 step,
        // to 1.05.
        Run("enter Player Destro", "enter Player Destroy");
        Assert.Equal("Destroy", destroy.tag);
        Assert.Equal("1", Text("TrophyText"));
        Assert.Equal(1.05f, Time.timeScale, 3);
        Run("enter Player Respawn");
        Assert.True(Obj("PanelGameOver").activeSelf);
    }

    [Fact]
    public void GameOverAddsTheRunToTheSavedTotalsAndContinueResumes()
    {
        PlayerPrefs.SetInt("Trophy", 5);
        PlayerPrefs.SetInt("Gem", 1);
        // Saved totals before the run are 5 trophies and 1 gem; the run adds one trophy by the
        // Destro and the gems counted on the HUD.
        Run("load 1", "enter Player Destro", "spawn Gem", "touch Player Gem(Clone)", "stick 1 0", "wait 0.5", "enter Player Respawn");
        Assert.Equal("5", Text("TrophyTextBefore"));
        Assert.Equal("6", Text("TrophyTextAfter"));
        Assert.Equal(6, PlayerPrefs.GetInt("Trophy"));
        Assert.Equal("1", Text("GemTextBefore"));
        // The total after the run is the run's gem count plus the 1 saved before it.
        Assert.Equal((int.Parse(Text("GemText")) + 1).ToString(), Text("GemTextAfter"));
        Assert.Equal(0, Time.timeScale);
        Run("click ContinueGame Player");
        Assert.False(Obj("PanelGameOver").activeSelf);
        Assert.Equal(1, Time.timeScale);
        // Continue unfreezes time and puts the player back at (1, 1, 1).
        Assert.Equal(new Vector3(1, 1, 1), Obj("Player").transform.position);
    }

    [Fact]
    public void BoostButtonsWorkWhileTheyHaveUsesAndHideWhenSpent()
    {
        // With no Time uses yet, this click must leave the speed at 1.
        Run("load 1", "click OnTime Player");
        Assert.Equal(1, Time.timeScale);
        foreach (string pickup in new[] { "Time", "Fly", "Platform", "Jump", "Speed" })
        {
            Run("spawn " + pickup, "touch Player " + pickup + "(Clone)");
        }
        // One use of each boost is collected and then spent: Time halves the speed to 0.5, Fly
        // sets an upward velocity of 10 and turns gravity off, Platform places a platform at y
        // 2.15, and Jump's button hides once its single use is gone.
        Run("click OnTime Player", "click OnFly Player", "click OnPlatform Player", "click Jump Player", "click Speed Player", "stick 1 0", "wait 1");
        Rigidbody body = Get<Rigidbody>("Player");
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(new Vector3(0, 10, 0), body.velocity);
        Assert.False(body.useGravity);
        Assert.Equal(2.15f, Obj("BoostPlatform(Clone)").transform.position.y);
        Assert.False(Obj("JumpBoost").activeSelf);
        Assert.Equal(6, body.position.x, 2);
        // After 21 more seconds the timed effects have worn off: normal speed, gravity back, and
        // each spent boost's button hidden.
        Run("wait 21");
        Assert.Equal(1, Time.timeScale);
        Assert.True(body.useGravity);
        Assert.DoesNotContain(new[] { "TimeBoost", "FlyBoost", "PlatformBoost", "SpeedBoost" }, name => Obj(name).activeSelf);
    }

    [Fact]
    public void XTimeDoublesTheSpeedAndItsStepThenHalvesThem()
    {
        // One click doubles the speed to 2. After a Destro adds the doubled step of 0.1 (2.1), a
        // second click halves everything, giving 1.05 and the green x1 state.
        Run("load 1", "click xTime Player");
        Assert.Equal(2, Time.timeScale);
        Assert.Equal("x2", Text("xTimeText"));
        Assert.Equal(Color.red, Get<Image>("xTime").color);
        Run("enter Player Destro", "click xTime Player");
        Assert.Equal(1.05f, Time.timeScale, 3);
        Assert.Equal("x1", Text("xTimeText"));
        Assert.Equal(Color.green, Get<Image>("xTime").color);
    }

    [Fact]
    public void BlocksOfAnotherColourDropForThreeSecondsAndComeBackRecoloured()
    {
        Run("load 1", "enter Player Destro");
        GameObject destroy = Tagged("Destroy");
        // Every block with a random colour except the object that was just scored.
        GameObject[] blocks = Engine.scene.Where(go => go.GetComponent<RandomColor>() != null && go != destroy).ToArray();
        Assert.DoesNotContain(blocks, block => block.name == "Block");
        // Block names stand for their colour here: one block is given a name different from the
        // Destroy object's, and another is given the same name.
        blocks[0].name = "Other";
        blocks[1].name = destroy.name;
        // Only the differently named block drops; after 3 seconds it is active again under a new
        // name.
        Run("enter Other Destroy", "enter " + destroy.name + " Destroy");
        Assert.Equal(new[] { blocks[0] }, blocks.Where(block => !block.activeSelf));
        Run("wait 3");
        Assert.True(blocks[0].activeSelf);
        Assert.NotEqual("Other", blocks[0].name);
    }

    [Fact]
    public void ShopShowsOnePanelAtATime()
    {
        // The two arrays are parallel: clicking methods[i] must leave exactly panels[i] showing
        // among the five.
        string[] panels = { "PanelClass", "PanelPerks", "PanelStreak", "PanelCoin", "PanelGem" };
        string[] methods = { "OnClass", "OnPerks", "OnStreak", "OnCoin", "OnGems" };
        Run("load 0");
        for (int i = 0; i < panels.Length; i++)
        {
            Run("click " + methods[i] + " Main Camera");
            Assert.Equal(new[] { panels[i] }, panels.Where(panel => Obj(panel).activeSelf));
        }
    }

    [Fact]
    public void PerkCardsUnlockWithTheGlobalCountAndOpenWithTheirDetails()
    {
        Run("load 0");
        Assert.False(Obj("SpeedBoost").activeSelf);
        // With the global count at 2, the SpeedBoost card is unlocked on the next menu load; it is
        // not owned, so the panel offers Buy in yellow.
        PlayerPrefs.SetInt("GlobalNumberPerks", 2);
        Run("load 0", "click OpenPanelPearks SpeedBoost");
        Assert.True(Obj("PanelPearks").activeSelf);
        Assert.Equal("SpeedBoost", Text("PearkName"));
        Assert.Equal("Level: 2", Text("PearkLevel"));
        Assert.Equal("Started SpeedBoost: 0", Text("PearkCount"));
        Assert.Equal("Rare: Blue", Text("PearkRare"));
        Assert.Equal<Color>(new Color32(0, 240, 255, 255), Get<Image>("PearkCard").color);
        Assert.Equal("Buy", Text("SelectText"));
        Assert.Equal(Color.yellow, Get<Image>("Select").color);
        Run("click ClosePanelPeaks SpeedBoost");
        Assert.False(Obj("PanelPearks").activeSelf);
    }

    [Fact]
    public void BuyOpensTheShopsPerkPanelAndSelectMakesTheRunsPerk()
    {
        // Buying a perk that is not owned switches to the shop's perk panel and closes the perk
        // screen, its detail panel and the class panel, without changing the selection.
        Run("load 0", "click OpenPanelPearks PlatformBoost", "click SelectPearks PlatformBoost");
        Assert.True(Obj("ShopScreen").activeSelf && Obj("PanelPerks").activeSelf);
        Assert.False(Obj("PerksScreen").activeSelf || Obj("PanelPearks").activeSelf || Obj("PanelClass").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("SelectNumberPerks"));
        // Once the perk is owned, Select stores it as perk 1, reports its achievement at 100 and
        // reloads the menu, so a new Main Camera object appears.
        PlayerPrefs.SetInt("PlatformBoost", 1);
        GameObject menu = Obj("Main Camera");
        Run("click OpenPanelPearks PlatformBoost", "click SelectPearks PlatformBoost");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectNumberPerks"));
        Assert.Equal(100, Local.reported["ACHIEVEMENT_ID_PLACEHOLDER"]);
        Assert.NotSame(menu, Obj("Main Camera"));
        Run("load 1");
        Assert.True(Obj("PlatformBoost").activeSelf);
        Assert.Equal("1", Text("PlatformBoostText"));
    }

    [Fact]
    public void AnOwnedOlderPerkShowsSelectAfterANewerUnownedOneShowedBuy()
    {
        // Opening an unowned card and then an owned one checks that the second card's label is not
        // left at Buy from the first.
        PlayerPrefs.SetInt("GlobalNumberPerks", 1);
        PlayerPrefs.SetInt("PlatformBoost", 1);
        Run("load 0", "click OpenPanelPearks SpeedBoost");
        Assert.Equal("Buy", Text("SelectText"));
        Run("click OpenPanelPearks PlatformBoost");
        Assert.Equal("Select", Text("SelectText"));
    }

    [Fact]
    public void MapCardShowsTheMapsValuesAndCloses()
    {
        Run("load 0", "click OpenPanelMap Map");
        Assert.True(Obj("PanelMap").activeSelf);
        string[] labels = { "LevelText", "SizeText", "xScoreText", "BlockScaleText", "TimeSpeedText", "SpeedChangeColorText" };
        // The six labels are read in order and must match this map's values one for one.
        Assert.Equal(new[] { "Level: 1", "Size: 3x3", "xScore: 1", "BlockScale: 1x1", "TimeSpeed: 0.05", "SpeedChangeColor: 10" }, labels.Select(Text));
        Run("click ClosePanelMap Map");
        Assert.False(Obj("PanelMap").activeSelf);
    }

    [Fact]
    public void MusicPlaysAtAQuarterVolumeUnlessSavedAsNo()
    {
        Run("load 0");
        Assert.Equal(0.25f, Get<AudioSource>("Music").volume);
        Assert.True(Get<AudioSource>("Music").enabled);
        // Only the exact saved string "no" turns the music source off on the next menu load.
        PlayerPrefs.SetString("Music", "no");
        Run("load 0");
        Assert.False(Get<AudioSource>("Music").enabled);
    }

    [Fact]
    public void ArrowKeysMoveOnlyTheLocalPlayerAtSpeedFiveDiagonallyToo()
    {
        // Diagonal input is normalised: at speed 5 each axis moves about 5 × 0.707 ≈ 3.54 per
        // second, so x goes from 3 to 6.54 and z from 0 to 3.54. The other player is not local, so
        // it stays put and its controller is disabled.
        Run("load 2", "keys 1 1", "wait 1");
        Assert.Equal(6.54, Obj("Player1").transform.position.x, 2);
        Assert.Equal(3.54, Obj("Player1").transform.position.z, 2);
        Assert.Equal(new Vector3(6, 1, 0), Obj("Player2").transform.position);
        Assert.False(Get<MultiplayerController>("Player2").enabled);
        // At half time scale, one second of straight input moves 2.5, from 6.54 to 9.04.
        Time.timeScale = 0.5f;
        Run("keys 1 0", "wait 1");
        Assert.Equal(9.04, Obj("Player1").transform.position.x, 2);
    }

    [Fact]
    public void EventsPlayTheirClipsThroughTheAudioBox()
    {
        Run("load 1", "spawn Gem", "touch Player Gem(Clone)");
        // A gem pickup plays sound0, scoring a Destro plays sound8, and falling onto the floor
        // plays sound2.
        Assert.Equal("sound0", Get<AudioSource>("AudioBox").lastPlayed.name);
        Run("enter Player Destro");
        Assert.Equal("sound8", Get<AudioSource>("AudioBox").lastPlayed.name);
        Run("enter Player Respawn");
        Assert.Equal("sound2", Get<AudioSource>("AudioBox").lastPlayed.name);
    }

    [Fact]
    public void SpeedUpAndFlyReportTheirAchievementsAtFull()
    {
        Run("load 1", "click xTime Player", "spawn Fly", "touch Player Fly(Clone)", "click OnFly Player");
        Assert.Equal(100, Local.reported["ACHIEVEMENT_ID_PLACEHOLDER_SPEEDUP"]);
        Assert.Equal(100, Local.reported["ACHIEVEMENT_ID_PLACEHOLDER_FLY"]);
    }

    [Fact]
    public void OwnedClassesChangeLookViewSizeSpeedAndHealthAndUnownedOnesAreIgnored()
    {
        // Selecting an unowned class changes nothing: the default look and a field of view of 60.
        PlayerPrefs.SetInt("SelectNumberClass", 2);
        Run("load 1");
        Assert.Equal("class0", Get<Renderer>("Player").material.name);
        Assert.Equal(60, Get<Camera>("Camera2").fieldOfView);
        PlayerPrefs.SetInt("Scout", 1);
        // Once owned, class 2 changes the look, widens the view to 130, shrinks the player to
        // 0.75, gives x 10.8 after one second of full stick, and leaves 0.45 health after one
        // enemy hit instead of 0.9.
        Run("load 1", "stick 1 0", "wait 1", "spawn Enemy", "touch Player Enemy");
        Assert.Equal("class2", Get<Renderer>("Player").material.name);
        Assert.Equal(130, Get<Camera>("Camera2").fieldOfView);
        Assert.Equal(new Vector3(0.75f, 0.75f, 0.75f), Obj("Player").transform.localScale);
        Assert.Equal(10.8, Obj("Player").transform.position.x, 2);
        Assert.Equal(0.45f, Get<Image>("HealthProgress").fillAmount, 3);
        PlayerPrefs.SetInt("SelectNumberClass", 3);
        PlayerPrefs.SetInt("Tank", 1);
        // Class 3 leaves the view at 100 and takes no health from one enemy hit.
        Run("load 1", "spawn Enemy", "touch Player Enemy");
        Assert.Equal(100, Get<Camera>("Camera2").fieldOfView);
        Assert.Equal(1, Get<Image>("HealthProgress").fillAmount);
    }

    [Fact]
    public void APerkAddsAUseOnTopOfTheClassBonusAndShowsItsButton()
    {
        PlayerPrefs.SetInt("SelectNumberClass", 2);
        PlayerPrefs.SetInt("Scout", 1);
        // The Scout class already grants SpeedBoost uses, and the selected perk adds one more, for
        // 3. JumpBoost has no uses, so its button stays hidden.
        PlayerPrefs.SetInt("SelectNumberPerks", 2);
        PlayerPrefs.SetInt("SpeedBoost", 1);
        Run("load 1");
        Assert.True(Obj("SpeedBoost").activeSelf);
        Assert.Equal("3", Text("SpeedBoostText"));
        Assert.False(Obj("JumpBoost").activeSelf);
    }

    [Fact]
    public void ABoostIsNotReusedWhileItsAnimationPlays()
    {
        Run("load 1");
        for (int i = 0; i < 2; i++)
        {
            Run("spawn Time", "touch Player Time(Clone)");
        }
        // The second click comes while the first use's animation is still running, so it is
        // ignored: the speed stays 0.5 and one use remains.
        Run("click OnTime Player", "click OnTime Player");
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal("1", Text("TimeBoostText"));
        // After 20.2 s the remaining use halves the speed again, and the expected 0.25 is half of
        // the 0.5 still in force.
        Run("wait 20.2", "click OnTime Player");
        Assert.Equal(0.25f, Time.timeScale);
    }
}
