// Stand-in for the Unity engine's services (UnityEngine): time, input, the device, saved preferences in a
// file of the working folder, resources read from files beside the program, WWW over HttpClient, JSON, logging
// and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public class HideInInspector : Attribute { }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>Set by the host.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Prints to standard output exactly as Log does, whereas Unity marks the entry as a
        /// warning.
        /// </summary>
        public static void LogWarning(object message) => Console.WriteLine(message);
    }

    public enum RuntimePlatform { Android, IPhonePlayer, WP8Player }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    /// <summary>The device is an Android phone; its language follows the LANG setting.</summary>
    public static class Application
    {
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);
        public static bool runInBackground;
        /// <summary>
        /// Fixed to Android here, whereas Unity reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        const string Codes = "af Afrikaans ar Arabic eu Basque be Belarusian bg Bulgarian ca Catalan zh Chinese cs Czech da Danish nl Dutch " +
            "en English et Estonian fo Faroese fi Finnish fr French de German el Greek he Hebrew hu Hungarian is Icelandic id Indonesian " +
            "it Italian ja Japanese ko Korean lv Latvian lt Lithuanian nb Norwegian pl Polish pt Portuguese ro Romanian ru Russian " +
            "sr SerboCroatian sk Slovak sl Slovenian es Spanish sv Swedish th Thai tr Turkish uk Ukrainian vi Vietnamese";

        public static SystemLanguage systemLanguage
        {
            get
            {
                string[] codes = Codes.Split(' ');
                // Unity reads the device setting. Here the part of LANG before '_' or '.' is
                // looked up: "ru_RU.UTF-8" gives "ru" at an even index, so Russian, while
                // "C.UTF-8" matches nothing and gives Unknown.
                int at = Array.IndexOf(codes, (Environment.GetEnvironmentVariable("LANG") ?? "").Split('_', '.')[0]);
                return at >= 0 && at % 2 == 0 ? Enum.Parse<SystemLanguage>(codes[at + 1]) : SystemLanguage.Unknown;
            }
        }

        /// <summary>
        /// Only logs the address, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        /// <summary>Answers at once with the id kept for this device.</summary>
        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback callback)
        {
            callback(new Guid(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToString(), true, "");
            return true;
        }
    }

    public static class SystemInfo
    {
        public static string operatingSystem => "Android OS 13 / API-33";
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    /// <summary>Kept in PlayerPrefs.json in the working folder, written on every change.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";
        static Dictionary<string, string> prefs;
        static Dictionary<string, string> Prefs => prefs ?? (prefs = File.Exists(FileName)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FileName)) : new Dictionary<string, string>());

        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            // Rewrites the whole file on every set, whereas Unity holds changes until Save or
            // quit.
            File.WriteAllText(FileName, JsonSerializer.Serialize(Prefs));
        }
    }

    /// <summary>Files under Resources beside the program: sprites from .png, audio clips from .wav with their real length.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            bool audio = typeof(T) == typeof(AudioClip);
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path) + (audio ? ".wav" : ".png");
            if (!loaded.TryGetValue(file, out Object asset))
            {
                if (!File.Exists(file)) asset = null;
                else if (!audio) asset = new Sprite(path);
                else
                {
                    byte[] wav = File.ReadAllBytes(file);
                    asset = new AudioClip(path, (wav.Length - 44) / (float)BitConverter.ToInt32(wav, 28));
                }
                loaded[file] = asset;
            }
            return asset as T;
        }
    }

    /// <summary>A real HTTP GET (honouring http_proxy); the answer is in before the constructor returns.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        HttpResponseMessage response;
        public string text { get; } = "";
        public string error { get; }
        /// <summary>
        /// Always true because the constructor blocks until a reply or failure, whereas Unity's WWW
        /// downloads in the background with isDone false at first.
        /// </summary>
        public bool isDone => true;

        public WWW(string url)
        {
            try
            {
                response = client.GetAsync(url).GetAwaiter().GetResult();
                text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
        }

        public void Dispose() => response?.Dispose();
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The scene that the host registered for the index is built at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);
    }
}
