/*
 * Checks the Advertising singleton, where rewarded ads call back true when watched to the end and
 * false when skipped, and interstitials show only on a counted request. Reports in TalkingDataGA
 * are compared as counts before and after, since the list builds up across tests. It also checks
 * that TimeManager stops game time while any pause reason remains, and GameTime's remaining-time
 * texts.
 */
using System;
using System.Linq;
using Xunit;

[Collection("Game")]
public class TimeAndAdsTests
{
    readonly GameFixture m_game;

    public TimeAndAdsTests(GameFixture game)
    {
        m_game = game;
        // What UIMainHome does when it wakes; it also restarts the interstitial counts.
        UnitySingleton<Advertising>.Instance.Init();
    }

    static int Reports(string text)
    {
        // Counts the report lines that contain the text; the list is never cleared.
        return TalkingDataGA.Reports.Count(r => r.Contains(text));
    }

    [Fact]
    public void RewardedAdCallsBackTrueAndSkippedOneFalse()
    {
        bool? rewarded = null;
        int begun = Reports("AdBegin");
        // The callback runs during ShowAD, so rewarded is set by the next line.
        UnitySingleton<Advertising>.Instance.ShowAD(AdScene.Gifts, result => rewarded = result, "test");
        Assert.True(rewarded);
        Assert.Equal(begun + 1, Reports("AdBegin"));
        Assert.Contains(TalkingDataGA.Reports, r => r.Contains("结果=Finished"));

        bool? skipped = null;
        Together.TGSDK.ViewerWatchesToEnd = false;
        try
        {
            UnitySingleton<Advertising>.Instance.ShowAD(AdScene.Revive, result => skipped = result, "test");
        }
        finally
        {
            Together.TGSDK.ViewerWatchesToEnd = true;
        }
        Assert.False(skipped);
        Assert.Contains(TalkingDataGA.Reports, r => r.Contains("结果=Skipped"));
    }

    [Fact]
    public void InterstitialShowsOnTheThirdRequestOnly()
    {
        int shown = Reports("AdBegin");
        // Requests 1 and 2 only answer true; request 3 also shows an ad, adding one AdBegin.
        for (int request = 1; request <= 3; request++)
        {
            bool answered = false;
            UnitySingleton<Advertising>.Instance.ShowInterstitialAd(AdScene.Restart, result => answered = result);
            Assert.True(answered);
            Assert.Equal(shown + (request == 3 ? 1 : 0), Reports("AdBegin"));
        }
        // A scene that is not counted never shows one.
        UnitySingleton<Advertising>.Instance.ShowInterstitialAd(AdScene.Gifts);
        UnitySingleton<Advertising>.Instance.ShowInterstitialAd(AdScene.Gifts);
        UnitySingleton<Advertising>.Instance.ShowInterstitialAd(AdScene.Gifts);
        Assert.Equal(shown + 1, Reports("AdBegin"));
    }

    [Fact]
    public void GameTimeFollowsFramesUntilEveryPauseReasonIsCleared()
    {
        TimeManager time = GameSystem.TimeSys;
        // This timer counts 60 frames as about one second, so 60 frames advance it by 0.9 to 1.1.
        float start = time.GetCurTime(ETimerType.Frame_60);
        m_game.Frames(60);
        float played = time.GetCurTime(ETimerType.Frame_60);
        Assert.InRange(played - start, 0.9f, 1.1f);

        // Two reasons are set, and clearing one is not enough to resume.
        time.Pause(EPauseType.Normal);
        time.Pause(EPauseType.Guide);
        m_game.Frames(30);
        Assert.Equal(played, time.GetCurTime(ETimerType.Frame_60));
        time.Play(EPauseType.Normal);
        m_game.Frames(30);
        Assert.Equal(played, time.GetCurTime(ETimerType.Frame_60));

        time.Play(EPauseType.Guide);
        m_game.Frames(30);
        Assert.True(time.GetCurTime(ETimerType.Frame_60) > played);
        Assert.True(time.IsPlaying);
    }

    [Fact]
    public void TimeLeftTexts()
    {
        // With whole days left, only the days are shown.
        Assert.Equal("2天", GameTime.TimeLeft(2 * 86400 + 5 * 3600));
        // The remainder is cut off: 5 h 59 s shows as 5 hours.
        Assert.Equal("5小时", GameTime.TimeLeft(5 * 3600 + 59));
        Assert.Equal("1小时", GameTime.TimeLeft(3600));
        // Under 3600 s gets its own text.
        Assert.Equal("小于1小时", GameTime.TimeLeft(3599));
        // TimeLeft2 prefixes days only when there are any, then shows hh:mm:ss.
        Assert.Equal("1天02:03:04", GameTime.TimeLeft2(new TimeSpan(1, 2, 3, 4)));
        Assert.Equal("00:05:06", GameTime.TimeLeft2(new TimeSpan(0, 0, 5, 6)));
    }
}
