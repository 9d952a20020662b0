using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Drains queued native results each frame on the Unity main thread.
/// </summary>
internal class MainPool : MonoBehaviour {

	private static MainPool mInstance = null;
    private static List<MainPoolItem> queue = new List<MainPoolItem>();

    private int count = 0;
    
    public static void AddItem(MainPoolItem item) {
        lock (queue) {
            queue.Add(item);
        }
    }

    public static void TryInit() {
        // No dispatcher in the editor, so queued results are never delivered there.
        if (Application.isEditor) {
            return;
        }
        if (mInstance != null) return;
        GameObject gameObj = new GameObject("MainPoolObject");
        gameObj.AddComponent<MainPool>();
    }
	// Use this for initialization
	void Awake () {
        mInstance = this;
		// Must survive scene loads or pending callbacks would be lost.
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
        count++;
        if (queue.Count == 0) {
            return;
        }
        // Drains the items queued when the frame began, in arrival order; items a callback adds
        // wait for the next frame.
        for (int n = queue.Count; n > 0; n--) {
            MainPoolItem item;
            lock (queue) {
                item = queue[0];
                queue.RemoveAt(0);
            }
            item.callback(item.result);
        }
	}
}

public class MainPoolItem{
    public Action<bool> callback;
    public bool result;
}
