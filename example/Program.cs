using System;
using System.Threading;
using UnityEngine;

/// <summary>
/// Plays the host's part: a game's script that calls each SDK job once, then the engine, which
/// plays frames until the native side's answers have reached the game.
/// </summary>
public static class Program {
    private const int MaxFrames = 300;
    private static int frameThread;
    private static int pending = 0;

    public static int Main() {
        frameThread = Environment.CurrentManagedThreadId;

        Console.WriteLine("uid: " + SDK.getUid());
        Console.WriteLine("can play a video at -1: " + SDK.checkCanPlayVideoAtPos(-1));
        SDK.playScreenAd(1, Answer("screen ad"));
        SDK.playVideoAd(-1, Answer("video ad"));
        SDK.playNative(2, 0, 0, 640, 200, Answer("native ad"));
        SDK.showBanner();
        SDK.hideBanner();
        SDK.hideNative();
        SDK.pay(101, Answer("payment"));
        SDK.sendEvent("level_end", "{\"level\":1}");
        SDK.exitGame();

        for (int frame = 0; frame < MaxFrames && pending > 0; frame++) {
            Thread.Sleep(16);
            MonoBehaviour.PlayFrame();
        }
        if (pending > 0) {
            Console.WriteLine(pending + " answer(s) never came");
            return 1;
        }
        return 0;
    }

    private static Action<bool> Answer(string job) {
        pending++;
        return ret => {
            pending--;
            string thread = Environment.CurrentManagedThreadId == frameThread ? "on" : "off";
            Console.WriteLine(job + " answered " + ret + ", " + thread + " the frame thread");
        };
    }
}
