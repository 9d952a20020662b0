/*
 * Wraps a static Java plugin class in static C# calls for payments, ads, events, exiting and a
 * user id. Every public call goes through getJava, which starts the MainPool dispatcher and caches
 * the Java class on first success. Calls that take a callback pass the Java side a fresh
 * AdPlayCallback, and its result reaches the caller on a later frame through MainPool. If the
 * class is missing or a call throws, the callback gets false at once, and the queries return false
 * or an empty string.
 */
using UnityEngine;

public enum AdType {
    ScreenAd,
    Video,
    Banner,
    Native,
    Splash
}

public class SDK {
    /// <summary>
    /// Stays null after a failed lookup, so the next call tries again.
    /// </summary>
    private static AndroidJavaClass mJava;
    private static AndroidJavaClass getJava() {
        try {
            // Runs before the lookup on every call, so the dispatcher exists before any proxy can
            // queue a result. In the editor it creates nothing, so queued results would not be
            // drained there.
            MainPool.TryInit();
            if (mJava == null) {
                mJava = new AndroidJavaClass("com.tomato.plugins.PluginAPI");
            }
        } catch (System.Exception e) {
            // The error is swallowed and null is returned, which each caller treats as
            // unavailable.
            Debug.LogError("getJava >> " + e.Message);
        }
        return mJava;
    }

    public static void exitGame() {
        try {
            AndroidJavaClass ajc = getJava();
            if (ajc != null) {
                ajc.CallStatic("exitGame");
            }
        }catch(System.Exception e) {
            Debug.LogError("退出报错:" + e.Message);
        }
    }

    public static void pay(int pay, System.Action<bool> callback) {

        payCallBack(pay, callback);
    }

    private static void payCallBack(int paymentId, System.Action<bool> callback) {

        try {
            AndroidJavaClass ajc = getJava();
            if (ajc == null) {
                if (callback != null) {
                    // This path runs the callback synchronously, before pay returns, while a Java
                    // result only arrives on a later frame, so callers must handle both timings.
                    callback(false);
                }
            } else {
                ajc.CallStatic("pay", paymentId, new AdPlayCallback(callback));
            }
        } catch (System.Exception e) {
            Debug.LogError("支付错误:" + e.Message);
            if (callback != null) {
                callback(false);
            }
        }
    }
    public static void playScreenAd(int pos, System.Action<bool> callback) {
        // These sign checks only log, and the request goes ahead either way. For example,
        // playVideoAd(3) logs an error but still asks for position 3, and pos 0 passes both
        // checks.
        if (pos < 0) {
            Debug.LogError("插屏广告的位置编号应该大于0");
        }

        playScreenOrVideoAd(pos, callback);
    }

    public static void playVideoAd(int pos, System.Action<bool> callback) {
        if (pos > 0) {
            Debug.LogError("视频广告的位置编号应该小于0");
        }

        playScreenOrVideoAd(pos, callback);
    }

    public static void showBanner() {
        try {
            AndroidJavaClass ajc = getJava();
            if (ajc != null) {
                ajc.CallStatic("showBanner");
            }
        }catch(System.Exception e) {
            Debug.LogError("showBanner:" + e.Message);
        }
    }
    public static void hideBanner() {
        try {
            AndroidJavaClass ajc = getJava();
            if (ajc != null) {
                ajc.CallStatic("hideBanner");
            }
        }catch(System.Exception e) {
            Debug.LogError("hideBanner:" + e.Message);
        }
    }

    public static void hideNative() {
        try {
            AndroidJavaClass ajc = getJava();
            if (ajc != null) {
                ajc.CallStatic("hideNative");
            }
        }catch(System.Exception e) {
            Debug.LogError("hideNative:" + e.Message);
        }
    }
    /// <summary>
    /// The four layout integers are passed on unchanged, with no range check.
    /// </summary>
    public static void playNative(int pos, int xOfLeftBottom, int yOfLeftBottom, int width, int height, System.Action<bool> callback) {
        try {
            AndroidJavaClass ajc = getJava();
            if (ajc == null) {
                if (callback != null) {
                    callback(false);
                }
            } else {
                ajc.CallStatic("playNative", pos, xOfLeftBottom, yOfLeftBottom, width, height, new AdPlayCallback(callback));
            }
        } catch (System.Exception e) {
            Debug.LogError("播放原生广告报错:" + e.Message);
            if (callback != null) {
                callback(false);
            }
        }
    }

    public static bool checkCanPlayVideoAtPos(int pos) {
        try {
            AndroidJavaClass ajc = getJava();
            if (ajc == null) {
                return false;
            } else {
                // Returns false both when the class is missing and when the call throws, so false
                // does not tell "cannot play" apart from "failed".
                return ajc.CallStatic<bool>("checkCanPlayAtPosition", pos, 1);
            }
            
        } catch (System.Exception e) {
            Debug.LogError("checkCanPlayAtPos:" + e.Message);
        }
        return false;
    }

    public static string getUid() {

        try {
            AndroidJavaClass ajc = getJava();
            if (ajc == null) {
                // An empty string also stands for failure and cannot be told apart from an empty
                // id returned by Java.
                return "";
            } else {
                return ajc.CallStatic<string>("getUid");
            }
            
        } catch (System.Exception e) {
            Debug.LogError("getUid:" + e.Message);
        }
        return "";
    }

    /// <summary>
    /// Screen and video ads share one Java method, and only pos tells them apart on this side.
    /// </summary>
    private static void playScreenOrVideoAd(int pos, System.Action<bool> callback) {

        try {
            AndroidJavaClass ajc = getJava();
            if (ajc == null) {
                if (callback != null) {
                    callback(false);
                }
            } else {
                ajc.CallStatic("playScreenOrVideo", pos, new AdPlayCallback(callback));
            }
        } catch (System.Exception e) {
            Debug.LogError("播放广告报错:" + e.Message);
            if (callback != null) {
                callback(false);
            }
        }
    }

    /// <summary>
    /// There is no callback here: a missing class is silently ignored and errors are only logged.
    /// </summary>
    public static void sendEvent(string eventName, string eventJson) {
        try {
            AndroidJavaClass ajc = getJava();
            if (ajc == null) {
                return;
            }
            ajc.CallStatic("sendEvent", eventName, eventJson);
        } catch (System.Exception e) {
            Debug.LogError("sendEvent:" + e.Message);
        }
    }


}
