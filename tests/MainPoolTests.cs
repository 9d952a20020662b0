using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Delivery of the native side's answers to game code, through AdPlayCallback and MainPool.
/// </summary>
public class MainPoolTests {
    [Fact]
    public void AnAnswerWaitsForTheNextFrameAndRunsOnItsThread() {
        int? thread = null;
        SDK.playVideoAd(-1, ret => thread = Environment.CurrentManagedThreadId);
        Host.WaitQueued(1);
        Assert.Null(thread);
        MonoBehaviour.PlayFrame();
        Assert.Equal(Environment.CurrentManagedThreadId, thread);
    }
}
