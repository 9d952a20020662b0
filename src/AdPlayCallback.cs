/*
 * Receives a boolean result from the Java side and queues it with the stored callback, so
 * MainPool's per-frame Update runs it on a later frame.
 */
using System;
using UnityEngine;

public class AdPlayCallback : AndroidJavaProxy {
    private Action<bool> callback;
    public AdPlayCallback(Action<bool> _callback) : base("com.tomato.plugins.callbacks.BooleanResultCB") {
        Debug.LogError("BooleanResultCB new...");
        callback = _callback;
    }

    /// <summary>
    /// A null callback drops the result instead of queueing it.
    /// </summary>
    private void OnResult(bool ret) {
        if (callback != null) {
            MainPoolItem item = new MainPoolItem();
            item.callback = callback;
            item.result = ret;
            MainPool.AddItem(item);
        }
    }


}
