// Stand-in for the game engine's runtime services (Application, Resources, Time, Input,
// PlayerPrefs, LayerMask, SystemInfo, WWW, WWWForm, Gizmos, HideInInspector). Levels, assets and
// input come from Host; web requests are kept, not sent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine {
    public enum SystemLanguage {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
    }

    public enum KeyCode {
        Escape = 27
    }

    public static class Application {
        /// <summary>
        /// This stub always gives false, unlike Unity, which gives true while running inside the
        /// editor.
        /// </summary>
        public static bool isEditor {
            get { return false; }
        }

        public static string loadedLevelName { get; internal set; }

        // From the machine's culture; Unknown where it has no SystemLanguage name.
        public static SystemLanguage systemLanguage {
            get {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                string language = (culture.IsNeutralCulture || culture.Parent == CultureInfo.InvariantCulture ? culture : culture.Parent).EnglishName;
                SystemLanguage result;
                return Enum.TryParse(language, out result) ? result : SystemLanguage.Unknown;
            }
        }

        // Destroys every scene object not kept by DontDestroyOnLoad, then builds the level.
        public static void LoadLevel(string name) {
            foreach (GameObject go in GameObject.sScene.ToArray()) {
                if (go.transform.parent == null && !go.mKept) {
                    Object.Destroy(go);
                }
            }
            loadedLevelName = name;
            Host.sLevels[name]();
        }
    }

    public static class SystemInfo {
        public static string deviceUniqueIdentifier {
            get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
        }
    }

    public static class Resources {
        // A text asset is the file Resources/<path>.txt beside the program; any other asset is one
        // that the host added.
        public static Object Load(string path) {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (File.Exists(file)) {
                return new TextAsset(File.ReadAllText(file));
            }
            Object asset;
            return Host.sAssets.TryGetValue(path, out asset) ? asset : null;
        }

        public static T Load<T>(string path) where T : Object {
            return Load(path) as T;
        }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Input {
        internal static readonly HashSet<string> sHeld = new HashSet<string>();
        internal static readonly HashSet<string> sDown = new HashSet<string>();
        internal static readonly HashSet<string> sHeldLastStep = new HashSet<string>();
        internal static readonly Dictionary<string, float> sAxes = new Dictionary<string, float>();

        public static bool GetButton(string buttonName) {
            // A button name that nobody has set is simply false in this stub, unlike Unity, which
            // throws an ArgumentException for a button not set up in the Input Manager; the same
            // holds for GetButtonDown.
            return sHeld.Contains(buttonName);
        }

        // True only in the frame step in which the button went down.
        public static bool GetButtonDown(string buttonName) {
            return sDown.Contains(buttonName);
        }

        public static float GetAxisRaw(string axisName) {
            float value;
            // An unknown axis reads as 0 in this stub, unlike Unity, which throws an
            // ArgumentException for an axis not set up in the Input Manager.
            return sAxes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static bool GetKeyDown(KeyCode key) {
            return GetButtonDown(Host.keyName(key));
        }

        internal static void beginStep() {
            sDown.Clear();
            sDown.UnionWith(sHeld);
            sDown.ExceptWith(sHeldLastStep);
            sHeldLastStep.Clear();
            sHeldLastStep.UnionWith(sHeld);
        }
    }

    // Kept in memory; Save writes them to a file that the next start reads.
    public static class PlayerPrefs {
        static Dictionary<string, object> sValues;

        internal static string file {
            get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, object> values {
            get {
                if (sValues == null) {
                    sValues = new Dictionary<string, object>();
                    if (File.Exists(file)) {
                        foreach (string line in File.ReadAllLines(file)) {
                            string[] parts = line.Split('\t', 3);
                            sValues[parts[1]] = parts[0] == "i" ? int.Parse(parts[2]) : (object)parts[2];
                        }
                    }
                }
                return sValues;
            }
        }

        public static void SetString(string key, string value) {
            values[key] = value;
        }

        public static void SetInt(string key, int value) {
            values[key] = value;
        }

        public static string GetString(string key, string defaultValue) {
            object value;
            return values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue) {
            object value;
            return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void Save() {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in values) {
                lines.Add((pair.Value is int ? "i" : "s") + "\t" + pair.Key + "\t" + pair.Value);
            }
            File.WriteAllLines(file, lines);
        }

        internal static void reset() {
            sValues = null;
            File.Delete(file);
        }
    }

    public struct LayerMask {
        internal static readonly Dictionary<string, int> sLayers = new Dictionary<string, int>();

        // The engine's built-in layers, then those that the host names.
        public static int NameToLayer(string layerName) {
            int layer;
            switch (layerName) {
                case "Default": return 0;
                case "TransparentFX": return 1;
                case "Ignore Raycast": return 2;
                case "Water": return 4;
                case "UI": return 5;
            }
            return sLayers.TryGetValue(layerName, out layer) ? layer : -1;
        }
    }

    public class WWWForm {
        internal readonly Dictionary<string, string> mFields = new Dictionary<string, string>();

        public void AddField(string fieldName, string value) {
            mFields[fieldName] = value;
        }

        public void AddField(string fieldName, int i) {
            AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
        }
    }

    // Sends nothing: there is no network here. The request is kept in Host.requests.
    public class WWW {
        public readonly string url;
        public readonly Dictionary<string, string> fields;

        public WWW(string url, WWWForm form) {
            this.url = url;
            fields = form.mFields;
            Host.requests.Add(this);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute {
    }

    // Editor drawing: does nothing.
    public static class Gizmos {
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) {
        }
    }
}
