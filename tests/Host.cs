using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

// The plug-in keeps static state (the cached Java class, MainPool's queue), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the host's part for the tests: a game's script calling SDK, and the engine's frames.
internal static class Host {
    // What the block writes to standard output and standard error.
    public static string Output(Action block) {
        TextWriter oldOut = Console.Out, oldError = Console.Error;
        StringWriter writer = new StringWriter();
        Console.SetOut(writer);
        Console.SetError(writer);
        try {
            block();
        } finally {
            Console.SetOut(oldOut);
            Console.SetError(oldError);
        }
        return writer.ToString();
    }

    // Waits until the native side's answer is in MainPool's queue, so no frame races them.
    public static void WaitQueued() {
        IList queue = (IList)typeof(MainPool).GetField("queue", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Assert.True(SpinWait.SpinUntil(() => queue.Count > 0, 5000), "no answer from the native side");
    }

    // Runs a job as a game would, checks what reached the native side, and returns its answer.
    public static bool? Play(Action<Action<bool>> job, string expected) {
        bool? answer = null;
        Assert.Contains(expected, Output(() => job(ret => answer = ret)));
        WaitQueued();
        MonoBehaviour.PlayFrame();
        return answer;
    }

    // Forgets the Java class that SDK cached, so the next call loads it anew.
    public static void ClearJava() {
        typeof(SDK).GetField("mJava", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }
}
