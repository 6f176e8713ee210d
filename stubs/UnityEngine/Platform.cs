// Stand-in for the Unity engine's platform services (part of the UnityEngine stand-in): time,
// keys, saved preferences (a file), the log, the application and the Android bridge, and WWW,
// a real HTTP POST sent to this machine's configuration server.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public static class Time
    {
        static float frameDelta;
        internal static bool inFixedStep;

        /// <summary>Inside FixedUpdate this is the fixed step, as in Unity.</summary>
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } internal set { frameDelta = value; } }
        public static float fixedDeltaTime = Engine.FrameTime;
        public static float timeScale = 1;
        /// <summary>Game time since the start, whatever timeScale is.</summary>
        public static float unscaledTime;

        internal static void Reset() { frameDelta = 0; timeScale = 1; unscaledTime = 0; }
    }

    public enum KeyCode { None, C, X, Z }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        /// <summary>The host presses a key for the next frame and releases it in the one after.</summary>
        public static void Press(KeyCode key) { held.Add(key); down.Add(key); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        internal static void Advance()
        {
            up.Clear();
            up.UnionWith(held);
            held.Clear();
            down.Clear();
        }

        internal static void Release() { held.Clear(); down.Clear(); up.Clear(); }
    }

    /// <summary>Kept in PlayerPrefs.txt under Application.persistentDataPath and read back at the next start.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void DeleteAll() { Values.Clear(); Save(); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Values) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }

    public enum LogType { Log }

    public static class Debug
    {
        public static void Log(object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Application.logMessageReceived?.Invoke(text, string.Empty, LogType.Log);
        }
    }

    /// <summary>Only the languages the scripts name; any other culture reads as Unknown.</summary>
    public enum SystemLanguage { Unknown, Chinese, Dutch, English, French, German, Indonesian, Italian, Japanese, Korean, Portuguese, Russian, Spanish, Swedish, Turkish }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static LogCallback logMessageReceived;

        /// <summary>The PERSISTENT_DATA_PATH setting, else the program's own folder.</summary>
        public static string persistentDataPath
        {
            get { return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? AppContext.BaseDirectory; }
        }

        /// <summary>The process's culture, by its English name.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentCulture;
                while (!culture.IsNeutralCulture && culture.Parent != CultureInfo.InvariantCulture && culture != CultureInfo.InvariantCulture) culture = culture.Parent;
                string word = culture.EnglishName.Split(' ')[0];
                return Enum.TryParse(word, out SystemLanguage language) && Enum.IsDefined(typeof(SystemLanguage), language) ? language : SystemLanguage.Unknown;
            }
        }

        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        public static void CaptureScreenshot(string filename, int superSize) { Debug.Log("CaptureScreenshot: " + filename + " at " + superSize + "x"); }
        public static void Quit() { Engine.quitRequested = true; }
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects { get { return true; } }
    }

    /// <summary>Answers java.util.Locale.getDefault().getISO3Language() from the process's culture; nothing else.</summary>
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }

        public T Call<T>(string method)
        {
            if (className == "java.util.Locale" && method == "getISO3Language")
                return (T)(object)CultureInfo.CurrentCulture.ThreeLetterISOLanguageName;
            throw new NotSupportedException(className + "." + method);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T CallStatic<T>(string method)
        {
            if (className == "java.util.Locale" && method == "getDefault")
                return (T)(object)new AndroidJavaObject(className);
            throw new NotSupportedException(className + "." + method);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, int i) { fields.Add(new KeyValuePair<string, string>(fieldName, i.ToString(CultureInfo.InvariantCulture))); }
    }

    /// <summary>
    /// A real HTTP POST, sent to the server in the CONFIG_SERVER_URL setting (default
    /// http://127.0.0.1:8765) with the script's path kept, so no request leaves this machine. It is
    /// sent at once; the coroutine that yields it goes on in the next frame.
    /// </summary>
    public class WWW
    {
        public string text = string.Empty;
        public string error;

        public WWW(string url, WWWForm form)
        {
            string server = Environment.GetEnvironmentVariable("CONFIG_SERVER_URL") ?? "http://127.0.0.1:8765";
            try
            {
                using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) })
                using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, server.TrimEnd('/') + new Uri(url).AbsolutePath))
                {
                    request.Content = new FormUrlEncodedContent(form.fields);
                    HttpResponseMessage response = client.Send(request);
                    text = response.Content.ReadAsStringAsync().Result;
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
}
