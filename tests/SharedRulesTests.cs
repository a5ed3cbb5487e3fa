/*
 * Builds single objects with the Scenes helpers, advances frames with wait, and checks the shared
 * timer, screen-scale and scroller helpers against fixed numbers.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 24: the shared helpers' rules, on objects built as a scene would and driven by frames.</summary>
public class SharedRulesTests : HostTest
{
    [Fact]
    public void TimersTakeAPenaltyLargerThanTheTimeSinceLevelLoadAsElapsedTime()
    {
        // Each timer starts 1 second after load and runs 2.5 seconds, then takes a 5-second
        // penalty that exceeds the 3.5 seconds since load, and all three report 7 as elapsed time.
        GameTimer gameTimer = Scenes.With<GameTimer>(Scenes.Obj("GameTimer"));
        Timer timer = Scenes.With<Timer>(Scenes.Obj("Timer"));
        UnscaledTimer unscaled = Scenes.With<UnscaledTimer>(Scenes.Obj("UnscaledTimer"));
        gameTimer.SetTimeDuration(30);
        Run("wait 1");
        gameTimer.StartTime(); timer.StartTimer(); unscaled.StartTimer();
        Run("wait 2.5");
        gameTimer.Decrement(5); timer.Decrement(5); unscaled.Decrement(5);
        Assert.Equal(7, gameTimer.GetElapsedTime());
        Assert.Equal(7, timer.GetElapsedTime());
        Assert.Equal(7, unscaled.GetElapsedTime());
    }

    [Fact]
    public void MultiObjectYUndoesTheWidthStretchOfMultiObjectX()
    {
        Transform t = Scenes.Obj("Sprite").transform;
        // The stand-in's screen is 1024x600.
        Assert.Equal(960f / 640 * 600 / 1024, Ninja.Utils.getMultiObjectY(t), 4);
        // Both Utils classes must return the same value, 960/640 times 600/1024, about 0.879.
        Assert.Equal(960f / 640 * 600 / 1024, Utils.getMultiObjectY(t), 4);
    }

    [Fact]
    public void ScrollerPullsContentBackInsideItsLimitsAlikeEarlyAndLateInTheGame()
    {
        // Content starts at x 5, and the scroller pulls it to between 4.05 and 4.5 within 0.2
        // seconds. After 120 seconds of game time, the same pull from 5 must land on the same x to
        // three places.
        Transform content = Scenes.Obj("Content", null, 5).transform;
        Scenes.With<Scroller>(Scenes.Obj("Scroller"), s => { s.target = content; s.cam = Scenes.HudCamera(); });
        Run("wait 0.2");
        float early = content.position.x;
        Run("wait 120");
        content.position = new Vector3(5, 0, 0);
        Run("wait 0.2");
        Assert.InRange(early, 4.05f, 4.5f);
        Assert.Equal(early, content.position.x, 3);
    }
}
