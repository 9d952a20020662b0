/*
 * Checks that answers from the native side reach game code only when a frame is played, and on the
 * thread that plays it. Calling OnResult on an AdPlayCallback only queues the answer, and
 * MonoBehaviour.PlayFrame runs what was queued. Host.WaitQueued spins until an answer is in
 * MainPool's queue, so no frame races it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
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
        Host.WaitQueued();
        // The answer is already queued but has not run, because delivery waits for a frame.
        Assert.Null(thread);
        MonoBehaviour.PlayFrame();
        // PlayFrame runs on the test thread, so the callback ran there and not on the thread that
        // answered.
        Assert.Equal(Environment.CurrentManagedThreadId, thread);
    }

    [Fact]
    public void AFrameDrainsOnlyWhatWasQueuedWhenItBegan() {
        MainPool.TryInit();
        // Runs off any answers left queued by earlier tests, so the frames below see only these
        // three.
        MonoBehaviour.PlayFrame();
        List<string> got = new List<string>();
        AdPlayCallback third = new AdPlayCallback(ret => got.Add("third"));
        new AdPlayCallback(ret => got.Add("first")).Invoke("OnResult", new object[] { true });
        new AdPlayCallback(ret => {
            got.Add("second");
            // Queues third while the frame is draining, so it waits for the next frame: after one
            // frame got holds first and second, and third comes one frame later.
            third.Invoke("OnResult", new object[] { true });
        }).Invoke("OnResult", new object[] { true });

        MonoBehaviour.PlayFrame();
        Assert.Equal(new[] { "first", "second" }, got);
        MonoBehaviour.PlayFrame();
        Assert.Equal(new[] { "first", "second", "third" }, got);
    }

    [Fact]
    public void AnswersQueuedWhileFramesDrainAreAllDelivered() {
        MainPool.TryInit();
        int got = 0;
        AdPlayCallback callback = new AdPlayCallback(ret => got++);
        // The answers come from another thread while frames drain, so queuing and draining
        // overlap.
        Thread native = new Thread(() => {
            for (int i = 0; i < 100000; i++) {
                callback.Invoke("OnResult", new object[] { true });
            }
        });
        native.Start();
        while (native.IsAlive) {
            MonoBehaviour.PlayFrame();
        }
        // Picks up answers queued after the last frame in the loop began.
        MonoBehaviour.PlayFrame();
        Assert.Equal(100000, got);
    }
}
