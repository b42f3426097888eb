/*
 * Drives the game end to end through a host that takes typed input lines: clicks on named objects,
 * key presses and releases, and waits in seconds. After the input, each test checks scene objects,
 * components, saved prefs and the player's static fields. The constructor clears the prefs file
 * and the player's static movement state before starting the host. So each test begins at the
 * start scene, where the saved level reads as its default of 1. Helpers look objects up by name
 * among the engine's active objects. Two input sequences open level 1 or carry the player past its
 * door. Most checks rest on how long keys are held and time is waited, so they depend on speeds
 * and positions in the levels.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the host's StartScene with no saved prefs and plays it with typed input lines.
public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test. Static fields on
    /// Player would otherwise carry over from the previous test.
    /// </summary>
    public JobTests()
    {
        File.Delete(Engine.prefsFile);
        Player.horizontalMove = 0;
        Player.IsFly = false;
        Host.Start();
    }

    /// <summary>
    /// Lines go to Host.Do one at a time and in the given order, so a wait applies to the state
    /// left by the lines before it.
    /// </summary>
    static void Run(params string[] lines) => lines.ToList().ForEach(l => Host.Do(l));
    /// <summary>
    /// Gives null when no active object has the name, and the first match when several do. Callers
    /// such as At then throw on a missing object rather than fail an assertion.
    /// </summary>
    static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
    static Vector3 At(string name) => Find(name).transform.position;
    static T Get<T>(string name) => Find(name).GetComponent<T>();
    static int Scene => SceneManager.GetActiveScene().buildIndex;
    /// <summary>
    /// Reads 1 when no level has been saved, which is the state the constructor leaves.
    /// </summary>
    static int Saved => PlayerPrefs.GetInt("level", 1);
    static void Level1() => Run("click Play", "click 1", "wait 1");
    // Flies over the door and lands before the roadBlock.
    static void PastTheDoor() => Run("click Play", "click 1", "wait 1", "keydown Space", "wait 0.5", "press Right", "wait 1.5", "release Right", "keyup Space", "wait 2");

    [Fact]
    public void MenuOpensAndClosesItsPanelsAndQuits()
    {
        Run("click Play");
        Assert.Null(Find("Play"));
        Run("click Back", "click Settings");
        Assert.NotNull(Find("Sound"));
        Run("click Close", "click Quit");
        Assert.True(Find("Play") && Engine.quit);
    }

    /// <summary>
    /// With the saved level at its default of 1, button 2 starts locked while button 1 loads build
    /// index 1.
    /// </summary>
    [Fact]
    public void LevelSelectOpensTheFirstLevelOnly()
    {
        Run("click Play");
        Assert.False(Get<Button>("2").interactable);
        Run("click 1");
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void UnlockRaisesTheSavedLevelAndRefreshesTheButtons()
    {
        Run("click Play", "click Back", "click Settings", "click Unlock", "click Close", "click Play");
        Assert.Equal(2, Saved);
        Assert.True(Get<Button>("2").interactable);
    }

    /// <summary>
    /// The second Host.Start keeps the prefs file, so it acts as a restart that must remember the
    /// muted setting and its sprite.
    /// </summary>
    [Fact]
    public void SoundTurnsMusicOffForTheNextStartAndOnAgain()
    {
        Run("click Settings", "click Sound", "wait 0.1");
        Assert.False(Get<AudioSource>("AudioManager").isPlaying);
        Host.Start();
        Run("click Settings", "wait 0.1");
        Assert.False(Get<AudioSource>("AudioManager").isPlaying);
        Assert.Equal("AudioOff", Get<Image>("Sound").sprite.name);
        Run("click Sound", "wait 0.1");
        Assert.True(Get<AudioSource>("AudioManager").isPlaying);
        Assert.Equal("AudioOn", Get<Image>("Sound").sprite.name);
    }

    /// <summary>
    /// The player must pass x = 2 after half a second to the right, then fall back below it within
    /// 0.2 s to the left. A localScale.x of -1 shows the sprite is flipped.
    /// </summary>
    [Fact]
    public void ArrowsRunAndTurnThePlayer()
    {
        Level1();
        Run("press Right", "wait 0.5");
        Assert.True(At("Player").x > 2);
        Assert.Contains("running=5", Get<Animator>("Player").ToString());
        Run("release Right", "press Left", "wait 0.2");
        Assert.True(At("Player").x < 2);
        Assert.Equal(-1, Find("Player").transform.localScale.x);
    }

    /// <summary>
    /// The assertion with precision 1 compares rounded to one decimal place. So any landing height
    /// that rounds to -3.5 passes, and PowerTime below 5 shows stamina drained while flying.
    /// </summary>
    [Fact]
    public void SpaceAndTheUpArrowLiftThePlayerWhoLandsWhenReleased()
    {
        Level1();
        Run("keydown Space", "wait 0.5");
        Assert.True(At("Player").y > -3 && Player.PowerTime < 5);
        Run("keyup Space", "wait 2");
        Assert.Equal(-3.5f, At("Player").y, 1);
        Run("press Up", "wait 0.5");
        Assert.True(At("Player").y > -3);
    }

    /// <summary>
    /// The bar fills by stamina over 5; for example a PowerTime of 4.5 must give a fillAmount of
    /// 0.9, and the text shows two decimals.
    /// </summary>
    [Fact]
    public void PowerBarFollowsTheStamina()
    {
        Level1();
        Run("keydown Space", "wait 0.5");
        Assert.Equal("P:" + Player.PowerTime.ToString("f2"), Get<Text>("P").text);
        Assert.Equal(Player.PowerTime / 5, Get<Image>("PowerBar").fillAmount, 3);
    }

    [Fact]
    public void EchoesAppearWhileAirborneAndVanish()
    {
        Level1();
        Run("keydown Space", "wait 0.3");
        Assert.NotNull(Find("Echo(Clone)"));
        Run("keyup Space", "wait 2");
        Assert.Null(Find("Echo(Clone)"));
    }

    /// <summary>
    /// The reference taken before death must compare equal to null afterwards while a Player is
    /// found again. This shows the reload built a new object rather than moving the old one.
    /// </summary>
    [Fact]
    public void TrapsFadeOutAndRestartTheLevel()
    {
        Level1();
        var player = Find("Player");
        Run("press Left", "wait 0.8", "release Left");
        Assert.True(!Find("Player") && Get<Image>("SceneFader").color.a > 0);
        Run("wait 1");
        Assert.Equal(1, Scene);
        Assert.True(player == null && Find("Player"));
    }

    /// <summary>
    /// Holding Right for 2.2 s reaches the door; the saved level, the scene and the level label
    /// must all read 2.
    /// </summary>
    [Fact]
    public void DoorSavesTheNextLevelAndLoadsIt()
    {
        Level1();
        Run("press Right", "wait 2.2", "release Right");
        Assert.Equal(2, Scene);
        Assert.Equal(2, Saved);
        Assert.Equal("Level:2", Get<Text>("Level").text);
    }

    /// <summary>
    /// Between the two reads, 0.1 s of flight should cost 0.1 stamina and the pickup should add
    /// 0.02. Both are checked to three decimal places.
    /// </summary>
    [Fact]
    public void PickUpAddsStaminaPlaysItsClipAndFloatsAway()
    {
        Level1();
        Run("keydown Space", "wait 0.6");
        float before = Player.PowerTime;
        Run("wait 0.1");
        Assert.Equal(before - 0.1f + 0.02f, Player.PowerTime, 3);
        Assert.Contains("played Pick", Get<AudioSource>("Player").ToString());
        Assert.True(At("Coin").y > 0);
        Run("wait 0.2");
        Assert.Null(Find("Coin"));
    }

    [Fact]
    public void PauseStopsTimeAndItsPanelContinuesOrLeaves()
    {
        Level1();
        Run("click Pause");
        Assert.True(Time.timeScale == 0 && Find("pausePanel"));
        Run("click Continue");
        Assert.True(Time.timeScale == 1 && !Find("pausePanel"));
        Run("click Pause", "click Menu");
        Assert.Equal(0, Scene);
        Run("click Play", "click 1", "wait 1", "click Pause", "click Quit");
        Assert.True(Engine.quit);
    }

    /// <summary>
    /// A ball left of x = 23 after 0.2 s is moving left. It is gone by 0.5 s, and a new one exists
    /// by 2.1 s.
    /// </summary>
    [Fact]
    public void CannonFiresBallsThatFlyLeftAndBreak()
    {
        Level1();
        Run("wait 0.2");
        Assert.True(At("CannonBall(Clone)").x < 23);
        Run("wait 0.3");
        Assert.Null(Find("CannonBall(Clone)"));
        Run("wait 1.6");
        Assert.NotNull(Find("CannonBall(Clone)"));
    }

    /// <summary>
    /// The collider is off at load, switches on within 0.2 s and is off again 2 s later.
    /// </summary>
    [Fact]
    public void FirePlatformBurnsAndRestsInTurn()
    {
        Level1();
        Assert.False(Get<Collider2D>("FirePlatform").enabled);
        Run("wait 0.2");
        Assert.True(Get<Collider2D>("FirePlatform").enabled);
        Run("wait 2");
        Assert.False(Get<Collider2D>("FirePlatform").enabled);
    }

    /// <summary>
    /// Vector2.Distance takes the Vector3 position through the implicit conversion, so z is ignored
    /// when checking the saw is back near (-14, -3) after 4 s.
    /// </summary>
    [Fact]
    public void MovingSawTravelsItsPointsInALoop()
    {
        Level1();
        Run("wait 1");
        Assert.True(At("MovingSaw").x < -17.5f);
        Run("wait 3");
        Assert.True(Vector2.Distance(At("MovingSaw"), new Vector2(-14, -3)) < 0.1f);
    }

    /// <summary>
    /// The drop, the return to y = -1 and the kill under the head each come after set waits. The
    /// final check expects the respawned player at x = 0.
    /// </summary>
    [Fact]
    public void RockHeadDropsWaitsReturnsAndKillsThePlayerUnderIt()
    {
        PastTheDoor();
        Run("press Right", "wait 1.35", "release Right", "wait 1");
        Assert.True(At("RockHead").y < -3);
        Run("wait 4");
        Assert.Equal(-1, At("RockHead").y, 1);
        Run("press Right", "wait 0.3", "release Right", "wait 3.3");
        Assert.Null(Find("Player"));
        Run("wait 1");
        Assert.Equal(0, At("Player").x);
    }

    [Fact]
    public void TrampolineBouncesThePlayerUp()
    {
        PastTheDoor();
        Run("press Right", "wait 0.9");
        Assert.True(At("Player").y > -3);
        Assert.Contains("Jump", Get<Animator>("Trampoline").ToString());
    }

    [Fact]
    public void RoadBlockFadesItsBlocksAndTurnsTheirCollidersOff()
    {
        PastTheDoor();
        // The alpha is compared exactly, so the fade must end on 0.3 rather than approach it.
        Assert.True(Get<Collider2D>("Block").enabled);
        Run("press Right", "wait 0.3");
        Assert.False(Get<Collider2D>("Block").enabled);
        Assert.Equal(0.3f, Get<SpriteRenderer>("Block").color.a);
    }

    [Fact]
    public void IndicatorShowsWhileThePlayerIsOutOfView()
    {
        Level1();
        Run("keydown Space", "wait 2");
        Assert.Equal("ArrowUp", Get<Image>("Indicator").sprite.name);
        Run("keyup Space", "wait 2");
        Assert.Equal("NoArrow", Get<Image>("Indicator").sprite.name);
    }

    [Fact]
    public void FpsTextShowsTheFrameRate()
    {
        Level1();
        Assert.Equal("FPS: 60", Get<Text>("FPS").text);
    }

    /// <summary>
    /// The texture offset should advance by 0.1 each second, checked to two decimal places.
    /// </summary>
    [Fact]
    public void BackgroundScrolls()
    {
        Level1();
        float offset = Get<Renderer>("Background").material.mainTextureOffset.x;
        Run("wait 1");
        Assert.Equal(offset + 0.1f, Get<Renderer>("Background").material.mainTextureOffset.x, 2);
    }

    /// <summary>
    /// Right after loading the fader must be almost opaque; 1.1 s later its alpha must have reached
    /// 0 or gone below it.
    /// </summary>
    [Fact]
    public void EachSceneFadesInFromBlack()
    {
        Run("click Play", "click 1");
        Assert.True(Get<Image>("SceneFader").color.a > 0.9f);
        Run("wait 1.1");
        Assert.True(Get<Image>("SceneFader").color.a <= 0);
    }

    /// <summary>
    /// Two unlocks raise the saved level from 1 to 3, so button 3 opens and button 4 stays locked.
    /// Clicking 4 must leave the menu at scene 0.
    /// </summary>
    [Fact]
    public void LevelButtonsLockAboveTheSavedLevelAndIgnoreClicksWhenLocked()
    {
        Run("click Settings", "click Unlock", "click Unlock", "click Close", "click Play");
        Assert.True(Get<Button>("3").interactable);
        Assert.False(Get<Button>("4").interactable);
        Run("click 4");
        Assert.Equal(0, Scene);
    }

    /// <summary>
    /// Seventeen unlocks from level 1 would reach 18 without a limit; the saved level must stay at
    /// 17.
    /// </summary>
    [Fact]
    public void UnlockStopsAtTheLastLevel()
    {
        Run("click Settings");
        Run(Enumerable.Repeat("click Unlock", 17).ToArray());
        Assert.Equal(17, Saved);
    }

    /// <summary>
    /// Three unlocks save level 4, and the level 1 door loads level 2 without lowering that saved
    /// value.
    /// </summary>
    [Fact]
    public void DoorKeepsAHigherSavedLevel()
    {
        Run("click Settings", "click Unlock", "click Unlock", "click Unlock", "click Close");
        Level1();
        Run("press Right", "wait 2.2", "release Right");
        Assert.Equal(2, Scene);
        Assert.Equal(4, Saved);
    }

    /// <summary>
    /// The Vector3 == used here treats positions closer than 1e-5 as equal. Rounding while paused
    /// does not fail the check, but any real movement does.
    /// </summary>
    [Fact]
    public void PauseHoldsThePlayerAndTheHazardsUntilContinue()
    {
        Level1();
        Run("press Right", "click Pause");
        Vector3 player = At("Player"), saw = At("MovingSaw");
        Run("wait 1");
        Assert.True(player == At("Player") && saw == At("MovingSaw"));
        Run("click Continue", "wait 0.2");
        Assert.True(At("Player").x > player.x && At("MovingSaw").x < saw.x);
    }

    /// <summary>
    /// Eight seconds of holding Space drain stamina below 0 while the text stays at P:0.00 and the
    /// player is back on the ground near -3.5.
    /// </summary>
    [Fact]
    public void FlyingStopsWhenStaminaRunsOutAndTheTextKeepsItsLastValue()
    {
        Level1();
        Run("keydown Space", "wait 8");
        Assert.True(Player.PowerTime < 0);
        Assert.Equal("P:0.00", Get<Text>("P").text);
        Assert.Equal(-3.5f, At("Player").y, 1);
    }

    /// <summary>
    /// Comparing tuples checks the sprite and the indicator's height together. The top edge sits at
    /// y = 1080 and the bottom one at y = 0.
    /// </summary>
    [Fact]
    public void IndicatorPicksTheEdgeThePlayerLeftBy()
    {
        Level1();
        Run("keydown Space", "wait 2");
        Assert.Equal(("ArrowUp", 1080f), (Get<Image>("Indicator").sprite.name, At("Indicator").y));
        Run("keyup Space", "wait 3", "keydown Space", "wait 0.5", "press Left", "wait 1.5", "release Left", "keyup Space", "wait 1");
        Assert.Equal(("ArrowDown", 0f), (Get<Image>("Indicator").sprite.name, At("Indicator").y));
    }
}
