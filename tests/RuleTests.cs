/*
 * Checks the rules and edge branches behind the jobs in JobTests, using the same GameTest helpers:
 * saved-level rules, interstitial and rewarded-video pacing, the up-down menu gate, aim snapping,
 * the tutorial steps, the black hole pulse, muted effects and Escape during play. Rests samples a
 * value frame by frame through EngineHost to find where the moving walls pause. Theories feed
 * table rows through one setup, and each row lists its inputs followed by the values expected
 * after a restart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void LevelFlow_SavedLevelOnlyRises_LevelOneRearmsTutorial_LevelTwoHidesIt()
    {
        StartAt(5);
        // Two back steps from level 5 reach level 3, and clearing it opens level 4. The saved
        // level stays at 5 because it only rises, and the score posted is 5.
        Run("send UIManager ConnectOnGooglePlayGames", "send GameManager BackLevelUI", "wait 1.2", "send GameManager BackLevelUI", "wait 1.2");
        ClearLevel();
        Assert.Equal(4, Gm.Level);
        Assert.Contains("Level=5", Prefs);
        Assert.Contains("[PlayGames] score 5 posted", Output);

        StartAt(2);
        Run("send GameManager BackLevelUI", "wait 1.2");
        Assert.Equal(1, Gm.Level);
        Assert.True(Gm.firstTutorialActive);
        // At level 1 the back button dims to 0.5 and the tutorial comes back. Moving to level 2
        // hides the hand and the cursors.
        Assert.Equal(.5f, Gm.udBackIMG.color.a);
        Assert.True(Gm.tutorialHandGO.activeSelf);
        Run("send GameManager NextLevelUI");
        Assert.False(Gm.tutorialHandGO.activeSelf);
        Assert.False(Gm.tutorialCursorParent.activeSelf);
    }

    [Theory]
    [InlineData(6, 3, 0, 7, true, false)]
    [InlineData(6, 0, 0, 0, true, false)]
    [InlineData(11, 3, 0, 0, false, true)]
    [InlineData(12, 3, 0, 0, false, false)]
    [InlineData(6, 3, 1, 7, false, false)]
    public void Restart_PacesAds(int adsCount, int videos, int adsRemoved, int adsCountAfter, bool interstitial, bool offer)
    {
        // Each row starts with an ads count and a number of videos left. Rows 1, 2 and 5 start at
        // 6: with videos left it rises to 7 and an interstitial shows, with none left it resets to
        // 0, and with ads removed it rises to 7 with no interstitial. At 11 it resets to 0 and
        // offers a video. At 12 it resets to 0 and does neither.
        StartAt(3, "advertisingCount=" + videos, "adsRemoved=" + adsRemoved);
        Gm.adsCount = adsCount;
        // The ball is moved off its start so the last assert can show that Restart returns it to
        // (1.5, -3, 0).
        Find("Level3Ball1").transform.position = Vector3.zero;
        Gm.Restart();
        Run("wait 0.6");

        Assert.Equal(adsCountAfter, Gm.adsCount);
        Assert.Equal(interstitial, Output.Contains("[MobileAds] interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown"));
        Assert.Equal(offer, Ui.advertisingPanel.activeSelf);
        Assert.Equal(offer, Gm.shoot);
        Assert.Equal(new Vector3(1.5f, -3, 0), Find("Level3Ball1").transform.position);
    }

    [Fact]
    public void RewardedVideo_NotOfferedAtLastLevelOrWithNoneLeft()
    {
        StartAt(130);
        Gm.adsCount = 11;
        // At the last level the count moves from 11 to 12 with no offer, where Restart_PacesAds
        // row 3 resets 11 to 0 and opens the panel.
        Gm.Restart();
        Run("send GameManager NextLevelUI", "wait 0.1");
        Assert.False(Ui.advertisingPanel.activeSelf);
        Assert.Equal(12, Gm.adsCount);
        Assert.Equal(130, Gm.Level);

        // With no videos left, going forward at level 4 opens no panel, but the back steps still
        // reach level 1.
        StartAt(4, "advertisingCount=0");
        Run("send GameManager NextLevelUI", "wait 0.1");
        Assert.False(Ui.advertisingPanel.activeSelf);
        Run("send GameManager BackLevelUI", "wait 1.2", "send GameManager BackLevelUI", "wait 1.2", "send GameManager BackLevelUI", "wait 1.2", "send GameManager BackLevelUI", "wait 1.2");
        Assert.Equal(1, Gm.Level);
    }

    [Fact]
    public void RewardedVideo_FinishedVideoRewardsOnlyWhenAsked_AndNotWithAdsRemoved()
    {
        StartAt(4);
        ClearLevel();
        Assert.Contains("[AdColony] video ad finished", Output);
        // The finished video from clearing into level 5 was not requested by the player, so
        // advertisingCount stays at 3 and no extra level is given.
        Assert.Equal(3, Gm.advertisingCount);
        Assert.Equal(5, Gm.Level);

        StartAt(4, "adsRemoved=1");
        ClearLevel();
        Assert.Equal(5, Gm.Level);
        Assert.DoesNotContain("[AdColony] video ad playing", Output);
    }

    [Fact]
    public void UpDownMenu_AfterAShotItLowersFromAnyTap_AndIgnoresTheMainMenu()
    {
        var anim = Gm.upDown.GetComponent<Animator>();
        Gm.upDown.SetActive(true);
        // On the main menu a tap fires no trigger, even with the up-down object active.
        Run("send UpDown UpDown", "wait 0.1");
        Assert.Empty(anim.triggers);

        StartAt(3);
        anim = Gm.upDown.GetComponent<Animator>();
        // A tap counts only while activeMenu is false. The first tap sets no bools, and after the
        // counted tap a later tap sets UpDown, giving touchCount 2.
        Gm.activeMenu = true;
        Run("send UpDown UpDown", "wait 0.1");
        Assert.Empty(anim.bools);
        Gm.activeMenu = false;
        Run("send UpDown UpDown", "wait 0.1");
        Gm.activeMenu = true;
        Run("send UpDown UpDown", "wait 0.1");
        Assert.True(anim.GetBool("UpDown"));
        Assert.Equal(2, Gm.upDown.GetComponent<UpDownMenu>().touchCount);
    }

    [Theory]
    [InlineData(2, 0.05f, 0)]
    [InlineData(0.05f, 2, 90)]
    [InlineData(-2, 0.05f, 180)]
    [InlineData(-2, -0.05f, 180)]
    [InlineData(0.05f, -2, 270)]
    [InlineData(1, 1, 45)]
    public void Aim_SnapsNearTheAxes(float dx, float dy, float angle)
    {
        StartAt(3);
        // FormattableString.Invariant keeps '.' as the decimal separator whatever the culture, so
        // the move command is written the same everywhere.
        Run("down 1.5 -3", FormattableString.Invariant($"move {1.5f + dx} {-3 + dy}"));

        // A drag 0.05 units off an axis snaps onto it: (-2, -0.05) reads 180, not about 181.4. A
        // diagonal drag of (1, 1) keeps 45.
        Assert.Equal(angle, Find("Level3Ball1").transform.eulerAngles.z, 3);
        Assert.Equal(angle, Gm.aimParentCursor.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void Tutorial_CancelReplaysTheHint_MergeMovesToTheSecondStep_MenuHidesTheHand()
    {
        // A 0.1 unit drag pauses the hint. Releasing it replays the hint, clears firstBallActive
        // and keeps the ball kinematic.
        Run("send GameManager StartGame", "wait 2", "down 1 3", "move 1.1 3");
        Assert.False(Gm.tutorialHand.GetBool("HandAction01"));
        Run("up 1.1 3");
        Assert.True(Gm.tutorialHand.GetBool("HandAction01"));
        Assert.False(Gm.firstBallActive);
        Assert.True(Find("Level1Ball1").GetComponent<Rigidbody2D>().isKinematic);

        Shoot(1, 3, -1, 3);
        Run("wait 1.5");
        Assert.True(Gm.secondTutorialActive);
        Assert.True(Gm.tutorialHand.GetBool("HandAction02"));
        // After the merge, the second step turns the cursors to 288 degrees and lets the ball at
        // (-1, 3) be dragged.
        Assert.Equal(288, Gm.tutorialCursorParent.transform.eulerAngles.z, 3);
        Run("down -1 3");
        Assert.True(BallOf(1, 2).isDragging);

        Run("up -1 3", "send GameManager MainMenu");
        Assert.False(Gm.tutorialHandGO.activeSelf);
        Assert.False(Gm.tutorialHand.GetBool("HandAction02"));
    }

    [Fact]
    public void DeathZone_BlackHoleIsUntouchableDuringThePulse()
    {
        StartAt(3);
        Shoot(-1.5f, -3, -1.5f, 0);
        Run("wait 1.9");
        // 1.9 s into the pulse, the black hole's collider is off and it sorts at 10. A second
        // later, the collider is back on and the scale is back to one.
        Assert.False(Find("BlackHole").GetComponent<CircleCollider2D>().enabled);
        Assert.Equal(10, Find("BlackHole").GetComponent<SpriteRenderer>().sortingOrder);
        Run("wait 1");
        Assert.True(Find("BlackHole").GetComponent<CircleCollider2D>().enabled);
        Assert.Equal(Vector3.one, Find("BlackHole").transform.localScale);
    }

    [Fact]
    public void Sound_OffPlaysNoEffects()
    {
        StartAt(3, "Sound=1");
        Shoot(1.5f, -3, -1.5f, -3);
        Run("wait 1.2");

        Assert.Equal(1, Gm.TotalBallCount);
        // The merge still happens while muted, but no one-shot effect is logged.
        Assert.DoesNotContain("one shot", Output);
    }

    [Fact]
    public void Escape_InTheGameDoesNothing()
    {
        StartAt(3);
        Run("key Escape");

        Assert.False(EngineHost.quitRequested);
        Assert.DoesNotContain("exitTime", Output);
    }

    /// <summary>The values a reading holds for at least 0.4 s, in order, over the given time.</summary>
    static List<float> Rests(Func<float> read, float seconds)
    {
        // Starts from NaN, which equals no reading, so the first frame always begins a new run
        // with held at 0.
        var rests = new List<float>();
        float last = float.NaN;
        int held = 0;
        for (int i = 0; i < seconds / EngineHost.FrameSeconds; i++)
        {
            EngineHost.Frame();
            // Rounding to two decimals keeps float jitter from breaking a run of equal readings.
            float now = (float)Math.Round(read(), 2);
            held = now == last ? held + 1 : 0;
            last = now;
            // held counts repeats of the same reading and equals 20 only once per run, so each
            // rest is recorded once however long it lasts.
            if (held == 20)
            {
                rests.Add(now);
            }
        }
        return rests;
    }

    [Fact]
    public void PingPongPosition_WaitsAtStartAndEachEnd()
    {
        Launch("Level=2");
        Run("send GameManager StartGame", "wait 0.5");

        var x = Rests(() => Find("SliderWall").transform.localPosition.x, 10);
        // The slider rests at 0 first and then at each end in turn: 1.5, -1.5, 1.5.
        Assert.Equal(new[] { 0f, 1.5f, -1.5f, 1.5f }, x);
    }

    [Fact]
    public void PingPongRotation_WaitsAtStartAndEachEnd()
    {
        Launch("Level=2");
        Run("send GameManager StartGame", "wait 0.5");

        var z = Rests(() => Find("SwingWall").transform.eulerAngles.z, 5);
        // eulerAngles.z is reported in the range [0, 360), so the swing's left end reads 315
        // instead of -45.
        Assert.Equal(new[] { 0f, 45f, 315f, 45f }, z);

        var swing = Find("SwingWall").GetComponent<PingPongRotation>();
        // Changing xPosRight and xPosLeft and tilting x to 10 leaves x at 10, and z reads 45 here
        // and 27 after the swap.
        swing.xPosRight = 360;
        swing.xPosLeft = 0;
        swing.transform.eulerAngles = new Vector3(10, 0, 0);
        Run("wait 0.5");
        Assert.Equal(10, swing.transform.eulerAngles.x);
        Assert.Equal(45, swing.transform.eulerAngles.z, 2);
        swing.xPosRight = 0;
        swing.xPosLeft = 360;
        Run("wait 0.2");
        Assert.Equal(10, swing.transform.eulerAngles.x);
        Assert.Equal(27, swing.transform.eulerAngles.z, 2);
    }
}
