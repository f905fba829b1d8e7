/*
 * Drives the whole game through the GameTest harness, one fact per player-facing job: launching,
 * starting a level, the tutorial, aiming and shooting, merging, wall bounces, clearing and failing
 * a level, level navigation, rewarded video, menus, credits, sound, ads, the games service, links,
 * sharing and moving walls. Each fact builds its state with Launch, StartAt, Run or Shoot. It then
 * reads the scene through Find, Gm and Ui and checks the saved Prefs and the log lines in Output.
 * The waits in the Run scripts give animations and physics time to settle before the asserts read
 * their results.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, in the order of the design's list.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Launch_SavesLevelOneShowsMenuAndStartsServices_ThenResumes()
    {
        // Before the test calls Launch itself, the menu reads level 1 and Level=1 is already
        // saved, the music source is playing, and the start event, video zone and banner are all
        // in place.
        Assert.Equal("Level 1", Gm.mmLevel.text);
        Assert.Contains("Level=1", Prefs);
        Assert.True(Find("SoundManager").GetComponent<AudioSource>().isPlaying);
        Assert.Contains("[Analytics] event game / start / startLabel / 0", Output);
        Assert.True(AdColony.IsVideoAvailable("YOUR_ADCOLONY_ZONE_ID"));
        Assert.Contains("[MobileAds] banner YOUR_BANNER_AD_UNIT_ID shown", Output);

        // Relaunching with saved values restores them. Level=7 drives the menu label, and Sound=1
        // means muted, so the music source is not playing and the closed sound icon is shown.
        Launch("Level=7", "Sound=1");
        Assert.Equal("Level 7", Gm.mmLevel.text);
        Assert.False(Find("SoundManager").GetComponent<AudioSource>().isPlaying);
        Assert.True(Ui.soundIMGClosed.activeSelf);
    }

    [Fact]
    public void StartGame_ShowsSavedLevelWithBallsResetAndInGameMenu()
    {
        Launch("Level=3");
        // The ball is moved and retagged before StartGame so the later asserts can show that
        // starting the level puts it back at (1.5, -3, 0) as a PassiveBall.
        Find("Level3Ball1").transform.position = new Vector3(0, 4, 0);
        Find("Level3Ball1").tag = "ActiveBall";
        Run("send GameManager StartGame", "wait 2");

        Assert.True(Find("Level3").activeSelf);
        Assert.Equal(new Vector3(1.5f, -3, 0), Find("Level3Ball1").transform.position);
        Assert.Equal("PassiveBall", Find("Level3Ball1").tag);
        Assert.True(Gm.upDown.activeSelf);
        Assert.True(Gm.rightUpButtons.activeSelf);
        Assert.False(Gm.mainMenu.activeSelf);
        // The label pairs the saved level with the last level, 130, which
        // LastLevel_ClearedShowsFinishedCredits_ClosingRestoresMenu starts at.
        Assert.Equal("3 / 130", Gm.udLevelTxt.text);
        Assert.True(Gm.mmMenu.interactable);
    }

    [Fact]
    public void Tutorial_HintsTheFirstBallAndOnlyItCanBePicked()
    {
        Run("send GameManager StartGame", "wait 2");

        Assert.Equal(LevelTypes.TutorialLevel, Gm.activeLevel);
        Assert.True(Gm.tutorialHandGO.activeSelf);
        Assert.True(Gm.tutorialHand.GetBool("HandAction01"));
        Assert.Equal(new Vector3(1, 3, 0), Gm.tutorialCursorParent.transform.position);
        // Cursor 5 sits left of x = 1, on the side where the second ball at (-1, 3) is pressed
        // next.
        Assert.True(Gm.tutorialCursors[5].transform.position.x < 1);
        // Pressing the second ball does not start a drag while the hint is on the first one. After
        // releasing, pressing (1, 3) drags ball 1 and sets firstBallActive.
        Run("down -1 3");
        Assert.False(BallOf(1, 2).isDragging);
        Run("up -1 3", "down 1 3");
        Assert.True(BallOf(1, 1).isDragging);
        Assert.True(Gm.firstBallActive);
    }

    [Fact]
    public void AimAndShoot_DragAimsSnapsAndFiresWithTrail_ShortDragCancels()
    {
        StartAt(3);
        // A 0.1 unit drag is too short to aim, so no aim cursor appears and the release neither
        // fires the ball nor sets shoot.
        Run("down 1.5 -3", "move 1.6 -3");
        Assert.False(Gm.aimParentCursor.activeSelf);
        Run("up 1.6 -3");
        Assert.Equal("PassiveBall", Find("Level3Ball1").tag);
        Assert.False(Gm.shoot);

        // Dragging 2 units straight up from the ball aims it at 90 degrees and shows the aim
        // cursors.
        Run("down 1.5 -3", "move 1.5 -1");
        Assert.True(Gm.aimParentCursor.activeSelf);
        Assert.Equal(90, Find("Level3Ball1").transform.eulerAngles.z);
        // The expected offset of cursor 5 is 2 * 1.8 * 5 / 15 = 1.2, compared to three decimal
        // places.
        Assert.Equal(2 * 1.8f * 5 / 15, Gm.aimCursors[5].transform.localPosition.x, 3);
        Run("up 1.5 -1", "wait 0.2");
        Assert.Equal("ActiveBall", Find("Level3Ball1").tag);
        Assert.True(Gm.shoot);
        // After 0.2 s the fired ball is above -2.5, so it has left its rest at y = -3 and is
        // moving up.
        Assert.True(Find("Level3Ball1").transform.position.y > -2.5f);
        Assert.Contains(NewObjectPooler.current.pooledOBJS, o => o.activeSelf);
        Run("wait 1");
        // After the trail fades, the pool still holds exactly pooledAmount distinct objects, so
        // firing neither grew the pool nor stored an object twice.
        Assert.Equal(NewObjectPooler.current.pooledAmount, NewObjectPooler.current.pooledOBJS.Distinct().Count());
    }

    [Fact]
    public void Merge_HitBallAbsorbsTheShotOneAndGrows()
    {
        StartAt(3);
        // The shot goes from ball 1 toward (-1.5, -3), and the asserts that follow show ball 2
        // taking it in.
        Shoot(1.5f, -3, -1.5f, -3);
        Run("wait 1.2");
        Assert.False(Find("Level3Ball1").activeSelf);
        // The grown scale is sqrt(2 * 0.36) = sqrt(0.72), about 0.849, checked to three decimals.
        Assert.Equal(Mathf.Sqrt(2 * 0.36f), Find("Level3Ball2").transform.localScale.x, 3);
        Assert.Equal(1, Gm.TotalBallCount);
        Assert.False(Gm.shoot);
        Assert.Contains("[Audio] one shot Merge", Output);
        Assert.DoesNotContain(NewObjectPooler.current.pooledOBJS, o => o.activeSelf);
    }

    [Fact]
    public void Walls_BallBouncesOffCornerAndSideWallsAndTheyShake()
    {
        StartAt(3);
        var ball = Find("Level3Ball1").transform;
        // Aiming toward (2.076, 4.076) sends the ball into the corner wall first and then, after
        // it rebounds, into the left wall.
        Shoot(1.5f, -3, 2.076f, 4.076f);
        Run("wait 1.5");
        Assert.Equal(1, Find("CornerWallShake").GetComponent<Animator>().triggers["Shake"]);
        // FinishAnim clears the Shake trigger, so the next hit can raise it again.
        Run("send CornerWallShake FinishAnim");
        Assert.False(Find("CornerWallShake").GetComponent<Animator>().triggers.ContainsKey("Shake"));
        float afterCorner = ball.position.x;
        Run("wait 0.2");
        // Within 0.2 s of the corner hit, x falls by more than 0.9, which shows the ball rebounded
        // to the left.
        Assert.True(ball.position.x < afterCorner - 0.9f);

        Run("wait 0.8");
        Assert.Equal(1, Find("LeftWallShake").GetComponent<Animator>().triggers["Shake"]);
        float afterWall = ball.position.x;
        Run("wait 0.2");
        Assert.True(ball.position.x > afterWall + 0.9f);
        // Splitting on the sound name gives one more piece than it has matches: 3 pieces means two
        // WallHit sounds, one for each wall.
        Assert.Equal(3, Output.Split("one shot WallHit").Length);
    }

    [Fact]
    public void BlackHole_ClearingEveryBallMovesOnSavesAndReports_VideoOnFifth()
    {
        StartAt(4);
        // The player signs in first so that clearing the level can post the score and unlock the
        // achievement.
        Run("send UIManager ConnectOnGooglePlayGames");
        ClearLevel();

        Assert.Equal(5, Gm.Level);
        Assert.Contains("Level=5", Prefs);
        Assert.True(Find("Level5").activeSelf);
        Assert.False(Find("Level4").activeSelf);
        Assert.Contains("[PlayGames] score 5 posted to YOUR_LEADERBOARD_ID", Output);
        Assert.Contains("[PlayGames] achievement unlocked YOUR_ACHIEVEMENT_ID_1", Output);
        // Only the first achievement unlocks at level 5, and reaching level 5 also plays a video
        // ad. Once the video is done, timeScale is back to 1.
        Assert.DoesNotContain("YOUR_ACHIEVEMENT_ID_2", Output);
        Assert.Contains("[AdColony] video ad playing", Output);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void DeathZone_BallLeavingRestartsTheLevel()
    {
        Run("send GameManager StartGame", "wait 2");
        // In the level 1 tutorial, the shot goes straight up from (1, 3) into the death zone.
        Shoot(1, 3, 1, 5);
        Run("wait 3");

        Assert.Equal(new Vector3(1, 3, 0), Find("Level1Ball1").transform.position);
        Assert.Equal("PassiveBall", Find("Level1Ball1").tag);
        // The restart that follows counts one toward the interstitial pacing covered in
        // RuleTests.Restart_PacesAds. The black hole is back at sorting order 3, against 10 during
        // its pulse.
        Assert.Equal(1, Gm.adsCount);
        Assert.Equal(3, Find("BlackHole").GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Contains("[Audio] one shot DeathZone", Output);
    }

    [Fact]
    public void Navigation_StepsAmongUnlockedLevels_ForwardAtHighestOffersVideo()
    {
        StartAt(5);
        Run("send GameManager BackLevelUI", "wait 1.2");
        Assert.Equal(4, Gm.Level);
        Assert.True(Find("Level4").activeSelf);
        Assert.False(Find("Level5").activeSelf);
        // Level 5 is unlocked and lies ahead of level 4, so the forward button is fully opaque. At
        // the highest unlocked level it dims to 0.5.
        Assert.Equal(1, Gm.udForwardIMG.color.a);

        Run("send GameManager NextLevelUI", "wait 1.2");
        Assert.Equal(5, Gm.Level);
        Assert.Equal(.5f, Gm.udForwardIMG.color.a);
        // Going forward at the highest unlocked level leaves the level at 5 and opens the rewarded
        // video panel instead.
        Run("send GameManager NextLevelUI");
        Assert.Equal(5, Gm.Level);
        Assert.True(Ui.advertisingPanel.activeSelf);
    }

    [Fact]
    public void RewardedVideo_SpendsOneAndOpensNext_CloseHides_NoVideoShowsConnecting()
    {
        StartAt(5);
        Run("send GameManager NextLevelUI", "send UIManager AdvertisingTriggerActive");
        // Time stops while the video plays. After it ends, one video is spent (3 becomes 2), the
        // count is saved, level 6 opens and the panel closes.
        Assert.Equal(0, Time.timeScale);
        Run("wait 2.5");
        Assert.Equal(2, Gm.advertisingCount);
        Assert.Contains("advertisingCount=2", Prefs);
        Assert.Equal("2", Ui.advertisingDownText.text);
        Assert.Equal(6, Gm.Level);
        Assert.False(Ui.advertisingPanel.activeSelf);

        // The passive trigger closes the offer without spending a video or changing the level.
        Run("wait 1", "send GameManager NextLevelUI", "send UIManager AdvertisingTriggerPassive", "wait 1.1");
        Assert.False(Ui.advertisingPanel.activeSelf);

        // After AdColony is configured again, the offer finds no video: it shows the connecting
        // text and leaves time running.
        AdColony.Configure("version", "app");
        Run("send GameManager NextLevelUI", "send UIManager AdvertisingTriggerActive");
        Assert.True(Ui.connectingText.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MainMenu_FromTheGameHidesLevelAndRestoresMenu()
    {
        StartAt(3);
        Run("send GameManager MainMenu", "wait 2");

        Assert.Equal(LevelTypes.MainMenu, Gm.activeLevel);
        Assert.True(Gm.mainMenu.activeSelf);
        Assert.False(Gm.upDown.activeSelf);
        Assert.False(Find("Level3").activeSelf);
        Assert.True(Gm.mmTriangle.interactable);
        Assert.Equal("Level 3", Gm.mmLevel.text);
        Assert.Contains("[Analytics] screen MainMenu", Output);
    }

    [Fact]
    public void LastLevel_ClearedShowsFinishedCredits_ClosingRestoresMenu()
    {
        StartAt(130);
        // Clearing the last level shows the finished text, not the regular credits text, hides
        // level 130 and brings the main menu back.
        ClearLevel();
        Assert.True(Ui.CreditsPanel.activeSelf);
        Assert.True(Ui.finishedText.activeSelf);
        Assert.False(Ui.creditsText.activeSelf);
        Assert.False(Find("Level130").activeSelf);
        Assert.True(Gm.mainMenu.activeSelf);

        // Closing needs DisableCreditsBoolAnimator before CreditsPassive. Credits_OpenAndClose
        // shows that CreditsPassive on its own leaves the panel open.
        Run("send UIManager DisableCreditsBoolAnimator", "send Credits CreditsPassive");
        Assert.Equal(LevelTypes.MainMenu, Gm.activeLevel);
        Assert.False(Gm.upDown.activeSelf);
        Assert.True(Gm.mmTriangle.interactable);
        Assert.False(Ui.CreditsPanel.activeSelf);
    }

    [Fact]
    public void Credits_OpenAndClose()
    {
        Run("send UIManager EnableCreditsBoolAnimator");
        Assert.True(Ui.CreditsPanel.activeSelf);
        Assert.True(Ui.creditsText.activeSelf);
        Assert.False(Ui.finishedText.activeSelf);
        // Opening the credits also fires the bottom group's buttonGRP trigger once.
        Assert.Equal(1, Ui.bottomGRP.triggers["buttonGRP"]);
        Run("send Credits CreditsPassive");
        Assert.True(Ui.CreditsPanel.activeSelf);

        Run("send UIManager DisableCreditsBoolAnimator", "send Credits CreditsPassive");
        Assert.False(Ui.CreditsPanel.activeSelf);
    }

    [Fact]
    public void Sound_OffAndOnIsSaved()
    {
        // In the Sound pref, 1 is muted and 0 is playing, and each change is saved at once.
        Run("send UIManager SoundOnOff 1");
        Assert.False(Find("SoundManager").GetComponent<AudioSource>().isPlaying);
        Assert.True(Ui.soundIMGClosed.activeSelf);
        Assert.Contains("Sound=1", Prefs);

        Run("send UIManager SoundOnOff 0");
        Assert.True(Find("SoundManager").GetComponent<AudioSource>().isPlaying);
        Assert.True(Ui.soundIMGOpened.activeSelf);
        Assert.Contains("Sound=0", Prefs);
    }

    [Fact]
    public void RemoveAds_RemovesBannerAndStaysRemoved()
    {
        Run("send GameManager RemoveAdvert");
        Assert.Contains("[MobileAds] banner YOUR_BANNER_AD_UNIT_ID removed", Output);
        Assert.False(Gm.advertisment.activeSelf);
        Assert.Contains("adsRemoved=1", Prefs);

        // After a relaunch, no banner line appears in Output and the advert object stays hidden,
        // so adsRemoved=1 is applied at startup.
        Launch();
        Assert.DoesNotContain("[MobileAds] banner", Output);
        Assert.False(Gm.advertisment.activeSelf);
    }

    [Fact]
    public void GamesService_SignInOutAndLeaderboard()
    {
        // Two presses toggle the connection, so the log shows a sign-in followed by a sign-out.
        // Removing \r lets the check match on either line ending.
        Run("send UIManager ConnectOnGooglePlayGames", "send UIManager ConnectOnGooglePlayGames");
        Assert.Contains("[PlayGames] signed in\n[PlayGames] signed out", Output.Replace("\r", ""));

        StartAt(3);
        // The player is signed out when level 3 is cleared, so score 4 is refused. Opening the
        // leaderboard then signs in, and the board still has no best score.
        ClearLevel();
        Run("send UIManager OpenLeaderboardsScoreUI");
        Assert.Contains("[PlayGames] score 4 not posted: signed out", Output);
        Assert.Contains("[PlayGames] signed in", Output);
        Assert.Contains("[PlayGames] leaderboard YOUR_LEADERBOARD_ID: best none", Output);
    }

    [Fact]
    public void Links_OpenEachPage()
    {
        Run("send UIManager OpenFacebookPage", "send UIManager OpenTwitterPage", "send UIManager OpenWebSite", "send UIManager RatedGame");

        // Only distinct lines are counted, so the four calls must each open a different http page.
        var opened = Output.Split('\n').Where(l => l.StartsWith("[Application] open http")).Distinct();
        Assert.Equal(4, opened.Count());
    }

    [Fact]
    public void Share_StartsPlainTextSendIntent()
    {
        Run("send Shares ShareImage");

        // The check stops at EXTRA_TEXT, so the shared text itself is not compared.
        Assert.Contains("[Android] com.unity3d.player.UnityPlayer.currentActivity starts android.content.Intent: setAction(android.content.Intent.ACTION_SEND); setType(text/plain); putExtra(android.content.Intent.EXTRA_TEXT, ", Output);
    }

    [Fact]
    public void Menus_BottomGroupTogglesAndUpDownMenuFollowsTaps()
    {
        Run("send UIManager BottomGRP");
        Assert.Equal(1, Ui.bottomGRP.triggers["buttonGRP"]);

        StartAt(3);
        var anim = Gm.upDown.GetComponent<Animator>();
        // Each tap waits 0.1 s. The first tap fires Start, the second sets UpDown true and the
        // third sets it back to false.
        Run("send UpDown UpDown", "wait 0.1");
        Assert.Equal(1, anim.triggers["Start"]);
        Run("send UpDown UpDown", "wait 0.1");
        Assert.True(anim.GetBool("UpDown"));
        Run("send UpDown UpDown", "wait 0.1");
        Assert.False(anim.GetBool("UpDown"));
    }

    [Fact]
    public void MovingWalls_EachDriverMovesItsWall()
    {
        StartAt(2);
        Run("wait 1");

        // PingPongWall tracks Mathf.PingPong(Time.time, 2) on x while y stays at 4.2.
        Assert.Equal(Mathf.PingPong(Time.time, 2), Find("PingPongWall").transform.localPosition.x, 3);
        Assert.Equal(4.2f, Find("PingPongWall").transform.localPosition.y);
        Assert.True(Find("SliderWall").transform.localPosition.x > 0);
        Assert.Equal(2.5f, Find("SliderWall").transform.position.y);
        Assert.Equal(315, Find("SwingWall").transform.eulerAngles.z);
        // Over 0.5 s the spinner turns 30 degrees, a rate of 60 degrees per second, checked to two
        // decimals.
        float spin = Find("SpinnerWall").transform.eulerAngles.z;
        Run("wait 0.5");
        Assert.Equal(spin + 30, Find("SpinnerWall").transform.eulerAngles.z, 2);
    }

    [Fact]
    public void Escape_OnMainMenuLogsExitTimeAndQuits()
    {
        // After one second on the main menu, Escape logs exitTime with value 1 and asks the engine
        // host to quit.
        Run("wait 1", "key Escape");

        Assert.Contains("[Analytics] event game / exitTime / exitTimeLabel / 1", Output);
        Assert.True(EngineHost.quitRequested);
    }
}
