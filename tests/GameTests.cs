/*
 * Drives the whole game end to end: each test clears the saved settings and some static state,
 * starts the game on the main menu with Game.Start, then feeds it typed commands such as "tap
 * Play", "hold left" or "wait 0.5" through Game.Command. The tests then check game objects, saved
 * settings and the console text the game printed, which is captured in a StringWriter. Helper
 * methods steer the two pieces by the name of the nearest uncleared hurdle, either to pass hurdles
 * or to crash on purpose. Parallel runs are turned off for the assembly because the engine,
 * PlayerPrefs, Console and the game's static fields are shared by every test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example's game afresh and drives it with the example's typed commands.
public class GameTests {
    /// <summary>
    /// Collects everything printed to the console during one test; the stubs print OpenURL and
    /// Android calls there, so assertions on "[OpenURL]" or "[Android]" read this text.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    // A fresh game in the main menu with these saved settings; the tutorial is off unless set.
    void Start(params (string key, int value)[] settings) {
        Console.SetOut(output);
        // DeleteAll only clears the values in memory, so whatever an earlier test set is gone
        // before the new settings are applied.
        PlayerPrefs.DeleteAll();
        // Set before the loop, so a test that passes ("isInstructionOn", 1) overwrites it and
        // turns the tutorial back on.
        PlayerPrefs.SetInt("isInstructionOn", 0);
        foreach (var setting in settings)
            PlayerPrefs.SetInt(setting.key, setting.value);
        // One test sets RefuseSignIn to true; since it is static, every start resets it.
        PlayGamesPlatform.RefuseSignIn = false;
        // Static and kept between tests, so the ad test's count of five game overs starts from
        // zero.
        Player_Script.gameOverCount = 0;
        // Runs after the settings are in place, so the menu that appears reflects them, as the
        // first test checks.
        Game.Start();
    }

    /// <summary>
    /// The text Game.Command returns is dropped here; tests that need it, such as those reading
    /// "look", call Game.Command directly.
    /// </summary>
    static void Do(params string[] commands) {
        foreach (string command in commands)
            Game.Command(command);
    }

    // From the menu into a running game: the level loads 1 s after the click.
    void Play(params (string key, int value)[] settings) {
        Start(settings);
        // 1.1 rather than 1 leaves a margin past the one-second delay, which another test pins
        // between 0.9 and 1.1 s.
        Do("tap Play", "wait 1.1");
    }

    static Player_Script Player { get { return Player_Script.instance; } }
    static UIManagerScript UI { get { return UIManagerScript.instance; } }
    /// <summary>
    /// World x, which the stub Transform gets by adding local positions up the parent chain.
    /// </summary>
    static float X(GameObject thing) { return thing.transform.position.x; }

    static IEnumerable<GameObject> Hurdles {
        // Only active children of the hurdle manager count, and the speed line, which also hangs
        // under it, is left out by its tag.
        get { return HurdleManager_Script.instance.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf && g.tag != "SpeedLine"); }
    }

    // The first hurdle the pieces have not yet cleared.
    static string Next() {
        // One unit below the left piece, so a hurdle stays "next" until it is more than one unit
        // below the piece: with the piece at y 10, a hurdle at 9.5 is still next.
        float y = Player.leftObject.transform.position.y - 1;
        // The lowest such hurdle; with none, the empty name makes SteerUntil release and Crash
        // release.
        GameObject next = Hurdles.Where(h => h.transform.position.y > y).OrderBy(h => h.transform.position.y).FirstOrDefault();
        return next == null ? "" : next.name;
    }

    static void WaitFor(Func<bool> done) {
        // At most 3000 steps of 0.02 s, 60 s of game time, then the assertion fails instead of the
        // test hanging.
        for (int i = 0; i < 3000 && !done(); i++)
            Do("wait 0.02");
        Assert.True(done());
    }

    // Steers past each hurdle until done holds: spread for a mid hurdle, away from a big triangle,
    // nothing for the small one.
    static void SteerUntil(Func<bool> done) {
        for (int i = 0; i < 3000 && !done(); i++)
            Do(Next().StartsWith("Hurdle") ? "hold both" : Next().StartsWith("Triangle_Big_Left") ? "hold right" : Next().StartsWith("Triangle_Big_Right") ? "hold left" : "release", "wait 0.02");
        Assert.True(done());
    }

    // Steers into the next hurdle, then waits for the game-over panel and its labels.
    static void Crash() {
        // Holding left when a small triangle is next is what ends the run; every other hurdle gets
        // release. The same 3000-step cap applies.
        for (int i = 0; i < 3000 && !Player.isGameOver; i++)
            Do(Next().StartsWith("Triangle_Small") ? "hold left" : "release", "wait 0.02");
        // The panel must be showing within 1.3 s of the crash.
        Do("release", "wait 1.3");
        Assert.True(UI.gameOverPanel.activeSelf);
    }

    [Fact]
    public void MainMenuFollowsTheSettingsAndItsPlayerRisesPastRecyclingHurdles() {
        // Sound off and tutorial on must show as the off and on sprites, with the music silent.
        Start(("isSoundOn", 0), ("isInstructionOn", 1));
        Do("wait 0.1");
        Assert.True(UI.soundOffSprite.activeSelf && !UI.soundOnSprite.activeSelf && UI.instructionOnSprite.activeSelf && !UI.instructionOffSprite.activeSelf);
        Assert.False(SoundManager.instance.GetComponent<AudioSource>().isPlaying);

        // A second Start in the same test resets the settings, so this part checks the defaults
        // plus a saved best of 7.
        Start(("HighScore", 7));
        Do("wait 0.9");
        AudioSource music = SoundManager.instance.GetComponent<AudioSource>();
        Assert.True(UI.mainMenuPanel.activeSelf && UI.soundOnSprite.activeSelf && UI.instructionOffSprite.activeSelf && music.isPlaying);
        Assert.Equal("menu_music", music.clip.name);
        Assert.Equal("7", UI.highScoreLabel.text);
        Transform menuPlayer = MainMenuPlayerScript.instance.transform;
        // The menu player starts at height 0 and then rises by a fixed amount each frame.
        Assert.Equal(0, menuPlayer.position.y);
        Do("wait 0.2");
        float y = menuPlayer.position.y;
        Do("wait 0.02");
        // 0.25 plus 0.1 for the 4th of the first five hurdles, half a step each frame.
        Assert.Equal(0.175f, menuPlayer.position.y - y, 3);
        Transform hurdles = MainMenuHurdleManagerScript.instance.transform;
        // Once three active menu hurdles sit above y 70, the rise per 0.02 s step is 0.225 instead
        // of the earlier 0.175.
        WaitFor(() => hurdles.Cast<Transform>().Count(h => h.gameObject.activeSelf && h.position.y > 70) == 3);
        y = menuPlayer.position.y;
        Do("wait 0.02");
        Assert.Equal(0.225f, menuPlayer.position.y - y, 3);
    }

    [Fact]
    public void PlayAndReplayClickThenLoadTheGameOneSecondLaterWithItsMusic() {
        Start();
        // 0.9 s after the click the level is still 0, and 0.2 s later it is GameScene, which
        // places the delay between 0.9 and 1.1 s.
        Do("tap Play", "wait 0.9");
        Assert.Contains("[audio] click", output.ToString());
        Assert.Equal(0, Application.loadedLevel);
        Do("wait 0.2");
        Assert.Equal("GameScene", Application.loadedLevelName);
        Assert.Equal("game_music", SoundManager.instance.GetComponent<AudioSource>().clip.name);
        Crash();
        Do("tap Replay", "wait 0.9");
        // Replay has the same delay, so 0.9 s after the tap the old run is still over.
        Assert.True(Player.isGameOver);
        Do("wait 0.2");
        Assert.False(Player.isGameOver || UI.gameOverPanel.activeSelf);
        Assert.True(SoundManager.instance.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void SoundSwitchFlipsTheSettingTheSpritesAndTheMusic() {
        Start();
        Do("tap SoundOn", "wait 0.3");
        // Reading with a default of 1 means the check passes only if 0 was really stored.
        Assert.Equal(0, PlayerPrefs.GetInt("isSoundOn", 1));
        Assert.True(UI.soundOffSprite.activeSelf && !UI.soundOnSprite.activeSelf);
        Assert.False(SoundManager.instance.GetComponent<AudioSource>().isPlaying);
        Do("tap SoundOff", "wait 0.3");
        Assert.Equal(1, PlayerPrefs.GetInt("isSoundOn", 1));
        Assert.True(UI.soundOnSprite.activeSelf && !UI.soundOffSprite.activeSelf);
        Assert.True(SoundManager.instance.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void InstructionSwitchFlipsTheSettingTheSpritesAndThePopUp() {
        Start();
        Do("tap InstructionOff", "wait 0.3");
        // A default of 0 means 1 must have been stored for this to pass.
        Assert.Equal(1, PlayerPrefs.GetInt("isInstructionOn", 0));
        Assert.True(UI.instructionOnSprite.activeSelf && !UI.instructionOffSprite.activeSelf);
        Assert.Equal("Instruction On!!", UI.instructionPopUp.GetComponent<tk2dTextMesh>().text);
        Do("tap InstructionOn", "wait 0.3");
        Assert.Equal(0, PlayerPrefs.GetInt("isInstructionOn", 1));
        Assert.True(UI.instructionOffSprite.activeSelf && UI.instructionPopUp.activeSelf);
        Assert.Equal("Instruction Off!!", UI.instructionPopUp.GetComponent<tk2dTextMesh>().text);
    }

    [Fact]
    public void InstructionPanelHidesThePlayerAndHurdlesAndDetachesTheCamera() {
        Start();
        Do("wait 1.5", "tap Instruction");
        Assert.True(UI.instructionPanel.activeSelf);
        Assert.False(UI.player.activeSelf || UI.hurdleManager.activeSelf);
        // While the panel shows, the camera has no parent; after hiding, it is the player's child
        // again.
        Assert.Null(Camera.main.transform.parent);
        Do("tap HideInstruction");
        Assert.False(UI.instructionPanel.activeSelf);
        Assert.True(UI.player.activeSelf && UI.hurdleManager.activeSelf);
        Assert.Equal(UI.player.transform, Camera.main.transform.parent);
    }

    [Fact]
    public void TutorialStepsFollowTheTouchesAndStartGameIEndsIt() {
        Play(("isInstructionOn", 1));
        TouchManager_Script touch = Camera.main.GetComponent<TouchManager_Script>();
        // Each command clears the step shown at that moment: left, right, both, then release.
        string[] commands = { "hold left", "hold right", "hold both", "release" };
        for (int step = 0; step < 4; step++) {
            Assert.True(touch.instructionObjects[step].activeSelf);
            Do(commands[step], "wait 0.1");
            Assert.False(touch.instructionObjects[step].activeSelf);
        }
        // After the four steps the fifth object shows, while the steering buttons stay hidden and
        // no hurdle is in play until StartGameI is tapped.
        Assert.True(touch.instructionObjects[4].activeSelf);
        Assert.False(touch.leftButton.activeSelf || touch.rightButton.activeSelf);
        Assert.Empty(Hurdles);
        Do("tap StartGameI", "wait 0.1");
        // Finishing the tutorial stores 0; the default of 1 keeps the check from passing on a
        // missing key.
        Assert.Equal(0, PlayerPrefs.GetInt("isInstructionOn", 1));
        Assert.False(touch.instructionObjects[4].activeSelf);
        Assert.True(touch.leftButton.activeSelf && touch.rightButton.activeSelf && Player.currentScoreLabel.gameObject.activeSelf);
        Assert.Equal(5, Hurdles.Count());
    }

    [Fact]
    public void SteeringMovesThePiecesAndBordersAndLightsTheWalls() {
        Play();
        Do("hold left", "wait 0.5");
        // Precision 1 compares values rounded to one decimal, so -4.47 would pass as -4.5.
        Assert.Equal(-4.5f, X(Player.leftObject), 1);
        Assert.Equal(-1.5f, X(Player.rightObject), 1);
        Assert.True(X(Player.leftBorder1) < -5.5f && X(Player.rightBorder2) < 4);
        Assert.True(Player.wallParticle_blue.activeSelf && Player.wallCollisionSound.isPlaying);
        Assert.False(Player.wallParticle_pink.activeSelf);
        // The pieces move sideways but the camera stays at x 0.
        Assert.Equal(0, Camera.main.transform.position.x);
        Do("release", "wait 0.5");
        Assert.False(Player.wallCollisionSound.isPlaying);
        Do("hold both", "wait 0.5");
        Assert.Equal(-4.5f, X(Player.leftObject), 1);
        Assert.Equal(4.5f, X(Player.rightObject), 1);
        Assert.True(Player.wallParticle_blue.activeSelf && Player.wallParticle_pink.activeSelf && Player.wallCollisionSound.isPlaying);
        // "look" returns a text description; its lines are matched only up to the x value because
        // the y values change as the player rises.
        string look = Game.Command("look");
        Assert.Contains("camera at (0,", look);
        Assert.Contains("LeftPiece: sprite piece_blue at (-4.5,", look);
        Assert.Contains("RightPiece: sprite piece_pink at (4.5,", look);
        Do("release", "wait 0.5");
        Assert.Equal(-1.5f, X(Player.leftObject), 1);
        Assert.Equal(1.5f, X(Player.rightObject), 1);
        Assert.False(Player.wallParticle_blue.activeSelf || Player.wallParticle_pink.activeSelf || Player.wallCollisionSound.isPlaying);
    }

    [Fact]
    public void HurdlesComeFiveAheadInTheSchemeAndRecycleWithASpeedLineEveryTenth() {
        Play();
        Assert.Equal(5, Hurdles.Count());
        // The first colour scheme is black, so every hurdle sprite name starts with "black".
        Assert.All(Hurdles, h => Assert.StartsWith("black", h.GetComponent<SpriteRenderer>().sprite.name));
        float farthest = Hurdles.Max(h => h.transform.position.y);
        // When the highest hurdle rises above the old highest, a hurdle has been moved ahead, yet
        // the count stays five.
        SteerUntil(() => Hurdles.Max(h => h.transform.position.y) > farthest);
        Assert.Equal(5, Hurdles.Count());
        GameObject line = HurdleManager_Script.instance.speedIncreasingLineRef;
        SteerUntil(() => line.activeSelf);
        // The speed line sits 10 units above the highest hurdle in play, compared to 3 decimals.
        Assert.Equal(Hurdles.Max(h => h.transform.position.y) + 10, line.transform.position.y, 3);
    }

    [Fact]
    public void SpeedLineRecoloursAndSpeedsUpWithItsTextForOneSecond() {
        Play();
        GameObject line = HurdleManager_Script.instance.speedIncreasingLineRef;
        GameObject text = line.GetComponent<SpeedLine_Script>().speedupText;
        HurdleManager_Script manager = HurdleManager_Script.instance;
        SteerUntil(() => line.activeSelf);
        // The vertical speed before crossing; crossing must add exactly 0.04 to it.
        float speed = Player.speedCount.y;
        var before = manager.colorScheme;
        SteerUntil(() => text.activeSelf);
        // Game time when the speed-up text appeared, used to measure how long it stays.
        double shown = EngineHost.time;
        Assert.Equal(speed + 0.04f, Player.speedCount.y, 4);
        // The array is indexed by the colorScheme enum value, so its order of black, cyan and
        // yellow must match the enum.
        Color background = new[] { manager.blackBackground, manager.cyanBackground, manager.yellowBackground }[(int)manager.colorScheme];
        Assert.Equal(background, Camera.main.backgroundColor);
        // Every hurdle in play takes the new scheme; later lines are crossed until one changed the
        // scheme with a triangle in play.
        bool Recoloured() {
            // The assertions inside fail the test at once if any hurdle in play still carries
            // another scheme's sprite.
            string scheme = manager.colorScheme.ToString().ToLowerInvariant();
            Assert.All(Hurdles, h => Assert.StartsWith(scheme, h.GetComponent<SpriteRenderer>().sprite.name));
            return manager.colorScheme != before && Hurdles.Any(h => h.name.StartsWith("Triangle"));
        }
        bool triangle = Recoloured();
        SteerUntil(() => !text.activeSelf);
        // The text stays for one second of game time, to two decimals.
        Assert.Equal(1, EngineHost.time - shown, 2);
        // At most ten more lines are crossed to find a crossing that changed the scheme while a
        // triangle was in play; a crossing may keep the scheme or come when no triangle is
        // present.
        for (int i = 0; i < 10 && !triangle; i++) {
            before = manager.colorScheme;
            SteerUntil(() => text.activeSelf);
            triangle = Recoloured();
            SteerUntil(() => !text.activeSelf);
        }
        Assert.True(triangle);
    }

    [Fact]
    public void PassingHurdlesScoresAndCountsMidOrSide() {
        Play();
        // Read before steering, because the next hurdle is the one whose pass gives the first
        // point.
        bool mid = Next().StartsWith("Hurdle");
        SteerUntil(() => Player.getScore() == 1);
        Assert.Equal("1", Player.currentScoreLabel.text);
        // After the first hurdle exactly one of the two counters is 1, chosen by the hurdle's
        // name.
        Assert.Equal(mid ? 1 : 0, Player.getMidObstacle());
        Assert.Equal(mid ? 0 : 1, Player.getSideObstacle());
        SteerUntil(() => Player.getScore() == 3);
        Assert.Equal("3", Player.currentScoreLabel.text);
    }

    [Fact]
    public void CrashShakesAndEndsTheRunAndOnlyANewBestIsSaved() {
        Play();
        // Scoring 1 before the crash makes this run a new best over the cleared settings.
        SteerUntil(() => Player.getScore() == 1);
        Vector3 resting = Camera.main.transform.localPosition;
        // The same steering as Crash, written out so the shake can be sampled from the frame of
        // the crash.
        for (int i = 0; i < 3000 && !Player.isGameOver; i++)
            Do(Next().StartsWith("Triangle_Small") ? "hold left" : "release", "wait 0.02");
        bool shaken = false;
        // Over 15 frames (0.3 s) the camera must leave its resting local position at least once
        // and be back at it by the end.
        for (int i = 0; i < 15; i++) {
            shaken |= !Camera.main.transform.localPosition.Equals(resting);
            Do("wait 0.02");
        }
        Assert.True(shaken);
        Assert.Equal(resting, Camera.main.transform.localPosition);
        Assert.True(Player.particle_blue.activeSelf || Player.particle_pink.activeSelf);
        Assert.Contains("[audio] hurdle_hit", output.ToString());
        Do("wait 1.1");
        Assert.Equal(1, PlayerPrefs.GetInt("HighScore", 0));
        Assert.Equal("Score : 1", UI.currentScoreLabel.text);
        Assert.Equal("Best   : 1", UI.highScoreLabel.text);
        // A clone of the pink high-score particle is attached under the camera.
        Assert.Contains(Camera.main.transform.Cast<Transform>(), t => t.name == "HighScoreParticlePink(Clone)");

        Do("tap Replay", "wait 1.1");
        // The second run ends with a score of 0, below the best, so HighScore stays 1 and no
        // high-score particle is added.
        Crash();
        Assert.Equal(1, PlayerPrefs.GetInt("HighScore", 0));
        Assert.Equal("Score : 0", UI.currentScoreLabel.text);
        Assert.DoesNotContain(Camera.main.transform.Cast<Transform>(), t => t.name.StartsWith("HighScoreParticle"));
    }

    [Fact]
    public void EveryFifthGameOverWithNoInputAsksForAnAd() {
        Play();
        for (int run = 1; run <= 5; run++) {
            // Checked before each of the five game overs, so no ad request may come earlier; after
            // the fifth, exactly one must have been printed.
            Assert.DoesNotContain(".showAds()", output.ToString());
            // No steering is given, so each run ends without input.
            WaitFor(() => UI.gameOverPanel.activeSelf);
            Do("wait 0.1", "tap Replay", "wait 1.1");
        }
        // \S+ accepts any class name in front of .showAds().
        Assert.Single(Regex.Matches(output.ToString(), @"\[Android\] \S+\.showAds\(\)"));
    }

    [Fact]
    public void BackKeyFollowsItsFiveRules() {
        Play(("isInstructionOn", 1));
        // Back in the tutorial goes to the menu at once, with no waiting.
        Do("back");
        Assert.Equal(0, Application.loadedLevel);

        Start();
        // Back closes the instruction panel and stays on the menu.
        Do("tap Instruction", "back");
        Assert.False(UI.instructionPanel.activeSelf);
        Assert.Equal(0, Application.loadedLevel);

        Play();
        Crash();
        Do("back");
        Assert.Equal(0, Application.loadedLevel);

        Play();
        Do("back");
        Assert.Equal(0, Application.loadedLevel);

        Start();
        Do("back");
        // Back on the menu with nothing open sets QuitRequested.
        Assert.True(EngineHost.QuitRequested);

        // With instructions on, the default, the menu's rules still hold.
        Start(("isInstructionOn", 1));
        Do("tap Instruction");
        GameObject panel = UI.instructionPanel;
        Do("back");
        Assert.False(panel.activeSelf);
        Do("back");
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void LeaderboardSignsInFirstThenShowsAtOnceWithTheReportedScore() {
        Start();
        // Sign-in goes through the PlayCenter panel first; the leaderboard then shows no best yet.
        Do("tap PlayCenterButton", "wait 0.3", "tap Leaderboard", "wait 0.3");
        Assert.Equal(1, PlayerPrefs.GetInt("userConnected", 0));
        Assert.Contains("signed in", output.ToString());
        Assert.Contains("[PlayGames] leaderboard YOUR_LEADERBOARD_ID: best none", output.ToString());
        // Clearing the captured text means the next checks see only output from here on.
        output.GetStringBuilder().Clear();
        Do("tap Leaderboard", "wait 0.3", "tap Play", "wait 1.1");
        // Already connected, so neither the leaderboard nor starting a game signs in again.
        Assert.DoesNotContain("signed in", output.ToString());
        Assert.Contains("best none", output.ToString());
        SteerUntil(() => Player.getScore() == 2);
        Crash();
        Do("tap Leaderboard", "wait 0.3");
        // After a run scoring 2, the leaderboard shows a best of 2.
        Assert.Contains("YOUR_LEADERBOARD_ID: best 2", output.ToString());
    }

    [Fact]
    public void RefusedSignInStoresNotConnectedAndShowsNothing() {
        Start(("userConnected", 1));
        PlayGamesPlatform.RefuseSignIn = true;
        Do("tap PlayCenterButton", "wait 0.3", "tap Leaderboard", "wait 0.3", "tap AchievementButton", "wait 0.3");
        // A default of 1 means the refusal must have stored 0.
        Assert.Equal(0, PlayerPrefs.GetInt("userConnected", 1));
        Assert.Contains("sign-in refused", output.ToString());
        Assert.DoesNotContain("[PlayGames] leaderboard", output.ToString());
        Assert.DoesNotContain("[PlayGames] achievements", output.ToString());
    }

    [Fact]
    public void SignInAtMenuStartWhenConnectedBefore() {
        Start(("userConnected", 1));
        Do("wait 0.1");
        Assert.Contains("[PlayGames] signed in", output.ToString());
        Assert.IsType<PlayGamesPlatform>(Social.Active);
        Assert.Equal(1, PlayerPrefs.GetInt("userConnected", 0));
    }

    [Fact]
    public void AchievementsSignInThenReportExactlyWhatTheRunMet() {
        Start();
        Do("tap PlayCenterButton", "wait 0.3", "tap AchievementButton", "wait 0.3");
        Assert.Equal(1, PlayerPrefs.GetInt("userConnected", 0));
        Assert.Contains("[PlayGames] achievements: none", output.ToString());
        Do("tap Play", "wait 1.1");
        // Runs until the score is at least 10 and a small triangle is next, so Crash ends the run
        // on that triangle.
        SteerUntil(() => Player.getScore() >= 10 && Next().StartsWith("Triangle_Small"));
        Crash();
        // The expected list is in report order: score first, mid and side only when their counters
        // reached 10, small triangle last. Assert.Equal compares it in order.
        var met = new List<string> { "YOUR_ACHIEVEMENT_ID_SCORE" };
        if (Player.getMidObstacle() >= 10)
            met.Add("YOUR_ACHIEVEMENT_ID_MID");
        if (Player.getSideObstacle() >= 10)
            met.Add("YOUR_ACHIEVEMENT_ID_SIDE");
        met.Add("YOUR_ACHIEVEMENT_ID_SMALL_TRIANGLE");
        Assert.Equal(met, ((PlayGamesPlatform)Social.Active).achievements);
        Do("tap AchievementButton", "wait 0.3");
        Assert.Contains("[PlayGames] achievements: " + string.Join(", ", met), output.ToString());
    }

    [Fact]
    public void ShareOpensTheFeedDialogWithTheScoreOnlyInTheGame() {
        Start();
        Do("tap FacebookShare", "wait 0.3");
        // From the menu the share text has no score; after a run it contains the score.
        Assert.Matches(@"\[OpenURL\] http://www.facebook.com/dialog/feed\?.*I'm playing", output.ToString());
        Do("tap Play", "wait 1.1");
        SteerUntil(() => Player.getScore() == 1);
        Crash();
        Do("tap FacebookShare", "wait 0.3");
        Assert.Matches(@"\[OpenURL\] http://www.facebook.com/dialog/feed\?.*I just scored 1 ", output.ToString());
    }

    [Fact]
    public void RateUsCallsTheActivityWithTheStoreId() {
        Start();
        Do("tap RateUs", "wait 0.3");
        // Any class name ending in MainActivity, with an argument that starts with "com.".
        Assert.Matches(@"\[Android\] \S+MainActivity\.rateUs\(com\.\S+\)", output.ToString());
    }

    [Fact]
    public void PlayCenterButtonShowsAndHidesItsPanel() {
        Start();
        Do("tap PlayCenterButton", "wait 0.3");
        Assert.True(UI.playCenterPanel.activeSelf);
        Do("tap PlayCenterButton", "wait 0.3");
        Assert.False(UI.playCenterPanel.activeSelf);
    }

    [Fact]
    public void MainMenuButtonReturnsAfterOneSecondAndBackAtOnce() {
        Play();
        Crash();
        // The main-menu button waits a second like Play: the level is still 1 after 0.9 s and 0
        // after 0.2 s more.
        Do("tap MainMenu", "wait 0.9");
        Assert.Equal(1, Application.loadedLevel);
        Do("wait 0.2");
        Assert.Equal(0, Application.loadedLevel);
        Do("tap Play", "wait 1.1");
        Crash();
        // The Back button returns at once, with no wait.
        Do("tap Back");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void ButtonShrinksWhilePressedRestoresOnExitAndActsOnlyOnRelease() {
        Start();
        Do("wait 0.1");
        // FindGameObjectsWithTag only returns active objects, and the first one is taken.
        Transform play = GameObject.FindGameObjectsWithTag("Play")[0].transform;
        Vector3 point = Camera.main.WorldToScreenPoint(play.position);
        EngineHost.SetMouse(point, true);
        // One step with the button pressed over it shrinks it to a scale of 0.95.
        EngineHost.Step();
        Assert.Equal(0.95f, play.localScale.x, 4);
        // The pointer leaves while still pressed and is released away from the button, so the
        // scale must return to 1 and, even after 1.2 s, no click or level change may happen.
        EngineHost.SetMouse(new Vector3(-1, -1, 0), true);
        EngineHost.Step();
        EngineHost.SetMouse(new Vector3(-1, -1, 0), false);
        Do("wait 1.2");
        Assert.Equal(1, play.localScale.x);
        Assert.Equal(0, Application.loadedLevel);
        Assert.DoesNotContain("click", output.ToString());
    }

    [Fact]
    public void ScreenFittingLetterboxesPicksTheBackgroundAndRescalesPanels() {
        Start(("isInstructionOn", 0));
        // Restarts with a 1080x2160 screen. The expected height 0.889 is 1920/2160, the part a
        // 9:16 view fills, and y 0.056 is half of what is left, so the view is centred.
        Game.Start(1080, 2160);
        Do("wait 0.1");
        Assert.Equal(0.889f, Camera.main.rect.height, 3);
        Assert.Equal(0.056f, Camera.main.rect.y, 3);
        Assert.Equal(1 - 0.16875f, UI.mainMenuPanel.transform.localScale.y, 4);
        Assert.Contains("Background1: sprite background_16x9", Game.Command("look"));

        // 1200x1600 gives width 0.75: a 9:16 view 1600 pixels high is 900 wide, 900/1200 = 0.75,
        // and x 0.125 is half of the rest.
        Game.Start(1200, 1600);
        Do("wait 0.1");
        Assert.Equal(0.75f, Camera.main.rect.width, 3);
        Assert.Equal(0.125f, Camera.main.rect.x, 3);
        Assert.Equal(1, UI.mainMenuPanel.transform.localScale.y);
        Assert.Contains("Background1: sprite background_4x3", Game.Command("look"));
        Do("tap Play");
        // Taps still land on buttons after the viewport change.
        Assert.Contains("click", output.ToString());
    }

    [Theory]
    [InlineData(1080, 1920, 1, false)]
    [InlineData(1920, 1080, 1, false)]
    [InlineData(1000, 1550, 0, false)]
    [InlineData(600, 1024, 2, false)]
    [InlineData(800, 1280, 3, false)]
    [InlineData(1200, 1600, 4, true)]
    [InlineData(1000, 1430, 0, true)]
    [InlineData(1000, 1440, 0, false)]
    [InlineData(1000, 1000, 4, false)]
    public void UtilityMatchesTheNearestAspectRatioAndTheDesignRatio(int width, int height, int index, bool design) {
        // The screen size lives in static fields, so each case sets them directly without
        // restarting the game.
        Screen.width = width;
        Screen.height = height;
        // 1080x1920 and 1920x1080 give the same index, so orientation does not matter; 1000x1430
        // and 1000x1440 share index 0 but only the first counts as the design ratio.
        Assert.Equal(index, Utility.CalculateAspectRatioIndex());
        Assert.Equal(design, Utility.IsSameAsDesignAspectRatio());
    }

    [Fact]
    public void BackgroundTilesWrapAroundTheRisingCamera() {
        Start();
        Do("wait 6");
        string look = Game.Command("look");
        // The camera's y is read from the "camera at (x, y)" line of "look".
        float camera = float.Parse(Regex.Match(look, @"camera at \(\S+, (\S+)\)").Groups[1].Value);
        Assert.True(camera > 32);
        // Some background tile must sit at y 32, 48 or 64, which are steps of 16.
        Assert.Matches(@"Background\d: sprite background_16x9 at \(0, (32|48|64)\)", look);
    }

    [Fact]
    public void FollowingParticlesTrackTheirPieces() {
        Play();
        Do("hold left", "wait 0.5");
        Vector3 piece = Player.leftObject.transform.position, particle = Player.playerFollowingParticle_blue.transform.position;
        Assert.Equal(piece.x, particle.x, 1);
        // The particle must be exactly 2 units further along z, match x to one decimal and stay
        // within 0.5 of the piece in y.
        Assert.Equal(piece.z + 2, particle.z);
        Assert.True(Math.Abs(piece.y - particle.y) < 0.5f);
    }
}
