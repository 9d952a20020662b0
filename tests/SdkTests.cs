/*
 * Calls each SDK job as a game's script would and checks the line that PluginAPI writes to
 * standard output. For jobs with a callback, Host.Play also waits until the answer is queued and
 * plays one frame, so it returns null if no answer came. The first test drops the cached Java
 * class and sets isEditor, so that loading the class fails.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Each SDK job, called as a game's script calls it, against the native SDK's stand-in.
/// </summary>
public class SdkTests {
    [Fact]
    public void EveryCallFailsSoftWhereTheJavaClassCannotLoad() {
        // With the cached class gone, the next call builds the Java class anew, and that throws
        // while isEditor is true.
        Host.ClearJava();
        Application.isEditor = true;
        try {
            List<bool> answers = new List<bool>();
            SDK.pay(1, answers.Add);
            SDK.playScreenAd(1, answers.Add);
            SDK.playVideoAd(-1, answers.Add);
            SDK.playNative(1, 0, 0, 100, 50, answers.Add);
            // Each callback has already been answered false during its call, with no frame played.
            Assert.Equal(new[] { false, false, false, false }, answers);
            // Without the class, getUid gives an empty string and the check gives false.
            Assert.Equal("", SDK.getUid());
            Assert.False(SDK.checkCanPlayVideoAtPos(-1));
            SDK.showBanner();
            SDK.hideBanner();
            SDK.hideNative();
            SDK.sendEvent("level", "{}");
            SDK.exitGame();
        } finally {
            // Reset in finally, so a failed assertion does not leave later tests unable to load
            // the class.
            Application.isEditor = false;
        }
    }

    [Fact]
    public void PayIsAnsweredUnpaid() {
        // PluginAPI always answers a payment false.
        Assert.False(Host.Play(cb => SDK.pay(7, cb), "pay(7)"));
    }

    [Fact]
    public void ScreenAdIsAnsweredShown() {
        Assert.True(Host.Play(cb => SDK.playScreenAd(2, cb), "playScreenOrVideo(2)"));
    }

    [Fact]
    public void VideoAdIsAnsweredShown() {
        Assert.True(Host.Play(cb => SDK.playVideoAd(-4, cb), "playScreenOrVideo(-4)"));
    }

    [Fact]
    public void NativeAdIsPlacedAndHidden() {
        Assert.True(Host.Play(cb => SDK.playNative(3, 10, 20, 300, 150, cb), "playNative(3, 10, 20, 300, 150)"));
        Assert.Contains("hideNative()", Host.Output(SDK.hideNative));
    }

    [Fact]
    public void CanPlayCheckAsksForAVideo() {
        bool canPlay = false;
        // The second argument, 1, is the ad type that checkCanPlayVideoAtPos passes for a video.
        Assert.Contains("checkCanPlayAtPosition(-3, 1)", Host.Output(() => canPlay = SDK.checkCanPlayVideoAtPos(-3)));
        Assert.True(canPlay);
    }

    [Fact]
    public void BannerIsShownAndHidden() {
        Assert.Contains("showBanner()", Host.Output(SDK.showBanner));
        Assert.Contains("hideBanner()", Host.Output(SDK.hideBanner));
    }

    [Fact]
    public void UidIsKeptAcrossCalls() {
        string uid = null;
        Assert.Contains("getUid()", Host.Output(() => uid = SDK.getUid()));
        Assert.NotEmpty(uid);
        // PluginAPI keeps the uid it made on the first call, so later calls return the same one.
        Assert.Equal(uid, SDK.getUid());
    }

    [Fact]
    public void EventIsSentWithItsJson() {
        Assert.Contains("sendEvent(level_end, {\"level\":3})", Host.Output(() => SDK.sendEvent("level_end", "{\"level\":3}")));
    }

    [Fact]
    public void ExitGameReachesThePlugin() {
        Assert.Contains("exitGame()", Host.Output(SDK.exitGame));
    }

    [Fact]
    public void AWrongSignedPositionIsLoggedAndStillSentOn() {
        string output = Host.Output(() => {
            SDK.playScreenAd(-2, null);
            SDK.playVideoAd(5, null);
        });
        // A screen ad's position should be above zero and a video's below it. A wrong sign is
        // logged, yet the call still reaches PluginAPI with the position unchanged.
        Assert.Contains("插屏广告的位置编号应该大于0", output);
        Assert.Contains("playScreenOrVideo(-2)", output);
        Assert.Contains("视频广告的位置编号应该小于0", output);
        Assert.Contains("playScreenOrVideo(5)", output);
    }
}
