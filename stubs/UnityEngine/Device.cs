// Stand-in for the engine, written for this project: the device side — application, locale,
// saved preferences, screen, camera and vibration.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// A subset of Unity's languages, numbered in the order of the codes below rather than with
    /// Unity's values.
    /// </summary>
    public enum SystemLanguage { Arabic, English, French, German, Japanese, Korean, Polish, Portuguese, Russian, Spanish, Taiwanese, Thai, Unknown }

    public static class Application
    {
        /// <summary>From LANG (ko_KR.UTF-8 → Korean, zh_TW → Taiwanese…) unless the host set one.</summary>
        public static SystemLanguage systemLanguage => Host.language ?? fromLocale(Environment.GetEnvironmentVariable("LANG"));

        static readonly string[] codes = { "ar", "en", "fr", "de", "ja", "ko", "pl", "pt", "ru", "es", "zh_tw", "th" };   // SystemLanguage order
        static SystemLanguage fromLocale(string lang)
        {
            lang = (lang ?? "").Replace('-', '_').ToLowerInvariant();
            int i = Array.IndexOf(codes, lang.StartsWith("zh_tw") ? "zh_tw" : lang.Split('_', '.', '@')[0]);
            return i < 0 ? SystemLanguage.Unknown : (SystemLanguage)i;
        }

        /// <summary>
        /// Unity ends the application; here only a flag is set for the host.
        /// </summary>
        public static void Quit() => Host.quitRequested = true;
        /// <summary>
        /// Opens nothing; the URL is recorded and handed to the host's callback.
        /// </summary>
        public static void OpenURL(string url) { Host.openedUrls.Add(url); Host.onOpenURL?.Invoke(url); }
    }

    /// <summary>
    /// Kept in memory; Save writes "type TAB key TAB value" lines (escaped) to PLAYERPREFS_FILE,
    /// default playerprefs.txt in the working directory. The file is read at first use.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, (string type, string value)> prefs;
        static string path;

        static Dictionary<string, (string type, string value)> data
        {
            get
            {
                if (prefs == null) use(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string p && p != "" ? p : "playerprefs.txt");
                return prefs;
            }
        }

        internal static void use(string file)
        {
            path = file;
            prefs = new Dictionary<string, (string, string)>();
            if (!File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
            {
                var p = line.Split('\t');
                if (p.Length == 3) prefs[unescape(p[1])] = (p[0], unescape(p[2]));
            }
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            data.TryGetValue(key, out var v) && v.type == "int" ? int.Parse(v.value, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            data.TryGetValue(key, out var v) && v.type == "float" ? float.Parse(v.value, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            data.TryGetValue(key, out var v) && v.type == "string" ? v.value : defaultValue;
        public static void SetInt(string key, int value) => data[key] = ("int", value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => data[key] = ("float", value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => data[key] = ("string", value ?? "");
        public static bool HasKey(string key) => data.ContainsKey(key);
        public static void DeleteKey(string key) => data.Remove(key);
        public static void DeleteAll() => data.Clear();

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var e in data) sb.Append(e.Value.type).Append('\t').Append(escape(e.Key)).Append('\t').Append(escape(e.Value.value)).Append('\n');
            var dir = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
        }

        static string escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size here, where Unity reports the real screen.
        /// </summary>
        public static int width => 1136;
        public static int height => 640;
    }

    /// <summary>Camera.main is the first camera added since reset (one is made when none was).</summary>
    public class Camera : Behaviour
    {
        static Camera first;
        public float orthographicSize { get; set; } = 5f;
        public Camera() { if (first == null) first = this; }
        /// <summary>
        /// Unity answers null when no enabled camera is tagged MainCamera; this stub makes one
        /// outside the scene instead.
        /// </summary>
        public static Camera main => first ?? new GameObject("Main Camera", Life.prefabs).AddComponent<Camera>();
        internal static void reset() => first = null;
    }

    public static class Handheld
    {
        /// <summary>
        /// Only counted for the host; nothing vibrates.
        /// </summary>
        public static void Vibrate() => Host.vibrations++;
    }
}
