// Stand-in for the Unity engine (UnityEngine), which can't run here: only the members that the
// plug-in's scripts call, doing what the engine does for them on an Android player, and one
// static method, MonoBehaviour.PlayFrame, through which a host plays the engine's frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public static class Debug {
        public static void LogError(object message) {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application {
        /// <summary>
        /// False, the player on a device; a test sets it to play the editor.
        /// </summary>
        public static bool isEditor { get; set; }
    }

    public class Object {
        /// <summary>
        /// There are no scenes here, so nothing is ever unloaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) {
        }
    }

    public class GameObject : Object {
        public string name;

        public GameObject(string name) {
            this.name = name;
        }

        /// <summary>
        /// Creates the component on this object and calls its Awake at once, as the engine does.
        /// </summary>
        public T AddComponent<T>() where T : MonoBehaviour, new() {
            T component = new T();
            component.gameObject = this;
            MonoBehaviour.live.Add(component);
            component.CallByName("Awake");
            return component;
        }
    }

    public class MonoBehaviour : Object {
        internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();

        public GameObject gameObject { get; internal set; }

        /// <summary>
        /// Plays one frame on the calling thread: Update on every live component.
        /// </summary>
        public static void PlayFrame() {
            foreach (MonoBehaviour component in live.ToArray()) {
                component.CallByName("Update");
            }
        }

        internal void CallByName(string method) {
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null) {
                info.Invoke(this, null);
            }
        }
    }

    /// <summary>
    /// A C# object that stands for an implementation of a Java interface.
    /// </summary>
    public class AndroidJavaProxy {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface) {
            this.javaInterface = javaInterface;
        }

        /// <summary>
        /// The Java side's call of an interface method: runs this proxy's own method of that name.
        /// </summary>
        public virtual object Invoke(string methodName, object[] args) {
            return GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, args);
        }
    }

    /// <summary>
    /// A Java class, here the stand-in C# class of the same full name.
    /// </summary>
    public class AndroidJavaClass {
        private readonly Type type;

        public AndroidJavaClass(string className) {
            if (Application.isEditor) {
                throw new Exception("No Java VM in the editor: " + className);
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
                type = assembly.GetType(className);
                if (type != null) {
                    return;
                }
            }
            throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args) {
            Find(methodName).Invoke(null, args);
        }

        public T CallStatic<T>(string methodName, params object[] args) {
            return (T)Find(methodName).Invoke(null, args);
        }

        private MethodInfo Find(string methodName) {
            return type.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public);
        }
    }
}
