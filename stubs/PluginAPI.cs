// Stand-in for the native Android SDK's Java class com.tomato.plugins.PluginAPI, which can't run
// here: it shows no ad, takes no payment and sends no event. Each call writes one line to standard
// output that says what reached it, and a callback is answered as the native side does, through
// the proxy's OnResult, from another thread after the call has returned: ads as shown to their
// end, payments always unpaid. The uid is made on the first call and kept.
using System;
using System.Threading;
using UnityEngine;

namespace com.tomato.plugins {
    public static class PluginAPI {
        private static string uid;

        public static void exitGame() {
            Log("exitGame");
            Console.WriteLine("[PluginAPI] the game exits");
        }

        public static void pay(int paymentId, AndroidJavaProxy callback) {
            Log("pay", paymentId);
            Answer(callback, false);
        }

        public static void playScreenOrVideo(int pos, AndroidJavaProxy callback) {
            Log("playScreenOrVideo", pos);
            Answer(callback, true);
        }

        public static void showBanner() {
            Log("showBanner");
        }

        public static void hideBanner() {
            Log("hideBanner");
        }

        public static void hideNative() {
            Log("hideNative");
        }

        public static void playNative(int pos, int xOfLeftBottom, int yOfLeftBottom, int width, int height, AndroidJavaProxy callback) {
            Log("playNative", pos, xOfLeftBottom, yOfLeftBottom, width, height);
            Answer(callback, true);
        }

        // adType is an AdType value; an ad is always loaded here.
        public static bool checkCanPlayAtPosition(int pos, int adType) {
            Log("checkCanPlayAtPosition", pos, adType);
            return true;
        }

        public static string getUid() {
            Log("getUid");
            if (uid == null) {
                uid = Guid.NewGuid().ToString("N");
            }
            return uid;
        }

        public static void sendEvent(string eventName, string eventJson) {
            Log("sendEvent", eventName, eventJson);
        }

        private static void Log(string method, params object[] args) {
            Console.WriteLine("[PluginAPI] " + method + "(" + string.Join(", ", args) + ")");
        }

        private static void Answer(AndroidJavaProxy callback, bool result) {
            new Thread(() => {
                // Lets the call return first, as the ad or payment takes a while on a device.
                Thread.Sleep(20);
                callback.Invoke("OnResult", new object[] { result });
            }).Start();
        }
    }
}
