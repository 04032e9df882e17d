// Stand-in for the Unity engine's device and platform services: Application, Screen, Time, Debug,
// PlayerPrefs, Resources, GUILayout, WWW, the Java plug-in bridge and iOS push registration.
// Values the device would give are settable by the host. Not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsPlayer,
        IPhonePlayer,
        Android,
        MetroPlayerX86,
        MetroPlayerX64,
        MetroPlayerARM
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string loadedLevelName = string.Empty;

        // Scenes are not written: loading one drops, at the end of the frame, what is not kept.
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Engine.LoadLevel();
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects = true;
    }

    public static class Time
    {
        public static float time;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Logs.Add(message + "");
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Engine.Logs.Add(message + "");
            Console.Error.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> s_values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return s_values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            s_values[key] = value;
        }
    }

    public static class Resources
    {
        // Finds a placeholder under Resources/ beside the build output; a GameObject that is not in
        // the scene, as a prefab is.
        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (typeof(T) != typeof(GameObject) || !Directory.Exists(dir) ||
                Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Length == 0)
                return null;
            return new GameObject(Path.GetFileName(path), false) as T;
        }
    }

    public static class GUILayout
    {
        public static bool Button(string text)
        {
            return Engine.IsClicked(text);
        }
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            m_fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    // Real HTTP GET, form POST and file:// reads. The request completes before the constructor
    // returns, so a coroutine that yields it resumes, done, on the next frame.
    public sealed class WWW
    {
        private static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public readonly string text = string.Empty;
        public readonly string error;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            try
            {
                if (url.StartsWith("file://"))
                {
                    text = File.ReadAllText(new Uri(url).LocalPath);
                    return;
                }
                HttpResponseMessage response = form == null
                    ? s_client.GetAsync(url).Result
                    : s_client.PostAsync(url, new FormUrlEncodedContent(form.m_fields)).Result;
                text = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode)
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }

    // The device side of the Java plug-ins: each call is recorded and logged as
    // "class.method(args)"; Call<T> answers what the host gave the device for that method.
    public class AndroidJavaObject : IDisposable
    {
        private readonly string m_className;

        public AndroidJavaObject(string className)
        {
            m_className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Record(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            object answer;
            return Engine.DeviceAnswers.TryGetValue(methodName, out answer) ? (T)answer : default(T);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                Record(methodName, args);
                return (T)(object)new AndroidJavaObject(m_className);
            }
            return Call<T>(methodName, args);
        }

        private void Record(string methodName, object[] args)
        {
            string call = m_className + "." + methodName + "(" + string.Join(", ", args) + ")";
            Engine.DeviceCalls.Add(call);
            Debug.Log(call);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    [Flags]
    public enum RemoteNotificationType
    {
        None = 0,
        Badge = 1,
        Sound = 2,
        Alert = 4
    }

    // iOS push registration: once registered, the device hands out its token.
    public static class NotificationServices
    {
        public static byte[] deviceToken { get; internal set; }

        public static void RegisterForRemoteNotificationTypes(RemoteNotificationType notificationTypes)
        {
            if (deviceToken != null || notificationTypes == RemoteNotificationType.None)
                return;
            byte[] token = new byte[32];
            RandomNumberGenerator.Fill(token);
            deviceToken = token;
        }
    }
}
