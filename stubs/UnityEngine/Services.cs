// Stand-in for the Unity engine's services (Application, QualitySettings, PlayerPrefs, Resources, Debug,
// ColorUtility, LayerMask, Handheld): only the members that the game's scripts call. PlayerPrefs live in a
// plain key=value file; Resources are read from the Resources folder beside the program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }

    public static class PlayerPrefs
    {
        static string _filePath = "PlayerPrefs.txt";
        static Dictionary<string, string> _values;

        /// <summary>The file that keeps the values from one run to the next; in the working directory by default.</summary>
        public static string FilePath
        {
            get { return _filePath; }
            set
            {
                _filePath = value;
                _values = null;
            }
        }

        static Dictionary<string, string> values
        {
            get { return _values ?? (_values = readFile(_filePath)); }
        }

        /// <summary>key=value lines; an absent file holds nothing.</summary>
        internal static Dictionary<string, string> readFile(string path)
        {
            var result = new Dictionary<string, string>();
            if (!File.Exists(path)) return result;
            foreach (var line in File.ReadAllLines(path))
            {
                int split = line.IndexOf('=');
                if (split > 0) result[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
            }

            return result;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value;
            int result;
            return values.TryGetValue(key, out value) && int.TryParse(value, out result) ? result : defaultValue;
        }

        public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            // Each call rewrites the whole file at once, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or the application quits.
            File.WriteAllLines(_filePath, values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Resources
    {
        /// <summary>The file of that name, whatever its extension, under Resources/ beside the program; null when there is none.</summary>
        public static T Load<T>(string path) where T : Object
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            var name = Path.GetFileName(path);
            // Any type other than TextAsset gives null in this stub, while Unity loads other asset
            // types too.
            if (typeof(T) != typeof(TextAsset) || name == "" || !Directory.Exists(folder)) return null;
            var file = Directory.GetFiles(folder, name + ".*").FirstOrDefault();
            return file == null ? null : (T) (Object) new TextAsset(File.ReadAllText(file)) {name = name};
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class ColorUtility
    {
        static readonly Dictionary<string, string> _names = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            {"black", "#000000"}, {"white", "#ffffff"}, {"red", "#ff0000"}, {"lime", "#00ff00"}, {"green", "#008000"},
            {"blue", "#0000ff"}, {"yellow", "#ffff00"}, {"cyan", "#00ffff"}, {"magenta", "#ff00ff"}, {"grey", "#808080"},
            {"orange", "#ffa500"}, {"purple", "#800080"}
        };

        /// <summary>#RGB, #RRGGBB, #RGBA, #RRGGBBAA or a common colour name.</summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color(0, 0, 0, 0);
            string named;
            // Names outside these twelve, such as navy or teal, make this return false, while
            // Unity accepts them.
            if (htmlString != null && _names.TryGetValue(htmlString, out named)) htmlString = named;
            if (htmlString == null || !htmlString.StartsWith("#")) return false;
            var hex = htmlString.Substring(1);
            if (hex.Length == 3 || hex.Length == 4) hex = string.Concat(hex.Select(c => new string(c, 2)));
            uint value;
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.AllowHexSpecifier, null, out value)) return false;
            if (hex.Length == 6) value = value << 8 | 0xff;
            color = new Color((value >> 24) / 255f, (value >> 16 & 0xff) / 255f, (value >> 8 & 0xff) / 255f, (value & 0xff) / 255f);
            return true;
        }
    }

    public static class LayerMask
    {
        /// <summary>The engine's built-in layer names; -1 for any other.</summary>
        public static int NameToLayer(string layerName)
        {
            // Layers that a project defines itself give -1 here, whereas Unity returns their
            // index.
            switch (layerName)
            {
                case "Default": return 0;
                case "TransparentFX": return 1;
                case "Ignore Raycast": return 2;
                case "Water": return 4;
                case "UI": return 5;
            }

            return -1;
        }
    }

    public static class Handheld
    {
        public static void Vibrate() { Console.WriteLine("[device] vibrate"); }
    }
}
